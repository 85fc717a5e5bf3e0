/*
 * Holds one H2S analysis result record as typed device fields. These are the tick and sensor value
 * at zero, start and end, two rra values, a component value, the selected sensor, a state and a
 * pivot ID. PublishEvents turns the three tick stamps into TimedEvent entries, and GetInfoAtTime
 * builds display lines for a tick range. GetComponentValue derives a clamped rate from the start
 * and end values and hands it, with a calibration item, to Miscellaneous.CalculateComponentMult.
 * Raw export pairs the eight ids in objids with eight field texts in the same order, and the
 * constructor and Initialize set the same unused, invalid, 0xFFFF-pivot defaults.
 */
using System;
using System.Collections.Generic;
using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassC.H2S
{
    partial class Rev9
    {
        private class RuntimeComponent : DeviceObject, IAnalysisResultItemPD
        {
            #region IAnalysisResultItemPD
            internal const int Sz = 38;
            /// <summary>
            /// Reports true whatever the field contents; the record's condition is kept separately
            /// in State.
            /// </summary>
            public bool IsValid { get { return true; } }
            /// <summary>
            /// The setter casts to ushort, so -1 is stored as 0xFFFF, the default pivot set by the
            /// constructor and Initialize.
            /// </summary>
            public int PivotID { get { return pivotID.Value; } set { pivotID.Value = (ushort)value; } }
            //---------------------------
            public edbItemsStatePD State { get { return state.Value; } set { state.Value = value; } }
            public ushort TicksAtZero { get { return zeroTm.Value; } set { zeroTm.Value = value; } }
            public float SensorValueAtZero { get { return zeroVl.Value; } set { zeroVl.Value = value; } }
            public ushort TicksAtStart { get { return startTm.Value; } set { startTm.Value = value; } }
            public float SensorValueAtStart { get { return startVl.Value; } set { startVl.Value = value; } }
            public ushort TicksAtEnd { get { return endTm.Value; } set { endTm.Value = value; } }
            public float SensorValueAtEnd { get { return endVl.Value; } set { endVl.Value = value; } }
            public float Rra1 { get { return rra1.Value; } set { rra1.Value = value; } }
            public float Rra2 { get { return rra2.Value; } set { rra2.Value = value; } }
            /// <summary>
            /// A plain field rather than a device field; Initialize resets it to 0.
            /// </summary>
            public int CalibrationTableID { get { return calTableID; } set { calTableID = value; } }
            //---------------------------
            public int CalibrationTableItemID { get { return Ordinal; } set { } }
            public int SensorID
            {
                get
                {
                    // Primary maps to 0 and Secondary to 1. Unused, the default, and any other
                    // selection give -1, which PublishEvents passes on as each event's sensor
                    // index.
                    switch (channelID.Value)
                    {
                        case edbSensorSelection.Primary:    return 0;
                        case edbSensorSelection.Secondary:  return 1;
                   
                    }
                    return -1;
                }
            }
            public edbSensorSelection SelectedSensor
            {
                get
                {
                    return channelID.Value;
                }
                set
                {
                    channelID.Value = value;
                }
            }
            public edbSensorClass SensorClass { get { return edbSensorClass.H2S; } }
            public void PublishEvents(List<ITimedEvent> list)
            {
                // Adds the zero, start and end events in that order at offsets 0, 3 and 6 within
                // this record, stepping by TimedEvent.Sz. Each gets list.Count at the time of
                // adding as its index, so the three take consecutive positions. This overload
                // leaves IsFiltered at the TimedEvent constructor default of true.
                int sensorID = this.SensorID;
                uint offset = 0;
                list.Add(new TimedEvent(this, offset, list.Count, TimedEvent.SENSOR_ZERO_CODE, zeroTm.Value, sensorID)); offset += TimedEvent.Sz;
                list.Add(new TimedEvent(this, offset, list.Count, TimedEvent.SENSOR_START_CODE, startTm.Value, sensorID)); offset += TimedEvent.Sz;
                list.Add(new TimedEvent(this, offset, list.Count, TimedEvent.SENSOR_END_CODE, endTm.Value, sensorID));
            }
            public void PublishEvents(List<ITimedEvent> list, bool isFiltered)
            {
                // Same three events as the overload above, but each carries the given filter flag.
                int sensorID = this.SensorID;
                uint offset = 0;
                list.Add(new TimedEvent(this, offset, list.Count, TimedEvent.SENSOR_ZERO_CODE, zeroTm.Value, sensorID, isFiltered)); offset += TimedEvent.Sz;
                list.Add(new TimedEvent(this, offset, list.Count, TimedEvent.SENSOR_START_CODE, startTm.Value, sensorID, isFiltered)); offset += TimedEvent.Sz;
                list.Add(new TimedEvent(this, offset, list.Count, TimedEvent.SENSOR_END_CODE, endTm.Value, sensorID, isFiltered));
            }
            public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
            {
                _getInfo(this, list, minTimeIndex, maxTimeIndex);
            }
            public float GetComponentValue(IMoleComponentCalItem calItem)
            {
                // The rate from _getRawValue is combined with the calibration item by
                // Miscellaneous.CalculateComponentMult.
                return Devices.Utilities.Miscellaneous.CalculateComponentMult(_getRawValue(this), calItem);
            }
            public string[] GetRawDataHeaders()
            {
                // Headers come from objids, which must stay in step with the slot order in
                // _getRawData so each header sits over its value.
                return Devices.Utilities.Formatting.GetObjectIDNames(objids, this.SensorClass);
            }
            public string[] PublishRawData()
            {
                return _getRawData(this);
            }
            public void RemapCalInfo(IMoleComponentCalItem calItem)
            {
            }
            #endregion
            #region data
            /// <summary>
            /// Multiplier applied to the start-to-end drop per tick in _getRawValue.
            /// </summary>
            private const float FudgeFactor = 32f;

            private int calTableID = 0;
            #region ids

            /// <summary>
            /// Object IDs of the exported raw fields in column order: zero tick and value, start
            /// tick and value, end tick and value, rra1, rra2. They match the ObjectID attributes
            /// on the fields below.
            /// </summary>
            private static int[] objids = new int[]
            {
                357,
                356,
                359,
                358,
                361,
                360,
                383,
                385
            };
            #endregion
            #region iocs
            [ObjectID(357)]     private DTAnalysisTicks15   zeroTm;
            [ObjectID(356)]     private DTSingle            zeroVl;
            [ObjectID(359)]     private DTAnalysisTicks15   startTm;
            [ObjectID(358)]     private DTSingle            startVl;
            [ObjectID(361)]     private DTAnalysisTicks15   endTm;
            [ObjectID(360)]     private DTSingle            endVl;
            /// <summary>
            /// Read by Text and by the fallback lines of _getInfo; Initialize sets it to 0.
            /// </summary>
            [ObjectID(386)]     private DTSingle            componentValue;
            [ObjectID(383)]     private DTSingle            rra1;
            [ObjectID(385)]     private DTSingle            rra2;
            private DTSingle rra3;
            private DTEnum<edbSensorSelection> channelID;
            private DTEnum<edbItemsStatePD> state;
            
            private DTUInt16 pivotID;
            #endregion
            #endregion
            #region calc
            private static void _getInfo(RuntimeComponent item, List<string> list, int minTimeIndex, int maxTimeIndex)
            {
                // hasMatched makes the pivot title appear only once, before the first matching
                // event line, however many of the three ticks fall in the range.
                bool hasMatched = false;

                if (_isTimeMatch(item.zeroTm.Value, minTimeIndex, maxTimeIndex))
                {
                    _addTitle(item.App, item.pivotID.Value, hasMatched, list);
                    list.Add(_formatEvent(356, item.zeroVl.Value, item.zeroTm.Value, item.App));
                    hasMatched = true;
                }

                if (_isTimeMatch(item.startTm.Value, minTimeIndex, maxTimeIndex))
                {
                    _addTitle(item.App, item.pivotID.Value, hasMatched, list);
                    list.Add(_formatEvent(358, item.startVl.Value, item.startTm.Value, item.App));
                    hasMatched = true;
                }

                if (_isTimeMatch(item.endTm.Value, minTimeIndex, maxTimeIndex))
                {
                    _addTitle(item.App, item.pivotID.Value, hasMatched, list);
                    list.Add(_formatEvent(360, item.endVl.Value, item.endTm.Value, item.App));
                    hasMatched = true;
                }

                // When no tick stamp matched but either end of the range lies inside start to end,
                // the record is shown in full: title, component value to three decimals, then all
                // three events. Example: zero 50, start 100, end 200 and range 140 to 160 match no
                // stamp, but 140 is inside, so all five lines are added.
                if (hasMatched == false)
                {
                    if (item.Contains(minTimeIndex) || item.Contains(maxTimeIndex))
                    {
                        _addTitle(item.App, item.pivotID.Value, hasMatched, list);
                        list.Add(string.Format("{0} = {1:F3}", Language.Name(363, item.App), item.componentValue.Value));
                        list.Add(_formatEvent(356, item.zeroVl.Value, item.zeroTm.Value, item.App));
                        list.Add(_formatEvent(358, item.startVl.Value, item.startTm.Value, item.App));
                        list.Add(_formatEvent(360, item.endVl.Value, item.endTm.Value, item.App));
                    }
                }
            }
            private static bool _isTimeMatch(uint tick, int min, int max)
            {
                // A single-point range (min equal to max) needs an exact tick; otherwise both
                // bounds are inclusive. For example, tick 150 matches 100 to 150 but not 151 to
                // 200, and a range with min above max matches nothing.
                return (min == max ? tick == min : (tick >= min && tick <= max));
            }
            private static void _addTitle(IDeviceApplication iApp, int pivotID, bool hasMatched, List<string> list)
            {
                // Prefers the pivot description and falls back to the pivot name. Adds nothing
                // when both are empty or when a line has already matched.
                if (hasMatched == false)
                {
                    string strTitle = iApp.GetPivotDesc(pivotID);
                    if (string.IsNullOrEmpty(strTitle))
                        strTitle = iApp.GetPivotName(pivotID);
                    if (string.IsNullOrEmpty(strTitle) == false)
                        list.Add(strTitle);
                }
            }
            private static string _formatEvent(int id1, float value, int timeIndex, IDeviceApplication iApp)
            {
                string grp = Language.Name(id1, iApp);
                return string.Format("{0} = {1:F2} @ {2}", grp, value, DTAnalysisTicks15.Format(timeIndex));
            }
            private static string[] _getRawData(RuntimeComponent cmp)
            {
                // Length comes from objids, and each slot must hold the field whose id sits at the
                // same position, or headers and values would not line up.
                string[] raws = new string[objids.Length];
                raws[0] = cmp.zeroTm.Text;
                raws[1] = cmp.zeroVl.Text;
                raws[2] = cmp.startTm.Text;
                raws[3] = cmp.startVl.Text;
                raws[4] = cmp.endTm.Text;
                raws[5] = cmp.endVl.Text;
                raws[6] = cmp.rra1.Text;
                raws[7] = cmp.rra2.Text;
                return raws;
            }
            private static float _getRawValue(RuntimeComponent cmp)
            {

                // The rate is the drop in sensor value from start to end per tick, times
                // FudgeFactor, clamped at 0. Example: start 100 at 5.0 and end 140 at 3.0 give 2.0
                // / 40 * 32 = 1.6, while a rising value gives a negative rate and returns 0. When
                // end is not after start the result is 0, which also keeps the divisor above zero.
                if (cmp.startTm.Value < cmp.endTm.Value)
                {
                    float seconds = (cmp.endTm.Value - cmp.startTm.Value);
                    float delta = cmp.startVl.Value - cmp.endVl.Value;
                    float fValue = (delta / seconds) * FudgeFactor;

                    return Math.Max(0.0f, fValue);
                }
                else
                    return 0f;

            }
            #endregion
            public RuntimeComponent(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi)
            {
                // Starts as an unselected, invalid record with pivot 0xFFFF, the same values
                // Initialize restores.
                channelID.Value = edbSensorSelection.Unused;
                state.Value = edbItemsStatePD.Invalid;
                pivotID.Value = 0xFFFF;
            }
            public override string Text
            {
                get
                {
                    // Shows the stored component value, not the one GetComponentValue computes.
                    return componentValue.Value.ToString();
                }
            }
            public override string ObjectName
            {
                get
                {
                    // Pivot IDs 0 and 1 use the application's pivot name. Any other, including the
                    // 0xFFFF default, gives a numbered label from Ordinal + 1, so ordinal 0 shows
                    // #1.
                    if ((pivotID.Value < 2)) return App.GetPivotName(pivotID.Value);
                    else return String.Format("{0} #{1}", Language.Name(386, App), this.Ordinal + 1);
                }
            }
            public void Initialize()
            {
                // Resets the record for reuse: selection, state and pivot go back to the
                // constructor defaults, the calibration table to 0, and every tick, value and the
                // component value to 0.
                calTableID = 0;
                channelID.Value = edbSensorSelection.Unused;
                state.Value = edbItemsStatePD.Invalid;
                pivotID.Value = 0xFFFF;

                componentValue.Value = 0;

                startTm.Value = endTm.Value = zeroTm.Value = 0;
                startVl.Value = endVl.Value = zeroVl.Value = 0;
            }
            public bool Contains(int ticks)
            {
                // Inclusive tick range from start to end; after Initialize both are 0, so only
                // tick 0 is contained.
                return (ticks >= this.startTm.Value && ticks <= this.endTm.Value);
            }
            public override string ToString()
            {
                return ObjectName;
            }
        }
    }
}
