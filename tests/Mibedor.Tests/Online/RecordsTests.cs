using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using DeviceStandIn;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.DeviceUI.ClassE;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Xunit;
using ClassE = Mibedor.Devices.Hardware.ClassE;
using ClassF = Mibedor.Devices.Hardware.ClassF;
using Record = Mibedor.Devices.Communications.DiscoveryTelegrams.Record;

namespace Mibedor.Tests.Online
{
    /// <summary>
    /// Records and reports of a connected analyzer (the device stand-in on a free loopback port):
    /// the program's own screens read what the test puts in the stand-in's archives and write
    /// into them. The main window lives on the test thread, which pumps its messages while the
    /// link's callbacks come in.
    /// </summary>
    [Collection("WinForms")]
    public class RecordsTests
    {
        private const int Wait = 20000;

        #region Jobs

        /// <summary>
        /// The maintenance logs page reads the notes stored on the device when it opens, and a
        /// note sent from it is kept by the device and shown on the next read.
        /// </summary>
        [Fact]
        public void MaintenanceNotesAreReadAndWritten()
        {
            using (Session s = new Session(DeviceClass.ClassE))
            {
                uint notes = (uint)ClassE.OSAccessCode.Device_User_Notes;
                s.Write(notes, 0, _note(new DateTime(2024, 3, 1, 8, 0, 0), 5, "Replaced carrier gas bottle"));
                s.Write(notes, 1, _note(new DateTime(2024, 2, 1, 9, 30, 0), 0, "Column oven checked"));

                UserControl_MaintenanceLogs page = s.Open<UserControl_MaintenanceLogs>("maintenanceLogsToolStripMenuItem_Click", "Maintenance Logs");
                UserControlScrollableReportView view = page.Controls.Find("userControlScrollableReportView_MaintLogsDisplay", true).OfType<UserControlScrollableReportView>().Single();
                s.PumpUntil(() => view.Value != null);
                Assert.Equal(new[] { "User: 5", "Replaced carrier gas bottle", "Column oven checked" },
                    view.Value.Info.Where(l => !l.StartsWith("Date:") && l != "<areabreak>").ToArray());

                page.Controls.Find("textBox1", true).Single().Text = "Detector cleaned";
                ReportDocument before = view.Value;
                _click(page, "button_SendToDevice_Click");
                Label status = page.Controls.Find("label_CommStats", true).OfType<Label>().Single();
                s.PumpUntil(() => view.Value != before || !string.IsNullOrEmpty(status.Text));
                Assert.Equal("", status.Text ?? "");

                byte[] stored = s.Read(notes, 0, 256);
                Assert.Equal("Detector cleaned", _noteText(stored));
                Assert.Contains("Detector cleaned", view.Value.Info);
                Assert.Contains("Column oven checked", view.Value.Info);
            }
        }


        /// <summary>
        /// The analysis report of the GC window reads the newest five analyses of the device's
        /// archive as it opens and sends the report to Excel; the report screen of the device
        /// window reads the count asked for, and copies the report to the clipboard.
        /// </summary>
        [Fact]
        public void AnalysisReportsReadTheDeviceArchive()
        {
            using (Session s = new Session(DeviceClass.ClassE, _serialNumber))
            {
                uint[] stamps = _putAnalyses(s, (uint)ClassE.OSAccessCode.Device_Analysis_Archive, 6);

                UserControlAnalysisReportDisplay page = s.Open<UserControlAnalysisReportDisplay>("toolStripMenuItem_AnalysisReport_Click", "Analysis Report");
                s.PumpUntil(() => page.ReportProp != null);
                Assert.Equal(Enumerable.Reverse(stamps).Take(5).OrderBy(t => t), page.ReportProp.GetAllResults().Select(g => g.Results.Timestamp).OrderBy(t => t));
                ReportDocument shown = (ReportDocument)typeof(UserControlAnalysisReportDisplay).GetField("rptDoc", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
                Assert.Equal(5, shown.Info.Count(l => l == "<areabreak>"));
                _click(page, "button_CopyIntoExcel_Click");
                Assert.NotEmpty(Clipboard.GetText());

                FormReportAnalysis form = new FormReportAnalysis();
                form.RegisterOwner(new BasketDevice(s.App, "test", 100, 100, 100));
                s.Form.panelOfUserControls.Controls.Add(form);
                form.BringToFront();
                form.Controls.Find("toolStrip1", true).OfType<ToolStrip>().Single().Items["toolStripTextBoxCount"].Text = "3";
                _click(form, "toolStripButtonReadDevice_Click");
                TreeView tree = form.Controls.Find("treeView1", true).OfType<TreeView>().Single();
                s.PumpUntil(() => tree.Nodes.Count > 0);
                Assert.Equal(Enumerable.Reverse(stamps).Take(3).OrderBy(t => t), _reportOf(tree.Nodes[0]).GetAllResults().Select(g => g.Results.Timestamp).OrderBy(t => t));

                Clipboard.Clear();
                ContextMenuStrip menu = (ContextMenuStrip)typeof(FormReportAnalysis).GetField("contextMenuStripTreeView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                menu.Tag = tree.Nodes[0];
                _click(form, "analysisToClipboardToolStripMenuItem_Click");
                Assert.NotEmpty(Clipboard.GetText());
            }
        }

        /// <summary>
        /// The archives page lists the records of a user archive that logs a value (newest
        /// first) and the alarm log, each in its own tab, read from the device's archives.
        /// </summary>
        [Fact]
        public void ArchivesPageListsUserArchiveAndAlarmLog()
        {
            using (Session s = new Session(DeviceClass.ClassE, app =>
            {
                // The first user archive logs the first value of the system results.
                IUserArchive ua = ((IUserArchives)app[SectionCode.Setup_Archives_User]).Array[0];
                ua.Name = "Board";
                ua.MaxRecordCount = 10;
                IDeviceSection core = app[SectionCode.Results_Core_System];
                IDeviceObject value = core.GetActiveChildren().SelectMany(o => o.GetActiveChildren()).First();
                ua.Array.AddItem(app.CreateVariableAttribute(core, value));
            }))
            {
                uint first = (uint)(new DateTime(2024, 5, 1, 6, 0, 0) - new DateTime(1970, 1, 1)).TotalSeconds;
                IUserArchive archive = ((IUserArchives)s.App[SectionCode.Setup_Archives_User]).Array[0];
                for (uint n = 0; n < 3; n++)
                {
                    MemoryStream rec = new MemoryStream();
                    Serialization.Write(first + n * 60, rec);
                    Serialization.Write(0u, rec);
                    Serialization.Write(20.5f + n, rec);
                    s.Write((uint)ClassE.OSAccessCode.Device_User_Archives, n, rec.ToArray());

                    // An alarm log entry: discrete input 5 went on.
                    MemoryStream alarm = new MemoryStream();
                    Serialization.Write((ushort)0x0105, alarm);
                    Serialization.Write((ushort)1, alarm);
                    Serialization.Write(first + n * 60, alarm);
                    Serialization.Write(0f, alarm);
                    s.Write((uint)ClassE.OSAccessCode.Device_Alarm_Archive, n, alarm.ToArray());
                }

                UserControl_ArchivesPage page = s.Open<UserControl_ArchivesPage>("ToolStripMenuItem_Archives_Click", "Archives");
                TabControl tabs = page.Controls.Find("tabControl1", true).OfType<TabControl>().Single();
                ListView board = tabs.TabPages.Cast<TabPage>().Single(t => t.Text == "Board").Controls.OfType<ListView>().Single();
                ListView alarms = tabs.TabPages.Cast<TabPage>().Last().Controls.OfType<ListView>().Single();
                s.PumpUntil(() => board.Items.Count == 3 && alarms.Items.Count == 3,
                    () => string.Join("/", board.Items.Cast<ListViewItem>().Select(i => i.Text)) + "|" + string.Join("/", alarms.Items.Cast<ListViewItem>().Select(i => i.Text)));

                Assert.Equal(new uint[] { first + 120, first + 60, first }, board.Items.Cast<ListViewItem>().Select(i => (uint)i.Tag));
                Assert.Equal(new object[] { 22.5f, 21.5f, 20.5f }, board.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Tag));
                Assert.Equal(new uint[] { first + 120, first + 60, first }, alarms.Items.Cast<ListViewItem>().Select(i => (uint)i.Tag));
                Assert.All(alarms.Items.Cast<ListViewItem>(), i => Assert.EndsWith("Set", i.SubItems[1].Text));
            }
        }

        /// <summary>
        /// The archives index reads its 250 newest analyses of the device's archive as it opens
        /// and says when all are loaded (a message box from its reading thread, answered here);
        /// the Analysis button of a stream then shows that stream's archived cycles, one row a cycle.
        /// </summary>
        [Fact]
        public void ArchivedCyclesOfAStreamAreShown()
        {
            using (Session s = new Session(DeviceClass.ClassE, app => _calTable(app)))
            {
                _putAnalyses(s, (uint)ClassE.OSAccessCode.Device_Analysis_Archive, 250);

                UserControlArchives page = s.Open<UserControlArchives>("ArchivestoolStripMenuItem_Click", "Archives");
                Type boxType = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
                Form box = null;
                s.PumpUntil(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == boxType && f.Visible)) != null, null, 6 * Wait);
                Assert.Equal("All Records loaded", boxType.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                box.BeginInvoke((Action)(() => box.DialogResult = DialogResult.OK));
                CheckBox loaded = page.Controls.Find("checkBox_AllRecsLoaded", true).OfType<CheckBox>().Single();
                s.PumpUntil(() => loaded.Checked);

                _allOf<Button>(page).Single(b => b.Text.EndsWith(" Analysis")).PerformClick();
                UserControlArchivesDisplay display = s.Form.panelOfUserControls.Controls.OfType<UserControlArchivesDisplay>().Single();
                TableLayoutPanel table = (TableLayoutPanel)typeof(UserControlArchivesDisplay).GetField("table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(display);
                s.PumpUntil(() => table.GetControlFromPosition(0, 2) != null);
                Assert.Equal(251, table.RowCount);
                Assert.Equal("Stream 1", table.GetControlFromPosition(1, 1).Text);
            }
        }

        /// <summary>
        /// A date search while the cycles table is still being filled waits for that fill to stop:
        /// the rebuilt table holds only the day's cycles, none of the fill's labels, under a
        /// culture whose short date isn't yyyy-MM-dd.
        /// </summary>
        [Fact]
        public void DateSearchDuringTheFillShowsOnlyTheDaysCycles()
        {
            // A short date of the form MM/dd/yyyy: the search reads each cycle's date whatever the culture.
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                using (Session s = new Session(DeviceClass.ClassE, app => _calTable(app)))
                {
                    _putAnalyses(s, (uint)ClassE.OSAccessCode.Device_Analysis_Archive, 60);
                    UserControlArchives page = s.Open<UserControlArchives>("ArchivestoolStripMenuItem_Click", "Archives");
                    _applyRecordCount(s, page, "60");

                    _allOf<Button>(page).Single(b => b.Text.EndsWith(" Analysis")).PerformClick();
                    UserControlArchivesDisplay display = s.Form.panelOfUserControls.Controls.OfType<UserControlArchivesDisplay>().Single();
                    FieldInfo tableField = typeof(UserControlArchivesDisplay).GetField("table", BindingFlags.Instance | BindingFlags.NonPublic);
                    TableLayoutPanel filling = (TableLayoutPanel)tableField.GetValue(display);
                    s.PumpUntil(() => filling.GetControlFromPosition(0, 30) != null);
                    Assert.Null(filling.GetControlFromPosition(0, 60));

                    display.Controls.Find("dateTimePicker_From", true).OfType<DateTimePicker>().Single().Value = new DateTime(2024, 5, 2);
                    display.Controls.Find("dateTimePicker_To", true).OfType<DateTimePicker>().Single().Value = new DateTime(2024, 5, 2);
                    _click(display, "button_SearchDateFilter_Click");
                    TableLayoutPanel table = (TableLayoutPanel)tableField.GetValue(display);
                    Assert.NotSame(filling, table);
                    s.PumpUntil(() => table.GetControlFromPosition(0, 24) != null);
                    s.Pump(1000);
                    Assert.Equal(25, table.RowCount);
                    Assert.All(Enumerable.Range(1, 24), r => Assert.StartsWith("5/2/2024 ", table.GetControlFromPosition(0, r).Text));
                    Assert.DoesNotContain(table.Controls.Cast<Control>(), c => table.GetRow(c) > 24);
                }
            }
            finally
            {
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = null;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// The cycles table of an ISO application shows the primary results in the primary
        /// calculation columns and the secondary ones in the secondary columns (here the air
        /// compression factor at metering temperatures of 15 and 0 degrees).
        /// </summary>
        [Fact]
        public void IsoCyclesShowPrimaryAndSecondaryResults()
        {
            using (Session s = new Session(DeviceClass.ClassE, app =>
            {
                _calTable(app);
                IHybridISOProductStream stream = (IHybridISOProductStream)((IProductStreams)app[SectionCode.Setup_Streams]).Array[0];
                stream.PrimaryMeteringKpa = stream.SecondaryMeteringKpa = 101.325f;
                stream.PrimaryMeteringTCode = edbISOTemperatureOptions.TCode_15C;
                stream.SecondaryMeteringTCode = edbISOTemperatureOptions.TCode_0C;
            }, null, "ISO"))
            {
                _putAnalyses(s, (uint)ClassE.OSAccessCode.Device_Analysis_Archive, 10);
                UserControlArchives page = s.Open<UserControlArchives>("ArchivestoolStripMenuItem_Click", "Archives");
                _applyRecordCount(s, page, "10");

                _allOf<Button>(page).Single(b => b.Text.EndsWith(" Analysis")).PerformClick();
                UserControlArchivesDisplay display = s.Form.panelOfUserControls.Controls.OfType<UserControlArchivesDisplay>().Single();
                TableLayoutPanel table = (TableLayoutPanel)typeof(UserControlArchivesDisplay).GetField("table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(display);
                s.PumpUntil(() => table.GetControlFromPosition(0, 1) != null);
                ReportFormatting.AnalysisCycle cycle = ((ReportFormatting.EntireReport)typeof(UserControlArchivesDisplay).GetField("ReportProp", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(display)).StreamStats[0].MasterList[0];
                Assert.NotEqual(cycle.MonPriISOResults.ZAir, cycle.MonSecISOResults.ZAir);

                // The ZAir columns: the primary one first, then the secondary one.
                int[] zAir = Enumerable.Range(0, table.ColumnCount).Where(c => (table.GetControlFromPosition(c, 0)?.Tag as IDeviceObject)?.ObjectID == 859).ToArray();
                Assert.Equal(2, zAir.Length);
                Assert.Equal(cycle.MonPriISOResults.ZAir + "", table.GetControlFromPosition(zAir[0], 1).Text);
                Assert.Equal(cycle.MonSecISOResults.ZAir + "", table.GetControlFromPosition(zAir[1], 1).Text);
            }
        }

        /// <summary>
        /// A cycle archived after a stream's cycles table has loaded gets its row as soon as the
        /// archives page reads it (Apply with one record more).
        /// </summary>
        [Fact]
        public void ACycleArchivedAfterTheTableLoadedIsShown()
        {
            using (Session s = new Session(DeviceClass.ClassE, app => _calTable(app)))
            {
                uint archive = (uint)ClassE.OSAccessCode.Device_Analysis_Archive;
                _putAnalyses(s, archive, 10);
                UserControlArchives page = s.Open<UserControlArchives>("ArchivestoolStripMenuItem_Click", "Archives");
                CheckBox loaded = page.Controls.Find("checkBox_AllRecsLoaded", true).OfType<CheckBox>().Single();
                Type boxType = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
                Action<string> apply = n =>
                {
                    page.Controls.Find("textBox_RecNumToLoad", true).Single().Text = n;
                    _click(page, "button_RecsToLoad_Click");
                    s.PumpUntil(() => !loaded.Checked);
                    Form box = null;
                    s.PumpUntil(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == boxType && f.Visible)) != null);
                    box.BeginInvoke((Action)(() => box.DialogResult = DialogResult.OK));
                    s.PumpUntil(() => loaded.Checked);
                };
                apply("10");

                _allOf<Button>(page).Single(b => b.Text.EndsWith(" Analysis")).PerformClick();
                UserControlArchivesDisplay display = s.Form.panelOfUserControls.Controls.OfType<UserControlArchivesDisplay>().Single();
                TableLayoutPanel table = (TableLayoutPanel)typeof(UserControlArchivesDisplay).GetField("table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(display);
                CheckBox shown = display.Controls.Find("checkBox_TableLoaded", true).OfType<CheckBox>().Single();
                s.PumpUntil(() => shown.Checked);
                Assert.Equal(11, table.RowCount);

                _putAnalyses(s, archive, 11);
                apply("11");
                s.PumpUntil(() => table.GetControlFromPosition(0, 11) != null);
                Assert.Equal(12, table.RowCount);
            }
        }

        /// <summary>
        /// A stream's hourly averages table opens when an hourly periodic sample of the stream
        /// averages a component the stream has since stopped analysing.
        /// </summary>
        [Fact]
        public void HourlyTableOpensWithASampleOfAComponentNoLongerAnalysed()
        {
            using (Session s = new Session(DeviceClass.ClassE, app =>
            {
                _calTable(app);
                // A periodic sample of component 1 of stream 1, taken at the end of each analysis
                // and cleared every hour.
                TDeviceArray<ISystemEvent> events = ((IMonitoredEvents)app[SectionCode.Setup_Monitored_Events]).Array;
                ISystemEvent end = (ISystemEvent)events.Add();
                end.Event = DeviceEvents.edbClassification.EndOfAnalysis;
                ISystemEvent hour = (ISystemEvent)events.Add();
                hour.Event = DeviceEvents.edbClassification.Interval;
                hour.IndexOf = (byte)DeviceEvents.edbSchedule.Hourly;
                IDeviceSection results = app[SectionCode.Results_Stream];
                IDeviceObject record = (IDeviceObject)((IProductStreamResults)results).Array.GetAbsObject(0);
                IDeviceArray components = (IDeviceArray)record.Children.Single(c => c.ObjectID == 560);
                IPeriodSample sample = (IPeriodSample)((IPeriodSamples)app[SectionCode.Setup_Periodic_Sampling]).Array.Add();
                sample.Variable = app.CreateVariableAttribute(results, (IDeviceObject)components.GetAbsObject(0));
                sample.WaitFor.EventIndex = (byte)end.Ordinal;
                sample.ClearOn.EventIndex = (byte)hour.Ordinal;
            }))
            {
                Assert.Equal(1, ((IPeriodSamples)s.App[SectionCode.Setup_Periodic_Sampling]).Array.Count);
                _putAnalyses(s, (uint)ClassE.OSAccessCode.Device_Analysis_Archive, 10);
                UserControlArchives page = s.Open<UserControlArchives>("ArchivestoolStripMenuItem_Click", "Archives");
                _applyRecordCount(s, page, "10");
                // The calibration table, and so the stream, no longer has component 1.
                IHybridMoleComponentCalTables tables = (IHybridMoleComponentCalTables)s.App[SectionCode.Archive_Calibration_Tables];
                tables.GetTable(0, edbSensorClass.TCD).Array.RemoveAt(0);
                s.App.Update(tables);
                Assert.Equal(0u, ((IHybridProductStream)((IProductStreams)s.App[SectionCode.Setup_Streams]).Array[0]).ComponentFlags & 1u);

                _allOf<Button>(page).Single(b => b.Text.EndsWith("Hourly Averages")).PerformClick();
                UserControlArchivesDisplay display = s.Form.panelOfUserControls.Controls.OfType<UserControlArchivesDisplay>().Single();
                TableLayoutPanel table = (TableLayoutPanel)typeof(UserControlArchivesDisplay).GetField("table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(display);
                Assert.Equal(11, table.RowCount);
                Assert.NotNull(table.GetControlFromPosition(0, 10));
            }
        }

        /// <summary>
        /// Each hour archived after a stream's hourly averages table has loaded gets its row as soon
        /// as the archives page reads it (Apply with one record more).
        /// </summary>
        [Fact]
        public void AnHourArchivedAfterTheHourlyTableLoadedIsShown()
        {
            using (Session s = new Session(DeviceClass.ClassE, app => _calTable(app)))
            {
                uint archive = (uint)ClassE.OSAccessCode.Device_Analysis_Archive;
                _putAnalyses(s, archive, 10);
                UserControlArchives page = s.Open<UserControlArchives>("ArchivestoolStripMenuItem_Click", "Archives");
                _applyRecordCount(s, page, "10");

                _allOf<Button>(page).Single(b => b.Text.EndsWith("Hourly Averages")).PerformClick();
                UserControlArchivesDisplay display = s.Form.panelOfUserControls.Controls.OfType<UserControlArchivesDisplay>().Single();
                TableLayoutPanel table = (TableLayoutPanel)typeof(UserControlArchivesDisplay).GetField("table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(display);
                Assert.Equal(11, table.RowCount);

                // Each later hour too.
                for (int n = 11; n <= 12; n++)
                {
                    _putAnalyses(s, archive, n);
                    _applyRecordCount(s, page, n.ToString());
                    s.PumpUntil(() => table.GetControlFromPosition(0, n) != null);
                    Assert.Equal(n + 1, table.RowCount);
                }
            }
        }

        /// <summary>
        /// The calibration report of the GC window reads the newest three calibrations of the
        /// device's calibration archive as it opens, shows them for the calibration stream and
        /// sends the report to Excel.
        /// </summary>
        [Fact]
        public void CalibrationReportReadsTheDeviceArchive()
        {
            using (Session s = new Session(DeviceClass.ClassE,
                app => ((IProductStreams)app[SectionCode.Setup_Streams]).Array[0].StrType = edbProductStreamType.Calibration))
            {
                uint[] stamps = _putAnalyses(s, (uint)ClassE.OSAccessCode.Device_CalTable_ChangeLog, 4, SectionCode.Results_Calibration);

                UserControlCalibrationReportDisplay page = s.Open<UserControlCalibrationReportDisplay>("toolStripMenuItem_CalReport_Click", "Calibration Report");
                s.PumpUntil(() => page.iAnalysisResults != null);
                Assert.Equal(Enumerable.Reverse(stamps).Take(3), page.iAnalysisResults.Array.Cast<IAnalysisResult>().Select(r => r.Timestamp));
                Panel table = page.Controls.Find("panelTableDisplay", true).OfType<Panel>().Single();
                UserControlReportViewer viewer = table.Controls.OfType<UserControlReportViewer>().Single();
                Assert.NotEmpty(viewer.Value.Info);

                Clipboard.Clear();
                _click(page, "button_SendToExcel_Click");
                Assert.NotEmpty(Clipboard.GetText());
            }
        }

        /// <summary>
        /// Trend RFs of the calibration report: the final calibration read from the device gives
        /// the RF rows, which go through the clipboard into the RF macro workbook beside the
        /// program, opened in Excel.
        /// </summary>
        [Fact]
        public void CalibrationReportTrendsTheRFsInExcel()
        {
            // The workbook ships beside the program (a missing one would leave a message box up).
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RF_MacroVer2")));
            using (Session s = new Session(DeviceClass.ClassE, app =>
            {
                ((IProductStreams)app[SectionCode.Setup_Streams]).Array[0].StrType = edbProductStreamType.Calibration;
                _calTable(app);
            }))
            {
                uint archive = (uint)ClassE.OSAccessCode.Device_CalTable_ChangeLog;
                _putAnalyses(s, archive, 3, SectionCode.Results_Calibration);
                // The newest is the final report of the calibration (flag bit 2): a new RF for
                // each of the nine TCD components of the table, the other item slots unused.
                byte[] final = s.Read(archive, 2, 572);
                final[6] |= 0x04;
                for (int i = 0; i < 20; i++)
                {
                    MemoryStream item = new MemoryStream();
                    item.WriteByte(0);
                    item.WriteByte((byte)(i < 9 ? i : 0xFF));
                    item.WriteByte((byte)edbSensorClass.TCD);
                    item.WriteByte(0);
                    Serialization.Write(10f + i, item);
                    Serialization.Write(1000.0, item);
                    Serialization.Write(1000.0 + i, item);
                    Serialization.Write((ushort)0, item);
                    Serialization.Write((ushort)0, item);
                    item.ToArray().CopyTo(final, 12 + 28 * i);
                }
                s.Write(archive, 2, final);

                UserControlCalibrationReportDisplay page = s.Open<UserControlCalibrationReportDisplay>("toolStripMenuItem_CalReport_Click", "Calibration Report");
                s.PumpUntil(() => page.iAnalysisResults != null);
                Clipboard.Clear();
                _click(page, "button_TrendRFs_Click");
                string[] rows = Clipboard.GetText().TrimEnd('\n').Split('\n');
                Assert.Equal("Name\tComponent\tCal. Gas\tNew RF\tMol. Weight", rows[0]);
                // The components the trend keeps, with their cal gas and new RF.
                Assert.Equal(Enumerable.Range(0, 9).Select(i => (10f + i) + "\t" + (1000.0 + i)),
                    rows.Skip(1).Select(r => string.Join("\t", r.Split('\t').Skip(2).Take(2))));
            }
        }

        /// <summary>
        /// The archived chromatograms dialog lists the valid chart headers of the device's
        /// standard and calibration rings, newest first, and a double-click hands the chosen run
        /// to the chart and closes the dialog.
        /// </summary>
        [Fact]
        public void ArchivedChromatogramsAreListedAndOneIsPicked()
        {
            using (Session s = new Session(DeviceClass.ClassE))
            {
                uint chartHeaders = (uint)ClassE.OSAccessCode.Chart_Headers;
                uint first = (uint)(new DateTime(2024, 5, 1, 6, 0, 0) - new DateTime(1970, 1, 1)).TotalSeconds;
                for (uint n = 0; n < 3; n++)
                    s.Write(chartHeaders, n, _chartHeader(first + n * 900));
                s.Write(chartHeaders, 0x10000 | 4, _chartHeader(first - 3600));
                // The next free slots: standard 3, calibration 5.
                s.Write((uint)ClassE.OSAccessCode.HW_On_Board_NVRAM, 0x50, new byte[] { 3, 0, 5, 0 });

                ClassE.ArchivedChartInformation picked = null;
                FormDialogGCArchive_TORRADOR dialog = new FormDialogGCArchive_TORRADOR(s.App, hdr => picked = hdr);
                ListView std = dialog.Controls.Find("listViewStd", true).OfType<ListView>().Single();
                ListView cal = dialog.Controls.Find("listViewCal", true).OfType<ListView>().Single();
                try
                {
                    dialog.Show();
                    s.PumpUntil(() => std.Items.Count == 3 && cal.Items.Count == 1);
                    Assert.Equal(new uint[] { first + 1800, first + 900, first },
                        std.Items.Cast<ListViewItem>().Select(i => ((ClassE.ArchivedChartInformation)i.Tag).Timestamp));
                    Assert.Equal(first - 3600, ((ClassE.ArchivedChartInformation)cal.Items[0].Tag).Timestamp);

                    std.Items[1].Selected = true;
                    typeof(FormDialogGCArchive_TORRADOR).GetMethod("listView_MouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(dialog, new object[] { std, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
                    Assert.Same(std.Items[1].Tag, picked);
                    Assert.True(dialog.IsDisposed || !dialog.Visible);
                }
                finally
                {
                    dialog.Dispose();
                }
            }
        }

        /// <summary>
        /// A run double-clicked in the archived chromatograms dialog opened without a caller is
        /// loaded there: its samples, then its analysis from the last kilobyte of its record.
        /// </summary>
        [Fact]
        public void ArchivedChromatogramIsLoadedWithItsAnalysis()
        {
            using (Session s = new Session(DeviceClass.ClassE))
            {
                uint first = (uint)(new DateTime(2024, 5, 1, 6, 0, 0) - new DateTime(1970, 1, 1)).TotalSeconds;
                s.Write((uint)ClassE.OSAccessCode.Chart_Headers, 0x10000 | 4, _chartHeader(first));
                s.Write((uint)ClassE.OSAccessCode.HW_On_Board_NVRAM, 0x50, new byte[] { 0, 0, 5, 0 });

                FormDialogGCArchive_TORRADOR dialog = new FormDialogGCArchive_TORRADOR(s.App);
                ListView cal = dialog.Controls.Find("listViewCal", true).OfType<ListView>().Single();
                try
                {
                    dialog.Show();
                    s.PumpUntil(() => cal.Items.Count == 1);
                    ClassE.ArchivedChartInformation hdr = (ClassE.ArchivedChartInformation)cal.Items[0].Tag;

                    // The analysis block (results first) in the last four 256-byte chunks of the
                    // calibration record (84 KB a record, from 0).
                    IAnalysisResults col = s.App.CreateResultsCollection(SectionCode.Result_Analysis, 1);
                    MemoryStream ms = new MemoryStream();
                    ((IAnalysisResult)col.Array.Add()).Write(ms);
                    ms.Position = 0;
                    Serialization.Write(first, ms);
                    s.Write((uint)ClassE.OSAccessCode.BlackBox_Chunk, hdr.AbsIndex * 84 * 1024 / 256 + 336 - 4, ms.ToArray());

                    cal.Items[0].Selected = true;
                    typeof(FormDialogGCArchive_TORRADOR).GetMethod("listView_MouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(dialog, new object[] { cal, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
                    s.PumpUntil(() => hdr.Package != null);
                    Assert.Equal(first, hdr.Package.Report.Results.Timestamp);
                }
                finally
                {
                    dialog.Dispose();
                }
            }
        }

        /// <summary>
        /// The class F analysis report screen reads the count of analyses asked for from the
        /// device's analysis archive (the class F repeat read, which also sends a record count).
        /// </summary>
        [Fact]
        public void ClassFAnalysisReportReadsTheDeviceArchive()
        {
            using (Session s = new Session(DeviceClass.ClassF, app =>
            {
                // One analysis and one stream for the archive records.
                ((IHybridAnalyses)app[SectionCode.Setup_Analyses]).Array.Add();
                ((IProductStreams)app[SectionCode.Setup_Streams]).Array.Add();
            }))
            {
                uint[] stamps = _putAnalyses(s, (uint)ClassF.OSAccessCode.Device_Analysis_Archive, 4);

                Mibedor.ICE.MFC.DeviceUI.ClassF.FormReportAnalysis form = new Mibedor.ICE.MFC.DeviceUI.ClassF.FormReportAnalysis();
                form.RegisterOwner(new BasketDevice(s.App, "test", 100, 100, 100));
                s.Form.panelOfUserControls.Controls.Add(form);
                form.BringToFront();
                form.Controls.Find("toolStrip1", true).OfType<ToolStrip>().Single().Items["toolStripTextBoxCount"].Text = "3";
                _click(form, "toolStripButtonReadDevice_Click");
                TreeView tree = form.Controls.Find("treeView1", true).OfType<TreeView>().Single();
                s.PumpUntil(() => tree.Nodes.Count > 0);
                Assert.Equal(Enumerable.Reverse(stamps).Take(3).OrderBy(t => t), _reportOf(tree.Nodes[0]).GetAllResults().Select(g => g.Results.Timestamp).OrderBy(t => t));
            }
        }

        /// <summary>
        /// Last Day takes the hidden number box as the hour of day; a count of 30 left from Count
        /// is read as hour 0, so the read asks for yesterday 00:00 to today 00:00.
        /// </summary>
        [Fact]
        public void ClassFLastDayAnalysisReportTakesALargeCountAsHourZero()
        {
            using (Session s = new Session(DeviceClass.ClassF))
            {
                Mibedor.ICE.MFC.DeviceUI.ClassF.FormReportAnalysis form = new Mibedor.ICE.MFC.DeviceUI.ClassF.FormReportAnalysis();
                form.RegisterOwner(new BasketDevice(s.App, "test", 100, 100, 100));
                s.Form.panelOfUserControls.Controls.Add(form);
                form.BringToFront();
                ToolStrip strip = form.Controls.Find("toolStrip1", true).OfType<ToolStrip>().Single();
                strip.Items["toolStripTextBoxCount"].Text = "30";
                ((ToolStripComboBox)strip.Items["toolStripComboBox1"]).SelectedIndex = 3;
                _click(form, "toolStripButtonReadDevice_Click");
                Func<string, long> ticks = name => (long)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Equal(DateTime.Today.AddDays(-1).Ticks, ticks("fetchTicksOldestTime"));
                Assert.Equal(DateTime.Today.Ticks, ticks("fetchTicksNewestTime"));
                s.Pump(500);
            }
        }

        #endregion

        #region Helpers

        /// <summary>A chart header of stream 1: start time, 60 s scheduled and run, no components.</summary>
        private static byte[] _chartHeader(uint stamp)
        {
            MemoryStream ms = new MemoryStream();
            Serialization.Write(stamp, ms);
            Serialization.Write((ushort)900, ms);
            Serialization.Write((ushort)900, ms);
            ms.Write(new byte[8], 0, 8);
            return ms.ToArray();
        }

        /// <summary>Gives the device a serial number (the calibration code block) before the connection.</summary>
        private static void _serialNumber(Session s)
        {
            s.Write(s.Codes.CalCode, 0, new byte[] { 0x61, 0x98, 0x12, 0x34, 0x56, 0x78, 0x9A, 0xBC, 0xDE, 0xF0 });
        }

        /// <summary>
        /// Puts analyses (or calibrations) of stream 1 into a device archive, an hour apart, the
        /// newest last; gives their timestamps.
        /// </summary>
        private static uint[] _putAnalyses(Session s, uint archive, int count, SectionCode results = SectionCode.Result_Analysis)
        {
            uint first = (uint)(new DateTime(2024, 5, 1, 6, 0, 0) - new DateTime(1970, 1, 1)).TotalSeconds;
            uint[] stamps = new uint[count];
            for (int n = 0; n < count; n++)
            {
                IAnalysisResults col = s.StandIn.Image.App.CreateResultsCollection(results, 1);
                IAnalysisResult r = (IAnalysisResult)col.Array.Add();
                stamps[n] = first + (uint)n * 3600;
                MemoryStream ms = new MemoryStream();
                r.Write(ms);
                // The archive holds whole records (a new calibration record writes no item slots).
                ms.SetLength(Math.Max(ms.Length, ((IDeviceSection)col).AccessSize(1)));
                // The record starts with its timestamp.
                ms.Position = 0;
                Serialization.Write(stamps[n], ms);
                s.Write(archive, (uint)n, ms.ToArray());
            }
            return stamps;
        }

        /// <summary>
        /// A calibration table of the device: nine TCD components on new pivots, of the component
        /// table indexes the RF trend keeps. One analysis runs it.
        /// </summary>
        private static void _calTable(IDeviceApplication app)
        {
            TDeviceArray<IPivotItem> props = ((IPivotTable)app[SectionCode.Setup_Pivot_Table]).Properties;
            int[] pivots = new[] { 10, 15, 26, 37, 39, 42, 51, 59, 72 }
                .Select(t => { IPivotItemFlex p = (IPivotItemFlex)props.Add(); p.TableIndex = t; return p.Ordinal; }).ToArray();
            // The TCD on analog input 2.
            ((IAnalogIns)app[SectionCode.Setup_Analog_Input]).AnalogInputs[1].SensorClass = edbSensorClass.TCD;
            IHybridMoleComponentCalTable table = ((IHybridMoleComponentCalTables)app[SectionCode.Archive_Calibration_Tables]).CreateNewCalTable(false);
            foreach (int k in pivots)
            {
                IMoleComponentCalItem item = (IMoleComponentCalItem)table[edbSensorClass.TCD].Array.Add();
                item.PivotID = (byte)k;
                item.SensorIndex = 1;
                item.Span = 10f;
            }
            IHybridAnalyses analyses = (IHybridAnalyses)app[SectionCode.Setup_Analyses];
            if (analyses.Array.Count == 0) analyses.Array.Add();
            // As the table page ends an edit: the analyses take the table's components.
            app.Update(app[SectionCode.Archive_Calibration_Tables]);
        }

        /// <summary>
        /// Applies the number of records to load on the archives page and waits until they are
        /// loaded (answering the message box that says so).
        /// </summary>
        private static void _applyRecordCount(Session s, UserControlArchives page, string count)
        {
            CheckBox loaded = page.Controls.Find("checkBox_AllRecsLoaded", true).OfType<CheckBox>().Single();
            Type boxType = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
            page.Controls.Find("textBox_RecNumToLoad", true).Single().Text = count;
            _click(page, "button_RecsToLoad_Click");
            s.PumpUntil(() => !loaded.Checked);
            Form box = null;
            s.PumpUntil(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == boxType && f.Visible)) != null);
            box.BeginInvoke((Action)(() => box.DialogResult = DialogResult.OK));
            s.PumpUntil(() => loaded.Checked);
        }

        private static ReportFormatting.EntireReport _reportOf(TreeNode root)
        {
            object page = root.Tag;
            return (ReportFormatting.EntireReport)page.GetType().GetField("Report").GetValue(page);
        }

        /// <summary>A 256-byte maintenance note: seconds since 2000, user id, text (two bytes a character).</summary>
        private static byte[] _note(DateTime time, uint user, string text)
        {
            MemoryStream ms = new MemoryStream();
            Serialization.Write((uint)(time - new DateTime(2000, 1, 1)).TotalSeconds, ms);
            Serialization.Write(user, ms);
            Serialization.WriteANSI(text.ToCharArray(), ms);
            ms.SetLength(256);
            return ms.ToArray();
        }

        private static string _noteText(byte[] note)
        {
            return System.Text.Encoding.Unicode.GetString(note, 8, 248).TrimEnd('\0');
        }

        private static System.Collections.Generic.IEnumerable<T> _allOf<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in _allOf<T>(c)) yield return t;
            }
        }

        private static void _click(Control page, string handler)
        {
            page.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// The GC main window on the test thread, connected (Add Connection 127.0.0.1, Connect) to
        /// a stand-in serving a device file of the class, with the read configuration loaded.
        /// </summary>
        internal sealed class Session : IDisposable
        {
            public readonly StandIn StandIn;
            public readonly MainFormGC Form;
            public readonly IDeviceApplication App;
            private readonly DeviceClass cls;

            /// <summary>Access codes of the device class.</summary>
            public struct AccessCodes { public uint CalCode; }
            public AccessCodes Codes;

            public Session(DeviceClass pCls, Action<Session> beforeConnect = null) : this(pCls, null, beforeConnect) { }

            /// <summary>
            /// The device file is of a new application of the class (a class E one of the option
            /// given), set up by configure first.
            /// </summary>
            public Session(DeviceClass pCls, Action<IDeviceApplication> configure, Action<Session> beforeConnect = null, string option = "GPA")
            {
                cls = pCls;
                // A main window closed earlier disposed CommAPI, as the program does at exit.
                typeof(CommAPI).GetField("doRun", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
                foreach (string ev in new[] { "FileTypeSelectionEvent", "CycleEndSyncEvent", "ContFlagsSyncEvent", "AccessLvlChangedEvent" })
                    typeof(TORRADOR_Callbacks).GetField(ev, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

                Form = new MainFormGC();
                try
                {
                    Form.Show();
                    StandIn = _startStandIn(cls, configure, option);
                    Codes.CalCode = cls == DeviceClass.ClassE ? (uint)ClassE.OSAccessCode.HW_On_Board_CalCode : (uint)ClassF.OSAccessCode.HW_On_Board_CalCode;
                    beforeConnect?.Invoke(this);
                    App = _connectAndRead();
                    if (cls == DeviceClass.ClassE)
                        typeof(MainFormGC).GetMethod("loadDevice", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { App });
                    Pump(200);
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }

            /// <summary>Opens a page of the GC window through its menu handler.</summary>
            public T Open<T>(string handler, string text) where T : Control
            {
                typeof(MainFormGC).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Form, new object[] { new ToolStripMenuItem(text), EventArgs.Empty });
                Application.DoEvents();
                return Form.panelOfUserControls.Controls.OfType<T>().Single();
            }

            public void Pump(int ms)
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < ms)
                {
                    Application.DoEvents();
                    Thread.Sleep(5);
                }
            }

            public void PumpUntil(Func<bool> done, Func<string> state = null, int wait = Wait)
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (!done())
                {
                    Assert.True(watch.ElapsedMilliseconds < wait, "no reply within the test's wait" + (state != null ? ": " + state() : ""));
                    Application.DoEvents();
                    Thread.Sleep(5);
                }
            }

            /// <summary>Writes into the stand-in's image, as a write request of the protocol.</summary>
            public void Write(uint native, uint ofs, byte[] data)
            {
                byte[] rq = _frame(9, native, ofs, data.Length).Concat(data).ToArray();
                Assert.Equal(0, StandIn.Image.Answer(rq, rq.Length)[1] & 0x80);
            }

            /// <summary>Reads from the stand-in's image, as a read request of the protocol.</summary>
            public byte[] Read(uint native, uint ofs, int count)
            {
                byte[] rq = _frame(10, native, ofs, count);
                byte[] reply = StandIn.Image.Answer(rq, rq.Length);
                Assert.Equal(0, reply[1] & 0x80);
                return reply.Skip(9).ToArray();
            }

            private static byte[] _frame(byte code, uint native, uint ofs, int count)
            {
                uint key = (native << 25) | ofs;
                return new byte[] { 1, code, (byte)(key >> 24), (byte)(key >> 16), (byte)(key >> 8), (byte)key, (byte)(count >> 8), (byte)count, 0 };
            }

            private static StandIn _startStandIn(DeviceClass cls, Action<IDeviceApplication> configure, string option)
            {
                Discovery product = Service.ProductList.First(d => d.DeviceLink != null && d.DeviceLink.Class == cls
                    && (cls != DeviceClass.ClassE || (d.Major >= 7 && d.ApplicationOptionCode == option)));
                IDeviceApplication app = Service.CreateApplication(product);
                app.EndAppUpdate();
                // One stream (with the timed event table it takes its cycle from) for the archive records.
                if (cls == DeviceClass.ClassE)
                {
                    ((ITimedEventTables)app[SectionCode.Setup_Events_Analysis]).Tables.Add();
                    GCStreamGen.CreateStream(app);
                }
                configure?.Invoke(app);
                string path = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N") + ".device");
                Assert.True(FileSystem.Write(path, app));
                StandIn standIn = new StandIn(DeviceImage.Load(path), "127.0.0.1");
                File.Delete(path);
                standIn.Start(0, -1, null);
                return standIn;
            }

            private IDeviceApplication _connectAndRead()
            {
                Record rec = new Record(Record.Origin.User);
                rec.AssignedIPAddress = "127.0.0.1";
                rec.FixedIPAddress = "127.0.0.1";
                Assert.Equal(CommPortError.None, CommAPI.PortOpen(new PortDescription(rec.ToString(), PortType.Ethernet, rec), StandIn.Port.ToString()));

                IDeviceCommLink link = null;
                bool found = false;
                CommAPI.TestForDevice(l => { link = l; found = true; });
                PumpUntil(() => found);
                Assert.Equal(cls, link.Class);

                Discovery disc = null;
                bool read = false;
                CommAPI.Execute(link, cls == DeviceClass.ClassE ? ClassE.Service.DiscoveryQuery : ClassF.Service.DiscoveryQuery, null, (c, list, o) =>
                {
                    if (c == CommResponseCode.Success) disc = cls == DeviceClass.ClassE ? ClassE.Service.OnDiscoveryRead(list) : ClassF.Service.OnDiscoveryRead(list);
                    read = true;
                });
                PumpUntil(() => read);
                Assert.NotNull(disc);

                IDeviceApplication iApp = Service.CreateApplication(disc);
                string error = "no reply";
                bool done = false;
                iApp.ConfigRead((app, msg, caption) => { error = msg; done = true; });
                PumpUntil(() => done);
                Assert.Null(error);
                return iApp;
            }

            public void Dispose()
            {
                try
                {
                    CommAPI.PortClose();
                    Form.Close();
                    Form.Dispose();
                    Application.DoEvents();
                }
                finally
                {
                    StandIn?.Stop();
                }
            }
        }

        #endregion
    }
}
