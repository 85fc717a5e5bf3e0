/*
 * Keeps a list of analysis cycles and loads or saves them as chart files; each cycle holds one
 * integer sample trace per analog channel plus a report. The loading constructor reads the
 * identifier at the start of the stream and picks one reader from it. Every AnalysisCycle
 * constructor registers the new cycle with the recorder through addCycle, so the readers only
 * construct cycles and never add them themselves. Live acquisition uses four processing slots:
 * AddBlackboxRecord passes each incoming record to every occupied slot, and EndUpdate then
 * notifies the trace watchers and the recorder callback. Save writes only the newest layout, as
 * sections that each begin with a type code and the offset where the section ends.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Mibedor.Devices.Utilities;

namespace Mibedor.Devices
{
	public class ChartRecorder
	{
		/// <summary>
		/// UpdateEndUser passes these values to the OnChartUpdate handler, together with the object
		/// that changed, which is either a cycle or the recorder itself.
		/// </summary>
		public enum ChangeType
		{
			Samples,
			CalibraionTable,
			TimedEvents,
			Results,
			DropCycle,
			AddCycle,
			None,
		}

		public delegate void OnChartUpdate(ChangeType changeTyp, Object asyncObject);
		/// <summary>
		/// The readers pass OnLoaderInit the number of analyses about to be loaded. They pass
		/// OnLoaderUpdate a progress text with the zero-based analysis index, or -1 for steps that
		/// are not per analysis.
		/// </summary>
		public delegate void OnLoaderInit(int cycleCount);
		public delegate void OnLoaderUpdate(string updateText, int cycleIndex);

		/// <summary>
		/// Matches the four entries that liveAnalysisCycles is created with.
		/// </summary>
		public const int		MaxProcessingSlots = 4;

		/// <summary>
		/// Each constant is one bit, giving a start bit and a stop bit for each of C0 to C3, so any
		/// combination fits in one byte; for example C1 start together with C0 stop is 4 | 2 = 6.
		/// </summary>
		public const byte		IORecFlag_C0_Start = 1;
		public const byte		IORecFlag_C0_Stop = 2;
		public const byte		IORecFlag_C1_Start = 4;
		public const byte		IORecFlag_C1_Stop = 8;
		public const byte		IORecFlag_C2_Start = 16;
		public const byte		IORecFlag_C2_Stop = 32;
		public const byte		IORecFlag_C3_Start = 64;
		public const byte		IORecFlag_C3_Stop = 128;

		// File Type Codes
		public enum FileCode : int
		{
			/// <summary>
			/// version1Read compares the type of its first section header with Version1.
			/// </summary>
			VersionOld		= 0,			// Old Pre-Nitrox	File
			Version1		= 1,			// Nitrox			File
			Version2		= 2,			// GA-Auto MRU		File

			Version3		= 3,			// GA_Auto First	File

		}

		// Supported File Version Number
		private static Guid fileID1 = new Guid("48AB8132-9E09-4E79-9612-EDF0C481D574");		// Nitrox File
		/// <summary>
		/// The loading constructor compares the stream's leading bytes with this identifier and the
		/// ones next to it to choose a reader; _write4 writes only fileID4, so the other three are
		/// read and never written.
		/// </summary>
		private static Guid fileID2 = new Guid("EB510253-3B8F-44C1-A515-425EE01571CE");		// Nitrox File without locals!!
		private static Guid fileID3 = new Guid("C956DEE4-EB69-4060-939A-F69E895FCF2D");		// Ga Auto without locals.
		private static Guid fileID4 = new Guid("275CF591-0AAE-452A-A415-8B17D7AF624C");		// GA_AUTO with check points.

		/// <summary>
		/// Section type codes, stored as the first int of each section header; the readers switch
		/// on them and step over any code they do not handle by seeking to the section end.
		/// </summary>
		private const int FTDeviceInfo		= 0;
		private const int FTApplication		= 1;
		private const int FTAnalysisData	= 2;
		private const int FTSettings		= 3;
		private const int FTAdcRecords		= 4;
		private const int FTTraceColors		= 5;
		private const int FTTraceEnables	= 6;
		private const int FTSubApps         = 7;
		private const int FTSubApplication  = 8;
		private const uint vID = 0xFFFFFFFB;

		//-------------------------------------------------------------------------------
		// GapTrack
		private struct GapTrack
		{
			/// <summary>
			/// One break in the wrapping ordinal sequence found by version1Read: GapStart is the
			/// ordinal that was expected, GapEnd the one that was found, SampleIndex the record
			/// where the break occurred, and SinceLastGap the number of records since the previous
			/// break.
			/// </summary>
			public byte GapStart;
			public byte GapEnd;
			public int SampleIndex;
			public int SinceLastGap;

			public GapTrack(int sIndex, int gapCount, byte gStart, byte gEnd)
			{
				this.GapStart = gStart;
				this.GapEnd = gEnd;
				this.SampleIndex = sIndex;
				this.SinceLastGap = gapCount;
			}
			public override string ToString()
			{
				return string.Format("At:{0}[{1}], {2} - {3}", this.SampleIndex, this.SinceLastGap, this.GapStart, this.GapEnd);
			}
		}

		//-------------------------------------------------------------------------------
		// ADCRecord
		public struct ADCRecord : IADCRecord
		{
			/// <summary>
			/// Fields in their order on the stream; Read and Write handle them in exactly this
			/// order, so moving or adding a field changes the raw record layout used by format 1
			/// and format 2 files.
			/// </summary>
			private	uint			timestamp;
			private	byte			adcIndex;
			private byte			flags;
			private	int				adc32_1;
			private int				adc32_2;
			private	ushort			adc16;
			private ushort			adc14_1;
			private ushort			adc14_2;
			private ushort			adc14_3;
			private ushort			adc14_4;
			private ushort			dis;

			public byte	 Flags { get { return this.flags; } }

			/// <summary>
			/// Exposes the one-byte adcIndex, which the strip-chart Parse fills with the fraction
			/// of a second and version1Read checks as a counter that wraps after 15.
			/// </summary>
			public uint	 Ordinal	{ get { return this.adcIndex; } }

			/// <summary>
			/// The indexer reaches seven values; timestamp, flags and dis are not reachable through
			/// it.
			/// </summary>
			public uint TraceCount { get { return 7; } }

			/// <summary>
			/// Positions 0 and 1 are the two 32-bit values, 2 is the 16-bit value and 3 to 6 are
			/// the four adc14 fields; the unsigned fields widen to int without sign, and any other
			/// position gives int.MinValue.
			/// </summary>
			public int this[int index]
			{
				get
				{
					switch(index)
					{
					case (0):	return this.adc32_1;
					case (1):	return this.adc32_2;
					case (2):	return this.adc16;
					case (3):	return this.adc14_1;
					case (4):	return this.adc14_2;
					case (5):	return this.adc14_3;
					case (6):	return this.adc14_4;
					}
					return int.MinValue;
				}
			}
			/// <summary>
			/// A struct local must have every field assigned before it is returned, so each one is
			/// set to zero here.
			/// </summary>
			public static ADCRecord	Empty
			{
				get
				{
					ADCRecord rec;

					rec.timestamp = 0;
					rec.adcIndex = 0;
					rec.flags = 0;
					rec.adc32_1 = 0;
					rec.adc32_2 = 0;
					rec.adc16 = 0;
					rec.adc14_1 = 0;
					rec.adc14_2 = 0;
					rec.adc14_3 = 0;
					rec.adc14_4 = 0;
					rec.dis = 0;

					return rec;
				}
			}

			/// <summary>
			/// Sets only the timestamp, the ordinal, the first 32-bit value from trace 0 and, when
			/// the cycle has a second trace, the 16-bit value from trace 1. Because rec is passed
			/// by reference, every other field keeps what the record held before.
			/// </summary>
			public static void Parse(ref ADCRecord rec, uint timestamp, byte tsFrac, ChartRecorder.AnalysisCycle cycle, int index)
			{
				rec.timestamp = timestamp;
				rec.adcIndex = tsFrac;

				rec.adc32_1	= cycle[0][index];
				// The cast keeps the low 16 bits, so a trace value of -1 is stored as 65535.
				if(cycle.TraceCount > 1) rec.adc16 = (ushort)cycle[1][index];
			}
			/// <summary>
			/// Same mapping as the overload above, but for a cycle read from the older strip-chart
			/// format.
			/// </summary>
			public static void Parse(ref ADCRecord rec, uint timestamp, byte tsFrac, StripChartI.Cycle cycle, int index)
			{
				rec.timestamp = timestamp;
				rec.adcIndex = tsFrac;

				rec.adc32_1	= cycle[0][index];
				if(cycle.TraceCount > 1) rec.adc16 = (ushort)cycle[1][index];
			}
			/// <summary>
			/// Only the two 32-bit values change; everything else in rec is left as it was.
			/// </summary>
			public static void Parse(ref ADCRecord rec, int sVal1, int sVal2)
			{
				rec.adc32_1	= sVal1;
				rec.adc32_2	= sVal2;
			}
			/// <summary>
			/// Copies the ordinal, the flags and all seven indexed values; the ordinal is truncated
			/// to a byte and positions 2 to 6 to ushort, so an Ordinal of 300 is stored as 44.
			/// Timestamp and dis are left untouched.
			/// </summary>
			public static void Parse(ref ADCRecord rec, IADCRecord iRec)
			{
				rec.adcIndex = (byte)iRec.Ordinal;
				rec.flags = iRec.Flags;

				rec.adc32_1	= iRec[0];
				rec.adc32_2	= iRec[1];
				rec.adc16	= (ushort)iRec[2];
				rec.adc14_1 = (ushort)iRec[3];
				rec.adc14_2 = (ushort)iRec[4];
				rec.adc14_3 = (ushort)iRec[5];
				rec.adc14_4 = (ushort)iRec[6];
			}
			/// <summary>
			/// Reads the fields in declaration order, mirroring Write exactly.
			/// </summary>
			public static void Read(ref ADCRecord rec, Stream stream)
			{
				rec.timestamp = Serialization.ReadUInt32(stream);
				rec.adcIndex  = Serialization.ReadByte(stream);
				rec.flags = Serialization.ReadByte(stream);
				rec.adc32_1 = Serialization.ReadInt32(stream);
				rec.adc32_2 = Serialization.ReadInt32(stream);
				rec.adc16   = Serialization.ReadUInt16(stream);
				rec.adc14_1 = Serialization.ReadUInt16(stream);
				rec.adc14_2 = Serialization.ReadUInt16(stream);
				rec.adc14_3 = Serialization.ReadUInt16(stream);
				rec.adc14_4 = Serialization.ReadUInt16(stream);
				rec.dis = Serialization.ReadUInt16(stream);
			}
			/// <summary>
			/// Writes every field, including timestamp and dis, which only Read, Empty and the
			/// cycle-based Parse overloads ever set.
			/// </summary>
			public static void Write(ADCRecord rec, Stream stream)
			{
				Serialization.Write(rec.timestamp, stream);
				Serialization.Write(rec.adcIndex, stream);
				Serialization.Write(rec.flags, stream);
				Serialization.Write(rec.adc32_1, stream);
				Serialization.Write(rec.adc32_2, stream);
				Serialization.Write(rec.adc16, stream);
				Serialization.Write(rec.adc14_1, stream);
				Serialization.Write(rec.adc14_2, stream);
				Serialization.Write(rec.adc14_3, stream);
				Serialization.Write(rec.adc14_4, stream);
				Serialization.Write(rec.dis, stream);
			}
			public override string ToString()
			{
				return string.Format("{0}.{1} [{2}] {3} {4} {5} {6} {7} {8} {9}", 
					this.timestamp, this.adcIndex, this.flags, this.adc32_1, this.adc32_2, this.adc16, this.adc14_1, this.adc14_2, this.adc14_3, this.adc14_4);
			}

		}

		//-------------------------------------------------------------------------------
		// IADCRecord
		public interface IADCRecord
		{
			/// <summary>
			/// Implemented by ADCRecord; AddBlackboxRecord and the remote-record AnalysisCycle
			/// constructor copy any implementation into an ADCRecord through Parse before using it.
			/// </summary>
			byte Flags { get; }

			/// <summary>
			/// Index of record.
			/// </summary>
			uint Ordinal { get; }
			/// <summary>
			/// Number of ADC fields.
			/// </summary>
			uint TraceCount { get; }
			/// <summary>
			/// This is the raw data of an ADC record.
			/// </summary>
			int this[int traceIndex] { get; }
		}

		//-------------------------------------------------------------------------------
		// ChartRecorder

		private List<IDeviceApplication> iApps = new List<IDeviceApplication>();

		/// <summary>
		/// True only when the recorder was built empty; the loading constructor leaves it false.
		/// </summary>
		private	bool					isNewFile;
		/// <summary>
		/// Set by the loading constructor and by SaveAs; FileName strips the folder and the
		/// extension from it.
		/// </summary>
		private	string					filePath;
		/// <summary>
		/// Index 0 backs IsPointsOnly and index 1 backs IsFiltered. The array length is the count
		/// written to the settings section, and the readers keep only as many stored values as fit.
		/// </summary>
		private	bool[]					settings = new bool[2];
		/// <summary>
		/// All cycles in the order they were built; the AnalysisCycle constructors append to it, so
		/// a live cycle appears here as well as in its slot.
		/// </summary>
		private	List<AnalysisCycle>		analysisCycles = new List<AnalysisCycle>();

		/// <summary>
		/// One entry per processing slot, null when the slot is idle; the slot methods index it
		/// directly, so a slot outside 0 to 3 throws IndexOutOfRangeException.
		/// </summary>
		private	AnalysisCycle[]			liveAnalysisCycles = new AnalysisCycle[4];
		/// <summary>
		/// The application passed to the constructor; Save writes it as the main application
		/// section, and addCycle adds a cycle's application to iApps only when it differs from this
		/// one.
		/// </summary>
		private	IDeviceApplication		iAppEnv;
		/// <summary>
		/// Scratch record reused by AddBlackboxRecord and by the loaders; ADCRecord is a struct, so
		/// each samples.Add or AddSample stores a copy, and later reuse does not change records
		/// already stored.
		/// </summary>
		private	ADCRecord				adcRec;
		/// <summary>
		/// One enable flag per pen, sized and defaulted by init and overwritten by the readers.
		/// </summary>
		private bool[]					penEnables;
		/// <summary>
		/// While this is true, TerminateCycle leaves the finished cycle in analysisCycles instead
		/// of dropping it.
		/// </summary>
		private bool					isRecording = false;


		//===============================
		// IsRecording - State
		//===============================
		public bool IsRecording
		{
			get { return isRecording; }
			set { isRecording = value; }
		}

		//===============================
		// this
		//===============================
		public AnalysisCycle this[int index]
		{
			// An index out of range gives null instead of throwing.
			get { return this.getCycle(index); }
		}

		//===============================
		// CycleCount
		//===============================
		public int CycleCount { get { return this.analysisCycles.Count; } }

		/// <summary>
		/// Returns the slot array itself, so a caller that writes into it changes the recorder's
		/// slots.
		/// </summary>
		public AnalysisCycle[] LiveCycles { get { return this.liveAnalysisCycles; } }

		//===============================
		// DeleteCycle
		//===============================
		public void DeleteCycle(int index)
		{
			// An index out of range is ignored; removing a cycle here does not clear a live slot
			// that still refers to it.
			if(index >= 0 && index < this.analysisCycles.Count)
				this.analysisCycles.RemoveAt(index);
		}
		public void DeleteCycle(AnalysisCycle cycle)
		{
			// Removes the first matching entry; a null cycle, or one that is not listed, changes
			// nothing.
			if(cycle != null) this.analysisCycles.Remove(cycle);
		}

		//===============================
		// NewLiveCycle
		//===============================
		public AnalysisCycle NewLiveCycle(int processingSlot)
		{
			// Terminate the lif cycle first.
			this.TerminateCycle(processingSlot);
			// The previous occupant is terminated first. The new cycle's constructor then adds it
			// to analysisCycles, so afterwards it sits both in the slot and in the list. A
			// DropCycle notice may already have gone out for the previous cycle.
			return (this.liveAnalysisCycles[processingSlot] = new AnalysisCycle(this, this.iAppEnv, processingSlot));
		}
		public AnalysisCycle NewLiveCycle(int processingSlot, AnalysisReportGroup rpt)
		{
			// Terminate the lif cycle first.
			this.TerminateCycle(processingSlot);
			// The report's application becomes the cycle's application; this constructor sets
			// flags to 31, so the cycle starts with FlagCompleted true and sends no AddCycle
			// notice.
			return (this.liveAnalysisCycles[processingSlot] = new AnalysisCycle(this, rpt, processingSlot));
		}

		//===============================
		// TerminateCycle
		//===============================
		public AnalysisCycle TerminateCycle(int processingSlot)
		{
			// If not recording, a live cycle is found in analysisCycles by reference, removed and
			// announced with DropCycle; while recording it stays listed. Either way the slot is
			// cleared and the former occupant, possibly null, is returned.
			AnalysisCycle cycle = this.liveAnalysisCycles[processingSlot];

			if(!this.isRecording && cycle != null)
			{
				for(int index = 0; index < this.analysisCycles.Count; index++)
				{
					if(object.ReferenceEquals(this.analysisCycles[index], cycle))
					{
						this.analysisCycles.RemoveAt(index);
						break;
					}
				}
				this.UpdateEndUser(ChangeType.DropCycle, cycle);
			}

			this.liveAnalysisCycles[processingSlot] = null;
			return cycle;
		}

		//===============================
		// IsLiveCycle - is ptr the supplied cycle
		//===============================
		public bool IsLiveCycle(AnalysisCycle cycle)
		{
			// Compares references only, so a different cycle object is never reported as live.
			if(cycle != null)
			{
				for(int index = 0; index < this.liveAnalysisCycles.Length; index++)
				{
					if(this.liveAnalysisCycles[index] != null && object.ReferenceEquals(cycle, this.liveAnalysisCycles[index]))
						return true;
				}
			}
			return false;
		}

		//===============================
		// ForceTerminateLiveCycle
		//===============================
		public void ForceTerminateLiveCycle(int processingSlot)
		{
			// Same removal and DropCycle notice as TerminateCycle, but done whether or not
			// IsRecording is set, and nothing is returned.
			AnalysisCycle cycle = this.liveAnalysisCycles[processingSlot];
			if(cycle != null)
			{
				for(int index = 0; index < this.analysisCycles.Count; index++)
				{
					if(object.ReferenceEquals(this.analysisCycles[index], cycle))
					{
						this.analysisCycles.RemoveAt(index);
						break;
					}
				}
				this.UpdateEndUser(ChangeType.DropCycle, cycle);
			}

			this.liveAnalysisCycles[processingSlot] = null;
		}

		//===============================
		// AddLiveCycle
		//===============================
		public void AddLiveCycle(AnalysisCycle cycle)
		{
			// Goes through addCycle, which appends without checking whether the cycle is already
			// listed.
			this.addCycle(cycle);
		}

		//===============================
		// PenEnables
		//===============================
		public bool[] PenEnables { get { return this.penEnables; } }

		//===============================
		// SetCallback
		//===============================
		public void SetCallback(OnChartUpdate pCallback)
		{
			// Replaces any earlier handler; a null handler silences notifications, because
			// UpdateEndUser checks for null.
			callback = pCallback;
		}

		//===============================
		// FileName - Short
		//===============================
		public string FileName
		{
			// Path.GetFileNameWithoutExtension returns null for a null path, so a recorder without
			// a path has no FileName.
			get { return Path.GetFileNameWithoutExtension(this.filePath); }
		}

		//===============================
		// FilePath - Long
		//===============================
		public string FilePath
		{
			get { return this.filePath; }
		}

		//===============================
		// IsNewFile - Has the file been saved?
		//===============================
		public bool IsNewFile
		{
			get { return this.isNewFile; }
		}

		//===============================
		// IsPointsOnly - In Chart Display
		//===============================
		public bool IsPointsOnly
		{
			// Defaults to false in init.
			get { return this.settings[0]; }
			set { this.settings[0] = value; }
		}

		//===============================
		// IsFiltered
		//===============================
		public bool IsFiltered
		{
			// Defaults to true in init.
			get { return this.settings[1]; }
			set { this.settings[1] = value; }
		}

		//===============================
		// IAppEnv
		//===============================
		public IDeviceApplication IAppEnv
		{
			get { return this.iAppEnv; }
		}

		//===============================
		// Save
		//===============================
		public void Save(Stream stream)
		{
			// Writes the newest layout, led by fileID4, whatever format the recorder was loaded
			// from.
			this._write4(stream);
		}

		public void SaveAs(string fName, Stream stream)
		{
			// Only the path is recorded here; the caller supplies the stream that is already open.
			this.filePath = fName;
			this.Save(stream);
		}

		//===============================
		// AddBlackboxRecord
		//===============================
		public void AddBlackboxRecord(IADCRecord bbRec)
		{
			// The incoming record is copied into the shared scratch record and then handed to each
			// occupied slot. Each trace of a live cycle appends the value at its own ChannelIndex,
			// so a trace with ChannelIndex 2 receives the 16-bit field.
			ADCRecord.Parse(ref this.adcRec, bbRec);

			for(int index = 0; index < this.liveAnalysisCycles.Length; index++)
			{
				if(this.liveAnalysisCycles[index] != null)
					this.liveAnalysisCycles[index].AddSample(this.adcRec);
			}
		}

		//===============================
		// BeginUpdate
		//===============================
		public void BeginUpdate()
		{
		}

		//===============================
		// EndUpdate
		//===============================
		public void EndUpdate()
		{
			// Allow the live cycles to update their watchers.
			for(int index = 0; index < this.liveAnalysisCycles.Length; index++)
			{
				// Live cycles first push their new samples to their trace watchers; the
				// recorder-level Samples notice, carrying the recorder itself, comes after.
				if(this.liveAnalysisCycles[index] != null)
					this.liveAnalysisCycles[index].EndUpdate();
			}

			// Notify the end user.
			this.UpdateEndUser(ChangeType.Samples, this);
		}

		//===============================
		// UpdateEndUser
		//===============================
		public void UpdateEndUser(ChangeType ct, Object obj)
		{
			// An exception from the handler is caught and discarded, so it does not reach the
			// caller; the handler also stays installed and is called again on the next change.
			try
			{
				if(this.callback != null) this.callback(ct, obj);
			}
			catch(Exception exc)
			{
			}
		}

		//===============================
		// Constructor
		//===============================
		private	OnChartUpdate	callback = null;
		/// <summary>
		/// Loading constructor. init runs first, so penEnables exists before a reader restores it.
		/// If pIApp is null, the first application a reader added becomes the environment
		/// application, and init runs again, which resets settings and pen enables to their
		/// defaults.
		/// </summary>
		public ChartRecorder(IDeviceApplication pIApp, string fName, Stream stream, OnLoaderInit callback1, OnLoaderUpdate callback2)
		{
			this.init(pIApp);
			this.filePath = fName;

			// The Guid(byte[]) constructor needs exactly 16 bytes, so this consumes the leading
			// identifier.
			Guid fileID = new Guid(Serialization.ReadBytes(stream, Miscellaneous.SzGUID));
			// Newest identifier first; a stream that starts with none of the four known
			// identifiers goes to legacyChartRead, which rewinds to offset zero itself.
			if(fileID.Equals(ChartRecorder.fileID4))
				ChartRecorder.version4Read(this, stream, callback1, callback2);
			else if(fileID.Equals(ChartRecorder.fileID3))
				ChartRecorder.version3Read(this, stream, callback1, callback2);
			else if(fileID.Equals(ChartRecorder.fileID2))
				ChartRecorder.version2Read(this, stream, callback1, callback2);
			else if(fileID.Equals(ChartRecorder.fileID1))
				ChartRecorder.version1Read(this, stream, callback1, callback2);
			else
				ChartRecorder.legacyChartRead(this, stream, callback1, callback2);

			// If no device app was successfully loaded, we bust use a the default as the device app.
			if(this.IAppEnv == null) this.init(this.iApps[0]);
		}
		/// <summary>
		/// Empty recorder for a new chart, marked as not yet saved.
		/// </summary>
		public ChartRecorder(IDeviceApplication pIApp)
		{
			this.init(pIApp);
			this.isNewFile = true;
		}
		// Initialization
		private void init(IDeviceApplication pIApp)
		{
			// Pen enables are sized by the application's analysis trace count, or 3 without an
			// application, and only the first pen is on: four traces give true, false, false,
			// false.
			this.iAppEnv = pIApp;
			this.settings[0] = false;
			this.settings[1] = true;
			if(pIApp != null)
				this.penEnables = new bool[pIApp.AnalysisTraceCount];
			else
				this.penEnables = new bool[3];

			// At least one pen is needed here, because index 0 is written unconditionally.
			this.penEnables[0] = true;
			for(int index = 1; index < this.penEnables.Length; index++)
				this.penEnables[index] = false;
		}

		//--------------------------------------------------------------------------------
		//              Analysis Specification
		//--------------------------------------------------------------------------------


		//===============================
		// AddCycle
		//===============================
		public AnalysisCycle AddCycle(int processChannelIndex, AnalysisReportGroup pRpt, IADCRecord[] records)
		{
			// The constructor fills the traces from the records, registers the cycle in
			// analysisCycles and sets flags to 31. The flags are set directly, so no AddCycle
			// notice is sent.
			AnalysisCycle cycle = new AnalysisCycle(this, pRpt, records, processChannelIndex);

			return cycle;
		}

		//===============================
		// FindCycleIndex - Match comment
		//===============================
		public int FindCycleIndex(string comment)
		{
			if(!string.IsNullOrEmpty(comment))
			{
				// Trailing periods are removed, so "Run 4..." looks for the first cycle whose
				// brief starts with "Run 4". A comment made only of periods becomes empty and
				// matches nothing, and -1 means no match.
				string cmm = comment.TrimEnd(new char[]{'.'});

				for(int index = 0; index < this.analysisCycles.Count; index++)
				{
					if(this.analysisCycles[index].HasComment(cmm))
						return index;
				}
			}
			return -1;
		}

		//--------------------------------------------------------------------------------
		//              Static Utiltity Functions
		//--------------------------------------------------------------------------------
		private static ulong	 _createCompareTime(uint ts, byte frac)
		{
			// Counts fifteenths of a second: ts 10 with frac 17 gives 10 * 15 + 17 % 15 = 152; the
			// modulo keeps the fraction below one second.
			ulong compare = ts;
			compare *= 15;
			compare += (ulong)(frac % 15);
			return compare;
		}
		private static long		 _createTypeInfoSpace(Stream stream)
		{
			// Reserves a header of two zero ints at the current position and returns where it
			// starts, for _setTypeInfo to fill in later.
			long pos = stream.Position;
			Serialization.Write(0, stream);
			Serialization.Write(0, stream);

			return pos;
		}
		private static void _setTypeInfo(Stream stream, long pos, int ft)
		{
			// Goes back to the reserved header and stores the section type and the current
			// position as the section end, then returns to that end so writing continues after the
			// section. The end offset is cast to int, so it is exact only for positions up to
			// int.MaxValue.
			long posIndx = stream.Position;
			stream.Seek(pos, SeekOrigin.Begin);
			Serialization.Write(ft, stream);
			Serialization.Write((int)posIndx, stream);
			stream.Seek(posIndx, SeekOrigin.Begin);
		}
		private static void		 _addPadding(Stream stream, long pos)
		{
			// Writes zero bytes while the stream is shorter than pos; a pos at or below the
			// current length writes nothing.
			while(stream.Length < pos)
				stream.WriteByte(0);
		}

		//--------------------------------------------------------------------------------
		//              ChartRecorder File Format 2.0
		//--------------------------------------------------------------------------------

		//===============================
		// version2Read
		//===============================
		private static void		 version2Read(ChartRecorder recorder, Stream stream, OnLoaderInit callback1, OnLoaderUpdate callback2)
		{
			int				ft		= 0;
			long			fp		= 0;
			int				count	= 0;
			int				index	= 0;
			List<IDeviceApplication> globOthrApps = new List<IDeviceApplication>();			// 62.4 New File
			
			// The first section must hold the main application; any other type aborts the load
			// with an exception, and its end offset fp marks where the application data stops.
			ft = Serialization.ReadInt32(stream);
			fp = Serialization.ReadInt32(stream);
			if(ft != FTApplication) throw new Exception("File Format corrupted on Chart file load");

			if(callback2 != null) callback2("Application", -1);
			IDeviceApplication iApp = ApplicationSerialization.DeviceFromStream(stream);

			// Seeking to the section end skips any application bytes that DeviceFromStream left
			// unread.
			stream.Seek(fp, SeekOrigin.Begin);
			// If no application could be built, the rest of the file is not read and no cycles are
			// loaded from it.
			if(iApp != null)
			{
				recorder.iApps.Add(iApp);
				// Documents and Data.
				iApp.BeginAppUpdate();
				// Each pass reads one section header and finishes by seeking to that section's
				// end, so section types without a case are stepped over.
				while(stream.Position < stream.Length)
				{
					ft = Serialization.ReadInt32(stream);
					fp = Serialization.ReadInt32(stream);

					switch(ft)
					{
					case (FTDeviceInfo):
						iApp.CustomerData.Read(stream);
						break;
					// 62.4 New File
					case FTSubApps:		// Sub Application List. Load the sub-applications.
						// Each list entry has its own header: the type is read into ID, and the
						// end offset lets the loop skip any bytes of that application left unread.
						count = Serialization.ReadInt32(stream);
						for(int i = 0; i < count; i++)
						{
							int ID	= Serialization.ReadInt32(stream);
							int pos = Serialization.ReadInt32(stream);
							IDeviceApplication iApp2 = ApplicationSerialization.DeviceFromStream(stream);
							globOthrApps.Add(iApp2);
							stream.Seek(pos, SeekOrigin.Begin);
						}
						break;
					case (FTAnalysisData):
						// Format 2 stores one int ahead of the analysis count.
						index = Serialization.ReadInt32(stream);
						count = Serialization.ReadInt32(stream);
						if(callback1 != null) callback1(count);
						for(int index1 = 0; index1 < count; index1++)
						{
							if(callback2 != null) callback2(string.Format("Analysis {0} of {1}", index1 + 1, count), index1);

							// Each cycle reads its own data with the main application and
							// registers itself with the recorder; setting FlagInitialized
							// afterwards sends an AddCycle notice for it.
							AnalysisCycle cycle = new AnalysisCycle(recorder, iApp, stream, 2);
							cycle.FlagInitialized = true;
							cycle.FlagHasEnded = true;
						}
						break;
					case (FTSettings):
						// Every stored setting is consumed, but only as many as the settings array
						// holds are kept.
						count = Serialization.ReadInt32(stream);
						for(index = 0; index < count; index++)
						{
							bool setting = Serialization.ReadBoolean(stream);
							if(index < recorder.settings.Length)
								recorder.settings[index] = setting;
						}
						break;
					case (FTTraceEnables):
						// Only as many enables as penEnables holds are read; the seek to the
						// section end skips any extra ones.
						count = Serialization.ReadInt32(stream);
						count = Math.Min(recorder.penEnables.Length, count);
						for(index = 0; index < count; index++)
						{
							bool enable = Serialization.ReadBoolean(stream);
							recorder.penEnables[index] = enable;
						}
						break;
					}
					stream.Seek(fp, SeekOrigin.Begin);
				}
				// Closes the BeginAppUpdate bracket opened before the section loop.
				iApp.CancelAppUpdate();
			}
		}

		//===============================
		// version3Read
		//===============================
		private static void		 version3Read(ChartRecorder recorder, Stream stream, OnLoaderInit callback1, OnLoaderUpdate callback2)
		{
			int				ft		= 0;
			long			fp		= 0;
			int				count	= 0;
			int				index	= 0;
			List<IDeviceApplication> globOthrApps = new List<IDeviceApplication>();			// 62.4 New File
			
			ft = Serialization.ReadInt32(stream);
			fp = Serialization.ReadInt32(stream);
			if(ft != FTApplication) throw new Exception("File Format corrupted on Chart file load");

			if(callback2 != null) callback2("Application", -1);
			IDeviceApplication iApp = ApplicationSerialization.DeviceFromStream(stream);

			stream.Seek(fp, SeekOrigin.Begin);
			if(iApp != null)
			{
				recorder.iApps.Add(iApp);
				// Documents and Data.
				iApp.BeginAppUpdate();
				while(stream.Position < stream.Length)
				{
					ft = Serialization.ReadInt32(stream);
					fp = Serialization.ReadInt32(stream);

					switch(ft)
					{
					case (FTDeviceInfo):
						iApp.CustomerData.Read(stream);
						break;
					// 62.4 New File
					case FTSubApps:		// Sub Application List. Load the sub-applications.
						// Sub-applications have to be read before the analysis section, because
						// cycles look them up by index; _write4 writes the list first.
						count = Serialization.ReadInt32(stream);
						for(int i = 0; i < count; i++)
						{
							int ID	= Serialization.ReadInt32(stream);
							int pos = Serialization.ReadInt32(stream);
							IDeviceApplication iApp2 = ApplicationSerialization.DeviceFromStream(stream);
							globOthrApps.Add(iApp2);
							stream.Seek(pos, SeekOrigin.Begin);
						}
						break;
					case (FTAnalysisData):
						// Unlike format 2, there is no int ahead of the count, and each cycle is
						// preceded by the position of its application in the sub-application list.
						count = Serialization.ReadInt32(stream);
						if(callback1 != null) callback1(count);
						for(int index1 = 0; index1 < count; index1++)
						{
							if(callback2 != null) callback2(string.Format("Analysis {0} of {1}", index1 + 1, count), index1);

							// A position outside the loaded list, such as the -1 that _write4
							// writes for an application missing from iApps, falls back to the main
							// application.
							int index2 = Serialization.ReadInt32(stream);
							AnalysisCycle cycle;
							// Version 3 routes to ReadV2 in the cycle constructor, which reads raw
							// ADC records.
							if(index2 >= 0 && index2 < globOthrApps.Count)
								cycle = new AnalysisCycle(recorder, globOthrApps[index2], stream, 3);
							else
								cycle = new AnalysisCycle(recorder, iApp, stream, 3);
							cycle.FlagInitialized = true;
							cycle.FlagHasEnded = true;
						}
						break;
					case (FTSettings):
						count = Serialization.ReadInt32(stream);
						for(index = 0; index < count; index++)
						{
							bool setting = Serialization.ReadBoolean(stream);
							if(index < recorder.settings.Length)
								recorder.settings[index] = setting;
						}
						break;
					case (FTTraceEnables):
						count = Serialization.ReadInt32(stream);
						count = Math.Min(recorder.penEnables.Length, count);
						for(index = 0; index < count; index++)
						{
							bool enable = Serialization.ReadBoolean(stream);
							recorder.penEnables[index] = enable;
						}
						break;
					}
					stream.Seek(fp, SeekOrigin.Begin);
				}
				iApp.CancelAppUpdate();
			}
		}

		//===============================
		// version4Read
		//===============================
		private static void		 version4Read(ChartRecorder recorder, Stream stream, OnLoaderInit callback1, OnLoaderUpdate callback2)
		{
			int				ft		= 0;
			long			fp		= 0;
			int				count	= 0;
			int				index	= 0;
			List<IDeviceApplication> globOthrApps = new List<IDeviceApplication>();			// 62.4 New File
			
			// Same header rule as the older readers: the main application section must come first.
			ft = Serialization.ReadInt32(stream);
			fp = Serialization.ReadInt32(stream);
			if(ft != FTApplication) throw new Exception("File Format corrupted on Chart file load");

			if(callback2 != null) callback2("Application", -1);
			IDeviceApplication iApp = ApplicationSerialization.DeviceFromStream(stream);

			stream.Seek(fp, SeekOrigin.Begin);
			if(iApp != null)
			{
				recorder.iApps.Add(iApp);
				// Documents and Data.
				iApp.BeginAppUpdate();
				while(stream.Position < stream.Length)
				{
					ft = Serialization.ReadInt32(stream);
					fp = Serialization.ReadInt32(stream);

					switch(ft)
					{
					case (FTDeviceInfo):
						iApp.CustomerData.Read(stream);
						break;
					// 62.4 New File
					case FTSubApps:		// Sub Application List. Load the sub-applications.
						count = Serialization.ReadInt32(stream);
						for(int i = 0; i < count; i++)
						{
							int ID	= Serialization.ReadInt32(stream);
							int pos = Serialization.ReadInt32(stream);
							IDeviceApplication iApp2 = ApplicationSerialization.DeviceFromStream(stream);
							globOthrApps.Add(iApp2);
							stream.Seek(pos, SeekOrigin.Begin);
						}
						break;
					case (FTAnalysisData):
						// Same layout as format 3 at this level; the difference is inside each
						// cycle, where version 4 makes the constructor call ReadV4 and read
						// per-trace sample arrays.
						count = Serialization.ReadInt32(stream);
						if(callback1 != null) callback1(count);
						for(int index1 = 0; index1 < count; index1++)
						{
							if(callback2 != null) callback2(string.Format("Analysis {0} of {1}", index1 + 1, count), index1);

							// Position in the sub-application list written by _write4;
							// out-of-range values fall back to the main application.
							int index2 = Serialization.ReadInt32(stream);
							AnalysisCycle cycle;
							if(index2 >= 0 && index2 < globOthrApps.Count)
								cycle = new AnalysisCycle(recorder, globOthrApps[index2], stream, 4);
							else
								cycle = new AnalysisCycle(recorder, iApp, stream, 4);
							cycle.FlagInitialized = true;
							cycle.FlagHasEnded = true;
						}
						break;
					case (FTSettings):
						count = Serialization.ReadInt32(stream);
						for(index = 0; index < count; index++)
						{
							bool setting = Serialization.ReadBoolean(stream);
							if(index < recorder.settings.Length)
								recorder.settings[index] = setting;
						}
						break;
					case (FTTraceEnables):
						count = Serialization.ReadInt32(stream);
						count = Math.Min(recorder.penEnables.Length, count);
						for(index = 0; index < count; index++)
						{
							bool enable = Serialization.ReadBoolean(stream);
							recorder.penEnables[index] = enable;
						}
						break;
					}
					stream.Seek(fp, SeekOrigin.Begin);
				}
				iApp.CancelAppUpdate();
			}
		}

		//--------------------------------------------------------------------------------
		//              ChartRecorder File Format 3.0 Write
		//--------------------------------------------------------------------------------

		// write4
		private void			_write4(Stream stream)
		{
			this.iAppEnv.BeginAppUpdate();

			// The target is truncated first, so the whole file is rewritten; the stream must
			// support SetLength, Seek and Position.
			stream.SetLength(0);
			// Readers dispatch on this identifier, so files written here are always loaded by
			// version4Read.
			Serialization.Write(fileID4.ToByteArray(), stream);

			// Parent Enveiro App
			long pos1 = _createTypeInfoSpace(stream);
			// The main application must be the first section, because every reader checks for
			// FTApplication there.
			ApplicationSerialization.DeviceToStream(stream, this.iAppEnv);
			_setTypeInfo(stream, pos1, FTApplication);

			// Documentation & Data
			pos1 = _createTypeInfoSpace(stream);
			// Device information follows as its own section; the readers recognise it by
			// FTDeviceInfo.
			this.iAppEnv.CustomerData.Write(stream);
			_setTypeInfo(stream, pos1, FTDeviceInfo);

			// Application List
			pos1 = _createTypeInfoSpace(stream);
			// Every application in iApps is written with its own nested FTSubApplication header.
			// The stored cycle indexes refer to positions in this list, and the environment
			// application appears here only if something added it to iApps, as the readers do.
			Serialization.Write(this.iApps.Count, stream);
			for(int index = 0; index < this.iApps.Count; index++)
			{
				// The nested header supplies the ID and end offset that version3Read and
				// version4Read read for each entry.
				long pos2 = _createTypeInfoSpace(stream);
				ApplicationSerialization.DeviceToStream(stream, this.iApps[index]);
				_setTypeInfo(stream, pos2, FTSubApplication);
			}
			_setTypeInfo(stream, pos1, FTSubApps);

			// Settings
			pos1 = _createTypeInfoSpace(stream);
			Serialization.Write(this.settings.Length, stream);
			for(int index = 0; index < this.settings.Length; index++)
				Serialization.Write(this.settings[index], stream);
			_setTypeInfo(stream, pos1, FTSettings);

			// Analysis
			pos1 = _createTypeInfoSpace(stream);
			// Cycles are written in list order, and the readers rebuild analysisCycles in that
			// same order.
			Serialization.Write(this.analysisCycles.Count, stream);
			foreach(AnalysisCycle cycle in this.analysisCycles)
			{
				// 62.4 New File
				// Write application index.
				int index = this.findApplicaitonIndex(cycle.IApp);
				// The application position is stored ahead of each cycle's own FTAnalysisData
				// section, which WriteV4 writes.
				Serialization.Write(index, stream);
				cycle.WriteV4(stream);
			}
			_setTypeInfo(stream, pos1, FTAnalysisData);

			// Trace Enables
			pos1 = _createTypeInfoSpace(stream);
			// The count written is the full pen array; the readers keep only as many enables as
			// fit their own penEnables.
			Serialization.Write(this.penEnables.Length, stream);
			for(int index = 0; index < this.penEnables.Length; index++)
				Serialization.Write(this.penEnables[index], stream);
			_setTypeInfo(stream, pos1, FTTraceEnables);
			this.iAppEnv.CancelAppUpdate();
		}

		//--------------------------------------------------------------------------------
		//              ChartRecorder File Format 1.0
		//--------------------------------------------------------------------------------


		//===============================
		// version1Read
		//===============================
		private static void	 version1Read(ChartRecorder recorder, Stream stream, OnLoaderInit callback1, OnLoaderUpdate callback2)
		{
			// Collects every raw record of the file; each analysis cycle later copies its own
			// range out of it.
			List<ADCRecord> samples	= new List<ADCRecord>();
			// Breaks in the ordinal sequence found while reading the records.
			List<GapTrack>	gapTracks = new List<GapTrack>();
			if(true)
			{
				int				ft		= 0;
				int				count	= 0;
				long			fp		= 0;

				// The first header must have type Version1, which is 1; its end offset bounds the
				// application data.
				ft = Serialization.ReadInt32(stream);
				fp = Serialization.ReadInt32(stream);
				if(ft != (int)FileCode.Version1) throw new Exception("File Format corrupted on Chart file load");

				// Get the application.
				if(callback2 != null) callback2("Application", -1);

				IDeviceApplication iApp = ApplicationSerialization.DeviceFromStream(stream);
				if(iApp != null)
				{
					recorder.iApps.Add(iApp);
					iApp.BeginAppUpdate();
					// The seek comes after DeviceFromStream so that any unread application bytes
					// are skipped.
					stream.Seek(fp, SeekOrigin.Begin);

					// Documents and Data.
					ft = Serialization.ReadInt32(stream);
					// The second section must be device information; its end offset dataPos is
					// where the remaining sections start, and the loader returns there for both
					// passes.
					long dataPos = Serialization.ReadInt32(stream);
					if(ft != FTDeviceInfo) throw new Exception("File Format corrupted on Chart file load");
					iApp.CustomerData.Read(stream);
					stream.Seek(dataPos, SeekOrigin.Begin);

					// Sample Records
					while(stream.Position < stream.Length)
					{
						// First pass: the loop stops after the first raw-record section it loads,
						// so any later record sections are not read.
						ft = Serialization.ReadInt32(stream);
						fp = Serialization.ReadInt32(stream);
						if(ft == FTAdcRecords)		// All files must contain at least one record section.
						{
							count = Serialization.ReadInt32(stream);
							if(callback2 != null) callback2(string.Format("{0} sample records", count), -1);

							byte					preTsFrac	= 0;
							// The record bytes run from just after the count to the section end; a
							// negative length, or one that passes the end of the stream, is
							// treated as a corrupt file.
							long					rectsLen	= fp - stream.Position;
							if(rectsLen < 0 || rectsLen > stream.Length - stream.Position) throw new Exception("File Format corrupted on Chart file load");
							byte[]					recBytes;
							recBytes = new byte[rectsLen];
							stream.Read(recBytes, 0, recBytes.Length);
							// Records are decoded from an in-memory copy of the section.
							MemoryStream			recStrm = new MemoryStream(recBytes);

							// Ordinals form a counter that runs 0 to 15 and then wraps; a record
							// whose ordinal is not one more than its predecessor adds a GapTrack
							// and restarts the count there. For ordinals 14, 15, 0, 3, the fourth
							// record expects 1, finds 3, and gives GapTrack(3, 3, 1, 3).
							for(int index = 0; index < count; index++)
							{
								ChartRecorder.ADCRecord.Read(ref recorder.adcRec, recStrm);
								samples.Add(recorder.adcRec);
								if(index == 0)
									preTsFrac = (byte)recorder.adcRec.Ordinal;
								else
								{
									preTsFrac++;
									if(preTsFrac > 15) preTsFrac = 0;
									if(recorder.adcRec.Ordinal != preTsFrac)
									{
										// The count is taken since the previous gap, or since the
										// first record for the first gap.
										int compLen = index;
										if(gapTracks.Count > 0) compLen = index - gapTracks[gapTracks.Count - 1].SampleIndex;
										gapTracks.Add(new GapTrack(index, compLen, preTsFrac, (byte)recorder.adcRec.Ordinal));
										preTsFrac = (byte)recorder.adcRec.Ordinal;
									}
								}
							}
							break;
						}
						stream.Seek(fp, SeekOrigin.Begin);
					}
					// Second pass from dataPos: it handles the remaining sections and skips record
					// sections this time.
					stream.Seek(dataPos, SeekOrigin.Begin);

					// Analysis Data
					while(stream.Position < stream.Length)
					{
						ft = Serialization.ReadInt32(stream);
						fp = Serialization.ReadInt32(stream);
						switch(ft)
						{
						case (FTAdcRecords):
							break;
						case (FTAnalysisData):
							// This int is handed to each cycle as its processing slot.
							int		rFlags	= Serialization.ReadInt32(stream);
							count = Serialization.ReadInt32(stream);
							if(callback1 != null) callback1(count);
							for(int index1 = 0; index1 < count; index1++)
							{
								if(callback2 != null) callback2(string.Format("Analysis {0} of {1}", index1 + 1, count), index1);

								// Each cycle reads its header and report and takes its slice of
								// samples through AlignSamples.
								AnalysisCycle cycle = new AnalysisCycle(recorder, iApp, stream, rFlags, samples);
								cycle.FlagInitialized = true;
								cycle.FlagHasEnded = true;
							}
							break;
						case (FTSettings):
							count = Serialization.ReadInt32(stream);
							for(int index = 0; index < count; index++)
							{
								bool setting = Serialization.ReadBoolean(stream);
								if(index < recorder.settings.Length)
									recorder.settings[index] = setting;
							}
							break;
						case (FTTraceColors):		// Removed
							// Stored colours are read and discarded; the seek to the section end
							// would skip them anyway.
							count = Serialization.ReadInt32(stream);
							for(int index = 0; index < count; index++)
							{
								int color = Serialization.ReadInt32(stream);
							}
							break;
						case (FTTraceEnables):
							count = Serialization.ReadInt32(stream);
							// Unlike the later formats, every stored enable is read, and those
							// beyond penEnables are dropped.
							for(int index = 0; index < count; index++)
							{
								bool enable = Serialization.ReadBoolean(stream);
								if(index < recorder.penEnables.Length) recorder.penEnables[index] = enable;
							}
							break;
						}
						stream.Seek(fp, SeekOrigin.Begin);
					}
					iApp.CancelAppUpdate();
				}
			}
		}

		//--------------------------------------------------------------------------------
		//              ChartRecorder pre-Nitrox File Format
		//--------------------------------------------------------------------------------

		//===============================
		// legacyChartRead
		//===============================
		private static void		 legacyChartRead(ChartRecorder recorder, Stream stream, OnLoaderInit callback1, OnLoaderUpdate callback2)
		{
			List<ADCRecord> samples	= new List<ADCRecord>();

			if(true)
			{
				// Starts from offset zero, because the constructor has already consumed the bytes
				// it tried as an identifier.
				stream.Seek(0,  SeekOrigin.Begin);
				// The strip-chart reader parses the whole older file and is given the environment
				// application and the progress callbacks.
				StripChartI stripFile = new StripChartI(stream, recorder.iAppEnv, false, callback1, callback2);

				if(stripFile.App != null)
				{
					IDeviceApplication iApp = stripFile.App;
					recorder.iApps.Add(iApp);
					iApp.BeginAppUpdate();
					for(int index = 0; index < stripFile.CycleCount; index++)
					{
						StripChartI.Cycle stripCycle = stripFile[index];
						// Some samples do not have a GA_Auto report.  The first one we have found with no report is the Nitrox Altair's Auto Test..
						// Allow it through only if its ok.
						if(stripCycle.SampleCount > 0 && stripCycle.DeviceReport != null)
						{
							// By default a cycle starts at its report timestamp with fraction 0.
							uint preTs = stripCycle.DeviceReport.Results.Timestamp;
							byte preFr = 0;

							// The cycle Time-stamp is the second at which the cycle ended, should be 2 seconds before the report was started.
							if(index == 0)
							{
								// Each sample is incremented 67ms.
								long preTsExact = Convert.ToInt64(preTs) * 15;									// Start of 1st sample.
								// For the first cycle only, the start is moved so that the samples
								// end at the report time plus its cycle length, counted in
								// fifteenths of a second, but never before the report time. With
								// timestamp 100, CycleSeconds 10 and 120 samples: 1500 + 150 =
								// 1650 and 1650 - 120 + 1 = 1531, giving second 102 and fraction
								// 1.
								long postTsExact = preTsExact + Convert.ToInt64(stripCycle.DeviceReport.Results.CycleSeconds * 15);		// Last sample + 1.
								long exactFirstMS = postTsExact - Convert.ToInt64(stripCycle.SampleCount) + 1;		// First sample exact.
								if(exactFirstMS < preTsExact) exactFirstMS = preTsExact;										// No vlaues under first sample.
								// Sec = 15 * Exactness
								long seconds = (exactFirstMS / 15);															// long truncation.
								long exactness = exactFirstMS - (seconds * 15);													// % == modulo 15
								preTs = (uint)seconds;
								preFr = (byte)exactness;
							}
							// Create the cycle.
							AnalysisCycle	cycle	= new AnalysisCycle(recorder, iApp, stripCycle);
							// Start of this cycle's records in the shared list.
							int first = samples.Count;
							for(int index1 = 0; index1 < stripCycle.SampleCount; index1++)
							{
								// Trace 0 goes to channel 0 and trace 1 to channel 2 of the
								// record, which the cycle's traces then pick by ChannelIndex.
								ADCRecord.Parse(ref recorder.adcRec, preTs, preFr, stripCycle, index1);
								samples.Add(recorder.adcRec);

								//+++++++++++++++++++++++++++++++
								// Increment the ADC record.
								++preFr;
								// The fraction wraps at 15 and carries into the seconds, so second
								// 100 fraction 14 is followed by second 101 fraction 0.
								if(preFr >= 15)
								{
									preTs = preTs + 1;
									preFr = 0;
								}
								//+++++++++++++++++++++++++++++++
							}
							// Copies this cycle's range into its traces and computes their minimum
							// and maximum.
							cycle.AlignSamples(first, stripCycle.SampleCount, samples);
						}
					}
					// First set all pens to disabled.
					for(int index = 0; index < recorder.penEnables.Length; index++) recorder.penEnables[index] = (index == 0);
					iApp.CancelAppUpdate();
				}
			}
		}

		//--------------------------------------------------------------------------------
		//              General Utilities
		//--------------------------------------------------------------------------------

		// _write
		private static void	_write(string value, Stream stream)
		{
			// Null and empty strings both store a length of 0 and no characters, and _readString
			// turns that back into null.
			if(string.IsNullOrEmpty(value))
				Serialization.Write(0, stream);
			else
			{
				// _readString takes no more than 255 characters, so no more are written.
				int len = Math.Min(value.Length, 255);
				// Each character is stored as a 16-bit code unit, so "abc" becomes the length 3
				// followed by three ushort values.
				Serialization.Write(len, stream);
				for(int index = 0; index < len; index++)
					Serialization.Write((ushort)value[index], stream);
			}
		}

		//
		private static string _readString(Stream stream)
		{
			// A length of 0 or less gives null.
			int len = Serialization.ReadInt32(stream);
			if(len < 1)
				return null;

			else if(len > 255)
			{
				// For a length above 255, the stream is moved back three bytes from just after the
				// length int, and null is returned.
				stream.Seek(-3, SeekOrigin.Current);
				return null;
			}
			else
			{
				char[] buff = new char[len];
				for(int index = 0; index < len; index++)
					buff[index] = (char)Serialization.ReadUInt16(stream);

				return new string(buff);
			}
		}
		//--------------------------------------------------------------------------------
		//              Analysis Support
		//--------------------------------------------------------------------------------
		public class AnalysisCycle
		{
			/// <summary>
			/// Slot given at construction; cycles built by the format 2 to 4 readers or from a
			/// strip cycle keep 0.
			/// </summary>
			private	int						processingSlot	= 0;
			private	ChartRecorder			recorder;
			private	IDeviceApplication		iApp;
			/// <summary>
			/// Text read and written with the cycle and matched by HasComment.
			/// </summary>
			private	string					brief			= string.Empty;
			private AnalysisReportGroup		analysisReport	= null;
			private ISampleTrace[]			traces;

			/// <summary>
			/// Bit 0 is initialized, 1 calibration table, 2 event table, 3 ended, 4 results and 5
			/// removed; the byte is stored as is in every cycle format.
			/// </summary>
			private byte					flags			= 0;
			/// <summary>
			/// Counts the records added by add, inject or AlignSamples.
			/// </summary>
			private int						sampleCount		= 0;

			//===============================
			// FlagInitialized  0
			//===============================
			public bool FlagInitialized
			{
				get { return Miscellaneous.GetBitState(this.flags, 0); }
				// Setting bit 0 to true sends an AddCycle notice with this cycle; clearing it
				// sends nothing.
				set
				{
					Miscellaneous.SetBitState(value, 0, this.flags, out this.flags);
					if(value) this.recorder.UpdateEndUser(ChangeType.AddCycle, this);
				}
			}
			//===============================
			// FlagCalibrationTable  1
			//===============================
			public bool FlagCalibrationTable
			{
				// Setting true refreshes the report's event list and then sends CalibraionTable,
				// so the report must already exist.
				get { return Miscellaneous.GetBitState(this.flags, 1); }
				set
				{
					Miscellaneous.SetBitState(value, 1, this.flags, out this.flags);
					if(value)
					{
						this.Report.RefreshEventList();
						this.recorder.UpdateEndUser(ChangeType.CalibraionTable, this);
					}
				}
			}
			//===============================
			// FlagEventTable  2
			//===============================
			public bool FlagEventTable
			{
				// Setting true refreshes the report's event list and then sends TimedEvents.
				get { return Miscellaneous.GetBitState(this.flags, 2); }
				set
				{
					Miscellaneous.SetBitState(value, 2, this.flags, out this.flags);
					if(value)
					{
						this.Report.RefreshEventList();
						this.recorder.UpdateEndUser(ChangeType.TimedEvents, this);
					}
				}
			}
			//===============================
			// FlagHasEnded	 3
			//===============================
			public bool FlagHasEnded
			{
				// Sets or clears bit 3 without any notice.
				get { return Miscellaneous.GetBitState(this.flags, 3); }
				set { Miscellaneous.SetBitState(value, 3, this.flags, out this.flags); }
			}
			//===============================
			// FlagResults		 4
			//===============================
			public bool FlagResults
			{
				// Setting true refreshes the report's event list and then sends Results.
				get { return Miscellaneous.GetBitState(this.flags, 4); }
				set
				{
					Miscellaneous.SetBitState(value, 4, this.flags, out this.flags);
					if(value)
					{
						this.Report.RefreshEventList();
						this.recorder.UpdateEndUser(ChangeType.Results, this);
					}
				}
			}
			//===============================
			// FlagCompleted		 0 - 4
			//===============================
			public bool FlagCompleted
			{
				// True only when bits 0 to 4 are all set: flags 31, or 63 with the removed bit,
				// count as complete, while 0x17 lacks the ended bit and does not.
				get { return (this.flags & 0x1F) == 0x1F; }
			}
			//===============================
			// FlagRemoved			5
			//===============================
			public bool FlagRemoved
			{
				// Bit 5 does not take part in FlagCompleted.
				get { return Miscellaneous.GetBitState(this.flags, 5); }
				set { Miscellaneous.SetBitState(value, 5, this.flags, out this.flags); }
			}

			//===============================
			// Recorder
			//===============================
			public ChartRecorder Recorder { get { return this.recorder; } }

			//===============================
			// IApp
			//===============================
			public IDeviceApplication IApp { get { return this.iApp; } }

			//===============================
			// ProcessingSlot
			//===============================
			public int ProcessingSlot { get { return this.processingSlot; } }

			//===============================
			// GetSample
			//===============================
			public ISampleTrace this[int traceIndex]
			{
				get
				{
					// A trace index outside the array gives null.
					return (traceIndex >= 0 && traceIndex < this.traces.Length) ? this.traces[traceIndex] : null;
				}
			}

			//===============================
			// Count
			//===============================
			public int TraceCount
			{
				get { return this.traces.Length; }
			}

			//===============================
			// StartTime
			//===============================
			public DateTime StartTime
			{
				// Read from the report, so the cycle needs a report before it can give a time or a
				// display string.
				get { return this.analysisReport.Results.StartedAt; }
			}

			//===============================
			// EndTime
			//===============================
			public DateTime EndTime
			{
				get { return this.analysisReport.Results.EndedAt; }
			}

			//===============================
			// Report
			//===============================
			public AnalysisReportGroup Report
			{
				get { return this.analysisReport; }
			}

			//===============================
			// SetLocalInstanceData
			//===============================
			public void SetLocalInstanceData(ICoreResults ana)
			{
				// Hands the results to the report's Results through Initialize.
				analysisReport.Results.Initialize(ana);
			}

			//===============================
			// HasComment - match start
			//===============================
			public bool		HasComment(string match)
			{
				// Prefix match against the brief; a cycle with an empty brief never matches.
				if(!string.IsNullOrEmpty(match))
					if(!string.IsNullOrEmpty(this.brief)) return (this.brief.StartsWith(match));
				return false;
			}

			//===============================
			// Sample Count
			//===============================
			public int GetSampleCount()
			{
				// Length of the longest trace, or 0 when the cycle has no traces.
				int count = 0;
				for(int index = 0; index < this.traces.Length; index++)
				{
					if(this.traces[index].Length > count)
						count = this.traces[index].Length;
				}
				return count;
			}

			//-------------------------------------------------------
			//				Sampling
			//-------------------------------------------------------

			//===============================
			// AddSample
			//===============================
			internal void AddSample(ADCRecord	rec)
			{
				// Each trace takes the record value at its ChannelIndex and updates its running
				// minimum and maximum; a ChannelIndex outside 0 to 6 yields int.MinValue.
				for(int index = 0; index < this.traces.Length; index++)
					this.traces[index].AddSample(rec[this.traces[index].ChannelIndex]);

			}
			public void AddSample(int value, int channelIndex)
			{
				// Here channelIndex selects a trace by its position in traces, not by its
				// ChannelIndex; positions at or past the trace count are ignored.
				if(channelIndex < this.traces.Length)
					this.traces[channelIndex].AddSample(value);
			}

			//===============================
			// EndUpdate
			//===============================
			public void EndUpdate()
			{
				// Lets each trace call its watcher callback once with the samples gathered so far.
				for(int index = 0; index < this.traces.Length; index++)
					this.traces[index].UpdateWatcher();
			}

			//===============================
			// UpdateCalibrationTable
			//===============================
			public void UpdateCalibrationTable(Stream stream)
			{
				// The table is read between BeginUpdate and CancelUpdates on the report's
				// application; setting the flag afterwards refreshes the event list and notifies
				// the recorder's handler.
				Report.IApp.BeginUpdate();
				Report.CalibrationTable.Read(stream);
				Report.IApp.CancelUpdates();
				this.FlagCalibrationTable = true;
			}
			//===============================
			// UpdateTimedEventsTable
			//===============================
			public void UpdateTimedEventsTable(Stream stream)
			{
				// Same sequence as the calibration table, ending with a TimedEvents notice.
				Report.IApp.BeginUpdate();
				Report.TimedEventTable.Read(stream);
				Report.IApp.CancelUpdates();
				this.FlagEventTable = true;
			}

			//===============================
			// Constructors
			//===============================
			public AnalysisCycle(ChartRecorder pRecorder, IDeviceApplication pIApp, int pSlot)
			{
				// _init registers the cycle before the report exists; the report's start time is
				// taken from the current local time.
				this._init(pRecorder, pIApp);
				this.processingSlot = pSlot;
				this.analysisReport = new AnalysisReportGroup(pIApp);
				this.analysisReport.Results.SetStartTime(DTTimestamp.ConvertToTimestamp(DateTime.Now));
			}
			internal AnalysisCycle(ChartRecorder pRecorder, IDeviceApplication pIApp, Stream stream, int slot, List<ADCRecord> samples)
			{
				// Format 1 path: the report is created before ReadV1 fills it and copies this
				// cycle's range of the shared records.
				this._init(pRecorder, pIApp);
				this.processingSlot = slot;
				this.analysisReport = new AnalysisReportGroup(pIApp);
				this.ReadV1(stream, samples);
			}
			internal AnalysisCycle(ChartRecorder pRecorder, IDeviceApplication pIApp, Stream stream, int ver)
			{
				// Versions below 4 read raw ADC records through ReadV2, and version 4 reads
				// per-trace arrays through ReadV4; processingSlot stays 0.
				this._init(pRecorder, pIApp);
				this.analysisReport = new AnalysisReportGroup(pIApp);
				if(ver < 4) 
					this.ReadV2(stream);
				else 
					this.ReadV4(stream);
			}

			//===============================
			// LiceFar Cycle Conversion Constructor
			//===============================
			public AnalysisCycle(ChartRecorder pRecorder, IDeviceApplication pIApp, StripChartI.Cycle cycle)
			{
				// Flags are copied through the properties, so each true flag sends its notice, and
				// the calibration, event and results flags also refresh the report's event list;
				// legacyChartRead only builds cycles whose DeviceReport is set.
				this._init(pRecorder, pIApp);
				this.analysisReport = cycle.DeviceReport;
				this.FlagInitialized = cycle.FlagInitialized;
				this.FlagCalibrationTable = cycle.FlagCalibrationTable;
				this.FlagEventTable = cycle.FlagEventTable;
				this.FlagHasEnded = cycle.FlagHasEnded;
				this.FlagResults = cycle.FlagResults;
				this.brief = cycle.Brief;
			}

			//  Constructor with remote inputs.  Taken from ARM board.
			public AnalysisCycle(ChartRecorder pRecorder, AnalysisReportGroup pRpt, IADCRecord[] records, int slot)
			{
				// Each remote record is copied into one reused ADCRecord and appended through add,
				// which also counts the samples.
				this._init(pRecorder, pRpt.IApp);
				int count = this.traces.Length;
				ADCRecord rec = new ADCRecord();

				this.analysisReport = pRpt;
				this.processingSlot = slot;
				for(int index = 0; index < records.Length; index++)
				{
					ADCRecord.Parse(ref rec, records[index]);
					this.add(rec);
				}
				for(int index = 0; index < this.traces.Length; index++)
					this.traces[index].CalculateMinMax();

				// 31 sets bits 0 to 4, making FlagCompleted true; because the field is written
				// directly, no notices are sent.
				this.flags = 31;
			}

			// Constructor with local inputs.  Taken from Instrument.
			public AnalysisCycle(ChartRecorder pRecorder, AnalysisReportGroup pRpt, int slot)
			{
				// No samples are loaded here; the traces start empty and fill through
				// AddBlackboxRecord while the cycle sits in a slot.
				this._init(pRecorder, pRpt.IApp);
				int count = this.traces.Length;

				this.analysisReport = pRpt;
				this.processingSlot = slot;
				this.flags = 31;

			}

			//===============================
			// Read
			//===============================
			public void ReadV1(Stream stream, List<ADCRecord> list )
			{
				int rFlags	  = Serialization.ReadInt32(stream);		// Reserved
				long fPos	  = Serialization.ReadInt32(stream);
				int sampleCount = Serialization.ReadInt32(stream);		// Unusued
				// count and first select this cycle's slice of the shared record list: first 100
				// with count 50 takes records 100 to 149.
				int count = Serialization.ReadInt32(stream);
				int first = Serialization.ReadInt32(stream);

				this.flags = Serialization.ReadByte(stream);
				this.brief = ChartRecorder._readString(stream);
				this.analysisReport.Read(stream);

				// The header's end offset skips whatever the report read left behind.
				stream.Seek(fPos, SeekOrigin.Begin);
				this.AlignSamples(first, count, list);
				// A cycle stored with initialized, calibration, event and results all set is
				// marked ended too, so FlagCompleted holds after loading.
				if(this.FlagInitialized && this.FlagCalibrationTable && this.FlagEventTable && this.FlagResults)
					this.FlagHasEnded = true;
			}

			//===============================
			// Write
			//===============================
			public void WriteV1(Stream stream)
			{
				// Reserves a header, writes the cycle fields and closes it as an FTAnalysisData
				// section.
				long pos = ChartRecorder._createTypeInfoSpace(stream);

				// Sample State Info
				Serialization.Write(0, stream);						// Reserved
				Serialization.Write(0, stream);
				Serialization.Write(this.sampleCount, stream);
				Serialization.Write(this.flags, stream);
				ChartRecorder._write(this.brief, stream);
				this.analysisReport.Write(stream);
				ChartRecorder._setTypeInfo(stream, pos, FTAnalysisData);
			}

			//===============================
			// Read
			//===============================
			public void ReadV2(Stream stream)
			{
				ADCRecord rec = new ADCRecord();

				int sampleCount = Serialization.ReadInt32(stream);		// Unusued
				long fPos	  = Serialization.ReadInt32(stream);
				// This first count is replaced by the record count that follows the report.
				int count = Serialization.ReadInt32(stream);
				this.flags = Serialization.ReadByte(stream);
				this.brief = ChartRecorder._readString(stream);
				this.analysisReport.Read(stream);

				// inject does not track the minimum and maximum, so CalculateMinMax runs once
				// after all the records.
				count = Serialization.ReadInt32(stream);
				for(int index = 0; index < count; index++)
				{
					ADCRecord.Read(ref rec, stream);
					this.inject(rec);
				}
				// Jumps to the stored end offset after reading the records.
				stream.Seek(fPos, SeekOrigin.Begin);
				// Calculate min() max()
				for(int index = 0; index < this.traces.Length; index++)
					this.traces[index].CalculateMinMax();

				if(this.FlagInitialized && this.FlagCalibrationTable && this.FlagEventTable && this.FlagResults)
					this.FlagHasEnded = true;
			}

			//===============================
			// ReadV4
			//===============================
			public void ReadV4(Stream stream)
			{
				// The header that WriteV4 reserved: a type code and the offset where this cycle
				// ends.
				int fType	= Serialization.ReadInt32(stream);
				long fPos	= Serialization.ReadInt32(stream);
				this.flags	= Serialization.ReadByte(stream);
				this.brief	= ChartRecorder._readString(stream);
				this.analysisReport.Read(stream);

				// Stored arrays are matched to traces by position; extra stored arrays are skipped
				// by the seek, and traces with no stored array keep no samples.
				int count = Serialization.ReadInt32(stream);
				for(int index = 0; index < count; index++)
				{
					if(index < this.traces.Length)
						this.traces[index].Read(stream);
				}
				stream.Seek(fPos, SeekOrigin.Begin);
				if(this.FlagInitialized && this.FlagCalibrationTable && this.FlagEventTable && this.FlagResults)
					this.FlagHasEnded = true;
			}
			//===============================
			// WriteV4
			//===============================
			public void WriteV4(Stream stream)
			{
				// Traces are written in order and ReadV4 assigns them back by position, so _init
				// must build the same trace order at save and at load.
				long pos = ChartRecorder._createTypeInfoSpace(stream);

				// Sample State Info
				Serialization.Write(this.flags, stream);
				ChartRecorder._write(this.brief, stream);
				this.analysisReport.Write(stream);

				// The trace count precedes the arrays, and each array carries its own sample
				// count.
				Serialization.Write(this.traces.Length, stream);
				for(int index = 0; index < this.traces.Length; index++)
					this.traces[index].Write(stream);
				ChartRecorder._setTypeInfo(stream, pos, FTAnalysisData);
			}

			//===============================
			// _init
			//===============================
			private void	_init(ChartRecorder pRecorder, IDeviceApplication pIApp)
			{
				this.recorder = pRecorder;
				this.iApp = pIApp;

				// The application's analog input section supplies one candidate trace per input.
				IAnalogIns	anaIns	= this.iApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
				List<ISampleTrace>	traceList = new List<ISampleTrace>();
				// Below ClassF, each present analog input becomes a trace whose channel is the
				// input's own ordinal, at the default 15 samples per second.
				if(pIApp.Link.Class < DeviceClass.ClassF)
				{
					for(int index = 0; index < anaIns.AnalogInputs.Length; index++)
					{
						IAnalogIn ai = anaIns.AnalogInputs.GetAbsItem(index);
						if(ai != null)
							traceList.Add(new SampleTrace(this, ai));
					}
				}
				else
				{
					// From ClassF on, only H2S, O2, TCD, CO2 and H2O inputs get traces, and a
					// trace's channel is its position in the list. For example, an O2 input, an
					// unlisted input and an H2S input give channels 0 and 1, at 30 and 6.5 samples
					// per second.
					for(int index = 0; index < anaIns.AnalogInputs.Length; index++)
					{
						IAnalogIn ai = anaIns.AnalogInputs.GetAbsItem(index);
						if(ai != null)
						{
							switch(ai.SensorClass)
							{
							case (edbSensorClass.H2S):
								traceList.Add(new SampleTrace(this, ai, 6.5f, traceList.Count));
								break;
							case (edbSensorClass.O2):
								traceList.Add(new SampleTrace(this, ai, 30.0f, traceList.Count));
								break;
							case (edbSensorClass.TCD):
								traceList.Add(new SampleTrace(this, ai, 30.0f, traceList.Count));
								break;
							case (edbSensorClass.CO2):
								traceList.Add(new SampleTrace(this, ai, 30.0f, traceList.Count));
								break;
							case (edbSensorClass.H2O):
								traceList.Add(new SampleTrace(this, ai, 30.0f, traceList.Count));
								break;
							}
						}
					}
				}
				this.traces = traceList.ToArray();
				
				// Registration happens before the calling constructor sets the report or reads any
				// data, so the recorder lists a cycle that is not yet filled.
				this.recorder.addCycle(this);	
			}

			//===============================
			// Add - Only for sample rec loads.
			//===============================
			private void	add(ADCRecord	adcRec)
			{
				// Same as the internal AddSample, but the record is also counted in sampleCount.
				for(int index = 0; index < this.traces.Length; index++)
					this.traces[index].AddSample(adcRec[this.traces[index].ChannelIndex]);

				this.sampleCount += 1;
			}

			//===============================
			// inject
			//===============================
			private void	inject(ADCRecord	adcRec)
			{
				// Appends without updating the minimum or maximum, so callers must run
				// CalculateMinMax afterwards.
				for(int index = 0; index < this.traces.Length; index++)
					this.traces[index].Inject(adcRec[this.traces[index].ChannelIndex]);

				this.sampleCount += 1;
			}

			//===============================
			// AlignSamples
			//===============================
			internal void AlignSamples(int first, int count, List<ADCRecord> list)
			{
				// Clears every trace before copying, so a repeated call replaces the samples
				// instead of adding to them.
				for(int index = 0; index < this.traces.Length; index++)
					this.traces[index].ResetSamples();

				// Copies records first to first + count - 1 from the list; a range that passes the
				// end of the list makes the list throw ArgumentOutOfRangeException.
				for(int index = 0; index < count; index++)
					this.inject(list[first++]);

				for(int index = 0; index < this.traces.Length; index++)
					this.traces[index].CalculateMinMax();
				this.sampleCount = count;
			}

			//===============================
			// ToString
			//===============================
			public override string ToString()
			{
				// The date is followed by the hour and minute padded to two digits, such as 09:05.
				return string.Format("{0} {1:D2}:{2:D2}", this.StartTime.ToShortDateString(), this.StartTime.Hour, this.StartTime.Minute);
			}

			//------------------------------------------
			// OnSamplesAdded
			//------------------------------------------
			public delegate void OnSamplesAdded(ISampleTrace trace);

			//------------------------------------------
			// ISampleTrace
			//------------------------------------------
			public interface ISampleTrace : IListBasic<int>
			{
				/// <summary>
				/// Implemented by SampleTrace; the cycle reads and writes traces through this
				/// interface, and the watcher callback receives it.
				/// </summary>
				string Brief { get; }
				int ChannelIndex { get; }
				string[] Comment { get; set; }
				AnalysisCycle Cycle { get; }
				float EUSpan { get; }
				float EUZero { get; }
				bool IsBoxcarAveraging { get; }
				int  Maximum { get; }
				int Minimum { get; }
				string Name { get; }
				float SamplesPerSecond { get; }
				float SecondsPerSample { get; }
				edbSensorClass SensorClass { get; }
				void AddSample(int value);
				void CalculateMinMax();
				float ConvertRaw(int rawValue);
				int GetMaximum(int x, int count);
				int GetMinimum(int x, int count);
				ATraceSimulator GetSimulator();
				void Inject(int value);
				void Read(Stream stream);
				void ResetSamples();
				void SetCallback(OnSamplesAdded pCallback);
				void UpdateWatcher();
				void Write(Stream stream);
				int AnalysisTimeToSampleIndex(float seconds);
			}

			//------------------------------------------
			// SampleTrace
			//------------------------------------------
			public class SampleTrace : ISampleTrace
			{
				private string						name;
				/// <summary>
				/// Input and output zero and span describe the conversion from raw counts to
				/// engineering units that ConvertRaw applies.
				/// </summary>
				private	float						inputZero;
				private float						inputSpan;
				private float						outputZero;
				private float						outputSpan;
				/// <summary>
				/// They start at the opposite extremes, so the first AddSample sets both to that
				/// value.
				/// </summary>
				private	int							minimum = int.MaxValue;
				private	int							maximum = int.MinValue;
				/// <summary>
				/// Computed once in the constructors from the four calibration values.
				/// </summary>
				private float						factor;
				private edbSensorClass				sClass;
				private	string						brief = string.Empty;
				private AnalysisCycle				cycle;
				/// <summary>
				/// The record position this trace reads from each ADCRecord.
				/// </summary>
				private	int							ordinal;
				private OnSamplesAdded				callback = null;
				/// <summary>
				/// Stays 15 unless the ClassF constructor receives a positive frequency.
				/// </summary>
				private float						samplesPerSecond = 15.0f;	// AdSamplesPerSecond, eth::SampleRate, SampleMask
				private float						secondsPerSample = (1.0f/15.0f);
				private	List<int>					samples = new List<int>();

				//===============================
				// Name
				//===============================
				public string Name { get { return this.name; } }

				//===============================
				// SensorClass
				//===============================
				public edbSensorClass SensorClass { get { return this.sClass; } }

				//===============================
				// Cycle
				//===============================
				public AnalysisCycle Cycle { get { return this.cycle; } }

				//===============================
				// ChannelIndex
				//===============================
				public int ChannelIndex { get { return this.ordinal; } }

				//===============================
				// GetSample
				//===============================
				public int this[int index] { get { return this.samples[index >= 0 ? index : 0]; } }

				//===============================
				// Length
				//===============================
				public int Length { get { return this.samples.Count; } }

				//===============================
				// Boxcar
				//===============================
				public bool IsBoxcarAveraging { get { return (this.sClass == edbSensorClass.H2S); } }

				//===============================
				// Minimum
				//===============================
				public int Minimum { get { return this.minimum; } }

				//===============================
				// Maximum
				//===============================
				public int Maximum { get { return this.maximum; } }

				//===============================
				// GetMinimum
				//===============================
				public int GetMinimum(int x, int count)
				{
					// Scans count samples starting at x and stops at the end of the list; a
					// negative x, a zero count or a start past the end gives int.MaxValue. With
					// samples 5, 3, 9, GetMinimum(1, 5) returns 3.
					int		min = int.MaxValue;
					if(x >= 0)
					{
						for(int index = 0; index < count; index++, x++)
						{
							if(x < this.samples.Count)
							{
								int candidate = this.samples[x];
								if(candidate < min) min = candidate;
							}
							else
							{
								break;
							}
						}
					}
					return min;
				}

				//===============================
				// GetMaximum
				//===============================
				public int GetMaximum(int x, int count)
				{
					// Mirror of GetMinimum; gives int.MinValue when no sample is in range.
					int		max = int.MinValue;
					if(x >= 0)
					{
						for(int index = 0; index < count; index++, x++)
						{
							if(x < this.samples.Count)
							{
								int candidate = this.samples[x];
								if(candidate > max) max = candidate;
							}
							else
							{
								break;
							}
						}
					}

					return max;
				}

				//===============================
				// CalculateMinMax
				//===============================
				public void CalculateMinMax()
				{
					// With no samples, the minimum becomes int.MaxValue and the maximum
					// int.MinValue.
					this.minimum = GetMinimum(0, this.samples.Count);
					this.maximum = GetMaximum(0, this.samples.Count);
				}

				//===============================
				// Inject
				//===============================
				public void Inject(int value)
				{
					// Plain append, used for bulk loads that recompute the range afterwards.
					this.samples.Add(value);
				}

				//===============================
				// AddSample
				//===============================
				public void AddSample(int value)
				{
					// Keeps the running minimum and maximum current, so live traces need no
					// recompute.
					this.samples.Add(value);
					this.minimum = Math.Min(this.minimum, value);
					this.maximum = Math.Max(this.maximum, value);
				}

				//===============================
				// ConvertRaw
				//===============================
				public float ConvertRaw(int rawValue)
				{
					// Linear conversion: with inputZero 100, factor 0.5 and outputZero 2, a raw
					// value of 300 becomes 102.
					return (rawValue - this.inputZero) * factor + this.outputZero;
				}

				//===============================
				// GetSimulator
				//===============================
				public ATraceSimulator GetSimulator()
				{
					// Asks the cycle's application for a simulator for this trace's channel.
					return cycle.iApp.CreateSimulator(this.ordinal);
				}

				//===============================
				// Brief
				//===============================
				public string Brief
				{
					get
					{
						if(!string.IsNullOrEmpty(this.brief))
						{
							// The first line is returned whole when it starts within 32 characters
							// or the text is shorter than 32; only trailing carriage returns are
							// trimmed, so "ab\rcd\r" gives "ab\rcd". Otherwise the first 32
							// characters are returned followed by four periods.
							int first = this.brief.IndexOf('\r');
							if(first >= 0 && first < 32 || this.brief.Length < 32)
								return this.brief.TrimEnd(new char[]{'\r'});
							return string.Format("{0}....", this.brief.Substring(0, 32));
						}
						return null;
					}
				}
				//===============================
				// Comment
				//===============================
				public string[] Comment
				{
					get
					{
						// Lines are kept as one string with a carriage return after each line, so
						// setting "a", "b" stores "a\rb\r", and reading it back yields "a", "b"
						// and a final empty string.
						return (string.IsNullOrEmpty(this.brief)) ? null : this.brief.Split(new char[]{'\r'});
					}
					set
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder();

						for(int index = 0; index < value.Length; index++)
						{
							sb.Append(value[index]);
							sb.Append('\r');
						}
						this.brief = sb.ToString();
					}
				}

				//===============================
				// SetCallback
				//===============================
				public void SetCallback(OnSamplesAdded pCallback)
				{
					this.callback = pCallback;
				}
				public void UpdateWatcher()
				{
					try
					{
						// A handler that throws is removed, so it is not called again.
						if(this.callback != null) this.callback(this);
					}
					catch(Exception exc)
					{
						this.callback = null;
					}
				}

				//===============================
				// EUZero
				//===============================
				public float EUZero
				{
					get { return this.outputZero; }
				}

				//===============================
				// EUSpan
				//===============================
				public float EUSpan
				{
					get { return this.outputSpan; }
				}

				//===============================
				// SamplesPerSecond
				//===============================
				public float SamplesPerSecond { get { return this.samplesPerSecond; } }

				//===============================
				// SecondsPerSample
				//===============================
				public float SecondsPerSample { get { return this.secondsPerSample; } }

				//===============================
				// ResetSamples
				//===============================
				public void ResetSamples()
				{
					// Minimum and maximum keep their old values until CalculateMinMax runs.
					this.samples.Clear();
				}

				//===============================
				// Read
				//===============================
				public void Read(Stream stream)
				{
					// Replaces the samples with the stored count of ints and recomputes the range.
					this.samples.Clear();
					int count = Serialization.ReadInt32(stream);
					for(int index = 0; index < count; index++)
						this.samples.Add(Serialization.ReadInt32(stream));

					this.CalculateMinMax();
				}
				//===============================
				// Write
				//===============================
				public void Write(Stream stream)
				{
					// Writes the count and then each sample, which is the layout Read expects.
					Serialization.Write(this.samples.Count, stream);
					for(int index = 0; index < this.samples.Count; index++)
						Serialization.Write(this.samples[index], stream);
				}

				//===============================
				// AnalysisTimeToSampleIndex
				// Using noted sample rates, turns a time value in seconds to a sample index.
				// Clips to valid count.
				//===============================
				public int AnalysisTimeToSampleIndex(float seconds)
				{
					if(seconds > 0)
					{
						// The product is truncated and clipped to the last index: 2.5 seconds at
						// 15 samples per second gives 37, or 19 when only 20 samples exist. Zero
						// or negative times give 0, and with no samples a positive time gives -1.
						int calc = (int)(seconds * this.samplesPerSecond);
						return (calc >= this.samples.Count) ? this.samples.Count - 1 : calc;
					}
					return 0;
				}
				//===============================
				// Constructor
				//===============================
				public SampleTrace(AnalysisCycle pCycle, IAnalogIn ai)
				{
					this.cycle		= pCycle;
					// The channel is the analog input's own ordinal, and the rates stay at their
					// defaults.
					this.ordinal	= ai.Ordinal;			// Can get this much from analog input section.
					this.name		= ai.Name;
					this.sClass		= ai.SensorClass;
					this.inputZero	= ai.InputZero;
					this.inputSpan	= ai.InputSpan;
					this.outputZero	= ai.OutputZero;
					this.outputSpan	= ai.OutputSpan;

					this.factor		= Miscellaneous.CalculateFactor(this.inputZero, this.inputSpan, this.outputZero, this.outputSpan);

				}
				//===============================
				// Constructor G5/Unity
				//===============================
				public SampleTrace(AnalysisCycle pCycle, IAnalogIn ai, float sampleFreq, int pOrdinal)
				{
					// The caller supplies the channel; _init passes the trace's position in its
					// list.
					this.cycle		= pCycle;
					this.ordinal	= pOrdinal;
					this.name		= ai.Name;
					this.sClass		= ai.SensorClass;
					this.inputZero	= ai.InputZero;
					this.inputSpan	= ai.InputSpan;
					this.outputZero	= ai.OutputZero;
					this.outputSpan	= ai.OutputSpan;

					this.factor		= Miscellaneous.CalculateFactor(this.inputZero, this.inputSpan, this.outputZero, this.outputSpan);
					// A frequency of zero or below keeps the default of 15 samples per second.
					if(sampleFreq > 0)
					{
						this.samplesPerSecond = sampleFreq;
						this.secondsPerSample = 1.0f / sampleFreq;
					}

				}
			}
		}

		//===============================
		// getCycle
		//===============================
		private AnalysisCycle getCycle(int index)
		{
			// An index out of range gives null.
			return ((index >= 0 && index < this.analysisCycles.Count) ? this.analysisCycles[index] : null);
		}

		//===============================
		// addCycle
		//===============================
		private void	addCycle(AnalysisCycle cycle)
		{
			// If the application pointer is not the top-level envieoApp pointer, make sure we have it in our app list.
			if(!object.ReferenceEquals(this.IAppEnv, cycle.IApp))
			{
				// Find the application.
				int appIndx = findApplicaitonIndex(cycle.IApp);
				// A cycle whose application is not the environment application adds that
				// application to iApps once, found by reference; the environment application
				// itself is never added here.
				if(appIndx < 0) this.iApps.Add(cycle.IApp);
			}
			// Appended without checking for an earlier entry.
			this.analysisCycles.Add(cycle);
		}

		//===============================
		// findApplicaitonIndex
		//===============================
		private int	findApplicaitonIndex(IDeviceApplication iApp)
		{
			// Compares references, so an equal but separately built application counts as absent
			// and gives -1.
			for(int index = 0; index < this.iApps.Count; index++)
			{
				if(object.ReferenceEquals(iApp, this.iApps[index]))
					return index;
			}
			return -1;
		}
		//===============================
		// ToString( index ) 
		//===============================
		public string ToString(int index)
		{
			if(index >= 0 && index < this.analysisCycles.Count)
			{
				// The number shown is one-based, so index 0 appears as #1, followed by the start
				// date and a two-digit hour and minute.
				return string.Format("#{0} {1} {2:D2}:{3:D2}", index + 1, this[index].StartTime.ToShortDateString(), this[index].StartTime.Hour, this[index].StartTime.Minute);
			}
			return null;
		}

	}
}
