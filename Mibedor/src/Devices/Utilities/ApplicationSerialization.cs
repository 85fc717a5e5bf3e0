/*
 * Reads and writes a device application as one framed block in a stream. Reading checks a leading
 * GUID to choose between two layouts, confirms the OS UID, builds the application from its
 * discovery data and then reads section records. After each record it seeks to the record's stored
 * end, so unknown or short-read sections are stepped over. Writing always emits the newer layout
 * and back-patches each end position once the data is written. Merge and ImportSection move
 * section contents between two live applications, either by a write/read round trip through a
 * scratch stream or by Translate.
 */
using System;
using System.IO;

using Mibedor.Devices;
using Mibedor.Devices.Hardware;

/// <summary>Static object that handles de-serialization of multiple versions of one of this objects legacy types.
/// Use this serialization (read/write) function to transport (round trip) devices using the multi-device file
/// format (revised.X2D). This serializer does not support c-stream (C-format) device represenatations.</summary>
namespace Mibedor.Devices.Utilities {

    internal sealed class ApplicationSerialization {
    /// <summary>
    /// Layout tags read as the first value of a block; any other value makes DeviceFromStream
    /// return null.
    /// </summary>
    private static Guid V2_ID = new Guid("BE7EE451-9BA2-44d0-8F1F-051B705A851E");
    private static Guid V3_ID = new Guid("57934026-734E-499B-87ED-774C6D4CBA63");

    /// <summary>
    /// Lazy cache of the SectionCode names with their values at matching indices, filled by the
    /// first _translate call.
    /// </summary>
    private static string[] sNames = null;
    private static Array sArray = null;

    /// <summary>
    /// OnLoadComplete runs only when an application was produced.
    /// </summary>
    public static IDeviceApplication DeviceFromStream(Stream stream) {
      IDeviceApplication iApp = null;
      Guid id=Serialization.ReadGuid(stream);
      if (id == V2_ID)
        iApp = _readV2(stream);
      else if (id == V3_ID)
        iApp = _readV3(stream);
      if (iApp != null) iApp.OnLoadComplete();
      return iApp;
    }

    /// <summary>
    /// V2 layout after the GUID: OS UID, discovery data, then records of a section name and an
    /// absolute end position. Nothing marks the block's end, so records are read until the stream
    /// runs out.
    /// </summary>
    private static IDeviceApplication _readV2(Stream stream) {
      IDeviceApplication iApp=null;
      string osuid=Serialization.ReadString(stream);
      if (Service.CheckUID(osuid)) {
        Discovery dInfo=Discovery.CreateFromFile(stream);
        iApp=Service.CreateApplication(dInfo);
        if(iApp!=null) {
          iApp.BeginAppUpdate();
          while(stream.Position<stream.Length) {
            string str = Serialization.ReadString(stream);
            // Names go through _translate so older section names still resolve.
            SectionCode code = _translate(str);
            int pos = Serialization.ReadInt32(stream);
						// An unknown section is skipped by seeking to its end position, unless
						// that position lies outside the stream, which ends the read.
						IDeviceSection iSec=iApp[code];
						if(iSec!=null) iSec.Read(stream);
						else if(pos<0 || pos > stream.Length) {
              break;
            }
            // Seeking to the stored end also realigns after a section that read fewer or more
            // bytes than it wrote; a failing seek ends the read.
            if(stream.Position!=pos) {
              try { 
                stream.Seek(pos,SeekOrigin.Begin);
              } catch {
                break;
              }
            }
          }
        }
      }
      return iApp;
    }
    /// <summary>
    /// V3 layout after the GUID: absolute end of the whole block, OS UID, discovery data, then
    /// records of end position and native code, each followed by section data. A record whose data
    /// ends at offset 340 is followed by the next record at 340, whether or not the section was
    /// recognised.
    /// </summary>
    private static IDeviceApplication _readV3(Stream stream) {
      IDeviceApplication iApp=null;
      long len = Serialization.ReadInt32(stream);
      string osuid = Serialization.ReadString(stream);
      if (Service.CheckUID(osuid))
      {
        Discovery dInfo = Discovery.CreateFromFile(stream);
        iApp = Service.CreateApplication(dInfo);
        if (iApp != null)
        {
          // Keeps syncing off while sections are read; DeviceFromStream calls OnLoadComplete
          // afterwards.
          iApp.BeginAppUpdate();
          while (stream.Position < len)
          {
            long pos = Serialization.ReadInt32(stream);
            uint nativeCode = Serialization.ReadUInt32(stream);
            IDeviceSection iSec = iApp[nativeCode];
            if (iSec != null) iSec.Read(stream);
            else if (pos < 0 || pos >= len)
            {
              break;
            }
            if (stream.Position != pos)
            {
              try
              {
                stream.Seek(pos, SeekOrigin.Begin);
              }
              catch (Exception ex) {
                XPlatformInterconnect.PostException(ex, true);
                break;
              }
            }
          }
        }
      }
      // Leaves the stream at the block end even when the UID check fails or no application is
      // created, so whatever follows the block can be read next.
      if(stream.Position!=len) {
        try {
          stream.Seek(len,SeekOrigin.Begin);
        } catch(Exception ex) {
          XPlatformInterconnect.PostException(ex, true);
        }
      }
      return iApp;
    }

    /// <summary>
    /// Writes only configuration sections. Each position field is first written as 0 and patched
    /// after its data, so the stream must be seekable. Positions are absolute stream offsets cast
    /// to int.
    /// </summary>
    public static void DeviceToStream(Stream stream, IDeviceApplication iApp) {
      iApp.BeginAppUpdate();
      Serialization.Write(V3_ID, stream);
      long lpos=stream.Position;
      // Placeholder for the block end, patched at lpos below.
      Serialization.Write(0,stream);
      Serialization.Write(iApp.OperatingSystemUID,stream);
      iApp.DiscoveryInfo.SaveFileReference(stream);
      IDeviceSection[] sections=(iApp as IDeviceApplication).ToArray();
      foreach(IDeviceSection iSec in sections) {
        if(iSec.Classification==SectionClass.Configuration) {
          long spos=stream.Position;
          // Placeholder for this record's end; the native code that follows lets the reader find
          // the section without a name.
          Serialization.Write(0,stream);
          Serialization.Write(iSec.NativeCode,stream);
          iSec.Write(stream);
          long pos=stream.Position;
          stream.Seek(spos,SeekOrigin.Begin);
          Serialization.Write((int)pos,stream);
          stream.Seek(pos,SeekOrigin.Begin);
        }
      }
      long epos=stream.Position;
      stream.Seek(lpos,SeekOrigin.Begin);
      Serialization.Write((int)epos,stream);
      stream.Seek(epos,SeekOrigin.Begin);
      // Ends with the cancel calls rather than EndAppUpdate, so no end-of-update sync is
      // requested.
      iApp.CancelUpdates();
      iApp.CancelAppUpdate();
    }

    /// <summary>
    /// Tries an exact, case-sensitive match against the SectionCode names first, then the legacy
    /// table; a name neither knows gives SectionCode.Invalid.
    /// </summary>
    private static SectionCode _translate(string str) {
      if (sNames == null)
      {
        sNames = Enum.GetNames(typeof(SectionCode));
        sArray = Enum.GetValues(typeof(SectionCode));
			}
			for (int iter = 0; iter < sNames.Length; iter++) if (sNames[iter] == str) return (SectionCode)sArray.GetValue(iter);
      return _translateLegacy(str);
    }
    /// <summary>
    /// Older section names; two of them map to Setup_Properties.
    /// </summary>
    private static SectionCode _translateLegacy(string str) {
      switch(str) {
      case "Application_Parameters":                  return SectionCode.Setup_Application;
      case "Device_Constants_Setup":                  return SectionCode.Setup_Properties;
      case "Device_Basic_Setup":                      return SectionCode.Setup_Basic;
      case "Device_Pivot_Setup":                      return SectionCode.Setup_Pivot_Table;
      case "Device_Event_Setup":                      return SectionCode.Setup_Monitored_Events;
      case "Device_Alarm_Setup":                      return SectionCode.Setup_Alarms;
      case "Calculator_Results":                      return SectionCode.Results_Calculator_Blocks;
      case "Device_Calibration_Setup":                return SectionCode.Setup_Calibration_Tables;
      case "Device_AnalogInput_Setup":                return SectionCode.Setup_Analog_Input;
      case "Device_PeriodStats_Setup":                return SectionCode.Setup_Periodic_Sampling;
      case "Setup_Physical_Constants":                return SectionCode.Setup_Properties;
      case "Device_DiscreteInput_Setup":              return SectionCode.Setup_Discrete_Input;
      case "Device_AnalysisEvent_Setup":              return SectionCode.Setup_Events_Analysis;
      case "Device_Calibration_Archive":              return SectionCode.Archive_Calibration_Tables;
      case "Device_FrequencyInput_Setup":             return SectionCode.Setup_Frequency_Input;
      case "Device_DiscreteOutput_Setup":             return SectionCode.Setup_Discrete_Output;
      case "Device_Stream_Setup":                     return SectionCode.Setup_Streams;
      case "Calibration_Results":                     return SectionCode.Results_Calibration;
      case "Device_Comm_Setup":                       return SectionCode.Setup_Communications;
      case "DeviceDiagnostics":                       return SectionCode.OS_Diagnostics;
      case "Device_Display_Setup":                    return SectionCode.Setup_Display;
      case "Device_Archive_Setup":                    return SectionCode.Setup_Archives_User;
      case "Device_Calculator_Setup":                 return SectionCode.Setup_Calculator_Blocks;
      case "Trend_Results":                           return SectionCode.Results_Periodic_Sampling;
      case "Alarm_Results":                           return SectionCode.Result_Alarms;
      case "Device_AnalogOutput_Setup":               return SectionCode.Setup_Analog_Output;
      case "Device_FrequencyOutput_Setup":            return SectionCode.Setup_Frequency_Output;
      case "Stream_Results":                          return SectionCode.Results_Stream;
      case "OS_Sample_Data":                          return SectionCode.OS_Sample_Data;
      case "Core_Results":                            return SectionCode.Results_Core_System;
      case "Archive_Results":                         return SectionCode.Result_UserArchive;
      case "Analysis_Results":                        return SectionCode.Result_Analysis;
      }
      return SectionCode.Invalid;
    }
    
    /// <summary>
    /// Copies each configuration section of the source into the destination section with the same
    /// SectionID by writing it to stream and reading it back, then calls Validate. stream is
    /// scratch space truncated for each section, so it must be writable, seekable and support
    /// SetLength. A failing section is posted and the rest continue; sections the destination lacks
    /// are skipped.
    /// </summary>
    public static void Merge(IDeviceApplication iAppDst, IDeviceApplication iAppSrc, Stream stream) {
      if(iAppDst!=null && iAppSrc!=null) {
        iAppDst.BeginAppUpdate();
        IDeviceSection[] sections=(iAppSrc as IDeviceApplication).ToArray();
        foreach(IDeviceSection iSec in sections) {
          if(iSec.Classification==SectionClass.Configuration) {
            try {
              stream.SetLength(0);
              iSec.Write(stream);
              IDeviceSection iSec2=iAppDst[iSec.SectionID];
              if(iSec2!=null) {
                stream.Seek(0,SeekOrigin.Begin);
                iSec2.Read(stream);
                iSec2.Validate();
              }
            } catch(Exception ex) {
              XPlatformInterconnect.PostException(ex, true);
            }
          }
        }
        iAppDst.EndAppUpdate();
      }
    }

    /// <summary>
    /// Returns true only when both applications have the section and Translate returns. When the
    /// source lacks the section, CancelUpdates clears the inhibit count; on success the BeginUpdate
    /// opened here is not ended.
    /// </summary>
    public static bool ImportSection(IDeviceApplication iAppDst, SectionCode sCode, IDeviceApplication iAppSrc) {
      if(iAppDst!=null && iAppSrc!=null) {
        IDeviceSection sectionDST=iAppDst[sCode];
        if(sectionDST!=null) {
          iAppDst.BeginUpdate();
          IDeviceSection sectionSRC=iAppSrc[sCode];
          if(sectionSRC!=null) {
            sectionDST.Translate(sectionSRC);
            return true;
          }
          iAppDst.CancelUpdates();
        }
      }
      return false;
    }

  }
}
