/*
 * Chooses a port manager by port type: a serial manager for hardware, USB and other ports, a
 * Bluetooth manager, or an Ethernet manager at the address of the port's discovery record; every
 * other case, and any constructor exception, returns null.
 */
using System;
using Mibedor.Devices;
using Mibedor.Devices.Communications;

namespace Mibedor.ICE.MFC.Communications.IO
{
  /// <summary>
  /// Builds the port manager for a port description.
  /// </summary>
  static class IODeviceManager
  {
    public static IPortManager GetDeviceManager(PortDescription info, string options)
    {
      try
      {
        switch (info.PType)
        {
          case PortType.Hardware:
          case PortType.USB:
          case PortType.Other:
            return new Serial(info.Name, options);

          case PortType.BlueTooth:
            return new Bluetooth(info.Name, options);

          case PortType.Ethernet:
            // Only an Ethernet port tagged with a discovery record has an address; without one the
            // case falls through to null.
            if (info.Tag is DiscoveryTelegrams.Record)
            {
              DiscoveryTelegrams.Record r = info.Tag as DiscoveryTelegrams.Record;
              return new Ethernet(r.AssignedIPAddress, options);
            }
            break;

          default:
            break;
        }
      }
      catch (Exception e)
      {
        // The exception goes to the program, and null follows.
        Program.PostException(e, true);
      }
      return null;
    }
  }
}
