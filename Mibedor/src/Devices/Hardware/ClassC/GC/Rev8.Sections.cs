/*
 * Declares the setup sections of the GC application and the BaseApp that ties them together.
 * BaseApp stores the sections, registers the shared core-results poll sized from the core-results
 * section, and creates analysis or calibration results collections on request. ApplicationIO maps
 * terminal positions to the objects of the analog and discrete I/O sections. That mapping is built
 * once in XRef from a static channel table, which also supplies default channel names. The other
 * sections are fixed-size arrays of device records: stream lockouts, physical properties,
 * timed-event tables, and factory and in-use calibration tables. Their Sz constants and AccessSize
 * overrides give the byte sizes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
// The stream lockout record, the same as Valnoria's.
using StreamLockout = Mibedor.Devices.Hardware.ClassD.Valnoria.Rev1_0.StreamLockouts.Record;

namespace Mibedor.Devices.Hardware.ClassC.GC
{
    internal partial class Rev8
    {
        /// <summary>
        /// Common base of the GC application revisions: the board I/O names, the results
        /// collections and the core-results poll key.
        /// </summary>
        private class BaseApp : Application, IDeviceApplication
        {
            /// <summary>
            /// Mirrors the outer constant so that the clamp in CreateResultsCollection uses the
            /// archive size.
            /// </summary>
            internal const int MAX_ANALYSIS_IN_ARCHIVE = Rev8.MAX_ANALYSIS_IN_ARCHIVE;

            /// <summary>
            /// Sets the sections, then registers the shared core-results poll with the size of the
            /// core-results section.
            /// </summary>
            protected new void _setAppAndIO(Discovery dInfo, IDeviceApplication pIApp, IDeviceSection[] sections)
            {
                // The base call comes first, so the core-results section can then be looked up by
                // code among the sections just set.
                base._setAppAndIO(dInfo, pIApp, sections);
                IDeviceSection core = this[SectionCode.Results_Core_System];
                // AccessSize(0) gives the core section's size with no records. The key pairs the
                // Device_Result access code at index 0 with the core section's code.
                _registerAnalysisCoreKey(new CommSharedDataRegistryKey(DeviceCore.CreateKey(OSAccessCode.Device_Result, 0), core.AccessSize(0), SectionCode.Results_Core_System));
            }

            public string GetDefaultName(int arrayIndex, edbChannelType dCls, edbDataDirection dDir)
            {
                return ApplicationIO.GetDefaultName(arrayIndex, dCls, dDir);
            }

            public int GetIOIndexViaTerminalName(string nameOnBoard)
            {
                return BoardIORevD.GetIOIndexViaTerminalName(nameOnBoard);
            }

            /// <summary>
            /// The analysis archive gives an analysis collection and the live calibration results
            /// a calibration collection; a count of zero or less, or one above the archive, takes
            /// the archive's size.
            /// </summary>
            public IAnalysisResults CreateResultsCollection(SectionCode sCode, int numCapture)
            {
                // E.g. with an archive size of N, both 0 and N + 1 become N, while 5 stays 5.
                int count = (numCapture <= 0 || numCapture > MAX_ANALYSIS_IN_ARCHIVE) ? MAX_ANALYSIS_IN_ARCHIVE : numCapture;
                switch (sCode)
                {
                    case SectionCode.Result_Analysis:
                        return new AnalysisResults(iApp, count);
                    case SectionCode.Results_Calibration:
                        // A calibration collection gets the live calibration access code and the
                        // clamped count.
                        return new CalibrationInstResults(iApp, OSAccessCode.Device_Calibration_Result, count);
                }
                // Any other section code yields null.
                return null;
            }

            /// <summary>
            /// The two calibration results archives give a calibration results collection.
            /// </summary>
            public override IAnalysisResults CreateResultsCollection(uint osCode, int numCapture)
            {
                // Only the two archive codes are accepted, and numCapture is passed on unchanged
                // with no clamp; every other code gives null.
                switch ((OSAccessCode)osCode)
                {
                    case OSAccessCode.Device_CalResults_Archive_1:
                    case OSAccessCode.Device_CalResults_Archive_2:
                        return new CalibrationInstResults(iApp, (OSAccessCode)osCode, numCapture);
                }
                return null;
            }
        }

        /// <summary>
        /// The board's channels in terminal order. The board has no flex channels, so the section
        /// holds no device data.
        /// </summary>
        private class ApplicationIO : DeviceSection, IApplicationIO
        {
            /// <summary>
            /// Binds one terminal position to its handler object; type, direction and source are
            /// read from _ioInfo at the same position.
            /// </summary>
            private class IOChannel : IIOChannel
            {
                private IDeviceObject myHandler;
                private int myAbsIndex;

                public edbChannelType IOType { get { return _ioInfo[myAbsIndex].Cls; } }
                public edbDataDirection IODirection { get { return _ioInfo[myAbsIndex].Dir; } }
                public edbDataSource Source { get { return _ioInfo[myAbsIndex].Src; } }
                public IDeviceObject Handler { get { return myHandler; } }

                public IOChannel(IDeviceObject handler, int idx)
                {
                    myAbsIndex = idx;
                    myHandler = handler;
                }
                public override string ToString()
                {
                    // Shows the handler's text rather than the table name.
                    return myHandler.ToString();
                }
            }

            /// <summary>
            /// Channel indexes are positions in this table, the same as the terminal indexes of
            /// BoardIORevD: 0-9 inputs, 10-12 analog and frequency outputs, 13-32 discrete outputs
            /// and 33-40 the LEDs.
            /// </summary>
            private static PhyChannel[] _ioInfo = new PhyChannel[]
            {
                new PhyChannel("TCD Input", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
                new PhyChannel("AI #2", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog),
                new PhyChannel("DI #1", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("DI #2", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("DI #3", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("DI #4", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Telem In #1", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
                new PhyChannel("Telem In #2", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
                new PhyChannel("Telem In #3", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
                new PhyChannel("Telem In #4", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete),
                new PhyChannel("AO #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Analog),
                new PhyChannel("AO #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Analog),
                new PhyChannel("FO #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Frequency),
                new PhyChannel("Valve #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Valve #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Valve #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Valve #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Solenoid #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Solenoid #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Solenoid #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Solenoid #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Relay #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Relay #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Relay #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Relay #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("Telem Out #1", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
                new PhyChannel("Telem Out #2", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
                new PhyChannel("Telem Out #3", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
                new PhyChannel("Telem Out #4", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
                new PhyChannel("Telem Out #5", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
                new PhyChannel("Telem Out #6", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
                new PhyChannel("Telem Out #7", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
                new PhyChannel("Telem Out #8", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete),
                new PhyChannel("LED #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("LED #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("LED #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("LED #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("LED #5", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("LED #6", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("LED #7", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete),
                new PhyChannel("LED #8", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete)
            };

            /// <summary>
            /// The section has no bytes of its own, so AccessSize returns 0 for any record count.
            /// </summary>
            internal const int Sz = 0;

            /// <summary>
            /// Stays null until XRef runs. The indexer reads it without a check, so XRef has to
            /// come first.
            /// </summary>
            private IOChannel[] terminals = null;

            public ApplicationIO(IDeviceApplication pIApp) : base(pIApp, 0x01EC, SectionCode.Setup_IOChannels, 6, 0) { }

            public override ushort AccessSize(int recordCount) { return Sz; }

            /// <summary>
            /// Builds the terminals in _ioInfo order: the analog inputs, the discrete inputs, the
            /// analog outputs (the last is the frequency output), then the discrete outputs.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                // Built only once; later XRef calls keep the first mapping.
                if (terminals == null)
                {
                    // The four I/O sections have to be present and of these types, because the
                    // results of the casts are used without null checks.
                    IAnalogIns aIns = this.App[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    IDiscreteIns dIns = this.App[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
                    IAnalogOuts aOuts = this.App[SectionCode.Setup_Analog_Output] as IAnalogOuts;
                    IDiscreteOuts dOuts = this.App[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                    // idx carries on across all four loops, so each group starts where the
                    // previous one ended, and the MAX_ counts have to match the table's layout.
                    int idx = 0;
                    terminals = new IOChannel[_ioInfo.Length];
                    for (int i = 0; i < MAX_ANALOG_INPUT; i++, idx++)
                        terminals[idx] = new IOChannel(aIns.AnalogInputs.GetAbsItem(i), idx);
                    for (int i = 0; i < MAX_DISCRETE_INPUT; i++, idx++)
                        terminals[idx] = new IOChannel(dIns.DiscreteInputs.GetAbsItem(i), idx);
                    for (int i = 0; i < MAX_ANALOG_OUTPUT; i++, idx++)
                        terminals[idx] = new IOChannel(aOuts.AnalogOutputs.GetAbsItem(i), idx);
                    // This loop runs to the end of the table rather than to a count, so every
                    // remaining position, from the valves to the LEDs, is taken from the discrete
                    // outputs in order.
                    for (int i = 0; idx < _ioInfo.Length; i++, idx++)
                        terminals[idx] = new IOChannel(dOuts.DiscreteOutputs.GetAbsItem(i), idx);
                }
            }

            /// <summary>
            /// The GC has no tape stepper.
            /// </summary>
            public bool HasStepper { get { return false; } }

            /// <summary>
            /// No channel of this board changes type, so there is nothing to toggle.
            /// </summary>
            public void ToggleIOType(int ioChannelID) { }

            public IIOChannel this[int ioChannelID]
            {
                // Negative ids and ids past the table give null.
                get { return (ioChannelID >= 0 && ioChannelID < terminals.Length) ? terminals[ioChannelID] : null; }
            }

            /// <summary>
            /// Name of the arrayIndex-th channel of a class and direction in _ioInfo. The analog
            /// output section also holds the frequency output, so analog outputs run on into it.
            /// Returns null for an index past the range.
            /// </summary>
            internal static string GetDefaultName(int arrayIndex, edbChannelType dCls, edbDataDirection dDir)
            {
                // n counts the matching channels seen so far; a negative index skips the loop and
                // returns null.
                int n = 0;
                for (int i = 0; i < _ioInfo.Length && arrayIndex >= 0; i++)
                {
                    // Direction is checked first, so inputs and outputs are numbered separately.
                    if (_ioInfo[i].Dir != dDir) continue;
                    // A request for an analog output also counts the frequency channel, so index 1
                    // gives "AO #2" and index 2 gives "FO #1". A frequency request matches only by
                    // class, so its index 0 also gives "FO #1".
                    if (_ioInfo[i].Cls == dCls || (dCls == edbChannelType.Analog && dDir == edbDataDirection.Output && _ioInfo[i].Cls == edbChannelType.Frequency))
                    {
                        // E.g. index 4 of the discrete inputs is "Telem In #1", after DI #1 to #4.
                        if (n == arrayIndex) return _ioInfo[i].Name;
                        n++;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Stream lockouts, MAX_STREAM_LOCKOUT records behind a 4-byte count.
        /// </summary>
        private class StreamLockouts : DeviceSection, ILockouts
        {
            /// <summary>
            /// Full size with every lockout slot present; AccessSize gives the size for a given
            /// count.
            /// </summary>
            internal const int Sz = 4 + (StreamLockout.Sz * MAX_STREAM_LOCKOUT);

            [ObjectID(426)]
            [DeviceArray(typeof(StreamLockout), MAX_STREAM_LOCKOUT, true, true, true)]
            [InheritLvlUp]
            [AddByKeyOnly]
            DTArray<ILockout> items;

            public TDeviceArray<ILockout> Array { get { return items; } }

            public StreamLockouts(IDeviceApplication pIApp) : base(pIApp, 426, SectionCode.Setup_Stream_Lockout, 29, 0) { }

            /// <summary>
            /// The 4-byte count plus the records requested, so 0 records take 4 bytes.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return (ushort)(4 + (recordCount * StreamLockout.Sz)); }
        }

        /// <summary>
        /// Component properties, MAX_CONSTANT_COLUMNS columns behind a 4-byte count.
        /// </summary>
        private class PhysicalProperties : DeviceSection, IPhysicalProperties
        {
            /// <summary>
            /// Full size with every column present.
            /// </summary>
            internal const int Sz = 4 + (DeviceCore.PhysicalProperty.Sz * MAX_CONSTANT_COLUMNS);

            [ObjectID(233)]
            [DeviceArray(typeof(DeviceCore.PhysicalProperty), MAX_CONSTANT_COLUMNS, true, true, true)]
            [InheritLvlUp]
            DTArray<IPhysicalProperty> items;

            public TDeviceArray<IPhysicalProperty> Properties { get { return items; } }

            public PhysicalProperties(IDeviceApplication pIApp) : base(pIApp, 233, SectionCode.Setup_Properties, 26, 0) { }

            /// <summary>
            /// The 4-byte count plus one property per requested record.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return (ushort)(4 + (recordCount * DeviceCore.PhysicalProperty.Sz)); }
        }

        /// <summary>
        /// One timed event: an analysis event code and the time it runs at.
        /// </summary>
        private class TimedEvent : DeviceObject, ITimedEvent
        {
            /// <summary>
            /// One byte of code and two bytes of ticks.
            /// </summary>
            internal const int Sz = 3;

            /// <summary>
            /// The code is also an entry of dictionary 0, which Text uses to name the event.
            /// </summary>
            [ObjectID(248), DictionaryEntry(0)]
            private DTByte code;
            [ObjectID(249)]
            private DTAnalysisTicks15 ticks;

            [Browsable(false)]
            public int SensorIndex { get { return 0; } set { } }
            /// <summary>
            /// The unused time 0xFFFF displays as "----"; the setter parses text through Translate.
            /// </summary>
            public string TicksText { get { return ticks.Value == 0xFFFF ? "----" : ticks.ToString(); } set { ticks.Translate(value); } }
            /// <summary>
            /// A code of 0xFF marks an unused slot, the value Invalidate writes.
            /// </summary>
            public bool IsValid { get { return code.Value != 0xFF; } }
            public bool IsFiltered { get { return true; } }
            public byte Code { get { return code.Value; } set { code.Value = value; } }
            /// <summary>
            /// Values are cast to ushort, so anything above 65535 keeps only its low 16 bits.
            /// </summary>
            public int Ticks { get { return ticks.Value; } set { ticks.Value = (ushort)value; } }

            public TimedEvent(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi) { }

            public override string Text { get { return App.PublishDictionary(0).Text(code.Value); } }
            public override string ObjectName { get { return string.Format("{0} @ {1}", Text, ticks.ToString()); } }
            public override void Invalidate()
            {
                // Writes the unused markers that IsValid and TicksText test for.
                code.Value = 255;
                ticks.Value = 65535;
            }
            public override string ToString()
            {
                return ObjectName;
            }
        }

        /// <summary>
        /// The timed-event tables, one per calibration table, stored back to back. Each table is a
        /// 4-byte event count and MAX_TIMED_EVENTS / MAX_CALIBRATION_TABLES events.
        /// </summary>
        private class TimedEvents : DeviceSection, ITimedEventTables
        {
            /// <summary>
            /// Sorts events by time; events that are not in use go last.
            /// </summary>
            private class evtCompare : System.Collections.IComparer
            {
                public int Compare(object x, object y)
                {
                    ITimedEvent a = x as ITimedEvent, b = y as ITimedEvent;
                    // Any valid event comes before any unused one, and events of equal validity
                    // are ordered by ticks ascending. E.g. valid at 30, unused, and valid at 10
                    // sort to 10, 30, unused.
                    if (a.IsValid != b.IsValid) return a.IsValid ? -1 : 1;
                    return a.Ticks.CompareTo(b.Ticks);
                }
            }

            private class Record : DeviceObject, ITimedEventTable
            {
                /// <summary>
                /// Integer division shares the event capacity evenly among the tables; any
                /// remainder is left unused.
                /// </summary>
                internal const int MaxEvents = MAX_TIMED_EVENTS / MAX_CALIBRATION_TABLES;
                /// <summary>
                /// Each table is its 4-byte count plus MaxEvents three-byte events.
                /// </summary>
                internal const int Sz = 4 + (MaxEvents * TimedEvent.Sz);

                [ObjectID(371)]
                [DeviceArray(typeof(TimedEvent), MaxEvents, CountSerializationType.Count, true, true)]
                [InheritLvlUp]
                DTArray<ITimedEvent> events;

                public TDeviceArray<ITimedEvent> Events { get { return events; } }

                public void SortByTime()
                {
                    // Unused slots collect at the end after sorting, because evtCompare ranks them
                    // last.
                    events.Sort(new evtCompare());
                }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi) { }

                public override string ObjectName
                {
                    get { return string.Format("{0} #{1}", Language.Name(232, App), Ordinal + 1); }
                }
                public override string ToString()
                {
                    return ObjectName;
                }
            }

            /// <summary>
            /// The tables carry no count of their own, so the section is just the tables back to
            /// back.
            /// </summary>
            internal const int Sz = Record.Sz * MAX_CALIBRATION_TABLES;

            [ObjectID(232)]
            [DeviceArray(typeof(Record), MAX_CALIBRATION_TABLES, CountSerializationType.None, false, false)]
            [InheritLvlUp]
            DTArray<ITimedEventTable> tables;

            public TDeviceArray<ITimedEventTable> Tables { get { return tables; } }

            public ITimedEventTable GenerateCompatible(IDeviceObject iObj)
            {
                // Detached table with the record object id 371, outside this section's array.
                return new Record(iObj, 371, 0, -1, null);
            }

            public TimedEvents(IDeviceApplication pIApp) : base(pIApp, 232, SectionCode.Setup_Events_Analysis, 25, 0) { }

            /// <summary>
            /// Always the whole section, whatever the record count.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return Sz; }
        }

        /// <summary>
        /// A calibration table: the normalize flag, the analysis time and the component entries.
        /// </summary>
        private class CalTable : DeviceObject, IMoleComponentCalTable
        {
            /// <summary>
            /// One TCD component entry of a calibration table.
            /// </summary>
            private class ComponentTCD : DeviceObject, IMoleComponentCalItemTCD
            {
                /// <summary>
                /// Eight one-byte fields, three 2-byte fields, the 4-byte cutoff and six 4-byte
                /// floats: 42 bytes.
                /// </summary>
                internal const int Sz = 8 + (3 * 2) + 4 + (6 * 4);

                [ObjectID(170)]
                [CrossReference(SectionCode.Setup_Pivot_Table)]
                DTByte pivotID;
                [ObjectID(536)]
                DTByte sensorIndex;
                [ObjectID(130)]
                DTEnum<edbAnalyticalMethod> analysisMethod;
                [ObjectID(132)]
                DTEnum<edbBaselineMethod> baselineMethod;
                [ObjectID(131)]
                DTEnum<edbRetentionTimeUpdate> rtUpdate;
                [ObjectID(495)]
                DTEnum<edbCalGasEntryUnits> calGasUnits;
                [ObjectID(129)]
                DTBoolean responseFactorFixed;
                DTByte pseudoPivotIndex;
                [ObjectID(125)]
                DTAnalysisTicks15 retentionTicks;
                [ObjectID(126)]
                DTAnalysisTicks15 retentionTicksDeviation;
                DTUInt16 spare;
                [ObjectID(124)]
                DTInt32 cutoff;
                [ObjectID(310)]
                DTSingle reportRange;
                [ObjectID(118)]
                DTSingle span;
                [ObjectID(120)]
                DTSingle factor;
                [ObjectID(121)]
                DTSingle factorDeviation;
                [ObjectID(122)]
                DTSingle b;
                [ObjectID(123)]
                DTSingle bDeviation;

                public byte PivotID { get { return pivotID.Value; } set { pivotID.Value = value; } }
                public byte SensorIndex { get { return sensorIndex.Value; } set { sensorIndex.Value = value; } }
                [Browsable(false)]
                public edbSensorClass SensorClass { get { return edbSensorClass.TCD; } set { } }
                public edbCalGasEntryUnits CalGasUnits { get { return calGasUnits.Value; } set { calGasUnits.Value = value; } }
                public float ReportRange { get { return reportRange.Value; } set { reportRange.Value = value; } }
                public float Span { get { return span.Value; } set { span.Value = value; } }
                /// <summary>
                /// Factor and B are stored in single precision, so a double written here is rounded
                /// to float.
                /// </summary>
                public double Factor { get { return factor.Value; } set { factor.Value = (float)value; } }
                public float FactorDeviation { get { return factorDeviation.Value; } set { factorDeviation.Value = value; } }
                public double B { get { return b.Value; } set { b.Value = (float)value; } }
                public float BDeviation { get { return bDeviation.Value; } set { bDeviation.Value = value; } }
                public bool ResponseFactorFixed { get { return responseFactorFixed.Value; } set { responseFactorFixed.Value = value; } }
                /// <summary>
                /// The method enums are exposed as the field objects themselves; PeakTCD reads them
                /// through Value.
                /// </summary>
                public DTEnum<edbAnalyticalMethod> AnalysisMethod { get { return analysisMethod; } }
                public DTEnum<edbBaselineMethod> BaselineRemovalMethod { get { return baselineMethod; } }
                public DTEnum<edbRetentionTimeUpdate> RetentionTimeUpdateMethod { get { return rtUpdate; } }
                public int Cutoff { get { return cutoff.Value; } set { cutoff.Value = value; } }
                public string RetentionTime { get { return retentionTicks.Text; } set { retentionTicks.Translate(value); } }
                public string RetentionTimeDeviation { get { return retentionTicksDeviation.Text; } set { retentionTicksDeviation.Translate(value); } }
                public ushort RetentionTicks { get { return retentionTicks.Value; } set { retentionTicks.Value = value; } }
                public ushort RetentionTicksDeviation { get { return retentionTicksDeviation.Value; } set { retentionTicksDeviation.Value = value; } }
                public byte PseudoPivotIndex { get { return pseudoPivotIndex.Value; } set { pseudoPivotIndex.Value = value; } }
                /// <summary>
                /// The entry belongs to the table it is stored in.
                /// </summary>
                [Browsable(false)]
                public byte CalibrationTableIndex { get { return (byte)Parent.Parent.Ordinal; } set { } }

                public ComponentTCD(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi) { }

                public override string ObjectName
                {
                    // Uses the pivot's name, or the base name when the pivot has none.
                    get { return App.GetPivotName(pivotID.Value) ?? base.ObjectName; }
                }
                public override string ToString()
                {
                    return ObjectName;
                }
            }

            /// <summary>
            /// Normalize, spare and analysis time take 4 bytes, followed by the 4-byte component
            /// count and room for MAX_PIVOT_ITEMS components.
            /// </summary>
            internal const int Sz = 4 + 4 + (ComponentTCD.Sz * MAX_PIVOT_ITEMS);

            [ObjectID(130)]
            DTEnum<edbStandardDiscreteState> normalize;
            DTByte spare;
            [ObjectID(193)]
            DTAnalysisTicks15 analysisTicks;
            [ObjectID(245)]
            [DeviceArray(typeof(ComponentTCD), MAX_PIVOT_ITEMS, CountSerializationType.Count, true, true)]
            [InheritLvlUp]
            DTArray<IMoleComponentCalItem> items;

            public edbStandardDiscreteState Normalize { get { return normalize.Value; } set { normalize.Value = value; } }
            public ushort AnalysisTicks { get { return analysisTicks.Value; } set { analysisTicks.Value = value; } }
            public string AnalysisTime { get { return analysisTicks.Text; } set { analysisTicks.Translate(value); } }
            public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }

            public CalTable(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                : base(pIObj, objId, ofs, idx, fi) { }

            public override string ObjectName
            {
                get { return string.Format("{0} #{1}", Language.Name(235, App), Ordinal + 1); }
            }
            public override string ToString()
            {
                return ObjectName;
            }
        }

        /// <summary>
        /// The factory-set calibration tables.
        /// </summary>
        private class ComponentFactoryCalInfo : DeviceSection, IMoleComponentCalTables
        {
            /// <summary>
            /// The tables are stored without a count, so the size is fixed.
            /// </summary>
            internal const int Sz = CalTable.Sz * MAX_CALIBRATION_TABLES;

            [ObjectID(231)]
            [DeviceArray(typeof(CalTable), MAX_CALIBRATION_TABLES, CountSerializationType.None, false, false)]
            [InheritLvlUp]
            DTArray<IMoleComponentCalTable> tables;

            public TDeviceArray<IMoleComponentCalTable> Tables { get { return tables; } }

            public IMoleComponentCalTable GenerateCompatible(IDeviceObject iObj)
            {
                // Detached table with the section's object id 231, outside the array.
                return new CalTable(iObj, 231, 0, -1, null);
            }

            public ComponentFactoryCalInfo(IDeviceApplication pIApp) : base(pIApp, 231, SectionCode.Setup_Calibration_Tables, 24, 0) { }

            /// <summary>
            /// Always the whole section, whatever the record count.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return Sz; }
        }

        /// <summary>
        /// The calibration tables in use, updated by the device at each calibration.
        /// </summary>
        private class ComponentDeviceCalInfo : DeviceSection, IMoleComponentCalTables
        {
            /// <summary>
            /// Uses the same size formula as the factory section.
            /// </summary>
            internal const int Sz = CalTable.Sz * MAX_CALIBRATION_TABLES;

            [ObjectID(235)]
            [DeviceArray(typeof(CalTable), MAX_CALIBRATION_TABLES, CountSerializationType.None, false, false)]
            [InheritLvlUp]
            DTArray<IMoleComponentCalTable> tables;

            public TDeviceArray<IMoleComponentCalTable> Tables { get { return tables; } }

            public IMoleComponentCalTable GenerateCompatible(IDeviceObject iObj)
            {
                // Detached table with the section's object id 235, outside the array.
                return new CalTable(iObj, 235, 0, -1, null);
            }

            public ComponentDeviceCalInfo(IDeviceApplication pIApp) : base(pIApp, 235, SectionCode.Archive_Calibration_Tables, 64, 0) { }

            /// <summary>
            /// Always the whole section, whatever the record count.
            /// </summary>
            public override ushort AccessSize(int recordCount) { return Sz; }
        }
    }
}
