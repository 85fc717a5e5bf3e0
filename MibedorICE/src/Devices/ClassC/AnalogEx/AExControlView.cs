/*
 * Shows two sub-views under a toolstrip that switches which one is visible: a controls view and a
 * registers view. While polling, each core data update goes to the controls view and also starts
 * an async read of one stream result block. The stream index steps through the instrument's poll
 * count, so the registers view is refreshed one stream per update. A pending flag keeps a new
 * stream read from starting while one is outstanding, and the read callback advances the index.
 * OnContentLoad creates both sub-views, so it must run before polling or any toolstrip click.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Desktop;

namespace Mibedor.ICE.Devices.ClassC.AnalogEx
{
	
	/// <summary>
	/// Main analog view that handles the contents of both views - ClassC analog view controls
	/// and a "registers" view that aid field testing and debugging.
	/// </summary>
	internal class AExControlView : DeskContent
	{
		private ToolStrip toolStrip1;
		private ToolStripButton toolStripButtonLogger;
		private ToolStripLabel toolStripLabelFileName;
		private ToolStripButton toolStripButtonControls;
		private ToolStripButton toolStripButtonRegs;
		private ToolStripSeparator toolStripSeparator1;

		AExControlView1 v1 = null;
		AExControlView2 v2 = null;

		bool isPolling = false;

		/// <summary>
		/// Number of polls in the stream setup section; while zero, no stream reads are started.
		/// </summary>
		int streamMaxIndex = 0;
		/// <summary>
		/// Index of the next stream block to read; it wraps to 0 once it reaches streamMaxIndex.
		/// </summary>
		int streamPollIndex = 0;
		/// <summary>
		/// Set when a stream read is sent and cleared in onReceiveStreamData.
		/// </summary>
		bool streamReadPending = false;

		private System.ComponentModel.IContainer components = null;


		#region > Node setup ..

		public AExControlView()
		{
			InitializeComponent();
		}

		public override void OnContentLoad()
		{
			// create content sub-views, one for the final product containing most of the essential view items
			// the other as a supplementary view to the underlying registers
			v1 = new AExControlView1(DeviceApp);
			v1.Dock = DockStyle.Fill;

			v2 = new AExControlView2(DeviceApp);
			v2.Dock = DockStyle.Fill;
			v2.Visible = false;

			// dump all controls to ensure a correct resource update and force addition of children
			Controls.Clear();
			// The toolstrip is added last, so docking lays it out first at the top and the Fill
			// views take the remaining area.
			Controls.Add(v2);
			Controls.Add(v1);
			Controls.Add(toolStrip1);
			
			// check / prepare polls
			IModbusMasterRead instrument = DeviceApp[SectionCode.Setup_Streams] as IModbusMasterRead;

			// If the stream section does not implement IModbusMasterRead, the sub-views are not
			// loaded and streamMaxIndex keeps its previous value, which is 0 on first load.
			if (instrument != null && v1 != null)
			{
				v1.OnContentLoad();
				v2.OnContentLoad();

				streamMaxIndex = instrument.Polls.Count;
			}

			streamPollIndex = 0;
		}

		public override void OnContentChanged(IDeviceObject pIObj)
		{
			IModbusMasterRead instrument = DeviceApp[SectionCode.Setup_Streams] as IModbusMasterRead;

			if (instrument != null && v1 != null)
			{				
				v1.OnContentChanged();
				v2.OnContentChanged();

				streamMaxIndex = instrument.Polls.Count;
			}

			streamPollIndex = 0;
		}

		public override void SetPollingState (bool state)
		{
			isPolling = state;
			// The handler receives core updates only between SetPollingState(true) and
			// SetPollingState(false).
			if (state) DeviceApp.AddCoreDataListener(onReceiveAnalysisCoreDataUpdate, null);
			else DeviceApp.RemoveCoreDataListener(onReceiveAnalysisCoreDataUpdate);
		}

		#endregion


		#region > Core communications ..

		private void onReceiveAnalysisCoreDataUpdate(IDeviceSection dRec, object asyncObj)
		{
			// pass down results from control block (poll 1)
			if (v1 != null) v1.ShowData(dRec as ICoreResults);
			// v1 gets every update, but a stream read starts only when streams exist and no
			// earlier read is still outstanding.
			if (v2 != null && streamMaxIndex > 0 && !streamReadPending)
			{
				// update data in stream view within Register view tab
				if (streamPollIndex >= streamMaxIndex) streamPollIndex = 0;

				// analysis result type recast as full stream array result object to access next polled stream array
				IDeviceSection di = DeviceApp[SectionCode.Results_Stream];
				ushort sz = (ushort)di.AccessSize(1);
				// Byte offset of the block: with a block size of 64 and streamPollIndex 2, rm is
				// 128.
				uint rm = (uint)(sz * streamPollIndex);
				uint key = DeviceCore.CreateKey(OSAccessCode.Device_Stream_Result, rm);
				// initiate a response from device memory - this is enough to be able to correspond response data
				// to a stream definition but use an async callback rather than waiting if from a thread
				streamReadPending = true;
				CommAPI.Read(DeviceApp.Link, null, key, sz, onReceiveStreamData);
			}
		}

		private void onReceiveStreamData(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
		{
			// streamPollIndex still holds the index this read was issued for, because no new read
			// starts while one is pending.
			if (code == CommAPI.ResponseCode.Success) v2.ShowData(stream, streamPollIndex);
			else v2.InvalidateData(streamPollIndex);

			// The index may pass the last stream here; the next core update wraps it back to 0.
			streamPollIndex++;
			streamReadPending = false;
		}

        #endregion


        void toolStripButtonLogger_Click(object sender, EventArgs e)
        {
            if(v2.IsLogging)
            {
                v2.StopLogger();
                toolStripLabelFileName.Text = null;
				toolStripButtonLogger.Text = "Start Logger";
            }
            else
            {
                OpenFileDialog ofDialog = new OpenFileDialog();
                // The filter becomes "CSV (*.csv)|*.csv|All files (*.*)|*.*".
                ofDialog.Filter = string.Format("{0} (*{1})|*{1}|All files (*.*)|*.*", "CSV", ".csv");
                // Turning this off lets the user enter a new log file name.
                ofDialog.CheckFileExists = false;

                if (ofDialog.ShowDialog() == DialogResult.OK)
                {
                    v2.StartLogger(ofDialog.FileName);
                    toolStripLabelFileName.Text = Path.GetFileNameWithoutExtension(ofDialog.FileName);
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

		#region > Component  Designer generated code

		/// <summary> Clean up any resources being used. </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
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
			this.toolStripButtonLogger.Image = global::Mibedor.ICE.Properties.Resources.xls;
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
		#endregion
	}
}
