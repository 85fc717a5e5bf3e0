using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Xunit;
using Session = Mibedor.Tests.Online.RecordsTests.Session;
using E = Mibedor.Devices.Hardware.ClassE;
using F = Mibedor.Devices.Hardware.ClassF;

namespace Mibedor.Tests.Online
{
    /// <summary>
    /// Analysis reports read from the device stand-in's archive, saved to a report file, opened
    /// back and printed, through the screens' own buttons and menus and the real file and print
    /// dialogs, which a timer on the test thread answers as the user would.
    /// </summary>
    [Collection("WinForms")]
    public class ReportFileTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
        private readonly Timer answer = new Timer { Interval = 50 };
        /// <summary>Each answer given to a dialog (a file dialog can be answered more than once).</summary>
        private readonly List<Form> answered = new List<Form>();
        private DateTime lastAnswer;
        /// <summary>The folder the report file dialogs open in, as it was before the test.</summary>
        private string reportFolder;
        /// <summary>Message boxes that came up, with their text.</summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>The full path typed into the next file dialog.</summary>
        private string fileName;
        /// <summary>The file the next print dialog prints to (its Print to file box).</summary>
        private string printFile;
        private Session session;

        public ReportFileTests()
        {
            Directory.CreateDirectory(dir);
            // Mono's dialog falls back to the desktop folder and will not close in a folder that
            // does not exist: a test machine may have none.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            answer.Tick += (o, e) => _answer();
            answer.Start();
        }

        public void Dispose()
        {
            answer.Stop();
            answer.Dispose();
            // The folder is given back before the main window closes and keeps the folders.
            if (reportFolder != null)
                FileSystem.SetDirectory(Path.Combine(reportFolder, "x.raw"), FileSystem.DirectoryOfType.RawDataReport);
            session?.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The analysis report of the GC window: the reports read from the device are saved to a
        /// report file; after reading fewer from the device, opening the file shows the saved
        /// reports again.
        /// </summary>
        [Fact]
        public void AnalysisReportIsSavedAndOpenedBack()
        {
            Session s = session = new Session(DeviceClass.ClassE, _serialNumber);
            _useFolder();
            _putAnalyses(s, (uint)E.OSAccessCode.Device_Analysis_Archive, 6);
            UserControlAnalysisReportDisplay page = s.Open<UserControlAnalysisReportDisplay>("toolStripMenuItem_AnalysisReport_Click", "Analysis Report");
            s.PumpUntil(() => page.ReportProp != null);
            uint[] saved = _stamps(page.ReportProp);
            Assert.Equal(5, saved.Length);

            string file = Path.Combine(dir, "analyses.raw");
            fileName = file;
            _button(page, "button_SaveAnalysisReport").PerformClick();
            Assert.True(File.Exists(file), "not saved; messages: " + string.Join(" | ", messages));

            page.Controls.Find("textBox_NumberOfRecsToLoad", true).Single().Text = "2";
            _button(page, "button_LoadRecs").PerformClick();
            s.PumpUntil(() => page.ReportProp.GetAllResults().Count == 2);

            fileName = file;
            _button(page, "button_LoadSavedFile").PerformClick();
            Assert.Equal(saved, _stamps(page.ReportProp));
            // The viewer in front shows the opened report.
            Panel table = page.Controls.Find("panelTableDisplay", true).OfType<Panel>().Single();
            Assert.Same(_field(page, "rptDoc"), table.Controls.OfType<UserControlReportViewer>().First().Value);
            Assert.Empty(messages);
        }

        /// <summary>
        /// The analysis report of the GC window opened from its file and saved again keeps the
        /// time the file was first made.
        /// </summary>
        [Fact]
        public void OpenedAnalysisReportKeepsItsTime()
        {
            Session s = session = new Session(DeviceClass.ClassE, _serialNumber);
            _useFolder();
            _putAnalyses(s, (uint)E.OSAccessCode.Device_Analysis_Archive, 2);
            UserControlAnalysisReportDisplay page = s.Open<UserControlAnalysisReportDisplay>("toolStripMenuItem_AnalysisReport_Click", "Analysis Report");
            s.PumpUntil(() => page.ReportProp != null);
            string file = Path.Combine(dir, "analyses.raw");
            fileName = file;
            _button(page, "button_SaveAnalysisReport").PerformClick();
            Assert.True(File.Exists(file), "not saved; messages: " + string.Join(" | ", messages));

            fileName = file;
            _button(page, "button_LoadSavedFile").PerformClick();
            string again = Path.Combine(dir, "again.raw");
            fileName = again;
            _button(page, "button_SaveAnalysisReport").PerformClick();
            Assert.True(File.Exists(again), "not saved; messages: " + string.Join(" | ", messages));
            // The file starts with its 16-byte type id, then the time it was made.
            Assert.Equal(BitConverter.ToInt64(File.ReadAllBytes(file), 16), BitConverter.ToInt64(File.ReadAllBytes(again), 16));
        }

        /// <summary>
        /// The analysis report screens of the device tree (class E and class F): a report read from
        /// the device is saved from its tree menu, and Load Report opens it as a second report
        /// holding the same analyses.
        /// </summary>
        [Theory]
        [InlineData(DeviceClass.ClassE)]
        [InlineData(DeviceClass.ClassF)]
        public void DeviceTreeReportIsSavedAndOpenedBack(DeviceClass cls)
        {
            Session s = cls == DeviceClass.ClassE ? new Session(cls, _serialNumber)
                : new Session(cls, app =>
                {
                    ((IHybridAnalyses)app[SectionCode.Setup_Analyses]).Array.Add();
                    ((IProductStreams)app[SectionCode.Setup_Streams]).Array.Add();
                }, _serialNumber);
            session = s;
            _useFolder();
            _putAnalyses(s, cls == DeviceClass.ClassE ? (uint)E.OSAccessCode.Device_Analysis_Archive : (uint)F.OSAccessCode.Device_Analysis_Archive, 4);
            DeskContent form = cls == DeviceClass.ClassE ? (DeskContent)new Mibedor.ICE.MFC.DeviceUI.ClassE.FormReportAnalysis()
                : new Mibedor.ICE.MFC.DeviceUI.ClassF.FormReportAnalysis();
            form.RegisterOwner(new BasketDevice(s.App, "test", 100, 100, 100));
            s.Form.panelOfUserControls.Controls.Add(form);
            form.BringToFront();
            ToolStrip tools = form.Controls.Find("toolStrip1", true).OfType<ToolStrip>().Single();
            tools.Items["toolStripTextBoxCount"].Text = "3";
            tools.Items["toolStripButtonReadDevice"].PerformClick();
            TreeView tree = form.Controls.Find("treeView1", true).OfType<TreeView>().Single();
            s.PumpUntil(() => tree.Nodes.Count > 0);
            uint[] read = _stamps(_reportOf(tree.Nodes[0]));
            Assert.Equal(3, read.Length);

            // The tree menu's Save To File, as its opening on the report's node sets it up.
            string file = Path.Combine(dir, "device.raw");
            fileName = file;
            ToolStripMenuItem save = (ToolStripMenuItem)_field(form, "saveReportToolStripMenuItem");
            save.Tag = tree.Nodes[0].Tag;
            save.PerformClick();
            Assert.True(File.Exists(file), "not saved; messages: " + string.Join(" | ", messages));

            fileName = file;
            tools.Items["toolStripButtonLoadReport"].PerformClick();
            Application.DoEvents();
            Assert.Equal(2, tree.Nodes.Count);
            Assert.Equal(read, _stamps(_reportOf(tree.Nodes[1])));
            Assert.Empty(messages);
        }

        /// <summary>
        /// Print on the GC window's analysis report: the print dialog's OK prints the report, here
        /// to a file through the dialog's Print to file box.
        /// </summary>
        [Fact]
        public void AnalysisReportPrints()
        {
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "no printer: a file printer (CUPS PDF) is needed");
            Session s = session = new Session(DeviceClass.ClassE, _serialNumber);
            _useFolder();
            _putAnalyses(s, (uint)E.OSAccessCode.Device_Analysis_Archive, 3);
            UserControlAnalysisReportDisplay page = s.Open<UserControlAnalysisReportDisplay>("toolStripMenuItem_AnalysisReport_Click", "Analysis Report");
            s.PumpUntil(() => page.ReportProp != null);

            // The print dialog's Print to file asks for the file in a file dialog.
            printFile = fileName = Path.Combine(dir, "report.ps");
            _button(page, "button_Print").PerformClick();
            Assert.True(File.Exists(printFile), "not printed; messages: " + string.Join(" | ", messages));
            string text = File.ReadAllText(printFile);
            Assert.StartsWith("%!PS", text);
            Assert.Contains("%%Page:", text);
            Assert.Empty(messages);
        }

        #region Helpers

        /// <summary>
        /// Answers the dialogs open on the test thread: a message box is noted and closed with
        /// OK; a file dialog gets the file name typed in and Save/Open pressed (again after a
        /// message box it shows, three times at most, then it is cancelled); the print dialog
        /// gets Print to file and OK.
        /// </summary>
        private void _answer()
        {
            List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
            bool boxOpen = false;
            foreach (Form f in open)
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text == null) continue;
                boxOpen = true;
                if (answered.Contains(f)) continue;
                answered.Add(f);
                messages.Add(f.Text + ": " + text.GetValue(f));
                f.BeginInvoke((Action)(() => f.DialogResult = DialogResult.OK));
            }
            if (boxOpen) return;
            foreach (Form f in open)
            {
                List<Control> all = _all(f).ToList();
                Button ok = all.OfType<Button>().FirstOrDefault(b => new[] { "Save", "Open" }.Contains(b.Text.Replace("&", "")));
                ComboBox name = all.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                if (ok != null && name != null && fileName != null)
                {
                    int n = answered.Count(a => a == f);
                    if (n >= 3)
                        f.DialogResult = DialogResult.Cancel;
                    else if (DateTime.Now > lastAnswer.AddMilliseconds(500))
                    {
                        answered.Add(f);
                        lastAnswer = DateTime.Now;
                        name.Text = fileName;
                        f.BeginInvoke((Action)ok.PerformClick);
                    }
                    continue;
                }
                CheckBox toFile = all.OfType<CheckBox>().FirstOrDefault(c => c.Text.Replace("&", "") == "Print to file");
                ok = all.OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                if (f.Text == "Print" && toFile != null && ok != null && printFile != null && !answered.Contains(f))
                {
                    answered.Add(f);
                    toFile.Checked = true;
                    f.BeginInvoke((Action)ok.PerformClick);
                }
            }
        }

        /// <summary>
        /// The report files were last kept in the test's folder (the main window loads the
        /// folders last used as it starts).
        /// </summary>
        private void _useFolder()
        {
            reportFolder = FileSystem.GetDirectory(FileSystem.DirectoryOfType.RawDataReport);
            FileSystem.SetDirectory(Path.Combine(dir, "x.raw"), FileSystem.DirectoryOfType.RawDataReport);
        }

        private static IEnumerable<Control> _all(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in _all(c)) yield return d;
            }
        }

        private static Button _button(Control page, string name)
        {
            return page.Controls.Find(name, true).OfType<Button>().Single();
        }

        private static object _field(object obj, string name)
        {
            return obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        private static uint[] _stamps(ReportFormatting.EntireReport report)
        {
            return report.GetAllResults().Select(g => g.Results.Timestamp).OrderBy(t => t).ToArray();
        }

        private static ReportFormatting.EntireReport _reportOf(TreeNode root)
        {
            object page = root.Tag;
            return (ReportFormatting.EntireReport)page.GetType().GetField("Report").GetValue(page);
        }

        /// <summary>Gives the device a serial number (the calibration code block) before the connection.</summary>
        private static void _serialNumber(Session s)
        {
            s.Write(s.Codes.CalCode, 0, new byte[] { 0x61, 0x98, 0x12, 0x34, 0x56, 0x78, 0x9A, 0xBC, 0xDE, 0xF0 });
        }

        /// <summary>Puts analyses of stream 1 into the device's analysis archive, an hour apart, the newest last.</summary>
        private static void _putAnalyses(Session s, uint archive, int count)
        {
            uint first = (uint)(new DateTime(2024, 5, 1, 6, 0, 0) - new DateTime(1970, 1, 1)).TotalSeconds;
            for (int n = 0; n < count; n++)
            {
                IAnalysisResults col = s.StandIn.Image.App.CreateResultsCollection(SectionCode.Result_Analysis, 1);
                IAnalysisResult r = (IAnalysisResult)col.Array.Add();
                MemoryStream ms = new MemoryStream();
                r.Write(ms);
                // The record starts with its timestamp.
                ms.Position = 0;
                Mibedor.Devices.Utilities.Serialization.Write(first + (uint)n * 3600, ms);
                s.Write(archive, (uint)n, ms.ToArray());
            }
        }

        #endregion
    }
}
