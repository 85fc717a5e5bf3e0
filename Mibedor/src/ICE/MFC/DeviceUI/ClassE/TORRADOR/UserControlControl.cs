using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Control page (online): sequence commands (run, reset, halt, resume, abort, clear latches)
    /// and one row per stream showing its live state, with a button that opens the stream's run
    /// options. The run chosen there comes back through RunSelection_Callback.
    /// </summary>
    class UserControlControl : GCUserControl, MainFormGC.IRunCommands
    {
        /// <summary>
        /// Who holds the analyzer in halt: nobody, this desktop (or another remote host), or the
        /// analyzer's own display (halt flag bit 2), which only the display can release.
        /// </summary>
        public enum InterlockFeatState { Off, RemoteHost, Display }

        private const byte haltFlagDisplay = 0x04;

        private InterlockFeatState interlockFeatureState = InterlockFeatState.Off;
        private bool haltCommanded = false;
        private IProductStreams streams;
        private List<Label> stateLabels = new List<Label>();
        private Label labelStatus;

        public InterlockFeatState InterlockFeatureState
        {
            get { return interlockFeatureState; }
        }

        public UserControlControl(MainFormGC pForm)
            : base(pForm, "Control")
        {
            FlowLayoutPanel panelCommands = new FlowLayoutPanel();
            panelCommands.Dock = DockStyle.Top;
            panelCommands.Height = 44;
            panelCommands.Controls.Add(_commandButton("Run Sequence", (s, e) => { if (_confirmHaltRelease()) dg.IApp.RunStreamSequence(); }));
            panelCommands.Controls.Add(_commandButton("Reset Sequence", (s, e) => dg.IApp.ResetStreamSequence()));
            panelCommands.Controls.Add(_commandButton("Halt", (s, e) => dg.IApp.HaltAnalysis()));
            panelCommands.Controls.Add(_commandButton("Resume", (s, e) => { if (_confirmHaltRelease()) dg.IApp.UnhaltAnalysis(); }));
            panelCommands.Controls.Add(_commandButton("Abort Run", (s, e) => dg.IApp.AbortAnalysis()));
            panelCommands.Controls.Add(_commandButton("Clear Latches", (s, e) => dg.IApp.ClearLatches()));

            labelStatus = new Label();
            labelStatus.Dock = DockStyle.Top;
            labelStatus.Height = 24;

            TableLayoutPanel tableStreams = new TableLayoutPanel();
            tableStreams.Dock = DockStyle.Fill;
            tableStreams.AutoScroll = true;
            tableStreams.ColumnCount = 4;
            streams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
            for (int i = 0; i < streams.Array.Count; i++)
            {
                IProductStream stream = streams.Array[i];
                if (stream == null) continue;
                int streamIndex = stream.Ordinal;
                Label labelState = new Label { AutoSize = true, Text = "" };
                tableStreams.Controls.Add(new Label { AutoSize = true, Text = (streamIndex + 1).ToString() }, 0, i);
                tableStreams.Controls.Add(new Label { AutoSize = true, Text = stream.Name + " (" + stream.StrType + ")" }, 1, i);
                tableStreams.Controls.Add(labelState, 2, i);
                tableStreams.Controls.Add(_commandButton("Run Options...", (s, e) =>
                    Misc.CenterDialog(new UserControl_RunOptns_Popup(streamIndex, stream.StrType, dg, this))), 3, i);
                stateLabels.Add(labelState);
            }

            Controls.Add(tableStreams);
            Controls.Add(labelStatus);
            Controls.Add(panelCommands);
        }

        private static Button _commandButton(string text, EventHandler click)
        {
            Button btn = new Button();
            btn.Text = text;
            btn.AutoSize = true;
            btn.Click += click;
            return btn;
        }

        /// <summary>
        /// A halt set on the analyzer's display can't be released from here; a halt set remotely
        /// is released after the user confirms.
        /// </summary>
        private bool _confirmHaltRelease()
        {
            if (!haltCommanded) return true;
            if (interlockFeatureState == InterlockFeatState.Display)
            {
                MessageBox.Show("The gas chromatograph (GC) was halted using the device's interface, and due to safety features, it can only be resumed from the same GC device interface, not through the desktop application.", "Error");
                return false;
            }
            return MessageBox.Show(this, "This will take the analyzer out of halt mode", "Are you sure?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        }

        /// <summary>
        /// Runs the stream once (Single, ForceCal) or continuously. A remote halt is released first;
        /// the run options popup has already asked the user.
        /// </summary>
        public void RunSelection_Callback(int streamIndex, LocalEnums.LocalEnums.RunType runType)
        {
            if (haltCommanded && interlockFeatureState != InterlockFeatState.Display)
                dg.IApp.UnhaltAnalysis();
            dg.IApp.SetStreamRun(streamIndex, true, runType == LocalEnums.LocalEnums.RunType.Continuous);
        }

        public override void UpdateLive(ICoreResultsE dat)
        {
            haltCommanded = dat.HaltCommanded;
            if ((dat.HaltFlags & haltFlagDisplay) != 0) interlockFeatureState = InterlockFeatState.Display;
            else if (dat.HaltCommanded) interlockFeatureState = InterlockFeatState.RemoteHost;
            else interlockFeatureState = InterlockFeatState.Off;

            labelStatus.Text = string.Format("Current stream: {0}   Halted: {1}", dat.CurrentStream + 1, dat.Halted ? "Yes" : "No");
            for (int i = 0; i < stateLabels.Count; i++)
                stateLabels[i].Text = dat.GetStreamState(streams.Array[i].Ordinal).ToString();
        }
    }
}
