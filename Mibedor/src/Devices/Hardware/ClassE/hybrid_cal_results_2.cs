/*
 * Holds a device section of calibration result records and builds two kinds of record from outside
 * data: a comparison record from two component calibration tables, and a final record that
 * averages several run records. Each Record has a header of timestamp, event, flags and run
 * counters, followed by a fixed array of result items. Read loads every item slot from the stream,
 * then links each valid item to its entry in the archived calibration table and takes the cycle
 * ticks from the setup analyses. CreateFinalReport depends on that linking, because an item's
 * PivotID comes from its linked calibration entry.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        partial class CalibrationResults2 : DeviceSection, IHybridCalibrationResults
        {
            internal const int			Sz				= 4;

            /// <summary>
            /// One Record per capture; the constructor sets Count to numCapture.
            /// </summary>
            [ObjectID(242)]
            [DeviceArray(typeof(Record), 0, true)]
            private DTArray<IAnalysisResult> items;

            public CalibrationResults2(IDeviceApplication pIApp, int numCapture)
                : base(pIApp, 242, SectionCode.Results_Calibration, 70, 0)
            {
                items.Count = numCapture;
            }

            /// <summary>
            /// Byte size of a block of records. For example, 3 records give 3 × 572 = 1716. The
            /// ushort cast keeps only the low 16 bits, so counts above 114 wrap: 115 gives 65780,
            /// which becomes 244.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(recordCount * Record.Sz);
            }

            public TDeviceArray<IAnalysisResult> Array
                                                        { get { return items; } }

            public ReportDocumentType ReportType        { get { return ReportDocumentType.Calibration; } }

            #region IAnalysisResults members
            /// <summary>
            /// Creates a Record with object id 242 at offset 0 under iObj, with ordinal -1 and no
            /// FieldInfo, using the plain layout constructor.
            /// </summary>
            public IAnalysisResult GenerateCompatible(IDeviceObject iObj)
            {
                return new Record(iObj, 242, 0, -1, null);
            }
            #endregion
            #region IHybridCalibrationResults members
            /// <summary>
            /// Merges several run records into one final record. For each pivot it sums the new
            /// value and new ticks of every valid item, divides by the number of records, and then
            /// writes these means into copies of the first record's items. It returns null for a
            /// null or empty list.
            /// </summary>
            public static ICalibrationResult CreateFinalReport(List<ICalibrationResult>list, uint startTs, uint endTs)
            {
                if (list != null && list.Count > 0)
                {
                    // Running sums indexed by each item's PivotID. Values are summed as double and
                    // ticks as ulong, so the tick sum cannot wrap while records are added.
                    double[] avgI = new double[MAX_CMP_PIVOTS];
                    ulong[] avgT = new ulong[MAX_CMP_PIVOTS];
                    // Stays true only if every record in the list passed.
                    bool calPassed = true;
                    foreach (var item in list)
                    {
                        if (!item.Pass)
                            calPassed = false;
                        for (int ii = 0; ii < item.Array.Length; ii++)
                        {
                            var rItem = item.Array.GetAbsItem(ii) as Record.RItem;
                            if (rItem.IsValid)
                            {
                                avgI[rItem.PivotID] += rItem.NewValue;
                                avgT[rItem.PivotID] += rItem.NewTicks.Value;
                            }
                        }
                    }
                    // Means are taken over all records, not over the items seen for each pivot.
                    // For example, values 1.0, 1.1 and 1.2 for one pivot give 3.3 × (1/3) = 1.1. A
                    // pivot missing from one of three records is still divided by 3.
                    double denom = 1.0 / list.Count;
                    ushort denomT = (ushort)list.Count;
                    for (int jj = 0; jj < MAX_CMP_PIVOTS; jj++)
                    {
                        avgI[jj] *= denom;
                        // Integer division truncates: ticks 301, 302 and 302 sum to 905, and 905 /
                        // 3 gives 301.
                        avgT[jj] /= denomT;
                    }
                    // The first record is the template. Its item order and the item fields that
                    // are not averaged are carried into the result. list[0] must be a Record of
                    // this class, otherwise the as-cast gives null.
                    var tmplRecord = list[0] as Record;
                    List<Record.RItem> rList = new List<Record.RItem>();
                    for (int kk = 0; kk < tmplRecord.Array.Length; kk++)
                    {
                        Record.RItem tmplItem = tmplRecord.Array.GetAbsItem(kk) as Record.RItem;
                        double dMeanI = 0.0;
                        ushort sMeanT = 0;
                        // Template items that are not valid keep mean 0 and ticks 0 in the result.
                        if (tmplItem.IsValid)
                        {
                            dMeanI = avgI[tmplItem.PivotID];
                            // The cast keeps the low 16 bits of the averaged ticks.
                            sMeanT = (ushort)avgT[tmplItem.PivotID];
                        }
                        Record.RItem newItem = new Record.RItem(tmplItem, dMeanI, sMeanT);
                        rList.Add(newItem);
                    }
                    // Items are reordered by new ticks only in the GasChromatograph context;
                    // otherwise they keep the template's order.
                    if (tmplRecord.App.Context == DeviceContext.GasChromatograph)
                        rList.Sort(new RecordRItemSort());

                    // The final Record takes its position and header fields from the template, its
                    // time span from startTs and endTs, and the pass result combined over all
                    // runs.
                    return new Record(tmplRecord, startTs, endTs, calPassed, rList);
                }
                return null; 
            }

            /// <summary>
            /// Builds a comparison record under this section with object id 741, holding one item
            /// per entry of currentTable, paired by index with desiredTable.
            /// </summary>
            public ICalibrationResult CreateReport(IMoleComponentCalTable currentTable, IMoleComponentCalTable desiredTable)
            {
                return new Record(this, 741, 0, currentTable, desiredTable);
            }
            #endregion
            private partial class Record : DeviceObject, ICalibrationResult
            {
                /// <summary>
                /// The layout is 12 header bytes followed by 20 items of RItem.Sz bytes: 12 + 20 ×
                /// 28 = 572, which is Sz. The 20 matches the array length in the attribute on
                /// items.
                /// </summary>
                internal const int			SzHeader        = 12;
                internal const int			Sz				= 572;

                private DTTimestamp         timestamp;
                private DTByte              eventCode;
                private DTEnum<edbCalibrationType> calType;
                /// <summary>
                /// Bit 0 is read as Pass and bit 2 as IsFinal. The final-report constructor sets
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
                /// Inverse of the factor 15 applied in the final-report constructor. With startTs
                /// 1000 and endTs 1060, totalTicks is 900 and this returns 60.
                /// </summary>
                public uint                 CycleSeconds    { get { return totalTicks / 15; } }

                public bool                 IsValid         { get { return timestamp.IsValid; } }

                public TDeviceArray<IAnalysisResultItem> Array
                                                            { get { return items; } }

                /// <summary>
                /// Stays 0 unless the final-report constructor or Read sets it.
                /// </summary>
                private uint                totalTicks      = 0;

                /// <summary>
                /// Only restamps the timestamp with the current time when the array is non-empty.
                /// The parameter hides the items field, so the record's own items are left as they
                /// are.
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

                #region IAnalysisResult members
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
                #endregion
                #region Constructors
                /// <summary>
                /// Fills a new record from two tables: the timestamp is now, the type is gain
                /// factor, and the run index and run maximum are both 1. It then adds one item per
                /// entry in currentTable. desiredTable must have at least as many entries, or the
                /// indexer fails.
                /// </summary>
                public Record(IDeviceObject pIObj, int objId, uint ofs, IMoleComponentCalTable currentTable, IMoleComponentCalTable desiredTable)
                    : base(pIObj, objId, ofs, -1, null)
                {
                    timestamp.Translate(DateTime.Now);
                    eventCode.Value = 0;
                    calType.Value = edbCalibrationType.GainFactor;
                    failCount.Value = 0;
                    runIndex.Value = runMaximum.Value = 1;
                    // Clears the array so the items added below start from an empty array.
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
                /// Clones the position and header of refRecord. It replaces the time span and the
                /// pass flag, marks the record as final, and then copies the given items into its
                /// own item slots.
                /// </summary>
                public Record(Record refRecord, uint startTs, uint endTs, bool didPass, List<RItem> list)
                    : base(refRecord.Parent, refRecord.ObjectID, refRecord.ByteOffset, refRecord.Ordinal, null)
                {
                    // totalTicks = (1060 − 1000) × 15 = 900 for startTs 1000 and endTs 1060. endTs
                    // must not be below startTs, or the uint subtraction wraps.
                    totalTicks = (endTs - startTs) * 15;
                    timestamp.Translate(startTs);
                    eventCode.Value = refRecord.eventCode.Value;
                    calType = refRecord.calType;
                    int sz = Math.Min(calFlags.BitSize, refRecord.BitSize);
                    for (int ii = 0; ii < sz; ii++)
                        calFlags[ii] = refRecord.calFlags[ii];
                    // These two bits are set after the copy loop so that they override the copied
                    // flag values.
                    calFlags[2] = true;
                    calFlags[0] = didPass;
                    failCount.Value = refRecord.failCount.Value;
                    runIndex.Value = refRecord.runIndex.Value;
                    runMaximum.Value = refRecord.runMaximum.Value;
                    analysisID.Value = refRecord.analysisID.Value;
                    streamID.Value = refRecord.streamID.Value;

                    // Copies one item into each of the record's slots. list must hold at least
                    // items.Length entries, otherwise list[jj] throws.
                    for (int jj = 0; jj < items.Length; jj++)
                        ((RItem)items.GetAbsItem(jj)).Assimilate(list[jj]);
                }
                #endregion

                /// <summary>
                /// Loads the raw record, then resolves each item's link to the archived calibration
                /// table and sets the cycle ticks from the setup analysis that analysisID selects.
                /// </summary>
                public override void Read(System.IO.Stream stream)
                {
                    // Opens every slot before the base read so that all 20 items are read from the
                    // stream, whatever Count was before.
                    items.Count = items.Length;
                    base.Read(stream);
                    // Count stays 0 unless the analysis checks below succeed. In that case no
                    // items are reported.
                    items.Count = 0;
                    if (analysisID.Value < 10)
                    {
                        IHybridAnalyses analyses = App[SectionCode.Setup_Analyses] as IHybridAnalyses;
                        if (analysisID.Value < analyses.Array.Count)
                        {
                            totalTicks = analyses.Array[analysisID.Value].CycleTicks;
                            ComponentCalibrations2 rTable = App[SectionCode.Archive_Calibration_Tables] as ComponentCalibrations2;
                            int cnt = 0;
                            for (int ii = 0; ii < items.Length; ii++)
                            {
                                var item = items.GetAbsItem(ii) as RItem;
                                // Each item takes the record's calibration type, which it has no
                                // field of its own to read.
                                item.CalibrationType = calType.Value;
                                if (item.IsValid)
                                {
                                    // Only valid items are linked; the others keep a null record,
                                    // and their PivotID is -1.
                                    item.SetCalRecord(rTable.GetAbsItem(item.CalibrationTableItemID));
                                    cnt++;
                                }
                            }
                            items.Count = cnt;     // high-watermark here is cnt
                        }
                    }
                }

                public override string ToString()
                {
                    // Ordinal + 1 shows the first record as #1.
                    return string.Format("{0} #{1}", Language.Name(ObjectID, App), Ordinal + 1);
                }

                internal partial class RItem : DeviceObject, ICalibrationResultItem
                {
                    /// <summary>
                    /// Item bytes in the record layout, counted 20 times in Record.Sz.
                    /// </summary>
                    internal const int Sz = 28;

                    private DTEnum<edbCalibrationError> errorCode;
                    private DTByte      calTableID;
                    private DTEnum<edbSensorClass>
                                        sensorClass;
                    private DTByte      inputChannelID;
                    private DTSingle    calStandard;
                    private DTDouble    oldValue;
                    private DTDouble    newValue;
                    private DTAnalysisTicks15 oldTm;
                    private DTAnalysisTicks15 newTm;

                    public RItem(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }

                    /// <summary>
                    /// Copies refItem and then replaces its new value and new ticks. It is built
                    /// with object id -1 and offset 0 rather than the template's position.
                    /// </summary>
                    public RItem(RItem refItem, double newRF, ushort newRT)
                        : base(refItem.Parent, -1, 0, -1, null)
                    {
                        Assimilate(refItem);
                        newValue.Value = newRF;
                        newTm.Value = newRT;
                    }

                    /// <summary>
                    /// Set by SetCalRecord, or copied by Assimilate. It stays null for items that
                    /// Read found not valid.
                    /// </summary>
                    object      myCalRecord     = null;
                    edbCalibrationType cType = edbCalibrationType.GainFactor;

                    /// <summary>
                    /// Fills the item from two table entries at the same index: the table id,
                    /// sensor class, channel and span come from baseItem; the old factor comes from
                    /// baseItem and the new factor from cmpItem.
                    /// </summary>
                    public void Compare(IMoleComponentCalItem baseItem, IMoleComponentCalItem cmpItem)
                    {
                        errorCode.Value = edbCalibrationError.None;
                        calTableID.Value = (byte)baseItem.Ordinal;
                        sensorClass.Value = baseItem.SensorClass;
                        inputChannelID.Value = baseItem.SensorIndex;
                        calStandard.Value = baseItem.Span;
                        oldValue.Value = baseItem.Factor;
                        newValue.Value = cmpItem.Factor;
                        // Ticks default to 0 and are only replaced when both entries are TCD and
                        // both implement the TCD interface.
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
                    /// Copies every field except errorCode, so the target keeps its own error code.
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
                    /// Always reads 0; the setter ignores the value.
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
                    /// Items with a table id of 64 or more are not valid: Read does not count them
                    /// or link them, and CreateFinalReport does not average them.
                    /// </summary>
                    public bool             IsValid { get { return calTableID.Value < 64; } }

                    public DTAnalysisTicks15 
                                            NewTicks { get { return newTm; } }

                    public double           NewValue { get { return newValue.Value; } }

                    public DTAnalysisTicks15 
                                            OldTicks { get { return oldTm; } }

                    public double           OldValue { get { return oldValue.Value; } }

                    /// <summary>
                    /// Reads the pivot from the linked calibration entry, or gives -1 when there is
                    /// no link. The setter ignores the value.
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
                }
            }
        }
    }
}
