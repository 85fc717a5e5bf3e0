using System;
using System.Collections.Generic;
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
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Services;
using Mibedor.Tests.UI;
using Xunit;
using ClassC = Mibedor.Devices.Hardware.ClassC;
using ClassE = Mibedor.Devices.Hardware.ClassE;
using ClassF = Mibedor.Devices.Hardware.ClassF;
using Record = Mibedor.Devices.Communications.DiscoveryTelegrams.Record;

namespace Mibedor.Tests.Online
{
    /// <summary>
    /// A device page of the program connected to the device stand-in: the link set up on the test
    /// thread (CommAPI's callbacks come in while the test pumps), Add Connection 127.0.0.1, Connect,
    /// the configuration read, and the application shown in its device tree (BasketDevice).
    /// Disposing closes the port, ends CommAPI's threads as the program does at exit and stops the
    /// stand-in.
    /// </summary>
    internal sealed class DiagnosticsSession : IDisposable
    {
        public const int Wait = 20000;

        public readonly StandIn StandIn;
        public readonly IDeviceApplication App;
        public readonly BasketDevice Basket;
        /// <summary>The window the device page is shown in (the main window's part).</summary>
        public Form Host { get { return host; } }
        private readonly Form host;
        private readonly DeviceClass cls;
        private readonly string revision;
        private bool? showDiagnostics;

        /// <summary>
        /// Exceptions on the window thread: the program logs them (Program.Main's ThreadException
        /// handler) and goes on; without a handler Mono's WinForms closes every window.
        /// </summary>
        public readonly List<Exception> ThreadExceptions = new List<Exception>();
        private readonly ThreadExceptionEventHandler onThreadException;

        private static FieldInfo _commField(string name)
        {
            return typeof(CommAPI).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
        }

        /// <param name="setup">changes the device's configuration before it is saved for the stand-in</param>
        /// <param name="revision">the application's revision text, else the class's first application</param>
        public DiagnosticsSession(DeviceClass pCls, Action<IDeviceApplication> setup = null, string revision = null)
        {
            cls = pCls;
            this.revision = revision;
            onThreadException = (o, e) => ThreadExceptions.Add(e.Exception);
            Application.ThreadException += onThreadException;
            ViewSystemScreensTests.UseProgramTypes();
            // Windows an earlier test left open would keep queueing their requests: they close
            // first, as at a new start of the program.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
            Application.DoEvents();
            _endThreads();
            host = new Form();
            host.ClientSize = new System.Drawing.Size(1000, 700);
            IntPtr h = host.Handle;
            new MFCInterconnect((t, v, m) => { });
            // CommAPI is static: a main window disposed without closing leaves its queue running,
            // and a later start keeps only the newest threads, so several queues would take this
            // window's jobs at once on one port. All of them end, as at the program's exit (those
            // no field holds within their loop's sleep), and CommAPI starts again for this window.
            _commField("doRun").SetValue(null, false);
            _endThreads();
            for (Stopwatch idle = Stopwatch.StartNew(); idle.ElapsedMilliseconds < 500; Thread.Sleep(5))
                Application.DoEvents();
            _commField("doRun").SetValue(null, true);
            CommAPI.Initialize(host, (t, v, m) => { });
            // Requests and polls of applications no longer shown.
            CommAPI.AbortAllPolls();
            ((System.Collections.IList)_commField("sharedPolls").GetValue(null)).Clear();
            try
            {
                StandIn = _startStandIn(setup);
                App = _connectAndRead();
                // The user's preference that puts Diagnostics in the device tree.
                showDiagnostics = BaseUserPreferences.ShowDiagnostics;
                BaseUserPreferences.ShowDiagnostics = true;
                Basket = new BasketDevice(App, "test", 150, 100, 100);
                Basket.Dock = DockStyle.Fill;
                host.Controls.Add(Basket);
                host.Show();
                Application.DoEvents();
                Basket.ContentsLoad();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Waits (pumping, in case one waits on this thread) until CommAPI's threads, when
        /// stopped, have ended.
        /// </summary>
        private static void _endThreads()
        {
            if ((bool)_commField("doRun").GetValue(null)) return;
            Stopwatch watch = Stopwatch.StartNew();
            foreach (string name in new[] { "queueThread", "timerThread" })
                for (Thread t = (Thread)_commField(name).GetValue(null); t != null && t.IsAlive && watch.ElapsedMilliseconds < Wait; Thread.Sleep(5))
                    Application.DoEvents();
        }

        /// <summary>The device tree's Diagnostics entry.</summary>
        public T OpenDiagnostics<T>() where T : DeskContent
        {
            T page = Assert.IsType<T>(Basket.ShowWindow(SectionCode.OS_Diagnostics));
            Application.DoEvents();
            return page;
        }

        /// <param name="state">what the page shows, told when no reply came</param>
        /// <param name="wait">milliseconds; a job of many requests takes longer than one reply</param>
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

        /// <summary>Reads the stand-in's memory, as a read request of the protocol.</summary>
        public byte[] Read(uint native, uint ofs, int count)
        {
            byte[] rq = _frame(10, native, ofs, count).Take(StandIn.Image.HeaderSize).ToArray();
            byte[] reply = StandIn.Image.Answer(rq, rq.Length);
            Assert.Equal(0, reply[1] & 0x80);
            return reply.Skip(StandIn.Image.HeaderSize).ToArray();
        }

        /// <summary>Sets the stand-in's memory, as a write request of the protocol.</summary>
        public void Write(uint native, uint ofs, byte[] data)
        {
            byte[] rq = _frame(9, native, ofs, data.Length).Take(StandIn.Image.HeaderSize).Concat(data).ToArray();
            Assert.Equal(0, StandIn.Image.Answer(rq, rq.Length)[1] & 0x80);
        }

        /// <summary>Pumps until the stand-in's memory holds the bytes.</summary>
        public void WaitForImage(uint native, uint ofs, byte[] expected)
        {
            Stopwatch watch = Stopwatch.StartNew();
            byte[] now;
            while (!(now = Read(native, ofs, expected.Length)).SequenceEqual(expected))
            {
                Assert.True(watch.ElapsedMilliseconds < Wait, string.Format("device memory {0}:{1:X} holds {2}, not {3}",
                    native, ofs, BitConverter.ToString(now), BitConverter.ToString(expected)));
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>A user's click on a control (check boxes toggle first, as a mouse click does).</summary>
        public static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        private static byte[] _frame(byte code, uint native, uint ofs, int count)
        {
            uint key = (native << 25) | ofs;
            return new byte[] { 1, code, (byte)(key >> 24), (byte)(key >> 16), (byte)(key >> 8), (byte)key, (byte)(count >> 8), (byte)count, 0 };
        }

        private StandIn _startStandIn(Action<IDeviceApplication> setup)
        {
            IDeviceApplication app = Service.ProductList
                .Where(d => d.DeviceLink != null && d.DeviceLink.Class == cls && (revision == null || d.ApplicationRevision == revision))
                .Select(d => Service.CreateApplication(d)).First(a => a != null);
            app.EndAppUpdate();
            setup?.Invoke(app);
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
            CommAPI.Execute(link, cls == DeviceClass.ClassE ? ClassE.Service.DiscoveryQuery : cls == DeviceClass.ClassC ? ClassC.Service.DiscoveryQuery : ClassF.Service.DiscoveryQuery, null, (c, list, o) =>
            {
                if (c == CommResponseCode.Success) disc = cls == DeviceClass.ClassE ? ClassE.Service.OnDiscoveryRead(list) : cls == DeviceClass.ClassC ? ClassC.Service.OnDiscoveryRead(list) : ClassF.Service.OnDiscoveryRead(list);
                read = true;
            });
            PumpUntil(() => read);
            Assert.NotNull(disc);

            IDeviceApplication iApp = Service.CreateApplication(disc);
            string error = "no reply";
            bool done = false;
            iApp.ConfigRead((a, msg, caption) => { error = msg; done = true; });
            PumpUntil(() => done);
            Assert.Null(error);
            return iApp;
        }

        public void Dispose()
        {
            try
            {
                CommAPI.Dispose();
                // As before the first window: a later window starts CommAPI again.
                _endThreads();
                _commField("doRun").SetValue(null, true);
                if (showDiagnostics != null) BaseUserPreferences.ShowDiagnostics = showDiagnostics.Value;
                host.Close();
                host.Dispose();
                Application.DoEvents();
            }
            finally
            {
                Application.ThreadException -= onThreadException;
                StandIn?.Stop();
            }
        }
    }
}
