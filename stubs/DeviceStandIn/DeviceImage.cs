using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;
using C = Mibedor.Devices.Hardware.ClassC;
using E = Mibedor.Devices.Hardware.ClassE;
using F = Mibedor.Devices.Hardware.ClassF;

namespace DeviceStandIn
{
    /// <summary>
    /// The memory of the stand-in analyzer (class C, E or F), built from a device file the program
    /// saved: every section of the application at its key (section body at BaseKey), the
    /// application identification, customer block, password block, calibration code, board UID
    /// and section counts, the clock and the archives. It answers the program's requests from
    /// this image and keeps what the program writes.
    /// </summary>
    public class DeviceImage
    {
        /// <summary>Ring size of an archive whose size no section of the application gives.</summary>
        public const uint DefaultArchiveCapacity = 256;

        /// <summary>Signature of a valid password block, as ClassE.ConfigReader checks it.</summary>
        private const uint passwordSignature = 1234567u;

        private class Archive
        {
            public int RecordSize;
            public uint Capacity = DefaultArchiveCapacity;
            public uint Newest = uint.MaxValue;
            public uint Count;
            public Dictionary<uint, byte[]> Records = new Dictionary<uint, byte[]>();

            public byte[] Get(uint index)
            {
                byte[] rec;
                return Records.TryGetValue(index, out rec) ? rec : new byte[RecordSize];
            }
        }

        private readonly object sync = new object();
        private readonly IDeviceApplication iApp;
        private readonly DeviceClass cls;
        private readonly Dictionary<uint, byte[]> areas = new Dictionary<uint, byte[]>();
        private readonly HashSet<uint> codes = new HashSet<uint>();
        private readonly Dictionary<byte, Archive> archives = new Dictionary<byte, Archive>();
        private readonly Dictionary<uint, byte> archiveCodes = new Dictionary<uint, byte>();
        private readonly byte[] uid = new byte[10];
        private readonly string kernelText;
        private TimeSpan clockOffset = TimeSpan.Zero;

        // access codes of the device class
        private readonly uint osId, appId, uidCode, calCode, customer, counts, rtc, archIndex, archRepeat, userArchives;
        private readonly int userShift;

        public IDeviceApplication App { get { return iApp; } }
        public DeviceClass Class { get { return cls; } }
        public string KernelText { get { return kernelText; } }
        public byte[] BoardUID { get { return (byte[])uid.Clone(); } }
        /// <summary>The header of a request and its reply: 9 bytes with the packet id, class C's 8 (no packet id).</summary>
        public int HeaderSize { get { return cls == DeviceClass.ClassC ? 8 : 9; } }

        /// <summary>The customer name held in the customer block, as last written.</summary>
        public string CustomerName
        {
            get
            {
                lock (sync)
                {
                    byte[] area;
                    if (!areas.TryGetValue(customer, out area)) return null;
                    Customer c = new Customer();
                    c.ReadCustomer(new MemoryStream(_slice(area, 0, Customer.SzCustomerInfo)));
                    return c.Name;
                }
            }
        }

        /// <summary>Loads a device file (ApplicationSerialization V2/V3) saved by the program.</summary>
        public static DeviceImage Load(string path)
        {
            byte[] file = File.ReadAllBytes(path);
            IDeviceApplication app = ApplicationSerialization.DeviceFromStream(new MemoryStream(file));
            if (app == null)
                throw new InvalidDataException(path + ": not a device file of a known application");
            return new DeviceImage(app, file);
        }

        public DeviceImage(IDeviceApplication app, byte[] deviceFile)
        {
            iApp = app;
            IDeviceCommLink link = app.DiscoveryInfo.DeviceLink ?? app.Link;
            cls = link != null ? link.Class : DeviceClass.Unknown;

            int firstCount, countCount;
            string kernelPrefix;
            if (cls == DeviceClass.ClassC)
            {
                osId = (uint)C.OSAccessCode.OS_Id; appId = (uint)C.OSAccessCode.Application_Identification;
                uidCode = (uint)C.OSAccessCode.HW_On_Board_UID; calCode = (uint)C.OSAccessCode.HW_On_Board_CalCode;
                customer = (uint)C.OSAccessCode.Device_Customer_Info; counts = (uint)C.OSAccessCode.Device_Section_Counts;
                rtc = (uint)C.OSAccessCode.HW_On_Board_RTC;
                // Class C has no archive index or repeat reader: no code is one of them. Each
                // archive has its own code, its records at byte offsets (bit 24 asks for its index).
                archIndex = archRepeat = userArchives = uint.MaxValue;
                // ClassC.ConfigReader reads 22 counts, codes 10 to 31.
                firstCount = (int)C.OSAccessCode.Device_AnalogInput_Setup;
                countCount = 22;
                kernelPrefix = C.Service.deviceKernelTextID;
                foreach (C.OSAccessCode c in Enum.GetValues(typeof(C.OSAccessCode))) codes.Add((uint)c);
            }
            else if (cls == DeviceClass.ClassE)
            {
                osId = (uint)E.OSAccessCode.OS_Id; appId = (uint)E.OSAccessCode.Application_Identification;
                uidCode = (uint)E.OSAccessCode.HW_On_Board_UID; calCode = (uint)E.OSAccessCode.HW_On_Board_CalCode;
                customer = (uint)E.OSAccessCode.Device_Customer_Info; counts = (uint)E.OSAccessCode.Device_Section_Counts;
                rtc = (uint)E.OSAccessCode.HW_On_Board_RTC; archIndex = (uint)E.OSAccessCode.Device_ArchiveIndex_Func;
                archRepeat = (uint)E.OSAccessCode.OS_Arch_Repeat; userArchives = (uint)E.OSAccessCode.Device_User_Archives;
                userShift = 20;
                firstCount = (int)E.OSAccessCode.System_Configuration_Section;
                countCount = (int)E.OSAccessCode.Archive_Profile_Section;
                kernelPrefix = E.Service.deviceKernelTextID;
                archiveCodes[(uint)E.OSAccessCode.Device_Alarm_Archive] = 0;
                archiveCodes[(uint)E.OSAccessCode.Device_Blackbox_Archive] = 1;
                archiveCodes[(uint)E.OSAccessCode.Device_CalTable_ChangeLog] = 2;
                archiveCodes[(uint)E.OSAccessCode.Device_Analysis_Archive] = 3;
                archiveCodes[(uint)E.OSAccessCode.Device_User_Changelog] = 4;
                archiveCodes[(uint)E.OSAccessCode.Device_User_Notes] = 5;
                foreach (E.OSAccessCode c in Enum.GetValues(typeof(E.OSAccessCode))) codes.Add((uint)c);
            }
            else if (cls == DeviceClass.ClassF)
            {
                osId = (uint)F.OSAccessCode.OS_Id; appId = (uint)F.OSAccessCode.Application_Identification;
                uidCode = (uint)F.OSAccessCode.HW_On_Board_UID; calCode = (uint)F.OSAccessCode.HW_On_Board_CalCode;
                customer = (uint)F.OSAccessCode.Device_Customer_Info; counts = (uint)F.OSAccessCode.Device_Section_Counts;
                rtc = (uint)F.OSAccessCode.HW_On_Board_RTC; archIndex = (uint)F.OSAccessCode.Device_ArchiveIndex_Func;
                archRepeat = (uint)F.OSAccessCode.OS_Arch_Repeat; userArchives = (uint)F.OSAccessCode.Device_User_Archives;
                userShift = 19;
                // ClassF.ConfigReader reads 23 counts, codes 10 to 32.
                firstCount = (int)F.OSAccessCode.Device_AnalogInput_Setup;
                countCount = 23;
                kernelPrefix = F.Service.deviceKernelTextID;
                archiveCodes[(uint)F.OSAccessCode.Device_Alarm_Archive] = 0;
                archiveCodes[(uint)F.OSAccessCode.Device_Blackbox_Archive] = 1;
                archiveCodes[(uint)F.OSAccessCode.Device_CalTable_ChangeLog] = 2;
                archiveCodes[(uint)F.OSAccessCode.Device_Analysis_Archive] = 3;
                archiveCodes[(uint)F.OSAccessCode.Device_User_Changelog] = 4;
                archiveCodes[(uint)F.OSAccessCode.Device_User_Notes] = 5;
                foreach (F.OSAccessCode c in Enum.GetValues(typeof(F.OSAccessCode))) codes.Add((uint)c);
            }
            else
                throw new NotSupportedException("the stand-in answers class C, E and F devices only, not " + cls);

            // The kernel text carries the revision numbers of the application ("Rev. 5.1.2-H" gives 5.1.2),
            // then the hardware text in angle brackets that the links' kernel parser splits off
            // (class C's older kernel text has none: its link gives the hardware text itself).
            string rev = app.DiscoveryInfo.ApplicationRevision ?? string.Empty;
            int r = rev.ToUpper().IndexOf("REV.");
            rev = r >= 0 ? rev.Substring(r + 4).Trim() : "0.0.0";
            if (rev.IndexOf('-') >= 0) rev = rev.Substring(0, rev.IndexOf('-'));
            kernelText = kernelPrefix + rev + (cls == DeviceClass.ClassC ? string.Empty : "<StandIn>");

            // The board UID (and the MAC of the network announcement) comes from the device file's digest.
            using (MD5 md5 = MD5.Create())
                Array.Copy(md5.ComputeHash(deviceFile), uid, uid.Length);

            // Every section at its key.
            Dictionary<uint, int> bodyLength = new Dictionary<uint, int>();
            foreach (IDeviceSection iSec in app.ToArray())
            {
                MemoryStream ms = new MemoryStream();
                try { iSec.Write(ms); }
                catch (Exception) { continue; }
                _store(iSec.NativeCode, iSec.BaseKey & 0x1FFFFFF, ms.ToArray());
                codes.Add(iSec.NativeCode);
                bodyLength[iSec.NativeCode] = (int)ms.Length;
            }

            // Class F: the installed I/O cards as the IOCards section holds them, an int32 count
            // (an empty section holds -1) and 16 card types.
            IDeviceSection ioCards = cls == DeviceClass.ClassF ? app[SectionCode.Setup_IOChannels] : null;
            byte[] ioImage;
            if (ioCards != null && areas.TryGetValue(ioCards.NativeCode, out ioImage) && ioImage.Length >= 16)
            {
                byte[] ioCounts = new byte[40];
                Array.Copy(BitConverter.GetBytes(Math.Max(0, BitConverter.ToInt32(ioImage, 0))), ioCounts, 4);
                for (int l = 4; l < 20; l++)
                    ioCounts[l] = l < 16 ? ioImage[l] : (byte)0xFF;
                _store((uint)F.OSAccessCode.Device_IO_Counts, 0, ioCounts);
            }

            // Application identification: GUID and 32 characters of the revision.
            byte[] id = new byte[16 + Discovery.DescriptionLength];
            Array.Copy(app.DiscoveryInfo.ApplicationUID.ToByteArray(), id, 16);
            byte[] revText = Encoding.ASCII.GetBytes(app.DiscoveryInfo.ApplicationRevision ?? string.Empty);
            Array.Copy(revText, 0, id, 16, Math.Min(revText.Length, Discovery.DescriptionLength));
            _store(appId, 0, id);
            _store(uidCode, 0, uid);

            // Customer block (512), then the password block at 512 (class E reads it), and the
            // calibration code: the customer's serial-number bytes.
            if (app.CustomerData != null)
            {
                MemoryStream ms = new MemoryStream();
                app.CustomerData.Write(ms);
                byte[] cust = ms.ToArray();
                _store(customer, 0, _slice(cust, 0, Customer.SzCustomerInfo));
                _store(calCode, 0, _slice(cust, Customer.SzCustomerInfo, Customer.SzSerialNumber));
            }
            if (cls == DeviceClass.ClassE)
            {
                MemoryStream pw = new MemoryStream();
                Serialization.Write(passwordSignature, pw);
                for (int l = 0; l < 4; l++) Serialization.Write(string.Empty, pw);
                _store(customer, 512, pw.ToArray());
            }

            // Section counts: one u16 per setup code, the records each section holds.
            MemoryStream cnt = new MemoryStream();
            for (int l = 0; l < countCount; l++)
            {
                IDeviceSection iSec = app[(uint)(firstCount + l)];
                int len;
                Serialization.Write((ushort)(iSec != null && bodyLength.TryGetValue(iSec.NativeCode, out len) ? _recordCount(iSec, len) : 0), cnt);
            }
            _store(counts, 0, cnt.ToArray());

            // Archives the application defines: the alarm archive and the user archives (class C's
            // alarm archive is in no section: the application gives its format).
            List<IDeviceObject> archived = Service.FindInterfacedObjects(app, typeof(IUserArchive));
            if (cls == DeviceClass.ClassC && app[SectionCode.Setup_Alarms] != null) archived.Add(app.GetAlarmFormat());
            foreach (IDeviceObject obj in archived)
            {
                IUserArchive ua = (IUserArchive)obj;
                byte ring = (byte)(ua.Ordinal < 0 ? 0 : 6 + ua.Ordinal);
                if (cls == DeviceClass.ClassC)
                    archiveCodes[(uint)(ua.Ordinal < 0 ? C.OSAccessCode.Device_Alarm_Archive : C.OSAccessCode.Device_User_Archive1 + ua.Ordinal)] = ring;
                Archive a = _archive(ring);
                a.RecordSize = app.GetArchiveRecordSize(ua);
                if (ua.MaxRecordCount > 0) a.Capacity = (uint)ua.MaxRecordCount;
            }
        }

        /// <summary>
        /// The answer to one request frame: [addr][code][key BE][count BE](+[packet id])(+data),
        /// the reply echoes the header (9 bytes, with the packet id; class C's 8) and adds the
        /// data; an error sets bit 7 of header byte 1. Null for a frame too short to be a request.
        /// </summary>
        public byte[] Answer(byte[] rq, int length)
        {
            if (length < 8)
                return null;

            byte code = rq[1];
            uint key = ((uint)rq[2] << 24) | ((uint)rq[3] << 16) | ((uint)rq[4] << 8) | rq[5];
            int count = (rq[6] << 8) | rq[7];
            uint native = key >> 25;
            uint ofs = key & 0x1FFFFFF;
            // The OS query is the one request sent without a packet id (class C sends none).
            int hdr = cls == DeviceClass.ClassC || length < 9 ? 8 : 9;

            lock (sync)
            {
                byte[] data;
                if (code == 10)
                    data = _read(native, ofs, count, rq, hdr, length);
                else if (code == 9 && length >= hdr + count)
                    data = _write(native, ofs, _slice(rq, hdr, count)) ? new byte[0] : null;
                else
                    data = null;

                byte[] reply = new byte[HeaderSize + (data != null ? data.Length : 0)];
                Array.Copy(rq, reply, hdr);
                if (data == null)
                    reply[1] |= 0x80;
                else
                    Array.Copy(data, 0, reply, HeaderSize, data.Length);
                return reply;
            }
        }

        private byte[] _read(uint native, uint ofs, int count, byte[] rq, int hdr, int length)
        {
            if (native == osId)
                return _fit(Encoding.ASCII.GetBytes(kernelText), count);

            if (native == rtc)
            {
                MemoryStream ms = new MemoryStream();
                new Formatting.RTCData(DateTime.Now + clockOffset).Write(ms);
                return _fit(ms.ToArray(), count);
            }

            if (native == archIndex)
            {
                // Newest index, stored count, record size, capacity.
                Archive a = _archive((byte)(ofs >> 8));
                MemoryStream ms = new MemoryStream();
                Serialization.Write(a.Newest, ms);
                Serialization.Write(a.Count, ms);
                Serialization.Write((uint)a.RecordSize, ms);
                Serialization.Write(a.Capacity, ms);
                return _fit(ms.ToArray(), count);
            }

            if (native == archRepeat)
            {
                // Auxiliary data: the absolute ring index of the first record (class F adds a
                // record count); the records go back from there, and the read count picks the
                // bytes (a record larger than a packet comes in several reads).
                Archive a = _archive((byte)((ofs >> 19) & 0x3F));
                uint byteOfs = ofs & 0x7FFFF;
                if (length < hdr + 4 || a.RecordSize == 0)
                    return new byte[0];
                uint abs = BitConverter.ToUInt32(rq, hdr);
                long records = (byteOfs + count + a.RecordSize - 1) / a.RecordSize;
                if (length >= hdr + 8)
                    records = Math.Min(records, BitConverter.ToUInt32(rq, hdr + 4));
                // Only the records stored: nothing comes back from past the oldest one.
                long back = a.Count == 0 ? 0 : ((long)a.Newest - abs % a.Capacity + a.Capacity) % a.Capacity;
                records = Math.Min(records, Math.Max(0, a.Count - back));
                MemoryStream ms = new MemoryStream();
                for (uint k = 0; k < records; k++)
                    ms.Write(a.Get(_ring(a, (long)abs - k)), 0, a.RecordSize);
                byte[] all = ms.ToArray();
                return byteOfs >= all.Length ? new byte[0] : _slice(all, (int)byteOfs, Math.Min(count, all.Length - (int)byteOfs));
            }

            // Class C archive index: the newest record's index.
            if (cls == DeviceClass.ClassC && (ofs & 0x01000000) != 0 && archiveCodes.ContainsKey(native))
            {
                MemoryStream ms = new MemoryStream();
                Serialization.Write(_archive(archiveCodes[native]).Newest, ms);
                return _fit(ms.ToArray(), count);
            }

            uint index;
            Archive rec = _recordArchive(native, ofs, out index);
            if (rec != null)
            {
                if (rec.RecordSize == 0)
                    return new byte[0];
                MemoryStream ms = new MemoryStream();
                for (uint k = 0; ms.Length < count; k++)
                    ms.Write(rec.Get(_ring(rec, index + k)), 0, rec.RecordSize);
                return _slice(ms.ToArray(), 0, count);
            }

            // Class E CRC query (the command in offset bits 22-23, the byte count below): the
            // CRC32 of the application text area, in flash from 0x10000 (erased flash reads 0xFF).
            if (cls == DeviceClass.ClassE && native == (uint)E.OSAccessCode.OS_LCDRemoteControl && (ofs >> 22) == (uint)E.CRCRemoteCommand.AppTxtArea)
            {
                byte[] flash, text = new byte[ofs & 0x3FFFFF];
                areas.TryGetValue((uint)E.OSAccessCode.HW_In_Chip_Flash, out flash);
                for (int l = 0; l < text.Length; l++)
                    text[l] = flash != null && 0x10000 + l < flash.Length ? flash[0x10000 + l] : (byte)0xFF;
                MemoryStream ms = new MemoryStream();
                Serialization.Write(Serialization.CRC32OnBuffer(text, 0, text.Length), ms);
                return _fit(ms.ToArray(), count);
            }

            // Class E chart headers: 16 bytes each by index (bit 16 picks the calibration ring of
            // 20, else the standard ring of 1520), read going back from the index asked.
            if (cls == DeviceClass.ClassE && native == (uint)E.OSAccessCode.Chart_Headers)
            {
                uint ring = (ofs & 0x10000) != 0 ? 20u : 1520u;
                byte[] headers;
                areas.TryGetValue(native, out headers);
                MemoryStream ms = new MemoryStream();
                for (long k = 0; k < count / 16; k++)
                {
                    byte[] header = new byte[16];
                    long at = _chartHeader(ofs & 0x10000, ((ofs & 0xFFFF) - k % ring + ring) % ring);
                    if (headers != null && at < headers.Length)
                        Array.Copy(headers, at, header, 0, Math.Min(16, headers.Length - at));
                    ms.Write(header, 0, 16);
                }
                return _fit(ms.ToArray(), count);
            }

            if (!codes.Contains(native))
                return null;

            byte[] area;
            areas.TryGetValue(native, out area);
            byte[] result = new byte[count];
            if (area != null && ofs < area.Length)
                Array.Copy(area, ofs, result, 0, Math.Min(count, area.Length - (int)ofs));
            return result;
        }

        private bool _write(uint native, uint ofs, byte[] data)
        {
            // A reset of the programming area: acknowledged, nothing to keep.
            if (native == osId)
                return true;
            if (native == appId || native == archIndex || native == archRepeat)
                return false;

            if (native == rtc)
            {
                Formatting.RTCData t = new Formatting.RTCData();
                t.Read(new MemoryStream(data));
                try
                {
                    clockOffset = new DateTime(2000 + t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second) - DateTime.Now;
                    return true;
                }
                catch (ArgumentException) { return false; }
            }

            uint index;
            Archive a = _recordArchive(native, ofs, out index);
            if (a != null)
            {
                if (a.RecordSize == 0) a.RecordSize = data.Length;
                index = _ring(a, index);
                if (!a.Records.ContainsKey(index) && a.Count < a.Capacity) a.Count++;
                a.Records[index] = _fit(data, a.RecordSize);
                a.Newest = index;
                return true;
            }

            if (cls == DeviceClass.ClassE && native == (uint)E.OSAccessCode.Chart_Headers)
            {
                _store(native, (uint)_chartHeader(ofs & 0x10000, ofs & 0xFFFF), data);
                return true;
            }

            if (!codes.Contains(native))
                return false;
            // A bit address (bit 24 of the offset, as CreateBitKey makes it): the first data byte
            // sets or clears the bit at the bit offset below it.
            if ((ofs & 0x01000000) != 0 && data.Length > 0)
            {
                uint bit = ofs & 0xFFFFFF;
                byte[] area;
                areas.TryGetValue(native, out area);
                int was = area != null && bit / 8 < area.Length ? area[bit / 8] : 0;
                int mask = 1 << (int)(bit % 8);
                _store(native, bit / 8, new[] { (byte)(data[0] != 0 ? was | mask : was & ~mask) });
                return true;
            }
            _store(native, ofs, data);
            return true;
        }

        /// <summary>The archive of a record key (a record index in the offset, class C's a byte offset), or null.</summary>
        private Archive _recordArchive(uint native, uint ofs, out uint index)
        {
            byte id;
            index = ofs;
            if (native == userArchives)
            {
                index = ofs & ((1u << userShift) - 1);
                return _archive((byte)(6 + (ofs >> userShift)));
            }
            if (!archiveCodes.TryGetValue(native, out id))
                return null;
            Archive a = _archive(id);
            if (cls == DeviceClass.ClassC && a.RecordSize > 0)
                index = ofs / (uint)a.RecordSize;
            return a;
        }

        /// <summary>Where a chart header of a group (0 or 0x10000) is kept.</summary>
        private static long _chartHeader(uint group, long index)
        {
            return (group + index) * 16;
        }

        private Archive _archive(byte id)
        {
            Archive a;
            if (!archives.TryGetValue(id, out a))
                archives[id] = a = new Archive();
            return a;
        }

        private static uint _ring(Archive a, long index)
        {
            long r = index % a.Capacity;
            return (uint)(r < 0 ? r + a.Capacity : r);
        }

        private void _store(uint native, uint ofs, byte[] data)
        {
            byte[] area;
            areas.TryGetValue(native, out area);
            long end = ofs + data.Length;
            if (area == null || area.Length < end)
            {
                byte[] grown = new byte[end];
                // Flash not yet written is erased.
                if (cls == DeviceClass.ClassE && native == (uint)E.OSAccessCode.HW_In_Chip_Flash)
                    for (long l = 0; l < end; l++) grown[l] = 0xFF;
                if (area != null) Array.Copy(area, grown, area.Length);
                areas[native] = area = grown;
            }
            Array.Copy(data, 0, area, ofs, data.Length);
        }

        /// <summary>
        /// The number of records a section body of this length holds: the largest count whose
        /// access size fits the body.
        /// </summary>
        private static int _recordCount(IDeviceSection iSec, int length)
        {
            int best = 0;
            ushort last = 0;
            for (int c = 0; c <= 4096; c++)
            {
                ushort size;
                try { size = iSec.AccessSize(c); }
                catch (Exception) { break; }
                if (size > length || (c > 0 && size < last)) break;
                best = c;
                last = size;
            }
            return best;
        }

        private static byte[] _fit(byte[] data, int count)
        {
            byte[] result = new byte[count];
            Array.Copy(data, result, Math.Min(count, data.Length));
            return result;
        }

        private static byte[] _slice(byte[] data, int offset, int count)
        {
            byte[] result = new byte[count];
            Array.Copy(data, offset, result, 0, Math.Min(count, Math.Max(0, data.Length - offset)));
            return result;
        }
    }
}
