/*
 * Lists chart headers archived in device memory in two views, one for calibration records and one
 * for standard records, and fetches the chart the user picks. Showing the form or pressing Load
 * reads 24 bytes of indexes. onRxIndexes then starts a header job on both ChartCollections and
 * sends the first header read for each. onRxHeader decodes each reply into its collection and asks
 * for the next header until the collection is complete, then fills the matching list.
 * Double-clicking an item starts collection on that header at its group's base address, then
 * either hands it to the caller's callback or reads its sample and analysis chunks through
 * onRxAnalysis.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Speech.Synthesis;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware.ClassE;
using System.IO;


namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
    internal class FormDialogGCArchive : Form
    {
        // NVRAM OFFSET specifications
        private const uint   recordSz = 0x00015000;
        private const uint   recordDataOffset = 0x00014C00;
        /// <summary>
        /// Given to CreateKey as both arguments when the index block is read.
        /// </summary>
        private const uint   ofsNVRAM_Indexes = 0x00000050;
        private const uint   stdRecordMax = 0x00000604;
        /// <summary>
        /// Header count passed to calHdrs.StartJob.
        /// </summary>
        private const uint   calRecordMax = 0x00000014;
        /// <summary>
        /// Base addresses given to StartCollection for a double-clicked calibration or standard
        /// header.
        /// </summary>
        private const uint   CAL_RECORD_BASE = 0;
        private const uint   STD_RECORD_BASE = 0x001A4000;

        #region Members
        /// <summary>
        /// The two collections are created with true and false. Each one's IsCalGroup decides which
        /// list view shows it and which base address its charts use.
        /// </summary>
        private ChartCollection calHdrs;
        private ChartCollection stdHdrs;
        /// <summary>
        /// Stays null with the parameterless constructor, and then OnShown skips the index read.
        /// </summary>
        private Mibedor.Devices.IDeviceApplication iApp = null;
        /// <summary>
        /// Filled from the 24-byte indexes reply. Element 0 starts the standard header job and
        /// element 1 the calibration one.
        /// </summary>
        private ushort[] currentIndexs = new ushort[12];
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView listViewStd;
        private System.Windows.Forms.ToolStrip toolStripStd;
        private System.Windows.Forms.ToolStripButton toolStripButtonLoad;
        private System.Windows.Forms.ListView listViewCal;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Optional. When set, a double-click hands the header to it and closes the form instead of
        /// reading the chart here.
        /// </summary>
        private OnUserSeclected callbackSelect = null;
        #endregion
        #region Constructor
        /// <summary>
        /// Leaves iApp and both collections unset.
        /// </summary>
        public FormDialogGCArchive()
        {
            InitializeComponent();
        }

        public FormDialogGCArchive(IDeviceApplication pIApp)
        {
            iApp = pIApp;

            calHdrs = new ChartCollection(iApp, true);
            stdHdrs = new ChartCollection(iApp, false);

            InitializeComponent();
        }
        /// <summary>
        /// Also stores the selection callback used by the double-click handler.
        /// </summary>
        public FormDialogGCArchive(IDeviceApplication pIApp, OnUserSeclected callback)
        {
            iApp = pIApp;

            callbackSelect = callback;

            calHdrs = new ChartCollection(iApp, true);
            stdHdrs = new ChartCollection(iApp, false);

            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// OnShown fires after the form is first displayed, and the read is sent only when an
        /// application was supplied.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (iApp != null)
                getIndexes();
        }

        private void toolStripButtonLoad_Click(object sender, EventArgs e)
        {
            getIndexes();
        }

        private void getIndexes()
        {
            // 0x18 bytes, which are twelve ushort values, are read from the key, and the reply
            // goes to onRxIndexes.
            uint key = iApp.CreateKey(ofsNVRAM_Indexes, ofsNVRAM_Indexes);
            CommAPI.Read(iApp.Link, "Indexes", key, 0x18, onRxIndexes);
        }

        /// <summary>
        /// Called with the header chosen in either list, after StartCollection has set its base
        /// address.
        /// </summary>
        public delegate void OnUserSeclected(ArchivedChartInformation hdr);

        #region communications

        /// <summary>
        /// After both jobs start, the two header chains run independently. Each carries its own
        /// collection as the async object, so onRxHeader can tell them apart.
        /// </summary>
        private void onRxIndexes(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                // up to 24 bytes for 12 indexes
                for (int i = 0; i < currentIndexs.Length; i++)
                    currentIndexs[i] = Mibedor.Devices.Utilities.Serialization.ReadUInt16(stream);

                // get archived chart headers
                stdHdrs.StartJob(currentIndexs[0], 100);
                calHdrs.StartJob(currentIndexs[1], (int)calRecordMax);


                uint key;
                ushort bytes;
                // cal next
                key = calHdrs.NextHeader(out bytes);

                CommAPI.Read(iApp.Link, null,
                             key, bytes, onRxHeader, calHdrs);

                // std next
                key = stdHdrs.NextHeader(out bytes);

                CommAPI.Read(iApp.Link, null,
                             key, bytes, onRxHeader, stdHdrs);
            }
        }
        /// <summary>
        /// Decodes one header reply into the collection that asked for it and requests the next
        /// header until IsComplete. The finished collection is then shown in the list chosen by
        /// IsCalGroup and stored in that list's Tag for the double-click handler.
        /// </summary>
        private void onRxHeader(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                ushort bytes;
                uint key;

                ChartCollection coll = asyncObj as ChartCollection;
                coll.Decode(stream);

                if (!coll.IsComplete)
                {
                    key = coll.NextHeader(out bytes);
                    CommAPI.Read(iApp.Link, null, key, bytes, onRxHeader, coll);
                }
                else
                {
                    System.Windows.Forms.ListView view = coll.IsCalGroup ? this.listViewCal : this.listViewStd;
                    view.Tag = coll;

                    _publish(view, coll.Headers);
                }
            }
        }

        /// <summary>
        /// Rebuilds the list between BeginUpdate and EndUpdate, so it repaints once. Headers with
        /// IsValid false are skipped. The first column is one-based, so StreamID 0 shows as "1".
        /// </summary>
        private static void _publish(System.Windows.Forms.ListView lv, List<ArchivedChartInformation> headers)
        {
            // start updates
            lv.BeginUpdate();
            lv.Items.Clear();

            foreach (ArchivedChartInformation hdr in headers)
            {
                if (hdr.IsValid)
                {
                    System.Windows.Forms.ListViewItem newItem = new System.Windows.Forms.ListViewItem(string.Format("{0}", hdr.StreamID + 1));
                    
                    // Add sub items
                    newItem.SubItems.Add(hdr.StreamName);
                    newItem.SubItems.Add(hdr.AnalysisType);
                    newItem.SubItems.Add(hdr.Date);
                    newItem.SubItems.Add(hdr.Time);

                    // key to hdr
                    newItem.Tag = hdr;

                    // Add the ListViewItem to the ListView.
                    lv.Items.Add(newItem);
                }
            }

            lv.EndUpdate();
        }
        #endregion

        #region Form events

        private void buttonRetest_Click(Object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Serves both lists. Items exist only after _publish, which sets both the item Tag holding
        /// the header and the list Tag holding the collection that this handler reads.
        /// </summary>
        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // find list view
            ListView lv = sender as ListView;

            // valid?
            if (lv != null && lv.SelectedItems.Count > 0)
            {
                // should only have one
                foreach (ListViewItem lvItem in lv.SelectedItems)
                {
                    if (lvItem != null && lvItem.Tag is ArchivedChartInformation)
                    {
                        ChartCollection coll = lv.Tag as ChartCollection;
                        ArchivedChartInformation hdr = lvItem.Tag as ArchivedChartInformation;

                        // adjust base address
                        uint addr = (uint)(coll.IsCalGroup ? CAL_RECORD_BASE : STD_RECORD_BASE);

                        // start stream job
                        hdr.StartCollection(addr);

                        // callback?
                        if (callbackSelect != null)
                        {
                            // The caller gets the header with its collection already started. The
                            // form then closes, leaving the chart reads to the caller.
                            callbackSelect(hdr);
                            Close();
                        }
                        else
                        {
                            // start reading records
                            ushort bytes;
                            // Without a callback, the first sample chunk is requested here and
                            // onRxAnalysis continues the chain.
                            uint retAddr = hdr.NextSampleChunk(out bytes);

                            CommAPI.Read(iApp.Link, null, retAddr,
                                            bytes, onRxAnalysis, hdr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs a two-phase read on one header. While IsSampleJobDone is false, each reply goes to
        /// UpdateSampleData and the next sample chunk is requested. When NextSampleChunk reports 0
        /// bytes, the first analysis chunk is requested instead. Analysis replies then go to
        /// UpdateAnlaysisData until NextAnalyisChunk reports 0 bytes, and CreatePackage runs. If
        /// the analysis part already has 0 bytes, CreatePackage runs right after the samples.
        /// </summary>
        private void onRxAnalysis(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                // get analysis
                ArchivedChartInformation hdr = asyncObj as ArchivedChartInformation;

                // handle sample first
                if (!hdr.IsSampleJobDone)
                {
                    // put sample data in hdr
                    hdr.UpdateSampleData(stream);

                    // get next sample chunk and do it again
                    ushort bytes;
                    uint retAddr = hdr.NextSampleChunk(out bytes);

                    if (bytes > 0)
                    {
                        CommAPI.Read(iApp.Link, null, retAddr,
                                        bytes, onRxAnalysis, hdr);

                        // Returning keeps this sample reply from also being handled as analysis
                        // data below.
                        return;
                    }

                    // sample done, request first analysis chunk
                    retAddr = hdr.NextAnalyisChunk(out bytes);

                    if (bytes > 0)
                        CommAPI.Read(iApp.Link, null, retAddr,
                                        bytes, onRxAnalysis, hdr);
                    else
                        hdr.CreatePackage();

                    // Ends the sample phase. The analysis reply requested above arrives as a
                    // separate call.
                    return;
                }

                
                if (!hdr.IsAnalysisJobDone)
                {
                    // put analysis data in hdr
                    hdr.UpdateAnlaysisData(stream);

                    // get next analysis chunk and do it again
                    ushort bytes;
                    uint retAddr = hdr.NextAnalyisChunk(out bytes);

                    if (bytes > 0)
                    {
                        CommAPI.Read(iApp.Link, null, retAddr,
                                        bytes, onRxAnalysis, hdr);

                        return;
                    }

                    // create package
                    hdr.CreatePackage();

                }
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking runs in reverse add order: listViewCal takes the top, progressBar1 the bottom,
        /// and panel1, holding the Load toolbar over listViewStd, fills the space between them.
        /// Both lists share one double-click handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDialogGCArchive));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.listViewStd = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.toolStripStd = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonLoad = new System.Windows.Forms.ToolStripButton();
            this.listViewCal = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.toolStripStd.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(0, 441);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(674, 21);
            this.progressBar1.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.listViewStd);
            this.panel1.Controls.Add(this.toolStripStd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 171);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(674, 270);
            this.panel1.TabIndex = 3;
            // 
            // listViewStd
            // 
            this.listViewStd.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewStd.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listViewStd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewStd.FullRowSelect = true;
            this.listViewStd.HideSelection = false;
            this.listViewStd.Location = new System.Drawing.Point(0, 25);
            this.listViewStd.Name = "listViewStd";
            this.listViewStd.Size = new System.Drawing.Size(674, 245);
            this.listViewStd.TabIndex = 3;
            this.listViewStd.UseCompatibleStateImageBehavior = false;
            this.listViewStd.View = System.Windows.Forms.View.Details;
            this.listViewStd.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Stream #";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Stream Name";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Type";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Date";
            this.columnHeader4.Width = 200;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Time";
            this.columnHeader5.Width = 100;
            // 
            // toolStripStd
            // 
            this.toolStripStd.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripStd.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStripStd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonLoad});
            this.toolStripStd.Location = new System.Drawing.Point(0, 0);
            this.toolStripStd.Name = "toolStripStd";
            this.toolStripStd.Size = new System.Drawing.Size(674, 25);
            this.toolStripStd.TabIndex = 2;
            this.toolStripStd.Text = "toolStrip1";
            // 
            // toolStripButtonLoad
            // 
            this.toolStripButtonLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonLoad.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonLoad.Image")));
            this.toolStripButtonLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLoad.Name = "toolStripButtonLoad";
            this.toolStripButtonLoad.Size = new System.Drawing.Size(37, 22);
            this.toolStripButtonLoad.Text = "Load";
            this.toolStripButtonLoad.Click += new System.EventHandler(this.toolStripButtonLoad_Click);
            // 
            // listViewCal
            // 
            this.listViewCal.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewCal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10});
            this.listViewCal.Dock = System.Windows.Forms.DockStyle.Top;
            this.listViewCal.FullRowSelect = true;
            this.listViewCal.HideSelection = false;
            this.listViewCal.Location = new System.Drawing.Point(0, 0);
            this.listViewCal.Name = "listViewCal";
            this.listViewCal.Size = new System.Drawing.Size(674, 171);
            this.listViewCal.TabIndex = 4;
            this.listViewCal.UseCompatibleStateImageBehavior = false;
            this.listViewCal.View = System.Windows.Forms.View.Details;
            this.listViewCal.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Stream #";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Stream Name";
            this.columnHeader7.Width = 150;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Type";
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Date";
            this.columnHeader9.Width = 200;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Time";
            this.columnHeader10.Width = 100;
            // 
            // FormDialogGCArchive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 462);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.listViewCal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDialogGCArchive";
            this.Text = "GC Archive";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStripStd.ResumeLayout(false);
            this.toolStripStd.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
