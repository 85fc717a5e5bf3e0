/*
 * Describes one hybrid device's channel setup sections as records laid over device data. The
 * static table in ApplicationIOV4 lists every physical channel by absolute index. Its two-byte
 * records switch shared terminals between discrete and analog, and IOChannel joins a handler
 * object to one table entry. The analog input, analog output, discrete input, discrete output and
 * frequency output sections each hold a fixed-length array of records. Each of their constructors
 * renames its records inside a BeginUpdate/CancelUpdates pair. In the analog records, every zero
 * or span setter, Validate and Write recompute a stored factor, which ConvertRaw and RevertEU then
 * use.
 */
using System;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using Mibedor.Devices.Utilities;

//%region hyb_editor Hybrid Editor objects

namespace Mibedor.Devices.Hardware.ClassE
{
    // Section custom object for Hybrid 

    /// <summary>
    /// Class for the Hybrid Application section
    /// </summary>
    partial class Hybrid
    {
        /// <summary>
        /// class, used to parse User I/O version 4
        /// </summary>
        partial class ApplicationIOV4 : DeviceSection, IApplicationIO
        {
            /// <summary>
            /// Entries are indexed by absolute channel number: 0–6 analog hardware inputs, 7–10
            /// discrete hardware inputs, 11–22 telemetry inputs, 23–24 analog outputs, 25–29
            /// frequency outputs, 30–33 valves, 34–38 solenoids, 39–42 relays, 43–50 LEDs and 51–66
            /// telemetry outputs, 67 entries in all. TerminalIndex and IOChannel both index into
            /// this table, so inserting or reordering entries moves every index after the change.
            /// </summary>
            static PhyChannel[] _ioInfo = new PhyChannel[] 
                {
                    new PhyChannel( "Sensor #1", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog ),
                    new PhyChannel( "Sensor #2", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog ),
                    new PhyChannel( "Sensor #3", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog ),
                    new PhyChannel( "ADC #4", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog ),
                    new PhyChannel( "ADC #5", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog ),
                    new PhyChannel( "ADC #6", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog ),
                    new PhyChannel( "ADC #7", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Analog ),
                    new PhyChannel( "DI #1", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "DI #2", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "DI #3", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "DI #4", edbDataDirection.Input, edbDataSource.Hardware, edbChannelType.Discrete ),
                    /// T-In
                    new PhyChannel( "Telem In #1", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete ),
                    new PhyChannel( "Telem In #2", edbDataDirection.Input, edbDataSource.Telemetry,edbChannelType.Discrete ),
                    new PhyChannel( "Telem In #3", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete ),
                    new PhyChannel( "Telem In #4", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete ),
                    new PhyChannel( "Telem In #5", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete ),
                    new PhyChannel( "Telem In #6", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete ),
                    new PhyChannel( "Telem In #7", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete ),
                    new PhyChannel( "Telem In #8", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete ),
                    new PhyChannel( "Telem In #9", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete ),
                    new PhyChannel( "Telem In #10", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete ),
                    new PhyChannel( "Telem In #11", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete ),
                    new PhyChannel( "Telem In #12", edbDataDirection.Input, edbDataSource.Telemetry, edbChannelType.Discrete ),

                    /// Physical Outputs
                    new PhyChannel( "AO #1", edbDataDirection.Output,edbDataSource.Hardware, edbChannelType.Analog ),
                    new PhyChannel( "AO #2", edbDataDirection.Output,edbDataSource.Hardware, edbChannelType.Analog ),
                    new PhyChannel( "FO #1", edbDataDirection.Output,edbDataSource.Hardware, edbChannelType.Frequency ),
                    new PhyChannel( "FO #2", edbDataDirection.Output,edbDataSource.Hardware, edbChannelType.Frequency ),
                    new PhyChannel( "FO #3", edbDataDirection.Output,edbDataSource.Hardware, edbChannelType.Frequency ),
                    new PhyChannel( "FO #4", edbDataDirection.Output,edbDataSource.Hardware, edbChannelType.Frequency ),
                    new PhyChannel( "FO #5", edbDataDirection.Output,edbDataSource.Hardware, edbChannelType.Frequency ),
                    new PhyChannel( "Valve #1", edbDataDirection.Output, edbDataSource.Hardware,edbChannelType.Discrete ),
                    new PhyChannel( "Valve #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "Valve #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "Valve #4", edbDataDirection.Output, edbDataSource.Hardware,edbChannelType.Discrete ),
                    new PhyChannel( "Solenoid #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "Solenoid #2", edbDataDirection.Output, edbDataSource.Hardware,edbChannelType.Discrete ),
                    new PhyChannel( "Solenoid #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "Solenoid #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "Solenoid #5", edbDataDirection.Output, edbDataSource.Hardware,edbChannelType.Discrete ),
                    new PhyChannel( "Relay #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "Relay #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "Relay #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "Relay #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "LED #1", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "LED #2", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "LED #3", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "LED #4", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "LED #5", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "LED #6", edbDataDirection.Output, edbDataSource.Hardware,edbChannelType.Discrete ),
                    new PhyChannel( "LED #7", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    new PhyChannel( "LED #8", edbDataDirection.Output, edbDataSource.Hardware, edbChannelType.Discrete ),
                    /// T-Out
                    new PhyChannel( "Telem Out #1", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #2", edbDataDirection.Output, edbDataSource.Application,edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #3", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #4", edbDataDirection.Output, edbDataSource.Application , edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #5", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #6", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #7", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #8", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #9", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #10", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #11", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #12", edbDataDirection.Output, edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #13", edbDataDirection.Output,edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #14", edbDataDirection.Output, edbDataSource.Application,edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #15", edbDataDirection.Output,edbDataSource.Application, edbChannelType.Discrete ),
                    new PhyChannel( "Telem Out #16", edbDataDirection.Output, edbDataSource.Application,edbChannelType.Discrete )
        };


            // Implementation object, everyone is parsed from data
            #region Data Array parser
            class Record : DeviceObject
            {
                /// <summary>
                /// The byte size of one record, matching its two DTByte fields.
                /// </summary>
                internal const int Sz = 2;

                /// <summary>
                /// The stored value is never kept: Read overwrites it with Ordinal after loading,
                /// and Write sets it to Ordinal before saving, so the saved byte always equals the
                /// record's position.
                /// </summary>
                private DTByte ioChannel;
                /// <summary>
                /// Zero selects discrete and any nonzero value reads as analog through IOType.
                /// Validate folds values above 1 back to 0 or 1.
                /// </summary>
                private DTByte ioType;

                public edbChannelType IOType
                {
                    // Any nonzero byte counts as analog here, so an out-of-range 5 reports Analog
                    // even before Validate maps it to an ordinal-based default.
                    get { return ioType.Value == 0 ? edbChannelType.Discrete : edbChannelType.Analog; }
                }

                public void Toggle()
                {
                    // Flips 0 to 1, and flips every nonzero value, including out-of-range ones, to
                    // 0.
                    ioType.Value = (byte) (ioType.Value == 0 ? 1 : 0);
                }

                public void Clear()
                {
                    // Forces the record back to discrete.
                    ioType.Value = 0;
                }

                /// <summary>
                /// Maps this record to its entry in _ioInfo, and the result depends on the current
                /// ioType as well as on Ordinal. Toggling a record therefore moves it between two
                /// different table entries.
                /// </summary>
                public int TerminalIndex
                {
                    get
                    {
                        // Records 0–3 land on the discrete inputs at 7–10 when discrete, or on the
                        // analog hardware inputs at 3–6 when analog. For example, Ordinal 1 gives
                        // 8 ("DI #2") as discrete and 4 ("ADC #5") as analog.
                        if( (this.Ordinal >= 0) && (this.Ordinal <= 3) )
                            return ioType.Value == 0 ? this.Ordinal + 7 : this.Ordinal + 3;
                        else
                        {
                            // Records from 4 up are re-based to zero. Discrete maps to 34 onward
                            // (solenoids) and analog maps to 25 onward (frequency outputs); for
                            // example, Ordinal 5 gives no = 1, so 35 ("Solenoid #2") or 26 ("FO
                            // #2").
                            int no = this.Ordinal - 4;
                            return ioType.Value == 0 ? no + 34 : no + 25;
                        }
                    }
                }

                /// <summary>
                /// plain constructor (those without a backend might want to do some default assignments
                /// </summary>
                public Record( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
                    : base( pIObj, objId, ofs, idx, fi )
                {
                }

                /// <summary>
                /// Leaves 0 and 1 unchanged and replaces any larger value with a default chosen by
                /// position: records 0–3 become discrete and later records become analog.
                /// </summary>
                public override void Validate()
                {
                    if( ioType.Value > 1 )
                    {
                        if( this.Ordinal < 4 )
                            ioType.Value = 0;
                        else
                            ioType.Value = 1;
                    }
                }

                public override void Read( System.IO.Stream stream )
                {
                    base.Read( stream );
                    // Runs after base.Read so that the loaded channel byte is replaced by this
                    // record's position.
                    ioChannel.Value = (byte) Ordinal;
                }

                public override void Write( System.IO.Stream stream )
                {
                    // Must run before base.Write so that the serialized channel byte is the
                    // current Ordinal. The byte cast keeps only the low eight bits.
                    ioChannel.Value = (byte) Ordinal;
                    base.Write( stream );
                }

                public override string ToString()
                {
                    // The display number is one-based, so Ordinal 0 with ioType 1 prints "Channel
                    // # 1 as Analog".
                    return string.Format( "Channel # {0} as {1}", Ordinal + 1, IOType.ToString() );
                }
            }
            #endregion

            /// <summary>
            /// Pairs a device object with one _ioInfo entry, chosen by its absolute index.
            /// Direction, source and channel class all come from that table entry, not from the
            /// handler.
            /// </summary>
            public class IOChannel : IIOChannel
            {
                /// <summary>
                /// The _ioInfo entry read at construction, used by IOType.
                /// </summary>
                private PhyChannel myChannelData;

                /// <summary>
                /// Absolute index into _ioInfo. IODirection and Source re-read the table through
                /// this index on each call, and it points at the same entry as myChannelData.
                /// </summary>
                private int myAbsIndex;

                public edbChannelType IOType
                {
                    get { return myChannelData.Cls; }
                }

                public edbDataDirection IODirection
                {
                    get { return _ioInfo[myAbsIndex].Dir; }
                }

                public edbDataSource Source
                {
                    get { return _ioInfo[myAbsIndex].Src; }
                }

                public IDeviceObject Handler
                {
                    get { return myHandler; }
                }

                private IDeviceObject myHandler = null;

                /// <summary>
                /// idx must lie within 0–66, or the array access throws IndexOutOfRangeException
                /// before any field is set.
                /// </summary>
                public IOChannel( IDeviceObject handler, int idx )
                {
                    myChannelData = ApplicationIOV4._ioInfo[idx];
                    myAbsIndex = idx;
                    myHandler = handler;
                }

                public override string ToString()
                {
                    // The text comes entirely from the handler, so the handler passed to the
                    // constructor must be non-null for this to work.
                    return myHandler.ToString();
                }
            }
        }

        /// <summary>
        /// Analog Input section
        /// </summary>
        [InhibitEditorPage]
        class AnalogIns : DeviceSection, IAnalogIns
        {
            /// <summary>
            /// Fixed section byte size returned by AccessSize. The 7 records of 60 bytes account
            /// for 420 of these 424 bytes.
            /// </summary>
            internal const int Sz = 424;
            #region Device Section Items

            /// <summary>
            /// Seven records that can be edited but not deleted or inserted, so items.Length is 7
            /// in the constructor loop. The ObjectID matches the id passed to the base constructor.
            /// </summary>
            [ObjectID( 216 ), DeviceArray( typeof( Record ), 7,
                                canEdit: true, canDel: false, canIns: false )]
            [InheritLvlUp]
            DTArray<IAnalogIn> items = null;

            public TDeviceArray<IAnalogIn> AnalogInputs
            {
                get { return items; }
            }
            #endregion

            /// <summary>
            /// Sets default names and per-channel scaling after the base constructor has populated
            /// items.
            /// </summary>
            public AnalogIns( IDeviceApplication pIApp )
                : base( pIApp, 216, SectionCode.Setup_Analog_Input, 10, 0 )
            {
                // BeginUpdate and CancelUpdates bracket the loop, so the batch of default
                // assignments is made inside one update block.
                App.BeginUpdate();
                for( int j = 0; j < items.Length; j++ )
                {
                    // Relies on every absolute item being this section's Record. A different type
                    // would make the cast yield null and the next line would throw.
                    Record rec = items.GetAbsItem( j ) as Record;

                    // Replaces the name the Record constructor set through
                    // ApplicationIO.GetDefaultName with the application's own default for absolute
                    // index j.
                    rec.Name = base.App.GetDefaultName( j, edbChannelType.Analog, edbDataDirection.Input );

                    // Chooses scaling defaults by channel. Channels 0 and 1 map a raw range of 0
                    // to 0x0FFFFFFF onto 0 to 1250, and channel 2 maps 0 to 65565 onto 0 to 125.
                    // Channels 3 through 6 map 0 to 0x7FFF (32767) onto 0 to 5000.
                    switch( j )
                    {
                        case 0:
                        case 1:
                            rec.InputZeroI = 0;
                            rec.InputSpanI = 0x0FFFFFFF;
                            rec.OutputZero = 0;
                            rec.OutputSpan = 1250.0F;
                            break;
                        // Unlike the other cases, this one uses the float setters, so its raw
                        // values pass through Translate rather than being stored directly.
                        case 2:
                            rec.InputZero = 0;
                            rec.InputSpan = 65565;
                            rec.OutputZero = 0;
                            rec.OutputSpan = 125.0F;
                            break;
                        default:
                            rec.InputZero = 0;
                            rec.InputSpan = 0x7FFF;
                            rec.OutputZero = 0;
                            rec.OutputSpan = 5000.0F;
                            break;
                    }
                }
                App.CancelUpdates();
            }

            /// <summary>
            /// Returns the fixed Sz whatever recordCount is passed.
            /// </summary>
            public override ushort AccessSize( int recordCount )
            {
                return Sz;
            }

            /// <summary>
            /// Record class for one Analog input
            /// </summary>
            class Record : DeviceObject, IAnalogIn
            {
                /// <summary>
                /// Byte size of one analog input record.
                /// </summary>
                internal const int Sz = 60;

                #region Device Attributes
                [FieldSize( 2, 19 )] private DTANSIString name;
                private DTEnum<edbSensorClass> sCls;
                private DTByte spare;
                /// <summary>
                /// Raw input zero and span are integers, while output zero and span are floats.
                /// Every setter for these four recomputes factor, so the factor tracks the current
                /// scaling.
                /// </summary>
                [ObjectID( 2 )] private DTInt32 inputZero;
                [ObjectID( 3 )] private DTInt32 inputSpan;
                [ObjectID( 4 )] private DTSingle outputZero;
                [ObjectID( 5 )] private DTSingle outputSpan;
                /// <summary>
                /// Derived slope with no ObjectID, written only by calcFactor and read by
                /// ConvertRaw and RevertEU.
                /// </summary>
                private DTSingle factor;

                public edbSensorClass SensorClass
                {
                    get { return sCls.Value; }
                    set { sCls.Value = value; }
                }

                public string Name
                {
                    get { return name.Value; }
                    set { name.Value = value; }
                }

                /// <summary>
                /// Hidden from the property grid, which shows InputZeroI instead. The getter widens
                /// the int to float, which loses precision above 2^24: 0x0FFFFFFF (268435455) reads
                /// back as 268435456.
                /// </summary>
                [Browsable( false )]
                public float InputZero
                {
                    get { return inputZero.Value; }
                    set
                    {
                        inputZero.Translate( value );
                        AnalogIns.Record.calcFactor( this );
                    }
                }


                /// <summary>
                /// Carries the same ObjectID as the underlying field and stores the integer
                /// unchanged, then recomputes the factor.
                /// </summary>
                [ObjectID( 2 )]
                public int InputZeroI
                {
                    get { return inputZero.Value; }
                    set
                    {
                        inputZero.Value = value;
                        AnalogIns.Record.calcFactor( this );
                    }
                }

                [Browsable( false )]
                public float InputSpan
                {
                    get { return inputSpan.Value; }
                    set
                    {
                        inputSpan.Translate( value );
                        AnalogIns.Record.calcFactor( this );
                    }
                }

                /// <summary>
                /// Integer view of the span, stored without conversion. The constructor uses it for
                /// channels 0 and 1.
                /// </summary>
                [ObjectID( 3 )]
                public int InputSpanI
                {
                    get { return inputSpan.Value; }
                    set
                    {
                        inputSpan.Value = value;
                        AnalogIns.Record.calcFactor( this );
                    }
                }

                public float OutputZero
                {
                    get { return outputZero.Value; }
                    set
                    {
                        outputZero.Value = value;
                        AnalogIns.Record.calcFactor( this );
                    }
                }

                public float OutputSpan
                {
                    get { return outputSpan.Value; }
                    set
                    {
                        outputSpan.Value = value;
                        AnalogIns.Record.calcFactor( this );
                    }
                }

                /// <summary>
                /// Linear scaling from raw to engineering units. For example, with inputZero 100,
                /// factor 0.5 and outputZero 10, a raw 300 gives (300 − 100) × 0.5 + 10 = 110.
                /// </summary>
                public float ConvertRaw( int value )
                {
                    return ( value - inputZero.Value ) * factor.Value + outputZero.Value;
                }
                /// <summary>
                /// Same formula for a fractional raw value, with the subtraction done in float.
                /// </summary>
                public float ConvertRaw( float value )
                {
                    return ( value - inputZero.Value ) * factor.Value + outputZero.Value;
                }

                /// <summary>
                /// Inverse of ConvertRaw, with the (int) cast truncating toward zero. With the
                /// example numbers above, 110 gives (110 − 10) / 0.5 + 100 = 300. The factor must
                /// be nonzero for a finite result.
                /// </summary>
                public int RevertEU( float value )
                {
                    return (int)( ( value - outputZero.Value ) / factor.Value + inputZero.Value );
                }
                #endregion

                public Record( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
                    : base( pIObj, objId, ofs, idx, fi )
                {
                    name.Value = ApplicationIO.GetDefaultName( idx, edbChannelType.Analog, edbDataDirection.Input );
                    // The factor starts at float.MinValue and stays there until a setter, Validate
                    // or Write recomputes it. A ConvertRaw call before then multiplies by that
                    // value.
                    factor.Value = float.MinValue;
                }

                public override void Validate()
                {
                    // Base validation runs first, so the factor is computed from the values after
                    // validation.
                    base.Validate();
                    calcFactor( this );
                }

                public override void Write( Stream stream )
                {
                    // Recomputes just before serializing so that the stored factor matches the
                    // zero and span being written.
                    calcFactor( this );
                    base.Write( stream );
                }

                public override string ObjectName
                {
                    get
                    {
                        // A non-empty user name wins. Otherwise the label is localized text plus a
                        // one-based number, so Ordinal 2 becomes "<text> #3".
                        string nameOvrd = Name;
                        if( !string.IsNullOrEmpty( nameOvrd ) )
                            return nameOvrd;
                        else
                            return string.Format( "{0} #{1}", Language.Name( 75, base.App ), Ordinal + 1);
                    }
                }

                /// <summary>
                /// The single place where factor is computed from the four scaling fields. Every
                /// setter, Validate and Write route through here.
                /// </summary>
                private static void calcFactor( AnalogIns.Record rec )
                {
                    rec.factor.Value = Miscellaneous.CalculateFactor( rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value,
                        rec.outputSpan.Value );
                }

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }

        /// <summary>
        /// Analog Input section
        /// </summary>
        [InhibitEditorPage]
        class AnalogInsV4 : DeviceSection, IAnalogIns
        {
            /// <summary>
            /// Fixed section byte size for this five-channel layout. The 5 records of 60 bytes
            /// account for 300 of these 304 bytes.
            /// </summary>
            internal const int Sz = 304;

            #region Device Section Items

            /// <summary>
            /// Five non-insertable, non-deletable records under the same ObjectID 216 as AnalogIns,
            /// so the constructor loop covers indexes 0–4.
            /// </summary>
            [ObjectID( 216 ), DeviceArray( typeof( Record ), 5,
                                canEdit: true, canDel: false, canIns: false )]
            [InheritLvlUp]
            DTArray<IAnalogIn> items = null;

            public TDeviceArray<IAnalogIn> AnalogInputs
            {
                get { return items; }
            }
            #endregion

            /// <summary>
            /// Same default procedure as AnalogIns, applied to five channels.
            /// </summary>
            public AnalogInsV4( IDeviceApplication pIApp )
                : base( pIApp, 216, SectionCode.Setup_Analog_Input, 10, 0 )
            {
                App.BeginUpdate();
                for( int j = 0; j < items.Length; j++ )
                {
                    // Assumes that each absolute item is this class's Record; the as-cast would
                    // give null otherwise.
                    Record rec = items.GetAbsItem( j ) as Record;

                    rec.Name = base.App.GetDefaultName( j, edbChannelType.Analog, edbDataDirection.Input );

                    // Channels 0 and 1 map 0 to 0x0FFFFFFF onto 0 to 1250, and channel 2 maps 0 to
                    // 0xFFFF (65535) onto 0 to 125. Channels 3 and 4 map 0 to 0x7FFF onto 0 to
                    // 5000.
                    switch( j )
                    {
                        case 0:
                        case 1:
                            rec.InputZeroI = 0;
                            rec.InputSpanI = 0x0FFFFFFF;
                            rec.OutputZero = 0;
                            rec.OutputSpan = 1250.0F;
                            break;
                        // Every case here uses the integer setters, so the raw defaults are stored
                        // without passing through Translate.
                        case 2:
                            rec.InputZeroI = 0;
                            rec.InputSpanI = 0xFFFF;
                            rec.OutputZero = 0;
                            rec.OutputSpan = 125.0F;
                            break;
                        default:
                            rec.InputZeroI = 0;
                            rec.InputSpanI = 0x7FFF;
                            rec.OutputZero = 0;
                            rec.OutputSpan = 5000.0F;
                            break;
                    }
                }
                App.CancelUpdates();
            }

            /// <summary>
            /// Returns the fixed Sz whatever recordCount is passed.
            /// </summary>
            public override ushort AccessSize( int recordCount )
            {
                return Sz;
            }

            /// <summary>
            /// Record class for one Analog input
            /// </summary>
            class Record : DeviceObject, IAnalogIn
            {
                /// <summary>
                /// Byte size of one analog input record, the same as in AnalogIns.
                /// </summary>
                internal const int Sz = 60;

                #region Device Attributes
                [FieldSize( 2, 19 )]
                private DTANSIString name;

                private DTEnum<edbSensorClass> sCls;
                private DTByte spare;
                [ObjectID( 2 )]
                private DTInt32 inputZero;

                [ObjectID( 3 )]
                private DTInt32 inputSpan;

                [ObjectID( 4 )]
                private DTSingle outputZero;

                [ObjectID( 5 )]
                private DTSingle outputSpan;
                /// <summary>
                /// Derived slope, rewritten by calcFactor from the zero and span fields.
                /// </summary>
                private DTSingle factor;

                public edbSensorClass SensorClass
                {
                    get { return sCls.Value; }
                    set { sCls.Value = value; }
                }

                public string Name
                {
                    get { return name.Value; }
                    set { name.Value = value; }
                }

                /// <summary>
                /// Float view of the integer zero, hidden from the property grid; the setter
                /// converts through Translate.
                /// </summary>
                [Browsable(false)]
                public float InputZero
                {
                    get { return inputZero.Value; }
                    set
                    {
                        inputZero.Translate( value );
                        AnalogInsV4.Record.calcFactor( this );
                    }
                }


                [ObjectID( 2 )]
                public int InputZeroI
                {
                    get { return inputZero.Value; }
                    set
                    {
                        inputZero.Value = value;
                        AnalogInsV4.Record.calcFactor( this );
                    }
                }

                /// <summary>
                /// Float view of the integer span, hidden from the property grid, with the same
                /// precision loss as InputZero for values above 2^24.
                /// </summary>
                [Browsable(false)]
                public float InputSpan
                {
                    get { return inputSpan.Value; }
                    set
                    {
                        inputSpan.Translate( value );
                        AnalogInsV4.Record.calcFactor( this );
                    }
                }

                [ObjectID( 3 )]
                public int InputSpanI
                {
                    get { return inputSpan.Value; }
                    set
                    {
                        inputSpan.Value = value;
                        AnalogInsV4.Record.calcFactor( this );
                    }
                }


                public float OutputZero
                {
                    get { return outputZero.Value; }
                    set
                    {
                        outputZero.Value = value;
                        AnalogInsV4.Record.calcFactor( this );
                    }
                }

                public float OutputSpan
                {
                    get { return outputSpan.Value; }
                    set
                    {
                        outputSpan.Value = value;
                        AnalogInsV4.Record.calcFactor( this );
                    }
                }

                /// <summary>
                /// Raw-to-engineering conversion: (raw − inputZero) × factor + outputZero.
                /// </summary>
                public float ConvertRaw( int value )
                {
                    return ( value - inputZero.Value ) * factor.Value + outputZero.Value;
                }
                public float ConvertRaw( float value )
                {
                    return ( value - inputZero.Value ) * factor.Value + outputZero.Value;
                }

                /// <summary>
                /// Reverses ConvertRaw and truncates the result toward zero. It needs a nonzero
                /// factor.
                /// </summary>
                public int RevertEU( float value )
                {
                    return (int)( ( value - outputZero.Value ) / factor.Value + inputZero.Value );
                }
                #endregion

                public Record( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
                    : base( pIObj, objId, ofs, idx, fi )
                {
                    name.Value = ApplicationIO.GetDefaultName( idx, edbChannelType.Analog, edbDataDirection.Input );
                    // The factor stays at float.MinValue until the first setter, Validate or Write
                    // call.
                    factor.Value = float.MinValue;
                }

                public override void Validate()
                {
                    base.Validate();
                    calcFactor( this );
                }

                /// <summary>
                /// Refreshes the factor before the base class serializes the fields.
                /// </summary>
                public override void Write( Stream stream )
                {
                    calcFactor( this );
                    base.Write( stream );
                }

                public override string ObjectName
                {
                    get
                    {
                        string nameOvrd = Name;
                        if( !string.IsNullOrEmpty( nameOvrd ) )
                            return nameOvrd;
                        else
                            return string.Format( "{0} #{1}", Language.Name( 75, base.App ), Ordinal + 1 );
                    }
                }

                /// <summary>
                /// Shared recompute routine used by every scaling setter in this record.
                /// </summary>
                private static void calcFactor( AnalogInsV4.Record rec )
                {
                    rec.factor.Value = Miscellaneous.CalculateFactor( rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value,
                        rec.outputSpan.Value );
                }

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }
        /// <summary>
        /// Analog Output section
        /// </summary>
        [InhibitEditorPage]
        class AnalogOuts : DeviceSection, IAnalogOuts
        {
            /// <summary>
            /// Fixed section byte size. The 2 records of 68 bytes account for 136 of these 140
            /// bytes.
            /// </summary>
            internal const int Sz = 140;

            #region Device Section Items

            /// <summary>
            /// Two fixed analog output records that can be edited but not added or removed.
            /// </summary>
            [ObjectID( 217 ),
            DeviceArray( typeof( Record ), 2,
                                canEdit: true, canDel: false, canIns: false )]
            [InheritLvlUp]
            DTArray<IAnalogOut> items = null;

            public TDeviceArray<IAnalogOut> AnalogOutputs
            {
                get { return items; }
            }
            #endregion

            /// <summary>
            /// Applies application default names, which replace the ones set in each Record
            /// constructor.
            /// </summary>
            public AnalogOuts( IDeviceApplication pIApp )
                : base( pIApp, 217, SectionCode.Setup_Analog_Output, 11, 0 )
            {
                // Default naming is bracketed by BeginUpdate and CancelUpdates, as in the input
                // sections.
                App.BeginUpdate();
                for( int j = 0; j < items.Length; j++ )
                {
                    Record rec = items.GetAbsItem( j ) as Record;
                    rec.Name = base.App.GetDefaultName( j, edbChannelType.Analog, edbDataDirection.Output );
                }
                App.CancelUpdates();
            }

            /// <summary>
            /// Returns the fixed Sz whatever recordCount is passed.
            /// </summary>
            public override ushort AccessSize( int recordCount )
            {
                return Sz;
            }

            /// <summary>
            /// Record class for one Analog output
            /// </summary>
            class Record : DeviceObject, IAnalogOut
            {
                /// <summary>
                /// Byte size of one analog output record.
                /// </summary>
                internal const int Sz = 68;

                #region Device Attributes
                [FieldSize( 2, 20 )]
                private DTANSIString name;

                /// <summary>
                /// All four scaling fields here are floats, so there are no integer views and no
                /// Translate step.
                /// </summary>
                [ObjectID( 2 )]
                private DTSingle inputZero;

                [ObjectID( 3 )]
                private DTSingle inputSpan;

                [ObjectID( 4 )]
                private DTSingle outputZero;

                [ObjectID( 5 )]
                private DTSingle outputSpan;
                /// <summary>
                /// Derived slope, kept current by calcFactor.
                /// </summary>
                private DTSingle factor;
                /// <summary>
                /// Exposed through IVa; its setter converts the incoming attribute with Translate.
                /// </summary>
                private DTVariableAttribute va;

                /// <summary>
                /// Tracking mode, read and written directly through Mode without further checks.
                /// </summary>
                [ObjectID( 6 )]
                private DTEnum<edbAOTrackMode> mode;

                /// <summary>
                /// this field indicates, whether the VA field directly access a control attribute from an inst (false),
                /// or whether it only copies the value from this record, copes...
                /// </summary>
                private DTByte valid;

                public edbAOTrackMode Mode
                {
                    get { return mode.Value; }
                    set { mode.Value = value; }
                }

                public string Name
                {
                    get { return name.Value; }
                    set { name.Value = value; }
                }

                public float InputZero
                {
                    get { return inputZero.Value; }
                    set
                    {
                        inputZero.Value = value;
                        Record.calcFactor( this );
                    }
                }

                public float InputSpan
                {
                    get { return inputSpan.Value; }
                    set
                    {
                        inputSpan.Value = value;
                        Record.calcFactor( this );
                    }
                }

                public float OutputZero
                {
                    get { return outputZero.Value; }
                    set
                    {
                        outputZero.Value = value;
                        Record.calcFactor( this );
                    }
                }

                public float OutputSpan
                {
                    get { return outputSpan.Value; }
                    set
                    {
                        outputSpan.Value = value;
                        Record.calcFactor( this );
                    }
                }

                /// <summary>
                /// The getter returns the field as the interface; the setter does not replace the
                /// field but converts the given value into it.
                /// </summary>
                public IVariableAttribute IVa
                {
                    get { return this.va; }
                    set { this.va.Translate( value ); }
                }
                #endregion

                /// <summary>
                /// Unlike the input records, this constructor sets complete scaling defaults (0 to
                /// 100 mapped onto 0 to 1) and calls calcFactor at once, so the factor is valid
                /// from creation.
                /// </summary>
                public Record( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
                    : base( pIObj, objId, ofs, idx, fi )
                {
                    name.Value = ApplicationIO.GetDefaultName( idx, edbChannelType.Analog, edbDataDirection.Output );
                    inputZero.Value = 0.0F;
                    inputSpan.Value = 100.0F;
                    outputZero.Value = 0.0F;
                    outputSpan.Value = 1.0F;
                    calcFactor( this );
                }

                public override void Validate()
                {
                    base.Validate();
                    calcFactor( this );
                }

                /// <summary>
                /// Validate runs after loading, so the factor is recomputed from the scaling values
                /// just read.
                /// </summary>
                public override void Read( Stream stream )
                {
                    base.Read( stream );
                    Validate();
                }

                public override void Write( Stream stream )
                {
                    // Keeps the serialized factor consistent with the current zero and span.
                    calcFactor( this );
                    base.Write( stream );
                }

                public override string ObjectName
                {
                    get
                    {
                        // Returns the user name if present, otherwise localized text 76 plus a
                        // one-based number; for example, Ordinal 0 gives "<text> #1".
                        string nameOvrd = Name;
                        if( !string.IsNullOrEmpty( nameOvrd ) )
                            return nameOvrd;
                        else
                            return string.Format( "{0} #{1}", Language.Name( 76, base.App ), Ordinal+ 1);
                    }
                }

                /// <summary>
                /// Recomputes the factor from the four float scaling fields.
                /// </summary>
                private static void calcFactor( AnalogOuts.Record rec )
                {
                    rec.factor.Value = Miscellaneous.CalculateFactor( rec.inputZero.Value, rec.inputSpan.Value, rec.outputZero.Value,
                        rec.outputSpan.Value );
                }

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }

        /// <summary>
        /// Discrete Input section
        /// </summary>
        [InhibitEditorPage]
        class DiscreteIns : DeviceSection, IDiscreteIns
        {
            /// <summary>
            /// Fixed section byte size. The 16 records of 44 bytes account for 704 of these 708
            /// bytes.
            /// </summary>
            internal const int Sz = 708;

            #region Device Section Items

            /// <summary>
            /// Sixteen discrete input records that can be edited but not inserted or deleted.
            /// </summary>
            [ObjectID( 66 ),
            DeviceArray( typeof( Record ), 16,
                                 canEdit: true, canDel: false, canIns: false )]
            [InheritLvlUp]
            DTArray<IDiscreteIn> items = null;

            public TDeviceArray<IDiscreteIn> DiscreteInputs
            {
                get { return items; }
            }
            #endregion

            /// <summary>
            /// Renames all sixteen records with the application's defaults inside an update
            /// bracket.
            /// </summary>
            public DiscreteIns( IDeviceApplication pIApp )
                : base( pIApp, 66, SectionCode.Setup_Discrete_Input, 12, 0 )
            {
                App.BeginUpdate();
                for( int j = 0; j < items.Length; j++ )
                {
                    Record rec = items.GetAbsItem( j ) as Record;
                    rec.Name = base.App.GetDefaultName( j, edbChannelType.Discrete, edbDataDirection.Input );

                }
                App.CancelUpdates();
            }

            /// <summary>
            /// Returns the fixed Sz whatever recordCount is passed.
            /// </summary>
            public override ushort AccessSize( int recordCount )
            {
                return Sz;
            }

            /// <summary>
            /// Record class for one Discrete input
            /// </summary>
            class Record : DeviceObject, IDiscreteIn
            {
                /// <summary>
                /// Byte size of one discrete input record.
                /// </summary>
                internal const int Sz = 44;

                #region Device Attributes
                [FieldSize( 2, 20 )]
                private DTANSIString name;

                /// <summary>
                /// Sense state, defaulted to Closed by the constructor and limited by Validate to
                /// byte values 0 and 1.
                /// </summary>
                [ObjectID( 9 )]
                private DTEnum<edbDiscreteActiveState> senseState;

                /// <summary>
                /// Filler bytes that follow the state field; no property reads or writes them.
                /// </summary>
                [FieldSize( 1, 3 )]
                private DTBytes padding;

                public string Name
                {
                    get { return name.Value; }
                    set { name.Value = value; }
                }

                public edbDiscreteActiveState State
                {
                    get { return senseState.Value; }
                    set { senseState.Value = value; }
                }

                /// <summary>
                /// Hidden from the property grid. It always reports Standard, and the setter
                /// discards any value assigned.
                /// </summary>
                [Browsable( false )]
                public edbInputDiscreteAction Mode
                {
                    get { return edbInputDiscreteAction.Standard; }
                    set { }
                }
                #endregion

                public Record( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
                    : base( pIObj, objId, ofs, idx, fi )
                {
                    name.Value = ApplicationIO.GetDefaultName( idx, edbChannelType.Discrete, edbDataDirection.Input );
                    // Sets Closed as the default sense state before any data is read.
                    senseState.Value = edbDiscreteActiveState.Closed;
                }

                public override void Validate()
                {
                    // Any enum value whose byte exceeds 1 is forced to Closed; values 0 and 1 are
                    // left unchanged. This override does not call base.Validate.
                    if( (byte) senseState.Value > 1 )
                        senseState.Value = edbDiscreteActiveState.Closed;
                }

                public override string ObjectName
                {
                    get
                    {
                        string nameOvrd = Name;
                        // A non-empty user name wins. Otherwise the label is localized text with a
                        // space and a one-based number but no '#', for example "<text> 4" for
                        // Ordinal 3.
                        if( !string.IsNullOrEmpty( nameOvrd ) )
                            return nameOvrd;
                        else
                            return string.Format( "{0} {1}", Language.Name( MAX_CMP_PIVOTS, base.App ), Ordinal + 1 );
                    }
                }

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }

        /// <summary>
        /// Discrete Output section
        /// </summary>
        [InhibitEditorPage]
        class DiscreteOuts : DeviceSection, IDiscreteOuts
        {
            /// <summary>
            /// Fixed section byte size. The 32 records of 44 bytes account for 1408 of these 1412
            /// bytes.
            /// </summary>
            internal const int Sz = 1412;

            #region Device Section Items

            /// <summary>
            /// Thirty-two fixed discrete output records that can be edited but not inserted or
            /// deleted.
            /// </summary>
            [ObjectID( 219 ),
            DeviceArray( typeof( Record ), 32,
                                 canEdit: true, canDel: false, canIns: false )]
            [InheritLvlUp]
            DTArray<IDiscreteOut> items = null;

            public TDeviceArray<IDiscreteOut> DiscreteOutputs
            {
                get { return items; }
            }
            #endregion

            /// <summary>
            /// Gives every output the application's default discrete output name inside an update
            /// bracket.
            /// </summary>
            public DiscreteOuts( IDeviceApplication pIApp )
                : base( pIApp, 219, SectionCode.Setup_Discrete_Output, 13, 0 )
            {
                App.BeginUpdate();
                for( int j = 0; j < items.Length; j++ )
                {
                    Record rec = items.GetAbsItem( j ) as Record;
                    rec.Name = base.App.GetDefaultName( j, edbChannelType.Discrete, edbDataDirection.Output );
                }
                App.CancelUpdates();
            }

            /// <summary>
            /// Returns the fixed Sz whatever recordCount is passed.
            /// </summary>
            public override ushort AccessSize( int recordCount )
            {
                return Sz;
            }

            /// <summary>
            /// Record class for one Discrete output
            /// </summary>
            class Record : DeviceObject, IDiscreteOut
            {
                /// <summary>
                /// Byte size of one discrete output record, the same as a discrete input record.
                /// </summary>
                internal const int Sz = 44;

                #region Device Attributes
                [FieldSize( 2, 20 )]
                private DTANSIString name;

                /// <summary>
                /// Active state, defaulted to Energized. With no Validate override, values read
                /// from data are kept as they are.
                /// </summary>
                [ObjectID( 9 )]
                private DTEnum<edbDiscreteOutputActiveState> data;

                [FieldSize( 1, 3 )]
                private DTBytes padding;


                public string Name
                {
                    get { return name.Value; }
                    set { name.Value = value; }
                }

                public edbDiscreteOutputActiveState State
                {
                    get { return data.Value; }
                    set { data.Value = value; }
                }
                #endregion

                public Record( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
                    : base( pIObj, objId, ofs, idx, fi )
                {
                    name.Value = ApplicationIO.GetDefaultName( idx, edbChannelType.Discrete, edbDataDirection.Output );
                    // New records start Energized until data is read or a value is assigned.
                    data.Value = edbDiscreteOutputActiveState.Energized;
                }

                public override string ObjectName
                {
                    get
                    {
                        // Reads the field directly rather than through Name. An empty name falls
                        // back to localized text 32 plus a one-based number, for example "<text>
                        // 1".
                        string nameOvrd = name.Value;
                        if( !string.IsNullOrEmpty( nameOvrd ) )
                            return nameOvrd;
                        else
                            return string.Format( "{0} {1}", Language.Name( 32, base.App ), Ordinal + 1 );
                    }
                }

                public override string ToString()
                {
                    return this.ObjectName;
                }
            }
        }


        /// <summary>
        /// Frequency Output section
        /// </summary>
        [InhibitEditorPage]
        partial class FrequencyOuts : DeviceSection, IFrequencyOuts
        {
            /// <summary>
            /// Fixed section byte size. The 5 records of 72 bytes account for 360 of these 364
            /// bytes.
            /// </summary>
            internal const int Sz = 364;

            #region Device Section Items

            /// <summary>
            /// Five frequency output records that can be edited but not inserted or deleted.
            /// </summary>
            [ObjectID( 221 ),
            DeviceArray( typeof( Record ), 5,
                                 canEdit: true, canDel: false, canIns: false )]
            [InheritLvlUp]
            DTArray<IFrequencyOut> items = null;

            public TDeviceArray<IFrequencyOut> FrequencyOutputs
            {
                get { return items; }
            }
            #endregion

            /// <summary>
            /// Uses the frequency-output default names, indexed by absolute position j.
            /// </summary>
            public FrequencyOuts( IDeviceApplication pIApp )
                : base( pIApp, 221, SectionCode.Setup_Frequency_Output, 15, 0 )
            {
                App.BeginUpdate();
                for( int j = 0; j < items.Length; j++ )
                {
                    Record rec = items.GetAbsItem( j ) as Record;
                    rec.Name = base.App.GetDefaultName( j, edbChannelType.Frequency, edbDataDirection.Output );
                }
                App.CancelUpdates();
            }

            /// <summary>
            /// Returns the fixed Sz whatever recordCount is passed.
            /// </summary>
            public override ushort AccessSize( int recordCount )
            {
                return Sz;
            }

            /// <summary>
            /// Record class for one Frequency output
            /// </summary>
            partial class Record : DeviceObject, IFrequencyOut
            {
                /// <summary>
                /// Byte size of one frequency output record.
                /// </summary>
                internal const int Sz = 72;
                const float MCLK = 36000000.0F;
                const int MaxDivider = 0x10000000;

                #region Device Attributes
                [FieldSize( 2, 20 )]
                private DTANSIString name;

                /// <summary>
                /// Scaling fields share ObjectIDs 2–5 and the float layout of the analog output
                /// record.
                /// </summary>
                [ObjectID( 2 )]
                private DTSingle inputZero;

                [ObjectID( 3 )]
                private DTSingle inputSpan;

                [ObjectID( 4 )]
                private DTSingle outputZero;

                [ObjectID( 5 )]
                private DTSingle outputSpan;
                /// <summary>
                /// Derived slope, stored in the record alongside the four scaling values.
                /// </summary>
                private DTSingle factor;
                private DTVariableAttribute va;

                /// <summary>
                /// Tracking mode, exposed unchanged through Mode.
                /// </summary>
                [ObjectID( 6 )]
                private DTEnum<edbAOTrackMode> mode;

                private DTByte spare;
                private DTByte prs0;
                private DTByte prs1;
                private DTUInt16 period;

                public edbAOTrackMode Mode
                {
                    get { return mode.Value; }
                    set { mode.Value = value; }
                }

                public string Name
                {
                    get { return name.Value; }
                    set { name.Value = value; }
                }
                #endregion
            }
        }
    }
}
