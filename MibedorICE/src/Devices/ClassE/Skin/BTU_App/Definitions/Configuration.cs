/*
 * Wraps a device application's alarm, stream and calibration sections in editable row objects for
 * grid binding. The constructor fills the analog, discrete-input and discrete-output target lists,
 * then builds the alarm rows (bit keys go to the discrete list, others to the limit list), up to
 * five calibration tables grouped by component set, and one Stream row per product stream, all
 * while isLoading is set. Each row keeps a reference back to this Configuration, so its setters
 * can look up text typed in the grid against the target lists and write the result straight into
 * the device object. Grid row deletions are forwarded to the device array by BindingListDeleting,
 * which ignores them while loading.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Services;
using System.ComponentModel;

using Misc = Mibedor.ICE.Utilities.Misc;

namespace Mibedor.ICE.Devices.ClassE.Skin.BTU_App.Definitions
{
    internal class Configuration
    {
        /// <summary>
        /// A device object that an alarm can watch or drive. Its display text is what _find
        /// compares against when a grid value is written back, so ToString and GetNames must
        /// produce the same text.
        /// </summary>
        public class TargetObject
        {
            private Mibedor.ICE.Types.IDeviceObject iObj;

            public Mibedor.ICE.Types.IDeviceObject IObj { get { return iObj; } }
            /// <summary>
            /// Builds a new variable attribute from the object's application and section on every
            /// read; the alarm setters store it as the alarm key.
            /// </summary>
            public Mibedor.ICE.Types.Interfaces.IVariableAttribute IVar
            {
                get
                {
                    return iObj.App.CreateVariableAttribute(iObj.Section, iObj);
                }
            }

            public TargetObject(Mibedor.ICE.Types.IDeviceObject pIObj) { iObj = pIObj; }

            public override string ToString()
            {
                // Bits show their short name; every other object shows its full path.
                if (iObj is Mibedor.ICE.Types.Classes.DTBit)
                    return iObj.ObjectName;
                return iObj.ObjectPath;
            }

            /// <summary>
            /// Clears the list, then adds the core result AI at each active analog input's Ordinal
            /// when that input's sensor class is not Unused, followed by the leaf objects under the
            /// stream results. The core results are only dereferenced when an analog setup section
            /// exists.
            /// </summary>
            public static void GetAnalogTargets(Mibedor.ICE.Types.IDeviceApplication iApp, List<TargetObject> list)
            {
                list.Clear();

                Types.Interfaces.ICoreResults ires = iApp[SectionCode.Results_Core_System] as Types.Interfaces.ICoreResults;
                IDeviceSection sec = iApp[SectionCode.Setup_Analog_Input];
                if (sec != null)
                {
                    IDeviceObject[] aia = ((Mibedor.ICE.Types.Interfaces.IAnalogIns)sec).AnalogInputs.GetActiveChildren();
                    foreach (Mibedor.ICE.Types.Interfaces.IAnalogIn ai in aia)
                        if (ai.SensorClass != edbSensorClass.Unused)
                            list.Add(new TargetObject(ires.AIs[ai.Ordinal]));
                }

                sec = iApp[SectionCode.Results_Stream];
                if (sec != null)
                {
                    IDeviceObject[] hra = sec.GetActiveChildren();
                    if (hra != null && hra.Length > 0)
                    {
                        // Only the first active child of the stream results is walked. A null or
                        // empty array is skipped.
                        foreach (IDeviceObject har in hra[0].GetActiveChildren())
                        {
                            // Each child of the first stream result group is expanded down to its
                            // leaves; a child with a null child array adds nothing.
                            IDeviceObject[] ioa = har.GetActiveChildren();
                            if (ioa != null)
                                foreach (IDeviceObject io in ioa)
                                    _add_Children(list, iApp, io);
                        }
                    }
                }
            }
            /// <summary>
            /// Takes the first active child of the core results section with ObjectID 66 and adds
            /// only its DTBit children. The loop stops at that first match; if nothing matches, the
            /// list stays empty.
            /// </summary>
            public static void GetDiscreteInputTargets(Mibedor.ICE.Types.IDeviceApplication iApp, List<TargetObject> list)
            {
                list.Clear();

                IDeviceObject[] ioa = iApp[SectionCode.Results_Core_System].GetActiveChildren();
                foreach (IDeviceObject i in ioa)
                    if (i.ObjectID == 66)
                    {
                        ioa = i.GetActiveChildren();
                        for (int j = 0; j < ioa.Length; j++)
                            if (ioa[j] is Mibedor.ICE.Types.Classes.DTBit)
                                list.Add(new TargetObject(ioa[j]));

                        break;
                    }
            }
            /// <summary>
            /// Same search with ObjectID 67. The position of each target in this list is the bit
            /// position that DiscreteOutput reads from and writes to an alarm's Ctrl mask.
            /// </summary>
            public static void GetDiscreteOutputTargets(Mibedor.ICE.Types.IDeviceApplication iApp, List<TargetObject> list)
            {
                list.Clear();

                IDeviceObject[] ioa = iApp[SectionCode.Results_Core_System].GetActiveChildren();
                foreach (IDeviceObject i in ioa)
                    if (i.ObjectID == 67)
                    {
                        ioa = i.GetActiveChildren();
                        for (int j = 0; j < ioa.Length; j++)
                            if (ioa[j] is Mibedor.ICE.Types.Classes.DTBit)
                                list.Add(new TargetObject(ioa[j]));

                        break;
                    }
            }

            /// <summary>
            /// Chooses name or path from the type of the first element only and applies that choice
            /// to every element. For a list holding a single kind of object this matches each
            /// element's ToString. An empty list gives an empty array.
            /// </summary>
            public static string[] GetNames(List<TargetObject> array)
            {
                string[] sa = new string[array.Count];

                if (sa.Length > 0)
                {
                    bool useName = (array[0].iObj is Mibedor.ICE.Types.Classes.DTBit);
                    for (int i = 0; i < sa.Length; i++)
                        sa[i] = useName ? array[i].iObj.ObjectName : array[i].iObj.ObjectPath;
                }
                return sa;
            }

            /// <summary>
            /// Depth-first walk that adds only leaves, meaning objects whose active-children array
            /// is null or empty, in child order. For example, children A (a leaf) and B (with
            /// leaves B1 and B2) add A, B1, B2. A null object adds nothing.
            /// </summary>
            private static void _add_Children(List<TargetObject> list, Mibedor.ICE.Types.IDeviceApplication iApp, IDeviceObject iObj)
            {
                if (iObj != null)
                {
                    IDeviceObject[] ioa = iObj.GetActiveChildren();
                    if (ioa == null || ioa.Length == 0)
                        list.Add(new TargetObject(iObj));
                    else
                        for (int i = 0; i < ioa.Length; i++)
                            _add_Children(list, iApp, ioa[i]);
                }
            }
        }

        /// <summary>
        /// Common base that ties a grid row to its Configuration and device object. The
        /// parameterless constructor leaves both null until SetAttributes is called, which
        /// bListChanged does for rows the grid adds.
        /// </summary>
        public class BaseTranslationObject
        {
            protected Configuration owner;
            protected Mibedor.ICE.Types.IDeviceObject iObj;

            #region Properties

            [Browsable(false)]
            public int SourceListOrdinal { get { return iObj.Ordinal; } }

            [Browsable(false)]
            public Mibedor.ICE.Types.IDeviceObject DeviceObject { get { return iObj; } }

            #endregion

            public BaseTranslationObject() { }
            public BaseTranslationObject(Configuration pOwner, Mibedor.ICE.Types.IDeviceObject pIObj)
            {
                SetAttributes(pOwner, pIObj);
            }
            public void SetAttributes(Configuration pOwner, Mibedor.ICE.Types.IDeviceObject pIObj)
            {
                owner = pOwner;
                iObj = pIObj;
            }
        }

        /// <summary>
        /// Grid row for one analog input. Zero and full scale are shown as text, and their setters
        /// ignore text that does not parse as a float.
        /// </summary>
        private class AnalogInputSetup : BaseTranslationObject
        {
            private Types.Interfaces.IAnalogIn iAI { get { return iObj as Types.Interfaces.IAnalogIn; } }

            #region Properties

            public string Name
            {
                get { return iAI.Name; }
                set { iAI.Name = value; }
            }
            public string ZeroScale
            {
                get { return iAI.OutputZero.ToString(); }
                set
                {
                    float v;
                    // For example, "abc" fails to parse and OutputZero keeps its previous value.
                    if (float.TryParse(value, out v))
                        iAI.OutputZero = v;
                }
            }
            public string FullScale
            {
                get { return iAI.OutputSpan.ToString(); }
                set
                {
                    float v;
                    if (float.TryParse(value, out v))
                        iAI.OutputSpan = v;
                }
            }

            #endregion

            #region Constructors

            public AnalogInputSetup() { }
            public AnalogInputSetup(Configuration pCfg, Types.Interfaces.IAnalogIn pIAnalogIn) : base(pCfg, pIAnalogIn) { }

            #endregion

            public override string ToString()
            {
                return iAI.Name;
            }
        }

        /// <summary>
        /// Grid row for one product stream. A stream counts as enabled only while its Ordinal is
        /// below the streams array Count. Most columns are derived constants whose setters discard
        /// the value.
        /// </summary>
        public class Stream
        {
            private Types.Interfaces.IProductStreams iSec;
            private Types.Interfaces.IProductStream iStream;

            private static string[] usage = new string[] { "Not", "Analysis", "Cal" };
            private static string[] detectors = new string[] { "DET1", "DET2" };

            /// <summary>
            /// Exact, case-sensitive match. Unknown text returns 0, so an unrecognised Use value is
            /// handled like "Not".
            /// </summary>
            private static int _findName(string[] list, string name)
            {
                for (int i = 0; i < list.Length; i++)
                    if (list[i] == name)
                        return i;

                return 0;
            }

            private bool isEnabled { get { return iStream.Ordinal < iSec.Array.Count; } }
            /// <summary>
            /// Calibration is only reported for enabled streams, so a disabled stream with a
            /// Calibration type still reads as "Not".
            /// </summary>
            private bool isCal
            {
                get
                {
                    if (iStream.Ordinal < iSec.Array.Count)
                        return iStream.StrType == edbProductStreamType.Calibration;
                    else
                        return false;
                }
            }
            public Types.Interfaces.IProductStream Item { get { return iStream; } }

            #region Properties

            public static string[] Usage { get { return usage; } }
            public static string[] Detectors { get { return detectors; } }

            public string Name
            {
                get { return iStream.Name; }
                set { iStream.Name = value; }
            }
            public string Use
            {
                // Returns "Not" when disabled, "Cal" when the type is Calibration, and otherwise
                // "Analysis".
                get
                {
                    if (!isEnabled)
                        return usage[0];
                    if (isCal)
                        return usage[2];
                    return usage[1];
                }
                set
                {
                    // Setting "Not" writes nothing. Whether the stream reads as enabled depends
                    // only on its ordinal against the array count, not on this column.
                    switch (_findName(usage, value))
                    {
                        case 0: // Not
                            break;
                        case 1: // Analysis
                            iStream.StrType = edbProductStreamType.Process;
                            break;
                        case 2: // Cal
                            iStream.StrType = edbProductStreamType.Calibration;
                            break;
                    }
                }
            }

            public string Detector
            {
                // Every enabled stream reports the first detector, and the setter discards the
                // value.
                get
                {
                    return (isEnabled) ? detectors[0] : string.Empty;
                }
                set { }
            }
            public string CD
            {
                // CD and TE read "0" for enabled streams and an empty string otherwise.
                get
                {
                    return (isEnabled) ? "0" : string.Empty;
                }
                set { }
            }
            public string TE
            {
                get
                {
                    return (isEnabled) ? "0" : string.Empty;
                }
                set { }
            }

            public string TotRuns
            {
                // TotRuns, AveRuns and Interval read "1" only for calibration streams. StartTime
                // is always empty and AutoCal is always false.
                get
                {
                    return (isCal) ? "1" : string.Empty;
                }
                set { }
            }
            public string AveRuns
            {
                get
                {
                    return (isCal) ? "1" : string.Empty;
                }
                set { }
            }
            public string StartTime
            {
                get
                {
                    return string.Empty;
                }
                set { }
            }
            public string Interval
            {
                get
                {
                    return (isCal) ? "1" : string.Empty;
                }
                set { }
            }
            public bool AutoCal
            {
                get
                {
                    return false;
                }
                set { }
            }

            public double PSIA
            {
                get
                {
                    // The stored PressureBase is converted for display with Units.Convert, and the
                    // setter applies the reverse conversion before narrowing to float.
                    return Units.Convert(Units.Category.Pressure, 4, 3, iStream.PressureBase);
                }
                set
                {
                    iStream.PressureBase = (float)Units.Convert(Units.Category.Pressure, 3, 4, value);
                }
            }
            public double Degrees
            {
                // Same round trip for TemperatureBase, with the unit codes swapped in the setter.
                get { return Units.Convert(Units.Category.Temperature, 0, 1, iStream.TemperatureBase); }
                set { iStream.TemperatureBase = (float)Units.Convert(Units.Category.Temperature, 1, 0, value); }
            }

            #endregion

            #region Constructors

            public Stream(Types.Interfaces.IProductStream pIStream)
            {
                iStream = pIStream;
                // Looks up the owning streams section once, because isEnabled and isCal compare
                // against its array Count on every read.
                iSec = iStream.App[SectionCode.Setup_Streams] as Types.Interfaces.IProductStreams;
            }

            #endregion
        }

        /// <summary>
        /// Alarm row base. DiscreteOutput maps the alarm's Ctrl bit mask to a discrete-output
        /// target by bit position.
        /// </summary>
        public class BaseAlarmItem : BaseTranslationObject
        {
            #region Properties
            protected Types.Interfaces.IAlarm iAlarm { get { return iObj as Types.Interfaces.IAlarm; } }

            public string DiscreteOutput
            {
                get
                {
                    // The index returned by Misc.IndexOfFirstSetBit selects the target at that
                    // position in the output list. For example, a result of 2 shows the third
                    // target's text. A negative result, or one past the end of the list, shows an
                    // empty string.
                    int i = Misc.IndexOfFirstSetBit(((Types.Interfaces.IAlarm)iObj).Ctrl);
                    if (i >= 0 && i < owner.discreteOutputTargets.Count)
                        return owner.discreteOutputTargets[i].ToString();
                    return string.Empty;
                }
                set
                {
                    // Finds the target whose text matches and sets Ctrl to that single bit,
                    // replacing any others. For example, the third target gives Ctrl = 4. Text
                    // with no match leaves Ctrl unchanged.
                    for (int i = 0; i < owner.discreteOutputTargets.Count; i++)
                        if (owner.discreteOutputTargets[i].ToString() == value)
                        {
                            ((Types.Interfaces.IAlarm)iObj).Ctrl = (ulong)(1 << i);
                            return;
                        }
                }
            }

            #endregion

            #region Constructors
            public BaseAlarmItem(Configuration pParent, Types.Interfaces.IAlarm pIAlarm)
                : base(pParent, pIAlarm)
            {
                SetAttributes(pParent, pIAlarm);
            }
            public BaseAlarmItem() : base() { }

            #endregion

            public override string ToString()
            {
                // Rows are labelled with the device object's Text.
                return iObj.Text;
            }
        }
        /// <summary>
        /// Alarm row for an analog key. Variable shows the key's referenced object path, or an
        /// empty string when there is none. The setter looks the text up among analog targets and
        /// replaces the key with a new variable attribute, ignoring unknown text.
        /// </summary>
        public class LimitAlarmItem : BaseAlarmItem
        {
            #region Properties

            public string Variable
            {
                get { return iAlarm.Key.ReferenceObject != null ? iAlarm.Key.ReferenceObject.ObjectPath : string.Empty; }
                set
                {
                    TargetObject t = _find(owner.analogTargets, value);
                    if (t != null)
                        iAlarm.Key = t.IVar;
                }
            }
            public string Mode
            {
                get { return iAlarm.Mode.ToString(); }
                set
                {
                    // Only the exact text of Ascending selects it; any other text, including
                    // empty, sets Descending.
                    if (edbAlarmSenseMode.Ascending.ToString() == value)
                        iAlarm.Mode = edbAlarmSenseMode.Ascending;
                    else
                        iAlarm.Mode = edbAlarmSenseMode.Descending;
                }
            }
            public string Setpoint
            {
                // Shown with two decimals, for example 5 reads "5.00". Text that does not parse
                // leaves the setpoint unchanged.
                get { return iAlarm.Setpoint.ToString("F2"); }
                set
                {
                    float v;
                    if (float.TryParse(value, out v))
                        iAlarm.Setpoint = v;
                }
            }
            public string DisplayText
            {
                get { return iAlarm.Desc; }
                set { iAlarm.Desc = value; }
            }

            #endregion

            #region Constructors

            public LimitAlarmItem(Configuration pParent, Types.Interfaces.IAlarm pIAlarm) : base(pParent, pIAlarm) { }
            public LimitAlarmItem() : base() { }

            #endregion
        }
        /// <summary>
        /// Alarm row for a bit key. Variable uses ObjectName, which matches the text that DTBit
        /// discrete-input targets give in ToString, so a value read back can be written again.
        /// </summary>
        public class DiscreteAlarmItem : BaseAlarmItem
        {
            #region Properties

            public string Variable
            {
                get { return iAlarm.Key.ReferenceObject != null ? iAlarm.Key.ReferenceObject.ObjectName : string.Empty; }
                set
                {
                    TargetObject t = _find(owner.discreteInputTargets, value);
                    if (t != null)
                        iAlarm.Key = t.IVar;
                }
            }
            public string Mode
            {
                get { return iAlarm.Mode.ToString(); }
                set
                {
                    // As in the limit alarm, any text other than Ascending sets Descending.
                    if (edbAlarmSenseMode.Ascending.ToString() == value)
                        iAlarm.Mode = edbAlarmSenseMode.Ascending;
                    else
                        iAlarm.Mode = edbAlarmSenseMode.Descending;
                }
            }
            public string DisplayText
            {
                get { return iAlarm.Desc; }
                set { iAlarm.Desc = value; }
            }

            #endregion

            #region Constructors

            public DiscreteAlarmItem(Configuration pParent, Types.Interfaces.IAlarm pIAlarm) : base(pParent, pIAlarm) { }
            public DiscreteAlarmItem() : base() { }

            #endregion
        }

        private Types.IDeviceApplication iApp;

        #region Properties

        public bool IsLoading { get { return isLoading; } }

        /// <summary>
        /// Each read builds a new name array from the current target list.
        /// </summary>
        public string[] AnalogTargets { get { return TargetObject.GetNames(analogTargets); } }
        public string[] DiscreteInputTargets { get { return TargetObject.GetNames(discreteInputTargets); } }
        public string[] DiscreteOutputTargets { get { return TargetObject.GetNames(discreteOutputTargets); } }
        /// <summary>
        /// After construction this always holds five tables, padded with empty ones.
        /// </summary>
        public CalibrationTable[] CalibrationTables { get { return calTables; } }

        public BindingList<Stream> Streams { get { return bListStreams; } }
        public BindingList<DiscreteAlarmItem> DiscreteAlarms { get { return bListDiscreteAlarms; } }
        public BindingList<LimitAlarmItem> LimitAlarms { get { return bListAnalogAlarms; } }

        #endregion

        #region Constructors

        public Configuration(IDeviceApplication pIApp)
        {
            // The binding flags are set before the lists are filled. Streams and analog-input
            // setups allow editing only; both alarm lists also allow adding and removing rows.
            iApp = pIApp;

            bListStreams.AllowEdit = true;
            bListDiscreteAlarms.AllowEdit = bListDiscreteAlarms.AllowNew = bListDiscreteAlarms.AllowRemove = true;
            bListAnalogAlarms.AllowEdit = bListAnalogAlarms.AllowNew = bListAnalogAlarms.AllowRemove = true;
            bListAnalogInSetup.AllowEdit = true;

            decompile();
        }

        #endregion

        public void BindingListDeleting(object sender, System.Windows.Forms.DataGridViewRowCancelEventArgs e, Types.IDeviceArray iArray)
        {
            // While loading this does nothing. Otherwise it takes the grid's data source, reads
            // the row's object and removes the device array entry at its SourceListOrdinal, so the
            // row object must derive from BaseTranslationObject.
            if (!isLoading)
            {
                IBindingList bl = ((System.Windows.Forms.DataGridView)sender).DataSource as IBindingList;
                BaseTranslationObject obj = bl[e.Row.Index] as BaseTranslationObject;
                iArray.RemoveAt(obj.SourceListOrdinal);
            }
        }

        /// <summary>
        /// Set during the load and while bListChanged rolls back a rejected row, so that
        /// list-change handling skips the changes made at those times.
        /// </summary>
        private bool isLoading = false;

        #region Decompile

        private List<TargetObject> analogTargets = new List<TargetObject>();
        private List<TargetObject> discreteInputTargets = new List<TargetObject>();
        private List<TargetObject> discreteOutputTargets = new List<TargetObject>();
        /// <summary>
        /// Fixed five slots. Slots fill from the front, and the grouping loop depends on that
        /// order.
        /// </summary>
        private CalibrationTable[] calTables = new CalibrationTable[5];
        private BindingList<Stream> bListStreams = new BindingList<Stream>();
        private BindingList<DiscreteAlarmItem> bListDiscreteAlarms = new BindingList<DiscreteAlarmItem>();
        private BindingList<LimitAlarmItem> bListAnalogAlarms = new BindingList<LimitAlarmItem>();
        private BindingList<AnalogInputSetup> bListAnalogInSetup = new BindingList<AnalogInputSetup>();

        private void decompile()
        {
            // isLoading covers the whole rebuild and is cleared in finally, even if a section
            // lookup or cast fails partway through.
            isLoading = true;
            try
            {
                TargetObject.GetAnalogTargets(iApp, analogTargets);
                TargetObject.GetDiscreteInputTargets(iApp, discreteInputTargets);
                TargetObject.GetDiscreteOutputTargets(iApp, discreteOutputTargets);

                Types.Interfaces.IAlarms alarms = iApp[SectionCode.Setup_Alarms] as Types.Interfaces.IAlarms;
                bListDiscreteAlarms.Clear();
                bListAnalogAlarms.Clear();
                // Each alarm setup goes to exactly one list: discrete when its key is a bit, limit
                // otherwise.
                for (int i = 0; i < alarms.AlarmSetups.Count; i++)
                {
                    Types.Interfaces.IAlarm ia = alarms.AlarmSetups[i];
                    if (ia.Key.IsBit)
                        bListDiscreteAlarms.Add(new DiscreteAlarmItem(this, ia));
                    else
                        bListAnalogAlarms.Add(new LimitAlarmItem(this, ia));
                }

                Types.Interfaces.IHybridMoleComponentCalTables htbl = iApp[SectionCode.Archive_Calibration_Tables] as Types.Interfaces.IHybridMoleComponentCalTables;
                // Components are resolved against the Analysis sensor-class table only.
                Types.Interfaces.IHybridMoleComponentCalTable itbl = htbl.GetTable(edbSensorClass.Analysis);

                Types.Interfaces.IHybridAnalyses als = iApp[SectionCode.Setup_Analyses] as Types.Interfaces.IHybridAnalyses;
                for (int i = 0; i < als.Array.Count; i++)
                {
                    List<Types.Interfaces.IMoleComponentCalItemTCD> lc = _getComponents(als.Array.GetAbsItem(i), itbl);

                    // Compares the analysis's components with the filled slots in order and stops
                    // at the first empty slot. With no match, the set takes the first free slot;
                    // once all five slots are used, further distinct sets are dropped. For
                    // example, sets {A,B}, {A,B} and {C} fill slot 0 with {A,B} and slot 1 with
                    // {C}, if IsMatch accepts equal sets.
                    bool found = false;
                    for (int j = 0; j < calTables.Length; j++)
                    {
                        if (calTables[j] == null)
                            break;

                        if (calTables[j].IsMatch(lc))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        for (int j = 0; j < calTables.Length; j++)
                            if (calTables[j] == null)
                            {
                                calTables[j] = new CalibrationTable(j, lc, itbl);
                                break;
                            }
                    }
                }
                // Pads the unused slots with empty tables so that callers never see a null entry.
                for (int i = 0; i < calTables.Length; i++)
                    if (calTables[i] == null)
                        calTables[i] = new CalibrationTable(i, new List<Types.Interfaces.IMoleComponentCalItemTCD>(), itbl);

                bListStreams.Clear();
                Types.Interfaces.IProductStreams pss = iApp[SectionCode.Setup_Streams] as Types.Interfaces.IProductStreams;
                // One Stream row for every entry up to Array.Length; each row decides for itself
                // whether it is enabled.
                for (int i = 0; i < pss.Array.Length; i++)
                    bListStreams.Add(new Stream(pss.Array.GetAbsItem(i)));
            }
            finally { isLoading = false; }
        }

        #endregion

        private void alarmListChanged(object sender, ListChangedEventArgs e)
        {
            // Forwards alarm list changes to bListChanged with the alarm setups array as the
            // device target.
            Types.Interfaces.IAlarms alarms = iApp[SectionCode.Setup_Alarms] as Types.Interfaces.IAlarms;
            bListChanged(sender, e, alarms.AlarmSetups);
        }

        private void bListChanged(object sender, ListChangedEventArgs e, Types.IDeviceArray iArray)
        {
            // On ItemAdded, if the array can grow, the new grid row is bound to a newly added
            // device item. Otherwise the row is removed with isLoading set, so the removal is not
            // handled again. Other change types do nothing.
            if (!isLoading)
            {
                IBindingList bl = sender as IBindingList;
                switch (e.ListChangedType)
                {
                    case ListChangedType.ItemAdded:
                        if (iArray.CanAddItem)
                        {
                            BaseTranslationObject obj = bl[e.NewIndex] as BaseTranslationObject;
                            obj.SetAttributes(this, iArray.Add() as Types.IDeviceObject);
                        }
                        else
                        {
                            isLoading = true;
                            bl.RemoveAt(e.NewIndex);
                            isLoading = false;
                        }
                        break;
                    case ListChangedType.ItemDeleted:
                        break;
                    case ListChangedType.ItemChanged:
                        break;
                    case ListChangedType.ItemMoved:
                        break;
                }
            }
        }

        /// <summary>
        /// Matches by exact ToString text. A null list or no match returns null, which the callers
        /// treat as leaving the key unchanged.
        /// </summary>
        private static TargetObject _find(List<TargetObject> list, string value)
        {
            if (list != null)
                for (int i = 0; i < list.Count; i++)
                    if (list[i].ToString() == value)
                        return list[i];
            return null;
        }

        /// <summary>
        /// Maps each calibration table index of the analysis to its entry in the table, keeping the
        /// original order. Indexes at or beyond the table length, and entries that are not TCD
        /// items, are skipped. For example, indexes 0, 7 and 2 against a table of length 5 give
        /// entries 0 and 2.
        /// </summary>
        private static List<Types.Interfaces.IMoleComponentCalItemTCD> _getComponents(Types.Interfaces.IHybridAnalysis iAna, Types.Interfaces.IHybridMoleComponentCalTable iTbl)
        {
            List<Types.Interfaces.IMoleComponentCalItemTCD> lc = new List<Types.Interfaces.IMoleComponentCalItemTCD>();

            for (int i = 0; i < iAna.CalibrationTableItems.Count; i++)
            {
                Types.Interfaces.IHybridCalTableIndex iCal = iAna.CalibrationTableItems[i];
                if (iCal.TableIndex < iTbl.Array.Length)
                {
                    Types.Interfaces.IMoleComponentCalItemTCD iMCI = iTbl.Array.GetAbsItem(iCal.TableIndex) as Types.Interfaces.IMoleComponentCalItemTCD;
                    if (iMCI != null)
                        lc.Add(iMCI);
                }
            }
            return lc;
        }
    }
}
