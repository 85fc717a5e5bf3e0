/*
 * A WinForms panel that shows one H2S module card: two detector sub-panels, a machine-state line,
 * the current analysis name and elapsed time, and a click area that forces a long tape run.
 * OnContentChanged binds a card, hands each sensor to its sub-panel and caches the card's results
 * and analyses sections. RefreshOutput1 then takes fresh card data and uses those cached sections
 * to pick a runtime slot and fill the labels. Binding must therefore come before refreshing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;


using Mibedor.ICE.MFC.Decorations.Geometrics;


using Mibedor.Devices;

using static Mibedor.Devices.Hardware.ClassF.HybridX;

using Mibedor.Devices.Communications;

using System.IO;


namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    internal class UserControlIOResH2SModule : UserControlIOResBase
    {
        #region Fields

        /// <summary>
        /// True only while OnContentChanged runs, including during the _updateSurface call it
        /// makes.
        /// </summary>
        bool isLoading = false;

        private DeviceButton deviceButtonLongTapeRun;

        /// <summary>
        /// Stays null until a card is bound; PollingSize, Results and the click handler all check
        /// for that.
        /// </summary>
        private IOCardDat_H2SModule hRes = null;

        private UserControlIOResH2SSensor userControlIOResH2SSensor1;
        private UserControlIOResH2SSensor userControlIOResH2SSensor2;

        private Label labelMachineState;

        /// <summary>
        /// Looked up from the bound card's application and read by RefreshOutput1. Binding null
        /// leaves them holding the previous card's sections.
        /// </summary>
        ICoreResultsF hSecRes = null;
        IHybridAnalyses hSecAna = null;

        private Label labelAnalysisName;
        private Label labelAnalysisTime;

        private System.ComponentModel.IContainer components = null;

	    #endregion

        #region Constructors

        public UserControlIOResH2SModule()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Clears the designer placeholders ("Idle", "Analysis", "0") so nothing shows until
            // the first refresh.
            this.labelAnalysisName.Text = this.labelAnalysisTime.Text = this.labelMachineState.Text = null;
        }

        #endregion

        #region Public Methods

        public void OnContentChanged(IOCardDat_H2SModule pHRes)
        {
            this.isLoading = true;

            this.hRes = pHRes;
            if (this.hRes != null)
            {
			    IOCardCfg_H2SModule hConfigCard = this.hRes.Config as IOCardCfg_H2SModule;

                this.userControlIOResH2SSensor1.OnContentChanged(this.hRes.Sensor1);
                this.userControlIOResH2SSensor2.OnContentChanged(this.hRes.Sensor2);

                // Each detector panel is shown only when its detector is enabled in the card
                // configuration.
                this.userControlIOResH2SSensor1.Visible = hConfigCard.Detector1Enable;
                this.userControlIOResH2SSensor2.Visible = hConfigCard.Detector2Enable;

                this.deviceButtonLongTapeRun.Initialize(null);

                // Sections are fetched by code, and the as-casts give null if a section has
                // another type.
                hSecRes = this.hRes.App[SectionCode.Results_Core_System] as ICoreResultsF;
                hSecAna = this.hRes.App[SectionCode.Setup_Analyses] as IHybridAnalyses;
            }
            else
            {
                this.userControlIOResH2SSensor1.Visible = false;
                this.userControlIOResH2SSensor2.Visible = false;
            }

            // Runs before isLoading is reset, so anything reached from here still sees the binding
            // in progress.
            this._updateSurface();

            this.isLoading = false;
        }

        public int PollingSize
        {
            // Whole bytes only. For example, 64 bits gives 8 and 12 bits gives 1, and with no card
            // it is 0.
            get { return (this.hRes != null) ? this.hRes.BitSize / 8 : 0; }
        }

        public IOCardDat_H2SModule Results
        {
            get { return this.hRes; }
        }

        /// <summary>
        /// Expects OnContentChanged to have run with a card, since hSecRes and hSecAna are read
        /// whenever a slot is found.
        /// </summary>
        public void RefreshOutput1(IOCardDat_H2SModule hDat)
        {
            int resIndex = -1;

            // Only machine IDs 0 to 3 map to a runtime slot, and sensor 1 wins when both qualify.
            // If neither does, both analysis labels are cleared.
            if (hDat.Sensor1.Stats.MachineID < 4) resIndex = (int)hDat.Sensor1.Stats.MachineID;
            else if (hDat.Sensor2.Stats.MachineID < 4) resIndex = (int)hDat.Sensor2.Stats.MachineID;

            IAnalysisRuntimeX hRun = null;
            // Example: Sensor1 MachineID 5 and Sensor2 MachineID 2 give resIndex 2, which selects
            // Stats3. Any other resIndex, including -1, leaves hRun null.
            switch (resIndex)
            {
                case 0: hRun = hSecRes.Stats1; break;
                case 1: hRun = hSecRes.Stats2; break;
                case 2: hRun = hSecRes.Stats3; break;
                case 3: hRun = hSecRes.Stats4; break;
            }

            if (hRun != null)
            {
                // A run whose analysis ID has no setup entry clears both labels rather than
                // showing a stale name.
                IHybridAnalysis hAna = hSecAna.Array[hRun.AnalysisID];
                if (hAna != null)
                {
                    this.labelAnalysisTime.Text = hRun.Elapsed.Text;
                    this.labelAnalysisName.Text = hAna.Name;
                }
                else this.labelAnalysisName.Text = this.labelAnalysisTime.Text = null;
            }
            else this.labelAnalysisName.Text = this.labelAnalysisTime.Text = null;

            // The machine state is written whether or not a runtime slot was found.
            this.labelMachineState.Text = hDat.MachineState;

            // Both sub-panels are refreshed even when the configuration hides one of them.
            this.userControlIOResH2SSensor1.RefreshOutput1(hDat.Sensor1);
            this.userControlIOResH2SSensor2.RefreshOutput1(hDat.Sensor2);
        }

        #endregion

        #region Protected Methods

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // The button is never made visible, so its area is tested here against the click on
            // this control; Bounds and e.Location are both in this control's coordinates.
            if (this.deviceButtonLongTapeRun.Bounds.Contains(e.Location))
            {
                if (hRes != null)
                {
                    IDeviceApplicationX hApp = hRes.App as IDeviceApplicationX;
                    // A card whose parent is a retrofit card is addressed in the IOCard group; any
                    // other parent uses the MachineEngineering group.
                    byte addrGroup = (byte)((hRes.Parent is IOCardDat_Retrofit) ? IO_RetroGroupSensor.IOCard : IO_RetroGroupSensor.MachineEngineering);
                    // The card address is sent as a byte together with the address group chosen
                    // above.
                    hApp.ForceLongTapeRun((byte)hRes.Config.CardAddress, addrGroup);
                }
            }
        }

        /// <summary>
        /// components owns the long-tape-run button, which was constructed with this.components, so
        /// disposing it releases that button too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion

        #region Private Methods

        void onRxDataCallback(CommResponseCode code, Stream stream, Object asyncObj)
        {
        }

		#endregion

        /// <summary>
        /// The button's location (102, 3) and size 203x40 set the hit area that OnMouseClick tests,
        /// even though it stays hidden. The sensor panels sit side by side below the state label.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlIOResH2SModule));
            this.userControlIOResH2SSensor2 = new UserControlIOResH2SSensor();
            this.userControlIOResH2SSensor1 = new UserControlIOResH2SSensor();
            this.deviceButtonLongTapeRun = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.labelMachineState = new System.Windows.Forms.Label();
            this.labelAnalysisName = new System.Windows.Forms.Label();
            this.labelAnalysisTime = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // userControlIOResH2SSensor2
            // 
            this.userControlIOResH2SSensor2.BackColor = System.Drawing.Color.Black;
            this.userControlIOResH2SSensor2.ForeColor = System.Drawing.Color.Black;
            this.userControlIOResH2SSensor2.Location = new System.Drawing.Point(211, 59);
            this.userControlIOResH2SSensor2.Name = "userControlIOResH2SSensor2";
            this.userControlIOResH2SSensor2.Size = new System.Drawing.Size(203, 473);
            this.userControlIOResH2SSensor2.TabIndex = 40;
            // 
            // userControlIOResH2SSensor1
            // 
            this.userControlIOResH2SSensor1.BackColor = System.Drawing.Color.Black;
            this.userControlIOResH2SSensor1.ForeColor = System.Drawing.Color.Black;
            this.userControlIOResH2SSensor1.Location = new System.Drawing.Point(6, 59);
            this.userControlIOResH2SSensor1.Name = "userControlIOResH2SSensor1";
            this.userControlIOResH2SSensor1.Size = new System.Drawing.Size(199, 473);
            this.userControlIOResH2SSensor1.TabIndex = 39;
            // 
            // deviceButtonLongTapeRun
            // 
            this.deviceButtonLongTapeRun.BackColor = System.Drawing.Color.Black;
            this.deviceButtonLongTapeRun.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonLongTapeRun.BackgroundImage")));
            this.deviceButtonLongTapeRun.BorderColorInside = System.Drawing.Color.White;
            this.deviceButtonLongTapeRun.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceButtonLongTapeRun.BorderWidth = 4;
            this.deviceButtonLongTapeRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonLongTapeRun.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceButtonLongTapeRun.IsEnabled = true;
            this.deviceButtonLongTapeRun.LanguageID = -1;
            this.deviceButtonLongTapeRun.Location = new System.Drawing.Point(102, 3);
            this.deviceButtonLongTapeRun.Name = "deviceButtonLongTapeRun";
            this.deviceButtonLongTapeRun.Size = new System.Drawing.Size(203, 40);
            this.deviceButtonLongTapeRun.TabIndex = 38;
            this.deviceButtonLongTapeRun.Text = "Long Tape Run";
            this.deviceButtonLongTapeRun.Visible = false;
            // 
            // labelMachineState
            // 
            this.labelMachineState.Location = new System.Drawing.Point(102, 46);
            this.labelMachineState.Name = "labelMachineState";
            this.labelMachineState.Size = new System.Drawing.Size(203, 13);
            this.labelMachineState.TabIndex = 41;
            this.labelMachineState.Text = "Idle";
            this.labelMachineState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelAnalysisName
            // 
            this.labelAnalysisName.AutoSize = true;
            this.labelAnalysisName.Location = new System.Drawing.Point(16, 13);
            this.labelAnalysisName.Name = "labelAnalysisName";
            this.labelAnalysisName.Size = new System.Drawing.Size(45, 13);
            this.labelAnalysisName.TabIndex = 42;
            this.labelAnalysisName.Text = "Analysis";
            // 
            // labelAnalysisTime
            // 
            this.labelAnalysisTime.AutoSize = true;
            this.labelAnalysisTime.Location = new System.Drawing.Point(16, 30);
            this.labelAnalysisTime.Name = "labelAnalysisTime";
            this.labelAnalysisTime.Size = new System.Drawing.Size(13, 13);
            this.labelAnalysisTime.TabIndex = 43;
            this.labelAnalysisTime.Text = "0";
            // 
            // UserControlIOResH2SModule
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.labelAnalysisTime);
            this.Controls.Add(this.labelAnalysisName);
            this.Controls.Add(this.labelMachineState);
            this.Controls.Add(this.userControlIOResH2SSensor2);
            this.Controls.Add(this.userControlIOResH2SSensor1);
            this.Controls.Add(this.deviceButtonLongTapeRun);
            this.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.Name = "UserControlIOResH2SModule";
            this.Size = new System.Drawing.Size(433, 592);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
