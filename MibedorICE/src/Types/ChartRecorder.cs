/*
 * Loads, holds and saves a chart: a set of recorded analysis cycles, each with a device report, an
 * optional simulated report and a list of ADC sample records exposed as per-channel traces.
 * Opening a file reads a 16-byte identifier and passes the stream to one of four readers. Save
 * always writes the fileID3 layout, in which every section starts with a type code and the
 * absolute position where the section ends, so readers can skip sections they do not handle. Live
 * data enters through NewLiveCycle, then AddBlackboxRecord for each record and EndUpdate after
 * each batch; this feeds every occupied processing slot and notifies the client callback. Each
 * AnalysisCycle registers itself with its recorder while it is being constructed, so neither the
 * readers nor AddCycle add to the cycle list themselves.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Base;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Services;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Types
{
    /// <summary>
    /// Handles loading and saving chart files
    /// </summary>
    internal class ChartRecorder
    {
        public enum FileCode
        {
            VersionOld = 0,
            Version1 = 1,
            Version2 = 2
        }

        /// <summary>
        /// The constructor compares these against the first 16 bytes of a file to choose a reader.
        /// fileID3 selects version3Read and is the only identifier _write3 writes. fileID2 selects
        /// version2Read and fileID1 selects version1Read. Any other leading bytes fall through to
        /// legacyChartRead.
        /// </summary>
        private static System.Guid fileID1 = new Guid("48AB8132-9E09-4E79-9612-EDF0C481D574");
        private static System.Guid fileID2 = new Guid("EB510253-3B8F-44C1-A515-425EE01571CE");
        private static System.Guid fileID3 = new Guid("C956DEE4-EB69-4060-939A-F69E895FCF2D");

        /// <summary>
        /// This is the size of liveCycles. Every processingSlot argument must therefore be 0 to 3,
        /// or the array access throws IndexOutOfRangeException.
        /// </summary>
        public const int MaxProcessingSlots = 4;

        /// <summary>
        /// Timestamps are rounded to the time that ADC zero was captured, the next sample is flagged with bit 0
        /// </summary>
        public const byte IORecFlag_C0_Start = 1;

        /// <summary>
        /// Timestamps are rounded to the time that ADC zero was captured, the next sample is flagged with bit 1
        /// </summary>
        public const byte IORecFlag_C0_Stop = 2;

        /// <summary>
        /// Timestamps are rounded to the time that ADC one was captured, the next sample is flagged with bit 2
        /// </summary>
        public const byte IORecFlag_C1_Start = 4;

        /// <summary>
        /// Timestamps are rounded to the time that ADC one was captured, the next sample is flagged with bit 3
        /// </summary>
        public const byte IORecFlag_C1_Stop = 8;

        /// <summary>
        /// These are the section type codes stored in the first Int32 of each section header. Saved
        /// files hold these numbers, so the readers' switch statements depend on them staying
        /// unchanged. FTSubApplication marks the nested per-application entries inside an FTSubApps
        /// section.
        /// </summary>
        private const int FTDeviceInfo = 0;
        private const int FTApplication = 1;
        private const int FTAnalysisData = 2;
        private const int FTSettings = 3;
        private const int FTAdcRecords = 4;
        private const int FTTraceColors = 5;
        private const int FTTraceEnables = 6;
        private const int FTSubApps = 7;
        private const int FTSubApplication = 8;

        private const uint vID = 4294967291u;

        /// <summary>
        /// This is passed to the OnChartUpdate callback. For Samples the accompanying object is the
        /// recorder itself; for every other value it is the affected AnalysisCycle.
        /// </summary>
        public enum ChangeType
        {
            /// <summary>
            /// Completed a new block of sample data
            /// </summary>
            Samples = 0,
            /// <summary>
            /// Calibration information changed
            /// </summary>
            CalibraionTable = 1,
            /// <summary>
            /// One or more events were flagged
            /// </summary>
            TimedEvents = 2,
            /// <summary>
            /// Results data has arrived
            /// </summary>
            Results = 3,
            /// <summary>
            /// A cycle is being discarded
            /// </summary>
            DropCycle = 4,
            /// <summary>
            /// A cycle has been added
            /// </summary>
            AddCycle = 5
        }
        /// <summary>
        /// The client receives this through UpdateEndUser. Any exception it throws is caught and
        /// discarded there, and the callback stays registered.
        /// </summary>
        public delegate void OnChartUpdate(ChangeType changeTyp, object asyncObject);
        private ChartRecorder.OnChartUpdate callback = null;

        /// <summary>
        /// These are device applications used by loaded or added cycles other than iAppEnv. A
        /// cycle's position in this list is the app index that _write3 stores before the cycle, and
        /// version3Read resolves that index against the FTSubApps list.
        /// </summary>
        private List<IDeviceApplication> iApps = new List<IDeviceApplication>();
        /// <summary>
        /// Index 0 backs IsPointsOnly and index 1 backs IsFiltered. The array is saved as a count
        /// followed by one boolean per entry. On load, any entries beyond this length are read and
        /// dropped.
        /// </summary>
        private bool[] settings = new bool[2];

        /// <summary>
        /// This is in DateTime ticks. It comes from the file system creation time when an existing
        /// file is opened, and from the current time otherwise.
        /// </summary>
        private long fileCreateTime = 0;
        /// <summary>
        /// Cycles are added through addCycle, which every AnalysisCycle constructor reaches via
        /// AnalysisCycle._init. They are removed by DeleteCycle, TerminateCycle and
        /// ForceTerminateLiveCycle.
        /// </summary>
        private List<AnalysisCycle> cycles = new List<AnalysisCycle>();
        /// <summary>
        /// This holds one live cycle per processing slot, with null meaning the slot is free.
        /// AddBlackboxRecord and EndUpdate skip null entries.
        /// </summary>
        private AnalysisCycle[] liveCycles = new AnalysisCycle[MaxProcessingSlots];
        private bool isRecording = false;
        private bool isNewFile;
        private string filePath;
        private IDeviceApplication iAppEnv;

        /// <summary>
        /// This converts a whole-second timestamp plus a sub-step into one comparable count at 15
        /// steps per second, using frac modulo 15. For example, ts 10 and frac 4 give 10*15+4 =
        /// 154, and frac 19 would also count as 4.
        /// </summary>
        private static ulong _createCompareTime(uint ts, byte frac)
        {
            ulong val = ts;
            val = val * 15;
            val = val + (ulong)(frac % 15);
            return val;
        }

        /// <summary>
        /// This scratch record is shared by AddBlackboxRecord and the version 1 and legacy readers.
        /// ADCRecord is a struct, so every List.Add or AddSample stores a copy and later overwrites
        /// do not affect stored samples.
        /// </summary>
        private ADCRecord adcRec;

        /// <summary>
        /// There is one visibility flag per analysis trace, sized from AnalysisTraceCount. It is
        /// saved in the FTTraceEnables section; on load, entries beyond this length are ignored.
        /// </summary>
        private bool[] penEnables;

        /// <summary>
        /// If true, then recording is in process
        /// </summary>
        public bool IsRecording
        {
            get { return this.isRecording; }
            set { this.isRecording = value; }
        }

        /// <summary>
        /// Called to start the loader with the number of cycles to load
        /// </summary>
        /// <param name="cycleCount"></param>
        public delegate void OnLoaderInit(int cycleCount);
        /// <summary>
        /// Call to add text to the loader box to show user progress sequence
        /// </summary>
        /// <param name="updateText"></param>
        public delegate void OnLoaderUpdate(string updateText, int cycleIndex);

        /// <summary>
        /// Constructor to create recorder from an exisitng file
        /// </summary>
        /// <param name="pIApp">Me</param>
        /// <param name="fName">Path to file</param>
        /// <param name="callback1">For client to start the loader</param>
        /// <param name="callback2">For client to update the loader</param>
        public ChartRecorder(IDeviceApplication pIApp, string fName, OnLoaderInit callback1, OnLoaderUpdate callback2)
        {
            // This runs before any reader so that settings and penEnables exist; the readers
            // overwrite those defaults from the file.
            _init(pIApp);

            this.filePath = fName;
            // A null, empty or missing path leaves the recorder empty and marks it as a new file
            // rather than throwing.
            if (!string.IsNullOrEmpty(this.filePath) && File.Exists(fName))
            {
                this.fileCreateTime = System.IO.File.GetCreationTime(fName).Ticks;
                // FileMode.Open requires the file to exist, which the check above ensures. The
                // using block disposes the reader even if a section reader throws a
                // corrupted-format exception.
                using (BinaryReader stream = new BinaryReader(new FileStream(this.filePath, FileMode.Open)))
                {
                    // The identifier is consumed here. Readers for the sectioned formats continue
                    // from offset 16, while legacyChartRead rewinds to 0 itself.
                    byte[] v = Serialization.ReadBytes(stream.BaseStream, 16);
                    Guid v1 = new Guid(v);
                    // The check runs newest first. A file whose first bytes match none of the
                    // three identifiers is handed to the legacy reader rather than rejected.
                    if (v1.Equals(fileID3))
                        version3Read(this, stream, callback1, callback2);
                    else if (v1.Equals(fileID2))
                        version2Read(this, stream, callback1, callback2);
                    else if (v1.Equals(fileID1))
                        version1Read(this, stream, callback1, callback2);
                    else
                        legacyChartRead(this, stream, callback1, callback2);

                    stream.Close();
                }

                // This is only reached after a reader returned without throwing. An exception
                // propagates out of the constructor.
                this.isNewFile = false;
            }
            else
            {
                this.fileCreateTime = DateTime.Now.Ticks;
                this.isNewFile = true;
            }
        }

        /// <summary>
        /// Constructor to create a recorder anew
        /// </summary>
        /// <param name="pIApp">Me</param>
        public ChartRecorder(IDeviceApplication pIApp)
        {
            // This recorder has no file path until SaveAs supplies one; Save does nothing while
            // the path is null or empty.
            this._init(pIApp);

            this.fileCreateTime = DateTime.Now.Ticks;
            this.isNewFile = true;
        }

        private void _init(IDeviceApplication pIApp)
        {
            // The IAppEnv reference decides in addCycle whether a cycle's application needs to be
            // tracked in iApps.
            this.iAppEnv = pIApp;

            this.settings[0] = false; // Graph Trace
            this.settings[1] = true; // Filtering

            // Only the first trace starts visible. The legacy reader applies the same rule again
            // after loading.
            this.penEnables = new bool[pIApp.AnalysisTraceCount];
            this.penEnables[0] = true;
            for (int x = 1; x < this.penEnables.Length; x++)
                this.penEnables[x] = false;
        }





        /// <summary>
        /// This replaces any previous callback; passing null stops notifications. The file-loading
        /// constructor fires AddCycle notifications before any callback could be set, so those go
        /// nowhere.
        /// </summary>
        public void SetCallback(OnChartUpdate pCallback)
        {
            this.callback = pCallback;
        }

        #region DATA STREAMING ------------------------------------------------------------------------

        /// <summary>
        /// The file creation time for the graph object
        /// </summary>
        public long FileCreateTime
        {
            get { return this.fileCreateTime; }
        }

        /// <summary>
        /// Access the file name
        /// </summary>
        public string FileName
        {
            // The name changes after SaveAs because that method rewrites filePath.
            get { return System.IO.Path.GetFileNameWithoutExtension(this.filePath); }
        }

        /// <summary>
        /// Access the file path
        /// </summary>
        public string FilePath
        {
            get { return this.filePath; }
        }

        /// <summary>
        /// Returns true if the file is new since loading ChartRecorder
        /// </summary>
        public bool IsNewFile
        {
            get { return this.isNewFile; }
        }

        /// <summary>
        /// Gets or sets the rendering mode; true=samples,false=lines
        /// </summary>
        public bool IsPointsOnly
        {
            get { return this.settings[0]; }
            set { this.settings[0] = value; }
        }

        /// <summary>
        /// Gets or sets the display filter
        /// </summary>
        public bool IsFiltered
        {
            get { return this.settings[1]; }
            set { this.settings[1] = value; }
        }

        /// <summary>
        /// Access the active application device
        /// </summary>
        public IDeviceApplication IAppEnv
        {
            get { return this.iAppEnv; }
        }

        /// <summary>
        /// Save file changes to disk
        /// </summary>
        public void Save()
        {
            // Without a path nothing is written and no error is reported; callers that need a
            // target should use SaveAs.
            if (!string.IsNullOrEmpty(this.filePath))
            {
                // OpenOrCreate keeps any existing bytes, but _write3 truncates the stream to
                // length 0 first, so a shorter save leaves no old tail behind.
                using (BinaryWriter stream = new BinaryWriter(new FileStream(this.filePath, FileMode.OpenOrCreate)))
                {
                    this._write3(stream);
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Save as new file name
        /// </summary>
        /// <param name="fName"></param>
        /// <returns>Returns true if save was achieved</returns>
        public bool SaveAs(string fName)
        {
            if (!string.IsNullOrEmpty(fName))
            {
                // The path is replaced before writing, so later Save calls and FileName use the
                // new name even if this write throws.
                this.filePath = fName;
                Save();
                return true;
            }
            return false;
        }

        #region Blackbox Logger Routines -------------------------------------------

        /// <summary>
        /// Adds a record to the live processing cycle, if cycle is ongoing
        /// </summary>
        /// <param name="bbRec"></param>
        public void AddBlackboxRecord(IADCRecord bbRec)
        {
            // The incoming record is copied once into the shared scratch struct and then appended
            // to every occupied slot. Each slot's cycle receives the same values and updates its
            // trace minima and maxima.
            ADCRecord.Parse(ref this.adcRec, bbRec);
            for (int x = 0; x < this.liveCycles.Length; x++)
            {
                if (this.liveCycles[x] != null)
                    this.liveCycles[x].AddSample(this.adcRec);
            }
        }

        /// <summary>
        /// Call before update cycle if delays between update cycles
        /// </summary>
        public void BeginUpdate()
        {
            // Nothing to do...
        }

        /// <summary>
        /// Call after an update cycle
        /// </summary>
        public void EndUpdate()
        {
            // Each live cycle first notifies its own trace watchers; then the recorder-wide
            // Samples notification carries the recorder itself as the object.
            for (int x = 0; x < this.liveCycles.Length; x++)
            {
                if (this.liveCycles[x] != null)
                    this.liveCycles[x].EndUpdate();
            }

            this.UpdateEndUser(ChangeType.Samples, this);
        }

        #endregion Blackbox Logger Routines ----------------------------------------

        /// <summary>
        /// Create a new analysis cycle and add it to the list of recorded cycles
        /// </summary>
        /// <param name="pRpt"></param>
        /// <param name="records"></param>
        public AnalysisCycle AddCycle(int processChannelIndex, AnalysisReportGroup pRpt, IADCRecord[] records)
        {
            // The constructor registers the cycle in the recorded list and marks it fully
            // complete. The caller gets it back only so it can use it; nothing else needs to be
            // called to keep it.
            AnalysisCycle newCycle = new AnalysisCycle(this, pRpt, records, processChannelIndex);            
            return newCycle;
        }

        /// <summary>
        /// This is reached from AnalysisCycle._init during every cycle construction. An application
        /// other than iAppEnv is added to iApps once, compared by reference, so its index stays
        /// stable for saving.
        /// </summary>
        private void addCycle(AnalysisCycle cycle)
        {
            // This device might have been off-line
            if (!object.ReferenceEquals(this.IAppEnv, cycle.IApp))
            {
                // Verify application
                int ndx = findApplicaitonIndex(cycle.IApp);
                if (ndx < 0)
                    iApps.Add(cycle.IApp);
            }

            this.cycles.Add(cycle);
        }

        /// <summary>
        /// Returns the i'th cycle sample, or null if the index is out of range
        /// </summary>
        /// <param name="index">Cycle index</param>
        /// <returns>Analysis cycle or null</returns>
        private AnalysisCycle getCycle(int index)
        {
            // Out-of-range indexes return null instead of throwing; the indexer and Information
            // rely on this.
            if (index >= 0 && index < this.cycles.Count)
                return this.cycles[index];
            return null;
        }

        /// <summary>
        /// Access a specific analysis cycle report
        /// </summary>
        public AnalysisCycle this[int index]
        {
            get { return this.getCycle(index); }
        }

        /// <summary>
        /// Allows you to query information at a specific time/index
        /// </summary>
        /// <param name="index">Cycle index</param>
        /// <param name="timeTicks"></param>
        /// <param name="width"></param>
        /// <param name="simulated"></param>
        /// <param name="filtered"></param>
        /// <returns>Null on failure</returns>
        public string[] Information(int index, int timeTicks, int width, bool simulated, bool filtered)
        {
            AnalysisCycle cycle = this.getCycle(index);
            // Either report may be missing, for example when no simulated report was set, and the
            // method then returns null.
            AnalysisReportGroup rpt = cycle == null ? null : (simulated ? cycle.SimReport : cycle.DeviceReport);
            List<ITimedEvent> events = rpt == null ? null : rpt.Events;
            if (rpt != null && events != null && events.Count > 0)
            {
                // This searches for the event closest to timeTicks within width ticks. For
                // instance, with events at 100 and 130, timeTicks 120 and width 15, the first is
                // 20 away and excluded and the second is 10 away, so entry points at the 130
                // event.
                int diff = int.MaxValue;
                int entry = -1;
                for (int x = 0; x < events.Count; x++)
                {
                    // When filtered is true, only events whose IsFiltered is set take part;
                    // otherwise every event is considered.
                    if (!filtered || (filtered && events[x].IsFiltered))
                    {
                        int check = Math.Abs((int)events[x].Ticks - timeTicks);
                        if (check <= width && check < diff)
                        {
                            diff = check;
                            entry = x;
                        }
                    }
                }

                // Event codes below 102 are formatted as the edbAnalysisEventCode name plus the
                // formatted tick time. Higher codes ask the results for information at exactly
                // that event's tick.
                if (entry >= 0)
                {
                    int match = entry;
                    if (events[entry].Code < 102)
                    {
                        return new string[] { 
                        string.Format("{0} @ {1}", (edbAnalysisEventCode)events[entry].Code,
                        DTAnalysisTicks.Format((int)events[entry].Ticks))                        
                        };
                    }
                    else
                    {
                        return rpt.Results.GetInfo(events[entry].Ticks, events[entry].Ticks);
                    }
                }
                else
                {
                    // When no event lies within the window, the results are queried over the whole
                    // range from timeTicks-width to timeTicks+width.
                    return rpt.Results.GetInfo(timeTicks - width, timeTicks + width);
                }
            }
            // This is also returned when the report has no events at all, even though the results
            // themselves might still hold information.
            return null;
        }

        /// <summary>
        /// Delete the specific cycle if it exists in the recorded collection
        /// </summary>
        /// <param name="index">Zero-based index</param>
        public void DeleteCycle(int index)
        {
            // An out-of-range index is ignored. Live slots are not cleared, so a deleted live
            // cycle keeps receiving samples.
            if (index >= 0 && index < this.cycles.Count)
                this.cycles.RemoveAt(index);
        }

        /// <summary>
        /// Delete the specific cycle if it exists in the recorded collection
        /// </summary>
        /// <param name="cycle"></param>
        public void DeleteCycle(AnalysisCycle cycle)
        {
            // List.Remove drops only the first match, using AnalysisCycle's default reference
            // equality. A cycle that is not in the list is ignored.
            if (cycle != null)
                this.cycles.Remove(cycle);
        }

        /// <summary>
        /// Allows client to create a new live recording
        /// </summary>
        /// <returns></returns>
        public AnalysisCycle NewLiveCycle(int processingSlot)
        {
            // Any earlier occupant of the slot is terminated first, which can drop it from the
            // recorded list and fire DropCycle.
            this.TerminateCycle(processingSlot);
            // Constructing the cycle also appends it to the recorded list through _init, so a live
            // cycle is visible in CycleCount straight away.
            this.liveCycles[processingSlot] = new AnalysisCycle(this, this.iAppEnv, processingSlot);
            return this.liveCycles[processingSlot];
        }

        /// <summary>
        /// Allows client to stop and discard a live recording
        /// </summary>
        /// <returns></returns>
        public AnalysisCycle TerminateCycle(int processingSlot)
        {
            AnalysisCycle result = this.liveCycles[processingSlot];
            // While recording is on, the cycle stays in the recorded list and no DropCycle is
            // sent; it only leaves its slot. With recording off it is also removed from the list
            // and reported as dropped.
            if (!this.isRecording && result != null)
            {
                for (int cycleIndex = 0; cycleIndex < this.cycles.Count; cycleIndex++)
                {
                    if (object.ReferenceEquals(this.cycles[cycleIndex], result))
                    {
                        this.cycles.RemoveAt(cycleIndex);
                        break;
                    }
                }

                this.UpdateEndUser(ChangeType.DropCycle, result);
            }
            // The slot is cleared in both cases, and the previous occupant, or null, is returned
            // to the caller.
            this.liveCycles[processingSlot] = null;
            return result;
        }

        /// <summary>
        /// Allows you to test whether or not this cycle is live (not terminated).
        /// </summary>
        /// <param name="cycle">The cycle in question.</param>
        /// <returns>True if and only if the cycle has not been terminated.</returns>
        public bool IsLiveCycle(AnalysisCycle cycle)
        {
            if (cycle != null)
            {
                for (int processIndex = 0; processIndex < this.liveCycles.Length; processIndex++)
                {
                    // Identity is compared by reference across all slots, so a cycle with equal
                    // contents that is not actually in a slot reports false.
                    if (this.liveCycles[processIndex] != null && object.ReferenceEquals(cycle, this.liveCycles[processIndex]))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Call this to remove a live cycle without having a player call TerminateCycle.
        /// </summary>
        public void ForceTerminateLiveCycle(int processingSlot)
        {
            // This behaves like TerminateCycle but ignores isRecording: the cycle always leaves
            // the recorded list and DropCycle is always sent when the slot was occupied.
            AnalysisCycle result = this.liveCycles[processingSlot];
            if (result != null)
            {
                for (int cycleIndex = 0; cycleIndex < this.cycles.Count; cycleIndex++)
                {
                    if (object.ReferenceEquals(this.cycles[cycleIndex], result))
                    {
                        this.cycles.RemoveAt(cycleIndex);
                        break;
                    }
                }

                this.UpdateEndUser(ChangeType.DropCycle, result);
            }
            this.liveCycles[processingSlot] = null;
        }

        /// <summary>
        /// Gets the number of recorded cycles
        /// </summary>
        public int CycleCount
        {
            get { return this.cycles.Count; }
        }

        /// <summary>
        /// Access the list of active recording cycles
        /// </summary>
        public AnalysisCycle[] LiveCycles
        {
            // The live array itself is returned, not a copy. Writing into it changes which slots
            // AddBlackboxRecord and EndUpdate feed.
            get { return this.liveCycles; }
        }

        /// <summary>
        /// Writes contents of the recorded cycles to a file
        /// </summary>
        /// <param name="stream"></param>
        public void WriteV2(Stream stream)
        {
            // This writes the cycle count followed by each cycle's V2 block. Unlike _write3, no
            // application index precedes each cycle.
            Serialization.Write(this.cycles.Count, stream);
            for (int x = 0; x < this.cycles.Count; x++)
                this.cycles[x].WriteV2(stream);
        }

        /// <summary>
        /// This is a reference comparison, returning -1 when absent. The -1 for a cycle using
        /// iAppEnv is what version3Read turns back into the file's main application.
        /// </summary>
        private int findApplicaitonIndex(IDeviceApplication iApp)
        {
            for (int x = 0; x < this.iApps.Count; x++)
            {
                if (object.ReferenceEquals(iApp, this.iApps[x]))
                    return x;
            }
            return -1;
        }

        public int FindCycleIndex(string comment)
        {
            if (!string.IsNullOrEmpty(comment))
            {
                // Trailing periods are stripped so that a shortened label such as "Run A..." still
                // matches a comment starting with "Run A". The first cycle whose comment starts
                // with the text wins.
                string brief = comment.TrimEnd('.');

                for (int x = 0; x < this.cycles.Count; x++)
                {
                    if (this.cycles[x].HasComment(brief))
                    {
                        return x;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Human readable description
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string ToString(int index)
        {
            if (index >= 0 && index < this.cycles.Count)
            {
                // The label uses a 1-based index and the device report's start time. For example,
                // index 2 started at 9:05 gives "#3 <short date> 09:05".
                return string.Format("#{0} {1} {2:D2}:{3:D2}",
                    index + 1,
                    this[index].StartTime.ToShortDateString(),
                    this[index].StartTime.Hour,
                    this[index].StartTime.Minute);
            }
            return null;
        }

        /// <summary>
        /// Completes an update
        /// </summary>
        public void UpdateEndUser(ChangeType ct, object obj)
        {
            // Exceptions from the client are swallowed so that a failing handler cannot abort
            // recording or loading.
            try
            {
                if (this.callback != null)
                    this.callback(ct, obj);
            }
            catch { }
        }
        #endregion DATA STREAMING ---------------------------------------------------------------------


        /// <summary>
        /// This reserves a section header: an Int32 type code and an Int32 end position, both zero
        /// for now. It returns the header's offset so that _setTypeInfo can fill it in once the
        /// payload is written.
        /// </summary>
        private static long _createTypeInfoSpace(Stream stream)
        {
            long pos = stream.Position;
            Serialization.Write(0, stream); // File type code
            Serialization.Write(0, stream); // File type pos
            return pos;
        }

        /// <summary>
        /// This must be called with the stream positioned at the end of the section's payload. It
        /// seeks back to the header, writes the type code and the current position as the section
        /// end, then returns to the end so writing can continue. The end position is cast to int.
        /// </summary>
        private static void _setTypeInfo(Stream stream, long pos, int ft)
        {
            long argh = stream.Position;
            stream.Seek(pos, SeekOrigin.Begin);
            Serialization.Write(ft, stream); // File type code
            Serialization.Write((int)argh, stream); // File type pos
            stream.Seek(argh, SeekOrigin.Begin);
        }

        /// <summary>
        /// This appends zero bytes until the stream length reaches pos. A stream already at least
        /// that long is left unchanged.
        /// </summary>
        private static void _addPadding(Stream stream, long pos)
        {
            while (stream.Length < pos)
                stream.WriteByte(0);
        }

        /// <summary>
        /// The first section must be FTApplication, holding the device file; otherwise the load
        /// fails. Each later section is dispatched on its type and the reader then seeks to the
        /// section's stored end, so unknown or partly read sections never misalign the next header.
        /// </summary>
        private static void version2Read(ChartRecorder recorder, BinaryReader stream, OnLoaderInit callback1, OnLoaderUpdate callback2)
        {
            int typ;
            long pos;
            int quan, bytes;
            List<IDeviceApplication> apps = new List<IDeviceApplication>();
            typ = Serialization.ReadInt32(stream.BaseStream);
            pos = Serialization.ReadInt32(stream.BaseStream);
            // The exception leaves the recorder partly constructed, and the file constructor
            // propagates it.
            if (typ != FTApplication)
                throw new Exception("File Format corrupted on Chart file load");

            if (callback2 != null)
                callback2("Application", -1);

            // If the device file cannot be read as an application, the loop is skipped and the
            // chart stays empty without an error.
            IDeviceApplication app = FileSystem.ReadDeviceFile(stream.BaseStream) as IDeviceApplication;
            // This jumps past the device data to the next section header regardless of how much
            // ReadDeviceFile consumed.
            stream.BaseStream.Seek(pos, SeekOrigin.Begin);

            if (app != null)
            {
                recorder.iApps.Add(app);
                // Application updates are bracketed with BeginAppUpdate and CancelAppUpdate while
                // sections are read into it.
                app.BeginAppUpdate();

                while (stream.BaseStream.Position < stream.BaseStream.Length)
                {
                    typ = Serialization.ReadInt32(stream.BaseStream);
                    pos = Serialization.ReadInt32(stream.BaseStream);

                    switch (typ)
                    {
                        case FTDeviceInfo:
                            app.CustomerData.Stream(stream);
                            break;
                        case FTSubApps:
                            // Each entry here is itself a nested section: the first Int32 is its
                            // type code and the second its end position, which is used to skip to
                            // the next entry. In this format the loaded applications are not
                            // attached to cycles.
                            quan = Serialization.ReadInt32(stream.BaseStream);
                            for (int x = 0; x < quan; x++)
                            {
                                int id = Serialization.ReadInt32(stream.BaseStream);
                                int ndx = Serialization.ReadInt32(stream.BaseStream);
                                IDeviceApplication tmp = FileSystem.ReadDeviceFile(stream.BaseStream) as IDeviceApplication;
                                apps.Add(tmp);
                                stream.BaseStream.Seek(ndx, SeekOrigin.Begin);
                            }
                            break;
                        case FTAnalysisData:
                            // This format stores an Int32 before the cycle count; it is read to
                            // keep position but does not drive the loop.
                            bytes = Serialization.ReadInt32(stream.BaseStream);
                            quan = Serialization.ReadInt32(stream.BaseStream);

                            if (callback1 != null)
                                callback1(quan);

                            for (int x = 0; x < quan; x++)
                            {
                                if (callback2 != null)
                                    callback2(string.Format("Analysis {0} of {1}",
                                        x + 1, quan), x);

                                // Constructing the cycle reads one V2 cycle block and registers it
                                // with the recorder. Setting FlagInitialized raises AddCycle
                                // through UpdateEndUser.
                                AnalysisCycle cycle = new AnalysisCycle(recorder, app, stream.BaseStream);
                                cycle.FlagInitialized = true;
                                cycle.FlagHasEnded = true;
                            }
                            break;
                        case FTSettings:
                            quan = Serialization.ReadInt32(stream.BaseStream);
                            for (int x = 0; x < quan; x++)
                            {
                                bool val = Serialization.ReadBoolean(stream.BaseStream);
                                // Extra saved settings beyond the two known entries are consumed
                                // so the stream stays aligned, then discarded.
                                if (x < recorder.settings.Length)
                                    recorder.settings[x] = val;
                            }
                            break;
                        case FTTraceEnables:
                            quan = Serialization.ReadInt32(stream.BaseStream);
                            // Only as many flags as this recorder has traces are read. The stored
                            // section end in the seek below skips any remainder.
                            quan = Math.Min(recorder.penEnables.Length, quan);
                            for (int x = 0; x < quan; x++)
                            {
                                bool check = Serialization.ReadBoolean(stream.BaseStream);
                                recorder.penEnables[x] = check;
                            }
                            break;
                    }
                    stream.BaseStream.Seek(pos, SeekOrigin.Begin);
                }
                app.CancelAppUpdate();
            }
        }

        /// <summary>
        /// This has the same section loop as version2Read, but sub-applications are kept in order
        /// and each saved cycle is preceded by an index into them. The FTSubApps section is written
        /// before FTAnalysisData, so the apps list is already filled when cycles are read.
        /// </summary>
        private static void version3Read(ChartRecorder recorder, BinaryReader stream, OnLoaderInit callback1, OnLoaderUpdate callback2)
        {
            int typ;
            long pos;
            int quan;
            List<IDeviceApplication> apps = new List<IDeviceApplication>();
            typ = Serialization.ReadInt32(stream.BaseStream);
            pos = Serialization.ReadInt32(stream.BaseStream);
            if (typ != FTApplication)
                throw new Exception("File Format corrupted on Chart file load");

            if (callback2 != null)
                callback2("Application", -1);

            IDeviceApplication app = FileSystem.ReadDeviceFile(stream.BaseStream);
            stream.BaseStream.Seek(pos, SeekOrigin.Begin);

            if (app != null)
            {
                recorder.iApps.Add(app);
                app.BeginAppUpdate();

                while (stream.BaseStream.Position < stream.BaseStream.Length)
                {
                    typ = Serialization.ReadInt32(stream.BaseStream);
                    pos = Serialization.ReadInt32(stream.BaseStream);

                    switch (typ)
                    {
                        case FTDeviceInfo:
                            app.CustomerData.Stream(stream);
                            break;
                        case FTSubApps:
                            quan = Serialization.ReadInt32(stream.BaseStream);
                            for (int x = 0; x < quan; x++)
                            {
                                int id = Serialization.ReadInt32(stream.BaseStream);
                                int ndx = Serialization.ReadInt32(stream.BaseStream);
                                IDeviceApplication tmp = FileSystem.ReadDeviceFile(stream.BaseStream);
                                apps.Add(tmp);
                                stream.BaseStream.Seek(ndx, SeekOrigin.Begin);
                            }
                            break;
                        case FTAnalysisData:
                            // Unlike version 2, the cycle count directly follows the section
                            // header.
                            quan = Serialization.ReadInt32(stream.BaseStream);

                            if (callback1 != null)
                                callback1(quan);

                            for (int x = 0; x < quan; x++)
                            {
                                if (callback2 != null)
                                    callback2(string.Format("Analysis {0} of {1}",
                                        x + 1, quan), x);

                                // An index of -1, or any value outside the loaded list, selects
                                // the file's main application. _write3 produces -1 for cycles
                                // whose application is not in iApps.
                                int appIndex = Serialization.ReadInt32(stream.BaseStream);
                                AnalysisCycle cycle;
                                if (appIndex < 0 || appIndex >= apps.Count)
                                    cycle = new AnalysisCycle(recorder, app, stream.BaseStream);
                                else
                                    cycle = new AnalysisCycle(recorder, apps[appIndex], stream.BaseStream);
                                cycle.FlagInitialized = true;
                                cycle.FlagHasEnded = true;
                            }
                            break;
                        case FTSettings:
                            quan = Serialization.ReadInt32(stream.BaseStream);
                            for (int x = 0; x < quan; x++)
                            {
                                bool val = Serialization.ReadBoolean(stream.BaseStream);
                                if (x < recorder.settings.Length)
                                    recorder.settings[x] = val;
                            }
                            break;
                        case FTTraceEnables:
                            quan = Serialization.ReadInt32(stream.BaseStream);
                            quan = Math.Min(recorder.penEnables.Length, quan);
                            for (int x = 0; x < quan; x++)
                            {
                                bool check = Serialization.ReadBoolean(stream.BaseStream);
                                recorder.penEnables[x] = check;
                            }
                            break;
                    }
                    stream.BaseStream.Seek(pos, SeekOrigin.Begin);
                }
                app.CancelAppUpdate();
            }
        }

        /// <summary>
        /// This writes sections in a fixed order: application, device data, sub-applications,
        /// settings, analysis cycles, pen enables. version3Read relies on the sub-applications
        /// coming before the cycles. Each section is framed by _createTypeInfoSpace and
        /// _setTypeInfo.
        /// </summary>
        private void _write3(BinaryWriter stream)
        {
            iAppEnv.BeginAppUpdate();            
            // Truncation is needed because Save opens with OpenOrCreate, which would otherwise
            // keep bytes past the new end.
            stream.BaseStream.SetLength(0);

            stream.Write(ChartRecorder.fileID3.ToByteArray());
            // Only iAppEnv is written as the primary application; cycles that use other
            // applications depend on the FTSubApps list below.
            long pos;

            // Device File Information
            pos = _createTypeInfoSpace(stream.BaseStream);
            FileSystem.WriteDeviceToFile(stream.BaseStream, this.iAppEnv);
            _setTypeInfo(stream.BaseStream, pos, FTApplication);

            // Device File Data
            pos = _createTypeInfoSpace(stream.BaseStream);
            this.iAppEnv.CustomerData.Stream(stream);
            _setTypeInfo(stream.BaseStream, pos, FTDeviceInfo);

            // Write my list of related SubApps
            pos = _createTypeInfoSpace(stream.BaseStream);
            // The count comes first. Each application is then wrapped in its own FTSubApplication
            // header, whose end position lets the reader skip to the next one.
            Serialization.Write(this.iApps.Count, stream.BaseStream);
            for (int x = 0; x < this.iApps.Count; x++)
            {
                long subPos = _createTypeInfoSpace(stream.BaseStream);
                FileSystem.WriteDeviceToFile(stream.BaseStream, this.iApps[x]);
                _setTypeInfo(stream.BaseStream, subPos, FTSubApplication);
            }
            _setTypeInfo(stream.BaseStream, pos, FTSubApps);

            // Settings
            pos = _createTypeInfoSpace(stream.BaseStream);
            Serialization.Write(this.settings.Length, stream.BaseStream);
            for (int x = 0; x < settings.Length; x++)
                Serialization.Write(settings[x], stream.BaseStream);
            _setTypeInfo(stream.BaseStream, pos, FTSettings);

            // Write the analysis data
            pos = _createTypeInfoSpace(stream.BaseStream);
            // Each cycle is preceded by its index in iApps, or -1 when its application is not
            // listed, and is then written as a complete V2 block with its own header.
            Serialization.Write(this.cycles.Count, stream.BaseStream);
            for (int x = 0; x < this.cycles.Count; x++)
            {
                AnalysisCycle cycle = this.cycles[x];
                int appIndex = this.findApplicaitonIndex(cycle.IApp);
                Serialization.Write(appIndex, stream.BaseStream);
                cycle.WriteV2(stream.BaseStream);
            }
            _setTypeInfo(stream.BaseStream, pos, FTAnalysisData);

            // Pen enables
            pos = _createTypeInfoSpace(stream.BaseStream);
            Serialization.Write(this.penEnables.Length, stream.BaseStream);
            for (int x = 0; x < this.penEnables.Length; x++)
                Serialization.Write(this.penEnables[x], stream.BaseStream);
            _setTypeInfo(stream.BaseStream, pos, FTTraceEnables);

            iAppEnv.CancelAppUpdate();
            
        }

        /// <summary>
        /// In this layout the samples live in one shared FTAdcRecords block and each cycle refers
        /// to a slice of it. A first pass therefore finds and parses that block, and a second pass,
        /// restarting after the application data, builds the cycles and settings.
        /// </summary>
        private static void version1Read(ChartRecorder recorder, BinaryReader stream, OnLoaderInit callback1, OnLoaderUpdate callback2)
        {
            int typ;
            long pos;
            int quan, bytes;
            List<ADCRecord> list = new List<ADCRecord>();
            List<GapTrack> gaps = new List<GapTrack>();
            // Verify file header
            typ = Serialization.ReadInt32(stream.BaseStream);
            pos = Serialization.ReadInt32(stream.BaseStream);
            if (typ != ChartRecorder.FTApplication)
                throw new Exception("File Format corrupted on Chart file load");

            if (callback2 != null)
                callback2("Application", -1);

            // Here the seek to the next section happens only after a successful read; a null
            // application skips all remaining parsing.
            IDeviceApplication app = FileSystem.ReadDeviceFile(stream.BaseStream);
            if (app != null)
            {
                recorder.iApps.Add(app);
                app.BeginAppUpdate();
                stream.BaseStream.Seek(pos, SeekOrigin.Begin);
                typ = Serialization.ReadInt32(stream.BaseStream);
                // The next section must have type 0 (FTDeviceInfo); its stored end is kept as
                // dataEnd, the point from which both later passes start.
                long dataEnd = Serialization.ReadInt32(stream.BaseStream);

                // Application data block
                if (typ != 0)
                    throw new Exception("File Format corrupted on Chart file load");

                app.CustomerData.Stream(stream);
                stream.BaseStream.Seek(dataEnd, SeekOrigin.Begin);

                // Skip forward to find all of the ADC blocks
                while (stream.BaseStream.Position < stream.BaseStream.Length)
                {
                    typ = Serialization.ReadInt32(stream.BaseStream);
                    pos = Serialization.ReadInt32(stream.BaseStream);

                    // ADCSamples Block
                    if (typ == ChartRecorder.FTAdcRecords)
                    {
                        // Only the first FTAdcRecords section is used, because the break after
                        // parsing leaves the search loop.
                        quan = Serialization.ReadInt32(stream.BaseStream);

                        if (callback2 != null)
                            callback2(
                                string.Format("{0} sample records", quan), -1);

                        // Read and parse all the ADC Samples
                        byte last = 0;
                        // The payload runs from here to the section's end. A negative length or
                        // one reaching past the stream's end counts as corruption, which is
                        // checked before allocating the buffer.
                        long dist = pos - stream.BaseStream.Position;
                        if (dist < 0 || dist > stream.BaseStream.Length - stream.BaseStream.Position)
                            throw new Exception("File Format corrupted on Chart file load");
                        // The whole block is read at once and parsed from memory. Records that
                        // would run past the buffer make ADCRecord.Read fail on the memory stream.
                        byte[] lump = new byte[dist];
                        stream.BaseStream.Read(lump, 0, lump.Length);
                        MemoryStream memStrm = new MemoryStream(lump);
                        for (int x = 0; x < quan; x++)
                        {
                            ADCRecord.Read(ref recorder.adcRec, memStrm);
                            list.Add(recorder.adcRec);

                            // The ADC index is expected to count 0 to 15 and wrap. Any break in
                            // that sequence is recorded as a GapTrack before tracking resumes from
                            // the actual index.
                            if (x == 0)
                                last = recorder.adcRec.ADCIndex;
                            else
                            {
                                // last is a byte and wraps by hand. For example, after 15 the next
                                // expected index is 0; a record carrying 3 instead produces a gap
                                // from 0 to 3.
                                last++;
                                if (last > 15)
                                    last = 0;
                                if (recorder.adcRec.ADCIndex != last)
                                {
                                    // This is the number of samples since the previous gap, or
                                    // since the block start for the first gap. For example, gaps
                                    // found at samples 40 and 100 give 40 and then 60.
                                    int sampCnt = x;
                                    if (gaps.Count > 0)
                                        sampCnt = x - gaps[gaps.Count - 1].SampleIndex;
                                    gaps.Add(new GapTrack(x, sampCnt, last, recorder.adcRec.ADCIndex));
                                    last = recorder.adcRec.ADCIndex;
                                }
                            }
                        }
                        break;
                    }
                    // Non-ADC sections are skipped in this pass by jumping to their stored end.
                    stream.BaseStream.Seek(pos, SeekOrigin.Begin);
                }

                // Re-Position to start of the unknowns and process the rest
                stream.BaseStream.Seek(dataEnd, SeekOrigin.Begin);


                // Hopefully the ADC blocks are read
                while (stream.BaseStream.Position < stream.BaseStream.Length)
                {
                    typ = Serialization.ReadInt32(stream.BaseStream);
                    pos = Serialization.ReadInt32(stream.BaseStream);

                    switch (typ)
                    {
                        // The ADC block was already parsed in the first pass, so here it is just
                        // skipped by the seek after the switch.
                        case ChartRecorder.FTAdcRecords:
                            break;

                        // Sample Analysis Blocks
                        case ChartRecorder.FTAnalysisData:
                            // The leading Int32 is passed to each cycle as its processing slot.
                            // Each cycle's own block then says which slice of the shared sample
                            // list it uses.
                            int index = Serialization.ReadInt32(stream.BaseStream);
                            quan = Serialization.ReadInt32(stream.BaseStream);

                            if (callback1 != null)
                                callback1(quan);

                            for (int x = 0; x < quan; x++)
                            {
                                if (callback2 != null)
                                    callback2(
                                            string.Format("Analysis {0} of {1}",
                                            x + 1, quan), x);

                                // This constructor reads a V1 cycle block and copies its samples
                                // out of the list built in the first pass.
                                AnalysisCycle cycle = new AnalysisCycle(recorder, app,
                                    stream.BaseStream, index, list);
                                cycle.FlagInitialized = true;
                                cycle.FlagHasEnded = true;
                            }
                            break;

                        // Options
                        case ChartRecorder.FTSettings:
                            // Options data
                            quan = Serialization.ReadInt32(stream.BaseStream);
                            for (int x = 0; x < quan; x++)
                            {
                                bool val = Serialization.ReadBoolean(stream.BaseStream);
                                if (x < recorder.settings.Length)
                                    recorder.settings[x] = val;
                            }
                            break;

                        // Color information
                        case ChartRecorder.FTTraceColors:
                            // Colour entries are consumed only to keep the stream aligned; the
                            // values are dropped.
                            quan = Serialization.ReadInt32(stream.BaseStream);
                            for (int x = 0; x < quan; x++)
                            {
                                int val = Serialization.ReadInt32(stream.BaseStream);
                                // Skip this info
                            }
                            break;

                        // Visible public graph entries
                        case ChartRecorder.FTTraceEnables:
                            // Unlike the version 2 and 3 readers, every saved flag is read, and
                            // those past penEnables.Length are ignored.
                            quan = Serialization.ReadInt32(stream.BaseStream);
                            for (int x = 0; x < quan; x++)
                            {
                                bool val = Serialization.ReadBoolean(stream.BaseStream);
                                if (x < recorder.penEnables.Length)
                                    recorder.penEnables[x] = val;
                            }
                            break;
                    }
                    stream.BaseStream.Seek(pos, SeekOrigin.Begin);
                }

                app.CancelAppUpdate();
            }
        }

        /// <summary>
        /// The older layout is parsed by StripChartI. Each of its cycles with samples and a device
        /// report is then rebuilt as an AnalysisCycle whose records are generated into one shared
        /// list, with timestamps counted in 15 steps per second.
        /// </summary>
        private static void legacyChartRead(ChartRecorder recorder, BinaryReader stream, OnLoaderInit callback1, OnLoaderUpdate callback2)
        {
            List<ADCRecord> records = new List<ADCRecord>();

            // The constructor has already consumed 16 bytes to test the identifier, so the parser
            // must start again from offset 0.
            stream.BaseStream.Seek(0, SeekOrigin.Begin);
            StripChartI chartI = new StripChartI(stream, recorder.iAppEnv, false, callback1, callback2);
            if (chartI.App != null)
            {
                IDeviceApplication app = chartI.App;
                recorder.iApps.Add(app);
                app.BeginAppUpdate();

                for (int cycleIndex = 0; cycleIndex < chartI.CycleCount; cycleIndex++)
                {
                    StripChartI.Cycle iCycle = chartI[cycleIndex];
                    // Cycles without samples or without a device report are dropped instead of
                    // producing empty entries.
                    if (iCycle.SampleCount > 0 && iCycle.DeviceReport != null)
                    {
                        // Convert latter samples into new samples

                        uint ts = iCycle.DeviceReport.Results.Timestamp;
                        // Only the first cycle's start is moved back from its report time. Every
                        // later cycle starts at its report timestamp with sub-step 0.
                        byte tsFrac = 0;
                        if (cycleIndex == 0)
                        {
                            // First reported sample contains a fraction of seconds stuff
                            long stamp = Convert.ToInt64(ts) * 15;
                            // This works backwards from the end of the cycle to find the sub-step
                            // of the first sample. For example, timestamp 100, CycleTicks 45 and
                            // 30 samples give stamp 1500, resultTime 1545 and adjust 1516.
                            long resultTime = stamp + Convert.ToInt64(iCycle.DeviceReport.Results.CycleTicks.Value);
                            long adjust = resultTime - Convert.ToInt64(iCycle.SampleCount) + 1;
                            // The first sample is never placed before the report timestamp itself.
                            if (adjust < stamp)
                                adjust = stamp;

                            // Continuing the example, 1516 splits into second 101 and sub-step 1.
                            long bSec = adjust / 15;
                            long bFrac = adjust - (bSec * 15);

                            ts = (uint)bSec;
                            tsFrac = (byte)bFrac;
                        }

                        // Create a live cycle
                        AnalysisCycle recCycle = new AnalysisCycle(recorder, app, iCycle);
                        // This remembers where this cycle's records begin in the shared list so
                        // that AlignSamples can copy exactly its slice.
                        int align = records.Count;
                        for (int x = 0; x < iCycle.SampleCount; x++)
                        {
                            // The sub-step is stored in the record's ADCIndex field. Traces 0 and
                            // 1 of the old cycle fill the first 32-bit and 16-bit channels.
                            ADCRecord.Parse(ref recorder.adcRec, ts, tsFrac, iCycle, x);
                            records.Add(recorder.adcRec);
                            // The step advances per sample and rolls into the next second after
                            // 14. For example, second 101 step 14 is followed by second 102 step
                            // 0.
                            if (++tsFrac >= 15)
                            {
                                ++ts;
                                tsFrac = 0;
                            }
                        }
                        recCycle.AlignSamples(align, iCycle.SampleCount, records);
                    }
                }

                // Saved visibility is not carried over from this format; only the first trace is
                // shown.
                for (int x = 0; x < recorder.penEnables.Length; x++)
                    recorder.penEnables[x] = x == 0;
                app.CancelAppUpdate();
            }
        }





        /// <summary>
        /// Write a String object
        /// </summary>
        /// <param name="value"></param>
        /// <param name="stream"></param>
        private static void _write(string value, Stream stream)
        {
            // Writes a 32-bit length, at most 255, followed by one 16-bit code unit per written
            // character. A null or empty string produces only the zero length.
            if (string.IsNullOrEmpty(value))
                Serialization.Write(0, stream);
            else
            {
                // Characters beyond 255 are cut off, so a longer comment loses its tail when
                // saved.
                int len = Math.Min(value.Length, 255);
                Serialization.Write(len, stream);
                for (int x = 0; x < len; x++)
                    Serialization.Write((ushort)value[x], stream);
            }
        }

        /// <summary>
        /// Read a string off the stream
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private static string _readString(Stream stream)
        {
            int cnt = Serialization.ReadInt32(stream);

            // A zero or negative length yields null, so an empty comment that was saved comes back
            // as null.
            if (cnt < 1)
                return null;

            // A length above 255 is treated as not being a string; the stream is moved back and
            // null is returned.
            if (cnt > 255)
            {
                stream.Seek(-3, SeekOrigin.Current);
                return null;
            }
            // Each character was saved as one 16-bit code unit by _write and is read back the same
            // way.
            char[] data = new char[cnt];
            for (int x = 0; x < cnt; x++)
                data[x] = (char)Serialization.ReadUInt16(stream);
            return new string(data);
        }

        /// <summary>
        /// This is one recorded run: its device report, an optional simulated report, a flags byte
        /// and the list of ADC records that its traces read from. Construction always registers it
        /// with the given recorder, and the flag setters feed change notifications back to that
        /// recorder.
        /// </summary>
        public class AnalysisCycle
        {
            /// <summary>
            /// This is a per-channel view over the owning cycle's samples, not a copy. Values are
            /// read through the channel ordinal from each ADCRecord, and scaling uses the
            /// calibration captured from the analog input when the trace was built.
            /// </summary>
            public class SampleTrace : IListBasic<int>
            {
                private string name;
                private edbSensorClass sCls;
                private float inputZero;
                private float inputSpan;
                private float outputZero;
                private float outputSpan;
                private float factor;
                private edbSensorClass sClass;
                private AnalysisCycle cycle;
                /// <summary>
                /// This is the channel position passed to the ADCRecord indexer. Positions 0 to 6
                /// map to channels, and anything else reads int.MinValue.
                /// </summary>
                private int ordinal;

                public string Name { get { return this.name; } }
                public edbSensorClass SensorClass { get { return this.sClass; } }
                public AnalysisCycle Cycle { get { return this.cycle; } }
                public int Ordinal { get { return this.ordinal; } }
                /// <summary>
                /// This reads live from the cycle's list, so a new sample is visible at once. An
                /// index outside the list throws.
                /// </summary>
                public int this[int index]
                {
                    get
                    {
                        return this.cycle.samples[index][this.ordinal];
                    }
                }
                public int Length { get { return this.cycle.samples.Count; } }
                /// <summary>
                /// This is true only for the H2S sensor class.
                /// </summary>
                public bool IsBoxcarAveraging { get { return this.sClass == edbSensorClass.H2S; } }

                /// <summary>
                /// These start at the opposite extremes, so while no sample exists Minimum is
                /// larger than Maximum.
                /// </summary>
                private int minimum = int.MaxValue;
                private int maximum = int.MinValue;

                /// <summary>
                /// Minimum value found in cycle
                /// </summary>
                public int Minimum { get { return this.minimum; } }
                /// <summary>
                /// Maximumu value found in cycle
                /// </summary>
                public int Maximum { get { return this.maximum; } }

                /// <summary>
                /// Finds the minimum value for the specified channel over range.
                /// </summary>
                /// <param name="x">Index at which to begin search.</param>
                /// <param name="count">Number of samples to test.</param>
                /// <returns>Minimum input value for specified channel within the specified range.</returns>
                public int GetMinimum(int x, int count)
                {
                    // The scan starts at x and covers at most count samples, stopping at the list
                    // end. For samples 5, 3 and 9, GetMinimum(1, 5) checks 3 and 9 and returns 3.
                    // A negative start or no samples in range returns int.MaxValue.
                    int tmp = int.MaxValue;
                    if (x >= 0)
                    {
                        for (int cnt = 0; cnt < count; cnt++, x++)
                        {
                            if (x < this.cycle.samples.Count)
                            {
                                int val = this[x];
                                if (val < tmp)
                                    tmp = val;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    return tmp;
                }

                /// <summary>
                /// Find the maximum value for a specified cycle over range
                /// </summary>
                /// <param name="x">Index at which to begin search</param>
                /// <param name="count">Number of samples to test</param>
                /// <returns>Maximum input value for specified channel within the specified range</returns>
                public int GetMaximum(int x, int count)
                {
                    // This mirrors GetMinimum; an empty or invalid range returns int.MinValue.
                    int tmp = int.MinValue;
                    if (x >= 0)
                    {
                        for (int cnt = 0; cnt < count; cnt++, x++)
                        {
                            if (x < this.cycle.samples.Count)
                            {
                                int val = this[x];
                                if (val > tmp)
                                    tmp = val;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    return tmp;
                }

                /// <summary>
                /// Scans the cycle data for the minimum and maximum values
                /// </summary>
                public void CalculateMinMax()
                {
                    // Reset and start calculating anew
                    this.minimum = this.GetMinimum(0, this.cycle.samples.Count);
                    // This is a full rescan. It is used after samples are loaded or replaced,
                    // whereas AddSample only widens the range incrementally.
                    this.maximum = this.GetMaximum(0, this.cycle.samples.Count);
                }

                /// <summary>
                /// Indirectly called when a new sample is added
                /// </summary>
                /// <param name="sampleValue"></param>
                internal void AddSample(int sampleValue)
                {
                    // The running range is only widened, never shrunk; it is reset only by
                    // CalculateMinMax.
                    this.minimum = Math.Min(this.minimum, sampleValue);
                    this.maximum = Math.Max(this.maximum, sampleValue);
                }

                /// <summary>
                /// Gets the scaled value at a specified index
                /// </summary>
                /// <param name="index">Index to sample</param>
                /// <returns>Scaled result</returns>
                public float GetScaledValue(int index)
                {
                    int rawValue = this.cycle.samples[index][this.ordinal];
                    // The raw value is offset by the input zero, multiplied by the factor from
                    // Misc.CalculateFactor and shifted by the output zero. For example, raw 1200,
                    // input zero 200, factor 0.01 and output zero 0 give 10.0.
                    return ((float)(rawValue - this.inputZero) * this.factor) + this.outputZero;
                }

                public float ConvertRaw(int rawValue)
                {
                    return ((float)(rawValue - this.inputZero) * this.factor) + this.outputZero;
                }

                /// <summary>
                /// The simulator comes from the cycle's own application, selected by this trace's
                /// channel ordinal.
                /// </summary>
                public ATraceSimulator GetSimulator() { return this.cycle.iApp.CreateSimulator(this.ordinal); }

                private string brief = string.Empty;
                /// <summary>
                /// Access one line of commentary. Comment can be multiple lines.
                /// </summary>
                public string Brief
                {
                    get
                    {
                        if (!string.IsNullOrEmpty(this.brief))
                        {
                            // If the first line break is within the first 32 characters, or the
                            // text is shorter than 32, the text is returned with trailing carriage
                            // returns removed. Otherwise the first 32 characters are returned
                            // followed by four dots.
                            int ndx = this.brief.IndexOf('\r');
                            if ((ndx >= 0 && ndx < 32) || this.brief.Length < 32)
                                return this.brief.TrimEnd('\r');
                            return string.Format("{0}....", this.brief.Substring(0, 32));
                        }
                        return null;
                    }
                }

                /// <summary>
                /// Access cycle comment(s)
                /// </summary>
                public string[] Comment
                {
                    get { return string.IsNullOrEmpty(this.brief) ? null : this.brief.Split('\r'); }
                    set
                    {
                        // Every line is followed by a carriage return, including the last. For
                        // example, lines "a" and "b" are stored as "a\rb\r".
                        StringBuilder tmp = new StringBuilder();
                        for (int x = 0; x < value.Length; x++)
                        {
                            tmp.Append(value[x]);
                            tmp.Append('\r');
                        }
                        this.brief = tmp.ToString();
                    }
                }

                public delegate void OnSamplesAdded(SampleTrace trace);
                private OnSamplesAdded callback = null;

                public void SetCallback(OnSamplesAdded pCallback)
                {
                    this.callback = pCallback;
                }

                public void UpdateWatcher()
                {
                    try
                    {
                        if (this.callback != null)
                            this.callback(this);
                    }
                    catch
                    {
                        // A watcher that throws is removed, so it is not called on later EndUpdate
                        // rounds.
                        this.callback = null;
                    }
                }

                /// <summary>
                /// Access the output zero value
                /// </summary>
                public float EUZero { get { return this.outputZero; } }

                /// <summary>
                /// Access the output span value
                /// </summary>
                public float EUSpan { get { return this.outputSpan; } }

                public SampleTrace(AnalysisCycle pCycle, IAnalogIn ai)
                {
                    this.cycle = pCycle;
                    this.ordinal = ai.Ordinal;
                    this.name = ai.Name;
                    this.sClass = ai.SensorClass;
                    this.inputZero = ai.InputZero;
                    this.inputSpan = ai.InputSpan;
                    this.outputZero = ai.OutputZero;
                    this.outputSpan = ai.OutputSpan;
                    // Calibration values are copied at construction; later changes to the analog
                    // input do not affect this trace.
                    this.factor = Misc.CalculateFactor(this.inputZero, this.inputSpan, outputZero, outputSpan);
                }
            }


            private ChartRecorder recorder;
            private int processingSlot = 0;
            private IDeviceApplication iApp;
            private SampleTrace[] traces;
            private string brief = string.Empty;

            private AnalysisReportGroup rptDevice = null;
            private AnalysisReportGroup rptSimulated = null;

            /// <summary>
            /// Flag properties store their state at indexes 0 to 5 of this byte: 0 initialized, 1
            /// calibration table, 2 event table, 3 ended, 4 results and 5 removed.
            /// </summary>
            private byte flags = 0;

            /// <summary>
            /// Traces index into this list directly. Records are struct copies, so changing the
            /// recorder's scratch record later does not alter stored samples.
            /// </summary>
            private List<ADCRecord> samples = new List<ADCRecord>();

            /// <summary>
            /// Allows you to mark this cycle as initialized
            /// </summary>
            public bool FlagInitialized
            {
                get { return AnalysisCycle._get(this.flags, 0); }
                set
                {
                    // Only setting the flag to true notifies the recorder with AddCycle; clearing
                    // it is silent.
                    flags = AnalysisCycle._set(flags, 0, value);
                    if (value)
                        recorder.UpdateEndUser(ChangeType.AddCycle, this);
                }
            }
            /// <summary>
            /// Allows you to mark this cycle as having a calibration table
            /// </summary>
            public bool FlagCalibrationTable
            {
                get { return AnalysisCycle._get(this.flags, 1); }
                set
                {
                    // Setting to true refreshes the device report's event list before notifying,
                    // so it requires DeviceReport to be assigned first.
                    flags = AnalysisCycle._set(flags, 1, value);
                    if (value)
                    {
                        this.DeviceReport.RefreshEventList();
                        recorder.UpdateEndUser(ChangeType.CalibraionTable, this);
                    }
                }
            }
            /// <summary>
            /// Allows you to mark this cycle as having an event table
            /// </summary>
            public bool FlagEventTable
            {
                get { return AnalysisCycle._get(this.flags, 2); }
                set
                {
                    flags = AnalysisCycle._set(flags, 2, value);
                    if (value)
                    {
                        this.DeviceReport.RefreshEventList();
                        recorder.UpdateEndUser(ChangeType.TimedEvents, this);
                    }
                }
            }
            /// <summary>
            /// Allows you to mark this cycle as having completed
            /// </summary>
            public bool FlagHasEnded
            {
                get { return AnalysisCycle._get(this.flags, 3); }
                set { flags = AnalysisCycle._set(flags, 3, value); }
            }
            /// <summary>
            /// Allows you to mark this cycle as having results
            /// </summary>
            public bool FlagResults
            {
                get { return AnalysisCycle._get(this.flags, 4); }
                set
                {
                    flags = AnalysisCycle._set(flags, 4, value);
                    if (value)
                    {
                        this.DeviceReport.RefreshEventList();
                        recorder.UpdateEndUser(ChangeType.Results, this);
                    }
                }
            }
            /// <summary>
            /// Allows you to query the completion status of this cycle
            /// </summary>
            public bool FlagCompleted
            {
                // This is true only when the lowest five flags (initialized, calibration, events,
                // ended, results) are all set; 0x1F is those bits. The removed flag does not
                // count.
                get { return (this.flags & 0x1F) == 0x1F; }
            }
            /// <summary>
            /// Allows you to mark this cycle for removal...
            /// </summary>
            public bool FlagRemoved
            {
                // Nothing in the recorder reads this flag when deciding what to save or delete; it
                // only stores it.
                get { return AnalysisCycle._get(this.flags, 5); }
                set { this.flags = AnalysisCycle._set(flags, 5, value); }
            }

            public ChartRecorder Recorder { get { return this.recorder; } }
            public IDeviceApplication IApp { get { return this.iApp; } }
            public int ProcessingSlot { get { return this.processingSlot; } }

            /// <summary>
            /// Primes the analysis result object with instance knowledge of the 
            /// remote system during a live analysis.
            /// </summary>
            /// <param name="ana"></param>
            public void SetLocalInstanceData(ICoreResults ana)
            {
                // The device report must exist, which every constructor ensures.
                this.rptDevice.Results.Initialize(ana);
            }

            /// <summary>
            /// Access a sample trace by its index
            /// </summary>
            /// <param name="traceIndex"></param>
            /// <returns></returns>
            public SampleTrace this[int traceIndex]
            {
                get
                {
                    // The index here is the trace position among used inputs, not the channel
                    // ordinal; outside 0 to TraceCount-1 it returns null.
                    if (traceIndex >= 0 && traceIndex < this.traces.Length)
                        return this.traces[traceIndex];
                    return null;
                }
            }
            public int TraceCount { get { return this.traces.Length; } }
            /// <summary>
            /// Start and end times come from the device report results, so ToString and the
            /// recorder's labels depend on that report.
            /// </summary>
            public DateTime StartTime { get { return this.rptDevice.Results.StartedAt; } }
            public DateTime EndTime { get { return this.rptDevice.Results.EndedAt; } }
            public AnalysisReportGroup DeviceReport { get { return this.rptDevice; } }
            public AnalysisReportGroup SimReport { get { return this.rptSimulated; } }
            public int SampleCount { get { return this.samples.Count; } }

            /// <summary>
            /// This constructor is used for live recording. The start time is taken from the
            /// current clock when the cycle is created, and samples arrive later through AddSample.
            /// </summary>
            public AnalysisCycle(ChartRecorder pRecorder, IDeviceApplication pIApp, int pSlot)
            {
                this._init(pRecorder, pIApp);
                this.processingSlot = pSlot;
                this.rptDevice = new AnalysisReportGroup(pIApp);
                this.rptDevice.Results.SetStartTime(DTTimestamp.ConvertToTimestamp(DateTime.Now));
            }

            /// <summary>
            /// This is used by version1Read, where the samples come from the file's shared ADC
            /// list.
            /// </summary>
            internal AnalysisCycle(ChartRecorder pRecorder, IDeviceApplication pIApp, Stream stream, int slot, List<ADCRecord> samples)
            {
                this._init(pRecorder, pIApp);
                this.processingSlot = slot;
                this.rptDevice = new AnalysisReportGroup(pIApp);
                this.ReadV1(stream, samples);
            }

            /// <summary>
            /// The V2 block carries the samples itself. The processing slot stays 0 for cycles
            /// loaded this way.
            /// </summary>
            internal AnalysisCycle(ChartRecorder pRecorder, IDeviceApplication pIApp, Stream stream)
            {
                this._init(pRecorder, pIApp);
                this.rptDevice = new AnalysisReportGroup(pIApp);
                this.ReadV2(stream);
            }

            public AnalysisCycle(ChartRecorder pRecorder, IDeviceApplication pIApp, StripChartI.Cycle cycle)
            {
                this._init(pRecorder, pIApp);
                // The report is assigned before the flags because the calibration, event and
                // results setters call DeviceReport.RefreshEventList.
                this.rptDevice = cycle.DeviceReport;
                this.FlagInitialized = cycle.FlagInitialized;
                this.FlagCalibrationTable = cycle.FlagCalibrationTable;
                this.FlagEventTable = cycle.FlagEventTable;
                this.FlagHasEnded = cycle.FlagHasEnded;
                this.FlagResults = cycle.FlagResults;
                this.brief = cycle.Brief;
            }

            /// <summary>
            /// This builds a finished cycle from supplied records. The records are copied into the
            /// list and the range is computed once.
            /// </summary>
            public AnalysisCycle(ChartRecorder pRecorder, AnalysisReportGroup pRpt, IADCRecord[] records, int slot)
            {
                this._init(pRecorder, pRpt.IApp);
                ADCRecord rec = new ADCRecord();
                this.rptDevice = pRpt;
                this.processingSlot = slot;

                for (int x = 0; x < records.Length; x++)
                {
                    ADCRecord.Parse(ref rec, records[x]);
                    this.samples.Add(rec);
                }

                for (int t = 0; t < this.traces.Length; t++)
                    this.traces[t].CalculateMinMax();

                // This sets the five completion flags directly, which skips the setters, so no
                // refresh and no notifications occur.
                flags = 0x1F;
            }

            /// <summary>
            /// The block holds a header, the start, the first sample index, the count, the flags,
            /// the comment and the device report. The header's end position is then used to skip
            /// past anything unread before the samples are taken from the shared list.
            /// </summary>
            public void ReadV1(Stream stream, List<ADCRecord> list)
            {
                int typ = Serialization.ReadInt32(stream);
                long pos = Serialization.ReadInt32(stream);
                int start = Serialization.ReadInt32(stream);
                int index = Serialization.ReadInt32(stream);
                int quan = Serialization.ReadInt32(stream);
                flags = Serialization.ReadByte(stream);

                this.brief = ChartRecorder._readString(stream);

                this.rptDevice.Read(stream);
                stream.Seek(pos, SeekOrigin.Begin);
                this.AlignSamples(index, quan, list);

                // A cycle saved with its initialized, calibration, event and results flags set
                // counts as ended even if the ended flag itself was not saved.
                if (this.FlagInitialized && this.FlagCalibrationTable && this.FlagEventTable && this.FlagResults)
                    this.FlagHasEnded = true;
            }

            public void WriteV1(Stream stream)
            {
                long pos = ChartRecorder._createTypeInfoSpace(stream);
                // These two fields occupy the start and index slots that ReadV1 reads; they are
                // written as zero here.
                Serialization.Write(0, stream); // Data File Position
                Serialization.Write(0, stream); // Data File Section Length
                Serialization.Write(this.samples.Count, stream);
                Serialization.Write(this.flags, stream);

                ChartRecorder._write(this.brief, stream);

                this.rptDevice.Write(stream);
                ChartRecorder._setTypeInfo(stream, pos, ChartRecorder.FTAnalysisData);
            }

            /// <summary>
            /// This reads the layout written by WriteV2. The leading type code and the section
            /// length are read only to move past them; the section end is kept so the stream can be
            /// placed right after this block.
            /// </summary>
            public void ReadV2(Stream stream)
            {
                ADCRecord rec = new ADCRecord();
                Serialization.ReadInt32(stream);
                long pos2 = Serialization.ReadInt32(stream);
                Serialization.ReadInt32(stream); // Data File Section Length

                flags = Serialization.ReadByte(stream);

                this.brief = ChartRecorder._readString(stream);

                this.rptDevice.Read(stream);
                int cnt = Serialization.ReadInt32(stream);
                for (int x = 0; x < cnt; x++)
                {
                    // The same local struct is overwritten for each record, and each Add stores a
                    // copy of its current values.
                    ADCRecord.Read(ref rec, stream);                    
                    this.samples.Add(rec);
                }
                // This places the stream after the block even if the report read fewer bytes than
                // were written, so the caller's next read starts correctly.
                stream.Seek(pos2, SeekOrigin.Begin);

                // Calculate traces
                for (int t = 0; t < this.traces.Length; t++)
                    this.traces[t].CalculateMinMax();

                if (this.FlagInitialized && this.FlagCalibrationTable && this.FlagEventTable && this.FlagResults)
                    this.FlagHasEnded = true;
            }

            public void WriteV2(Stream stream)
            {
                long pos = ChartRecorder._createTypeInfoSpace(stream);
                // A zero placeholder in the section-length slot that ReadV2 skips over.
                Serialization.Write(0, stream); // Data File Section Length
                Serialization.Write(flags, stream);

                ChartRecorder._write(this.brief, stream);

                this.rptDevice.Write(stream);
                // Sample Records                
                Serialization.Write(this.samples.Count, stream);
                for (int x = 0; x < this.samples.Count; x++)
                    ADCRecord.Write(this.samples[x], stream);

                // The header is completed last so that its end position covers the samples just
                // written.
                ChartRecorder._setTypeInfo(stream, pos, ChartRecorder.FTAnalysisData);
            }

            /// <summary>
            /// This builds one trace for each analog input whose sensor class is not Unused, in
            /// absolute item order, and then registers the cycle with the recorder. Every
            /// constructor calls this first, so the traces exist before any samples are parsed.
            /// </summary>
            private void _init(ChartRecorder pRecorder, IDeviceApplication pIApp)
            {
                this.recorder = pRecorder;
                this.iApp = pIApp;

                // The application must provide an analog input setup section; the traces depend on
                // it.
                IAnalogIns setup = this.iApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
                List<SampleTrace> temp = new List<SampleTrace>();
                for (int x = 0; x < setup.AnalogInputs.Length; x++)
                {
                    if (setup.AnalogInputs.GetAbsItem(x).SensorClass != edbSensorClass.Unused)
                        temp.Add(new SampleTrace(this, setup.AnalogInputs.GetAbsItem(x)));
                }
                this.traces = temp.ToArray();
                // This registers the cycle in the recorder's list and tracks its application. It
                // happens for loaded, live and added cycles alike.
                this.recorder.addCycle(this);
            }

            public void SetSimulatedReport(AnalysisReportGroup rpt)
            {
                this.rptSimulated = rpt;
            }

            /// <summary>
            /// This is a prefix match on the full stored comment, which is case- and
            /// culture-sensitive as string.StartsWith is by default. An empty match or a cycle
            /// without a comment returns false.
            /// </summary>
            public bool HasComment(string match)
            {
                if (!string.IsNullOrEmpty(match))
                {
                    if (!string.IsNullOrEmpty(this.brief))
                        return this.brief.StartsWith(match);
                }
                return false;
            }

            public AnalysisReportGroup GetReport(bool simulated)
            {
                return simulated ? this.rptSimulated : this.rptDevice;
            }

            /// <summary>
            /// The record is appended, then each trace's range is widened with the value from that
            /// trace's channel.
            /// </summary>
            internal void AddSample(ADCRecord rec)
            {
                this.samples.Add(rec);
                for (int x = 0; x < this.traces.Length; x++)
                    this.traces[x].AddSample(rec[this.traces[x].Ordinal]);
            }

            public void EndUpdate()
            {
                for (int x = 0; x < this.traces.Length; x++)
                    this.traces[x].UpdateWatcher();
            }

            /// <summary>
            /// The table is read with application updates held. The flag is set only afterwards so
            /// that its event-list refresh sees the new table.
            /// </summary>
            public void UpdateCalibrationTable(Stream stream)
            {
                this.DeviceReport.IApp.BeginUpdate();
                this.DeviceReport.CalibrationTable.Read(stream);
                this.DeviceReport.IApp.CancelUpdates();
                this.FlagCalibrationTable = true;
            }

            public void UpdateTimedEventsTable(Stream stream)
            {
                this.DeviceReport.IApp.BeginUpdate();
                this.DeviceReport.TimedEventTable.Read(stream);
                this.DeviceReport.IApp.CancelUpdates();
                this.FlagEventTable = true;
            }

            /// <summary>
            /// The cycle's samples are replaced with up to count records from the shared list
            /// starting at first, stopping at the list end. For example, a 100-record list with
            /// first 95 and count 10 copies 5 records. A null list or negative start leaves the
            /// cycle empty.
            /// </summary>
            internal void AlignSamples(int first, int count, List<ADCRecord> list)
            {
                this.samples.Clear();
                if (list != null && first >= 0)
                {
                    for (int x = 0; x < count && first < list.Count; x++)
                        this.samples.Add(list[first++]);
                }
                for (int t = 0; t < this.traces.Length; t++)
                    this.traces[t].CalculateMinMax();
            }

            /// <summary>
            /// This formats the start time as a short date followed by the hour and minute.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0} {1:D2}:{2:D2}",
                    StartTime.ToShortDateString(),
                    StartTime.Hour,
                    StartTime.Minute);
            }

            /// <summary>
            /// This reads the bit at flagIndex through Misc.GetBitState.
            /// </summary>
            private static bool _get(byte flags, int flagIndex)
            {
                return Misc.GetBitState(flags, flagIndex);
            }

            /// <summary>
            /// This returns a new byte rather than changing one in place, so callers must assign
            /// the result back to flags.
            /// </summary>
            private static byte _set(byte flags, int flagIndex, bool state)
            {
                return Misc.SetBitState(state, flags, flagIndex);
            }
        }

        /// <summary>
        /// These are all the fields of one ADC sample. AddBlackboxRecord and the record constructor
        /// of AnalysisCycle copy every field through Parse.
        /// </summary>
        public interface IADCRecord
        {
            uint Timestamp { get; }
            byte ADCIndex { get; }
            byte Flags { get; }
            int ADC32_1 { get; }
            int ADC32_2 { get; }
            ushort ADC16 { get; }
            ushort ADC14_1 { get; }
            ushort ADC14_2 { get; }
            ushort ADC14_3 { get; }
            ushort ADC14_4 { get; }
            ushort Dis { get; }
        }

        /// <summary>
        /// One sample record holds a whole-second timestamp, an ADC index, a flags byte (see the
        /// IORecFlag constants) and the channel values. Being a struct, it is copied on every
        /// assignment and list insert.
        /// </summary>
        public struct ADCRecord : IADCRecord
        {
            private uint timestamp;
            private byte adcIndex;
            private byte flags;
            private int adc32_1;
            private int adc32_2;
            private ushort adc16;
            private ushort adc14_1;
            private ushort adc14_2;
            private ushort adc14_3;
            private ushort adc14_4;
            private ushort dis;

            public uint Timestamp { get { return this.timestamp; } }
            public byte ADCIndex { get { return this.adcIndex; } }
            public byte Flags { get { return this.flags; } }
            public int ADC32_1 { get { return this.adc32_1; } }
            public int ADC32_2 { get { return this.adc32_2; } }
            public ushort ADC16 { get { return this.adc16; } }
            public ushort ADC14_1 { get { return this.adc14_1; } }
            public ushort ADC14_2 { get { return this.adc14_2; } }
            public ushort ADC14_3 { get { return this.adc14_3; } }
            public ushort ADC14_4 { get { return this.adc14_4; } }
            public ushort Dis { get { return this.dis; } }

            public int this[int index]
            {
                get
                {
                    // A record with timestamp 0 has no readable channels. Index 0 is the first
                    // 32-bit value, 1 the second, 2 the 16-bit value and 3 to 6 the 14-bit values;
                    // any other index, including the Dis field, reads int.MinValue.
                    if (this.timestamp != 0)
                    {
                        switch (index)
                        {
                            case 0: return this.adc32_1;
                            case 1: return this.adc32_2;
                            case 2: return this.adc16;
                            case 3: return this.adc14_1;
                            case 4: return this.adc14_2;
                            case 5: return this.adc14_3;
                            case 6: return this.adc14_4;
                        }
                    }
                    return int.MinValue;
                }
            }
            /// <summary>
            /// Every field is zero, so its indexer returns int.MinValue for every channel.
            /// </summary>
            public static ADCRecord Empty
            {
                get
                {
                    ADCRecord result = new ADCRecord();
                    result.timestamp = 0;
                    result.adcIndex = 0;
                    result.flags = 0;
                    result.adc32_1 = 0;
                    result.adc32_2 = 0;
                    result.adc16 = 0;
                    result.adc14_1 = 0;
                    result.adc14_2 = 0;
                    result.adc14_3 = 0;
                    result.adc14_4 = 0;
                    result.dis = 0;
                    return result;
                }
            }

            /// <summary>
            /// Fields not assigned here keep whatever the passed-in record already held. Trace 1 is
            /// only used when the cycle has at least two traces.
            /// </summary>
            public static void Parse(ref ADCRecord rec, uint timestamp, byte tsFrac, AnalysisCycle cycle, int index)
            {
                rec.timestamp = timestamp;
                rec.adcIndex = tsFrac;
                rec.adc32_1 = cycle[0][index];
                if (cycle.TraceCount > 1)
                    rec.adc16 = (ushort)cycle[1][index];
            }

            /// <summary>
            /// This is the StripChartI counterpart used by legacyChartRead, with the same
            /// assignments.
            /// </summary>
            public static void Parse(ref ADCRecord rec, uint timestamp, byte tsFrac, StripChartI.Cycle cycle, int index)
            {
                rec.timestamp = timestamp;
                rec.adcIndex = tsFrac;
                rec.adc32_1 = cycle[0][index];
                if (cycle.TraceCount > 1)
                    rec.adc16 = (ushort)cycle[1][index];
            }

            /// <summary>
            /// Only the two 32-bit channels are set; the timestamp and everything else are left as
            /// they were.
            /// </summary>
            public static void Parse(ref ADCRecord rec, int sVal1, int sVal2)
            {
                rec.adc32_1 = sVal1;
                rec.adc32_2 = sVal2;
            }

            /// <summary>
            /// This copies all eleven fields from any IADCRecord implementation.
            /// </summary>
            public static void Parse(ref ADCRecord rec, IADCRecord iRec)
            {
                rec.timestamp = iRec.Timestamp;
                rec.adcIndex = iRec.ADCIndex;
                rec.flags = iRec.Flags;
                rec.adc32_1 = iRec.ADC32_1;
                rec.adc32_2 = iRec.ADC32_2;
                rec.adc16 = iRec.ADC16;
                rec.adc14_1 = iRec.ADC14_1;
                rec.adc14_2 = iRec.ADC14_2;
                rec.adc14_3 = iRec.ADC14_3;
                rec.adc14_4 = iRec.ADC14_4;
                rec.dis = iRec.Dis;
            }

            /// <summary>
            /// The fields are read in a fixed order that must match Write exactly, since samples
            /// are stored back to back with no per-record framing.
            /// </summary>
            public static void Read(ref ADCRecord rec, Stream stream)
            {
                rec.timestamp = Serialization.ReadUInt32(stream);
                rec.adcIndex = Serialization.ReadByte(stream);
                rec.flags = Serialization.ReadByte(stream);
                rec.adc32_1 = Serialization.ReadInt32(stream);
                rec.adc32_2 = Serialization.ReadInt32(stream);
                rec.adc16 = Serialization.ReadUInt16(stream);
                rec.adc14_1 = Serialization.ReadUInt16(stream);
                rec.adc14_2 = Serialization.ReadUInt16(stream);
                rec.adc14_3 = Serialization.ReadUInt16(stream);
                rec.adc14_4 = Serialization.ReadUInt16(stream);
                rec.dis = Serialization.ReadUInt16(stream);
            }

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

            /// <summary>
            /// The output lists the timestamp and ADC index as "ts.idx", the flags in brackets,
            /// then the six channel values; Dis is not included.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0}.{1} [{2}] {3} {4} {5} {6} {7} {8} {9}",
                    this.timestamp, this.adcIndex, this.flags, this.adc32_1, this.adc32_2, this.adc16,
                    this.adc14_1, this.adc14_2, this.adc14_3, this.adc14_4);
            }
        }

        /// <summary>
        /// This describes a break found by version1Read: the sample position, the samples since the
        /// previous break, and the expected and actual ADC indexes.
        /// </summary>
        private struct GapTrack
        {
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
    }
}
