/*
 * Supplies every label and tooltip the program shows. The texts come from a positional table of
 * entries, each holding one text per DeviceContext, and from captions for enums whose names begin
 * with "edb". Initialize builds the built-in English Collection and then reads more Collections
 * from ice.lgf. LoadLanguage or Initialize(Collection) then picks the current one, which every
 * static lookup reads and which yields designTxt while it is null. A lookup first turns a control,
 * application or sensor class into a DeviceContext; the Collection then picks the entry by index,
 * and the Item picks that context's text, falling back to the Generic slot. Collections share one
 * stream layout that matches items by position and enums by type name, so a translation made for a
 * different entry or context count still loads.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Windows.Forms;
using System.Reflection;

using Mibedor.ICE.Devices;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE
{
    /// <summary>
    /// Every member declared directly on this class is static, so the chosen language is state
    /// shared by all callers in the process. The nested Item, EnumItem and Collection types hold
    /// the actual texts and their stream format.
    /// </summary>
    sealed class Language
    {
        /// <summary>
        /// v1UID marks the collection layout Load accepts, verPub must open ice.lgf, and designTxt
        /// is what lookups return while no collection is set.
        /// </summary>
        private const string v1UID = "13FC2BB3-E5AF-4A0E-BC8D-F5962D5664D4",
            verPub = "F3BCFE30-784F-4FDE-B31C-8E613F5E669F",
            designTxt = "Design";

        /// <summary>
        /// Number of DeviceContext members, and the length of every Item's text and desc arrays.
        /// Items are indexed by (int)ctx, so DeviceContext members must be numbered 0 to count-1.
        /// With 5 members, for example, each Item holds 5 text/desc pairs. This is recomputed by
        /// reflection on every use.
        /// </summary>
        private static int _defContextCount { get { return Enum.GetNames(typeof(DeviceContext)).Length; } }

        /// <summary>
        /// Chooses the context whose wording applies to a sensor class. H2O and CO2 both use
        /// Moisture. Any class not listed uses Generic.
        /// </summary>
        static public DeviceContext ConvertToContext(edbSensorClass sCls)
        {
            // Only four sensor classes get their own wording. A new class that should read
            // anything other than Generic text needs its own case added here.
            switch(sCls)
            {
                case edbSensorClass.H2O: return DeviceContext.Moisture;
                case edbSensorClass.CO2: return DeviceContext.Moisture;
                // H2S maps to the DeviceContext member of the same name, so entries built with a
                // DeviceContext.H2S slot, such as 120 ("Gain Factor"), apply to H2S sensors.
                case edbSensorClass.H2S: return DeviceContext.H2S;
                // TCD sensors read the GasChromatograph wording. For example, entry 120 then shows
                // "Response Factor" with the tooltip "Scaling applied to peak area" instead of the
                // H2S "Gain Factor".
                case edbSensorClass.TCD: return DeviceContext.GasChromatograph;
                // Generic is the slot the single-text Item constructors fill, so entries without
                // context variants read the same for every unlisted class.
                default: return DeviceContext.Generic;
            }
        }

        /// <summary>
        /// Section titles are entries 215 to 243, one per case in this order. A section not listed
        /// shows its enum member name, untranslated.
        /// </summary>
        static public string Name(SectionCode code, IDeviceApplication iApp)
        {
            // Each case forwards to Name(int, IDeviceApplication), so a section title is still
            // resolved in the application's context. Because 215 to 243 lie far below 0x40000000,
            // these indexes never take the pivot-table branch.
            switch (code)
            {
                // The entry numbers are written into each case, so every translation must keep
                // entry 215 as the Application section title, 216 as Analog Inputs, and so on
                // through 234 for Streams.
                case SectionCode.Setup_Application: return Name(215, iApp);
                case SectionCode.Setup_Analog_Input: return Name(216, iApp);
                case SectionCode.Setup_Analog_Output: return Name(217, iApp);
                case SectionCode.Setup_Discrete_Input: return Name(218, iApp);
                case SectionCode.Setup_Discrete_Output: return Name(219, iApp);
                case SectionCode.Setup_Frequency_Input: return Name(220, iApp);
                case SectionCode.Setup_Frequency_Output: return Name(221, iApp);
                case SectionCode.Setup_Events_System: return Name(222, iApp);
                case SectionCode.Setup_Communications: return Name(223, iApp);
                case SectionCode.Setup_Display: return Name(224, iApp);
                case SectionCode.Setup_Alarms: return Name(225, iApp);
                case SectionCode.Setup_Periodic_Sampling: return Name(226, iApp);
                case SectionCode.Setup_Archives_User: return Name(227, iApp);
                case SectionCode.Setup_Calculator_Blocks: return Name(228, iApp);
                case SectionCode.Setup_Pivot_Table: return Name(229, iApp);
                case SectionCode.Setup_Basic: return Name(230, iApp);
                case SectionCode.Setup_Calibration_Tables: return Name(231, iApp);
                case SectionCode.Setup_Events_Analysis: return Name(232, iApp);
                case SectionCode.Setup_Properties: return Name(233, iApp);
                case SectionCode.Setup_Streams: return Name(234, iApp);

                // Archive and result titles continue at 235 to 243, directly after the setup
                // block, and end just before entry 244, the "Invalid" text.
                case SectionCode.Archive_Calibration_Tables: return Name(235, iApp);
                case SectionCode.Results_Core_System: return Name(236, iApp);
                case SectionCode.Results_Periodic_Sampling: return Name(237, iApp);
                case SectionCode.Results_Calculator_Blocks: return Name(238, iApp);
                case SectionCode.Results_Stream: return Name(239, iApp);
                case SectionCode.Result_UserArchive: return Name(240, iApp);
                case SectionCode.Result_Analysis: return Name(241, iApp);
                case SectionCode.Results_Calibration: return Name(242, iApp);
                case SectionCode.Result_Alarms: return Name(243, iApp);

                // ToString gives the identifier as declared, underscores included. A SectionCode
                // member with no case therefore shows something like "Setup_X" and is not looked
                // up or translated.
                default: return code.ToString();
            }
        }

        /// <summary>
        /// The lookup chains through three overloads: control to application via the parent chain,
        /// then application to context, then the context-aware lookup that also handles pivot-table
        /// columns.
        /// </summary>
        static public string Name(int index, Control ctrl) { return Name(index, _getApplication(ctrl)); }
        /// <summary>
        /// The context comes from the application's own Context value, carried across by number in
        /// _getContext. A null application reads Generic text.
        /// </summary>
        static public string Name(int index, IDeviceApplication iApp) { return Name(index, iApp, _getContext(iApp)); }

        /// <summary>
        /// Context-aware lookup. Indexes from 0x40000000 up to but not including 0x40000032 (50
        /// slots) name pivot-table columns held by the device. Any other index goes to the current
        /// collection. So does a column index when there is no application or the pivot section is
        /// not an IMoleComponentDictionary; such an index lies outside Items and yields the
        /// "Invalid" entry text.
        /// </summary>
        static public string Name(int index, IDeviceApplication iApp, DeviceContext ctx)
        {
            // User assigned names are stored in runtime component tables,
            // to get the right names, they have to be pulled from the device at run time
            if (index >= 0x40000000 && index < 0x40000032 && iApp != null)
            {
                // The application indexer is asked for the pivot-table section. The as cast turns
                // a section that is not an IMoleComponentDictionary into null instead of throwing,
                // and that sends the index on to the collection.
                IMoleComponentDictionary ct = iApp[SectionCode.Setup_Pivot_Table] as IMoleComponentDictionary;
                if (ct != null)
                {
                    // Offset into the pivot-table columns, e.g. 0x40000005 asks for column 5.
                    int col = index - 0x40000000;
                    // The name returned here bypasses currentCollection and the context entirely,
                    // so switching language does not change a column's name. Only the device's
                    // table decides it.
                    return ct.GetColumnName(col);
                }
            }
            // designTxt is returned while no collection is set, before Initialize has run.
            return currentCollection != null ? currentCollection.Name(index, ctx) : designTxt;
        }
        
        /// <summary>
        /// A context-free overload that reads the Generic slot. Like the ones below, it has no
        /// pivot-table check, so a column index such as 0x40000005 lies outside Items and shows
        /// "Invalid".
        /// </summary>
        static public string Name(int index) { return currentCollection != null ? currentCollection.Name(index, DeviceContext.Generic) : designTxt; }
        /// <summary>
        /// The caller supplies the context directly, so no application is consulted. Contexts
        /// numbered at or beyond ContextItemCount are turned into Generic inside Collection.Name.
        /// </summary>
        static public string Name(int index, DeviceContext ctx) { return currentCollection != null ? currentCollection.Name(index, ctx) : designTxt; }
        /// <summary>
        /// Same as the context overload after ConvertToContext. For example, an H2O sensor reads
        /// Moisture text, and a class with no case reads Generic.
        /// </summary>
        static public string Name(int index, edbSensorClass sCls) { return currentCollection != null ? currentCollection.Name(index, ConvertToContext(sCls)) : designTxt; }
        /// <summary>
        /// iObj.ObjectID is the entry index, read in the context of iObj.App.
        /// </summary>
        static public string Name(IDeviceObject iObj) { return currentCollection != null ? currentCollection.Name(iObj.ObjectID, iObj.App.Context) : designTxt; }
        
        /// <summary>
        /// This has no pivot-table lookup. Runtime column indexes lie outside Items and give null.
        /// </summary>
        static public string Desc(int index, IDeviceApplication iApp) { return currentCollection != null ? currentCollection.Desc(index, _getContext(iApp)) : designTxt; }
        /// <summary>
        /// The Desc overloads mirror Name, but Collection.Desc gives null rather than the "Invalid"
        /// entry for an index outside Items. Callers showing a tooltip must therefore allow for
        /// null.
        /// </summary>
        static public string Desc(int index, DeviceContext ctx) { return currentCollection != null ? currentCollection.Desc(index, ctx) : designTxt; }
        /// <summary>
        /// iObj.App is dereferenced with no null check, so every object passed here must already
        /// belong to an application.
        /// </summary>
        static public string Desc(IDeviceObject iObj) { return currentCollection != null ? currentCollection.Desc(iObj.ObjectID, iObj.App.Context) : designTxt; }
        /// <summary>
        /// Tooltip in the Generic context. Entries built from a single text, such as 66 "Discrete
        /// Inputs", have no tooltip and give null.
        /// </summary>
        static public string Desc(int index) { return currentCollection != null ? currentCollection.Desc(index, DeviceContext.Generic) : designTxt; }

        /// <summary>
        /// Holds the "English" collection from ice.lgf when the file supplies one, otherwise the
        /// built-in collection.
        /// </summary>
        public static Collection DefaultCollection { get { return defaultCollection; } }

        /// <summary>
        /// Builds one EnumItem for each enum in Service.SystemTypes whose name starts with "edb".
        /// The title is made from the name with those three characters removed, e.g. edbSensorClass
        /// gives a title captioned from "SensorClass". Value texts start as captions of the member
        /// names.
        /// </summary>
        static public List<EnumItem> GetDefaultEnums()
        {
            // A new list on each call, so each Collection owns its own EnumItem objects. When Load
            // overwrites their texts, no other collection is affected.
            List<EnumItem> eItems = new List<EnumItem>();
            // Service.SystemTypes decides which types are scanned. An enum not in it gets no
            // EnumItem, and the Enum lookups then fall back to captions of its member names.
            foreach (Type t in Service.SystemTypes)
            {
                // The prefix test is on the exact lowercase "edb". Only enums named that way
                // become translatable and are written by Collection.Save.
                if (t.IsEnum && t.Name.StartsWith("edb"))
                {
                    // The new item goes at the end of the list. The classification check just
                    // below relies on that when it reads eItems[eItems.Count - 1].
                    eItems.Add(new EnumItem(t, t.Name.Remove(0, 3)));
                    // The edbClassification values take their Generic text from
                    // defaultEventClassNames instead, matched by position.
                    if (t.Equals(typeof(DeviceEvents.edbClassification)))
                    {
                        // EnumItem is a class, so ei refers to the very instance held in the list,
                        // and SetDefaults edits the list's entry.
                        EnumItem ei = eItems[eItems.Count - 1];
                        // Only the Generic texts change, the tooltips stay null, and a translation
                        // read later through EnumItem.Read still replaces these defaults.
                        ei.SetDefaults(defaultEventClassNames);
                    }
                }
            }
            // The order follows Service.SystemTypes. Save writes enums in this order, but Load
            // finds each one by name, so a different order in a saved file still loads.
            return eItems;
        }
        
        /// <summary>
        /// Maps a displayed name back to its enum value using the wording for the application's
        /// context. A name's position in the list equals the value's position in Enum.GetValues,
        /// because both follow the same value order. The first matching name wins, and no match
        /// returns the first enum value. Without a loaded EnumItem, the raw member names are
        /// compared, not their captions.
        /// </summary>
        static public object EnumStringToObject(Type enumType, string value, IDeviceApplication iApp)
        {
            // Null when no collection is set or the type has no EnumItem. Either case selects the
            // raw member-name comparison below.
            EnumItem ei = _findEnum(enumType);
            // Both branches give one string per enum value in Enum.GetValues order. EnumItems
            // built from a type have exactly as many Items as the enum has values.
            string[] strings = ei != null ? ei.GetNames(_getContext(iApp)) : Enum.GetNames(enumType);
            // An exact, case-sensitive compare. For example, with names {"Off", "On"} and value
            // "On", the match is at item 1 and the second value from Enum.GetValues is returned.
            for (int item = 0; item < strings.Length; ++item) if (strings[item] == value) return Enum.GetValues(enumType).GetValue(item);
            // No match returns the first value in value order. An unknown or mistyped name
            // therefore maps silently to the lowest-ordered member instead of failing.
            return Enum.GetValues(enumType).GetValue(0);
        }
        /// <summary>
        /// Display names in enum value order. Without a loaded EnumItem, captions of the member
        /// names are built on each call.
        /// </summary>
        static public string[] EnumGetValues(Type enumType, IDeviceApplication iApp)
        {
            // Either branch returns a new array, so callers may keep or modify the result without
            // touching the collection.
            EnumItem ei = _findEnum(enumType);
            return ei != null ? ei.GetNames(_getContext(iApp)) : _toCaptions(enumType);
        }
        static public string[] EnumGetValues(Type enumType, DeviceContext ctx)
        {
            // Use this overload when the context is already known without an application, for
            // example from ConvertToContext for a sensor class.
            EnumItem ei = _findEnum(enumType);
            return ei != null ? ei.GetNames(ctx) : _toCaptions(enumType);
        }
        
        /// <summary>
        /// Without a loaded EnumItem, the title is the caption of the full type name, prefix
        /// included.
        /// </summary>
        static public string EnumGetTitle(Type enumType, IDeviceApplication iApp)
        {
            // Title.Text uses the same null-slot fallback to Generic as every other Item.
            EnumItem ei = _findEnum(enumType);
            // A loaded EnumItem's title, by contrast, was built in GetDefaultEnums from the name
            // minus its three-letter prefix, so the two paths label the same enum differently.
            return ei != null ? ei.Title.Text(_getContext(iApp)) : Serialization.ToCaption(enumType.Name);
        }
        /// <summary>
        /// Null when no EnumItem is loaded for the type.
        /// </summary>
        static public string EnumGetTitleToolTip(Type enumType, IDeviceApplication iApp)
        {
            // Built-in titles are caption-only with a null tooltip, so this returns null unless a
            // loaded translation supplied a description for the title.
            EnumItem ei = _findEnum(enumType);
            return ei != null ? ei.Title.Desc(_getContext(iApp)) : null;
        }
        /// <summary>
        /// Null when the enum has no loaded EnumItem or the value is not one of its members.
        /// </summary>
        static public string EnumGetValue(Type enumType, object value, IDeviceApplication iApp)
        {
            // _getValueIndex finds the value's position in Enum.GetValues(enumType), and the Item
            // at that position gives the text for the application's context.
            EnumItem ei = _findEnum(enumType);
            return ei != null ? ei.GetValueText(value, _getContext(iApp)) : null;
        }
        /// <summary>
        /// Overload for enums whose underlying type is byte.
        /// </summary>
        static public string EnumGetValue(Type enumType, byte value, IDeviceApplication iApp)
        {
            // Overload resolution picks this version only for a byte argument. A boxed enum value
            // goes to the object overload instead.
            EnumItem ei = _findEnum(enumType);
            return ei != null ? ei.GetValueText(value, _getContext(iApp)) : null;
        }
        static public string EnumGetValueToolTip(Type enumType, object value, IDeviceApplication iApp)
        {
            // The tooltip for one value is null when the value is not found, and also when neither
            // the context slot nor the Generic slot holds a description.
            EnumItem ei = _findEnum(enumType);
            return ei != null ? ei.GetValueDesc(value, _getContext(iApp)) : null;
        }
        static private EnumItem _findEnum(Type enumType)
        {
            // Delegates to the current collection's list, so enum texts follow whichever language
            // LoadLanguage or Initialize last selected.
            return currentCollection != null ? currentCollection._findEnum(enumType) : null;
        }

        static private string[] _toCaptions(Type enumType)
        {
            // Enum.GetNames and Enum.GetValues list members in the same value order, so position s
            // here matches position s in GetValues and in EnumItem.Items.
            string[] strings = Enum.GetNames(enumType);
            string[] results = new string[strings.Length];
            // One caption per member, built fresh on every call because nothing here is cached.
            for (int s = 0; s < strings.Length; ++s) results[s] = Serialization.ToCaption(strings[s]);
            return results;
        }
        /// <summary>
        /// Caption-only Items: Generic text set and no tooltip.
        /// </summary>
        static private Item[] _toCaptionItems(Type enumType)
        {
            // EnumItem uses this to seed its values, so a value that a translation omits still
            // shows a readable caption and is not left empty.
            string[] strings = Enum.GetNames(enumType);
            Item[] items = new Item[strings.Length];
            // Each caption fills only the Generic slot, so every context reads the same caption
            // until a translation sets its own text.
            for (int s = 0; s < strings.Length; ++s) items[s] = new Item(Serialization.ToCaption(strings[s]));
            return items;
        }

        /// <summary>
        /// Applied by position to the DeviceEvents.edbClassification values, Generic text only.
        /// Values beyond these 12 keep their captions, and extra names beyond the enum's values are
        /// ignored.
        /// </summary>
        private static string[] defaultEventClassNames =
	        {
		        "Continous (Always Set)", "Manual Activation", "Momentary when DI", "Persistent when DI",
		        "Persistent when Alarm", "Interval", "End of Analysis", "End of Calibration", "Startup",
		        "Persistent when DO", "End of Sensor Cycle", "Unused"
	        };

        /// <summary>
        /// Set by Initialize(). Until then this and currentCollection stay null, and the static
        /// lookups return designTxt.
        /// </summary>
        private static Collection defaultCollection = null;
        /// <summary>
        /// The one selection every static lookup reads. LoadLanguage and Initialize(Collection)
        /// replace the reference as a whole.
        /// </summary>
        private static Collection currentCollection = null;
        /// <summary>
        /// Stays null until Initialize reads at least one non-English collection. Once built, index
        /// 0 holds defaultCollection.
        /// </summary>
        private static Collection[] languages = null;

        /// <summary>
        /// Names in the order of languages, default first. Each call returns a new array.
        /// </summary>
        public static string[] LanguageOptions
        {
            get
            {
                // Null rather than an empty array when there is nothing to choose, so callers must
                // check before iterating.
                if (languages != null)
                {
                    string[] names = new string[languages.Length];
                    // names[l] lines up with languages[l], so a chosen name can be passed straight
                    // back to LoadLanguage, which matches it exactly.
                    for (int l = 0; l < languages.Length; ++l) names[l] = languages[l].LanguageName;
                    return names;
                }
                return null;
            }
        }

        /// <summary>
        /// Reads currentCollection directly, with no designTxt fallback, so a collection must be
        /// set first.
        /// </summary>
        public static string CurrentLanguageName { get { return currentCollection.LanguageName; } }

        /// <summary>
        /// Builds the built-in English collection first, so lookups work whether or not ice.lgf
        /// exists beside the executable. The file is decrypted through Mangle. It must begin with
        /// the verPub string, then an Int32 count, then that many collections back to back in the
        /// Load layout. Any other header leaves the built-in collection as the only language.
        /// </summary>
        public static void Initialize()
        {
            // The running assembly's version is stamped on every collection built here. A file
            // collection replaces it only when Load accepts that stream's version ID.
            string swver = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // The built-in collection exists before the file is touched, so a missing,
            // undecryptable or mismatched ice.lgf still leaves English lookups working.
            defaultCollection = new Collection(v1UID, swver);
            // English starts as the current language. LoadLanguage can later switch to a
            // collection from the file.
            currentCollection = defaultCollection;
            // The file is looked for only in the executable's own directory, not in the working
            // directory.
            string pathName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),"ice.lgf");
            if (File.Exists(pathName))
            {
                // Decryption is up to Mangle. A null result ends Initialize here with only the
                // built-in collection.
                MemoryStream ms = Mangle.LoadEncrypted(pathName);
                if (ms == null) return;
                // Rewinds so reading starts at the header wherever the decrypted stream was left.
                ms.Seek(0, SeekOrigin.Begin);
                // The header must equal verPub exactly. Any other value skips every collection and
                // goes straight to closing the stream.
                string verpd = Serialization.ReadUnicode(ms);
                if (verpd == verPub)
                {
                    // The number of collections that follow, read as a single Int32 straight after
                    // the header string.
                    int cnt = Serialization.ReadInt32(ms);
                    // A zero or negative count leaves the built-in collection as the only
                    // language.
                    if (cnt > 0)
                    {
                        List<Collection> pCol = new List<Collection>();
                        for (int p = 0; p < cnt; ++p)
                        {
                            // Each Load continues from the current stream position, so the
                            // collections must be read in order from this one stream.
                            Collection c = new Collection(v1UID, swver);
                            // Load fills c with built-in text before reading. A collection whose
                            // version ID is not v1UID reads nothing more and keeps the name
                            // "English" set by the constructor, so the test below treats it as
                            // English.
                            c.Load(ms);
                            pCol.Add(c);
                        }
                        for (int p = 0; p < pCol.Count; ++p)
                        {
                            // A collection named "English" replaces the built-in one as the
                            // default and is taken out of the list so it is not offered twice.
                            if (pCol[p].LanguageName == "English")
                            {
                                defaultCollection = pCol[p];
                                pCol.RemoveAt(p);
                            }
                        }
                        // languages stays null unless at least one non-English collection was
                        // read, and LanguageOptions then returns null. When it is built, index 0
                        // is the default collection.
                        if (pCol.Count > 0)
                        {
                            // One slot more than the file collections, for the default in slot 0.
                            languages = new Collection[pCol.Count + 1];
                            languages[0] = defaultCollection;
                            // File collections keep their file order after the default, so the
                            // order of LanguageOptions matches their order in ice.lgf.
                            for (int p = 0; p < pCol.Count; ++p) languages[p + 1] = pCol[p];
                        }
                    }
                }
                // Closing releases the decrypted data. Each collection has already copied its
                // texts into its own Item arrays and keeps no reference to the stream.
                ms.Close();
            }
        }

        /// <summary>
        /// Selects a language by exact, case-sensitive name, and an unknown name selects the
        /// default collection. Returns true only when the current collection actually changes.
        /// Asking for an unknown name while the default is already current returns false.
        /// </summary>
        public static bool LoadLanguage(string name)
        {
            // Starting from the default means any name not found, including null, falls back to
            // it.
            Collection nc = defaultCollection;
            // With no file languages, only the default can be selected, so this returns true only
            // when the current collection was set elsewhere to something else.
            if (languages != null)
            {
                for (int l = 0; l < languages.Length; ++l)
                {
                    // String == is ordinal and case-sensitive, so "english" does not match
                    // "English".
                    if (languages[l].LanguageName == name)
                    {
                        nc = languages[l];
                        break;
                    }
                }
            }
            // nc is null only when Initialize has never run. Comparing references means
            // reselecting the current language returns false and changes nothing.
            if (nc != null && nc != currentCollection)
            {
                // Only the reference changes. A true return is the one sign that lookups now
                // return different text.
                currentCollection = nc;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the current collection directly and leaves defaultCollection and languages
        /// untouched. With null, the collection lookups return designTxt and enum lookups fall back
        /// to captions.
        /// </summary>
        public static void Initialize(Collection collection) { currentCollection = collection; }

        /// <summary>
        /// Walks up the parent chain to the nearest Desktop.DeskContent. A control outside one
        /// gives no application, and so the Generic context.
        /// </summary>
        private static IDeviceApplication _getApplication(Control ctrl)
        {
            while (ctrl != null)
            {
                // The nearest DeskContent wins. A control inside a DeskContent nested in another
                // one uses the inner one's DeviceApp.
                if (ctrl is Desktop.DeskContent) break;
                ctrl = ctrl.Parent;
            }
            // If the walk passes the top of the chain, ctrl is null and no application is
            // returned.
            return ctrl != null ? ((Desktop.DeskContent)ctrl).DeviceApp : null;
        }

        /// <summary>
        /// The context is carried over by its number, not its name, so the application's context
        /// numbering must line up with DeviceContext. A null application gives Generic.
        /// </summary>
        private static DeviceContext _getContext(IDeviceApplication iApp) { return iApp != null ? (DeviceContext)((int)iApp.Context) : DeviceContext.Generic; }
        
        /// <summary>
        /// Entries are positional. The index here is the number callers pass to Name and Desc, the
        /// number Name(SectionCode) uses, and the slot each translated item is read into by
        /// Collection.Load. New entries go only at the end. Inserting or removing one shifts every
        /// later index and misaligns both the callers and any saved translation. Entries built from
        /// a single text fill only the first slot, so other contexts reach that text through the
        /// Generic fallback in Item.Text and Item.Desc.
        /// </summary>
        private static Item[] defaultEntries =
        {
            /*0*/ new Item("Variable", "Item of information used or calculated by the device"),
            /*1*/ new Item("IO Name", "User defined text associated with the IO channel"),
            /*2*/ new Item("Zero", "Based on the range of an IO channel this is the value considered to be the lowest of the input range"),
            /*3*/ new Item("Span", "Based on the range of an IO channel this is the value considered to be the highest of the input range"),
            /*4*/ new Item("Factory Zero", "Based on the range of an IO channel this is the value considered to be the lowest of the output range"),
            /*5*/ new Item("Factory Span", "Based on the range of an IO channel this is the value considered to be the highest of the output range"),
            /*6*/ new Item("Output Mode", "How an output is managed: Diabled, Control (uninterrupted) or Signal where Bypass or Alarm can override output value"),
            /*7*/ new Item("Input Value", "Basic Output handler's input value"),
            /*8*/ new Item("Output Value", "Basic Output handler's output value"),
            /*9*/ new Item("Active State", "Open/Closed or On/Off options indicating which state should be considered as active"),
            /*10*/ new Item("Active State Action", "For discrete inputs; can specifiy an action to take when active"),
            /*11*/ new Item("Activation", "A specific system event used to invoke an action with filtering options"),
            /*12*/ new Item("Reset", "A specific system event used to reset a trending period"),
            /*13*/ new Item("Current Value", "Current value of a variable within a system"), 
            /*14*/ new Item("Minimum Value", "Minimun recorded value over a specified period of time"),
            /*15*/ new Item("Minimum Value Time", "Time of the minimun recorded value"),
            /*16*/ new Item("Maximum Value", "Maximun recorded value over a specified period of time"),
            /*17*/ new Item("Maximum Value Time", "Time of the maximun recorded value"),
            /*18*/ new Item("Accumulated Value", "Total of all sampled values over a specified period of time"),
            /*19*/ new Item("Sample Count", "Total # of samples taken over a specified period of time"),
            /*20*/ new Item("Average Value", "Total value / total sample count"),
            /*21*/ new Item("Name", "Brief name associated with a component"),
            /*22*/ new Item("Description", "Long name associated with a component"),
            /*23*/ new Item("Archive Name", "Name associated with an archive"),
            /*24*/ new Item("Rollover Count", "Total # of records saved in an archive before it overwrites the beginning"),
            /*25*/ new Item("Consumed Area", "Total # of bytes that an archive will occupy"),
            /*26*/ new Item("Activation", "A set of events used to invoke the system to create a new record in an archive"),
            /*27*/ new Item("Items", "The set of items that will be stored in each record of an archive"),
            /*28*/ new Item("Event Class", "Classification of a system event"),
            /*29*/ new Item("Stream", "Stream that, when selected from the keypad, will trigger this event"),
            /*30*/ new Item("Discrete Input #", "Index of the discrete Input (1-xx) that when matching the appropriate state triggers this event"),
            /*31*/ new Item("State", "Current state of the DI to match that will trigger this event"),
            /*32*/ new Item("Discrete Output #", "Index of the Discrete Output (1-xx) that when matching the appropriate state triggers this event"),
            /*33*/ new Item("State", "Current state of the DO to match that will trigger this event"),
            /*34*/ new Item("Alarm ID", "Alarm that; when state is matched will trigger this event"),
            /*35*/ new Item("State", "State of alarm or latch condition that will trigger this event"),
            /*36*/ new Item("Mode", "Monitoring mode used to combine latching and state information"),
            /*37*/ new Item("Interval", "Type of Timer interval to monitor"),
            /*38*/ new Item("Month", "Annual Events can only be scheduled for January"),
            /*39*/ new Item("Day", "This is the selected day of the month to trigger the event"),
            /*40*/ new Item("Hour (24 Hrs)", "This is the selected hour of the day to trigger the event"),
            /*41*/ new Item("Minute", "This is the minute of the hour to trigger the event"),
            /*42*/ new Item("Day", "This is the selected day of the month or week to trigger the event"),
            /*43*/ new Item("Caption", "Brief description or units displayed when this item is viewed"),
            /*44*/ new Item("Variable", "Variable with it's value displayed when this item is viewed"),
            /*45*/ new Item("Name", "Short Name for the collection of constants.  This will appear in the Column caption of data tables"),
            /*46*/ new Item("Description", "Descriptive information on the collection of constants. It will appear as 'Hint' text when the Mouse hovers over the Column caption of data tables"),
            /*47*/ new Item("Constants", "Factors applied to component concentrations prior to being included in the mixing function"),
            /*48*/ new Item("Elapsed Time", "Elapsed # of seconds in the current analysis"),
            /*49*/ new Item("Cycle Time", "Total seconds required for a single analysis"),
            /*50*/ new Item("State", "Current operational state of the analytical machine"),
            /*51*/ new Item("Online Stream", "Stream currently being analyzed by the device"),
            /*52*/ new Item("Online Stream Event", "Event type that triggered the current stream"),
            /*53*/ new Item("Online Stream Total Runs", "Total # of runs that will be executed byt the current stream"),
            /*54*/ new Item("Online Stream Run Index", "Number within totals run count that is currently being analyzed"),
            /*55*/ new Item("Online Cal. Table", "Calibration table associated with the current srream"),
            /*56*/ new Item("Purging Stream", "Stream currently sweeping the sample loop"),
            /*57*/ new Item("Remaining Purge Time", "# of seconds required before the stream can be analyzed"),
            /*58*/ new Item("Halt Reqested", "A halt command has been sent to the device and is now pending"),
            /*59*/ new Item("Halted", "The analyzer is currently halted"),
            /*60*/ new Item("Cal. Active", "Current stream being analyzed is a calibration stream"),
            /*61*/ new Item("Purging Next", "The device has switched in the next stream to purge the sample loop"),
            /*62*/ new Item("Timestamp", "Total # of seconds since Jan. 1, 2000"),
            /*63*/ new Item("Time", "Time information as HHMMSS"),
            /*64*/ new Item("Date", "Date information as DDMMYY"),
            /*65*/ new Item("Date US", "Date information as MMDDYY"),
            /*66*/ new Item("Discrete Inputs"),
            /*67*/ new Item("Discrete Outputs"),
            /*68*/ new Item("Latched Alarm"),
            /*69*/ new Item("Alarm"),
            /*70*/ new Item("Event Flags"),
            /*71*/ new Item("Board Temp. F", "Approximate ambient temperature (Deg. Farenheit) within the device enclosure"),
            /*72*/ new Item("Board Temp. C", "Approximate ambient temperature (Deg. Celcius) within the device enclosure"),
            /*73*/ new Item("Stream Queue", "Set of currently queued streams"),
            /*74*/ new Item("Stream Command", "Commands used to control stream actions"),
            /*75*/ new Item("Analog Input"),
            /*76*/ new Item("Analog Output"),
            /*77*/ new Item("Frequency Input"),
            /*78*/ new Item("Frequency Output"),
            /*79*/ new Item("Activation", "System event causing this calculation to execute"),
            /*80*/ new Item("Binary Operation", "Defines the binary operation for combining Variable #1 and #2"),
            /*81*/ new Item("Variable #1", "Primary processing variable supplies the initial input value to the block"),
            /*82*/ new Item("Variable #1 Pre-Op #1", "Optional Unary operation on primary input value"),
            /*83*/ new Item("Variable #1 Pre-Op #2", "Optional Unary operation on primary input value"),
            /*84*/ new Item("Variable #1 Pre-Op #3", "Optional Unary operation on primary input value"),
            /*85*/ new Item("Variable #1 Pre-Op #4", "Optional Unary operation on primary input value"),
            /*86*/ new Item("Variable #2", "Optional secondary processing variable to supply argument for the binary processing calculation"),
            /*87*/ new Item("Variable #2 Pre-Op #1", "Optional Unary operation on secondary input value"),
            /*88*/ new Item("Variable #2 Pre-Op #2", "Optional Unary operation on secondary input value"),
            /*89*/ new Item("Variable #2 Pre-Op #3", "Optional Unary operation on secondary input value"),
            /*90*/ new Item("Variable #2 Pre-Op #4", "Optional Unary operation on secondary input value"),
            /*91*/ new Item("Polynomial Constant (k)", "k + A*x + B*x^2 + C*x^3 + D*x^4"),
            /*92*/ new Item("Polynomial A*x"),
            /*93*/ new Item("Polynomial B*x^2"), 
            /*94*/ new Item("Polynomial C*x^3"), 
            /*95*/ new Item("Polynomial D*x^4"), 
            /*96*/ new Item("Setpoint", "Target value for the controlled process"), 
            /*97*/ new Item("Proportion", "Proportional band gain used to amplify the error"), 
            /*98*/ new Item("Integral", "Gain applied to the integral error"), 
            /*99*/ new Item("Derivative"), 
            /*100*/ new Item("Windup Limit", "Prevents integral from over-riding the output during process upsets"),
            /*101*/ new Item("Primary Input"),
            /*102*/ new Item("Primary Stage 1", "Result from Priamry input executed against pre-processors"),
            /*103*/ new Item("Primary Stage 2", "Result from main calculation block"),
            /*104*/ new Item("Secondary Input"),
            /*105*/ new Item("Secondary Stage 1", "Result from Secondary input executed against pre-processors"),
            /*106*/ new Item("Final Output", "Result from final stage of processing"),
            /*107*/ new Item("Derivative Error"), 
            /*108*/ new Item("Integral Error"), 
            /*109*/ new Item("Calibration Gas", "Component value of gas used to calibrate the device"), 
            /*110*/ new Item("Previous Factor", "Correction factor used prior to the calibration"), 
            /*111*/ new Item("Previous Retention Time", "Retention Time used prior to the calibration"), 
            /*112*/ new Item("New Factor", "Correction factor used after the calibration"), 
            /*113*/ new Item("New Retention Time", "Retention Time used after the calibration"), 
            /*114*/ new Item("Halt Timeout (Sec)", "# of seconds after a halt condition occurs the analyzer will wait to resume standard stream processing"), 
            /*115*/ new Item("Halt Events", "Events related to triggering a halt condition"), 
            /*116*/ new Item("Bypass Timeout (Sec)", "# of seconds after a bypass condition occurs the analyzer will wait before automatically clearing the condition"), 
            /*117*/ new Item("Bypass Events", "Events related to triggering a bypass condition"),
            /*118*/ new Item(DeviceContext.H2S, "Cal. Gas", "", DeviceContext.GasChromatograph, "Cal. Gas (Mole %)", ""), 
            /*119*/ new Item("Zero Gas Value"),
            /*120*/ new Item(DeviceContext.H2S, "Gain Factor", "Scaling applied to DvDt", DeviceContext.GasChromatograph, "Response Factor", "Scaling applied to peak area"), 
            /*121*/ new Item(DeviceContext.H2S, "Gain Factor Deviation (%)", "Deviation Limit on Cal.", DeviceContext.GasChromatograph, "Response Factor Deviation (%)", "Deviation Limit on Cal."), 
            /*122*/ new Item(DeviceContext.H2S, "Offset (Units)", "Can be used to offset the calculated value", DeviceContext.GasChromatograph, "Response Offset", ""), 
            /*123*/ new Item(DeviceContext.H2S, "Offset Deviation", "", DeviceContext.GasChromatograph, "Response Offset Deviation", ""), 
            /*124*/ new Item("Lo-detect Limit", "Definses a lower limit for the value where it is set to 0.0"), 
            /*125*/ new Item("Retention Time", "The time which a compenent is 'retained' in the column of a GC"), 
            /*126*/ new Item("Retention Time Deviation"), 
            /*127*/ new Item("Fractional Usage", "For splitting composite component peaks into fractional concentrations"), 
            /*128*/ new Item("Max. Tail Width"), 
            /*129*/ new Item("Fixed RF Option"), 
            /*130*/ new Item("Integration Method", "Determines how peak information is evaluated"), 
            /*131*/ new Item("RT Update", "Determines how retention time is updated"), 
            /*132*/ new Item("Baseline Removal", "Determines how the basline removal method is executed"), 
            /*133*/ new Item("Latch", "Indicates that the alarm should latch when set"), 
            /*134*/ new Item("Sense Mode", "Determines if the Process Value is checked for values above or below setpoint"), 
            /*135*/ new Item("Setpoint", "The value compared to a Process Value used to determine if an alarm state is active"), 
            /*136*/ new Item("Deadband", "The value by which a Process Value must recover (low or high) before an alarm state will be cleared"), 
            /*137*/ new Item("Label", "A brief description of the meaning of this alarm"), 
            /*138*/ new Item("Output Controls", "Outputs activated when in Alarm State"),
            /*139*/ new Item("Name", "User defined name of calculation result, for reference purposes only"),
            /*140*/ new Item("Variable #1", "Calculated or fixed value serving as input to the primary processing methods"),
            /*141*/ new Item("Valve #3", "Set Valve #3 to active state"),
            /*142*/ new Item("Valve #4", "Set Valve #4 to active state"),
            /*143*/ new Item("Solenoid #1", "Set Solenoid #1 to active state"),
            /*144*/ new Item("Solenoid #2", "Set Solenoid #2 to active state"),
            /*145*/ new Item("Solenoid #3", "Set Solenoid #3 to active state"),
            /*146*/ new Item("Solenoid #4", "Set Solenoid #4 to active state"),
            /*147*/ new Item("Relay #1", "Set Relay #1 to active state"),
            /*148*/ new Item("Relay #2", "Set Relay #2 to active state"),
            /*149*/ new Item("Relay #3", "Set Relay #3 to active state"),
            /*150*/ new Item("Relay #4", "Set Relay #4 to active state"),
            /*151*/ new Item("Virtual Output #01", "Set Virtual Output #1 active"),
            /*152*/ new Item("Virtual Output #02", "Set Virtual Output #2 active"),
            /*153*/ new Item("Virtual Output #03", "Set Virtual Output #3 active"),
            /*154*/ new Item("Virtual Output #04", "Set Virtual Output #4 active"),
            /*155*/ new Item("Virtual Output #05", "Set Virtual Output #5 active"),
            /*156*/ new Item("Virtual Output #06", "Set Virtual Output #6 active"),
            /*157*/ new Item("Virtual Output #07", "Set Virtual Output #7 active"),
            /*158*/ new Item("Virtual Output #08", "Set Virtual Output #8 active"),
            /*159*/ new Item("AO #1 Effect", "Force Analog Output #1 if in alarm state"),
            /*160*/ new Item("AO #2 Effect", "Force Analog Output #2 if in alarm state"),
            /*161*/ new Item("Bypass LED", "Set ''Bypass'' Led on"),
            /*162*/ new Item("Alarm 1 LED", "Set ''Alm 1'' Led on"),
            /*163*/ new Item("Alarm 2 LED", "Set ''Alm 2'' Led on"),
            /*164*/ new Item("Fault LED", "Set ''Fault'' Led on"),
            /*165*/ new Item("Stream 1 LED", "Set ''Stream 1'' Led on"),
            /*166*/ new Item("Stream 2 LED", "Set ''Stream 2'' Led on"),
            /*167*/ new Item("Stream 3 LED", "Set ''Stream 3'' Led on"),
            /*168*/ new Item("Stream 4 LED", "Set ''Stream 4'' Led on"),
            /*169*/ new Item("Block Type", "Specifies a process block that operates on the primary input variable"),
            /*170*/ new Item("Component", "Component within component table where the properties are located"),
            /*171*/ new Item("Start Time", "Analysis time of the start of a peak"),                
            /*172*/ new Item("Start Value", "Signal reading when the peak started"),
            /*173*/ new Item("Stop Time", "Analysis time of the end of the peak"),			
            /*174*/ new Item("Stop Value", "Signal reading when the peak ended"),
            /*175*/ new Item("Raw Height"),			
            /*176*/ new Item("Raw Area", "Integraed area of the peak"),
            /*177*/ new Item("Concentration", "Component concentration with the stream of gas or liquid"),
            /*178*/ new Item("Stream Name", "User defined text for identification purposes only"),
            /*179*/ new Item("Purge Time", "# of seconds a stream must sweep the sample loop before the analysis will start"),
            /*180*/ new Item("Table", "Calibration table this stream gets its components from"),
            /*181*/ new Item("Stream Type", "Classification used to evaluate priority and calibration table access"),
            /*182*/ new Item("Purge Outputs", "Discrete outputs activated while a stream is purging the sample loop"),
            /*183*/ new Item("Telemetry", "Discrete outputs activated while a stream is being analyzed"),
            /*184*/ new Item("Component Assn.", "Components associated with the current stream"),
            /*185*/ new Item("Activation", "System event(s) that will trigger analysis of this stream"),
            /*186*/ new Item("Valid Run Count", "Specific only to a calibration stream, specifies: of total runs, # of final runs to consider valid"),
            /*187*/ new Item("Constant Tables", "Indicates which constants tables are used for stream calculations"),
            /*188*/ new Item("Cal. Table ID", "ID (0-1) of the table used for component evaluation during an analysis"),
            /*189*/ new Item("Stream ID", "ID of the stream online during the analysis"),
            /*190*/ new Item("Run Total", "Total # of runs pending for the stream on analysis"),
            /*191*/ new Item("Run Index", "Index of the run specific to a current analysis"),
            /*192*/ new Item("Start Timestamp", "Start time of the analysis"),
            /*193*/ new Item("Cycle Time", "Total # of seconds required for the current analysis"),
            /*194*/ new Item("Total Peaks", "Total # of peaks being evaluated during the analysis"),
            /*195*/ new Item("Normalization", "Indicates if normalization was used during a specific analysis"),
            /*196*/ new Item("Peaks", "List of peaks discovered during the analysis"),
            /*197*/ new Item("Long Tape Run (Sec)", "# of seconds to execute a long tape run"),
            /*198*/ new Item("Min. Analysis Time (Sec)", "Minimum # of seconds before the analysis restarts"),
            /*199*/ new Item("Stream Purge", "# of seconds to wait for a stream purge"),
            /*200*/ new Item("Std. Tape Length (Ft)", "# of Feet of tape typically used for this device"),
            /*201*/ new Item("Delta mV on RRA (mV)", "mV. change prior to starting a standard analysis"),
            /*202*/ new Item("PWM Setting", "Adjust output to the oven heater"),
            /*203*/ new Item("Max. Analysis Time (Sec)", "Maximum # seconds to allow an analysis to run"),
            /*204*/ new Item("RRA Diminish (Sec)", "# of seconds over which to degrade the secondary RRA constant to 1"), 
            /*205*/ new Item("RRA Diminish (Constant)", "Value degraded over time and added to secondary RRA output"), 
            /*206*/ new Item("Base Pressure", "Constant used to create a base pressure correction factor"), 
            /*207*/ new Item("AI #2 Scaling", "Polynomial curve applied to value from AI #2 used to compensate reading"), 
            /*208*/ new Item("Configuration Error", "Device Type not compatible with configuration"),
            /*209*/ new Item("Cal. Table", "Indicates which Calibration Table(s) to associate with"),
            /*210*/ new Item("Components", "Component concentrations used in calculations selected for this stream"),
            /*211*/ new Item("Properties", "Total of all the stream specific conentrations with physical properties applied"),
            /*212*/ new Item("Address", "Address to use when reporting as a Modbus slave device"),
            /*213*/ new Item("Protocol", "Modbus varient used to format protocol information"),
            /*214*/ new Item("Display Setup", "Add display item by dragging a variable on to this page"),

            /*215*/ new Item("Application", "Application specific setup paramaters"),
            /*216*/ new Item("Analog Inputs", "Analog Input setup parameters"),
            /*217*/ new Item("Analog Outputs", "Analog Output setup parameters"),
            /*218*/ new Item("Discrete Inputs", "Discrete Input setup parameters"),
            /*219*/ new Item("Discrete Outputs", "Discrete Output setup parameters"),
            /*220*/ new Item("Frequency Inputs", "Frequency Input setup parameters"),
            /*221*/ new Item("Frequency Outputs", "Frequency Output setup parameters"),
            /*222*/ new Item("System Events", "A set of monitored system events used to trigger global actions"),
            /*223*/ new Item("Communications", "A list of Communications options and associated variables"),
            /*224*/ new Item("Display", "A list Display options"),
            /*225*/ new Item("Alarms", "A list of optional alarms and associated setup parameters"),
            /*226*/ new Item("Periodic Sampling", "A list of optional periodic samples for items within the system"),
            /*227*/ new Item("Archives", "Arhive setup and scheduling parameters"),
            /*228*/ new Item("Calculations", "An optional set of calculation blocks used to process and convert system data"),
            /*229*/ new Item("Components", "Component specific definitions"),
            /*230*/ new Item("Settings", "Standardized halt, bypass and alarm acknowledge parameters"),
            /*231*/ new Item("Factory Calibration", "Factory set - component specific calibration information"),
            /*232*/ new Item("Timed Events", "A list of execution commands performed during an analysis cycle"),
            /*233*/ new Item("Physical Properties", "A set of constants applied to components for generating specific values for a stream"),
            /*234*/ new Item("Streams", "Setup parameters for streams"),
            /*235*/ new Item("Calibration", "Component specific calibration information"),
            /*236*/ new Item("Dashboard", "Calculated set of information common to the analyzer and it's application"),
            /*237*/ new Item("Periodic Sampling", "This presents current values for periodic sampling information"),
            /*238*/ new Item("Calculations", "Current values for a calculation block"),
            /*239*/ new Item("Streams", "Resulting stream information"),
            /*240*/ new Item("Archives", "A list of archived data specific to the archive setup"),
            /*241*/ new Item("Analysis", "A list of analysis information stored after each complete analysis cycle"),
            /*242*/ new Item("Calibration Result", "A list of results for successive calibrations"),
            /*243*/ new Item("Alarms", "A list of historic alarm information"),
            /*244*/ new Item("Invalid", "Response to unknown or unmanaged items within the system"),
            /*245*/ new Item("Component Info.", "Component record from a calibration table"),
            /*246*/ new Item("Minute", "Used for description of Scheduled events"),
            /*247*/ new Item("Returns to", "Used to describe a situation where a discrete value changes to a specified state"),
            /*248*/ new Item("Event Class", "Analysis Event classification"),
            /*249*/ new Item("Analysis Time", "The # of elapsed seconds within the analysis when an event is to occur"),
            /*250*/ new Item("Analysis Report"),
            /*251*/ new Item("Calibration Table", "List of components and associated settings"),
            /*252*/ new Item("Raw Data Report"),
            /*253*/ new Item("Reset", "Specifies a value away from setpoint where an alarm will reset"), 
            /*254*/ new Item("Event Code", "A series of event flags that caused a specific action"), 
            /*255*/ new Item("Setup", "Identifies items used to setup the devices runtime operations"), 
            /*256*/ new Item("Result", "Identifies items that are calculated by the device based on the runtime setup"), 
            /*257*/ new Item("Run Stream Sequence", "Displayed on diagnostics screens as part of the stream controls"), 
            /*258*/ new Item("Reset Stream Sequence", "Displayed on diagnostics screens as part of the stream controls"), 
            /*259*/ new Item("Abort Current Stream", "Immediately removes current stream from analysis process"), 
            /*260*/ new Item("Abort Analysis", "Displayed on diagnostics screens as part of the stream controls"), 
            /*261*/ new Item("Halt", "Displayed on diagnostics screens as part of the stream controls"), 
            /*262*/ new Item("Clear Latches", "Displayed on diagnostics screens and allows the user to reset latched alarm data"), 
            /*263*/ new Item("Continuous", "Text applied to a stream button to indicate the operation of the checkbox in the lower left corner"), 
            /*264*/ new Item("Board Temp.", "Title for item used to display the board temperature on a diagnostics screen"), 
            /*265*/ new Item("De-Energized", "Word shown on diagnotics controls to indicate a discrete value is in the non-active state"), 
            /*266*/ new Item("Energized", "Word shown on diagnotics controls to indicate a discrete value is in the active state"), 
            /*267*/ new Item("Component Anchor", "Ties a component from the Pivot table to a component universally recognized by the software"), 
            /*268*/ new Item("Constants Anchor", "Ties a constants table to a specific type of known constants within the software"), 
            /*269*/ new Item("Std. Temperature", "Temperature at which Enthalpy base factors are calculated"), 
            /*270*/ new Item("Base Temperature", "Temperature at which the AGA/ISO paramters are calculated"), 
            /*271*/ new Item("Base Pressure", "Pressure at which the AGA/ISO paramters are calculated"), 
            /*272*/ new Item("Calc. Type", "Indicates the type and base uints to be used for the results of the AGA5 calculations"), 
            /*273*/ new Item("Update Properties", "Pressing the button will request the software to recalculate and update properties tables"), 
            /*274*/ new Item("C6+ Split (Anchor to Hexane)", "Fractions applied the the C6+ (Hexane) component of an analysis. Set 0 to disable"), 
            /*275*/ new Item("Hexane Split", "Fraction of C6+ to use as Hexane"), 
            /*276*/ new Item("Heptane Split", "Fraction of C6+ to use as Heptane"), 
            /*277*/ new Item("Octane Split", "Fraction of C6+ to use as Octane"), 
            /*278*/ new Item("Nonane Split", "Fraction of C6+ to use as Nonane"), 
            /*279*/ new Item("Decane Split", "Fraction of C6+ to use as Decane"), 
            /*280*/ new Item("Run", "Instructs the analyzer to cancel halt mode"), 
            /*281*/ new Item("Archive Key Editor", "Dialog used to create keys for accessing archvie information"), 
            /*282*/ new Item("Offset from latest record", "# of previous records to skip before getting selected value"),
            /*283*/ new Item("Add Key(s)", "Instructs the Archive Key Editor to add a key to the selected window"), 

            /*284*/ new Item("HCDP Press.", "Hydrocarbon Dew Point base pressure"),
            /*285*/ new Item("HCDP Calc. Method", "Equation Of State used to calculate Hydrocarbon Dew Point"),
            /*286*/ new Item("Z Base", "Compressibility at base conditions (Pressure & Temperature)"),
            /*287*/ new Item("Ideal Rel. Dens.", "Ideal Gas Relative density"),
            /*288*/ new Item("Real Rel. Dens.", "Real Gas Relative density"),
            /*289*/ new Item("Gross (High) HV", "Gross heating value at base conditions (Pressure & Temperature)"),
            /*290*/ new Item("Net (Low) HV", "Net heating value at base conditions (Pressure & Temperature)"),
            /*291*/ new Item("Wobbe", "Wobbe Number"),
            /*292*/ new Item("Mon1 Linear Result", "MON1 Linear Method Result"),
            /*293*/ new Item("Mon1 Methane #", "MON1 Methane Number"),
            /*294*/ new Item("Mon2 CARB Result", "MON2 CARB Method Result"),
            /*295*/ new Item("Mon2 Methane #", "MON2 Methane Number"),
            /*296*/ new Item("GPM", "Gallons per Mole"),
            /*297*/ new Item("HCDP", "Hydrocarbon Dew Point temperature at defined pressure"),
            /*298*/ new Item("Total Un-Normalized Mole %", "Total un-normalized mole % from analysis data"),

            /*299*/ new Item("Alarm Results", "Description for Alarm Archvies"),
            /*300*/ new Item("Description", "Column text for the archive reader indicating the variable that the alarm record was created for"),
            /*301*/ new Item("Trigger", "Column text for the archive reader indicating the condition that the alarm record was created for"),
            /*302*/ new Item("Value", "Column text for the archive reader indicating the value of the variable when the log was created"),
            /*303*/ new Item("Set", "Describes the alarm record causing event for when the alarm is triggered"),
            /*304*/ new Item("Clear", "Describes the alarm record causing event for when the alarm is cleared"),
            /*305*/ new Item("Current Value Timestamp", "Time at which the current value was recorded"),
            /*306*/ new Item("Pass/Fail Flag", "Calibration Pass/Fail (1=Fail) flag for the calibration result"),
            /*307*/ new Item("Error Reading Device", "Communications had an issue reading the device"),
            /*308*/ new Item("Communications Failed", "Message used to indicate failure of communications during a read/write phase"),
            /*309*/ new Item("Configuration Issue", "On-line device cannot accept configuration. Do you wish to import this file and make it compatible?"),
            /*310*/ new Item("Report Range", "Used to determine % of full scale deviation on calibration reports"),
            /*311*/ new Item("Z Air At base T,P", "Compressibility of Air at Temp. and Press. base conditions"),
            /*312*/ new Item("Ideal Molar Vol. @ base T,P", "Ideal Molar Volume at Temp and Press. base conditions"),
            
            /*313*/ new Item("Configuration", "Options available for setting the runtime behavior of a device"),
            /*314*/ new Item("Reports", "Interface to standard reporting options for the device"),
            /*315*/ new Item("Operations", "Windows into the runtime operations of the device"),
            /*316*/ new Item("Dashboard", "A window of controls specific to the analyzer"),
            /*317*/ new Item("Input Trends", "A charting window showing runtime data produced by the analyzer"),
            /*318*/ new Item("Diagnostics", "Set of controls allowing the user to validate specific operations of the device"),
            /*319*/ new Item("Calibration", "Calibration reports"),
            /*320*/ new Item("Analysis", "Analysis Reports"),
            /*321*/ new Item("Raw Data", "Raw Data Reports"),
            /*322*/ new Item("Archives", "Archive Reports"),
            /*323*/ new Item("Calculation Module", "Module tracking a value and performing math operations to create a resultant value"),
            /*324*/ new Item("Periodic Sample", "Provides a periodic sample for a tracked items within the system"),
            /*325*/ new Item("Archive", "Set of parameters used to periodically record data from the system"),
            /*326*/ new Item("Display Item", "Parameters used to track and show a system value with an associated caption"),
            /*327*/ new Item("Stream Result", "Set of values showing all analytical results for a stream"),
            /*328*/ new Item("Calculation Module Result", "Set of values showing all calculated results for a tracked value"),
            /*329*/ new Item("Halt", "# of seconds remaining before a halt condition elapses"),
            /*330*/ new Item("Bypass", "# of seconds remaining before a bypass condition elapses"),

            /*331*/ new Item("Analysis RRA", "Current Rapid Response Algorithm value"),
            /*332*/ new Item("DVDT", "Last known DVDT value"),
            /*333*/ new Item("Value @ Zero", "ADC reading from the Zeroing algorithm"),
            /*334*/ new Item("Value @ Start", "ADC reading taken at the beginning of the analysis"),
            /*335*/ new Item("Value @ End", "ADC reading taken at the end of the analysis"),
            /*336*/ new Item("Time - Start", "Seconds the RRA ran and the start of the analysis"),
            /*337*/ new Item("Time - End", "Total seconds required for the last analysis"),
            /*338*/ new Item("RRA", "RRA compensation info."),
            /*339*/ new Item("Tape - Used", "Total amount of tape used"),
            /*340*/ new Item("Tape - Remaining", "Total of tape remaining"),
            /*341*/ new Item("Est. Days", "Estimated days remaining before tape is used"),
            /*342*/ new Item("Reading", "Column header on H2S controls page for sensor readings at a particular phase of analysis"),
            /*343*/ new Item("Time", "Column header on H2S controls page for analysis time at a particular phase of analysis"),

            /*344*/ new Item("Alarm On Timer", "Time an alarm must be continuously active before system will recognize state"),
            /*345*/ new Item("Units", "Up to 5 characters of unit info. that will be presented on the LCD"),
            /*346*/ new Item("Decimals", "Specifies the # of decimals to display on a floating point value"),
            /*347*/ new Item("Backlite Timeout(Sec)", "# of seconds the backlite stays on after a button press"),
            /*348*/ new Item("Layout Type", "Specifices how the nomal mode display looks"),
            /*349*/ new Item("LED Blink Hz", "Sets a frequency at which LEDs blink when turned on"),
            /*350*/ new Item("Diagnostic", "Diagnostic value placed in lower right corner of the screen"),
            /*351*/ new Item("Menu Timeout(Sec)", "# of idle seconds before main display is shown"),
            /*352*/ new Item("Display Connection", "Determeins the type(s) of display connections to use"),
            /*353*/ new Item("Local", "Enable/disable local display function"),
            /*354*/ new Item("Remote Display", "Enable/disable remote display function"),

            /*355*/ new Item("Analyis Record", "Information related to the resolution of a component value"),
            /*356*/ new Item("Sensor Zero", "Sensor reading when auto-zero value is recorded"),
            /*357*/ new Item("Time Zero", "# of seconds from start of analysis before auto-zero reading is taken"),
            /*358*/ new Item("Sensor Start", "Sensor reading when linear region is entered"),
            /*359*/ new Item("Time Start", "# of seconds from start of analysis before linear region is entered"),
            /*360*/ new Item("Sensor End", "Sensor reading when analysis ends"),
            /*361*/ new Item("Time End", "# of seconds from start of analysis before analysis is terminated"),
            /*362*/ new Item("RRA Average", "Average reading from the Rapid Response Algorithm"),
            /*363*/ new Item("Concentration", "Value calculated for linear region"),
            /*364*/ new Item("Concentrations", "Set of concentrations related to a single analysis"),
            /*365*/ new Item("Min. Reading (mV)", "Lowest mV reading allowed before the tape is moved"),
            /*366*/ new Item("Force Halt on Startup", "Analyzer option to invoke a halt command on startup"),

            /*367*/ new Item("Hydrocarbon Dew Point", "Hydrocarbon Dew Point calculation parameters"),
            /*368*/ new Item("Update Properties", "Write calculated AGA5 property values to the Properties table"),
            /*369*/ new Item("Components", "Runtime settings used to calculate component values from an analysis"),
            /*370*/ new Item("Component Total", "Mole % of all the components in this Calibration Table"),
            /*371*/ new Item("Timed Events", "Set of events executed during the analysis"),
            /*372*/ new Item("Cycle Time", "Total # of seconds to run"),
            /*373*/ new Item("Graphic LCD", "Use the Graphics display output function"),

            /*374*/ new Item("Sensor", "Sensor selection used to determine which of the sensors will feed info. to the processing method"),
            /*375*/ new Item("State", "Processing state of the component"),
            /*376*/ new Item("Motor Start", "Sensor reading prior to moving the tape"),
            /*377*/ new Item("Motor Stop", "Sensor reading at termination of the tape move"),
            /*378*/ new Item("Tape Delta", "Final delta calculation that triggered the stop of the tape movement"),
            /*379*/ new Item("Gain Factor", "Gain used for the component calculations"),
            /*380*/ new Item("Offset", "Offset used for the ocmponent calculation"),
            /*381*/ new Item("Secondary RRA", "RRA calculation from a secondary algorithm"),
            /*382*/ new Item("Long Tape Zero", "Reading taken at the end of a long tape run"),
            /*383*/ new Item("RRA #1", "Standard RRA calculation value"),
            /*384*/ new Item("RRA #2", "Time decimated RRA value"),
            /*385*/ new Item("RRA #3", "Curve fit RRA value"),
            /*386*/ new Item("Component", "Specific molecular constituent in a stream of gas or liquid"),
            /*387*/ new Item("Sensor ID", "Sensor used to track tape during advancement"),
            /*388*/ new Item("Text LCD", "Use the 2 line text display output function"),
            /*389*/ new Item("Undefined", "Currnet slot is unallocated in this configuration"),
            /*390*/ new Item("Device Controls", "A device specific set of control options"),
            /*391*/ new Item("Abort Run", "Causes the analyzer to abort the current analysis"),
            /*392*/ new Item("Abort Runs", "Causes the analyzer to abort all runs on the current stream"),
            /*393*/ new Item("Abort Queue", "Causes the analyzer to remove and then re-load the stream queue"),
            /*394*/ new Item("Acknowledge Alarms", "Acknowleges latched alarms and clears the latches"),
            /*395*/ new Item("Long Tape Run", "Runs the tape on an H2S analyzer for a pre-determiend amount of time"),
            /*396*/ new Item("Future", "Future command options"), 
            /*397*/ new Item("Future", "Future command options"), 
            /*398*/ new Item("Future", "Future command options"), 
            /*399*/ new Item("Stream Commands", "Commands used to manipulate stream functions"), 
            /*400*/ new Item("Start", "Manually inserts a stream into the stream queue"), 
            /*401*/ new Item("Remove", "Removes a stream from the queue"), 
            /*402*/ new Item("Lock", "Locks a stream on Run until removed"), 
            /*403*/ new Item("Future", "Future stream command options"), 
            /*404*/ new Item("Future", "Future stream command options"), 
            /*405*/ new Item("Future", "Future stream command options"), 
            /*406*/ new Item("Future", "Future stream command options"), 
            /*407*/ new Item("Minimum", "Minimum scaling value for a Dial control"), 
            /*408*/ new Item("Maximum", "Maximum scaling value for a Dial control"), 
            /*409*/ new Item("Alarm", "Embedded application created this alarm"), 
            /*410*/ new Item("DI", "Discrete Input created this event"), 
            /*411*/ new Item("Local Display", "Local display created this event"), 
            /*412*/ new Item("Remote Display", "Remote display created this event"), 
            /*413*/ new Item("Modbus Register", "This event was executed by wrting to a modbus register"), 
            /*414*/ new Item("UI", "Mibedor ICE program was used to create this event"), 
            /*415*/ new Item("Timeout", "System timer elapsed to create this event"), 
            /*416*/ new Item("Bypass", "System bypass state modified"), 
            /*417*/ new Item("Alarm Ack", "Discrete input used to acknowledge alarms"), 
            /*418*/ new Item("Modified", "Indicates a display was used to modify the value of a variable"), 
            /*419*/ new Item("Port", "Serial port used to modify a system value"), 
            /*420*/ new Item("TCP/IP", "Networking port"), 
            /*421*/ new Item("Halt", "Analyzer halt state modified"), 
            /*422*/ new Item("Bypass", "Sets or clears the device bypass mode"), 
            /*423*/ new Item("Halt", "Request analyzer to halt following completion of current analysis"), 
            /*424*/ new Item("Bypass Output", "Series of outputs set when the device is in bypass mode"), 
            /*425*/ new Item("Halt Outputs", "Series of outputs set when the device is halted"), 
            /*426*/ new Item("Lockout", "Settings used to engage/disengage lockouts"), 
            /*427*/ new Item("Stream", "Stream targeted by lockout controller"), 
            /*428*/ new Item("Lockout Variable", "Variable monitored for lockout conditions"), 
            /*429*/ new Item("Lockout Limit", "Value at which the lockout condition is met"), 
            /*430*/ new Item("Lockout Evaluation", "Mode dictating how the lockout value is evaluated"), 
            /*431*/ new Item("Unlock Variable", "Variable monitored during lockout to clear lockout condition"), 
            /*432*/ new Item("Unlock Limit", "Value at which the unlock condition is met"), 
            /*433*/ new Item("Unlock Evaluation", "Mode dictating how the unlock value is evaluated"), 
            /*434*/ new Item("Top Button Function", "Operation completed when top display button is pressed"), 

            /*435*/ new Item("Serial Ports", "Setup for serial ports"), 
            /*436*/ new Item("Port Name", "User defined name for the serial port"), 
            /*437*/ new Item("Baud Rate", "# of Bits/second transfered on the physical medium"), 
            /*438*/ new Item("Enabled", "Specifies if the serial port is enabled or not"), 
            /*439*/ new Item("ASCII", "Indicaters if the port will use ASCII fraoming techniques"), 
            /*440*/ new Item("RTU", "Indiccates if the port will use RTU framing techniques"), 
            /*441*/ new Item("Master", "Port is used to master another device"), 
            /*442*/ new Item("Modbus Master", "Read/write external devices via Modbus"), 
            /*443*/ new Item("Name", "User defined text associated with a specific polling sequence"), 
            /*444*/ new Item("Address", "Assigned address of the target device"), 
            /*445*/ new Item("First Register", "Alias of the first register to poll in the device"), 
            /*446*/ new Item("Count", "Total # of registers to request from the device"), 
            /*447*/ new Item("Modbus Register", "Item describing a specific piece of information in a device"), 
            /*448*/ new Item("Name", "User assigned name for a specific piece of information in a device"), 
            /*449*/ new Item("Data Type", "Specific data type associated with this register"), 
            /*450*/ new Item("Alias", "Number code specific to the protocol targeting a specific piece of information in a device"), 
            /*451*/ new Item("Data Options", "List of data types supported by a specific register"), 
            /*452*/ new Item("Add", "Add another poll to the set of Master poll configurations"), 
            /*453*/ new Item("Framing", "Method used for bit transfer and data validation on the port"), 
            /*454*/ new Item("None", "Option is disabled"), 
            /*455*/ new Item("Usage", "A set of options indicating how a specific port is to be used"), 
            /*456*/ new Item("System", "Port use option allows the system to control port functions"), 
            /*457*/ new Item("Application", "Port use option allows only the application to control port functions"), 
            /*458*/ new Item("Application Tx", "Port use option specifies the port is used for Tx only by the application"), 
            /*459*/ new Item("Application Rx", "Port use option specifies the port is used for Rx only by the application"), 
            /*460*/ new Item("Run Poll Sequence", "Remove all locks and run normal poll sequence"), 
            /*461*/ new Item("Reset Poll Sequence", "Dump all sequence information and reload the queue"), 
            /*462*/ new Item("Abort Current Poll", "Abort the current poll and allow the next to operate"), 
            /*463*/ new Item("Halt", "Halt the polling sequence"), 
            /*464*/ new Item("Clear Latches", "Clear all latched alarms"),
            /*465*/ new Item(DeviceContext.GasChromatograph, "Analysis Time", "Elapsed seconds in current analysis", DeviceContext.AnalogExpander, "Poll Time", "Total seeconds since poll was issued"),
            /*466*/ new Item(DeviceContext.GasChromatograph, "Mode", "Current operation mode within the analysis cycle", DeviceContext.AnalogExpander, "State", "State of polling application"),
            /*467*/ new Item(DeviceContext.GasChromatograph, "Stream On Analysis", "Stream currently being analyzed by the device", DeviceContext.AnalogExpander, "Polling...", "Name the current poll"),
            /*468*/ new Item(DeviceContext.GasChromatograph, "Stream Sequence", "Queue of streams waiting to be processed", DeviceContext.AnalogExpander, "Poll Sequence", "Queue of polls waiting to be processed"),
            /*469*/ new Item("Remove Current", "Removes Master Polling configuration currently displayed"), 
            /*470*/ new Item("Total Polls", "Total # of polls issued on a speciic port"), 
            /*471*/ new Item("Good Polls", "Total # of polls that had successful responses"), 
            /*472*/ new Item("Data Errors", "Total # of polls that returned with a checksum problem or the device rejected the poll"), 
            /*473*/ new Item("No Response", "Total # of polls issued without any response"), 
            /*474*/ new Item("Consecutive Fails", "# of times a poll has failed since the last good poll"), 
            /*475*/ new Item("Activation", "One or more system events used to activate the associated control"), 
            /*476*/ new Item("Latch Timeout", "Total # of seconds before the associated control is disabled. 0 means no timeout"), 
            /*477*/ new Item("Output Controls", "Set of outputs that can be activated when a mode is active"), 
            /*478*/ new Item("Halt", "Halt stream switching and anlysis features of the analyzer"), 
            /*479*/ new Item("Bypass", "Bypass alarm outputs and set all analog outputs to 0"), 
            /*480*/ new Item("Acknowledge", "Clear all latched alarms"), 
            /*481*/ new Item("Output Controls", "Set of outputs that can be issued when the associated discrete input is active"), 
            /*482*/ new Item("Sensor Type", "Determines which method is used to process input data"), 
            /*483*/ new Item("System Inputs", "Setup system inputs"), 
            /*484*/ new Item("System Outputs", "Setup system outputs"), 
            /*485*/ new Item("Flex Port", "Serial port configurable for multiple uses"), 
            /*486*/ new Item("Input Channel", "Speifies a channel used to provide data for a calibration component"), 
            /*487*/ new Item("Sample Skip", "Inverleave period for sample smoothing"), 
            /*488*/ new Item("Molar Mass (GPA)", "Molecular Mass"), 
            /*489*/ new Item("Gross BTU", "Gross Heating Value"), 
            /*490*/ new Item("Net BTU", "Net Heating Value"), 
            /*491*/ new Item("Output Setting", "Output channel value used if output is controllabale"), 
            /*492*/ new Item("System IO", "All Input/Output mapping for the system"), 
            /*493*/ new Item("Mole Components", "Set of components linked to the table"), 
            /*494*/ new Item("PPM Reset Inhibit", "Inhibit PPM value reset on H2S Streams when long tape run is initiated"), 
            /*495*/ new Item("Cal. Gas Units", "Units describing the calibration gas values"), 
            /*496*/ new Item("Generate Defaults", "Creates a list of all components recognized by ICE"), 
            /*497*/ new Item("System Operations", "System operational command activation options"), 
            /*498*/ new Item("Max. Poll Timeout", "Max. # of ticks (100 mSec.) to wait for a device to respond"), 
            /*499*/ new Item("Min. Poll Delay", "Min. # of ticks (100 mSec.) between polls to slave devices"), 
            /*500*/ new Item("Configuration Error", "Target device not compatible with configuration"), 
            /*501*/ new Item("Configuration Error", "CRC failure indicates difference between PC and device, config. is not loaded"), 
            /*502*/ new Item("Lock Stream 1 to Primary Sensor", "No stream switching allowed on Primary sensor"), 
            /*503*/ new Item("Pseudo Discrete Input", "User controlled discrete inputs supplied for remote/display control"), 
            /*504*/ new Item("Analysis", "Detailed examination of the constituents of a product stream"), 
            /*505*/ new Item("Execution Slot", "Slot used to run and monitor analysis"), 
            /*506*/ new Item("Unused", "NA"),
            /*507*/ new Item("Timed Events", "Set of timed events executed during the analysis process"),
            /*508*/ new Item("Clear", "Invalidate Lockout/Unlock parameters and invalidates the Lockout operation"),
            /*509*/ new Item("Force Abort", "Immediate abort of analysis(s) based on Lockout engaging"),
            /*510*/ new Item("Normalize", "When checked, stream values are calculated with normalized values as opposed to unnormalized values"),
            /*511*/ new Item("RF Update TS", "Timestamp from last known update of the current response factor"),
            /*512*/ new Item("RO Update TS", "Timestamp from last known update of the current response offset"),
            /*513*/ new Item("RT Update TS", "Timestamp from last known update of the current retention time"),
            /*514*/ new Item("Set Fixed Value", "Brings up editor used to set fixed values in a variable attribute"),
            /*515*/ new Item("Clear", "Removes valid variable attribute from selected slot"),
            /*516*/ new Item("Lockout Logic", "Variables and limits monitored while unlocked, to engage the lockout"),
            /*517*/ new Item("Unlock Logic", "Variables and limits monitored while locked out, to disengage the lockout"),
            /*518*/ new Item("Run", "# of consecutive runs for an analysis when the associated event occurs"),
            /*519*/ new Item("Current Timestamp", "Time of last state change"),
            /*520*/ new Item("Off Timestamp", "Last time the discrete transitioned to Off state"),
            /*521*/ new Item("On Timestamp", "Last time the discrete transitioned to On state"),
            /*522*/ new Item("Transition Count", "Total # of times discrete has changed state"),
            /*523*/ new Item("Elapsed Ticks", "# of ticks discrete has been in current state"),
            /*524*/ new Item("Off Ticks", "# of ticks discrete has remained in Off state"),
            /*525*/ new Item("On Ticks", "# of ticks discrete has remained in On state"),
            /*526*/ new Item("Calculation Logic", "Setup calculations and logic via diagrams"),
            /*527*/ new Item("Abort Queue", "Clear analysis queue and allow reload"),
            /*528*/ new Item("Abort Run", "Request active analysis to abort current run"),
            /*529*/ new Item("Abort All", "Request active analysis to abort all runs"),
            /*530*/ new Item("Initiate", "Manual request to place an analysis in the queue"),
            /*531*/ new Item("Remove", "Removes an analysis from the queue"),
            /*532*/ new Item("Continuous", "Set an analysis to continuous run in manual (High priority) mode"),
            /*533*/ new Item("Analysis Controls", "Set of controls for an individual analysis"),
            /*534*/ new Item("Active Analysis", "Analysis operating in active slot"),
            /*535*/ new Item("Analysis Sequence", "Queue of analyses waiting to be executed"),
            /*536*/ new Item("Sensor", "Sensor effected by the timed event"),
            /*537*/ new Item("Event List", "List of timed events associated with a sensor"),
            /*538*/ new Item("Event Group", "Events logically related to a specific sensor"),
            /*539*/ new Item("Event Set", "Table of events"),
            /*540*/ new Item("Chart", "Collection of trace groups"),
            /*541*/ new Item("Change Log", "List of changes that have been made to the settings in this application"),
            /*542*/ new Item("Newest", "Removes newest analyses from view"),
            /*543*/ new Item("Oldest", "Removes oldest analyses from view"),
            /*544*/ new Item("No Reset", "Periodic sampler will never clear statistics"),
            /*545*/ new Item("Manual Reset", "Periodic sampler reset from screen or telemetry"),
            /*546*/ new Item("Statistics", "Accumulated statistics for a specific stream"),
            /*547*/ new Item("Product Stream", "Settings for a product stream"),
            /*548*/ new Item("Equations (∑)", "Summations and calculations enabled for this stream"),
            /*549*/ new Item("Name", "User defined name for an analysis"),
            /*550*/ new Item("Cal. Components", "Set of calibration table components evaluated during the analysis cycle"),
            /*551*/ new Item("Poll", "Enable/disable polling of port data"),
            /*552*/ new Item("Rx Msgs", "Total # of recieved messages on serial port"),
            /*553*/ new Item("Rx Msgs Fail", "Total # of recieved meesages that failed checksum verification"),
            /*554*/ new Item("Tx Msgs", "Total # of messages sent out on serial port"),
            /*555*/ new Item("AO Scaling", "Analog Output scaling features"),
            /*556*/ new Item("Simulated Input", "Simulation of a value from potential input variable"),
            /*557*/ new Item("PWM Frequency", "Output frequency bracketing duty cycle for the PWM"),
            /*558*/ new Item("Motor Run", "Run stepper motor on IO board"),
            /*559*/ new Item("Motor Damping", "# of tick intervals between motor steps"),
            /*560*/ new Item("Normalized Mole%", "Normalized mole % from analysis data"),
            /*561*/ new Item("Secure Device", "Disable/Enable device security features"),
            /*562*/ new Item("Execute Security Change", "Forces new security setting into connected device"),
            /*563*/ new Item("Active", "Indicates the Discrete Input/Output is currently recognized as active or on by the system"),
            /*564*/ new Item("Inactive", "Indicates the Discrete Input/Output is currently recognized as inactive or off by the system"),
            /*565*/ new Item("Previous", "Analysis is historical by a # of records"),
            /*566*/ new Item("Selected Components", "Components and their associated calibration types used to populate selected stream"),
            /*567*/ new Item("Comma Seperators", "Enable/disable comma separators on the graphic display"),
            /*568*/ new Item("Power Fail", "Power to device was killed"),
            /*569*/ new Item("By Index", "Access archive information by raw indexing parameters"),
            /*570*/ new Item("By Time/Date", "Access archive information by setting Time/Date parameters"),
            /*571*/ new Item("Offset", "# of records to go back in time"),
            /*572*/ new Item("# of Records", "Total # of records (starting from offset) to read from device"),
            /*573*/ new Item("Last Time/Date", "Time/Date of the most recent record to collect"),
            /*574*/ new Item("First Time/Date", "Time/Date of the oldest record to collect"),
            /*575*/ new Item("Virtual Input", "Get or set the state of a virtual boolean input"),
            /*576*/ new Item("Periodic Sample Reset", "One-shot flags used to clear periodic sample information"),
            /*577*/ new Item("System Reset", "Device was reset"),
            /*578*/ new Item("Config. Changed", "UI downloaded a new configuration to the device"),
            /*579*/ new Item("Primary Channel", "Primary analysis channel for analysis operations"),
            /*580*/ new Item("Secondary Channel", "Secondary analysis channel for analysis operations"),
            /*581*/ new Item("Diagnostics Enabled", "Diagnotics mode was enabled in device"),
            /*582*/ new Item("Diagnostics Reset", "Diagnostices mode was diabled and device was reset"),
            /*583*/ new Item("Recover Normal Op.", "H2S device input channel recovered normal operation"),
            /*584*/ new Item("No Tape", "H2S device has determined the input channel is viewing only the trigger slide"),
            /*585*/ new Item("Consecutive Failures", "# of consecutive failures to execute an analysis due to signal issues"),
            /*586*/ new Item("Channel #1 Op. Code", "Current operation code for analog input #1"),
            /*587*/ new Item("Channel #2 Op. Code", "Current operation code for analog input #2"),
            /*588*/ new Item("Burst Timers", "Scheduled events used to activate discrete outputs for a specified period of time"),
            /*589*/ new Item("On Time", "# of seconds the discrete output should stay active"),
            /*590*/ new Item("Pump-Off Timers", "Time limits attached to output controls limiting amount of time in active state.  Time is scaled by difference between setpoint and current value"),
            /*591*/ new Item("K", "K of K + ax + bx² + cx³"),
            /*592*/ new Item("ax", "ax of K + ax + bx² + cx³"),
            /*593*/ new Item("bx²", "bx² of K + ax + bx² + cx³"),
            /*594*/ new Item("cx³", "cx³ of K + ax + bx² + cx³"),
            /*595*/ new Item("Fraction Record", "Base information for creating a redistribution item"),
            /*596*/ new Item("Component Fraction", "Fixed factor or component from device stream used to represent a fraction of the lumped component"),
            /*597*/ new Item("Fraction Scaler", "Optional value (1.0 if not required) used to scale Component Fraction"),
            /*598*/ new Item("Default", "Initial value used for startup purposes only"),
            /*599*/ new Item("Group", "Set of fraction records and variable access used to redistribute component information"),
            /*600*/ new Item("Lumped Component", "Value from device containing a lumped sum component that requires fractional redistribution"),
            /*601*/ new Item("Fraction Activation", "Event indicating when to recalculate the fractional redistribution constants"),
            /*602*/ new Item("Redistribution Activation", "Event indicationg when to run the redistribution calculation"),
            /*603*/ new Item("Records", "Set of records to create a redistribution list"),
            /*604*/ new Item("Fractional Redistribution", "Set of elements used to redistribute components from a lumped sum component"),
            /*605*/ new Item("Split", "Set of paramaters used to redistribute component information"),
            
            /*606*/ new Item("Z Air At Pb Tb", "Z of air at base conditions"),
            /*607*/ new Item("Ideal Gas Molor Volume", "Reference condition for Molar Volume"),
            /*608*/ new Item("Delta H", "Delta H for Liquid Water at base conditions"),
            /*609*/ new Item("HV Water", "Heat of Vaporization of Water"),
            /*610*/ new Item("Gross HV at Base", "Gross HV at base conditions (MJ/m3)"),
            /*611*/ new Item("Net HV at Base", "Net HV at base conditions (MJ/m3)"),
            /*612*/ new Item("Gross BTU at Base", "Gross BTU at base conditions (BTU/ft3)"),
            /*613*/ new Item("Net BTU at Base", "Net BTU at base conditions (BTU/ft3)"),
            /*614*/ new Item("Ideal SG GPA2145", "Ideal Gas Relative Density using GPA2145 standards"),
            /*615*/ new Item("Ideal SG ISO6976", "Ideal Gas Relative Density using ISO6976 standards"),
            /*616*/ new Item("Real SG GPA2145", "Real Gas Relative Density using GPA2145 standards"),
            /*617*/ new Item("Real SG ISO6976", "Real Gas Relative Density using ISO6976 standards"),
            /*618*/ new Item("Wobbe (HV GPA2145)", "Wobbe Index based on HV, using GPA2145 standards"),
            /*619*/ new Item("Wobbe (HV ISO6976)", "Wobbe Index based on HV, using ISO6976 standards"),
            /*620*/ new Item("Wobbe (BTU GPA2145)", "Wobbe Index based on BTU, using GPA2145 standards"),
            /*621*/ new Item("Wobbe (BTU ISO6976)", "Wobbe Index based on BTU, using ISO6976 standards"),
            /*622*/ new Item("Unresolved", "Stream component is unresolved by this analysis"),
            /*623*/ new Item("Component Value (Mole%)", "Component value resolved during analysis process"),
            /*624*/ new Item("Stream Update Time", "Timestamp of last calculation"),

            /*625*/ new Item("Full Scale", "Analog out is full scale if alarm is active"),
            /*626*/ new Item("Below Zero", "Analog out is below zero if alarm is active"),
            /*627*/ new Item("Alarm Off Timer", "Time an alarm must be continuously inactive before system will recognize state"),
            /*628*/ new Item("% Molar Volume", "Molar Volume of each component"),
            /*629*/ new Item("% Molar Mass", "Molar mass of each component"),
            /*630*/ new Item("Stream Results", "Properties calculated for each component based on concentration"),
            /*631*/ new Item("Final Output", "AGA/ISO value calculated at the end of an analysis"),
            /*632*/ new Item("Molar Mass (ISO)", "Molecular Mass"),
            /*633*/ new Item("Ideal SG (GPA)", "Ideal gas relative densitty from GPA tables"),
            /*634*/ new Item("Ideal SG (ISO)", "Ideal gas relative densitty from ISO tables"),
            /*635*/ new Item("Totals", "Property totals for analysis"),
            /*636*/ new Item("Min. Value", "From an array of values, this is the minimum"),
            /*637*/ new Item("Max. Value", "From an array of values, this is the maximum"),
            /*638*/ new Item("Std. Deviation", "Standard Deviation from array of values"),
            /*639*/ new Item("Std. Deviation 1", "Standard Deviation from array of values without outliers"),
            /*640*/ new Item("Results Statistics", "Enable/disable reults statistics"),
            /*641*/ new Item("Component Statistics", "Enable/disable component statistics"),
            /*642*/ new Item("User Controls", "Generic set of variables in control memory, can be used for output control"),
            /*643*/ new Item("Runtime Output", "AGA/ISO values calculated prior to end of analysis"),
            /*644*/ new Item("Liquid Vol %", "Liquid Volume %"),
            /*645*/ new Item("Weight %", "Weight %"),
            /*646*/ new Item("Tape Time", "# of ticks elapsed on unified tape method"),
            
            /*647*/ new Item("User Signature", "User can write any value to this variable and store in an archive"),
            /*648*/ new Item("Channel Abort", "Force abort on analysis executing on a controller channel"),
            /*649*/ new Item("Bypass Input Channel", "Place input channel into bypass mode"),
            /*650*/ new Item("Bypass Application Input", "Place application input into bypass mode"),
            /*651*/ new Item("Sim2251 Table 1", "Component map #1 describing components in 7001-7016 registers for Sim2251 compliance"),
            /*652*/ new Item("Sim2251 Table 2", "Component map #2 describing components in 7017-7032 registers for Sim2251 compliance"),
            /*653*/ new Item("Sim2251 Stream 1", "Flags indicating which streams use Sim2251 Table 1"),
            /*654*/ new Item("Sim2251 Stream 2", "Flags indicating which streams use Sim2251 Table 2"),
            /*655*/ new Item("Sim2251 Component ID", "Code used for Sim2251 component Identification"),
            /*656*/ new Item("Padding Variable", "Generic value always set to 0"),
            /*657*/ new Item("Cal/Analysis Flag", "Sim2251 compliance: Analysis = 1, Calculation = 0"),
            /*658*/ new Item("Un-Norm Mole %", "GC Specific naming for component value"),
            /*659*/ new Item("Cycle Start Month", "Month (1-12) of cycle start"),
            /*660*/ new Item("Cycle Start Day", "Day (1-31) of cycle start month"),
            /*661*/ new Item("Cycle Start Year", "Year (0-99) of cycle start"),
            /*662*/ new Item("Cycle Start Hour", "Hour (0-23) of cycle start"),
            /*663*/ new Item("Cycle Start Minute", "Minute (0-59) of cycle start"),
            /*664*/ new Item("Flags", "Sim2251 flag insert"),
            /*665*/ new Item("Stream 1 Lo Flags", "Lo alarm flags for stream 1"),
            /*666*/ new Item("Do not use ever"),
            /*667*/ new Item("Stream 1 Hi Flags", "Hi alarm flags for stream 1"),
            /*668*/ new Item("Stream 2 Lo Flags", "Lo alarm flags for stream 2"),
            /*669*/ new Item("Stream 2 Hi Flags", "Hi alarm flags for stream 2"),
            /*670*/ new Item("Stream 3 Lo Flags", "Lo alarm flags for stream 3"),
            /*671*/ new Item("Stream 3 Hi Flags", "Hi alarm flags for stream 3"),
            /*672*/ new Item("Stream 4 Lo Flags", "Lo alarm flags for stream 4"),
            /*673*/ new Item("Stream 4 Hi Flags", "Hi alarm flags for stream 4"),
            /*674*/ new Item("Stream 5 Lo Flags", "Lo alarm flags for stream 5"),
            /*675*/ new Item("Stream 5 Hi Flags", "Hi alarm flags for stream 5"),
            /*676*/ new Item("New Data Flag", "Set to 1 at end of analysis"),
            /*677*/ new Item("Cycle Time", "Cycle time in 30th's of a second"),
            /*678*/ new Item("Calibration Cycle Time", "Cycle time in 30th's of a second for a calibration"),
            /*679*/ new Item("Dry BTU", "Dry BTU"),
            /*680*/ new Item("Saturated BTU", "Saturated BTU"),
            /*681*/ new Item("Specific Gravity", "Relatvie Density"),
            /*682*/ new Item("Compressibility", "Compressibilty"),
            /*683*/ new Item("Actual BTU", "BTU"),
            /*684*/ new Item("Last Cal. Actual BTU", "Actual BTU from last calibration"),
            /*685*/ new Item("Last Cal. Dry BTU", "Dry BTU from last calibraiton"),
            /*686*/ new Item("Last Cal. Saturated BTU", "Saturated BTU from last calibraiton"),
            /*687*/ new Item("Last Cal. Wobbe", "Wobbe from last calibraiton"),
            /*688*/ new Item("Last Cal. Specific Gravity", "Relatvie Density"),
            /*689*/ new Item("Last Cal. Compressibility", "Compressibility from last calibraiton"),
            /*690*/ new Item("Last Cal. GPM", "GPM from last calibraiton"),
            /*691*/ new Item("Last Cal. Un-Norm Total", "Total Un-normalized Mole % from last calibraiton "),
            /*692*/ new Item("Sim 2251", "Variables for partial compliance of 2251 standard"),
            /*693*/ new Item("New Data Flag Reset", "Setting this bit clears the 'New Analysis Data' flag in the device"),
            /*694*/ new Item("Blackbox", "Sample and discrete data from last few days"),
            /*695*/ new Item("Analyis Time", "Elapsed Analysis time in 1/30ths of 1 second"),
            /*696*/ new Item("Stream Mask", "Mask of streams associated with Component Table #1"),
            /*697*/ new Item("Cycle Start Month"),
            /*698*/ new Item("Cycle Start Day"),
            /*699*/ new Item("Cycle Start Year"),
            /*700*/ new Item("Cycle Start Hour"),
            /*701*/ new Item("Cycle Start Minute"),
            /*702*/ new Item("Current Month"),
            /*703*/ new Item("Current Day"),
            /*704*/ new Item("Current Year"),
            /*705*/ new Item("Current Hour"),
            /*706*/ new Item("Current Minute"),
            /*707*/ new Item("Current Stream"),
            /*708*/ new Item("Maintenance Log"),
            /*709*/ new Item("Rev. Registers", "Reverse order of registers on Modicon 32 bit entities"),
            /*710*/ new Item("Current Second"),
            /*711*/ new Item("Channel Halt", "Halt execution of analysis on a controller channel"),
            /*712*/ new Item("mV Adjust", "Pre-calc. 'zero' offset for mV reading prior to polynomial"),
            /*713*/ new Item("Trend Data", "Graphic review of analysis trends"),
            // add new ice.lex.txt items here

        };

        /// <summary>
        /// One translatable entry holding a display text and a tooltip per DeviceContext slot. A
        /// null slot falls back to Generic. Being a struct, it must be duplicated with Item(Item),
        /// not plain assignment, when the arrays are to be edited separately.
        /// </summary>
        public struct Item
        {
            /// <summary>
            /// One string per DeviceContext, indexed by (int)ctx. Every constructor except the copy
            /// constructor sizes it to _defContextCount, and the copy constructor takes the
            /// source's length.
            /// </summary>
            private string[] text;
            /// <summary>
            /// Tooltips in the same slot order as text. Any slot may be null, and entries built
            /// from one text have no tooltip in any slot.
            /// </summary>
            private string[] desc;

            /// <summary>
            /// These constructors fill slot 0 only. Other contexts reach that text through the
            /// Generic fallback, which relies on DeviceContext.Generic being 0.
            /// </summary>
            public Item(string txt) { text = new string[_defContextCount]; desc = new string[_defContextCount]; text[0] = txt; desc[0] = null; }
            /// <summary>
            /// The same as the single-text constructor plus a Generic tooltip. this.desc separates
            /// the field from the parameter of the same name.
            /// </summary>
            public Item(string txt, string desc) { text = new string[_defContextCount]; this.desc = new string[_defContextCount]; text[0] = txt; this.desc[0] = desc; }
            /// <summary>
            /// Arrays are sized for this program, and Read copes with a different context count in
            /// the stream.
            /// </summary>
            public Item(Stream stream, int contextCount) { text = new string[_defContextCount]; desc = new string[_defContextCount]; Read(stream, contextCount); }
            /// <summary>
            /// Builds an independent copy. Collections use it so that editing their entries never
            /// changes the static defaultEntries.
            /// </summary>
            public Item(Item item)
            { 
                // The lengths come from the source, so a copy keeps the source's context count
                // even if it differs from this program's.
                text = new string[item.text.Length]; desc = new string[item.desc.Length];
                // Item is a struct that holds array references, so plain assignment would share
                // the source's arrays. Fresh arrays keep later edits to a collection from reaching
                // defaultEntries. Empty strings become null here, so that slot then falls back to
                // Generic instead of returning "".
                for (int i = 0; i < text.Length; ++i) text[i] = string.IsNullOrEmpty(item.text[i]) ? null : new string(item.text[i].ToCharArray());
                // new string(...ToCharArray()) gives a distinct string with the same characters,
                // and the same empty-to-null rule applies to tooltips.
                for (int i = 0; i < desc.Length; ++i) desc[i] = string.IsNullOrEmpty(item.desc[i]) ? null : new string(item.desc[i].ToCharArray());
            }
            public Item(DeviceContext ctx1, string txt1, string desc1, DeviceContext ctx2, string txt2, string desc2)
            {
                // Slots not set below stay null and therefore read the Generic text.
                text = new string[_defContextCount];
                desc = new string[_defContextCount];
                // The chained assignment also makes ctx1's text the Generic text, so every context
                // other than ctx2 falls back to ctx1's wording. For example, entry 118 gives H2S
                // and Generic "Cal. Gas" and GasChromatograph "Cal. Gas (Mole %)". A Moisture
                // context, left null, shows "Cal. Gas".
                text[(int)ctx1] = text[(int)DeviceContext.Generic] = txt1;
                desc[(int)ctx1] = desc[(int)DeviceContext.Generic] = desc1;
                // Written after ctx1 and Generic, so if ctx2 equals either of them, ctx2's text is
                // the one left in that slot.
                text[(int)ctx2] = txt2;
                // An empty desc2, as in entry 118, is not null. That context shows an empty
                // tooltip instead of falling back to ctx1's.
                desc[(int)ctx2] = desc2;
            }
            
            public string Text(DeviceContext ctx)
            {
                // ix must be below the array length, or indexing throws IndexOutOfRangeException.
                // Collection.Name and Desc cap the context at ContextItemCount before calling
                // here.
                int ix = (int)ctx;
                // Only a null slot falls back to Generic. An empty string is returned as is, so a
                // context given "" shows empty text.
                return text[ix] == null ? text[(int)DeviceContext.Generic] : text[ix];
            }
            public string Desc(DeviceContext ctx)
            {
                int ix = (int)ctx;
                // The same null-only fallback as Text. For example, entry 66 has no tooltip in any
                // slot, so every context gets null.
                return desc[ix] == null ? desc[(int)DeviceContext.Generic] : desc[ix];
            }

            /// <summary>
            /// Reads fileContextCount text/desc pairs in context order. Pairs beyond this program's
            /// contexts are still read and dropped so the stream stays aligned. Slots past
            /// fileContextCount keep what they held.
            /// </summary>
            public void Read(Stream stream, int fileContextCount)
            {
                // The stream stores contexts in slot order, so context n in a file lands in slot n
                // and must mean the same DeviceContext number here.
                for (int ctx = 0; ctx < fileContextCount; ++ctx)
                {
                    if (ctx < text.Length)
                    {
                        // Whatever ReadUnicode returns replaces the slot, including the built-in
                        // text it held before, and text always comes before desc.
                        text[ctx] = Serialization.ReadUnicode(stream);
                        desc[ctx] = Serialization.ReadUnicode(stream);
                    }
                    else
                    {
                        // Surplus pairs are read and thrown away, so the next item starts at the
                        // right stream position.
                        Serialization.ReadUnicode(stream);
                        Serialization.ReadUnicode(stream);
                    }
                }
            }
            /// <summary>
            /// Always writes exactly ctxCount pairs, truncating or padding with null pairs. With 5
            /// slots, ctxCount 3 writes 3 pairs. ctxCount 7 writes the 5 slots, then 2 null pairs.
            /// </summary>
            public void Write(Stream stream, int ctxCount)
            {
                // ctx is declared outside both loops, so the padding loop carries on from where
                // the copy loop stopped.
                int ctx = 0;
                for (; ctx < text.Length; ++ctx)
                {
                    if (ctx < ctxCount)
                    {
                        // Text then tooltip for each slot, the same order Read and
                        // AdvanceStreamIndex consume.
                        Serialization.WriteUnicode(text[ctx], stream);
                        Serialization.WriteUnicode(desc[ctx], stream);
                    }
                    else break;
                }
                for (; ctx < ctxCount; ++ctx)
                {
                    // The null pairs pad up to ctxCount. How null is encoded is left to
                    // Serialization.WriteUnicode.
                    Serialization.WriteUnicode(null, stream);
                    Serialization.WriteUnicode(null, stream);
                }
            } 

            /// <summary>
            /// Sets only the Generic text. The tooltip and other contexts keep their values.
            /// </summary>
            public void SetDefault(string defaultText) { text[(int)DeviceContext.Generic] = defaultText; }
            /// <summary>
            /// No fallback is copied in. Setting a non-Generic slot to null makes it read the
            /// Generic text again.
            /// </summary>
            public void SetText(DeviceContext ctx, string txt) { int ix = (int)ctx; text[ix] = txt; }
            /// <summary>
            /// The same for tooltips. A null here falls back to the Generic tooltip, and an empty
            /// string shows as empty.
            /// </summary>
            public void SetDesc(DeviceContext ctx, string txt) { int ix = (int)ctx; desc[ix] = txt; }
            /// <summary>
            /// Shows the Generic text and tooltip, e.g. "&lt;Zero&gt;&lt;Based on the
            /// range...&gt;".
            /// </summary>
            public override string ToString() { return string.Format("<{0}><{1}>", text[(int)DeviceContext.Generic], desc[(int)DeviceContext.Generic]); }

            /// <summary>
            /// Consumes one item's ctxCount pairs without storing them, for items this program has
            /// no slot for.
            /// </summary>
            static public void AdvanceStreamIndex(Stream stream, int ctxCount)
            {
                // Two strings per context, the same text and desc pair that Read takes, so
                // skipping and reading advance the stream by the same amount.
                for (int ctx = 0; ctx < ctxCount; ++ctx)
                {
                    Serialization.ReadUnicode(stream);
                    Serialization.ReadUnicode(stream);
                }
            }
        }

        /// <summary>
        /// Display text for one enum type: a title plus one Item per value, in Enum.GetValues
        /// order.
        /// </summary>
        public class EnumItem
        {
            /// <summary>
            /// The enum described. It is null for the throwaway items Load builds to skip enums it
            /// does not know.
            /// </summary>
            public Type EType;
            /// <summary>
            /// A struct held in a field. Calling Title.Read edits this field's arrays in place,
            /// while copying Title into a local and editing that copy would still share the arrays.
            /// </summary>
            public Item Title;
            /// <summary>
            /// Positions follow Enum.GetValues of EType, and GetValueText and GetValueDesc rely on
            /// that.
            /// </summary>
            public Item[] Items;

            /// <summary>
            /// Title and values start as captions, and a translation loaded later through Read
            /// overwrites them.
            /// </summary>
            public EnumItem(Type t, string title) { EType = t; Title = new Item(Serialization.ToCaption(title)); Items = _toCaptionItems(t); }
            /// <summary>
            /// Reads a title, an Int32 value count, then the values. With a known type, items begin
            /// as captions and values absent from the stream keep them. With a null type, the item
            /// list comes from the stream alone.
            /// </summary>
            public EnumItem(Type t, Stream stream, int ctxCount)
            {
                EType = t;
                // The title is read with the file's context count, before the value count that
                // follows it.
                Title = new Item(stream, ctxCount);
                int count = Serialization.ReadInt32(stream);
                if (t != null)
                {
                    Items = _toCaptionItems(t);
                    // For example, a stream with 5 values for a 3-member enum reads 3 and skips 2.
                    // A stream with 2 values reads both and leaves the third as its caption.
                    int itemMax = Math.Min(count, Items.Length);
                    int item = 0;
                    // Items[item].Read works in place because an array element is a variable, not
                    // a copy of the struct.
                    for (; item < itemMax; ++item) Items[item].Read(stream, ctxCount);
                    for (; item < count; ++item)
                    {
                        Item.AdvanceStreamIndex(stream, ctxCount);
                    }
                }
                else
                {
                    // Sized from the stream's count, which may be zero. Load uses these items only
                    // to move past the data.
                    Items = new Item[count];
                    for (int item = 0; item < count; ++item)
                    {
                        // Item(string.Empty) creates arrays of this program's size for Read to
                        // fill. The Generic slot starts as "" rather than null.
                        Items[item] = new Item(string.Empty);
                        Items[item].Read(stream, ctxCount);
                    }
                }
            }
            /// <summary>
            /// Deep copy, so edits to the copy leave the source's Item arrays unchanged.
            /// </summary>
            public EnumItem(EnumItem item)
            {
                // The title goes through Item(Item) too, so neither its text nor its tooltip array
                // is shared with the source.
                EType = item.EType; Title = new Item(item.Title);
                Items = new Item[item.Items.Length];
                for (int v = 0; v < Items.Length; ++v) Items[v] = new Item(item.Items[v]);
            }

            public string[] GetNames(DeviceContext ctx)
            {
                string[] strings = new string[Items.Length];
                // Each name passes through Item.Text, so a value with no text in this context
                // shows its Generic text.
                for (int str = 0; str < strings.Length; ++str) strings[str] = Items[str].Text(ctx);
                return strings;
            }

            public string GetValueText(object value, DeviceContext ctx)
            {
                // -1 means the value is not one of EType's values, and null is returned for it.
                int item = _getValueIndex(this, value);
                return item < 0 ? null : Items[item].Text(ctx);
            }
            public string GetValueText(byte value, DeviceContext ctx)
            {
                int item = _getValueIndex(this, value);
                return item < 0 ? null : Items[item].Text(ctx);
            }
            public string GetValueDesc(object value, DeviceContext ctx)
            {
                int item = _getValueIndex(this, value);
                return item < 0 ? null : Items[item].Desc(ctx);
            }

            /// <summary>
            /// Sets only the Generic text of the first min(Items.Length, defaultText.Length)
            /// values.
            /// </summary>
            public void SetDefaults(string[] defaultText)
            {
                // Runs from the last common index down to 0. With the 12 event-class defaults and
                // a 12-member enum, all 12 values are set; an empty array sets none.
                for (int item = Math.Min(Items.Length, defaultText.Length) - 1; item >= 0; --item) Items[item].SetDefault(defaultText[item]);
            }
            
            /// <summary>
            /// Expects the order Write produces: title, Int32 value count, then each value.
            /// </summary>
            public void Read(Stream stream, int ctxCount)
            {
                // Unlike the stream constructor, this keeps the existing Items array and its
                // length. Values in the stream beyond this program's enum are therefore skipped,
                // not added.
                Title.Read(stream, ctxCount);
                int count = Serialization.ReadInt32(stream);
                // For example, a count of 4 against 6 Items reads 4 and leaves values 4 and 5 as
                // they were.
                int itemMax = Math.Min(count, Items.Length);
                int item = 0;
                for (; item < itemMax; ++item) Items[item].Read(stream, ctxCount);
                for (; item < count; ++item)
                {
                    Item.AdvanceStreamIndex(stream, ctxCount);
                }
            }
            /// <summary>
            /// Title, an Int32 count of values, then each value with ctxCount pairs. Read on the
            /// other side relies on this order.
            /// </summary>
            public void Write(Stream stream, int ctxCount)
            {
                Title.Write(stream, ctxCount);
                // Items.Length may differ from the enum size in another build of the program. Read
                // on that side clamps with Math.Min and skips the rest.
                Serialization.Write(Items.Length, stream);
                for (int item = 0; item < Items.Length; ++item) Items[item].Write(stream, ctxCount);
            }
            
            /// <summary>
            /// The unbox to byte works only for an enum whose underlying type is byte. Any other
            /// underlying type throws InvalidCastException.
            /// </summary>
            static private int _getValueIndex(EnumItem ei, byte value)
            {
                // Enum.GetValues returns a new array of boxed values on each call, so this lookup
                // allocates every time.
                Array values = Enum.GetValues(ei.EType);
                // For example, for a byte enum with values 0, 2 and 5, value 5 returns position 2.
                for (int v = 0; v < values.Length; ++v) if (value == (byte)values.GetValue(v)) return v;
                return -1;
            }
            /// <summary>
            /// Equals on a boxed enum matches only a value of the same enum type. A plain integer
            /// with the same number returns -1, and callers then get null.
            /// </summary>
            static private int _getValueIndex(EnumItem ei, object value)
            {
                Array values = Enum.GetValues(ei.EType);
                // Equals is called on value, so value must not be null.
                for (int v = 0; v < values.Length; ++v) if (value.Equals(values.GetValue(v))) return v;
                return -1;
            }

            static public void RemoveFromFile(Stream stream)
            {
            }
            /// <summary>
            /// Shows the full type name of EType, namespace included, unlike Save, which stores
            /// only the short name.
            /// </summary>
            public override string ToString() { return EType.ToString(); }
        }

        /// <summary>
        /// One language: entries in the same positions as defaultEntries, plus texts for the "edb"
        /// enums.
        /// </summary>
        public class Collection
        {
            /// <summary>
            /// Load compares this with v1UID to decide whether to read the rest of a stream.
            /// </summary>
            public string VersionID;
            /// <summary>
            /// Stored and written back, but Load never compares it with the running version.
            /// </summary>
            public string SoftwareVersion;

            /// <summary>
            /// The number of pairs written per item by Save. Name and Desc also use it to cap which
            /// context numbers they index.
            /// </summary>
            public int ContextItemCount;
            /// <summary>
            /// LoadLanguage matches it exactly, and Initialize compares it with "English" to choose
            /// the default.
            /// </summary>
            public string LanguageName;
            /// <summary>
            /// Parallel to defaultEntries by position, so index n here is the translation of
            /// built-in entry n.
            /// </summary>
            public Item[] Items;
            public List<EnumItem> EItems;
            
            /// <summary>
            /// Keeps the given array and list by reference. ContextItemCount is this program's
            /// context count.
            /// </summary>
            public Collection(string vid, string swver, string langName, Item[] items, List<EnumItem> eItems)
            {
                VersionID = vid;
                SoftwareVersion = swver;
                ContextItemCount = _defContextCount;
                LanguageName = langName;
                // The caller's array and list are kept by reference, so later changes through
                // either reference show in both.
                Items = items;
                EItems = eItems;
            }
            
            /// <summary>
            /// Built-in English. Each entry is copied from defaultEntries so later edits never
            /// alter the defaults.
            /// </summary>
            public Collection(string vid, string swver)
            {
                VersionID = vid;
                SoftwareVersion = swver;
                ContextItemCount = _defContextCount;
                // "English" is the name Initialize compares against when a file collection takes
                // over as the default.
                LanguageName = "English";
                Items = new Item[defaultEntries.Length];
                // Item(Item) gives each entry fresh arrays. A plain copy of the struct would share
                // defaultEntries' arrays, and edits would change the defaults.
                for (int e = 0; e < Items.Length; ++e) Items[e] = new Item(defaultEntries[e]);
                // A list of its own, separate from every other collection's EnumItems.
                EItems = GetDefaultEnums();
            }
            /// <summary>
            /// Only a stream returned by Mangle.LoadEncrypted is loaded. Otherwise every field
            /// keeps its default value.
            /// </summary>
            public Collection(string fileName)
            {
                MemoryStream ms = Mangle.LoadEncrypted(fileName);
                if (ms != null)
                {
                    // A file of this kind holds a single collection in Load's layout, not
                    // ice.lgf's header and count. It is read from wherever LoadEncrypted left the
                    // position, without the rewind Initialize performs.
                    Load(ms);
                    // Closed once Load returns. The collection keeps its texts in its own arrays
                    // and no reference to the stream.
                    ms.Close();
                }
            }
            
            /// <summary>
            /// The stream is read from its current position and left open for the caller to
            /// dispose.
            /// </summary>
            public Collection(MemoryStream stream) { if (stream != null) Load(stream); }

            /// <summary>
            /// Starts from a fresh copy of the built-in entries and enums, so anything the stream
            /// lacks keeps its built-in English text. Read order: version ID, then software
            /// version, language name, the stream's context count, item count and items, then enum
            /// count and, for each enum, its type name followed by its EnumItem data. This is the
            /// layout Save writes. When the version ID is not v1UID, only the defaults remain.
            /// </summary>
            public void Load(MemoryStream stream)
            {
                if (stream != null)
                {
                    // Arrays are sized for the running program, not for the stream. Item.Read
                    // drops surplus contexts and leaves missing ones as they were.
                    ContextItemCount = _defContextCount;
                    Items = new Item[defaultEntries.Length];
                    for (int e = 0; e < Items.Length; ++e) Items[e] = new Item(defaultEntries[e]);
                    // Resetting here means repeated Load calls on one Collection never mix texts
                    // from two translations.
                    EItems = GetDefaultEnums();

                    // Read before any check, so the stream moves past the ID even when the body is
                    // then skipped.
                    VersionID = Serialization.ReadUnicode(stream);
                    // If the ID is rejected, VersionID keeps the foreign value while
                    // SoftwareVersion and LanguageName keep whatever they held.
                    if (VersionID == v1UID)
                    {
                        SoftwareVersion = Serialization.ReadUnicode(stream);
                        LanguageName = Serialization.ReadUnicode(stream);
                        // Pairs per item in this stream, which may differ from this program's
                        // count. Every Read and skip below uses it, while ContextItemCount keeps
                        // this program's count.
                        int fileContextCount = Serialization.ReadInt32(stream);
                        // Items in the stream, matched to built-in entries by position only.
                        int itemCount = Serialization.ReadInt32(stream);
                        // Items are matched purely by position. With the 714 built-in entries (0
                        // to 713), a stream holding 700 leaves entries 700 to 713 in English. A
                        // stream holding 720 has its last 6 skipped so the enum section that
                        // follows is read from the right place.
                        int itemMax = Math.Min(itemCount, Items.Length);
                        for (int item = 0; item < itemMax; ++item) Items[item].Read(stream, fileContextCount);
                        for (int item = itemMax; item < itemCount; ++item) Item.AdvanceStreamIndex(stream, fileContextCount);
                        // The same variable is reused for the number of enums that follow.
                        itemCount = Serialization.ReadInt32(stream);
                        for (int item = 0; item < itemCount; ++item)
                        {
                            // The name written by Save is EType.Name without its namespace, and it
                            // is matched against the same short name below.
                            string name = Serialization.ReadUnicode(stream);
                            EnumItem ei = null;
                            // Matched on the short type name without namespace. The first EItems
                            // entry with that name receives the data.
                            for (int e = 0; e < EItems.Count; ++e) if (EItems[e].EType.Name == name) { ei = EItems[e]; break; }
                            // An enum name this program does not know is consumed by a throwaway
                            // EnumItem built with a null type, so the next enum starts at the
                            // right position.
                            if (ei != null) ei.Read(stream, fileContextCount);
                            else new EnumItem(null, stream, fileContextCount);
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the layout Load reads: version ID, software version, language name, context
            /// count, item count and items, then enum count and each enum as type name plus
            /// EnumItem data. Every item is written with ContextItemCount pairs, so the context
            /// count stored matches the pairs that follow.
            /// </summary>
            public MemoryStream Save(MemoryStream stream)
            {
                // Fields are written in exactly the order Load reads them. Changing the order on
                // either side makes every existing file unreadable.
                Serialization.WriteUnicode(VersionID, stream);
                Serialization.WriteUnicode(SoftwareVersion, stream);
                Serialization.WriteUnicode(LanguageName, stream);
                // This program's context count, the same number each Item.Write below pads or
                // truncates to.
                Serialization.Write(ContextItemCount, stream);
                Serialization.Write(Items.Length, stream);
                // Item.Write always emits exactly ContextItemCount pairs, so the stored context
                // count matches the data whatever each Item's array length is.
                for (int item = 0; item < Items.Length; ++item) Items[item].Write(stream, ContextItemCount);
                Serialization.Write(EItems.Count, stream);
                for (int e = 0; e < EItems.Count; ++e)
                {
                    // Only the short type name is stored, and Load matches on it.
                    Serialization.WriteUnicode(EItems[e].EType.Name, stream);
                    EItems[e].Write(stream, ContextItemCount);
                }
                // Returns the stream it was given, so calls can chain the way Save(new
                // MemoryStream()) does.
                return stream;
            }
            /// <summary>
            /// Encrypted through Mangle.SaveEncrypted. Collection(string) reads such a file back
            /// through Mangle.LoadEncrypted.
            /// </summary>
            public void Save(string fileName)
            {
                MemoryStream ms = Save(new MemoryStream());
                // Writes a single-collection file in Load's layout, not the header-and-count
                // ice.lgf layout that Initialize reads.
                Mangle.SaveEncrypted(fileName, ms);
            }
            /// <summary>
            /// For example, with ContextItemCount 5, a context numbered 6 reads Generic text, and
            /// index 800, beyond the 714 entries, reads "Invalid".
            /// </summary>
            public string Name(int index, DeviceContext ctx)
            {
                // Contexts beyond this collection's count use the Generic text.
                if ((int)ctx >= ContextItemCount) ctx = DeviceContext.Generic;
                // Indexes outside Items show entry 244 ("Invalid") from the built-in
                // defaultEntries. That fallback text is never taken from this collection's
                // translation.
                return index >= 0 && index < Items.Length ? Items[index].Text(ctx) : Language.defaultEntries[244].Text(ctx);
            }
            /// <summary>
            /// Null for indexes outside Items.
            /// </summary>
            public string Desc(int index, DeviceContext ctx)
            {
                // The same context cap as Name, so a collection saved with fewer contexts never
                // indexes past its arrays for known contexts.
                if ((int)ctx >= ContextItemCount) ctx = DeviceContext.Generic;
                // Unlike Name, an index outside Items gives null here, not the "Invalid" entry.
                return index >= 0 && index < Items.Length ? Items[index].Desc(ctx) : null;
            }
            
            /// <summary>
            /// Matched by exact type. A null type gives null.
            /// </summary>
            internal EnumItem _findEnum(Type t)
            {
                // With no collection set, Language._findEnum never reaches this method, so the
                // null check only covers a null type argument.
                if (t != null)
                {
                    // A linear scan with Type.Equals, so an enum with the same short name in
                    // another namespace does not match. Load, by contrast, matches on the short
                    // name.
                    for (int i = 0; i < EItems.Count; ++i)
                        if (EItems[i].EType.Equals(t))
                            return EItems[i];
                }
                return null;
            }
        }
    }

     
}
