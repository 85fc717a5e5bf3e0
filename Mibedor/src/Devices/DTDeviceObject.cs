using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;

namespace Mibedor.Devices
{

  #region Class DeviceObject
  /// <summary>
  /// Complex data type class
  /// </summary>
  public class DeviceObject : IDeviceObject
  {
    #region Data members

    private IDeviceObject parent;
    /// <summary>
    /// Section object that this device object is defined within
    /// </summary>
    protected IDeviceSection owner;
    /// <summary>
    /// Members of complex object
    /// </summary>
    protected IDeviceObject[] children;
    /// <summary>
    /// Attributes applied to this complex object
    /// </summary>
    protected object[] attributes;
    /// <summary>
    /// Members of complex object
    /// </summary>
    private FieldInfo[] fields;
    /// <summary>
    /// Properties providing access to device member values
    /// </summary>
    private PropertyInfo[] properties;
    #region Misc internal data
    /// <summary>
    /// Unique identifier for this instance of a device data type
    /// </summary>
    private int objectID;
    /// <summary>
    /// Ordinal index within section
    /// </summary>
    private int ordinal;
    /// <summary>
    /// Offset from beginning of the original data section array
    /// </summary>
    private uint bytesFromStartOfSection;
    /// <summary>
    /// True if the contents o this device object should be shown in reports
    /// </summary>
    private bool visibleToReports;
    /// <summary>
    /// True if this object does not present itself to clients, but only its chilren
    /// </summary>
    private bool hiddenLevel;
    /// <summary>
    /// True if this object is within a result section
    /// </summary>
    private bool isResult; 
    /// <summary>
    /// True when the device object has been modified without posting the changes
    /// </summary>
    protected bool isDirty;
    #endregion
    #endregion

    #region Public Properties
    /// <summary>
    /// Application containing this Device Object
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public IDeviceApplication App
    {
      get { return owner.App; }
    }
    /// <summary>
    /// Section containing this Device Object
    /// </summary>
    [Browsable(false)]
    public IDeviceSection Section
    {
      get { return owner; }
    }
    /// <summary>
    /// The parent group to which this object belongs
    /// </summary>
    [Browsable(false)]
    public IDeviceObject Parent
    {
      get { return this.parent; }
    }
    /// <summary>
    /// Context used for naming this object
    /// </summary>
    [Browsable(false)]
    public virtual DeviceContext Context
    {
      get{return owner.App.Context;} 
    }
    /// <summary>
    /// Returns Name as documented in device database if any
    /// </summary>
    [Browsable(false)]
    public virtual string ObjectName
    {
      get { return _getName(this); }
    }
    /// <summary>
    /// Path with separators
    /// </summary>
    [Browsable(false)]
    public virtual string ObjectPath
    {
      get { return _getPath(this); }
    }
    /// <summary>
    /// Code for data type. Derived classes should override to return their specific type
    /// </summary>
    [Browsable(false)]
    public virtual edbDataTypeCode DataType
    {
      get { return edbDataTypeCode.Complex; }
    }
    /// <summary>
    /// Code for this specific instance of a basic data type
    /// </summary>
    [Browsable(false)]
    public virtual int ObjectID
    {
      get { return this.objectID; }
    }
    /// <summary>
    /// Returns: True if this object should be accessable to the client -- It will still be within a section however.
    /// </summary>
    /// <returns></returns>
    [Browsable(false)]
    public virtual bool Visible
    {
      get
      {
        {
          // An array item linked to a cross-reference section is visible only while its index
          // falls within the related array's Count. If that section has no array, the item is
          // hidden.
          if (visibleToReports && ordinal >= 0)
          {
            CrossReferenceAttribute crX = GetAttribute(typeof(CrossReferenceAttribute)) as CrossReferenceAttribute;
            if (crX != null)
            {
              IDeviceArray iArray = _getItemArray(this.owner.App, crX.RelatedSection);
              return iArray != null ? ordinal < iArray.Count : false;
            }
          }
          // Items with no cross-reference, or with a negative ordinal, fall back to the flag from
          // attribute processing.
          return visibleToReports;
        }
      }
    }
    /// <summary>
    /// True if this complex data type is actually an array
    /// </summary>
    [Browsable(false)]
    public virtual bool IsArray
    {
      get { return false; }
    }
    /// <summary>
    /// True if this complex data type is a display friendly group
    /// </summary>
    public virtual bool IsGroup
    {
      get { return false; }
    }
    /// <summary>
    /// True if this complex data type does not present its own value, but instead it members contain the info related
    /// </summary>
    [Browsable(false)]
    public bool RepresentedByChildren
    {
      get
      {
        return this.hiddenLevel;
      }
    }
    /// <summary>
    /// True if this data is within a Result sections
    /// </summary>
    [Browsable(false)]
    public bool IsResult
    {
      get
      {
        return this.isResult;
      }
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Returns the string representation of this object
    /// </summary>
    [Browsable(false)]
    public virtual string Text
    {
      get { return string.Empty; }
    }
    /// <summary>
    /// Move this object and its' children to the specified location in memory
    /// </summary>
    /// <param name="index">New item index</param>
    /// <param name="byteOffset">New byte offset</param>
    public virtual void MoveTo(int index, uint byteOffset)
    {
      ordinal = index;
      this.bytesFromStartOfSection = byteOffset;
      if (children != null && children.Length != 0)
      {
        for (int c = 0; c < this.children.Length; c++)
        {
          children[c].MoveTo(byteOffset);
          byteOffset += (uint)(children[c].BitSize >> 3);
        }
      }
    }
    /// <summary>
    /// Move this object and its' children to the specified location in memory
    /// </summary>
    /// <param name="byteOffset"></param>
    public virtual void MoveTo(uint byteOffset)
    {
      this.bytesFromStartOfSection = byteOffset;
      if (children != null && children.Length != 0)
      {
        for (int c = 0; c < this.children.Length; c++)
        {
          children[c].MoveTo(byteOffset);
          byteOffset += (uint)(children[c].BitSize >> 3);
        }
      }
    }
    /// <summary>
    /// Item index of array items that define this object
    /// </summary>
    [Browsable(false)]
    public int Ordinal
    {
      get { return ordinal; }
    }
    /// <summary>
    /// Byte offset from start of data being accessed
    /// </summary>
    [Browsable(false)]
    public uint ByteOffset
    {
      get { return this.bytesFromStartOfSection; }
    }
    /// <summary>
    /// Size of data in bits
    /// </summary>
    [Browsable(false)]
    public virtual int BitSize
    {
      get { return this.totalBits; }
    }
    /// <summary>
    /// Process any attributes held by this structure
    /// Perform any validations necessary
    /// </summary>
    public virtual void Validate()
    {
      if (this.children != null)
      {
        for (int c = 0; c < this.children.Length; c++)
        {
          if (this.children[c] != null)
            children[c].Validate();
        }
      }
    }
    /// <summary>
    /// Use data in this objects' memory to populated self. Request for update of any changes
    /// </summary>
    /// <param name="stream">Data source as array of bytes</param>
    public virtual void Read(Stream stream)
    {
      if (this.children != null)
      {
        for (int c = 0; c < this.children.Length; c++)
        {
          if (children[c] != null)
          {
            // Only arrays followed by another member get a fixed end. The last array in an object
            // may stop wherever its own Read leaves the stream.
            if (children[c].IsArray && c < this.children.Length - 1)
            {
              IDeviceArray iArray = children[c] as IDeviceArray;
              long endOfAccess = _calcEndOfAccess(stream.Position, iArray);
              iArray.Read(stream);
              // Skips past any array bytes that were not consumed, so the next member always
              // starts at its fixed position.
              if (stream.Position < endOfAccess)
                stream.Seek(endOfAccess, System.IO.SeekOrigin.Begin);
            }
            else
              children[c].Read(stream);
          }
        }
      }
      // Validate runs after the children are filled, so attribute processing sees the values just
      // read. The object is only marked clean after that.
      Validate();
      this.isDirty = false;
    }
    /// <summary>
    /// Writes the physical data represented by this device object to the data section
    /// </summary>
    /// <param name="stream">Stream to have changes written back to</param>
    public virtual void Write(Stream stream)
    {
      // Validate runs before writing, so any adjustment it makes is included in the data sent out.
      Validate();
      if (this.children != null)
      {
        for (int c = 0; c < this.children.Length; c++)
        {
          if (children[c] != null)
          {
            if (children[c].IsArray && c < this.children.Length - 1)
            {
              IDeviceArray iArray = children[c] as IDeviceArray;
              long endOfAccess = _calcEndOfAccess(stream.Position, iArray);
              iArray.Write(stream);
              // Pads unused array space with 0xff up to the fixed end, so the members after it
              // keep their offsets in the written data.
              while (stream.Position < endOfAccess)
                stream.WriteByte(0xff);
            }
            else
              children[c].Write(stream);
          }
        }
      }
      isDirty = false;
    }
    /// <summary>
    /// Copies the contents of a complex object into this object
    /// </summary>
    /// <param name="obj">Complex object to mimic</param>
    public virtual void Translate(object obj)
    {
      if (obj != null && this != obj)
      {
        for (int p = 0; p < properties.Length; p++)
        {
          if (properties[p].CanWrite)
          {
            try
            {
              PropertyInfo pInfo = obj.GetType().GetProperty(properties[p].Name);
              if (pInfo != null)
              {
                object oh = pInfo.GetValue(obj, null);
                // Arrays and nested device objects are translated in place into the existing
                // instance. Only plain values are assigned directly.
                if (properties[p].PropertyType.GetInterface(typeof(IDeviceArray).Name) != null)
                {
                  IDeviceArray iArray = properties[p].GetValue(this, null) as IDeviceArray;
                  if (iArray != null)
                    iArray.Translate(oh);
                }
                else if (properties[p].PropertyType.GetInterface(typeof(IDeviceObject).Name) != null)
                {
                  IDeviceObject iObj = properties[p].GetValue(this, null) as IDeviceObject;
                  if (iObj != null)
                    iObj.Translate(oh);
                }
                else
                  properties[p].SetValue(this, oh, null);
              }
            }
            catch (Exception ex)
            {
              XPlatformInterconnect.PostException(ex, true);
            }
          }
        }
      }
    }
    /// <summary>
    /// Return property using to store instance of object
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public PropertyInfo GetProperty(object obj)
    {
      if (obj != null)
      {
        Type objType = obj.GetType();
        // Value types are matched by the property's declared type, which returns the first
        // property of that type. Reference types are matched by the identity of the current value.
        if (objType.IsValueType)
        {
          for (int p = 0; p < properties.Length; p++)
          {
            if (properties[p].PropertyType.Equals(objType))
              return properties[p];
          }
        }
        else
        {
          for (int p = 0; p < properties.Length; p++)
          {
            try
            {
              object oh = properties[p].GetValue(this, null);
              if (oh == obj)
                return properties[p];
            }
            catch
            {
            }
          }
        }
      }
      return null;
    }
    #region Property viewing helpers
    private bool needsUpdate = false;
    private bool inhibitUpdates = false;
    /// <summary>
    /// True when the device object has been modified without posting the changes
    /// </summary>
    [Browsable(false)]
    public bool IsDirty
    {
      get { return isDirty; }
    }
    /// <summary>
    /// Invoked by device structure property set
    /// </summary>
    /// <param name="preValue"></param>
    /// <param name="postValue"></param>
    protected void SetDirty(object preValue, object postValue)
    {
      // Result sections never become dirty or log changes. Objects with no App are ignored too.
      if (!isResult && App != null)
      {
        isDirty = true;
        // While BeginUpdate is in effect, the change is still marked dirty, but logging and the
        // push to App are put off and only flagged.
        if (!inhibitUpdates)
        {
          App.LogChange(this, preValue, postValue);
          App.Update(this);
          needsUpdate = false;
        }
        else
          needsUpdate = true;
      }
    }
    /// <summary>
    /// Device has changes that have not be posted to device
    /// </summary>
    public void Update()
    {
      if (!isResult)
        App.Update(this);
    }
    #endregion
    /// <summary>
    /// DeviceObjects contained within this DeviceObject
    /// </summary>
    [Browsable(false)]
    public virtual IDeviceObject[] Children
    {
      get { return this.children; }
    }
    /// <summary>
    /// DeviceObjects contained within this DeviceObject that should be visible to reports
    /// </summary>
    /// <returns></returns>
    public virtual IDeviceObject[] GetActiveChildren()
    {
      if (this.children != null && children.Length != 0)
      {
        List<IDeviceObject> childs = new List<IDeviceObject>();
        for (int c = 0; c < this.children.Length; c++)
          if (children[c] != null && children[c].Visible)
            childs.Add(children[c]);
        // Returns null, not an empty array, when no child is visible.
        return childs.Count > 0 ? childs.ToArray() : null;
      }
      return null;
    }
    /// <summary>
    /// Check if structure is known to have this type of attribute
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool HasAttribute(Type type)
    {
      if (this.attributes != null)
      {
        for (int a = 0; a < this.attributes.Length; a++)
          if (type.Equals(this.attributes[a].GetType()))
            return true;
      }
      return false;
    }
    /// <summary>
    /// Returns first attribute object found of given type, or null if not
    /// </summary>
    /// <param name="type">Type to seek</param>
    /// <returns>Object answering search, if any</returns>
    public object GetAttribute(Type type)
    {
      if (attributes != null)
      {
        for (int a = 0; a < this.attributes.Length; a++)
          if (type.Equals(this.attributes[a].GetType()))
            return this.attributes[a];
      }
      return null;
    }
    /// <summary>
    /// Invalidate this element in anticipation of updating from source
    /// </summary>
    public virtual void Invalidate()
    {
      if (children != null)
      {
        for (int c = 0; c < children.Length; c++)
          if (children[c] != null)
            children[c].Invalidate();
      }
    }
    /// <summary>
    /// Temporarily hold updates until complete
    /// </summary>
    public void BeginUpdate()
    {
      inhibitUpdates = true;
    }
    /// <summary>
    /// Stop updating now and commit all
    /// </summary>
    public void EndUpdate()
    {
      // The deferred changes are pushed once, and only if something changed and is still dirty.
      // Changes made during the batch are not passed to LogChange here.
      if (!isResult && App != null && needsUpdate)
      {
        if (isDirty)
          App.Update(this);
      }
      needsUpdate = false;
      inhibitUpdates = false;
    }
    /// <summary>
    /// Cancel all updates
    /// </summary>
    public void CancelUpdate()
    {
      // Drops the pending flag without pushing anything. isDirty is left as it is.
      needsUpdate = inhibitUpdates = false;
    }
    /// <summary>
    /// Get state of whatever object it represents
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public virtual PropertyState GetPropertyState(PropertyInfo property)
    {
      return property != null ? PropertyState.Ok : PropertyState.Error;
    }
    /// <summary>
    /// Affects:
    /// This object, replicated to new object with specified offset.
    /// Note that IDeviceObject array and option instances are also performed.
    /// Children,
    /// If ordinal index is not < 0 then this value will be overridden by the
    /// index attribute of any array found in this structure.
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="offset"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public virtual IDeviceObject Clone(IDeviceObject parent, uint offset, int index)
    {
      // MemberwiseClone shares the attributes, fields and properties arrays and the dirty and
      // update flags with the source object. Only parent, offset, ordinal, children and the device
      // member fields are replaced below.
      DeviceObject cObj = this.MemberwiseClone() as DeviceObject;
      cObj.parent = parent;
      cObj.bytesFromStartOfSection = offset;
      cObj.ordinal = index;
      cObj.children = new IDeviceObject[this.children.Length];
      // The loop runs in bits because a child's BitSize need not be a whole number of bytes. Each
      // child starts at the byte holding the running bit count, rounded down. For example, an
      // offset of 10 gives 80 bits, a 12-bit child moves the count to 92, and the next child
      // starts at byte 11.
      int bitsFromStartOfSection = ((int)offset) << 3;
      for (int c = 0; c < this.children.Length; c++)
      {
        uint bytesFromStartOfSection = (uint)(bitsFromStartOfSection >> 3);
        cObj.children[c] = this.children[c].Clone(cObj, bytesFromStartOfSection, this.children[c].Ordinal);
        bitsFromStartOfSection += cObj.children[c].BitSize;
      }
      //Fix references to children
      int cChild = 0;
      // Fields without NonDeviceInfoAttribute are matched in order to the cloned children. The
      // fields array and the children array must therefore list the device members in the same
      // order, or the clone's fields will point at the wrong children.
      for (int f = 0; f < this.fields.Length; f++)
      {
        if (fields[f].GetCustomAttributes(typeof(NonDeviceInfoAttribute), false).Length == 0)
          fields[f].SetValue(cObj, cObj.children[cChild++]);
        else
        {
          IDeviceObject mine = fields[f].GetValue(this) as IDeviceObject;
          // A NonDeviceInfo member is cloned at the parent's own offset with ordinal -1. It takes
          // no space in the layout and does not count toward BitSize.
          IDeviceObject mimicked = mine.Clone(cObj, offset, -1);
          fields[f].SetValue(cObj, mimicked);
        }
      }
      return cObj;
    }
    #endregion

    #region Private methods override 
    /// <summary>
    /// Constructor invoked for section objects
    /// </summary>
    /// <param name="id">Object ID</param>
    /// <param name="index">Index from root</param>
    protected DeviceObject(int id, uint offset, int index, SectionClass sClass)
    {
      // A section is its own owner. Derived code can then use owner.App and owner.Classification
      // the same way at every level of the tree.
      this.owner = this as IDeviceSection;
      this.parent = null;
      this.objectID = id;
      this.bytesFromStartOfSection = offset;
      this.ordinal = index;
      // For a section, totalBits starts at offset*8. _createChildren then adds each child's size,
      // so BitSize is the offset plus the content size, not the content alone. The sizing test in
      // DeviceSection relies on this.
      this.totalBits = (int)offset << 3;
      isResult = sClass == SectionClass.Results;
      this.visibleToReports = true;
      this.fields = _getFields(this.GetType());
      this.properties = this.GetType().GetProperties();
    }
    /// <summary>
    /// Constructor invoked for general DeviceObjects
    /// </summary>
    /// <param name="pIObj">Parent object</param>
    /// <param name="id">Object ID</param>
    /// <param name="index">Index from root</param>
    /// <param name="fi">FieldInfo of field object is attached to, or null</param>
    protected DeviceObject(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
    {
      this.owner = pIObj.Section;
      this.parent = pIObj;
      this.objectID = id;
      this.bytesFromStartOfSection = offset;
      this.ordinal = index;
      isResult = owner.Classification == SectionClass.Results;
      this.attributes = fi != null ? fi.GetCustomAttributes(false) : new object[0];
      this.fields = _getFields(this.GetType());
      this.properties = this.GetType().GetProperties();
      // When an ExtendedFieldAttribute has already built the children from its type list,
      // field-based child creation is skipped.
      if (!processAttributes(this))
        children = _createChildren(this, offset);
    }
    /// <summary>
    /// Constructor for objects built from code rather than from a field
    /// </summary>
    protected DeviceObject(IDeviceObject pIObj, int id, uint offset, int index)
      : this(pIObj, id, offset, index, null)
    {
    }
    /// <summary>
    /// Constructor for objects read from a stream under their parent
    /// </summary>
    protected DeviceObject(IDeviceObject pIObj)
      : this(pIObj, -1, 0, -1, null)
    {
    }
    #endregion

    #region Private methods
    private static FieldInfo[] _getFields(Type t)
    {
      List<FieldInfo> fields = new List<FieldInfo>();
      FieldInfo[] fi = t.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance);
      for (int f = 0; f < fi.Length; f++)
      {
        if (!fi[f].FieldType.IsInterface)
        {
          if (fi[f].FieldType.GetInterface(typeof(IDeviceObject).Name) != null)
            fields.Add(fi[f]);
        }
      }
      return fields.ToArray();
    }
    /// <summary>
    /// Sometheins array items will spill over into other members because the result of the calculation doesn't fit nice
    /// </summary>
    /// <param name="position"></param>
    /// <param name="iArray"></param>
    /// <returns></returns>
    private static long _calcEndOfAccess(long position, IDeviceArray iArray)
    {
      // The end is the full declared length times the element size, plus 4 bytes when the array
      // stores its count. For example, 8 elements of 32 bits with a saved count end 8*4+4 = 36
      // bytes after position. This end does not depend on how many items were actually read or
      // written.
      position += (iArray.ElementBitSize >> 3) * iArray.Length;
      if(iArray.CountSaveType != CountSerializationType.None)
        position += 4;
      return position;
    }
    /// <summary>
    /// Static to the device
    /// </summary>
    protected static IDeviceObject[] _createChildren(DeviceObject pIObj, uint offset)
    {
      List<IDeviceObject> children = new List<IDeviceObject>();
      int totalBits = ((int)offset) << 3;
      for (int f = 0; f < pIObj.fields.Length; f++)
      {
        FieldInfo fieldInfo = pIObj.fields[f];
        IDeviceObject fObj = fieldInfo.GetValue(pIObj) as IDeviceObject;
        if (fObj == null)
        {
          uint bytesFromStartOfSection = (uint)(totalBits >> 3);
          // The mask 0x7 checks all three bit-within-byte bits. A running count of 84 bits
          // (byte 10, bit 4) or 82 bits is rounded up to byte 11.
          if ((totalBits & 0x7) != 0)
            bytesFromStartOfSection++;
          int objectID = _getObjectID(fieldInfo);
          // The constructor is picked by the argument list (parent, id, offset, ordinal, field).
          // Every field type must have that five-argument signature or Activator throws. New
          // objects start with ordinal -1, meaning they are not an array item.
          fObj = System.Activator.CreateInstance(fieldInfo.FieldType, new object[] { pIObj, objectID, bytesFromStartOfSection, -1, fieldInfo }) as IDeviceObject;
          fieldInfo.SetValue(pIObj, fObj);
        }
        if (fieldInfo.GetCustomAttributes(typeof(NonDeviceInfoAttribute), false).Length == 0)
        {
          children.Add(fObj);
          // Only device members add to the parent's totalBits, so NonDeviceInfo fields never
          // change the section size. totalBits is already non-zero at this point only for a
          // section, where the constructor seeds it with offset*8.
          pIObj.totalBits += fObj.BitSize;
          totalBits += fObj.BitSize;
        }
      }
      return children.ToArray();
    }
    /// <summary>
    /// Process visibility attributes and other global options
    /// </summary>
    /// <returns></returns>
    private static bool processAttributes(DeviceObject aObj)
    {
      bool foundAttribute = false;
      // Objects get reports visibility only when they have a database ID. The attribute checks
      // below and the String/Invalid check at the end can still change this.
      aObj.visibleToReports = aObj.objectID >= 0;
      if ((aObj as DTByteString) != null || (aObj as DTANSIString) != null)
        aObj.visibleToReports = false;
      for (int a = 0; a < aObj.attributes.Length; a++)
      {
        // BitFlags is checked on its own, not as part of the else-if chain. A later InheritLvlUp
        // or ExtendedField attribute on the same field therefore overrides the hiddenLevel value
        // set here.
        if (aObj.attributes[a].GetType().Equals(typeof(BitFlagsAttribute)))
          aObj.hiddenLevel = !((BitFlagsAttribute)aObj.attributes[a]).ShowBaseField;
        if (aObj.attributes[a].GetType().Equals(typeof(InheritLvlUpAttribute)))
        {
          aObj.hiddenLevel = true;
        }
        else
          if (aObj.attributes[a].GetType().Equals(typeof(ObjectIDAttribute)))
          {
            aObj.objectID = ((ObjectIDAttribute)aObj.attributes[a]).DbID;
            aObj.visibleToReports = true;
          }
          else if (aObj.attributes[a].GetType().Equals(typeof(ExtendedFieldAttribute)))
          {
            aObj.visibleToReports = true;
            aObj.hiddenLevel = !((ExtendedFieldAttribute)aObj.attributes[a]).ShowBaseField;
            object[] oz = ((ExtendedFieldAttribute)aObj.attributes[a]).Objs;
            // Objs holds (object ID, data type) pairs, so it must have an even length. A trailing
            // unpaired ID would index past the end at i + 1.
            aObj.children = new IDeviceObject[oz.Length / 2];
            for (int i = 0; i < oz.Length; i += 2)
            {
              int subObjectID = (int)oz[i];
              edbDataTypeCode dataType = (edbDataTypeCode)oz[i + 1];
              switch (dataType)
              {
                case edbDataTypeCode.Bit0: aObj.children[i / 2] = new DTBit(aObj, subObjectID, 0, dataType);
                  break;
                case edbDataTypeCode.Bit1: aObj.children[i / 2] = new DTBit(aObj, subObjectID, 1, dataType);
                  break;
                case edbDataTypeCode.Bit2: aObj.children[i / 2] = new DTBit(aObj, subObjectID, 2, dataType);
                  break;
                case edbDataTypeCode.Bit3: aObj.children[i / 2] = new DTBit(aObj, subObjectID, 3, dataType);
                  break;
                case edbDataTypeCode.Bit4: aObj.children[i / 2] = new DTBit(aObj, subObjectID, 4, dataType);
                  break;
                case edbDataTypeCode.Bit5: aObj.children[i / 2] = new DTBit(aObj, subObjectID, 5, dataType);
                  break;
                case edbDataTypeCode.Bit6: aObj.children[i / 2] = new DTBit(aObj, subObjectID, 6, dataType);
                  break;
                case edbDataTypeCode.Bit7: aObj.children[i / 2] = new DTBit(aObj, subObjectID, 7, dataType);
                  break;
                case edbDataTypeCode.Byte: aObj.children[i / 2] = new DTByte(aObj, subObjectID);
                  break;
                case edbDataTypeCode.SByte: aObj.children[i / 2] = new DTSByte(aObj, subObjectID);
                  break;
                case edbDataTypeCode.UInt16: aObj.children[i / 2] = new DTUInt16(aObj, subObjectID);
                  break;
                case edbDataTypeCode.UInt32: aObj.children[i / 2] = new DTUInt32(aObj, subObjectID);
                  break;
                case edbDataTypeCode.UInt64: aObj.children[i / 2] = new DTUInt64(aObj, subObjectID);
                  break;
                case edbDataTypeCode.Int16: aObj.children[i / 2] = new DTInt16(aObj, subObjectID);
                  break;
                case edbDataTypeCode.Int32: aObj.children[i / 2] = new DTInt32(aObj, subObjectID);
                  break;
                case edbDataTypeCode.Int64: aObj.children[i / 2] = new DTInt64(aObj, subObjectID);
                  break;
                case edbDataTypeCode.Float: aObj.children[i / 2] = new DTSingle(aObj, subObjectID);
                  break;
                case edbDataTypeCode.Double: aObj.children[i / 2] = new DTDouble(aObj, subObjectID);
                  break;
                case edbDataTypeCode.Timestamp: aObj.children[i / 2] = new DTTimestamp(aObj, subObjectID);
                  break;
                case edbDataTypeCode.Accum: aObj.children[i / 2] = new DTResultType(aObj, subObjectID, dataType);
                  break;
                case edbDataTypeCode.Average: aObj.children[i / 2] = new DTResultType(aObj, subObjectID, dataType);
                  break;
                case edbDataTypeCode.BoardTempF: aObj.children[i / 2] = new DTBoardTemp(aObj, subObjectID, dataType);
                  break;
                case edbDataTypeCode.BoardTempC: aObj.children[i / 2] = new DTBoardTemp(aObj, subObjectID, dataType);
                  break;
                case edbDataTypeCode.AnalysisTicks: aObj.children[i/2] = new DTAnalysisTicks15(aObj, subObjectID);
                  break;
                // Any type missing from this switch throws, and the owning object's construction
                // fails.
                default: throw new NotImplementedException(string.Format("Cannot create type of {0} using extended field attribute", dataType.ToString()));
              }
            }
            foundAttribute = true;
          }
      }
      if (aObj.visibleToReports)
      {
        // Strings and invalid types are kept out of reports even when an attribute asked to show
        // them.
        switch (aObj.DataType)
        {
          case edbDataTypeCode.String:
          case edbDataTypeCode.Invalid:
            aObj.visibleToReports = false;
            break;
        } // switch
      }
      return foundAttribute;
    }
    /// <summary>
    /// Get ObjectID
    /// </summary>
    /// <param name="fieldInfo"></param>
    /// <returns></returns>
    private static int _getObjectID(FieldInfo fieldInfo)
    {
      object[] attribObjs = fieldInfo.GetCustomAttributes(typeof(ObjectIDAttribute), false);
      return attribObjs.Length > 0 ? ((ObjectIDAttribute)attribObjs[0]).DbID : -1;
    }
    /// <summary>
    /// For creating elemtns of array
    /// </summary>
    /// <param name="objType"></param>
    /// <returns></returns>
    protected static ConstructorInfo _getConstructor(object owner, Type objType)
    {
      ConstructorInfo[] ci = objType.GetConstructors();
      for (int c = 0; c < ci.Length; c++)
      {
        ParameterInfo[] cp = ci[c].GetParameters();
        if (cp.Length == 5
          && cp[0].ParameterType.IsAssignableFrom(owner.GetType())
          && cp[1].ParameterType.Equals(typeof(int))
          && cp[2].ParameterType.Equals(typeof(uint))
          && cp[3].ParameterType.Equals(typeof(int))
          && cp[4].ParameterType.Equals(typeof(System.Reflection.FieldInfo)))
          return ci[c];
      }
      throw new SystemException(string.Format("DeviceObject {0} does not contain propper contstructor", objType.Name));
    }
    /// <summary>
    /// Translate a database object id into its documented string
    /// Use a ExtendedFieldAttribute to do so.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    protected static string _getName(DeviceObject obj)
    {
      // For an array item, the name is taken from the related setup item at the same index when a
      // cross-reference exists. Otherwise it is the database name looked up from the ID.
      if (obj.Ordinal >= 0) // Member of array
      {
        CrossReferenceAttribute crossRef = obj.GetAttribute(typeof(CrossReferenceAttribute)) as CrossReferenceAttribute;
        if (crossRef != null)
        {
          IDeviceArray iArray = _getItemArray(obj.App, crossRef.RelatedSection);
          if (iArray != null)
          {
            IDeviceObject iObj = iArray.GetAbsObject(obj.Ordinal) as IDeviceObject;
            if (iObj != null)
              return iObj.ObjectName;
          }
        }
      }
      // A negative object ID gives a null name, and _getPath then leaves this level out.
      return obj.objectID >= 0 ? Language.Name(obj.objectID, obj.owner.App) : null;
    }
    /// <summary>
    /// Return this instance of device objects path with separator characters
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    protected static string _getPath(IDeviceObject obj)
    {
      StringBuilder path = new StringBuilder();
      while (obj != null)
      {
        string name = obj.ObjectName;
        // The path is built from the leaf upward, inserting each ancestor in front. Unnamed levels
        // and levels shown only through their children are skipped, so a path never contains an
        // empty segment.
        if (!string.IsNullOrEmpty(name) && !obj.RepresentedByChildren)
        {
          if (path.Length == 0)
            path.Append(obj.ObjectName);
          else
            path.Insert(0, string.Format("{0}{1}", obj.ObjectName, PathSeparator));
        }
        obj = obj.Parent;
      }
      return path.ToString();
    }
    /// <summary>
    /// Get any array object that relates to a client setup item that is also index for extended field name database
    /// </summary>
    /// <param name="iApp"></param>
    /// <param name="sCode"></param>
    /// <returns></returns>
    protected static IDeviceArray _getItemArray(IDeviceApplication iApp, SectionCode sCode)
    {
      IDeviceSection iSection = iApp[sCode];
      if (iSection != null)
      {
        switch (sCode)
        {
          case SectionCode.Setup_Analog_Input: return (iSection as IAnalogIns).AnalogInputs;
          case SectionCode.Setup_Frequency_Input: return (iSection as IFrequencyIns).FrequencyInputs;
          case SectionCode.Setup_Analog_Output: return (iSection as IAnalogOuts).AnalogOutputs;
          case SectionCode.Setup_Frequency_Output: return (iSection as IFrequencyOuts).FrequencyOutputs;
          case SectionCode.Setup_Discrete_Input: return (iSection as IDiscreteIns).DiscreteInputs;
          case SectionCode.Setup_Discrete_Output: return (iSection as IDiscreteOuts).DiscreteOutputs;
          case SectionCode.Setup_Alarms: return (iSection as IAlarms).AlarmSetups;
          case SectionCode.Setup_Streams: return (iSection as IProductStreams).Array;
          case SectionCode.Setup_Pivot_Table: return (iSection as IPivotTable).Properties;
          // The calculator section can implement either of two interfaces. The first one is tried,
          // and the other is assumed when it is absent.
          case SectionCode.Setup_Calculator_Blocks: return (iSection is ICalculationModules) ? (iSection as ICalculationModules).Array : (iSection as ICalculationModulesC).Array;
          case SectionCode.Setup_Logic_Diagrams: return (iSection as ILogicDiagrams).Gates;
          case SectionCode.Setup_Periodic_Sampling: return (iSection as IPeriodSamples).Array;
          case SectionCode.Setup_Monitored_Events: return (iSection as IMonitoredEvents).Array;
          case SectionCode.Setup_Properties: return (iSection as IPhysicalProperties).Properties;
          // Calibration tables and event analysis have no item array for naming, so they return
          // null.
          case SectionCode.Setup_Calibration_Tables: break;
          case SectionCode.Setup_Events_Analysis: break;
        }
      }
      return null;
    }
    /// <summary>
    /// Find an object representing an item from the physical data map, or where an indirect index points to
    /// </summary>
    /// <param name="toMatch"></param>
    /// <param name="children"></param>
    /// <returns></returns>
    protected static IDeviceObject _getCompatibleObject(IDeviceObject toMatch, IDeviceObject[] children)
    {
      if (toMatch != null && children != null && children.Length != 0)
      {
        // Objects with an ID are first matched by display name. This lets settings move between
        // versions whose member types differ.
        if (toMatch.ObjectID >= 0)
        {
          for (int c = 0; c < children.Length; c++)
            if (children[c] != null)
              if (toMatch.ObjectName == children[c].ObjectName)
                return children[c];
        }
        Type propToMatch = null;
        if (toMatch.IsArray)
        {
          try
          {
            // Index 1 is taken as the element's distinguishing interface, and a missing one is
            // posted rather than thrown. For a source array, it is compared against that
            // element's interface at the same index.
            propToMatch = (toMatch as IDeviceArray).ElementType.GetInterfaces()[1]; //1 -- already know zero is owning element
          }
          catch (Exception ex)
          {
            XPlatformInterconnect.PostException(ex, true);
            propToMatch = null;
          }
        }
        Type matchingType = toMatch.GetType();
        for (int c = 0; c < children.Length; c++)
          if (children[c] != null)
            if (matchingType.Name == children[c].GetType().Name)
              if (toMatch.IsArray)
              {
                if (children[c].IsArray)
                {
                  Type localElementType = (toMatch as IDeviceArray).ElementType;
                  Type srcElementType = (children[c] as IDeviceArray).ElementType;
                  if (localElementType.Equals(srcElementType))
                    return children[c];
                  else if (propToMatch != null)
                  {
                    Type[] interfaces = srcElementType.GetInterfaces();
                    if (interfaces.Length > 1 && propToMatch.Equals(interfaces[1]))
                      return children[c];
                  }
                }
              }
              else
                return children[c];
      }
      return null;
    }
    #endregion

    #region Fields
    /// <summary>
    /// Total size of this object in bits
    /// </summary>
    protected int totalBits = 0;
    /// <summary>
    /// Separator character for names used for path locatiion generation
    /// </summary>
    public static char PathSeparator = '»';
    #endregion

  }
  #endregion

  #region DeviceSection
  /// <summary>
  /// This device structure type represents a section of the device that can be accessed with a single read or write
  /// </summary>
  public class DeviceSection :DeviceObject, IDeviceSection
  {
    #region Private methods
    /// <summary>
    /// Get the section classification based on its code
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public static SectionClass GetSectionClass(SectionCode code)
    {
      switch (code)
      {
        case SectionCode.Setup_Application: return SectionClass.Configuration;
        case SectionCode.Setup_Analog_Input: return SectionClass.Configuration;
        case SectionCode.Setup_Analog_Output: return SectionClass.Configuration;
        case SectionCode.Setup_Discrete_Input: return SectionClass.Configuration;
        case SectionCode.Setup_Discrete_Output: return SectionClass.Configuration;
        case SectionCode.Setup_Frequency_Input: return SectionClass.Configuration;
        case SectionCode.Setup_Frequency_Output: return SectionClass.Configuration;
        case SectionCode.Setup_Monitored_Events: return SectionClass.Configuration;
        case SectionCode.Setup_Communications: return SectionClass.Configuration;
        case SectionCode.Setup_Display: return SectionClass.Configuration;
        case SectionCode.Setup_Alarms: return SectionClass.Configuration;
        case SectionCode.Setup_Periodic_Sampling: return SectionClass.Configuration;
        case SectionCode.Setup_Archives_User: return SectionClass.Configuration;
        case SectionCode.Setup_Calculator_Blocks: return SectionClass.Configuration;
        case SectionCode.Setup_Pivot_Table: return SectionClass.Configuration;
        case SectionCode.Setup_Basic: return SectionClass.Configuration;
        case SectionCode.Setup_Calibration_Tables: return SectionClass.Configuration;
        case SectionCode.Setup_Events_Analysis: return SectionClass.Configuration;
        case SectionCode.Setup_Properties: return SectionClass.Configuration;
        case SectionCode.Setup_Streams: return SectionClass.Configuration;
        case SectionCode.Archive_Calibration_Tables: return SectionClass.Configuration;
        case SectionCode.Results_Core_System: return SectionClass.Results;
        case SectionCode.Results_Periodic_Sampling: return SectionClass.Results;
        case SectionCode.Results_Calculator_Blocks: return SectionClass.Results;
        case SectionCode.Results_Stream: return SectionClass.Results;
        case SectionCode.Result_UserArchive: return SectionClass.Results;
        case SectionCode.Result_Analysis: return SectionClass.Results;
        case SectionCode.Results_Calibration: return SectionClass.Results;
        case SectionCode.Setup_Stream_Lockout: return SectionClass.Configuration;
        case SectionCode.Setup_Serial_Port: return SectionClass.Configuration;
        case SectionCode.Setup_Registers: return SectionClass.Configuration;
        case SectionCode.Setup_IOChannels: return SectionClass.Configuration;
        case SectionCode.Setup_Master_Polls: return SectionClass.Configuration;
        case SectionCode.Setup_Modbus_Controls: return SectionClass.Configuration;
        case SectionCode.Setup_Analyses: return SectionClass.Configuration;
        case SectionCode.Setup_Logic_Diagrams: return SectionClass.Configuration;
        case SectionCode.Setup_Redistributions: return SectionClass.Configuration;
        case SectionCode.Results_Sim2251: return SectionClass.Results;
        default:
          return SectionClass.Undefined;
      } // switch
    }
    #endregion

    #region Properties
    IDeviceApplication app;
    /// <summary>
    /// Parent application
    /// </summary>
    public IDeviceApplication App
    {
      get { return app; }
    }
    SectionCode sectionCode;
    /// <summary>
    /// Section code used by protocol
    /// </summary>
    public SectionCode SectionID
    {
      get { return sectionCode; }
    }
    /// <summary>
    /// Section classification determines how it is interacted with
    /// </summary>
    public virtual SectionClass Classification
    {
      get { return GetSectionClass(sectionCode); }
    }
    uint nativeCode;
    /// <summary>
    /// Return section code used by database. Does not always match protocol codes
    /// </summary>
    public uint NativeCode
    {
      get { return nativeCode; }
    }
    uint baseKey;
    /// <summary>
    /// Base key for section items
    /// </summary>
    public uint BaseKey
    {
      get { return baseKey; }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Get the unit for transfer, which may exceed the size of this section
    /// </summary>
    /// <param name="recordCount">Number of records read for this section</param>
    /// <returns>Record count times section record size</returns>
    public virtual ushort AccessSize(int recordCount)
    {
      // The record count is ignored here. Derived sections override this to size multi-record
      // transfers, and the result is cut to 16 bits.
      return (ushort)(BitSize >> 3);
    }
    /// <summary>
    /// This functions intended purpose is to adjust for trunctation of objects which 
    /// contain array members that are larger than the contained array because of 
    /// the truncation.
    /// Example: This section defines a section smawller than the data source and the instance being corrected has its length calculated towards the bottom of the section
    /// </summary>
    public virtual void OnLoadComplete() { }
    /// <summary>
    /// Allow complete analysis of the client structure and do any operations that the 
    /// structure doc file implies. This may involve creating other structures and naming objects.
    /// </summary>
    /// <param name="pIObj">Containing object</param>
    public virtual void XRef(IDeviceObject pIObj) { }
    /// <summary>
    /// Causes all references to persistent object names to update
    /// </summary>
    public virtual void RefreshNames() { }
    #endregion
    /// <summary>
    /// Override to transfer between versions
    /// </summary>
    /// <param name="obj"></param>
    public override void Translate(object obj)
    {
      if (obj is IDeviceSection)
      {
        IDeviceSection toTranslate = obj as IDeviceSection;
        // When both sides are the same type, the other section is serialized and read straight
        // back into this one, copying it byte for byte. A different type, such as another firmware
        // version, is matched one member at a time.
        if (this.GetType().Equals(toTranslate.GetType()))
        {
          MemoryStream mStream = new MemoryStream();
          toTranslate.Write(mStream);
          mStream.Seek(0, SeekOrigin.Begin);
          this.Read(mStream);
        }
        else
        {
          foreach (IDeviceObject refObj in children)
          {
            IDeviceObject matchObj = _getCompatibleObject(refObj, toTranslate.Children);
            if (matchObj != null)
              refObj.Translate(matchObj);
          }
        }
      }
    }

    #region Constructor
    public DeviceSection(IDeviceApplication pIApp, int id, SectionCode pSCode, uint natCode, uint dataOfs = 0)
      : base(id, dataOfs, -1, GetSectionClass(pSCode))
    {
      app = pIApp;
      sectionCode = pSCode;
      nativeCode = natCode;
      // app must be set before CreateKey is called, and sectionCode must be set before the
      // children are created, because both depend on the section's Classification.
      baseKey = app.CreateKey(this, 0);
      children = _createChildren(this, dataOfs);
      bool sized = false;
      FieldInfo[] fi = GetType().GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
      for (int f = 0; f < fi.Length; f++)
      {
        // Each section class must declare a static int Sz with its expected byte size. This
        // catches any mismatch between the field layout and the device layout as soon as the
        // section is built.
        if (fi[f].FieldType.Equals(typeof(int)) && fi[f].Name == "Sz")
        {
          // The comparison uses BitSize, which includes the section's starting offset, so Sz must
          // equal the offset plus the size of the content in bytes.
          int estBits = (int)fi[f].GetValue(this) << 3;
          if (this.BitSize != estBits)
          {
            int estByteSize = estBits >> 3, calcByteSize = this.BitSize >> 3, diffByteSize = estByteSize - calcByteSize;
            throw new Exception(string.Format("Sizing test failed on class {0}. Est.{1}, Calc.{2}, Diff.{3}",
              this.GetType().Name, estByteSize, calcByteSize, diffByteSize));
          }
          sized = true;
          break;
        }
      }
      // Only Support sections may leave out the Sz check. Any other section without it fails to
      // construct.
      if (!sized && this.Classification != SectionClass.Support)
        throw new NotImplementedException(string.Format("No sizing tests on class {0}", this.GetType().Name));
    }
    #endregion

    /// <summary>
    /// String representation
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return ObjectName;
    }
  }
  #endregion
}
