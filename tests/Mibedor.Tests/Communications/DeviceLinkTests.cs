/*
 * Drives the program's Ethernet link end to end: CommAPI.PortOpen, TestForDevice for the link, a
 * discovery query, Service.CreateApplication, then ConfigRead or a write. It runs against a
 * StandIn serving a device file the test saved itself, and against a Peer that answers raw
 * requests as each test's handler says. xUnit builds a new instance for each test, so the
 * constructor and Dispose give every test its own window and CommAPI queue. Each asynchronous call
 * is wrapped in _waitFor, which pumps the window's messages until the callback fires or Wait runs
 * out. Open ports are closed with CommAPI.PortClose at the end of a test or in Peer.Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DeviceStandIn;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Services;
using Xunit;
using ClassE = Mibedor.Devices.Hardware.ClassE;
using ClassF = Mibedor.Devices.Hardware.ClassF;
using Record = Mibedor.Devices.Communications.DiscoveryTelegrams.Record;

namespace Mibedor.Tests.Communications
{
    /// <summary>
    /// The program's link to an analyzer (CommAPI, the port managers and the device library's
    /// readers and writers) against the device stand-in on a free loopback port, and the reply
    /// rules the link rests on against a bare TCP peer.
    /// </summary>
    public class DeviceLinkTests : IDisposable
    {
        /// <summary>
        /// Twenty seconds in milliseconds: the bound on every _waitFor, on the clock poll loop and
        /// on the no-response read.
        /// </summary>
        private const int Wait = 20000;

        #region Jobs against the stand-in

        /// <summary>
        /// Runs once for each device class, through the class E and class F services.
        /// </summary>
        [Theory]
        [InlineData(DeviceClass.ClassE)]
        [InlineData(DeviceClass.ClassF)]
        public void ConnectReadsTheConfigurationOfTheDevice(DeviceClass cls)
        {
            using (StandIn standIn = _startStandIn(cls))
            {
                IDeviceApplication iApp = _connectAndRead(standIn, cls);

                // The StandIn's own image of the application, the device side of the comparison.
                IDeviceApplication device = standIn.Image.App;
                // 7 is the hour _startStandIn put in the saved file, not the value of a new
                // application, so a match shows the configuration came from the device.
                Assert.Equal(7, _rolloverHour(iApp));
                // Each configuration section is compared by its serialized bytes, with the
                // device's section looked up by the same NativeCode.
                foreach (IDeviceSection iSec in iApp.ToArray().Where(s => s.Classification == SectionClass.Configuration))
                    Assert.Equal(_bytes(device[iSec.NativeCode]), _bytes(iSec));
                CommAPI.PortClose();
            }
        }

        [Theory]
        [InlineData(DeviceClass.ClassE)]
        [InlineData(DeviceClass.ClassF)]
        public void WrittenConfigurationIsReadBack(DeviceClass cls)
        {
            using (StandIn standIn = _startStandIn(cls))
            {
                IDeviceApplication iApp = _connectAndRead(standIn, cls);
                // The new hour is changed only in the local copy; ConfigWrite below sends it to
                // the device.
                _rolloverHour(iApp, 9);

                // The callback passes a null message on success. Starting from a non-null text
                // means a callback that never assigns still fails the check.
                string error = "no reply";
                _waitFor(done => iApp.ConfigWrite((app, msg, caption) => { error = msg; done(); }));
                Assert.Null(error);

                // Customer name and description, as the customer dialog writes them.
                CommResponseCode code = CommResponseCode.Unknown;
                // WriteCustomerInfo reports its result by response code rather than by message.
                _waitFor(done => iApp.WriteCustomerInfo(Customer.CreateCustomerInfo("Plant 7", "Line A"), (c, s, o) => { code = c; done(); }));
                Assert.Equal(CommResponseCode.Success, code);

                // A second full connect builds a new application from the device's replies, so the
                // checks below see only what the device stored.
                IDeviceApplication again = _connectAndRead(standIn, cls);
                Assert.Equal(9, _rolloverHour(again));
                Assert.Equal("Plant 7", again.CustomerData.Name);
                Assert.Equal("Line A", again.CustomerData.Desc);
                foreach (IDeviceSection iSec in iApp.ToArray().Where(s => s.Classification == SectionClass.Configuration))
                    Assert.Equal(_bytes(iSec), _bytes(again[iSec.NativeCode]));
                CommAPI.PortClose();
            }
        }

        [Fact]
        public void ClockSyncSetsTheDeviceClock()
        {
            using (StandIn standIn = _startStandIn())
            {
                IDeviceApplication iApp = _connectAndRead(standIn);
                DateTime set = new DateTime(2031, 5, 6, 7, 8, 9);

                // No callback is given, so the result can be seen only by reading the clock back.
                iApp.SyncClock(set);
                // The clock is addressed by a key built from the access code and index 0, and 8
                // bytes are read from it.
                uint key = ClassE.DeviceCore.CreateKey(ClassE.OSAccessCode.HW_On_Board_RTC, 0);
                byte[] rtc = null;
                // The loop ends when byte 6 holds 31, the year within the century, or when Wait
                // runs out.
                Stopwatch watch = Stopwatch.StartNew();
                // The sync is queued; the clock is read until it shows the new date (bounded).
                while (watch.ElapsedMilliseconds < Wait && (rtc == null || rtc[6] != 31))
                    rtc = _read(iApp.Link, key, 8);

                // Bytes 5, 4 and 6 of the clock read are compared with the month, day and year
                // within the century that were set.
                Assert.Equal(new byte[] { 5, 6, 31 }, new[] { rtc[5], rtc[4], rtc[6] });
                CommAPI.PortClose();
            }
        }

        [Fact]
        public void NetworkScanFindsTheStandIn()
        {
            using (StandIn standIn = _startStandIn())
            {
                // Initialize runs first, and the port and address are set after it, so the scan
                // goes only to the StandIn's UDP port on loopback.
                NetDiscovery.Initialize();
                NetDiscovery.ScanPort = standIn.UdpPort;
                NetDiscovery.ScanAddress = "127.0.0.1";

                // ScanForDevices finishes by calling the given action, which ends the wait.
                _waitFor(done => NetDiscovery.ScanForDevices(() => done()));

                DiscoveryTelegrams list = NetDiscovery.GetDiscoveries();
                // The expected MAC is the first six bytes of BoardUID in reverse order, as
                // uppercase hex with no separators: bytes 01 02 03 04 05 06 give "060504030201".
                string mac = string.Concat(standIn.Image.BoardUID.Take(6).Reverse().Select(b => b.ToString("X2")));
                // Single fails if the StandIn's record is missing or listed twice.
                Record found = Enumerable.Range(0, list.Length).Select(i => list[i]).Single(r => r.MACAddress == mac);
                Assert.Equal("127.0.0.1", found.AssignedIPAddress);
                // This record was created from a reply, unlike the user-entered records of the
                // next test.
                Assert.Equal(Record.Origin.Device, found.CreatedBy);
            }
        }

        /// <summary>User-entered records all have a zero MAC; the one picked stays selected.</summary>
        [Fact]
        public void SelectingTheSecondUserRecordSelectsIt()
        {
            // Each record is written as exactly Record.Size bytes, the layout DiscoveryTelegrams
            // reads back. The stream is rewound before it is read.
            MemoryStream users = new MemoryStream();
            foreach (string ip in new[] { "10.0.0.5", "10.0.0.6" })
                users.Write(new Record(Record.Origin.User) { FixedIPAddress = ip }.ToArray(), 0, Record.Size);
            users.Position = 0;
            DiscoveryTelegrams list = new DiscoveryTelegrams(null, users);

            // The two records share the zero MAC and differ only in IP, so Assert.Same checks that
            // the selection holds this very instance.
            list.Selected = list[1];

            Assert.Same(list[1], list.Selected);
        }

        #endregion

        #region Reply rules

        [Fact]
        public void ReplyWithTheErrorBitFailsTheRead()
        {
            // Byte 1 of the request gets its 0x80 bit set, and only the 9-byte header comes back
            // with no data; the link must report ErrorFunction.
            using (Peer peer = new Peer(rq => { rq[1] |= 0x80; return new[] { rq.Take(9).ToArray() }; }))
            {
                IDeviceCommLink link = peer.Open();
                Assert.Equal(CommResponseCode.ErrorFunction, _readCode(link, 0x20000000, 16));
            }
        }

        [Fact]
        public void ReplyWithAnotherPacketIdIsSkippedForTheNextOne()
        {
            // A stale reply (the previous packet id) comes first, then the one for this request.
            using (Peer peer = new Peer(rq =>
            {
                // Byte 8 is the packet id; one less gives the previous request's id. The stale
                // reply's 0xEE data must not reach the caller.
                byte[] stale = _reply(rq, 0xEE); stale[8]--;
                return new[] { stale, _reply(rq, 0x11) };
            }))
            {
                IDeviceCommLink link = peer.Open();
                // All 16 bytes must be 0x11, from the second reply, which is sent 100 ms after the
                // stale one.
                Assert.Equal(Enumerable.Repeat((byte)0x11, 16).ToArray(), _read(link, 0x20000000, 16));
            }
        }

        [Fact]
        public void LongReadIsSplitIntoPacketsWithTheKeyAdvancing()
        {
            List<Tuple<uint, int>> asked = new List<Tuple<uint, int>>();
            using (Peer peer = new Peer(rq =>
            {
                // The request carries the key big-endian in bytes 2 to 5 and the byte count in
                // bytes 6 and 7. The list is locked because the handler runs on the peer's thread.
                lock (asked) asked.Add(Tuple.Create(((uint)rq[2] << 24) | ((uint)rq[3] << 16) | ((uint)rq[4] << 8) | rq[5], (rq[6] << 8) | rq[7]));
                return new[] { _reply(rq, 0x5A) };
            }))
            {
                IDeviceCommLink link = peer.Open();
                Assert.Equal(600, _read(link, 0x20000000, 600).Length);
                // At most 256 bytes go in one packet, and the key advances by the bytes already
                // asked for: 600 = 256 + 256 + 88, at offsets 0, 0x100 and 0x200.
                Assert.Equal(new[] { Tuple.Create(0x20000000u, 256), Tuple.Create(0x20000100u, 256), Tuple.Create(0x20000200u, 88) }, asked);
            }
        }

        [Fact]
        public void ReadGivesNoResponseWhenNothingAnswers()
        {
            // The handler returns no replies, so the read must end by the link's own timeout,
            // which has to come before Wait.
            using (Peer peer = new Peer(rq => new byte[0][]))
            {
                IDeviceCommLink link = peer.Open();
                Stopwatch watch = Stopwatch.StartNew();
                Assert.Equal(CommResponseCode.NoResponse, _readCode(link, 0x20000000, 16));
                Assert.True(watch.ElapsedMilliseconds < Wait);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The window given to CommAPI.Initialize; it is disposed last in Dispose.
        /// </summary>
        private readonly Form form;

        /// <summary>
        /// The program's link as the main window sets it up: the interconnect and CommAPI's queue,
        /// whose callbacks run on the window's thread, the test's own, pumped while a test waits.
        /// </summary>
        public DeviceLinkTests()
        {
            // A main window closed by an earlier test disposed CommAPI, as the program does at exit,
            // but kept the core-data polls its pages registered: a new start has none.
            typeof(CommAPI).GetField("doRun", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            ((System.Collections.IList)typeof(CommAPI).GetField("sharedPolls", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            form = new Form();
            // Reading Handle creates the window handle now, on the test thread, so calls
            // marshalled to the form can be dispatched by Application.DoEvents in _waitFor.
            IntPtr h = form.Handle;
            // Created before CommAPI.Initialize. The instance is not kept here, and its reporting
            // callback does nothing.
            new MFCInterconnect((t, v, m) => { });
            // Also given a do-nothing reporting callback. The reflection resets above run first,
            // so the new queue starts running with no old polls.
            CommAPI.Initialize(form, (t, v, m) => { });
        }

        /// <summary>Ends the link's threads and the window, as the main window does when it closes.</summary>
        public void Dispose()
        {
            // The try/finally disposes the form even if CommAPI.Dispose throws.
            try { CommAPI.Dispose(); }
            finally { form.Dispose(); }
        }

        /// <summary>
        /// A device file saved by the program for the first application of the class (set up
        /// otherwise than new: another rollover hour, and an I/O card on class F), served by a stand-in.
        /// </summary>
        private static StandIn _startStandIn(DeviceClass cls = DeviceClass.ClassE)
        {
            // Takes the first product of the class that has a device link and for which
            // CreateApplication gives an application; First throws if there is none.
            IDeviceApplication app = Service.ProductList
                .Where(d => d.DeviceLink != null && d.DeviceLink.Class == cls)
                .Select(d => Service.CreateApplication(d)).First(a => a != null);
            app.EndAppUpdate();
            _rolloverHour(app, 7);
            // Class F also gets a valve driver I/O card, so its I/O channel section differs from a
            // new one.
            if (cls == DeviceClass.ClassF)
                ((IAcanthaIOCards)app[SectionCode.Setup_IOChannels]).AddCard(edbCardType.ValveDriver);
            // A GUID in the temp name keeps repeated runs from sharing a file. The file is deleted
            // as soon as DeviceImage.Load has returned.
            string path = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N") + ".device");
            Assert.True(FileSystem.Write(path, app));

            StandIn standIn = new StandIn(DeviceImage.Load(path), "127.0.0.1");
            File.Delete(path);
            // The ports actually served are read back later through Port and UdpPort.
            standIn.Start(0, 0, null);
            return standIn;
        }

        /// <summary>Add Connection with 127.0.0.1, Connect, find the kernel and application, read the configuration.</summary>
        private static IDeviceApplication _connectAndRead(StandIn standIn, DeviceClass cls = DeviceClass.ClassE)
        {
            // A user-entered record with loopback as both the assigned and the fixed address; the
            // StandIn's TCP port is passed as text.
            Record rec = new Record(Record.Origin.User);
            rec.AssignedIPAddress = "127.0.0.1";
            rec.FixedIPAddress = "127.0.0.1";
            Assert.Equal(CommPortError.None, CommAPI.PortOpen(new PortDescription(rec.ToString(), PortType.Ethernet, rec), standIn.Port.ToString()));

            IDeviceCommLink link = null;
            _waitFor(done => CommAPI.TestForDevice(l => { link = l; done(); }));
            // The class the device reports must match the one being served.
            Assert.Equal(cls, link.Class);

            Discovery disc = null;
            // Each class has its own discovery query and parser, and disc stays null unless the
            // reply was a success.
            _waitFor(done => CommAPI.Execute(link, cls == DeviceClass.ClassE ? ClassE.Service.DiscoveryQuery : ClassF.Service.DiscoveryQuery, null, (c, list, o) =>
            {
                if (c == CommResponseCode.Success) disc = cls == DeviceClass.ClassE ? ClassE.Service.OnDiscoveryRead(list) : ClassF.Service.OnDiscoveryRead(list);
                done();
            }));
            Assert.NotNull(disc);

            IDeviceApplication iApp = Service.CreateApplication(disc);
            string error = "no reply";
            IDeviceApplication read = null;
            // ConfigRead's callback gives the application read, a message and a caption; success
            // means a null message and the same instance.
            _waitFor(done => iApp.ConfigRead((app, msg, caption) => { read = app; error = msg; done(); }));
            Assert.Null(error);
            Assert.Same(iApp, read);
            return iApp;
        }

        /// <summary>
        /// start receives a done action to call from the callback. The loop pumps window messages
        /// every 5 ms so callbacks dispatched to this thread can run, and the assertion fails once
        /// Wait has passed.
        /// </summary>
        private static void _waitFor(Action<Action> start)
        {
            bool finished = false;
            start(() => finished = true);
            Stopwatch watch = Stopwatch.StartNew();
            while (!finished)
            {
                Assert.True(watch.ElapsedMilliseconds < Wait, "no reply within the test's wait");
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Returns the bytes read on Success and null on any other code; the callback's stream is
        /// taken as a MemoryStream.
        /// </summary>
        private static byte[] _read(IDeviceCommLink link, uint key, ushort count)
        {
            byte[] data = null;
            _waitFor(done => CommAPI.Read(link, "test", key, count, (c, s, o) =>
            {
                data = c == CommResponseCode.Success ? ((MemoryStream)s).ToArray() : null;
                done();
            }));
            return data;
        }

        /// <summary>
        /// The same read as _read, keeping only the response code.
        /// </summary>
        private static CommResponseCode _readCode(IDeviceCommLink link, uint key, ushort count)
        {
            CommResponseCode code = CommResponseCode.Unknown;
            _waitFor(done => CommAPI.Read(link, "test", key, count, (c, s, o) => { code = c; done(); }));
            return code;
        }

        /// <summary>The rollover hour of the application parameters, set first when a value is given.</summary>
        private static byte _rolloverHour(IDeviceApplication iApp, byte? value = null)
        {
            // The section implements either IParametersHybrid or ClassF.HybridX.Parameters, and
            // whichever cast succeeds is used for both set and get. The hour is read after any
            // set.
            IDeviceSection iSec = iApp[SectionCode.Setup_Application];
            IParametersHybrid e = iSec as IParametersHybrid;
            ClassF.HybridX.Parameters f = iSec as ClassF.HybridX.Parameters;
            if (value != null)
            {
                if (e != null) e.RolloverHour = value.Value;
                else f.RolloverHour = value.Value;
            }
            return e != null ? e.RolloverHour : f.RolloverHour;
        }

        private static byte[] _bytes(IDeviceSection iSec)
        {
            // The section's serialized form, compared byte for byte between the program's copy and
            // the device's.
            MemoryStream ms = new MemoryStream();
            iSec.Write(ms);
            return ms.ToArray();
        }

        /// <summary>The header echo and count bytes of the given value.</summary>
        private static byte[] _reply(byte[] rq, byte value)
        {
            // The count is read big-endian from bytes 6 and 7: 0x01 0x00 asks for 256 bytes, all
            // equal to value, after the 9 echoed header bytes.
            int count = (rq[6] << 8) | rq[7];
            return rq.Take(9).Concat(Enumerable.Repeat(value, count)).ToArray();
        }

        /// <summary>
        /// A bare TCP peer on a free loopback port: each request gets the replies the handler
        /// gives, each in its own write, 100 ms apart.
        /// </summary>
        private class Peer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free port, which Open reads back.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Written by Dispose on the test thread and read by the peer thread.
            /// </summary>
            private volatile bool running = true;

            public Peer(Func<byte[], byte[][]> handler)
            {
                listener.Start();
                // Serves one client only, and each Read is handled as one request. The thread ends
                // when the client closes (Read returns 0) or on any exception, such as Accept
                // failing when the listener stops.
                Thread t = new Thread(() =>
                {
                    try
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        {
                            NetworkStream s = client.GetStream();
                            byte[] buffer = new byte[4096];
                            while (running)
                            {
                                int n = s.Read(buffer, 0, buffer.Length);
                                if (n <= 0) break;
                                foreach (byte[] reply in handler(buffer.Take(n).ToArray()))
                                {
                                    s.Write(reply, 0, reply.Length);
                                    Thread.Sleep(100);
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                });
                // A background thread, so a peer still blocked in Accept or Read does not keep the
                // test process alive.
                t.IsBackground = true;
                t.Start();
            }

            public IDeviceCommLink Open()
            {
                Record rec = new Record(Record.Origin.User);
                rec.AssignedIPAddress = "127.0.0.1";
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                Assert.Equal(CommPortError.None, CommAPI.PortOpen(new PortDescription(rec.ToString(), PortType.Ethernet, rec), port.ToString()));
                // The link is built from a kernel identification text rather than found with
                // TestForDevice, so the handler has to answer only the test's own reads.
                return ClassE.Service.TryGetDeviceLink(ClassE.Service.deviceKernelTextID + "5.0.0<Peer>");
            }

            public void Dispose()
            {
                // The flag is cleared first, then the port is closed, then the listener is
                // stopped.
                running = false;
                CommAPI.PortClose();
                listener.Stop();
            }
        }

        #endregion
    }
}
