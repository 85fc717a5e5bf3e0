/*
 * Holds the analysis results of a hybrid analyzer: a Record parsed from a stream as a header
 * followed by 20 fixed-size component slots. The first byte of each slot selects the item type:
 * Component, ComponentApp, ComponentTCD for chromatography peaks, or ComponentPD for a rate
 * derived from zero, start and end readings. TCD entries derive height and area, optionally
 * corrected for a sloped baseline, and PD entries derive a clamped rate. The Record gathers timed
 * events and info text from its items, appends new items through CreateCompatible, and copies its
 * header from other results through the Initialize overloads.
 */
#region Using Directives

using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Reflection;

using Mibedor.Devices.Hardware;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Utilities;

#endregion

namespace Mibedor.Devices.Hardware.ClassE
{
    /// <summary>
    /// An implementation class for E-Analyzer (hybird) devices.
    /// </summary>
    internal partial class Hybrid
    {
        #region AnalysisResults Implementation

        private partial class AnalysisResults : DeviceSection, IAnalysisResults
        {
            #region Component Table Implementation
            private partial class ComponentTCD : DeviceObject,
                IAnalysisResultItemTCD
            {
                #region Constructors

                /// <summary>
                /// Both positional constructors only pass their arguments to DeviceObject; no
                /// component fields are set here.
                /// </summary>
                public ComponentTCD( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
                    : base( pIObj, objId, ofs, idx, fi )
                {
                }

                public ComponentTCD( IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi )
                    : base( pISec, objId, ofs, idx, fi )
                {
                }

                /// <summary>
                /// Record.Read has already taken the sensor class/ID byte from the stream before
                /// calling this constructor. That byte is stored directly, and child 0 is skipped
                /// so the remaining children read the rest of the slot in order.
                /// </summary>
                public ComponentTCD( IDeviceObject pIObj, byte pSensorClassAndID, Stream stream )
                    : base( pIObj, -1, 0, -1, null )
                {
                    //
                    // Create all the analysis fields and parse the file
                    //
                    this.sensorClassAndID.Value = pSensorClassAndID;
                    for ( int s = 1; s < this.children.Length; s++ )
                    {
                        this.children[ s ].Read( stream );
                    }
                }

                /// <summary>
                /// CreateCompatible uses this constructor with the offset and index of the next
                /// free slot; all field values come from _init.
                /// </summary>
                public ComponentTCD(
                    IDeviceObject pIObj, int objId, uint ofs, int idx, // Basic properties
                    byte pSensorClassAndID,
                    IMoleComponentCalItem iCalItem
                )
                    : base( pIObj, objId, ofs, idx, null )
                {
                    _init( this, pSensorClassAndID, iCalItem );
                }

                /// <summary>
                /// Fills a new TCD entry from a calibration item. A plain calibration item sets
                /// only the pivot and table IDs; a TCD calibration item also copies its baseline
                /// removal and analysis methods. Ordinal is cast to byte, so 256 would be stored as
                /// 0.
                /// </summary>
                private static void _init( ComponentTCD cmp, byte pSensorClassAndID, IMoleComponentCalItem iCalItem )
                {
                    cmp.sensorClassAndID.Value = pSensorClassAndID;
                    if ( iCalItem != null )
                    {
                        cmp.pivotTableID.Value = iCalItem.PivotID;
                        cmp.calTableID.Value = (byte) iCalItem.Ordinal;

                        // For a calibration item that is not TCD-specific, blMethod and anaMethod
                        // keep whatever values the fields already hold.
                        if ( iCalItem is IMoleComponentCalItemTCD )
                        {
                            cmp.blMethod.Value = ( iCalItem as IMoleComponentCalItemTCD ).BaselineRemovalMethod.Value;
                            cmp.anaMethod.Value = ( iCalItem as IMoleComponentCalItemTCD ).AnalysisMethod.Value;
                        }
                    }
                    else
                    {
                        // With no calibration item, both IDs become 0xff, the value PublishEvents
                        // reads as no calibration table, and the defaults are a Drop baseline and
                        // Area analysis.
                        cmp.pivotTableID.Value = 0xff;
                        cmp.calTableID.Value = 0xff;
                        cmp.blMethod.Value = edbBaselineMethod.Drop;
                        cmp.anaMethod.Value = edbAnalyticalMethod.Area;
                    }
                }
                #endregion

                #region our event ordinal mapping
                /// <summary>
                /// Handles a single time index. Start is checked first, then max, then stop, and
                /// only the first exact match adds a line. If start and max share tick 120, only
                /// the Start line appears.
                /// </summary>
                private static void _locateEventOnIndex( ComponentTCD pk, List<string> list, int timeIndex )
                {
                    if ( pk.startTm.Value == timeIndex )
                        list.Add( _formatPeakEvent( pk, "Start", pk.startTm ) );
                    else if ( pk.maxTm.Value == timeIndex )
                        list.Add( _formatPeakEvent( pk, "Max.", pk.maxTm ) );
                    else if ( pk.stopTm.Value == timeIndex )
                        list.Add( _formatPeakEvent( pk, "Stop", pk.stopTm ) );
                }
                /// <summary>
                /// Handles a time range, where each event is tested with _isTimeMatch. A matching
                /// start or stop adds an event line, and a matching max adds the peak summary.
                /// </summary>
                private static void _appendEvents( ComponentTCD pk, List<string> list, int minIndex, int maxIndex )
                {
                    if ( _isTimeMatch( pk.startTm.Value, minIndex, maxIndex ) )
                        list.Add( _formatPeakEvent( pk, "Start", pk.startTm ) );

                    if ( _isTimeMatch( pk.maxTm.Value, minIndex, maxIndex ) )
                        _formatPeakInfo( pk, list );

                    // When the stop does not match but the whole range lies inside start..stop,
                    // the summary is added as well. For a peak at 100..200, the range 140..160
                    // reaches the summary through this branch.
                    if ( _isTimeMatch( pk.stopTm.Value, minIndex, maxIndex ) )
                        list.Add( _formatPeakEvent( pk, "Stop", pk.stopTm ) );
                    else if ( minIndex >= pk.startTm.Value && maxIndex <= pk.stopTm.Value )
                        _formatPeakInfo( pk, list );
                }
                /// <summary>
                /// State 5 is the value the State property reports as Processed; only then is the
                /// peak titled by its pivot name. Otherwise the peak is numbered by Ordinal+1. The
                /// area line prints the stored rawArea field, not the slope-corrected area.
                /// </summary>
                private static void _formatPeakInfo( ComponentTCD pk, List<string> list )
                {
                    if ( pk.state.Value == 5 )
                    {
                        string s = pk.App.GetPivotName( pk.PivotID );
                        list.Add( string.Format( "Peak {0} [RT @ {1}]", s, pk.maxTm.ToString() ) );
                    }
                    else
                        list.Add( string.Format( "Peak #{0} [RT @ {1}]", pk.Ordinal + 1, pk.maxTm.ToString() ) );

                    list.Add( string.Format( "Raw Area: {0}", pk.rawArea ) );
                }
                /// <summary>
                /// Numbers the peak by PivotID+1, so pivot 2 gives "Peak #3 - Start @ …"; the time
                /// text comes from the tick field's own ToString.
                /// </summary>
                private static string _formatPeakEvent( ComponentTCD pk, string str, DTAnalysisTicks15 timeIndex )
                {
                    return string.Format( "Peak #{0} - {1} @ {2}", pk.PivotID + 1, str, timeIndex.ToString() );
                }
                #endregion

                #region private static computational methods

                /// <summary>
                /// Scales the raw value by dividing by the gain (skipped when the gain is zero) and
                /// then adding the offset. Example: raw 1000, gain 4, offset 2 gives 252.
                /// </summary>
                private static float _getValue( ComponentTCD cmp )
                {
                    float result = _getRawValue( cmp, cmp.blMethod.Value, cmp.anaMethod.Value );
                    if ( cmp.gain.Value != 0 )
                        result = result / cmp.gain.Value;

                    return result + cmp.offset.Value;
                }

                /// <summary>
                /// Uses the entry's own baseline and analysis methods.
                /// </summary>
                private static long _getRawValue( ComponentTCD cmp )
                {
                    return _getRawValue( cmp, cmp.blMethod.Value, cmp.anaMethod.Value );
                }
                /// <summary>
                /// Picks between height and area. With a Slope baseline, both are first replaced by
                /// their slope-corrected values. Height and FixedHeight return the height, and
                /// every other analysis method returns the area.
                /// </summary>
                private static long _getRawValue( ComponentTCD cmp, edbBaselineMethod blMethod, edbAnalyticalMethod anaMethod )
                {
                    int h = cmp.rawHeight.Value;
                    long a = cmp.rawArea.Value;

                    if ( blMethod == edbBaselineMethod.Slope )
                    {
                        h = _heightCorrectionToSlope( cmp );
                        a = _areaCorrectionToSlope( cmp );
                    }
                    
                    switch ( anaMethod )
                    {
                        case edbAnalyticalMethod.Height:
                        case edbAnalyticalMethod.FixedHeight:
                            return h;
                    }

                    return a;
                }
                /// <summary>
                /// Subtracts the triangle between the peak's start and stop values from the raw
                /// area, leaving the area above the sloped baseline. The result is clamped at zero.
                /// </summary>
                private static long _areaCorrectionToSlope( ComponentTCD cmp )
                {
                    long result = cmp.rawArea.Value;

                    // Trapazoid = Area - "corrective triangle"
                    long t = (long) ( cmp.stopTm.Value - cmp.startTm.Value );
                    int l = cmp.startVl.Value < cmp.stopVl.Value ? cmp.startVl.Value : cmp.stopVl.Value;
                    int h = cmp.startVl.Value > cmp.stopVl.Value ? cmp.startVl.Value : cmp.stopVl.Value;
                    // (h - l) / 2 is integer division. Example: start value 10, stop value 25,
                    // duration 40 gives 15 / 2 = 7, then 7 * 40 = 280 subtracted from the area.
                    long c = ( ( h - l ) / 2 ) * t;

                    result -= c;

                    if ( result < 0 )
                        result = 0;

                    return result;
                }
                /// <summary>
                /// Returns the raw height re-measured against a straight line from start to stop. A
                /// peak whose stop tick is not after its start tick gives 0.
                /// </summary>
                private static int _heightCorrectionToSlope( ComponentTCD cmp )
                {
                    int t = cmp.stopTm.Value - cmp.startTm.Value;
                    int height = cmp.rawHeight.Value;
                    if ( t > 0 )
                    {
                        // The slope is computed in floating point, so a rise of 30 over 40 ticks
                        // gives m = 0.75 rather than 0.
                        float m = (float) ( cmp.stopVl.Value - cmp.startVl.Value ) / ( cmp.stopTm.Value - cmp.startTm.Value );
                        // vl is the baseline value under the apex. Example: start 100 at value 10,
                        // stop 140 at value 40, max at 120 gives m = 0.75 and vl = 15 + 10 = 25.
                        int vl = (int) ( m * ( cmp.maxTm.Value - cmp.startTm.Value ) ) + cmp.startVl.Value;
                        int l = cmp.startVl.Value < cmp.stopVl.Value ? cmp.startVl.Value : cmp.stopVl.Value;
                        // Adds the lower end value and subtracts the baseline under the apex.
                        // Continuing the example with raw height 500: 500 + 10 - 25 = 485.
                        height += l;
                        height -= vl;

                        return height;
                    }

                    return 0;
                }
                #endregion
                //-------------------------------------------------------------

                #region IAnalysisResultItemTCD Properties

                public bool IsValid
                {
                    get
                    {
                        // States 3 up to MAX_TIMED_EVENTS - 1 are valid, so Started (1), Ended
                        // (2), and the MAX_TIMED_EVENTS value the State setter writes for Invalid
                        // all fail.
                        return ( this.state.Value > 2 && this.state.Value < MAX_TIMED_EVENTS );
                    }
                }
                public edbSensorClass SensorClass
                {
                    get
                    {
                        return edbSensorClass.TCD;
                    }
                }
                public int SensorID
                {
                    get
                    {
                        // Derived from the combined sensor class/ID byte; the class part is fixed
                        // to TCD by SensorClass.
                        return _convertSensorClassAndIDToSensor(
                            this.sensorClassAndID.Value
                        );
                    }
                }
                public int PivotID
                {
                    get { return this.pivotTableID.Value; }
                    // Only the low byte is kept, so 300 would be stored as 44.
                    set { this.pivotTableID.Value = (byte) value; }
                }
                public int CalibrationTableID
                {
                    get { return this.calTableID.Value; }
                    set { this.calTableID.Value = (byte) value; }
                }
                /// <summary>
                /// Reads the same field as CalibrationTableID; assignments are ignored.
                /// </summary>
                public int CalibrationTableItemID
                {
                    get { return this.calTableID.Value; }
                    set { }
                }

                /// <summary>
                /// Adds no events unless IsValid holds. Otherwise it adds three events, Start
                /// (0xf0), Max. (0xf2) and Stop (0xf1), each flagged by whether a calibration table
                /// is assigned, that is, calTableID other than 0xff.
                /// </summary>
                public void PublishEvents( List<ITimedEvent> list )
                {
                    if ( IsValid )
                    {
                        list.Add( new ComponentEvent( this, this.SensorID, 0xf0, this.startTm, "Start", this.calTableID.Value != 0xff ) );
                        list.Add( new ComponentEvent( this, this.SensorID, 0xf2, this.maxTm, "Max.", this.calTableID.Value != 0xff ) );
                        list.Add( new ComponentEvent( this, this.SensorID, 0xf1, this.stopTm, "Stop", this.calTableID.Value != 0xff ) );
                    }
                }
                public string[] GetRawDataHeaders()
                {
                    // The headers come from objids, so they line up position for position with the
                    // values from PublishRawData.
                    return Utilities.Formatting.GetObjectIDNames( objids, this.SensorClass );
                }
                public string[] PublishRawData()
                {
                    return _getRawData( this );
                }
                /// <summary>
                /// A zero-width range gets an exact-tick lookup, and a wider range gets the overlap
                /// logic of _appendEvents.
                /// </summary>
                public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
                {
                    if ( minTimeIndex == maxTimeIndex )
                        _locateEventOnIndex( this, list, minTimeIndex );
                    else
                        _appendEvents( this, list, minTimeIndex, maxTimeIndex );
                }
                public edbItemsStateTCD State
                {
                    get
                    {
                        // Both 3 and 4 read as Captured, but the setter writes Captured as 3, so a
                        // stored 4 becomes 3 after a get/set round trip.
                        switch ( this.state.Value )
                        {
                            case 1: return edbItemsStateTCD.Started;
                            case 2: return edbItemsStateTCD.Ended;
                            case 3: return edbItemsStateTCD.Captured;
                            case 4: return edbItemsStateTCD.Captured;
                            case 5: return edbItemsStateTCD.Processed;
                            case 6: return edbItemsStateTCD.Summed;
                            case 7: return edbItemsStateTCD.Summation;
                            default: return edbItemsStateTCD.Invalid;
                        }
                    }
                    set
                    {
                        switch ( value )
                        {
                            case edbItemsStateTCD.Started: this.state.Value = 1; break;
                            case edbItemsStateTCD.Ended: this.state.Value = 2; break;
                            case edbItemsStateTCD.Captured: this.state.Value = 3; break;
                            case edbItemsStateTCD.Processed: this.state.Value = 5; break;
                            case edbItemsStateTCD.Summed: this.state.Value = 6; break;
                            case edbItemsStateTCD.Summation: this.state.Value = 7; break;
                            // Any other value, including Invalid, stores MAX_TIMED_EVENTS, which
                            // IsValid rejects.
                            default: this.state.Value = MAX_TIMED_EVENTS; break;
                        }
                    }
                }
                public ushort StartTm
                {
                    get { return this.startTm.Value; }
                    set { this.startTm.Value = value; }
                }
                public int StartVl
                {
                    get { return this.startVl.Value; }
                    set { this.startVl.Value = value; }
                }
                public ushort MaxTm
                {
                    get { return this.maxTm.Value; }
                    set { this.maxTm.Value = value; }
                }
                public string RawHeight
                {
                    get
                    {
                        // A summation entry (state 7) shows "- S -" instead of a height, and a
                        // Slope baseline shows the corrected height as a number.
                        if ( this.state.Value == 7 )
                            return "- S -";

                        if ( this.blMethod.Value == edbBaselineMethod.Slope )
                            return _heightCorrectionToSlope( this ).ToString();

                        // Otherwise the text form of the raw field is returned; the setter parses
                        // text back through Translate.
                        return this.rawHeight.Text;
                    }
                    set { this.rawHeight.Translate( value ); }
                }
                public ushort StopTm
                {
                    get { return this.stopTm.Value; }
                    set { this.stopTm.Value = value; }
                }
                public int StopVl
                {
                    get { return this.stopVl.Value; }
                    set { this.stopVl.Value = value; }
                }
                /// <summary>
                /// Returns the slope-corrected area for a Slope baseline and the stored area
                /// otherwise; the setter always writes the raw field.
                /// </summary>
                public long RawArea
                {
                    get
                    {
                        // Avoid formatting/parsing HEX default value in Text
                        if ( blMethod.Value == edbBaselineMethod.Slope )
                            return _areaCorrectionToSlope( this );

                        return this.rawArea.Value;
                    }
                    set
                    {
                        this.rawArea.Value = value;
                    }
                }
                /// <summary>
                /// Always the uncorrected stored height, whatever the baseline method.
                /// </summary>
                public int BitHeight
                {
                    get
                    {
                        return this.rawHeight.Value;
                    }
                    set
                    {
                        this.rawHeight.Value = value;
                    }
                }
                /// <summary>
                /// The public argument order is (method, removal); it is swapped here to match the
                /// private helper's (baseline, method) order.
                /// </summary>
                public long GetRawValue( edbAnalyticalMethod method, edbBaselineMethod removal )
                {
                    return _getRawValue( this, removal, method );
                }
                /// <summary>
                /// Only TCD calibration items are supported; any other item throws
                /// NotImplementedException. A summation entry uses its stored area as is, and any
                /// other entry uses the raw value chosen by the calibration's own methods.
                /// </summary>
                public float GetComponentValue( IMoleComponentCalItem calItem )
                {
                    if ( calItem is IMoleComponentCalItemTCD )
                    {
                        IMoleComponentCalItemTCD cal = calItem as IMoleComponentCalItemTCD;
                        double rv;

                        if ( state.Value == 7 ) // LEL Summation
                            rv = rawArea.Value;
                        else
                            rv = _getRawValue( this, cal.BaselineRemovalMethod.Value, cal.AnalysisMethod.Value );

                        // With a positive cutoff, the value is zeroed when the uncorrected raw
                        // height is below the cutoff. Example: cutoff 50 and raw height 40 give 0.
                        if ( cal.Cutoff > 0 )   // "Noise gate"
                            if ( rawHeight.Value < cal.Cutoff )
                                rv = 0;

                        return Miscellaneous.CalculateComponentDiv( rv, calItem );
                    }
                    else
                        throw new NotImplementedException();
                }

                private float simValue = float.MinValue;

                #endregion

                /// <summary>
                /// The object IDs are in the same order as the values _getRawData fills: start
                /// time, start value, max time, height, stop time, stop value, area.
                /// </summary>
                private static int[] objids = { 171, 172, 125, 175, 173, 174, 176 };
                private static string[] _getRawData( ComponentTCD cmp )
                {
                    string[] values = new string[ objids.Length ];
                    values[ 0 ] = cmp.startTm.Text;
                    values[ 1 ] = cmp.startVl.Text;
                    values[ 2 ] = cmp.maxTm.Text;
                    values[ 3 ] = cmp.rawHeight.Text;
                    values[ 4 ] = cmp.stopTm.Text;
                    values[ 5 ] = cmp.stopVl.Text;
                    values[ 6 ] = cmp.rawArea.Text;

                    return values;
                }
            }

            /// <summary>
            /// Entry for a sensor reported as the H2S class, whose result is a falling rate
            /// measured between a start and an end reading, with an earlier zero reading for
            /// reference.
            /// </summary>
            private class ComponentPD : DeviceObject,
                IAnalysisResultItemPDHybrid
            {
                #region Device Field Definition

                /// <summary>
                /// sensorClassAndID is set from the byte Record.Read has already consumed; the
                /// stream constructor reads only the fields after it.
                /// </summary>
                private DTByte sensorClassAndID;
                private DTByte pivotTableID;
                private DTByte calTableID;
                private DTByte state;
                private DTSingle gain;
                private DTSingle offset;
                private DTSingle mvMotorStart;
                private DTAnalysisTicks15 zeroTm;
                private DTSingle zeroVl;
                private DTAnalysisTicks15 startTm;
                private DTSingle startVl;
                private DTAnalysisTicks15 endTm;
                private DTSingle endVl;

                /// <summary>
                /// Padding is part of the entry's layout only; no shown member reads it.
                /// </summary>
                [FieldSize( 1, 6 )]
                private DTBytes padding;

                #endregion
                
                #region Constructors

                public ComponentPD(
                    IDeviceObject pIObj, int objId, uint ofs, int idx, // Basic properties
                    FieldInfo fi
                )
                    : base( pIObj, objId, ofs, idx, fi )
                {
                }

                public ComponentPD( IDeviceSection pISec, int objId, uint ofs, int idx, FieldInfo fi )
                    : base( pISec, objId, ofs, idx, fi )
                {
                }

                /// <summary>
                /// Same pattern as the TCD stream constructor: the first byte is passed in, and
                /// child 0 is skipped when reading the rest.
                /// </summary>
                public ComponentPD( IDeviceObject pIObj, byte pSensorClassAndID, Stream stream )
                    : base( pIObj, -1, 0, -1, null )
                {
                    //
                    // Create all the analysis fields and parse the file
                    //
                    this.sensorClassAndID.Value = pSensorClassAndID;
                    for ( int s = 1; s < this.children.Length; s++ )
                    {
                        this.children[ s ].Read( stream );
                    }
                }

                public ComponentPD(
                    IDeviceObject pIObj, int objId, uint ofs, int idx, // Basic properties
                    byte pSensorClassAndID,
                    IMoleComponentCalItem iCalItem
                )
                    : base( pIObj, objId, ofs, idx, null )
                {
                    _init( this, pSensorClassAndID, iCalItem );
                }

                /// <summary>
                /// Unlike the TCD version, there is no null branch, so iCalItem must be non-null.
                /// Only the sensor byte and the pivot and table IDs are set.
                /// </summary>
                private static void _init( ComponentPD cmp, byte pSensorClassAndID, IMoleComponentCalItem iCalItem )
                {
                    cmp.sensorClassAndID.Value = pSensorClassAndID;
                    cmp.pivotTableID.Value = iCalItem.PivotID;
                    cmp.calTableID.Value = (byte) iCalItem.Ordinal;
                }
                #endregion

                /// <summary>
                /// Inclusive at both ends: with start 100 and end 200, ticks 100 and 200 are both
                /// contained.
                /// </summary>
                public bool Contains( int ticks )
                {
                    return (
                        ticks >= this.startTm.Value &&
                        ticks <= this.endTm.Value
                    );
                }

                #region private static computational methods
                /// <summary>
                /// Entries whose pivot ID is 0xff contribute nothing. Each of the zero, start and
                /// end times that matches the range adds a line, and the title is added once before
                /// the first of them.
                /// </summary>
                private static void _appendInfo( ComponentPD item, List<string> list, int minTimeIndex, int maxTimeIndex )
                {
                    int pivotID = item.pivotTableID.Value;
                    if ( pivotID != 0xff )
                    {
                        bool hasMatched = false;

                        // hasMatched is passed by value, so _addTitle adds the title only while it
                        // is still false, that is, before the first matched line.
                        if ( _isTimeMatch( item.zeroTm.Value, minTimeIndex, maxTimeIndex ) )
                        {
                            _addTitle( item.App, pivotID, hasMatched, list );
                            list.Add( _formatEvent( 356, item.zeroVl.Value, item.zeroTm.Value, item.App ) );
                            hasMatched = true;
                        }
                        if ( _isTimeMatch( item.startTm.Value, minTimeIndex, maxTimeIndex ) )
                        {
                            _addTitle( item.App, pivotID, hasMatched, list );
                            list.Add( _formatEvent( 358, item.startVl.Value, item.startTm.Value, item.App ) );
                            hasMatched = true;
                        }
                        if ( _isTimeMatch( item.endTm.Value, minTimeIndex, maxTimeIndex ) )
                        {
                            _addTitle( item.App, pivotID, hasMatched, list );
                            list.Add( _formatEvent( 360, item.endVl.Value, item.endTm.Value, item.App ) );
                            hasMatched = true;
                        }

                        // If no event time matched but either end of the range falls inside
                        // start..end, the title and all three readings are listed. Example: start
                        // 100, end 200, range 150..160.
                        if ( !hasMatched )
                            if ( item.Contains( minTimeIndex ) || item.Contains( maxTimeIndex ) )
                            {
                                _addTitle( item.App, pivotID, hasMatched, list );
                                list.Add( _formatEvent( 356, item.zeroVl.Value, item.zeroTm.Value, item.App ) );
                                list.Add( _formatEvent( 358, item.startVl.Value, item.startTm.Value, item.App ) );
                                list.Add( _formatEvent( 360, item.endVl.Value, item.endTm.Value, item.App ) );
                            }
                    }
                }
                /// <summary>
                /// Prefers the pivot description and falls back to the pivot name; if both are
                /// empty, no title line is added.
                /// </summary>
                private static void _addTitle( IDeviceApplication iApp, int pivotID, bool hasMatched, List<string> list )
                {
                    if ( !hasMatched )
                    {
                        string title = iApp.GetPivotDesc( pivotID );
                        if ( string.IsNullOrEmpty( title ) )
                            title = iApp.GetPivotName( pivotID );
                        if ( !string.IsNullOrEmpty( title ) )
                            list.Add( title );
                    }
                }
                /// <summary>
                /// The label comes from the language name for the object ID (356, 358 or 360, the
                /// same IDs as the reading properties). The value is shown with two decimals and
                /// the tick is formatted by DTAnalysisTicks15.
                /// </summary>
                private static string _formatEvent( int id1, float value, int timeIndex, IDeviceApplication iApp )
                {
                    string s = Language.Name( id1, iApp );
                    return string.Format( "{0} = {1:F2} @ {2}", s, value, DTAnalysisTicks15.Format( timeIndex ) );
                }

                #region private methods
                /// <summary>
                /// The rate is how fast the value fell between start and end. It is zero when the
                /// end tick is not after the start tick, and clamped to zero when the value rose.
                /// </summary>
                private static float _getRawValue( ComponentPD cmp )
                {
                    if ( cmp.startTm.Value < cmp.endTm.Value )
                    {
                        float t = cmp.endTm.Value - cmp.startTm.Value;
                        float vDelta = cmp.startVl.Value - cmp.endVl.Value;

                        // Example: start value 5.0, end value 3.0, ticks 100 to 140: 2 / 40 * 32 =
                        // 1.6.
                        float rate = vDelta / t * 32.0f;    // (32:1)
                        return Math.Max( 0f, rate );
                    }

                    return 0f;
                }
                private static float _getValue( ComponentPD cmp )
                {
                    float rate = _getRawValue( cmp );
                    // Unlike the TCD entry, this value multiplies by the gain; the offset is added,
                    // as GetComponentValue adds the calibration B.
                    return rate * cmp.gain.Value + cmp.offset.Value;
                }
                #endregion
                #endregion
                
                #region IAnalysisResultItemPDHybrid Properties
                /// <summary>
                /// Requires strict ordering zero &lt; start &lt; end; equal ticks make the entry
                /// invalid.
                /// </summary>
                public bool IsValid
                {
                    get
                    {
                        // Valid when the start time is after zero
                        //   and the end time is after the start time
                        if ( this.startTm.Value > this.zeroTm.Value )
                            if ( this.endTm.Value > this.startTm.Value )
                                return true;

                        return false;
                    }
                }
                public edbSensorClass SensorClass
                {
                    get
                    {
                        return edbSensorClass.H2S;
                    }
                }
                public int SensorID
                {
                    get
                    {
                        return _convertSensorClassAndIDToSensor(
                            this.sensorClassAndID.Value
                        );
                    }
                }
                public int PivotID
                {
                    get { return this.pivotTableID.Value; }
                    set { this.pivotTableID.Value = (byte) value; }
                }
                public int CalibrationTableID
                {
                    get { return this.calTableID.Value; }
                    set { this.calTableID.Value = (byte) value; }
                }
                public int CalibrationTableItemID
                {
                    get { return this.calTableID.Value; }
                    set { }
                }
                /// <summary>
                /// Three events are published in the order Zero (0xF0), Start (0xF2), Stop (0xF1),
                /// using the end reading as Stop. Unlike the TCD entry, no calibration flag is
                /// passed.
                /// </summary>
                public void PublishEvents( List<ITimedEvent> list )
                {
                    if ( IsValid )
                    {
                        list.Add( new ComponentEvent( this, this.SensorID, 0xF0, this.zeroTm, "Zero" ) );
                        list.Add( new ComponentEvent( this, this.SensorID, 0xF2, this.startTm, "Start" ) );
                        list.Add( new ComponentEvent( this, this.SensorID, 0xF1, this.endTm, "Stop" ) );
                    }
                }
                public void GetInfoAtTime(List<string> list, int minTimeIndex, int maxTimeIndex)
                {
                    _appendInfo( this, list, minTimeIndex, maxTimeIndex );
                }
                public string[] GetRawDataHeaders()
                {
                    return Utilities.Formatting.GetObjectIDNames( objids, this.SensorClass );
                }
                public string[] PublishRawData()
                {
                    return _getRawData( this );
                }
                /// <summary>
                /// Only the state and the three time/value pairs are reset. Gain, offset,
                /// mvMotorStart, the pivot and the table IDs keep their current values.
                /// </summary>
                public void Initialize()
                {
                    // Because peakDown (a.k.a PD) sensor results retain history between analyses, because these
                    // sensor stores its values internally and is always paired with another sensor to produce
                    // useful analysis; the normal sensor class reset functionality does not behave correctly.

                    // Force the values to initial state. Failure to do so will permit values from the prevoius
                    // analysis to confuse this analysis.

                    state.Value = 0; // Test state

                    // Times to zero
                    zeroTm.Value = startTm.Value = endTm.Value = 0;

                    // Positions to zero
                    zeroVl.Value = startVl.Value = endVl.Value = 0;
                }

                /// <summary>
                /// Always reports Primary; assignments are ignored.
                /// </summary>
                public edbSensorSelection SelectedSensor
                {
                    get { return edbSensorSelection.Primary; }
                    set { }
                }
                /// <summary>
                /// Always reports Invalid and ignores assignments, so callers cannot use it to
                /// track progress of a PD entry.
                /// </summary>
                public edbItemsStatePD State
                {
                    get
                    {
                        return edbItemsStatePD.Invalid;
                    }
                    set
                    {
                    }
                }
                /// <summary>
                /// These object IDs are the ones _formatEvent and objids use, so the labels and
                /// headers match these readings.
                /// </summary>
                [ObjectID( 356 )]
                public float SensorValueAtZero
                {
                    get { return this.zeroVl.Value; }
                    set { this.zeroVl.Value = value; }
                }
                [ObjectID( 357 )]
                public ushort TicksAtZero
                {
                    get { return this.zeroTm.Value; }
                    set { this.zeroTm.Value = value; }
                }
                [ObjectID( 358 )]
                public float SensorValueAtStart
                {
                    get { return this.startVl.Value; }
                    set { this.startVl.Value = value; }
                }
                [ObjectID( 359 )]
                public ushort TicksAtStart
                {
                    get { return this.startTm.Value; }
                    set { this.startTm.Value = value; }
                }
                [ObjectID( 360 )]
                public float SensorValueAtEnd
                {
                    get { return this.endVl.Value; }
                    set
                    {
                        this.endVl.Value = value;
                    }
                }
                [ObjectID( 361 )]
                public ushort TicksAtEnd
                {
                    get { return this.endTm.Value; }
                    set { this.endTm.Value = value; }
                }
                /// <summary>
                /// Passes the raw clamped rate to the calibration calculation; the gain and offset
                /// fields are not applied on this path.
                /// </summary>
                public float GetComponentValue( IMoleComponentCalItem calItem )
                {
                    return Miscellaneous.CalculateComponentMult( _getRawValue( this ), calItem );
                }
                #endregion

                /// <summary>
                /// Pairs of tick then value for zero, start and end, in the same order _getRawData
                /// fills them.
                /// </summary>
                private static int[] objids = { 357, 356, 359, 358, 361, 360 };

                private static string[] _getRawData( ComponentPD cmp )
                {
                    string[] values = new string[ objids.Length ];
                    values[ 0 ] = cmp.zeroTm.Text;
                    values[ 1 ] = cmp.zeroVl.Text;
                    values[ 2 ] = cmp.startTm.Text;
                    values[ 3 ] = cmp.startVl.Text;
                    values[ 4 ] = cmp.endTm.Text;
                    values[ 5 ] = cmp.endVl.Text;

                    return values;
                }
            }
            #endregion

            #region IAnalysisResult Implementation

            public partial class Record : DeviceObject, IHybridAnalysisResult
            {
                #region Flags

                /// <summary>
                /// normflagEvent packs a flag in bit 7 and a run event number in the low seven
                /// bits.
                /// </summary>
                internal const byte NORM_FLAG = 0x80;
                internal const byte EVENT_MASK = 0x7F;

                #endregion

                #region Constants

                /// <summary>
                /// The sizes agree with Read: each slot is 1 byte plus 39 skipped, so 40 bytes, and
                /// 16 + 20 * 40 = 816.
                /// </summary>
                internal const int SzHeader = 16;
                internal const int Sz = 816;

                #endregion

                #region Device Field Definition

                [ObjectID( 192 )]
                private DTTimestamp timestamp;
                [ObjectID( 193 )]
                private DTAnalysisTicks15 scheduledTicks15Hz;
                private DTAnalysisTicks15 elapsedTicks15Hz;
                private DTByte tsFrac;

                private DTByte analysisID;
                [ObjectID( 189 )]
                private DTByte streamID;
                private DTByte slotID;

                [ObjectID( 190 )]
                private DTByte runMaximum;
                [ObjectID( 191 )]
                private DTByte runIndex;

                /// <summary>
                /// Read only through RunEvent, which masks it with EVENT_MASK, and copied whole by
                /// Initialize.
                /// </summary>
                private DTByte normflagEvent;

                private DTByte numComponent;
                /// <summary>
                /// Holds up to 20 items, matching the 20 slots Read walks.
                /// </summary>
                [
                    ObjectID( 196 ),
                    DeviceArray( typeof( Component ), 20, false, true, false )
                ]
                private DTArray<IAnalysisResultItem> items;

                #endregion

                #region Constructors

                public Record( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
                    : base( pIObj, objId, ofs, idx, fi )
                {
                    //
                    // Clear the items array...spec probably indicates a new result has n o components defined, yet
                    // the file presented seems to indicate the first component table has been set to 0xFF which implies
                    // the component is present in the file but indicates and unused chromatography peak.
                    //
                    items.Wipe();
                }
                #endregion

                #region File I/O

                /// <summary>
                /// Set to true by Read when a TCD slot is parsed.
                /// </summary>
                bool hasChromatogram = false;

                /// <summary>
                /// The items array is read separately, so every child except the last is read as
                /// header. The items are then cleared and rebuilt from the 20 slots, and Validate
                /// runs at the end.
                /// </summary>
                public override void Read( Stream stream )
                {
                    // Read the Record's properties
                    for ( int i = 0; i < this.children.Length - 1; i++ )
                    {
                        this.children[ i ].Read( stream );
                    }
                    
                    // Wipe the items array here in case an existing record is being read.
                    items.Wipe();

                    // Read our items
                    for ( int i = 0; i < 20; i++ )
                    {
                        // ReadByte returns -1 at the end of the stream; the byte cast turns that
                        // into 0xff, so such a slot is treated as empty.
                        byte scid = (byte) stream.ReadByte();
                        if ( scid == 0xff )
                        {
                            // An unused slot is skipped as a whole: the 39 bytes after its class
                            // byte.
                            stream.Seek( 39, SeekOrigin.Current );
                        }
                        else
                        {
                            // Read and add to the items collection
                            IAnalysisResultItem item = null;
                            // Standard, H2O, CO2 and O2 all use the generic Component. A class not
                            // listed here leaves item null, and nothing is added for that slot.
                            switch ( _convertSensorClassAndIDToClass( scid ) )
                            {
                                case edbSensorClass.Standard:
                                case edbSensorClass.H2O:
                                case edbSensorClass.CO2:
                                case edbSensorClass.O2:
                                    item = new Component( this, scid, stream );
                                    break;

                                case edbSensorClass.Application:
                                    item = new ComponentApp( this, scid, stream );
                                    break;
                                    
                                case edbSensorClass.TCD:
                                    item = new ComponentTCD( this, scid, stream );
                                    hasChromatogram = true;
                                    break;

                                case edbSensorClass.H2S:
                                    item = new ComponentPD( this, scid, stream );
                                    break;
                            }

                            if ( item != null )
                                items.AddItem( item );
                        }
                    }

                    Validate();
                }
                #endregion

                #region IAnalysisResult Members

                public bool HasChromatogram
                {
                    get { return hasChromatogram; }
                }
                public uint Timestamp
                {
                    // The timestamp's raw encoded value; StartedAt gives the decoded DateTime of
                    // the same field.
                    get { return timestamp.RawValue; }
                }
                public byte TSFrac
                {
                    get { return tsFrac.Value; }
                }
                public DateTime StartedAt
                {
                    get { return timestamp.Value; }
                    set { timestamp.Value = value; }
                }
                public DateTime EndedAt
                {
                    // Derived from the start timestamp and the elapsed 15 Hz tick count.
                    get { return timestamp.DeltaTime( elapsedTicks15Hz ); }
                }
                public byte StreamBuildID
                {
                    // Always 0; assignments are ignored.
                    get { return 0; }
                    set { }
                }
                public byte StreamID
                {
                    get { return this.streamID.Value; }
                    set { this.streamID.Value = value; }
                }
                public byte SlotID
                {
                    get { return this.slotID.Value; }
                }
                public byte TotalRuns
                {
                    get { return this.runMaximum.Value; }
                    set { this.runMaximum.Value = value; }
                }
                public byte RunIndex
                {
                    get { return this.runIndex.Value; }
                    set { this.runIndex.Value = value; }
                }
                public byte RunEvent
                {
                    // Strips the flag bit: a stored 0x85 reads as 5.
                    get { return (byte) ( this.normflagEvent.Value & EVENT_MASK ); }
                    set
                    {
                        // Masking with NORM_FLAG keeps the flag bit and clears the low seven bits,
                        // so the new event replaces the old one.
                        this.normflagEvent.Value &= NORM_FLAG;
                        // Example: stored 0x83 and assigning 5 gives 0x80 from the mask, then
                        // 0x85.
                        this.normflagEvent.Value |= value;
                    }
                }
                /// <summary>
                /// Both values come from the 15 Hz tick fields through their own seconds
                /// conversion.
                /// </summary>
                public uint CycleSeconds => this.scheduledTicks15Hz.UInt16Seconds;
                public uint ActualSeconds => this.elapsedTicks15Hz.UInt16Seconds;

                /// <summary>
                /// Every non-null item adds its own events, in slot order, into one new list.
                /// </summary>
                public List<ITimedEvent> PublishEvents()
                {
                    List<ITimedEvent> list = new List<ITimedEvent>();

                    // Loop through the items, collecting their events
                    for ( int i = 0; i < this.items.Length; i++ )
                        if ( this.items[ i ] != null )
                            this.items[ i ].PublishEvents( list );

                    return list;
                }
                public string[] GetInfo( int minTimeIndex, int maxTimeIndex )
                {
                    List<string> list = new List<string>();
                    for ( int i = 0; i < items.Length; i++ )
                        if ( items[ i ] != null )
                            items[ i ].GetInfoAtTime( list, minTimeIndex, maxTimeIndex );

                    // Returns null rather than an empty array when no item had anything to report,
                    // so callers must check for null.
                    return list.Count > 0 ? list.ToArray() : null;
                }
                public bool IsValid
                {
                    get
                    {
                        // Always true; a record's validity is not checked here.
                        return true;
                    }
                }
                public IAnalysisResultItem[] Items
                {
                    get
                    {
                        List<IAnalysisResultItem> list = new List<IAnalysisResultItem>();
                        // Walks only the first numComponent entries, while PublishEvents and
                        // GetInfo walk the whole array and skip nulls.
                        for ( byte i = 0; i < this.numComponent.Value; i++ )
                            list.Add( this.items[ i ] );

                        return list.ToArray();
                    }
                }
                #region CreateCompatible implementation

                /// <summary>
                /// Builds a new item of the type matching the sensor class and appends it to the
                /// items array. Any class other than Application, TCD or H2S gets the generic
                /// Component.
                /// </summary>
                public IAnalysisResultItem CreateCompatible( edbSensorClass sCls, int sensorID, IMoleComponentCalItem iCalItem )
                {
                    byte scid = _createSensorClassAndID( sCls, sensorID );
                    
                    IAnalysisResultItem iret = null;

                    // The new item goes at the index equal to the current count, with an offset of
                    // that count times the component size.
                    uint offset = (uint) ( SzCmp * items.Count );

                    switch ( sCls ) {
                        case edbSensorClass.Application:
                            iret = new ComponentApp( this, -1, offset, items.Count, scid, iCalItem );
                            break;
                        
                        case edbSensorClass.TCD:
                            iret = new ComponentTCD( this, -1, offset, items.Count, scid, iCalItem );
                            break;

                        case edbSensorClass.H2S:
                            iret = new ComponentPD( this, -1, offset, items.Count, scid, iCalItem );
                            break;

                        default:
                            iret = new Component( this, -1, offset, items.Count, scid, iCalItem );
                            break;
                    }

                    if ( iret != null )
                        items.AddItem( iret );

                    return iret;
                }
                #endregion

                public void SetStartTime( uint timestamp )
                {
                    // The raw value is written directly, without conversion through DateTime.
                    this.timestamp.RawValue = timestamp;     // Includes fraction
                }
                public byte CalibrationTableID
                {
                    // Reports the analysis ID field under this name.
                    get { return this.analysisID.Value; }
                }
                /// <summary>
                /// Exposes the live items array, so changes made through it change this record.
                /// </summary>
                public TDeviceArray<IAnalysisResultItem> Array
                {
                    get { return this.items; }
                }
                /// <summary>
                /// A Record source copies every header field, including elapsed ticks, slot,
                /// fraction and the flag/event byte. Any other result copies only the fields its
                /// interface offers.
                /// </summary>
                public void Initialize( IAnalysisResult iRes )
                {
                    if ( iRes is Record )
                    {
                        Record r = iRes as Record;
                        this.timestamp.Value = r.timestamp.Value;
                        this.scheduledTicks15Hz.Value = r.scheduledTicks15Hz.Value;
                        this.elapsedTicks15Hz.Value = r.elapsedTicks15Hz.Value;
                        this.tsFrac.Value = r.tsFrac.Value;
                        this.analysisID.Value = r.analysisID.Value;
                        this.streamID.Value = r.streamID.Value;
                        this.slotID.Value = r.slotID.Value;
                        this.runMaximum.Value = r.runMaximum.Value;
                        this.runIndex.Value = r.runIndex.Value;
                        this.normflagEvent.Value = r.normflagEvent.Value;
                    }
                    else
                    {
                        this.timestamp.Value = iRes.StartedAt;
                        this.analysisID.Value = iRes.CalibrationTableID;
                        this.streamID.Value = iRes.StreamID;
                        this.runMaximum.Value = iRes.TotalRuns;
                        this.runIndex.Value = iRes.RunIndex;
                        // Seconds become 15 Hz ticks, so 60 s gives 900. The unchecked ushort cast
                        // wraps past 65535, so 4370 s becomes 14.
                        this.scheduledTicks15Hz.Value = (ushort) ( iRes.CycleSeconds * 15 );
                    }
                }

                /// <summary>
                /// Only results implementing ICoreResultsE are used; any other input leaves the
                /// record unchanged.
                /// </summary>
                public void Initialize( ICoreResults iRes )
                {
                    // Can at least sometimes usefully initialize
                    ICoreResultsE cr = iRes as ICoreResultsE;
                    if ( cr != null )
                    {
                        this.timestamp.RawValue = cr.Timestamp;

                        // slotID must already be set: slot 0 reads the first analysis runtime, and
                        // any other value reads the second.
                        IAnalysisRuntime slot = ( this.slotID.Value == 0 ?
                            cr.AnalysisRuntime1 : cr.AnalysisRuntime2
                        );

                        // The selected runtime must be an AnalysisStats; otherwise srt is null and
                        // the reads below throw.
                        AnalysisStats srt = slot as AnalysisStats;

                        this.scheduledTicks15Hz.Value = srt.Cycle.Value;
                        this.elapsedTicks15Hz.Value = srt.Elapsed.Value;
                        this.analysisID.Value = srt.AnalysisID;
                        this.streamID.Value = srt.StreamID;
                        this.runMaximum.Value = srt.TargetRunCount;
                        this.runIndex.Value = srt.CurrentRunCount;
                    }
                }

                /// <summary>
                /// Sets the header from explicit values; elapsed ticks, fraction, analysis ID and
                /// the flag/event byte are left as they are.
                /// </summary>
                public void Initialize( uint startAt, byte calTblID, byte strID, byte totRuns, byte runIdx, ushort ticks )
                {
                    this.timestamp.RawValue = startAt;
                    // The calTblID argument is written to slotID, the field that selects the
                    // runtime in Initialize(ICoreResults).
                    this.slotID.Value = calTblID;
                    this.streamID.Value = strID;
                    this.runMaximum.Value = totRuns;
                    this.runIndex.Value = runIdx;
                    this.scheduledTicks15Hz.Value = ticks;
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
