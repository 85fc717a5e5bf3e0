/*
 * Provides the Class D entry points: recognising a kernel ID string, building IDeviceLink objects
 * that parse the kernel version and frame request headers, querying a device for its application
 * identity, and starting the hex programmer. The nested link class parses its text once, when it
 * is constructed. Compare orders two links by name, then major, minor and debug number.
 * PostDiscoveryQuery runs two reads, and _onDiscoveryRead turns the first one into a Discovery
 * reported through the caller's callback.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.UserForms.Dialogs;
using Mibedor.ICE.Devices;

namespace Mibedor.ICE.Devices.ClassD
{
  /*n++------------------------------------------------------------------+n*/
  ///<summary>Implements device access through common API's</summary>
  internal sealed class Service
   {
    #region "Constants"

    /// <summary>
    /// Matches the 8-byte request header written by _initAccess: address, code, 4 key bytes and 2
    /// count bytes.
    /// </summary>
    const ushort _overHeadSize = 8;
    const ushort _checkSumSize = 2;

    internal const ushort _maxPacketSize = 256;
    /// <summary>
    /// Marker text that identifies a Class D kernel. It is searched for in hex images, in device
    /// replies and in link text.
    /// </summary>
    internal const string deviceKernelTextID  = "Mibedor ARM OSX Version ";

    internal const int MaxPivotItems = 16;            //  max # pivot columns min = 10
    internal const int MaxConstantColumns = 10;       //  min 10, other columns will be ignored
    internal const int MaxStreams = 7;                //  max # stream id's min = 7
    internal const int MaxStreamNameLength = 64;      //  max length of any stream column data
    internal const int MaxStreamEvents = 8;           //  max # events recognized for any stream(s)
    internal const int MaxAlarmLogs = 1024;           //  max # alarm history log events
    internal const int MaxScreenChars = 8;            //  max chars for uom on upper left h-scr. title bar

    /// <summary>
    /// 992 records of 264 bytes take 261888 bytes, which fits within the 262144-byte archive.
    /// </summary>
    internal const uint calArchiveSz = 256 * 1024;  //  with 64 bit alignment (cal all: mem size x64)
    internal const ushort calRecSz = 264;         //  64 bit space alignment (cal all: size of obj x64)
    internal const int calAllMax = 992;           //  min chunk for addressing cal records

    public const string Name = "ARM OS Based Device Applicaions (Class D)";
    public const string UID = "38F1295D-5D51-46E3-8333-8B0B9CD2F69B";

    #endregion "Constants"

    #region  "link"

    /// <summary>
    /// Two reads: 48 bytes of application identity and 10 bytes of on-board UID. _onDiscoveryRead
    /// uses only the first stream.
    /// </summary>
    static CommAPI.IOTask[] _devIdRead =
      {
      new CommAPI.IOTask("Reading Application ID",
        DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0),  48, 0),
      new CommAPI.IOTask("Reading Serial #",
        DeviceCore.CreateKey(OSAccessCode.HW_On_Board_UID, 0),  10, 1)
      };

    ///<summary>Implementation of IDeviceLink</summary>
    class link : IDeviceLink
      {
      string textFromSource;
      string name;
      /// <summary>
      /// The version parts stay 0 when the text after the marker has fewer than three parts.
      /// </summary>
      int major = 0;
      int minor = 0;
      int debug = 0;
      string hardwareVersion;

      public link(string str)
        {
        _parse(str, this);
        }

      public DeviceClass Class
        {
        get { return DeviceClass.ClassD; }
        }

      public string TextFromSource
        {
        get { return textFromSource; }
        }

      public string Name
        {
        get { return name; }
        }

      public int Major
        {
        get { return major; }
        }

      public int Minor
        {
        get { return minor; }
        }

      public int Debug
        {
        get { return debug; }
        }

      public string HardwareVersion
        {
        get { return hardwareVersion; }
        }

      public ushort MaxPacketSize
        {
        get { return _maxPacketSize; }
        }
        
      public int OverheadSize
        {
        get { return _overHeadSize; }
        }

      public byte PacketID   //  only required for eIO until packet transfer method changes
        {
        get { return 0; }
        }

      public void InitializeForRead(MemoryStream stream, byte address, uint key, ushort count)
        {
        // Read requests use code byte 10 and write requests use code byte 9. isCompressed is
        // ignored because this link does not compress.
        _initAccess(stream, address, 10, key, count );
        }

      public void InitializeForWrite(MemoryStream stream, byte address, uint key, ushort count, bool isCompressed)
        {
        _initAccess(stream, address, 9, key, count);
        }

      /// <summary>
      /// Returns 1 only when both names match and this version is higher, 0 when all three numbers
      /// match, and -1 otherwise. For example, 2.1.0 against 2.0.5 gives 1, while 1.9.9 against
      /// 2.0.0 gives -1. Differently named kernels give -1 in both directions.
      /// </summary>
      public int Compare(IDeviceLink iLink)
        {
        if(Name != iLink.Name)
          return -1;          //  kernels contain different 'family apps'
        else if(major > iLink.Major)
          return 1;
        if(major == iLink.Major)
          {
          if(minor > iLink.Minor)
            return 1;
          else if(minor == iLink.Minor)
            {
            if(debug > iLink.Debug)
              return 1;
            if(debug == iLink.Debug)
              return 0;
            }
          }
        return -1;
        }

      public bool VerifyReadData(MemoryStream stream, byte address, uint key, ushort count)
        {
        return true;      //  no control over utilities that read with ipk id by key = 0      
        }

      public bool HasCompressedData(MemoryStream stream)
        {
        return false;
        }

      public ushort Compress(byte[] buffer, ushort incount, out ushort outcount)
        {
        // Nothing is compressed: the output count equals the input count and the method returns 0.
        outcount = incount;
        return 0;
        }

      public ushort Decompress(byte[] buffer, ushort incount)
        {
        throw new NotSupportedException();
        }

      /// <summary>
      /// Clears the stream and writes the header with key and count most significant byte first.
      /// For example, key 0x12345678 is written as 12 34 56 78.
      /// </summary>
      protected static void _initAccess(MemoryStream stream, byte address, byte code, uint key, ushort count)
        {
        stream.SetLength(0);
        stream.WriteByte(address);
        stream.WriteByte(code);
        stream.WriteByte((byte)(key >> 24));
        stream.WriteByte((byte)(key >> 16));
        stream.WriteByte((byte)(key >> 8));
        stream.WriteByte((byte)key);
        stream.WriteByte((byte)(count >> 8));
        stream.WriteByte((byte)count);
        }

      /// <summary>
      /// Finds the marker and takes name as the marker text without its last 9 characters, which
      /// drops " Version ". The rest of the string is scanned from index 1 up to a control
      /// character or '&lt;'. For example, "2.3.7&lt;B&gt;" stops at index 5, giving
      /// hardwareVersion "&lt;B&gt;" and version 2.3.7. A missing marker or a non-numeric part
      /// throws, and the exception is posted while the remaining fields keep their defaults.
      /// </summary>
      static void _parse(string str, link l)
        {
        l.textFromSource = new string(str.ToCharArray());
        try
          {
          int index = str.IndexOf(deviceKernelTextID);
          l.name = str.Substring(index, deviceKernelTextID.Length - 9);
          str = str.Substring(index + deviceKernelTextID.Length);
          if(str.Length > 0)
            {
            index = 0;
            while((++index) < str.Length)
              if(Char.IsControl(str[index]) || (str[index] == '<'))
                break;
            l.hardwareVersion = str.Substring(index);
            string[] substrs = str.Substring(0, index).Split(new char[] { '.', '\0' });
            if(substrs.Length > 2)
              {
              l.major = int.Parse(substrs[0]);
              l.minor = int.Parse(substrs[1]);
              l.debug = int.Parse(substrs[2]);
              }
            }
          }
        catch(Exception e)
          {
          Program.PostException(e, true);
          }
        }
      }

    #endregion  "link"

    #region "Remote Methods"

    ///<summary>Reads ipk id that proved Class D is on target device</summary>
    public static void PostDiscoveryQuery(IDeviceLink iLink, Devices.Service.OnDiscoveryFound callback)
      {
      CommAPI.Execute(iLink, _devIdRead, callback, _onDiscoveryRead);
      }

    ///<summary>Returns query directive to the device</summary>
    public static MemoryStream GetOSQuery(byte globalAddress)
      {
      // Builds the same 8-byte header layout as _initAccess. The code byte is MaxConstantColumns
      // (10), the same value as the read code, and the count is 64, the OS-id length HexWriter
      // also reads.
      uint key = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
      ushort count = MaxStreamNameLength;
      MemoryStream stream = new MemoryStream();
      stream.WriteByte(globalAddress);
      stream.WriteByte(MaxConstantColumns);
      stream.WriteByte((byte)(key >> 24));
      stream.WriteByte((byte)(key >> 16));
      stream.WriteByte((byte)(key >> 8));
      stream.WriteByte((byte)key);
      stream.WriteByte((byte)(count >> 8));
      stream.WriteByte((byte)count);
      return stream;
      }

    ///<summary>return true if buffer contains valid Class D Kernel</summary>
    public static bool IsValidKernelID(MemoryStream stream)
      {
      return IsValidKernelID(Misc.StreamToString(stream));
      }

    ///<summary>return true if buffer contains valid Class D Kernel</summary>
    public static bool IsValidKernelID(string str)
      {
      return str.IndexOf(deviceKernelTextID) >= 0;
      }

    ///<summary>Returns generic device link </summary>
    public static IDeviceLink GetDeviceLink()
      {
      // Built from the marker alone, so only the name is set and the version stays 0.0.0.
      return new link(deviceKernelTextID);
      }
    
    ///<summary>Instantiates device link from valid ID</summary>
    public static IDeviceLink GetDeviceLink(string str)
      {
      // Returns null when the marker is absent, which callers such as HexWriter treat as an
      // unsupported kernel.
      if(str.IndexOf(deviceKernelTextID) >= 0)
        return new link(str);
      return null;
      }

    ///<summary>Starts general flash prog. sequence</summary>
    public static void ProgramDevice(IDeviceLink iLink, DialogHexBurner dlg, Form parent)
      {
      // The writer hooks itself into the dialog in its constructor, so no reference is kept here.
      new HexWriter(iLink, dlg, parent);
      }

    ///<summary>Completes ipk id transfer required to establish Class D</summary>
    static void _onDiscoveryRead(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
      {
      // asyncObj carries the callback passed to Execute. If it is not an OnDiscoveryFound, the
      // result is dropped.
      Devices.Service.OnDiscoveryFound callback = asyncObj as Devices.Service.OnDiscoveryFound;
      if(callback != null)
        {
        if(code == CommAPI.ResponseCode.Success)
          {
          // The 48-byte identity holds a GUID followed by 32 title characters.
          Guid uid = Serialization.ReadGuid(list[0].Stream);                      //  apps id
          char[] title = Serialization.ReadChars(list[0].Stream, 32);             //  apps title

          Discovery info = new Discovery(list[0].Link, uid, title);
          // When the general service recognises the application, the Discovery is rebuilt with
          // that service's title. Otherwise the unrebuilt Discovery is reported with an error
          // text.
          Discovery classB = Devices.Service.GetClassDiscovery(info);
          if(classB != null)
            {
            info = new Discovery(list[0].Link, classB.ApplicationTitle, uid, info.ApplicationRevisionCode, title);
            callback(info, null);
            return;
            }
          callback(info, "Applicaiton type not supported");
          return;
          }
        callback(null, "No response from device");
        }
      }


    #endregion "Remote Methods"
    }
  }
