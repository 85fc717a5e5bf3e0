#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;


#endregion

namespace Mibedor.Devices.Hardware.ClassE {
  internal partial class Hybrid {

    #region Child Classes
    partial class CalibrationResults2 : DeviceSection, IHybridCalibrationResults, IAnalysisResults, IDeviceSection, IDeviceObject {
      partial class Record : DeviceObject, ICalibrationResult, IAnalysisResult, IDeviceObject {
        internal partial class RItem : DeviceObject, ICalibrationResultItem, IAnalysisResultItem, IDeviceObject {
          #region ICalibrationResultItem Members
          /// <summary>
          /// Returns one column title per entry of PublishRawData for the same sensor class: five
          /// titles for the standard group and eight for TCD. Any other class gets null, so callers
          /// must handle a missing header row.
          /// </summary>
          public string[] GetRawDataHeaders() {
            switch ( sensorClass.Value ) {
              case edbSensorClass.Standard:
              case edbSensorClass.Application:
              case edbSensorClass.H2S:
              case edbSensorClass.H2O:
              case edbSensorClass.CO2:
              case edbSensorClass.O2:
                return _getStdHeaders();
              case edbSensorClass.TCD:
                return _getTcdHeaders();
              default:
                return null;
            }
          }

          /// <summary>
          /// No timed events come from a calibration result item, so nothing is added to the list.
          /// </summary>
          public void PublishEvents( List<ITimedEvent> list ) {
          }

          /// <summary>
          /// Builds one display row whose column count and order must match GetRawDataHeaders for
          /// the same sensor class. Returns null for a filler item that has no calibration record,
          /// and for any sensor class not listed below.
          /// </summary>
          public string[] PublishRawData() {
            string[] ary = null;
            if ( this.myCalRecord != null ) {
              // The calibration record is read as IMoleComponentCalItem only to reach its PivotID,
              // which picks the component name from the pivot table.
              IMoleComponentCalItem myCum = this.myCalRecord as IMoleComponentCalItem;
              IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
              switch ( sensorClass.Value ) {
                case edbSensorClass.Standard:
                case edbSensorClass.Application:
                case edbSensorClass.H2S:
                case edbSensorClass.H2O:
                case edbSensorClass.CO2:
                case edbSensorClass.O2:
                  ary = new string[5];
                  ary[0] = pivotTable.Properties[myCum.PivotID].ObjectName;
                  // The calibration standard always shows six decimals, while the factors and
                  // deviation use the shared DTDouble format.
                  ary[1] = calStandard.Value.ToString( "F6" );
                  ary[2] = DTDouble.Format( oldValue.Value );
                  ary[3] = DTDouble.Format( newValue.Value );
                  // Percentage change from the old value to the new one. See CalculateDeviation
                  // for the zero case.
                  ary[4] = DTDouble.Format( CalculateDeviation( oldValue.Value, newValue.Value ) );
                  break;
                case edbSensorClass.TCD:
                  ary = new string[8];
                  ary[0] = pivotTable.Properties[myCum.PivotID].ObjectName;
                  ary[1] = calStandard.Value.ToString( "F6" );
                  ary[2] = DTDouble.Format( oldValue.Value );
                  ary[3] = DTDouble.Format( newValue.Value );
                  ary[4] = DTDouble.Format( CalculateDeviation( oldValue.Value, newValue.Value ) );
                  // Retention times are held as analysis ticks, and the cast to int is needed
                  // before formatting.
                  ary[5] = DTAnalysisTicks15.Format( (int)oldTm.Value );
                  ary[6] = DTAnalysisTicks15.Format( (int)newTm.Value );
                  // The retention-time shift is always shown as a positive amount, whichever of
                  // the two times is larger. For example, an old time of 120.5 and a new time of
                  // 118.0 both give a shift of 2.5 in tick units.
                  ary[7] = DTAnalysisTicks15.Format_ss_ss( Math.Abs( oldTm.Value - newTm.Value ) );
                  break;
              }
            } // else this is a filler, it has no cal data
            return ary;
          }

          #endregion

          #region Implementation
          /// <summary>
          /// Gives the absolute deviation of v2 from v1 as a percentage of v1. For example, v1 =
          /// 2.0 and v2 = 2.1 give |0.1| / 2.0 * 100 = 5. An old value of zero returns 0 rather
          /// than dividing by zero. The sign of v1 is not removed, so a negative v1 gives a
          /// negative result.
          /// </summary>
          static float CalculateDeviation( double v1, double v2 ) {
            double dev = Math.Abs( v1 - v2 );
            // Guards the division. A zero old value would otherwise give infinity or NaN in the "%
            // Dev." column.
            if ( v1 != 0 )
              dev = ( (float)( dev / v1 ) * 100 );
            else
              dev = 0;
            return (float)dev;
          }
          /// <summary>
          /// Titles for the five-column layout used by the standard, application, H2S, H2O, CO2 and
          /// O2 sensor classes.
          /// </summary>
          static string[] _getStdHeaders() {
            string[] headers = new string[5];
            headers[0] = Language.Name( MAX_CMP_PIVOTS_AGA8, DeviceContext.Hybrid );
            headers[1] = Language.Name( 118, DeviceContext.Hybrid );
            headers[2] = "Old Gain";
            headers[3] = "New Gain";
            headers[4] = "% Dev.";
            return headers;
          }
          /// <summary>
          /// Titles for the eight-column TCD layout, which adds the old and new retention times and
          /// the shift between them.
          /// </summary>
          static string[] _getTcdHeaders() {
            string[] headers = new string[8];
            headers[0] = Language.Name( MAX_CMP_PIVOTS_AGA8, DeviceContext.Hybrid );
            headers[1] = Language.Name( 118, DeviceContext.Hybrid );
            headers[2] = "Old RF";
            headers[3] = "New RF";
            headers[4] = "% Dev.";
            headers[5] = "Old RT";
            headers[6] = "New RT";
            // This title is looked up in the gas chromatograph context, not the Hybrid one.
            headers[7] = Language.Name( 126, DeviceContext.GasChromatograph );
            return headers;
          }
          #endregion
        }
      }
      /// <summary>
      /// Orders calibration items by new retention ticks, smallest first. Equal ticks compare as 0,
      /// so their relative order after a sort is not fixed.
      /// </summary>
      class RecordRItemSort : IComparer<CalibrationResults2.Record.RItem> {
        public int Compare( CalibrationResults2.Record.RItem x, CalibrationResults2.Record.RItem y ) {
          if ( x.NewTicks.Value < y.NewTicks.Value )
            return -1;
          else if ( x.NewTicks.Value > y.NewTicks.Value )
            return 1;
          else
            return 0;
        }
      }
    }
    #endregion

    #region EventCollection_2
    /// <summary>
    /// Process Stream AGA5 Results section
    /// </summary>
    class ProcessStreamAGA5Results30 : DeviceSection, IProductStreamResults, IDeviceSection, IDeviceObject {
      #region Fields
      /// <summary>
      /// The section holds ten stream records, which matches the length of 10 in the DeviceArray
      /// below.
      /// </summary>
      internal const int Sz = 10 * Record.Sz;
      [ObjectID( 239 ), DeviceArray( 10, false, true, false ), InheritLvlUp]
      DTArray<Record> items;
      #endregion

      #region Constructor
      /// <summary>
      /// 
      /// </summary>
      /// <param name="pIApp"></param>
      public ProcessStreamAGA5Results30( IDeviceApplication pIApp )
          : base( pIApp, 239, SectionCode.Results_Stream, 0x43, 0 ) {
      }
      #endregion
      #region IProductStreamResults Members

      public IDeviceArray Array {
        get { return items; }
      }

      #endregion
      #region IDeviceSection Members

      /// <summary>
      /// Keeps one result record per configured stream. It runs on a full cross-reference pass
      /// (null) or when the streams setup section changes. If that section is missing, the count is
      /// left unchanged.
      /// </summary>
      public override void XRef( IDeviceObject pIObj ) {
        if ( pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams ) {
          IProductStreams streams = App[SectionCode.Setup_Streams] as IProductStreams;
          if ( streams != null )
            items.Count = streams.Array.Count;
        }
      }

      /// <summary>
      /// Each record takes Record.Sz bytes. For example, 10 records give 10120 bytes, which fits
      /// in a ushort.
      /// </summary>
      public override ushort AccessSize( int recordCount ) {
        return (ushort)( recordCount * Record.Sz );
      }

      #endregion

      #region Nested Types
      /// <summary>
      /// Record in the "Process Stream AGA5 Results"
      /// </summary>
      public class Record : DeviceObject { // IPersist, IStringWriter, IDeviceObject
        #region Fields
        /// <summary>
        /// This is 280 bytes more than the 20-component record's 732. The ten extra components each
        /// add 16 raw bytes and three 4-byte singles (normalised, volume and mass fraction): 10 *
        /// 28 = 280.
        /// </summary>
        internal const int Sz = 1012;
        #region MolarMassAGA5GPAString
        [ObjectID( 623 ), DeviceArray( 30, false, false, false )]
        DTArray<DTRawComponent> rawData;
        [ObjectID( 643 )]
        DTAGA5Calcs uAGA5;
        [ObjectID( 560 ), DeviceArray( 30, CountSerializationType.None, false, false )]
        DTArray<DTSingle> normalized;
        [ObjectID( 624 )]
        DTTimestamp nTimestamp;
        [ObjectID( 631 )]
        DTAGA5Calcs nAGA5;
        [ObjectID( 298 )]
        DTSingle componentTotal;
        [ObjectID( 714 )]
        DTSingle dUser1;
        [ObjectID( 715 )]
        DTSingle dUser2;
        [ObjectID( 628 ), DeviceArray( 30, CountSerializationType.None, false, false )]
        DTArray<DTSingle> dVolFrac;
        [ObjectID( 629 ), DeviceArray( 30, CountSerializationType.None, false, false )]
        DTArray<DTSingle> dMassFrac;
        DTSingle dMON1_LinearMethod;
        DTSingle dMON1_methaneNumber;
        DTSingle dMON2_CARB_Method;
        DTSingle dMON2_methaneNumber;
        [ObjectID( 297 )]
        DTSingle dHcdp;
        [ObjectID( 383 )]
        DTSingle h2sRRA1;
        [ObjectID( 384 )]
        DTSingle h2sRRA2;
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor called for each of the records
        /// </summary>
        /// <param name="pIObj">IDeviceObject</param>
        /// <param name="objId">Id of object</param>
        /// <param name="ofs">offset, not used for Record class objects</param>
        /// <param name="idx">index, not used for Record class objects</param>
        /// <param name="fi">FieldInfo not used for Record class objects</param>
        public Record( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
          : base( pIObj, objId, ofs, idx, fi ) {  // Adheres to linkage declared by Interface.
        }
        /// <summary>
        /// returns the Object Name for the Process Stream AGA5 Results data
        /// </summary>
        public override string ObjectName {
          get {
            // Falls back to a localised label with a 1-based number when the stream is missing or
            // has no name. For example, Ordinal 2 gives "... #3".
            IProductStream stream = App.GetStream( Ordinal );
            string name = stream != null ? stream.Name : null;
            return !String.IsNullOrEmpty( name ) ? name : String.Format( "{0} #{1}", Language.Name( 327, App ), Ordinal + 1 );
          }
        }
        #endregion
        #region IDeviceObject Members
        /// <summary>
        /// builds all the fields
        /// </summary>
        /// <returns></returns>
        public override IDeviceObject[] GetActiveChildren() {
          List<IDeviceObject> members = new List<IDeviceObject>();
          // Only AGA5 stream setups are handled. For any other stream type, no children are
          // returned.
          ProductStreamsAGA5.Record record = App.GetStream( Ordinal ) as ProductStreamsAGA5.Record;
          if ( record != null ) {
            IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
            uint vecFlags = record.ComponentFlags;
            uint calcItems = record.CalculationFlags;
            List<IDeviceObject> dVolFracTmp = new List<IDeviceObject>();
            List<IDeviceObject> dMassFracTmp = new List<IDeviceObject>();

            #region Column 1 (list of Components)
            // Bit c of ComponentFlags enables the component in pivot slot c. The mask is shifted
            // right once per slot, so bit 0 always lines up with slot 0.
            if ( vecFlags != 0 ) {
              List<IDeviceObject> rawDataTmp = new List<IDeviceObject>();
              List<IDeviceObject> normalizedTmp = new List<IDeviceObject>();

              for ( int c = 0; c < MAX_CMP_PIVOTS; ++c ) {  // buildup checkbox item list here
                if ( ( vecFlags & 1 ) != 0 ) {    // if current bit is on
                  IMoleComponentAGA5 pivot = pivotTable.Properties[c] as IMoleComponentAGA5;
                  // A slot whose pivot entry is not an AGA5 component is skipped even if its bit
                  // is set, so rawData, normalised and the fraction lists all stay the same
                  // length.
                  if ( pivot != null ) {
                    rawDataTmp.Add( rawData[c] );
                    // The normalised and fraction values take their display name from the pivot
                    // entry here. Names are set only for enabled slots.
                    normalized[c].SetName( pivot.ObjectName );
                    normalizedTmp.Add( normalized[c] );
                    dVolFrac[c].SetName( pivot.ObjectName );
                    dVolFracTmp.Add( dVolFrac[c] );
                    dMassFrac[c].SetName( pivot.ObjectName );
                    dMassFracTmp.Add( dMassFrac[c] );
                  }  // if IPivotProperty is not null
                }    // if current bit is on
                vecFlags >>= 1;
              }      // for all VEC_MAX_CMP bits
              // Add the list of components to the Object's Member list
              members.Add( new DTComponentGroup( this, rawData, -1, rawDataTmp ) );
              members.Add( componentTotal );
              members.Add( new DTComponentGroup( this, normalized, -1, normalizedTmp ) );
            }
            #endregion
            #region Second Column (list of AGA5 Calculations)
            // Uncorrected and normalised AGA5 results read the same CalculationFlags, so one bit
            // shows or hides a value in both groups. A group is added only if at least one of its
            // values is enabled.
            IDeviceObject[] calculations = uAGA5.GetActiveChildren( calcItems );
            if ( null != calculations && calculations.Length > 0 )
              members.Add( new DTComponentGroup( this, uAGA5, -1, calculations ) );
            calculations = nAGA5.GetActiveChildren( calcItems );
            if ( null != calculations && calculations.Length > 0 )
              members.Add( new DTComponentGroup( this, nAGA5, -1, calculations ) );
            #endregion
            #region Third Column (list of lists of Components)
            // This reuses the calculation mask. Bits 4 to 17 belong to the AGA5 groups above, and
            // bits 18 to 22 select the items here. The volume and mass fraction groups contain
            // only the components collected in the first loop, so they are empty when
            // ComponentFlags is 0.
            for ( int c = 0; c < MAX_DISPLAY_ITEMS; ++c ) {   // buildup listv3 item list here
              if ( ( calcItems & 1 ) != 0 ) {   // if current bit is on
                switch ( c ) {
                  case 18:
                    members.Add( new DTComponentGroup( this, dVolFrac, -1, dVolFracTmp ) );
                    break;
                  case 19:
                    members.Add( new DTComponentGroup( this, dMassFrac, -1, dMassFracTmp ) );
                    break;
                  case 20:
                    members.Add( dUser1 );
                    break;
                  case 21:
                    members.Add( dUser2 );
                    break;
                  case 22:
                    members.Add( dHcdp );
                    break;
                }  // switch
              }    // if current bit is on
              // The mask is shifted on every pass, enabled or not, so bit c always matches case c.
              calcItems >>= 1;
            }      // for all VEC_MAX_CALC bits
            #endregion
            IApplicationIO pIO = App[SectionCode.Setup_IOChannels] as IApplicationIO;
            // The two H2S values are listed last and only for hardware with a stepper.
            if ( pIO.HasStepper ) {
              members.Add( h2sRRA1 );
              members.Add( h2sRRA2 );
            }
          }
          return members.ToArray();
        }
        /// <summary>
        /// Returns the stream name so that list and tree displays show it.
        /// </summary>
        public override string ToString() {
          return ObjectName;
        }
        #endregion
        #region Implementation
        /// <summary>
        /// array of BCD raw values
        /// </summary>
        class DTRawComponent : DeviceObject {
          #region Fields
          /// <summary>
          /// 4 single bytes + 3 singles * 4 bytes = 16 bytes per raw component.
          /// </summary>
          internal const int Sz = 16;
          internal DTByte sensorClassAndID;
          internal DTByte pivotTableID;
          internal DTByte calTableID;
          internal DTByte analysisID;
          internal DTSingle rawValue;
          [ObjectID( 623 )]
          internal DTSingle calValue;
          internal DTSingle molFrac;
          #endregion
          #region Constructor
          public DTRawComponent( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
            : base( pIObj, objId, ofs, idx, fi ) {
          }
          #endregion
          #region DeviceObject implementation
          /// <summary>
          /// returns the object name from the Pivot Table's properties using this.Ordinal
          /// </summary>
          public override string ObjectName {
            get {
              IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
              // The name comes from the pivot table entry at this item's position in the array.
              return pivotTable.Properties[Ordinal].Name;
            }
          }
          #endregion
        }
        /// <summary>
        /// group of 16 calculated values delivered by AGA5
        /// </summary>
        class DTAGA5Calcs : DeviceObject {
          #region Fields
          /// <summary>
          /// 16 singles * 4 bytes = 64. Fields are added in declaration order, so that order must
          /// not change.
          /// </summary>
          internal const int Sz = 64;
          [ObjectID( 632 )]
          DTSingle molarMassISO;
          [ObjectID( 488 )]
          DTSingle molarMassGPA;
          [ObjectID( 286 )]
          DTSingle zAtPbTb;
          [ObjectID( 289 )]
          DTSingle grossHVAtPbTb;
          [ObjectID( 290 )]
          DTSingle netHVAtPbTb;
          [ObjectID( 612 )]
          DTSingle grossBTUAtPbTb;
          [ObjectID( 613 )]
          DTSingle netBTUAtPbTb;
          [ObjectID( 614 )]
          DTSingle idealGasRelativeDensityGPA;
          [ObjectID( 615 )]
          DTSingle idealGasRelativeDensityISO;
          [ObjectID( 616 )]
          DTSingle realGasRelativeDensityGPA;
          [ObjectID( 617 )]
          DTSingle realGasRelativeDensityISO;
          [ObjectID( 618 )]
          DTSingle wobbeHVGPA;
          [ObjectID( 619 )]
          DTSingle wobbeHVISO;
          [ObjectID( 620 )]
          DTSingle wobbeBTUGPA;
          [ObjectID( 621 )]
          DTSingle wobbeBTUISO;
          [ObjectID( 296 )]
          DTSingle gpm;
          #endregion
          #region Constructor
          /// <summary>
          /// Constructor passes to base class, offset used to initialize
          /// additional object fields added to DeviceObject in constructor.
          /// </summary>
          /// <param name="pIObj">Object which contains an array or DataBase referenced by this object.</param>
          /// <param name="objId">DeviceIDObject.ObjectID identifying the object in the database.</param>
          /// <param name="ofs">Memory offset to this record in the device.</param>
          /// <param name="idx">Index, from 0, used to refer to the "Column", "Tank", "Stream or "Analysis", associated with this object's device sample.</param>
          /// <param name="fi"> System.Reflection.FieldInfo.</param>
          public DTAGA5Calcs( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
            : base( pIObj, objId, ofs, idx, fi ) {
          }
          #endregion
          #region DeviceObject implementation
          /// <summary>
          /// Picks values by bit position in calcItems, from bit 4 (Z) to bit 17 (GPM). Bits 0 to 3
          /// map to nothing here, so the two molar mass fields are never listed. For example,
          /// calcItems = 0x30 sets bits 4 and 5 and yields zAtPbTb and grossHVAtPbTb.
          /// </summary>
          public IDeviceObject[] GetActiveChildren( uint calcItems ) {
            List<IDeviceObject> members = new List<IDeviceObject>();
            for ( int i = 0; i < MAX_DISPLAY_ITEMS; i++ ) { // buildup list of AGA5 lib calcs
              if ( ( calcItems & 1 ) != 0 ) {   // if current bit is on
                switch ( i ) {
                  case 4:
                    members.Add( zAtPbTb );
                    break;
                  case 5:
                    members.Add( grossHVAtPbTb );
                    break;
                  case 6:
                    members.Add( netHVAtPbTb );
                    break;
                  case 7:
                    members.Add( grossBTUAtPbTb );
                    break;
                  case 8:
                    members.Add( netBTUAtPbTb );
                    break;
                  case 9:
                    members.Add( idealGasRelativeDensityGPA );
                    break;
                  case 10:
                    members.Add( idealGasRelativeDensityISO );
                    break;
                  case 11:
                    members.Add( realGasRelativeDensityGPA );
                    break;
                  case 12:
                    members.Add( realGasRelativeDensityISO );
                    break;
                  case 13:
                    members.Add( wobbeHVGPA );
                    break;
                  case 14:
                    members.Add( wobbeHVISO );
                    break;
                  case 15:
                    members.Add( wobbeBTUGPA );
                    break;
                  case 16:
                    members.Add( wobbeBTUISO );
                    break;
                  case 17:
                    members.Add( gpm );
                    break;
                }  // switch
              }    // if current bit is on
              // The shift happens on every iteration, so case i always tests bit i of the original
              // mask.
              calcItems >>= 1;
            }      // for all VEC_MAX_CALC bits
            return members.ToArray();
          }
          #endregion
        }
        #endregion // private class Record
      }      // public class Record
      #endregion
    }
    /// <summary>
    /// Process Stream AGA5 Results section
    /// </summary>
    class ProcessStreamAGA5Results20 : DeviceSection, IProductStreamResults, IDeviceSection, IDeviceObject {
      #region Fields
      /// <summary>
      /// The section holds ten stream records, matching the DeviceArray length of 10.
      /// </summary>
      internal const int Sz = 10 * Record.Sz;
      [ObjectID( 239 ), DeviceArray( 10, false, true, false ), InheritLvlUp]
      DTArray<Record> items;
      #endregion

      #region Constructor
      /// <summary>
      /// 
      /// </summary>
      /// <param name="pIApp"></param>
      public ProcessStreamAGA5Results20( IDeviceApplication pIApp )
          : base( pIApp, 239, SectionCode.Results_Stream, 0x43, 0 ) {
      }
      #endregion
      #region IProductStreamResults Members

      public IDeviceArray Array {
        get { return items; }
      }

      #endregion
      #region IDeviceSection Members

      /// <summary>
      /// Keeps one result record per configured stream, in the same way as the 30-component
      /// section.
      /// </summary>
      public override void XRef( IDeviceObject pIObj ) {
        if ( pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams ) {
          IProductStreams streams = App[SectionCode.Setup_Streams] as IProductStreams;
          if ( streams != null )
            items.Count = streams.Array.Count;
        }
      }

      /// <summary>
      /// Each record takes Record.Sz bytes. For example, 10 records give 7320 bytes.
      /// </summary>
      public override ushort AccessSize( int recordCount ) {
        return (ushort)( recordCount * Record.Sz );
      }

      #endregion

      #region Nested Types
      /// <summary>
      /// Record in the "Process Stream AGA5 Results"
      /// </summary>
      public class Record : DeviceObject { // IPersist, IStringWriter, IDeviceObject
        #region Fields
        /// <summary>
        /// This is the 20-component layout. Every component array below has a length of 20, and the
        /// component loop bound must match it.
        /// </summary>
        internal const int Sz = 732;
        #region MolarMassAGA5GPAString
        [ObjectID( 623 ), DeviceArray( 20, false, false, false )]
        DTArray<DTRawComponent> rawData;
        [ObjectID( 643 )]
        DTAGA5Calcs uAGA5;
        [ObjectID( 560 ), DeviceArray( 20, CountSerializationType.None, false, false )]
        DTArray<DTSingle> normalized;
        [ObjectID( 624 )]
        DTTimestamp nTimestamp;
        [ObjectID( 631 )]
        DTAGA5Calcs nAGA5;
        [ObjectID( 298 )]
        DTSingle componentTotal;
        [ObjectID( 714 )]
        DTSingle dUser1;
        [ObjectID( 715 )]
        DTSingle dUser2;
        [ObjectID( 628 ), DeviceArray( 20, CountSerializationType.None, false, false )]
        DTArray<DTSingle> dVolFrac;
        [ObjectID( 629 ), DeviceArray( 20, CountSerializationType.None, false, false )]
        DTArray<DTSingle> dMassFrac;
        DTSingle dMON1_LinearMethod;
        DTSingle dMON1_methaneNumber;
        DTSingle dMON2_CARB_Method;
        DTSingle dMON2_methaneNumber;
        [ObjectID( 297 )]
        DTSingle dHcdp;
        [ObjectID( 383 )]
        DTSingle h2sRRA1;
        [ObjectID( 384 )]
        DTSingle h2sRRA2;
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor called for each of the records
        /// </summary>
        /// <param name="pIObj">IDeviceObject</param>
        /// <param name="objId">Id of object</param>
        /// <param name="ofs">offset, not used for Record class objects</param>
        /// <param name="idx">index, not used for Record class objects</param>
        /// <param name="fi">FieldInfo not used for Record class objects</param>
        public Record( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
          : base( pIObj, objId, ofs, idx, fi ) {  // Adheres to linkage declared by Interface.
        }
        /// <summary>
        /// returns the Object Name for the Process Stream AGA5 Results data
        /// </summary>
        public override string ObjectName {
          get {
            // Uses the stream name, or a localised label numbered from 1 when the stream has no
            // name.
            IProductStream stream = App.GetStream( Ordinal );
            string name = stream != null ? stream.Name : null;
            return !String.IsNullOrEmpty( name ) ? name : String.Format( "{0} #{1}", Language.Name( 327, App ), Ordinal + 1 );
          }
        }
        #endregion
        #region IDeviceObject Members
        /// <summary>
        /// builds all the fields
        /// </summary>
        /// <returns></returns>
        public override IDeviceObject[] GetActiveChildren() {
          List<IDeviceObject> members = new List<IDeviceObject>();
          // Only AGA5 stream setups produce children. Any other type gives an empty array.
          ProductStreamsAGA5.Record record = App.GetStream( Ordinal ) as ProductStreamsAGA5.Record;
          if ( record != null ) {
            IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
            uint vecFlags = record.ComponentFlags;
            uint calcItems = record.CalculationFlags;
            List<IDeviceObject> dVolFracTmp = new List<IDeviceObject>();
            List<IDeviceObject> dMassFracTmp = new List<IDeviceObject>();

            #region Column 1 (list of Components)
            if ( vecFlags != 0 ) {
              List<IDeviceObject> rawDataTmp = new List<IDeviceObject>();
              List<IDeviceObject> normalizedTmp = new List<IDeviceObject>();

              // The bound of 20 matches the array lengths in this record. A larger bound would
              // index past rawData and normalised.
              for ( int c = 0; c < 20; ++c ) {  // buildup checkbox item list here
                if ( ( vecFlags & 1 ) != 0 ) {    // if current bit is on
                  IMoleComponentAGA5 pivot = pivotTable.Properties[c] as IMoleComponentAGA5;
                  if ( pivot != null ) {
                    rawDataTmp.Add( rawData[c] );
                    normalized[c].SetName( pivot.ObjectName );
                    normalizedTmp.Add( normalized[c] );
                    dVolFrac[c].SetName( pivot.ObjectName );
                    dVolFracTmp.Add( dVolFrac[c] );
                    dMassFrac[c].SetName( pivot.ObjectName );
                    dMassFracTmp.Add( dMassFrac[c] );
                  }  // if IPivotProperty is not null
                }    // if current bit is on
                // Shifting once per slot keeps bit c aligned with pivot slot c.
                vecFlags >>= 1;
              }      // for all VEC_MAX_CMP bits
              // Add the list of components to the Object's Member list
              members.Add( new DTComponentGroup( this, rawData, -1, rawDataTmp ) );
              members.Add( componentTotal );
              members.Add( new DTComponentGroup( this, normalized, -1, normalizedTmp ) );
            }
            #endregion
            #region Second Column (list of AGA5 Calculations)
            // Both AGA5 groups are filtered by the same calculation bits.
            IDeviceObject[] calculations = uAGA5.GetActiveChildren( calcItems );
            if ( null != calculations && calculations.Length > 0 )
              members.Add( new DTComponentGroup( this, uAGA5, -1, calculations ) );
            calculations = nAGA5.GetActiveChildren( calcItems );
            if ( null != calculations && calculations.Length > 0 )
              members.Add( new DTComponentGroup( this, nAGA5, -1, calculations ) );
            #endregion
            #region Third Column (list of lists of Components)
            // Bits 18 to 22 of the calculation mask select the fraction groups, user values and
            // HCDP. The fraction groups hold only components enabled in ComponentFlags.
            for ( int c = 0; c < MAX_DISPLAY_ITEMS; ++c ) {   // buildup listv3 item list here
              if ( ( calcItems & 1 ) != 0 ) {   // if current bit is on
                switch ( c ) {
                  case 18:
                    members.Add( new DTComponentGroup( this, dVolFrac, -1, dVolFracTmp ) );
                    break;
                  case 19:
                    members.Add( new DTComponentGroup( this, dMassFrac, -1, dMassFracTmp ) );
                    break;
                  case 20:
                    members.Add( dUser1 );
                    break;
                  case 21:
                    members.Add( dUser2 );
                    break;
                  case 22:
                    members.Add( dHcdp );
                    break;
                }  // switch
              }    // if current bit is on
              calcItems >>= 1;
            }      // for all VEC_MAX_CALC bits
            #endregion
            IApplicationIO pIO = App[SectionCode.Setup_IOChannels] as IApplicationIO;
            // The H2S values are appended last, and only when stepper hardware is present.
            if ( pIO.HasStepper ) {
              members.Add( h2sRRA1 );
              members.Add( h2sRRA2 );
            }
          }
          return members.ToArray();
        }
        public override string ToString() {
          return ObjectName;
        }
        #endregion
        #region Implementation
        /// <summary>
        /// array of BCD raw values
        /// </summary>
        class DTRawComponent : DeviceObject {
          #region Fields
          internal const int Sz = 16;
          internal DTByte sensorClassAndID;
          internal DTByte pivotTableID;
          internal DTByte calTableID;
          internal DTByte analysisID;
          internal DTSingle rawValue;
          [ObjectID( 623 )]
          internal DTSingle calValue;
          internal DTSingle molFrac;
          #endregion
          #region Constructor
          public DTRawComponent( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
            : base( pIObj, objId, ofs, idx, fi ) {
          }
          #endregion
          #region DeviceObject implementation
          /// <summary>
          /// returns the object name from the Pivot Table's properties using this.Ordinal
          /// </summary>
          public override string ObjectName {
            get {
              IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
              return pivotTable.Properties[Ordinal].Name;
            }
          }
          #endregion
        }
        /// <summary>
        /// group of 16 calculated values delivered by AGA5
        /// </summary>
        class DTAGA5Calcs : DeviceObject {
          #region Fields
          /// <summary>
          /// 16 singles * 4 bytes = 64.
          /// </summary>
          internal const int Sz = 64;
          [ObjectID( 632 )]
          DTSingle molarMassISO;
          [ObjectID( 488 )]
          DTSingle molarMassGPA;
          [ObjectID( 286 )]
          DTSingle zAtPbTb;
          [ObjectID( 289 )]
          DTSingle grossHVAtPbTb;
          [ObjectID( 290 )]
          DTSingle netHVAtPbTb;
          [ObjectID( 612 )]
          DTSingle grossBTUAtPbTb;
          [ObjectID( 613 )]
          DTSingle netBTUAtPbTb;
          [ObjectID( 614 )]
          DTSingle idealGasRelativeDensityGPA;
          [ObjectID( 615 )]
          DTSingle idealGasRelativeDensityISO;
          [ObjectID( 616 )]
          DTSingle realGasRelativeDensityGPA;
          [ObjectID( 617 )]
          DTSingle realGasRelativeDensityISO;
          [ObjectID( 618 )]
          DTSingle wobbeHVGPA;
          [ObjectID( 619 )]
          DTSingle wobbeHVISO;
          [ObjectID( 620 )]
          DTSingle wobbeBTUGPA;
          [ObjectID( 621 )]
          DTSingle wobbeBTUISO;
          [ObjectID( 296 )]
          DTSingle gpm;
          #endregion
          #region Constructor
          /// <summary>
          /// Constructor passes to base class, offset used to initialize
          /// additional object fields added to DeviceObject in constructor.
          /// </summary>
          /// <param name="pIObj">Object which contains an array or DataBase referenced by this object.</param>
          /// <param name="objId">DeviceIDObject.ObjectID identifying the object in the database.</param>
          /// <param name="ofs">Memory offset to this record in the device.</param>
          /// <param name="idx">Index, from 0, used to refer to the "Column", "Tank", "Stream or "Analysis", associated with this object's device sample.</param>
          /// <param name="fi"> System.Reflection.FieldInfo.</param>
          public DTAGA5Calcs( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
            : base( pIObj, objId, ofs, idx, fi ) {
          }
          #endregion
          #region DeviceObject implementation
          /// <summary>
          /// The bit-to-value mapping is the same as in the 30-component version: bits 4 to 17,
          /// with bits 0 to 3 unused.
          /// </summary>
          public IDeviceObject[] GetActiveChildren( uint calcItems ) {
            List<IDeviceObject> members = new List<IDeviceObject>();
            for ( int i = 0; i < MAX_DISPLAY_ITEMS; i++ ) { // buildup list of AGA5 lib calcs
              if ( ( calcItems & 1 ) != 0 ) {   // if current bit is on
                switch ( i ) {
                  case 4:
                    members.Add( zAtPbTb );
                    break;
                  case 5:
                    members.Add( grossHVAtPbTb );
                    break;
                  case 6:
                    members.Add( netHVAtPbTb );
                    break;
                  case 7:
                    members.Add( grossBTUAtPbTb );
                    break;
                  case 8:
                    members.Add( netBTUAtPbTb );
                    break;
                  case 9:
                    members.Add( idealGasRelativeDensityGPA );
                    break;
                  case 10:
                    members.Add( idealGasRelativeDensityISO );
                    break;
                  case 11:
                    members.Add( realGasRelativeDensityGPA );
                    break;
                  case 12:
                    members.Add( realGasRelativeDensityISO );
                    break;
                  case 13:
                    members.Add( wobbeHVGPA );
                    break;
                  case 14:
                    members.Add( wobbeHVISO );
                    break;
                  case 15:
                    members.Add( wobbeBTUGPA );
                    break;
                  case 16:
                    members.Add( wobbeBTUISO );
                    break;
                  case 17:
                    members.Add( gpm );
                    break;
                }  // switch
              }    // if current bit is on
              calcItems >>= 1;
            }      // for all VEC_MAX_CALC bits
            return members.ToArray();
          }
          #endregion
        }
        #endregion // private class Record
      }      // public class Record
      #endregion
    }
    /// <summary>
    /// Product Stream GPA Results section
    /// </summary>
    partial class ProductStreamGPAResults30 : DeviceSection, IProductStreamResults, IDeviceSection, IDeviceObject {
      #region Fields
      /// <summary>
      /// The section holds ten GPA stream records, matching the DeviceArray length of 10.
      /// </summary>
      internal const int Sz = 10 * Record.Sz;
      [ObjectID( 239 ), DeviceArray( 10, false, true, false ), InheritLvlUp]
      DTArray<Record> items;
      #endregion
      #region Constructor
      public ProductStreamGPAResults30( IDeviceApplication pIApp )
          : base( pIApp, 239, SectionCode.Results_Stream, 0x43, 0 ) {
      }
      #endregion
      #region IProductStreamResults Members

      public IDeviceArray Array {
        get { return items; }
      }

      #endregion
      #region IDeviceSection Members

      /// <summary>
      /// Resizes the record array to the stream count after a full pass or a change to the streams
      /// setup.
      /// </summary>
      public override void XRef( IDeviceObject pIObj ) {
        if ( pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams ) {
          IProductStreams streams = App[SectionCode.Setup_Streams] as IProductStreams;
          if ( streams != null )
            items.Count = streams.Array.Count;
        }
      }

      /// <summary>
      /// Each record takes Record.Sz bytes. For example, 10 records give 9880 bytes.
      /// </summary>
      public override ushort AccessSize( int recordCount ) {
        return (ushort)( recordCount * Record.Sz );
      }

      #endregion
      #region Nested Types
      /// <summary>
      /// Record in the "Product Stream GPA Results"
      /// </summary>
      public partial class Record : DeviceObject { // IPersist, IStringWriter, IDeviceObject
        #region Fields
        /// <summary>
        /// The GPA record holds 30 components, like the 30-component AGA5 record, but has its own
        /// set of calculated fields.
        /// </summary>
        internal const int Sz = 988;
        #region MolarMassAGA5GPAString
        [ObjectID( 623 ), DeviceArray( 30, false, false, false )]
        DTArray<DTRawComponent> rawData;
        [ObjectID( 643 )]
        DTGPACalcs uGPA;
        [ObjectID( 560 ), DeviceArray( 30, CountSerializationType.None, false, false )]
        DTArray<DTSingle> normalized;
        [ObjectID( 624 )]
        DTTimestamp nTimestamp;
        [ObjectID( 298 )]
        DTSingle componentTotal;
        [ObjectID( 631 )]
        DTGPACalcs nGPA;
        [ObjectID( 726 )]
        DTSingle gpm;
        [ObjectID( 727 )]
        DTSingle galSCF_C2_Plus;
        [ObjectID( 728 )]
        DTSingle galSCF_C3_Plus;
        [ObjectID( 729 )]
        DTSingle galSCF_C4_Plus;
        [ObjectID( 730 )]
        DTSingle galSCF_C5_Plus;
        [ObjectID( 731 )]
        DTSingle galSCF_C6_Plus;
        [ObjectID( 733 )]
        DTSingle realRelativeDensityLiquid;
        [ObjectID( 735 )]
        DTSingle liqiudDensity;
        [ObjectID( 628 ), DeviceArray( 30, CountSerializationType.None, false, false )]
        DTArray<DTSingle> dVolFrac;
        [ObjectID( 629 ), DeviceArray( 30, CountSerializationType.None, false, false )]
        DTArray<DTSingle> dMassFrac;
        [ObjectID( 297 )]
        DTSingle dHcdp;
        [ObjectID( 383 )]
        DTSingle h2sRRA1;
        [ObjectID( 384 )]
        DTSingle h2sRRA2;
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor called for each of the records
        /// </summary>
        /// <param name="pIObj">IDeviceObject</param>
        /// <param name="objId">Id of object</param>
        /// <param name="ofs">offset, not used for Record class objects</param>
        /// <param name="idx">index, not used for Record class objects</param>
        /// <param name="fi">FieldInfo not used for Record class objects</param>
        public Record( IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi )
          : base( pIObj, objId, ofs, idx, fi ) {  // Adheres to linkage declared by Interface.
        }
        /// <summary>
        /// returns the Object Name for the Product Stream GPA Results data
        /// </summary>
        public override string ObjectName {
          get {
            // Uses the stream name, or a localised label numbered from 1 when the stream is
            // missing or unnamed.
            IProductStream stream = App.GetStream( Ordinal );
            string name = stream != null ? stream.Name : null;
            return !String.IsNullOrEmpty( name ) ? name : String.Format( "{0} #{1}", Language.Name( 327, App ), Ordinal + 1 );
          }
        }
        #endregion
      } // private class Record
      #endregion
    }
    #endregion
  }

}
