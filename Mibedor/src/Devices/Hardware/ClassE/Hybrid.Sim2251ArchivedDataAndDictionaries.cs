/*
 * Holds several nested parts of the Hybrid device model, in four groups. The first writes an
 * analysis-result record, padding its unused component slots with 0xFF bytes. The second lays out
 * the Sim-2251 results section: attributed fields whose 1-, 2- and 4-byte sizes add up to Sz, 268
 * bytes. The third is an archive section whose Read loads the results, the timed events and the
 * calibration table into a report; its DecodeSamples then turns the raw dual-channel ADC stream
 * into chart records stamped from that report's timestamp, so Read must come first. The rest are
 * dictionaries: XRef builds their item lists from other application sections, SetValue and
 * GetValue move a stored value (one code, a bit mask or an event-index array) onto and off the
 * checked items, and Format renders it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassE
{
    partial class Hybrid
    {
        #region All the support classes
        /// <summary>
        /// Analysis data
        /// </summary>
        partial class AnalysisResults : DeviceSection, IAnalysisResults
        {
            #region Section Record Class
            public partial class Record : DeviceObject, IHybridAnalysisResult
            {
                /// <summary>
                /// 
                /// </summary>
                /// <param name="stream"></param>
                public override void Write(
                    Stream stream)
                {
                    // Declared outside the loops because the padding loop carries on from the
                    // index where the item loop stopped.
                    int index;

                    // Every child except the last is serialized first, in array order; the final
                    // child is not written by this method.
                    for (int oI = 0; oI < children.Length - 1; ++oI)
                        children[oI].Write(stream);

                    // Items below Count are the populated ones, and each writes its own bytes.
                    for (index = 0; index < items.Count; ++index)
                        items[index].Write(stream);

                    // Slots from Count up to Length are unused but still take space in the record,
                    // so the record length stays fixed whatever the item count. For example, with
                    // Length 10 and Count 7, three slots are padded.
                    for (; index < items.Length; ++index)
                    {
                        // Each empty slot becomes SzCmp bytes of 0xFF, the width of one written
                        // component.
                        for (int ssI = 0; ssI < SzCmp; ++ssI)
                            stream.WriteByte((byte)255);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 
        /// </summary>
        class Sim2251 : DeviceSection
        {
            #region Type Construction
            /// <summary>
            /// Total size of all fields in the datasection
            /// </summary>
            internal const int Sz = 268;

            #endregion

            #region Variable Declarations
            /// <summary>
            /// List of 16 component ordinals for stream one - concentrations provided in mole percent. 
            /// </summary>
            [ObjectID((int)edbObjectTag.mole_percent_index1_used)]
            [DeviceArray(typeof(Sim2251.DTCompIndex), 16, false, false, false)]
            DTArray<DTByte> componentIndexes1;
            /// <summary>
            /// List of 16 component ordinals for stream two - concentrations provided in gallons per MMscf. 
            /// </summary>
            [ObjectID((int)edbObjectTag.mole_percent_index2_used)]
            [DeviceArray(typeof(Sim2251.DTCompIndex), 16, false, false, false)]
            DTArray<DTByte> componentIndexes2;
            /// <summary>
            /// AUAN used for the analysis just finished.
            /// </summary>
            [ObjectID((int)edbObjectTag.ucConstantTime_a)]
            DTUInt16 analysisTime30Hz;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.aga8b21_stream_mask)]
            DTUInt16 streamMask;
            /// <summary>
            /// Indicates which stream will be analyzed during the next AGACycleTime cycle.
            /// </summary>
            [ObjectID((int)edbObjectTag.next_stream)]
            DTByte currentStream;	// byte type to match Matrikon
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.Month)]
            DTByte currentMonth;	// byte type to match Matrikon
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.Day)]
            DTByte currentDay;		// byte type to match Matrikon
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.Year)]
            DTByte currentYear;	// byte type to match Matrikon
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.Hour)]
            DTByte currentHour;	// byte type to match Matrikon
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.Minute)]
            DTByte currentMinute;	// byte type to match Matrikon
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.current_month)]
            DTByte cycleStartMonth;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.current_day)]
            DTByte cycleStartDay;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.current_year)]
            DTByte cycleStartYear;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.current_hour)]
            DTByte cycleStartHour;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.current_minute)]
            DTByte cycleStartMinute;
            /// <summary>
            /// Recommends a hybrid analysis. The hybrid Sim-2251 analysis receives cal results in one block during the passage of calibration gas.
            /// </summary>
            [ObjectID((int)edbObjectTag.CalibrationAnalysis_Flag)]
            DTByte calAnalysisFlag;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.status_flags_sim2251)]
            DTUInt16 flags1;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.status_flags_sim2251)]
            DTUInt16 flags2;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.fs_flags_lo1)]
            DTUInt16 stream1FlagsLo;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.fs_flags_hi1)]
            DTUInt16 stream1FlagsHi;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.fs_flags_lo2)]
            DTUInt16 stream2FlagsLo;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.fs_flags_hi2)]
            DTUInt16 stream2FlagsHI;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.fs_flags_lo3)]
            DTUInt16 stream3FlagsLo;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.fs_flags_hi3)]
            DTUInt16 stream3FlagsHI;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.fs_flags_lo4)]
            DTUInt16 stream4FlagsLo;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.fs_flags_hi4)]
            DTUInt16 stream4FlagsHI;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.fs_flags_lo5)]
            DTUInt16 stream5FlagsLo;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.fs_flags_hi5)]
            DTUInt16 stream5FlagsHI;
            /// <summary>
            /// AUAN for the last analysis.
            /// </summary>
            [ObjectID((int)edbObjectTag.AGA8D_AnalysisCycleTime)]
            DTUInt16 cycleTime30Hz;
            /// <summary>
            /// AUAN for the last calibration run.
            /// </summary>
            [ObjectID((int)edbObjectTag.AGA8D_CalibrationCycleTime)]
            DTUInt16 calibrationCycleTime30Hz;
            /// <summary>
            /// Composition of stream one expressed in mole percent. The sum of all components is 100 mole percent.
            /// </summary>
            [ObjectID((int)edbObjectTag.mole_percent_disc_inputs)]
            [FieldSize(4, 16)]
            DTSingles molePercent;
            /// <summary>
            /// Composition of stream two expressed in gallons per MMscf for light hydrocarbons.  Water, helium, and H2S are input in weight percent for a total of 100%.
            /// </summary>
            [ObjectID((int)edbObjectTag.gpm_disc_inputs)]
            [FieldSize(4, 16)]
            DTSingles gpmOrWeightPrct;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.aga8BTUD)]
            DTSingle btuDry;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.aga8BTUS)]
            DTSingle btuSaturated;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.RD)]
            DTSingle specificGravity;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.CZ)]
            DTSingle compressibility;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.aga8Wobbe)]
            DTSingle wobbe;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.unnormalized_sum_mole_prct)]
            DTSingle totalUnnormalizedMolePrct;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.total_gpm)]
            DTSingle totalGPM;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.actual_btu)]
            DTSingle actualBtu;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.last_actual_btu)]
            DTSingle actualBtuLastCal;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.last_aga8_btu_d)]
            DTSingle btuDryLastCal;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.last_aga8_btu_s)]
            DTSingle btuSatLastCal;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.last_wobb)]
            DTSingle wobbeLastCal;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.last_rel_dens)]
            DTSingle relativeDensityLastCal;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.last_z_value)]
            DTSingle zLastCal;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.last_total_GPM)]
            DTSingle totalGPMLastCal;
            /// <summary>
            /// 
            /// </summary>
            [ObjectID((int)edbObjectTag.last_unnormalized_mole_pct)]
            DTSingle totalUnnormLastCal;
            #endregion

            #region Construction
            /// <summary>
            /// 
            /// </summary>
            /// <param name="pIApp"></param>
            public Sim2251(
             IDeviceApplication pIApp)
                : base(pIApp, (int)edbObjectTag.Results_AGA8_Size, SectionCode.Results_Sim2251, (uint)TemplateCode.FourPeaks, 0)
            {
                // The two 16-entry single-precision arrays are fetched as their active children so
                // that each element can get a display name. The loop indexes both arrays up to
                // MAX_DISCRETE_INPUT, so each array must expose at least that many children or the
                // cast and indexing throw.
                IDeviceObject[] ioAry1 = molePercent.GetActiveChildren();
                IDeviceObject[] ioAry2 = gpmOrWeightPrct.GetActiveChildren();

                // Names are built from localized text plus a 1-based number, so element 0 of the
                // mole-percent array is shown as "<full composition text> # 1" and element 15 as
                // "... # 16".
                for (int ssI = 0; ssI < MAX_DISCRETE_INPUT; ++ssI)
                {
                    ((DTSingle)ioAry1[ssI]).SetName(string.Format("{0} # {1}",
                     Language.Name((int)edbEWWindowsMessage.CCstrFullComposition), ssI + 1));
                    ((DTSingle)ioAry2[ssI]).SetName(string.Format("{0} # {1}",
                     Language.Name((int)edbEWWindowsMessage.CCstrGallonsPerMMscf), ssI + 1));
                }
            }
            #endregion

            #region IDeviceObject
            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public override IDeviceObject[] GetActiveChildren()
            {
                // Returns an empty array rather than the attributed fields, so callers that walk
                // active children find nothing in this section; the constructor reads children
                // from the inner arrays directly instead.
                return new IDeviceObject[0];
            }
            #endregion

            /// <summary>
            /// A byte field whose display name depends only on its position in the array. The
            /// DeviceArray attributes on both component-index arrays name this type for their 16
            /// elements.
            /// </summary>
            private class DTCompIndex : DTByte
            {
                public DTCompIndex(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
                  : base(pIObj, id, offset, index, fi)
                {
                }

                public override string ObjectName
                {
                    get
                    {
                        // The ordinal is 0-based and the label 1-based: ordinal 0 shows as
                        // "Component Index # 1".
                        return string.Format("Component Index # {0}", Ordinal + 1);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public class ArchivedAnalysisData : DeviceSection
        {
            #region Variable Declaration
            /// <summary>
            /// 
            /// </summary>
            private const int Sz = 0;

            /// <summary>
            /// 
            /// </summary>
            private AnalysisReportGroup rpt = null;
            /// <summary>
            /// 
            /// </summary>
            private adcRec[] data;
            #endregion

            #region ADCDataSection Construction
            /// <summary>
            /// 
            /// </summary>
            /// <param name="pIApp"></param>
            /// <param name="sampleCount"></param>
            public ArchivedAnalysisData(
              IDeviceApplication pIApp, int sampleCount)
              : base(pIApp, -1, SectionCode.Blackbox, 75u, 0)
            {
                // Sized by the caller's sample count. This length caps how many records
                // DecodeSamples may produce; DecodeSamples then replaces the array with one
                // holding exactly the records it kept.
                data = new Hybrid.ArchivedAnalysisData.adcRec[sampleCount];

                // Each table is asked for a compatible instance owned by this section, so the
                // archived copy is filled without touching the live section it came from.
                IAnalysisResult iResults = ((IAnalysisResults)pIApp[SectionCode.Result_Analysis]).GenerateCompatible(this);
                IMoleComponentCalTable iCalTable = ((IMoleComponentCalTables)pIApp[SectionCode.Archive_Calibration_Tables]).GenerateCompatible(this);
                // The events section is cast to TimedEvents, not an interface, so it must be that
                // concrete type or the cast throws.
                ITimedEventTable iTimedEventTable = ((TimedEvents)pIApp[SectionCode.Setup_Events_Analysis]).GenerateCompatibleTable(this);

                // The report bundles the three tables; Read fills them and the public Report
                // property exposes them.
                rpt = new AnalysisReportGroup(pIApp, iResults, iCalTable, iTimedEventTable);

                // The single child is a configuration record; the Configuration property returns
                // it cast to IHybridAnalysis.
                children = new IDeviceObject[1];
                children[0] = new Analyses.Record(this, -1, 0, -1, null);
            }
            #endregion

            #region DeviceSection methods
            /// <summary>
            /// Resback the Data section - with the supplied stream position and length.
            /// </summary>
            /// <param name="stream">Input Stream to read from. Stream must be set to the correct postion.</param>
            public override void Read(
              Stream stream)
            {
                // App updates are opened here and closed with CancelAppUpdate at the end of the
                // method, bracketing all the table reads.
                App.BeginAppUpdate();
                // The archive is read from offset 0 whatever the stream's current position: the
                // results first, then a 16-bit tick count, then that many timed events.
                stream.Seek(0, SeekOrigin.Begin);
                rpt.Results.Read(stream);

                // A stored 5 becomes 4 ticks for the event table, while stored values of 0 and 1
                // pass unchanged.
                int ticks = Serialization.ReadUInt16(stream);
                // Firmware writes the value by +1 
                if (ticks > 1)
                    --ticks;

                ((TimedEvents.Table)rpt.TimedEventTable).Read(stream, (ushort)ticks);

                // get the latest calibration table from the archived system tables
                object tblObj = App[SectionCode.Archive_Calibration_Tables];
                // The calibration table is not in this stream; it is translated from the archived
                // calibration-table section already held by the application.
                rpt.CalibrationTable.Translate(tblObj);

                App.CancelAppUpdate();
            }

            /// <summary>
            /// Turns the raw ADC stream into chart records. Every record takes its base time from
            /// rpt.Results.Timestamp, so Read must have filled the report first. The ticks argument
            /// sets how many records must be collected before a fully invalid pair may end
            /// decoding.
            /// </summary>
            public void DecodeSamples(Stream stream, ushort ticks)
            {
                // gnI counts every pair read, dnI the records kept (and so each record's tick
                // ordinal), and snI the pairs within the current 42-pair block.
                int gnI = 0;
                int dnI = 0;
                // For ticks 100 this gives 55, so decoding may stop early only after 55 records.
                // For ticks 30 it gives 30, so every tick must be filled before an invalid pair
                // can stop it.
                int snI = 0;
                // assume we can get 45 of the samples
                int maxNum = ticks > 45 ? ticks - 45 : ticks;

                // Decoding always restarts at the stream's beginning, independent of any earlier
                // Read on another stream.
                stream.Seek(0, SeekOrigin.Begin);

                List<adcRec> v = new List<adcRec>();
                // Stops at the end of the stream or once the record capacity is reached. Because
                // data is replaced at the end, a second call is capped by the first call's record
                // count, not by the constructor's sample count.
                while (stream.Position < stream.Length && dnI < data.Length)
                {
                    // The stream is made of blocks of 42 sample pairs, each followed by a 4-byte
                    // gap. After the 42nd pair the gap is skipped, and the 43rd pair is read from
                    // the next block.
                    if (snI >= 42)
                    {
                        snI = 0;
                        stream.Seek(4, SeekOrigin.Current);
                    }
                    // Each pair is a positive-channel reading followed by a negative-channel
                    // reading; readSample signals an unusable reading with a negative value.
                    int positive = readSample(stream);
                    int negative = readSample(stream);
                    // nothing valid, and we are past half way
                    if (positive < 0
                        && negative < 0
                        && v.Count >= maxNum)
                    {
                        // A pair with both readings invalid ends decoding only after maxNum
                        // records are collected. Before that point it is kept as a record of two
                        // maximum values.
                        break;
                    }
                    // A single invalid reading is replaced by maxADCValue so the chart shows a
                    // full-scale spike rather than a gap.
                    if (positive < 0)
                        positive = maxADCValue; // show noisy data
                    if (negative < 0)
                        negative = maxADCValue;
                    if (gnI >= 0)
                    {
                        // dnI becomes the record's tick number; adcRec splits it into a time
                        // offset and a sub-index.
                        v.Add(new adcRec(rpt.Results.Timestamp, (uint)dnI, positive, negative));
                        ++dnI;
                    }
                    ++gnI;
                    ++snI;
                }
                // The kept records replace the preallocated array, so Data returns exactly the
                // decoded count, which may be fewer than the constructor's sample count.
                data = v.ToArray();
            }
            #endregion

            #region IADCDataSection Members
            /// <summary>
            /// 
            /// </summary>
            public ChartRecorder.IADCRecord[] Data
            {
                get
                {
                    // Returns the record array itself as the chart-record interface array, with no
                    // copy, so callers see the result of the latest DecodeSamples.
                    return data;
                }
            }

            /// <summary>
            /// Gets the Report containing all the analysis results and tables.
            /// </summary>
            public AnalysisReportGroup Report
            {
                get
                {
                    return rpt;
                }
            }

            /// <summary>
            /// Gets the Hybrid Analysis Configuration object used to obtain this historic data from the system.
            /// </summary>
            public IHybridAnalysis Configuration
            {
                get
                {
                    // Returns null if the configuration child does not implement IHybridAnalysis.
                    return children[0] as IHybridAnalysis;
                }
            }

            /// <summary>
            /// Stands in for any reading that readSample reports as invalid.
            /// </summary>
            private const int maxADCValue = 0x0FFFFFFF;

            /// <summary>
            /// 
            /// </summary>
            private class adcRec : ChartRecorder.IADCRecord
            {
                /// <summary>
                /// Base timestamp plus whole groups of 15 ticks; a value of 0 makes the indexer
                /// report no data.
                /// </summary>
                private uint timestamp;
                /// <summary>
                /// Position of the sample within its 15-tick group, 0 to 14.
                /// </summary>
                private byte adcIndex;
                /// <summary>
                /// adc32_1 is the positive-channel reading and adc32_2 the negative-channel
                /// reading, trace 0 and trace 1 respectively.
                /// </summary>
                private int adc32_1;
                private int adc32_2;

                /// <summary>
                /// 
                /// </summary>
                /// <returns></returns>
                public byte Flags
                {
                    // No per-record flags are carried for archived samples.
                    get { return 0; }
                }

                /// <summary>
                /// 
                /// </summary>
                /// <returns></returns>
                public uint Ordinal
                {
                    // Reports the 0-14 position within the timestamp, not the overall tick number,
                    // so records sharing a timestamp are told apart by this value.
                    get { return (adcIndex); }
                }

                /// <summary>
                /// 
                /// </summary>
                /// <returns></returns>
                public uint TraceCount
                {
                    // Always two traces, matching the indexer's indices 0 and 1.
                    get { return 2; }
                }

                /// <summary>
                /// 
                /// </summary>
                /// <returns></returns>
                public int this[int index]
                {
                    get
                    {
                        // A zero timestamp marks the record as empty, so both traces read as
                        // int.MinValue even when readings were stored.
                        if (timestamp != 0)
                        {
                            switch (index)
                            {
                                case 0: return adc32_1;
                                case 1: return adc32_2;
                            }
                        }
                        // Any index other than 0 or 1 also yields int.MinValue.
                        return int.MinValue;
                    }
                }

                /// <summary>
                /// 
                /// </summary>
                /// <param name="baseTime"></param>
                /// <param name="ticks"></param>
                /// <param name="v1"></param>
                /// <param name="v2"></param>
                public adcRec(uint baseTime, uint ticks, int v1, int v2)
                {
                    // 15 ticks make one timestamp step. For tick 47 with base time 1000, the
                    // timestamp is 1003 and the ordinal 2.
                    timestamp = baseTime + (ticks / 15);
                    // The remainder always fits a byte because it is below 15.
                    adcIndex = (byte)(ticks % 15);

                    adc32_1 = v1;
                    adc32_2 = v2;
                }
            }
            #endregion
        }

        /// <summary>
        /// 
        /// </summary>
        class DictionaryTimedEvents : ADeviceDictionary
        {
            #region Dictionary methods
            /// <summary>
            /// 
            /// </summary>
            public override bool IsTimedEvents { get { return true; } }
            /// <summary>
            /// 
            /// </summary>
            public override bool IsAppDictionary { get { return true; } }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="pIObj"></param>
            public override void XRef(IDeviceObject pIObj)
            {
                // The list is rebuilt when pIObj is null, when it belongs to the discrete-output
                // section, or when it belongs to the analog-input section. A change to any other
                // section leaves the items as they are. With a null pIObj the first operand is
                // already true, so the second is never evaluated.
                if (!(pIObj != null
                  && pIObj.Section.SectionID != SectionCode.Setup_Discrete_Output)
                  || pIObj.Section.SectionID == SectionCode.Setup_Analog_Input)
                {
                    // Needed to check which discrete outputs are in use and to get their names;
                    // the items for output-bound events depend on this.
                    IDiscreteOuts dos = App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                    List<DictionaryItem> myList = new List<DictionaryItem>();

                    // Items follow the order of the static table, and each item's key is the event
                    // code cast to a byte.
                    for (int index = 0; index < _timedEventCodes.Length; ++index)
                    {
                        byte code = (byte)_timedEventCodes[index].code;
                        // A doIndex of -1 marks an event not tied to a discrete output; such
                        // events are listed under their localized enum name.
                        if (_timedEventCodes[index].doIndex < 0)
                        {
                            // Tape_Move is offered only when the I/O channel setup reports a
                            // stepper; every other unbound event is always listed.
                            if (_timedEventCodes[index].code == edbAnalysisEventCode.Tape_Move)
                            {
                                // Uses the iApp member here, where the surrounding code uses App.
                                IApplicationIO iIO = iApp[SectionCode.Setup_IOChannels] as IApplicationIO;
                                if (iIO.HasStepper)
                                    myList.Add(new DictionaryItem(this
                                      , Language.EnumGetValue(typeof(edbAnalysisEventCode), code, App), code));
                            }
                            else
                                myList.Add(new DictionaryItem(this
                                  , Language.EnumGetValue(typeof(edbAnalysisEventCode), code, App), code));
                        }
                        else if (dos.DiscreteOutputs.IsUsed(_timedEventCodes[index].doIndex))
                        {
                            // Output-bound events are labelled with the output's configured name
                            // instead of the enum text. Whether the enum member's name ends in
                            // "Off" picks the suffix, so Valve_1_Off on an output named "V1" shows
                            // as "V1 OFF".
                            string name = Enum.GetName(typeof(edbAnalysisEventCode), _timedEventCodes[index].code);
                            // doIndex is treated as an absolute output index, so unused outputs
                            // are already filtered out by IsUsed before their name is read.
                            IDiscreteOut dop = dos.DiscreteOutputs.GetAbsItem(_timedEventCodes[index].doIndex);
                            if (name.EndsWith("Off"))
                                myList.Add(new DictionaryItem(this
                                  , dop.Name + " OFF", (int)code));
                            else
                                myList.Add(new DictionaryItem(this
                                  , dop.Name + " ON", (int)code));
                        }
                    }
                    // The new array replaces the old items, so earlier check states are lost;
                    // isDirty lets the base class know the list changed.
                    items = myList.ToArray();
                    isDirty = true;
                }
            }

            /// <summary>
            /// Sets the listand check boxes to show a specific I/O type.
            /// </summary>
            /// <param name="obj">Value is Enumerated as byte</param>
            public override void SetValue(object obj)
            {
                // The stored value is one event code. Exactly the items whose key matches it are
                // checked, and all others are cleared; an unknown code leaves nothing checked.
                int key = Convert.ToInt32(obj);

                for (int ssI = 0; ssI < items.Length; ++ssI)
                    items[ssI].Checked = (key == items[ssI].Key);
            }

            /// <summary>
            /// Gets the I/O type that maps to the selected checked item.
            /// </summary>
            /// <returns>I/O type as byte</returns>
            public override object GetValue()
            {
                // Starts with the first item's key as the default. After XRef that item is always
                // None, because the table's first entry is unbound and is not Tape_Move. An empty
                // item list would throw here.
                int key = items[0].Key;

                for (int ssI = 0; ssI < items.Length; ++ssI)
                {
                    // The first checked item wins, so if several are checked, the lowest in list
                    // order is returned.
                    if (items[ssI].Checked)
                    {
                        key = items[ssI].Key;
                        break;
                    }
                }
                // Keys come from byte-cast codes, so the conversion back to a byte stays in range.
                return Convert.ToByte(key);
            }

            /// <summary>
            /// Formats the I/O type number to string.
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override string Format(
              object obj)
            {
                // Shows the text of the single item matching the code.
                return _formatSingleton(Convert.ToInt32(obj));
            }
            #endregion

            #region ADictArray Construction
            /// <summary>
            /// 
            /// </summary>
            /// <param name="pIApp"></param>
            /// <param name="defaultCode"></param>
            public DictionaryTimedEvents(
              IDeviceApplication pIApp, int defaultCode)
              : base(pIApp, false)
            {
            }
            #endregion

            #region private data
            /// <summary>
            /// Pairs an analysis event code with the absolute discrete-output index it drives, or
            /// -1 when the event drives no output.
            /// </summary>
            private struct timedEventCode
            {
                public edbAnalysisEventCode code;
                public int doIndex;

                public timedEventCode(
                  edbAnalysisEventCode pCode, int pIndex)
                {
                    code = pCode;
                    doIndex = pIndex;
                }
            }

            /// <summary>
            /// Table order sets the display order of the items, and the None entry must stay first
            /// for GetValue's default. In this table valves use output indexes 0-3, solenoids 1-5
            /// use 4-8 and relays 1-4 use 9-12, with the Off and On codes of each pair sharing one
            /// index.
            /// </summary>
            private static timedEventCode[] _timedEventCodes = new DictionaryTimedEvents.timedEventCode[] {
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.None, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Analysis_End, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Tape_Move, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Inhibit_Off, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Inhibit_On, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Relay_1_Off, 9),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Relay_1_On, 9),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Relay_2_Off, 10),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Relay_2_On, 10),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Relay_3_Off, 11),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Relay_3_On, 11),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Relay_4_Off, 12),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Relay_4_On, 12),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Solenoid_1_Off, 4),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Solenoid_1_On, 4),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Solenoid_2_Off, 5),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Solenoid_2_On, 5),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Solenoid_3_Off, 6),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Solenoid_3_On, 6),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Solenoid_4_Off, 7),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Solenoid_4_On, 7),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Valve_1_Off, 0),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Valve_1_On, 0),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Valve_2_Off, 1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Valve_2_On, 1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Valve_3_Off, 2),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Valve_3_On, 2),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Valve_4_Off, 3),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Valve_4_On, 3),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Summation_Off, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Summation_On, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Detect_Positive_Peak, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Detect_Negative_Peak, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_Detect_Off, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_Detect_On, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Ave_17000_ms, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Purge_Next, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Ave_None, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.AveBoxcar_8, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Ave_250_ms, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Ave_500_ms, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Ave_1000_ms, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Ave_2000_ms, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Ave_4000_ms, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Ave_8500_ms, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Sample_Shutoff_Enable, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_60, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_200, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_333, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_500, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_733, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_1000, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_1533, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_2000, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_3000, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_4000, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_5000, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_6000, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_7000, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_15000, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Width_20000, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Solenoid_5_Off, 8),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Solenoid_5_On, 8),

    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Sample_Shutoff_Disable, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Screen_Gain_1, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Screen_Gain_2, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Screen_Gain_5, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Screen_Gain_10, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Screen_Gain_20, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Screen_Gain_30, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Screen_Gain_40, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Screen_Gain_50, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Slope_Det_7, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Slope_Det_10, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Slope_Det_15, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Slope_Det_22, -1),
    new DictionaryTimedEvents.timedEventCode(edbAnalysisEventCode.Slope_Det_30, -1)};
            #endregion
        }

        /// <summary>
        /// 
        /// </summary>
        class DictionaryStreamComponents : ADeviceDictionary
        {
            #region Dictionary methods
            private Guid guid;
            public DictionaryStreamComponents(IDeviceApplication pIApp)
                : base(pIApp, true)
            {
                // A new identifier is generated for every dictionary instance.
                guid = Guid.NewGuid();
            }

            /// <summary>
            /// 
            /// </summary>
            public override bool IsAppDictionary { get { return true; } }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="pIObj"></param>
            public override void XRef(IDeviceObject pIObj)
            {
                // Rebuilt on a null pIObj, as PrepareForDisplay passes, or when the pivot-table
                // section changes; other sections leave the items alone.
                if (pIObj == null
                  || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table)
                {
                    List<DictionaryItem> myList = new List<DictionaryItem>();
                    IPivotTable iPT = App[SectionCode.Setup_Pivot_Table] as IPivotTable;

                    // Without a pivot table the dictionary ends up with an empty item list, not a
                    // null one.
                    if (iPT != null)
                    {
                        // Each pivot item supplies an item's display name and its key (its
                        // ordinal).
                        TDeviceArray<IPivotItem> pivotArray = iPT.Properties;
                        // M3 - all for items
                        int count = pivotArray.Count;  // count from discovery in yokes

                        // Count depends on the discovered firmware. Major 7 uses the full pivot
                        // count. Majors 3 to 6 and above 7 use MAX_CMP_PIVOTS_AGA8. Below 3, an
                        // option code containing "H" limits the count to 20, and otherwise the
                        // full pivot count stays.
                        if (iApp.DiscoveryInfo.Major == 7)
                            count = pivotArray.Count; // all for Hybrid
                        else if (iApp.DiscoveryInfo.Major >= 3)
                            count = MAX_CMP_PIVOTS_AGA8;
                        else if (!string.IsNullOrEmpty(iApp.DiscoveryInfo.ApplicationOptionCode)
                          && iApp.DiscoveryInfo.ApplicationOptionCode.Contains("H"))
                            count = 20;

                        for (int index = 0; index < count; ++index)
                        {
                            // Assumes the pivot array holds at least count entries.
                            IPivotItem pItem = pivotArray[index];
                            myList.Add(new DictionaryItem(this, pItem.Name, pItem.Ordinal));
                        }
                    }
                    // Replaces any earlier items; check states are restored later by SetValue.
                    items = myList.ToArray();
                    isDirty = true;
                }
            }

            /// <summary>
            /// Sets the list and check boxes to show a specific set of streams.
            /// </summary>
            /// <param name="obj">Value is encoded as a bitfield</param>
            public override void SetValue(object obj)
            {
                // If the first item has no name yet, it is filled from the first pivot property,
                // so an unnamed first entry still gets a label.
                if (items.Length != 0 && items[0].Name == null)
                {
                    IPivotTable ipt = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                    items[0].Name = ipt.Properties[0].Name;
                }

                // The value is a bit mask in which bit n selects item n: 5 (binary 101) checks
                // items 0 and 2 and clears the rest.
                uint value = Convert.ToUInt32(obj);

                for (int ssI = 0; ssI < items.Length; ++ssI)
                    items[ssI].Checked = Miscellaneous.GetBitState(value, ssI);
            }

            /// <summary>
            /// Gets the mask value for the stream component flags.
            /// </summary>
            /// <returns>Value a bitfield encoded as uint</returns>
            public override object GetValue()
            {
                // Inverse of SetValue. Item n checked sets bit n, so items 0 and 2 give 5.
                uint value = 0;
                uint bit = 1;

                for (int ssI = 0; ssI < items.Length; ++ssI)
                {
                    if (items[ssI].Checked)
                        value |= bit;
                    // Once the bit has shifted past bit 31 it becomes 0, so items beyond the 32nd
                    // add nothing to the mask.
                    bit <<= 1;
                }
                return value;
            }

            /// <summary>
            /// Formats the value to match the list input string requirements.
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override string Format(
              object obj)
            {
                // Renders the mask through the base multi-selection formatter.
                return _formatMulti(Convert.ToUInt32(obj));
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override bool PrepareForDisplay(
              object obj)
            {
                // Builds the item list the first time it is displayed, when no XRef has run yet.
                if (items == null)
                    XRef(null);
                return base.PrepareForDisplay(obj);
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="row"></param>
            /// <param name="value"></param>
            public override void PrepareForFormat(
              object row,
              object value)
            {
                uint val = Convert.ToUInt32(value);
                // A mask of 0, with no component selected, marks the value as an error for
                // formatting.
                isInErrorState = (val == 0);
            }
            #endregion
        }

        /// <summary>
        /// When this dictionary binds to a + or - 20 mA output, only the Fixed Current option is visible.
        /// </summary>
        class DictionaryAOControlSelect : ADeviceDictionary
        {
            /// <summary>
            /// 
            /// </summary>
            public override bool IsAppDictionary
            {
                get { return true; }
            }

            /// <summary>
            /// Stored from the constructor; no other member shown here reads it.
            /// </summary>
            private int channelIndex;
            /// <summary>
            /// 
            /// </summary>
            /// <param name="pIApp"></param>
            /// <param name="pChannelIndex"></param>
            public DictionaryAOControlSelect(
              IDeviceApplication pIApp, int pChannelIndex)
                : base(pIApp, false)
            {
                channelIndex = pChannelIndex;
            }

            public override void XRef(IDeviceObject pIObj)
            {
                // The list is fixed, so it is built only on a null pIObj; changes to any section
                // leave it unchanged.
                if (pIObj == null)
                {
                    // Keys 0, 1 and 2 are control off, fixed current and remote control, in that
                    // order; SetValue, GetValue and Format all match on these keys.
                    List<DictionaryItem> myList = new List<DictionaryItem>();
                    myList.Add(new DictionaryItem(this, Language.Name((int)edbMFCWindowsMessage.CCstrAO_ControlOff), 0));
                    myList.Add(new DictionaryItem(this, Language.Name((int)edbMFCWindowsMessage.CCstrFixedCurrent), 1));
                    myList.Add(new DictionaryItem(this, Language.Name((int)edbMFCWindowsMessage.CCstrRemoteControl), 2));
                    items = myList.ToArray();
                    isDirty = true;
                }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="obj"></param>
            public override void SetValue(object obj)
            {
                int iValue = Convert.ToInt32(obj);
                // Before the list is built, the value is ignored rather than throwing.
                if (items != null)
                {
                    for (int ssI = 0; ssI < items.Length; ++ssI)
                        items[ssI].Checked = (iValue == items[ssI].Key);
                }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <returns></returns>
            public override object GetValue()
            {
                if (items != null)
                {
                    for (int ssI = 0; ssI < items.Length; ++ssI)
                    {
                        // Returns the first checked key; with no list or nothing checked it falls
                        // back to 0, the control-off key.
                        if (items[ssI].Checked) return items[ssI].Key;
                    }
                }
                return 0;
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override string Format(
              object obj)
            {
                int iKey = Convert.ToInt32(obj);
                // Shows the text of the single item whose key matches, using the same 0-2 keys.
                return _formatSingleton(iKey);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        internal class DictionaryEventsTrapOnly : ADeviceDictionary
        {
            public DictionaryEventsTrapOnly(IDeviceApplication pIApp)
              : base(pIApp, true)
            {
                // Builds the item list at once, so items is set before any SetValue call reaches
                // _updateFields.
                XRef(null);
            }

            public override bool IsAppDictionary
            {
                get { return true; }
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="pIObj"></param>
            public override void XRef(IDeviceObject pIObj)
            {
                // Rebuilt on a null pIObj or when the monitored-events section changes.
                if (pIObj == null
                  || pIObj.Section.SectionID == SectionCode.Setup_Monitored_Events)
                {
                    List<DictionaryItem> myList = new List<DictionaryItem>();
                    // Uses iApp rather than App; if no monitored-events section is found, the list
                    // is empty and the event count is zero.
                    IMonitoredEvents iME = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;

                    // Reset first so that a missing events section leaves Format counting no valid
                    // entries.
                    totalListCount = 0;

                    if (iME != null)
                    {
                        // Kept for Format, which counts only stored event indexes below this
                        // number as real events.
                        totalListCount = iME.Array.Count;
                        // Each event's key is its position in the monitored-events array, so keys
                        // run from 0 to count - 1.
                        for (int dwI = 0; dwI < iME.Array.Count; ++dwI)
                            myList.Add(new DictionaryEventItem(this, iME.Array[dwI].ToString(), dwI));
                    }
                    items = myList.ToArray();
                    isDirty = true;
                }
            }

            /// <summary>
            /// custom set/get for the MyList array
            /// </summary>
            /// <param name="obj"></param>
            public override void SetValue(object obj)
            {
                // Only a TrapOnly array is accepted; any other value is ignored and the previous
                // selection kept.
                if (obj is DeviceEvents.TrapOnly[])
                {
                    // Keeps a reference to the caller's array rather than a copy; GetValue writes
                    // the selection back into this same array.
                    myList = obj as DeviceEvents.TrapOnly[];
                    // Refreshes the check marks to match the event indexes in the new array.
                    _updateFields();
                }
            }
            public override object GetValue()
            {
                // With no array stored, returns null and leaves the checked items unread.
                if (myList != null)
                {
                    int mlI = 0;
                    // Fills array slots in item order with the keys of checked items. If more
                    // items are checked than there are slots, the extra ones are dropped.
                    for (int dwI = 0; dwI < items.Length && mlI < myList.Length; ++dwI)
                    {
                        if (items[dwI].Checked)
                        {
                            // Convert.ToByte throws for keys above 255, so the selection holds
                            // only while event indexes fit a byte.
                            myList[mlI].EventIndex = Convert.ToByte(items[dwI].Key);
                            myList[mlI].Secondary = 0;
                            ++mlI;
                        }
                    }
                    // Unused slots are set to cBadState. For example, a 4-slot array with items 1
                    // and 3 checked becomes 1, 3, cBadState, cBadState.
                    for (; mlI < myList.Length; ++mlI)
                    {
                        myList[mlI].EventIndex = edbMiscDefine.cBadState;
                        myList[mlI].Secondary = 0;
                    }
                }
                return myList;
            }
            /// <summary>
            /// The shown count is the number of stored entries whose index falls within the current
            /// event list, so slots with indexes at or above that count are left out.
            /// </summary>
            public override string Format(object obj)
            {
                if (obj is DeviceEvents.TrapOnly[])
                {
                    DeviceEvents.TrapOnly[] oX = obj as DeviceEvents.TrapOnly[];
                    int count = 0;
                    for (int ssI = 0; ssI < oX.Length; ++ssI)
                        if (oX[ssI].EventIndex < totalListCount)
                            ++count;
                    return _formatMulti(count);
                }
                // Anything other than a TrapOnly array is formatted with no count.
                return _formatMulti();
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="key"></param>
            // sets the item using ordinal
            private void _setCheckOnItem(int key)
            {
                // Checks only the first item with a matching key; a key with no item, such as an
                // index beyond the list, is ignored.
                for (int dwI = 0; dwI < items.Length; ++dwI)
                {
                    if (items[dwI].Key == key)
                    {
                        items[dwI].Checked = true;
                        break;
                    }
                }
            }

            /// <summary>
            /// 
            /// </summary>
            private void _updateFields()
            {
                // Skips the refresh if the item list has not been built yet.
                if (items != null) // incase the list hasnt been inited yet, rare chance
                {
                    // All checks are cleared first, so only the indexes in the array end up
                    // checked.
                    _clear(); // uncheck all items visually

                    if (myList != null)
                    {
                        for (int ssI = 0; ssI < myList.Length; ++ssI)
                            _setCheckOnItem(myList[ssI].EventIndex);
                    }
                }
            }

            #region private data
            /// <summary>
            /// A list item that can carry an extra value, whose type is given by ExtraDataType.
            /// XRef uses the text-and-key constructor, so the items it builds report no extra data.
            /// </summary>
            private class DictionaryEventItem : DictionaryItem
            {
                /// <summary>
                /// Null means the item has no extra data; HasExtraData and ExtraDataType both read
                /// this field.
                /// </summary>
                System.Type typeOfExtra = null;


                public DictionaryEventItem(
                  ADeviceDictionary owner, string txt, int key)
                  : base(owner, txt, key)
                {
                }
                public DictionaryEventItem(
                  ADeviceDictionary owner, string txt, int key, Type t)
                  : base(owner, txt, key)
                {
                    typeOfExtra = t;
                }
                /// <summary>
                /// Takes its text from the event's string form.
                /// </summary>
                public DictionaryEventItem(
                  ADeviceDictionary owner, ISystemEvent iObj, int key)
                  : base(owner, iObj.ToString(), key)
                {
                    // Only persistent events get an interval as extra data; other event types
                    // leave the type null.
                    if (DeviceEvents.ConvertToGeneralType(iObj.Event) == DeviceEvents.edbGeneralType.Persistent)
                        typeOfExtra = typeof(DeviceEvents.edbInterval);
                }
                public override bool HasExtraData
                {
                    get
                    {
                        return typeOfExtra != null;
                    }
                }
                public override System.Type ExtraDataType
                {
                    get
                    {
                        return typeOfExtra;
                    }
                }
            }
            private DeviceEvents.TrapOnly[] myList;
            private int totalListCount;
            #endregion
        }

        /// <summary>
        /// 
        /// </summary>
        partial class DictionaryMasterDataType : ADeviceDictionary
        {
            #region Actual Dictionary Data
            private ADeviceDictionary.DictionaryItem[] optionBit1;
            private ADeviceDictionary.DictionaryItem[] optionBit16;
            private ADeviceDictionary.DictionaryItem[] optionBit32;
            private ADeviceDictionary.DictionaryItem[] optionIEEE745;
            private ADeviceDictionary.DictionaryItem[] optionM32;
            #endregion
        }
        #endregion
    }
}
