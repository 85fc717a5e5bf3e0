/*
 * Defines part of a hybrid device's analysis-result model: an H2S result item (ComponentPD), a
 * fixed-layout result Record holding a header and up to 20 result items, a register-mapped Sim2251
 * results section, and an archive section that reads an archived report and decodes ADC sample
 * pairs. Record.Read reads its header children, then rebuilds its item list by reading a
 * sensor-class byte per slot and building the matching item type from the stream. Record.Write
 * writes the same layout back and pads unused slots with 0xff bytes. ComponentPD turns its start
 * and end readings into a rate-based value, which gain/offset or a calibration item then scale.
 * ArchivedAnalysisData.Read must run before DecodeSamples, because decoding stamps every sample
 * with the timestamp of the results it read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.MultiChannelChartRecorder;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{    
    internal partial class Hybrid
    {
        #region AnalysisResults

        private partial class AnalysisResults : DeviceSection, IAnalysisResults
        {
            /// <summary>
            /// Double Order(PCG)
            /// </summary>
            private partial class ComponentPD : DeviceObject, IAnalysisResultItemPDHybrid
            {
                /// <summary>
                /// Resets the state byte and all three tick/value pairs to zero, so afterwards
                /// Contains only matches tick 0 and _getRawValue returns 0 because start is not
                /// before end.
                /// </summary>
                public void Initialize()
                {
                    state.Value = 0;
                    zeroTm.Value = startTm.Value = endTm.Value = 0;
                    zeroVl.Value = startVl.Value = endVl.Value = 0f;
                }

                #region IAnalysisResultItem Members

                /// <summary>
                /// Always reports the primary sensor, and the setter discards whatever it is given.
                /// </summary>
                public edbSensorSelection SelectedSensor
                {
                    get
                    {
                        return edbSensorSelection.Primary;
                    }
                    set
                    {
                    }
                }

                #endregion

                #region IAnalysisResultItemPDHybrid Members

                /// <summary>
                /// The getter always returns Invalid and the setter discards its input, so the
                /// stored state byte cleared by Initialize is not reachable through this property.
                /// </summary>
                public edbItemsStatePD State
                {
                    get
                    {
                        return edbItemsStatePD.Invalid;
                    }
                    set
                    {
                    }
                }


                /// <summary>
                /// The ObjectID numbers 356, 358 and 360 on the value properties are also passed to
                /// Language.Name by _appendInfo as the labels of the zero, start and end events.
                /// </summary>
                [ObjectID(356)]
                public float SensorValueAtZero
                {
                    get
                    {
                        return zeroVl.Value;
                    }
                    set
                    {
                        zeroVl.Value = value;
                    }
                }

                [ObjectID(357)]
                public ushort TicksAtZero
                {
                    get
                    {
                        return zeroTm.Value;
                    }
                    set
                    {
                        zeroTm.Value = value;
                    }
                }

                [ObjectID(358)]
                public float SensorValueAtStart
                {
                    get
                    {
                        return startVl.Value;
                    }
                    set
                    {
                        startVl.Value = value;
                    }
                }

                [ObjectID(359)]
                public ushort TicksAtStart
                {
                    get
                    {
                        return startTm.Value;
                    }
                    set
                    {
                        startTm.Value = value;
                    }
                }

                [ObjectID(360)]
                public float SensorValueAtEnd
                {
                    get
                    {
                        return endVl.Value;
                    }
                    set
                    {
                        endVl.Value = value;
                    }
                }

                [ObjectID(361)]
                public ushort TicksAtEnd
                {
                    get
                    {
                        return endTm.Value;
                    }
                    set
                    {
                        endTm.Value = value;
                    }
                }
                
                #endregion

                #region IAnalysisResultItem Members

                /// <summary>
                /// Applies calItem's linear factor and intercept to RawValue, for example Factor 2,
                /// B 0.5 and a raw value of 3 give 2 * 3 + 0.5 = 6.5.
                /// </summary>
                public float GetComponentValue(IMoleComponentCalItem calItem)
                {
                    float
                        rawValue    = this.RawValue;

                    return calItem.Factor * rawValue + calItem.B;
                }

                /// <summary>
                /// Copies this item's gain and offset into calItem, so that GetComponentValue on
                /// that calItem then gives gain * raw + offset, the same form _getValue computes.
                /// </summary>
                public void RemapCalInfo(IMoleComponentCalItem calItem)
                {
                    calItem.Factor = gain.Value;
                    calItem.B = offset.Value;
                }

                #endregion

                #region Optimal Constructors
                /// <summary>
                /// Both this constructor and the one below only forward to the base DeviceObject,
                /// leaving field setup to it.
                /// </summary>
                public ComponentPD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
                #endregion

                #region Legacy Constructors

                public ComponentPD(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi) : base(pISec, objId, ofs, idx, fi) { }

                #endregion

                #region Custom Constructors

                /// <summary>
                /// Builds an item while Record.Read parses a stream. Record.Read has already
                /// consumed the sensor-class byte and passes it in here.
                /// </summary>
                public ComponentPD(IDeviceObject pIObj, byte pSensorClassAndID, Stream stream) : base(pIObj, -1, 0, -1, null)
                {
                    // Used for reading
                    this.sensorClassAndID.Value = pSensorClassAndID;

                    // Starts at child 1 because child 0 is the sensor-class byte, which was set
                    // above from the byte already read rather than from the stream.
                    for (int i = 1; i < children.Length; ++i)
                    {
                        children[i].Read(stream);
                    }
                }

                /// <summary>
                /// Builds a new item for Record.CreateCompatible, taking its pivot and
                /// calibration-table IDs from iCalItem.
                /// </summary>
                public ComponentPD(
                    IDeviceObject           pIObj,
                    int                     objId,
                    uint                    ofs,
                    int                     idx,
                    byte                    pSensorClassAndID,
                    IMoleComponentCalItem   iCalItem
                ) : base(pIObj, objId, ofs, idx, null)
                {
                    _init(this, pSensorClassAndID, iCalItem);
                }

                #endregion

                #region Custom Helpers

                /// <summary>
                /// Stores the sensor byte, the calibration item's pivot ID and its ordinal cut to a
                /// byte; an ordinal above 255 keeps only its low 8 bits.
                /// </summary>
                private static void _init(
                    ComponentPD             cmp,
                    byte                    pSensorClassAndID,
                    IMoleComponentCalItem   iCalItem
                )
                {
                    cmp.sensorClassAndID.Value = pSensorClassAndID;

                    cmp.pivotTableID.Value = iCalItem.PivotID;
                    cmp.calTableID.Value = (byte)iCalItem.Ordinal;
                }

                /// <summary>
                /// Inclusive on both ends, for example with start 10 and end 20, ticks 10 and 20
                /// match and 21 does not; if start is after end, no tick matches.
                /// </summary>
                public bool Contains(int ticks)
                {
                    return ticks >= startTm.Value && ticks <= endTm.Value;
                }

                /// <summary>
                /// Add next set of info to container
                /// </summary>
                /// <param name="item">Component to be added</param>
                /// <param name="list">Container to be updated</param>
                /// <param name="minTimeIndex">First user selected time value</param>
                /// <param name="maxTimeIndex">Last user selected time value</param>
                private static void _appendInfo(
                    ComponentPD     item,
                    List<string>    list,
                    int             minTimeIndex,
                    int             maxTimeIndex
                )
                {
                    // A pivot ID of 0xFF makes the item add nothing to the list.
                    int     pivotID = item.pivotTableID.Value;
                    if (pivotID != 0xFF)
                    {
                        // Tells _addTitle whether a line for this item has already been written,
                        // so the component title is added only once, before the item's first line.
                        bool    hasMatched  = false;

                        // We want to display use either zero, start or end value
                        // If user selected time equals zero time
                        if (_isTimeMatch(item.zeroTm.Value, minTimeIndex, maxTimeIndex))
                        {
                            _addTitle(item.App, pivotID, hasMatched, list);
                            list.Add(_formatEvent(356, item.zeroVl.Value, item.zeroTm.Value, item.App));
                            hasMatched = true;
                        }

                        if (_isTimeMatch(item.startTm.Value, minTimeIndex, maxTimeIndex))
                        {
                            _addTitle(item.App, pivotID, hasMatched, list);
                            list.Add(_formatEvent(358, item.startVl.Value, item.startTm.Value, item.App));
                            hasMatched = true;
                        }

                        if (_isTimeMatch(item.endTm.Value, minTimeIndex, maxTimeIndex))
                        {
                            _addTitle(item.App, pivotID, hasMatched, list);
                            list.Add(_formatEvent(360, item.endVl.Value, item.endTm.Value, item.App));
                            hasMatched = true;
                        }

                        // If still no match:
                        // Now it gets interesting, if user selected a specific time
                        // Determine whether this item has a valid range
                        if (!hasMatched)
                        {
                            // Fallback when no event tick matched: if either bound of the
                            // selection falls inside start..end, the item reports its component
                            // value to three decimals followed by all three events.
                            if (item.Contains(minTimeIndex) || item.Contains(maxTimeIndex))
                            {
                                _addTitle(item.App, pivotID, hasMatched, list);

                                // Report component value
                                list.Add(string.Format("{0} = {1:F3}",
                                    Language.Name(363, item.App), item.ComponentValue));

                                // Gimme all the time stamped events, we'll do this
                                list.Add(_formatEvent(356, item.zeroVl.Value, item.zeroTm.Value, item.App));
                                list.Add(_formatEvent(358, item.startVl.Value, item.startTm.Value, item.App));
                                list.Add(_formatEvent(360, item.endVl.Value, item.endTm.Value, item.App));
                            }
                        }
                    }
                }

                /// <summary>
                /// Append the component name to the list of items
                /// </summary>
                /// <param name="iApp">Application Object</param>
                /// <param name="pivotID">Component</param>
                /// <param name="hasMatched">Condition</param>
                /// <param name="list">Container to save component</param>
                private static void _addTitle(IDeviceApplication iApp, int pivotID, bool hasMatched, List<string> list)
                {
                    // Add the title only ONCE per pair
                    if (!hasMatched)
                    {
                        // Prefers the pivot description, falls back to the pivot name, and adds no
                        // title if both are null or empty.
                        string  desc    = iApp.GetPivotDesc(pivotID);
                        if (string.IsNullOrEmpty(desc))
                            desc = iApp.GetPivotName(pivotID);
                        if (!string.IsNullOrEmpty(desc))
                            list.Add(desc);
                    }
                }

                /// <summary>
                /// Format the event - Zeroed, Started or Last
                /// </summary>
                /// <param name="id1">Resource mnemonic</param>
                /// <param name="value">Given value</param>
                /// <param name="timeIndex">Given time</param>
                /// <param name="iApp">Application object </param>
                /// <returns>Formatted event</returns>
                private static string _formatEvent(int id1, float value, int timeIndex, IDeviceApplication iApp)
                {
                    // Produces "label = value @ time", with the value to two decimals and the tick
                    // count formatted by DTAnalysisTicks.Format.
                    string
                        evt = Language.Name(id1, iApp);
                    return string.Format("{0} = {1:F2} @ {2}",
                        evt, value, DTAnalysisTicks.Format(timeIndex));
                }

                /// <summary>
                /// Gives the falling rate of the sensor between start and end, scaled by 32 and
                /// uncalibrated.
                /// </summary>
                private static float
                    _getRawValue(ComponentPD    cmp)
                {
                    // Only a positive tick span counts; when start equals end this also avoids
                    // dividing by zero.
                    if (cmp.startTm.Value < cmp.endTm.Value)
                    {
                        // Component is valid
                        // Show actual sensor value
                        // Don't apply any calibration.
                        // These values will be PUSHED up during cal.

                        float   
                            deltaTime   = (float)(
                                        cmp.endTm.Value    - cmp.startTm.Value),
                            deltaSensor = cmp.startVl.Value - cmp.endVl.Value,
                            avgRate     = deltaSensor / deltaTime,
                            value       = avgRate * 32f;

                        // Worked example: start at tick 100 with 5.0, end at tick 132 with 3.0
                        // gives deltaTime 32, deltaSensor 2.0, rate 0.0625 and value 2.0. A rising
                        // sensor gives a negative value, which is clamped to 0.
                        return Math.Max(0, value);
                    }

                    // Start tick not before the end tick, including the all-zero state after
                    // Initialize, yields 0.
                    return 0;
                }

                /// <summary>
                /// Example: a raw rate of 2.0 with gain 1.5 and offset 0.25 yields 2.0 * 1.5 + 0.25
                /// = 3.25. A non-positive rate still yields the offset, since the raw value is
                /// clamped to 0 first.
                /// </summary>
                private static float
                    _getValue(ComponentPD    cmp)
                {
                    float
                        avgRateOfChange = _getRawValue(cmp);

                    // Gain scales the raw rate and offset is added, as GetComponentValue adds
                    // calItem.B, which RemapCalInfo sets from this offset.
                    return avgRateOfChange * cmp.gain.Value + cmp.offset.Value;
                }

                /// <summary>
                /// Returns the three tick/value pairs as text, zero first, then start, then end,
                /// sized by objids so each entry lines up with the ObjectID at the same index.
                /// </summary>
                private static string[] _getRawData(ComponentPD cmp)
                {
                    string[]    
                        items   = new string[objids.Length];

                    items[0] = cmp.zeroTm.Text;
                    items[1] = cmp.zeroVl.Text;
                    
                    items[2] = cmp.startTm.Text;
                    items[3] = cmp.startVl.Text;
                    
                    items[4] = cmp.endTm.Text;
                    items[5] = cmp.endVl.Text;

                    return items;
                }
                #endregion

                /// <summary>
                /// ObjectIDs of the _getRawData entries in the same order: ticks then value for
                /// zero (357, 356), start (359, 358) and end (361, 360).
                /// </summary>
                private static int[]
                    objids  = { 357, 356, 359, 358, 361, 360 };
            }

            /// <summary>
            /// One analysis result: a header of timing, stream and run fields followed by 20
            /// fixed-size component slots, of which the first numComponent are read through Items.
            /// </summary>
            public class Record : DeviceObject, IPACAnalysisResult
            {
                /// <summary>
                /// Position of the normalization event
                /// in the legacy 'normalizationRunEvent' DTByte
                /// </summary>
                internal const byte    NORM_FLAG  = 0x80;

                /// <summary>
                /// Position of the event enumerator
                /// in the legacy 'normalizationRunEvent' DTByte
                /// </summary>
                internal const byte EVENT_MASK = 0x7f;

                /// <summary>
                /// Size of subobject for reading/initializing purposes.
                /// </summary>
                internal new const int Sz = 816;

                /// <summary>
                /// Header size in bytes; the per-slot size SzCmp is used by CreateCompatible and
                /// Write to place and pad the component slots.
                /// </summary>
                internal const int SzHeader = 16;

                #region POD members

                /// <summary>
                /// Only fields carrying an ObjectID are tagged for object lookup; elapsedTicks15Hz,
                /// tsFrac, analysisID, slotID, normflagEvent and numComponent are reached only
                /// through this class's own properties and methods.
                /// </summary>
                [ObjectID(192)]
                private DTTimestamp timestamp;
                [ObjectID(193)]
                private DTAnalysisTicks scheduledTicks15Hz;
                /// <summary>
                /// Elapsed run time in ticks; EndedAt and TotalTicks both derive from it, while the
                /// Initialize overloads that take IAnalysisResult or raw values set
                /// scheduledTicks15Hz instead.
                /// </summary>
                private DTAnalysisTicks elapsedTicks15Hz;
                private DTByte tsFrac;

                private DTByte analysisID;
                [ObjectID(189)]
                private DTByte streamID;
                private DTByte slotID;

                [ObjectID(190)]
                private DTByte runMaximum;
                [ObjectID(191)]
                private DTByte runIndex;
                /// <summary>
                /// Packs the normalization flag in bit 7 (NORM_FLAG) and the run event in bits 0 to
                /// 6 (EVENT_MASK).
                /// </summary>
                private DTByte normflagEvent;

                private DTByte numComponent;

                #endregion

                /// <summary>
                /// Capacity is 20 slots, matching the fixed 20-iteration loop in Read and the
                /// padding loop in Write.
                /// </summary>
                [ObjectID(196)]
                [DeviceArray(typeof(Component), 20, false, true, false)]
                private DTArray<IAnalysisResultItem>    items;

                /// <summary>
                /// Raw packed timestamp, as opposed to the DateTime that StartedAt converts it to.
                /// </summary>
                public uint Timestamp
                {
                    get { return timestamp.RawValue; }
                }

                public byte TSFrac
                {
                    get { return tsFrac.Value; }
                }

                #region IAnalysisResult Members

                public DateTime StartedAt
                {
                    get
                    {
                        return timestamp.Value;
                    }
                    set
                    {
                        timestamp.Value = value;
                    }
                }

                /// <summary>
                /// The end time is the start timestamp advanced by the elapsed tick count through
                /// DTTimestamp.DeltaTime.
                /// </summary>
                public DateTime EndedAt
                {
                    get
                    {
                        return timestamp.DeltaTime(elapsedTicks15Hz);
                    }
                }

                /// <summary>
                /// Reads as 0 and discards writes; this record stores no build ID.
                /// </summary>
                public byte StreamBuildID { get { return 0; } set { } }
                public byte StreamID { get { return streamID.Value; } set { streamID.Value = value; } }
                public byte SlotID { get { return slotID.Value; } }
                public byte TotalRuns { get { return runMaximum.Value; } set { runMaximum.Value = value; } }
                public byte RunIndex { get { return runIndex.Value; } set { runIndex.Value = value; } }

                /// <summary>
                /// Example: with a stored byte of 0x85, the getter returns 0x05; setting 3 first
                /// clears to 0x80 and then gives 0x83, so the normalization flag survives.
                /// </summary>
                public byte RunEvent
                {
                    get { return (byte)(normflagEvent.Value & EVENT_MASK); }
                    set
                    {
                        normflagEvent.Value &= NORM_FLAG;
                        normflagEvent.Value |= value;
                    }
                }

                public DTAnalysisTicks TotalTicks
                {
                    get { return elapsedTicks15Hz; }
                }

                /// <summary>
                /// Every non-null item appends its own events to one shared list, with the filtered
                /// flag passed through unchanged.
                /// </summary>
                public List<ITimedEvent> PublishEvents(bool filtered)
                {
                    List<ITimedEvent>
                        rslt    = new List<ITimedEvent>();

                    for (int i = 0; i < items.Length; ++i)
                        if (items[i] != null)
                            items[i].PublishEvents(rslt, filtered);

                    return rslt;
                }

                /// <summary>
                /// The local list shadows the items field, so the loop reaches the array through
                /// this.items.
                /// </summary>
                public string[] GetInfo(int minTimeIndex, int maxTimeIndex)
                {
                    List<string>
                        items   = new List<string>();

                    for (int i = 0; i < this.items.Length; ++i)
                    {
                        if (this.items[i] != null)
                            this.items[i].GetInfoAtTime(items, minTimeIndex, maxTimeIndex);
                    }

                    // Returns null rather than an empty array when no item adds a line.
                    return items.Count > 0 ? items.ToArray() : null;
                }

                public bool IsValid { get { return true; } }

                #endregion

                #region IPACAnalysisResult Members

                /// <summary>
                /// Returns the first numComponent slots in order; the count comes from the header
                /// byte, not from how many items are actually held.
                /// </summary>
                public IAnalysisResultItem[] Items
                {
                    get
                    {
                        List<IAnalysisResultItem>
                            items   = new List<IAnalysisResultItem>();
                        for (byte i = 0; i < numComponent.Value; ++i)
                            items.Add(this.items[i]);
                        return items.ToArray();
                    }
                }

                // Clients of IAnalysisResult.Apend expect objects of the same kind
                // as other results in array.
                // Use factory method pattern to comply.

                public IAnalysisResultItem CreateCompatible(
                    edbSensorClass      sCls,
                    int                 sensorID,
                    IMoleComponentCalItem iCalItem
                )
                {
                    // Create item registered by DeviceArray attribute.

                    byte
                        scls    = _createSensorClassAndID(sCls, sensorID);

                    // Picks the item type from the sensor class: H2S gives ComponentPD,
                    // Application and TCD get their own types, and all other classes get the plain
                    // Component.
                    IAnalysisResultItem
                        item    = null;

                    // The new item is placed after those already held, for example with 3 items it
                    // goes at index 3 and byte offset 3 * SzCmp.
                    uint
                        ofs     = (uint)(SzCmp * items.Count);

                    switch (sCls)
                    {
                    case edbSensorClass.Application:    item = new ComponentApp((IDeviceObject)this, -1, ofs, items.Count, scls, iCalItem);  break;
                    case edbSensorClass.TCD:            item = new ComponentTCD((IDeviceObject)this, -1, ofs, items.Count, scls, iCalItem);  break;
                    case edbSensorClass.H2S:            item = new ComponentPD ((IDeviceObject)this, -1, ofs, items.Count, scls, iCalItem);  break;
                    default:                            item = new Component   ((IDeviceObject)this, -1, ofs, items.Count, scls, iCalItem);  break;
                    }

                    // Registers the item in the array so that Items, GetInfo and Write see it.
                    if (item != null)
                        // Add it to managed collection.
                        items.AddItem(item);

                    return item;
                }

                #endregion

                /// <summary>
                /// Sets the packed start time directly, without going through the DateTime
                /// conversion used by StartedAt.
                /// </summary>
                public void SetStartTime(uint timestamp)
                {
                    this.timestamp.RawValue = timestamp;
                }

                #region IAnalysisReport Members

                /// <summary>
                /// Returns the analysisID header byte, which every Initialize overload fills from
                /// the source's calibration table ID or analysis ID.
                /// </summary>
                public byte CalibrationTableID
                {
                    get
                    {
                        return analysisID.Value;
                    }
                }

                #endregion

                #region IAnalysisResults Members

                public TDeviceArray<IAnalysisResultItem> Array { get { return items; } }

                #endregion

                #region Custom Methods

                /// <summary>
                /// When iRes is another Record, copies every header field byte for byte; otherwise
                /// copies only what the interface exposes, leaving elapsed ticks, tsFrac, slot ID
                /// and the flag/event byte unchanged. Items are not copied in either case.
                /// </summary>
                public void Initialize(IAnalysisResult iRes)
                {
                    Record
                        rec = iRes as Record;
                    if (rec != null)
                    {
                        timestamp.Value          = rec.timestamp.Value;
                        scheduledTicks15Hz.Value = rec.scheduledTicks15Hz.Value;
                        elapsedTicks15Hz.Value   = rec.elapsedTicks15Hz.Value;
                        tsFrac.Value             = rec.tsFrac.Value;
                        analysisID.Value         = rec.analysisID.Value;
                        streamID.Value           = rec.streamID.Value;
                        slotID.Value             = rec.slotID.Value;
                        runMaximum.Value         = rec.runMaximum.Value;
                        runIndex.Value           = rec.runIndex.Value;
                        normflagEvent.Value      = rec.normflagEvent.Value;
                    }
                    else
                    {
                        timestamp.Value          = iRes.StartedAt;
                        analysisID.Value         = iRes.CalibrationTableID;
                        streamID.Value           = iRes.StreamID;
                        runMaximum.Value         = iRes.TotalRuns;
                        runIndex.Value           = iRes.RunIndex;
                        scheduledTicks15Hz.Value = iRes.TotalTicks.Value;
                    }
                }

                /// <summary>
                /// Chooses runtime 1 for slot 0 and runtime 2 for any other slot, so slotID must
                /// already be set. Input that is not ICoreResultsE leaves the record unchanged.
                /// </summary>
                public void Initialize(ICoreResults iRes)
                {
                    ICoreResultsE
                        iCore   = iRes as ICoreResultsE;

                    if (iCore != null)
                    {
                        timestamp.RawValue      = iCore.Timestamp;

                        IAnalysisRuntime
                            iAnaRuntime = slotID.Value == 0
                                        ? iCore.AnalysisRuntime1
                                        : iCore.AnalysisRuntime2;

                        CoreResults.AnalysisStats
                            iStats  = iAnaRuntime as CoreResults.AnalysisStats;

                        scheduledTicks15Hz.Value = iStats.TotalTicks.Value;
                        elapsedTicks15Hz.Value  = iStats.Elapsed.Value;
                        analysisID.Value        = iStats.AnalysisID;
                        streamID.Value          = iStats.StreamID;
                        runMaximum.Value        = iStats.TargetRunCount;
                        runIndex.Value          = iStats.CurrentRunCount;
                    }
                }

                /// <summary>
                /// Fills the header from plain values; ticks goes to the scheduled count, and
                /// elapsed ticks and the flag/event byte are left as they were.
                /// </summary>
                public void Initialize(uint startAt, byte calTblID, byte strID, byte totRuns, byte runIdx, ushort ticks)
                {
                    timestamp.RawValue = startAt;
                    analysisID.Value = calTblID;
                    streamID.Value = strID;
                    runMaximum.Value = totRuns;
                    runIndex.Value = runIdx;
                    scheduledTicks15Hz.Value = ticks;
                }

                #endregion

                #region IDeviceObject Members

                /// <summary>
                /// Clears the component array at construction, so a new record starts with no
                /// items.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    :base(pIObj, objId, ofs, idx, fi)
                {
                    items.Wipe();
                }

                /// <summary>
                /// Reads the header children generically; the 20 component slots are then parsed by
                /// hand, one class byte at a time.
                /// </summary>
                public override void Read(Stream stream)
                {
                    for (int i = 0; i < children.Length - 1; ++i)
                    {
                        children[i].Read(stream);
                    }

                    // Clears items first, so reading the same record twice does not add items to
                    // those from an earlier read.
                    items.Wipe();

                    for (int idx = 0; idx < 20; ++idx)
                    {
                        byte
                            sCls    = (byte)stream.ReadByte();
                        // A class byte of 0xff marks an empty slot, as written by Write's padding;
                        // the Seek then skips the other 39 bytes, making each empty slot 40 bytes.
                        if (sCls != 0xff)
                        {
                            IAnalysisResultItem
                                item    = null;

                            // Standard, H2O, CO2 and O2 all map to the plain Component; a class
                            // not listed here produces no item.
                            switch (_convertSensorClassAndIDToClass(sCls))
                            {
                                case edbSensorClass.Standard: case edbSensorClass.H2O: case edbSensorClass.CO2: case edbSensorClass.O2:
                                    item = new Component(this, sCls, stream);
                                    break;
                                case edbSensorClass.Application:
                                    item = new ComponentApp(this, sCls, stream);
                                    break;
                                case edbSensorClass.TCD:
                                    item = new ComponentTCD(this, sCls, stream);
                                    break;
                                case edbSensorClass.H2S:
                                    item = new ComponentPD(this, sCls, stream);
                                    break;
                            }

                            if (item != null)
                                items.AddItem(item);
                        }
                        else
                            stream.Seek(39, SeekOrigin.Current);
                    }

                    // Runs Validate once all slots have been read.
                    Validate();
                }

                /// <summary>
                /// Writes the header children, then each held item, then fills every remaining slot
                /// up to capacity with SzCmp bytes of 0xff, which Read treats as empty.
                /// </summary>
                public override void Write(Stream stream)
                {
                    int i;
                    for (i = 0; i < children.Length - 1; ++i)
                    {
                        children[i].Write(stream);
                    }

                    for (i = 0; i < items.Count; ++i)
                        items[i].Write(stream);

                    // i carries on from the count of written items; for example, with 3 items,
                    // slots 3 to 19 are padded.
                    for (; i < items.Length; ++i)
                    {
                        // Don't bother to write nothing.

                        for (int j = 0; j < SzCmp; j++)
                            stream.WriteByte(0xff);
                    }
                }

                #endregion
            }
        }

        #endregion

        #region Sim2251__

        /// <summary>
        /// Register-mapped results section: component index tables, stream and cycle timing,
        /// per-stream flags, 16 mole-percent and 16 GPM or weight-percent values, heating values
        /// and last-calibration figures, each tagged with an ObjectID.
        /// </summary>
        private class Sim2251 : DeviceSection
        {
            /// <summary>
            /// Section size in bytes for this results block.
            /// </summary>
            internal new const int Sz = 268;

            #region POD Members

            /// <summary>
            /// Entries use DTCompIndex, so each index is shown as "Component Index # n".
            /// </summary>
            [ObjectID(651)]
            [DeviceArray(typeof(DTCompIndex), 16, false, false, false)]
            private DTArray<DTByte> componentIndexes1;     //  Array of Indexes, 16 bytes total
            [ObjectID(652)]
            [DeviceArray(typeof(DTCompIndex), 16, false, false, false)]
            private DTArray<DTByte> componentIndexes2;     //  Array of Indexes, 16 bytes total

            [ObjectID(695)]
            private DTUInt16 analysisTime30Hz;           // 30S gas cycle time in minutes
                                                    // Also used for STDI 30S-300 analysis time

            // Stream Information

            [ObjectID(696)]
            private DTUInt16 streamMask;           // 1's for valid streams

            [ObjectID(707)]
            private DTByte currentStream;         // stream currently being analyzed

            [ObjectID(702)]
            private DTByte currentMonth;          // most recent analysis time
            [ObjectID(703)]
            private DTByte currentDay;
            [ObjectID(704)]
            private DTByte currentYear;
            [ObjectID(705)]
            private DTByte currentHour;
            [ObjectID(706)]
            private DTByte currentMinute;

            [ObjectID(697)]
            private DTByte cycleStartMonth;       // cycle start time
            [ObjectID(698)]
            private DTByte cycleStartDay;
            [ObjectID(699)]
            private DTByte cycleStartYear;
            [ObjectID(700)]
            private DTByte cycleStartHour;
            [ObjectID(701)]
            private DTByte cycleStartMinute;

            [ObjectID(657)]
            private DTByte calAnalysisFlag;                // 0 = Analysis, else = Cal

            [ObjectID(664)]
            private DTUInt16 flags1;                       // Bits represent stream specific activity
            [ObjectID(664)]
            private DTUInt16 flags2;                       // Bits represent stream specific activity

            [ObjectID(665)]
            private DTUInt16 stream1FlagsLo;
            [ObjectID(667)]
            private DTUInt16 stream1FlagsHi;
            [ObjectID(668)]
            private DTUInt16 stream2FlagsLo;
            [ObjectID(669)]
            private DTUInt16 stream2FlagsHI;
            [ObjectID(670)]
            private DTUInt16 stream3FlagsLo;
            [ObjectID(671)]
            private DTUInt16 stream3FlagsHI;
            [ObjectID(672)]
            private DTUInt16 stream4FlagsLo;
            [ObjectID(673)]
            private DTUInt16 stream4FlagsHI;
            [ObjectID(674)]
            private DTUInt16 stream5FlagsLo;
            [ObjectID(675)]
            private DTUInt16 stream5FlagsHI;

            // Analysis Results

            [ObjectID(677)]
            private DTUInt16 cycleTime30Hz;                // Analysis or Double Order PCG output rate
            [ObjectID(678)]
            private DTUInt16 calibrationCycleTime30Hz;     // Cal cycle time, in minutes

            /// <summary>
            /// Each DTSingles block holds 16 floats, as its FieldSize attribute states; the
            /// constructor gives each entry a numbered display name.
            /// </summary>
            [ObjectID(560)]
            [FieldSize(sizeof(float), 16)]
            private DTSingles molePercent;     // 0.0 for unrecognized

            [ObjectID(645)]
            [FieldSize(sizeof(float), 16)]
            private DTSingles gpmOrWeightPrct; // 0.0 for unrecognized

            [ObjectID(679)]
            private DTSingle btuDry;                   // NEW btu saturated must = btu_dry * pressure ambient correction!
            [ObjectID(680)]
            private DTSingle btuSaturated;             // so to get NEW saturated formula, do..
            [ObjectID(681)]
            private DTSingle specificGravity;          // NEW btu_sat = btu_dry * e417.160(p) / 29.92 For AGA-8 or AGA-3
            [ObjectID(682)]
            private DTSingle compressibility;          // NEW Z-AGA-8

            [ObjectID(291)]
            private DTSingle wobbe;
            [ObjectID(298)]
            private DTSingle totalUnnormalizedMolePrct;
            [ObjectID(296)]
            private DTSingle totalGPM;

            // Last Cal Info

            [ObjectID(683)]
            private DTSingle actualBtu;                   // NEW btu saturated must = btu_dry * pressure ambient correction!
            [ObjectID(684)]
            private DTSingle actualBtuLastCal;            // so to get NEW saturated formula, do..
            [ObjectID(685)]
            private DTSingle btuDryLastCal;               // NEW btu_sat = btu_dry * e417.160(p) / 29.92 For AGA-8 or AGA-3
            [ObjectID(686)]
            private DTSingle btuSatLastCal;
            [ObjectID(687)]
            private DTSingle wobbeLastCal;
            [ObjectID(688)]
            private DTSingle relativeDensityLastCal;
            [ObjectID(689)]
            private DTSingle zLastCal;
            [ObjectID(690)]
            private DTSingle totalGPMLastCal;
            [ObjectID(691)]
            private DTSingle totalUnnormLastCal;

            #endregion

            #region IDeviceObject Members

            /// <summary>
            /// Names the first MAX_DISCRETE_INPUT entries of both float arrays, for example entry 0
            /// becomes "&lt;label&gt; # 1", with the label taken from Language.Name(560) or
            /// Language.Name(645).
            /// </summary>
            public Sim2251(IDeviceApplication pIApp)
                : base(pIApp, 692, SectionCode.Results_Sim2251, 40, 0)
            {
                IDeviceObject[]
                    moleItems   = molePercent.GetActiveChildren();
                IDeviceObject[]
                    gpmItems    = gpmOrWeightPrct.GetActiveChildren();
                // Assumes MAX_DISCRETE_INPUT is at most the number of active children in each
                // array, since both arrays are indexed by i.
                for (int i = 0; i < MAX_DISCRETE_INPUT; ++i)
                {
                    ((Mibedor.ICE.Types.Classes.DTSingle)moleItems[i]).SetName(
                        string.Format("{0} # {1}", Language.Name(560), i + 1));
                
                    ((Mibedor.ICE.Types.Classes.DTSingle)gpmItems[i]).SetName(
                        string.Format("{0} # {1}", Language.Name(645), i + 1));
                }
            }

            #endregion
            #region DeviceObject override Methods

            /// <summary>
            /// Adds nothing to the base behavior; it only forwards to base.GetActiveChildren.
            /// </summary>
            public override IDeviceObject[] GetActiveChildren()
            {
                    return base.GetActiveChildren();
            }

            /// <summary>
            /// Byte that shows its 1-based position in its name, for example Ordinal 0 is shown as
            /// "Component Index # 1".
            /// </summary>
            class DTCompIndex : DTByte
            {
                public DTCompIndex(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
                    :base(pIObj, id, offset, index, fi)
                { }

                public override string ObjectName
                {
                    get
                    {
                        return string.Format("Component Index # {0}", Ordinal + 1);
                    }
                }
            }

            #endregion
        }
        #endregion

        #region ArchivedAnalysisData

        public partial class ArchivedAnalysisData : DeviceSection
        {
            private partial class adcRec : IADCRecord
            {
                #region IADCRecord Members

                /// <summary>
                /// Of the record's values, only Timestamp, ADCIndex and the two 32-bit channels are
                /// stored; flags and every 16- and 14-bit channel read as 0.
                /// </summary>
                public uint Timestamp
                {
                    get { return timestamp; }
                }

                public byte ADCIndex
                {
                    get { return adcIndex; }
                }

                public byte Flags
                {
                    get { return 0; }
                }

                public int ADC32_1
                {
                    get { return adc32_1; }
                }

                public int ADC32_2
                {
                    get { return adc32_2; }
                }

                public ushort ADC16
                {
                    get { return 0; }
                }

                public ushort ADC14_1
                {
                    get { return 0; }
                }

                public ushort ADC14_2
                {
                    get { return 0; }
                }

                public ushort ADC14_3
                {
                    get { return 0; }
                }

                public ushort ADC14_4
                {
                    get { return 0; }
                }

                public ushort Dis
                {
                    get { return 0; }
                }

                /// <summary>
                /// Index 0 and 1 return the two stored channels; every other index, including
                /// negative ones, returns 0.
                /// </summary>
                public int this[int index]
                {
                    get
                    {
                        switch (index)
                        {
                            case 0: return adc32_1;
                            case 1: return adc32_2;
                            case 2: return 0;
                            case 3: return 0;
                            case 4: return 0;
                            case 5: return 0;
                            case 6: return 0;
                            default: return 0;
                        }
                    }
                }

                #endregion

                /// <summary>
                /// Set once through the constructor DecodeSamples calls: the results timestamp, the
                /// sample's running index and the two decoded samples.
                /// </summary>
                uint    timestamp;
                byte    adcIndex;
                int     adc32_1, adc32_2;
            }

            /// <summary>
            /// This section has no fixed size of its own.
            /// </summary>
            private new const int Sz = 0;


            /// <summary>
            /// Report built in the constructor; Read fills its results, timed events and
            /// calibration table.
            /// </summary>
            private AnalysisReportGroup
                rpt;

            /// <summary>
            /// Allocated with sampleCount entries; that length caps how many records DecodeSamples
            /// accepts, and DecodeSamples then replaces the array with only the records it decoded.
            /// </summary>
            private Hybrid.ArchivedAnalysisData.adcRec[]
                data;

            /// <summary>
            /// Relies on array covariance to expose the adcRec array as IADCRecord[] without
            /// copying it.
            /// </summary>
            public IADCRecord[] Data { get { IADCRecord[] a = data; return a; } }
            public AnalysisReportGroup Report { get { return rpt; } }

            /// <summary>
            /// Returns the first child, which is the record set up in the constructor, or null if
            /// that child is not an IHybridAnalysis.
            /// </summary>
            public IHybridAnalysis Configuration
            {
                get
                {
                    return this.children[0] as IHybridAnalysis;
                }
            }

            /// <summary>
            /// Reads from the start of the stream: first the result record, then a 16-bit count of
            /// timed events, then that many events. It then links the archived calibration table
            /// from the application.
            /// </summary>
            public override void Read(Stream stream)
            {
                // Wraps the reads in an update bracket that ends with CancelAppUpdate.
                App.BeginAppUpdate();

                stream.Seek(0, SeekOrigin.Begin);

                rpt.Results.Read(stream);

                // Time Event Count
                ushort
                    cnt = Serialization.ReadUInt16(stream);

                (rpt.TimedEventTable as Hybrid.TimedEvents).Read(stream, cnt);

                rpt.CalibrationTable = App[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTable;

                App.CancelAppUpdate();
            }

            /// <summary>
            /// Rewinds, then reads pairs of samples until the stream ends, the data capacity is
            /// reached, or readSample returns a negative value. Every 42 pairs, a 4-byte header is
            /// skipped before the next pair.
            /// </summary>
            public void DecodeSamples(Stream stream)
            {
                int
                    samplesRead     = 0
                ,   validCount      = 0
                ,   byteRun         = 0;

                stream.Seek(0, SeekOrigin.Begin);

                List<Hybrid.ArchivedAnalysisData.adcRec>
                    cache           = new List<Hybrid.ArchivedAnalysisData.adcRec>();

                // For example, with sampleCount 100, decoding stops after 100 pairs even if the
                // stream holds more.
                while (stream.Position < stream.Length && validCount < data.Length)
                {
                    // byteRun counts sample pairs, not bytes: pairs 0 to 41 are read back to back,
                    // and the 4-byte skip comes just before pair 42. No skip happens at the start
                    // of the stream.
                    if (byteRun >= 42)
                    {
                        // ADC header is 4-bytes long
                        byteRun = 0;
                        stream.Seek(sizeof(uint), SeekOrigin.Current);
                    }

                    // 24-bit signed int
                    int
                        sample1 = readSample(stream)
                    ,   sample2 = readSample(stream);

                    // A negative sample ends decoding; the pair is dropped and records already
                    // decoded are kept.
                    if (sample1 < 0 || sample2 < 0)
                        break;

                    if (samplesRead >= 0)
                    {
                        // Every record carries the timestamp of the results read by Read, plus its
                        // own position as its ADC index.
                        cache.Add(new Hybrid.ArchivedAnalysisData.adcRec(rpt.Results.Timestamp, (uint)validCount, sample1, sample2));
                        ++validCount;
                    }

                    ++samplesRead;
                    ++byteRun;
                }

                // The stored array may be shorter than sampleCount when the stream ends early or a
                // negative sample stops the loop.
                data = cache.ToArray();
            }

            /// <summary>
            /// sampleCount sets the largest number of records DecodeSamples can store.
            /// </summary>
            public ArchivedAnalysisData(IDeviceApplication pIApp, int sampleCount)
                : base(pIApp, -1, SectionCode.Blackbox, 75, 0)
            {
                this.data = new Hybrid.ArchivedAnalysisData.adcRec[sampleCount];
                this.rpt = new AnalysisReportGroup(pIApp, this);

                // The single child is an Analyses.Record, which Configuration returns as
                // IHybridAnalysis.
                this.children = new IDeviceObject[] { new Analyses.Record(this, -1, 0, -1, null) };
            }
        }

        #endregion
    }
}
