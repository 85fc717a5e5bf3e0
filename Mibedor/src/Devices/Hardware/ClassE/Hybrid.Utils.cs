/*
 * Holds timed event records, a child-grouping node and the application's startup registration.
 * TimedEvent stores one event as a trace index, an event code and a 15 Hz tick count. It starts
 * out invalid (code 255, ticks 0xFFFF) and renders its text through the application's dictionary
 * 0, while MorphedObject wraps it as a SensorRecord or MiscRecord depending on whether the trace
 * index is below 7. DTComponentGroup only groups a supplied set of child objects and does no
 * stream input or output. BaseApp registers the shared-data key for core results when constructed
 * and delegates terminal-name lookups.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
#pragma warning restore IDE0001

namespace Mibedor.Devices.Hardware.ClassE
{
    partial class Hybrid
    {
        class TimedEvent : DeviceObject, ITimedEvent
        {
            /// <summary>
            /// Both subclasses differ only in the attribute on Code; they take the source's parent,
            /// object ID, byte offset and ordinal.
            /// </summary>
            private class SensorRecord : TimedEvent
            {
                [ObjectID(248)]
                public override byte Code { get => code.Value; set => code.Value = value; }
                public SensorRecord(TimedEvent rec) : base(rec) { }
            }
            private class MiscRecord : TimedEvent
            {
                [ObjectID(248)]
                public override byte Code { get => code.Value; set => code.Value = value; }
                public MiscRecord(TimedEvent rec) : base(rec) { }
            }
            internal const uint Sz = 4;

            private DTByte traceIndex;
            private DTByte code;
            private DTAnalysisTicks15 ticks;
            /// <summary>
            /// True unless the object was built through the constructor that takes pIsFiltered.
            /// </summary>
            readonly bool isFiltered;

            [DictionaryEntry(0)]
            public virtual byte Code { get => code.Value; set => code.Value = value; }

            /// <summary>
            /// Shows "----" for the unset value 0xFFFF; the setter parses text through Translate.
            /// </summary>
            [ObjectID(249)]
            public string TicksText
            {
                get
                {
                    if (ticks.Value == 0xFFFF)
                        return "----";
                    return ticks.ToString();
                }
                set
                {
                    ticks.Translate(value);
                }
            }
            /// <summary>
            /// Trace indexes 0 to 6 map to themselves, and any other stored byte reads as -1.
            /// Setting a value outside 0 to 6 stores 255; e.g. 3 stays 3, while 9 becomes 255 and
            /// reads back as -1.
            /// </summary>
            [ObjectID(536), DictionaryEntry(7)]
            public int SensorIndex { get => _convertTraceIndexToInt32(traceIndex.Value); set => traceIndex.Value = _convertTraceIndexToByte(value); }
            [ObjectID(249)]
            [System.ComponentModel.Browsable(false)]
            public int Ticks { get => (int)ticks.Value; set => ticks.Value = (ushort)value; }
            #region ITimedEvent Members
            /// <summary>
            /// 0xFFFF is the unset tick value written by Invalidate.
            /// </summary>
            public bool IsValid => ticks.Value < 0xFFFF;
            public bool IsFiltered => isFiltered;
            #endregion

            /// <summary>
            /// Every constructor invalidates the fields, so a new event reads as invalid until it
            /// is set.
            /// </summary>
            public TimedEvent(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi)
            {
                Invalidate();
                isFiltered = true;
            }
            protected TimedEvent(TimedEvent rec)
                : base(rec.Parent, rec.ObjectID, rec.ByteOffset, rec.Ordinal, null)
            {
                Invalidate();
                isFiltered = true;
            }
            protected TimedEvent(TimedEvent rec, bool pIsFiltered)
                : base(rec.Parent, rec.ObjectID, rec.ByteOffset, rec.Ordinal, null)
            {
                Invalidate();
                isFiltered = pIsFiltered;
            }
            #region Overrides
            /// <summary>
            /// Looks the code up in dictionary 0. When it is found, the name adds the tick time
            /// and, if an analog input exists at the trace index, that input's name in brackets; an
            /// unknown code yields the text of Language.Name(244).
            /// </summary>
            public override string ObjectName
            {
                get
                {
                    ADeviceDictionary iDic = App.PublishDictionary((byte)0);
                    int ordCode = iDic.GetItemIndex(code.Value);
                    if (ordCode >= 0)
                    {
                        IAnalogIns iAnIns = App[SectionCode.Setup_Analog_Input] as IAnalogIns;
                        IAnalogIn against = iAnIns.AnalogInputs.GetAbsItem(traceIndex.Value);
                        string dicText = iDic.Text(ordCode);
                        return against != null
                            ? string.Format("[{2}] {0} @ {1}", dicText, ticks.ToString(), against.Name)
                            : string.Format("{0} @ {1}", dicText, ticks.ToString());
                    }
                    return Language.Name(244);
                }
            }
            public override string Text
            {
                get
                {
                    ADeviceDictionary iDic = App.PublishDictionary((byte)0);
                    int index = iDic.GetItemIndex(code.Value);
                    if (index >= 0)
                        return iDic.Text(index);
                    return Language.Name(244);
                }
            }
            public override string ObjectPath => base.ObjectPath;
            /// <summary>
            /// Sentinels: code 255 and ticks 0xFFFF, which IsValid and TicksText test for.
            /// </summary>
            public override void Invalidate()
            {
                code.Value = 255;
                ticks.Value = 0xFFFF;
            }
            public override void Validate()
            {
                base.Validate();
            }
            #endregion
            #region Resolvers
            private static byte _convertTraceIndexToByte(int tIndex) => (byte)(((tIndex >= 0) && (tIndex < 7)) ? tIndex : 255);
            private static int _convertTraceIndexToInt32(byte tIndex) => (tIndex < 7) ? tIndex : -1;
            #endregion
            public override string ToString()
            {
                string evt = Language.EnumGetValue(typeof(edbAnalysisEventCode), code.Value, App);
                return string.Format("{0} @ {1}", evt, ticks.ToString());
            }
            /// <summary>
            /// Builds a new wrapper on each read.
            /// </summary>
            public object MorphedObject
            {
                get
                {
                    if (traceIndex.Value < 7) return new SensorRecord(this);
                    return new MiscRecord(this);
                }
            }
        } // TimedEvent
        /// <summary>
        /// Groups a supplied set of children under one object ID. Read, Write, Validate and
        /// Translate do nothing, so the group itself serializes nothing, and its text is the child
        /// count.
        /// </summary>
        class DTComponentGroup : DeviceObject
        {
            public override string Text => children.Length.ToString();
            public override string ObjectName => string.Format("{0} [{1}]", Language.Name(ObjectID), children.Length);
            public override bool IsGroup => true;

            public override edbDataTypeCode DataType => edbDataTypeCode.Complex;
            public override int BitSize => 1 * 8;

            #region Overrides
            public override void Validate() { }
            public override void Read(Stream stream) { }
            public override void Write(Stream stream) { }
            public override void Translate(object obj) { }

            public override IDeviceObject[] GetActiveChildren() => children;
            #endregion
            #region .Ctor
            /// <summary>
            /// The List overloads copy into a new array; the array overloads keep the caller's
            /// array itself.
            /// </summary>
            public DTComponentGroup(IDeviceObject pIObj, int dbId, uint ofs, int idx, List<IDeviceObject> list)
                : base(pIObj, dbId, ofs, idx, null) => children = list.ToArray();
            public DTComponentGroup(IDeviceObject pIObj, int dbId, uint ofs, int idx, IDeviceObject[] list)
                : base(pIObj, dbId, ofs, idx, null) => children = list;
            public DTComponentGroup(IDeviceObject pIObj, IDeviceObject baseObj, int idx, List<IDeviceObject> list)
                : base(pIObj, baseObj.ObjectID, baseObj.ByteOffset, idx, null) => children = list.ToArray();
            public DTComponentGroup(IDeviceObject pIObj, IDeviceObject baseObj, int idx, IDeviceObject[] list)
                : base(pIObj, baseObj.ObjectID, baseObj.ByteOffset, idx, null) => children = list;
            #endregion
            public override string ToString() =>
                ObjectName;
        }
        partial class BaseApp : Application, IDeviceApplication
        {
            /// <summary>
            /// Registers the core results key at construction, with size CoreResults.Sz and section
            /// Results_Core_System.
            /// </summary>
            public BaseApp() :
                base()
            {
                _registerAnalysisCoreKey(new CommSharedDataRegistryKey(
                    DeviceCore.CreateKey(OSAccessCode.Device_Result, 0),
                    (ushort)CoreResults.Sz,
                    SectionCode.Results_Core_System));
            }
            /// <summary>
            /// Delegates to ClassD.BoardIORevE.
            /// </summary>
            public int GetIOIndexViaTerminalName(string nameOnBoard) => ClassD.BoardIORevE.GetIOIndexViaTerminalName(nameOnBoard);
        }
    }
    
}
