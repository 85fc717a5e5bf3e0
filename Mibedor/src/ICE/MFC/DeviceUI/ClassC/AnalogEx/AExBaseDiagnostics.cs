/*
 * Builds a diagnostics page that ties eight analog-output calibration panels and three protocol
 * analyzer views to the device once content loads, and lets the user switch a diagnostics mode on
 * and off. Turning the mode on starts a repeating timer that re-sends the diagnostics request to
 * DeviceApp, shows the relay checkboxes and calibration panels, and has each panel send its value.
 * Turning it off stops the timer before the exit request is sent. The four relay checkboxes share
 * one handler that packs their states into a bit mask for SetDiscreteOutputs.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassC.AnalogEx
{
    /// <summary>
    /// Diagnostics page with three protocol analyzer views, eight analog-output calibration panels
    /// and four relay checkboxes.
    /// </summary>
    internal class AExBaseDiagnostics : DeskContent
    {
        /// <summary>
        /// calTimer.Enabled is the only record of whether diagnostics mode is on. The relays and
        /// calibration panels are shown only while it is true.
        /// </summary>
        Timer calTimer = null;
        /// <summary>
        /// Relay checkboxes in relay order. They are used only for showing and hiding, because the
        /// mask handler reads the checkbox fields directly.
        /// </summary>
        List<CheckBox> checkBoxes;
        /// <summary>
        /// Index i here is paired with AnalogOutputs[i] in OnContentLoad, so the order of the Adds
        /// in the constructor decides which panel shows which output.
        /// </summary>
        List<UserControlAOCalibrate> aoCals;

        private UserControlProtocolAnalyzer userControlProtocolAnalyzer1;
        private UserControlProtocolAnalyzer userControlProtocolAnalyzer2;
        private UserControlProtocolAnalyzer userControlProtocolAnalyzer3;
        private UserControlAOCalibrate userControlAOCalibrate1;
        private UserControlAOCalibrate userControlAOCalibrate2;
        private UserControlAOCalibrate userControlAOCalibrate3;
        private UserControlAOCalibrate userControlAOCalibrate4;
        private UserControlAOCalibrate userControlAOCalibrate5;
        private UserControlAOCalibrate userControlAOCalibrate6;
        private UserControlAOCalibrate userControlAOCalibrate7;
        private UserControlAOCalibrate userControlAOCalibrate8;
        private CheckBox checkBox1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private Button buttonCal;
        private System.ComponentModel.IContainer components = null;

        public AExBaseDiagnostics()
        {
            // This has to run first, because the lists below take the control fields it creates.
            // If it ran later, the lists would hold nulls.
            InitializeComponent();
            checkBoxes = new List<CheckBox>();
            checkBoxes.Add(checkBox1);
            checkBoxes.Add(checkBox2);
            checkBoxes.Add(checkBox3);
            checkBoxes.Add(checkBox4);
            aoCals = new List<UserControlAOCalibrate>();
            aoCals.Add(userControlAOCalibrate1);
            aoCals.Add(userControlAOCalibrate2);
            aoCals.Add(userControlAOCalibrate3);
            aoCals.Add(userControlAOCalibrate4);
            aoCals.Add(userControlAOCalibrate5);
            aoCals.Add(userControlAOCalibrate6);
            aoCals.Add(userControlAOCalibrate7);
            aoCals.Add(userControlAOCalibrate8);
            calTimer = new Timer();
            // While diagnostics mode is on, the request is sent again every 5000 ms.
            calTimer.Interval = 5000;
            calTimer.Tick += calTimer_Tick;

            // The timer starts disabled, so relays and calibration panels start hidden.
            _setVisible();
        }


        public override void OnContentLoad()
        {
            base.OnContentLoad();
            IAnalogOuts aOuts = DeviceApp[SectionCode.Setup_Analog_Output] as IAnalogOuts;
            // Only the first min(8, output count) panels get parameters. With 6 outputs, panels 7
            // and 8 are left unset, and outputs beyond 8 get no panel.
            for (int i=0, l = Math.Min(aoCals.Count, aOuts.AnalogOutputs.Count); i<l; i++)            
                aoCals[i].SetParameters(aOuts.AnalogOutputs[i]);

            // Each analyzer gets a distinct index from 0 to 2. That order matches the docked views
            // from top to bottom, at y = 0, 95 and 190.
            userControlProtocolAnalyzer1.SetParameters(0, DeviceApp);
            userControlProtocolAnalyzer2.SetParameters(1, DeviceApp);
            userControlProtocolAnalyzer3.SetParameters(2, DeviceApp);
        }

        /// <summary>
        /// Shared by all four checkboxes. The whole mask is rebuilt on every change, so the device
        /// always receives the state of all four relays.
        /// </summary>
        void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Relay n sets bit n-1. Relays 1 and 3 checked give 1 | 4 = 5.
            uint iEnable = 0;
            if (checkBox1.Checked) iEnable |= 1;
            if (checkBox2.Checked) iEnable |= 2;
            if (checkBox3.Checked) iEnable |= 4;
            if (checkBox4.Checked) iEnable |= 8;

            byte relayE_D = 0; // For now, assume only need output enables...
            // The second argument is always 0 here, so only the enable mask changes between calls.
            DeviceApp.SetDiscreteOutputs(iEnable, relayE_D);
        }

        void calTimer_Tick(object sender, EventArgs e)
        {
            // Sends the same request, with the same arguments, as the entry branch of
            // buttonCal_Click. It runs only while the timer is enabled.
            DeviceApp.SetDiagnosticsMode(true, 10U);
        }

        private void buttonCal_Click(object sender, EventArgs e)
        {
            // The toggle must come before _setVisible, which reads calTimer.Enabled.
            calTimer.Enabled = !calTimer.Enabled;
            _setVisible();

            if (calTimer.Enabled)
            {
                // Sent at once, because the first tick only fires after 5 s.
                DeviceApp.SetDiagnosticsMode(true, 10U);
                buttonCal.Text = "Exit Diagnostics Mode";
                // Runs over all eight panels, not only the ones that OnContentLoad gave parameters
                // to.
                for (int i = 0; i < aoCals.Count; i++)
                    aoCals[i].SendValue();      // Send the analog output values...There is no Protected mode or commit button...
            }
            else
            {
                // The timer is already stopped here, so no later tick turns the mode back on.
                DeviceApp.SetDiagnosticsMode(false, 0U);
                // Puts back the designer's initial text, so the button label again matches the
                // state where the timer is off.
                buttonCal.Text = "Enter Diagnostics Mode";
            }
        }

        void _setVisible()
        {
            // Only visibility changes here. When the mode is left, each checkbox keeps its Checked
            // state and the relay mask last sent is not cleared.
            for (int i = 0; i < checkBoxes.Count; i++)
                checkBoxes[i].Visible = calTimer.Enabled;
            for (int i = 0; i < aoCals.Count; i++)
                aoCals[i].Visible = calTimer.Enabled;
        }
        
     
        /// <summary>
        /// Returns a fixed title that does not depend on the device.
        /// </summary>
        public override string ToString()
        {
            return "Base Diagnostics";
        }

        #region Designer generated code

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
            // calTimer is created in code rather than added to components, so it is disposed
            // separately here.
            if (disposing && (calTimer != null))
            {
                calTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.buttonCal = new System.Windows.Forms.Button();
            this.userControlAOCalibrate8 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlAOCalibrate();
            this.userControlAOCalibrate7 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlAOCalibrate();
            this.userControlAOCalibrate6 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlAOCalibrate();
            this.userControlAOCalibrate5 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlAOCalibrate();
            this.userControlAOCalibrate4 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlAOCalibrate();
            this.userControlAOCalibrate3 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlAOCalibrate();
            this.userControlAOCalibrate2 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlAOCalibrate();
            this.userControlAOCalibrate1 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlAOCalibrate();
            this.userControlProtocolAnalyzer3 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlProtocolAnalyzer();
            this.userControlProtocolAnalyzer2 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlProtocolAnalyzer();
            this.userControlProtocolAnalyzer1 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlProtocolAnalyzer();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(25, 486);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(69, 17);
            this.checkBox1.TabIndex = 11;
            this.checkBox1.Text = "Relay #1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(141, 486);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(69, 17);
            this.checkBox2.TabIndex = 12;
            this.checkBox2.Text = "Relay #2";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(254, 486);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(69, 17);
            this.checkBox3.TabIndex = 13;
            this.checkBox3.Text = "Relay #3";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(371, 486);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(69, 17);
            this.checkBox4.TabIndex = 14;
            this.checkBox4.Text = "Relay #4";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // buttonCal
            // 
            this.buttonCal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCal.Location = new System.Drawing.Point(701, 479);
            this.buttonCal.Name = "buttonCal";
            this.buttonCal.Size = new System.Drawing.Size(101, 74);
            this.buttonCal.TabIndex = 15;
            this.buttonCal.Text = "Enter Diagnostics Mode";
            this.buttonCal.UseVisualStyleBackColor = true;
            this.buttonCal.Click += new System.EventHandler(this.buttonCal_Click);
            // 
            // userControlAOCalibrate8
            // 
            this.userControlAOCalibrate8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlAOCalibrate8.Location = new System.Drawing.Point(701, 289);
            this.userControlAOCalibrate8.Name = "userControlAOCalibrate8";
            this.userControlAOCalibrate8.Size = new System.Drawing.Size(101, 184);
            this.userControlAOCalibrate8.TabIndex = 10;
            // 
            // userControlAOCalibrate7
            // 
            this.userControlAOCalibrate7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlAOCalibrate7.Location = new System.Drawing.Point(601, 289);
            this.userControlAOCalibrate7.Name = "userControlAOCalibrate7";
            this.userControlAOCalibrate7.Size = new System.Drawing.Size(101, 184);
            this.userControlAOCalibrate7.TabIndex = 9;
            // 
            // userControlAOCalibrate6
            // 
            this.userControlAOCalibrate6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlAOCalibrate6.Location = new System.Drawing.Point(501, 289);
            this.userControlAOCalibrate6.Name = "userControlAOCalibrate6";
            this.userControlAOCalibrate6.Size = new System.Drawing.Size(101, 184);
            this.userControlAOCalibrate6.TabIndex = 8;
            // 
            // userControlAOCalibrate5
            // 
            this.userControlAOCalibrate5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlAOCalibrate5.Location = new System.Drawing.Point(401, 289);
            this.userControlAOCalibrate5.Name = "userControlAOCalibrate5";
            this.userControlAOCalibrate5.Size = new System.Drawing.Size(101, 184);
            this.userControlAOCalibrate5.TabIndex = 7;
            // 
            // userControlAOCalibrate4
            // 
            this.userControlAOCalibrate4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlAOCalibrate4.Location = new System.Drawing.Point(301, 289);
            this.userControlAOCalibrate4.Name = "userControlAOCalibrate4";
            this.userControlAOCalibrate4.Size = new System.Drawing.Size(101, 184);
            this.userControlAOCalibrate4.TabIndex = 6;
            // 
            // userControlAOCalibrate3
            // 
            this.userControlAOCalibrate3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlAOCalibrate3.Location = new System.Drawing.Point(201, 290);
            this.userControlAOCalibrate3.Name = "userControlAOCalibrate3";
            this.userControlAOCalibrate3.Size = new System.Drawing.Size(101, 184);
            this.userControlAOCalibrate3.TabIndex = 5;
            // 
            // userControlAOCalibrate2
            // 
            this.userControlAOCalibrate2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlAOCalibrate2.Location = new System.Drawing.Point(101, 290);
            this.userControlAOCalibrate2.Name = "userControlAOCalibrate2";
            this.userControlAOCalibrate2.Size = new System.Drawing.Size(101, 184);
            this.userControlAOCalibrate2.TabIndex = 4;
            // 
            // userControlAOCalibrate1
            // 
            this.userControlAOCalibrate1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlAOCalibrate1.Location = new System.Drawing.Point(1, 290);
            this.userControlAOCalibrate1.Name = "userControlAOCalibrate1";
            this.userControlAOCalibrate1.Size = new System.Drawing.Size(101, 184);
            this.userControlAOCalibrate1.TabIndex = 3;
            // 
            // userControlProtocolAnalyzer3
            // 
            this.userControlProtocolAnalyzer3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlProtocolAnalyzer3.Dock = System.Windows.Forms.DockStyle.Top;
            this.userControlProtocolAnalyzer3.Location = new System.Drawing.Point(0, 190);
            this.userControlProtocolAnalyzer3.Name = "userControlProtocolAnalyzer3";
            this.userControlProtocolAnalyzer3.Size = new System.Drawing.Size(805, 95);
            this.userControlProtocolAnalyzer3.TabIndex = 2;
            // 
            // userControlProtocolAnalyzer2
            // 
            this.userControlProtocolAnalyzer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlProtocolAnalyzer2.Dock = System.Windows.Forms.DockStyle.Top;
            this.userControlProtocolAnalyzer2.Location = new System.Drawing.Point(0, 95);
            this.userControlProtocolAnalyzer2.Name = "userControlProtocolAnalyzer2";
            this.userControlProtocolAnalyzer2.Size = new System.Drawing.Size(805, 95);
            this.userControlProtocolAnalyzer2.TabIndex = 1;
            // 
            // userControlProtocolAnalyzer1
            // 
            this.userControlProtocolAnalyzer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.userControlProtocolAnalyzer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.userControlProtocolAnalyzer1.Location = new System.Drawing.Point(0, 0);
            this.userControlProtocolAnalyzer1.Name = "userControlProtocolAnalyzer1";
            this.userControlProtocolAnalyzer1.Size = new System.Drawing.Size(805, 95);
            this.userControlProtocolAnalyzer1.TabIndex = 0;
            // 
            // AExBaseDiagnostics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCal);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.userControlAOCalibrate8);
            this.Controls.Add(this.userControlAOCalibrate7);
            this.Controls.Add(this.userControlAOCalibrate6);
            this.Controls.Add(this.userControlAOCalibrate5);
            this.Controls.Add(this.userControlAOCalibrate4);
            this.Controls.Add(this.userControlAOCalibrate3);
            this.Controls.Add(this.userControlAOCalibrate2);
            this.Controls.Add(this.userControlAOCalibrate1);
            this.Controls.Add(this.userControlProtocolAnalyzer3);
            this.Controls.Add(this.userControlProtocolAnalyzer2);
            this.Controls.Add(this.userControlProtocolAnalyzer1);
            this.Name = "AExBaseDiagnostics";
            this.Size = new System.Drawing.Size(805, 561);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
