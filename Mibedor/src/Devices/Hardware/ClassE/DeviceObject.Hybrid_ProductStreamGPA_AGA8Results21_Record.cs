/*
 * Describes the device-memory layout of a hybrid analyzer's GPA stream results and its analysis
 * result section, and picks which values and groups are visible. GetActiveChildren calls
 * GetActiveCalculations for single results chosen by calculation flag bits, then adds
 * liquid-volume and weight fraction groups capped by the pivot table size. AnalysisResults holds
 * an array of records whose count comes from the number of capture slots. Its Component and
 * ComponentApp types share a packed sensor class/ID byte, pivot and calibration IDs, gain and
 * sample sums. From those they compute a sample mean that goes through a cutoff and a multiplier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Reflection;
using System.Runtime.InteropServices;

using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        private partial class ProductStreamGPA_AGA8Results21 : DeviceSection, IProductStreamResults
        {
            public partial class Record : DeviceObject, IHybridStreamResults
            {
                private partial class DTGPACalcs : DeviceObject
                {
                    /// <summary>
                    /// Bit i of the stream's calculation flags selects the result in case i. Only
                    /// bits 0-19 map to values; bits 20 and 21 match no case and add nothing here.
                    /// </summary>
                    public List<IDeviceObject> GetActiveCalculations(IHybridProductStream rec)
                    {
                        // The list starts empty, so a null rec or a zero flag word returns an
                        // empty list rather than null.
                        List<IDeviceObject> list = new List<IDeviceObject>();
                        // A null stream is skipped quietly instead of throwing, and the caller
                        // gets no results.
                        if (rec != null)
                        {
                            // Shifting a local copy leaves rec.CalculationFlags unchanged for
                            // later callers such as GetActiveChildren.
                            uint flags = rec.CalculationFlags;
                            // Results come out in bit order, so flags 0x5 give molarMassGPA and
                            // then grossDryBTUAtPbTb.
                            for (int i = 0; i < 22; i++)
                            {
                                // Only the lowest bit is tested on each pass; the shift at the end
                                // of the loop brings bit i down to position 0 for pass i.
                                if ((flags & 1) != 0)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            list.Add(molarMassGPA);
                                            break;
                                        case 1:
                                            list.Add(zFactor);
                                            break;
                                        case 2:
                                            list.Add(grossDryBTUAtPbTb);
                                            break;
                                        case 3:
                                            list.Add(grossSaturatedBTUAtPbTb);
                                            break;
                                        case 4:
                                            list.Add(grossActualBTUAtPbTb);
                                            break;
                                        case 5:
                                            list.Add(netDryBTUAtPbTb);
                                            break;
                                        case 6:
                                            list.Add(netSaturatedBTUAtPbTb);
                                            break;
                                        case 7:
                                            list.Add(netActualBTUAtPbTb);
                                            break;
                                        case 8:
                                            list.Add(gpm);
                                            break;
                                        case 9:
                                            list.Add(galSCF_C2_Plus);
                                            break;
                                        case 10:
                                            list.Add(galSCF_C3_Plus);
                                            break;
                                        case 11:
                                            list.Add(galSCF_C4_Plus);
                                            break;
                                        case 12:
                                            list.Add(galSCF_C5_Plus);
                                            break;
                                        case 13:
                                            list.Add(galSCF_C6_Plus);
                                            break;
                                        case 14:
                                            list.Add(realRelativeDensityGas);
                                            break;
                                        case 15:
                                            list.Add(realRelativeDensityLiquid);
                                            break;
                                        case 16:
                                            list.Add(wobbe);
                                            break;
                                        case 17:
                                            list.Add(gasDensity);
                                            break;
                                        case 18:
                                            list.Add(liqiudDensity);
                                            break;
                                        case 19:
                                            list.Add(reidVaporPressure);
                                            break;
                                    }
                                }
                                // The shift runs on every pass, set bit or not, which keeps the
                                // loop index equal to the bit position.
                                flags >>= 1;
                            }
                        }
                        return list;
                    }

                    /// <summary>
                    /// GetActiveCalculations ignores bits 20 and 21. Here they decide whether the
                    /// liquid-volume and weight fraction groups appear.
                    /// </summary>
                    public List<IDeviceObject> GetActiveChildren(IHybridProductStream rec)
                    {
                        List<IDeviceObject> list = new List<IDeviceObject>();
                        if (rec != null)
                        {
                            // The flags are read again here because the group tests below need
                            // bits 20 and up, which GetActiveCalculations drops.
                            uint flags = rec.CalculationFlags;
                            // The single calculation results always come before the component
                            // groups in the returned list.
                            list.AddRange(GetActiveCalculations(rec));
                            // The pivot table decides how many components the liquid-volume and
                            // weight fraction groups can hold.
                            IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                            // The smaller of the pivot table size and MAX_CMP_PIVOTS_AGA8 is used,
                            // so neither group builder is asked for more components than the table
                            // has or the cap allows.
                            int count = Math.Min(pivotTable.Properties.Count, MAX_CMP_PIVOTS_AGA8);
                            // Bit 20 adds the liquid-volume fraction group, built from dLVFrac
                            // with index -1 and the components that GetActiveLVComponents picks.
                            if (Mibedor.Devices.Utilities.Miscellaneous.GetBitState(flags, 20))
                                list.Add(new DTComponentGroup(this, dLVFrac, -1, GetActiveLVComponents(rec, count)));
                            // MAX_CMP_PIVOTS_AGA8 is used as the bit index for the weight fraction
                            // group, so that constant sets both the component cap and this flag
                            // position.
                            if (Mibedor.Devices.Utilities.Miscellaneous.GetBitState(flags, MAX_CMP_PIVOTS_AGA8))
                                list.Add(new DTComponentGroup(this, dWTFrac, -1, GetActiveWTComponents(rec, count)));
                        }
                        // With a null rec this is an empty list, the same as GetActiveCalculations
                        // returns.
                        return list;
                    }
                }
            }
        }

        //[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        [XmlGroup(@"Analysis",@"Result", "SensorsTCD")]
        private partial class AnalysisResults : DeviceSection, IAnalysisResults
        {
            /// <summary>
            /// Equals the packed size of Component: four bytes, two singles (8), a double (8), a
            /// ushort (2) and 18 padding bytes, 4 + 8 + 8 + 2 + 18 = 40.
            /// </summary>
            internal const int SzCmp = 40;
            /// <summary>
            /// The section header is two ushort fields, 4 bytes.
            /// </summary>
            internal const int Sz = sizeof(ushort) * 2;
            /// <summary>
            /// Object ID 241 is the same one passed to the base constructor and given to records
            /// made by GenerateCompatible.
            /// </summary>
            [ObjectID(241)]
            [DeviceArray(typeof(AnalysisResults.Record), 0, true, true, false)]
            private DTArray<IAnalysisResult> items;

            /// <summary>
            /// Sensor class is held in the top 3 bits of the packed byte. Values with no enum
            /// member fall back to Standard.
            /// </summary>
            static edbSensorClass _convertSensorClassAndIDToClass(byte sensorClassAndID)
            {
                // Shifting right by 5 keeps only the top 3 bits, so the class value is 0-7. For
                // example, 0x45 gives 2.
                byte iCls = (byte)(sensorClassAndID >> 5);
                edbSensorClass eCls = edbSensorClass.Standard;
                // The test compares against the member count, so it picks the right member only
                // when the enum values run from 0 with no gaps.
                if (iCls < Enum.GetNames(typeof(edbSensorClass)).Length)
                    eCls = (edbSensorClass)iCls;
                return eCls;
            }
            /// <summary>
            /// The low 5 bits hold the sensor index, 0-31.
            /// </summary>
            static int _convertSensorClassAndIDToSensor(byte sensorClassAndID)
            {
                // For example, 0x45 & 0x1F gives sensor index 5.
                return (sensorClassAndID & 0x1F);
            }
            /// <summary>
            /// Indexes above 31 are masked to 5 bits. For example, a class value of 2 with index 5
            /// gives (2 &lt;&lt; 5) | 5 = 0x45.
            /// </summary>
            static byte _createSensorClassAndID(edbSensorClass sCls, int sIndex)
            {
                byte iCcls = (byte)sCls;
                byte indx = (byte)(sIndex & 31);
                // The shift result is cut to a byte, so class values above 7 lose their high bits:
                // class 8 gives 8 << 5 = 256, which becomes 0.
                indx |= (byte)(iCcls << 5);
                return indx;
            }
            /// <summary>
            /// Inclusive on both ends. Casting the tick to int makes very large uint values
            /// negative, so they never match a non-negative range.
            /// </summary>
            static bool _isTimeMatch(uint tick, int min, int max)
            {
                return ((int)tick >= min && (int)tick <= max);
            }
            /// <summary>
            /// The record count is fixed at construction from the number of capture slots.
            /// </summary>
            public AnalysisResults(IDeviceApplication pIApp,int numCapture) : base(pIApp,241,SectionCode.Result_Analysis, 69, 0)
            {
                // Only the count is set here; the element type and layout come from the
                // DeviceArray attribute, and a numCapture of zero leaves no records.
                items.Count = numCapture;
            }
            /// <summary>
            /// The size grows linearly with the record count: 2 records give 2 x 816 = 1632 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount)
            {
                // Every record takes 816 bytes. The ushort result wraps for more than 80 records.
                return (ushort)(recordCount * 816);
            }
            #region IAnalysisResults
            public ReportDocumentType ReportType
            {
                // The type is fixed, so every instance of this section reports itself as an
                // analysis report.
                get { return ReportDocumentType.Analysis; }
            }

            public TDeviceArray<IAnalysisResult> Array
            {
                get { return items; }
            }
            /// <summary>
            /// The new Record uses object ID 241, offset 0, index -1 and no field info, and takes
            /// iObj as its parent rather than a slot in items.
            /// </summary>
            public IAnalysisResult GenerateCompatible(IDeviceObject iObj)
            {
                return new AnalysisResults.Record(iObj, 241, 0, -1, null);
            }
            #endregion
            #region ComponentEvent
            /// <summary>
            /// A timed event for one sensor channel, with a code and a 15-bit analysis tick time.
            /// It is built from arguments, not read from device memory.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
            private class ComponentEvent : DeviceObject, ITimedEvent
            {
                /// <summary>
                /// ushort ticks plus two bytes, 4 bytes in all.
                /// </summary>
                internal const int Sz = sizeof(ushort) + sizeof(byte) * 2;//4

                #region Properties

                /// <summary>
                /// The description is used only by ToString. Unlike code and ticks, channel and
                /// isFiltered carry no object ID.
                /// </summary>
                private string description;
                private DTByte channel;

                /// <summary>
                /// Together, code and ticks are the 4-byte packed form that Sz counts, with object
                /// IDs 248 and 249.
                /// </summary>
                [ObjectID(248)]
                private DTByte code;//1
                [ObjectID(249)]
                private DTAnalysisTicks15 ticks;//2
                private bool isFiltered;

                public byte Code
                {
                    get { return code.Value; }
                    set { code.Value = value; }
                }
                public string TicksText
                {
                    get { return ticks.ToString(); }
                    // Setting the text parses it through ticks.Translate, so Ticks changes as
                    // well.
                    set { ticks.Translate(value); }
                }
                public int SensorIndex
                {
                    get { return channel.Value; }
                    // The value is cut to a byte, so a sensor index of 300 is stored as 44.
                    set { channel.Value = (byte)value; }
                }
                public int Ticks
                {
                    get { return ticks.Value; }
                    // The cast to ushort wraps large values: 70000 is stored as 4464.
                    set { ticks.Value = (ushort)value; }
                }
                public bool IsValid
                {
                    // Only codes 1-96 count as valid; zero and values of 97 or more are not.
                    get { return (code.Value > 0) && code.Value < 97; }
                }
                public bool IsFiltered
                {
                    get { return isFiltered; }
                }

                #endregion

                #region Constructors

                /// <summary>
                /// The base object gets object ID -1, offset 0, index -1 and no field info. Every
                /// value then comes from the arguments.
                /// </summary>
                public ComponentEvent(IDeviceObject pIObj, int pChannel, byte pCode, DTAnalysisTicks15 pTm, string desc) :
                    base(pIObj,-1,0,-1,null)
                {
                    channel.Value = (byte)pChannel;
                    code.Value = pCode;
                    // Only the tick value is copied, so later changes to pTm do not reach this
                    // event.
                    ticks.Value = pTm.Value;
                    description = desc;
                    // Events built by the shorter constructor are always marked filtered. Use the
                    // overload to mark one unfiltered.
                    isFiltered = true;
                }
                /// <summary>
                /// The chained constructor first sets isFiltered to true, and this body then
                /// overwrites it with pIsFiltered.
                /// </summary>
                public ComponentEvent(IDeviceObject pIObj, int pChannel,byte pCode,DTAnalysisTicks15 pTm,string desc,bool pIsFiltered) : this(pIObj,pChannel,pCode,pTm,desc)
                {
                    isFiltered = pIsFiltered;
                }
                #endregion
                #region Methods

                public override string ToString()
                {
                    // The output has the form "description @ ticks", with the ticks shown in their
                    // own text format.
                    return string.Format("{0} @ {1}", description, ticks.ToString());
                }

                #endregion
            }
            #endregion

            #region Component
            /// <summary>
            /// The result record for a standard sensor. It holds the packed class/ID byte, table
            /// IDs, state, gain, offset and a sample sum and count, padded out to SzCmp bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
            private class Component : DeviceObject, IAnalysisResultItem
            {


                /// <summary>
                /// The class sits in the upper 3 bits and the sensor index in the lower 5, split
                /// apart by the static helpers above.
                /// </summary>
                private DTByte sensorClassAndID;
                private DTByte pivotTableID;
                private DTByte calTableID;
                private DTByte state;
                private DTSingle gain;
                private DTSingle offset;
                private DTDouble sampleTotal;
                private DTUInt16 sampleCount;
                /// <summary>
                /// These 18 padding bytes bring the record to exactly 40 bytes, so that fields
                /// after it land at the expected offsets.
                /// </summary>
                [FieldSize(1,18)]
                private DTBytes padding;//18


                #region IAnalysisResultItem
                public bool IsValid
                {
                    // A reading needs at least one sample and a non-zero gain.
                    get { return sampleCount.Value > 0 && gain.Value != 0; }
                }
                public edbSensorClass SensorClass
                {
                    // The class is decoded from the packed byte on every read, so a new class/ID
                    // byte takes effect at once.
                    get { return _convertSensorClassAndIDToClass(sensorClassAndID.Value); }
                }
                public int SensorID
                {
                    get { return _convertSensorClassAndIDToSensor(sensorClassAndID.Value); }
                }
                public int PivotID
                {
                    get { return pivotTableID.Value; }
                    set { pivotTableID.Value = (byte)value; }
                }
                public int CalibrationTableID
                {
                    get { return calTableID.Value; }
                    set { calTableID.Value = (byte)value; }
                }
                public void PublishEvents(List<ITimedEvent> list)
                {
                }
                public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
                {
                }
                public string[] GetRawDataHeaders()
                {
                    // The headers are built from the same objids array as PublishRawData, so the
                    // names and the values line up column for column.
                    return Mibedor.Devices.Utilities.Formatting.GetObjectIDNames(objids,SensorClass);
                }
                public string[] PublishRawData()
                {
                    return _getRawData(this);
                }
                #endregion
                #region IAnalysisResultItemStd
                public int CalibrationTableItemID
                {
                    get { return calTableID.Value; }
                    // The setter does nothing on purpose, because calTableID is written through
                    // CalibrationTableID.
                    set { }
                }
                /// <summary>
                /// The value starts as the sample mean from _getValue. Items that are not
                /// IMoleComponentCalItemStd skip the cutoff and go straight to the multiplier.
                /// </summary>
                public float GetComponentValue(IMoleComponentCalItem calItem)
                {
                    float v = _getValue(this);
                    if (calItem is IMoleComponentCalItemStd)
                    {
                        IMoleComponentCalItemStd std = (IMoleComponentCalItemStd)calItem;
                        // A positive cutoff zeros any mean at or below it. For example, cutoff
                        // 0.01 turns 0.008 into 0 before the multiplier is applied.
                        if (std.Cutoff > 0 && std.Cutoff >= v)
                            v = 0;
                    }
                    // The multiplier gets the value after any cutoff, so a zeroed mean stays zero
                    // unless CalculateComponentMult adds an offset.
                    return Mibedor.Devices.Utilities.Miscellaneous.CalculateComponentMult(v, calItem);
                }
                
                #endregion

                #region Properties
                /// <summary>
                /// Object IDs 18 and 19 expose the raw sum and count that _getValue divides.
                /// </summary>
                [ObjectID(18)]
                public double SampleTotal
                {
                    get { return sampleTotal.Value; }
                }
                [ObjectID(19)]
                public ushort SampleCount
                {
                    get { return sampleCount.Value; }
                }
                #endregion

                #region Constructors
                /// <summary>
                /// These two constructors bind the record to a parent object or a section at a
                /// given offset and index, with the field info that describes its place in the
                /// layout.
                /// </summary>
                public Component(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj,objId,ofs,idx,fi) { }
                public Component(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi) : base(pISec, objId, ofs, idx, fi) { }
                /// <summary>
                /// Child 0 (the sensor class/ID byte) is already known from the caller, so the
                /// stream is read starting at child 1.
                /// </summary>
                public Component(IDeviceObject pIObj, byte pSensorClassAndID,Stream stream) :
                    base(pIObj,-1,0,-1,null)
                {
                    // The class/ID byte is stored before the children are read, so SensorClass and
                    // SensorID are right as soon as the constructor returns.
                    sensorClassAndID.Value = pSensorClassAndID;
                    // Each remaining child reads its own bytes in turn, so the stream must be
                    // positioned just after the class/ID byte.
                    for (int i = 1; i <  children.Length; i++)
                        children[i].Read(stream);
                }
                public Component(IDeviceObject pIObj, int objId,uint ofs,int idx,byte pSensorClassAndID, IMoleComponentCalItem iCalItem) : 
                    base(pIObj,objId,ofs,idx,null)
                {
                    // Only the class/ID byte and the two table IDs are set; gain, offset and the
                    // sample fields keep their defaults.
                    _init(this, pSensorClassAndID, iCalItem);
                }

                #endregion

                #region Methods (private)

                static void _init(AnalysisResults.Component cmp, byte pSensorClassAndID, IMoleComponentCalItem iCalItem)
                {
                    cmp.sensorClassAndID.Value = pSensorClassAndID;
                    // PivotID and Ordinal are cut to a byte. Values above 255 wrap around.
                    cmp.pivotTableID.Value = (byte)iCalItem.PivotID;
                    // The pivot ID and ordinal are stored as single bytes, so an ordinal of 260 is
                    // stored as 4.
                    cmp.calTableID.Value = (byte)iCalItem.Ordinal;
                }
                /// <summary>
                /// Lists the sensor classes this record type reports as compatible. Any other class
                /// returns false.
                /// </summary>
                internal static bool IsCompatibleType(byte pSensorClassAndID)
                {
                    // Class bits with no enum member come back as Standard, which is not in the
                    // list below, so they return false.
                    edbSensorClass cs = _convertSensorClassAndIDToClass(pSensorClassAndID);
                    switch (cs)
                    {
                        
                        case edbSensorClass.CarrierA:
                        case edbSensorClass.CarrierB:
                        case edbSensorClass.Application:
                        case edbSensorClass.Temperature:
                        case edbSensorClass.Pressure:
                        case edbSensorClass.DensityTransducer:
                            break;
                        default:
                            return false;
                    }
                    return true;
                }
                /// <summary>
                /// Mean of the samples. A zero count divides by 1, so the result is the raw total.
                /// For example, a total of 12.5 over 5 samples gives 2.5.
                /// </summary>
                static float _getValue(AnalysisResults.Component cmp)
                {
                    double d = (cmp.sampleCount.Value > 0 ? cmp.sampleCount.Value : 1);
                    double v = cmp.sampleTotal.Value / d;
                    // The mean is computed as a double and narrowed to float on return, so
                    // precision beyond float is lost.
                    return Convert.ToSingle(v);
                }
                /// <summary>
                /// The array order must match objids: total, count, then the computed mean.
                /// </summary>
                static string[] _getRawData(AnalysisResults.Component cmp)
                {
                    // The array holds three entries, one per object ID in objids.
                    string[] names = new string[objids.Length];
                    names[0] = cmp.sampleTotal.Text;
                    names[1] = cmp.sampleCount.Text;
                    // The third column is the computed mean, formatted the same way as other
                    // single values, and not a stored field.
                    names[2] = DTSingle.Format(_getValue(cmp));

                    return names;
                }
                /// <summary>
                /// The order of these IDs sets the column order for both GetRawDataHeaders and
                /// _getRawData.
                /// </summary>
                static readonly int[] objids = {(int)ComponentID.SampleTotal, (int)ComponentID.SampleCount, (int)ComponentID.ComponentValue};


                #endregion
            }
            #endregion
            #region ComponentApp
            /// <summary>
            /// An application sensor record with the same leading fields as Component, plus a
            /// variable attribute and 12 padding bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
            private class ComponentApp : DeviceObject, IAnalysisResultItem
            {
                private DTByte sensorClassAndID;
                private DTByte pivotTableID;
                private DTByte calTableID;
                private DTByte state;
                private DTSingle gain;
                private DTSingle offset;
                private DTDouble sampleTotal;
                private DTUInt16 sampleCount;
                /// <summary>
                /// Its text is shown both as Va and as the third raw-data column.
                /// </summary>
                private DTVariableAttribute va;
                [FieldSize(1,12)]
                private DTBytes padding;//12


                #region IAnalysisResultItem
                public bool IsValid
                {
                    // The same validity rule as Component: at least one sample and a non-zero
                    // gain.
                    get { return sampleCount.Value > 0 && gain.Value != 0; }
                }
                public edbSensorClass SensorClass
                {
                    // Always reports Application, whatever class bits the packed byte holds.
                    get { return edbSensorClass.Application; }
                }
                public int SensorID
                {
                    // The class bits are ignored here, but the sensor index still comes from the
                    // low 5 bits of the packed byte.
                    get { return _convertSensorClassAndIDToSensor(sensorClassAndID.Value); }
                }
                public int PivotID
                {
                    get { return pivotTableID.Value; }
                    set { pivotTableID.Value = (byte)value; }
                }
                public float ComponentValue
                {
                    // The getter returns the sample mean from _getValue; the empty setter drops
                    // any assigned value.
                    get { return _getValue(this); }
                    set { }
                    
                }
                public int CalibrationTableID
                {
                    get { return calTableID.Value; }
                    set { calTableID.Value = (byte)value; }
                }
                public void PublishEvents(List<ITimedEvent> list)
                {
                }
                public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
                {
                }
                public string[] GetRawDataHeaders()
                {
                    return Mibedor.Devices.Utilities.Formatting.GetObjectIDNames(objids,SensorClass);
                }
                public string[] PublishRawData()
                {
                    return _getRawData(this);
                }
                #endregion
                #region IAnalysisResultItemStd
                public int CalibrationTableItemID
                {
                    get { return calTableID.Value; }
                    // Unlike Component, this setter writes calTableID through Translate, so
                    // CalibrationTableItemID and CalibrationTableID both change the same byte.
                    set { calTableID.Translate(value); }
                }
                public float GetComponentValue(IMoleComponentCalItem calItem)
                {
                    // The same cutoff and multiplier as Component are applied, using this record's
                    // own sample mean.
                    float v = _getValue(this);
                    if (calItem is IMoleComponentCalItemStd)
                    {
                        IMoleComponentCalItemStd std = (IMoleComponentCalItemStd)calItem;
                        if (std.Cutoff > 0 && std.Cutoff >= v)
                            v = 0;
                    }
                    return Mibedor.Devices.Utilities.Miscellaneous.CalculateComponentMult(v, calItem);
                }
                #endregion

                #region Properties
                /// <summary>
                /// Object ID 0 exposes the variable attribute as plain text.
                /// </summary>
                [ObjectID(0)]
                public string Va
                {
                    get { return va.Text; }
                }
                #endregion


                #region Constructors
                public ComponentApp(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi) { }
                public ComponentApp(IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi) : base(pISec, objId, ofs, idx, fi) { }
                public ComponentApp(IDeviceObject pIObj, byte pSensorClassAndID,Stream stream) :
                    base(pIObj,-1,0,-1,null)
                {
                    // As in Component, byte 0 comes from the caller and the children from index 1
                    // on are read from the stream in order.
                    sensorClassAndID.Value = pSensorClassAndID;
                    for (int i = 1; i <  children.Length; i++)
                        children[i].Read(stream);
                }
                public ComponentApp(IDeviceObject pIObj, int objId, uint ofs, int idx, byte pSensorClassAndID, IMoleComponentCalItem iCalItem) :
                    base(pIObj,objId,ofs,idx,null)
                {
                    // As in Component, only the class/ID byte and the two table IDs are set.
                    _init(this, pSensorClassAndID,iCalItem);
                }
                #endregion

                #region Methods (private)

                static void _init(AnalysisResults.ComponentApp cmp, byte pSensorClassAndID, IMoleComponentCalItem iCalItem)
                {
                    cmp.sensorClassAndID.Value = pSensorClassAndID;
                    // The pivot ID and ordinal are cut to a byte, so values above 255 wrap around.
                    cmp.pivotTableID.Value = (byte)iCalItem.PivotID;
                    cmp.calTableID.Value = (byte)iCalItem.Ordinal;
                }
                static float _getValue(AnalysisResults.ComponentApp cmp)
                {
                    // A zero count divides by 1, so the raw total is returned. For example, a
                    // total of 9 over 0 samples gives 9.
                    double d = (cmp.sampleCount.Value > 0 ? cmp.sampleCount.Value : 1);
                    double v = cmp.sampleTotal.Value / d;
                    return Convert.ToSingle(v);
                }
                static string[] _getRawData(AnalysisResults.ComponentApp cmp)
                {
                    // Three entries, matching the three object IDs in objids.
                    string[] names = new string[objids.Length];
                    names[0] = cmp.sampleTotal.Text;
                    names[1] = cmp.sampleCount.Text;
                    // The third column shows the variable attribute's value (Va) instead of a
                    // computed value, matching ParsedString in objids.
                    names[2] = cmp.va.Text;
                    return names;
                }
                #endregion

                /// <summary>
                /// The third ID is ParsedString, matching the va text placed in the third column by
                /// _getRawData.
                /// </summary>
                static readonly int[] objids = {(int)ComponentID.SampleTotal, (int)ComponentID.SampleCount, (int)ComponentID.ParsedString };
               
            }
            #endregion
            #region ComponentTCD
            [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
            private partial class ComponentTCD : DeviceObject, IAnalysisResultItemTCD
            {
                /// <summary>
                /// The stage codes 1-7 fit in the low bits and can be combined with PKS_INVALID.
                /// For example, 0x85 is a processed peak that is flagged invalid.
                /// </summary>
                const byte PKS_STARTED = 0x01;
                const byte PKS_ENDED = 0x02;
                const byte PKS_CAP_POS = 0x03;
                const byte PKS_CAP_NEG = 0x04;
                const byte PKS_PROCESSED = 0x05;
                const byte PKS_SUMMED = 0x06;
                const byte PKS_SUMMATION = 0x07;
                /// <summary>
                /// The 0x80 bit flags an invalid peak, separate from the stage codes 1-7 held in
                /// the low bits.
                /// </summary>
                const byte PKS_INVALID = 0x80;


                private DTByte sensorClassAndID;
                private DTByte pivotTableID;
                private DTByte calTableID;
                /// <summary>
                /// The state byte is where the PKS_ stage codes and the invalid flag above would
                /// apply.
                /// </summary>
                private DTByte state;
                private DTSingle gain;
                private DTSingle offset;
                /// <summary>
                /// The peak is described by three time/value pairs (start, maximum and stop), with
                /// times held in the 15-bit analysis tick type.
                /// </summary>
                private DTAnalysisTicks15 startTm;//peak start time
                private DTInt32 startVl;         //  start value
                private DTAnalysisTicks15 maxTm; //      max time
                /// <summary>
                /// The peak height is the raw value at the maximum, as a signed 32-bit integer.
                /// </summary>
                private DTInt32 rawHeight;       //      max value
                private DTAnalysisTicks15 stopTm;//  end time
                private DTInt32 stopVl;          // end value
                /// <summary>
                /// The area is kept in 64 bits, since a sum of many 32-bit samples can exceed the
                /// Int32 range.
                /// </summary>
                private DTInt64 rawArea;         //rawArea
                /// <summary>
                /// The baseline and analytical methods are stored as enums, recording how the peak
                /// was integrated.
                /// </summary>
                private DTEnum<edbBaselineMethod> blMethod;//baseline
                private DTEnum<edbAnalyticalMethod> anaMethod;//analytical
            }
            #endregion
        }
    }
}
