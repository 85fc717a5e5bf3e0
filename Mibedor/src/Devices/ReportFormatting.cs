/*
 * Builds readable report documents, per-stream statistics and search results from analysis
 * results, and loads and saves the viewing settings that decide which report columns appear.
 * Initialize fills the static ViewableItems list and the Show flags from a settings stream and
 * adds the built-in groups, and SaveViewItems writes them back in the same order, so the two must
 * agree field by field. CreateReportObject wraps results in an EntireReport. Its Add turns each
 * result into an AnalysisCycle, which collects the component values and runs the AGA5, GPA and
 * monitor calculations, and files it under its stream in overview, hourly, daily and monthly
 * GroupStatistics. GatherStatistics must run after the last Add and before any Build method reads
 * the Stats arrays. The Build methods then append lines to a ReportDocument, with tab-separated
 * grid rows written between AddGridHeader and AddGridTerminator and section titles pushed in
 * subTitleFont.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Text;
using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Calculations;
using static Mibedor.Devices.Calculations.MonEmulation;
using static Mibedor.Devices.Calculations.GPA2145_16;
using Mibedor.Devices.Utilities;
using Mibedor.Devices.Drawing;

namespace Mibedor.Devices
{
    /// <summary>
    /// Every member here is static, so the settings loaded once by Initialize and the Show flags
    /// are shared by every report, search and statistics pass built afterwards in the same process.
    /// </summary>
    internal sealed class ReportFormatting
    {      
        /// <summary>
        /// Divisor for every relative-density value in this class. A molar mass divided by it gives
        /// the figures shown for IDs 633 and 634, both in the search results and in the AGA5
        /// component table.
        /// </summary>
        private const float molarMassAir = 28.9625f;
        /// <summary>
        /// Built once when the class is first used. It is indexed by AGA8 component ID in
        /// _createAGA5ComponentResults and handed to AGA5.Calculate by every AnalysisCycle, so its
        /// length must cover every component ID used as an index there.
        /// </summary>
        private static Mibedor.Devices.Calculations.AGA5.RecordData[] fixedTableOfComponentProperties = Calculations.AGA5.GetTable();
        private static Font titleFont = new Font("Microsoft Sans Serif", 11f, "Bold", -16777216);
        /// <summary>
        /// Every section title is written between PushFont with this font and PopFont, so only the
        /// title line takes it and the grid rows that follow go back to the document's previous
        /// font.
        /// </summary>
        private static Font subTitleFont = new Font("Microsoft Sans Serif", 9.25f, "Bold", -16777216);
        /// <summary>
        /// Header of every statistics grid. Each row written under it supplies name, standard
        /// deviation, minimum, maximum and error, in that order, so the five header cells must keep
        /// the same order as the row format strings in the stats builders.
        /// </summary>
        private static string stsHdr = string.Format("{0}\t{1}\t{2}\t{3}\t{4}",
            Language.Name(21), Language.Name(638), Language.Name(636), Language.Name(637), Language.Name(639));

        /// <summary>
        /// One searchable item, built by GetSearchItems and handed to EntireReport.DoSearch, which
        /// passes it to _searchAnalysisResults for each cycle. Option.ObjectID picks the value, and
        /// CmpID picks the component for per-component options.
        /// </summary>
        public sealed class SearchParam
        {
            /// <summary>
            /// Null means no title was given, and ToString then falls back to the option's own
            /// text.
            /// </summary>
            private string text = null;
            private ViewingGroup group;
            private ViewingGroup.Option option;
            /// <summary>
            /// Stays None for entries that are not tied to a component. _getAnalysisComponentResult
            /// returns no result for None, so a mole-percent option built without a component never
            /// matches.
            /// </summary>
            private edbGlobalComponentID id;

            public ViewingGroup Owner { get { return group; } }
            public ViewingGroup.Option Option { get { return option; } }
            public edbGlobalComponentID CmpID { get { return id; } }

            /// <summary>
            /// Used for the per-component mole-percent entries. The title is the translated
            /// component name, so the entry lists as that name instead of the option caption.
            /// </summary>
            public SearchParam(ViewingGroup vi, ViewingGroup.Option vio, edbGlobalComponentID pCmpID, string title)
            {
                text = title;
                group = vi;
                option = vio;
                id = pCmpID;
            }

            public SearchParam(ViewingGroup vi, ViewingGroup.Option vio, string title)
            {
                text = title;
                group = vi;
                option = vio;
                id = edbGlobalComponentID.None;
            }

            /// <summary>
            /// Used for whole-stream values. With no title, ToString shows the option caption.
            /// </summary>
            public SearchParam(ViewingGroup vi, ViewingGroup.Option vio)
            {
                text = null;
                group = vi;
                option = vio;
                id = edbGlobalComponentID.None;
            }

            /// <summary>
            /// The search list shows this text: the component name when one was given, otherwise
            /// the option caption.
            /// </summary>
            public override string ToString()
            {
                return (text != null) ? text : option.ToString();
            }
        }

        /// <summary>
        /// One value found for one cycle. Ordinal is the cycle's position in EntireReport's master
        /// list, the same index its indexer accepts, so the caller can get the cycle back from the
        /// result.
        /// </summary>
        public sealed class SearchResult
        {
            private SearchParam param;
            private int ordinal;
            private object val;
            private AnalysisCycle src;

            public SearchParam Param { get { return param; } }
            public int Ordinal { get { return ordinal; } }
            public object Value { get { return val; } }
            /// <summary>
            /// pSrc must be an AnalysisCycle. The constructor's cast leaves src null for any other
            /// object, and this getter then has nothing to read.
            /// </summary>
            public AnalysisReportGroup Report { get { return src.RptGroup; } }

            public SearchResult(object pSrc, SearchParam pParam, int pOrdinal, object value)
            {
                src = pSrc as AnalysisCycle;
                param = pParam;
                ordinal = pOrdinal;
                val = value;
            }
        }

        /// <summary>
        /// A named set of column options for one report table or one device object. The options are
        /// the Children array, and the whole group is stored by Write and rebuilt by the stream
        /// constructor. GetViewItem matches groups by TypeName and ObjectID.
        /// </summary>
        public sealed class ViewingGroup
        {
            /// <summary>
            /// TypeName and ObjectID together identify the group in GetViewItem. Initialize and
            /// _getViewItem look groups up by ObjectID alone.
            /// </summary>
            public string TypeName;
            public int ObjectID;
            public string Text;
            /// <summary>
            /// Defaults to Hybrid until a device object or the settings stream supplies a context.
            /// </summary>
            private DeviceContext dContext = DeviceContext.Hybrid;
            /// <summary>
            /// Setting the context passes it on to every child option. Children must already be
            /// assigned, or the loop throws.
            /// </summary>
            public DeviceContext Context
            {
                get { return dContext; }
                set 
                { 
                    // The field is stored first so each child gets the new value, not the old one.
                    dContext = value;
                    for (int i = 0; i < Children.Length; i++)
                        Children[i].Context = dContext;
                }
            }                   
            /// <summary>
            /// Returns only enabled options, ordered by their Ordinal from 0 up to Children.Length
            /// - 1. An option whose Ordinal falls outside that range is never listed. If two
            /// options share an Ordinal, only the first is checked.
            /// </summary>
            public List<ViewingGroup.Option> ViewingOptions 
            { 
                get
                {
                    List<ViewingGroup.Option> v = new List<ViewingGroup.Option>();
                    // The outer loop steps through ordinal values and the inner loop finds the
                    // option holding each one, so the list comes out sorted by Ordinal whatever
                    // the array order. Example: ordinals 0, 2, 1 with the third option disabled
                    // gives the first option, then the second.
                    for (int k = 0; k < Children.Length; k++)
                    {
                        for (int i = 0; i < Children.Length; i++)
                        {
                            if (Children[i].Ordinal == k)
                            {
                                if (Children[i].Enabled)
                                    v.Add(Children[i]);
                                break;
                            }
                        }
                    }
                    // A new list is built on each read, so callers may change it without touching
                    // Children. The Option objects inside it are shared.
                    return v; 
                }
            }            
            /// <summary>
            /// Computed on each read from the current language, unlike Text, which is fixed when
            /// the group is built or loaded.
            /// </summary>
            public string AssignedName { get { return _getText(this); } }

            /// <summary>
            /// The device object this group describes. It is set by the device-object constructor
            /// or by the first Activate call, and stays null for groups loaded from a stream until
            /// then.
            /// </summary>
            public IDeviceObject Anchor = null;      
            public bool Enabled = true;
            /// <summary>
            /// Null after the parameterless constructor. The Context setter and ViewingOptions both
            /// loop over it, so it must be set before they are used.
            /// </summary>
            public Option[] Children = null;
            /// <summary>
            /// Set by Activate when new properties were appended, so the caller knows the settings
            /// differ from what is stored. Write clears it.
            /// </summary>
            public bool IsDirty = false;

            /// <summary>
            /// One column of a group. ObjectID names the value and is what the report builders
            /// switch on. Ordinal fixes its place in ViewingOptions, Enabled hides or shows it, and
            /// PInfo is the property it reads on a device object, if any.
            /// </summary>
            public sealed class Option
            {
                /// <summary>
                /// Component options use an ObjectID of CmpIDOffset + index so they cannot clash
                /// with language IDs. Example: index 3 gives 10003.
                /// </summary>
                public const int CmpIDOffset = 10000;
                /// <summary>
                /// A language ID for most options, or CmpIDOffset plus an index for component
                /// options. GetSearchItems and every report builder compare it against fixed
                /// numbers, so changing it changes which value the column shows.
                /// </summary>
                public int ObjectID;
                /// <summary>
                /// Display position. ViewingOptions only lists ordinals from 0 to the child count
                /// minus 1.
                /// </summary>
                public int Ordinal;
                public bool Enabled;
                /// <summary>
                /// Set only for options built from a device object's properties. It is null for
                /// built-in options and after loading, until Activate matches it again.
                /// </summary>
                public PropertyInfo PInfo;
                public string Text;
                /// <summary>
                /// Looked up fresh with the option's current Context, whereas Text keeps whatever
                /// caption was captured at construction or load.
                /// </summary>
                public string AssignedName { get { return Language.Name(ObjectID, Context); } }
                public DeviceContext Context = DeviceContext.Hybrid;

                /// <summary>
                /// The field initializer has already set Context to Hybrid, so the caption is
                /// resolved in the Hybrid context. The group's real context reaches the option only
                /// later through the Context setter.
                /// </summary>
                public Option(int oId, int idx, PropertyInfo pInf)
                {
                    ObjectID = oId;
                    Ordinal = idx;
                    Enabled = true;
                    PInfo = pInf;
                    Text = Language.Name(this.ObjectID, Context);
                }

                /// <summary>
                /// Used for the built-in option tables below, where there is no property to read
                /// and the switch in each builder supplies the value.
                /// </summary>
                public Option(int oId, int idx)
                {
                    ObjectID = oId;
                    Ordinal = idx;
                    Enabled = true;
                    PInfo = null;
                    Text = Language.Name(this.ObjectID, Context);
                }

                public Option(edbGlobalComponentID cId, int idx)
                {
                    // The ObjectID comes from the index, not from cId. Only the caption comes from
                    // the enum name.
                    ObjectID = idx + CmpIDOffset;
                    Ordinal = idx;
                    Enabled = true;
                    PInfo = null;
                    // The caption comes from the enum member's name, so renaming the enum member
                    // changes the column heading.
                    Text = Serialization.ToCaption(cId.ToString());
                }

                /// <summary>
                /// Reads the fields in the order Write writes them. PInfo is not stored, so it
                /// stays null until ViewingGroup.Activate matches it again by ObjectID.
                /// </summary>
                public Option(DeviceContext dContext, Stream stream)
                {
                    Context = dContext;
                    ObjectID = Serialization.ReadInt32(stream);
                    Ordinal = Serialization.ReadInt32(stream);
                    Enabled = Serialization.ReadBoolean(stream);
                    Text = Serialization.ReadString(stream);
                }

                /// <summary>
                /// Writes ObjectID, Ordinal, Enabled and Text in the order the stream constructor
                /// reads them. Neither PInfo nor Context is written: the reader takes the context
                /// from its group.
                /// </summary>
                public void Write(Stream stream)
                {
                    Serialization.Write(ObjectID, stream);
                    Serialization.Write(Ordinal, stream);
                    Serialization.Write(Enabled, stream);
                    Serialization.Write(Text, stream);
                }

                /// <summary>
                /// Header cells and search entries show this captured caption, not AssignedName.
                /// </summary>
                public override string ToString()
                {
                    return Text;
                }
            }

            /// <summary>
            /// Pairs the ObjectID read from a property's attribute with that property, so saved
            /// options can be matched back to live properties by ID.
            /// </summary>
            private struct ViewableProperty
            {
                public int ObjectID;
                public PropertyInfo Property;

                public ViewableProperty(int objID, PropertyInfo pi)
                {
                    ObjectID = objID;
                    Property = pi;
                }

                public override string ToString()
                {
                    return string.Format("ID = {0}, {1}", ObjectID, Property.ToString());
                }
            }

            /// <summary>
            /// Leaves every field at its default, including a null Children array. Children must be
            /// filled before ViewingOptions or the Context setter is used.
            /// </summary>
            public ViewingGroup()
            {
            }

            /// <summary>
            /// Used by Initialize for the built-in groups. The array is stored by reference, so the
            /// group shares its Option objects with the static table passed in, and changing an
            /// option through the group changes that table as well.
            /// </summary>
            public ViewingGroup(string typName, int objID, Option[] pChildren)
            {
                TypeName = typName;
                ObjectID = objID;
                // Text is resolved after ObjectID is set. It uses the default Hybrid context
                // because Context has not been changed here.
                Children = pChildren;
                Text = _getText(this);
            }

            /// <summary>
            /// Builds one option per viewable property, with ordinals in the order _getProperties
            /// found them: class properties first, then interface properties.
            /// </summary>
            public ViewingGroup(IDeviceObject iObj)
            {
                Anchor = iObj;
                TypeName = iObj.GetType().FullName;
                ObjectID = iObj.ObjectID;
                List<ViewableProperty> lvp = _getProperties(iObj);
                Children = new Option[lvp.Count];
                for (int i = 0; i < lvp.Count; i++)
                    Children[i] = new Option(lvp[i].ObjectID, i, lvp[i].Property);
                // Context is set only after Children exist, because its setter loops over them.
                // The caption is built afterwards so _getText uses the object's context.
                Context = iObj.Context;
                Text = _getText(this);
            }

            /// <summary>
            /// Reads the fields in the order Write writes them. Anchor stays null here, which lets
            /// the first Activate call bind it.
            /// </summary>
            public ViewingGroup(Stream stream)
            {
                // The context is stored as an int and read straight into the field, skipping the
                // setter, because Children do not exist yet. Each child gets it through its own
                // constructor below.
                dContext = (DeviceContext)Serialization.ReadInt32(stream);
                TypeName = Serialization.ReadString(stream);
                ObjectID = Serialization.ReadInt32(stream);
                Enabled = Serialization.ReadBoolean(stream);
                Text = Serialization.ReadString(stream);
                // The child count written by Write. A wrong or truncated count makes the reads
                // below run into the next group's bytes or past the end of the stream.
                int cnt = Serialization.ReadInt32(stream);
                Children = new Option[cnt];
                for (int i = 0; i < cnt; i++)
                    Children[i] = new Option(dContext, stream);
            }

            /// <summary>
            /// Runs only once, on the first call with a null Anchor. It re-attaches PropertyInfo to
            /// saved options by ObjectID.
            /// </summary>
            public void Activate(IDeviceObject iObj)
            {
                // Groups built from a device object already have an Anchor, so for them this call
                // does nothing and their PInfo values stay as built.
                if (Anchor == null)
                {
                    Anchor = iObj;
                    // Fresh property list for the live object. Matched entries are taken out of
                    // it, so what is left after the loops is new.
                    List<ViewableProperty> lvp = _getProperties(iObj);
                    for (int i = 0; i < Children.Length; i++)
                    {
                        for (int j = 0; j < lvp.Count; j++)
                        {
                            if (lvp[j].ObjectID == Children[i].ObjectID)
                            {
                                Children[i].PInfo = lvp[j].Property;
                                // Removing the match means properties left in lvp are the ones the
                                // saved settings do not know yet.
                                lvp.RemoveAt(j);
                                break;
                            }
                        }
                    }
                    // Properties not in the saved settings are appended with new ordinals, and
                    // IsDirty marks that the settings need saving again.
                    if (lvp.Count > 0)
                    {
                        List<Option> l = new List<Option>(Children);
                        // The new ordinal is the list count at that moment, so new options
                        // continue after the last saved one. Example: 5 saved options and 2 new
                        // properties give ordinals 5 and 6.
                        for (int i = 0; i < lvp.Count; i++)
                            l.Add(new Option(lvp[i].ObjectID, l.Count, lvp[i].Property));
                        // Children is replaced by a new array, so lists obtained earlier from
                        // ViewingOptions still hold the old options only.
                        Children = l.ToArray();
                        IsDirty = true;
                    }
                }
            }

            /// <summary>
            /// The field order here must match ViewingGroup(Stream): context as an int, type name,
            /// ID, enabled flag, caption, child count, then each child's own record.
            /// </summary>
            public void Write(Stream stream)
            {
                Serialization.Write((int)dContext, stream);
                Serialization.Write(TypeName, stream);
                Serialization.Write(ObjectID, stream);
                Serialization.Write(Enabled, stream);
                Serialization.Write(Text, stream);
                // The count is written before the children, so the reader knows how many child
                // records follow.
                Serialization.Write(Children.Length, stream);
                for (int i = 0; i < Children.Length; i++)
                    Children[i].Write(stream);
                // After writing, the in-memory group matches what is stored, so the dirty flag is
                // cleared.
                IsDirty = false;
            }

            /// <summary>
            /// Collects properties from the concrete type first, then from each interface. Because
            /// duplicates by ObjectID are skipped, the class-level property wins.
            /// </summary>
            private static List<ViewableProperty> _getProperties(object obj)
            {
                // An empty list is returned for a null object. The device-object constructor then
                // builds a group with no children.
                List<ViewableProperty> l = new List<ViewableProperty>();
                if (obj != null)
                {
                    // The concrete type is scanned first, so its properties are listed first and
                    // win any ObjectID clash with interface properties.
                    _updatePropertiesList(obj.GetType(), l);
                    // Each interface is scanned separately because a class's GetProperties does
                    // not return properties declared only on interfaces it implements explicitly.
                    Type[] ta = obj.GetType().GetInterfaces();
                    for (int i = 0; i < ta.Length; i++)
                        _updatePropertiesList(ta[i], l);
                }
                return l;
            }

            private static void _updatePropertiesList(Type t, List<ViewableProperty> list)
            {
                // Properties declared on the base IDeviceObject or DeviceObject types are never
                // listed.
                if (!t.Equals(typeof(IDeviceObject)) && !t.Equals(typeof(DeviceObject)))
                {
                    // Only public properties are returned, so a property must be public to appear
                    // as an option.
                    PropertyInfo[] pis = t.GetProperties();
                    for (int i = 0; i < pis.Length; i++)
                    {
                        // Passing false reads only attributes written on this declaration, so
                        // attributes placed on a base class's property are not seen here.
                        object[] ca = pis[i].GetCustomAttributes(false);
                        bool browsable = true;
                        // -1 marks that no ObjectID attribute was found. The check below then
                        // drops the property.
                        int oid = -1;
                        for (int j = 0; j < ca.Length; j++)
                        {
                            // Only exact attribute types are matched, not subclasses. A property
                            // needs an ObjectID attribute with DbID >= 0 and must not be marked
                            // Browsable(false).
                            if (ca[j].GetType().Equals(typeof(ObjectIDAttribute)))
                                oid = ((ObjectIDAttribute)ca[j]).DbID;
                            else if (ca[j].GetType().Equals(typeof(BrowsableAttribute)))
                                browsable = ((BrowsableAttribute)ca[j]).Browsable;
                        }
                        if (browsable && (oid >= 0))
                        {
                            // The first property seen with a given ObjectID wins. Later properties
                            // with the same ID are dropped.
                            for (int j = 0; j < list.Count; j++)
                                if (list[j].ObjectID == oid)
                                {
                                    oid = -1;
                                    break;
                                }
                            if (oid >= 0)
                                list.Add(new ViewableProperty(oid, pis[i]));
                        }
                    }
                }
            }

            public override string ToString()
            {
                return Text;
            }

            /// <summary>
            /// A negative ObjectID falls back to the type name. For a nested type name
            /// "Outer+Inner", the last two parts are captioned and joined with a space.
            /// </summary>
            private static string _getText(ViewingGroup vi)
            {
                // A non-negative ID has a language entry, and its name is looked up in the group's
                // own context.
                if (vi.ObjectID >= 0)
                    return Language.Name(vi.ObjectID, vi.Context);
                else
                {
                    // Example: a type name "A.Outer+Inner" splits into "A.Outer" and "Inner", and
                    // the last two parts are captioned.
                    string[] names = vi.TypeName.Split('+');
                    if (names.Length >= 2)
                    {
                        string ts = Serialization.ToCaption(names[names.Length - 2]);
                        string os = Serialization.ToCaption(names[names.Length - 1]);
                        return ts + " " + os;
                    }
                    else
                        return vi.TypeName;
                }
            }
        }

        /// <summary>
        /// Default children of the components group 493. There are 30 entries, indexed 0 to 29, so
        /// their ObjectIDs run from 10000 to 10029 and their captions come from the enum names.
        /// </summary>
        private static ViewingGroup.Option[] optComponents = new ViewingGroup.Option[] 
        {
            new ViewingGroup.Option(edbGlobalComponentID.Methane, 0),
            new ViewingGroup.Option(edbGlobalComponentID.Nitrogen, 1),
            new ViewingGroup.Option(edbGlobalComponentID.CarbonDioxide, 2),
            new ViewingGroup.Option(edbGlobalComponentID.Ethane, 3),
            new ViewingGroup.Option(edbGlobalComponentID.Propane, 4),
            new ViewingGroup.Option(edbGlobalComponentID.Water, 5),
            new ViewingGroup.Option(edbGlobalComponentID.HydrogenSulfide, 6),
            new ViewingGroup.Option(edbGlobalComponentID.Hydrogen, 7),
            new ViewingGroup.Option(edbGlobalComponentID.CarbonMonoxide, 8),
            new ViewingGroup.Option(edbGlobalComponentID.Oxygen, 9),
            new ViewingGroup.Option(edbGlobalComponentID.Isobutane, 10),
            new ViewingGroup.Option(edbGlobalComponentID.NormalButane, 11),
            new ViewingGroup.Option(edbGlobalComponentID.Isopentane, 12),
            new ViewingGroup.Option(edbGlobalComponentID.NormalPentane, 13),
            new ViewingGroup.Option(edbGlobalComponentID.Hexane, 14),
            new ViewingGroup.Option(edbGlobalComponentID.Heptane, 15),
            new ViewingGroup.Option(edbGlobalComponentID.Octane, 16),
            new ViewingGroup.Option(edbGlobalComponentID.Nonane, 17),
            new ViewingGroup.Option(edbGlobalComponentID.Decane, 18),
            new ViewingGroup.Option(edbGlobalComponentID.Helium, 19),
            new ViewingGroup.Option(edbGlobalComponentID.Argon, 20),
            new ViewingGroup.Option(edbGlobalComponentID._2_2_DimethylPropane, 21),
            new ViewingGroup.Option(edbGlobalComponentID._2_MethylPentane, 22),
            new ViewingGroup.Option(edbGlobalComponentID._3_MethylPentane, 23),
            new ViewingGroup.Option(edbGlobalComponentID._2_2_DimethylButane, 24),
            new ViewingGroup.Option(edbGlobalComponentID._2_3_DimethylButane, 25),
            new ViewingGroup.Option(edbGlobalComponentID.Ethylene, 26),
            new ViewingGroup.Option(edbGlobalComponentID.Propylene, 27),
            new ViewingGroup.Option(edbGlobalComponentID.MethylAlcohol, 28),
            new ViewingGroup.Option(edbGlobalComponentID.SulfurDioxide, 29),
        };

        /// <summary>
        /// Default columns of group 630, in display order. _createAGA5ComponentResults switches on
        /// these IDs, and its total row fills only some of them.
        /// </summary>
        private static ViewingGroup.Option[] optAGA5ComponentResults = new ViewingGroup.Option[] 
        {
            new ViewingGroup.Option(21, 0),
            new ViewingGroup.Option(623, 1),
            new ViewingGroup.Option(560, 2),
            new ViewingGroup.Option(488, 3),            
            new ViewingGroup.Option(632, 4),
            new ViewingGroup.Option(610, 5),
            new ViewingGroup.Option(611, 6),
            new ViewingGroup.Option(286, 7),
            new ViewingGroup.Option(296, 8),
            new ViewingGroup.Option(289, 9),
            new ViewingGroup.Option(290, 10),
            new ViewingGroup.Option(633, 11),
            new ViewingGroup.Option(634, 12),
            new ViewingGroup.Option(644, 13),
            new ViewingGroup.Option(645, 14),
        };
        /// <summary>
        /// Default options of group 631. Their order also fixes the StatisticsAGA5 rows filled in
        /// GatherStatistics, so inserting an entry shifts every later row index there.
        /// </summary>
        private static ViewingGroup.Option[] optAga5Results = new ViewingGroup.Option[]
        {        
            new ViewingGroup.Option(311, 0),
            new ViewingGroup.Option(607, 1),
            new ViewingGroup.Option(608, 2),
            new ViewingGroup.Option(609, 3),
            new ViewingGroup.Option(289, 4),
            new ViewingGroup.Option(290, 5),
            new ViewingGroup.Option(612, 6),
            new ViewingGroup.Option(613, 7),
            new ViewingGroup.Option(614, 8),
            new ViewingGroup.Option(615, 9),
            new ViewingGroup.Option(616, 10),
            new ViewingGroup.Option(617, 11),
            new ViewingGroup.Option(618, 12),
            new ViewingGroup.Option(619, 13),
            new ViewingGroup.Option(620, 14),
            new ViewingGroup.Option(621, 15),
            new ViewingGroup.Option(292, 16),
            new ViewingGroup.Option(293, 17),
            new ViewingGroup.Option(294, 18),
            new ViewingGroup.Option(295, 19),
            new ViewingGroup.Option(296, 20),
            new ViewingGroup.Option(286, 21),
            new ViewingGroup.Option(298, 22)
        };

        /// <summary>
        /// Default columns of group 737. The component-table builder switches on the same IDs, and
        /// each ID must have a case there to print a value.
        /// </summary>
        private static ViewingGroup.Option[] optGPAComponentResults = new ViewingGroup.Option[]
        {
            new ViewingGroup.Option(21, 0),
            new ViewingGroup.Option(623, 1),
            new ViewingGroup.Option(560, 2),
            new ViewingGroup.Option(488, 3),
            new ViewingGroup.Option(732, 4),
            new ViewingGroup.Option(734, 5),
            new ViewingGroup.Option(733, 6),
            new ViewingGroup.Option(735, 7),
            new ViewingGroup.Option(286, 8),
            new ViewingGroup.Option(289, 9),
            new ViewingGroup.Option(290, 10),
            new ViewingGroup.Option(296, 11),
            new ViewingGroup.Option(644, 12),
            new ViewingGroup.Option(645, 13),
        };
        /// <summary>
        /// Default options of group 738. Index i here is row i of StatisticsGPA, which
        /// _createStreamStats reads by fixed number. For example, ID 620 at index 15 is read as row
        /// 15.
        /// </summary>
        private static ViewingGroup.Option[] optGPAStreamResults = new ViewingGroup.Option[]
        {
            new ViewingGroup.Option(739, 0),
            new ViewingGroup.Option(720, 1),
            new ViewingGroup.Option(721, 2),
            new ViewingGroup.Option(722, 3),
            new ViewingGroup.Option(723, 4),
            new ViewingGroup.Option(724, 5),
            new ViewingGroup.Option(725, 6),
            new ViewingGroup.Option(726, 7),
            new ViewingGroup.Option(727, 8),
            new ViewingGroup.Option(728, 9),
            new ViewingGroup.Option(729, 10),
            new ViewingGroup.Option(730, 11),
            new ViewingGroup.Option(731, 12),
            new ViewingGroup.Option(732, 13),
            new ViewingGroup.Option(733, 14),
            new ViewingGroup.Option(620, 15),
            new ViewingGroup.Option(734, 16),
            new ViewingGroup.Option(735, 17),
            new ViewingGroup.Option(736, 18),
            new ViewingGroup.Option(298, 19),
            new ViewingGroup.Option(740, 20),
        };

        /// <summary>
        /// These nine flags are saved and loaded in this exact order. They decide which groups
        /// GetSearchItems offers and which sections the report builders write.
        /// </summary>
        public static bool ShowAnalysisStats = true;
        public static bool ShowRaw = true;
        public static bool ShowTimedEvents = true;
        public static bool ShowCalTable = true;
        public static bool ShowResultStats = true;
        public static bool ShowAGA5AnalysisReport = true;
        public static bool ShowAGA5Results = true;
        public static bool ShowGPAAnalysisReport = true;
        public static bool ShowGPAResults = true;
        /// <summary>
        /// 48 booleans stored between the nine flags and the group count. The array length is part
        /// of the stored layout, so changing it shifts every later field on load.
        /// </summary>
        public static bool[] Spare = new bool[48];
        /// <summary>
        /// Hour of day at which a reporting day begins. GetTicksRange uses it for both the daily
        /// window and the time of the monthly rollover.
        /// </summary>
        public static byte DailyRollover = 6;       // 6:00 AM
        /// <summary>
        /// Day of the month on which each monthly window begins, at DailyRollover o'clock.
        /// </summary>
        public static byte MonthlyRollover = 1;     // 1st of the month
        /// <summary>
        /// Null until Initialize runs. GetSearchItems, GetViewItem and the AGA5 builders read it
        /// directly, so Initialize must come first, and because Initialize acts only while this is
        /// null, a second call leaves the loaded list unchanged.
        /// </summary>
        public static List<ViewingGroup> ViewableItems = null;

        /// <summary>
        /// Builds the search list only from groups whose report is turned on. The GPA flags take
        /// precedence, so the AGA5 groups 630 and 631 are searchable only while the matching GPA
        /// option is off.
        /// </summary>
        public static SearchParam[] GetSearchItems(IDeviceApplication iApp)
        {
            // One entry per searchable item. A component option may add several entries and a
            // group that is turned off adds none.
            List<SearchParam> al = new List<SearchParam>();
            foreach (ViewingGroup vi in ViewableItems)
            {
                // Groups other than these four IDs stay false, so only the calculated-result
                // groups are searchable.
                bool isok = false;
                switch (vi.ObjectID)
                {
                    case 630:
                        isok = !ShowGPAAnalysisReport && ShowAGA5AnalysisReport;
                        break;
                    case 631:
                        isok = !ShowGPAResults && ShowAGA5Results;
                        break;
                    case 737:
                        isok = ShowGPAAnalysisReport;
                        break;
                    case 738:
                        isok = ShowGPAResults;
                        break;
                }
                if (isok)
                {
                    // Walks Children in stored array order, not ViewingOptions, so search entries
                    // follow the stored position and ignore Ordinal. Disabled options are skipped
                    // below.
                    foreach (ViewingGroup.Option vio in vi.Children)
                    {
                        if (vio.Enabled)
                        {
                            // Option 560 (mole %) expands into one search entry for each component
                            // that has calibration data. Every other option gives a single entry.
                            if (vio.ObjectID == 560)
                            {
                                // Translated names of every component enum value, indexed by the
                                // enum's integer value, so l[i] is the name of component i.
                                string[] l = Language.EnumGetValues(typeof(edbGlobalComponentID), DeviceContext.Hybrid);
                                // The calibration section's type decides which of the two loops
                                // below builds the component entries.
                                object o = iApp[SectionCode.Archive_Calibration_Tables];
                                if (o is IHybridMoleComponentCalTables)
                                {
                                    // x is the same object as o, seen through the hybrid
                                    // interface.
                                    IHybridMoleComponentCalTables x = o as IHybridMoleComponentCalTables;
                                    for (int i = 0; i < l.Length; i++)
                                    {
                                        // For hybrid tables the loop index is used as the table
                                        // byte and as the component ID, so it assumes the enum
                                        // values match the table indexes.
                                        IMoleComponentCalItem[] items = x.GetItems((byte)i);
                                        // Only components that have at least one calibration item
                                        // on the device are offered for search.
                                        if ((items != null) && (items.Length > 0))
                                            al.Add(new SearchParam(vi, vio, (edbGlobalComponentID)i, l[i]));
                                    }
                                }
                                else
                                {
                                    // The section is assumed to be one of the two table
                                    // interfaces. For any other type mt is null and the loop below
                                    // cannot run.
                                    IMoleComponentCalTables mt = o as IMoleComponentCalTables;
                                    // Every calibration table is walked, and each active item adds
                                    // an entry, so the search list can name a component more than
                                    // once.
                                    for (int i = 0; i < mt.Tables.Count; i++)
                                    {
                                        IMoleComponentCalTable imt = mt.Tables[i];
                                        for (int j = 0; j < imt.Array.Count; j++)
                                        {
                                            IMoleComponentCalItem mci = imt.Array[j];
                                            // The pivot must be a valid index into the component
                                            // names. A component on several tables is listed once
                                            // for each table.
                                            if (((int)mci.PivotID >= 0) && ((int)mci.PivotID < l.Length) && (l[(int)mci.PivotID] != null))
                                                al.Add(new SearchParam(vi, vio, (edbGlobalComponentID)((int)mci.PivotID), l[(int)mci.PivotID]));
                                        }
                                    }
                                }
                            }
                            else
                                al.Add(new SearchParam(vi, vio));
                        }
                    }
                }
            }
            // The order here is the order shown to the user: groups in ViewableItems order,
            // options in array order.
            return al.ToArray();
        }

        /// <summary>
        /// Keeps every saved option, then appends only the built-in options whose index is past the
        /// saved count. Saved options keep their Enabled flag and text. Example: 12 saved and 15
        /// built-in gives the 12 saved options plus built-ins 12 to 14.
        /// </summary>
        private static ViewingGroup.Option[] _merge(ViewingGroup.Option[] asFound, ViewingGroup.Option[] toAdd)
        {
            // The saved options come first and keep their own objects, so their Enabled flags and
            // captions survive the merge.
            List<ViewingGroup.Option> list = new List<ViewingGroup.Option>();
            int i = 0;
            // The counter i carries over into the second loop, so toAdd starts where asFound
            // ended. If asFound is the longer array, nothing is appended and no saved option is
            // dropped.
            for (; i < asFound.Length; i++)
                list.Add(asFound[i]);
            for (; i < toAdd.Length; i++)
                list.Add(toAdd[i]);
            return list.ToArray();
        }

        /// <summary>
        /// Groups are matched on both the full type name and ObjectID. On a match the group is
        /// bound to iObj. Otherwise a new group is built from iObj and appended.
        /// </summary>
        public static ViewingGroup GetViewItem(IDeviceObject iObj, IPalette iPalette)
        {
            // The full type name, including namespace and any nesting, is the key, so a type that
            // is moved or renamed gets a new group and loses its saved settings.
            string t = iObj.GetType().FullName;
            for (int i = 0; i < ViewableItems.Count; i++)
                if (ViewableItems[i].TypeName.Equals(t) && (ViewableItems[i].ObjectID == iObj.ObjectID))
                {
                    // Binds the group to this object and re-attaches properties, but only the
                    // first time. Later calls return the already-bound group.
                    ViewableItems[i].Activate(iObj);
                    return ViewableItems[i];
                }
            // A new group goes to the end of the list and keeps the order of the object's
            // properties.
            ViewableItems.Add(new ViewingGroup(iObj));
            return ViewableItems[ViewableItems.Count - 1];
        }

        /// <summary>
        /// Matches on ObjectID alone and returns the first group with that ID, or null when none
        /// matches.
        /// </summary>
        private static ViewingGroup _getViewItem(int dbID)
        {
            for (int i = 0; i < ViewableItems.Count; i++)
                if (ViewableItems[i].ObjectID == dbID)
                    return ViewableItems[i];
            return null;
        }

        /// <summary>
        /// Replaces a group with a fresh one built from the object, so saved enable flags and
        /// ordering are lost. The new group moves to the end of the list.
        /// </summary>
        private static ViewingGroup _resetViewItem(ViewingGroup vi, IDeviceObject iObj)
        {
            ViewableItems.Remove(vi);
            ViewableItems.Add(new ViewingGroup(iObj));
            return ViewableItems[ViewableItems.Count - 1];
        }

        /// <summary>
        /// Removes every option with ObjectID 486 or 374. The index steps back after each removal
        /// so the next item is not skipped.
        /// </summary>
        private static void _trimSensorFields(List<ViewingGroup.Option> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].ObjectID == 486)
                {
                    list.RemoveAt(i);
                    i--;
                }
                else if (list[i].ObjectID == 374)
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Units without a case here give an empty string, so the caller prints no unit text.
        /// </summary>
        private static string _unitText(edbCalGasEntryUnits calUnits)
        {
            switch (calUnits)
            {
                case edbCalGasEntryUnits.LbMMScf:
                    return "Lb MMScf";
                case edbCalGasEntryUnits.MoleFraction:
                    return "Mole Frac.";
                case edbCalGasEntryUnits.MolePercent:
                    return "Mole %";
                case edbCalGasEntryUnits.PPB:
                    return "ppb";
                case edbCalGasEntryUnits.PPM:
                    return "ppm";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// True when either statistics flag is on. BuildCalibrationForTORRADOR uses it to decide
        /// whether to write stream statistics at all.
        /// </summary>
        private static bool ShowStatistics { get { return (ShowAnalysisStats || ShowResultStats); } }

        /// <summary>
        /// Loads the settings in the order SaveViewItems writes them and then makes sure the
        /// built-in groups exist. A null stream skips loading and only the defaults are built.
        /// </summary>
        public static void Initialize(Stream stream)
        {
            // Only the first call does anything, so settings loaded once are not re-read or
            // duplicated.
            if (ViewableItems == null)
            {
                ViewableItems = new List<ViewingGroup>();
                // Without a stream, the flags keep their field defaults: all true, with rollovers
                // 6 and 1.
                if (stream != null)
                {
                    // A read error anywhere leaves the values already read in place and the rest
                    // at their defaults. The empty catch swallows the error and the finally closes
                    // the stream either way, so the caller must not use the stream afterwards.
                    try
                    {
                        // These reads follow SaveViewItems field for field. Adding a flag means
                        // writing and reading it at the same place in both methods.
                        ShowAnalysisStats = Serialization.ReadBoolean(stream);
                        ShowRaw = Serialization.ReadBoolean(stream);
                        ShowTimedEvents = Serialization.ReadBoolean(stream);
                        ShowCalTable = Serialization.ReadBoolean(stream);
                        ShowResultStats = Serialization.ReadBoolean(stream);
                        ShowAGA5AnalysisReport = Serialization.ReadBoolean(stream);
                        ShowAGA5Results = Serialization.ReadBoolean(stream);
                        ShowGPAAnalysisReport = Serialization.ReadBoolean(stream);
                        ShowGPAResults = Serialization.ReadBoolean(stream);
                        // The spare flags are read even though the shown code uses none of them,
                        // because the group count that follows sits after them in the stream.
                        for (int i = 0; i < Spare.Length; i++)
                            Spare[i] = Serialization.ReadBoolean(stream);
                        // Each group record is read by the ViewingGroup stream constructor, which
                        // also reads its children.
                        int numItems = Serialization.ReadInt32(stream);
                        for (int i = 0; i < numItems; i++)
                            ViewableItems.Add(new ViewingGroup(stream));
                        // DailyRollover and MonthlyRollover were appended after the item list. A
                        // stream that ends before them keeps the defaults of 6 and 1.
                        if (stream.Position < stream.Length)
                        {
                            DailyRollover = Serialization.ReadByte(stream);
                            // A value over 23 cannot be an hour for the DateTime built in
                            // GetTicksRange, so it falls back to 6.
                            if (DailyRollover > 23)
                                DailyRollover = 6;
                            // MonthlyRollover is read only when DailyRollover was present, because
                            // it is stored after it.
                            if (stream.Position < stream.Length)
                            {
                                MonthlyRollover = Serialization.ReadByte(stream);
                                // Limited to 1..28 so the rollover day exists in every month,
                                // including February.
                                if (MonthlyRollover < 1)
                                    MonthlyRollover = 1;
                                else if (MonthlyRollover > 28)
                                    MonthlyRollover = 28;
                            }
                        }
                    }
                    catch { }
                    finally { stream.Close(); }
                }

                // The five loops below make sure the built-in groups 630, 631, 493, 737 and 738
                // exist whether or not the settings stream held them.
                bool f = false;
                // Looks for the built-in AGA5 component group among the loaded groups.
                foreach (ViewingGroup vi in ViewableItems)
                    if (vi.ObjectID == 630)
                    {
                        f = true;
                        break;
                    }
                // When group 630 is found, it is assumed to be at index 0: the merge branch
                // updates ViewableItems[0], not the group the loop found. A child count that
                // differs from the built-in table triggers a merge, so newly added built-in
                // columns appear.
                if (!f)
                {
                    // Group 630 uses the IAnalysisResult type name and the AGA5 component columns.
                    ViewingGroup nv = new ViewingGroup(typeof(IAnalysisResult).FullName, 630, optAGA5ComponentResults);
                    // Group 630 is put at index 0 because _createAGA5ComponentResults reads
                    // ViewableItems[0] directly.
                    ViewableItems.Insert(0, nv);
                }
                else if (ViewableItems[0].Children.Length != optAGA5ComponentResults.Length)
                    ViewableItems[0].Children = _merge(ViewableItems[0].Children, optAGA5ComponentResults);

                // The same check for the AGA5 stream group, which is kept at index 1.
                f = false;
                foreach (ViewingGroup vi in ViewableItems)
                    if (vi.ObjectID == 631)
                    {
                        f = true;
                        break;
                    }
                // As with 630, a found group is assumed to be at index 1, and the merge updates
                // ViewableItems[1].
                if (!f)
                {
                    // The type name here is a fixed string, not a real type's full name, so
                    // GetViewItem never matches this group to a device object.
                    ViewingGroup nv = new ViewingGroup("IAGA5CalcResults", 631, optAga5Results);
                    // Group 631 goes at index 1 because _createAGA5StreamResults reads
                    // ViewableItems[1].
                    ViewableItems.Insert(1, nv);
                }
                else if (ViewableItems[1].Children.Length != optAga5Results.Length)
                    ViewableItems[1].Children = _merge(ViewableItems[1].Children, optAga5Results);

                // The components group has no merge branch, so a saved group keeps exactly the
                // options it was saved with.
                f = false;
                foreach (ViewingGroup vi in ViewableItems)
                    if (vi.ObjectID == 493)
                    {
                        f = true;
                        break;
                    }
                // Index 2 is reached only after 630 and 631 are in place at 0 and 1.
                if (!f)
                {
                    // If index 2 holds group 386, it is replaced in place by the components group.
                    // Otherwise the components group is inserted at index 2.
                    if ((ViewableItems.Count > 2) && (ViewableItems[2].ObjectID == 386))
                        ViewableItems[2] = new ViewingGroup("Components", 493, optComponents);
                    else
                    {
                        // Inserted at index 2, which pushes any loaded groups at that position one
                        // place down.
                        ViewingGroup nv = new ViewingGroup("Components", 493, optComponents);
                        ViewableItems.Insert(2, nv);
                    }
                }

                // Group 737 is held by reference, so it is updated wherever it sits in the list.
                ViewingGroup vir = null;
                foreach (ViewingGroup vi in ViewableItems)
                    if (vi.ObjectID == 737)
                    {
                        vir = vi;
                        break;
                    }
                // A missing GPA component group is appended at the end rather than inserted at a
                // fixed position.
                if (vir == null)
                {
                    // The type name is a display string and does not match any device type.
                    ViewingGroup vi = new ViewingGroup("GPA Component Results", 737, optGPAComponentResults);
                    ViewableItems.Add(vi);
                }
                else if (vir.Children.Length != optGPAComponentResults.Length)
                    vir.Children = _merge(vir.Children, optGPAComponentResults);

                // The same find-or-add step for GPA stream group 738.
                vir = null;
                foreach (ViewingGroup vi in ViewableItems)
                    if (vi.ObjectID == 738)
                    {
                        vir = vi;
                        break;
                    }
                // Appended at the end when missing, like group 737.
                if (vir == null)
                {
                    ViewingGroup vi = new ViewingGroup("GPA Stream Results", 738, optGPAStreamResults);
                    ViewableItems.Add(vi);
                }
                else if (vir.Children.Length != optGPAComponentResults.Length)
                    vir.Children = _merge(vir.Children, optGPAStreamResults);
            }
        }

        /// <summary>
        /// Writes in the same order Initialize reads: nine flags, 48 spare flags, the group count
        /// and groups, then the two rollover bytes last. The rollover bytes stay optional for older
        /// readers.
        /// </summary>
        public static void SaveViewItems(Stream stream)
        {
            // Nothing is written, and the stream is left open, when Initialize has not run yet.
            if (ViewableItems != null)
            {
                // The stream is truncated first so a shorter save leaves no stale bytes behind.
                // Initialize treats any leftover bytes as rollover values.
                stream.SetLength(0);
                // The nine flags come first, in the order Initialize reads them.
                Serialization.Write(ShowAnalysisStats, stream);
                Serialization.Write(ShowRaw, stream);
                Serialization.Write(ShowTimedEvents, stream);
                Serialization.Write(ShowCalTable, stream);
                Serialization.Write(ShowResultStats, stream);
                Serialization.Write(ShowAGA5AnalysisReport, stream);
                Serialization.Write(ShowAGA5Results, stream);
                Serialization.Write(ShowGPAAnalysisReport, stream);
                Serialization.Write(ShowGPAResults, stream);
                // All 48 spare flags are written so that the group count lands where Initialize
                // expects it.
                for (int i = 0; i < Spare.Length; i++)
                    Serialization.Write(Spare[i], stream);
                // The count goes before the groups so Initialize knows how many group records to
                // read.
                Serialization.Write(ViewableItems.Count, stream);
                for (int i = 0; i < ViewableItems.Count; i++)
                    ViewableItems[i].Write(stream);
                // The rollovers are written last, after every group record, in the same order
                // Initialize reads them.
                Serialization.Write(DailyRollover, stream);
                Serialization.Write(MonthlyRollover, stream);
                // Closes the stream the caller passed in, as Initialize does.
                stream.Close();
            }
        }

        #region CreateReportObject

        /// <summary>
        /// ClassF results build their own report group. Other classes look up the calibration and
        /// timed-event tables. ClassE holds a single table in the section itself, while the rest
        /// pick a table by the result's CalibrationTableID.
        /// </summary>
        public static EntireReport CreateReportObject(IAnalysisResult result, IPalette pIPalette)
        {
            // A null result gives a null report instead of an empty one.
            if (result != null)
            {
                // The application owns the result and supplies the calibration and event sections
                // used below.
                IDeviceApplication iApp = result.App;
                EntireReport rptObject = new EntireReport(iApp, pIPalette);
                AnalysisReportGroup g;
                // ClassF results build their own group, so for that class the result must be an
                // IHybridXAnalysisResult.
                if (iApp.Link.Class == DeviceClass.ClassF)
                    g = (result as IHybridXAnalysisResult).GenerateReport();
                else
                {
                    // The section objects are fetched by code and cast. For ClassE the same
                    // objects are then used as single tables.
                    IMoleComponentCalTables mcTables = iApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
                    ITimedEventTables tdTables = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
                    IMoleComponentCalTable mcTable;
                    ITimedEventTable tdTable;
                    // ClassE treats the whole section as one table, so no table index is used.
                    if (iApp.Link.Class == DeviceClass.ClassE)
                    {
                        mcTable = mcTables as IMoleComponentCalTable;
                        tdTable = tdTables as ITimedEventTable;
                    }
                    else
                    {
                        // One index selects both the calibration table and the timed-event table,
                        // so both lists must have an entry at that index.
                        int tableIndex = result.CalibrationTableID;
                        mcTable = mcTables.Tables[tableIndex];
                        tdTable = tdTables.Tables[tableIndex];
                    }
                    // Pairs the result with the tables it was measured against. The AnalysisCycle
                    // built in Add reads these tables.
                    g = new AnalysisReportGroup(iApp, result, mcTable, tdTable);
                }
                // Add may drop the group when its stream ID is past the application's stream
                // count, and the report is then empty.
                rptObject.Add(g);
                // Statistics are worked out once, after every cycle is in. A cycle added later
                // needs another GatherStatistics call.
                rptObject.GatherStatistics();
                return rptObject;
            }
            // A null result gives null, which callers must check.
            return null;
        }

        /// <summary>
        /// Builds one report covering every result in the collection. An empty collection gives
        /// null.
        /// </summary>
        public static EntireReport CreateReportObject(IAnalysisResults results, IPalette pIPalette)
        {
            // Both null and empty give null, so callers see no difference between them.
            if ((results != null) && (results.Array.Count > 0))
            {
                IDeviceApplication iApp = results.App;
                EntireReport rptObject = new EntireReport(iApp, pIPalette);
                // Each result gets its own report group, built the same way as in the
                // single-result overload.
                for (int ipIndex = 0; ipIndex < results.Array.Count; ipIndex++)
                {
                    AnalysisReportGroup g;
                    if (iApp.Link.Class == DeviceClass.ClassF)
                        g = (results.Array[ipIndex] as IHybridXAnalysisResult).GenerateReport();
                    else
                    {
                        // The sections are fetched again for each result. Only the table index
                        // changes between results.
                        IMoleComponentCalTables mcTables = iApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
                        ITimedEventTables tdTables = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
                        IMoleComponentCalTable mcTable;
                        ITimedEventTable tdTable;
                        if (iApp.Link.Class == DeviceClass.ClassE)
                        {
                            mcTable = mcTables as IMoleComponentCalTable;
                            tdTable = tdTables as ITimedEventTable;
                        }
                        else
                        {
                            // The index comes from each result, so results in one report may use
                            // different calibration tables.
                            int tableIndex = results.Array[ipIndex].CalibrationTableID;
                            mcTable = mcTables.Tables[tableIndex];
                            tdTable = tdTables.Tables[tableIndex];
                        }
                        g = new AnalysisReportGroup(iApp, results.Array[ipIndex], mcTable, tdTable);
                    }
                    // Results whose stream ID is past the application's stream count are left out.
                    // EntireReport.Add makes the same check.
                    if (g.Results.StreamID < iApp.StreamCount)
                        rptObject.Add(g);
                }
                // Runs once after all results are added, so every group's statistics see the full
                // cycle set.
                rptObject.GatherStatistics();
                return rptObject;
            }
            return null;
        }

        /// <summary>
        /// Takes the application from the first group, so every group in the list is assumed to
        /// come from the same application.
        /// </summary>
        public static EntireReport CreateReportObject(List<AnalysisReportGroup> reports, IPalette pIPalette)
        {
            if ((reports != null) && (reports.Count > 0))
            {
                // The palette and the title come from this first group's application.
                EntireReport rptObject = new EntireReport(reports[0].IApp, pIPalette);
                foreach (AnalysisReportGroup r in reports)
                    rptObject.Add(r);
                rptObject.GatherStatistics();
                return rptObject;
            }
            return null;
        }

        /// <summary>
        /// Builds a report from the cycles a chart recorder holds.
        /// </summary>
        public static EntireReport CreateReportObject(ChartRecorder recorder, IPalette pIPalette)
        {
            if (recorder != null)
            {
                IDeviceApplication iApp = recorder.IAppEnv;
                EntireReport rptObject = new EntireReport(iApp, pIPalette);
                // Cycles are added in recorder order, which becomes the order of the report's
                // master list.
                for (int i = 0; i < recorder.CycleCount; i++)
                {
                    ChartRecorder.AnalysisCycle iac = recorder[i];
                    // Only cycles that completed and were not removed go into the report.
                    if (!iac.FlagRemoved && iac.FlagCompleted)
                        rptObject.Add(iac.Report);
                }
                // Runs after the loop, so removed or unfinished cycles never enter the statistics.
                rptObject.GatherStatistics();
                return rptObject;
            }
            return null;
        }

        /// <summary>
        /// Wraps one existing report group. A null group gives null.
        /// </summary>
        public static EntireReport CreateReportObject(AnalysisReportGroup rpt, IPalette pIPalette)
        {
            if (rpt != null)
            {
                EntireReport rptObject = new EntireReport(rpt.IApp, pIPalette);
                rptObject.Add(rpt);
                rptObject.GatherStatistics();
                return rptObject;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Uses the local current time, so the window is the one the present moment falls in.
        /// </summary>
        public static void GetTicksRange(GroupType gType, out long minTicks, out long maxTicks)
        {
            GetTicksRange(DateTime.Now, gType, out minTicks, out maxTicks);
        }

        /// <summary>
        /// Returns the tick window of the reporting period that contains dt. Callers use the pair
        /// as a closed range in CanAdd.
        /// </summary>
        public static void GetTicksRange(DateTime dt, GroupType gType, out long minTicks, out long maxTicks)
        {
            // Default range when the group type matches no case: every tick from zero to
            // long.MaxValue, so an Overview group accepts any start time.
            minTicks = 0;
            maxTicks = long.MaxValue;
            // Overview has no case and keeps the full default range.
            switch (gType)
            {
                case GroupType.Hourly:
                    // Example: 14:37 gives a window from 14:00 to 15:00 on the same day.
                    minTicks = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0, 0).Ticks;
                    maxTicks = minTicks + TimeSpan.TicksPerHour;
                    break;
                case GroupType.Daily:
                    // A day runs from DailyRollover to DailyRollover the next day. With
                    // DailyRollover = 6, a run at 03:00 on the 10th falls in the day starting
                    // 06:00 on the 9th.
                    minTicks = new DateTime(dt.Year, dt.Month, dt.Day, DailyRollover, 0, 0).Ticks;
                    // Before the rollover hour the run still belongs to the previous reporting
                    // day, so the window start moves back 24 hours.
                    if (dt.Hour < DailyRollover)
                        minTicks -= TimeSpan.TicksPerDay;
                    // A daily window always spans exactly 24 hours of ticks.
                    maxTicks = minTicks + TimeSpan.TicksPerDay;
                    break;
                case GroupType.Monthly:
                    // A month runs from MonthlyRollover at DailyRollover to the same point a month
                    // later. MonthlyRollover is clamped to 1..28 on load, so this DateTime is
                    // valid in every month, February included.
                    minTicks = new DateTime(dt.Year, dt.Month, MonthlyRollover, DailyRollover, 0, 0).Ticks;
                    // December rolls over into January of the next year, because month 13 would
                    // throw.
                    if (dt.Month < 12)
                        maxTicks = new DateTime(dt.Year, dt.Month + 1, MonthlyRollover, DailyRollover, 0, 0).Ticks;
                    else
                        maxTicks = new DateTime(dt.Year + 1, 1, MonthlyRollover, DailyRollover, 0, 0).Ticks;
                    // Before the rollover point the run still belongs to the previous reporting
                    // month, so the window moves back one month.
                    if (dt.Ticks < minTicks)
                    {
                        // The old start becomes the new end, so the two windows meet exactly.
                        maxTicks = minTicks;
                        // Example: rollover day 1 at 6, dt on 1 March at 03:00. The start of 1
                        // March 06:00 is after dt, so the window becomes 1 Feb 06:00 to 1 Mar
                        // 06:00.
                        minTicks = new DateTime(minTicks).AddMonths(-1).Ticks;
                    }
                    break;
            }
        }

        #region Build Group Statistics

        /// <summary>
        /// The cycles of one stream that fall in one time window, plus the statistics
        /// GatherStatistics works out over them.
        /// </summary>
        public sealed class GroupStatistics
        {
            /// <summary>
            /// Display text of the window's ends, built once in the constructor and shown by
            /// ToString. Both stay empty for an overview group.
            /// </summary>
            private string mintime;
            private string maxtime;
            private long minTicks;
            private long maxTicks;
            /// <summary>
            /// The per-stream collection that created this group.
            /// </summary>
            public StreamStatistics Owner;
            public GroupType Grouping = GroupType.Overview;
            /// <summary>
            /// Cycles in the order they were added. Statistic slot i in every Stats array belongs
            /// to MasterList[i].
            /// </summary>
            public List<AnalysisCycle> MasterList;
            /// <summary>
            /// All six arrays stay null until GatherStatistics. The ISO and monitor GPA arrays also
            /// stay null when there are no cycles or their data table is hidden.
            /// </summary>
            public Stats[] StatisticsComponents;
            public Stats[] StatisticsAGA5;
            public Stats[] StatisticsGPA;
            public Stats[] StatisticsMonGPA;
            public Stats[] StatisticsPriISO;
            public Stats[] StatisticsSecISO;
            public long MinTicks { get { return minTicks; } }

            /// <summary>
            /// Union of the component lists of every cycle in the group, keyed by PivotID. Built by
            /// Add.
            /// </summary>
            public List<AnalysisCycle.ComponentSpecifications> AllComponents = new List<AnalysisCycle.ComponentSpecifications>();

            #region Constructors
            /// <summary>
            /// Builds an empty group whose window is taken from a start time. StreamStatistics uses
            /// it for the overview, then adds the first cycle itself.
            /// </summary>
            internal GroupStatistics(StreamStatistics owner, GroupType gType, DateTime startedAt)
            {
                Owner = owner;
                Grouping = gType;
                MasterList = new List<AnalysisCycle>();

                // The window is fixed here, from the given start time, and later cycles are only
                // tested against it.
                GetTicksRange(startedAt, gType, out minTicks, out maxTicks);

                // An overview has no meaningful window, so its display text stays empty.
                if (Grouping != GroupType.Overview)
                {
                    DateTime mindt = new DateTime(minTicks);
                    mintime = string.Format("{0} {1}", mindt.ToShortDateString(), mindt.ToShortTimeString());
                    DateTime maxdt = new DateTime(maxTicks);
                    maxtime = string.Format("{0} {1}", maxdt.ToShortDateString(), maxdt.ToShortTimeString());
                }
                else
                {
                    mintime = string.Empty;
                    maxtime = string.Empty;
                }
            }

            /// <summary>
            /// Builds a group that starts with its first cycle. That cycle's start time also places
            /// the window, so the cycle always falls inside it.
            /// </summary>
            internal GroupStatistics(StreamStatistics owner, GroupType gType, AnalysisCycle cycle)
            {
                Owner = owner;
                Grouping = gType;
                MasterList = new List<AnalysisCycle>();
                // The cycle is added before the window is computed. Both steps use the same start
                // time.
                Add(cycle);

                GetTicksRange(cycle.RptGroup.Results.StartedAt, gType, out minTicks, out maxTicks);

                if (Grouping != GroupType.Overview)
                {
                    DateTime mindt = new DateTime(minTicks);
                    mintime = string.Format("{0} {1}", mindt.ToShortDateString(), mindt.ToShortTimeString());
                    DateTime maxdt = new DateTime(maxTicks);
                    maxtime = string.Format("{0} {1}", maxdt.ToShortDateString(), maxdt.ToShortTimeString());
                }
                else
                {
                    mintime = string.Empty;
                    maxtime = string.Empty;
                }
            }
            #endregion

            /// <summary>
            /// Both ends are inclusive, so a start time exactly on a boundary matches the earlier
            /// group. StreamStatistics takes the first group that matches.
            /// </summary>
            public bool CanAdd(long ticks)
            {
                // maxTicks of one window equals minTicks of the next, so a start time exactly on a
                // boundary falls in both. The first group in the list wins.
                return ((ticks >= minTicks) && (ticks <= maxTicks));
            }

            /// <summary>
            /// The component list is the union over all cycles, keyed by PivotID. The first spec
            /// seen for a pivot supplies the name and the AGA8 ID.
            /// </summary>
            public void Add(AnalysisCycle rpt)
            {
                // Every cycle is kept, even one that adds no new components.
                MasterList.Add(rpt);
                foreach (AnalysisCycle.ComponentSpecifications spec in rpt.Specifications)
                {
                    // Linear search for an existing entry with the same pivot. The loop ends with
                    // i equal to the count when none matches.
                    int i = 0;
                    for (; i < AllComponents.Count; i++)
                        if (AllComponents[i].PivotID == spec.PivotID)
                            break;
                    // A pivot not yet listed is appended, so components first seen in later cycles
                    // come after earlier ones.
                    if (i >= AllComponents.Count)
                        AllComponents.Add(spec);
                }
            }

            /// <summary>
            /// Every Stats array gets one slot per cycle in MasterList. Values are filled in
            /// MasterList order, so "occur" is the cycle's index there.
            /// </summary>
            public void GatherStatistics(IPalette iPalette)
            {
                // One row per known component, each with one slot per cycle, whatever the cycle's
                // own component list.
                StatisticsComponents = new Stats[AllComponents.Count];
                for (int i = 0; i < AllComponents.Count; i++)
                    StatisticsComponents[i] = new Stats(AllComponents[i].Name, MasterList.Count, AllComponents[i].PivotID);

                // StatisticsAGA5 and StatisticsGPA rows follow the order of optAga5Results and
                // optGPAStreamResults. The hard-coded indexes below, and those in
                // _createStreamStats, depend on that order.
                StatisticsAGA5 = new Stats[optAga5Results.Length];
                for (int i = 0; i < optAga5Results.Length; i++)
                    StatisticsAGA5[i] = new Stats(optAga5Results[i].ObjectID, MasterList.Count);

                // The same one-row-per-option layout for the GPA stream values.
                StatisticsGPA = new Stats[optGPAStreamResults.Length];
                for (int i = 0; i < optGPAStreamResults.Length; i++)
                    StatisticsGPA[i] = new Stats(optGPAStreamResults[i].ObjectID, MasterList.Count);

                // Cleared first, so a repeated call on a group that has no cycles leaves no arrays
                // from a previous pass.
                StatisticsPriISO = StatisticsSecISO = null;
                StatisticsMonGPA = null;
                // The table lookups need an application, and the first cycle supplies it.
                if (MasterList.Count > 0)
                {
                    // The ISO stream table decides which columns get statistics. Only its visible
                    // float and double columns are kept.
                    DeviceDataTable ddt = _getMonISOStreamDDT(MasterList[0].RptGroup.IApp, iPalette);
                    // The primary and secondary ISO stats use separate arrays built from the same
                    // table.
                    StatisticsPriISO = _createStatisticsFromDataTable(ddt, MasterList.Count);
                    StatisticsSecISO = _createStatisticsFromDataTable(ddt, MasterList.Count);
                    // The same lookup for the monitor GPA stream table.
                    ddt = _getMonGPAStreamDDT(MasterList[0].RptGroup.IApp, iPalette);
                    StatisticsMonGPA = _createStatisticsFromDataTable(ddt, MasterList.Count);
                }

                // Position of the current cycle in MasterList, used as the slot index in every
                // Values array.
                int occur = 0;
                foreach (AnalysisCycle rptMaster in MasterList)
                {
                    // Decides whether this cycle's Normalized or Unnormalized array feeds the
                    // component statistics.
                    bool normalized = false;
                    // HybridFlex cycles index the mole arrays by the component's PivotID. Other
                    // cycles index them by the component's AGA8 ID.
                    if (rptMaster.RptGroup.IsHybridFlex)
                    {
                        // A missing stream leaves normalized false, so unnormalized values are
                        // used.
                        IProductStream iStream = rptMaster.RptGroup.IApp.GetStream(rptMaster.RptGroup.Results.StreamID);
                        if (iStream != null)
                            normalized = iStream.Normalize;
                        for (int i = 0; i < AllComponents.Count; i++)
                            StatisticsComponents[i].Values[occur] = normalized ? rptMaster.Normalized[AllComponents[i].PivotID] : rptMaster.Unnormalized[AllComponents[i].PivotID];
                    }
                    else
                    {
                        // Hybrid cycles take the flag from the stream. Other cycles take it from
                        // the calibration table's Normalize setting.
                        if (rptMaster.RptGroup.IsHybrid)
                        {
                            IProductStream iStream = rptMaster.RptGroup.IApp.GetStream(rptMaster.RptGroup.Results.StreamID);
                            if (iStream != null)
                                normalized = iStream.Normalize;
                        }
                        else
                            normalized = (rptMaster.RptGroup.CalibrationTable.Normalize == edbStandardDiscreteState.On);
                        // Each component's AGA8 ID is the index into the 30-slot mole arrays.
                        for (int i = 0; i < AllComponents.Count; i++)
                        {
                            // A component with no secondary pivot table uses its pivot as its AGA8
                            // ID.
                            int aga8ID = AllComponents[i].AGA8ComponentID;
                            StatisticsComponents[i].Values[occur] = normalized ? rptMaster.Normalized[aga8ID] : rptMaster.Unnormalized[aga8ID];
                        }
                    }
                    
                    #region AGA5 stats
                    // Row i holds the value of optAga5Results[i]. For example, row 0 is ID 311 and
                    // row 22 is ID 298.
                    StatisticsAGA5[0].Values[occur] = rptMaster.AGA5StreamData.sZAirAtPbTb;
                    StatisticsAGA5[1].Values[occur] = rptMaster.AGA5StreamData.sIdealGasMolarVolumeAtPbTb;
                    StatisticsAGA5[2].Values[occur] = rptMaster.AGA5StreamData.sDeltaHforLiquidWater;
                    StatisticsAGA5[3].Values[occur] = rptMaster.AGA5StreamData.sHeatOfVaporizationOfWater;
                    StatisticsAGA5[4].Values[occur] = rptMaster.AGA5StreamData.dGrossHVAtPbTb;
                    StatisticsAGA5[5].Values[occur] = rptMaster.AGA5StreamData.dNetHVAtPbTb;
                    StatisticsAGA5[6].Values[occur] = rptMaster.AGA5StreamData.dGrossBTUAtPbTb;
                    StatisticsAGA5[7].Values[occur] = rptMaster.AGA5StreamData.dNetBTUAtPbTb;
                    StatisticsAGA5[8].Values[occur] = rptMaster.AGA5StreamData.dIdealGasRelativeDensity[0];
                    StatisticsAGA5[9].Values[occur] = rptMaster.AGA5StreamData.dIdealGasRelativeDensity[1];
                    StatisticsAGA5[10].Values[occur] = rptMaster.AGA5StreamData.dRealGasRelativeDensity[0];
                    StatisticsAGA5[11].Values[occur] = rptMaster.AGA5StreamData.dRealGasRelativeDensity[1];
                    StatisticsAGA5[12].Values[occur] = rptMaster.AGA5StreamData.dWobbeHV[0];
                    StatisticsAGA5[13].Values[occur] = rptMaster.AGA5StreamData.dWobbeHV[1];
                    StatisticsAGA5[14].Values[occur] = rptMaster.AGA5StreamData.dWobbeBTU[0];
                    StatisticsAGA5[15].Values[occur] = rptMaster.AGA5StreamData.dWobbeBTU[1];
                    StatisticsAGA5[16].Values[occur] = rptMaster.AGA5StreamData.dMON1_LinearMethod;
                    StatisticsAGA5[17].Values[occur] = rptMaster.AGA5StreamData.dMON1MethaneNumber;
                    StatisticsAGA5[18].Values[occur] = rptMaster.AGA5StreamData.dMON2_CARB_Method;
                    StatisticsAGA5[19].Values[occur] = rptMaster.AGA5StreamData.dMON2MethaneNumber;
                    StatisticsAGA5[20].Values[occur] = rptMaster.AGA5StreamData.dGpm;
                    StatisticsAGA5[21].Values[occur] = rptMaster.AGA5StreamData.dZAtPbTb;
                    // The unnormalized total sits in the last AGA5 row and also in GPA row 19.
                    StatisticsAGA5[22].Values[occur] = rptMaster.UnnormalizedTotal;
                    #endregion

                    #region GPA stats
                    // Row i holds the value of optGPAStreamResults[i]. For example, row 0 is ID
                    // 739 and row 15 is ID 620.
                    StatisticsGPA[0].Values[occur] = rptMaster.GPAStreamData.ZFactor;
                    StatisticsGPA[1].Values[occur] = rptMaster.GPAStreamData.GrossDryHv;
                    StatisticsGPA[2].Values[occur] = rptMaster.GPAStreamData.GrossSaturatedHv;
                    StatisticsGPA[3].Values[occur] = rptMaster.GPAStreamData.GrossActualHv;
                    StatisticsGPA[4].Values[occur] = rptMaster.GPAStreamData.NetDryHv;
                    StatisticsGPA[5].Values[occur] = rptMaster.GPAStreamData.NetSatHv;
                    StatisticsGPA[6].Values[occur] = rptMaster.GPAStreamData.NetActualHv;
                    StatisticsGPA[7].Values[occur] = rptMaster.GPAStreamData.Gpm;
                    StatisticsGPA[8].Values[occur] = rptMaster.GPAStreamData.GpmC2_Plus;
                    StatisticsGPA[9].Values[occur] = rptMaster.GPAStreamData.GpmC3_Plus;
                    StatisticsGPA[10].Values[occur] = rptMaster.GPAStreamData.GpmC4_Plus;
                    StatisticsGPA[11].Values[occur] = rptMaster.GPAStreamData.GpmC5_Plus;
                    StatisticsGPA[12].Values[occur] = rptMaster.GPAStreamData.GpmC6_Plus;
                    StatisticsGPA[13].Values[occur] = rptMaster.GPAStreamData.RealGasRelativeDensity;
                    StatisticsGPA[14].Values[occur] = rptMaster.GPAStreamData.RealLiquidRelativeDensity;
                    StatisticsGPA[15].Values[occur] = rptMaster.GPAStreamData.Wobbe;
                    StatisticsGPA[16].Values[occur] = rptMaster.GPAStreamData.GasDensity;
                    StatisticsGPA[17].Values[occur] = rptMaster.GPAStreamData.LiquidDensity;                    
                    StatisticsGPA[18].Values[occur] = rptMaster.GPAStreamData.ReidVaporPressure;
                    StatisticsGPA[19].Values[occur] = rptMaster.UnnormalizedTotal;
                    // Row 20 matches ID 740, the last entry of optGPAStreamResults.
                    StatisticsGPA[20].Values[occur] = rptMaster.GPAStreamData.TotMolarMass;
                    #endregion

                    #region ISO stats
                    // Both ISO arrays are built from the same table, so they are either both set
                    // or both null, and one check covers both.
                    if (StatisticsPriISO != null)
                    {
                        // Each column's property is read by reflection from the primary results
                        // and narrowed to float.
                        for (int i = 0; i < StatisticsPriISO.Length; i++)
                            StatisticsPriISO[i].Values[occur] = Convert.ToSingle(StatisticsPriISO[i].DDTColumn.PInfo.GetValue(rptMaster.MonPriISOResults.Stream, null));
                        // The same columns are read from the secondary results into their own
                        // array.
                        for (int i = 0; i < StatisticsSecISO.Length; i++)
                            StatisticsSecISO[i].Values[occur] = Convert.ToSingle(StatisticsSecISO[i].DDTColumn.PInfo.GetValue(rptMaster.MonSecISOResults.Stream, null));
                    }
                    #endregion

                    #region Mon GPA stats
                    // Filled only when the monitor GPA table has visible numeric columns.
                    if (StatisticsMonGPA != null)
                    {
                        // Each value is read by reflection through the column's property and
                        // narrowed to float.
                        for (int i = 0; i < StatisticsMonGPA.Length; i++)
                            StatisticsMonGPA[i].Values[occur] = Convert.ToSingle(StatisticsMonGPA[i].DDTColumn.PInfo.GetValue(rptMaster.MonGPAResults.Stream, null));
                    }
                    #endregion

                    // Moves to the next slot. Cycles and slots stay in lockstep because every
                    // array was sized to MasterList.Count.
                    occur++;
                }

                // Runs after every slot is filled, so minimum, maximum and spread cover all
                // cycles.
                _finalizeStatistics(StatisticsComponents);
                _finalizeStatistics(StatisticsAGA5);
                _finalizeStatistics(StatisticsGPA);
                _finalizeStatistics(StatisticsPriISO);
                _finalizeStatistics(StatisticsSecISO);
                _finalizeStatistics(StatisticsMonGPA);
            }

            /// <summary>
            /// MinIndex and MaxIndex point into Values. Error is half the spread: with a minimum of
            /// 94.2 and a maximum of 94.8, Error is 0.3.
            /// </summary>
            private static void _finalizeStatistics(Stats[] stats)
            {
                // Null arrays, such as ISO statistics with a hidden table, are skipped.
                if (stats != null)
                {
                    foreach (Stats s in stats)
                    {
                        // These indexes point into Values. The report prints Values at them as the
                        // minimum and maximum.
                        s.MinIndex = Utilities.Miscellaneous.GetMinIndex(s.Values);
                        s.MaxIndex = Utilities.Miscellaneous.GetMaxIndex(s.Values);
                        // The standard deviation is computed over the raw per-cycle values.
                        s.StdDev = Utilities.Miscellaneous.StandardDev(s.Values);
                        // Uses the indexes found above, so Error is based on the same minimum and
                        // maximum the report prints.
                        s.Error = (s.Values[s.MaxIndex] - s.Values[s.MinIndex]) / 2.0;
                    }
                }
            }

            /// <summary>
            /// Only visible columns of type float or double become statistics. If none qualify, or
            /// the table is hidden, the result is null and the group is skipped.
            /// </summary>
            private static Stats[] _createStatisticsFromDataTable(DeviceDataTable tbl, int count)
            {
                // A hidden table gives null, and the caller then prints no statistics for it.
                if (tbl.Visible)
                {
                    List<Stats> lsts = new List<Stats>();
                    // Sorted visible columns, so statistic rows come out in the table's display
                    // order.
                    DeviceDataTable.Column[] cols = tbl.SortedVisibleColumns;
                    for (int i = 0; i < cols.Length; i++)
                    {
                        // Only float and double properties qualify. Integer and text columns are
                        // left out.
                        TypeCode tc = Type.GetTypeCode(cols[i].PInfo.PropertyType);
                        if ((tc == TypeCode.Single) || (tc == TypeCode.Double))
                            lsts.Add(new Stats(cols[i], count));
                    }
                    // A table whose visible columns are all non-numeric also gives null.
                    if (lsts.Count > 0)
                        return lsts.ToArray();
                }
                return null;
            }

            private static Stats[] _createStatisticsColumnsAGA5(GroupStatistics sDat)
            {
                // The AGA5 result rows come first, then one row per component, so component j sits
                // at index optAga5Results.Length + j, which is 23 + j.
                Stats[] stats = new Stats[optAga5Results.Length + sDat.AllComponents.Count];
                int i = 0;
                for (int j = 0; j < optAga5Results.Length; j++)
                    stats[i++] = new Stats(optAga5Results[j].ObjectID, sDat.MasterList.Count);
                for (int j = 0; j < sDat.AllComponents.Count; j++)
                    stats[i++] = new Stats(sDat.AllComponents[j].Name, sDat.MasterList.Count, sDat.AllComponents[j].PivotID);
                return stats;
            }

            private static Stats[] _createStatisticsColumnsGPA(GroupStatistics sDat)
            {
                // The same layout for GPA: the 21 stream rows first, then component j at index 21
                // + j.
                Stats[] stats = new Stats[optGPAStreamResults.Length + sDat.AllComponents.Count];
                int i = 0;
                for (int j = 0; j < optGPAStreamResults.Length; j++)
                    stats[i++] = new Stats(optGPAStreamResults[j].ObjectID, sDat.MasterList.Count);
                for (int j = 0; j < sDat.AllComponents.Count; j++)
                    stats[i++] = new Stats(sDat.AllComponents[j].Name, sDat.MasterList.Count, sDat.AllComponents[j].PivotID);
                return stats;
            }

            public override string ToString()
            {
                // Example output for a timed group: "Hourly : <start date and time> <-> <end date
                // and time>".
                if (Grouping == GroupType.Overview)
                    return string.Format("{0}", Grouping);
                else
                    return string.Format("{0} : {1} <-> {2}", Grouping, mintime, maxtime);
            }

            /// <summary>
            /// One statistics row. Values holds one number per cycle. MinIndex and MaxIndex stay -1
            /// until _finalizeStatistics runs.
            /// </summary>
            public sealed class Stats
            {
                /// <summary>
                /// Row label. Table-based rows print the column header instead.
                /// </summary>
                public string Name;
                /// <summary>
                /// Set only for component rows, and 0 for other rows.
                /// </summary>
                public int PivotID;
                /// <summary>
                /// -1 for component rows, otherwise the language ID of the value.
                /// </summary>
                public int ObjectID;
                public int MinIndex;
                public int MaxIndex;
                public double StdDev = 0.0;
                public double Error = 0.0;
                public float[] Values;
                /// <summary>
                /// Set only by the column constructor. GatherStatistics reads each value through
                /// this column's property.
                /// </summary>
                public DeviceDataTable.Column DDTColumn;

                /// <summary>
                /// Row for a built-in option: its label comes from the language ID.
                /// </summary>
                public Stats(int pObjectID, int rptCount)
                {
                    ObjectID = pObjectID;
                    Name = Language.Name(ObjectID);
                    // -1 marks that no minimum or maximum has been found yet.
                    MinIndex = MaxIndex = -1;
                    Values = new float[rptCount];
                }

                /// <summary>
                /// Row for a data-table column. GatherStatistics later reads the value from the
                /// column's property.
                /// </summary>
                public Stats(DeviceDataTable.Column col, int rptCount)
                {
                    DDTColumn = col;
                    ObjectID = col.ObjectID;
                    Name = Language.Name(ObjectID);
                    MinIndex = MaxIndex = -1;
                    Values = new float[rptCount];
                }

                /// <summary>
                /// Row for a component, labeled with the component's name and keyed by its pivot.
                /// </summary>
                public Stats(string pName, int rptCount, int _pID)
                {
                    Name = pName;
                    PivotID = _pID;
                    // -1 separates component rows from ID-based rows.
                    ObjectID = -1;
                    MinIndex = MaxIndex = -1;
                    Values = new float[rptCount];
                }

                public override string ToString()
                {
                    return Name;
                }
            }
        }
        #endregion

        #region EntireReport class

        /// <summary>
        /// Keeps one overview group for a stream plus hourly, daily and monthly groups. The first
        /// cycle that opens a window decides where that window sits.
        /// </summary>
        public sealed class StreamStatistics
        {
            private GroupType groupType;
            /// <summary>
            /// The application's stream these cycles belong to. EntireReport keys and sorts on its
            /// Ordinal.
            /// </summary>
            private IProductStream iStream = null;
            /// <summary>
            /// Holds every cycle of the stream. The time-based lists hold the same cycles split by
            /// window.
            /// </summary>
            private GroupStatistics overview = null;
            /// <summary>
            /// Each list holds one group per window that at least one cycle fell in, in the order
            /// the windows were first opened.
            /// </summary>
            private List<GroupStatistics> hourly = null;
            private List<GroupStatistics> daily = null;
            private List<GroupStatistics> monthly = null;

            public GroupType GroupType { get { return groupType; } }
            public IProductStream Stream { get { return iStream; } }
            /// <summary>
            /// True when the stream has exactly one cycle.
            /// </summary>
            public bool IsSingleton { get { return (overview.MasterList.Count == 1); } }
            /// <summary>
            /// The overview's list, so it holds every cycle of the stream in add order.
            /// </summary>
            public List<AnalysisCycle> MasterList { get { return Overview.MasterList; } }
            public GroupStatistics Overview { get { return overview; } }
            public List<GroupStatistics> Hourly { get { return hourly; } }
            public List<GroupStatistics> Daily { get { return daily; } }
            public List<GroupStatistics> Monthly { get { return monthly; } }

            /// <summary>
            /// The overview group is given the first cycle's start time but not the cycle itself.
            /// Add then puts the cycle in every grouping.
            /// </summary>
            public StreamStatistics(IProductStream pStream, AnalysisCycle cycle)
            {
                iStream = pStream;
                overview = new GroupStatistics(this, GroupType.Overview, cycle.RptGroup.Results.StartedAt);
                // The window lists start empty, and the Add call below opens the first group in
                // each.
                hourly = new List<GroupStatistics>();
                daily = new List<GroupStatistics>();
                monthly = new List<GroupStatistics>();
                Add(cycle);
            }

            public void Add(AnalysisCycle cycle)
            {
                // The overview takes every cycle, with no time test.
                overview.Add(cycle);
                // The cycle's start time decides its hourly, daily and monthly windows.
                long ticks = cycle.RptGroup.Results.StartedAt.Ticks;

                // A cycle goes into the first group whose window contains its start time. If none
                // does, it opens a new group whose window is worked out from that start time.
                GroupStatistics gs = _findGroup(hourly, ticks);
                if (gs != null)
                    gs.Add(cycle);
                else
                    hourly.Add(new GroupStatistics(this, GroupType.Hourly, cycle));

                gs = _findGroup(daily, ticks);
                if (gs != null)
                    gs.Add(cycle);
                else
                    daily.Add(new GroupStatistics(this, GroupType.Daily, cycle));

                gs = _findGroup(monthly, ticks);
                if (gs != null)
                    gs.Add(cycle);
                else
                    monthly.Add(new GroupStatistics(this, GroupType.Monthly, cycle));
            }

            /// <summary>
            /// Each group works out its statistics on its own. The order of these loops has no
            /// effect on the results.
            /// </summary>
            public void GatherStatistics(IPalette iPalette)
            {
                // The overview's statistics cover every cycle of the stream.
                overview.GatherStatistics(iPalette);

                foreach (GroupStatistics gs in monthly)
                    gs.GatherStatistics(iPalette);

                foreach (GroupStatistics gs in daily)
                    gs.GatherStatistics(iPalette);

                foreach (GroupStatistics gs in hourly)
                    gs.GatherStatistics(iPalette);
            }

            /// <summary>
            /// Returns the first group whose window contains the ticks, or null when none does.
            /// </summary>
            private static GroupStatistics _findGroup(List<GroupStatistics> list, long ticks)
            {
                for (int i = 0; i < list.Count; i++)
                    if (list[i].CanAdd(ticks))
                        return list[i];
                return null;
            }
        }

        /// <summary>
        /// Holds every cycle in the order added, plus a list of per-stream statistics kept sorted
        /// by stream ordinal.
        /// </summary>
        public sealed class EntireReport
        {
            /// <summary>
            /// Kept sorted by stream Ordinal by Add, so list positions follow stream numbers.
            /// </summary>
            private List<StreamStatistics> collectionOfStreams = new List<StreamStatistics>();
            /// <summary>
            /// Passed to every data-table lookup, so report and statistics columns use the same
            /// layout choices.
            /// </summary>
            private IPalette iPalette;
            private DateTime generatedTime;
            /// <summary>
            /// One line: device wording, customer name with serial number, and chart wording.
            /// </summary>
            private string[] title;
            /// <summary>
            /// Every cycle, in the order added. DoSearch and the TORRADOR builders walk it.
            /// </summary>
            private List<AnalysisCycle> masterList = new List<AnalysisCycle>();
            /// <summary>
            /// Null when the application's section is not a pivot table. BuildCalvilixCustom then
            /// returns null.
            /// </summary>
            private IPivotTable iSecPvt;

            /// <summary>
            /// Null for an empty report. Builders that use it assume at least one cycle.
            /// </summary>
            public IDeviceApplication IApp { get { return masterList.Count > 0 ? masterList[0].RptGroup.IApp : null; } }
            public IPalette Palette { get => iPalette; }
            /// <summary>
            /// True only for one stream holding one cycle.
            /// </summary>
            public bool IsSingleton { get { return ((collectionOfStreams.Count == 1) && collectionOfStreams[0].IsSingleton); } }
            public DateTime GeneratedTime { get { return generatedTime; } }
            public string[] Title { get { return title; } }
            public int StreamCount { get { return collectionOfStreams.Count; } }
            public List<StreamStatistics> StreamStats { get { return collectionOfStreams; } }

            /// <summary>
            /// streamIndex is a position in StreamStats. Out of range gives 0.
            /// </summary>
            public int GetStreamAnalysisCount(int streamIndex)
            {
                if ((streamIndex >= 0) && (streamIndex < collectionOfStreams.Count))
                    return collectionOfStreams[streamIndex].MasterList.Count;
                return 0;
            }

            /// <summary>
            /// Overview reports cycles, while the other types report how many time windows were
            /// opened.
            /// </summary>
            public int GetStreamSubSectionItemCount(int streamIndex, GroupType groupID)
            {
                if ((streamIndex >= 0) && (streamIndex < collectionOfStreams.Count))
                {
                    StreamStatistics iSD = collectionOfStreams[streamIndex];
                    switch (groupID)
                    {
                        // The overview is a single group, so its count is the number of cycles it
                        // holds.
                        case GroupType.Overview:
                            return iSD.MasterList.Count;
                        case GroupType.Hourly:
                            return iSD.Hourly.Count;
                        case GroupType.Daily:
                            return iSD.Daily.Count;
                        case GroupType.Monthly:
                            return iSD.Monthly.Count;
                    }
                }
                return 0;
            }

            /// <summary>
            /// Null for either index out of range.
            /// </summary>
            public AnalysisReportGroup GetStreamResult(int streamIndex, int index)
            {
                if ((streamIndex >= 0) && (streamIndex < collectionOfStreams.Count))
                {
                    StreamStatistics iSD = collectionOfStreams[streamIndex];
                    if ((index >= 0) && (index < iSD.MasterList.Count))
                        return iSD.MasterList[index].RptGroup;
                }
                return null;
            }

            /// <summary>
            /// A new list in master-list order, so callers may change it freely.
            /// </summary>
            public List<AnalysisReportGroup> GetAllResults()
            {
                List<AnalysisReportGroup> rptgrp = new List<AnalysisReportGroup>();
                foreach (AnalysisCycle i in masterList)
                    rptgrp.Add(i.RptGroup);
                return rptgrp;
            }

            /// <summary>
            /// Out-of-range indexes give null instead of throwing.
            /// </summary>
            public AnalysisCycle this[int index]
            {
                get { return ((index < 0) || (index >= masterList.Count)) ? null : masterList[index]; }
            }

            public int Count { get { return masterList.Count; } }

            /// <summary>
            /// The title, palette and pivot table are fixed here. Cycles come later through Add.
            /// </summary>
            public EntireReport(IDeviceApplication iApp, IPalette pIPalette)
            {
                iPalette = pIPalette;
                // Local time the report object was created.
                generatedTime = DateTime.Now;
                // The header names the device wording, the customer name with its serial number in
                // brackets, and the chart wording.
                title = new string[] { string.Format("From {0} {1}[{2}] - {3}",
                    iApp.WordReplaceDevice, iApp.CustomerData.Name, iApp.CustomerData.SerialNumber, iApp.WordReplaceChart)};
                // Fetched once and passed to every cycle added to this report.
                iSecPvt = iApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
            }

            /// <summary>
            /// Re-sorts each cycle's component list by pivot.
            /// </summary>
            public void OnLanguageChanged()
            {
                foreach (AnalysisCycle ra in masterList)
                    ra.ReSort();
            }

            /// <summary>
            /// streamIndex is a list position and is not range-checked.
            /// </summary>
            public string GetStreamName(int streamIndex)
            {
                return collectionOfStreams[streamIndex].Stream.Name;
            }

            /// <summary>
            /// Results from a stream the application no longer has are dropped. A new stream is
            /// inserted before the first one with a higher ordinal, so StreamStats stays sorted.
            /// </summary>
            public void Add(AnalysisReportGroup rpt)
            {
                // The stream ID must be below the application's stream count, so a result from a
                // stream that no longer exists is dropped.
                if (rpt.Results.StreamID < rpt.IApp.StreamCount)
                {
                    // Building the cycle runs every calculation once, and the results are stored
                    // on it for all later builders.
                    AnalysisCycle ra = new AnalysisCycle(iSecPvt, rpt);
                    masterList.Add(ra);
                    int i = 0;
                    // A stream already in the list receives the cycle. The loop leaves i at the
                    // count when none matches.
                    for (; i < collectionOfStreams.Count; i++)
                        if (collectionOfStreams[i].Stream.Ordinal == ra.RptGroup.Results.StreamID)
                        {
                            collectionOfStreams[i].Add(ra);
                            break;
                        }
                    if (i >= collectionOfStreams.Count)
                    {
                        // The stream object for the new entry. Its Ordinal decides the sort
                        // position.
                        IProductStream iStream = ra.RptGroup.IApp.GetStream(ra.RptGroup.Results.StreamID);
                        StreamStatistics sd = new StreamStatistics(iStream, ra);
                        bool bAdded = false;
                        // Example: existing ordinals 0 and 2 with a new stream 1 inserts it at
                        // position 1, keeping the list sorted.
                        for (int j = 0; j < collectionOfStreams.Count; j++)
                            if (sd.Stream.Ordinal < collectionOfStreams[j].Stream.Ordinal)
                            {
                                collectionOfStreams.Insert(j, sd);
                                bAdded = true;
                                break;
                            }
                        // A stream with the highest ordinal so far goes to the end.
                        if (!bAdded)
                            collectionOfStreams.Add(sd);
                    }
                }
            }

            /// <summary>
            /// Must run after the last Add and before any Build method reads statistics.
            /// </summary>
            public void GatherStatistics()
            {
                foreach (StreamStatistics gs in collectionOfStreams)
                    gs.GatherStatistics(iPalette);
            }

            /// <summary>
            /// Finds the cycle by reference to its report group. A group not in this report gives
            /// null.
            /// </summary>
            public ReportDocument BuildSingleton(AnalysisReportGroup rpt)
            {
                foreach (StreamStatistics ss in collectionOfStreams)
                {
                    foreach (AnalysisCycle cycle in ss.MasterList)
                    {
                        // Reference comparison, so an equal but separate group object does not
                        // match.
                        if (cycle.RptGroup == rpt)
                        {
                            ReportDocument rDoc = new ReportDocument();
                            rDoc.Title = new string[] { cycle.ToString() };
                            rDoc.Info = new List<string>();
                            _buildCycle(this, cycle, rDoc);
                            return rDoc;
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// The same search as BuildSingleton, but with the TORRADOR analysis layout.
            /// </summary>
            public ReportDocument BuildSingletonForTORRADOR(AnalysisReportGroup rpt)
            {
                foreach (StreamStatistics ss in collectionOfStreams)
                {
                    foreach (AnalysisCycle cycle in ss.MasterList)
                    {
                        if (cycle.RptGroup == rpt)
                        {
                            ReportDocument rDoc = new ReportDocument();
                            rDoc.Title = new string[] { cycle.ToString() };
                            rDoc.Info = new List<string>();
                            _buildCycleForTORRADOR_Analysis(this, cycle, rDoc);
                            return rDoc;
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Uses the first cycle of the first stream. The report must not be empty.
            /// </summary>
            public ReportDocument BuildSingleton()
            {
                AnalysisCycle cycle = collectionOfStreams[0].MasterList[0];
                ReportDocument rDoc = new ReportDocument();
                rDoc.Title = new string[] { cycle.ToString() };
                rDoc.Info = new List<string>();
                _buildCycle(this, cycle, rDoc);
                return rDoc;
            }

            /// <summary>
            /// Every cycle in add order, each preceded by an area break, then one monitor GPA
            /// statistics block per stream.
            /// </summary>
            public ReportDocument BuildAnalysisForTORRADOR()
            {
                ReportDocument rDoc = new ReportDocument();
                rDoc.Info = new List<string>();
                rDoc.Title = title;
                foreach (AnalysisCycle cycle in masterList)
                {
                    if (cycle != null)
                    {
                        // The area-break marker comes before each cycle, including the first.
                        rDoc.Info.Add("<areabreak>");
                        _buildCycleForTORRADOR_Analysis(this, cycle, rDoc);
                    }
                }
                // Statistics use each stream's overview, so they cover all of that stream's
                // cycles.
                foreach (StreamStatistics ss in collectionOfStreams)
                    _createMonGPAStreamStats(ss.Overview, rDoc);
                return rDoc;
            }

            /// <summary>
            /// Same as the overload above, restricted to the one stream with this ordinal.
            /// </summary>
            public ReportDocument BuildAnalysisForTORRADOR(int streamIndex)
            {
                ReportDocument rDoc = new ReportDocument();
                rDoc.Info = new List<string>();
                rDoc.Title = title;
                // streamIndex is a stream ordinal, not a list position, so the position is looked
                // up first. An ordinal that is not present returns null.
                int ndx = -1;
                for (int i = 0; i < StreamStats.Count; i++)
                {
                    if (StreamStats[i].Stream.Ordinal == streamIndex)
                    {
                        ndx = i;
                        break;
                    }
                }
                if (ndx < 0)
                    return null;
                // Cycles of that stream only, in the order they were added.
                for (int i = 0; i < StreamStats[ndx].MasterList.Count; i++)
                {
                    AnalysisCycle cycle = StreamStats[ndx].MasterList[i];
                    if (cycle != null)
                    {
                        rDoc.Info.Add("<areabreak>");
                        _buildCycleForTORRADOR_Analysis(this, cycle, rDoc);
                    }
                }
                // collectionOfStreams and StreamStats are the same list, so ndx indexes both.
                _createMonGPAStreamStats(collectionOfStreams[ndx].Overview, rDoc);
                return rDoc;
            }

            /// <summary>
            /// Calibration tables for every cycle, followed by per-stream statistics when either
            /// statistics flag is on.
            /// </summary>
            public ReportDocument BuildCalibrationForTORRADOR()
            {
                ReportDocument rDoc = new ReportDocument();
                rDoc.Info = new List<string>();
                rDoc.Title = title;
                foreach (AnalysisCycle cycle in masterList)
                {
                    if (cycle != null)
                    {
                        rDoc.Info.Add("<areabreak>");
                        _buildCycleForTORRADOR_Calibration(this, cycle, rDoc);
                    }
                }
                // The older statistics builder is used here whatever the application's version or
                // option code.
                if (ShowStatistics)
                {
                    foreach (StreamStatistics ss in collectionOfStreams)
                        _createStreamStats(IApp, ss.Overview, rDoc, iPalette);
                }
                return rDoc;
            }

            /// <summary>
            /// Null for an empty overview or a sub-index out of range.
            /// </summary>
            public ReportDocument BuildReport(int streamIndex, GroupType groupID, int groupSubIndex)
            {
                // Here streamIndex is a list position in StreamStats, not a stream ordinal.
                StreamStatistics ss = collectionOfStreams[streamIndex];
                switch (groupID)
                {
                    case GroupType.Overview:
                        // An overview with no cycles gives null instead of an empty document.
                        if (ss.Overview.MasterList.Count > 0)
                        {
                            ReportDocument rDoc = new ReportDocument();
                            rDoc.Title = new string[] { "Analysis" };
                            rDoc.Info = new List<string>();
                            _buildReport(this, ss.Overview, rDoc);
                            return rDoc;
                        }
                        break;
                    case GroupType.Hourly:
                        if ((groupSubIndex >= 0) && (groupSubIndex < ss.Hourly.Count))
                        {
                            ReportDocument rDoc = new ReportDocument();
                            // Hourly titles show the group's window. Daily and Monthly use fixed
                            // words.
                            rDoc.Title = new string[] { ss.Hourly[groupSubIndex].ToString() };
                            rDoc.Info = new List<string>();
                            _buildReport(this, ss.Hourly[groupSubIndex], rDoc);
                            return rDoc;
                        }
                        break;
                    case GroupType.Daily:
                        if ((groupSubIndex >= 0) && (groupSubIndex < ss.Daily.Count))
                        {
                            ReportDocument rDoc = new ReportDocument();
                            // The daily title does not show which day the window covers.
                            rDoc.Title = new string[] { "Daily" };
                            rDoc.Info = new List<string>();
                            _buildReport(this, ss.Daily[groupSubIndex], rDoc);
                            return rDoc;
                        }
                        break;
                    case GroupType.Monthly:
                        if ((groupSubIndex >= 0) && (groupSubIndex < ss.Monthly.Count))
                        {
                            ReportDocument rDoc = new ReportDocument();
                            rDoc.Title = new string[] { "Monthly" };
                            rDoc.Info = new List<string>();
                            _buildReport(this, ss.Monthly[groupSubIndex], rDoc);
                            return rDoc;
                        }
                        break;
                }
                return null;
            }

            /// <summary>
            /// Searches every cycle and collects the non-null results in master-list order.
            /// </summary>
            public SearchResult[] DoSearch(SearchParam pParam)
            {
                List<SearchResult> l = new List<SearchResult>();
                // Every cycle in masterList is searched.
                for (int i = 0; i < masterList.Count; i++)
                {
                    // i is the cycle's position in masterList, which the result keeps as its
                    // Ordinal.
                    SearchResult sr = _searchAnalysisResults(masterList[i], i, pParam);
                    if (sr != null)
                        l.Add(sr);
                }
                return l.ToArray();
            }

            /// <summary>
            /// Writes each cycle with area breaks between them, then one statistics block whose
            /// kind depends on the device version and option code.
            /// </summary>
            private static ReportDocument _buildReport(EntireReport rptObject, GroupStatistics stats, ReportDocument rDoc)
            {
                for (int i = 0; i < stats.MasterList.Count; i++)
                {
                    AnalysisCycle iRG = stats.MasterList[i];
                    if (iRG != null)
                    {
                        _buildCycle(rptObject, iRG, rDoc);
                        // No break follows the last cycle, so the statistics start right after it.
                        if (i < stats.MasterList.Count - 1)
                            rDoc.Info.Add("<areabreak>");
                    }
                }
                // Before major version 7 the older stream statistics are used. Later versions
                // choose ISO or monitor GPA statistics by the application option code.
                if (rptObject.IApp.DiscoveryInfo.Major < 7)
                    _createStreamStats(rptObject.IApp, stats, rDoc, rptObject.iPalette);
                else if (rptObject.IApp.DiscoveryInfo.ApplicationOptionCode == "ISO")
                    _createMonISOStreamStats(stats, rDoc);
                else
                    _createMonGPAStreamStats(stats, rDoc);
                return rDoc;
            }

            /// <summary>
            /// Writes the header, the per-sensor tables and, for ClassE devices only, the
            /// calculated result tables.
            /// </summary>
            private static void _buildCycle(EntireReport rptObject, AnalysisCycle cycle, ReportDocument rDoc)
            {
                // Records which group this part of the document came from.
                rDoc.AddReportedObject(cycle.RptGroup);
                // CycleSeconds * 15 gives analysis ticks at 15 per second. Example: 240 s becomes
                // 3600 ticks. The cast to ushort wraps above 65535 ticks, which is about 4369 s.
                _getAreaHeader(cycle.RptGroup, (ushort)(cycle.RptGroup.Results.CycleSeconds * 15), rDoc);
                // A blank line separates the header from the tables.
                rDoc.Info.Add(" ");
                foreach (AnalysisCycle.SensorData sen in cycle.Sensors)
                {
                    // The timed-event table is written once for each sensor, not once for each
                    // cycle.
                    if (_createTimedEvents(cycle.RptGroup.TimedEventTable, rDoc, rptObject.iPalette))
                        rDoc.Info.Add(" ");
                    if (_createCalTable(sen.CalItems, rDoc, cycle, rptObject.iPalette))
                        rDoc.Info.Add(" ");
                    if (_createRawDataTable(sen.ResItems, rDoc, cycle, rptObject.iPalette))
                        rDoc.Info.Add(" ");
                }
                // Each table builder reports whether it wrote anything, and a spacer line follows
                // only when it did.
                bool bUsed = false;
                // Other classes get only the header and the sensor tables here.
                if (cycle.RptGroup.IApp.Link.Class == DeviceClass.ClassE)
                {
                    // Before major version 7 the calculated GPA tables are used. Later versions
                    // use the monitor ISO or GPA tables.
                    if (cycle.RptGroup.IApp.DiscoveryInfo.Major < 7)
                    {
                        bUsed = _createGPAComponentResults(cycle, rDoc, rptObject.iPalette);
                        if (bUsed)
                            rDoc.Info.Add(" ");
                        bUsed = _createGPAStreamResults(cycle, rDoc, rptObject.iPalette);
                        if (bUsed)
                            rDoc.Info.Add(" ");
                    }
                    else if (cycle.RptGroup.IApp.DiscoveryInfo.ApplicationOptionCode == "ISO")
                    {
                        bUsed = _createMonISOComponentResults(cycle, rDoc, rptObject.iPalette);
                        if (bUsed)
                            rDoc.Info.Add(" ");
                        bUsed = _createMonISOStreamResults(cycle, rDoc, rptObject.iPalette);
                        if (bUsed)
                            rDoc.Info.Add(" ");
                    }
                    else
                    {
                        bUsed = _createMonGPAComponentResults(cycle, rDoc, rptObject.iPalette);
                        if (bUsed)
                            rDoc.Info.Add(" ");
                        bUsed = _createMonGPAStreamResults(cycle, rDoc, rptObject.iPalette);
                        if (bUsed)
                            rDoc.Info.Add(" ");
                    }
                }
            }

            /// <summary>
            /// Unlike _buildCycle, every section here is gated by the Show flags, and only raw data
            /// is printed per sensor.
            /// </summary>
            private static void _buildCycleForTORRADOR_Analysis(EntireReport rptObject, AnalysisCycle cycle, ReportDocument rDoc)
            {
                rDoc.AddReportedObject(cycle.RptGroup);
                _getAreaHeader(cycle.RptGroup, (ushort)(cycle.RptGroup.Results.CycleSeconds * 15), rDoc);
                rDoc.Info.Add(" ");
                // The sensor block is skipped when none of these three flags is on.
                if (ShowCalTable || ShowRaw || ShowTimedEvents)
                {
                    foreach (AnalysisCycle.SensorData sen in cycle.Sensors)
                    {
                        // The sensor name is printed only when there is more than one sensor, so
                        // it can tell the tables apart.
                        if (cycle.Sensors.Count > 1)
                            if (ShowCalTable || ShowRaw || ShowTimedEvents)
                                rDoc.Info.Add(string.Format(".....{0}", sen.Name));
                        if (ShowRaw)
                        {
                            _createRawDataTable(sen.ResItems, rDoc, cycle, rptObject.iPalette);
                        }
                        // A blank line follows each sensor even when ShowRaw is off.
                        rDoc.Info.Add(" ");
                    }
                }
                bool bUsed = false;
                // Picks ISO or monitor GPA by option code only, with no version check here.
                if (ShowGPAAnalysisReport)
                {
                    // The ISO tables show primary and secondary values side by side.
                    if (rptObject.IApp.DiscoveryInfo.ApplicationOptionCode == "ISO")
                    {
                        _createMonISOComponentResults(cycle, rDoc, rptObject.iPalette);
                        bUsed = true;
                    }
                    else
                    {
                        _createMonGPAComponentResults(cycle, rDoc, rptObject.iPalette);
                        bUsed = true;
                    }
                }
                // bUsed is set in both branches whenever the flag is on, so the spacer follows
                // whenever the section was requested.
                if (bUsed)
                    rDoc.Info.Add(" ");
                bUsed = false;
                if (ShowGPAResults)
                {
                    if (rptObject.IApp.DiscoveryInfo.ApplicationOptionCode == "ISO")
                    {
                        _createMonISOStreamResults(cycle, rDoc, rptObject.iPalette);
                        bUsed = true;
                    }
                    else
                    {
                        _createMonGPAStreamResults(cycle, rDoc, rptObject.iPalette);
                        bUsed = true;
                    }
                }
                if (bUsed)
                    rDoc.Info.Add(" ");
            }

            /// <summary>
            /// Writes the header and, when ShowCalTable is on, each sensor's calibration table.
            /// </summary>
            private static void _buildCycleForTORRADOR_Calibration(EntireReport rptObject, AnalysisCycle cycle, ReportDocument rDoc)
            {
                rDoc.AddReportedObject(cycle.RptGroup);
                _getAreaHeader(cycle.RptGroup, (ushort)(cycle.RptGroup.Results.CycleSeconds * 15), rDoc);
                rDoc.Info.Add(" ");
                // With the flag off, only the header and a blank line are written for the cycle.
                if (ShowCalTable)
                {
                    foreach (AnalysisCycle.SensorData sen in cycle.Sensors)
                    {
                        if (ShowCalTable)
                        {
                            _createCalTable(sen.CalItems, rDoc, cycle, rptObject.iPalette);
                            rDoc.Info.Add(" ");
                        }
                    }
                }
            }

            #region Calvilix
            /// <summary>
            /// One row of the custom export: the printed name and the component whose values fill
            /// it.
            /// </summary>
            private struct CalvilixFmt
            {
                public string Name;
                public edbGlobalComponentID CmpID;
                public CalvilixFmt(string text, edbGlobalComponentID cmpid)
                {
                    Name = text;
                    CmpID = cmpid;
                }
            }

            /// <summary>
            /// Row order of the custom export. An entry with component None prints zeros but is
            /// still counted in the total.
            /// </summary>
            private static CalvilixFmt[] _calvilixFmt = new CalvilixFmt[]
            {
                new CalvilixFmt("C6+ 47/35/17", edbGlobalComponentID.Hexane),
                new CalvilixFmt("PROPANE", edbGlobalComponentID.Propane),
                new CalvilixFmt("i-BUTANE", edbGlobalComponentID.Isobutane),
                new CalvilixFmt("n-BUTANE", edbGlobalComponentID.NormalButane),
                new CalvilixFmt("NEOPENTANE", edbGlobalComponentID.None),
                new CalvilixFmt("i-PENTANE", edbGlobalComponentID.Isopentane),
                new CalvilixFmt("n-PENTANE", edbGlobalComponentID.NormalPentane),
                new CalvilixFmt("NITROGEN", edbGlobalComponentID.Nitrogen),
                new CalvilixFmt("METHANE", edbGlobalComponentID.Methane),
                new CalvilixFmt("CARBON DIOXIDE", edbGlobalComponentID.CarbonDioxide),
                new CalvilixFmt("ETHANE", edbGlobalComponentID.Ethane)          
            };

            /// <summary>
            /// Builds the lines of the custom comma-separated export for the first cycle in the
            /// report. It needs a pivot table and at least one cycle.
            /// </summary>
            public string[] BuildCalvilixCustom()
            {
                // Without a pivot table there is no export and the result is null.
                if (iSecPvt != null)
                {
                    List<string> l = new List<string>();
                    IDeviceApplication iApp = iSecPvt.App;
                    // The header shows the time of export, not the time of the analysis.
                    DateTime dt = DateTime.Now;
                    // Only the first cycle is exported, whatever else the report holds.
                    AnalysisCycle aC = masterList[0];
                    // Streams are shown numbered from 1.
                    int streamID = aC.RptGroup.Results.StreamID + 1;

                    // Example: 14:05:03 prints as "2:5:3 PM", because minutes and seconds have no
                    // padding format. The stream number is shown from 1.
                    string rt = string.Format("{0} stream {1} on {2}/{3}/{4} {5}:{6}:{7} {8},,,",
                        FormatSerialNumber(iApp.CustomerData), aC.RptGroup.Results.StreamID + 1, dt.Month, dt.Day, dt.Year, _convertHour24to12(dt.Hour), dt.Minute, dt.Second,
                        (dt.Hour < 12) ? "AM" : "PM");
                    l.Add(rt);
                    l.Add(",,,");
                    // Fixed header matching the column widths of _fmtLine.
                    l.Add("               ,   MolPct, BTUGross,  RelDens");
                    // Sums the mole percent of the listed rows only, so components without a row
                    // are not included.
                    float total = 0.0f;
                    for (int k = 0; k < _calvilixFmt.Length; k++)
                    {
                        float mPt = 0.0f;
                        float btugross = 0.0f;
                        float relDens = 0.0f;
                        // -1 marks a row with no component. Its three values stay zero.
                        int i = (_calvilixFmt[k].CmpID != edbGlobalComponentID.None) ? (int)_calvilixFmt[k].CmpID : -1;
                        if (i >= 0)
                        {
                            // The enum value is the index into Normalized, so this relies on the
                            // values being stored at their enum positions.
                            mPt = aC.Normalized[i];
                            // The mole percent is turned into a fraction and multiplied by the
                            // component's gross value and the factor 26.839191, the same factor
                            // the AGA5 tables use for HV Gross.
                            btugross = (mPt * 0.01f) * aC.AGA5StreamData.sHVG[i] * 26.839191f;
                            relDens = aC.AGA5StreamData.dRelDens[i];
                        }
                        // Rows with no component add zero.
                        total += mPt;
                        rt = _fmtLine(_calvilixFmt[k].Name, mPt, btugross, relDens);
                        l.Add(rt);
                    }
                    // The TOTAL row takes heating value and density from the stream results, not
                    // from the sums of the rows above.
                    rt = _fmtLine("TOTAL", total, aC.AGA5StreamData.dGrossBTUAtPbTb, aC.AGA5StreamData.dIdealGasRelativeDensity[0]);
                    l.Add(rt);
                    l.Add(",,,");
                    // Copies of the stream values, adjusted below when Z is non-zero.
                    float hv = aC.AGA5StreamData.dGrossBTUAtPbTb;
                    float rd = aC.AGA5StreamData.dIdealGasRelativeDensity[0];
                    float zf = aC.AGA5StreamData.dZAtPbTb;
                    // When Z is non-zero, the heating value is multiplied by Z, the relative
                    // density is divided by it, and 1/Z is reported. A zero Z leaves all three as
                    // they are.
                    if (aC.AGA5StreamData.dZAtPbTb != 0.0f)
                    {
                        hv *= aC.AGA5StreamData.dZAtPbTb;
                        rd = rd / aC.AGA5StreamData.dZAtPbTb;
                        zf = 1.0f / zf;
                    }
                    // Each line pads its label to 31 characters and ends with two commas so every
                    // line has four comma-separated fields.
                    rt = string.Format("{0},{1,8:##0.0000},,", _pad("Compressibility Factor",31), zf);
                    l.Add(rt);
                    rt = string.Format("{0},{1,8:####0.00},,", _pad("Heating Value Gross BTU Dry",31), hv);
                    l.Add(rt);
                    rt = string.Format("{0},{1,8:##0.0000},,", _pad("Relative Density Gas Corr.",31), rd);
                    l.Add(rt);
                    // The raw sum from before normalization.
                    rt = string.Format("{0},{1,8:###0.000},,", _pad("Total Unnormalized Conc.",31), aC.UnnormalizedTotal);
                    l.Add(rt);
                    return l.ToArray();
                }
                return null;
            }

            /// <summary>
            /// Formats one component row: a 15-character name, then three comma-separated values,
            /// each right-aligned in 9 characters.
            /// </summary>
            private static string _fmtLine(string cmpName, float molePct, float btugross, float reldens)
            {
                // Example: ("ETHANE", 5.1234, 92.5, 0.0531) gives "ETHANE" padded to 15, then "
                // 5.1234", "    92.50" and "   0.0531".
                return string.Format("{0},{1,9:###0.0000},{2,9:#####0.00},{3,9:###0.0000}", _pad(cmpName,15), molePct, btugross, reldens);
            }

            /// <summary>
            /// Pads with spaces or cuts to exactly len characters so the columns line up. Example:
            /// _pad("ETHANE", 15) gives "ETHANE" followed by 9 spaces.
            /// </summary>
            private static string _pad(string text, int len)
            {
                // Longer text is cut. Example: a 20-character label padded to 15 keeps its first
                // 15 characters.
                char[] c = new char[len];
                for (int i = 0; i < c.Length; i++)
                {
                    if (i < text.Length)
                        c[i] = text[i];
                    else
                        c[i] = ' ';
                }
                return new string(c);
            }
            #endregion

            /// <summary>
            /// Characters 4 to 11 of the serial number are read as 8 hex digits. Letters must be
            /// uppercase: 'A' (65) minus 55 gives 10. The digits are packed into a ulong, with the
            /// last character as the lowest nibble, and printed in decimal. The serial number must
            /// be at least 12 characters long.
            /// </summary>
            public static string FormatSerialNumber(Customer data)
            {
                ulong l = 0;
                string t = data.SerialNumber.Substring(4, 8);
                int shift = 0;
                for (int i = t.Length - 1; i >= 0; --i)
                {
                    // The character code is read as a byte. Digits lose 48 and uppercase letters
                    // lose 55.
                    ulong d = (byte)(t[i]);
                    if (d > 57)
                        d -= 55;
                    else
                        d -= 48;
                    // Example: "00000A1F" gives F=15 at shift 0, 1 at shift 4 and A=10 at shift 8,
                    // so 15 + 16 + 2560 = 2591.
                    l |= (d << shift);
                    shift += 4;
                }
                // The packed value is printed in decimal, not in hex.
                return l.ToString();
            } 

            /// <summary>
            /// 0 becomes 12 and 13 to 23 become 1 to 11. The caller adds AM or PM separately.
            /// </summary>
            public static int _convertHour24to12(int hour)
            {
                // 12 stays 12, so noon prints as 12 with PM from the caller.
                if (hour == 0)
                    return 12;
                else if (hour > 12)
                    return hour - 12;
                else
                    return hour;
            }
        }
        #endregion

        #region Create analysis items
        /// <summary>
        /// The switch in GetTicksRange handles Hourly, Daily and Monthly. Overview has no case and
        /// keeps the full range.
        /// </summary>
        public enum GroupType : int
        {
            Overview,
            Hourly,
            Daily,
            Monthly
        }
        #endregion

        /// <summary>
        /// Sorts newest first by timestamp.
        /// </summary>
        private sealed class CompareCycle : Comparer<AnalysisCycle>
        {
            public override int Compare(AnalysisCycle x, AnalysisCycle y)
            {
                if (x.RptGroup.Results.Timestamp > y.RptGroup.Results.Timestamp)
                    return -1;
                else if (x.RptGroup.Results.Timestamp < y.RptGroup.Results.Timestamp)
                    return 1;
                return 0;
            }
        }

        /// <summary>
        /// Orders TCD items by MaxTm. Any pair that includes a non-TCD item compares as equal.
        /// </summary>
        private sealed class CompareRawTCD : Comparer<IAnalysisResultItem>
        {
            public override int Compare(IAnalysisResultItem x, IAnalysisResultItem y)
            {
                if ((x.SensorClass == edbSensorClass.TCD) && (y.SensorClass == edbSensorClass.TCD))
                {
                    // Both casts are safe because both items were just checked to be TCD.
                    ushort up = ((IAnalysisResultItemTCD)x).MaxTm;
                    ushort down = ((IAnalysisResultItemTCD)y).MaxTm;
                    if (up < down)
                        return -1;
                    else if (up > down)
                        return 1;
                }
                return 0;
            }
        }

        #region Build Search Items

        /// <summary>
        /// Builds one analysis's component list and sensor tables, then works out the AGA5, GPA and
        /// monitor results from its mole values when constructed.
        /// </summary>
        public class AnalysisCycle
        {
            /// <summary>
            /// Both mole arrays have 30 slots, so a PivotID or AGA8 ID used as an index must be
            /// below 30.
            /// </summary>
            private const int max_cmps = 30;
            /// <summary>
            /// The report group this cycle was built from. Every builder reaches results, tables
            /// and application through it.
            /// </summary>
            public AnalysisReportGroup RptGroup;
            /// <summary>
            /// The sum of the mole percents before scaling, as returned by
            /// ComponentSplitter.Normalize.
            /// </summary>
            public float UnnormalizedTotal;
            /// <summary>
            /// The split values that every calculation in the constructor receives.
            /// </summary>
            private float[] moleFracs;
            /// <summary>
            /// The stream of this result. The hybrid paths read its Normalize flag and its
            /// reference conditions.
            /// </summary>
            private IProductStream IStream;

            /// <summary>
            /// Returns the component's name, or "Index #n" when no spec has that pivot.
            /// </summary>
            public string GetName(int pivotID)
            {
                for (int i = 0; i < Specifications.Count; i++)
                    if (pivotID == Specifications[i].PivotID)
                        return Specifications[i].Name;
                // Example: pivot 12 with no spec gives "Index #12".
                return string.Format("Index #{0}", pivotID);
            }

            /// <summary>
            /// Sorts the component list by pivot again.
            /// </summary>
            public void ReSort()
            {
                Specifications.Sort(new SpecificationComparer());
            }

            private sealed class SpecificationComparer : IComparer<ComponentSpecifications>
            {
                public int Compare(ComponentSpecifications x, ComponentSpecifications y)
                {
                    // Subtraction is safe here because pivot IDs are small non-negative values.
                    return x.PivotID - y.PivotID;
                }
            }

            /// <summary>
            /// Puts TCD calibration items first, ordered by retention ticks, in each sensor's list.
            /// </summary>
            private sealed class CalItemComparer : IComparer<IMoleComponentCalItem>
            {
                public int Compare(IMoleComponentCalItem x, IMoleComponentCalItem y)
                {
                    return CompareItems(x, y);
                }
                /// <summary>
                /// TCD items sort before all others and are ordered by retention ticks among
                /// themselves. Non-TCD items compare as equal.
                /// </summary>
                public static int CompareItems(IMoleComponentCalItem x, IMoleComponentCalItem y)
                {
                    bool tcdX = x is IMoleComponentCalItemTCD;
                    bool tcdY = y is IMoleComponentCalItemTCD;
                    if (!tcdX && !tcdY)
                        return 0;
                    else if (tcdX && !tcdY)
                        return -1;
                    else if (!tcdX && tcdY)
                        return 1;
                    else
                    {
                        int v1 = ((IMoleComponentCalItemTCD)x).RetentionTicks;
                        int v2 = ((IMoleComponentCalItemTCD)y).RetentionTicks;
                        // Earlier retention gives a negative result, so items sort by elution
                        // order.
                        return v1 - v2;
                    }
                }
            }

            /// <summary>
            /// One entry per sensor class, created when the first calibration item of that class is
            /// seen.
            /// </summary>
            public List<SensorData> Sensors = new List<SensorData>();

            /// <summary>
            /// One sensor's calibration items and result items, shown together as that sensor's
            /// tables.
            /// </summary>
            public sealed class SensorData
            {
                public string Name;
                public edbSensorClass SensorClass;
                public List<IMoleComponentCalItem> CalItems = new List<IMoleComponentCalItem>();
                public List<IAnalysisResultItem> ResItems = new List<IAnalysisResultItem>();

                /// <summary>
                /// The first item sets the sensor class. Later items of the same class are added by
                /// the caller.
                /// </summary>
                public SensorData(IMoleComponentCalItem calItem)
                {
                    SensorClass = calItem.SensorClass;
                    CalItems.Add(calItem);
                    IAnalogIns ipAn = calItem.App[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    // The sensor name is the translated enum text of its class.
                    Name = Language.EnumGetValue(typeof(edbSensorClass), SensorClass, calItem.App);
                }
            }

            /// <summary>
            /// One entry per calibration item kept, sorted by pivot in the constructor.
            /// </summary>
            public List<ComponentSpecifications> Specifications = new List<ComponentSpecifications>();

            /// <summary>
            /// Links one calibration item to the ID used to index the mole arrays.
            /// </summary>
            public sealed class ComponentSpecifications
            {
                private IMoleComponentCalItem calItem;
                private int componentID;
                /// <summary>
                /// Split components show a trailing "+" after the item's text.
                /// </summary>
                public string Name { get { if (IsSplit) return string.Format("{0}+", calItem.ToString()); else return calItem.ToString(); } }
                public int PivotID { get { return (int)calItem.PivotID; } }
                public int AGA8ComponentID { get { return componentID; } }
                public IMoleComponentCalItem CalItem { get { return calItem; } }
                public bool IsSplit = false;

                public ComponentSpecifications(IPivotTable iSecPvt, IMoleComponentCalItem pCalItem)
                {
                    calItem = pCalItem;
                    // By default the AGA8 ID equals the pivot. When there is a secondary pivot
                    // table, its entry for this pivot supplies the component ID.
                    componentID = (int)pCalItem.PivotID;
                    // PivotID must be within the pivot table's property count here.
                    if (iSecPvt != null)
                        componentID = (int)iSecPvt.Properties[PivotID].CmpID;
                }

                public override string ToString()
                {
                    return string.Format("{0} Pivot:{1} Component ID:{2}", Name, PivotID, AGA8ComponentID);
                }
            }

            /// <summary>
            /// Null when there are no splits. It is passed to Split and to every Converge call.
            /// </summary>
            public ComponentSplitter[] Splits = null;
            /// <summary>
            /// Both arrays have 30 slots. Values are stored by pivot or by AGA8 ID depending on
            /// device class and version.
            /// </summary>
            public float[] Unnormalized = new float[max_cmps];
            public float[] Normalized = new float[max_cmps];
            /// <summary>
            /// Filled from the pivot table in the hybrid paths. When it is empty the monitor
            /// calculations do not run.
            /// </summary>
            private List<IDatatableRecord> calculationData = new List<IDatatableRecord>();
            
            /// <summary>
            /// The AGA5 calculation fills this object on every cycle.
            /// </summary>
            public Mibedor.Devices.Calculations.AGA5.StreamData AGA5StreamData = new Mibedor.Devices.Calculations.AGA5.StreamData();
            public Mibedor.Devices.Calculations.GPA2145_16.StreamDataX GPAStreamData = new Mibedor.Devices.Calculations.GPA2145_16.StreamDataX();
            /// <summary>
            /// These three stay as freshly constructed objects unless the monitor calculation runs.
            /// </summary>
            public GPAResults MonGPAResults = new GPAResults();
            public ISOResults MonPriISOResults = new ISOResults();
            public ISOResults MonSecISOResults = new ISOResults();

            /// <summary>
            /// Defaults that the hybrid and standard paths overwrite from the stream or from the
            /// AGA5 parameters.
            /// </summary>
            public bool UseNormalizedValues = true;
            public float StandardTemperatureC = 25.0f;
            public float BaseTemperatureC = 15.0f;
            public float BasePressure = 101.325f;
             
            /// <summary>
            /// Builds the sensor and component lists for the device class, matches the result items
            /// to them, normalizes and splits the mole values, and runs the calculations. All of
            /// this happens once, here.
            /// </summary>
            public AnalysisCycle(IPivotTable iSecPvt, AnalysisReportGroup rpt)
            {
                IHybridMoleComponentCalTables iHmctt = rpt.CalibrationTable as IHybridMoleComponentCalTables;
                RptGroup = rpt;
                // Fetched before the class branch because the hybrid paths read it.
                IStream = rpt.IApp.GetStream(rpt.Results.StreamID);
                // ClassE, ClassF and all other classes each build their lists differently.
                if (rpt.IApp.Link.Class == DeviceClass.ClassE)
                    _doHybrid(iSecPvt);
                else if (rpt.IApp.Link.Class == DeviceClass.ClassF)
                    _doHybridX(iSecPvt);
                else
                    _doStd(iSecPvt);

                // The sorts must run before the result items are matched, because each match stops
                // at the first spec with the right pivot.
                for (int i = 0; i < Sensors.Count; i++)
                    Sensors[i].CalItems.Sort(new CalItemComparer());
                Specifications.Sort(new SpecificationComparer());
                // For ClassE below major version 7, mole values are stored by AGA8 ID and the GPA
                // calculation runs. Everything else stores values by PivotID.
                bool isClassELP = (rpt.IApp.Link.Class == DeviceClass.ClassE) && (rpt.IApp.DiscoveryInfo.Major < 7);

                // Walks every result item and fills the sensor lists and the unnormalized mole
                // array.
                for (int i = 0; i < RptGroup.Results.Array.Length; i++)
                {
                    IAnalysisResultItem rItem = RptGroup.Results.Array[i];
                    // Null or invalid items are skipped, so their components stay at zero.
                    if ((rItem != null) && rItem.IsValid)
                    {
                        // The item goes to the first sensor of the same class.
                        for (int j = 0; j < Sensors.Count; j++)
                            if (Sensors[j].SensorClass == rItem.SensorClass)
                            {
                                Sensors[j].ResItems.Add(rItem);
                                break;
                            }

                        // Only the first spec with this pivot receives the value.
                        for (int j = 0; j < Specifications.Count; j++)
                        {
                            if (Specifications[j].PivotID == rItem.PivotID)
                            {
                                // The spec's calibration item gives the reading's value, which is
                                // then converted to a mole percent using that item's units.
                                float v = rItem.GetComponentValue(Specifications[j].CalItem);
                                float mpt = Utilities.Miscellaneous.CalculateMolePercent(v, Specifications[j].CalItem.CalGasUnits);
                                if (isClassELP)
                                    Unnormalized[Specifications[j].AGA8ComponentID] = mpt;
                                else
                                    Unnormalized[Specifications[j].PivotID] = mpt;
                                break;
                            }
                        }
                    }
                }

                // Only TCD sensors have their raw results sorted.
                for (int i = 0; i < Sensors.Count; i++)
                    if (_isCompatibleType(Sensors[i].SensorClass, edbSensorClass.TCD))
                        Sensors[i].ResItems.Sort(new CompareRawTCD());

                // The normalized values are scaled so they add up to 100. The return value is the
                // raw total before scaling.
                UnnormalizedTotal = ComponentSplitter.Normalize(Normalized, Unnormalized, 100.0f);
                
                // moleFracs is split from the unnormalized values. UseNormalizedValues tells the
                // splitter whether to normalize.
                moleFracs = ComponentSplitter.Split(Unnormalized, Splits, UseNormalizedValues);
                // The same static table, seen through the interface array that AGA5.Calculate
                // takes.
                IMoleComponentAGA5[] fixedTableOfComponentProperties = ReportFormatting.fixedTableOfComponentProperties;

                // AGA5 runs for every cycle, whatever the class.
                Calculations.AGA5.Calculate(fixedTableOfComponentProperties, AGA5StreamData, moleFracs, StandardTemperatureC, BaseTemperatureC, BasePressure);
                if (isClassELP)
                {
                    // Only ClassE below version 7 gets the GPA calculation.
                    StreamDataX.Calculate(GPAStreamData, moleFracs, BasePressure, BaseTemperatureC, 101.5598f, UnitSystem.FPS, UseNormalizedValues);
                    // The per-component GPA arrays are folded back through the same splits, so
                    // rows line up with the unsplit components.
                    ComponentSplitter.Converge(GPAStreamData.MolarMasses, Splits);
                    ComponentSplitter.Converge(GPAStreamData.RealGasRelativeDensities, Splits);
                    ComponentSplitter.Converge(GPAStreamData.RealLiquidRelativeDensities, Splits);
                    ComponentSplitter.Converge(GPAStreamData.LiquidDensities, Splits);
                    ComponentSplitter.Converge(GPAStreamData.GrossHvs, Splits);
                    ComponentSplitter.Converge(GPAStreamData.NetHvs, Splits);
                    ComponentSplitter.Converge(GPAStreamData.Gpms, Splits);
                    ComponentSplitter.Converge(GPAStreamData.LvPrcts, Splits);
                    ComponentSplitter.Converge(GPAStreamData.WtPrcts, Splits);
                }
                // The monitor ISO and GPA results are calculated only when the pivot table
                // supplied datatable records.
                if (calculationData.Count > 0)
                {
                    // The option code picks ISO or monitor GPA.
                    if (rpt.IApp.DiscoveryInfo.ApplicationOptionCode == "ISO")
                    {
                        // The stream must be an ISO product stream to supply both reference
                        // conditions.
                        IHybridISOProductStream iStm = rpt.IApp.GetStream(rpt.Results.StreamID) as IHybridISOProductStream;
                        MonPriISOResults.Calculate(moleFracs, calculationData, iStm.PrimaryCombustionKpa,
                            iStm.PrimaryCombustionTCode, iStm.PrimaryMeteringKpa, iStm.PrimaryMeteringTCode);
                        MonSecISOResults.Calculate(moleFracs, calculationData, iStm.SecondaryCombustionKpa,
                            iStm.SecondaryCombustionTCode, iStm.SecondaryMeteringKpa, iStm.SecondaryMeteringTCode);
                    }
                    else
                        MonGPAResults.Calculate(moleFracs, calculationData, BasePressure, BaseTemperatureC);
                }
            }

            /// <summary>
            /// Builds the lists for ClassF devices from the analysis that the result's calibration
            /// table ID points to.
            /// </summary>
            private void _doHybridX(IPivotTable iSecPvt)
            {
                // ClassF results carry the calibration table ID used to pick the analysis.
                IHybridXAnalysisResult iResult = RptGroup.Results as IHybridXAnalysisResult;
                IHybridAnalyses iAnalyses = RptGroup.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                // The calibration table ID indexes the analyses section.
                IHybridAnalysis iAnalysis = iAnalyses.Array[iResult.CalibrationTableID];
                TDeviceArray<IHybridCalTableIndex> indexes = iAnalysis.CalibrationTableItems;
                // Uses the group's own tables when it has them, otherwise the archive section.
                IHybridMoleComponentCalTables mcTables = RptGroup.CalibrationTable as IHybridMoleComponentCalTables;
                if (mcTables == null)
                    mcTables = RptGroup.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                // The stream decides normalization for hybrid devices.
                UseNormalizedValues = IStream.Normalize;
                // Stream reference conditions are used only when a standard temperature is set.
                // Zero keeps the defaults of 25 °C, 15 °C and 101.325 kPa.
                if (IStream.TemperatureStd != 0)
                {
                    StandardTemperatureC = IStream.TemperatureStd;
                    BaseTemperatureC = IStream.TemperatureBase;
                    BasePressure = IStream.PressureBase;
                }

                // One entry per calibration index of the analysis, in analysis order.
                for (int i = 0; i < indexes.Count; i++)
                {
                    // The index is global across all tables.
                    IMoleComponentCalItem calItem = mcTables.GetAbsItem(indexes[i].GlobalCalibrationTableIndex);
                    // Items whose text is "Invalid" are left out of both the sensor and component
                    // lists.
                    if ((calItem != null) && (calItem.ToString() != "Invalid"))
                    {
                        bool ret = false;
                        // Groups items by sensor class, creating a sensor on its first item.
                        for (int j = 0; j < Sensors.Count; j++)
                            if (calItem.SensorClass == Sensors[j].SensorClass)
                            {
                                Sensors[j].CalItems.Add(calItem);
                                ret = true;
                                break;
                            }
                        if (!ret)
                            Sensors.Add(new SensorData(calItem));
                        // Every kept item becomes a component spec, whatever its sensor.
                        Specifications.Add(new ComponentSpecifications(iSecPvt, calItem));
                    }
                }

                // When the group holds the whole set of event tables, it is replaced by the
                // analysis's own table.
                ITimedEventTables tdTables = RptGroup.TimedEventTable as ITimedEventTables;
                if (tdTables != null)
                {
                    // The analysis selects which event table applies.
                    ITimedEventTable tdTable = tdTables.Tables[iAnalysis.TimedEventTableIndex];
                    if (tdTable != null)
                        RptGroup.TimedEventTable = tdTable;
                }

                // The redistribution section lists the split maps.
                IFractionalDistributions splits = RptGroup.IApp[SectionCode.Setup_Redistributions] as IFractionalDistributions;
                if (iAnalysis != null)
                {
                    // One splitter per split component.
                    List<ComponentSplitter> splitList = new List<ComponentSplitter>();
                    for (int i = 0; i < indexes.Count; i++)
                    {
                        IHybridCalTableIndex ndx = indexes[i];
                        // Only split maps with an index inside the redistribution table are used,
                        // and only their fixed-float records count. A map with no usable record
                        // does not mark the component as split.
                        if (ndx.SplitMapIndex < splits.Array.Count)
                        {
                            IFractionalDistributionGroup splitGroup = splits.Array[ndx.SplitMapIndex];
                            if (splitGroup != null)
                            {
                                // The splitter is keyed by the component being split.
                                ComponentSplitter cs = new ComponentSplitter((edbGlobalComponentID)ndx.PivotID);
                                for (int j = 0; j < splitGroup.Array.Count; j++)
                                {
                                    IFractionalDistributionRecord rec = splitGroup.Array[j];
                                    // Only fixed-float records are used.
                                    if (rec.Va.FType == VaFetchType.FixedFloat)
                                    {
                                        float fixedFloat;
                                        // Values that do not parse as a float are skipped.
                                        if (float.TryParse(rec.Va.ToString(), out fixedFloat))
                                            cs.ComponentSplits.Add(new ComponentSplitter.ComponentSplit((edbGlobalComponentID)rec.PivotID, fixedFloat));
                                    }
                                }
                                if (cs.ComponentSplits.Count > 0)
                                {
                                    for (int j = 0; j < Specifications.Count; j++)
                                    {
                                        if (Specifications[j].PivotID == ndx.PivotID)
                                        {
                                            // Marking the spec as split makes its Name end with
                                            // "+".
                                            Specifications[j].IsSplit = true;
                                            break;
                                        }
                                    }
                                    // Only splitters with at least one record are kept.
                                    splitList.Add(cs);
                                }
                            }
                        }
                    }
                    // Splits stays null when no component is split.
                    if (splitList.Count > 0)
                        Splits = splitList.ToArray();
                }

                // The first property decides whether the pivot table holds datatable records for
                // the monitor calculations.
                if ((iSecPvt.Properties.Count > 0) && (iSecPvt.Properties[0] is IDatatableRecord))
                {
                    for (int i = 0; i < iSecPvt.Properties.Count; i++)
                        calculationData.Add(iSecPvt.Properties[i] as IDatatableRecord);
                }
            }

            /// <summary>
            /// The ClassE counterpart of _doHybridX. The body differs only in reading an
            /// IHybridAnalysisResult at the top.
            /// </summary>
            private void _doHybrid(IPivotTable iSecPvt)
            {
                IHybridAnalysisResult iResult = RptGroup.Results as IHybridAnalysisResult;
                IHybridAnalyses iAnalyses = RptGroup.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                IHybridAnalysis iAnalysis = iAnalyses.Array[iResult.CalibrationTableID];
                TDeviceArray<IHybridCalTableIndex> indexes = iAnalysis.CalibrationTableItems;
                IHybridMoleComponentCalTables mcTables = RptGroup.CalibrationTable as IHybridMoleComponentCalTables;
                if (mcTables == null)
                    mcTables = RptGroup.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                UseNormalizedValues = IStream.Normalize;
                if (IStream.TemperatureStd != 0)
                {
                    StandardTemperatureC = IStream.TemperatureStd;
                    BaseTemperatureC = IStream.TemperatureBase;
                    BasePressure = IStream.PressureBase;
                }

                for (int i = 0; i < indexes.Count; i++)
                {
                    IMoleComponentCalItem calItem = mcTables.GetAbsItem(indexes[i].GlobalCalibrationTableIndex);
                    if ((calItem != null) && (calItem.ToString() != "Invalid"))
                    {
                        bool ret = false;
                        for (int j = 0; j < Sensors.Count; j++)
                            if (calItem.SensorClass == Sensors[j].SensorClass)
                            {
                                Sensors[j].CalItems.Add(calItem);
                                ret = true;
                                break;
                            }
                        if (!ret)
                            Sensors.Add(new SensorData(calItem));
                        Specifications.Add(new ComponentSpecifications(iSecPvt, calItem));
                    }
                }

                ITimedEventTables tdTables = RptGroup.TimedEventTable as ITimedEventTables;
                if (tdTables != null)
                {
                    ITimedEventTable tdTable = tdTables.Tables[iAnalysis.TimedEventTableIndex];
                    if (tdTable != null)
                        RptGroup.TimedEventTable = tdTable;
                }

                IFractionalDistributions splits = RptGroup.IApp[SectionCode.Setup_Redistributions] as IFractionalDistributions;
                if (iAnalysis != null)
                {
                    List<ComponentSplitter> splitList = new List<ComponentSplitter>();
                    for (int i = 0; i < indexes.Count; i++)
                    {
                        IHybridCalTableIndex ndx = indexes[i];
                        if (ndx.SplitMapIndex < splits.Array.Count)
                        {
                            IFractionalDistributionGroup splitGroup = splits.Array[ndx.SplitMapIndex];
                            if (splitGroup != null)
                            {
                                ComponentSplitter cs = new ComponentSplitter((edbGlobalComponentID)ndx.PivotID);
                                for (int j = 0; j < splitGroup.Array.Count; j++)
                                {
                                    IFractionalDistributionRecord rec = splitGroup.Array[j];
                                    if (rec.Va.FType == VaFetchType.FixedFloat)
                                    {
                                        float fixedFloat;
                                        if (float.TryParse(rec.Va.ToString(), out fixedFloat))
                                            cs.ComponentSplits.Add(new ComponentSplitter.ComponentSplit((edbGlobalComponentID)rec.PivotID, fixedFloat));
                                    }
                                }
                                if (cs.ComponentSplits.Count > 0)
                                {
                                    for (int j = 0; j < Specifications.Count; j++)
                                    {
                                        if (Specifications[j].PivotID == ndx.PivotID)
                                        {
                                            Specifications[j].IsSplit = true;
                                            break;
                                        }
                                    }
                                    splitList.Add(cs);
                                }
                            }
                        }
                    }
                    if (splitList.Count > 0)
                        Splits = splitList.ToArray();
                }

                if ((iSecPvt.Properties.Count > 0) && (iSecPvt.Properties[0] is IDatatableRecord))
                {
                    for (int i = 0; i < iSecPvt.Properties.Count; i++)
                        calculationData.Add(iSecPvt.Properties[i] as IDatatableRecord);
                }
            }

            /// <summary>
            /// Builds the lists for standard devices from the active items of the group's
            /// calibration table.
            /// </summary>
            private void _doStd(IPivotTable iSecPvt)
            {
                // Selects table 0 or 1 for the pivot table's per-item rule.
                int calTable = RptGroup.Results.CalibrationTableID;
                IMoleComponentCalTable mcTable = RptGroup.CalibrationTable;
                // Only active children of the table are considered.
                IDeviceObject[] objs = mcTable.Array.GetActiveChildren();
                for (int i = 0; i < objs.Length; i++)
                {
                    // Every active child is treated as a calibration item.
                    IMoleComponentCalItem calItem = objs[i] as IMoleComponentCalItem;
                    // Items whose pivot is past the pivot table are skipped. The pivot's table
                    // setting decides whether the item belongs to table 0, table 1 or both.
                    if (calItem.PivotID < iSecPvt.Properties.Count)
                    {
                        bool ret = false;
                        // The pivot table says which calibration table each component belongs to.
                        switch (iSecPvt.Properties[calItem.PivotID].CalibrationTable)
                        {
                            // AllTables items are kept for either table.
                            case edbPivotCalTableType.AllTables:
                                ret = true;
                                break;
                            // Table1 items are kept only for table 0, and Table2 items only for
                            // table 1.
                            case edbPivotCalTableType.Table1:
                                if (calTable == 0)
                                    ret = true;
                                break;
                            case edbPivotCalTableType.Table2:
                                if (calTable == 1)
                                    ret = true;
                                break;
                        }
                        // Items kept here are grouped by sensor and listed as specs, as in the
                        // hybrid paths.
                        if (ret)
                        {
                            ret = false;
                            for (int j = 0; j < Sensors.Count; j++)
                                if (calItem.SensorClass == Sensors[j].SensorClass)
                                {
                                    Sensors[j].CalItems.Add(calItem);
                                    ret = true;
                                    break;
                                }
                            if (!ret)
                                Sensors.Add(new SensorData(calItem));
                            Specifications.Add(new ComponentSpecifications(iSecPvt, calItem));
                        }
                    }
                }
                // The device context decides normalization.
                switch (RptGroup.IApp.Context)
                {
                    case DeviceContext.H2S:
                    case DeviceContext.CO2:
                    case DeviceContext.H2O:
                        // Single-component contexts always report unnormalized values.
                        UseNormalizedValues = false;
                        break;
                    default:
                        UseNormalizedValues = (mcTable.Normalize == edbStandardDiscreteState.On);
                        break;
                }

                // Without AGA5 parameters, the reference defaults stay and there are no splits.
                IParametersAGA5 pAGA5 = RptGroup.IApp[SectionCode.Setup_Application] as IParametersAGA5;
                if (pAGA5 != null)
                {
                    StandardTemperatureC = pAGA5.StandardTemperature;
                    BaseTemperatureC = pAGA5.BaseTemperature;
                    BasePressure = pAGA5.BasePressure;
                    
                    // Standard devices split hexane into C6 to C10 using the five fractions in the
                    // AGA5 parameters.
                    Splits = new ComponentSplitter[1];
                    Splits[0] = new ComponentSplitter(edbGlobalComponentID.Hexane);
                    Splits[0].ComponentSplits.Add(new ComponentSplitter.ComponentSplit(edbGlobalComponentID.Hexane, pAGA5.ComponentSplits[0]));
                    Splits[0].ComponentSplits.Add(new ComponentSplitter.ComponentSplit(edbGlobalComponentID.Heptane, pAGA5.ComponentSplits[1]));
                    Splits[0].ComponentSplits.Add(new ComponentSplitter.ComponentSplit(edbGlobalComponentID.Octane, pAGA5.ComponentSplits[2]));
                    Splits[0].ComponentSplits.Add(new ComponentSplitter.ComponentSplit(edbGlobalComponentID.Nonane, pAGA5.ComponentSplits[3]));
                    Splits[0].ComponentSplits.Add(new ComponentSplitter.ComponentSplit(edbGlobalComponentID.Decane, pAGA5.ComponentSplits[4]));
                }
            }

            /// <summary>
            /// A Standard result matches an H2O, O2 or CO2 sensor. All other classes match only
            /// themselves.
            /// </summary>
            private static bool _isCompatibleType(edbSensorClass clsCal, edbSensorClass clsRes)
            {
                switch (clsCal)
                {
                    case edbSensorClass.Application:
                        return ((clsRes == edbSensorClass.Application));
                    case edbSensorClass.H2O:
                        return ((clsRes == edbSensorClass.H2O) || (clsRes == edbSensorClass.Standard));
                    case edbSensorClass.O2:
                        return ((clsRes == edbSensorClass.O2) || (clsRes == edbSensorClass.Standard));
                    case edbSensorClass.CO2:
                        return ((clsRes == edbSensorClass.CO2) || (clsRes == edbSensorClass.Standard));
                    case edbSensorClass.H2S:
                        return ((clsRes == edbSensorClass.H2S));
                    case edbSensorClass.Standard:
                        return ((clsRes == edbSensorClass.Standard));
                    case edbSensorClass.TCD:
                        return ((clsRes == edbSensorClass.TCD));
                }
                // Classes without a case are never compatible.
                return false;
            }

            /// <summary>
            /// Example: "Cycle @ &lt;date&gt; &lt;time&gt;", using the result's start time.
            /// </summary>
            public override string ToString()
            {
                return string.Format("Cycle @ {0} {1}", RptGroup.Results.StartedAt.ToShortDateString(), RptGroup.Results.StartedAt.ToShortTimeString());
            }
        }

        /// <summary>
        /// Maps the option's ID to one of this cycle's values. Unknown IDs give null, and DoSearch
        /// skips them.
        /// </summary>
        private static SearchResult _searchAnalysisResults(AnalysisCycle cycle, int ordinal, SearchParam param)
        {
            // For IDs 488, 296 and 620 the GPA value is used when the GPA analysis report is on,
            // otherwise the AGA5 value.
            bool useGPA = ShowGPAAnalysisReport;
            switch (param.Option.ObjectID)
            {
                case 311:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.sZAirAtPbTb);
                case 560:                   // mole %
                case 623:                   // unnormalized %
                    // Options 560 and 623 both return the normalized or the unnormalized array
                    // according to the cycle's setting, not according to which option was chosen.
                    return _getAnalysisComponentResult(cycle, ordinal, param, cycle.UseNormalizedValues ? cycle.Normalized : cycle.Unnormalized);
                case 644:                    // LV Pct
                    return _getAnalysisComponentResult(cycle, ordinal, param, cycle.GPAStreamData.LvPrcts);
                case 645:                    // WT Pct
                    return _getAnalysisComponentResult(cycle, ordinal, param, cycle.GPAStreamData.WtPrcts);
                case 488:
                    // Both sources give a molar mass. The flag picks which one.
                    return new SearchResult(cycle, param, ordinal, useGPA ? cycle.GPAStreamData.TotMolarMass : cycle.AGA5StreamData.dMolarMass[0]);
                case 632:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dMolarMass[1]);
                case 610:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dGrossHV);
                case 611:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dNetHV);
                case 286:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dZFactor);
                case 296:
                    // GPM from GPA or from AGA5, by the same flag.
                    return new SearchResult(cycle, param, ordinal, useGPA ? cycle.GPAStreamData.Gpm : cycle.AGA5StreamData.dGPM);
                case 612:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dGrossBTUAtPbTb);
                case 613:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dNetBTUAtPbTb);
                case 633:
                    // Relative density is the molar mass divided by the molar mass of air,
                    // 28.9625. Example: 17.3 / 28.9625 is about 0.597.
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dMolarMass[0] / molarMassAir);
                case 634:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dMolarMass[1] / molarMassAir);
                case 298:
                    return new SearchResult(cycle, param, ordinal, cycle.UnnormalizedTotal);
                case 739:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.ZFactor);
                case 607:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.sIdealGasMolarVolumeAtPbTb);
                case 608:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.sDeltaHforLiquidWater);
                case 609:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.sHeatOfVaporizationOfWater);
                case 289:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dGrossHVAtPbTb);
                case 290:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dNetHVAtPbTb);
                case 614:                   // Gas Corr dIdealGasRelativeDensity[]
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dIdealGasRelativeDensity[0]);
                case 615:                   // Liquid Corr dIdealGasRelativeDensity[]
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dIdealGasRelativeDensity[1]);
                case 616:                   // Gas Corr dRealGasRelativeDensity[]
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dRealGasRelativeDensity[0]);
                case 617:                   // Liquid Corr dRealGasRelativeDensity[]
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dRealGasRelativeDensity[1]);
                case 618:                   // Gross dWobbeHV[]
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dWobbeHV[0]);
                case 619:                   // Net dWobbeHV[]
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dWobbeHV[1]);
                case 620:
                    // Wobbe from GPA or from AGA5, by the same flag.
                    return new SearchResult(cycle, param, ordinal, useGPA ? cycle.GPAStreamData.Wobbe : cycle.AGA5StreamData.dWobbeBTU[0]);
                case 621:
                    return new SearchResult(cycle, param, ordinal, cycle.AGA5StreamData.dWobbeBTU[1]);
                case 720:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.GrossDryHv);
                case 721:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.GrossSaturatedHv);
                case 722:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.GrossActualHv);
                case 723:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.NetDryHv);
                case 724:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.NetSatHv);
                case 725:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.NetActualHv);
                case 726:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.Gpm);
                case 727:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.GpmC2_Plus);
                case 728:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.GpmC3_Plus);
                case 729:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.GpmC4_Plus);
                case 730:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.GpmC5_Plus);
                case 731:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.GpmC6_Plus);
                case 732:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.RealGasRelativeDensity);
                case 733:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.RealLiquidRelativeDensity);
                case 734:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.GasDensity);
                case 735:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.LiquidDensity);
                case 736:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.ReidVaporPressure);
                case 740:
                    return new SearchResult(cycle, param, ordinal, cycle.GPAStreamData.TotMolarMass);
            }
            // IDs without a case give null.
            return null;
        }
        #endregion

        #region Result-specific build routines

        private static SearchResult _getAnalysisComponentResult(AnalysisCycle cycle, int ordinal, ReportFormatting.SearchParam param, float[] data)
        {
            // CmpID is used as the array index. Parameters built without a component carry None
            // and give no result.
            if (param.CmpID == edbGlobalComponentID.None)
                return null;
            // CmpID is used as the index, so it must be below the array length of 30.
            float f = data[(int)param.CmpID];
            return new SearchResult(cycle, param, ordinal, f);
        }

        /// <summary>
        /// Writes the base pressure line, then the base temperature line, both converted to the
        /// user's units.
        /// </summary>
        private static void _createStreamParamters(AnalysisCycle cycle, ReportDocument rDoc)
        {
            // Unit label for temperature in the user's preferences.
            string unitText = BaseUserPreferences.UnitsText(Units.Category.Temperature);
            // Converts the cycle's Celsius base temperature to the user's units.
            float f = (float)BaseUserPreferences.ConvertToUser(Units.Category.Temperature, 0, cycle.BaseTemperatureC);
            string temperatureBaseText = string.Format("{0} : {1} {2}", Language.Name(270), DTSingle.Format(f), unitText);
            unitText = BaseUserPreferences.UnitsText(Units.Category.Pressure);
            f = (float)BaseUserPreferences.ConvertToUser(Units.Category.Pressure, 4, cycle.BasePressure);
            string unitPressureText = string.Format("{0} : {1} {2}", Language.Name(271), DTSingle.Format(f), unitText);
            // Pressure is written before temperature although it is computed second.
            rDoc.Info.Add(unitPressureText);
            rDoc.Info.Add(temperatureBaseText);
        }

        /// <summary>
        /// Writes four lines: primary combustion, primary metering, secondary combustion and
        /// secondary metering, each with pressure and temperature.
        /// </summary>
        private static void _createISOStreamParameters(AnalysisCycle cycle, ReportDocument rDoc)
        {
            rDoc.Info.Add(string.Format("{0}: {1:F3} kPa, Temperature {2:F1} °C", Language.Name(792), cycle.MonPriISOResults.CombustionKpa, cycle.MonPriISOResults.CombustionDegC));
            rDoc.Info.Add(string.Format("{0}: {1:F3} kPa, Temperature {2:F1} °C", Language.Name(793), cycle.MonPriISOResults.MeteringKpa, cycle.MonPriISOResults.MeteringDegC));
            rDoc.Info.Add(string.Format("{0}: {1:F3} kPa, Temperature {2:F1} °C", Language.Name(796), cycle.MonSecISOResults.CombustionKpa, cycle.MonSecISOResults.CombustionDegC));
            rDoc.Info.Add(string.Format("{0}: {1:F3} kPa, Temperature {2:F1} °C", Language.Name(797), cycle.MonSecISOResults.MeteringKpa, cycle.MonSecISOResults.MeteringDegC));
        }

        /// <summary>
        /// Writes the AGA5 component table using group 630's visible columns, then a total row.
        /// </summary>
        private static void _createAGA5ComponentResults(AnalysisCycle group, ReportDocument rDoc)
        {
            // Index 0 holds group 630, as Initialize arranges.
            ViewingGroup vin = ReportFormatting.ViewableItems[0];
            List<ViewingGroup.Option> vios = vin.ViewingOptions;
            // The header lists the enabled columns in ordinal order.
            _createTableHeader(default(edbSensorClass), vin.ToString(), vios, rDoc);
            StringBuilder sb = new StringBuilder();
            float mpt, hvbtu, nhvbtu, sg, sg2, relDens, relDens2;
            foreach (AnalysisCycle.ComponentSpecifications specs in group.Specifications)
            {
                // The AGA8 ID indexes both the mole arrays and the AGA5 arrays.
                int id = specs.AGA8ComponentID;
                // Uses normalized or unnormalized values by the cycle's setting.
                mpt = group.UseNormalizedValues ? group.Normalized[id] : group.Unnormalized[id];
                // The percent becomes a fraction: 85.0 % gives 0.85.
                mpt *= 0.01f;                                           // fractional value
                // hvbtu is the fraction times the component's gross value.
                hvbtu = mpt * group.AGA5StreamData.sHVG[id];            // heat content of component
                nhvbtu = mpt * group.AGA5StreamData.sHVN[id];           // heat content using AGA5 Net
                // sg and sg2 are the fraction times each molar mass.
                sg = mpt * fixedTableOfComponentProperties[id].MolarMassGPA;  // molar mass
                sg2 = mpt * fixedTableOfComponentProperties[id].MolarMassISO;
                // Relative density is each molar-mass share divided by air.
                relDens = sg / molarMassAir;                            // relative density
                relDens2 = sg2 / molarMassAir;
                // Clears the builder for the new row.
                sb.Remove(0, sb.Length);
                for (int i = 0; i < vios.Count; i++)
                {
                    if (vios[i].Enabled)
                    {
                        switch (vios[i].ObjectID)
                        {
                            case 21:
                                sb.Append(specs.Name);
                                break;
                            case 623:
                                // Column 623 shows the percent; mpt stays the fraction for later
                                // columns in the same row, such as 286 and 296.
                                sb.Append(DTSingle.Format(group.UseNormalizedValues ? group.Normalized[id] : group.Unnormalized[id]));
                                break;
                            case 560:
                                sb.Append(DTSingle.Format(group.Normalized[id]));
                                break;
                            case 488:
                                sb.Append(DTSingle.Format(sg));
                                break;
                            case 632:
                                sb.Append(DTSingle.Format(sg2));
                                break;
                            case 610:
                                sb.Append(DTSingle.Format(hvbtu));
                                break;
                            case 611:
                                sb.Append(DTSingle.Format(nhvbtu));
                                break;
                            case 286:
                                sb.Append(DTSingle.Format(mpt * group.AGA5StreamData.sZBase[id]));
                                break;
                            case 296:           // GPM
                                sb.Append(DTSingle.Format(mpt * group.AGA5StreamData.sGPM[id]));
                                break;
                            case 289:           // HV Gross
                                // HV Gross and Net are the per-component heat content times
                                // 26.839191.
                                sb.Append(DTSingle.Format(hvbtu * 26.839191f));
                                break;
                            case 290:           // HV Net
                                sb.Append(DTSingle.Format(nhvbtu * 26.839191f));
                                break;
                            case 633:
                                sb.Append(DTSingle.Format(relDens));
                                break;
                            case 634:
                                sb.Append(DTSingle.Format(relDens2));
                                break;
                            case 644:           // LV%
                                sb.Append(DTSingle.Format(group.AGA5StreamData.dLvPrct[id]));
                                break;
                            case 645:           // WT%
                                sb.Append(DTSingle.Format(group.AGA5StreamData.dWtPrct[id]));
                                break;
                        }
                        // A tab follows every column, even one with no case, so cells stay aligned
                        // with the header.
                        sb.Append("\t");
                    }
                }
                // The trailing tab is dropped before the row is added.
                if (sb.Length > 0)
                {
                    sb.Remove(sb.Length - 1, 1);
                    rDoc.Info.Add(sb.ToString());
                }
            }
            // The total row uses stream values instead of sums of the column.
            sg = group.AGA5StreamData.dMolarMass[0];
            sg2 = group.AGA5StreamData.dMolarMass[1];
            hvbtu = group.AGA5StreamData.dGrossHV;
            nhvbtu = group.AGA5StreamData.dNetHV;
            relDens = sg / molarMassAir;
            relDens2 = sg2 / molarMassAir;
            sb.Remove(0, sb.Length);
            for (int i = 0; i < vios.Count; i++)
            {
                if (vios[i].Enabled)
                {
                    switch (vios[i].ObjectID)
                    {
                        case 21:
                            sb.Append(Language.Name(635));
                            break;
                        case 623:
                            // With normalized values this cell is left empty.
                            if (!group.UseNormalizedValues)
                                sb.Append(DTSingle.Format(group.UnnormalizedTotal));
                            break;
                        case 488:
                            sb.Append(DTSingle.Format(sg));
                            break;
                        case 632:
                            sb.Append(DTSingle.Format(sg2));
                            break;
                        case 610:
                            sb.Append(DTSingle.Format(hvbtu));
                            break;
                        case 611:
                            sb.Append(DTSingle.Format(nhvbtu));
                            break;
                        case 286:
                            sb.Append(DTSingle.Format(group.AGA5StreamData.dZFactor));
                            break;
                        case 296:           // GPM
                            sb.Append(DTSingle.Format(group.AGA5StreamData.dGPM));
                            break;
                        case 289:           // HV Gross
                            sb.Append(DTSingle.Format(hvbtu * 26.839191f));
                            break;
                        case 290:           // HV Net
                            sb.Append(DTSingle.Format(nhvbtu * 26.839191f));
                            break;
                        case 633:
                            sb.Append(DTSingle.Format(relDens));
                            break;
                        case 634:
                            sb.Append(DTSingle.Format(relDens2));
                            break;
                    }
                    sb.Append("\t");
                }
            }
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 1, 1);
                rDoc.Info.Add(sb.ToString());
            }
            // Closes the grid started by the header.
            rDoc.AddGridTerminator();
        }

        /// <summary>
        /// Writes the AGA5 stream results from group 631's enabled options, one name-value row
        /// each.
        /// </summary>
        private static void _createAGA5StreamResults(AnalysisCycle cycle, ReportDocument rDoc)
        {
            // Index 1 holds group 631.
            ViewingGroup vin = ReportFormatting.ViewableItems[1];
            List<ViewingGroup.Option> vios = vin.ViewingOptions;
            rDoc.PushFont(subTitleFont);
            rDoc.Info.Add(vin.ToString());
            rDoc.PopFont();
            // Base pressure and temperature lines come before the grid.
            _createStreamParamters(cycle, rDoc);
            // Two columns: the option's caption and its value.
            rDoc.AddGridHeader("Calculation\tValue");
            for (int i = 0; i < vios.Count; i++)
            {
                if (vios[i].Enabled)
                {
                    switch (vios[i].ObjectID)
                    {
                        case 311:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.sZAirAtPbTb)));
                            break;
                        case 607:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.sIdealGasMolarVolumeAtPbTb)));
                            break;
                        case 608:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.sDeltaHforLiquidWater)));
                            break;
                        case 609:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.sHeatOfVaporizationOfWater)));
                            break;
                        case 289:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dGrossHVAtPbTb)));
                            break;
                        case 290:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dNetHVAtPbTb)));
                            break;
                        case 612:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dGrossBTUAtPbTb)));
                            break;
                        case 613:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dNetBTUAtPbTb)));
                            break;
                        case 614:                   // Gas Corr dIdealGasRelativeDensity[]
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dIdealGasRelativeDensity[0])));
                            break;
                        case 615:                   // Liquid Corr dIdealGasRelativeDensity[]
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dIdealGasRelativeDensity[1])));
                            break;
                        case 616:                   // Gas Corr dRealGasRelativeDensity[]
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dRealGasRelativeDensity[0])));
                            break;
                        case 617:                   // Liquid Corr dRealGasRelativeDensity[]
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dRealGasRelativeDensity[1])));
                            break;
                        case 618:                   // Gross dWobbeHV[]
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dWobbeHV[0])));
                            break;
                        case 619:                   // Net dWobbeHV[]
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dWobbeHV[1])));
                            break;
                        case 620:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dWobbeBTU[0])));
                            break;
                        case 621:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dWobbeBTU[1])));
                            break;
                        case 292:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dMON1_LinearMethod)));
                            break;
                        case 293:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dMON1MethaneNumber)));
                            break;
                        case 294:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dMON2_CARB_Method)));
                            break;
                        case 295:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dMON2MethaneNumber)));
                            break;
                        case 296:           // GPM
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dGpm)));
                            break;
                        case 286:       
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.AGA5StreamData.dZAtPbTb)));
                            break;
                        case 298:
                            rDoc.Info.Add(string.Format("{0}\t{1}", vios[i].ToString(), DTSingle.Format(cycle.UnnormalizedTotal)));
                            break;
                        // These IDs write no row at all.
                        case 287:
                            break;
                        case 288:
                            break;
                        case 291:
                            break;
                        case 297:
                            break;
                        case 610:
                            break;
                        case 611:
                            break;
                    }
                }
            }
            rDoc.AddGridTerminator();
        }

        /// <summary>
        /// Writes the GPA component table from data table 737. It returns false when the table is
        /// hidden or has no visible columns.
        /// </summary>
        private static bool _createGPAComponentResults(AnalysisCycle cycle, ReportDocument rDoc, IPalette iPalette)
        {
            // The table layout is looked up by ID and by the type of the GPA table data.
            DeviceDataTable ddt = DeviceDataTable.GetDataTable(cycle.RptGroup.IApp, 737, cycle.GPAStreamData.TableData.GetType(), iPalette);
            // A hidden table writes nothing and returns false, so the caller adds no spacer.
            if (ddt.Visible)
            {
                DeviceDataTable.Column[] vc = ddt.SortedVisibleColumns;
                if ((vc != null) && (vc.Length > 0))
                {
                    _createTableHeader(ddt, rDoc);
                    StringBuilder sb = new StringBuilder();
                    foreach (AnalysisCycle.ComponentSpecifications spec in cycle.Specifications)
                    {
                        // Values are read by AGA8 ID, matching how ClassE below version 7 stores
                        // them.
                        int id = spec.AGA8ComponentID;
                        sb.Remove(0, sb.Length);
                        for (int i = 0; i < vc.Length; i++)
                        {
                            switch (vc[i].ObjectID)
                            {
                                case 21:                // Component Name
                                    sb.Append(spec.Name);
                                    break;
                                case 623:                // Unnormalized Mole %
                                    sb.Append(DTSingle.Format(cycle.Unnormalized[id]));                                   
                                    break;
                                case 560:                // Mole %
                                    sb.Append(DTSingle.Format(cycle.Normalized[id]));                                                                        break;
                                case 488:                // Molar Mass
                                    sb.Append(DTSingle.Format(cycle.GPAStreamData.MolarMasses[id]));                               
                                    break;
                                case 732:               // Real Gas Relative Density
                                    sb.Append(DTSingle.Format(cycle.GPAStreamData.RealGasRelativeDensities[id]));
                                    break;
                                case 733:               // Real Liquid Relative Density
                                    sb.Append(DTSingle.Format(cycle.GPAStreamData.RealLiquidRelativeDensities[id]));
                                    break;
                                case 735:               // Liquid Density
                                    sb.Append(DTSingle.Format(cycle.GPAStreamData.LiquidDensities[id]));                              
                                    break;
                                case 289:               // Gross Heat of Combustion
                                    sb.Append(DTSingle.Format(cycle.GPAStreamData.GrossHvs[id]));                    
                                    break;
                                case 290:               // Net Heat of Combustion
                                    sb.Append(DTSingle.Format(cycle.GPAStreamData.NetHvs[id]));                            
                                    break;
                                case 296:               // GPM
                                    sb.Append(DTSingle.Format(cycle.GPAStreamData.Gpms[id]));                                 
                                    break;
                                case 644:               // LV Pct
                                    sb.Append(DTSingle.Format(cycle.GPAStreamData.LvPrcts[id]));
                                    break;
                                case 645:               // WT Pct
                                    sb.Append(DTSingle.Format(cycle.GPAStreamData.WtPrcts[id]));
                                    break;
                            }
                            // A tab after each column keeps cells aligned, even for IDs with no
                            // case.
                            sb.Append("\t");
                        }
                        if (sb.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                            rDoc.Info.Add(sb.ToString());
                        }
                    }
                    // The total row that follows the component rows.
                    sb.Remove(0, sb.Length);
                    for (int i = 0; i < vc.Length; i++)
                    {
                        switch (vc[i].ObjectID)
                        {
                            case 21:                // Component Name
                                sb.Append(Language.Name(635));
                                break;
                            case 623:               // Unnormalized Mole %
                                sb.Append(DTSingle.Format(cycle.UnnormalizedTotal));
                                break;
                            case 560:               // Mole %
                                // The totals for normalized, LV and WT percent are printed as a
                                // fixed 100.0.
                                sb.Append("100.0");
                                break;
                            case 488:               // Molar Mass
                                sb.Append(DTSingle.Format(cycle.GPAStreamData.TotMolarMass));
                                break;
                            case 732:               // Real Gas Relative Density
                                sb.Append(DTSingle.Format(cycle.GPAStreamData.RealGasRelativeDensitiy));
                                break;
                            case 733:               // Real Liquid Relative Density
                                sb.Append(DTSingle.Format(cycle.GPAStreamData.TotRealLiquidRelativeDensity));
                                break;
                            case 735:               // Liquid Density
                                sb.Append(DTSingle.Format(cycle.GPAStreamData.TotLiquidDensity));
                                break;
                            case 289:               // Gross Heat of Combustion
                                sb.Append(DTSingle.Format(cycle.GPAStreamData.GrossHv));
                                break;
                            case 290:               // Net Heat of Combustion
                                sb.Append(DTSingle.Format(cycle.GPAStreamData.NetHv));
                                break;
                            case 296:               // GPM
                                sb.Append(DTSingle.Format(cycle.GPAStreamData.TotGpm));
                                break;
                            case 644:               // LV Pct
                                sb.Append("100.0");
                                break;
                            case 645:               // WT Pct
                                sb.Append("100.0");
                                break;
                        }
                        sb.Append("\t");
                    }
                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                        rDoc.Info.Add(sb.ToString());
                    }
                    rDoc.AddGridTerminator();
                    // True tells the caller to add a spacer line.
                    return true;
                }
            }
            // False means nothing was written.
            return false;
        }

        private static bool _createGPAStreamResults(AnalysisCycle cycle, ReportDocument rDoc, IPalette iPalette)
        {
            // Writes the GPA stream results from data table 738, one row per visible column.
            DeviceDataTable ddt = DeviceDataTable.GetDataTable(cycle.RptGroup.IApp, 738, cycle.GPAStreamData.FinalData.GetType(), iPalette);
            if (ddt.Visible)
            {
                DeviceDataTable.Column[] vc = ddt.SortedVisibleColumns;
                if ((vc != null) && (vc.Length > 0))
                {
                    rDoc.PushFont(subTitleFont);
                    rDoc.Info.Add(ddt.Title);
                    rDoc.PopFont();
                    _createStreamParamters(cycle, rDoc);
                    rDoc.AddGridHeader("Calculation\tValue");
                    for (int i = 0; i < vc.Length; i++)
                    {
                        switch (vc[i].ObjectID)
                        {
                            case 739:
                                // The Z factor prints with five decimals.
                                rDoc.Info.Add(string.Format("{0}\t{1:F5}", vc[i].HeaderText, cycle.GPAStreamData.ZFactor));
                                break;
                            case 720:
                                rDoc.Info.Add(string.Format("{0}\t{1:F2}", vc[i].HeaderText, cycle.GPAStreamData.GrossDryHv));
                                break;
                            case 721:
                                rDoc.Info.Add(string.Format("{0}\t{1:F2}", vc[i].HeaderText, cycle.GPAStreamData.GrossSaturatedHv));
                                break;
                            case 722:
                                rDoc.Info.Add(string.Format("{0}\t{1:F2}", vc[i].HeaderText, cycle.GPAStreamData.GrossActualHv));
                                break;
                            case 723:
                                rDoc.Info.Add(string.Format("{0}\t{1:F2}", vc[i].HeaderText, cycle.GPAStreamData.NetDryHv));
                                break;
                            case 724:
                                rDoc.Info.Add(string.Format("{0}\t{1:F2}", vc[i].HeaderText, cycle.GPAStreamData.NetSatHv));
                                break;
                            case 725:
                                rDoc.Info.Add(string.Format("{0}\t{1:F2}", vc[i].HeaderText, cycle.GPAStreamData.NetActualHv));
                                break;
                            case 726:
                                // From here on values use DTSingle formatting instead of a fixed
                                // number of decimals.
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.Gpm)));
                                break;
                            case 727:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.GpmC2_Plus)));
                                break;
                            case 728:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.GpmC3_Plus)));
                                break;
                            case 729:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.GpmC4_Plus)));
                                break;
                            case 730:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.GpmC5_Plus)));
                                break;
                            case 731:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.GpmC6_Plus)));
                                break;
                            case 732:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.RealGasRelativeDensity)));
                                break;
                            case 733:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.RealLiquidRelativeDensity)));
                                break;
                            case 620:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.Wobbe)));
                                break;
                            case 734:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.GasDensity)));
                                break;
                            case 735:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.LiquidDensity)));
                                break;
                            case 736:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.ReidVaporPressure)));
                                break;
                            case 740:
                                rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTSingle.Format(cycle.GPAStreamData.TotMolarMass)));
                                break;
                        }
                    }
                    rDoc.AddGridTerminator();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the monitor GPA component table with its own names and rows, not the cycle's
        /// component specs.
        /// </summary>
        private static bool _createMonGPAComponentResults(AnalysisCycle cycle, ReportDocument rDoc, IPalette iPalette)
        {
            // The table data comes from the monitor GPA calculation.
            GPAResults.TableData t = cycle.MonGPAResults.Tables;
            DeviceDataTable ddt = DeviceDataTable.GetDataTable(cycle.RptGroup.IApp, 860, t.GetType(), iPalette);
            if (ddt.Visible)
            {
                DeviceDataTable.Column[] vc = ddt.SortedVisibleColumns;
                if ((vc != null) && (vc.Length > 0))
                {
                    _createTableHeader(ddt, rDoc);
                    StringBuilder sb = new StringBuilder();
                    // The row count is the length of MolePercents, so every other array must be at
                    // least that long.
                    for (int j = 0; j < t.MolePercents.Length; j++)
                    {
                        sb.Remove(0, sb.Length);
                        for (int i = 0; i < vc.Length; i++)
                        {
                            switch (vc[i].ObjectID)
                            {
                                case 21:                // Component Name
                                    sb.Append(t.Names[j]);
                                    break;
                                // This table uses ID 493 for mole percent, where the others use
                                // 560.
                                case 493:                // Mole %
                                    sb.Append(DTSingle.Format(t.MolePercents[j]));
                                    break;
                                case 488:                // Molar Mass
                                    // Double values use DTDouble.
                                    sb.Append(DTDouble.Format(t.MolarMasses[j]));
                                    break;
                                case 732:               // Real Gas Relative Density
                                    sb.Append(DTDouble.Format(t.RealGasRelativeDensities[j]));
                                    break;
                                case 733:               // Real Liquid Relative Density
                                    sb.Append(DTDouble.Format(t.RealLiquidRelativeDensities[j]));
                                    break;
                                case 735:               // Liquid Density
                                    sb.Append(DTDouble.Format(t.LiquidDensities[j]));
                                    break;
                                case 289:               // Gross Heat of Combustion
                                    sb.Append(DTDouble.Format(t.GrossHVs[j]));
                                    break;
                                case 290:               // Net Heat of Combustion
                                    sb.Append(DTDouble.Format(t.NetHVs[j]));
                                    break;
                                case 296:               // GPM
                                    sb.Append(DTDouble.Format(t.Gpms[j]));
                                    break;
                                case 644:               // LV Pct
                                    sb.Append(DTDouble.Format(t.LvPrcts[j]));
                                    break;
                                case 645:               // WT Pct
                                    sb.Append(DTDouble.Format(t.WtPrcts[j]));
                                    break;
                            }
                            sb.Append("\t");
                        }
                        if (sb.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                            rDoc.Info.Add(sb.ToString());
                        }
                    }
                    sb.Remove(0, sb.Length);
                    for (int i = 0; i < vc.Length; i++)
                    {
                        switch (vc[i].ObjectID)
                        {
                            case 21:                // Component Name
                                sb.Append(Language.Name(635));
                                break;
                            case 493:               // Mole % total
                                sb.Append(DTDouble.Format(cycle.MonGPAResults.Tables.MolePercentTotal));
                                break;
                            case 488:               // Molar Mass
                                sb.Append(DTDouble.Format(cycle.MonGPAResults.MolarMass));
                                break;
                            case 732:               // Real Gas Relative Density
                                sb.Append(DTDouble.Format(cycle.MonGPAResults.RealGasRelativeDensitiy));
                                break;
                            case 733:               // Real Liquid Relative Density
                                sb.Append(DTDouble.Format(cycle.MonGPAResults.RealLiquidRelativeDensity));
                                break;
                            case 735:               // Liquid Density
                                sb.Append(DTDouble.Format(cycle.MonGPAResults.LiquidDensity));
                                break;
                            case 289:               // Gross Heat of Combustion
                                sb.Append(DTDouble.Format(t.GrossDryHV));
                                break;
                            case 290:               // Net Heat of Combustion
                                sb.Append(DTDouble.Format(t.NetDryHV));
                                break;
                            case 296:               // GPM
                                sb.Append(DTDouble.Format(cycle.MonGPAResults.GPM));
                                break;
                            case 644:               // LV Pct
                                sb.Append(DTDouble.Format(cycle.MonGPAResults.LVPrct));
                                break;
                            case 645:               // WT Pct
                                sb.Append(DTDouble.Format(cycle.MonGPAResults.WtPrct));
                                break;
                        }
                        sb.Append("\t");
                    }
                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                        rDoc.Info.Add(sb.ToString());
                    }
                    // The unnormalized total is printed below the grid, not in it.
                    rDoc.AddGridTerminator();
                    rDoc.Info.Add(" ");
                    // The raw total from before normalization.
                    rDoc.Info.Add(string.Format("{0}: {1}", Language.Name(298), DTSingle.Format(cycle.UnnormalizedTotal)));
                    rDoc.Info.Add(" ");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes each visible stream column as a name-value row.
        /// </summary>
        private static bool _createMonGPAStreamResults(AnalysisCycle cycle, ReportDocument rDoc, IPalette iPalette)
        {
            GPAResults.StreamData f = cycle.MonGPAResults.Stream;
            // The same table lookup GatherStatistics uses, so statistics and report share columns.
            DeviceDataTable ddt = _getMonGPAStreamDDT(cycle.RptGroup.IApp, iPalette);
            if (ddt.Visible)
            {
                DeviceDataTable.Column[] vc = ddt.SortedVisibleColumns;
                if ((vc != null) && (vc.Length > 0))
                {
                    rDoc.PushFont(subTitleFont);
                    rDoc.Info.Add(ddt.Title);
                    rDoc.PopFont();
                    _createStreamParamters(cycle, rDoc);
                    rDoc.AddGridHeader("Calculation\tValue");
                    for (int i = 0; i < vc.Length; i++)
                    {
                        // Each visible column's value is read through reflection from the stream
                        // results.
                        double v = Convert.ToDouble(vc[i].PInfo.GetValue(f, null));
                        rDoc.Info.Add(string.Format("{0}\t{1}", vc[i].HeaderText, DTDouble.Format(v)));
                    }
                    rDoc.AddGridTerminator();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the component statistics and the monitor GPA statistics for a group. It needs at
        /// least one cycle.
        /// </summary>
        private static bool _createMonGPAStreamStats(GroupStatistics stats, ReportDocument rDoc)
        {
            if (stats != null)
            {
                rDoc.Info.Add("<lineof:->");
                rDoc.PushFont(subTitleFont);
                rDoc.Info.Add(Language.Name(546));
                rDoc.PopFont();
                // The reference lines come from the first cycle.
                _createStreamParamters(stats.MasterList[0], rDoc);
                // Five columns, matching the row format below.
                rDoc.AddGridHeader(stsHdr);
                // MinIndex and MaxIndex must have been set by _finalizeStatistics. A group with no
                // cycles leaves them at -1.
                for (int i = 0; i < stats.StatisticsComponents.Length; i++)
                {
                    rDoc.Info.Add(string.Format("{0}\t{1}\t{2}\t{3}\t{4}", stats.StatisticsComponents[i].Name, 
                        DTDouble.Format(stats.StatisticsComponents[i].StdDev), 
                        DTDouble.Format(stats.StatisticsComponents[i].Values[stats.StatisticsComponents[i].MinIndex]),
                        DTDouble.Format(stats.StatisticsComponents[i].Values[stats.StatisticsComponents[i].MaxIndex]),
                        DTDouble.Format(stats.StatisticsComponents[i].Error)));
                }
                // Monitor GPA rows are written only when that table had numeric columns.
                if (stats.StatisticsMonGPA != null)
                foreach (GroupStatistics.Stats i in stats.StatisticsMonGPA)
                    rDoc.Info.Add(string.Format("{0}\t{1}\t{2}\t{3}\t{4}", i.DDTColumn.HeaderText, DTDouble.Format(i.StdDev), 
                        DTDouble.Format(i.Values[i.MinIndex]),
                        DTDouble.Format(i.Values[i.MaxIndex]), DTDouble.Format(i.Error)));
                rDoc.AddGridTerminator();
                return true;
            }
            return false;
        }

        /*   ISO   */
        private static bool _createMonISOComponentResults(AnalysisCycle cycle, ReportDocument rDoc, IPalette iPalette)
        {
            // Writes the ISO component table with primary and secondary values side by side.
            ISOResults.TableData priData = cycle.MonPriISOResults.Tables;
            ISOResults.TableData secData = cycle.MonSecISOResults.Tables;
            // The table layout is keyed by ID 862.
            DeviceDataTable ddt = DeviceDataTable.GetDataTable(cycle.RptGroup.IApp, 862, typeof(ISOResults.TableData), iPalette);
            if (ddt.Visible)
            {
                DeviceDataTable.Column[] vc = ddt.SortedVisibleColumns;
                if ((vc != null) && (vc.Length > 0))
                {
                    StringBuilder sb = new StringBuilder();
                    rDoc.PushFont(subTitleFont);
                    rDoc.Info.Add(ddt.Title);
                    rDoc.PopFont();
                    // The header has one cell for name, molar mass and mole percent, and two cells
                    // for every other column.
                    for (int i = 0; i < ddt.SortedVisibleColumns.Length; i++)
                    {
                        // Name, molar mass and mole percent appear once. Every other column gets a
                        // Primary and a Secondary header, matching the two values written in each
                        // row below.
                        if ((vc[i].ObjectID == 21) || (vc[i].ObjectID == 858) || (vc[i].ObjectID == 493))
                            sb.AppendFormat("{0}\t", ddt.SortedVisibleColumns[i].HeaderText);
                        else
                        {
                            sb.AppendFormat("Primary {0}\t", ddt.SortedVisibleColumns[i].HeaderText);
                            sb.AppendFormat("Secondary {0}\t", ddt.SortedVisibleColumns[i].HeaderText);
                        }
                    }
                    // Safe because at least one column is visible.
                    sb.Remove(sb.Length - 1, 1);
                    rDoc.AddGridHeader(sb.ToString());
                    // Rows follow the primary names. The secondary arrays must be at least as
                    // long.
                    for (int j = 0; j < priData.Names.Length; j++)
                    {
                        sb.Remove(0, sb.Length);
                        for (int i = 0; i < vc.Length; i++)
                        {
                            switch (vc[i].ObjectID)
                            {
                                case 21:                // Component Name
                                    sb.Append(priData.Names[j]);
                                    break;
                                case 493:                // Mole %
                                    sb.Append(DTSingle.Format(priData.MolePercents[j]));
                                    break;
                                case 858:                // Molar Mass
                                    sb.Append(DTDouble.Format(priData.MolarMasses[j]));
                                    break;
                                // These columns write two cells, primary then secondary.
                                case 866:               // Molar Gross Calorific
                                    sb.Append(DTDouble.Format(priData.GrossCVs[j]));
                                    sb.Append("\t");
                                    sb.Append(DTDouble.Format(secData.GrossCVs[j]));
                                    break;
                                case 867:               // Molar Net Calorific
                                    sb.Append(DTDouble.Format(priData.NetCVs[j]));
                                    sb.Append("\t");
                                    sb.Append(DTDouble.Format(secData.NetCVs[j]));
                                    break;
                                case 772:
                                    sb.Append(DTDouble.Format(priData.RealGrossCVs[j]));
                                    sb.Append("\t");
                                    sb.Append(DTDouble.Format(secData.RealGrossCVs[j]));
                                    break;
                                case 773:
                                    sb.Append(DTDouble.Format(priData.RealNetCVs[j]));
                                    sb.Append("\t");
                                    sb.Append(DTDouble.Format(secData.RealNetCVs[j]));
                                    break;
                            }
                            sb.Append("\t");
                        }
                        if (sb.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);
                            rDoc.Info.Add(sb.ToString());
                        }
                    }
                    sb.Remove(0, sb.Length);
                    for (int i = 0; i < vc.Length; i++)
                    {
                        switch (vc[i].ObjectID)
                        {
                            case 21:                // Component Name
                                sb.Append(Language.Name(635));
                                break;
                            case 493:               // Mole % total
                                // Totals come from the primary results.
                                sb.Append(DTDouble.Format(cycle.MonPriISOResults.Tables.MolePercentTotal));
                                break;
                            case 858:               // Molar Mass
                                sb.Append(DTDouble.Format(cycle.MonPriISOResults.MolarMass));
                                break;
                            case 866:               // Molar Gross Calorific
                                sb.Append(DTDouble.Format(cycle.MonPriISOResults.Molar_GrossCalorificValue));
                                sb.Append("\t");
                                sb.Append(DTDouble.Format(cycle.MonSecISOResults.Molar_GrossCalorificValue));
                                break;
                            case 867:               // Molar Net Calorific
                                sb.Append(DTDouble.Format(cycle.MonPriISOResults.Molar_NetCalorificValue));
                                sb.Append("\t");
                                sb.Append(DTDouble.Format(cycle.MonSecISOResults.Molar_NetCalorificValue));
                                break;
                            case 772:
                                sb.Append(DTDouble.Format(cycle.MonPriISOResults.RealGrossCV));
                                sb.Append("\t");
                                sb.Append(DTDouble.Format(cycle.MonSecISOResults.RealGrossCV));
                                break;
                            case 773:
                                sb.Append(DTDouble.Format(cycle.MonPriISOResults.RealNetCV));
                                sb.Append("\t");
                                sb.Append(DTDouble.Format(cycle.MonSecISOResults.RealNetCV));
                                break;
                        }
                        sb.Append("\t");
                    }
                    if (sb.Length > 0)
                    {
                        sb.Remove(sb.Length - 1, 1);
                        rDoc.Info.Add(sb.ToString());
                    }
                    // Then the unnormalized total line, as in the GPA table.
                    rDoc.AddGridTerminator();
                    rDoc.Info.Add(" ");
                    rDoc.Info.Add(string.Format("{0}: {1}", Language.Name(298), DTSingle.Format(cycle.UnnormalizedTotal)));
                    rDoc.Info.Add(" ");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes each visible column with its primary and secondary values.
        /// </summary>
        private static bool _createMonISOStreamResults(AnalysisCycle cycle, ReportDocument rDoc, IPalette iPalette)
        {
            ISOResults.StreamData priData = cycle.MonPriISOResults.Stream;
            ISOResults.StreamData secData = cycle.MonSecISOResults.Stream;
            DeviceDataTable ddt = _getMonISOStreamDDT(cycle.RptGroup.IApp, iPalette);
            if (ddt.Visible)
            {
                DeviceDataTable.Column[] vc = ddt.SortedVisibleColumns;
                if ((vc != null) && (vc.Length > 0))
                {
                    rDoc.PushFont(subTitleFont);
                    rDoc.Info.Add(ddt.Title);
                    rDoc.PopFont();
                    _createISOStreamParameters(cycle, rDoc);
                    // Three columns: name, primary, secondary.
                    rDoc.AddGridHeader("Calculation\tPrimary\tSecondary");
                    for (int i = 0; i < vc.Length; i++)
                    {
                        // The same property is read from both result objects.
                        double v1 = Convert.ToDouble(vc[i].PInfo.GetValue(priData, null));
                        double v2 = Convert.ToDouble(vc[i].PInfo.GetValue(secData, null));
                        rDoc.Info.Add(string.Format("{0}\t{1}\t{2}", vc[i].HeaderText, DTDouble.Format(v1), DTDouble.Format(v2)));
                    }
                    rDoc.AddGridTerminator();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the component, primary and secondary statistics in three grids. The ISO table
        /// must be visible so both ISO arrays are set.
        /// </summary>
        private static bool _createMonISOStreamStats(GroupStatistics stats, ReportDocument rDoc)
        {
            if (stats != null)
            {
                rDoc.Info.Add("<lineof:->");
                rDoc.PushFont(subTitleFont);
                rDoc.Info.Add(Language.Name(546));
                rDoc.PopFont();
                // The reference lines come from the first cycle.
                _createISOStreamParameters(stats.MasterList[0], rDoc);
                rDoc.AddGridHeader(stsHdr);
                for (int i = 0; i < stats.StatisticsComponents.Length; i++)
                {
                    rDoc.Info.Add(string.Format("{0}\t{1}\t{2}\t{3}\t{4}",stats.StatisticsComponents[i].Name,
                        DTDouble.Format(stats.StatisticsComponents[i].StdDev), 
                        DTDouble.Format(stats.StatisticsComponents[i].Values[stats.StatisticsComponents[i].MinIndex]),
                        DTDouble.Format(stats.StatisticsComponents[i].Values[stats.StatisticsComponents[i].MaxIndex]),
                        DTDouble.Format(stats.StatisticsComponents[i].Error)));
                }
                rDoc.AddGridTerminator();
                // A plain label line before each ISO grid.
                rDoc.Info.Add("Primary");
                rDoc.AddGridHeader(stsHdr);
                // Rows use each column's header text.
                foreach (GroupStatistics.Stats i in stats.StatisticsPriISO)
                    rDoc.Info.Add(string.Format("{0}\t{1}\t{2}\t{3}\t{4}", i.DDTColumn.HeaderText, DTDouble.Format(i.StdDev),
                        DTDouble.Format(i.Values[i.MinIndex]), DTDouble.Format(i.Values[i.MaxIndex]), 
                        DTDouble.Format(i.Error)));
                rDoc.AddGridTerminator();
                rDoc.Info.Add("Secondary");
                rDoc.AddGridHeader(stsHdr);
                foreach (GroupStatistics.Stats i in stats.StatisticsSecISO)
                    rDoc.Info.Add(string.Format("{0}\t{1}\t{2}\t{3}\t{4}", i.DDTColumn.HeaderText, DTDouble.Format(i.StdDev), 
                        DTDouble.Format(i.Values[i.MinIndex]),
                        DTDouble.Format(i.Values[i.MaxIndex]), DTDouble.Format(i.Error)));
                rDoc.AddGridTerminator();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the component and GPA stream statistics in one grid, each part gated by its flag.
        /// </summary>
        private static void _createStreamStats(IDeviceApplication iApp, GroupStatistics stats, ReportDocument rDoc, IPalette iPalette)
        {
            rDoc.Info.Add("<lineof:->");
            rDoc.PushFont(subTitleFont);
            rDoc.Info.Add(Language.Name(546));
            rDoc.PopFont();
            // Needs at least one cycle.
            _createStreamParamters(stats.MasterList[0], rDoc);
            rDoc.AddGridHeader(stsHdr);
            // Component rows appear only when ShowAnalysisStats is on.
            if (ShowAnalysisStats)
            {
                for (int i = 0; i < stats.StatisticsComponents.Length; i++)
                {
                    rDoc.Info.Add(string.Format("{0}\t{1}\t{2}\t{3}\t{4}", stats.StatisticsComponents[i].Name, 
                        DTDouble.Format(stats.StatisticsComponents[i].StdDev), 
                        DTDouble.Format(stats.StatisticsComponents[i].Values[stats.StatisticsComponents[i].MinIndex]),
                        DTDouble.Format(stats.StatisticsComponents[i].Values[stats.StatisticsComponents[i].MaxIndex]),
                        DTDouble.Format(stats.StatisticsComponents[i].Error)));
                }
            }
            if (ShowResultStats)
            {
                // Rows use fixed StatisticsGPA indexes that follow the order of
                // optGPAStreamResults.
                DeviceDataTable ddt = DeviceDataTable.GetDataTable(iApp, 738, typeof(Calculations.GPA2145_16.StreamDataX.Finals), iPalette);
                if (ddt.Visible)
                {
                    DeviceDataTable.Column[] vc = ddt.SortedVisibleColumns;
                    // Each visible column with a case adds one row.
                    for (int i = 0; i < vc.Length; i++)
                    {
                        switch (vc[i].ObjectID)
                        {
                            case 739:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 0, stats));
                                break;
                            case 720:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 1, stats));
                                break;
                            case 721:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 2, stats));
                                break;
                            case 722:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 3, stats));
                                break;
                            case 723:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 4, stats));
                                break;
                            case 724:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 5, stats));
                                break;
                            case 725:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 6, stats));
                                break;
                            case 726:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 7, stats));
                                break;
                            case 727:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 8, stats));
                                break;
                            case 728:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 9, stats));
                                break;
                            case 729:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 10, stats));
                                break;
                            case 730:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 11, stats));
                                break;
                            case 731:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 12, stats));
                                break;
                            case 732:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 13, stats));
                                break;
                            case 733:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 14, stats));
                                break;
                            case 620:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 15, stats));
                                break;
                            case 734:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 16, stats));
                                break;
                            case 735:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 17, stats));
                                break;
                            case 736:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 18, stats));
                                break;
                            case 298:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 19, stats));
                                break;
                            case 740:
                                rDoc.Info.Add(_getGPAStatisticsRow(vc[i].HeaderText, 20, stats));
                                break;
                        }
                    }
                }
            }
            rDoc.AddGridTerminator();
        }

        /// <summary>
        /// row must be below 21, the length of optGPAStreamResults.
        /// </summary>
        private static string _getGPAStatisticsRow(string header, int row, GroupStatistics stats)
        {
            return string.Format("{0}\t{1}\t{2}\t{3}\t{4}", header, 
                DTDouble.Format(stats.StatisticsGPA[row].StdDev), 
                DTDouble.Format(stats.StatisticsGPA[row].Values[stats.StatisticsGPA[row].MinIndex]),
                DTDouble.Format(stats.StatisticsGPA[row].Values[stats.StatisticsGPA[row].MaxIndex]),
                DTDouble.Format(stats.StatisticsGPA[row].Error));
        }
        #endregion

        #region Data Table utilities

        /// <summary>
        /// Table 863 defines the ISO stream columns for both the report and the statistics.
        /// </summary>
        private static DeviceDataTable _getMonISOStreamDDT(IDeviceApplication iApp, IPalette iPalette)
        {
            return DeviceDataTable.GetDataTable(iApp, 863, typeof(ISOResults.StreamData), iPalette);
        }

        /// <summary>
        /// Table 861 defines the monitor GPA stream columns for both.
        /// </summary>
        private static DeviceDataTable _getMonGPAStreamDDT(IDeviceApplication iApp, IPalette iPalette)
        {
            return DeviceDataTable.GetDataTable(iApp, 861, typeof(GPAResults.StreamData), iPalette);
        }

        /// <summary>
        /// Example: "Start: 09:05", because hours and minutes are padded to two digits.
        /// </summary>
        private static string _fmtTimeInfo(DateTime tStart, DateTime tEnd)
        {
            return string.Format("Date: {0}\tStart: {1:D2}:{2:D2}\tEnd: {3:D2}:{4:D2}", 
                tStart.ToLongDateString(), tStart.Hour, tStart.Minute, tEnd.Hour, tEnd.Minute);
        }

        /// <summary>
        /// Gives the stream's name, or "Stream # n" with the zero-based ID when there is none.
        /// </summary>
        private static string _fmtStreamName(IDeviceApplication iApp, int pStreamID)
        {
            if (iApp != null)
            {
                IProductStream ips = iApp.GetStream(pStreamID);
                if (ips != null)
                    return ips.Name;
            }
            // Example: ID 2 with no stream gives "Stream # 2", while the header shows (3).
            return string.Format("Stream # {0}", pStreamID);
        }

        /// <summary>
        /// Writes the stream line, the time line and the analysis-time line.
        /// </summary>
        private static void _getAreaHeader(AnalysisReportGroup rpt, ushort analysisTicks, ReportDocument rDoc)
        {
            // The result supplies the run, the stream and the times.
            IAnalysisResult iResult = rpt.Results;
            // Run numbers and counts of zero or less are shown as 1.
            int runID = iResult.RunIndex > 0 ? iResult.RunIndex : 1;
            int totalRuns = iResult.TotalRuns > 0 ? iResult.TotalRuns : 1;

            // The name is printed next to the 1-based number.
            string streamText = _fmtStreamName(iResult.App, iResult.StreamID);
            string runText = string.Format("Run # {0} of {1}", runID, totalRuns);
            // The run event's class, as text.
            string eventText = DeviceEvents.ToClass(iResult.RunEvent).ToString();
            // The stream label in the application's language.
            string streamHeader = Language.Name(189, rpt.IApp);

            rDoc.PushFont(subTitleFont);
            // Streams are shown numbered from 1, next to their name.
            rDoc.Info.Add(string.Format("{0}: ({1}) {2}\t\tTrigger: {3}\t{4}", streamHeader, iResult.StreamID + 1, streamText, eventText, runText));
            rDoc.PopFont();
            rDoc.Info.Add(_fmtTimeInfo(iResult.StartedAt, iResult.EndedAt));
            // Formats the tick count with label ID 372.
            rDoc.Info.Add(DTAnalysisTicks15.Format(iResult.App.Context, 372, analysisTicks));
        }

        /// <summary>
        /// Writes the table's title, then a header of its visible columns.
        /// </summary>
        private static void _createTableHeader(DeviceDataTable tbl, ReportDocument rDoc)
        {
            rDoc.PushFont(subTitleFont);
            rDoc.Info.Add(tbl.Title);
            rDoc.PopFont();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < tbl.SortedVisibleColumns.Length; i++)
                sb.AppendFormat("{0}\t", tbl.SortedVisibleColumns[i].HeaderText);
            // Assumes at least one visible column. An empty header would make this Remove throw.
            sb.Remove(sb.Length - 1, 1);
            rDoc.AddGridHeader(sb.ToString());
        }

        /// <summary>
        /// Writes the title and a header of the enabled options. An empty list gives an empty
        /// header.
        /// </summary>
        private static void _createTableHeader(edbSensorClass sCls, string tableName, List<ViewingGroup.Option> list, ReportDocument rDoc)
        {
            rDoc.PushFont(subTitleFont);
            rDoc.Info.Add(tableName);
            rDoc.PopFont();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
                if (list[i].Enabled)
                    sb.AppendFormat("{0}\t", list[i].ToString());
            // The check avoids removing from an empty builder.
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);
            rDoc.AddGridHeader(sb.ToString());
        }

        #endregion

        #region Tables

        /// <summary>
        /// Writes the calibration items of one sensor using the table of the items' parent object.
        /// </summary>
        private static bool _createCalTable(List<IMoleComponentCalItem> data, ReportDocument rDoc, AnalysisCycle cycle, IPalette iPalette)
        {
            if (data.Count > 0)
            {
                // The table ID comes from the first item's parent.
                DeviceDataTable ddt = DeviceDataTable.GetDataTable(cycle.RptGroup.IApp, data[0].Parent.ObjectID, data[0].GetType(), iPalette);
                if (ddt.Visible)
                {
                    DeviceDataTable.Column[] vc = ddt.SortedVisibleColumns;
                    if ((vc != null) && (vc.Length > 0))
                    {
                        // Used to turn analog input indexes into names.
                        IAnalogIns ipAn = cycle.RptGroup.IApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
                        _createTableHeader(ddt, rDoc);
                        StringBuilder sb = new StringBuilder();
                        foreach (IMoleComponentCalItem item in data)
                        {
                            sb.Remove(0, sb.Length);
                            for (int i = 0; i < vc.Length; i++)
                            {
                                // A failing read prints a blank cell and the row goes on.
                                try
                                {
                                    // Values that read as null add nothing, not even a tab.
                                    object o = vc[i].PInfo.GetValue(item, null);
                                    if (o != null)
                                    {
                                        if (vc[i].ObjectID == 536)
                                        {
                                            // Column 536 holds an analog input index, shown by
                                            // that input's name. Column 170 holds a pivot, shown
                                            // by its component name.
                                            byte ndx = Convert.ToByte(o);
                                            sb.AppendFormat("{0}\t", ipAn.AnalogInputs[ndx].Name);
                                        }
                                        else if (vc[i].ObjectID == 170)
                                        {
                                            byte ndx = Convert.ToByte(o);
                                            sb.AppendFormat("{0}\t", cycle.GetName(ndx));
                                        }
                                        else if (Type.GetTypeCode(o.GetType()) == TypeCode.Double)
                                            sb.AppendFormat("{0:F1}\t", o);
                                        else
                                            sb.AppendFormat("{0}\t", o.ToString());
                                    }
                                }
                                catch { sb.AppendFormat(" \t"); }
                            }
                            // Drops the trailing tab. A row of all-null values has nothing to
                            // drop, and Remove throws.
                            sb.Remove(sb.Length - 1, 1);
                            rDoc.Info.Add(sb.ToString());
                        }
                        rDoc.AddGridTerminator();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a sensor's valid result items using table 321.
        /// </summary>
        private static bool _createRawDataTable(List<IAnalysisResultItem> data, ReportDocument rDoc, AnalysisCycle cycle, IPalette iPalette)
        {
            if (data.Count > 0)
            {
                // The layout comes from the first item's type.
                DeviceDataTable ddt = DeviceDataTable.GetDataTable(cycle.RptGroup.IApp, 321, data[0].GetType(), iPalette);
                if (ddt.Visible)
                {
                    DeviceDataTable.Column[] vc = ddt.SortedVisibleColumns;
                    if ((vc != null) && (vc.Length > 0))
                    {
                        IAnalogIns ipAn = cycle.RptGroup.IApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
                        _createTableHeader(ddt, rDoc);
                        StringBuilder sb = new StringBuilder();
                        foreach (IAnalysisResultItem item in data)
                        {
                            // Invalid items are not printed.
                            if (item.IsValid)
                            {
                                sb.Remove(0, sb.Length);
                                for (int i = 0; i < vc.Length; i++)
                                {
                                    try
                                    {
                                        // Each cell is read by reflection from the item.
                                        object o = vc[i].PInfo.GetValue(item, null);
                                        if (o != null)
                                        {
                                            if (vc[i].ObjectID == 536)          // sensor type
                                            {
                                                // An index above 255 fails the conversion and prints
                                                // a blank cell.
                                                int ndx = Convert.ToByte(o);
                                                sb.AppendFormat("{0}\t", ipAn.AnalogInputs[ndx].Name);
                                            }
                                            else if (vc[i].ObjectID == 170)     // component type
                                            {
                                                int ndx = Convert.ToInt32(o);
                                                // Component pivots outside 0..40 print an empty
                                                // cell.
                                                if ((ndx < 0) || (ndx > 40))
                                                    sb.AppendFormat("{0}\t", string.Empty);
                                                else
                                                    sb.AppendFormat("{0}\t", cycle.GetName(ndx));
                                            }
                                            else if (vc[i].ObjectID == 176)
                                            {
                                                // Column 176 prints its raw text. Other ushort
                                                // columns are printed as analysis ticks.
                                                sb.AppendFormat("{0}\t", o.ToString());
                                            }
                                            else if (vc[i].PInfo.PropertyType.Equals(typeof(ushort)))
                                                sb.AppendFormat("{0}\t", DTAnalysisTicks15.Format(Convert.ToInt32(o)));
                                            else
                                                sb.AppendFormat("{0}\t", o.ToString());
                                        }
                                    }
                                    catch { sb.AppendFormat(" \t"); }
                                }
                                // Drops the trailing tab.
                                sb.Remove(sb.Length - 1, 1);
                                rDoc.Info.Add(sb.ToString());
                            }
                        }
                    }
                    // Runs, and the method returns true, whenever the table is visible, even when
                    // no column was visible.
                    rDoc.AddGridTerminator();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the timed-event table when its data table is visible.
        /// </summary>
        private static bool _createTimedEvents(ITimedEventTable events, ReportDocument rDoc, IPalette iPalette)
        {
            // Reads the type of the first event, so the event list must not be empty. The method
            // returns true whenever the table is visible, even if no rows were printed.
            DeviceDataTable ddt = DeviceDataTable.GetDataTable(events.App, 371, events.Events[0].GetType(), iPalette);
            if (ddt.Visible)
            {
                // Copies the events into a list for SplitEventTable1.
                List<ITimedEvent> l = new List<ITimedEvent>();
                for (int i = 0; i < events.Events.Count; i++)
                {
                    ITimedEvent te = events.Events[i];
                    l.Add(te);
                }
                // The title is written only when there are events.
                if (l.Count > 0)
                {
                    rDoc.PushFont(subTitleFont);
                    rDoc.Info.Add(Language.Name(232));
                    rDoc.PopFont();
                    // The formatter splits the list and writes the rows.
                    Mibedor.Devices.Utilities.Formatting.ReportTimedEventTable(rDoc, Mibedor.Devices.Utilities.Formatting.SplitEventTable1(l), events.App);
                }
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
