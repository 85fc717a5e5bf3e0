using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Mibedor.Devices.Communications;
using Record = Mibedor.Devices.Communications.DiscoveryTelegrams.Record;

namespace Mibedor.ICE.MFC.Services
{
    /// <summary>
    /// The network scan: a discovery Request record goes out over UDP and every Announce record
    /// that comes back is added to the scanned list.
    /// </summary>
    internal static partial class NetDiscovery
    {
        /// <summary>
        /// UDP port the scan sends to and the address it sends to (a broadcast address, or one
        /// device). Both are settings: the text file netscan.config beside the program, kept as
        /// DesktopGC.config keeps its settings, one value a line: the port, then the address.
        /// Without the file the scan asks 127.0.0.1 on port 9670.
        /// </summary>
        internal static int ScanPort = 9670;
        internal static string ScanAddress = "127.0.0.1";

        /// <summary>How long the scan listens for announcements, in milliseconds.</summary>
        internal static int ScanListenTime = 2000;

        private static string scanSettingsFilePath { get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "netscan.config"); } }

        /// <summary>
        /// Starts a scan on a worker thread; the callback runs on that thread for each device that
        /// answers, after its record has been added to the list.
        /// </summary>
        public static void ScanForDevices(ScanNetComplete callback)
        {
            _readScanSettings();

            Thread scan = new Thread(() => _scan(callback));
            scan.IsBackground = true;
            scan.Name = "Network scan";
            scan.Start();
        }

        private static void _readScanSettings()
        {
            try
            {
                if (File.Exists(scanSettingsFilePath))
                {
                    string[] lines = File.ReadAllLines(scanSettingsFilePath);
                    if (lines.Length > 0) ScanPort = int.Parse(lines[0].Trim());
                    if (lines.Length > 1) ScanAddress = lines[1].Trim();
                }
            }
            catch (Exception ex) { Program.PostException(ex); }
        }

        private static void _scan(ScanNetComplete callback)
        {
            try
            {
                using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
                {
                    udp.EnableBroadcast = true;

                    Record request = new Record(Record.Origin.Unknown);
                    request.MsgType = DiscoveryTelegrams.MessageType.Request;
                    byte[] telegram = request.ToArray();
                    udp.Send(telegram, telegram.Length, new IPEndPoint(IPAddress.Parse(ScanAddress), ScanPort));

                    Stopwatch watch = Stopwatch.StartNew();
                    while (watch.ElapsedMilliseconds < ScanListenTime)
                    {
                        // Each wait ends at the end of the listening time at the latest.
                        if (!udp.Client.Poll((int)Math.Max(1, ScanListenTime - watch.ElapsedMilliseconds) * 1000, SelectMode.SelectRead))
                            break;

                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        byte[] buffer = udp.Receive(ref from);
                        if (buffer.Length < Record.Size)
                            continue;

                        Record rec = new Record(Record.Origin.Device, buffer);
                        if (rec.MsgType != DiscoveryTelegrams.MessageType.Announce || !rec.IsValidGuid)
                            continue;

                        if (discoveries != null)
                            discoveries.AddDiscovery(rec);
                        callback?.Invoke();
                    }
                }
            }
            catch (Exception ex) { Program.PostException(ex); }
        }
    }
}
