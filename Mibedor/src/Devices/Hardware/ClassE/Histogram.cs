using System;
using System.IO;

using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using Mibedor.Devices.Communications;

namespace Mibedor.Devices.Hardware.ClassE
{
	/// <summary>
	/// Downloads three device archives (blackbox, analysis, alarms) in that order into one file.
	/// Each archive section is preceded by a 4-byte little-endian byte count, patched in after the
	/// section ends.
	/// </summary>
	internal class Histogram
	{
		/// <summary>
		/// One 40-byte IO record. Up to 6 fit in one read, so a request is at most 240 bytes.
		/// </summary>
		public struct IORecord
		{
			internal const uint Sz = 40;
			internal const uint MaxRecordsPerBuffer = 6;

			private byte[] streamBytes;
			public uint Timestamp;
			public int ADC32_1;
			public int ADC32_2;
			public ushort ADC16;
			public ushort ADC10_1;
			public ushort ADC10_2;
			public ushort ADC10_3;
			public ushort ADC10_4;
			public float BoardTemperature;
			public ushort PWMOutput_1;
			public ushort PWMOutput_2;
			public ushort PWMOutput_3;
			public ushort PWMOutput_4;
			public ushort PWMOutput_5;
			public ushort DAC16_1;
			public ushort ADC16_2;
			public byte ValveOutputs;
			public byte SolenoidOutputs;
			public byte RelayOutputs;
			public ushort PseudoOutputs;
			public byte DiscreteInputs;
			public ushort PseudoInputs;
			public ushort Flags;        // Including Event alarm flags.

			public bool Procedure1Start { get { return (this.Flags & 0x0001) != 0; } }
			public bool Procedure1Stop { get { return (this.Flags & 0x0002) != 0; } }
			public bool Procedure2Start { get { return (this.Flags & 0x0004) != 0; } }
			public bool Procedure2Stop { get { return (this.Flags & 0x0008) != 0; } }
			public bool Halted { get { return (this.Flags & 0x0010) != 0; } }
			public bool Bypass { get { return (this.Flags & 0x0020) != 0; } }
			public bool Motor { get { return (this.Flags & 0x0040) != 0; } }

			/// <summary>
			/// Just read, so don't rely on the serialized byte[] that I create,
			/// it may have nothing to do with the original data.
			/// </summary>
			/// <param name="stream"></param>
			public void Read(MemoryStream stream)
			{
				// Only the raw 40 bytes are kept for Write. The decoded fields are never packed
				// back into bytes.
				_read(ref this, stream);
			}

			public void Write(Stream stream)
			{
				// Throws if Read was never called, because streamBytes is still null.
				stream.Write(this.streamBytes, 0, this.streamBytes.Length);
			}

			private static void _read(ref IORecord obj, Stream stream)
			{
				obj.streamBytes = new byte[IORecord.Sz];
				// The return value of Read is ignored. On a short stream the tail of the 40-byte
				// buffer stays zero.
				stream.Read(obj.streamBytes, 0, obj.streamBytes.Length);

				obj.Timestamp = _readUInt32(obj.streamBytes, 0);
				obj.ADC32_1 = _readInt32(obj.streamBytes, 4);
				obj.ADC32_2 = _readInt32(obj.streamBytes, 8);
				obj.ADC16 = _readUInt16(obj.streamBytes, 12);

				// These are 10 bit values, not aligned with the 8-bit buffer.
				// Use bit offsets instead of byte.
				obj.ADC10_1 = _read10BitValue(obj.streamBytes, 112);
				// Bit offsets 112 to 142 put the four 10-bit values in bytes 14 through 18. For
				// example, bit 122 is byte 15, shifted right by 2.
				obj.ADC10_2 = _read10BitValue(obj.streamBytes, 122);
				obj.ADC10_3 = _read10BitValue(obj.streamBytes, 132);
				obj.ADC10_4 = _read10BitValue(obj.streamBytes, 142);

				obj.DiscreteInputs = (byte)(obj.streamBytes[19] & 0x0F);
				// Shares byte 19 with DiscreteInputs. The low nibble is discrete and the remaining
				// 12 bits are pseudo inputs.
				obj.PseudoInputs = (ushort)(_readUInt16(obj.streamBytes, 19) >> 4);
				obj.ValveOutputs = (byte)(obj.streamBytes[21] & 0x0F);
				obj.RelayOutputs = (byte)((obj.streamBytes[21] & 0xF0) >> 4);
				obj.PseudoOutputs = (_readUInt16(obj.streamBytes, 22));
				// Bit 6 of the high byte of each PWM word (bytes 27, 29, 31, 33, 35) is a solenoid
				// output, packed into bits 0 to 4.
				obj.SolenoidOutputs = (byte)((obj.streamBytes[27] & 0x40) >> 6);
				obj.SolenoidOutputs |= (byte)((obj.streamBytes[29] & 0x40) >> 5);
				obj.SolenoidOutputs |= (byte)((obj.streamBytes[31] & 0x40) >> 4);
				obj.SolenoidOutputs |= (byte)((obj.streamBytes[33] & 0x40) >> 3);
				obj.SolenoidOutputs |= (byte)((obj.streamBytes[35] & 0x40) >> 2);
				// The mask 0x3FFF drops the solenoid and flag bits held in the top two bits of
				// each word.
				obj.PWMOutput_1 = (ushort)(_readUInt16(obj.streamBytes, 26) & 0x3FFF);
				obj.PWMOutput_2 = (ushort)(_readUInt16(obj.streamBytes, 28) & 0x3FFF);
				obj.PWMOutput_3 = (ushort)(_readUInt16(obj.streamBytes, 30) & 0x3FFF);
				obj.PWMOutput_4 = (ushort)(_readUInt16(obj.streamBytes, 32) & 0x3FFF);
				obj.PWMOutput_5 = (ushort)(_readUInt16(obj.streamBytes, 34) & 0x3FFF);
				obj.DAC16_1 = _readUInt16(obj.streamBytes, 36);
				obj.ADC16_2 = _readUInt16(obj.streamBytes, 38);

				// The high nibble of byte 25 gives Flags bits 0 to 3. Bit 7 of bytes 27 through 35
				// gives Flags bits 4 to 8, so Halted, Bypass and Motor come from bytes 27, 29 and
				// 31.
				obj.Flags = (ushort)(obj.streamBytes[25] >> 4);
				obj.Flags |= (ushort)((obj.streamBytes[27] & 0x80) >> 3);
				obj.Flags |= (ushort)((obj.streamBytes[29] & 0x80) >> 2);
				obj.Flags |= (ushort)((obj.streamBytes[31] & 0x80) >> 1);
				obj.Flags |= (ushort)(obj.streamBytes[33] & 0x80);
				obj.Flags |= (ushort)((obj.streamBytes[35] & 0x80) << 1);

				// Bytes 24 and 25 also hold flags in their high nibble, so the temperature reader
				// masks to 11 bits.
				obj.BoardTemperature = _readTemperature(obj.streamBytes, 24);
			}

			/// <summary>
			/// Little-endian.
			/// </summary>
			private static uint _readUInt32(byte[] buffer, int byteOffset)
			{
				uint value = 0;
				value = buffer[byteOffset];
				value |= ((uint)buffer[byteOffset + 1] << 8);
				value |= ((uint)buffer[byteOffset + 2] << 16);
				value |= ((uint)buffer[byteOffset + 3] << 24);

				return value;
			}

			private static int _readInt32(byte[] buffer, int byteOffset)
			{
				return (int)_readUInt32(buffer, byteOffset);
			}

			private static ushort _readUInt16(byte[] buffer, int byteOffset)
			{
				ushort value = 0;
				value = buffer[byteOffset];
				value |= (ushort)(buffer[byteOffset + 1] << 8);

				return value;
			}

			/// <summary>
			/// Reads two bytes, so bitOffset / 8 + 1 must lie inside the buffer.
			/// </summary>
			private static ushort _read10BitValue(byte[] buffer, int bitOffset)
			{
				ushort value = 0;
				int byteOffset = bitOffset / 8;
				int bitsToRight = bitOffset % 8;
				value = buffer[byteOffset];
				value |= (ushort)(buffer[byteOffset + 1] << 8);
				value >>= bitsToRight;
				value &= 0x03FF;

				return value;
			}

			private static bool _readFlag(byte[] buffer, int bitOffset)
			{
				byte by = buffer[bitOffset / 8];
				int bitsToRight = bitOffset % 8;
				by >>= bitsToRight;

				return (by & 0x01) != 0;
			}

			private static float _readTemperature(byte[] buffer, int byteOffset)
			{
				ushort value = 0;
				value = buffer[byteOffset];
				value |= (ushort)(buffer[byteOffset + 1] << 8);
				value &= 0x07FF;

				// Shifting left by 5 moves bit 10 into the sign bit, so the 11-bit value is
				// signed, in 1/16 degree steps. For example, 0x7FF becomes -32, which is -0.0625
				// °C.
				short shortCelsius = (short)(value << 5);
				float celsius = (float)shortCelsius / (512.0f);
				return celsius;
			}
		}

		/// <summary>
		/// Because there is a still chance that the device data will not be sequential,
		/// read the index, then immediately read the subsequent data chunk.
		/// Read differently in each phase.
		/// </summary>
		private enum PollState
		{
			/// <summary>
			/// The order here is the order of the sections in the output file.
			/// </summary>
			BlackboxIndex,
			BlackboxRecords,
			AnalysisIndex,
			AnalysisRecords,
			AlarmIndex,
			AlarmRecords,
			Complete
		}

		private string filePath;
		private IDeviceApplication iApp;
		private byte[] scoop = new byte[4096];

		private FileStream fStream;
		private long markerPosition;        // Seek here before write a byte count.

		// Records will be read newest-to-oldest
		private uint archiveIndex = 0;
		// Because of analyses (trips), the numbers of records is not intuitive.
		// These are counts of records read.
		private uint archiveCount = 0;
		/// <summary>
		/// The index is read just before its records, so the walk starts from the device's newest
		/// entry.
		/// </summary>
		private PollState state = PollState.BlackboxIndex;

		// Copied from device constants
		private const int BlackboxRecordSz = 20;
		/// <summary>
		/// Max is the ring size used for wraparound. Count is how many records are downloaded,
		/// newest first.
		/// </summary>
		private const int BlackboxRecordMax = 5872025;
		private const int BlackboxRecordCount = 5818025;

		private const int AnalysisRecordSz = 1452;
		private const int AnalysisRecordMax = 2888;
		private const int AnalysisRecordCount = 2876;

		private const int AlarmRecordSz = 12;
		private const int AlarmRecordMax = 9500;
		private const int AlarmRecordCount = 9400;

		/// <summary>
		/// IO events are flagged in a flags field of the IO Record. The flags are
		/// in their own log, but the addition of the point in that log to IO Record.
		/// </summary>
		/// <param name="pFilePath">Output file. One.</param>
		public Histogram(string pFilePath)
		{
			// This constructor sets no link, so Start cannot be used on an instance built this
			// way.
			if (!File.Exists(pFilePath)) {
				throw new SystemException("Cannot open Histogram");
			}

			this.filePath = pFilePath;
		}

		public Histogram(IDeviceApplication pIApp, string pFilePath)
		{
			if (pIApp.DiscoveryInfo.InstanceMethod != Discovery.Source.Device) {
				throw new SystemException("Configuration must be from device");
			}

			this.filePath = pFilePath;
			this.iApp = pIApp;
		}

		public void Start()
		{
			this.state = PollState.BlackboxIndex;
			this.fStream = new FileStream(this.filePath, FileMode.OpenOrCreate);
			// Truncates any existing file. The first _markPosition writes a zero count at offset
			// 0, reserving space for the blackbox section's length.
			this.fStream.SetLength(0);
			markerPosition = 0;

			this._nextPhase(PollState.BlackboxIndex);
		}

		private void _onRx(CommResponseCode code, Stream stream, object async)
		{
			// On any failure or unknown state the file is closed and the download stops silently.
			// Finishing the alarms also ends here.
			bool abort = false;
			if (code == CommResponseCode.Success) {
				switch (this.state) {
					case PollState.BlackboxIndex:
						this.archiveIndex = Serialization.ReadUInt32(stream);
						this._requestNextBlackboxRecords();
						break;
					case PollState.BlackboxRecords:
						if (this._parseBlackboxRecords(stream)) {
							this._requestNextBlackboxRecords();		// Get the next chunk
						} else {
							// Moving to the next phase patches the previous section's byte count
							// into the file.
							this._nextPhase(PollState.AnalysisIndex);
						}
						break;
					case PollState.AnalysisIndex:
						this.archiveIndex = Serialization.ReadUInt32(stream);
						this._requestNextAnalysisRecords();
						break;
					case PollState.AnalysisRecords:
						if (this._parseAnalysisRecords(stream)) {
							this._requestNextAnalysisRecords();		// Get the next chunk
						} else {
							this._nextPhase(PollState.AlarmIndex);
						}
						break;
					case PollState.AlarmIndex:
						this.archiveIndex = Serialization.ReadUInt32(stream);
						this._requestNextAlarmRecords();
						break;
					case PollState.AlarmRecords:
						if (this._parseAlarmRecords(stream)) {
							this._requestNextAlarmRecords();		// Get the next chunk
						} else {
							// After the alarms, a final _markPosition writes the length of the
							// alarm section.
							this._nextPhase(PollState.Complete);
							abort = true;
						}
						break;
					default:
						abort = true;
						break;
				}
			} else {
				abort = true;
			}

			if (abort) {
				this.fStream.Close();
			}
		}

		private void _requestNextBlackboxRecords()
		{
			this.state = PollState.BlackboxRecords;
			uint count = BlackboxRecordCount - archiveCount;
			uint maxRecordsPerBuffer = IORecord.MaxRecordsPerBuffer;
			// For example, with 3 records remaining the request is 3 × 40 = 120 bytes instead of
			// 240.
			uint recordCount = count > maxRecordsPerBuffer ? maxRecordsPerBuffer : count;
			ushort size = (ushort)(recordCount * IORecord.Sz);

			uint address = DeviceCore.ArchiveKeyCreateKey(DeviceCore.ArchiveID.Blackbox, (int)this.archiveIndex);
			XPlatformInterconnect.Read(this.iApp.Link, null, address, size, this._onRx);
		}

		private bool _parseBlackboxRecords(Stream stream)
		{
			// Trailing bytes short of a whole record are ignored.
			int count = (int)stream.Length / (int)IORecord.Sz;
			for (int i = 0; i < count; ++i) {
				stream.Read(this.scoop, 0, (int)IORecord.Sz);
				this.fStream.Write(this.scoop, 0, (int)IORecord.Sz);

				// Steps backward through the ring, wrapping from 0 to Max - 1, because records are
				// read newest to oldest.
				if (this.archiveIndex != 0) {
					--this.archiveIndex;
				} else {
					this.archiveIndex = BlackboxRecordMax - 1;
				}
				++this.archiveCount;
			}

			return this.archiveCount < BlackboxRecordCount;
		}

		private void _requestNextAnalysisRecords()
		{
			this.state = PollState.AnalysisRecords;
			uint address = DeviceCore.ArchiveKeyCreateKey(DeviceCore.ArchiveID.Analysis, (int)this.archiveIndex);
			// Exactly one 1452-byte record is requested per read.
			XPlatformInterconnect.Read(this.iApp.Link, null, address, AnalysisRecordSz, this._onRx);
		}

		private bool _parseAnalysisRecords(Stream stream)
		{
			int count = (int)stream.Length / AnalysisRecordSz;     // Doesn't go over a 2K boundary.
			for (int i = 0; i < count; ++i) {
				stream.Read(this.scoop, 0, AnalysisRecordSz);
				this.fStream.Write(this.scoop, 0, AnalysisRecordSz);

				if (this.archiveIndex != 0) {
					--this.archiveIndex;
				} else {
					this.archiveIndex = AnalysisRecordMax - 1;
				}
				++this.archiveCount;
			}

			return this.archiveCount < AnalysisRecordCount;
		}

		private void _requestNextAlarmRecords()
		{
			this.state = PollState.AlarmRecords;
			uint count = AlarmRecordCount - this.archiveCount;
			// 21 × 12 = 252 bytes per alarm read.
			uint maxRecordsPerBuffer = 21;
			uint recordCount = count > maxRecordsPerBuffer ? maxRecordsPerBuffer : count;
			ushort size = (ushort)(recordCount * AlarmRecordSz);     // Doesn't go over a 2K boundary.
			uint address = DeviceCore.ArchiveKeyCreateKey(DeviceCore.ArchiveID.Alarms, (int)this.archiveIndex);
			XPlatformInterconnect.Read(this.iApp.Link, null, address, size, this._onRx);
		}

		private bool _parseAlarmRecords(Stream stream)
		{
			int count = (int)stream.Length / AlarmRecordSz;
			for (int i = 0; i < count; ++i) {
				stream.Read(this.scoop, 0, AlarmRecordSz);
				this.fStream.Write(this.scoop, 0, AlarmRecordSz);

				if (this.archiveIndex != 0) {
					--this.archiveIndex;
				} else {
					this.archiveIndex = AlarmRecordMax - 1;
				}
				++this.archiveCount;
			}

			return this.archiveCount < AlarmRecordCount;
		}

		/// <summary>
		/// Every phase change, including the first, writes the byte count of the section just
		/// finished. It also resets archiveCount, so each archive counts its records from zero.
		/// </summary>
		private void _nextPhase(PollState pState)
		{
			this.state = pState;
			this._markPosition();

			uint address;
			switch (this.state) {
				case PollState.BlackboxIndex:
					address = DeviceCore.ArchiveKeyIndex(DeviceCore.ArchiveID.Blackbox);
					break;
				case PollState.AnalysisIndex:
					address = DeviceCore.ArchiveKeyIndex(DeviceCore.ArchiveID.Analysis);
					break;
				case PollState.AlarmIndex:
					address = DeviceCore.ArchiveKeyIndex(DeviceCore.ArchiveID.Alarms);
					break;
				default:
					return;
			}

			this.archiveCount = 0;
			XPlatformInterconnect.Read(this.iApp.Link, null, address, (ushort)sizeof(uint), this._onRx);
		}

		/// <summary>
		/// Seek back to the marker position and write the byte count since then.
		/// </summary>
		private void _markPosition()
		{
			// Assume we use 32 bits, because Mibedor does.
			long seekPosition = this.fStream.Position;
			// The count includes the 4 count bytes themselves. A section of N bytes of records
			// after a marker gives N + 4.
			uint byteCount = (uint)(seekPosition - this.markerPosition);

			// The file position is restored to the old end, where 4 bytes are reserved for the
			// next section's count unless the download is complete, and markerPosition is set
			// to the old end.
			this.fStream.Seek(this.markerPosition, SeekOrigin.Begin);
			this.fStream.WriteByte((byte)(byteCount & 0xFF));
			byteCount >>= 8;
			this.fStream.WriteByte((byte)(byteCount & 0xFF));
			byteCount >>= 8;
			this.fStream.WriteByte((byte)(byteCount & 0xFF));
			byteCount >>= 8;
			this.fStream.WriteByte((byte)(byteCount & 0xFF));
			byteCount >>= 8;

			this.markerPosition = seekPosition;
			this.fStream.Seek(seekPosition, SeekOrigin.Begin);
			if (this.state != PollState.Complete) {
				this.fStream.Write(new byte[4], 0, 4);
			}
		}
	}
}
