using System;
using System.IO;

using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassE
{
	/// <summary>
	/// Reads a device archive newest record first through the OS_Arch_Repeat function.
	/// The init read (InitKey, InitSize) asks the archive index function for the archive's state:
	/// four 32-bit words, the newest record index (uint.MaxValue while empty), the stored record
	/// count, the record size in bytes and the ring capacity in records. Each repeat read sends
	/// the absolute ring index of its first record as auxiliary data under the repeat key; the
	/// device answers with as many whole records, going back from there, as the read count holds.
	/// </summary>
	internal class ArchiveRepeatReader
	{
		/// <summary>
		/// Bytes of the init reply: newest index, record count, record size, capacity.
		/// </summary>
		public const ushort InitReplySize = 16;

		private DeviceCore.ArchiveID archiveID;
		private object asyncObject;
		private CommOnRecieveAnalysisReportInfo reportInfoCallback;
		private MemoryStream stream = new MemoryStream();

		private uint archiveIndex = uint.MaxValue;
		private int archiveRecordSize;
		private uint archiveRecordMax;

		public int FailCount;
		public int CollectedCount;
		public int Overshoot;

		#region ..ctors
		public ArchiveRepeatReader(IDeviceApplication iApp, DeviceCore.ArchiveID id, object asyncObj)
		{
			archiveID = id;
			asyncObject = asyncObj;
		}

		public ArchiveRepeatReader(IDeviceApplication iApp, DeviceCore.ArchiveID id, object asyncObj, CommOnRecieveAnalysisReportInfo callback)
			: this(iApp, id, asyncObj)
		{
			reportInfoCallback = callback;
		}

		/// <summary>
		/// A user archive (or the alarm archive, ordinal below 0) read by the ArchiveReader.
		/// </summary>
		public ArchiveRepeatReader(IUserArchive iArchive)
			: this(iArchive.App, (iArchive.Ordinal < 0) ? DeviceCore.ArchiveID.Alarms : (DeviceCore.ArchiveID)(byte)((int)DeviceCore.ArchiveID.User1 + iArchive.Ordinal), iArchive)
		{
			archiveRecordSize = iArchive.SizeOfRecord;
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

		public uint InitKey { get { return DeviceCore.ArchiveKeyIndex(archiveID); } }
		public ushort InitSize { get { return InitReplySize; } }

		/// <summary>
		/// Repeat-read key of this archive: the archive id sits in bits 19 and up.
		/// </summary>
		public uint Key
		{
			get { return DeviceCore.CreateKey(OSAccessCode.OS_Arch_Repeat, (uint)(byte)archiveID << 19); }
		}

		/// <summary>
		/// Newest record index from the init reply; the blackbox sample poll steps it on.
		/// </summary>
		public uint ArchiveIndex { get { return archiveIndex; } set { archiveIndex = value; } }
		public int ArchiveRecordSize { get { return archiveRecordSize; } }
		#endregion

		#region Methods
		public void ParseInitResponse(System.IO.Stream reply)
		{
			archiveIndex = Serialization.ReadUInt32(reply);
			Serialization.ReadUInt32(reply);	// stored record count
			archiveRecordSize = (int)Serialization.ReadUInt32(reply);
			archiveRecordMax = Serialization.ReadUInt32(reply);
		}

		/// <summary>
		/// Prepares the read that starts recordsBack records older than the newest: the auxiliary
		/// stream gets that record's absolute ring index, and the repeat key is returned.
		/// Example: newest 2, capacity 10, 4 back gives index 8.
		/// </summary>
		public uint GetNextKeyAndParameters(int recordsBack)
		{
			long abs = (long)archiveIndex - recordsBack;
			if (archiveRecordMax != 0)
			{
				abs %= archiveRecordMax;
				if (abs < 0)
					abs += archiveRecordMax;
			}
			stream.SetLength(0);
			Serialization.Write((uint)abs, stream);
			stream.Seek(0, SeekOrigin.Begin);
			return Key;
		}
		#endregion
	}
}
