/*
 * Lets the user pick an archived chart from the device's memory, shown in two lists: calibration
 * and standard. When the form is shown with a device, or when Load is clicked, it reads 24 bytes
 * of indexes and seeds two ChartCollection jobs. It then runs two chains of asynchronous reads,
 * one header per reply, until each collection is complete and fills its list view. Double-clicking
 * an entry starts collection for that chart at its group's base address. With a callback, the
 * chart is handed to the caller and the dialog closes; otherwise the form reads sample chunks,
 * then analysis chunks, and builds the package.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Mibedor.ICE.Types;
using Mibedor.ICE.Utilities;


// Get boot Archive based on type either standard or calibration


namespace Mibedor.ICE.Devices.ClassE.UI
{
    internal partial class FormDialogGCArchive : Form
    {

        // This is what the delegate should look like.
        // Here’s how you declare the delegate.
        public delegate void OnUserSeclected(ArchivedChartInformation hdr);

        // Private instance field
        //Added in order to send the event back to caller object
        OnUserSeclected callbackSelect = null;


        const UInt32 recordSz = 1024 * 84;
        const UInt32 recordDataOffset = 1024 * 83;

        const UInt32 ofsNVRAM_Indexes = 80;    // Misc flags section
        const UInt32 stdRecordMax = 1540;      // Max # of standard records
        const UInt32 calRecordMax = 20;        // Max # of calibration records
        /// <summary>
        /// Calibration records start at address 0 and standard records follow them: 1720320 is 20
        /// calibration records times 86016 bytes (recordSz, 84 × 1024).
        /// </summary>
        const UInt32 CAL_RECORD_BASE = 0;

        // (Tag-1540) * 86k + 20*86k is the bank 1
        const UInt32 STD_RECORD_BASE = 1720320; // (CAL_RECORD_BASE + uint32(calRecordMax) * uint32(recordSz));

        /// <summary>
        /// Stays null with the parameterless constructor, so OnShown then loads nothing.
        /// </summary>
        private Types.IDeviceApplication iApp = null;
        /// <summary>
        /// Holds the 12 UInt16 values in the 24-byte index read; only [0] (standard) and [1]
        /// (calibration) are used.
        /// </summary>
        private UInt16[] currentIndexs = new UInt16[12];


       /// <summary>
       /// Leaves iApp, the callback and both collections null.
       /// </summary>
       public FormDialogGCArchive()
        {
            this.InitializeComponent(); 
        }

        public FormDialogGCArchive(Types.IDeviceApplication pIApp)
        {
            this.iApp = pIApp;

            // The bool picks the calibration group (true); handlers later read it back through
            // IsCalGroup to choose a list view and base address.
            this.calHdrs = new ChartCollection(iApp, true);
            this.stdHdrs = new ChartCollection(iApp, false);

            this.InitializeComponent();
        }


        /// <summary>
        /// With a callback, a double-clicked chart is passed to the caller instead of being
        /// downloaded by this form.
        /// </summary>
        public FormDialogGCArchive(Types.IDeviceApplication pIApp, OnUserSeclected callback)
        {
            this.iApp = pIApp;
            this.callbackSelect = callback;

            this.calHdrs = new ChartCollection(iApp, true);
            this.stdHdrs = new ChartCollection(iApp, false);

            this.InitializeComponent();
        }
       

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Starts the index read only once the form is visible, so the list views already exist
            // when replies arrive.
            if (this.iApp != null)
                this.getIndexes();
        }
        

        private void toolStripButtonLoad_Click(object sender, EventArgs e)
        {
            this.getIndexes();
        }

        private void getIndexes()
        {
            // The key built from offset 80 is the device address that the index read uses.
            uint pos = iApp.CreateKey(ofsNVRAM_Indexes, (uint)ofsNVRAM_Indexes);

            // 24 bytes is 12 UInt16 indexes; the reply goes to onRxIndexes.
            CommAPI.Read(iApp.Link, "Indexes", pos, (ushort)24, new CommAPI.OnReceiveData(this.onRxIndexes));
        }

        private void onRxIndexes(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success)
            {
                for (int i = 0; i < this.currentIndexs.Length; i++)
                    this.currentIndexs[i] = Serialization.ReadUInt16(stream);

                // Seeds each collection from its device index with a count: 100 for standard, 20
                // for calibration.
                this.stdHdrs.StartJob(this.currentIndexs[0], 100);
                this.calHdrs.StartJob(this.currentIndexs[1], 20);

                UInt16 size;

                // Both header chains run at once; each read passes its own collection as asyncObj,
                // so onRxHeader knows which chain a reply continues.
                UInt32 pos = this.calHdrs.NextHeader(out size);
                CommAPI.Read(iApp.Link, null, pos, size, new CommAPI.OnReceiveData(this.onRxHeader), this.calHdrs);

                pos = this.stdHdrs.NextHeader(out size);
                CommAPI.Read(iApp.Link, null, pos, size, new CommAPI.OnReceiveData(this.onRxHeader), this.stdHdrs);
            }
        }

        private void onRxHeader(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {

           // A failed reply ends that chain quietly and leaves its list view unchanged.
           if (code == CommAPI.ResponseCode.Success)
            {
                UInt32 pos;
                UInt16 size;

                var hdrs = asyncObj as ChartCollection;

                hdrs.Decode(stream);

                // Requests one header per round trip until the collection reports IsComplete.
                if (hdrs.IsComplete == false)
                {
                    pos = hdrs.NextHeader(out size);
                    CommAPI.Read(iApp.Link, null, pos, size, new CommAPI.OnReceiveData(this.onRxHeader), hdrs);
                }

                else
                {
                    // Handle calibration and standard hrds
                    var lv = (hdrs.IsCalGroup) ? this.listViewCal : this.listViewStd;

                    // Stores the collection on the list so the double-click handler can find its
                    // group.
                    lv.Tag = hdrs;

                    publish(lv, hdrs.Headers);
                }
            }
        }

        private static void publish(ListView lv, List<ArchivedChartInformation> headers)
        {
            // BeginUpdate/EndUpdate stop redrawing during the refill; Clear makes a reload replace
            // the rows instead of appending.
            lv.BeginUpdate();
            lv.Items.Clear();

            foreach (ArchivedChartInformation h in headers)
            {
                // Invalid headers are skipped, so a list may hold fewer rows than its collection
                // has headers.
                if (h.IsValid)
                {
                    // Stream numbers are shown 1-based, so StreamID 0 is shown as "1".
                    ListViewItem item = new ListViewItem((h.StreamID + 1).ToString());

                    item.SubItems.Add(h.StreamName);
                    item.SubItems.Add(h.AnalysisType);
                    item.SubItems.Add(h.Date);
                    item.SubItems.Add(h.Time);

                    item.Tag = h;

                    lv.Items.Add(item);
                }
            }
            lv.EndUpdate();
        }

        private void buttonRetest_Click(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// Serves both list views; the sender and its Tag tell which group the item belongs to.
        /// </summary>
        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var lv = sender as ListView;
            if ((lv != null) && (lv.SelectedItems.Count > 0))
            {
                foreach (ListViewItem item in lv.SelectedItems)
                {
                    if ((item != null) && (item.Tag is ArchivedChartInformation))
                    {
                        var owner = lv.Tag as ChartCollection;

                        var hdr = item.Tag as ArchivedChartInformation;

                        UInt32 basePos = (UInt32)((owner.IsCalGroup) ? CAL_RECORD_BASE : STD_RECORD_BASE);

                        // Must run before any chunk request, since NextSampleChunk works from the
                        // base set here.
                        hdr.StartCollection(basePos);

                        if (this.callbackSelect != null)
                        {
                            this.callbackSelect.Invoke(hdr);

                            // Closes right after handing over the first selected chart.
                            this.Close();
                        }

                        else
                        {
                            UInt16 size;
                            UInt32 pos = hdr.NextSampleChunk(out size);

                            CommAPI.Read(iApp.Link, null, pos, size, new CommAPI.OnReceiveData(this.onRxAnalysis), hdr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes each reply by the header's flags: while IsSampleJobDone is false the data is
        /// stored as sample data, otherwise as analysis data.
        /// </summary>
        private void onRxAnalysis(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success)
            {
                UInt32 pos;
                UInt16 size;

                var hdr = asyncObj as ArchivedChartInformation;

                if (hdr.IsSampleJobDone == false)
                {
                    hdr.UpdateSampleData(stream);

                    pos = hdr.NextSampleChunk(out size);

                    // A zero size means no sample chunk is left.
                    if (size > 0)
                    {
                        CommAPI.Read(iApp.Link, null, pos, size, new CommAPI.OnReceiveData(this.onRxAnalysis), hdr);
                        return;
                    }

                    // Once samples are exhausted, the first analysis chunk is requested here; if
                    // there is none, the package is built at once.
                    pos = hdr.NextAnalyisChunk(out size);

                    if (size > 0)
                        CommAPI.Read(iApp.Link, null, pos, size, new CommAPI.OnReceiveData(this.onRxAnalysis), hdr);
                    else
                        hdr.CreatePackage();

                    return;
                }

                if (hdr.IsAnalysisJobDone == false)
                {
                    hdr.UpdateAnlaysisData(stream);

                    pos = hdr.NextAnalyisChunk(out size);

                    if (size > 0)
                    {
                        CommAPI.Read(iApp.Link, null, pos, size, new CommAPI.OnReceiveData(this.onRxAnalysis), hdr);
                        return;
                    }

                    // Runs when the last analysis chunk has arrived, ending the download chain.
                    hdr.CreatePackage();
                }
            }
        }

    }
}
