/*
 * Defines the ISO product stream section, a fixed array of 84-byte records. Each record holds a
 * stream name, type, purge and sweep controls, component and calculation flags, and primary and
 * secondary combustion and metering reference pressures with packed temperature codes. A new
 * record gets atmospheric pressures, normalization and temperature codes as defaults without
 * raising change notifications. Several interface members this stream type does not store (32-bit
 * calculation flags, telemetry controls, wait events) return fixed values and drop writes, while
 * legacy temperature and pressure names map onto the four pressure fields. The property grid shows
 * the valid run count only for calibration streams.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using Mibedor.Devices.Utilities;
using static Mibedor.Devices.Utilities.LogicalLayout;
using static Mibedor.Devices.Calculations.GPA2145_16;
using System.Collections.Generic;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
        // class ProductStreamISO
        private class ProductStreamISO : DeviceSection, IProductStreams
        {
            /// <summary>
            /// Section image size; 4 header bytes plus ten records of 84 bytes gives 844.
            /// </summary>
            internal const int Sz = 844;

            /// <summary>
            /// MAX_STREAMS records under object ID 234, the same ID the section constructor
            /// registers.
            /// </summary>
            [ObjectID(234)]
            [DeviceArray(typeof(ProductStreamISO.Record), MAX_STREAMS, true, true, true)]
            [InheritLvlUp]
            DTArray<IProductStream> items;

            public TDeviceArray<IProductStream> Array { get { return items; } }

            public ProductStreamISO(IDeviceApplication pIApp)
                : base(pIApp, 234, SectionCode.Setup_Streams, 27, 0)
            { }

            /// <summary>
            /// Returns AccessSize as a function of record count (ClassD II 2012)
            /// </summary>
            /// <param name="recordCount"></param>
            /// <returns></returns>
            public override ushort AccessSize(int recordCount)
            {
                // Four header bytes plus 84 bytes per record; three records need 256 bytes.
                return (ushort)(4 + recordCount * Record.Sz);
            }

            // Record
            public class Record : DeviceObject, IHybridISOProductStream
            {
                /// <summary>
                /// Fixed record size; AccessSize scales by it, so it must stay in step with the
                /// fields below.
                /// </summary>
                internal const int Sz = 84;

                [FieldSize(2, 19)]
                DTANSIString name;

                /// <summary>
                /// A one-bit field at index 0 backs DisplayInArchives.
                /// </summary>
                [BitField(bits:1)]
                DTBitFields<UInt16> miscFlags;

                DTUInt64 ctrlSweep;
                DTUInt16TimerSeconds purgeSeconds;

                DTEnum<edbProductStreamType> streamType;

                /// <summary>
                /// Shown in the property grid only for calibration streams, as decided in
                /// GetPropertyState.
                /// </summary>
                DTByte validRunCount;

                DTUInt32 componentFlags;
                DTUInt64 calculationFlags;

                /// <summary>
                /// The pressure fields share object IDs 792, 793, 796 and 797 with their public
                /// properties, and the temperature codes take 794, 795, 798 and 799, so each side
                /// runs combustion pressure, metering pressure, combustion code, metering code.
                /// </summary>
                [ObjectID(792)]
                DTSingle primaryCombustionKpa;
                [ObjectID(793)]
                DTSingle primaryMeteringKpa;
                [ObjectID(796)]
                DTSingle secondaryCombustionKpa;
                [ObjectID(797)]
                DTSingle secondaryMeteringKpa;
                DTEnum<UnitSystem> unitSystem;
                /// <summary>
                /// Primary temperature codes packed into one byte, with combustion in the low
                /// nibble and metering in the high nibble.
                /// </summary>
                DTByte primaryTCodes;
                DTBoolean normalize;
                /// <summary>
                /// Secondary codes use the same nibble layout as primaryTCodes.
                /// </summary>
                DTByte secondaryTCodes;

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) 
                    : base(pIObj, objId, ofs, idx, fi) 
                {                   
                    // Defaults are applied inside an update bracket that is then cancelled, so
                    // setting them raises no change notifications.
                    App.BeginUpdate();
                    // 101.325 kPa is one standard atmosphere, used for all four reference
                    // pressures.
                    normalize.Value = true;
                    primaryCombustionKpa.Value = 
                        primaryMeteringKpa.Value = 
                        secondaryCombustionKpa.Value =
                        secondaryMeteringKpa.Value = 101.325f;

                    // Temperature codes are set through the properties so each lands in its own
                    // nibble of the shared byte.
                    PrimaryCombustionTCode = edbISOTemperatureOptions.TCode_15C;
                    PrimaryMeteringTCode = edbISOTemperatureOptions.TCode_15C;
                    SecondaryCombustionTCode = edbISOTemperatureOptions.TCode_15C;
                    // Only the secondary metering code defaults to 20 C; the other three default
                    // to 15 C.
                    SecondaryMeteringTCode = edbISOTemperatureOptions.TCode_20C;

                    App.CancelUpdates();
                }

                [StringLength(20)]
                public string Name { get { return name.Value; } set { name.Value = value; } }

                public bool DisplayInArchives
                {
                    get { return miscFlags[0] != 0; }
                    set { miscFlags[0] = (uint)(value ? 1 : 0); }
                }

                public edbProductStreamType StrType { get { return streamType.Value; } set { streamType.Value = value; } }

                public string PurgeTime { get { return purgeSeconds.Text; } set { purgeSeconds.Translate(value); } }
                public UInt64 CtrlSweep { get { return ctrlSweep.Value; } set { ctrlSweep.Value = value; } }
                /// <summary>
                /// Telemetry controls are not stored for this stream type: reads give 0 and writes
                /// are dropped.
                /// </summary>
                [Browsable(false)]
                public UInt64 CtrlTelem { get { return 0; } set { } }

                /// <summary>
                /// Wait-for events are not stored either, so callers get null and must handle it.
                /// </summary>
                [Browsable(false)]
                public DeviceEvents.TrapAndRuncount[] WaitFor { get { return null; } set { } }

                public byte ValidRunCount { get { return validRunCount.Value; } set { validRunCount.Value = value; } }

                [DictionaryEntry((int)Language.dictionary.Non_Normalized_Analysis_Non_Norm_Components)]
                public uint ComponentFlags { get { return componentFlags.Value; } set { componentFlags.Value = value; } }

                public bool Normalize { get { return normalize.Value; } set { normalize.Value = value; } }

                /// <summary>
                /// These legacy properties alias the pressure fields and stay hidden from the
                /// property grid.
                /// </summary>
                [Browsable(false)]
                public float TemperatureStd { get { return primaryCombustionKpa.Value; } set { primaryCombustionKpa.Value = value; } }
                [Browsable(false)]
                public float TemperatureBase { get { return primaryMeteringKpa.Value; } set { primaryMeteringKpa.Value = value; } }

                [Browsable(false)]
                public float PressureBase { get { return secondaryCombustionKpa.Value; } set { secondaryCombustionKpa.Value = value; } }
                [Browsable(false)]
                public float HCDPPressure { get { return secondaryMeteringKpa.Value; } set { secondaryMeteringKpa.Value = value; } }
                [Browsable(false)]
                public UnitSystem UnitSystem { get { return unitSystem.Value; } set { unitSystem.Value = value; } }

                /// <summary>
                /// The 32-bit calculation flags are not stored for this stream type; reads give
                /// zero and writes are ignored, and CalculationFlagsX holds the real 64-bit value.
                /// </summary>
                [Browsable(false)]
                public uint CalculationFlags { get { return 0; } set { } }

                [ObjectID(548)]
                [DictionaryEntry((int)Language.dictionary.Product_Streams_Calculations)]
                public UInt64 CalculationFlagsX { get { return calculationFlags.Value; } set { calculationFlags.Value = value; } }

                [ObjectID(792)]
                public float PrimaryCombustionKpa { get { return primaryCombustionKpa.Value; } set { primaryCombustionKpa.Value = value; } }

                [ObjectID(793)]
                public float PrimaryMeteringKpa { get { return primaryMeteringKpa.Value; } set { primaryMeteringKpa.Value = value; } }

                [ObjectID(794)]
                public edbISOTemperatureOptions PrimaryCombustionTCode
                {
                    // The low nibble holds the combustion code; only three bits are read, so
                    // values 0 to 7 are representable.
                    get { var b = (byte)(primaryTCodes.Value & 0x7); return (edbISOTemperatureOptions)b; }
                    // Keeps the high nibble (metering code) and replaces the low three bits; bit 3
                    // of the byte is cleared.
                    set { var b = (byte)(primaryTCodes.Value & 0xf0); b |= (byte)((byte)value & 0x7); primaryTCodes.Value = b; }
                }

                /// <summary>
                /// Example: byte 0x21 reads as combustion code 1 and metering code 2; setting
                /// metering to 5 then yields 0x51.
                /// </summary>
                [ObjectID(795)]
                public edbISOTemperatureOptions PrimaryMeteringTCode
                {
                    // The high nibble holds the metering code, again limited to three bits.
                    get { var b = (byte)((primaryTCodes.Value >> 4) & 0x7); return (edbISOTemperatureOptions)b; }
                    // Keeps the low nibble (combustion code) and puts the new code in bits 4 to 6;
                    // bit 7 is cleared.
                    set { var b = (byte)(primaryTCodes.Value & 0xf); b |= (byte)(((byte)value & 0x7) << 4); primaryTCodes.Value = b; }
                }

                [ObjectID(796)]
                public float SecondaryCombustionKpa { get { return secondaryCombustionKpa.Value; } set { secondaryCombustionKpa.Value = value; } }

                [ObjectID(797)]
                public float SecondaryMeteringKpa { get { return secondaryMeteringKpa.Value; } set { secondaryMeteringKpa.Value = value; } }

                /// <summary>
                /// Same packing and masking as the primary codes, applied to secondaryTCodes.
                /// </summary>
                [ObjectID(798)]
                public edbISOTemperatureOptions SecondaryCombustionTCode
                {
                    get { var b = (byte)(secondaryTCodes.Value & 0x7); return (edbISOTemperatureOptions)b; }
                    set { var b = (byte)(secondaryTCodes.Value & 0xf0); b |= (byte)((byte)value & 0x7); secondaryTCodes.Value = b; }
                }

                [ObjectID(799)]
                public edbISOTemperatureOptions SecondaryMeteringTCode
                {
                    get { var b = (byte)((secondaryTCodes.Value >> 4) & 0x7); return (edbISOTemperatureOptions)b; }
                    set { var b = (byte)(secondaryTCodes.Value & 0xf); b |= (byte)(((byte)value & 0x7) << 4); secondaryTCodes.Value = b; }
                }

                public override string ObjectName
                {
                    get
                    {
                        string nm = name.Value;
                        return string.IsNullOrEmpty(nm) ? string.Format("{0} #{1}", Language.Name((int)Language.dictionary.Product_Streams_Streams), Ordinal + 1) : nm;
                    }
                }

                public override PropertyState GetPropertyState(PropertyInfo property)
                {
                    // Matching by substring affects any property whose name contains
                    // ValidRunCount; every other property keeps the default state.
                    if (property.Name.Contains("ValidRunCount"))
                        return streamType.Value == edbProductStreamType.Calibration ? PropertyState.Browsable : PropertyState.Hidden;
                    return PropertyState.Ok;
                }

                /// <summary>
                /// Written as it stands: unlike the GPA record, no pressure is replaced before
                /// serializing.
                /// </summary>
                public override void Write(System.IO.Stream stream)
                {
                    base.Write(stream);
                }

                /// <summary>
                /// All four pressure fields are reported as active regardless of the calculation
                /// flags.
                /// </summary>
                public override IDeviceObject[] GetActiveChildren()
                {
                    List<IDeviceObject> result = new List<IDeviceObject>();

                    result.Add(primaryCombustionKpa);
                    result.Add(primaryMeteringKpa);
                    result.Add(secondaryCombustionKpa);
                    result.Add(secondaryMeteringKpa);

                    return result.ToArray();
                }

                public override string ToString()
                {
                    return ObjectName;
                }
            }
        }
    }
}
