/*
 * Keeps the hybrid device's molecular calibration records in two forms: seven per-sensor-class
 * tables, and one flat list of up to 64 records that is written to the device image.
 * MolecularCalibrations builds the tables in its constructor and uses GetTable to map a sensor
 * class to a table. Read clears the tables and routes each class-tagged record from the stream to
 * its table's AddFromStream. XRef then copies the table contents, in table order, into the flat
 * items list that Write, GetItems and the section's array view use. The nested component classes
 * share one field layout and differ mainly in which sensor class they report and how they name
 * themselves.
 */
#region Using
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
#endregion
using IAnalyses=Mibedor.ICE.Types.Interfaces.IHybridAnalyses;
using System.Reflection;
using System.IO;
using Mibedor.ICE.Services;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;
#region Devices.ClassE.H90
namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
  //============================================================================
  partial class Hybrid
  {
    //--------------------------------------------------------------------------
    // MolecularPivot
    //--------------------------------------------------------------------------
    partial class MolecularPivots : DeviceSection,IMoleComponentsHybrid,IColumnNaming
    {
      //........................................................................
      // MolecularPivot.Row
      //........................................................................
      partial class Record : DeviceObject,IMoleComponentAGA5,IPivotItem,IEquationOfState
      {
        //......................................................................
        // Public
        //......................................................................
        public Record(IDeviceObject pIObj,int objId,uint ofs,int idx,FieldInfo fi) : 
          base(pIObj,objId,ofs,idx,fi) {}
        /// <summary>
        /// Builds a record without a FieldInfo and fills its name, description and component ID
        /// from the arguments after the base constructor has run.
        /// </summary>
        public Record(IDeviceObject pIObj,int objId,uint ofs,int idx,
          string pName,string pDesc,edbGlobalComponentID id) : 
          base(pIObj,objId,ofs,idx,null)
        {
          name.Value=pName;
          desc.Value=pDesc;
          cmpID.Value=id;
        }
        //......................................................................
        // IDeviceObject Members
        //......................................................................
        public override string ObjectName
        {
          get
          {
            // An empty or null name falls back to a numbered label built from Ordinal+1, so
            // ordinal 0 shows as "<label> #1".
            string name=Name;
            return (String.IsNullOrEmpty(name))
              ? String.Format("{0} #{1}",Language.Name(386),Ordinal+1) : name;
          }
        }
        /// <summary>
        /// Lists and debug views show the same text as ObjectName, including the numbered fallback.
        /// </summary>
        public override string ToString() {return ObjectName;}
      }//-------------------------------------------------------------------
    }
    partial class MolecularCalibrations : DeviceSection,IHybridMoleComponentCalTables,IMoleComponentCalTable
    {
      //--------------------------------------------------------------------
      // MolecularCalibrations
      //--------------------------------------------------------------------
      internal const int RecordSz=96;
      /// <summary>
      /// The image is a 4-byte header followed by 64 slots of RecordSz bytes: 4+96*64 = 6148 bytes.
      /// </summary>
      internal const int Sz=4+(RecordSz*64);
      /// <summary>
      /// These are the seven per-class tables that GetTable, Read, XRef and GetActiveChildren index
      /// into. They are filled once in the constructor.
      /// </summary>
      IHybridMoleComponentCalTable[] tables;
      /// <summary>
      /// The list is a view of the same seven table objects for callers of Tables. It is not part
      /// of the device image.
      /// </summary>
      [NonDeviceInfo]
      [DeviceArray(0,false,false,false)]
      DTArray<IMoleComponentCalTable> list;
      /// <summary>
      /// This is the flat list that goes to the device. It is rebuilt by XRef from the tables, so
      /// direct edits here are replaced on the next XRef.
      /// </summary>
      [ObjectID(XL.osrOModCalTable)]
      [DeviceArray(typeof(ParamComponent),64,true,true,true)]
      DTArray<IMoleComponentCalItem> items;
      //--------------------------------------------------------------------
      // Public
      //--------------------------------------------------------------------
      public TDeviceArray<IMoleComponentCalTable> Tables {get {return list;}}
      /// <summary>
      /// The argument is ignored. The result is a new section on the same App, with its own seven
      /// empty tables.
      /// </summary>
      public IMoleComponentCalTable GenerateCompatible(IDeviceObject iObj)
      {  
        return new MolecularCalibrations(App);
      }
      /// <summary>
      /// The table index comes from the XL.at* constants, the same ones used when list is filled
      /// and when Read dispatches records. Any class not listed gives null.
      /// </summary>
      public IHybridMoleComponentCalTable GetTable(edbSensorClass sCls)
      {
        switch(sCls)
        {
          case edbSensorClass.Standard:return tables[XL.atStdCal];
          case edbSensorClass.Application:return tables[XL.atAppCal];
          case edbSensorClass.TCD:return tables[XL.atTcdCal];
          case edbSensorClass.H2S:return tables[XL.atH2sCal];
          case edbSensorClass.H2O:return tables[XL.atH2oCal];
          case edbSensorClass.CO2:return tables[XL.atCo2Cal];
          case edbSensorClass.O2:return tables[XL.atO2Cal];
          default: return null;
        }
      }
      /// <summary>
      /// Builds a new Table object on each call, based on the analysis at that index in the
      /// Setup_Analyses section.
      /// </summary>
      public IHybridMoleComponentCalTable GetTable(int analysisID)
      {
        var analyses=App[SectionCode.Setup_Analyses] as IAnalyses;
        // An index that is negative or not below the number of analyses gives null instead of
        // throwing.
        if((analysisID>=0)&&(analysisID<analyses.Array.Count))
        {
          var analysis=analyses.Array[analysisID];
          return new Table(this,analysis,-1,0x00,-1,null);
        }
        return null;
      }
      /// <summary>
      /// Scans the flat items list, so the result reflects the last XRef and not later edits to the
      /// tables. If no record has that PivotID, the result is an empty array.
      /// </summary>
      public IMoleComponentCalItem[] GetItems(byte pivotTableID)
      {
        var list=new System.Collections.Generic.List<IMoleComponentCalItem>();
        for(var idx=0;idx<items.Count;idx++)
          if(items[idx].PivotID==pivotTableID) list.Add(items[idx]);
        return list.ToArray();
      }
      /// <summary>
      /// These values are fixed and their setters discard input. The section has no normalization
      /// or timing settings of its own.
      /// </summary>
      public edbStandardDiscreteState Normalize {get{return edbStandardDiscreteState.On;}set{}}
      public UInt16 AnalysisTicks {get{return 0;}set{}}
      public string AnalysisTime {get{return "0:00";}set{}}
      /// <summary>
      /// Exposes the flat device list, not the per-class tables.
      /// </summary>
      public TDeviceArray<IMoleComponentCalItem> Array {get{return items;}}
      //--------------------------------------------------------------------
      // Constructor
      //--------------------------------------------------------------------
      public MolecularCalibrations(IDeviceApplication pIApp) : 
        base(pIApp,XL.osaOModCalData,SectionCode.Archive_Calibration_Tables,65,0)
      {
        // BeginUpdate and EndUpdate bracket the construction of the tables and the filling of
        // list.
        App.BeginUpdate();
        // Slots 0 to 6 are filled by position here. GetTable and the list below look them up
        // through the XL.at* constants, so those constants must stay within 0 to 6.
        tables=new IHybridMoleComponentCalTable[7];
        tables[0]=new TableStd(this,XL.osaOModCalData,0,0,null);
        tables[1]=new TableApp(this,XL.osaOModCalData,0,1,null);
        tables[2]=new TableTCD(this,XL.osaOModCalData,0,2,null);
        tables[3]=new TablePD(this,XL.osaOModCalData,0,3,null);
        tables[4]=new TableCP(this,XL.osaOModCalData,0,4,null);
        tables[5]=new TableNDIR(this,XL.osaOModCalData,0,5,null);
        tables[6]=new TableEC(this,XL.osaOModCalData,0,6,null);
        // The Count is set first, and then the seven tables are added in sensor-class order.
        list.Count=7;
        list.AddItem(tables[XL.atStdCal]);
        list.AddItem(tables[XL.atAppCal]);
        list.AddItem(tables[XL.atTcdCal]);
        list.AddItem(tables[XL.atH2sCal]);
        list.AddItem(tables[XL.atH2oCal]);
        list.AddItem(tables[XL.atCo2Cal]);
        list.AddItem(tables[XL.atO2Cal]);
        App.EndUpdate();
      }
      //....................................................................
      // MolecularCalibrations overrides
      //....................................................................
      public override IDeviceObject[] GetActiveChildren()
      {
        // A table appears as a child only when it holds at least one record, so empty sensor
        // classes are hidden.
        List<IDeviceObject> chilren=new List<IDeviceObject>();
        // The loop starts at XL.atStdCal and runs to the end of the array, so tables stored before
        // that index are not visited.
        for(var at=XL.atStdCal;at<tables.Length;at++)
          if(tables[at].Array.Count>0)
            chilren.Add(tables[at] as IDeviceObject);
        return chilren.ToArray();
      }
      /// <summary>
      /// Stream layout: an Int32 record count, then for each record an edbSensorClass tag followed
      /// by that record's body.
      /// </summary>
      public override void Read(Stream stream)
      {
        App.BeginUpdate();
        // Every table is emptied first, so a read replaces the earlier contents instead of adding
        // to them.
        for(var at=XL.atStdCal;at<tables.Length;at++) tables[at].Array.Clear();
        int count=Serialization.ReadInt32(stream);
        // The count is clamped to 0 to 64. For example, 100 becomes 64 and -3 becomes 0, and only
        // that many tagged records are consumed.
        if(count>64) count=64;
        else if(count<0) count=0;
        // Each tag chooses the table whose AddFromStream reads the record body that follows it.
        for(var at=0;at<count;at++)
          switch((edbSensorClass)Serialization.ReadEnum(stream,typeof(edbSensorClass)))
        {
          case edbSensorClass.Standard:tables[XL.atStdCal].AddFromStream(stream);break;
          case edbSensorClass.Application:tables[XL.atAppCal].AddFromStream(stream);break;
          case edbSensorClass.TCD:tables[XL.atTcdCal].AddFromStream(stream);break;
          case edbSensorClass.H2S:tables[XL.atH2sCal].AddFromStream(stream);break;
          case edbSensorClass.H2O:tables[XL.atH2oCal].AddFromStream(stream);break;
          case edbSensorClass.CO2:tables[XL.atCo2Cal].AddFromStream(stream);break;
          case edbSensorClass.O2:tables[XL.atO2Cal].AddFromStream(stream);break;
        }
        // XRef(null) rebuilds the flat items list from the tables that were just filled.
        XRef(null);
        // This closes the update that BeginUpdate opened at the start of Read.
        App.CancelUpdates();
      }
      /// <summary>
      /// Only the flat items list is written, with no per-record class tags, so the format written
      /// here differs from the stream layout Read expects.
      /// </summary>
      public override void Write(Stream stream) {items.Write(stream);}
      public override string ObjectName {get{return Language.Name(XL.osaOModCalData,App);}}
      /// <summary>
      /// Uses the same 4-byte header plus 96 bytes per record as Sz. For example, 10 records give
      /// 964, and 64 records give 6148, which fits in a ushort.
      /// </summary>
      public override ushort AccessSize(int recordCount) {return (ushort)(4+(recordCount*RecordSz));}
      /// <summary>
      /// Runs on a full rebuild (null) or when the change comes from the calibration tables section
      /// itself. Other sections leave items unchanged.
      /// </summary>
      public override void XRef(IDeviceObject pIObj)
      {
        if((pIObj==null)||(pIObj.Section.SectionID==SectionCode.Archive_Calibration_Tables))
        {
          // The list is wiped first, so records removed from the tables also disappear from the
          // flat list.
          items.Wipe();
          for(var at=XL.atStdCal;at<tables.Length;at++)
          {
            for(var ord=0;ord<tables[at].Array.Count;ord++)
            {
              items.AddItem(tables[at].Array[ord]);
              // Copying stops at capacity. For example, with 40 Standard and 30 Application
              // records and a capacity of 64, all 40 Standard records and the first 24 Application
              // records are kept.
              if(items.Count>=items.Length) break;
            }
            if(items.Count>=items.Length) break;
          }
        }
      }
      //--------------------------------------------------------------------
      // Private
      //--------------------------------------------------------------------
      static uint _offset(int index) {return (uint)(0x04+(index*RecordSz));}
      /// <summary>
      /// Gives the pivot table's component name when PivotID is a valid index into its properties.
      /// Otherwise it gives the item's ObjectName. For example, PivotID 5 with only 3 properties
      /// falls back.
      /// </summary>
      static string _getCmpName(IMoleComponentCalItem calItem)
      {
        var pivot=calItem.App[SectionCode.Setup_Pivot_Table] as IMoleComponentsHybrid;
        return (pivot.Properties.Count>calItem.PivotID)
          ? pivot.Properties[calItem.PivotID].Name : calItem.ObjectName;
      }
      /// <summary>
      /// Builds "component via input = span" from the pivot entry for PivotID and the analog input
      /// found by absolute index SensorIndex. It uses a dash form when either lookup is missing.
      /// </summary>
      static string _getNaming(IMoleComponentCalItem calItem)
      {
        var pivot=calItem.App[SectionCode.Setup_Pivot_Table] as IMoleComponentsHybrid;
        var ains=calItem.App[SectionCode.Setup_Analog_Input] as IAnalogIns;
        // SensorIndex is treated as an absolute index across all analog inputs, not as an index
        // within one group.
        var ain=ains.AnalogInputs.GetAbsItem(calItem.SensorIndex);
        var cpnt=pivot.Properties[calItem.PivotID];
        return ((cpnt!=null)&&(ain!=null))
          ? String.Format("{0} via {1} = {2}",cpnt.Name,ain.Name,calItem.Span)
          : String.Format("{0} - {1}",calItem.ObjectName,calItem.SensorClass);
      }
      /// <summary>
      /// This is the record type of the flat device list. Unlike the table components, it stores
      /// its sensor class in a field, so one list can hold records of any class.
      /// </summary>
      class ParamComponent : DeviceObject,IMoleComponentCalItem
      {
        /// <summary>
        /// The stored class lets a record in the flat list show which table it came from.
        /// </summary>
        DTEnum<edbSensorClass> sensorClass;
        [ObjectID(XL.iamContrlLinkId)]
        DTByte inputChannelId;
        [ObjectID(XL.iamInputCalUnits)]
        DTEnum<edbCalGasEntryUnits> inputUnits;
        [ObjectID(XL.ifxOComponentTableId)]
        [CrossReference(SectionCode.Setup_Pivot_Table)]
        DTByte pivotTableID;
        /// <summary>
        /// This field has no ObjectID and no property. The table components set it in Write.
        /// </summary>
        DTSingle mfConversionFactor;
        [ObjectID(XL.ifxOCalScale)]
        DTSingle fullScale;
        [ObjectID(XL.ifxOCalSpanSz)]
        DTSingle calibrationStdSpan;
        [ObjectID(XL.ifxOCalZero)]
        DTSingle calibrationStdZero;
        [ObjectID(XL.ifxOCalDeviationFSpan)]
        DTSingle responseFactorDevLimit;
        [ObjectID(XL.ifxOCalDeviationFZero)]
        DTSingle responseOffsetDevLimit;
        [ObjectID(XL.ifxOCalIgnoreBase)]
        DTSingle lowCutoff;
        [ObjectID(XL.ifxOCalFactorTimestamp)]
        DTUInt32 tsUpdateRF;
        [ObjectID(XL.ifxOCalRFactor)]
        DTSingle responseFactor;
        [ObjectID(XL.ifxOCalZeroTimestamp)]
        DTUInt32 tsUpdateRO;
        [ObjectID(XL.ifxOCalBFactor)]
        DTSingle responseOffset;
        /// <summary>
        /// The trailing padding fills the record out to RecordSz bytes.
        /// </summary>
        [FieldSize(1,48)]
        DTBytes padding;
        //....................................................................
        // IMoleComponentCalItem Members
        //....................................................................
        [CrossReference(SectionCode.Setup_Pivot_Table)]
        public byte PivotID {get {return pivotTableID.Value;} set {pivotTableID.Value=value;}}
        public byte SensorIndex {get {return inputChannelId.Value;} set {inputChannelId.Value=value;}}
        public edbSensorClass SensorClass {get {return sensorClass.Value;} set {sensorClass.Value=value;}}
        public edbCalGasEntryUnits CalGasUnits {get {return inputUnits.Value;} set {inputUnits.Value=value;}}
        public float FullScale {get {return fullScale.Value;} set {fullScale.Value=value;}}
        public float Span {get {return calibrationStdSpan.Value;} set {calibrationStdSpan.Value=value;}}
        public float Factor {get {return responseFactor.Value;} set {responseFactor.Value=value;}}
        public float FactorDeviation {get {return responseFactorDevLimit.Value;} set {responseFactorDevLimit.Value=value;}}
        public float B {get {return responseOffset.Value;} set {responseOffset.Value=value;}}
        public float BDeviation {get {return responseOffsetDevLimit.Value;} set {responseOffsetDevLimit.Value=value;}}
        public float Cutoff {get {return lowCutoff.Value;} set {lowCutoff.Value=value;}}
        /// <summary>
        /// This is a fixed false value, and the setter discards input. It is hidden from property
        /// grids.
        /// </summary>
        [Browsable(false)]
        public bool ResponseFactorFixed {get {return false;} set {}}
        /// <summary>
        /// Fields are bound by the base DeviceObject from their attributes, so no body is needed.
        /// </summary>
        public ParamComponent(IDeviceObject pIObj,int objId,uint ofs,int idx,FieldInfo fi) : 
          base(pIObj,objId,ofs,idx,fi) {}
        //....................................................................
        // IDeviceObject Overrides
        //....................................................................
        public override string ToString() {return App.GetPivotName(pivotTableID.Value);}
      }//------------------------------------------------------------------
      //--------------------------------------------------------------------
      // Standard Table
      //--------------------------------------------------------------------
      class TableStd : DeviceObject,IHybridMoleComponentCalTable,IMoleComponentCalTable
      {
        /// <summary>
        /// Holds up to 64 Standard records. AddFromStream appends to it, and XRef copies it into
        /// the flat list.
        /// </summary>
        [ObjectID(XL.osmOPivotComponentTable)]
        [DeviceArray(typeof(ComponentStd),64,true,true,true)]
        DTArray<IMoleComponentCalItem> items;
        //....................................................................
        // IHybridMoleComponentCalTable Members
        //....................................................................
        public edbStandardDiscreteState Normalize {get{return edbStandardDiscreteState.On;}set{}}
        public UInt16 AnalysisTicks {get{return 0;}set{}}
        public string AnalysisTime {get{return "0:00";}set{}}
        public IMoleComponentCalItem this[int index] {get {return items[index];}}
        public int Length {get {return items.Count;}}
        public TDeviceArray<IMoleComponentCalItem> Array {get {return items;}}
        public edbSensorClass SensorClass {get {return edbSensorClass.Standard;}}
        /// <summary>
        /// Appends one record read from the stream. Its index is the current count and its offset
        /// is _offset(count): with 2 records already present, the new one is index 2 at offset
        /// 4+2*96 = 196.
        /// </summary>
        public void AddFromStream(Stream stream)
        {
          items.AddItem(new ComponentStd(items,_offset(items.Count),items.Count,stream));
        }
        //....................................................................
        // Constructors
        //....................................................................
        public TableStd(IDeviceObject pIObj,int objId,uint ofs,int idx,FieldInfo fi) : 
          base(pIObj,objId,ofs,idx,fi) {}
        //....................................................................
        // IDeviceObject Overrides
        //....................................................................
        public override string ObjectName
        {
          // The name is the localized text of the Standard sensor class.
          get {return String.Format("{0}",Language.EnumGetValue(typeof(edbSensorClass),
            edbSensorClass.Standard,App));}
        }
        //..................................................................
        // MolecularComponentStd
        //..................................................................
        class ComponentStd : DeviceObject,IMoleComponentCalItemStd,IMoleComponentCalItem
        {
          /// <summary>
          /// The class is set to Standard in both constructors, so records copied to the flat list
          /// keep their class.
          /// </summary>
          DTEnum<edbSensorClass> sensorClass;
          [ObjectID(XL.iamContrlLinkId)]
          DTByte inputChannelId;
          [ObjectID(XL.iamInputCalUnits)]
          DTEnum<edbCalGasEntryUnits> inputUnits;
          [CrossReference(SectionCode.Setup_Pivot_Table)]
          [ObjectID(XL.ifxOComponentTableId)]
          DTByte pivotTableID;
          /// <summary>
          /// This is refreshed in Write from the current entry units before the record is written.
          /// </summary>
          DTSingle mfConversionFactor;
          [ObjectID(XL.ifxOCalScale)]
          DTSingle fullScale;
          [ObjectID(XL.ifxOCalSpanSz)]
          DTSingle calibrationStdSpan;
          [ObjectID(XL.ifxOCalZero)]
          DTSingle calibrationStdZero;
          [ObjectID(XL.ifxOCalDeviationFSpan)]
          DTSingle responseFactorDevLimit;
          [ObjectID(XL.ifxOCalDeviationFZero)]
          DTSingle responseOffsetDevLimit;
          [ObjectID(XL.ifxOCalIgnoreBase)]
          DTSingle lowCutoff;
          [ObjectID(XL.ifxOCalFactorTimestamp)]
          DTUInt32 tsUpdateRF;
          [ObjectID(XL.ifxOCalRFactor)]
          DTSingle responseFactor;
          [ObjectID(XL.ifxOCalZeroTimestamp)]
          DTUInt32 tsUpdateRO;
          [ObjectID(XL.ifxOCalBFactor)]
          DTSingle responseOffset;
          /// <summary>
          /// This block repeats ParamComponent's layout field for field, so Standard records fit
          /// the flat list's slots.
          /// </summary>
          [FieldSize(1,48)]
          DTBytes padding;
          //..................................................................
          // IMoleComponentCalItemStd Members
          //..................................................................
          [CrossReference(SectionCode.Setup_Pivot_Table)]
          public byte PivotID {get {return pivotTableID.Value;} set {pivotTableID.Value=value;}}
          [DictionaryEntry(7)]
          public byte SensorIndex {get {return inputChannelId.Value;} set {inputChannelId.Value=value;}}
          /// <summary>
          /// The class is fixed for this table. The setter ignores input and the property is
          /// hidden.
          /// </summary>
          [Browsable(false)]
          public edbSensorClass SensorClass {get {return edbSensorClass.Standard;} set {}}
          public edbCalGasEntryUnits CalGasUnits {get {return inputUnits.Value;} set {inputUnits.Value=value;}}
          public float Span {get {return calibrationStdSpan.Value;} set {calibrationStdSpan.Value=value;}}
          public float Factor {get {return responseFactor.Value;} set {responseFactor.Value=value;}}
          public float FactorDeviation {get {return responseFactorDevLimit.Value;} set {responseFactorDevLimit.Value=value;}}
          public float B {get {return responseOffset.Value;} set {responseOffset.Value=value;}}
          public float BDeviation {get {return responseOffsetDevLimit.Value;} set {responseOffsetDevLimit.Value=value;}}
          public float Cutoff {get {return lowCutoff.Value;} set {lowCutoff.Value=value;}}
          public float FullScale {get {return fullScale.Value;} set {fullScale.Value=value;}}
          //..................................................................
          // IMoleComponentCalItem Members
          //..................................................................
          [Browsable(false)]
          public bool ResponseFactorFixed {get {return false;} set {}}
          /// <summary>
          /// The class field is set after base construction, because the base does not know which
          /// table the record belongs to.
          /// </summary>
          public ComponentStd(IDeviceObject pIObj,int objId,uint ofs,int idx,FieldInfo fi) : 
            base(pIObj,objId,ofs,idx,fi)
          {
            sensorClass.Value=edbSensorClass.Standard;
          }
          /// <summary>
          /// The stream constructor passes the flat list's object ID and reads the record body
          /// right away.
          /// </summary>
          public ComponentStd(IDeviceObject pIObj,uint ofs,int idx,Stream stream) : 
            base(pIObj,XL.osrOModCalTable,ofs,idx,null)
          {
            sensorClass.Value=edbSensorClass.Standard;
            Read(stream);
          }
          //....................................................................
          // IDeviceObject Overrides
          //....................................................................
          public override string ObjectName {get {return _getNaming(this);}}
          /// <summary>
          /// Reading starts at child 1. MolecularCalibrations.Read consumes each record's class tag
          /// before AddFromStream, and the class field is already set by the constructor.
          /// </summary>
          public override void Read(Stream stream)
          {
            for(var idx=1;idx<children.Length;idx++) children[idx].Read(stream);
          }
          /// <summary>
          /// Writes every child, including the first, after refreshing the conversion factor.
          /// </summary>
          public override void Write(Stream stream)
          {
            // The factor is the result of converting 1 in the record's entry units to mole
            // fraction. It is recomputed here so that changes to CalGasUnits are reflected in the
            // written record.
            mfConversionFactor.Value=Units.ConvertEntryUnits(inputUnits.Value,
              1f,edbCalGasEntryUnits.MoleFraction);
            for(var idx=0;idx<children.Length;idx++) children[idx].Write(stream);
          }
          /// <summary>
          /// Short form of the name used in lists: the pivot component name, or ObjectName when
          /// PivotID is out of range.
          /// </summary>
          public override string ToString() {return _getCmpName(this);}
        }//-----------------------------------------------------------
      }//===========================================================================
      //--------------------------------------------------------------------
      // Application Table
      //--------------------------------------------------------------------
      partial class TableApp : DeviceObject,IHybridMoleComponentCalTable,IMoleComponentCalTable
      {
        /// <summary>
        /// Holds up to 64 Application records, marked AddByKeyOnly, using the same append path as
        /// the Standard table.
        /// </summary>
        [ObjectID(XL.osmOPivotComponentTable)]
        [AddByKeyOnly]
        [DeviceArray(typeof(ComponentApp),64,true,true,true)]
        DTArray<IMoleComponentCalItem> items;
        //....................................................................
        // IHybridMoleComponentCalTable Members
        //....................................................................
        public edbStandardDiscreteState Normalize {get{return edbStandardDiscreteState.On;}set{}}
        public UInt16 AnalysisTicks {get{return 0;}set{}}
        public string AnalysisTime {get{return "0:00";}set{}}
        public IMoleComponentCalItem this[int index] {get {return items[index];}}
        public int Length {get {return items.Count;}}
        public TDeviceArray<IMoleComponentCalItem> Array {get {return items;}}
        public edbSensorClass SensorClass {get {return edbSensorClass.Application;}}
        /// <summary>
        /// Appends in the same way as TableStd: index = count, offset = 4+count*96.
        /// </summary>
        public void AddFromStream(Stream stream)
        {
          items.AddItem(new ComponentApp(items,_offset(items.Count),items.Count,stream));
        }
        //....................................................................
        // Constructors
        //....................................................................
        public TableApp(IDeviceObject pIObj,int objId,uint ofs,int idx,FieldInfo fi) : 
          base(pIObj,objId,ofs,idx,fi) {}
        //....................................................................
        // IDeviceObject Overrides
        //....................................................................
        public override string ObjectName
        {
          get {return String.Format("{0}",Language.EnumGetValue(typeof(edbSensorClass),
            edbSensorClass.Application,App));}
        }
        //..................................................................
        // MolecularComponentApp
        //..................................................................
        partial class ComponentApp : DeviceObject,IMoleComponentCalItemStd,IMoleComponentCalItem
        {
          /// <summary>
          /// Same layout as the Standard component, with a variable attribute taking part of the
          /// trailing padding.
          /// </summary>
          DTEnum<edbSensorClass> sensorClass;
          [ObjectID(XL.iamContrlLinkId)]
          DTByte inputChannelId;
          [ObjectID(XL.iamInputCalUnits)]
          DTEnum<edbCalGasEntryUnits> inputUnits;
          [CrossReference(SectionCode.Setup_Pivot_Table)]
          [ObjectID(XL.ifxOComponentTableId)]
          DTByte pivotTableID;
          /// <summary>
          /// Has no ObjectID and no property. This class does not compute it.
          /// </summary>
          DTSingle mfConversionFactor;
          [ObjectID(XL.ifxOCalScale)]
          DTSingle fullScale;
          [ObjectID(XL.ifxOCalSpanSz)]
          DTSingle calibrationStdSpan;
          [ObjectID(XL.ifxOCalZero)]
          DTSingle calibrationStdZero;
          [ObjectID(XL.ifxOCalDeviationFSpan)]
          DTSingle responseFactorDevLimit;
          [ObjectID(XL.ifxOCalDeviationFZero)]
          DTSingle responseOffsetDevLimit;
          [ObjectID(XL.ifxOCalIgnoreBase)]
          DTSingle lowCutoff;
          [ObjectID(XL.ifxOCalFactorTimestamp)]
          DTUInt32 tsUpdateRF;
          [ObjectID(XL.ifxOCalRFactor)]
          DTSingle responseFactor;
          [ObjectID(XL.ifxOCalZeroTimestamp)]
          DTUInt32 tsUpdateRO;
          [ObjectID(XL.ifxOCalBFactor)]
          DTSingle responseOffset;
          /// <summary>
          /// The variable attribute is exposed as Va, and its setter copies values in through
          /// Translate.
          /// </summary>
          [ObjectID(0)]
          DTVariableAttribute vk;
          /// <summary>
          /// Padding is 48-6 bytes so that adding vk keeps the record the same size as the other
          /// components.
          /// </summary>
          [FieldSize(1,48-6)]
          internal DTBytes padding;
          //..................................................................
          // Public
          //..................................................................
          [ObjectID(0)]
          public IVariableAttribute Va {get {return vk;} set {vk.Translate(value);}}
          //..................................................................
          // IMoleComponentCalItemStd Members
          //..................................................................
          [CrossReference(SectionCode.Setup_Pivot_Table)]
          public byte PivotID {get {return pivotTableID.Value;} set {pivotTableID.Value=value;}}
          /// <summary>
          /// The input channel is hidden, and the setter ignores input. Both constructors force the
          /// channel to 0xFF.
          /// </summary>
          [Browsable(false)]
          public byte SensorIndex {get {return inputChannelId.Value;} set {}}
          [Browsable(false)]
          public edbSensorClass SensorClass {get {return edbSensorClass.Application;} set {}}
          public edbCalGasEntryUnits CalGasUnits {get {return inputUnits.Value;} set {inputUnits.Value=value;}}
          public float Span {get {return calibrationStdSpan.Value;} set {calibrationStdSpan.Value=value;}}
          public float Factor {get {return responseFactor.Value;} set {responseFactor.Value=value;}}
          public float FactorDeviation {get {return responseFactorDevLimit.Value;} set {responseFactorDevLimit.Value=value;}}
          public float B {get {return responseOffset.Value;} set {responseOffset.Value=value;}}
          public float BDeviation {get {return responseOffsetDevLimit.Value;} set {responseOffsetDevLimit.Value=value;}}
          public float Cutoff {get {return lowCutoff.Value;} set {lowCutoff.Value=value;}}
          [Browsable(false)]
          public float FullScale {get {return fullScale.Value;} set {fullScale.Value=value;}}
          //..................................................................
          // IMoleComponentCalItem Members
          //..................................................................
          [Browsable(false)]
          public bool ResponseFactorFixed {get {return false;} set {}}
          /// <summary>
          /// New Application records start with input channel 0xFF.
          /// </summary>
          public ComponentApp(IDeviceObject pIObj,int objId,uint ofs,int idx,FieldInfo fi) : 
            base(pIObj,objId,ofs,idx,fi)
          {
            sensorClass.Value=edbSensorClass.Application;
            inputChannelId.Value=0xFF;
          }
          public ComponentApp(IDeviceObject pIObj,uint ofs,int idx,Stream stream) : 
            base(pIObj,XL.osrOModCalTable,ofs,idx,null)
          {
            sensorClass.Value=edbSensorClass.Application;
            // The body is read from child 1 on, because the caller has already consumed the class
            // tag.
            Read(stream);
            // This runs after Read, so any channel value read from the stream is replaced by 0xFF.
            inputChannelId.Value=0xFF;
          }
          //....................................................................
          // IDeviceObject Overrides
          //....................................................................
          public override string ObjectName
          {
            get
            {
              var pivot=this.App[SectionCode.Setup_Pivot_Table] as IMoleComponentsHybrid;
              // With a valid PivotID this gives "component via <localized Application> = span",
              // for example "N2 via Application = 2.5". Otherwise it gives "<base name> -
              // Application".
              return (pivot.Properties.Count>pivotTableID.Value)
                ? String.Format("{0} via {1} = {2}",pivot.Properties[pivotTableID.Value].Name,
                  Language.EnumGetValue(typeof(edbSensorClass),edbSensorClass.Application,App),calibrationStdSpan.Value)
                : String.Format("{0} - {1}",base.ObjectName,this.SensorClass);
            }
          }
          /// <summary>
          /// Reads in the same way as ComponentStd.Read, starting at child 1.
          /// </summary>
          public override void Read(Stream stream)
          {
            for(var idx=1;idx<children.Length;idx++) children[idx].Read(stream);
          }
        }//-----------------------------------------------------------
      }//===========================================================================
    }//=======================================================================
  }//=========================================================================
}
#endregion
