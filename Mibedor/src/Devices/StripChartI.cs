using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Mibedor.Devices.Drawing;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices
{
	#region StripChartI Class
	/// <summary>
	/// Serialized file containing MFC analysis and plot points
	/// </summary>
	public class StripChartI	{
		/// <summary>
		/// Specifies the binary version number
		/// </summary>
		private const uint vID = 0xFFFFFFFB;

		#region Fields
		private string filePath;

		private IDeviceApplication iApp;
		private IDeviceObject iObj;
		#endregion
		#region Properties
		/// <summary>
		/// Returns a reference to the record structure
		/// </summary>
		public Cycle this[int index] {
			get { return _getCycle(index); }
		}
		/// <summary>
		/// Gets the total number of cycles in the collection
		/// </summary>
		public int CycleCount {
			get { return items.Count; }
		}
        /// <summary>
        /// True if there is a next record to come to
        /// </summary>
        public bool CanGoForward {
            // Forward movement also stops at a cycle with no traces, which keeps an empty trailing
            // cycle from being browsed into.
            get { return (selectedIndex < items.Count - 1) && (items[selectedIndex + 1].TraceCount > 0); }
        }
        /// <summary>
        /// True if there is a record prior to the current record
        /// </summary>
        public bool CanGoBack {
            get { return selectedIndex > 0; }
        }

        public List<string> Comments
        {
            get
            {
                List<string> list = new List<string>();
                for (int i = 0; i < items.Count; i++)
                {
                    string s = this[i].Brief;
                    if (!string.IsNullOrEmpty(s))
                        list.Add(s);
                }
                // Returns null instead of an empty list when no cycle has a comment.
                return list.Count > 0 ? list: null;
            }
        }

        /// <summary>
        /// The cycle collection in which the current is presided
        /// </summary>
        public Cycle LiveCycle {
            // collectionIndex is set to items.Count - 1 after loading, so an empty collection
            // gives -1 here and the indexer throws.
            get { return items[collectionIndex]; }
        }
		/// <summary>
		/// Current record in the selected list of items(e.g. read/write)
		/// </summary>
		public Cycle SelectedCycle {
			get { return _getCycleSafe(selectedIndex); }
		}
        /// <summary>
        /// Select a cycle from the collection of waveform cycles
        /// </summary>
        /// <param name="index">Zero-based index of the cycle to be selected</param>
        /// <returns>The cycle indexed is returned unless the index is invalid
        /// in which case the same cycle as previous is returned.</returns>
        public Cycle SelectCycle(int index)
        {
            return _setCycleSafe(index);
        }

        public Cycle SelectCycle(string comment)
        {
            if (!string.IsNullOrEmpty(comment))
            {
                // Trailing dots are removed because Brief shortens long comments with "....", so a
                // shortened comment still matches by prefix.
                string tc = comment.TrimEnd(new char[] { '.' });
                for (int i = 0; i < items.Count; i++)
                    if (items[i].HasComment(tc))
                    {
                        selectedIndex = i;
                        break;
                    }
            }
            // If nothing matches, the previous selection stays; while selectedIndex is still -1
            // this returns null.
            return this[selectedIndex];
        }
        /// <summary>
        /// Gets the index of the selected cycle
        /// </summary>
        public int SelectedCycleIndex {
            get { return selectedIndex; }
        }
        /// <summary>
        /// return true if the collection is sitting on the live cycle
        /// </summary>
        public bool IsCurrentCycleLive { 
            get { return selectedIndex == collectionIndex; } 
        }
		/// <summary>
		/// Next item in the selected list of items(e.g. read/write)
		/// </summary>
		public Cycle Next() {
			if (CanGoForward)
				selectedIndex += 1;
			return _getCycleSafe(selectedIndex);
		}
		/// <summary>
		/// Previous item in the selected list of items(e.g. read/write)
		/// </summary>
		public Cycle Previous() {
			if (selectedIndex > 0)
				selectedIndex -= 1;
			return _getCycleSafe(selectedIndex);
		}
		/// <summary>
		/// Delete the cycle from the collection and adjust cycle numbering
		/// </summary>
		/// <returns>Returns the newly selected cycle from the collection</returns>
		public Cycle DeleteCurrentCycle() {
			// The last remaining cycle is never deleted, so at least one cycle stays in the
			// collection.
			if (selectedIndex >= 0 && selectedIndex < items.Count	// validate selected index
			&&	items.Count > 1)																			// validate there is more than one cycle
			{
				items.RemoveAt(selectedIndex);										// delete the cycle
				// Ordinals are renumbered so they stay equal to list positions after the removal.
				for (int i = 0; i < items.Count; i++)							// now adjust the cycle numbers' ordinals
					items[i].MoveTo(i);
				if (!(selectedIndex < CycleCount))								// fix selected cycle index if it became invalid
					selectedIndex -= 1;
				collectionIndex = CycleCount - 1;									// cycle number is colleciton size - 1 since cycle numbers start with 0								
				// If the selection ends up on a last cycle with no traces, it steps back one so an
				// empty cycle is not shown.
				if (selectedIndex > 0 && selectedIndex == collectionIndex)			// if selected cycle #>0 and is the last cycle we need to look that 
					if (this[collectionIndex].TraceCount == 0)						// the immediately preceding cycle InVerse does not have zero sample count
						selectedIndex -= 1;
			}
			return _getCycleSafe(selectedIndex);
		}
		/// <summary>
		/// Creates a new Cycle object and appends it to the collection.
		/// </summary>
		/// <returns>New cycle object</returns>
		public Cycle NewCycle() {
			// The new cycle's ordinal is its list position, and it becomes the live cycle.
			items.Add(new Cycle(this, items.Count));
			collectionIndex = items.Count - 1;
			return items[collectionIndex]; 
		}
		#endregion

		#region local data members
		private List<Cycle> items = new List<Cycle>();
		private int selectedIndex = -1;
		private int collectionIndex = 0;
		#endregion
		#region constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public StripChartI(System.IO.Stream stream, IDeviceApplication pIApp, bool isFiltered) {
			filePath = null;
			iApp = pIApp;
			// This constructor takes the analysis section from the given application before
			// loading; InitFromFile assigns both fields again.
			if (iApp != null)
				iObj = iApp[SectionCode.Result_Analysis];
			InitFromFile(stream, pIApp, isFiltered, null, null);
			finalize();
		}
		public StripChartI(System.IO.Stream stream, IDeviceApplication pIApp, bool isFiltered, ChartRecorder.OnLoaderInit callback1, ChartRecorder.OnLoaderUpdate callback2) {
			filePath = null;
			InitFromFile(stream, pIApp, isFiltered, callback1, callback2);
			finalize();
		}
		#endregion

		/// <summary>
		/// Loads the application and the cycle collection from a raw binary stream
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="pIApp"></param>
		/// <param name="isFiltered"></param>
		private void InitFromFile(Stream stream, IDeviceApplication pIApp, bool isFiltered, 
			ChartRecorder.OnLoaderInit callback1, ChartRecorder.OnLoaderUpdate callback2) {
			// Now we can stream in the rest of the application
			int version = _getVersionCode(Serialization.ReadUInt32(stream));
			// Versions 1 and 2 carry no embedded application. Version 1 files have no version
			// marker, so the stream is rewound to reread those first four bytes as data.
			if (version < 3) {
				if (version < 2)
					stream.Seek(0, SeekOrigin.Begin);
				iApp = pIApp;
				if (pIApp != null)
					iApp = pIApp;
				else if (version < 2) {
					// Without an application, one is looked up by type id, using major 6 for
					// version 1 files and 7 for version 2.
					iApp = _findApp("CF1E040B-DD97-4722-97A7-2FAFB8744D5B", 6);
				}
				else {
					iApp = _findApp("CF1E040B-DD97-4722-97A7-2FAFB8744D5B", 7);
				}
			}
			else if (version >= 4) {
				// the atStart value is the stream position where the customer data begins.
				int atStart = Serialization.ReadInt32(stream);
				if (callback2 != null)
					callback2("Application", -1);
				iApp = ApplicationSerialization.DeviceFromStream(stream);
				stream.Seek(atStart, SeekOrigin.Begin);
				iApp.CustomerData.Read(stream);
			}
			else if (version == 3) {
				throw new Exception("Not implemented in this version");
			}
			iObj = iApp[SectionCode.Result_Analysis];
			// Updates are held while cycles load and discarded with CancelUpdates at the end
			// instead of being applied.
			iApp.BeginUpdate();
			int count = Serialization.ReadInt32(stream);
			if (callback1 != null)
				callback1(count);
			for (int i = 0; i < count; i++) {
				if (callback2 != null)
					callback2(string.Format("Cycle {0} of {1}", 1 + i, count), i);
				try {
					Cycle cycle = new Cycle(this, i, stream, version);
					// The first cycle that has no samples or no traces ends loading; cycles after
					// it are not read.
					if (cycle.SampleCount > 0 && cycle.TraceCount > 0) {
						items.Add(cycle);
					}
					else
						break;
				}
				catch {
				}
			}
			stream.Close();
			iApp.CancelUpdates();
		}
		/// <summary>
		/// Attempts to find the specified Mibedor application type.
		/// </summary>
		/// <param name="uid">The typeid of the application desired</param>
		/// <param name="major">The major version that is desired</param>
		/// <returns>An application reference or null</returns>
		private static IDeviceApplication _findApp(string uid, byte major) {
			List<Discovery> discs = Service.ProductList;
			// Returns only an application whose device class is ClassC and whose id and major both
			// match; otherwise null.
			for (int i = 0; i < discs.Count; i++)
				if (discs[i].DeviceLink.Class == DeviceClass.ClassC)
					if (discs[i].ApplicationUID.ToString().ToUpper() == uid)
						if (discs[i].Major == major)
							return Service.CreateApplication(discs[i]);
			return null;
		}

		private void finalize() {
			// The last loaded cycle is the live one; with no cycles this gives -1.
			collectionIndex = items.Count - 1;
		}

		private void _save(Stream stream) { throw new Exception("Not implemented"); }

		#region i/o routines

		private static void _write(string value, Stream stream) {
			// Null and empty strings are both written as length 0 and read back as null.
			if (string.IsNullOrEmpty(value))
				Serialization.Write(0, stream);
			else {
				int len = Math.Min(value.Length, 255);
				Serialization.Write(len, stream);
				for (int i = 0; i < len; i++)
					Serialization.Write((UInt16)value[i], stream);
			}
		}

		private static string _readString(Stream stream) {
			int len = Serialization.ReadInt32(stream);
			// Lengths over 255 are not accepted; the stream moves back three bytes and null is
			// returned.
			if (len < 1)
				return null;
			else if (len > 255) {
				stream.Seek(-3, SeekOrigin.Current);
				return null;
			}
			else {
				char[] buff = new char[len];
				for (int i = 0; i < len; i++)
					buff[i] = (char)Serialization.ReadUInt16(stream);
				return new string(buff);
			}
		}

		private static int _getVersionCode(UInt32 fileVersion) {
			// Version markers count down from 0xFFFFFFFF; any other first word is a version 1 file
			// whose first bytes are data.
			if (fileVersion == vID)
				return 5;
			else if (fileVersion == 0xFFFFFFFC)
				return 4;
			else if (fileVersion == 0xFFFFFFFD)
				return 3;
			else if (fileVersion == 0xFFFFFFFE)
				return 2;
			else
				return 1;
		}

		#endregion

		/// <summary>
		/// Basic method for setting cycle indices to safe within range values
		/// </summary>
		/// <param name="index">Requested index</param>
		/// <returns>Actual (validated) cycle chosen</returns>
		private Cycle _setCycleSafe(int index) {
			if (index >= 0 && index < items.Count)
				selectedIndex = index;
			return _getCycleSafe(selectedIndex);
		}
		/// <summary>
		/// Forces an valid reference to be returned out of bounds indexed are adjusted or
		/// load the internal collections indexed are null by loading a single cycle.
		/// </summary>
		/// <param name="index">The desired cycle index to get</param>
		/// <returns>Loads object if needed and return reference to cycle</returns>
		private Cycle _getCycleSafe(int index) {
			try {
				// An out-of-range index, including -1, goes to the fallback, which makes sure at
				// least one cycle exists and selects the last one.
				return items[index];
			}
			catch {
				if (items.Count < 1)
					items.Add(new Cycle(this, items.Count));
				selectedIndex = items.Count - 1;
				return items[selectedIndex];
			}
		}
		/// <summary>
		/// Get the cycle from list at the specified index
		/// </summary>
		/// <param name="index">The cycle # to retrieve</param>
		/// <returns>The specified cycle or null</returns>
		private Cycle _getCycle(int index) {
			return (index >= 0 && index < items.Count) ? items[index] : null;
		}
		/// <summary>
		/// Describes the selected cycle
		/// </summary>
		/// <returns>File name, cycle # and start time of the selected cycle</returns>
		public override string ToString() {
			// Clamps the selection first so the description never indexes past the end.
			if (!(selectedIndex < CycleCount))
				selectedIndex = CycleCount - 1;
			Cycle cycle = _getCycleSafe(selectedIndex);
			return string.Format("{0} #{1} [{2} {3:D2}:{4:D2}]",
				System.IO.Path.GetFileNameWithoutExtension(filePath), selectedIndex + 1,
				cycle.StartTime.ToLongDateString(),
				cycle.StartTime.Hour, cycle.StartTime.Minute);
		}
		/// <summary>
		/// Describes the cycle at the specified index
		/// </summary>
		/// <param name="index">The cycle # to describe</param>
		/// <returns>Cycle # and start time of the cycle or null</returns>
		public string ToString(int index) {
			if (index >= 0 && index < CycleCount) {
				return string.Format("#{0} {1} {2:D2}:{3:D2}", index + 1,
					this[index].StartTime.ToLongDateString(),
					this[index].StartTime.Hour, this[index].StartTime.Minute);
			}
			return null;
		}

		#region device object members

		public IDeviceApplication App {
			get { return iApp; }
		}

		public SectionCode SectionID {
			get { return SectionCode.Invalid; }
		}

		public uint NativeCode {
			get { return uint.MaxValue; }
		}

		public uint BaseKey {
			get { return uint.MaxValue; }
		}

		public ushort AccessSize(int recordCount) {
			return 0;
		}

		public void XRef(IDeviceObject pIObj) {
		}

		public void RefreshNames() {
		}

		public SectionClass Classification {
			get { return SectionClass.Results; }
		}

		public edbDataTypeCode DataType {
			get { return edbDataTypeCode.Complex; }
		}

		public int ObjectID {
			// A fixed object id for this results container; the other members return fixed neutral
			// values.
			get { return 540; }
		}

		public int Ordinal {
			get { return -1; }
		}

		public uint ByteOffset {
			get { return 0; }
		}

		public bool Visible {
			get { return false; }
		}

		public void Validate() {
		}

		public bool IsDirty {
			get { return false; }
		}

		public void Update() { }

		public void Translate(object obj) {
		}

		public bool HasAttribute(Type t) {
			return false;
		}

		public object GetAttribute(Type type) {
			return null;
		}

		public bool RepresentedByChildren {
			get { return false; }
		}

		public bool IsResult {
			get { return true; }
		}

		public string ObjectName {
			get { return System.IO.Path.GetFileNameWithoutExtension(filePath); }
		}

		public string ObjectPath {
			get { return filePath; }
		}

		public void InheritAttributes(IDeviceObject obj) {
		}

		public void InhibitUpdates(bool value) {
		}

		public string Text {
			get { return null; }
		}

		public bool IsArray {
			get { return true; }
		}

		public void OnLoadComplete() {
		}
		#endregion
		#region ICycle comment Members
		public class Cycle	{
			public int ChannelIndex { get { return 0; } }	// for compatibility with old cycle object

			#region serialized flag properties and access methods
			public bool FlagInitialized {
				get { return Miscellaneous.GetBitState(flags, 0); }
				set {
					Miscellaneous.SetBitState(value, 0, flags, out flags);
				}
			}
			public bool FlagCalibrationTable {
				get { return Miscellaneous.GetBitState(flags, 1); }
				set {
					Miscellaneous.SetBitState(value, 1, flags, out flags);
				}
			}
			public bool FlagEventTable {
				get { return Miscellaneous.GetBitState(flags, 2); }
				set {
					Miscellaneous.SetBitState(value, 2, flags, out flags);
				}
			}
			public bool FlagHasEnded {
				get { return Miscellaneous.GetBitState(flags, 3); }
				set {
					Miscellaneous.SetBitState(value, 3, flags, out flags);
				}
			}
			public bool FlagResults {
				get { return Miscellaneous.GetBitState(flags, 4); }
				set {
					Miscellaneous.SetBitState(value, 4, flags, out flags);
				}
			}
			/// <summary>
			/// Complete only when all five flag bits 0 to 4 are set; a cycle loaded from a stream
			/// sets all flags to 255.
			/// </summary>
			public bool FlagCompleted { get { return (flags & 0x1F) == 0x1F; } }
			#endregion

			public void SetLocalInstanceData(ICoreResults ana) {
				rptDevice.Results.Initialize(ana);
			}

			#region public properties and methods
			/// <summary>
			/// Returns the indexed trace or null
			/// </summary>
			public Trace this[int index] {
				get { return (index >= 0 && index < items.Count) ? items[index] : null; }
			}
			/// <summary>
			/// Gets the number of traces in the cycle
			/// </summary>
			public int TraceCount {
				get { return items.Count; }
			}
			/// <summary>
			/// Short form of the cycle comment
			/// </summary>
			public string Brief {
				get {
					if (!string.IsNullOrEmpty(comment)) {
						int pos = comment.IndexOf('\r');
						// A comment is shown whole when its first line break comes before 32
						// characters or it is shorter than 32; otherwise 32 characters plus
						// "....".
						if ((pos >= 0 && pos < 32) || comment.Length < 32)
							return comment.TrimEnd(new char[] { '\r' });
						else
							return string.Format("{0}....", comment.Substring(0, 32));
					}
					return null;
				}
			}
			/// <summary>
			/// Comment lines of the cycle
			/// </summary>
			public string[] Comment {
				// The setter ends every line with '\r', so Split returns an extra empty string at
				// the end.
				get { return string.IsNullOrEmpty(comment) ? null : comment.Split(new char[] { '\r' }); }
				set {
					StringBuilder sb = new StringBuilder();
					for (int i = 0; i < value.Length; i++) {
						sb.Append(value[i]);
						sb.Append('\r');
					}
					comment = sb.ToString();
				}
			}
			public DateTime StartTime {
				get { return rptDevice.Results.StartedAt; }
			}
			public DateTime EndTime {
				get { return rptDevice.Results.EndedAt; }
			}
			public AnalysisReportGroup DeviceReport {
				get { return rptDevice; }
			}
			public AnalysisReportGroup SimReport {
				get { return rptSimulated; }
			}
			public int SampleCount {
				get { return sampleCount; }
			}
			public void SetSimulatedReport(AnalysisReportGroup rpt) {
				rptSimulated = rpt;
			}
			public bool HasComment(string match) {
				if (!string.IsNullOrEmpty(match))
					if (!string.IsNullOrEmpty(comment))
						return comment.StartsWith(match);
				return false;
			}
			public AnalysisReportGroup GetReport(bool simulated) {
				return simulated ? rptSimulated : rptDevice;
			}
			/// <summary>
			/// Appends a sample to the given trace, adding traces as needed
			/// </summary>
			public void AddSample(int traceIndex, int sampleValue) {
				// Only trace indexes 0 to 15 are accepted; missing traces up to that index are
				// added empty.
				if (traceIndex >= 0 && traceIndex < 16) {
					while (!(items.Count > traceIndex))
						items.Add(new Trace(this, 0, items.Count));
					items[traceIndex].Add(sampleValue);
				}
			}
			public void MoveTo(int idx) {
				ordinal = idx;
			}
			public void Read(Stream stream) {
				comment = _readString(stream);
				rptDevice.Read(stream);
				int count = Serialization.ReadInt32(stream);
				// A trace count outside 0 to 10 leaves the old traces in place and stops reading
				// this cycle.
				if (count < 0 || count > 10)					// simple validation
					return;
				items.Clear();
				for (int i = 0; i < count; i++) {
					items.Add(new Trace(this, 0, i, stream));
					// sampleCount is the length of the longest trace, not the sum of all traces.
					if (items[items.Count - 1].Length > sampleCount)
						sampleCount = items[items.Count - 1].Length;
					// Reaching the end of the stream stops early, so a truncated file gives fewer
					// traces than its count.
					if (stream.Position == stream.Length)
						return;
				}
			}
			public void Write(Stream stream) {
				_write(comment, stream);
				rptDevice.Write(stream);
				Serialization.Write(items.Count, stream);
				for (int i = 0; i < items.Count; i++)
					items[i].Write(stream);
			}
			#endregion

			#region private fields
			StripChartI owner;
			int ordinal;
			string comment = string.Empty;
			int sampleCount = 0;

			AnalysisReportGroup rptDevice = null;			// report based on measured waveform
			AnalysisReportGroup rptSimulated = null;	// report based on simulated waveform - temporary evaluator

			List<Trace> items = new List<Trace>();		// collection of sensor traces

			byte flags = 0;														// flags presence of CFG file, simulated results
 
			#endregion
			/// <summary>
			/// Cycle object constructor
			/// </summary>
			/// <param name="idx"></param>
			public Cycle(StripChartI pISec, int idx) {
				owner = pISec;
				ordinal = idx;
				rptDevice = new AnalysisReportGroup(owner.iObj);
				// A newly made cycle is stamped with the current time as its start.
				rptDevice.Results.SetStartTime(DTTimestamp.ConvertToTimestamp(DateTime.Now));
				for (int i = 0; i < pISec.App.AnalysisTraceCount; i++)
					items.Add(new Trace(this, 0, i));
			}
			/// <summary>
			/// Construct the collection from the binary image in a stream
			/// </summary>
			/// <param name="stream"></param>
			public Cycle(StripChartI pISec, int idx, Stream stream, int version) {
				owner = pISec;
				ordinal = idx;
				rptDevice = new AnalysisReportGroup(owner.iObj);
				if (version < 4)
					_read(this, stream, version);
				else
					Read(stream);
				flags = 255;
			}
			/// <summary>
			/// Add a new empty trace to the trace collection
			/// </summary>
			/// <returns>Returns the newly added trace</returns>
			internal Trace _newTrace() {
				items.Add(new Trace(this, 0, items.Count));
				return items[items.Count - 1];
			}

			#region private methods
			private static void _read(Cycle cycle, Stream stream, int versionCode) { throw new Exception("Not implemented"); }
			#endregion

			#region Trace object (a collection of ticks representing a sensor trace from the device)
			public class Trace : IListBasic<int> {
				#region public fields
				public bool IsActive {
					get { return isActive; }
					set {
						isActive = value;
					}
				}
				public bool IsBoxcarAveraging {
					get { return isBoxcar; }
					set {
						isBoxcar = value;
					}
				}
				#endregion
				#region implement IItemList

				/// <summary>
				/// Returns an indexed item from the list or the nearest bound item.
				/// </summary>
				public int this[int index] {
					get {
						// Out-of-range indexes clamp to the first or last sample; an empty trace
						// still throws.
						if (index < 0)
							return items[0];
						else if (!(index < items.Count))
							return items[items.Count - 1];
						else
							return items[index];
					}
				}

				/// <summary>
				/// Returns the minimum cached value in the collection
				/// </summary>
				public int Minimum { get { return min; } }
				/// <summary>
				/// Returns the maximum cached value in the collection
				/// </summary>
				public int Maximum { get { return max; } }

				/// <summary>
				/// Make operations DPR-centric
				/// </summary>
				public int Length { get { return items.Count; } }
				public int GetMinimum(int x1, int x2) {
					// An invalid range returns int.MaxValue, which callers have to treat as "no
					// value".
					int value = int.MaxValue;
					if (x1 >= 0 && x1 <= x2 && x2 < items.Count)
						while (x1 <= x2) {
							if (items[x1] < value)
								value = items[x1];
							x1++;
						}
					return value;
				}

				public int GetMaximum(int x1, int x2) {
					int value = int.MinValue;
					if (x1 >= 0 && x1 <= x2 && x2 < items.Count)
						while (x1 <= x2) {
							if (items[x1] > value)
								value = items[x1];
							x1++;
						}
					return value;
				}
				#endregion
				/// <summary>
				/// Distribute events from the given event list to the trace
				/// </summary>
				/// <param name="events"></param>
				public void DistributeEvents(List<ITimedEvent> events) {
					if (events != null) {
						filterCodes.Clear();
						// Samples before the first filter event for this sensor use code 3.
						int filterCode = 3;
						int j = 0;
						for (int i = 0; i < items.Count; i++) {
							while (j < events.Count) {
								ITimedEvent eva = events[j];
								// Events have to be sorted by tick. Every event at or before
								// sample i is used up, and the last filter code for this sensor
								// stays in effect for later samples.
								if (!(i < eva.Ticks)) {
									if (AnalysisTools.IsFilterCode(eva.Code)) {
										if (eva.SensorIndex == ordinal)
											filterCode = AnalysisTools.GetFilterCode(eva.Code);
									}
									j++;
								}
								else
									break;
							}
							// One code is added per sample, appended after the list was cleared,
							// so its indexes line up with the samples.
							filterCodes.Add(filterCode);
						}
					}
				}
				public int GetFilteredValue(int index) {
					// The index is clamped to the filter code range; an empty trace throws.
					if (index < 0)
						index = 0;
					else if (!(index < filterCodes.Count))
						index = filterCodes.Count - 1;
					int filterCode = filterCodes[index];
					if (IsBoxcarAveraging)						// true we must get a simple boxcar avgd value
						return AnalysisTools.GetSampleValueBoxcar(filterCode, index, this);
					else                              // false get a pyramid filtered value
						return AnalysisTools.GetSampleValuePyramid(filterCode, index, this);
				}

				#region private fields
				int min = int.MaxValue;
				int max = int.MinValue;
				System.Collections.Generic.List<Int32> items = new List<int>();
				List<int> filterCodes = new List<int>();

				bool isActive = true;
				bool isBoxcar = false;
				#endregion
				#region ctor
				public Trace(Cycle pIObj, uint ofs, int idx) {
					cycle = pIObj;
					ordinal = idx;
				}
				public Trace(Cycle pIObj, uint ofs, int idx, Stream stream) {
					cycle = pIObj;
					ordinal = idx;
					Read(stream);
				}
				internal void Add(int value) {
					if (value < min)
						min = value;
					if (value > max)
						max = value;
					items.Add(value);
					// Keeps filterCodes the same length as the samples until DistributeEvents
					// replaces them.
					filterCodes.Add(0);	// no filtering (placeholder for value in DistributeEvents())
				}
				#endregion
				#region private hooks
				private Cycle cycle;
				private int ordinal;
				#endregion
				public void Read(Stream stream) {
					min = int.MaxValue;
					max = int.MinValue;
					int length = Serialization.ReadInt32(stream);
					// Lengths outside 0 to 250000 are read as zero samples, and the sample data
					// that follows is not read.
					if (length < 0 || length > 250000)					// simple validation
						length = 0;
					items.Clear();
					for (int i = 0; i < length; i++) {
						int value = Serialization.ReadInt32(stream);
						if (value < min)
							min = value;
						if (value > max)
							max = value;
						items.Add(value);
						// filterCodes is not cleared here, so it keeps growing on every Read.
						filterCodes.Add(0);
					}
				}
				public void Write(Stream stream) {
					Serialization.Write(items.Count, stream);
					for (int i = 0; i < items.Count; i++)
						Serialization.Write(items[i], stream);
				}
			}
			#endregion
			#region TimedEvent Class
			private class TimedEvent : DeviceObject, ITimedEvent, IDeviceObject {
				protected DTByte code;
				protected DTAnalysisTicks15 ticks;
				private Cycle cycle;
				private int ordinal;

				#region properties
				/// <summary>
				/// The time trigger code defined for a given cycle
				/// </summary>
				[ObjectID(248)]
				public System.Byte Code { get { return code.Value; } set { code.Value = value; } }
				/// <summary>
				/// The locatin of the time event on any given trace
				/// </summary>
				[ObjectID(249)]
				public string TicksText { get { return ticks.ToString(); } set { ticks.Translate(value); } }
				/// <summary>
				/// Extension: SensorIndex returns always returns 0xFF for
				/// formality sake.
				/// </summary>
				[ObjectID(536)]
				public int SensorIndex { get { return 0xFF; } set { } }
				#endregion

				#region ITimedEvent implementation
				[ObjectID(249), System.ComponentModel.Browsable(false)]
				public int Ticks { get { return ticks.Value; } set { ticks.Value = (ushort)value; } }
				public bool IsValid { get { return true; } }
				public bool IsFiltered { get { return true; } }		// no copensation for position needed
				#endregion
				#region ctor
				public TimedEvent(Cycle pIObj, uint ofs, int idx, byte pCode, ushort pTm)
					: base(pIObj.owner.iObj, 0, ofs, idx, null) {
					cycle = pIObj;
					ordinal = idx;
					code.Value = pCode;
					ticks.Value = pTm;
				}
				#endregion
			}
			#endregion
		}
		#endregion
	}
	#endregion
}
