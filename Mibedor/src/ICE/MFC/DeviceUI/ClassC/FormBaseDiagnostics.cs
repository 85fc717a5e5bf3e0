/*
 * A desk page with three protocol analyzer panels across the top, a diagnostics button on the
 * right and a scrolling panel of analog output calibration controls. OnContentLoad rebuilds one
 * calibration control per analog output and gives each analyzer its index and the device
 * application. The button toggles a 5-second timer. While it runs, each tick repeats the
 * diagnostics-mode command to the device, the calibration panel is visible, and entering the mode
 * also sends every calibration value. Leaving the mode or shutting the page stops the timer.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassC
{
    /// <summary>
    /// Diagnostics of the ClassC GC and H2S analyzers: the three serial-port protocol analyzers,
    /// and in diagnostics mode one calibration panel per analog output.
    /// </summary>
    internal class FormBaseDiagnostics : DeskContent
    {
        /// <summary>
        /// Its Enabled flag also serves as the page's record of being in diagnostics mode.
        /// </summary>
        Timer calTimer = null;
        List<UserControlAOCalibrate> aoCals = new List<UserControlAOCalibrate>();
        List<UserControlProtocolAnalyzer> analyzers = new List<UserControlProtocolAnalyzer>();

        private FlowLayoutPanel panelAOs;
        private Button buttonCal;

        public FormBaseDiagnostics()
        {
            InitializeComponent();
            calTimer = new Timer();
            calTimer.Interval = 5000;
            calTimer.Tick += calTimer_Tick;
            // The timer starts disabled, so the calibration panel starts hidden.
            _setVisible();
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();

            // Clearing first keeps repeated loads from stacking duplicate panels.
            panelAOs.Controls.Clear();
            aoCals.Clear();
            // Without this section, or when it is not IAnalogOuts, no calibration panels are made.
            IAnalogOuts aOuts = DeviceApp[SectionCode.Setup_Analog_Output] as IAnalogOuts;
            if (aOuts != null)
            {
                for (int i = 0; i < aOuts.AnalogOutputs.Count; i++)
                {
                    UserControlAOCalibrate ao = new UserControlAOCalibrate();
                    ao.BorderStyle = BorderStyle.Fixed3D;
                    ao.Size = new System.Drawing.Size(101, 184);
                    ao.SetParameters(aOuts.AnalogOutputs[i]);
                    aoCals.Add(ao);
                    panelAOs.Controls.Add(ao);
                }
            }
            // The analyzers are created in InitializeComponent, so their indices are 0 to 2.
            for (int i = 0; i < analyzers.Count; i++)
                analyzers[i].SetParameters(i, DeviceApp);
            _setVisible();
        }

        void calTimer_Tick(object sender, EventArgs e)
        {
            // Repeating the enter command on each tick keeps the device in diagnostics mode while
            // the page stays in it.
            DeviceApp.SetDiagnosticsMode(true, 10U);
        }

        private void buttonCal_Click(object sender, EventArgs e)
        {
            // The toggle comes first so that _setVisible and the branch below see the new state.
            calTimer.Enabled = !calTimer.Enabled;
            _setVisible();

            if (calTimer.Enabled)
            {
                DeviceApp.SetDiagnosticsMode(true, 10U);
                buttonCal.Text = "Exit Diagnostics Mode";
                // Entering the mode pushes each panel's current value to its output.
                for (int i = 0; i < aoCals.Count; i++)
                    aoCals[i].SendValue();
            }
            else
            {
                DeviceApp.SetDiagnosticsMode(false, 0U);
                buttonCal.Text = "Enter Diagnostics Mode";
            }
        }

        public override void OnPrepareShutdown()
        {
            // Leaving the page while in diagnostics mode lets the device time out of it.
            calTimer.Enabled = false;
            base.OnPrepareShutdown();
        }

        void _setVisible()
        {
            panelAOs.Visible = calTimer.Enabled;
        }

        public override string ToString()
        {
            return "Base Diagnostics";
        }

        /// <summary>
        /// The table is added last, so it docks first at the top, 280 px high; the button then
        /// docks at the right, and the outputs panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            TableLayoutPanel tableAnalyzers = new TableLayoutPanel();
            tableAnalyzers.Dock = DockStyle.Top;
            tableAnalyzers.Height = 280;
            tableAnalyzers.ColumnCount = 3;
            tableAnalyzers.RowCount = 1;
            for (int i = 0; i < 3; i++)
            {
                tableAnalyzers.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3F));
                UserControlProtocolAnalyzer pa = new UserControlProtocolAnalyzer();
                pa.BorderStyle = BorderStyle.Fixed3D;
                pa.Dock = DockStyle.Fill;
                analyzers.Add(pa);
                tableAnalyzers.Controls.Add(pa, i, 0);
            }

            panelAOs = new FlowLayoutPanel();
            panelAOs.Dock = DockStyle.Fill;
            panelAOs.AutoScroll = true;

            buttonCal = new Button();
            buttonCal.Dock = DockStyle.Right;
            buttonCal.Width = 101;
            buttonCal.Text = "Enter Diagnostics Mode";
            buttonCal.UseVisualStyleBackColor = true;
            buttonCal.Click += new EventHandler(buttonCal_Click);

            SuspendLayout();
            Controls.Add(panelAOs);
            Controls.Add(buttonCal);
            Controls.Add(tableAnalyzers);
            Name = "FormBaseDiagnostics";
            Size = new System.Drawing.Size(805, 556);
            ResumeLayout(false);
        }
    }
}
