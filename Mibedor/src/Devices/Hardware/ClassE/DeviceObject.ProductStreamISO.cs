/*
 * Models a stored results section holding up to ten per-stream records, each with a timestamp, a
 * component total, per-component values and weight percents, raw component entries and two blocks
 * of calculated gas properties. The section reacts to changes in the stream setup and pivot table
 * sections through XRef, resizing its array and renaming component children. When a user view asks
 * for children, each Record looks up its matching stream by Ordinal and uses that stream's bit
 * flags to choose which components and calculations appear. Pivot table property order drives both
 * the bit positions and the names, so that order must match the component array slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        /// <summary>
        /// Section of stream results registered under object ID 239 and the Results_Stream section
        /// code; it also serves as the IProductStreamResults view of the stream results for this
        /// hybrid device.
        /// </summary>
        private class ProductStreamISOResults : DeviceSection, IProductStreamResults
        {
            /// <summary>
            /// Equals ten Records of Record.Sz bytes each (10 × 696), matching the ten-element
            /// items array below.
            /// </summary>
            internal const int Sz = 6960;
            /// <summary>
            /// Fixed array of ten records, one slot per product stream; its live Count is kept in
            /// step with the stream setup by XRef.
            /// </summary>
            [ObjectID(239)]
            [DeviceArray(10, false, true, false)]
            [InheritLvlUp]
            private DTArray<ProductStreamISOResults.Record> items;

            public ProductStreamISOResults(IDeviceApplication pIApp)
                : base(pIApp, 239, SectionCode.Results_Stream, 67, 0)
            {
            }

            /// <summary>
            /// Exposes the records through the generic array interface so callers need not know the
            /// Record type.
            /// </summary>
            public IDeviceArray Array
            {
                get { return items; }
            }

            /// <summary>
            /// Refreshes derived state after another section changes; a null argument means the
            /// caller wants everything refreshed.
            /// </summary>
            public override void XRef(IDeviceObject pIObj)
            {
                bool updateCount, updateNames;
                if (pIObj == null)
                    updateCount = updateNames = true;
                else
                {
                    // Only a change to the stream setup affects how many records are live, and
                    // only a pivot table change affects component names, so other sections trigger
                    // nothing.
                    updateCount = pIObj.Section.SectionID == SectionCode.Setup_Streams;
                    updateNames = pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table;
                }
                if (updateCount)
                {
                    // Requires the stream setup section to be present and to implement
                    // IProductStreams; the record count then follows the configured stream count,
                    // e.g. three streams give Count 3.
                    IProductStreams streams = App[SectionCode.Setup_Streams] as IProductStreams;
                    items.Count = streams.Array.Count;
                }
                if (updateNames)
                {
                    IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                    // Walks all ten slots by absolute index rather than stopping at Count, so
                    // records outside the current Count also carry up-to-date names if the count
                    // grows later.
                    for (int i = 0; i < 10; i++)
                    {
                        ProductStreamISOResults.Record rec = items.GetAbsItem(i);
                        rec.UpdateComponentNames(pivotTable);
                    }
                }
            }

            /// <summary>
            /// One stream's results; Ordinal is its slot in the items array and is also used as the
            /// stream index when looking up configuration.
            /// </summary>
            public class Record : DeviceObject, IHybridStreamResults
            {
                /// <summary>
                /// Byte size of one record; ten of these make up the section size above.
                /// </summary>
                public const int Sz = 696;
                /// <summary>
                /// Per-component raw entries, 21 slots, parallel to the components and wtPercents
                /// arrays.
                /// </summary>
                [ObjectID(623)]
                [DeviceArray(21, false, false, false)]
                private DTArray<Record.DTRawComponent> rawData;
                [ObjectID(624)]
                private DTTimestamp nTimestamp;
                [ObjectID(298)]
                private DTSingle componentTotal;
                /// <summary>
                /// Per-component values, 21 slots; slot i is named after pivot property i and shown
                /// only when bit i of the stream's ComponentFlags is set.
                /// </summary>
                [ObjectID(560)]
                [DeviceArray(21, CountSerializationType.None, false, false)]
                private DTArray<DTSingle> components;
                /// <summary>
                /// Primary and secondary calculation blocks share one layout; GetActiveCalculations
                /// selects fields from each using separate 22-bit groups of the stream's
                /// calculation flags.
                /// </summary>
                [ObjectID(874)]
                private Record.DTResults primary;
                [ObjectID(875)]
                private Record.DTResults secondary;
                /// <summary>
                /// Weight percents use the same slot order and the same ComponentFlags filter as
                /// components.
                /// </summary>
                [ObjectID(645)]
                [DeviceArray(21, CountSerializationType.None, false, false)]
                private DTArray<DTSingle> wtPercents;
                [ObjectID(383, DeviceContext.H2S)]
                private DTSingle h2sRRA1;
                [ObjectID(384, DeviceContext.H2S)]
                private DTSingle h2sRRA2;

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                }

                /// <summary>
                /// Prefers the configured stream's name; when the stream is missing or its name is
                /// empty, builds a label from localized text and a 1-based number, so Ordinal 0
                /// shows as "#1".
                /// </summary>
                public override string ObjectName
                {
                    get
                    {
                        IProductStream stream = App.GetStream(Ordinal);
                        string name = stream != null ? stream.Name : null;
                        return !string.IsNullOrEmpty(name) ? name : string.Format("{0} #{1}", Language.Name(327, App), Ordinal + 1);
                    }
                }

                /// <summary>
                /// Builds the visible child list in a fixed order: timestamp, total, the component
                /// group, the weight percent group, then the primary and secondary calculation
                /// groups.
                /// </summary>
                public override IDeviceObject[] GetActiveChildren()
                {
                    List<IDeviceObject> list = new List<IDeviceObject>();
                    list.Add(nTimestamp);
                    list.Add(componentTotal);
                    list.Add(new DTComponentGroup(this, components, -1, GetActiveComponents()));
                    list.Add(new DTComponentGroup(this, wtPercents, -1, GetActiveWtComponents()));
                    list.AddRange(GetActiveCalculations());
                    return list.ToArray();
                }

                /// <summary>
                /// Requires the stream at Ordinal to be an IHybridProductStream; a null stream or a
                /// different type would make the flags read throw.
                /// </summary>
                public List<IDeviceObject> GetActiveComponents()
                {
                    List<IDeviceObject> list = new List<IDeviceObject>();
                    IHybridProductStream stream = App.GetStream(Ordinal) as IHybridProductStream;
                    uint flags = stream.ComponentFlags;
                    IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                    // Caps the scan at the smaller of the pivot property count and
                    // MAX_CMP_PIVOTS_AGA8, so flag bits beyond that are ignored.
                    int count = Math.Min(pivotTable.Properties.Count, MAX_CMP_PIVOTS_AGA8);
                    for (int i = 0; i < count; i++)
                    {
                        // Bit i selects component slot i; e.g. flags 0b101 with count 3 yields
                        // components[0] and components[2].
                        if ((flags & 1) != 0)
                            list.Add(components[i]);
                        // Shifting right after each test lines the next slot's bit up at position
                        // 0.
                        flags >>= 1;
                    }
                    return list;
                }

                public List<IDeviceObject> GetActiveLVComponents()
                {
                    List<IDeviceObject> list = new List<IDeviceObject>();
                    return list;
                }

                /// <summary>
                /// Same flag walk as GetActiveComponents but over the weight percent array, so both
                /// groups always show the same set of slots.
                /// </summary>
                public List<IDeviceObject> GetActiveWtComponents()
                {
                    List<IDeviceObject> list = new List<IDeviceObject>();
                    IHybridProductStream stream = App.GetStream(Ordinal) as IHybridProductStream;
                    uint flags = stream.ComponentFlags;
                    IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                    int count = Math.Min(pivotTable.Properties.Count, MAX_CMP_PIVOTS_AGA8);
                    for (int i = 0; i < count; i++)
                    {
                        if ((flags & 1) != 0)
                            list.Add(wtPercents[i]);
                        flags >>= 1;
                    }
                    return list;
                }

                /// <summary>
                /// Requires the stream at Ordinal to be a ProductStreamISO.Record, since only that
                /// type supplies the 64-bit CalculationFlagsX.
                /// </summary>
                public List<IDeviceObject> GetActiveCalculations()
                {
                    List<IDeviceObject> list = new List<IDeviceObject>();
                    ProductStreamISO.Record stream = App.GetStream(Ordinal) as ProductStreamISO.Record;
                    ulong flags = stream.CalculationFlagsX;
                    // Bits 0 to 21 of the flags drive the primary block; the 0x3FFFFF mask keeps
                    // exactly 22 bits, one per DTResults field.
                    uint primaryFlags = (uint)(flags & 0x3FFFFF);
                    list.Add(new DTComponentGroup(this, primary, -1, primary.GetActiveCalculations(primaryFlags, false)));
                    // Bits 22 to 43 drive the secondary block; e.g. flags 0x400001 enables the
                    // first field in both blocks.
                    uint secondaryFlags = (uint)((flags >> 22) & 0x3FFFFF);
                    list.Add(new DTComponentGroup(this, secondary, -1, secondary.GetActiveCalculations(secondaryFlags, true)));
                    return list;
                }

                /// <summary>
                /// Copies pivot property names onto the matching component and weight percent
                /// slots; null entries are skipped, leaving those slots with their previous names.
                /// </summary>
                public void UpdateComponentNames(IPivotTable iPivotTable)
                {
                    int count = Math.Min(MAX_CMP_PIVOTS_AGA8, iPivotTable.Properties.Count);
                    for (int i = 0; i < count; i++)
                    {
                        IPivotItem item = iPivotTable.Properties[i];
                        if (item != null)
                        {
                            components[i].SetName(item.Name);
                            wtPercents[i].SetName(item.Name);
                        }
                    }
                }

                /// <summary>
                /// One 16-byte raw entry per component slot.
                /// </summary>
                private class DTRawComponent : DeviceObject
                {
                    internal const int Sz = 16;
                    internal DTByte sensorClassAndID;
                    internal DTByte splitMapID;
                    internal DTByte calTableID;
                    internal DTByte analysisID;
                    internal DTSingle rawValue;
                    /// <summary>
                    /// Reuses the same object ID as the rawData array in Record.
                    /// </summary>
                    [ObjectID(623)]
                    internal DTSingle calValue;
                    internal DTSingle molFrac;

                    public DTRawComponent(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }

                    /// <summary>
                    /// Names the entry after the pivot property at the same position; slots past
                    /// the pivot table's property count fall back to a localized default.
                    /// </summary>
                    public override string ObjectName
                    {
                        get
                        {
                            IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
                            if (Ordinal < pivotTable.Properties.Count)
                                return pivotTable.Properties[Ordinal].Name;
                            return Language.Name(244);
                        }
                    }
                }

                /// <summary>
                /// Block of 22 single-precision results; primary and secondary instances hold the
                /// same fields, and the property getters return each field's current value.
                /// </summary>
                private class DTResults : DeviceObject
                {
                    /// <summary>
                    /// 88 bytes, the block's fixed layout size.
                    /// </summary>
                    public const int Sz = 88;
                    [ObjectID(840)]
                    private DTSingle compressionFactorZ;
                    [ObjectID(841)]
                    private DTSingle molar_GrossCalorificValue;
                    [ObjectID(842)]
                    private DTSingle molar_NetCalorificValue;
                    [ObjectID(843)]
                    private DTSingle mass_GrossCalorificValue;
                    [ObjectID(844)]
                    private DTSingle mass_NetCalorificValue;
                    [ObjectID(845)]
                    private DTSingle volume_GrossCalorificValue;
                    [ObjectID(846)]
                    private DTSingle volume_NetCalorificValue;
                    [ObjectID(847)]
                    private DTSingle realGas_GrossCalorificDryValue;
                    [ObjectID(848)]
                    private DTSingle realGas_NetCalorificDryValue;
                    [ObjectID(849)]
                    private DTSingle idealGas_RelativeDensity;
                    [ObjectID(850)]
                    private DTSingle idealGas_Density;
                    [ObjectID(851)]
                    private DTSingle idealGas_GrossWobbeIndex;
                    [ObjectID(852)]
                    private DTSingle idealGas_NetWobbeIndex;
                    [ObjectID(853)]
                    private DTSingle realGas_RelativeDensity;
                    [ObjectID(854)]
                    private DTSingle realGas_Density;
                    [ObjectID(855)]
                    private DTSingle realGas_GrossWobbeIndex;
                    [ObjectID(856)]
                    private DTSingle realGas_NetWobbeIndex;
                    /// <summary>
                    /// These two fields carry higher IDs than the ones declared after them, and
                    /// GetActiveCalculations treats them specially when choosing display names.
                    /// </summary>
                    [ObjectID(868)]
                    private DTSingle realGas_GrossCalorificSatValue;
                    [ObjectID(869)]
                    private DTSingle realGas_NetCalorificSatValue;
                    [ObjectID(857)]
                    private DTSingle molarVolume;
                    [ObjectID(858)]
                    private DTSingle molarMass;
                    [ObjectID(859)]
                    private DTSingle zAir;

                    [ObjectID(840)]
                    public float CompressionFactorZ
                    {
                        get { return compressionFactorZ.Value; }
                    }
                    [ObjectID(841)]
                    public float Molar_GrossCalorificValue
                    {
                        get { return molar_GrossCalorificValue.Value; }
                    }
                    [ObjectID(842)]
                    public float Molar_NetCalorificValue
                    {
                        get { return molar_NetCalorificValue.Value; }
                    }
                    [ObjectID(843)]
                    public float Mass_GrossCalorificValue
                    {
                        get { return mass_GrossCalorificValue.Value; }
                    }
                    [ObjectID(844)]
                    public float Mass_NetCalorificValue
                    {
                        get { return mass_NetCalorificValue.Value; }
                    }
                    [ObjectID(845)]
                    public float Volume_GrossCalorificValue
                    {
                        get { return volume_GrossCalorificValue.Value; }
                    }
                    [ObjectID(846)]
                    public float Volume_NetCalorificValue
                    {
                        get { return volume_NetCalorificValue.Value; }
                    }
                    [ObjectID(847)]
                    public float RealGas_GrossCalorificDryValue
                    {
                        get { return realGas_GrossCalorificDryValue.Value; }
                    }
                    [ObjectID(848)]
                    public float RealGas_NetCalorificDryValue
                    {
                        get { return realGas_NetCalorificDryValue.Value; }
                    }
                    [ObjectID(849)]
                    public float IdealGas_RelativeDensity
                    {
                        get { return idealGas_RelativeDensity.Value; }
                    }
                    [ObjectID(850)]
                    public float IdealGas_Density
                    {
                        get { return idealGas_Density.Value; }
                    }
                    [ObjectID(851)]
                    public float IdealGas_GrossWobbeIndex
                    {
                        get { return idealGas_GrossWobbeIndex.Value; }
                    }
                    [ObjectID(852)]
                    public float IdealGas_NetWobbeIndex
                    {
                        get { return idealGas_NetWobbeIndex.Value; }
                    }
                    [ObjectID(853)]
                    public float RealGas_RelativeDensity
                    {
                        get { return realGas_RelativeDensity.Value; }
                    }
                    [ObjectID(854)]
                    public float RealGas_Density
                    {
                        get { return realGas_Density.Value; }
                    }
                    [ObjectID(855)]
                    public float RealGas_GrossWobbeIndex
                    {
                        get { return realGas_GrossWobbeIndex.Value; }
                    }
                    [ObjectID(856)]
                    public float RealGas_NetWobbeIndex
                    {
                        get { return realGas_NetWobbeIndex.Value; }
                    }
                    [ObjectID(868)]
                    public float RealGas_GrossCalorificSatValue
                    {
                        get { return realGas_GrossCalorificSatValue.Value; }
                    }
                    [ObjectID(869)]
                    public float RealGas_NetCalorificSatValue
                    {
                        get { return realGas_NetCalorificSatValue.Value; }
                    }
                    [ObjectID(857)]
                    public float MolarVolume
                    {
                        get { return molarVolume.Value; }
                    }
                    [ObjectID(858)]
                    public float MolarMass
                    {
                        get { return molarMass.Value; }
                    }
                    [ObjectID(859)]
                    public float ZAir
                    {
                        get { return zAir.Value; }
                    }

                    public DTResults(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
                        : base(pIObj, objId, ofs, idx, fi)
                    {
                    }

                    /// <summary>
                    /// Bit i of calcItems selects children[i], so the enabled bit positions must
                    /// line up with the order of the block's children.
                    /// </summary>
                    public List<IDeviceObject> GetActiveCalculations(uint calcItems, bool isSecondary)
                    {
                        List<IDeviceObject> list = new List<IDeviceObject>();
                        for (int i = 0; i < 22; i++)
                        {
                            if ((calcItems & 1) != 0)
                            {
                                DTSingle item = children[i] as DTSingle;
                                // Display names come from the object ID shifted by a fixed offset:
                                // 840 becomes name 800 in the primary block and 820 in the
                                // secondary block.
                                int nameID = item.ObjectID - (isSecondary ? 20 : 40);
                                // The two IDs 868 and 869 go upward instead: primary gives 870 and
                                // 871, secondary gives 872 and 873.
                                if (item.ObjectID == 868 || item.ObjectID == 869)
                                    nameID = item.ObjectID + (isSecondary ? 4 : 2);
                                // The name is written onto the shared child, so whichever block
                                // was processed last decides the label that child shows.
                                item.SetName(Language.Name(nameID));
                                list.Add(item);
                            }
                            // Shifting after each step keeps bit i aligned with child i for the
                            // next test.
                            calcItems >>= 1;
                        }
                        return list;
                    }
                }
            }
        }
    }
}
