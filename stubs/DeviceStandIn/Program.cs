// Stand-in for an analyzer (a class C, E or F device of this program), which is a device, not
// software to rebuild. It listens on 127.0.0.1 (TCP, port 9670 unless given; optionally a serial
// port such as a pty made by socat) and answers the program's own protocol (OSIApplicationLayer /
// LayerSession frames as CommAPI and the ClassC/ClassE/ClassF Service links build and check them) from
// the image of a device file the program saved, loaded through the device library. It also
// answers the program's network scan (UDP) with an Announce record.
//
//   mono DeviceStandIn.exe DEVICEFILE [--port 9670] [--udp 9670] [--address 127.0.0.1] [--serial /dev/pts/N]
using System;
using System.Threading;

namespace DeviceStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string file = null, address = "127.0.0.1", serial = null;
            int port = 9670, udpPort = 9670;

            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--udp": udpPort = int.Parse(args[++i]); break;
                    case "--address": address = args[++i]; break;
                    case "--serial": serial = args[++i]; break;
                    default: file = args[i]; break;
                }
            }

            if (file == null)
            {
                Console.Error.WriteLine("usage: DeviceStandIn DEVICEFILE [--port N] [--udp N] [--address A] [--serial NAME]");
                return 2;
            }

            DeviceImage image = DeviceImage.Load(file);
            using (StandIn standIn = new StandIn(image, address))
            {
                standIn.Start(port, udpPort, serial);
                Console.WriteLine("{0} ({1}) on {2}:{3} tcp, udp {4}{5}", image.App.DiscoveryInfo.ApplicationTitle,
                    image.KernelText, address, standIn.Port, standIn.UdpPort, serial != null ? ", serial " + serial : "");

                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
