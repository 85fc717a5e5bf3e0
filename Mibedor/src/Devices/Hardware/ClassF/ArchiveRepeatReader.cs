using System;
using System.IO;

using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF
{
	/// <summary>
	/// Reads a device archive record by record through the OS_Arch_Repeat function.
	/// The init read (InitKey, InitSize) asks the archive index function for the archive's state:
	/// four 32-bit words, the newest record index (uint.MaxValue while empty), the stored record
	/// count, the record size in bytes and the ring capacity in records. Each repeat read sends
	/// the absolute ring index of its first record (and, optionally, a record count) as auxiliary
	/// data under Key; the device answers with as many whole records as the read count holds.
	/// </summary>
	public class ArchiveRepeatReader
	{
		/// <summary>
		/// Bytes of the init reply: newest index, record count, record size, capacity.
		/// </summary>
		public const ushort InitReplySize = 16;

		private ArchiveID archiveID;
		private object asyncObject;
		private CommOnRecieveAnalysisReportInfo reportInfoCallback;
		private MemoryStream stream = new MemoryStream();

		private uint archiveIndex = uint.MaxValue;
		private uint archiveRecordSize;
		private uint archiveRecordMax;

		public int FailCount;
		public int CollectedCount;
		public int Overshoot;
		/// <summary>
		/// Absolute ring index of the next blackbox record to read; the callers step it and wrap
		/// it at ArchiveRecordMax.
		/// </summary>
		public uint ArchiveIndexFirst;

		#region ..ctors
		public ArchiveRepeatReader(IDeviceApplication iApp, ArchiveID id, object asyncObj)
		{
			archiveID = id;
			asyncObject = asyncObj;
		}

		public ArchiveRepeatReader(IDeviceApplication iApp, ArchiveID id, object asyncObj, CommOnRecieveAnalysisReportInfo callback)
			: this(iApp, id, asyncObj)
		{
			reportInfoCallback = callback;
		}

		/// <summary>
		/// A user archive (or the alarm archive, ordinal below 0) read by the ArchiveReader.
		/// </summary>
		public ArchiveRepeatReader(IUserArchive iArchive)
			: this(iArchive.App, (iArchive.Ordinal < 0) ? ArchiveID.Alarms : (ArchiveID)(byte)((int)ArchiveID.User + iArchive.Ordinal), iArchive)
		{
			archiveRecordSize = (uint)iArchive.SizeOfRecord;
			archiveRecordMax = (uint)iArchive.MaxRecordCount;
		}
		#endregion

		#region Properties
		public object AsyncObject { get { return asyncObject; } }
		public CommOnRecieveAnalysisReportInfo ReportInfoCallback { get { return reportInfoCallback; } }
		/// <summary>
		/// Auxiliary data of the next repeat read.
		/// </summary>
		public MemoryStream Stream { get { return stream; } }

		public uint InitKey { get { return ApplicationX.ArchiveKeyIndex(archiveID); } }
		public ushort InitSize { get { return InitReplySize; } }

		/// <summary>
		/// Repeat-read key of this archive: the archive id sits in bits 19 and up, as in the other
		/// archive functions.
		/// </summary>
		public uint Key
		{
			get { return ApplicationX.CreateKey(OSAccessCode.OS_Arch_Repeat, (uint)(byte)archiveID << 19); }
		}

		public uint ArchiveRecordSize { get { return archiveRecordSize; } }
		public uint ArchiveRecordMax { get { return archiveRecordMax; } }
		#endregion

		#region Methods
		public void ParseInitResponse(System.IO.Stream reply)
		{
			archiveIndex = Serialization.ReadUInt32(reply);
			Serialization.ReadUInt32(reply);	// stored record count
			archiveRecordSize = Serialization.ReadUInt32(reply);
			archiveRecordMax = Serialization.ReadUInt32(reply);
		}

		/// <summary>
		/// Absolute ring index of the record recordsBack places older than the newest one.
		/// Example: newest 2, capacity 10, 4 back gives 8.
		/// </summary>
		private uint _getAbsoluteIndex(int recordsBack)
		{
			if (archiveRecordMax == 0)
				return archiveIndex - (uint)recordsBack;
			long abs = ((long)archiveIndex - recordsBack) % archiveRecordMax;
			return (uint)((abs < 0) ? abs + archiveRecordMax : abs);
		}

		/// <summary>
		/// Prepares the read of count records, starting recordsBack records older than the newest,
		/// newest first: the auxiliary stream gets the absolute index and the count, and the repeat
		/// key is returned.
		/// </summary>
		public uint GetNextKeyAndParameters(int recordsBack, int count)
		{
			_formatParameters(_getAbsoluteIndex(recordsBack), (uint)count, stream);
			return Key;
		}

		/// <summary>
		/// Key and auxiliary data that read the single record at the absolute ring index absIndex
		/// of archive id.
		/// </summary>
		public static uint CreateAccess(IDeviceApplication iApp, ArchiveID id, uint absIndex, System.IO.Stream stream)
		{
			ArchiveRepeatReader reader = new ArchiveRepeatReader(iApp, id, null);
			_formatParameters(absIndex, 1, stream);
			return reader.Key;
		}

		private static void _formatParameters(uint absIndex, uint count, System.IO.Stream stream)
		{
			stream.SetLength(0);
			Serialization.Write(absIndex, stream);
			Serialization.Write(count, stream);
		}
		#endregion
	}
}
