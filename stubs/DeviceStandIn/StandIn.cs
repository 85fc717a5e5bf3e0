using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Record = Mibedor.Devices.Communications.DiscoveryTelegrams.Record;

namespace DeviceStandIn
{
    /// <summary>
    /// The stand-in analyzer on the wire: TCP on the given address and port (one reply per
    /// request, sent in one write, as the program's Ethernet port reads it), optionally a serial
    /// port (a pty made by socat), and the UDP answer to the network scan.
    /// </summary>
    public class StandIn : IDisposable
    {
        /// <summary>Quiet time that ends a request, as the program's session layer ends a reply.</summary>
        public const int FrameGap = 20;

        private readonly DeviceImage image;
        private readonly IPAddress address;
        private TcpListener listener;
        private UdpClient udp;
        private SerialPort serial;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private volatile bool running;

        public StandIn(DeviceImage pImage, string pAddress)
        {
            image = pImage;
            address = IPAddress.Parse(pAddress);
        }

        public DeviceImage Image { get { return image; } }

        /// <summary>The TCP port listened on (the one the system gave when started with 0).</summary>
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }
        public int UdpPort { get { return udp != null ? ((IPEndPoint)udp.Client.LocalEndPoint).Port : 0; } }

        public void Start(int tcpPort, int udpPort, string serialName)
        {
            running = true;
            listener = new TcpListener(address, tcpPort);
            listener.Start();
            _thread("Stand-in TCP", _acceptLoop);

            if (udpPort >= 0)
            {
                udp = new UdpClient(new IPEndPoint(address, udpPort));
                _thread("Stand-in UDP", _announceLoop);
            }

            if (!string.IsNullOrEmpty(serialName))
            {
                serial = new SerialPort(serialName, 115200, Parity.None, 8, StopBits.One);
                serial.Open();
                _thread("Stand-in serial", () => _serve(serial.BaseStream, () => serial.BytesToRead));
            }
        }

        public void Stop()
        {
            running = false;
            try { listener?.Stop(); } catch { }
            try { udp?.Close(); } catch { }
            try { serial?.Close(); } catch { }
            lock (clients)
            {
                foreach (TcpClient c in clients)
                    try { c.Close(); } catch { }
                clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private static void _thread(string name, ThreadStart start)
        {
            Thread t = new Thread(start);
            t.IsBackground = true;
            t.Name = name;
            t.Start();
        }

        private void _acceptLoop()
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch { break; }
                client.NoDelay = true;
                lock (clients) clients.Add(client);
                _thread("Stand-in connection", () =>
                {
                    try { _serve(client.GetStream(), () => client.Available); }
                    finally
                    {
                        lock (clients) clients.Remove(client);
                        client.Close();
                    }
                });
            }
        }

        /// <summary>
        /// Reads one request at a time: the bytes that come in until the line is quiet for
        /// FrameGap ms (or, for a write, until its data is complete), then sends the reply.
        /// </summary>
        private void _serve(Stream stream, Func<int> available)
        {
            byte[] buffer = new byte[0x10000 + 16];
            try
            {
                while (running)
                {
                    int n = stream.Read(buffer, 0, buffer.Length);
                    if (n <= 0)
                        break;

                    Stopwatch quiet = Stopwatch.StartNew();
                    while (n < buffer.Length)
                    {
                        int need = (n >= 8 && buffer[1] == 9) ? image.HeaderSize + ((buffer[6] << 8) | buffer[7]) : 0;
                        if (need > 0 && n >= need)
                            break;
                        if (available() > 0)
                        {
                            n += stream.Read(buffer, n, Math.Min(available(), buffer.Length - n));
                            quiet.Restart();
                            continue;
                        }
                        if (quiet.ElapsedMilliseconds >= (need > 0 ? 1000 : FrameGap))
                            break;
                        Thread.Sleep(2);
                    }

                    byte[] reply = image.Answer(buffer, n);
                    if (reply != null)
                        stream.Write(reply, 0, reply.Length);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Answers a discovery Request with an Announce record of this device: its address, the
        /// board UID as MAC and the customer name as device name.
        /// </summary>
        private void _announceLoop()
        {
            while (running)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] rq;
                try { rq = udp.Receive(ref from); }
                catch { break; }
                if (rq.Length < Record.Size)
                    continue;
                Record request = new Record(Record.Origin.Unknown, rq);
                if (request.MsgType != DiscoveryTelegrams.MessageType.Request || !request.IsValidGuid)
                    continue;

                byte[] announce = _announcement();
                try { udp.Send(announce, announce.Length, from); }
                catch { }
            }
        }

        private byte[] _announcement()
        {
            Record rec = new Record(Record.Origin.Device);
            rec.MsgType = DiscoveryTelegrams.MessageType.Announce;
            rec.AssignedIPAddress = address.ToString();
            rec.FixedIPAddress = address.ToString();
            rec.IPMask = "255.0.0.0";
            rec.HostName = "standin";
            string name = image.CustomerName;
            rec.DeviceName = string.IsNullOrEmpty(name) ? image.App.DiscoveryInfo.ApplicationTitle : name;

            byte[] telegram = rec.ToArray();
            // xid (new card) first, the MAC at byte 6.
            BitConverter.GetBytes(0xCA592464u).CopyTo(telegram, 0);
            Array.Copy(image.BoardUID, 0, telegram, 6, 6);
            return telegram;
        }
    }
}
