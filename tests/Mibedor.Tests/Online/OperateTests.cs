using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DeviceStandIn;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;
using Mibedor.ICE.MFC.Services;
using Mibedor.Tests.UI;
using Xunit;
using E = Mibedor.Devices.Hardware.ClassE;
using F = Mibedor.Devices.Hardware.ClassF;
using Record = Mibedor.Devices.Communications.DiscoveryTelegrams.Record;

namespace Mibedor.Tests.Online
{
    /// <summary>
    /// Operating the analyzer against the device stand-in on a free loopback port: the main
    /// window's pages and the dashboards' panels, created and pumped on the test thread, whose
    /// commands reach the stand-in's memory and whose live status comes from it.
    /// </summary>
    [Collection("WinForms")]
    public class OperateTests : IDisposable
    {
        private const int Wait = 20000;

        private readonly MainFormGC form;
        private readonly List<string> dialogs = new List<string>();
        private readonly System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly Dictionary<Type, Action<Form>> answers = new Dictionary<Type, Action<Form>>();
        private readonly HashSet<Form> answering = new HashSet<Form>();
        private readonly List<Exception> thrown = new List<Exception>();
        private readonly ThreadExceptionEventHandler onThreadException;
        private StandIn standIn;
        private Form host;
        private BasketDevice basket;

        public OperateTests()
        {
            // The callbacks are static: windows of earlier tests would still answer them.
            foreach (string ev in new[] { "FileTypeSelectionEvent", "CycleEndSyncEvent", "ContFlagsSyncEvent", "AccessLvlChangedEvent" })
                typeof(TORRADOR_Callbacks).GetField(ev, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // A main window closed earlier disposed CommAPI, as the program does at exit.
            typeof(CommAPI).GetField("doRun", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            // Exceptions on the window thread are noted, as Program.Main's handler logs them.
            onThreadException = (o, e) => thrown.Add(e.Exception);
            Application.ThreadException += onThreadException;
            Service.Initialize();
            form = new MainFormGC();
            form.Show();
            Application.DoEvents();

            // A modal window is answered when the test says how; any other is noted and closed,
            // so no handler waits forever.
            guard.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f == form || f == host || answering.Contains(f) || !f.Modal || !f.Visible) continue;
                    Action<Form> answer;
                    if (answers.TryGetValue(f.GetType(), out answer))
                    {
                        answers.Remove(f.GetType());
                        // Answered from the window's own modal loop after this tick: Mono runs no
                        // tick of a timer inside its own tick, so a modal window the answer opens
                        // is answered by a later tick.
                        answering.Add(f);
                        f.BeginInvoke((Action)(() =>
                        {
                            answer(f);
                            answering.Remove(f);
                            if (!f.IsDisposed && f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel;
                        }));
                    }
                    else if (f.DialogResult == DialogResult.None)
                    {
                        dialogs.Add(f.GetType().Name + ": " + f.Text + " " + _messageOf(f));
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            guard.Start();
        }

        public void Dispose()
        {
            guard.Stop();
            guard.Dispose();
            // The device page closes as the program closes it: its pages stop polling.
            basket?.OnShutdown();
            // The pages' own listeners go with the device, so no poll of this test outlives it.
            form.IApp?.RemoveCoreDataListener(null);
            CommAPI.PortClose();
            if (host != null) { host.Close(); host.Dispose(); }
            form.Close();
            form.Dispose();
            standIn?.Dispose();
            Application.ThreadException -= onThreadException;
            _noneThrown();
        }

        #region Main window (TORRADOR)

        /// <summary>
        /// Control page: the sequence commands reach the device's control bytes, and the page
        /// shows the device's status (current stream, halt) from the live results.
        /// </summary>
        [Fact]
        public void ControlPageCommandsReachTheDeviceAndShowItsStatus()
        {
            _connectMainForm();
            UserControlControl page = _menu<UserControlControl>("controlToolStripMenuItem_Click", "Control");

            _button(page, "Halt").PerformClick();
            _pumpUntil(() => _controlBit(4, 3));
            _setResults(r => { _set(r, "haltStatusFlags", (byte)0x02); });
            _pumpUntil(() => page.InterlockFeatureState == UserControlControl.InterlockFeatState.RemoteHost);

            // Resume from a remote halt asks first; OK releases it.
            answers[_messageBoxType()] = f => f.DialogResult = DialogResult.OK;
            _button(page, "Resume").PerformClick();
            _pumpUntil(() => !_controlBit(4, 3));

            _button(page, "Clear Latches").PerformClick();
            _pumpUntil(() => _controlBit(4, 1));
            _button(page, "Reset Sequence").PerformClick();
            _pumpUntil(() => _controlBit(4, 0));
            _button(page, "Abort Run").PerformClick();
            _pumpUntil(() => _controlBit(4, 5));

            // A halt set on the analyzer's own display is shown as such and not released here.
            _setResults(r => { _set(r, "haltStatusFlags", (byte)0x06); });
            _pumpUntil(() => page.InterlockFeatureState == UserControlControl.InterlockFeatState.Display);
            _poke(E.DeviceCore.CreateBitKey(E.OSAccessCode.Device_Control, 4, 3), new byte[] { 1 });
            _button(page, "Resume").PerformClick();
            _pumpUntil(() => dialogs.Any(d => d.Contains("can only be resumed from the same GC")));
            Assert.True(_controlBit(4, 3));
        }

        /// <summary>
        /// Run options of a stream, picked in the popup its Run Options... button opens: Run Once
        /// and Run Cont. write the stream's run byte; a forced calibration of a calibration stream,
        /// while halted from here, runs it once and releases the halt.
        /// </summary>
        [Fact]
        public void RunOptionsRunTheStreamOnceContinuouslyOrAsForcedCalibration()
        {
            _connectMainForm();
            GCStreamGen.CreateStream(form.IApp);
            GCStreamGen.CreateStream(form.IApp).StrType = edbProductStreamType.Calibration;
            UserControlControl page = _menu<UserControlControl>("controlToolStripMenuItem_Click", "Control");
            List<Button> options = _all<Button>(page).Where(b => b.Text == "Run Options...").ToList();
            Assert.Equal(2, options.Count);

            // Run Once and Run Cont. of the process stream, picked in the popup its button opens.
            foreach (string choice in new[] { "Run Once", "Run Cont." })
            {
                answers[typeof(UserControl_RunOptns_Popup)] = f => _button(f, choice).PerformClick();
                options[0].PerformClick();
                _pumpUntil(() => _control(8, 1)[0] == (choice == "Run Once" ? 0x02 : 0x82), choice);
            }

            // Forced calibration of the calibration stream, allowed while halted from here: the
            // popup's Run Calibration asks how, Forced runs it once and releases the halt.
            _button(page, "Halt").PerformClick();
            _pumpUntil(() => _controlBit(4, 3));
            _setResults(r => { _set(r, "haltStatusFlags", (byte)0x02); });
            _pumpUntil(() => page.InterlockFeatureState == UserControlControl.InterlockFeatState.RemoteHost);
            answers[typeof(UserControl_RunOptns_Popup)] = f => _button(f, "Run Calibration").PerformClick();
            answers[typeof(UserControl_CustomMssgBox)] = f => _button(f, "Forced").PerformClick();
            options[1].PerformClick();
            _pumpUntil(() => _control(9, 1)[0] == 0x02 && !_controlBit(4, 3), "forced calibration");
            Assert.Empty(dialogs);
        }

        /// <summary>
        /// The status bar once connected: the alarm button, device name, stream, cycle and access
        /// labels open their pages.
        /// </summary>
        [Fact]
        public void StatusBarClicksOpenTheirPagesOnceConnected()
        {
            _connectMainForm();
            _pumpUntil(() => _field<Control>("button_StatusBarAlarm").Visible);

            _call("button_StatusBarAlarm_Click", null, EventArgs.Empty);
            Assert.IsType<UserControl_AlarmLogs>(_front());
            _call("labelDeviceName_Click", null, EventArgs.Empty);
            Assert.IsType<UserControlSystem>(_front());
            _call("toolStripStatusLabelStream1Dat_Click", null, EventArgs.Empty);
            Assert.IsType<UserControlStreams>(_front());
            _call("toolStripStatusLabelCycleTm1Dat_Click_1", null, EventArgs.Empty);
            Assert.IsType<UserControlEvents>(_front());
            _call("toolstripStatusLbl_AccessLvl_Click", null, EventArgs.Empty);
            Assert.IsType<UserControl_UserAccess>(_front());
            Assert.Empty(dialogs);
        }

        /// <summary>
        /// Alarm log: an alarm the device reports is shown active; Acknowledge All marks it
        /// acknowledged in the main window (kept on this desktop only).
        /// </summary>
        [Fact]
        public void AcknowledgeAllMarksTheActiveAlarms()
        {
            _connectMainForm(app => ((IAlarms)app[SectionCode.Setup_Alarms]).AlarmSetups.Add());
            _setResults(r => { _set(r, "alarmFlags", 1u); });
            _pumpUntil(() => _field<Control>("button_StatusBarAlarm").Visible);
            _call("button_StatusBarAlarm_Click", null, EventArgs.Empty);
            UserControl_AlarmLogs page = Assert.IsType<UserControl_AlarmLogs>(_front());
            Assert.False(form.AlarmAckList[0]);

            object lamp = ((System.Collections.IList)_get(_get(page, "gcS_Enuciator1"), "bAlms"))[0];
            _pumpUntil(() => (bool)_get(lamp, "Value"), "alarm shown active");

            answers[_messageBoxType()] = f => f.DialogResult = DialogResult.OK;
            // The button's click handler (the button sits on the page's top bar).
            page.GetType().GetMethod("button_AcknoledgeAll_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });
            Assert.True((bool)_get(lamp, "Acknowledged"));
            _pumpUntil(() => form.AlarmAckList[0]);
            Assert.Empty(dialogs);
        }

        #endregion

        #region Dashboards (device tree)

        /// <summary>
        /// Sequence panel: run/reset sequence, halt/unhalt, clear latches, the two aborts (each
        /// halting first) and long tape run are the device's control bits.
        /// </summary>
        [Fact]
        public void SequencePanelCommandsAreTheDeviceControlBits()
        {
            IDeviceApplication iApp = _connect(_gcProduct());
            Control seq = _dashboardPanel(iApp, "UserControlSeq");

            _press(seq, "deviceButtonHalt");
            _pumpUntil(() => _controlBit(4, 3));
            _press(seq, "deviceButtonUnhalt");
            _pumpUntil(() => !_controlBit(4, 3));
            _press(seq, "deviceButtonClearLatches");
            _pumpUntil(() => _controlBit(4, 1));
            _press(seq, "deviceButtonResetSequence");
            _pumpUntil(() => _controlBit(4, 0));
            _press(seq, "deviceButtonAbort1");
            _pumpUntil(() => _controlBit(4, 5) && _controlBit(4, 3));
            _press(seq, "deviceButtonAbort2");
            _pumpUntil(() => _controlBit(4, 6));
            // This product has no stepper: long tape run is disabled and not drawn, and a press on
            // its place writes nothing (the unhalt written after it arrives, the bit stays clear).
            _press(seq, "deviceButtonLongTapeRun");
            _press(seq, "deviceButtonUnhalt");
            _pumpUntil(() => !_controlBit(4, 3));
            Assert.False(_controlBit(4, 4));

            // Run sequence releases the halt and clears the ten queue bytes from byte 5.
            _poke(E.DeviceCore.CreateKey(E.OSAccessCode.Device_Control, 5), Enumerable.Repeat((byte)7, 10).ToArray());
            _press(seq, "deviceButtonRunSequence");
            _pumpUntil(() => _control(5, 10).All(b => b == 0) && !_controlBit(4, 3));
        }

        /// <summary>
        /// Analysis buttons: a press asks for the analysis once, its check box for continuous
        /// runs; the lockouts the device reports are marked on the buttons.
        /// </summary>
        [Fact]
        public void AnalysisButtonsChooseTheNextAnalysisAndShowLockouts()
        {
            IDeviceApplication iApp = _connect(_gcProduct(), app => ((IHybridAnalyses)app[SectionCode.Setup_Analyses]).Array.Add());
            Control seq = _dashboardPanel(iApp, "UserControlSeq");
            Control first = (Control)_get(seq, "deviceButtonAnalysis1");
            int ordinal = ((IHybridAnalyses)iApp[SectionCode.Setup_Analyses]).Array[0].Ordinal;

            _mouseDown(seq, new Point(first.Right - 10, first.Top + 5));
            _pumpUntil(() => _control(8 + ordinal, 1)[0] == 0x02);
            RectangleF box = (RectangleF)_get(first, "contRect");
            _mouseDown(seq, new Point(first.Left + (int)box.Left + 2, first.Top + (int)box.Top + 2));
            _pumpUntil(() => _control(8 + ordinal, 1)[0] == 0x82);

            _setResults(r => { _set(r, "lockoutFlags", (ushort)0x0001); });
            _pumpUntil(() => (bool)_get(first, "LockoutState"));
            Assert.False((bool)_get(_get(seq, "deviceButtonAnalysis2"), "LockoutState"));
        }

        /// <summary>
        /// System I/O panel: a discrete output's menu forces it On or Off and gives it back to
        /// Auto, through its force and state bits (control bytes 46 and 50).
        /// </summary>
        [Fact]
        public void DiscreteOutputMenuForcesTheOutput()
        {
            IDeviceApplication iApp = _connect(_gcProduct());
            Control io = _dashboardPanel(iApp, "UserControlIO");
            Control output = ((Control[])_get(io, "dbDiscreteOuts"))[0];
            int index = (int)_get(output, "SectionIndex");

            foreach (string mode in new[] { "On", "Off", "Auto" })
            {
                _mouseDown(io, new Point(output.Left + 3, output.Top + 3));
                ContextMenuStrip menu = output.ContextMenuStrip;
                Assert.Same(output, menu.Tag);
                menu.Items.Cast<ToolStripItem>().First(i => i.Text == mode).PerformClick();
                menu.Close();
                _pumpUntil(() => _controlBit(46, index) == (mode == "Off") && _controlBit(50, index) == (mode == "On"), mode + " of output " + index);
            }
        }

        /// <summary>
        /// ClassF sequence panel: halt/unhalt, clear latches, reset and the per-machine halt,
        /// run and abort buttons are the device's control bits.
        /// </summary>
        [Fact]
        public void ClassFSequencePanelCommandsAreTheDeviceControlBits()
        {
            IDeviceApplication iApp = _connect(Service.ProductList.First(d => d.DeviceLink != null && d.DeviceLink.Class == DeviceClass.ClassF));
            Control seq = _dashboardPanel(iApp, "UserControlAnalysisSequenceX");

            _press(seq, "deviceButtonHalt");
            _pumpUntil(() => _controlBit(4, 3));
            _press(seq, "deviceButtonUnhalt");
            _pumpUntil(() => !_controlBit(4, 3));
            _press(seq, "deviceButtonClearLatches");
            _pumpUntil(() => _controlBit(4, 1));
            _press(seq, "deviceButtonResetSequence");
            _pumpUntil(() => _controlBit(4, 0));
            // Machine 1 halt is bit 12, its abort bit 13; machine 2 halt bit 14, abort bit 15.
            _press(seq, "deviceButtonHalt1");
            _pumpUntil(() => _controlBit(5, 4));
            _press(seq, "deviceButtonRun1");
            _pumpUntil(() => !_controlBit(5, 4));
            _press(seq, "deviceButtonAbort1");
            _pumpUntil(() => _controlBit(5, 5));
            _press(seq, "deviceButtonHalt2");
            _pumpUntil(() => _controlBit(5, 6));
            _press(seq, "deviceButtonAbort2");
            _pumpUntil(() => _controlBit(5, 7));
        }

        /// <summary>
        /// ClassF annunciator: a discrete output's menu forces it through the override bits
        /// (from bit 608) and value bits (from bit 672).
        /// </summary>
        [Fact]
        public void ClassFDiscreteOutputMenuForcesTheOutput()
        {
            IDeviceApplication iApp = _connect(Service.ProductList.First(d => d.DeviceLink != null && d.DeviceLink.Class == DeviceClass.ClassF),
                app => ((IAcanthaIOCards)app[SectionCode.Setup_IOChannels]).AddCard(edbCardType.ValveDriver));
            Control panel = _dashboardPanel(iApp, "UserControlIOResAnnunciator");
            System.Collections.IList outs = (System.Collections.IList)_get(panel, "dbDiscreteOuts");
            Assert.NotEmpty(outs);
            Control output = (Control)outs[0];
            int index = (int)_get(output, "SectionIndex");

            foreach (string mode in new[] { "On", "Off", "Auto" })
            {
                _mouseDown(panel, new Point(output.Left + 3, output.Top + 3));
                ContextMenuStrip menu = output.ContextMenuStrip;
                menu.Items.Cast<ToolStripItem>().First(i => i.Text == mode).PerformClick();
                menu.Close();
                _pumpUntil(() => _bit(76 + index / 8, index % 8) == (mode == "Off") && _bit(84 + index / 8, index % 8) == (mode == "On"));
            }
        }

        #endregion

        #region Helpers

        private static Discovery _gcProduct()
        {
            return Service.ProductList.First(d => d.DeviceLink != null && d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 7 && d.ApplicationOptionCode == "GPA");
        }

        /// <summary>
        /// A device file of the product, saved by the program after the given set-up, served by a
        /// stand-in on free loopback ports; the port opened on it.
        /// </summary>
        private void _start(Discovery product, Action<IDeviceApplication> setup)
        {
            IDeviceApplication app = Service.CreateApplication(product);
            app.EndAppUpdate();
            setup?.Invoke(app);
            string path = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N") + ".device");
            Assert.True(FileSystem.Write(path, app));
            standIn = new StandIn(DeviceImage.Load(path), "127.0.0.1");
            File.Delete(path);
            standIn.Start(0, -1, null);

            Record rec = new Record(Record.Origin.User);
            rec.AssignedIPAddress = "127.0.0.1";
            rec.FixedIPAddress = "127.0.0.1";
            Assert.Equal(CommPortError.None, CommAPI.PortOpen(new PortDescription(rec.ToString(), PortType.Ethernet, rec), standIn.Port.ToString()));
        }

        /// <summary>Reads the device's configuration as Device ▸ Read does.</summary>
        private IDeviceApplication _connect(Discovery product, Action<IDeviceApplication> setup = null)
        {
            _start(product, setup);
            IDeviceApplication read = null;
            string error = "no reply";
            bool done = false;
            MainFormServices.ReadFromDevice((app, msg) => { read = app as IDeviceApplication; error = msg; done = true; }, null);
            _pumpUntil(() => done);
            Assert.Null(error);
            return read;
        }

        /// <summary>Connects the main window as its connect handler does after opening the port.</summary>
        private void _connectMainForm(Action<IDeviceApplication> setup = null)
        {
            _start(_gcProduct(), setup);
            MainFormServices.ReadFromDevice((app, msg) => _call("onReadComplete", app, msg), null);
            _pumpUntil(() => form.IApp != null && form.UserAccess != null);
            Application.DoEvents();
            Assert.True(form.IApp != null && CommAPI.PortIsOnline, "disconnected; dialogs: " + string.Join(" | ", dialogs));
        }

        /// <summary>The device tree's dashboard of the application, shown; its panel of the given type.</summary>
        private Control _dashboardPanel(IDeviceApplication iApp, string panelType)
        {
            ViewSystemScreensTests.UseProgramTypes();
            basket = new BasketDevice(iApp, "test", 150, 100, 100);
            host = new Form { ClientSize = new Size(1200, 800) };
            basket.Dock = DockStyle.Fill;
            host.Controls.Add(basket);
            host.Show();
            Application.DoEvents();
            basket.ShowWindow(SectionCode.Results_Core_System);
            Application.DoEvents();
            Control panel = _all<Control>(basket).First(c => c.GetType().Name == panelType);
            // Every page of the dashboard's tabs is laid out, as the user sees it on its tab.
            foreach (TabControl tabs in _all<TabControl>(basket))
                foreach (TabPage p in tabs.TabPages) { tabs.SelectedTab = p; Application.DoEvents(); }
            panel.FindForm();
            return panel;
        }

        private T _menu<T>(string handler, string text) where T : Control
        {
            _call(handler, new ToolStripMenuItem(text), EventArgs.Empty);
            Application.DoEvents();
            return Assert.IsType<T>(_front());
        }

        private Control _front()
        {
            Application.DoEvents();
            return form.panelOfUserControls.Controls[0];
        }

        private static Button _button(Control page, string text)
        {
            return _all<Button>(page).First(b => b.Text == text);
        }

        /// <summary>A press on the panel at the middle of the named (hidden, self-painted) button.</summary>
        private static void _press(Control panel, string field)
        {
            Control button = (Control)_get(panel, field);
            _mouseDown(panel, new Point(button.Left + button.Width / 2, button.Top + button.Height / 2));
        }

        private static void _mouseDown(Control panel, Point at)
        {
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
        }

        /// <summary>Bytes of the stand-in's Device_Control area, read as a request over the wire would.</summary>
        private byte[] _control(int offset, int count)
        {
            uint key = standIn.Image.Class == DeviceClass.ClassF
                ? F.ApplicationX.CreateKey(F.OSAccessCode.Device_Control, (uint)offset)
                : E.DeviceCore.CreateKey(E.OSAccessCode.Device_Control, (uint)offset);
            byte[] rq = { 0xFF, 10, (byte)(key >> 24), (byte)(key >> 16), (byte)(key >> 8), (byte)key, (byte)(count >> 8), (byte)count, 1 };
            byte[] reply = standIn.Image.Answer(rq, rq.Length);
            Assert.Equal(0, reply[1] & 0x80);
            return reply.Skip(9).ToArray();
        }

        private bool _controlBit(int offset, int bit)
        {
            return _bit(offset + bit / 8, bit % 8);
        }

        private bool _bit(int offset, int bit)
        {
            return (_control(offset, 1)[0] & (1 << bit)) != 0;
        }

        /// <summary>Writes into the stand-in's memory as a write request over the wire would.</summary>
        private void _poke(uint key, byte[] data)
        {
            byte[] rq = new byte[9 + data.Length];
            rq[0] = 0xFF; rq[1] = 9;
            rq[2] = (byte)(key >> 24); rq[3] = (byte)(key >> 16); rq[4] = (byte)(key >> 8); rq[5] = (byte)key;
            rq[6] = (byte)(data.Length >> 8); rq[7] = (byte)data.Length; rq[8] = 1;
            data.CopyTo(rq, 9);
            byte[] reply = standIn.Image.Answer(rq, rq.Length);
            Assert.Equal(0, reply[1] & 0x80);
        }

        /// <summary>
        /// Sets fields of the device's live results (the stand-in's own copy of the application)
        /// and stores the section in its memory, as the analyzer updates them.
        /// </summary>
        private void _setResults(Action<IDeviceSection> change)
        {
            IDeviceSection results = standIn.Image.App[SectionCode.Results_Core_System];
            change(results);
            MemoryStream ms = new MemoryStream();
            results.Write(ms);
            _poke((results.NativeCode << 25) | (results.BaseKey & 0x1FFFFFF), ms.ToArray());
        }

        /// <summary>Sets the value of a device field (a DT value) of the section.</summary>
        private static void _set(object section, string field, object value)
        {
            object dt = _get(section, field);
            dt.GetType().GetProperty("Value").SetValue(dt, value);
        }

        private void _noneThrown()
        {
            Assert.True(thrown.Count == 0, string.Join("\n", thrown));
        }

        private void _pumpUntil(Func<bool> done, string what = null)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < Wait, what + " not done within the test's wait; dialogs: " + string.Join(" | ", dialogs) + "; thrown: " + string.Join(" | ", thrown));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private object _call(string name, params object[] args)
        {
            return typeof(MainFormGC).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        private T _field<T>(string name)
        {
            return (T)typeof(MainFormGC).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        /// <summary>A field or property of the object, public or not, looked up the class chain.</summary>
        private static object _get(object obj, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, all | BindingFlags.DeclaredOnly);
                if (fi != null) return fi.GetValue(obj);
                PropertyInfo pi = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
                if (pi != null) return pi.GetValue(obj);
            }
            throw new MissingMemberException(obj.GetType().Name, name);
        }

        private static IEnumerable<T> _all<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in _all<T>(c)) yield return t;
            }
        }

        /// <summary>Mono's message box form.</summary>
        private static Type _messageBoxType()
        {
            return typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm keeps it in a field).</summary>
        private static string _messageOf(Form f)
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return text != null ? text.GetValue(f) as string : string.Empty;
        }

        #endregion
    }
}
