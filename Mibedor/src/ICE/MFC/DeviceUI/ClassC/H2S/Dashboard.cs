/*
 * Tabbed desk panel that hosts two H2S dashboard controls, one per page, and forwards live
 * analysis results to the control on the selected tab. Polling starts when the panel is shown
 * while the port is online, stops when it is hidden, and follows comm link changes. Each switch
 * registers or removes a core-data listener and passes the same state to both child controls.
 */
namespace Mibedor.ICE.MFC.DeviceUI.ClassC.H2S
{
	using System.Drawing;
	using System.Windows.Forms;
	using Mibedor.Devices;
	using Mibedor.ICE.MFC.Desktop;

	internal class Dashboard : DeskContent
	{
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage page1;
        private H2SDashboard1 ctrl1;
        private System.Windows.Forms.TabPage page2;
        private H2SDashboard2 ctrl2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private bool isPolling = false;

        #region Windows Form Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.page1 = new System.Windows.Forms.TabPage("Streams & IO");
            this.ctrl1 = new H2SDashboard1();
            this.page2 = new System.Windows.Forms.TabPage("Status");
            this.ctrl2 = new H2SDashboard2();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(984, 745);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TabPages.AddRange(new TabPage[] { this.page1, this.page2 });
            // 
            // ctrl1
            // 
            this.ctrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrl1.Location = new System.Drawing.Point(0, 0);
            this.ctrl1.Name = "ctrl1";
            this.ctrl1.TabIndex = 1;
            page1.Controls.Add(this.ctrl1);
            // 
            // ctrl2
            // 
            this.ctrl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrl2.Location = new System.Drawing.Point(0, 0);
            this.ctrl2.Name = "ctrl2";
            this.ctrl2.TabIndex = 2;
            page2.Controls.Add(this.ctrl2);
            // 
            // Dashboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "Dashboard";
            this.Size = new System.Drawing.Size(984, 745);
            this.ResumeLayout(false);

		}
		#endregion

		public Dashboard()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        public override void SetPollingState(bool enable)
        {
            isPolling = enable;
            if (enable)
                DeviceApp.AddCoreDataListener(new UICoreDevice.OnReceiveSharedData(onReceiveAnalysisCoreDataUpdate), null);
            else
                DeviceApp.RemoveCoreDataListener(new UICoreDevice.OnReceiveSharedData(onReceiveAnalysisCoreDataUpdate));

            this.ctrl1.SetPollingState(enable);
            this.ctrl2.SetPollingState(enable);
        }
        /// <summary>
        /// The dashboard polls the live results while it is shown and the port is open.
        /// </summary>
        public override void OnPrepareShow()
        {
            base.OnPrepareShow();
            // If the port is offline, polling waits until OnCommLinkStatusChanged reports the link
            // as up.
            if (CommAPI.PortIsOnline) SetPollingState(true);
        }
        public override void OnPrepareHide()
        {
            SetPollingState(false);
        }
        public override void OnCommLinkStatusChanged(bool newState)
        {
            // Mirrors the link state directly: true registers the listener and false removes it.
            SetPollingState(newState);
        }
        private void onReceiveAnalysisCoreDataUpdate(IDeviceSection dRec, object asyncObj)
        {
            // Records that are not ICoreResultsPD are ignored.
            ICoreResultsPD pdRec = dRec as ICoreResultsPD;
            if (pdRec != null)
            {
                // Indices follow the AddRange order in InitializeComponent, so 0 routes to the
                // Streams & IO control and 1 to the Status control. The control on the hidden tab
                // gets no updates until its tab is selected and another record arrives.
                switch(this.tabControl1.SelectedIndex)
                {
                    case 0:
                        this.ctrl1.OnReceiveAnalysisCoreDataUpdate(pdRec);
                        this.ctrl1.Invalidate();
                        break;
                    case 1:
                        this.ctrl2.OnReceiveAnalysisCoreDataUpdate(pdRec);
                        this.ctrl2.Invalidate();
                        break;
                }
            }
        }
	}
}
