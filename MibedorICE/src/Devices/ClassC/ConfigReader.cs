using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Attributes;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Services;
using Mibedor.ICE.UserForms.Bases;

namespace Mibedor.ICE.Devices.ClassC
{
  /// <summary>
  /// Reads the unit's identity and then every configuration section, chaining each step from the
  /// previous response callback and reporting once through the completion callback.
  /// </summary>
  internal class ConfigReader
  {
    internal const int _msgErrTitle = 307;

    IDeviceApplication iApp;
    OnConfigActionComplete _callback;

    public ConfigReader(IDeviceApplication pIApp)
    {
      iApp = pIApp;
    }

    /// <summary>
    /// Kicks off a cycle of communications back and forth until complete, upon which it will call a completion action
    /// The entire action is performed synchronously interms of the message cycle
    /// </summary>
    /// <param name="callback">the call back on complete</param>
    public void Execute(OnConfigActionComplete callback)
    {
      //start the message cycles
      _callback = callback;
      // Identification is read first so the customer data and serial number are filled in before
      // any section is requested.
      CommAPI.Execute(iApp.Link, _devIdRead, null, _onAppDiscovery);
    }

    void _onAppDiscovery(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
    {
      if (code == CommAPI.ResponseCode.Success)
      {
        try
        {
          // The stream order follows _devIdRead: index 0 is the customer block, index 1 is the
          // device ID block.
          iApp.CustomerData.ReadCustomer(list[0].Stream);
          iApp.CustomerData.ReadSN(list[1].Stream);

          // read all configuration sections from the unit
          CommAPI.Read(iApp.Link, "Scanning Config.", DeviceCore.CreateKey(OSAccessCode.Device_Section_Counts, 0),
            44, _onReceiveCounts);
        }
        catch (Exception ex)
        {
          Program.PostException(ex, true);
          _callback(iApp, null, null);
        }
      }
      else _callback(iApp, Language.Name(308, iApp), Language.Name(_msgErrTitle, iApp));
    }

    void _onReceiveCounts(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
    {
      if (code == CommAPI.ResponseCode.Success)
      {
        // figure out configuration sections
        List<CommAPI.IOTask> list = new List<CommAPI.IOTask>();
        IDeviceSection[] aSections;

        // The counts response holds 22 consecutive UInt16 sizes, one per section, so the loop
        // bound must match the 22 byte-pairs (44 bytes) requested above.
        for (int i = 0; i < 22; i++)
        {
          try
          {
            // access section variable
            OSAccessCode code0 = (OSAccessCode)((int)i + 10);
            var iVar = iApp.CreateVariableAttribute((uint)code0, 0, edbDataTypeCode.Invalid);

            // read message size from section count
            ushort size = Serialization.ReadUInt16(stream);
            IDeviceSection iSec = (IDeviceSection)iApp[iVar];

            // queue up task
            if (iSec != null)
            {
              // The user archives section is read with at least six entries even when the unit
              // reports fewer.
              if (iSec.SectionID == SectionCode.Setup_Archives_User) // special case here to make sure we get six default max
                if (size < 6)
                  size = 6;
              ushort devSize = iSec.AccessSize(size);
              if (devSize > 0)
              {                
                // A section reported with a zero access size is skipped rather than read as empty.
                list.Add(new CommAPI.IOTask(iSec.ToString(), iSec.BaseKey, iSec.AccessSize(size), iSec.NativeCode));

                // special case for calibration table(s)
                if (iSec.SectionID == SectionCode.Setup_Calibration_Tables)
                {
                  // The second frequency column of the calibration table is read with the same
                  // size as the table itself.
                  var attr = iApp.CreateVariableAttribute((uint)OSAccessCode.Setup_Calibration_Col_2_Freqs, 0, edbDataTypeCode.Invalid);
                  iSec = (IDeviceSection)iApp[attr];
                  if (iSec != null)
                    list.Add(new CommAPI.IOTask(iSec.ToString(), iSec.BaseKey, iSec.AccessSize(size), iSec.NativeCode));
                }
              }
            }
          }
          catch (Exception ex)
          {
            Program.PostException(ex, true);
            // On a failure the loop stops and the callback is still raised, with no message, so
            // the caller is not left waiting.
            _callback(iApp, null, null);
            return;
          }
        }

        // read all custom calculations
        aSections = iApp.ToArray();
        // Configuration sections not covered by the counts are added once each, sized from their
        // bit size; for example, 96 bits gives 12 bytes. The linear search avoids duplicating a
        // code already queued.
        foreach (IDeviceSection iSec in aSections)
        {
          if (iSec.Classification == SectionClass.Configuration)
          {
            int ii;
            for (ii = 0; ii < list.Count; ii++)
              if (list[ii].Code == iSec.NativeCode)
                break;
            if (ii >= list.Count)
            {
              list.Add(new CommAPI.IOTask(iSec.ToString(), iSec.BaseKey, (ushort)(iSec.BitSize >> 3), iSec.NativeCode));
            }
          }
        }

        // only do this if there are any calcs to be updated
        if (list.Count > 0)
          CommAPI.Execute(iApp.Link, list, null, _onCfgReturned);
        else _callback(iApp, null, null);
      }
      else _callback(null, Language.Name(308, iApp), Language.Name((int)_msgErrTitle, iApp));
    }

    void _onCfgReturned(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
    {
      if (code == CommAPI.ResponseCode.Success)
      {
        // Unpacking is wrapped in Begin/EndAppUpdate so the application sees the whole batch as
        // one update.
        iApp.BeginAppUpdate();
        // unpack the variables obtained
        for (int i = 0; i < list.Length; i++)
        {
          OSAccessCode code0 = (OSAccessCode)list[i].Code;
          var iVar = iApp.CreateVariableAttribute((uint)code0, 0, edbDataTypeCode.Invalid);
          var isec = iApp[iVar];
          isec.Read(list[i].Stream);
        }
        iApp.EndAppUpdate();

        // finish the message cycle and return the information
        _callback(iApp, null, null);
      }
      else _callback(null, Language.Name((int)308, iApp), Language.Name(_msgErrTitle, iApp));
    }

    /// <summary>
    /// A separate message cycle for reading the device identification
    /// </summary>
    static CommAPI.IOTask[] _devIdRead =
    {
      new CommAPI.IOTask("Reading Customer", DeviceCore.CreateKey(OSAccessCode.Device_Customer_Info, 0), 512, 2u),
      new CommAPI.IOTask("Reading Device ID", DeviceCore.CreateKey(OSAccessCode.HW_On_Board_CalCode, 0), 10, 3u),
    };
  }
}
