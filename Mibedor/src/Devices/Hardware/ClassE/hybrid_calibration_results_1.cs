/*
 * Defines the record layout for a calibration results section. Each Record holds a header and 20
 * item slots, loads them from a stream, and links each valid item to its archived calibration
 * entry, so that the item can report a pivot and produce a row of formatted raw data. Items are
 * filled either by comparing two calibration table entries or by copying another item.
 * GetRawDataHeaders and PublishRawData give matching 5-column rows for the standard sensor classes
 * and 8-column rows for TCD, and RecordRItemSort orders items by their new ticks.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;


namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        partial class CalibrationResults1 : DeviceSection, IHybridCalibrationResults
        {
            /// <summary>
            /// One calibration result: a timestamp, event code, type, flag bits and run counters,
            /// followed by an array of per-component items, with the cycle length held in
            /// totalTicks.
            /// </summary>
            private class Record : DeviceObject, ICalibrationResult
            {
                internal const int			SzHeader        = 12;
                /// <summary>
                /// 12 header bytes plus 20 items of RItem.Sz bytes: 12 + 20 × 20 = 412, which
                /// equals Sz.
                /// </summary>
                internal const int			Sz				= 412;

                private DTTimestamp         timestamp;
                private DTByte              eventCode;
                private DTEnum<edbCalibrationType> calType;
                /// <summary>
                /// Bit 0 is read as Pass and bit 2 as IsFinal. The final-record constructor sets
                /// both.
                /// </summary>
                private DTBits<byte>        calFlags;
                private DTByte              failCount;
                private DTByte              runIndex;
                private DTByte              runMaximum;
                private DTByte              analysisID;
                private DTByte              streamID;

                [ObjectID(245)]
                [DeviceArray(typeof(RItem), 20, false, true)]
                private DTArray<IAnalysisResultItem> items;

                public bool                 IsFinal         { get { return calFlags[2]; } }

                public bool                 Pass            { get { return calFlags[0]; } }

                public uint                 EventCode       { get { return eventCode.Value; } }

                public uint                 Timestamp       { get { return timestamp.RawValue; } }

                public byte                 TSFrac          { get { return 0; } }

                public DateTime             StartedAt       { get { return timestamp.Value; } }

                public DateTime             EndedAt         { get { return timestamp.DeltaTime(DTAnalysisTicks15.TicksToSeconds(totalTicks)); } }

                public byte                 CalibrationTableID 
                                                            { get { return 0; } }

                public byte                 StreamID        { get { return streamID.Value; } }

                public byte                 TotalRuns       { get { return runMaximum.Value; } }

                public byte                 RunIndex        { get { return runIndex.Value; } }

                public byte                 RunEvent        { get { return eventCode.Value; } }

                /// <summary>
                /// Reverses the × 15 applied in the final-record constructor. For a span of 1000 to
                /// 1060, totalTicks is 900 and this gives 60.
                /// </summary>
                public uint                 CycleSeconds    { get { return totalTicks / 15; } }

                public bool                 IsValid         { get { return timestamp.IsValid; } }

                public TDeviceArray<IAnalysisResultItem> Array
                                                            { get { return items; } }

                private uint                totalTicks      = 0;

                /// <summary>
                /// Only restamps the timestamp with the current time when the array is non-empty.
                /// The parameter hides the items field, so the record's items are not touched.
                /// </summary>
                public void GenerateResult(CalTableItemChangeRecord[] items)
                {
                    if (items != null && items.Length != 0)
                    {
                        timestamp.Translate(DateTime.Now);
                    }
                }

                public List<ITimedEvent> PublishEvents()
                {
                    return null;
                }

                public string [] GetInfo(int minIndex, int maxIndex)
                {
                    throw new NotImplementedException();
                }

                public void SetStartTime(uint timestamp)
                {
                    throw new NotImplementedException();
                }

                public void Initialize(IAnalysisResult iRes)
                {
                    throw new NotImplementedException();
                }

                public void Initialize(ICoreResults iRes)
                {
                    throw new NotImplementedException();
                }

                public void Initialize(uint startAt, byte calTblID, byte strID, byte totRuns, byte runIdx, ushort ticks)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Builds a comparison record dated now, with the gain-factor type, run index and
                /// run maximum of 1, and one item per entry of currentTable. desiredTable needs at
                /// least that many entries, paired by index.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, IMoleComponentCalTable currentTable, IMoleComponentCalTable desiredTable)
                    : base(pIObj, objId, ofs, -1, null)
                {
                    timestamp.Translate(DateTime.Now);
                    eventCode.Value = 0;
                    calType.Value = edbCalibrationType.GainFactor;
                    failCount.Value = 0;
                    runIndex.Value = runMaximum.Value = 1;
                    // Empties the array so that Add appends from slot 0.
                    items.Clear();
                    int nCnt = currentTable.Array.Count;
                    for (int ll = 0; ll < nCnt; ll++)
                    {
                        var baseItem = currentTable.Array[ll];
                        var cmpItem = desiredTable.Array[ll];
                        RItem record = (RItem)items.Add();
                        record.Compare(baseItem, cmpItem);
                    }
                }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                /// <summary>
                /// Clones the position and header of refRecord, sets the time span, marks the
                /// record final and records didPass, then copies list into its own item slots. list
                /// must hold at least items.Length entries.
                /// </summary>
                public Record(Record refRecord, uint startTs, uint endTs, bool didPass, List<RItem> list)
                    : base(refRecord.Parent, refRecord.ObjectID, refRecord.ByteOffset, refRecord.Ordinal, null)
                {
                    // (1060 − 1000) × 15 = 900 when startTs is 1000 and endTs is 1060. endTs below
                    // startTs wraps the uint subtraction.
                    totalTicks = (endTs - startTs) * 15;
                    timestamp.Translate(startTs);
                    eventCode.Value = refRecord.eventCode.Value;
                    calType = refRecord.calType;
                    int sz = Math.Min(calFlags.BitSize, refRecord.BitSize);
                    for (int ii = 0; ii < sz; ii++)
                        calFlags[ii] = refRecord.calFlags[ii];
                    // Set after the copy loop so that these bits override the copied ones.
                    calFlags[2] = true;
                    calFlags[0] = didPass;
                    failCount.Value = refRecord.failCount.Value;
                    runIndex.Value = refRecord.runIndex.Value;
                    runMaximum.Value = refRecord.runMaximum.Value;
                    analysisID.Value = refRecord.analysisID.Value;
                    streamID.Value = refRecord.streamID.Value;

                    for (int jj = 0; jj < items.Length; jj++)
                        ((RItem)items.GetAbsItem(jj)).Assimilate(list[jj]);
                }

                /// <summary>
                /// Reads every slot, then links the valid items to the archived calibration table
                /// and takes the cycle ticks from the analysis that analysisID selects.
                /// </summary>
                public override void Read(System.IO.Stream stream)
                {
                    // Opens all slots so that the base read fills all 20 items, whatever Count
                    // held before.
                    items.Count = items.Length;
                    base.Read(stream);
                    // Count stays 0 unless the analysis branch below runs.
                    items.Count = 0;
                    if (analysisID.Value < 10)
                    {
                        IHybridAnalyses analyses = App[SectionCode.Setup_Analyses] as IHybridAnalyses;
                        totalTicks = analyses.Array[analysisID.Value].CycleTicks;
                        ComponentCalibrations1 rTable = App[SectionCode.Archive_Calibration_Tables] as ComponentCalibrations1;
                        int cnt = 0;
                        for (int ii = 0; ii < items.Length; ii++)
                        {
                            var item = items.GetAbsItem(ii) as RItem;
                            // Items take the record's type, since the item layout has no field for
                            // it.
                            item.CalibrationType = calType.Value;
                            if (item.IsValid)
                            {
                                // Only valid items are linked. Items without a link give PivotID
                                // -1 and return null from PublishRawData.
                                item.SetCalRecord(rTable.GetAbsItem(item.CalibrationTableItemID));
                                cnt++;
                            }
                        }
                        items.Count = cnt;     // high-watermark here is cnt
                    }
                }

                public override string ToString()
                {
                    // Adds 1 so that ordinal 0 shows as #1.
                    return string.Format("{0} #{1}", Language.Name(ObjectID, App), Ordinal + 1);
                }

                internal class RItem : DeviceObject, ICalibrationResultItem
                {
                    /// <summary>
                    /// Bytes per item, counted 20 times in Record.Sz.
                    /// </summary>
                    internal const int Sz = 20;

                    private DTEnum<edbCalibrationError> errorCode;
                    private DTByte      calTableID;
                    private DTEnum<edbSensorClass>
                                        sensorClass;
                    private DTByte      inputChannelID;
                    private DTSingle    calStandard;
                    private DTSingle    oldValue;
                    private DTSingle    newValue;
                    private DTAnalysisTicks15 oldTm;
                    private DTAnalysisTicks15 newTm;

                    public RItem(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }

                    /// <summary>
                    /// Copies refItem, then replaces its new value and new ticks. It is created
                    /// with object id -1 and offset 0, not at refItem's position.
                    /// </summary>
                    public RItem(RItem refItem, float newRF, ushort newRT)
                        : base(refItem.Parent, -1, 0, -1, null)
                    {
                        Assimilate(refItem);
                        newValue.Value = newRF;
                        newTm.Value = newRT;
                    }

                    object      myCalRecord     = null;
                    edbCalibrationType cType = edbCalibrationType.GainFactor;

                    /// <summary>
                    /// Fills the item from two entries at the same table index. The id, sensor
                    /// class, channel, span and old factor come from baseItem, and the new factor
                    /// comes from cmpItem. The error code is reset to none.
                    /// </summary>
                    public void Compare(IMoleComponentCalItem baseItem, IMoleComponentCalItem cmpItem)
                    {
                        errorCode.Value = edbCalibrationError.None;
                        calTableID.Value = (byte)baseItem.Ordinal;
                        sensorClass.Value = baseItem.SensorClass;
                        inputChannelID.Value = baseItem.SensorIndex;
                        calStandard.Value = baseItem.Span;
                        // The factors are narrowed to float to fit the DTSingle fields.
                        oldValue.Value = (float)baseItem.Factor;
                        newValue.Value = (float)cmpItem.Factor;
                        // Ticks stay 0 unless both entries are TCD and both implement the TCD
                        // interface.
                        newTm.Value = oldTm.Value = (ushort)0;
                        if (baseItem.SensorClass == edbSensorClass.TCD &&
                            cmpItem.SensorClass == edbSensorClass.TCD)
                        {
                            IMoleComponentCalItemTCD baseTCD = baseItem as IMoleComponentCalItemTCD;
                            IMoleComponentCalItemTCD cmpTCD = cmpItem as IMoleComponentCalItemTCD;
                            if (baseTCD != null && cmpTCD != null)
                            {
                                oldTm.Value = baseTCD.RetentionTicks;
                                newTm.Value = cmpTCD.RetentionTicks;
                            }
                        }
                    }

                    public void SetCalRecord(IMoleComponentCalItem calRec)
                    {
                        myCalRecord = calRec;
                    }

                    /// <summary>
                    /// Copies all fields except errorCode, so the target keeps its own error code.
                    /// </summary>
                    public void Assimilate(RItem refItem)
                    {
                        myCalRecord         = refItem.myCalRecord;
                        cType               = refItem.cType;
                        calTableID.Value    = refItem.calTableID.Value;
                        sensorClass.Value   = refItem.sensorClass.Value;
                        inputChannelID.Value = refItem.inputChannelID.Value;
                        calStandard.Value   = refItem.calStandard.Value;
                        oldValue.Value      = refItem.oldValue.Value;
                        newValue.Value      = refItem.newValue.Value;
                        oldTm.Value         = refItem.oldTm.Value;
                        newTm.Value         = refItem.newTm.Value;
                    }

                    /// <summary>
                    /// Always reads 0; the setter discards the value.
                    /// </summary>
                    public int              CalibrationTableID
                                                    { get { return 0; } 
                                                      set { ; } }

                    public int              CalibrationTableItemID
                                                    { get { return calTableID.Value; }
                                                      set { calTableID.Translate(value); } }

                    public edbCalibrationType CalibrationType
                                                    { get { return cType; }
                                                      set { cType = value; } }

                    public float            CalStandard
                                                    { get { return calStandard.Value; } }

                    public edbCalibrationError ComponentError
                                                    { get { return errorCode.Value; } }

                    /// <summary>
                    /// Table ids of 64 and above mark an item as not valid: Read skips linking it
                    /// and does not count it.
                    /// </summary>
                    public bool             IsValid { get { return calTableID.Value < 64; } }

                    public DTAnalysisTicks15 
                                            NewTicks { get { return newTm; } }

                    public double           NewValue { get { return newValue.Value; } }

                    public DTAnalysisTicks15 
                                            OldTicks { get { return oldTm; } }

                    public double           OldValue { get { return oldValue.Value; } }

                    /// <summary>
                    /// Gives the pivot of the linked calibration entry, or -1 when no entry is
                    /// linked. The setter discards the value.
                    /// </summary>
                    public int              PivotID { get { return myCalRecord != null ? ((IMoleComponentCalItem)myCalRecord).PivotID : -1; } set { ; } }
                    public edbSensorClass   SensorClass { get { return sensorClass.Value; } }
                    public int              SensorID { get { return inputChannelID.Value; } }

                    /// <summary>
                    /// Ignores calItem and returns the stored standard.
                    /// </summary>
                    public float GetComponentValue(IMoleComponentCalItem calItem)
                    {
                        return calStandard.Value;
                    }

                    public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
                    {
                    }

                    /// <summary>
                    /// Column titles for PublishRawData, selected by the same sensor classes, so
                    /// that each header array has as many entries as the matching data row.
                    /// </summary>
                    public string[] GetRawDataHeaders()
                    {
                        switch (sensorClass.Value)
                        {
                            case edbSensorClass.Standard:
                            case edbSensorClass.Application:
                            case edbSensorClass.H2S:
                            case edbSensorClass.H2O:
                            case edbSensorClass.CO2:
                            case edbSensorClass.O2:
                                return _getStdHeaders();
                            case edbSensorClass.TCD:
                                return _getTcdHeaders();
                            default:
                                break;
                        }
                        // Any other sensor class has no headers, just as PublishRawData gives no
                        // row for it.
                        return null;
                    }

                    public void PublishEvents(List<ITimedEvent> list)
                    {
                    }

                    /// <summary>
                    /// Formats one row of the calibration result. Columns 0 to 4 are the pivot
                    /// name, the standard, the old and new values and the percent deviation; TCD
                    /// rows add old ticks, new ticks and their difference. It returns null when the
                    /// item has no linked calibration entry or its class is not listed.
                    /// </summary>
                    public string[] PublishRawData()
                    {
                        string[] result = null;
                        if (myCalRecord != null)
                        {
                            IMoleComponentCalItem calItem = myCalRecord as IMoleComponentCalItem;
                            // Pivot names are looked up by the PivotID of the linked calibration
                            // entry.
                            IPivotTable pivots = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                            switch (sensorClass.Value)
                            {
                                case edbSensorClass.Standard:
                                case edbSensorClass.Application:
                                case edbSensorClass.H2S:
                                case edbSensorClass.H2O:
                                case edbSensorClass.CO2:
                                case edbSensorClass.O2:
                                    result = new string[5];
                                    result[0] = pivots.Properties[calItem.PivotID].ObjectName;
                                    result[1] = DTSingle.Format(calStandard.Value);
                                    result[2] = DTSingle.Format(oldValue.Value);
                                    result[3] = DTSingle.Format(newValue.Value);
                                    // Deviation relative to the old value, as given by calcDev.
                                    result[4] = DTSingle.Format(calcDev(oldValue.Value, newValue.Value));
                                    break;
                                case edbSensorClass.TCD:
                                    result = new string[8];
                                    result[0] = pivots.Properties[calItem.PivotID].ObjectName;
                                    result[1] = DTSingle.Format(calStandard.Value);
                                    result[2] = DTSingle.Format(oldValue.Value);
                                    result[3] = DTSingle.Format(newValue.Value);
                                    result[4] = DTSingle.Format(calcDev(oldValue.Value, newValue.Value));
                                    result[5] = DTAnalysisTicks15.Format((int)oldTm.Value);
                                    result[6] = DTAnalysisTicks15.Format((int)newTm.Value);
                                    // Absolute tick difference, so the column is the same
                                    // whichever value is larger.
                                    result[7] = DTAnalysisTicks15.Format_ss_ss(Math.Abs(oldTm.Value - newTm.Value));
                                    break;
                            }
                        }
                        return result;
                    }

                    /// <summary>
                    /// Percent change relative to v1. For v1 2.0 and v2 2.1 the result is 0.1 / 2.0
                    /// × 100 = 5. When v1 is 0 the result is 0 instead of a division by zero. The
                    /// sign follows v1, so v1 -2.0 and v2 -2.1 give -5.
                    /// </summary>
                    static float calcDev(float v1, float v2)
                    {
                        float dV = Math.Abs(v1 - v2);
                        return (v1 != 0) ? dV / v1 * 100.0f : 0.0f;
                    }

                    /// <summary>
                    /// Five titles in the column order of the standard row in PublishRawData.
                    /// </summary>
                    static string[] _getStdHeaders()
                    {
                        string[] rv = new string[5];
                        rv[0] = Language.Name(MAX_CMP_PIVOTS_AGA8, DeviceContext.Hybrid);
                        rv[1] = Language.Name(118, DeviceContext.Hybrid);
                        rv[2] = "Old Gain";
                        rv[3] = "New Gain";
                        rv[4] = "% Dev.";
                        return rv;
                    }

                    /// <summary>
                    /// Eight titles in the column order of the TCD row in PublishRawData.
                    /// </summary>
                    static string[] _getTcdHeaders()
                    {
                        string[] rv = new string[8];
                        rv[0] = Language.Name(MAX_CMP_PIVOTS_AGA8, DeviceContext.Hybrid);
                        rv[1] = Language.Name(118, DeviceContext.Hybrid);
                        rv[2] = "Old RF";
                        rv[3] = "New RF";
                        rv[4] = "% Dev.";
                        rv[5] = "Old RT";
                        rv[6] = "New RT";
                        rv[7] = Language.Name(126, DeviceContext.GasChromatograph);
                        return rv;
                    }
                }
            }

            /// <summary>
            /// Orders result items by ascending new ticks, as CreateFinalReport uses for the
            /// GasChromatograph context.
            /// </summary>
            private class RecordRItemSort : IComparer<Record.RItem>
            {
                public int Compare(Record.RItem x, Record.RItem y)
                {
                    if (x.NewTicks.Value < y.NewTicks.Value)
                        return -1;
                    if (x.NewTicks.Value > y.NewTicks.Value)
                        return 1;
                    // Equal ticks compare as 0. List.Sort is not stable, so items with the same
                    // ticks have no fixed relative order.
                    return 0;
                }
            }
        }
    }
}
