using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.DeviceUI.ClassC;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Xunit;
using C = Mibedor.Devices.Hardware.ClassC.OSAccessCode;

namespace Mibedor.Tests.Online
{
    /// <summary>
    /// A class C analyzer (GC or H2S) on the stand-in: its Diagnostics page, the live status
    /// of its dashboards and its archives.
    /// </summary>
    [Collection("WinForms")]
    public class ClassCTests
    {
        private static byte[] _f32(float v) { MemoryStream s = new MemoryStream(); Serialization.Write(v, s); return s.ToArray(); }

        /// <summary>
        /// GC: Enter Diagnostics Mode sends the mode's timeout and shows the analog output panels,
        /// a panel drives its output with the simulated value scaled from the input range to the
        /// output range (4-20 at 12 into 0.2-1 gives 0.6), and Exit Diagnostics Mode ends the mode.
        /// </summary>
        [Fact]
        public void DiagnosticsModeDrivesTheAnalogOutputs()
        {
            using (DiagnosticsSession s = new DiagnosticsSession(DeviceClass.ClassC, null, "Rev. 8.2.3"))
            {
                FormBaseDiagnostics page = s.OpenDiagnostics<FormBaseDiagnostics>();
                Button cal = DiagnosticsSession.Field<Button>(page, "buttonCal");
                FlowLayoutPanel aos = DiagnosticsSession.Field<FlowLayoutPanel>(page, "panelAOs");
                Assert.False(aos.Visible);

                cal.PerformClick();
                s.WaitForImage((uint)C.HW_On_Board_UID, 0, new byte[] { 10 });
                Assert.True(aos.Visible);
                Assert.Equal("Exit Diagnostics Mode", cal.Text);

                IAnalogOut ao = ((IAnalogOuts)s.App[SectionCode.Setup_Analog_Output]).AnalogOutputs[1];
                UserControlAOCalibrate aoCal = (UserControlAOCalibrate)aos.Controls[1];
                DiagnosticsSession.Field<NumericUpDown>(aoCal, "numericUpDownInZero").Value = 4;
                DiagnosticsSession.Field<NumericUpDown>(aoCal, "numericUpDownInSpan").Value = 20;
                DiagnosticsSession.Field<NumericUpDown>(aoCal, "numericUpDownOutZero").Value = 0.2m;
                DiagnosticsSession.Field<NumericUpDown>(aoCal, "numericUpDownOutSpan").Value = 1;
                DiagnosticsSession.Field<NumericUpDown>(aoCal, "numericUpDownInSim").Value = 12;
                s.WaitForImage((uint)C.HW_On_Board_AO, (uint)ao.Ordinal, _f32(0.6f));

                cal.PerformClick();
                s.WaitForImage((uint)C.HW_On_Board_UID, 0, new byte[] { 0 });
                Assert.False(aos.Visible);
                Assert.Equal("Enter Diagnostics Mode", cal.Text);
                Assert.Empty(s.ThreadExceptions);
            }
        }

        /// <summary>
        /// The device's live results of another application of the same product, with the given
        /// fields set, put in the stand-in's memory.
        /// </summary>
        private static void _setResults(DiagnosticsSession s, Action<IDeviceSection> set)
        {
            IDeviceSection core = Service.CreateApplication(s.App.DiscoveryInfo)[SectionCode.Results_Core_System];
            set(core);
            MemoryStream results = new MemoryStream();
            core.Write(results);
            s.Write(core.NativeCode, core.BaseKey & 0x1FFFFFF, results.ToArray());
        }

        /// <summary>
        /// GC dashboard: while it is shown it polls the device's live results and shows them (the
        /// board temperature in C and F).
        /// </summary>
        [Fact]
        public void GCDashboardShowsTheLiveResults()
        {
            using (DiagnosticsSession s = new DiagnosticsSession(DeviceClass.ClassC, null, "Rev. 8.2.3"))
            {
                // 8.8 fixed point.
                _setResults(s, core => DiagnosticsSession.Field<DTInt16>(core, "boardTemp").Value = (short)(31.5f * 256));

                Control board = (Control)s.Basket.ShowWindow(SectionCode.Results_Core_System);
                Assert.IsType<Mibedor.ICE.MFC.DeviceUI.ClassC.GC.Dashboard>(board);
                Control temp = DiagnosticsSession.Field<Control>(board, "deviceBoardTemperature1");
                s.PumpUntil(() => DiagnosticsSession.Field<float>(temp, "input") == 31.5f);
                Assert.Equal(31.5f * 1.8f + 32, DiagnosticsSession.Field<float>(temp, "output"));
                Assert.Empty(s.ThreadExceptions);
            }
        }

        /// <summary>
        /// H2S dashboard: its Status page shows the tape used and remaining, the estimated days
        /// and the consecutive failures of the device's live results.
        /// </summary>
        [Fact]
        public void H2SDashboardShowsTheTapeStatus()
        {
            using (DiagnosticsSession s = new DiagnosticsSession(DeviceClass.ClassC, null, "Rev. 9.8.0"))
            {
                _setResults(s, core =>
                {
                    DiagnosticsSession.Field<DTSingle>(core, "tapeUsed").Value = 12.5f;
                    DiagnosticsSession.Field<DTSingle>(core, "tapeRemaining").Value = 87.5f;
                    DiagnosticsSession.Field<DTSingle>(core, "estDaysRemaining").Value = 40f;
                    DiagnosticsSession.Field<DTUInt16>(core, "consecutiveFails").Value = 3;
                });

                Control board = (Control)s.Basket.ShowWindow(SectionCode.Results_Core_System);
                TabControl tabs = DiagnosticsSession.Field<TabControl>(board, "tabControl1");
                tabs.SelectedIndex = 1;
                Control status = DiagnosticsSession.Field<Control>(board, "ctrl2");
                Func<string, object> shown = name => DiagnosticsSession.Field<object>(DiagnosticsSession.Field<Control>(status, name), "fldValue");
                s.PumpUntil(() => Equals(shown("deviceLabelTapeUsed"), 12.5f), () => string.Join(" ", s.ThreadExceptions));
                Assert.Equal(87.5f, shown("deviceLabelTapeRemaining"));
                Assert.Equal(40f, shown("deviceLabelEstDays"));
                Assert.Equal((ushort)3, shown("deviceLabelConsecFailures"));
                Assert.Empty(s.ThreadExceptions);
            }
        }

        /// <summary>
        /// GC: the user archive page reads from the device, by index, the records of a user
        /// archive that logs the board temperature (a record is 8 header bytes and 4 per field)
        /// and the alarm log, each in its own tab, and lists them newest first.
        /// </summary>
        [Fact]
        public void ArchivePageListsUserArchiveAndAlarmLog()
        {
            using (DiagnosticsSession s = new DiagnosticsSession(DeviceClass.ClassC, app =>
            {
                IUserArchive ua = ((IUserArchives)app[SectionCode.Setup_Archives_User]).Array[0];
                ua.Name = "Board";
                ua.MaxRecordCount = 10;
                IDeviceSection core = app[SectionCode.Results_Core_System];
                ua.Array.AddItem(app.CreateVariableAttribute(core, DiagnosticsSession.Field<IDeviceObject>(core, "boardTemp")));
            }, "Rev. 8.2.3"))
            {
                IUserArchive archive = ((IUserArchives)s.App[SectionCode.Setup_Archives_User]).Array[0];
                Assert.Equal(12, s.App.GetArchiveRecordSize(archive));
                uint first = (uint)(new DateTime(2024, 5, 1, 6, 0, 0) - new DateTime(1970, 1, 1)).TotalSeconds;
                for (uint n = 0; n < 3; n++)
                {
                    MemoryStream rec = new MemoryStream();
                    Serialization.Write(first + n * 60, rec);
                    Serialization.Write(0u, rec);
                    Serialization.Write(20.5f + n, rec);
                    s.Write((uint)C.Device_User_Archive1, n * 12, rec.ToArray());

                    // An alarm log entry: discrete input 5 went on.
                    MemoryStream alarm = new MemoryStream();
                    Serialization.Write((ushort)0x0105, alarm);
                    Serialization.Write((ushort)1, alarm);
                    Serialization.Write(first + n * 60, alarm);
                    Serialization.Write(0f, alarm);
                    s.Write((uint)C.Device_Alarm_Archive, n * 12, alarm.ToArray());
                }

                Mibedor.ICE.MFC.UserForms.Reports.FormArchive page = Assert.IsType<Mibedor.ICE.MFC.UserForms.Reports.FormArchive>(s.Basket.ShowWindow(SectionCode.Result_UserArchive));
                TabControl tabs = DiagnosticsSession.Field<TabControl>(page, "tabControl1");
                Assert.Equal(new[] { "Board" }, tabs.TabPages.Cast<TabPage>().Take(tabs.TabCount - 1).Select(t => t.Text));
                DiagnosticsSession.Field<TextBox>(page, "dbTextBoxOffset").Text = "0";
                DiagnosticsSession.Field<TextBox>(page, "dbTextBoxCount").Text = "10";
                ListView[] lists = new ListView[2];
                for (int l = 0; l < 2; l++)
                {
                    tabs.SelectedIndex = l == 0 ? 0 : tabs.TabCount - 1;
                    UserControlRecordView view = tabs.SelectedTab.Controls.OfType<UserControlRecordView>().Single();
                    lists[l] = DiagnosticsSession.Field<ListView>(view, "listView1");
                    DiagnosticsSession.Field<Button>(page, "buttonRead").PerformClick();
                    // The view keeps the reader once its read is complete.
                    s.PumpUntil(() => DiagnosticsSession.Field<object>(view, "items") != null, () => string.Join(" ", s.ThreadExceptions));
                }

                Assert.Equal(new uint[] { first + 120, first + 60, first }, lists[0].Items.Cast<ListViewItem>().Select(i => (uint)i.Tag));
                Assert.Equal(new object[] { 22.5f, 21.5f, 20.5f }, lists[0].Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Tag));
                Assert.Equal(new uint[] { first + 120, first + 60, first }, lists[1].Items.Cast<ListViewItem>().Select(i => (uint)i.Tag));
                Assert.Empty(s.ThreadExceptions);
            }
        }
    }
}
