/*
 * Tests the main window by calling its own menu, key and load handlers through reflection, with no
 * device attached. Each test gets a freshly shown window, loads a configuration built from a
 * product in Service.ProductList, and opens one configuration page. The test then reads the page's
 * controls or the loaded configuration's sections, or both. Modal popups are answered by a timer
 * that finds the open popup and clicks its buttons. The second class builds popups directly and
 * swaps the static MainFormServices.ConnNameChanged delegate to capture the choice the popup hands
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Charting;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;
using Mibedor.Tests.UI;
using Xunit;

namespace Mibedor.Tests.Pages
{
    /// <summary>
    /// The main window's configuration pages, opened through its own menu handlers on a loaded
    /// configuration (an application created for a product the window loads), without a device.
    /// </summary>
    [Collection("WinForms")]
    public class MainFormPagesTests : IDisposable
    {
        /// <summary>
        /// The window under test; xUnit makes a new test-class instance per test, so each test gets
        /// its own window from the constructor, and Dispose closes it.
        /// </summary>
        private readonly MainFormGC form;

        /// <summary>
        /// Order matters here: the static events are cleared before the new window exists, so only
        /// this window can subscribe to them. The window is shown and pending messages are pumped
        /// before any test calls its handlers.
        /// </summary>
        public MainFormPagesTests()
        {
            // The callbacks are static: windows of earlier tests would still answer them.
            foreach (string ev in new[] { "FileTypeSelectionEvent", "CycleEndSyncEvent", "ContFlagsSyncEvent", "AccessLvlChangedEvent" })
                typeof(TORRADOR_Callbacks).GetField(ev, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Service.Initialize();
            form = new MainFormGC();
            form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Closing and disposing removes the window from Application.OpenForms, so later lookups by
        /// type, as in _answer, cannot land on a window left over from this test.
        /// </summary>
        public void Dispose()
        {
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// The first Class E product with major version 7 or higher and option code "GPA"; First
        /// throws if the list has none, which fails the test that asked.
        /// </summary>
        private static Discovery _gcProduct()
        {
            return Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 7 && d.ApplicationOptionCode == "GPA");
        }

        private IDeviceApplication _load()
        {
            return _load(_gcProduct());
        }

        /// <summary>
        /// The application gets EndAppUpdate before the window sees it. Assert.Same checks that the
        /// window holds this very instance, so changes the test makes to app are the ones the pages
        /// read, and the reverse.
        /// </summary>
        private IDeviceApplication _load(Discovery product)
        {
            IDeviceApplication app = Service.CreateApplication(product);
            app.EndAppUpdate();
            _call("loadDevice", app);
            Assert.Same(app, form.IApp);
            return app;
        }

        /// <summary>A new configuration has no streams; the stream pages get one.</summary>
        private static IProductStream _addStream(IDeviceApplication app)
        {
            return GCStreamGen.CreateStream(app);
        }

        /// <summary>
        /// The lookup covers public and non-public instance methods by name only. A missing name
        /// makes GetMethod return null and Invoke throw NullReferenceException. An exception inside
        /// the handler arrives wrapped in TargetInvocationException.
        /// </summary>
        private object _call(string name, params object[] args)
        {
            return typeof(MainFormGC).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        /// <summary>Runs a menu handler as a click on an item with this text; returns the front page.</summary>
        private T _menu<T>(string handler, string text) where T : Control
        {
            // A new menu item carrying the given text is passed as the sender, in case the handler
            // reads its sender's text.
            _call(handler, new ToolStripMenuItem(text), EventArgs.Empty);
            Application.DoEvents();
            // The page must sit at index 0 of panelOfUserControls and be exactly of type T; IsType
            // rejects a subclass.
            return Assert.IsType<T>(form.panelOfUserControls.Controls[0]);
        }

        /// <summary>
        /// The search is depth-first, yielding each match before searching inside it. The parent
        /// itself is never yielded. It is lazy, so it sees the controls present when it is
        /// enumerated.
        /// </summary>
        private static IEnumerable<T> _all<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in _all<T>(c)) yield return t;
            }
        }

        /// <summary>
        /// Answers the modal popup T once it opens; a popup the answer leaves open is closed, so the
        /// handler that shows it always returns.
        /// </summary>
        private static Timer _answer<T>(Action<T> answer) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while the handler
            // sits in the popup's modal loop.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T popup = Application.OpenForms.OfType<T>().FirstOrDefault();
                // Ticks before the popup opens do nothing; once the popup is found, the timer is
                // stopped first so the answer runs at most once.
                if (popup == null) return;
                timer.Stop();
                try { answer(popup); }
                finally { if (popup.Visible) popup.Close(); }
            };
            timer.Start();
            // The caller disposes the timer with a using block; if T never opens, it ticks until
            // then.
            return timer;
        }

        [Fact]
        public void FileNewLoadsTheChosenProduct()
        {
            Discovery product = _gcProduct();
            // The handler is called inside the using block so the timer is alive while the handler
            // waits on the modal popup.
            using (_answer<FileTypeSelect_Popup>(popup =>
            {
                ListBox list = _all<ListBox>(popup).Single();
                // The item is matched with Equals against the product, and First throws if the
                // list lacks it.
                list.SelectedItem = list.Items.Cast<object>().First(o => ((Discovery)o).Equals(product));
                _all<Button>(popup).First(b => b.Text == "Create").PerformClick();
            }))
                _call("newToolStripMenuItem_Click", null, EventArgs.Empty);

            Assert.NotNull(form.IApp);
            Assert.True(form.IApp.DiscoveryInfo.Equals(product));
        }

        /// <summary>
        /// File ▸ Save As writes the configuration to the file chosen in the dialog; Close unloads
        /// it; Open reads it back, and Save then writes to the opened file without asking.
        /// </summary>
        [Fact]
        public void SaveAsCloseOpenAndSaveADeviceFile()
        {
            // A GUID in the name keeps the folder unique; the finally block removes it with its
            // contents even when an assertion fails.
            string dir = Path.Combine(Path.GetTempPath(), "gc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                IDeviceApplication app = _load();
                string path = Path.Combine(dir, "saved.device");
                // The save-as dialog the handler opens is meant to receive this path through the
                // FileDialogs helper; File.Exists then shows the handler wrote there.
                FileDialogs.Answer(path, () => _call("saveAsToolStripMenuItem1_Click", null, EventArgs.Empty));
                Assert.True(File.Exists(path));

                _call("closeToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Null(form.IApp);

                FileDialogs.Answer(path, () => _call("openToolStripMenuItem_Click", null, EventArgs.Empty));
                // The opened application is a new object, so it is compared to the saved one by
                // its DiscoveryInfo, not by reference.
                Assert.True(form.IApp.DiscoveryInfo.Equals(app.DiscoveryInfo));

                // Deleting the file first means its return can only come from Save. The helper
                // offers asked.device, so a Save that asked would write there instead, and the
                // check on path would fail.
                File.Delete(path);
                FileDialogs.Answer(Path.Combine(dir, "asked.device"), () => _call("saveToolStripMenuItem1_Click", null, EventArgs.Empty));
                Assert.True(File.Exists(path));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>File ▸ Exit asks first; Cancel keeps the window open.</summary>
        [Fact]
        public void ExitAsksAndCancelKeepsTheWindow()
        {
            string asked = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The message box is matched only by its type's name, since that type is not
                    // referenced here.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box == null) return;
                    timer.Stop();
                    // The caption is recorded before Cancel is clicked; if no box ever appears,
                    // asked stays null and the later assertion fails.
                    asked = box.Text;
                    _all<Button>(box).First(b => b.Text == "Cancel").PerformClick();
                };
                timer.Start();
                _call("exitToolStripMenuItem_Click_1", null, EventArgs.Empty);
            }
            Assert.Equal("Do you want to proceed?", asked);
            // Pending messages are pumped first, so a close requested by the handler would already
            // have hidden the window.
            Application.DoEvents();
            Assert.True(form.Visible);
        }

        /// <summary>
        /// View ▸ Preferences: a saved change is stored and announced to the open pages.
        /// </summary>
        [Fact]
        public void PreferencesChangeIsSavedAndAnnounced()
        {
            // BaseUserPreferences holds static state shared by all tests, so the old value is kept
            // and restored in the finally block.
            bool before = BaseUserPreferences.CalTableUpload;
            int announced = 0;
            TORRADOR_Callbacks.PreferencesChangedDelegate handler = () => announced++;
            TORRADOR_Callbacks.PreferencesChangedEvent += handler;
            try
            {
                using (_answer<PreferencesPopup>(popup =>
                {
                    // The private field is read through the DialogUserPreferences type and not the
                    // popup's own type; reflection on a derived type does not return a base
                    // class's private fields.
                    CheckBox upload = (CheckBox)typeof(Mibedor.ICE.MFC.UserForms.Dialogs.DialogUserPreferences)
                        .GetField("checkBoxCalTableUpload", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup);
                    upload.Checked = !upload.Checked;
                    _all<Button>(popup).First(b => b.Text == "OK").PerformClick();
                }))
                    _call("preferencesToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(!before, BaseUserPreferences.CalTableUpload);
                // Exactly one announcement is expected for one saved change, so a doubled raise
                // would fail here.
                Assert.Equal(1, announced);
            }
            finally
            {
                // The event is static and would outlive this test, so the handler is removed even
                // when an assertion fails.
                TORRADOR_Callbacks.PreferencesChangedEvent -= handler;
                BaseUserPreferences.CalTableUpload = before;
            }
        }

        [Fact]
        public void ComponentDataShowsOneTabPerCalibrationTable()
        {
            IDeviceApplication app = _load();
            UserControlComponents page = _menu<UserControlComponents>("componentDataToolStripMenuItem_Click", "Component Data");
            IHybridMoleComponentCalTables tables = (IHybridMoleComponentCalTables)app[SectionCode.Archive_Calibration_Tables];

            TabControl tabs = _all<TabControl>(page).First();
            // One tab per table: TablesCount tables give TablesCount tabs, and each tab holds a
            // UserControlComponentTable as its first control.
            Assert.Equal(tables.TablesCount, tabs.TabCount);
            Assert.All(tabs.TabPages.Cast<TabPage>(), p => Assert.IsType<UserControlComponentTable>(p.Controls[0]));
        }

        /// <summary>
        /// A component added after one on the last pivot table entry starts again at the first
        /// entry, and its row shows.
        /// </summary>
        [Fact]
        public void ComponentAddedAfterTheLastPivotEntryWrapsToTheFirst()
        {
            IDeviceApplication app = _load();
            IHybridMoleComponentCalTables tables = (IHybridMoleComponentCalTables)app[SectionCode.Archive_Calibration_Tables];
            // A fresh configuration may have no tables, so one is made, ensuring the GetTable call
            // for index 0 has a table to read.
            if (tables.TablesCount == 0) tables.CreateNewCalTable(false);
            IHybridSensorMoleComponentCalTable calTable = tables.GetTable(0, edbSensorClass.TCD);
            IMoleComponentCalItemTCD last = (IMoleComponentCalItemTCD)calTable.Array.Add();
            last.SensorIndex = 0;
            // PivotID is set to the last pivot index; for example, four pivot properties give 4 -
            // 1 = 3.
            last.PivotID = (byte)(((IPivotTable)app[SectionCode.Setup_Pivot_Table]).Properties.Count - 1);
            // The item is added before the page opens, so the page is built showing it as the
            // table's last row.
            UserControlComponents page = _menu<UserControlComponents>("componentDataToolStripMenuItem_Click", "Component Data");
            UserControlComponentTable table = _all<UserControlComponentTable>(page).First();

            // The private Add handler is invoked with a null sender, as a click on the toolbar
            // button would run it.
            typeof(UserControlComponentTable).GetMethod("toolStripButtonAdd_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, new object[] { null, EventArgs.Empty });

            // The added row is now last, and its PivotID wrapped from 3 to 0.
            Assert.Equal(0, calTable.Array[calTable.Array.Count - 1].PivotID);
        }

        [Fact]
        public void TimedEventsShowsOneTabPerEventTable()
        {
            IDeviceApplication app = _load();
            UserControlEvents page = _menu<UserControlEvents>("timedEventsToolStripMenuItem_Click", "Timed Events");
            ITimedEventTables tables = (ITimedEventTables)app[SectionCode.Setup_Events_Analysis];

            TabControl tabs = _all<TabControl>(page).First();
            // A fresh configuration is expected to hold at least five event tables, and the page
            // shows one tab for each.
            Assert.True(tables.Tables.Count >= 5);
            Assert.Equal(tables.Tables.Count, tabs.TabCount);
            Assert.All(tabs.TabPages.Cast<TabPage>(), p => Assert.IsType<UserControlEventTable>(p.Controls[0]));
        }

        [Fact]
        public void StreamsShowsEachStreamName()
        {
            IDeviceApplication app = _load();
            _addStream(app);
            IProductStreams streams = (IProductStreams)app[SectionCode.Setup_Streams];
            UserControlStreams page = _menu<UserControlStreams>("streamsToolStripMenuItem_Click", "Streams");

            List<string> shown = _all<TextBox>(page).Select(t => t.Text).ToList();
            // The stream array can hold null slots, which are skipped; each named stream must
            // appear as some text box's text.
            foreach (IProductStream s in streams.Array)
                if (s != null) Assert.Contains(s.Name, shown);
        }

        [Fact]
        public void HardwareShowsATabPerIOSection()
        {
            IDeviceApplication app = _load();
            UserControlHardware page = _menu<UserControlHardware>("inputOutputToolStripMenuItem_Click", "Hardware");

            List<string> titles = _all<TabControl>(page).First().TabPages.Cast<TabPage>().Select(p => p.Text).ToList();
            // Each tab's presence must match its section: a section of the I/O interface type
            // needs the tab, and any other section means the tab is absent.
            Assert.Equal(app[SectionCode.Setup_Analog_Input] is IAnalogIns, titles.Contains("Analog Inputs"));
            Assert.Equal(app[SectionCode.Setup_Discrete_Output] is IDiscreteOuts, titles.Contains("Discrete Outputs"));
        }

        [Fact]
        public void CalculationSelectWritesTheStreamFlags()
        {
            IDeviceApplication app = _load();
            _addStream(app);
            UserControlCalcSelect page = _menu<UserControlCalcSelect>("calcSelectToolStripMenuItem1_Click", "Select");
            IHybridProductStream stream = ((IProductStreams)app[SectionCode.Setup_Streams]).Array.OfType<IHybridProductStream>().First();

            CheckedListBox calcs = _all<CheckedListBox>(page).Single();
            // Item i stands for bit i of CalculationFlags; item 3 is mask 1u << 3, which is 8.
            Assert.Equal(32, calcs.Items.Count);
            bool wasOn = (stream.CalculationFlags & (1u << 3)) != 0;
            Assert.Equal(wasOn, calcs.GetItemChecked(3));
            // No OK step follows: checking the item alone must write the flag into the stream.
            calcs.SetItemChecked(3, !wasOn);
            Assert.Equal(!wasOn, (stream.CalculationFlags & (1u << 3)) != 0);
        }

        /// <summary>ISO applications select 22 primary and 22 secondary calculations per stream.</summary>
        [Fact]
        public void IsoCalculationSelectWritesTheSecondaryFlags()
        {
            IDeviceApplication app = _load(Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 7 && d.ApplicationOptionCode == "ISO"));
            _addStream(app);
            UserControl_CalcSelect_ISO page = _menu<UserControl_CalcSelect_ISO>("calcSelectToolStripMenuItem1_Click", "Select");
            IHybridISOProductStream stream = ((IProductStreams)app[SectionCode.Setup_Streams]).Array.OfType<IHybridISOProductStream>().First();

            CheckedListBox calcs = _all<CheckedListBox>(page).Single();
            // 44 items are 22 primary plus 22 secondary, so item 22 is the first secondary and
            // maps to bit 22 of the 64-bit CalculationFlagsX.
            Assert.Equal(44, calcs.Items.Count);
            Assert.Same(stream, _all<PropertyGrid>(page).Single().SelectedObject);
            bool wasOn = (stream.CalculationFlagsX & (1ul << 22)) != 0;
            calcs.SetItemChecked(22, !wasOn);
            Assert.Equal(!wasOn, (stream.CalculationFlagsX & (1ul << 22)) != 0);
        }

        [Fact]
        public void DisplayShowsTheDisplaySettings()
        {
            IDeviceApplication app = _load();
            UserControl_DeviceDisplay page = _menu<UserControl_DeviceDisplay>("displayToolStripMenuItem_Click", "Display");
            IGraphicDisplay display = (IGraphicDisplay)app[SectionCode.Setup_Display];

            // A fresh configuration's display has its top button set to Halt; the page's property
            // grid must show that display object.
            Assert.Equal(edbButtonFunction.Halt, display.TopButton);
            Assert.Contains(_all<PropertyGrid>(page), g => g.SelectedObject == display);
        }

        [Fact]
        public void PeriodicSamplesHotkeyFocusesTheSample()
        {
            IDeviceApplication app = _load();
            IPeriodSamples samples = (IPeriodSamples)app[SectionCode.Setup_Periodic_Sampling];
            while (samples.Array.Count < 2) samples.Array.Add();
            UserControl_TestWindow1 page = _menu<UserControl_TestWindow1>("testToolStripMenuItem_Click", "Periodic Samples");
            // The window is activated so that moving focus inside it can take effect.
            form.Activate();

            // The window's key handler is called directly with Ctrl+F2, as the key event would
            // deliver it, with the window as sender.
            _call("MyForm_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.F2));
            Application.DoEvents();

            Assert.True(page.ContainsFocus);
        }

        [Fact]
        public void PeriodicSamplesDeleteRemovesTheFocusedSample()
        {
            IDeviceApplication app = _load();
            IPeriodSamples samples = (IPeriodSamples)app[SectionCode.Setup_Periodic_Sampling];
            while (samples.Array.Count < 3) samples.Array.Add();
            IPeriodSample first = samples.Array[0], third = samples.Array[2];
            UserControl_PeriodicSamp page = _menu<UserControl_PeriodicSamp>("periodicSamplesToolStripMenuItem_Click", "Periodic Samples");
            form.Activate();
            // The sample grid is the first table layout with more than three rows; the other
            // layouts on the page are smaller.
            TableLayoutPanel table = _all<TableLayoutPanel>(page).First(t => t.RowCount > 3);
            // The cell at column 0, row 2 belongs to the second sample, so with A, B and C,
            // focusing it and deleting leaves A and C.
            Control cell = table.GetControlFromPosition(0, 2);
            cell.Focus();
            Application.DoEvents();

            // The real delete button is fetched and passed as the sender to the private click
            // handler.
            object delete = typeof(UserControl_PeriodicSamp).GetField("Button_DeleteRec", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
            typeof(UserControl_PeriodicSamp).GetMethod("Button_DeleteRec_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new[] { delete, EventArgs.Empty });

            Assert.Equal(2, samples.Array.Count);
            Assert.Same(first, samples.Array[0]);
            // A and C keep their identity and order, so only the focused sample was removed, with
            // no rebuild or reorder.
            Assert.Same(third, samples.Array[1]);
        }

        [Fact]
        public void ControlListsTheStreamsAndRunsFromTheirOptions()
        {
            IDeviceApplication app = _load();
            _addStream(app);
            IProductStreams streams = (IProductStreams)app[SectionCode.Setup_Streams];
            UserControlControl page = _menu<UserControlControl>("controlToolStripMenuItem_Click", "Control");

            // Each non-null stream must be labelled as its name followed by its type in
            // parentheses.
            List<string> shown = _all<Label>(page).Select(l => l.Text).ToList();
            foreach (IProductStream s in streams.Array)
                if (s != null) Assert.Contains(s.Name + " (" + s.StrType + ")", shown);
            // There must be one "Run Options..." button per non-null stream.
            Assert.Equal(_all<Button>(page).Count(b => b.Text == "Run Options..."), streams.Array.Count(s => s != null));
            Assert.Equal(UserControlControl.InterlockFeatState.Off, page.InterlockFeatureState);
        }

        /// <summary>
        /// Analyses of one event table with different cycle times: the time picked in the popup
        /// ends the table (a code 103 event) and becomes the cycle time of its analyses.
        /// </summary>
        [Fact]
        public void CycleEndPopupSetsTheTableCycleEnd()
        {
            IDeviceApplication app = _load();
            _addStream(app);
            // The first event table and the first analysis that uses it by ordinal; First throws
            // if no analysis refers to the table.
            ITimedEventTable table = ((ITimedEventTables)app[SectionCode.Setup_Events_Analysis]).Tables[0];
            IHybridAnalysis analysis = ((IHybridAnalyses)app[SectionCode.Setup_Analyses]).Array.First(a => a.TimedEventTableIndex == table.Ordinal);
            // The event count before the popup gives the index at which the new event must land.
            int events = table.Events.Count;
            List<object> times = new List<object>
            {
                new MainFormGC.CycleEndListObj { time = "300", analysis = analysis },
                new MainFormGC.CycleEndListObj { time = "420", analysis = analysis },
            };
            // The popup is built directly, with two choices of cycle time for the same analysis.
            using (UserControl_CycleEnd_Popup popup = new UserControl_CycleEnd_Popup(table, times))
            {
                // Button.PerformClick raises Click only for a button that can be selected, which
                // needs the popup shown.
                popup.Show();
                // Index 1 picks the 420 time, so the result cannot come from defaulting to the
                // first entry.
                _all<ListBox>(popup).Single().SelectedIndex = 1;
                _all<Button>(popup).First(b => b.Text == "OK").PerformClick();
            }
            Assert.Equal(events + 1, table.Events.Count);
            Assert.Equal(103, table.Events[events].Code);
            // The new event sits at index events, has code 103, and its TicksText is copied into
            // the analysis's CycleTime.
            Assert.Equal(table.Events[events].TicksText, analysis.CycleTime);
        }

        /// <summary>Remove clears the continuous flags analyses wait on; Keep leaves them.</summary>
        [Fact]
        public void ContinuousFlagsPopupKeepsOrRemovesTheFlags()
        {
            IDeviceApplication app = _load();
            _addStream(app);
            IHybridAnalysis analysis = ((IHybridAnalyses)app[SectionCode.Setup_Analyses]).Array.First(a => a != null);
            // Keep runs first; the flag is recreated on each pass, so Remove starts with a flag in
            // place too.
            foreach (string choice in new[] { "Keep", "Remove" })
            {
                analysis.WaitFor[1].CreateNewGenerator().Event = DeviceEvents.edbClassification.Continuous;
                using (UserControl_ContFlags_Popup popup = new UserControl_ContFlags_Popup())
                {
                    popup.Show();
                    _all<Button>(popup).First(b => b.Text == choice).PerformClick();
                }
                // The generator must still exist after Keep and be gone after Remove.
                Assert.Equal(choice == "Keep", analysis.WaitFor[1].EventFlagGenerator != null);
            }
        }

        [Fact]
        public void ChromatogramChartsTheLoadedApplication()
        {
            IDeviceApplication app = _load();
            UserControlChromatogramViewer page = _menu<UserControlChromatogramViewer>("chromatogramToolStripMenuItem_Click", "Chromatogram");

            // The single chart container on the page must hold the very application the window
            // loaded.
            Assert.Same(app, _all<Chart3DXToolStripContainer>(page).Single().App);
        }
    }

    /// <summary>
    /// The popups the main window opens: each hands the user's choice back to the window.
    /// </summary>
    [Collection("WinForms")]
    public class MainFormPopupsTests
    {
        /// <summary>
        /// The same depth-first search as in the pages tests, repeated here because this class
        /// stands alone.
        /// </summary>
        private static IEnumerable<T> _all<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in _all<T>(c)) yield return t;
            }
        }

        [Fact]
        public void ConnectPopupConnectsToTheClickedPort()
        {
            string chosen = null;
            MainFormServices.OnConnNameChanged previous = MainFormServices.ConnNameChanged;
            MainFormServices.ConnNameChanged = (name, offline) => chosen = name + (offline ? "/offline" : "");
            try
            {
                using (ConnectPopup popup = new ConnectPopup(null, true))
                {
                    popup.Show();
                    // Port buttons are told from the popup's other buttons by their 300-pixel
                    // width, and there must be one per connection that CommAPI.ScanConnections
                    // finds.
                    List<Button> ports = _all<Button>(popup).Where(b => b.Width == 300).ToList();
                    Assert.Equal(CommAPI.ScanConnections().Count, ports.Count);
                    // With no connections there is no button to click, and the test checks only
                    // the count.
                    if (ports.Count > 0)
                    {
                        ports[0].PerformClick();
                        // The window must be told the clicked button's text with the offline flag
                        // set, giving the text plus "/offline".
                        Assert.Equal(ports[0].Text + "/offline", chosen);
                    }
                }
            }
            finally
            {
                MainFormServices.ConnNameChanged = previous;
            }
        }
    }
}
