using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Attributes;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Services;
using Mibedor.ICE.UserForms;
using Mibedor.ICE.UserForms.Bases;

namespace Mibedor.ICE.Devices.ClassC
{
  /// <summary>
  /// Writes every configuration section back to the unit, but only after checking that the unit
  /// matches the application's class and model.
  /// </summary>
  internal class ConfigWriter
  {
    IDeviceApplication iApp;
    OnConfigActionComplete _callback;
    MemoryStream stream = new MemoryStream();

    public ConfigWriter(IDeviceApplication pIApp)
    {
      iApp = pIApp;
    }

    /// <summary>
    /// Kicks off a cycle of communications back and forth until complete, upon which it will call a completion action
    /// The entire action is performed synchronously in terms of the message cycle
    /// </summary>
    /// <param name="callback">the call back on complete</param>
    public void Execute(OnConfigActionComplete callback)
    {
      //start the message cycles
      _callback = callback;
      CommAPI.Execute(iApp.Link, _devIdRead, null, _onAppDiscovery);
    }

    void _onAppDiscovery(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
    {
      if (code == CommAPI.ResponseCode.Success)
      {
        // must be same class and application mask
        Guid guid = Serialization.ReadGuid(list[0].Stream);
        // The identification block is a GUID followed by a 32-character title, 48 bytes in total
        // to match the read size.
        char[] title = Serialization.ReadChars(list[0].Stream, 32);

        Discovery discovery = new Discovery(list[0].Link, guid, title);
        // make sure this is the correct class and model
        if (!iApp.DiscoveryInfo.Equals(discovery))
        {
          // A mismatch ends the cycle before anything is written to the unit.
          _callback(null, "Device Type does not support Configuration", Language.Name(ConfigReader._msgErrTitle, iApp));
          return;
        }
        else
        {
          // reset the power on as PGM 
          stream.SetLength(0);
          uint vkey0 = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
          // This request is sent without a completion callback, so the section writes below are
          // queued without waiting for its reply.
          Serialization.Write(19513365u, stream);
          CommAPI.Write(iApp.Link, "Resetting IAP", vkey0, stream, null);

          // prepare list of configuration calculation
          List<CommAPI.IOTask> list0 = new List<CommAPI.IOTask>();
          IDeviceSection[] aSections = iApp.ToArray();
          foreach (IDeviceSection iSec in aSections)
          {
            if (Constants.IsConfiguration((OSAccessCode)iSec.NativeCode))
            {
              // Calibration tables are written only when the user preference allows table upload.
              if (iSec.SectionID == SectionCode.Archive_Calibration_Tables) // special case only if preferences
              {
                if (UserPreferences.CalTableUpload)
                  list0.Add(_buildTask(iSec));
              }
              else list0.Add(_buildTask(iSec));
            }
          }

          // write the updates to the target device
          CommAPI.Execute(iApp.Link, list0, null, _onCfgWritten);
        }
      }
      else _callback(null, Language.Name(308, iApp), Language.Name(ConfigReader._msgErrTitle, iApp));
    }

    void _onCfgWritten(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
    {
      if (code == CommAPI.ResponseCode.Success)
      {
        // write the updates to the target device
        uint vkey0 = DeviceCore.CreateKey(OSAccessCode.OS_Force_Flash, 0);
        stream.SetLength(0);
        // Once all sections are written, the same value is sent to the force-flash code; the cycle
        // completes only when this write returns.
        Serialization.Write(19513365u, stream);
        CommAPI.Write(iApp.Link, "Resetting Parameters", vkey0, stream, _onWriteComplete);
      }
      else _callback(null, Language.Name(308, iApp), Language.Name(ConfigReader._msgErrTitle, iApp));
    }

    /// <summary>
    /// The completion callback runs whatever the response code was.
    /// </summary>
    void _onWriteComplete(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
    {
      // call the termination callback with the current state
      _callback(iApp, null, null);
    }

    /// <summary>
    /// A separate message cycle for reading the device identification
    /// </summary>

    static CommAPI.IOTask[] _devIdRead =
    {
      new CommAPI.IOTask("Reading Device ID", DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0), 48, 0u),
    };

    static CommAPI.IOTask _buildTask(IDeviceSection iSec)
    {
      // Each task gets its own stream, because the shared stream field is reused for the control
      // writes.
      MemoryStream stream = new MemoryStream();
      iSec.Write(stream);
      CommAPI.IOTask task = new CommAPI.IOTask(iSec.ToString(), iSec.BaseKey, stream, iSec.NativeCode);
      return task;
    }

  }
}
