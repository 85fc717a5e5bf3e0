using System;
using System.Collections.Generic;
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
        private readonly MainFormGC form;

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

        public void Dispose()
        {
            form.Close();
            form.Dispose();
        }

        private static Discovery _gcProduct()
        {
            return Service.ProductList.First(d => (int)d.DeviceLink.Class >= 5 && d.Major >= 5);
        }

        private IDeviceApplication _load()
        {
            IDeviceApplication app = Service.CreateApplication(_gcProduct());
            app.EndAppUpdate();
            _call("loadDevice", app);
            Assert.Same(app, form.IApp);
            return app;
        }

        private object _call(string name, params object[] args)
        {
            return typeof(MainFormGC).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        /// <summary>Runs a menu handler as a click on an item with this text; returns the front page.</summary>
        private T _menu<T>(string handler, string text) where T : Control
        {
            _call(handler, new ToolStripMenuItem(text), EventArgs.Empty);
            Application.DoEvents();
            return Assert.IsType<T>(form.panelOfUserControls.Controls[0]);
        }

        private static IEnumerable<T> _all<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in _all<T>(c)) yield return t;
            }
        }

        [Fact]
        public void FileNewLoadsTheChosenProduct()
        {
            Discovery product = _gcProduct();
            Timer answer = new Timer { Interval = 50 };
            answer.Tick += (s, e) =>
            {
                FileTypeSelect_Popup popup = Application.OpenForms.OfType<FileTypeSelect_Popup>().FirstOrDefault();
                if (popup == null) return;
                answer.Stop();
                ListBox list = _all<ListBox>(popup).Single();
                list.SelectedItem = list.Items.Cast<object>().First(o => ((Discovery)o).Equals(product));
                _all<Button>(popup).First(b => b.Text == "Create").PerformClick();
            };
            answer.Start();

            _call("newToolStripMenuItem_Click", null, EventArgs.Empty);

            Assert.NotNull(form.IApp);
            Assert.True(form.IApp.DiscoveryInfo.Equals(product));
        }

        [Fact]
        public void ComponentDataShowsOneTabPerCalibrationTable()
        {
            IDeviceApplication app = _load();
            UserControlComponents page = _menu<UserControlComponents>("componentDataToolStripMenuItem_Click", "Component Data");
            IHybridMoleComponentCalTables tables = (IHybridMoleComponentCalTables)app[SectionCode.Archive_Calibration_Tables];

            TabControl tabs = _all<TabControl>(page).First();
            Assert.Equal(tables.TablesCount, tabs.TabCount);
            Assert.All(tabs.TabPages.Cast<TabPage>(), p => Assert.IsType<UserControlComponentTable>(p.Controls[0]));
        }

        [Fact]
        public void TimedEventsShowsOneTabPerEventTable()
        {
            IDeviceApplication app = _load();
            UserControlEvents page = _menu<UserControlEvents>("timedEventsToolStripMenuItem_Click", "Timed Events");
            ITimedEventTables tables = (ITimedEventTables)app[SectionCode.Setup_Events_Analysis];

            TabControl tabs = _all<TabControl>(page).First();
            Assert.True(tables.Tables.Count >= 5);
            Assert.Equal(tables.Tables.Count, tabs.TabCount);
            Assert.All(tabs.TabPages.Cast<TabPage>(), p => Assert.IsType<UserControlEventTable>(p.Controls[0]));
        }

        [Fact]
        public void StreamsShowsEachStreamName()
        {
            IDeviceApplication app = _load();
            IProductStreams streams = (IProductStreams)app[SectionCode.Setup_Streams];
            UserControlStreams page = _menu<UserControlStreams>("streamsToolStripMenuItem_Click", "Streams");

            List<string> shown = _all<TextBox>(page).Select(t => t.Text).ToList();
            foreach (IProductStream s in streams.Array)
                if (s != null) Assert.Contains(s.Name, shown);
        }

        [Fact]
        public void HardwareShowsATabPerIOSection()
        {
            IDeviceApplication app = _load();
            UserControlHardware page = _menu<UserControlHardware>("inputOutputToolStripMenuItem_Click", "Hardware");

            List<string> titles = _all<TabControl>(page).First().TabPages.Cast<TabPage>().Select(p => p.Text).ToList();
            Assert.Equal(app[SectionCode.Setup_Analog_Input] is IAnalogIns, titles.Contains("Analog Inputs"));
            Assert.Equal(app[SectionCode.Setup_Discrete_Output] is IDiscreteOuts, titles.Contains("Discrete Outputs"));
        }

        [Fact]
        public void CalculationsShowsTheFirstBlockSettings()
        {
            IDeviceApplication app = _load();
            UserControlCalcSelect page = _menu<UserControlCalcSelect>("calcSelectToolStripMenuItem1_Click", "Select");
            ICalculationModules modules = app[SectionCode.Setup_Calculator_Blocks] as ICalculationModules;

            PropertyGrid grid = _all<PropertyGrid>(page).First();
            if (modules != null && modules.Array.Count > 0)
                Assert.Same(modules.Array[0].MorphedObject, grid.SelectedObject);
            else
                Assert.Null(grid.SelectedObject);
        }

        [Fact]
        public void DisplayShowsTheDisplaySettings()
        {
            IDeviceApplication app = _load();
            UserControl_DeviceDisplay page = _menu<UserControl_DeviceDisplay>("displayToolStripMenuItem_Click", "Display");
            IGraphicDisplay display = (IGraphicDisplay)app[SectionCode.Setup_Display];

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
            form.Activate();

            _call("MyForm_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.F2));
            Application.DoEvents();

            Assert.True(page.ContainsFocus);
        }

        [Fact]
        public void ControlListsTheStreamsAndRunsFromTheirOptions()
        {
            IDeviceApplication app = _load();
            IProductStreams streams = (IProductStreams)app[SectionCode.Setup_Streams];
            UserControlControl page = _menu<UserControlControl>("controlToolStripMenuItem_Click", "Control");

            List<string> shown = _all<Label>(page).Select(l => l.Text).ToList();
            foreach (IProductStream s in streams.Array)
                if (s != null) Assert.Contains(s.Name + " (" + s.StrType + ")", shown);
            Assert.Equal(_all<Button>(page).Count(b => b.Text == "Run Options..."), streams.Array.Count(s => s != null));
            Assert.Equal(UserControlControl.InterlockFeatState.Off, page.InterlockFeatureState);
        }

        [Fact]
        public void ChromatogramChartsTheLoadedApplication()
        {
            IDeviceApplication app = _load();
            UserControlChromatogramViewer page = _menu<UserControlChromatogramViewer>("chromatogramToolStripMenuItem_Click", "Chromatogram");

            Assert.Same(app, _all<Chart3DXToolStripContainer>(page).Single().App);
        }
    }

    /// <summary>
    /// The popups the main window opens: each hands the user's choice back to the window.
    /// </summary>
    [Collection("WinForms")]
    public class MainFormPopupsTests
    {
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
                    List<Button> ports = _all<Button>(popup).Where(b => b.Width == 300).ToList();
                    Assert.Equal(CommAPI.ScanConnections().Count, ports.Count);
                    if (ports.Count > 0)
                    {
                        ports[0].PerformClick();
                        Assert.Equal(ports[0].Text + "/offline", chosen);
                    }
                }
            }
            finally
            {
                MainFormServices.ConnNameChanged = previous;
            }
        }

        [Fact]
        public void ContinuousFlagsPopupReportsKeepOrRemove()
        {
            List<bool> answers = new List<bool>();
            TORRADOR_Callbacks.ContFlagsSyncDelegate handler = keep => answers.Add(keep);
            TORRADOR_Callbacks.ContFlagsSyncEvent += handler;
            try
            {
                using (UserControl_ContFlags_Popup popup = new UserControl_ContFlags_Popup())
                    _all<Button>(popup).First(b => b.Text == "Remove").PerformClick();
                using (UserControl_ContFlags_Popup popup = new UserControl_ContFlags_Popup())
                    _all<Button>(popup).First(b => b.Text == "Keep").PerformClick();
            }
            finally
            {
                TORRADOR_Callbacks.ContFlagsSyncEvent -= handler;
            }
            Assert.Equal(new[] { false, true }, answers);
        }
    }
}
