using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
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
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.Services;
using Xunit;
using Record = Mibedor.Devices.Communications.DiscoveryTelegrams.Record;

namespace Mibedor.Tests.Communications
{
    /// <summary>
    /// The device link as the user runs it: the main window's own menu and toolbar handlers
    /// against the device stand-in on 127.0.0.1 (the program's Ethernet port, 9670), the window
    /// created and pumped on the test thread.
    /// </summary>
    [Collection("WinForms")]
    public class MainFormLinkTests : IDisposable
    {
        /// <summary>
        /// Milliseconds allowed for any one wait. _pumpUntil fails after this long, _startStandIn
        /// stops retrying the port, and the guard closes an answered modal window still open after
        /// a quarter of it (15000 ms).
        /// </summary>
        private const int Wait = 60000;
        private const int EthernetPort = 9670;

        /// <summary>
        /// The window under test; the guard skips it and Dispose closes it after the other windows.
        /// </summary>
        private readonly MainFormGC form;
        /// <summary>
        /// Original bytes of each file the test overwrites, keyed by path. A null value marks a
        /// file that did not exist, so Dispose deletes it instead of restoring it.
        /// </summary>
        private readonly Dictionary<string, byte[]> savedLists = new Dictionary<string, byte[]>();
        /// <summary>
        /// Log of unanswered, left-open or failed windows. Each test asserts it is empty, and
        /// _pumpUntil prints it when a wait times out.
        /// </summary>
        private readonly List<string> dialogs = new List<string>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so it keeps firing while a handler called from
        /// the test thread sits in a modal loop.
        /// </summary>
        private readonly System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer { Interval = 100 };
        /// <summary>
        /// Matcher and answer pairs queued by _answer, tried in queue order and removed when used.
        /// </summary>
        private readonly List<Tuple<Func<Form, bool>, Action<Form>>> answers = new List<Tuple<Func<Form, bool>, Action<Form>>>();
        /// <summary>
        /// Windows the guard has handled, each with a stopwatch from the moment it was first seen.
        /// This lets each window be answered or closed only once.
        /// </summary>
        private readonly Dictionary<Form, Stopwatch> seen = new Dictionary<Form, Stopwatch>();
        /// <summary>
        /// Forms already open before this test; Dispose leaves these alone.
        /// </summary>
        private readonly List<Form> openBefore;
        /// <summary>
        /// Set only by tests that call _startStandIn, which is why Dispose uses a null-conditional
        /// call.
        /// </summary>
        private StandIn standIn;

        public MainFormLinkTests()
        {
            // The network lists beside the program are the user's: kept aside and put back.
            foreach (string path in new[] { FileSystem.ScanNetworkListFilePath, FileSystem.UserNetworkListFilePath })
            {
                // Read before the delete, so the handlers start with no saved lists and the
                // originals can be written back later.
                savedLists[path] = File.Exists(path) ? File.ReadAllBytes(path) : null;
                if (File.Exists(path)) File.Delete(path);
            }
            // The callbacks are static: windows of earlier tests would still answer them.
            foreach (string ev in new[] { "FileTypeSelectionEvent", "CycleEndSyncEvent", "ContFlagsSyncEvent", "AccessLvlChangedEvent" })
                typeof(TORRADOR_Callbacks).GetField(ev, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // A main window closed earlier disposed CommAPI, as the program does at exit.
            typeof(CommAPI).GetField("doRun", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            Service.Initialize();
            // Taken before the main window exists, so the window and everything opened after it
            // count as this test's.
            openBefore = Application.OpenForms.Cast<Form>().ToList();
            form = new MainFormGC();
            form.Show();
            // One pump lets the shown window process its pending messages before the guard starts
            // ticking.
            Application.DoEvents();

            // A window a test answers is answered once; a modal box that no test answers is noted
            // and closed, so no handler waits forever.
            guard.Tick += (s, e) =>
            {
                // The tick runs inside the handlers' modal loops: nothing may be thrown into them.
                try { _guardTick(); }
                catch (Exception ex) { dialogs.Add("guard failed: " + ex.Message); }
            };
            guard.Start();
        }

        /// <summary>
        /// For each visible form other than the main window: a newly seen form gets the first
        /// matching answer, an unmatched modal form is logged and closed, and an unmatched modeless
        /// form is forgotten. A forgotten form is tried again next tick, so an answer queued later
        /// can still catch it.
        /// </summary>
        private void _guardTick()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f == form || !f.Visible) continue;
                // A modal window still open long after it was answered would hold the test.
                if (seen.ContainsKey(f))
                {
                    // Only modal forms are force-closed; a modeless window already seen stays open
                    // for the test to drive itself.
                    if (f.Modal && seen[f].ElapsedMilliseconds > Wait / 4)
                    {
                        dialogs.Add("left open: " + f.GetType().Name + ": " + f.Text);
                        f.Close();
                    }
                    continue;
                }
                seen[f] = Stopwatch.StartNew();
                // The first match wins, so when two queued answers both match a window, the
                // earlier one is used.
                Tuple<Func<Form, bool>, Action<Form>> answer = answers.FirstOrDefault(a => a.Item1(f));
                if (answer != null)
                {
                    // Answered after this tick: a window the answer opens gets ticks of its own.
                    // Posted through a window whose handle exists; if none has one yet, next tick.
                    Control post = new Control[] { form, f }.FirstOrDefault(c => c.IsHandleCreated && !c.IsDisposed);
                    // The answer stays queued and the window is forgotten, so the next tick tries
                    // both again.
                    if (post == null)
                    {
                        seen.Remove(f);
                        continue;
                    }
                    // Removed before posting, so the answer fires only once even if the window is
                    // still open on the next tick.
                    answers.Remove(answer);
                    // If the answer throws, the failure is logged and the window closed. The test
                    // then fails on dialogs instead of hanging in a modal loop.
                    post.BeginInvoke((MethodInvoker)(() =>
                    {
                        try { answer.Item2(f); }
                        catch (Exception ex) { dialogs.Add("answer failed: " + f.GetType().Name + ": " + ex.Message); f.Close(); }
                    }));
                }
                else if (f.Modal)
                {
                    // The entry holds the type, caption and message-box text, which is what a
                    // failed Assert.Empty on dialogs shows.
                    dialogs.Add(f.GetType().Name + ": " + f.Text + " " + _messageOf(f));
                    f.Close();
                }
                else
                    seen.Remove(f);
            }
        }

        public void Dispose()
        {
            guard.Stop();
            guard.Dispose();
            // Every window the test opened goes with it, a message box left by a failure too.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form && !openBefore.Contains(f)).ToList())
            {
                // Forms already disposed, for instance by their own close, are skipped.
                if (!f.IsDisposed)
                {
                    f.Close();
                    f.Dispose();
                }
            }
            // The main window is closed after the windows opened from it.
            if (!form.IsDisposed)
            {
                form.Close();
                form.Dispose();
            }
            Application.DoEvents();
            // Stops the StandIn, freeing port 9670 for the next test's _startStandIn.
            standIn?.Dispose();
            foreach (KeyValuePair<string, byte[]> list in savedLists)
            {
                // Any file the test wrote is removed first; an original is written back only where
                // one existed.
                if (File.Exists(list.Key)) File.Delete(list.Key);
                if (list.Value != null) File.WriteAllBytes(list.Key, list.Value);
            }
            // The program's lists in memory are the files' again, for later tests.
            NetDiscovery.Initialize();
        }

        #region Jobs

        /// <summary>
        /// Connects through the toolbar popup and checks four things: the device's customer name
        /// becomes AnalyzerName, the loaded application matches the StandIn's, the status bar keeps
        /// being refreshed, and Disconnect goes offline while keeping the loaded application.
        /// </summary>
        [Fact]
        public void ConnectToANetworkRecordReadsTheConfigurationAndShowsTheAnalyzer()
        {
            _startStandIn();
            // Written before connecting, so the name read during the connection is Plant 7.
            _writeCustomer("Plant 7", "Line A");

            _addUserRecord();

            // The toolbar's Connect lists the connections; the record's button connects.
            _answer(f => f is Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups.ConnectPopup, f => _click(f, "://127.0.0.1"));
            _call("pictureBoxConnect_Click", null, EventArgs.Empty);
            // IApp and UserAccess are both set only after the configuration has been read and the
            // access level resolved.
            _pumpUntil(() => form.IApp != null && form.UserAccess != null);

            Assert.True(CommAPI.PortIsOnline);
            Assert.Equal("Plant 7", form.AnalyzerName);
            Assert.Equal(standIn.Image.App.DiscoveryInfo.ApplicationUID, form.IApp.DiscoveryInfo.ApplicationUID);
            // The status bar follows the device: filled by the first poll, filled again by the next.
            _pumpUntil(() => _label("toolstripStatusLbl_AccessLvl").Text == "Technician");
            // Clearing the label and waiting for new text proves that a later poll ran, not just
            // the first one.
            _label("toolStripStatusLabelDet1Dat").Text = string.Empty;
            _pumpUntil(() => _label("toolStripStatusLabelDet1Dat").Text != string.Empty);

            _call("disconnectToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.False(CommAPI.PortIsOnline);
            Assert.Equal("Offline", form.AnalyzerName);
            // Disconnecting keeps the loaded application in the window.
            Assert.NotNull(form.IApp);
            Assert.Empty(dialogs);
        }


        /// <summary>
        /// netscan.config points the scan at the StandIn's UDP port. The scan must add a record
        /// named after the device's customer name, shown in the edit list and in Connect's
        /// drop-down, and Clear must remove it from the menu and from NetDiscovery.
        /// </summary>
        [Fact]
        public void ScanNetworkFindsTheStandInAndClearForgetsIt()
        {
            _startStandIn();
            _writeCustomer("Plant 7", "Line A");
            // _writeScanSettings reads standIn.UdpPort, so it must run after _startStandIn.
            _writeScanSettings();
            ToolStripMenuItem edit = _field<ToolStripMenuItem>("editNetListToolStripMenuItem");
            ToolStripMenuItem connect = _field<ToolStripMenuItem>("connectToolStripMenuItem");

            _call("scanNetworkToolStripMenuItem_Click", null, EventArgs.Empty);
            // The second function lists the current item texts for the timeout message.
            _pumpUntil(() => edit.DropDownItems.Cast<ToolStripItem>().Any(i => i.Text == "Plant 7://127.0.0.1"),
                       () => string.Join(", ", edit.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text)));
            // Connect's items are read only after its DropDownOpening handler has run.
            _call("connectToolStripMenuItem_DropDownOpening", connect, EventArgs.Empty);
            Assert.Contains("Plant 7://127.0.0.1", connect.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

            _call("clearScannedListToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.DoesNotContain("Plant 7://127.0.0.1", connect.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal(0, NetDiscovery.GetDiscoveries().Length);
            Assert.Empty(dialogs);
            // The scan listens to its end before the window goes (its answers come through it).
            Thread.Sleep(NetDiscovery.ScanListenTime);
        }

        /// <summary>
        /// No device is involved here. Adding, renaming and deleting records change the user
        /// network list, which _savedUserRecords reads back from the files as a restart would.
        /// </summary>
        [Fact]
        public void AddEditAndDeleteConnectionAreSavedAndReadBack()
        {
            ToolStripMenuItem edit = _field<ToolStripMenuItem>("editNetListToolStripMenuItem");
            // Each pass queues its own answer before calling the handler, because the modal create
            // dialog holds the call until the answer clicks OK.
            foreach (string[] entry in new[] { new[] { "Bench", "127.0.0.1" }, new[] { "Lab", "127.0.0.2" } })
            {
                _answer(f => f is Mibedor.ICE.MFC.UserForms.Dialogs.FormNetDeviceCreate, f =>
                {
                    _text(f, "textBoxName").Text = entry[0];
                    _text(f, "textBoxIPAddress").Text = entry[1];
                    f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
                _call("addConnectionToolStripMenuItem_Click", null, EventArgs.Empty);
            }
            Assert.Equal(new[] { "Bench://127.0.0.1", "Lab://127.0.0.2" }, _savedUserRecords());
            Assert.Equal(new[] { "Bench://127.0.0.1", "Lab://127.0.0.2" }, edit.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

            // Edit opens a window of its own (modeless); OK keeps the new name.
            _netItem(edit, "Bench://127.0.0.1", "Edit").PerformClick();
            // Single fails the test if Edit opened no config window or more than one.
            Form config = Application.OpenForms.OfType<Mibedor.ICE.MFC.UserForms.Dialogs.FormNetDeviceConfig>().Single();
            _text(config, "textBoxName").Text = "Bench 2";
            config.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            Assert.Equal(new[] { "Bench 2://127.0.0.1", "Lab://127.0.0.2" }, _savedUserRecords());

            // Delete needs no dialog; the remaining record is checked both in the file and in the
            // menu.
            _netItem(edit, "Lab://127.0.0.2", "Delete").PerformClick();
            Assert.Equal(new[] { "Bench 2://127.0.0.1" }, _savedUserRecords());
            Assert.Equal(new[] { "Bench 2://127.0.0.1" }, edit.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Empty(dialogs);
        }

        /// <summary>
        /// Changes one setting in the loaded configuration, runs Download, and checks that each
        /// configuration section's serialized bytes now sit in the StandIn's memory at that
        /// section's BaseKey.
        /// </summary>
        [Fact]
        public void WriteConfigToDeviceStoresTheConfigurationInTheAnalyzer()
        {
            _startStandIn();
            _connect();
            IParametersHybrid parameters = (IParametersHybrid)form.IApp[SectionCode.Setup_Application];
            // Adding 3 modulo 24 always changes the hour and keeps it in range; for example, 22
            // becomes 1.
            parameters.RolloverHour = (byte)((parameters.RolloverHour + 3) % 24);

            bool? written = null;
            // Subscribed only for the duration of the call, because the static event would
            // otherwise keep this test's lambda alive into later tests.
            TORRADOR_Callbacks.WriteCompleteDelegate done = ok => written = ok;
            TORRADOR_Callbacks.WriteCompleteEvent += done;
            try
            {
                _call("downloadToolStripMenuItem_Click", null, EventArgs.Empty);
                // written stays null until the callback reports its result, true or false.
                _pumpUntil(() => written != null);
            }
            finally { TORRADOR_Callbacks.WriteCompleteEvent -= done; }

            Assert.True(written);
            foreach (IDeviceSection iSec in form.IApp.ToArray().Where(s => s.Classification == SectionClass.Configuration))
                Assert.Equal(_bytes(iSec), _peek(iSec.BaseKey, _bytes(iSec).Length));
            Assert.Empty(dialogs);
        }

        /// <summary>
        /// Loads an application offline, changes an hour and runs Upload. After the warning is
        /// confirmed and the record chosen, the section's bytes must appear in the device, and the
        /// window must keep the very same application object.
        /// </summary>
        [Fact]
        public void UploadOfflineWritesTheLoadedConfigurationToTheChosenAnalyzer()
        {
            _startStandIn();
            IDeviceApplication app = Service.CreateApplication(_gcProduct());
            app.EndAppUpdate();
            // loadDevice is invoked by reflection with the application as its only argument.
            _call("loadDevice", app);
            IParametersHybrid parameters = (IParametersHybrid)app[SectionCode.Setup_Application];
            // Adding 5 modulo 24 always changes the hour; for example, 20 becomes 1.
            parameters.RolloverHour = (byte)((parameters.RolloverHour + 5) % 24);
            IDeviceSection iSec = app[SectionCode.Setup_Application];
            _addUserRecord();

            // Queued in the order the windows appear: first the offline-write warning, then the
            // connection popup.
            _answer(f => _messageOf(f).StartsWith("You are about to write an offline config"), f => _click(f, "OK"));
            _answer(f => f is Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups.ConnectPopup, f => _click(f, "://127.0.0.1"));
            _call("pictureBoxUpload_Click", null, EventArgs.Empty);

            // The write finishes some time after the handler returns, so the device memory is
            // polled.
            _pumpUntil(() => _bytes(iSec).SequenceEqual(_peek(iSec.BaseKey, _bytes(iSec).Length)));
            Assert.True(CommAPI.PortIsOnline);
            // Same reference: uploading does not replace the loaded application with one read back
            // from the device.
            Assert.Same(app, form.IApp);
            Assert.Empty(dialogs);
        }

        /// <summary>
        /// Plants a 2031 date in the device's on-board RTC block, runs Clock Sync, and expects the
        /// clock to be within a minute of this computer's local time.
        /// </summary>
        [Fact]
        public void ClockSyncSetsTheAnalyzerClockToThisComputer()
        {
            _startStandIn();
            _connect();
            // Key for the on-board RTC access code at offset 0.
            uint rtc = Mibedor.Devices.Hardware.ClassE.DeviceCore.CreateKey(Mibedor.Devices.Hardware.ClassE.OSAccessCode.HW_On_Board_RTC, 0);
            MemoryStream ms = new MemoryStream();
            // RTCData serializes the planted date to the stream, and _poke stores those bytes at
            // the RTC key.
            new Formatting.RTCData(new DateTime(2031, 5, 6, 7, 8, 9)).Write(ms);
            _poke(rtc, ms.ToArray());

            _call("clockSyncToolStripMenuItem_Click", null, EventArgs.Empty);
            // The read-back below builds the year as 2000 plus Year, so 31 is the planted year.
            // The wait ends once byte 6 of the block stops reading 31.
            _pumpUntil(() => _peek(rtc, 8)[6] != 31);

            Formatting.RTCData clock = new Formatting.RTCData();
            clock.Read(new MemoryStream(_peek(rtc, 8)));
            DateTime now = DateTime.Now;
            // Compared with local DateTime.Now; the 60-second margin covers the time between the
            // sync and the read.
            Assert.True(Math.Abs((new DateTime(2000 + clock.Year, clock.Month, clock.Day, clock.Hour, clock.Minute, clock.Second) - now).TotalSeconds) < 60);
            Assert.Empty(dialogs);
        }

        /// <summary>
        /// Changes the customer name in the device after connecting. From Analyzer must then load a
        /// new application object and show the new name.
        /// </summary>
        [Fact]
        public void FromAnalyzerReadsTheConfigurationAgain()
        {
            _startStandIn();
            _writeCustomer("Plant 7", "Line A");
            _connect();
            IDeviceApplication first = form.IApp;
            _writeCustomer("Plant 8", "Line B");

            _call("fromDeviceToolStripMenuItem_Click", null, EventArgs.Empty);
            // A different IApp reference shows that the configuration was read again rather than
            // kept.
            _pumpUntil(() => form.IApp != null && form.IApp != first && form.UserAccess != null);

            Assert.Equal("Plant 8", form.AnalyzerName);
            Assert.True(CommAPI.PortIsOnline);
            Assert.Empty(dialogs);
        }

        /// <summary>
        /// A device with a technician password brings up the password entry. A wrong password must
        /// leave the entry open at NoAccess, and the right one must grant Technician.
        /// </summary>
        [Fact]
        public void ConnectToAnAnalyzerWithAPasswordAsksForItAndGrantsItsLevel()
        {
            _startStandIn();
            _writePasswords("bench7");

            bool refused = false;
            _answer(f => f is Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups.UC_PasswordEntry, f =>
            {
                TextBox text = _text(f, "textBox_Password");
                // button_Apply is a private field of the entry, read by reflection so the answer
                // can click it twice.
                Button apply = (Button)f.GetType().GetField("button_Apply", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                text.Text = "wrong";
                apply.PerformClick();
                // Read straight after the click, so it reflects how the wrong password was handled
                // before the right one is entered.
                refused = f.Visible && form.UserAccess.GetUserAccessLevel() == LocalEnums.AccessLevel.NoAccess;
                text.Text = "bench7";
                apply.PerformClick();
            });
            _connect();
            _pumpUntil(() => form.UserAccess.GetUserAccessLevel() == LocalEnums.AccessLevel.Technician);

            Assert.True(refused);
            Assert.Empty(dialogs);
        }

        /// <summary>
        /// After the password block is overwritten with zero bytes, connecting brings up password
        /// setup. The answers choose Continue, select index 1 with a technician password, and
        /// confirm the final message; the stored block must then be enabled and accept that
        /// password at Level2.
        /// </summary>
        [Fact]
        public void ConnectToAnAnalyzerWithoutPasswordSetupWritesTheChosenSetup()
        {
            _startStandIn();
            // The password block sits at offset 512 of the customer-info area; _writeCustomer
            // writes at offset 0.
            uint passwords = Mibedor.Devices.Hardware.ClassE.DeviceCore.CreateKey(Mibedor.Devices.Hardware.ClassE.OSAccessCode.Device_Customer_Info, 512);
            _poke(passwords, new byte[Password.Sz]);

            _answer(f => f is Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups.UC_PasswordConfigInform, f => _click(f, "Continue"));
            // Selects index 1 of comboBox_PassConfig, then types the technician password twice
            // before Apply.
            _answer(f => f is Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups.UC_PasswordConfig, f =>
            {
                ((ComboBox)f.GetType().GetField("comboBox_PassConfig", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).SelectedIndex = 1;
                _text(f, "textBox_TechPass").Text = "bench7";
                _text(f, "textBox_ConfTechPass").Text = "bench7";
                _click(f, "Apply");
            });
            _answer(f => _messageOf(f).StartsWith("Your password configuration has been set"), f => _click(f, "OK"));
            _connect();
            _pumpUntil(() => form.UserAccess.GetUserAccessLevel() == LocalEnums.AccessLevel.Technician);

            // The setup is written to the analyzer in the queue's time.
            Password stored = null;
            // Rereads the block on each pass until it reports protection as enabled. It is parsed
            // with the same 1234567u value that _writePasswords uses.
            _pumpUntil(() => (stored = new Password(1234567u, new MemoryStream(_peek(passwords, Password.Sz)))).IsPasswordProtectEnabled);
            Assert.Equal(Mibedor.Devices.UserAccess.Level2, stored.CheckPassword("bench7"));
            Assert.Empty(dialogs);
        }

        /// <summary>
        /// Cancelling the password-setup notice must take the link offline and leave no user
        /// access.
        /// </summary>
        [Fact]
        public void DecliningThePasswordSetupDisconnects()
        {
            _startStandIn();
            _poke(Mibedor.Devices.Hardware.ClassE.DeviceCore.CreateKey(Mibedor.Devices.Hardware.ClassE.OSAccessCode.Device_Customer_Info, 512), new byte[Password.Sz]);
            bool asked = false;
            _answer(f => f is Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups.UC_PasswordConfigInform, f => { asked = true; _click(f, "Cancel"); });

            _addUserRecord();
            ToolStripMenuItem connect = _field<ToolStripMenuItem>("connectToolStripMenuItem");
            _call("connectToolStripMenuItem_DropDownOpening", connect, EventArgs.Empty);
            connect.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "://127.0.0.1").PerformClick();
            // asked alone is not enough, because the disconnect follows the Cancel click.
            _pumpUntil(() => asked && !CommAPI.PortIsOnline);

            Assert.Null(form.UserAccess);
            Assert.Equal("Offline", form.AnalyzerName);
            Assert.Empty(dialogs);
        }

        /// <summary>
        /// The same upload as the offline test, but to a password-protected device. While the
        /// password entry is open the device must still hold different bytes, and the write must
        /// land only after the password is entered.
        /// </summary>
        [Fact]
        public void UploadOfflineToAnAnalyzerWithAPasswordWritesOnlyAfterThePassword()
        {
            _startStandIn();
            _writePasswords("bench7");
            IDeviceApplication app = Service.CreateApplication(_gcProduct());
            app.EndAppUpdate();
            _call("loadDevice", app);
            IParametersHybrid parameters = (IParametersHybrid)app[SectionCode.Setup_Application];
            parameters.RolloverHour = (byte)((parameters.RolloverHour + 5) % 24);
            IDeviceSection iSec = app[SectionCode.Setup_Application];
            _addUserRecord();

            bool heldBack = false;
            _answer(f => _messageOf(f).StartsWith("You are about to write an offline config"), f => _click(f, "OK"));
            _answer(f => f is Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups.ConnectPopup, f => _click(f, "://127.0.0.1"));
            _answer(f => f is Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups.UC_PasswordEntry, f =>
            {
                // Gives any early write half a second to reach the StandIn before the comparison.
                Thread.Sleep(500);
                // True while the device memory still differs from the loaded section's bytes.
                heldBack = !_bytes(iSec).SequenceEqual(_peek(iSec.BaseKey, _bytes(iSec).Length));
                _text(f, "textBox_Password").Text = "bench7";
                _click(f, "Enter");
            });
            _call("pictureBoxUpload_Click", null, EventArgs.Empty);

            _pumpUntil(() => _bytes(iSec).SequenceEqual(_peek(iSec.BaseKey, _bytes(iSec).Length)));
            Assert.True(heldBack);
            Assert.Empty(dialogs);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The device file of a GC application, saved by the program and served by the stand-in on
        /// 127.0.0.1 at the program's Ethernet port; the scan answer on a free UDP port.
        /// </summary>
        private void _startStandIn()
        {
            // Built from the same product the offline tests load, and saved with the program's own
            // FileSystem.Write so that the StandIn serves a file the program wrote.
            IDeviceApplication app = Service.CreateApplication(_gcProduct());
            app.EndAppUpdate();
            // A GUID in the name keeps the temp file from clashing with another run's; it is
            // deleted once DeviceImage has read it.
            string path = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N") + ".device");
            Assert.True(FileSystem.Write(path, app));
            DeviceImage image = DeviceImage.Load(path);
            File.Delete(path);
            // Retries for up to Wait while the port is busy; after that the SocketException
            // reaches the test.
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                // A fresh StandIn on each attempt, because a failed one is disposed.
                standIn = new StandIn(image, "127.0.0.1");
                try
                {
                    standIn.Start(EthernetPort, 0, null);
                    return;
                }
                catch (SocketException) when (watch.ElapsedMilliseconds < Wait)
                {
                    // Another test run on this machine holds the port for now.
                    standIn.Dispose();
                    Thread.Sleep(500);
                }
            }
        }

        private static Discovery _gcProduct()
        {
            // Picks the first product with a class E device link, major version 7 or later and
            // option code GPA. First throws if there is none.
            return Service.ProductList.First(d => d.DeviceLink != null && d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 7 && d.ApplicationOptionCode == "GPA");
        }

        /// <summary>netscan.config beside the program: the stand-in's UDP port and address.</summary>
        private void _writeScanSettings()
        {
            // Lives beside the executable. Its original is recorded in savedLists only once, so a
            // second call cannot overwrite the saved original with the test's copy.
            string path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "netscan.config");
            if (!savedLists.ContainsKey(path))
                savedLists[path] = File.Exists(path) ? File.ReadAllBytes(path) : null;
            // Two lines: the UDP port first, then the address.
            File.WriteAllLines(path, new[] { standIn.UdpPort.ToString(), "127.0.0.1" });
        }

        /// <summary>Reads from the stand-in's memory as a read request over the wire would.</summary>
        private byte[] _peek(uint key, int count)
        {
            // Nine request bytes: two header bytes, the key big-endian in bytes 2 to 5 (key
            // 0x01020304 gives 01 02 03 04), the count big-endian in bytes 6 and 7, and one final
            // byte. Only counts up to 65535 fit.
            byte[] rq = { 0xFF, 10, (byte)(key >> 24), (byte)(key >> 16), (byte)(key >> 8), (byte)key, (byte)(count >> 8), (byte)count, 1 };
            byte[] reply = standIn.Image.Answer(rq, rq.Length);
            // The image's Answer handles the request in-process, without a socket; a reply with
            // bit 0x80 set in its second byte fails the test.
            Assert.Equal(0, reply[1] & 0x80);
            // The data follows the first nine bytes of the reply.
            return reply.Skip(9).ToArray();
        }

        /// <summary>
        /// Serializes the section as it would be written out, for byte comparison with the device
        /// memory.
        /// </summary>
        private static byte[] _bytes(IDeviceSection iSec)
        {
            MemoryStream ms = new MemoryStream();
            iSec.Write(ms);
            return ms.ToArray();
        }

        /// <summary>The user records of the saved network lists, as a new start reads them.</summary>
        private static string[] _savedUserRecords()
        {
            // A fresh DiscoveryTelegrams reads both files, so this checks what was saved rather
            // than the lists in memory.
            DiscoveryTelegrams read = new DiscoveryTelegrams(FileSystem.OpenStream(FileSystem.ScanNetworkListFilePath),
                                                             FileSystem.OpenStream(FileSystem.UserNetworkListFilePath));
            // Only user-created records are kept, so records from the scan list do not enter the
            // comparison.
            return Enumerable.Range(0, read.Length).Select(i => read[i]).Where(r => r.CreatedBy == Record.Origin.User).Select(r => r.ToString()).ToArray();
        }

        /// <summary>
        /// Finds the record's submenu by its text, then the Edit or Delete item inside it; Single
        /// fails when there are none or duplicates.
        /// </summary>
        private static ToolStripItem _netItem(ToolStripMenuItem list, string record, string action)
        {
            ToolStripMenuItem item = list.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == record);
            return item.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == action);
        }

        /// <summary>Answers the first window the test matches, once.</summary>
        private void _answer(Func<Form, bool> match, Action<Form> answer)
        {
            answers.Add(Tuple.Create(match, answer));
        }

        private static void _click(Form f, string text)
        {
            // Searches nested containers too and takes the first button whose text matches
            // exactly.
            _all<Button>(f).First(b => b.Text == text).PerformClick();
        }

        /// <summary>
        /// Depth-first walk of the control tree; the parent itself is never yielded.
        /// </summary>
        private static IEnumerable<T> _all<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in _all<T>(c)) yield return t;
            }
        }

        private static TextBox _text(Form f, string field)
        {
            // Reads a private designer field by name. A wrong name makes GetField return null, so
            // the call throws.
            return (TextBox)f.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
        }

        /// <summary>Writes into the stand-in's memory as a write request over the wire would.</summary>
        private void _poke(uint key, byte[] data)
        {
            // Same layout as _peek's request, with 9 as the second byte and the data appended
            // after the nine header bytes. The data length must fit in 16 bits.
            byte[] rq = new byte[9 + data.Length];
            rq[0] = 0xFF; rq[1] = 9;
            rq[2] = (byte)(key >> 24); rq[3] = (byte)(key >> 16); rq[4] = (byte)(key >> 8); rq[5] = (byte)key;
            rq[6] = (byte)(data.Length >> 8); rq[7] = (byte)data.Length; rq[8] = 1;
            data.CopyTo(rq, 9);
            byte[] reply = standIn.Image.Answer(rq, rq.Length);
            Assert.Equal(0, reply[1] & 0x80);
        }

        /// <summary>The device's password block with a technician password, as the password setup writes it.</summary>
        private void _writePasswords(string technician)
        {
            Password password = new Password(1234567u);
            // Password slot 1 gets the given text; the connect tests expect it to grant Technician
            // and Level2.
            password.ChangePassword(1, technician);
            MemoryStream ms = new MemoryStream();
            password.WriteValid(ms);
            _poke(Mibedor.Devices.Hardware.ClassE.DeviceCore.CreateKey(Mibedor.Devices.Hardware.ClassE.OSAccessCode.Device_Customer_Info, 512), ms.ToArray());
        }

        private void _writeCustomer(string name, string desc)
        {
            Customer c = new Customer();
            c.Name = name;
            c.Desc = desc;
            MemoryStream ms = new MemoryStream();
            c.WriteCustomer(ms);
            // Customer info goes at offset 0 of the area whose offset 512 holds the password
            // block.
            _poke(Mibedor.Devices.Hardware.ClassE.DeviceCore.CreateKey(Mibedor.Devices.Hardware.ClassE.OSAccessCode.Device_Customer_Info, 0), ms.ToArray());
        }

        /// <summary>A user record for 127.0.0.1, as Add Connection keeps it.</summary>
        private static void _addUserRecord()
        {
            Record rec = new Record(Record.Origin.User);
            rec.AssignedIPAddress = "127.0.0.1";
            rec.FixedIPAddress = "127.0.0.1";
            // Added to the lists the menu handlers read, so Connect's drop-down and the popup
            // offer it.
            NetDiscovery.GetDiscoveries().AddDiscovery(rec);
        }

        /// <summary>Connect ▸ the 127.0.0.1 record, then waits for the configuration to load.</summary>
        private void _connect()
        {
            _addUserRecord();
            ToolStripMenuItem connect = _field<ToolStripMenuItem>("connectToolStripMenuItem");
            _call("connectToolStripMenuItem_DropDownOpening", connect, EventArgs.Empty);
            connect.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "://127.0.0.1").PerformClick();
            _pumpUntil(() => form.IApp != null && form.UserAccess != null);
            Assert.True(CommAPI.PortIsOnline);
        }

        /// <summary>
        /// Pumps messages every 10 ms on the test thread, so timers, posted answers and handler
        /// callbacks run while it waits. After Wait it fails with the dialogs log and the optional
        /// state text.
        /// </summary>
        private void _pumpUntil(Func<bool> done, Func<string> state = null)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < Wait, "not done within the test's wait; dialogs: " + string.Join(" | ", dialogs) + (state != null ? "; " + state() : ""));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private object _call(string name, params object[] args)
        {
            // Finds the handler by name among instance methods, private or public. Exceptions from
            // the handler arrive wrapped in TargetInvocationException.
            return typeof(MainFormGC).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        private T _field<T>(string name)
        {
            // Reads a named instance field of the main window, such as a designer menu item or
            // status label.
            return (T)typeof(MainFormGC).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        private Control _label(string name)
        {
            return _field<Control>(name);
        }

        /// <summary>The text of a message box (Mono's MessageBoxForm keeps it in a field).</summary>
        private static string _messageOf(Form f)
        {
            FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            // Forms without this field give empty text, so the StartsWith matchers never match
            // them.
            return text != null ? text.GetValue(f) as string : string.Empty;
        }

        #endregion
    }
}
