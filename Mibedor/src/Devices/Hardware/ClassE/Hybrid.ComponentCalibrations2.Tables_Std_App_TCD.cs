/*
 * Keeps a device section of calibration entries grouped into up to ten tables, each split into
 * standard, application and TCD sensor sub-tables, and converts them to and from a flat run of
 * fixed 96-byte records. Read sends each incoming record to a table chosen by the index kept in
 * the record's last byte, and that table takes the rest of the record. XRef does the reverse: it
 * flattens every sub-table's items into one items array and stamps each item with its table's
 * ordinal, and Write and GetAbsItem rely on that array. Translate rebuilds the tables from another
 * hybrid set or from a plain table set. Table ordinals are kept equal to table positions, so the
 * stamped index routes a record back to the same table.
 */
namespace Mibedor.Devices.Hardware.ClassE {
 internal partial class Hybrid {
  private partial class ComponentCalibrations1: DeviceSection, IHybridMoleComponentCalTables {
   private partial class Table:DeviceObject,IHybridMoleComponentCalTable {
    /// <summary>
    /// Finds the item's pivot among iSecPvt's properties in three passes: an exact match on the
    /// item's text, then a prefix match, then a match on the component ID of the application pivot
    /// entry at the item's PivotID; 255 means none matched. For example, text "A" against
    /// properties "AB","A" returns 1 from the exact pass, even though index 0 would pass the prefix
    /// test.
    /// </summary>
    private byte getPivotIndex(IPivotTable iSecPvt,IMoleComponentCalItem iItem) {
     string nm=iItem.ToString();
     for(int i=0;i<iSecPvt.Properties.Count;i++)
      if(iSecPvt.Properties[i].Name==nm) return (byte)i;
     // This pass runs only when no exact name exists, so a name that is a prefix of several
     // properties yields the first of them.
     for(int i=0;i<iSecPvt.Properties.Count;i++)
      if(iSecPvt.Properties[i].Name.StartsWith(nm)) return (byte)i;
      
     //Just in case the entry name is not in synch with the pivot
     IPivotTable iPvt=iItem.App[SectionCode.Setup_Pivot_Table] as IPivotTable;
     // Keeps PivotID inside the application pivot list; an out-of-range ID falls through to 255.
     if(iItem.PivotID<iPvt.Properties.Count) {
      IPivotItem iPvtItem=iPvt.Properties[iItem.PivotID];
      for(int i=0;i<iSecPvt.Properties.Count;i++)
       if(iSecPvt.Properties[i].CmpID==iPvtItem.CmpID) return (byte)i;
     }
     // 255 fits the byte return type and serves as the not-found result.
     return 255;
    }
   }
  }
  private partial class ComponentCalibrations2: DeviceSection, IHybridMoleComponentCalTables {
   #region Fields/Types/Declarations
   /// <summary>
   /// Each record takes 96 bytes after a 4-byte count, so 64 records need 4+64*96=6148 bytes, which
   /// is Sz; maxTables caps how many tables CreateNewCalTable will make.
   /// </summary>
   internal const int RecordSz=96, Sz=6148, maxTables=10;
   /// <summary>
   /// Working set of tables, where each table's ordinal is kept equal to its position in this list.
   /// </summary>
   private System.Collections.Generic.List<IHybridMoleComponentCalTable> tables;
   /// <summary>
   /// Scratch array that the Tables getter refills on every read.
   /// </summary>
   [DeviceArray(maxTables,CountSerializationType.None,true)]
   [NonDeviceInfo]
   private DTArray<IMoleComponentCalTable> list;
   /// <summary>
   /// Flat array of up to 64 ParamComponent records that Write serializes; XRef rebuilds it from
   /// the tables rather than it being edited directly.
   /// </summary>
   [DeviceArray(typeof(ParamComponent),64,true,true,true)]
   [ObjectID(245)]
   private DTArray<IMoleComponentCalItem> items;
   #endregion
   #region Constructor
   /// <summary>
   /// Tables start empty; Read, Translate or CreateNewCalTable fill them.
   /// </summary>
   public ComponentCalibrations2(IDeviceApplication pIApp)
    :base(pIApp,369,SectionCode.Archive_Calibration_Tables,65,0) {
    tables=new System.Collections.Generic.List<IHybridMoleComponentCalTable>();
   }
   #endregion
   #region Properties
   /// <summary>
   /// Copies the current tables into list each time it is read, inside a
   /// BeginAppUpdate/CancelAppUpdate bracket; callers get the same list instance each time, so an
   /// earlier result changes on the next read.
   /// </summary>
   public TDeviceArray<IMoleComponentCalTable> Tables {
    get {
     App.BeginAppUpdate();
     list.Wipe();
     for(int i=0;i<tables.Count;i++) list.AddItem(tables[i]);
     App.CancelAppUpdate();
     return list;
    }
   }
   #endregion
   #region IMoleComponentCalTable
   /// <summary>
   /// This section returns fixed values for normalisation and analysis timing, and these setters
   /// discard their input.
   /// </summary>
   public edbStandardDiscreteState Normalize {
    get {return edbStandardDiscreteState.Off;}
    set {}
   }
   public ushort AnalysisTicks {
    get {return 0;}
    set {}
   }
   public string AnalysisTime {
    get {return "0";}
    set {}
   }
   /// <summary>
   /// Flattens the tables into items before returning, so the array reflects the current table
   /// contents.
   /// </summary>
   public TDeviceArray<IMoleComponentCalItem> Array {
    get {
     XRef(null);
     return items;
    }
   }
   #endregion
   #region Methods
   /// <summary>
   /// Ignores iObj and returns a new, empty section bound to the same App.
   /// </summary>
   public IMoleComponentCalTable GenerateCompatible(IDeviceObject iObj) {
    return new ComponentCalibrations2(App);
   }
   /// <summary>
   /// Gives the byte offset of record index, past the 4-byte count; index 2 gives 4+2*96=196.
   /// </summary>
   private static uint _offset(int index) {
    return (uint)(4+index*RecordSz);
   }
   /// <summary>
   /// Builds a display name from the analog input at SensorIndex and the pivot entry at PivotID.
   /// For example, pivot "P", input "I" and span 2 give "P via I = 2". If either lookup fails, it
   /// falls back to a language string followed by the sensor class.
   /// </summary>
   private static string _getNaming(IMoleComponentCalItem calItem) {
    IAnalogIns iAIs=calItem.App[SectionCode.Setup_Analog_Input] as IAnalogIns;
    IAnalogIn iAI=iAIs.AnalogInputs.GetAbsItem(calItem.SensorIndex);
    if(iAI!=null) {
     IPivotTable iPvt=calItem.App[SectionCode.Setup_Pivot_Table] as IPivotTable;
     // A PivotID beyond the pivot list yields null here instead of indexing out of range.
     IPivotItem iPvtItem=calItem.PivotID<iPvt.Properties.Count?iPvt.Properties[calItem.PivotID]:null;
     if(iPvtItem!=null) return string.Format("{0} via {1} = {2}",iPvtItem.Name,iAI.Name,calItem.Span);
    }
    return string.Format("{0} - {1}",Language.Name(244),calItem.SensorClass);
   }
   #endregion
   #region IDeviceObject
   /// <summary>
   /// The children are the tables themselves, not the flattened items.
   /// </summary>
   public override IDeviceObject[] GetActiveChildren() {
    IDeviceObject[] children=tables.ToArray();
    return children;
   }
   /// <summary>
   /// Rebuilds the tables from a count followed by fixed-size records; everything is cleared first,
   /// so a read replaces the contents rather than merging into them.
   /// </summary>
   public override void Read(System.IO.Stream stream) {
    App.BeginUpdate();
    try {
    items.Wipe();
    tables.Clear();
    // The count is clamped to 0..64, so no more records are read than the items array can hold;
    // for example, 70 becomes 64 and -1 becomes 0.
    int count=Mibedor.Devices.Utilities.Serialization.ReadInt32(stream);
    if(count<0) count=0;
    else if(count>64) count=64;
    byte[] record=new byte[RecordSz];
    // ms wraps the record buffer, so each chunk read into record is visible through ms once it is
    // rewound.
    System.IO.MemoryStream ms=new System.IO.MemoryStream(record);
    for(int i=0;i<count;i++) {
     stream.Read(record,0,RecordSz);
     ms.Seek(0,System.IO.SeekOrigin.Begin);
     // The sensor class leads each record; reading it advances ms, so the table receives the
     // stream positioned just after it.
     edbSensorClass cls=(edbSensorClass)Mibedor.Devices.Utilities.Serialization.ReadEnum(ms,typeof(edbSensorClass));
     // The low four bits of the record's last byte give the table index, so 0x23 selects table 3.
     // Any missing tables up to that index are created first, so positions and ordinals line up.
     int tblIdx=record[record.Length-1]&15;
     while(tables.Count<=tblIdx) tables.Add(new Table(this,180,0,tables.Count,null));
     tables[tblIdx].AddFromStream(ms,cls);
    }
    } finally {
    // Runs even when reading throws, so the update begun above is always closed.
    App.CancelUpdates();
    }
   }
   /// <summary>
   /// Flattens first, so the written items carry the current table contents and table indices.
   /// </summary>
   public override void Write(System.IO.Stream stream) {
    XRef(null);
    items.Write(stream);
   }
   public override string ObjectName {
    get {return Language.Name(369,App);}
   }
   /// <summary>
   /// Matches _offset: 3 records need 4+3*96=292 bytes.
   /// </summary>
   public override ushort AccessSize(int recordCount) {
    return (ushort)(4+RecordSz*recordCount);
   }
   public override void XRef(IDeviceObject pIObj) {
    // Acts only for a null object or one from this section; any other cross-reference leaves items
    // untouched.
    if(pIObj==null||pIObj.Section.SectionID==SectionCode.Archive_Calibration_Tables) {
     items.Wipe();
     foreach(Table tbl in tables)
      foreach(IHybridSensorMoleComponentCalTable sensTbl in tbl.GetActiveChildren())
       for(int i=0;i<sensTbl.Array.Count;i++) {
        // Stamping the ordinal before cloning makes the copy carry it, and Read later uses it to
        // route the record back to this table.
        sensTbl.Array[i].CalibrationTableIndex=(byte)tbl.Ordinal;
        // Each clone gets the next flat offset and index, so the fifth item lands at 4+4*96=388.
        items.AddItem(sensTbl.Array[i].Clone(items,_offset(items.Count),items.Count) as IMoleComponentCalItem);
       }
    }
   }
   /// <summary>
   /// Replaces all tables with copies of obj's data; an obj of any other type leaves the section
   /// unchanged.
   /// </summary>
   public override void Translate(object obj) {
    if(obj is IHybridMoleComponentCalTables) {
     App.BeginUpdate();
     tables.Clear();
     IHybridMoleComponentCalTables src=obj as IHybridMoleComponentCalTables;
     for(int i=0;i<src.Tables.Count;i++) {
      IHybridMoleComponentCalTable srcTbl=src.Tables[i] as IHybridMoleComponentCalTable;
      IHybridMoleComponentCalTable dstTbl=CreateNewCalTable(false);
      // Walks the sensor classes by casting the slot index to edbSensorClass, so slot order in
      // srcTbl.Tables has to follow the enum's values.
      for(int j=0;j<srcTbl.Tables.Length;j++) {
       edbSensorClass cls=(edbSensorClass)j;
       IHybridSensorMoleComponentCalTable srcSens=srcTbl[cls];
       IHybridSensorMoleComponentCalTable dstSens=dstTbl[cls];
       for(int k=0;k<srcSens.Array.Count;k++) {
        // Offsets restart at zero for each sensor table, taken from the item's position k within
        // it.
        IMoleComponentCalItem iItem=srcSens.Array[k].Clone(this,_offset(k),k) as IMoleComponentCalItem;
        dstSens.Array.AddItem(iItem);
       }
      }
     }
     App.EndUpdate();
    }
    else if(obj is IMoleComponentCalTables) {
     App.BeginUpdate();
     tables.Clear();
     IMoleComponentCalTables src=obj as IMoleComponentCalTables;
     for(int i=0;i<src.Tables.Count;i++) {
      IMoleComponentCalTable srcTbl=src.Tables[i];
      IHybridMoleComponentCalTable dstTbl=CreateNewCalTable(false);
      for(int j=0;j<srcTbl.Array.Count;j++) {
       IMoleComponentCalItem srcItem=srcTbl.Array[j];
       IHybridSensorMoleComponentCalTable dstSens=dstTbl[srcItem.SensorClass];
       IMoleComponentCalItem dstItem=dstSens.Array.Add() as IMoleComponentCalItem;
       dstItem.Translate(srcItem);
      }
     }
     App.EndUpdate();
    }
   }
   #endregion
   #region IHybridMoleComponentCalTables
   /// <summary>
   /// Adds a table whose ordinal equals its new position, and returns null once maxTables exist.
   /// Passing doAppUpdate=false lets a batch caller such as Translate avoid one App.Update per
   /// table.
   /// </summary>
   public IHybridMoleComponentCalTable CreateNewCalTable(bool doAppUpdate) {
    if(tables.Count<maxTables) {
     App.BeginAppUpdate();
      tables.Add(new Table(this,180,0,tables.Count,null));
     App.CancelAppUpdate();
     if(doAppUpdate) App.Update(this);
     return tables[tables.Count-1];
    }
    return null;
   }
   public void DeleteCalTable(int calTableIndex) {
    // Ignores out-of-range indices and never removes the last remaining table.
    if(calTableIndex>=0&&calTableIndex<tables.Count&&tables.Count>1) {
     App.BeginUpdate();
      tables.RemoveAt(calTableIndex);
      // Renumbers the remaining tables so ordinals stay equal to positions. Removing index 1 of
      // three tables moves the old table 2 to ordinal 1, which XRef then stamps into its items.
      for(int i=0;i<tables.Count;i++) tables[i].MoveTo(i,0);
     App.EndUpdate();
    }
   }
   public IHybridSensorMoleComponentCalTable GetTable(int calTableIndex,edbSensorClass cls) {
    // Returns the sub-table for cls in the table at calTableIndex, or null when the index is out
    // of range.
    if(calTableIndex>=0&&calTableIndex<tables.Count) return tables[calTableIndex][cls];
    return null;
   }
   public int TablesCount {get{return tables.Count;}}
   public int TablesCountMax {get{return maxTables;}}
   public IMoleComponentCalItem GetAbsItem(int ordinal) {
    // Fills items on first use only; a non-empty items array is used as is, even if the tables
    // changed since the last XRef.
    if(items.Count==0) XRef(null);
    if(ordinal>=0&&ordinal<items.Count) return items[ordinal];
    return null;
   }
   public IMoleComponentCalItem[] GetItems(byte pivotTableID) {
    System.Collections.Generic.List<IMoleComponentCalItem> l=new System.Collections.Generic.List<IMoleComponentCalItem>();
    // Linear filter over the flat items; items is not refreshed here, so the result reflects the
    // last XRef.
    for(int i=0;i<items.Count;i++) if(items[i].PivotID==pivotTableID) l.Add(items[i]);
    return l.ToArray();
   }
   #endregion
   #region Nested Types
   /// <summary>
   /// Flat record type held in items; its table index lives in padding rather than in a named
   /// field.
   /// </summary>
   private class ParamComponent: DeviceObject,IMoleComponentCalItem {
    /// <summary>
    /// Declared first and carries no ObjectID, which matches the sensor class that Read takes from
    /// the start of each record.
    /// </summary>
    private DTEnum<edbSensorClass> sensorClass=null;
    [DictionaryEntry((byte)10)] //Special
    public byte PivotID {get{return pivotTableID.Value;} set{pivotTableID.Value=value;}}
    public byte SensorIndex {get{return inputChannelId.Value;} set{inputChannelId.Value=value;}}
    public edbSensorClass SensorClass {get{return sensorClass.Value;} set{sensorClass.Value=value;}}
    [ObjectID(486)] //CAL_COMP_INPUT_CHANNEL_ID
    private DTByte inputChannelId=null;
    [ObjectID(495)] //CAL_COMP_INPUT_UNITS
    private DTEnum<edbCalGasEntryUnits> inputUnits=null;
    [ObjectID(170)][CrossReference(SectionCode.Setup_Pivot_Table)] //CAL_COMP_PIVOT
    private DTByte pivotTableID=null;
    private DTSingle mfConversionFactor=null;
    [ObjectID(310)] //CAL_COMP_FS
    private DTSingle fullScale=null;
    [ObjectID(118)] //CAL_COMP_STD_CONC
    private DTSingle calibrationStdSpan=null;   
    [ObjectID(119)] //CAL_COMP_CAL_STD_ZERO
    private DTSingle calibrationStdZero=null;   
    [ObjectID(121)] //CAL_COMP_RFC_LIMIT
    private DTSingle responseFactorDevLimit=null;
    [ObjectID(123)] //CAL_COMP_OE_LIMIT
    private DTSingle responseOffsetDevLimit=null;
    [ObjectID(124)] //CAL_COMP_CUTOFF
    private DTSingle lowCutoff=null;
    [ObjectID(511)] //CAL_COMP_RF_FIXED_TIME_STAMP (January 1, 1970 00:00:00 is 0)
    private DTUInt32 tsUpdateRF=null;
    [ObjectID(120)] //CAL_COMP_RF
    private DTDouble responseFactor=null;
    [ObjectID(512)] //CAL_COMP_OE_FIXED_TIME_STAMP (January 1, 1970 00:00:00 is 0)
    private DTUInt32 tsUpdateRO=null;
    [ObjectID(122)] //CAL_COMP_OE
    private DTDouble responseOffset=null;
    /// <summary>
    /// Last declared field; CalibrationTableIndex uses its final byte.
    /// </summary>
    [FieldSize(1,40)]
    private DTBytes padding=null;
    #region Constructor
    public ParamComponent(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
     :base(pIObj,objId,ofs,idx,fi) {}
    #endregion
    #region Methods
    /// <summary>
    /// The text comes from the App's pivot description, and getPivotIndex compares it against pivot
    /// property names.
    /// </summary>
    public override string ToString() {
     return App.GetPivotDesc(pivotTableID.Value);
    }
    #endregion
    #region IMoleComponentCalItem
    public float ReportRange {
     get {return fullScale.Value;}
     set {fullScale.Value=value;}
    }
    public float Span {
     get {return calibrationStdSpan.Value;}
     set {calibrationStdSpan.Value=(float)value;}
    }
    public double Factor {
     get {return responseFactor.Value;}
     set {responseFactor.Value=(float)value;}
    }
    public float FactorDeviation {
     get {return responseFactorDevLimit.Value;}
     set {responseFactorDevLimit.Value=value;}
    }
    public double B {
     get {return responseOffset.Value;}
     set {responseOffset.Value=(float)value;}
    }
    public float BDeviation {
     get {return responseOffsetDevLimit.Value;}
     set {responseOffsetDevLimit.Value=value;}
    }
    public float Cutoff {
     get {return lowCutoff.Value;}
     set {lowCutoff.Value=value;}
    }
    [System.ComponentModel.Browsable(false)]
    public bool ResponseFactorFixed {get{return false;} set{}}
    public edbCalGasEntryUnits CalGasUnits {
     get {return inputUnits.Value;}
     set {inputUnits.Value=value;}
    }
    /// <summary>
    /// Kept in the final padding byte; Read recovers the table index from the record's last byte
    /// masked with 15, so only values 0 to 15 come back from Read.
    /// </summary>
    public byte CalibrationTableIndex {
     get {return padding.Value[padding.Value.Length-1];}
     set {padding.Value[padding.Value.Length-1]=value;}
    }
    #endregion
   }
   /// <summary>
   /// Sensor sub-table for the standard class; its items are numbered and offset from zero within
   /// this table.
   /// </summary>
   private class TableStd:DeviceObject,IHybridSensorMoleComponentCalTable {
    #region Fields/Types/Declarations
    [DeviceArray(typeof(ComponentStd),64,true,true,true)]
    [ObjectID(761)]
    private DTArray<IMoleComponentCalItem> items;
    #endregion
    #region Constructor
    public TableStd(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
     :base(pIObj,objId,ofs,idx,fi) {}
    #endregion
    #region IDeviceObject
    public override string ObjectName {
     get {return string.Format("{0}",Language.EnumGetValue(typeof(edbSensorClass),edbSensorClass.Standard,App));}
    }
    #endregion
    #region IHybridMoleComponentCalTable
    /// <summary>
    /// Standard sub-tables report normalisation on and fixed timing values, and the setters discard
    /// input.
    /// </summary>
    public edbStandardDiscreteState Normalize {
     get {return edbStandardDiscreteState.On;}
     set {}
    }
    public ushort AnalysisTicks {
     get {return 0;}
     set {}
    }
    public string AnalysisTime {
     get {return "0:00";}
     set {}
    }
    public IMoleComponentCalItem this[int index] {
     get {return items[index];}
    }
    public int Length {get{return items.Count;}}
    public TDeviceArray<IMoleComponentCalItem> Array {get{return items;}}
    public edbSensorClass SensorClass {get{return edbSensorClass.Standard;}}
    /// <summary>
    /// Builds the item straight from the stream at the next slot, then stamps calTableIndex into
    /// it, replacing whatever the record held in that byte.
    /// </summary>
    public void AddFromStream(System.IO.Stream stream,int calTableIndex) {
     ComponentStd iItem=new ComponentStd(items,Hybrid.ComponentCalibrations2._offset(items.Count),items.Count,stream);
     iItem.CalibrationTableIndex=(byte)calTableIndex;
     items.AddItem(iItem);
    }
    #endregion
    #region Nested Types
    /// <summary>
    /// Standard-class entry whose sensor class is fixed, while its input channel remains settable.
    /// </summary>
    private class ComponentStd: DeviceObject,IMoleComponentCalItemStd {
     private DTEnum<edbSensorClass> sensorClass=null;
     [DictionaryEntry((byte)10)] //Special
     public byte PivotID {get{return pivotTableID.Value;} set{pivotTableID.Value=value;}}
     [DictionaryEntry((byte)7)] //Special
     public byte SensorIndex {get{return inputChannelId.Value;} set{inputChannelId.Value=value;}}
     [System.ComponentModel.Browsable(false)]
     public edbSensorClass SensorClass {get{return edbSensorClass.Standard;} set{}}
     [ObjectID(486)] //CAL_COMP_INPUT_CHANNEL_ID
     private DTByte inputChannelId=null;
     [ObjectID(495)] //CAL_COMP_INPUT_UNITS
     private DTEnum<edbCalGasEntryUnits> inputUnits=null;
     [ObjectID(170)][CrossReference(SectionCode.Setup_Pivot_Table)] //CAL_COMP_PIVOT
     private DTByte pivotTableID=null;
     private DTSingle mfConversionFactor=null;
     [ObjectID(310)] //CAL_COMP_FS
     private DTSingle fullScale=null;
     [ObjectID(118)] //CAL_COMP_STD_CONC
     private DTSingle calibrationStdSpan=null;   
     [ObjectID(119)] //CAL_COMP_CAL_STD_ZERO
     private DTSingle calibrationStdZero=null;   
     [ObjectID(121)] //CAL_COMP_RFC_LIMIT
     private DTSingle responseFactorDevLimit=null;
     [ObjectID(123)] //CAL_COMP_OE_LIMIT
     private DTSingle responseOffsetDevLimit=null;
     [ObjectID(124)] //CAL_COMP_CUTOFF
     private DTSingle lowCutoff=null;
     [ObjectID(511)] //CAL_COMP_RF_FIXED_TIME_STAMP (January 1, 1970 00:00:00 is 0)
     private DTUInt32 tsUpdateRF=null;
     [ObjectID(120)] //CAL_COMP_RF
     private DTDouble responseFactor=null;
     [ObjectID(512)] //CAL_COMP_OE_FIXED_TIME_STAMP (January 1, 1970 00:00:00 is 0)
     private DTUInt32 tsUpdateRO=null;
     [ObjectID(122)] //CAL_COMP_OE
     private DTDouble responseOffset=null;
     [FieldSize(1,40)]
     private DTBytes padding=null;
     #region Constructor
     public ComponentStd(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
      :base(pIObj,objId,ofs,idx,fi) {
      // Defaults for a new entry: channel 255 and span 1.
      sensorClass.Value=edbSensorClass.Standard;
      inputChannelId.Value=255;
      calibrationStdSpan.Value=1f;
     }
     /// <summary>
     /// The stream constructor uses object ID 245 and sets the class before reading, because Read
     /// skips the first child.
     /// </summary>
     public ComponentStd(IDeviceObject pIObj,uint ofs,int idx,System.IO.Stream stream)
      :base(pIObj,245,ofs,idx,null) {
      sensorClass.Value=edbSensorClass.Standard;
      Read(stream);
     }
     #endregion
     #region IMoleComponentCalItem
     public edbCalGasEntryUnits CalGasUnits {
      get {return inputUnits.Value;}
      set {inputUnits.Value=value;}
     }
     public float Span {
      get {return calibrationStdSpan.Value;}
      set {calibrationStdSpan.Value=value;}
     }
     public double Factor {
      get {return responseFactor.Value;}
      set {responseFactor.Value=(float)value;}
     }
     public float FactorDeviation {
      get {return responseFactorDevLimit.Value;}
      set {responseFactorDevLimit.Value=value;}
     }
     public double B {
      get {return responseOffset.Value;}
      set {responseOffset.Value=(float)value;}
     }
     public float BDeviation {
      get {return responseOffsetDevLimit.Value;}
      set {responseOffsetDevLimit.Value=value;}
     }
     public float Cutoff {
      get {return lowCutoff.Value;}
      set {lowCutoff.Value=value;}
     }
     [System.ComponentModel.Browsable(false)]
     public bool ResponseFactorFixed {get{return false;} set{}}
     public float ReportRange {
      get {return fullScale.Value;}
      set {fullScale.Value=value;}
     }
     public byte CalibrationTableIndex {
      get {return padding.Value[padding.Value.Length-1];}
      set {padding.Value[padding.Value.Length-1]=value;}
     }
     #endregion
     #region IDeviceObject
     public override string ObjectName {
      get {return Hybrid.ComponentCalibrations2._getNaming(this);}
     }
     public override void Read(System.IO.Stream stream) {
      // Starts at child 1, skipping the first child, because the section's Read has already taken
      // the sensor class from the record.
      for(int i=1;i<children.Length;i++) children[i].Read(stream);
     }
     public override void Write(System.IO.Stream stream) {
      // Recomputes the conversion of one unit from the entry units to mole fraction before every
      // write, so the stored factor follows inputUnits. Write, unlike Read, covers every child.
      mfConversionFactor.Value=Mibedor.Devices.Units.ConvertEntryUnits(inputUnits.Value,1f,edbCalGasEntryUnits.MoleFraction);
      for(int i=0;i<children.Length;i++) children[i].Write(stream);
     }
     #endregion
     #region Methods
     public override string ToString() {
      return App.GetPivotDesc(pivotTableID.Value);
     }
     #endregion
    }
    #endregion
   }
   /// <summary>
   /// Application sub-table; its items take their names from a variable attribute rather than from
   /// sensor inputs.
   /// </summary>
   private class TableApp: DeviceObject,IHybridSensorMoleComponentCalTable {
    #region Fields/Types/Declarations
    [DeviceArray(typeof(ComponentApp),64,true,true,true)]
    [AddByKeyOnly]
    [ObjectID(762)]
    private DTArray<IMoleComponentCalItem> items;
    #endregion
    #region Constructor
    public TableApp(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
     :base(pIObj,objId,ofs,idx,fi) {}
    #endregion
    #region IDeviceObject
    public override string ObjectName {
     get {return string.Format("{0}",Language.EnumGetValue(typeof(edbSensorClass),edbSensorClass.Application,App));}
    }
    #endregion
    #region IHybridMoleComponentCalTable
    public edbStandardDiscreteState Normalize {
     get {return edbStandardDiscreteState.On;}
     set {}
    }
    public ushort AnalysisTicks {
     get {return 0;}
     set {}
    }
    public string AnalysisTime {
     get {return "0:00";}
     set {}
    }
    public IMoleComponentCalItem this[int index] {
     get {return items[index];}
    }
    public int Length {get{return items.Count;}}
    public TDeviceArray<IMoleComponentCalItem> Array {get{return items;}}
    public edbSensorClass SensorClass {get{return edbSensorClass.Application;}}
    public void AddFromStream(System.IO.Stream stream,int calTableIndex) {
     ComponentApp iItem=new ComponentApp(items,Hybrid.ComponentCalibrations2._offset(items.Count),items.Count,stream);
     iItem.CalibrationTableIndex=(byte)calTableIndex;
     items.AddItem(iItem);
    }
    #endregion
    #region Nested Types
    /// <summary>
    /// Application entry with no physical input: the channel is held at 255 in both constructors,
    /// after Read and before Write, and the SensorIndex setter discards its input.
    /// </summary>
    private class ComponentApp: DeviceObject,IMoleComponentCalItemStd {
     private DTEnum<edbSensorClass> sensorClass=null;
     [DictionaryEntry((byte)10)] //Special
     public byte PivotID {get{return pivotTableID.Value;} set{pivotTableID.Value=value;}}
     [System.ComponentModel.Browsable(false)]
     public byte SensorIndex {get{return inputChannelId.Value;} set{}}
     [System.ComponentModel.Browsable(false)]
     public edbSensorClass SensorClass {get{return edbSensorClass.Application;} set{}}
     [ObjectID(486)] //CAL_COMP_INPUT_CHANNEL_ID
     private DTByte inputChannelId=null;
     [ObjectID(495)] //CAL_COMP_INPUT_UNITS
     private DTEnum<edbCalGasEntryUnits> inputUnits=null;
     [ObjectID(170)][CrossReference(SectionCode.Setup_Pivot_Table)] //CAL_COMP_PIVOT
     private DTByte pivotTableID=null;
     private DTSingle mfConversionFactor=null;
     [ObjectID(310)] //CAL_COMP_FS
     private DTSingle fullScale=null;
     [ObjectID(118)] //CAL_COMP_STD_CONC
     private DTSingle calibrationStdSpan=null;   
     [ObjectID(119)] //CAL_COMP_CAL_STD_ZERO
     private DTSingle calibrationStdZero=null;   
     [ObjectID(121)] //CAL_COMP_RFC_LIMIT
     private DTSingle responseFactorDevLimit=null;
     [ObjectID(123)] //CAL_COMP_OE_LIMIT
     private DTSingle responseOffsetDevLimit=null;
     [ObjectID(124)] //CAL_COMP_CUTOFF
     private DTSingle lowCutoff=null;
     [ObjectID(511)] //CAL_COMP_RF_FIXED_TIME_STAMP (January 1, 1970 00:00:00 is 0)
     private DTUInt32 tsUpdateRF=null;
     [ObjectID(120)] //CAL_COMP_RF
     private DTDouble responseFactor=null;
     [ObjectID(512)] //CAL_COMP_OE_FIXED_TIME_STAMP (January 1, 1970 00:00:00 is 0)
     private DTUInt32 tsUpdateRO=null;
     [ObjectID(122)] //CAL_COMP_OE
     private DTDouble responseOffset=null;
     [ObjectID(0)]
     private DTVariableAttribute vk=null;
     [FieldSize(1,34)]
     internal DTBytes padding=null;
     #region Constructor
     public ComponentApp(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
      :base(pIObj,objId,ofs,idx,fi) {
      sensorClass.Value=edbSensorClass.Application;
      inputChannelId.Value=255;
      calibrationStdSpan.Value=1f;
     }
     public ComponentApp(IDeviceObject pIObj,uint ofs,int idx,System.IO.Stream stream)
      :base(pIObj,245,ofs,idx,null) {
      sensorClass.Value=edbSensorClass.Application;
      Read(stream);
      // Set after Read, so whatever channel the record carried is replaced by 255.
      inputChannelId.Value=255;
     }
     #endregion
     #region IMoleComponentCalItem
     public edbCalGasEntryUnits CalGasUnits {
      get {return inputUnits.Value;}
      set {inputUnits.Value=value;}
     }
     public float Span {
      get {return calibrationStdSpan.Value;}
      set {calibrationStdSpan.Value=value;}
     }
     public double Factor {
      get {return responseFactor.Value;}
      set {responseFactor.Value=(float)value;}
     }
     public float FactorDeviation {
      get {return responseFactorDevLimit.Value;}
      set {responseFactorDevLimit.Value=value;}
     }
     public double B {
      get {return responseOffset.Value;}
      set {responseOffset.Value=(float)value;}
     }
     public float BDeviation {
      get {return responseOffsetDevLimit.Value;}
      set {responseOffsetDevLimit.Value=value;}
     }
     public float Cutoff {
      get {return lowCutoff.Value;}
      set {lowCutoff.Value=value;}
     }
     [System.ComponentModel.Browsable(false)]
     public bool ResponseFactorFixed {get{return false;} set{}}
     [System.ComponentModel.Browsable(false)]
     public float ReportRange {
      get {return fullScale.Value;}
      set {fullScale.Value=value;}
     }
     public byte CalibrationTableIndex {
      get {return padding.Value[padding.Value.Length-1];}
      set {padding.Value[padding.Value.Length-1]=value;}
     }
     #endregion
     #region IDeviceObject
     [ObjectID(0)]
     public IVariableAttribute Va {get{return vk;} set{vk.Translate(value);}}
     /// <summary>
     /// The name comes from vk, not from pivot or input lookups.
     /// </summary>
     public override string ObjectName {get{return vk.ObjectName;}}
     public override void Read(System.IO.Stream stream) {
      for(int i=1;i<children.Length;i++) children[i].Read(stream);
     }
     public override void Write(System.IO.Stream stream) {
      // Forced again before serializing, so written records carry channel 255.
      inputChannelId.Value=255;
      mfConversionFactor.Value=Mibedor.Devices.Units.ConvertEntryUnits(inputUnits.Value,1f,edbCalGasEntryUnits.MoleFraction);
      for(int i=0;i<children.Length;i++) children[i].Write(stream);
     }
     #endregion
     #region Methods
     public override string ToString() {
      return App.GetPivotDesc(pivotTableID.Value);
     }
     #endregion
    }
    #endregion
   }
   private partial class TableTCD: DeviceObject,IHybridSensorMoleComponentCalTable {
    #region Fields/Types/Declarations
    /// <summary>
    /// Items for the TCD class, created from ComponentTCD records.
    /// </summary>
    [DeviceArray(typeof(ComponentTCD),64,true,true,true)]
    [ObjectID(763)]
    private DTArray<IMoleComponentCalItem> items;
    #endregion
    #region IHybridMoleComponentCalTable
    public edbStandardDiscreteState Normalize {
     get {return edbStandardDiscreteState.On;}
     set {}
    }
    public ushort AnalysisTicks {
     get {return 0;}
     set {}
    }
    public string AnalysisTime {
     get {return "0:00";}
     set {}
    }
    public IMoleComponentCalItem this[int index] {
     get {return items[index];}
    }
    public int Length {get{return items.Count;}}
    public TDeviceArray<IMoleComponentCalItem> Array {get{return items;}}
    public edbSensorClass SensorClass {get{return edbSensorClass.TCD;}}
    public void AddFromStream(System.IO.Stream stream,int calTableIndex) {
     // Like the other sub-tables, this places the item at the next slot and overwrites its table
     // index with calTableIndex.
     ComponentTCD iItem=new ComponentTCD(items,Hybrid.ComponentCalibrations2._offset(items.Count),items.Count,stream);
     iItem.CalibrationTableIndex=(byte)calTableIndex;
     items.AddItem(iItem);
    }
    /// <summary>
    /// Adds an existing item as is, without assigning a new offset or table index.
    /// </summary>
    public void AddFromObject(IMoleComponentCalItemTCD iItem) {
     items.AddItem(iItem);
    }
    #endregion
    #region Methods
    public TableTCD(IDeviceObject pIObj,int objId,uint ofs,int idx,System.Reflection.FieldInfo fi)
     :base(pIObj,objId,ofs,idx,fi) {
     // Wipes items right after base construction, so a TCD table starts empty.
     items.Wipe();
    }
    #endregion
    #region IDeviceObject
    public override string ObjectName {
     get {return string.Format("{0}",Language.EnumGetValue(typeof(edbSensorClass),edbSensorClass.TCD,App));}
    }
    #endregion
    #region Nested Types
    private partial class ComponentTCD: DeviceObject,IMoleComponentCalItemTCD {
     /// <summary>
     /// TCD entries add retention-time and analysis-method fields to the shared calibration fields,
     /// and their sensor class is fixed to TCD.
     /// </summary>
     private DTEnum<edbSensorClass> sensorClass=null;
     [DictionaryEntry((byte)7)] //Special
     public byte SensorIndex {get{return inputChannelId.Value;} set{inputChannelId.Value=value;}}
     [DictionaryEntry((byte)10)] //Special
     public byte PivotID {get{return pivotTableID.Value;} set{pivotTableID.Value=value;}}
     [System.ComponentModel.Browsable(false)]
     public edbSensorClass SensorClass {get{return edbSensorClass.TCD;} set{}}
     [ObjectID(486)] //CAL_COMP_INPUT_CHANNEL_ID
     private DTByte inputChannelId=null;
     [ObjectID(495)] //CAL_COMP_INPUT_UNITS
     private DTEnum<edbCalGasEntryUnits> inputUnits=null;
     [ObjectID(170)][CrossReference(SectionCode.Setup_Pivot_Table)] //CAL_COMP_PIVOT
     private DTByte pivotTableID=null;
     private DTSingle mfConversionFactor=null;
     [ObjectID(310)] //CAL_COMP_FS
     private DTSingle fullScale=null;
     [ObjectID(118)] //CAL_COMP_STD_CONC
     private DTSingle calibrationStdSpan=null;   
     [ObjectID(119)] //CAL_COMP_CAL_STD_ZERO
     private DTSingle calibrationStdZero=null;   
     [ObjectID(121)] //CAL_COMP_RFC_LIMIT
     private DTSingle responseFactorDevLimit=null;
     [ObjectID(123)] //CAL_COMP_OE_LIMIT
     private DTSingle responseOffsetDevLimit=null;
     [ObjectID(124)] //CAL_COMP_CUTOFF
     private DTInt32 lowCutoff=null;
     [ObjectID(511)] //CAL_COMP_RF_FIXED_TIME_STAMP (January 1, 1970 00:00:00 is 0)
     private DTUInt32 tsUpdateRF=null;
     [ObjectID(120)] //CAL_COMP_RF
     private DTDouble responseFactor=null;
     [ObjectID(512)] //CAL_COMP_OE_FIXED_TIME_STAMP (January 1, 1970 00:00:00 is 0)
     private DTUInt32 tsUpdateRO=null;
     [ObjectID(122)] //CAL_COMP_OE
     private DTDouble responseOffset=null;
     [ObjectID(513)] //CAL_COMP_RT_FIXED_TIME_STAMP (January 1, 1970 00:00:00 is 0)
     private DTUInt32 tsUpdateRT=null;
     [ObjectID(125)] //CAL_COMP_RT
     private DTAnalysisTicks15 retentionTime=null;
     [ObjectID(126)] //CAL_COMP_RT_LIMIT
     private DTAnalysisTicks15 retentionTimeDevLimit=null;
     [ObjectID(130)] //CAL_COMP_ANALYSIS_METHOD
     private DTEnum<edbAnalyticalMethod> analysisMethod=null;
     [ObjectID(131)] //CAL_COMP_UPDATE_METHOD
     private DTEnum<edbRetentionTimeUpdate> retentionTimeUpdate=null;
     [ObjectID(132)] //CAL_COMP_BASELINE_CONDITIONS
     private DTEnum<edbBaselineMethod> baselineMethod=null;
     #region Included according to context
     private DTBoolean rfFixed=null;
     #endregion
     private DTByte pseudoPivot=null;
     [FieldSize(1,27)]
     private DTBytes padding=null;
     #region IMoleComponentCalItem
     public edbCalGasEntryUnits CalGasUnits {
      get {return inputUnits.Value;}
      set {inputUnits.Value=value;}
     }
     public float Span {
      get {return calibrationStdSpan.Value;}
      set {calibrationStdSpan.Value=value;}
     }
     #endregion
     #region IDeviceObject
     /// <summary>
     /// These accessors carry ObjectIDs tied to the gas chromatograph context; unlike the other
     /// item types, Factor and B store the double value without first casting it to float.
     /// </summary>
     [ObjectID(120,DeviceContext.GasChromatograph)]
     public double Factor {get{return responseFactor.Value;} set{responseFactor.Value=value;}}
     [ObjectID(121,DeviceContext.GasChromatograph)]
     public float FactorDeviation {get{return responseFactorDevLimit.Value;} set{responseFactorDevLimit.Value=value;}}
     [ObjectID(122,DeviceContext.GasChromatograph)]
     [System.ComponentModel.Browsable(false)]
     public double B {get{return responseOffset.Value;} set{responseOffset.Value=value;}}
     [ObjectID(123,DeviceContext.GasChromatograph)]
     [System.ComponentModel.Browsable(false)]
     public float BDeviation {get{return responseOffsetDevLimit.Value;} set{responseOffsetDevLimit.Value=value;}}
     #endregion
    }
    #endregion
   }
   #endregion
  }
 }
}
