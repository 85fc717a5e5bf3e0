/*
 * Runs the read sequence that loads a connected device's identity and configuration into the
 * application object, as a chain of asynchronous callbacks. Execute sends the four identifier
 * reads in _devIdRead. _onAppDiscovery parses their replies and requests the section counts.
 * _onReceiveCounts turns those counts into a batch of section reads, and _onCfgReturned loads each
 * returned stream into its section. The callback stored by Execute is then invoked with null texts
 * on success, or with message text 308 and title text 307 when a step reports failure.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassE {
  /// <summary>
  /// Manages scanning the device after a connection is established
  /// </summary>
  internal
    class ConfigReader {
    /// <summary>
    /// Text id for the error title that every failure path passes to the callback.
    /// </summary>
    internal const int _msgErrTitleId = 307;

    IDeviceApplication iApp;
    /// <summary>
    /// Set by Execute and used by every later step, so each ConfigReader runs one sequence at a
    /// time. Calling Execute again before the chain ends replaces the callback that will be
    /// invoked.
    /// </summary>
    OnConfigActionComplete _callback;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="pIApp"> The root app object </param>
    public ConfigReader(IDeviceApplication pIApp) {
      iApp = pIApp;
    }

    /// <summary>
    /// Initiate the scanning function with reading identifiers
    /// </summary>
    /// <param name="callback"> Callback object </param>
    public void Execute(OnConfigActionComplete callback) {
      _callback = callback;
      // Reply streams come back in the same order as _devIdRead, and _onAppDiscovery indexes them
      // by that position.
      XPlatformInterconnect.Execute(iApp.Link, _devIdRead, null, _onAppDiscovery);
    }

    /// <summary>
    /// Called in the ICE thread context after reading device IDs
    /// </summary>
    void _onAppDiscovery(CommResponseCode code, CommStreamInfo[] list, object asyncObj) {
      if (code == CommResponseCode.Success) {
        try {
          // Stream indexes 0 to 3 match the four entries of _devIdRead. The value at index 1 is
          // read to consume it and is not kept.
          iApp.CustomerData.ReadCustomer(list[0].Stream);
          Serialization.ReadUInt64(list[1].Stream);
          iApp.CustomerData.ReadSN(list[2].Stream);
          iApp.DevicePasswordInfo = new Password(1234567u, list[3].Stream);

          // Counts are requested only after identification parses, so a failed identity read stops
          // the sequence here.
          XPlatformInterconnect.Read(iApp.Link,
           "Scanning Config.",
           DeviceCore.CreateKey(OSAccessCode.Device_Section_Counts, 0),
           50,
           _onReceiveCounts);
        } catch (Exception ex) {
          // On a parsing exception the exception is posted and the callback is not invoked on this
          // path.
          XPlatformInterconnect.PostException(ex, true);
        }
      } else
        _callback(iApp, Language.Name(308, iApp), Language.Name(_msgErrTitleId, iApp));
    }

    /// <summary>
    /// Called in the ICE thread context after reading section counts
    /// </summary>
    void _onReceiveCounts(CommResponseCode code, Stream stream, object asyncObj) {
      if (code == CommResponseCode.Success) {
        List<CommIOTask> opList = new List<CommIOTask>();

        // One UInt16 count is read per section code, starting at System_Configuration_Section, in
        // the order the device sends them.
        for (int index = 0; index < (int)OSAccessCode.Archive_Profile_Section; index++) {
          OSAccessCode secCode = (OSAccessCode)(index + OSAccessCode.System_Configuration_Section);
          ushort count = Serialization.ReadUInt16(stream);
          // The count is read even when the application has no matching section, so later counts
          // stay aligned in the stream.
          IDeviceSection itm = iApp[(uint)secCode];

          if (itm != null) {
            // Sections whose AccessSize for the reported count is zero are not queued.
            ushort used = itm.AccessSize(count);
            if (used > 0)
              opList.Add(new CommIOTask(itm.ToString(), itm.BaseKey, itm.AccessSize(count), itm.NativeCode));
          }
        }

        IDeviceSection[] fullList = iApp.ToArray();

        // Every Configuration section not already queued is then added at its full size, so it is
        // read even when the counts did not cover it.
        foreach (IDeviceSection itm in fullList) {
          //we don't want to duplicate the download
          if ((itm.Classification == SectionClass.Configuration)) {
            int i = 0;
            // Linear search on Code; i reaches opList.Count only when no queued task already
            // carries this section's NativeCode.
            for (; i < opList.Count; i++) if (opList[i].Code == itm.NativeCode) break;

            if (i >= opList.Count)
              opList.Add(new CommIOTask(itm.ToString(), itm.BaseKey, (ushort)(itm.BitSize >> 3), itm.NativeCode));
          }
        }

        // An empty batch completes at once as a success with no device read.
        if (opList.Count > 0)
          XPlatformInterconnect.Execute(iApp.Link, opList, null, _onCfgReturned);
        else
          _callback(iApp, null, null);

      } else
        _callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitleId, iApp));
    }

    /// <summary>
    /// Called in the ICE thread context after reading configuration data
    /// </summary>
    void _onCfgReturned(CommResponseCode code, CommStreamInfo[] list, object asyncObj) {
      if (code == CommResponseCode.Success) {
        // All section reads happen between BeginAppUpdate and EndAppUpdate, and the callback runs
        // only after EndAppUpdate.
        iApp.BeginAppUpdate();
        for (int j = 0; j < list.Length; j++) {
          OSAccessCode secCode = (OSAccessCode)list[j].Code;
          // The section is looked up through a variable attribute built from the returned code,
          // with offset 0 and no data type.
          var va = iApp.CreateVariableAttribute((uint)secCode, 0, edbDataTypeCode.Invalid);
          IDeviceSection itsSection = iApp[va];
          itsSection.Read(list[j].Stream);

          // After it is read, the calibration table section is also stored on the app as
          // DeviceCalibration.
          if (itsSection.SectionID == SectionCode.Archive_Calibration_Tables)
            iApp.DeviceCalibration = itsSection as IMoleComponentCalTables;
        }
        iApp.EndAppUpdate();
        _callback(iApp, null, null);

      } else
        _callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitleId, iApp));
    }

    /// <summary>
    /// This is the first read at connection. It provides critical validation of the
    /// connection.
    /// </summary>
    static CommIOTask[] _devIdRead = {
                                     //0
      new CommIOTask("Reading Customer",
       DeviceCore.CreateKey(OSAccessCode.Device_Customer_Info, 0),
       512, 2),
                                     //1
      new CommIOTask("Reading Customer",
       DeviceCore.CreateKey(OSAccessCode.Device_Customer_Info, 1008),
       16, 4),
                                     //2
      new CommIOTask("Reading Device ID",
       DeviceCore.CreateKey(OSAccessCode.HW_On_Board_CalCode, 0),
       10, 3),
                                     //3
      new CommIOTask("Reading Device ID",
       DeviceCore.CreateKey(OSAccessCode.Device_Customer_Info, 512),
       52, 5)
    };
  }
}
