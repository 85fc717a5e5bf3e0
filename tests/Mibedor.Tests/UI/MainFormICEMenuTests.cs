using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Modcom;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.UserForms.Dialogs;
using Mibedor.ICE.MFC.UserForms.Editors;
using Xunit;
using Parser = Mibedor.ICE.MFC.ObjectParser;

namespace Mibedor.Tests.UI
{
    /// <summary>
    /// The device window's Options and View menus, run through the window's own handlers on a
    /// device file it was started with, as far as this machine's user permissions show them.
    /// </summary>
    [Collection("WinForms")]
    public class MainFormICEMenuTests : IDisposable
    {
        private readonly string path;
        private readonly MainFormICE form;

        public MainFormICEMenuTests()
        {
            Service.Initialize();
            IDeviceApplication app = Service.CreateApplication(Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 4));
            app.EndAppUpdate();
            path = Path.Combine(Path.GetTempPath(), "ice-" + Guid.NewGuid().ToString("N") + ".device");
            Assert.True(FileSystem.Write(path, app));
            form = new MainFormICE(new[] { path });
            // The window's services take the types from the entry assembly, which under the test
            // host is not the program.
            ViewSystemScreensTests.UseProgramTypes();
            // The tests begin behind the login the window asks for when it is shown: the window is
            // created and loaded, and loads its file as it does once the login has passed.
            form.CreateControl();
            Reflect.Call(form, "OnLoad", EventArgs.Empty);
            typeof(MainFormICE).GetMethod("loadDevice", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(string) }, null).Invoke(form, new object[] { path });
            Application.DoEvents();
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                f.Close();
            // A window that never got its handle is closed as its close runs, which stops the
            // services it started (CommAPI's threads among them).
            if (form.IsHandleCreated) form.Close();
            else Reflect.Call(form, "OnFormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));
            form.Dispose();
            File.Delete(path);
        }

        private void _click(string handler)
        {
            typeof(MainFormICE).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            Application.DoEvents();
        }

        private CustomTabControl Tabs { get { return Reflect.Field<CustomTabControl>(form, "tabControlApps"); } }

        private BasketDevice Device { get { return Tabs.Controls.OfType<BasketDevice>().Single(); } }

        private static T _open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Single();
        }

        private static object _get(object obj, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            PropertyInfo pi = obj.GetType().GetProperty(name, all);
            return pi != null ? pi.GetValue(obj) : obj.GetType().GetField(name, all).GetValue(obj);
        }

        private static IEnumerable<T> _all<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in _all<T>(c)) yield return t;
            }
        }

        /// <summary>
        /// Answers the modal dialog T once it opens; a dialog the answer leaves open is closed, so
        /// the handler that shows it always returns.
        /// </summary>
        private static Timer _answer<T>(Action<T> answer) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dlg == null) return;
                timer.Stop();
                try { answer(dlg); }
                finally { if (dlg.Visible) dlg.Close(); }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// The Options menu offers the key editor only to a user who may edit keys; the editor
        /// lists the configuration sections of each device context, and a permission chosen in
        /// the list is the section's permission in the key.
        /// </summary>
        [Fact]
        public void KeyEditorSetsASectionPermission()
        {
            ToolStripMenuItem options = Reflect.Field<MenuStrip>(form, "menuStrip1").Items.OfType<ToolStripMenuItem>().Single(i => i.Name == "user options");
            Assert.Equal(BaseUserOptions.CanEditUserKeys, options.DropDownItems.Cast<ToolStripItem>().Any(i => i.Text == "Edit User Keys"));

            _click("keyEdit_click");
            FormKeyEditor editor = Assert.IsType<FormKeyEditor>(Tabs.SelectedTab);
            // Behind the login the window is not shown, so the page's Load, which lists the
            // sections, is called as showing the tab calls it.
            Reflect.Call(editor, "OnLoad", EventArgs.Empty);
            ContextPermissionGroup group = Reflect.Field<List<ContextPermissionGroup>>(editor, "groups").Single(g => g.DevContext == Device.App.Context);
            int alarms = Array.FindIndex(group.Options, o => o.Section == SectionCode.Setup_Alarms);
            Assert.True(alarms >= 0);

            DataGridView grid = _all<DataGridView>(editor).Single(g => g.Parent is UserControlContextOptions && ((UserControlContextOptions)g.Parent).Parent.Text == group.DevContext.ToString());
            grid.Rows[alarms].Cells[1].Value = Permission.ReadOnly.ToString();
            Assert.Equal(Permission.ReadOnly, group.Options[alarms].Permit);
        }

        /// <summary>
        /// View ▸ Serial Port Setup: the byte timing set in its dialog is used by the serial link
        /// and kept in the window's settings for the next start.
        /// </summary>
        [Fact]
        public void SerialTimingIsKeptForTheNextStart()
        {
            uint timeOut = LayerSession.ByteArrivalTimeOut, gap = LayerSession.ByteArrivalGap;
            try
            {
                _click("serialPortSetupToolStripMenuItem_Click");
                DialogSerialTiming dlg = _open<DialogSerialTiming>();
                List<NumericUpDown> numbers = _all<NumericUpDown>(dlg).ToList();
                numbers[0].Value = 240;
                numbers[1].Value = 35;
                _all<Button>(dlg).First(b => b.Text == "OK").PerformClick();
                Application.DoEvents();
                Assert.Equal(240u, LayerSession.ByteArrivalTimeOut);
                Assert.Equal(35u, LayerSession.ByteArrivalGap);

                // The window closes, and the next start loads its settings (behind the login, as
                // the constructor does for this window).
                Reflect.Call(form, "OnFormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));
                LayerSession.ByteArrivalTimeOut = timeOut;
                LayerSession.ByteArrivalGap = gap;
                using (MainFormICE next = new MainFormICE(new[] { path }))
                {
                    next.CreateControl();
                    Reflect.Call(next, "OnLoad", EventArgs.Empty);
                    Assert.Equal(240u, LayerSession.ByteArrivalTimeOut);
                    Assert.Equal(35u, LayerSession.ByteArrivalGap);
                    LayerSession.ByteArrivalTimeOut = timeOut;
                    LayerSession.ByteArrivalGap = gap;
                    Reflect.Call(next, "OnFormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));
                }
            }
            finally
            {
                LayerSession.ByteArrivalTimeOut = timeOut;
                LayerSession.ByteArrivalGap = gap;
            }
        }

        /// <summary>
        /// View ▸ Reporting (Options ▸ Formatting runs the same): the viewing options list the
        /// grids shown so far; a column hidden there is hidden in its grid's layout, which is then
        /// saved on shutdown.
        /// </summary>
        [Fact]
        public void FormattingHidesAGridColumn()
        {
            // The grids' tables are kept for the process, as for one run of the program; a window
            // started afresh (as here, after other windows of earlier tests) starts with none.
            ((System.Collections.IList)typeof(DeviceDataTable).GetField("tables", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            // Behind the login the window is not shown: the device page gets its window handle,
            // on which it loads its menu, as showing the tab gives it.
            Assert.NotEqual(IntPtr.Zero, Device.Handle);
            Control page = Device.ShowWindow(SectionCode.Setup_Alarms);
            Application.DoEvents();
            SectionGrid grid = _all<SectionGrid>(page).First();
            object rows = Reflect.Field<object>(grid, "grid");
            DeviceDataTable tbl = (DeviceDataTable)_get(rows, "Tbl");
            DeviceDataTable.SerializationInfo si = (DeviceDataTable.SerializationInfo)typeof(DeviceDataTable).GetField("serialization", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tbl);
            int columns = ((Array)_get(rows, "Columns")).Length;

            _click("reportingToolStripMenuItem_Click");
            DialogViewingOptions dlg = _open<DialogViewingOptions>();
            ListBox grids = Reflect.Field<ListBox>(dlg, "listGrids");
            Assert.Equal(DeviceDataTable.ViewConfiguration.Count, grids.Items.Count);
            grids.SelectedIndex = DeviceDataTable.ViewConfiguration.IndexOf(si);
            Application.DoEvents();

            UserControlViewingOptions options = _all<UserControlViewingOptions>(dlg).Single();
            Assert.Same(si, options.Value);
            ListBox shown = Reflect.Field<ListBox>(options, "listBoxView");
            shown.SelectedIndex = 0;
            DeviceDataTable.SerializationInfo.Column column = (DeviceDataTable.SerializationInfo.Column)shown.SelectedItem;
            Reflect.Call(options, "pictureBox1_MouseClick", null, null);
            try
            {
                Assert.False(column.Visible);
                Assert.DoesNotContain(column, shown.Items.Cast<object>());
                Assert.Equal(columns - 1, ((Array)_get(rows, "Columns")).Length);
            }
            finally
            {
                // The column is shown again and the grids built without it are let go, so that
                // later windows of this process build them whole.
                column.Visible = true;
                ((System.Collections.IList)typeof(DeviceDataTable).GetField("tables", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            }
        }

        /// <summary>
        /// Options ▸ Modcom opens the Modcom page; a device added there gets a poll of registers.
        /// </summary>
        [Fact]
        public void ModcomPageAddsADeviceWithAPoll()
        {
            string last = DataTypes.LastFileName;
            DataTypes.LastFileName = null;
            try
            {
                _click("modcom_click");
                FormModcom page = Assert.IsType<FormModcom>(Tabs.SelectedTab);
                ToolStrip tools = _all<ToolStrip>(page).First(t => t.Parent == page);
                TreeView tree = _all<TreeView>(page).Single();
                Assert.Equal(0, tree.Nodes.Count);

                tools.Items.Cast<ToolStripItem>().Single(i => i.Text == "Add Device").PerformClick();
                tree.SelectedNode = tree.Nodes[0];
                tools.Items.Cast<ToolStripItem>().Single(i => i.Text == "Add Poll").PerformClick();

                DataTypes.Device dev = Assert.IsType<DataTypes.Device>(tree.Nodes[0].Tag);
                DataTypes.Poll poll = Assert.Single(dev.Array);
                Assert.Equal(1, tree.Nodes[0].Nodes.Count);
                Assert.Equal(poll.Array.Count, tree.Nodes[0].Nodes[0].Nodes.Count);
            }
            finally
            {
                DataTypes.LastFileName = last;
            }
        }

        /// <summary>
        /// View ▸ Preferences: a pressure unit chosen in the dialog is the user's unit once OK is
        /// pressed.
        /// </summary>
        [Fact]
        public void PreferencesSetThePressureUnit()
        {
            int before = BaseUserPreferences.GetOption(Units.Category.Pressure);
            int chosen = (before + 1) % Units.GetNamedOptions(Units.Category.Pressure).Length;
            try
            {
                using (_answer<DialogUserPreferences>(dlg =>
                {
                    Reflect.Field<ComboBox>(dlg, "comboBox2").SelectedIndex = chosen;
                    _all<Button>(dlg).First(b => b.Text == "OK").PerformClick();
                }))
                    _click("preferencesToolStripMenuItem_Click");
                Assert.Equal(chosen, BaseUserPreferences.GetOption(Units.Category.Pressure));
            }
            finally
            {
                BaseUserPreferences.SetOption(Units.Category.Pressure, before);
            }
        }

        /// <summary>
        /// The device tab's Print Preview shows the configuration report; its Print, on a file
        /// printer, writes the report's pages to the file.
        /// </summary>
        [Fact]
        public void ConfigurationReportPrintsToAFile()
        {
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "no printer: a file printer (CUPS PDF) is needed");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ps");
            try
            {
                // The report's title starts with the customer's name, as Device > Customer sets it.
                Device.App.CustomerData.Name = "Plant 7";
                // The tab menu acts on the tab button under the point where it opened.
                Panel buttons = Reflect.Field<Panel>(Tabs, "panel1");
                Button tab = buttons.Controls.OfType<Button>().Single(b => b.Tag == Device);
                Reflect.Field<ContextMenuStrip>(Tabs, "tabContextMenuStrip").Location = buttons.PointToScreen(new System.Drawing.Point(tab.Left + 2, tab.Top + 2));
                Reflect.Call(Tabs, "tabToolStripMenuItemPrintPreview_Click", null, EventArgs.Empty);
                Application.DoEvents();
                PrintPreviewDialog preview = _open<PrintPreviewDialog>();
                PrintDocument doc = preview.Document;
                Assert.Equal(Device.App.CustomerData.Name, ((ReportDocument)typeof(Mibedor.ICE.MFC.Printing.PrintedReportDocument).GetField("rDoc", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(doc)).Title[0]);

                // What the preview's Print button does, on a printer set to print to a file.
                doc.PrintController = new StandardPrintController();
                doc.PrinterSettings.PrintToFile = true;
                doc.PrinterSettings.PrintFileName = file;
                doc.Print();
                preview.Close();

                string text = File.ReadAllText(file);
                Assert.StartsWith("%!PS", text);
                Assert.True(text.Split(new[] { "%%Page:" }, StringSplitOptions.None).Length > 2, "one page only");
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A firmware project folder as the Object Parser reads it: the project file lists main.c,
        /// which holds the application's ID and revision and includes a.h; a.h and b.h hold the
        /// lines given.
        /// </summary>
        private static string _firmwareProject(string[] aH, string[] bH)
        {
            string dir = Path.Combine(Path.GetTempPath(), "prj-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, "app.uv2"), new[] { "File 1,1,<main.c><main.c>" });
            File.WriteAllLines(Path.Combine(dir, "main.c"), new[] { "#include \"a.h\"", "ApplicationID",
                "0x01,0x02,0x03,0x04,0x05,0x06,0x07,0x08,0x09,0x0A,0x0B,0x0C,0x0D,0x0E,0x0F,0x10", "Rev 1.2.3", "};" });
            File.WriteAllLines(Path.Combine(dir, "a.h"), aH);
            File.WriteAllLines(Path.Combine(dir, "b.h"), bH);
            return dir;
        }

        /// <summary>
        /// Options ▸ Object Parser: Parse reads the project folder typed into the path box, and
        /// lists the project with each header once when two headers include each other.
        /// </summary>
        [Fact]
        public void ObjectParserListsAProjectWhoseHeadersIncludeEachOther()
        {
            string dir = _firmwareProject(new[] { "#include \"b.h\"", "#define A_SIZE 4" }, new[] { "#include \"a.h\"", "#define B_SIZE (A_SIZE * 2)" });
            try
            {
                _click("objectParse_click");
                Parser.ObjectParser page = Assert.IsType<Parser.ObjectParser>(Tabs.SelectedTab);
                Reflect.Field<TextBox>(page, "textBoxInputFile").Text = dir;
                Reflect.Call(page, "buttonParse_Click", null, EventArgs.Empty);

                Parser.Project project = Assert.Single(Reflect.Field<Parser.Project[]>(page, "projects"));
                Assert.Equal(new[] { "a.h", "b.h" }, project.Headers.Select(h => h.FileName).OrderBy(n => n));
                Assert.Equal("8", project.SearchVariableName("B_SIZE").Value);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Options ▸ Object Parser: a parsed project kept with Save is listed again when the page
        /// next opens, with its header that holds no symbols of its own.
        /// </summary>
        [Fact]
        public void ObjectParserListsTheSavedProjectWhenOpenedAgain()
        {
            string dir = _firmwareProject(new[] { "#include \"b.h\"", "#define A_SIZE 4" }, new string[0]);
            string programDir = Path.GetDirectoryName(Application.ExecutablePath);
            try
            {
                _click("objectParse_click");
                Parser.ObjectParser page = Assert.IsType<Parser.ObjectParser>(Tabs.SelectedTab);
                Reflect.Field<TextBox>(page, "textBoxInputFile").Text = dir;
                Reflect.Call(page, "buttonParse_Click", null, EventArgs.Empty);
                Reflect.Call(page, "buttonSave_Click", null, EventArgs.Empty);

                _click("objectParse_click");
                Parser.ObjectParser next = Assert.IsType<Parser.ObjectParser>(Tabs.SelectedTab);
                Parser.Project project = Assert.Single(Reflect.Field<Parser.Project[]>(next, "projects"));
                Assert.Equal(new[] { "a.h", "b.h" }, project.Headers.Select(h => h.FileName).OrderBy(n => n));
            }
            finally
            {
                Directory.Delete(dir, true);
                File.Delete(Path.Combine(programDir, "symbols.db"));
                File.Delete(Path.Combine(programDir, "fileMap.ini"));
            }
        }

        /// <summary>
        /// Options ▸ Object Parser: a section of the startup file's vector table whose constant in
        /// the sources is not given by a sizeof still leaves the project listed, with the section.
        /// </summary>
        [Fact]
        public void ObjectParserListsAProjectWithASectionSizedWithoutSizeof()
        {
            string dir = _firmwareProject(new[] { "#define A_SIZE 4" }, new string[0]);
            File.WriteAllLines(Path.Combine(dir, "startup.s"), new[] { " MOV PC,#0", "", "", "", "", "", "", "", " DCD ParamStreams" });
            File.AppendAllLines(Path.Combine(dir, "main.c"), new[] { "const unsigned long ParamStreams = 4;" });
            try
            {
                _click("objectParse_click");
                Parser.ObjectParser page = Assert.IsType<Parser.ObjectParser>(Tabs.SelectedTab);
                Reflect.Field<TextBox>(page, "textBoxInputFile").Text = dir;
                Reflect.Call(page, "buttonParse_Click", null, EventArgs.Empty);

                Parser.Project project = Assert.Single(Reflect.Field<Parser.Project[]>(page, "projects"));
                Assert.Equal("ParamStreams", Assert.Single(project.Structures).ProgramName);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// The Object Parser reads a header past a define whose value holds an operator it does
        /// not evaluate, such as a shift, to the defines after it.
        /// </summary>
        [Fact]
        public void ObjectParserReadsPastADefineWithAShift()
        {
            string dir = _firmwareProject(new[] { "#define A_MASK (1 << 2)", "#define A_SIZE 4" }, new string[0]);
            try
            {
                Parser.Project project = new Parser.Project(dir, Path.Combine(dir, "main.c"));
                Parser.Header header = null;
                // Read as Parse reads each header of the project; a reading that never ends is
                // stopped.
                System.Threading.Thread read = new System.Threading.Thread(() => header = new Parser.Header(project, Path.Combine(dir, "a.h"))) { IsBackground = true };
                read.Start();
                bool done = read.Join(TimeSpan.FromSeconds(5));
                if (!done) read.Abort();
                Assert.True(done, "the header is read without end");
                Assert.Equal("4", header.SearchVariableName("A_SIZE").Value);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
