/*
 * Hosts two sub-views that fill the area below a toolbar, one shown at a time, plus a toggle for a
 * CSV logger run by the second view. Loading or changing content refreshes both views and, when a
 * streams section exists, records how many stream polls it has. While polling, each core data
 * update goes to the first view and starts at most one asynchronous stream read, stepping through
 * the stream indices in turn. The read callback shows or invalidates that index's data in the
 * second view, then advances the index and clears the pending flag, so the update handler and the
 * callback share streamPollIndex and streamReadPending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Hardware = Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassC.AnalogEx
{
    class AExControlView : DeskContent
    {
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonLogger;
        private ToolStripLabel toolStripLabelFileName;
        private ToolStripButton toolStripButtonControls;
        private ToolStripButton toolStripButtonRegs;
        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// Both views are null until OnContentLoad creates them.
        /// </summary>
        private AExControlView1 v1 = null;
        private AExControlView2 v2 = null;

        private bool isPolling = false;
        /// <summary>
        /// Number of stream polls; while it is 0, no stream reads are issued.
        /// </summary>
        private int streamMaxIndex = 0;
        /// <summary>
        /// Index of the next stream to read; it is wrapped back to 0 before each read once it
        /// reaches streamMaxIndex.
        /// </summary>
        private int streamPollIndex = 0;
        /// <summary>
        /// True from issuing a stream read until its callback runs, so only one read is in flight
        /// at a time.
        /// </summary>
        private bool streamReadPending = false;

        public AExControlView()
            : base()
        {
            InitializeComponent();
        }

        #region Override Methods

        public override void OnContentLoad()
        {
            v1 = new AExControlView1(DeviceApp) { Dock = DockStyle.Fill };
            v2 = new AExControlView2(DeviceApp) { Dock = DockStyle.Fill, Visible = false };

            // toolStrip1 is added last so it is docked first and takes the top edge; the Fill
            // views then share the space below it.
            Controls.Clear();
            Controls.Add(v2);
            Controls.Add(v1);
            Controls.Add(toolStrip1);

            var streams = DeviceApp[SectionCode.Setup_Streams] as IModbusMasterRead;

            // Without a streams section the sub-views are not loaded and streamMaxIndex keeps its old
            // value, so stream reads stay off when it is 0.
            if (streams != null && v1 != null)
            {
                v1.OnContentLoad();
                v2.OnContentLoad();

                streamMaxIndex = streams.Polls.Count;
            }
            // Restarts the stream cycle at the first stream.
            streamPollIndex = 0;
        }

        /// <summary>
        /// Refreshes the existing views without recreating them, then recounts the stream polls.
        /// </summary>
        public override void OnContentChanged(IDeviceObject pIObj)
        {
            var streams = DeviceApp[SectionCode.Setup_Streams] as IModbusMasterRead;

            if (streams != null && v1 != null)
            {
                v1.OnContentChanged();
                v2.OnContentChanged();
                streamMaxIndex = streams.Polls.Count;
            }
            streamPollIndex = 0;
        }

        public override void SetPollingState(bool state)
        {
            isPolling = state;
            // turn on data poll
            if (state)
                DeviceApp.AddCoreDataListener(onReceiveAnalysisCoreDataUpdate, null);
            else
                DeviceApp.RemoveCoreDataListener(onReceiveAnalysisCoreDataUpdate);
        }

        #endregion

        #region Main Logic

        private void onReceiveAnalysisCoreDataUpdate(IDeviceSection dRec, object asyncObj)
        {
            if (v1 != null)
                v1.ShowData(dRec as ICoreResults);

            if (v2 != null)
            {
                // stream devices
                if (streamMaxIndex > 0 && !streamReadPending)
                {
                    // read stream data for each channel (stream)
                    if (streamPollIndex >= streamMaxIndex)
                        streamPollIndex = 0;

                    var rangeStream = DeviceApp[SectionCode.Results_Stream];
                    ushort streamSize = rangeStream.AccessSize(1);
                    // Each stream occupies streamSize units, so with a size of 20, index 2 reads
                    // from offset 40.
                    uint streamOffset = (uint)(streamSize * streamPollIndex);
                    uint streamKey = Hardware.ClassC.DeviceCore.CreateKey(Hardware.ClassC.OSAccessCode.Device_Stream_Result, streamOffset);

                    // The flag is set before Read because, if the callback ran inside Read,
                    // setting it afterwards would leave it true and stop all further stream reads.
                    streamReadPending = true;
                    CommAPI.Read(DeviceApp.Link, null, streamKey, streamSize, onReceiveStreamData);
                }
            }
        }

        private void onReceiveStreamData(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
                v2.ShowData(stream, streamPollIndex);
            else
                v2.InvalidateData(streamPollIndex);

            // The index is advanced only after the data is shown, so ShowData and InvalidateData
            // get the same index the read was issued for.
            streamPollIndex++;
            streamReadPending = false;
        }

        #endregion

        #region GUI Handlers

        private void toolStripButtonLogger_Click(object sender, EventArgs e)
        {
            if (v2.IsLogging)
            {
                v2.StopLogger();
                toolStripLabelFileName.Text = null;
                toolStripButtonLogger.Text = "Start Logger";
            }
            else
            {
                // Export File CSV
                OpenFileDialog dlg = new OpenFileDialog();
                // Gives the filter "CSV (*.csv)|*.csv|All files (*.*)|*.*".
                dlg.Filter = String.Format("{0} (*{1})|*{1}|All files (*.*)|*.*", "CSV", ".csv");
                // Lets the user type the name of a file that does not exist yet.
                dlg.CheckFileExists = false;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    v2.StartLogger(dlg.FileName);
                    // The label shows the file name without its folder or extension.
                    toolStripLabelFileName.Text = Path.GetFileNameWithoutExtension(dlg.FileName);
                    toolStripButtonLogger.Text = "Stop Logger";
                }
            }   
        }

        private void toolStripButtonControls_Click(object sender, EventArgs e)
        {
            v1.Visible = true;
            v2.Visible = false;
        }

        private void toolStripButtonRegs_Click(object sender, EventArgs e)
        {
            v1.Visible = false;
            v2.Visible = true;
        }

        #endregion

        #region Component Designer

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AExControlView));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonControls = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRegs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonLogger = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelFileName = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonControls,
            this.toolStripButtonRegs,
            this.toolStripSeparator1,
            this.toolStripButtonLogger,
            this.toolStripLabelFileName});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(801, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonControls
            // 
            this.toolStripButtonControls.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonControls.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonControls.Image")));
            this.toolStripButtonControls.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonControls.Name = "toolStripButtonControls";
            this.toolStripButtonControls.Size = new System.Drawing.Size(56, 22);
            this.toolStripButtonControls.Text = "Controls";
            this.toolStripButtonControls.Click += new System.EventHandler(this.toolStripButtonControls_Click);
            // 
            // toolStripButtonRegs
            // 
            this.toolStripButtonRegs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRegs.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRegs.Image")));
            this.toolStripButtonRegs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRegs.Name = "toolStripButtonRegs";
            this.toolStripButtonRegs.Size = new System.Drawing.Size(58, 22);
            this.toolStripButtonRegs.Text = "Registers";
            this.toolStripButtonRegs.Click += new System.EventHandler(this.toolStripButtonRegs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.AutoSize = false;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(54, 25);
            // 
            // toolStripButtonLogger
            // 
            this.toolStripButtonLogger.Image = global::Mibedor.ICE.MFC.Properties.Resources.xls;
            this.toolStripButtonLogger.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonLogger.Name = "toolStripButtonLogger";
            this.toolStripButtonLogger.Size = new System.Drawing.Size(91, 22);
            this.toolStripButtonLogger.Text = "Start Logger";
            this.toolStripButtonLogger.Click += new System.EventHandler(this.toolStripButtonLogger_Click);
            // 
            // toolStripLabelFileName
            // 
            this.toolStripLabelFileName.Name = "toolStripLabelFileName";
            this.toolStripLabelFileName.Size = new System.Drawing.Size(0, 22);
            // 
            // AExControlView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Name = "AExControlView";
            this.Size = new System.Drawing.Size(801, 599);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
