/*
 * Keeps a device in diagnostics mode and shows one H2S tab per qualifying IO card. buttonCal_Click
 * toggles calTimer, and its Enabled flag is the only record of whether the mode is on. While
 * enabled, each tick sends the enter request again. OnContentLoad gives each analyzer its index
 * and then builds the H2S tabs through OnContentChanged. Any tab built later takes the current
 * mode from the timer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.Diagnostics;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF
{
    /// <summary>
    /// ClassF diagnostics: enter/leave diagnostics mode, the three serial-port protocol analyzers,
    /// and one H2S diagnostics tab (motor, damping, auto-zero) per H2S module or retrofit H2S card.
    /// </summary>
    internal class FormDiagnostics : Desktop.DeskContent
    {
        private Timer calTimer = null;
        /// <summary>
        /// Holds the same controls as the pages of tabControlH2S. Both are cleared and refilled
        /// together, so buttonCal_Click reaches every diagnostics tab that is shown.
        /// </summary>
        private List<UserControlDiagH2S> h2sDiags = new List<UserControlDiagH2S>();
        private List<UserControlProtocolAnalyzer> analyzers = new List<UserControlProtocolAnalyzer>();

        private TabControl tabControlH2S;
        private Button buttonCal;

        public FormDiagnostics()
        {
            InitializeComponent();
            calTimer = new Timer();
            // While diagnostics mode is on, the request is sent again every 5000 ms.
            calTimer.Interval = 5000;
            calTimer.Tick += calTimer_Tick;
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();
            // Analyzer i is the control in column i of the table built in InitializeComponent, so
            // indexes run from 0 to 2.
            for (int i = 0; i < analyzers.Count; i++)
                analyzers[i].SetParameters(i, DeviceApp);
            // A null object forces the first build of the H2S tabs.
            OnContentChanged(null);
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // Changes to any other object skip the rebuild but still reach the base handler.
            if (pIObj == null || pIObj is IAcanthaIOCards)
            {
                tabControlH2S.TabPages.Clear();
                h2sDiags.Clear();
                IAcanthaIOCards cards = DeviceApp[SectionCode.Setup_IOChannels] as IAcanthaIOCards;
                if (cards != null)
                {
                    foreach (IAcanthaIOCard card in cards.Array)
                    {
                        if (!(card is IAcanthaIOCardH2SModule || card is IAcanthaIOCardRetrofitH2S)) continue;

                        UserControlDiagH2S diag = new UserControlDiagH2S();
                        diag.Dock = DockStyle.Fill;
                        diag.OnContentChanged(card);
                        // A tab rebuilt while the mode is on, for example after the IO cards
                        // change, starts in the active state.
                        diag.DiagnosticState = calTimer.Enabled;
                        h2sDiags.Add(diag);

                        TabPage page = new TabPage(string.IsNullOrEmpty(card.Name) ? card.DefaultName : card.Name);
                        page.Controls.Add(diag);
                        tabControlH2S.TabPages.Add(page);
                    }
                }
            }
            base.OnContentChanged(pIObj);
        }

        private void calTimer_Tick(object sender, EventArgs e)
        {
            DeviceApp.SetDiagnosticsMode(true, 10U);
        }

        private void buttonCal_Click(object sender, EventArgs e)
        {
            // The flag is toggled first, so the branch below reads the new state.
            calTimer.Enabled = !calTimer.Enabled;
            if (calTimer.Enabled)
            {
                // Sent at once, because the first tick only fires after 5 s.
                DeviceApp.SetDiagnosticsMode(true, 10U);
                buttonCal.Text = "Exit Diagnostics Mode";
            }
            else
            {
                DeviceApp.SetDiagnosticsMode(false, 0U);
                buttonCal.Text = "Enter Diagnostics Mode";
            }
            for (int i = 0; i < h2sDiags.Count; i++)
                h2sDiags[i].DiagnosticState = calTimer.Enabled;
        }

        public override void OnPrepareShutdown()
        {
            // Leaving the page while in diagnostics mode lets the device time out of it.
            calTimer.Enabled = false;
            base.OnPrepareShutdown();
        }

        public override string ToString()
        {
            return "Diagnostics";
        }

        /// <summary>
        /// tabControlH2S is added first, so it fills the space left after the table docks to the
        /// top and the button to the right.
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

            tabControlH2S = new TabControl();
            tabControlH2S.Dock = DockStyle.Fill;

            buttonCal = new Button();
            buttonCal.Dock = DockStyle.Right;
            buttonCal.Width = 101;
            buttonCal.Text = "Enter Diagnostics Mode";
            buttonCal.UseVisualStyleBackColor = true;
            buttonCal.Click += new EventHandler(buttonCal_Click);

            SuspendLayout();
            Controls.Add(tabControlH2S);
            Controls.Add(buttonCal);
            Controls.Add(tableAnalyzers);
            Name = "FormDiagnostics";
            Size = new System.Drawing.Size(805, 556);
            ResumeLayout(false);
        }
    }
}
