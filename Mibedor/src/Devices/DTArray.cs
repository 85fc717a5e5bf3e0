/*
 * Wraps raw device memory in typed objects. DTVariable works out, on first access, how a
 * variable's locator should be shown: as a fixed-point float, as a matching object in the device
 * tree, or as an archive key. It caches the result until ResetType is called. DTArray<T> holds a
 * fixed set of child slots with a live count and an optional flex map, and reads or writes them
 * with an optional 32-bit count in front. DTEnum<T> keeps an enum in one byte. DTBits<T> keeps an
 * unsigned integer and exposes its bits as DTBit children. All of them share the base children
 * array and the totalBits size.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices
{
	#region DTVariable

	public abstract class DTVariable : DeviceObject, IVariableAttribute, ICloneable
	{
		/// <summary>
		/// Cached result of _setFetchType. Unknown means either not resolved yet or resolution
		/// failed, so every access to an unresolved variable runs the lookup again.
		/// </summary>
		protected VaFetchType fType = VaFetchType.Unknown;
		/// <summary>
		/// Set only when the lookup finds a tree object whose byte offset and attributes match this
		/// variable.
		/// </summary>
		protected IDeviceObject refObj = null;
		/// <summary>
		/// Holds the float text or the archive key text. ResetType does not clear it; the next
		/// resolution overwrites it.
		/// </summary>
		private string text = null;

		public DTVariable(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
		}

		public abstract uint Locator { get; set; }
		public abstract uint AreaCode { get; }
		public abstract uint AreaOffset { get; }
		public abstract ushort Attribute { get; set; }
		public abstract bool IsValid { get; }

		public override string ObjectName
		{
			get { return _getVaName(this); }
		}

		public override string ObjectPath
		{
			get { return _getVaPath(this); }
		}

		public VaFetchType FType
		{
			// Resolves lazily, so FType and ReferenceObject are valid on first use with no
			// separate init call.
			get { if (fType == VaFetchType.Unknown) _setFetchType(this); return fType; }
		}

		public IDeviceObject ReferenceObject
		{
			get { if (fType == VaFetchType.Unknown) _setFetchType(this); return refObj; }
		}

		public override string Text
		{
			get
			{
				if (fType == VaFetchType.Unknown) _setFetchType(this);
				// FixedFloat and Archive show the cached text, Object defers to the referenced
				// object, and an unresolved variable shows an empty string.
				switch (fType)
				{
					case VaFetchType.FixedFloat:
					case VaFetchType.Archive:
						return text;
					case VaFetchType.Object:
						return refObj.Text;
					default:
						return string.Empty;
				}
			}
		}

		public bool IsBit
		{
			get
			{
				// True only for the eight single-bit type codes that App derives from Attribute.
				// Every other type, including FixedFloat, is false.
				switch (App.GetDataType(Attribute))
				{
					case edbDataTypeCode.Bit0:
					case edbDataTypeCode.Bit1:
					case edbDataTypeCode.Bit2:
					case edbDataTypeCode.Bit3:
					case edbDataTypeCode.Bit4:
					case edbDataTypeCode.Bit5:
					case edbDataTypeCode.Bit6:
					case edbDataTypeCode.Bit7:
						return true;
				}
				return false;
			}
		}

		public override string ToString()
		{
			if (fType == VaFetchType.Unknown) _setFetchType(this);
			// An unresolved variable shows the localized name 244 instead of an empty Text.
			return fType == VaFetchType.Unknown ? Language.Name(244, App) : Text;
		}

		/// <summary>
		/// Call after Locator or Attribute changes so that the next access resolves again. refObj
		/// and text keep their old values until then.
		/// </summary>
		protected void ResetType()
		{
			fType = VaFetchType.Unknown;
		}

		/// <summary>
		/// Shares its resolution with _getVaPath. The only difference is that an Object match
		/// yields the target's name here and its path there.
		/// </summary>
		protected static string _getVaName(DTVariable va)
		{
			if (va.fType == VaFetchType.Unknown) _setFetchType(va);
			switch (va.fType)
			{
				case VaFetchType.FixedFloat:
					return va.text;
				case VaFetchType.Object:
					return va.refObj.ObjectName;
				case VaFetchType.Archive:
					return va.text;
			}
			return Language.Name(244, va.App);
		}

		protected static string _getVaPath(DTVariable va)
		{
			if (va.fType == VaFetchType.Unknown) _setFetchType(va);
			switch (va.fType)
			{
				case VaFetchType.FixedFloat:
					return va.text;
				case VaFetchType.Object:
					return va.refObj.ObjectPath;
				case VaFetchType.Archive:
					return va.text;
			}
			return Language.Name(244, va.App);
		}

		/// <summary>
		/// Tries each source in order and keeps the first that succeeds. With no App the variable
		/// stays Unknown. A FixedFloat attribute formats the locator as a float. Otherwise it
		/// searches the tree, and as a last resort it asks the archive to resolve a key.
		/// </summary>
		private static void _setFetchType(DTVariable va)
		{
			if (va.App == null)
				va.fType = VaFetchType.Unknown;
			else if (va.App.GetDataType(va.Attribute) == edbDataTypeCode.FixedFloat)
			{
				// The 32-bit locator itself carries the value. Its bits are read as an IEEE float
				// and cached as text.
				va.text = Serialization.ConvertToIEEE(va.Locator).ToString();
				va.fType = VaFetchType.FixedFloat;
			}
			else
			{
				// The search starts at the object App returns for this variable's attributes and
				// looks for AreaOffset together with the exact attribute word.
				va.refObj = _getMatch(va.App[(IVariableAttribute)va], va.AreaOffset, va.Attribute);
				if (va.refObj != null)
					va.fType = VaFetchType.Object;
				else
				{
					int accessLevel, menuIndex;
					edbDataTypeCode keyDataType;

					// Only the returned text is used. The access level, menu index and key type
					// that come back are discarded.
					va.text = va.Section.App.ArchiveKeyResolve(va, out accessLevel, out menuIndex, out keyDataType, true);

					if (va.text != null)
						va.fType = VaFetchType.Archive;
					else
						va.fType = VaFetchType.Unknown;
				}
			}
		}

		/// <summary>
		/// Depth-first, pre-order search. A node is tested before its children, and the first match
		/// wins. For example, with offset 12, a parent at offset 12 whose attributes differ is
		/// skipped, and its children are then searched. Only active children are visited, so hidden
		/// or filtered items are never matched.
		/// </summary>
		private static IDeviceObject _getMatch(IDeviceObject iObj, uint offset, ushort attr)
		{
			if (iObj != null)
			{
				if (iObj.ByteOffset == offset)
				{
					ushort objAttr = iObj.App.GetAttributes(iObj.DataType);
					if (objAttr == attr)
						return iObj;
				}
				IDeviceObject[] children = iObj.GetActiveChildren();
				if (children != null)
				{
					for (int ndx = 0; ndx < children.Length; ndx++)
					{
						IDeviceObject match = _getMatch(children[ndx], offset, attr);
						if (match != null)
							return match;
					}
				}
			}
			return null;
		}

		public object Clone()
		{
			// A memberwise copy: the clone shares refObj and starts with the same cached fetch
			// type and text.
			return this.MemberwiseClone();
		}
	}

	#endregion

	#region DTArray

	public class DTArray<T> : DeviceObject, TDeviceArray<T>
	{
		/// <summary>
		/// Number of live items. It is meaningful for variable-count arrays; fixed arrays report
		/// Length through Count instead.
		/// </summary>
		private int count;
		private Type typElement;
		/// <summary>
		/// Bits per element, taken from the prototype child or, for interface element types, from
		/// the attribute's default byte size.
		/// </summary>
		private int szElement;
		private ConstructorInfo constructor;
		/// <summary>
		/// Byte offset of the first element. It is 4 bytes past the array's own offset when an
		/// Int32 count is stored in front.
		/// </summary>
		private uint childOffset;
		private CountSerializationType countSerialization = CountSerializationType.None;
		private bool canChangeCount = false;
		private bool canMoveItems = false;
		/// <summary>
		/// Maps a logical index to a physical slot. While it is set, Length, indexing and the
		/// active children follow the map instead of the slot order.
		/// </summary>
		protected int[] flexMap = null;
		protected PropertyInfo[] visibilityMap = null;

		public DTArray(int length, IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
			typElement = typeof(T);
			childOffset = (countSerialization == CountSerializationType.None) ? offset : offset + 4;
			_createChildren(length);

			count = length;
			// The size covers every slot, not just live items. For example, 10 slots of 16 bits
			// give 160 bits.
			totalBits = szElement * children.Length;
			if (countSerialization != CountSerializationType.None)
			{
				totalBits += 32;
			}
		}

		public DTArray(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
			// All layout settings come from DeviceArrayAttribute, which this constructor expects
			// to be present on the field. A variable-count array starts empty; a fixed one starts
			// with every slot counted.
			DeviceArrayAttribute da = GetAttribute(typeof(DeviceArrayAttribute)) as DeviceArrayAttribute;
			typElement = da.Typ == null ? typeof(T) : da.Typ;
			countSerialization = da.CountSerialization;
			canChangeCount = da.CanChangeCount;
			canMoveItems = da.CanMoveItems;
			count = canChangeCount ? 0 : da.ItemCapacity;
			childOffset = (countSerialization == CountSerializationType.None) ? offset : offset + 4;
			_createChildren(da.ItemCapacity);
			// _createChildren builds nothing for an interface type, so the element size comes from
			// DefaultByteSize in bytes, shifted to bits. For example, 12 bytes become 96 bits.
			if (typElement.IsInterface)
				szElement = da.DefaultByteSize << 3;
			totalBits = szElement * children.Length;
			// Adds the 32-bit count prefix. For example, 4 slots of 96 bits give 384 + 32 = 416
			// bits.
			if (countSerialization != CountSerializationType.None)
				totalBits += 32;
		}

		/// <summary>
		/// Builds a detached, resizable copy of another array. Fresh slots are created first, and
		/// then each non-null source item is copied into the next slot. Items beyond the new
		/// capacity are dropped because add stops once count reaches the slot total.
		/// </summary>
		public DTArray(int length, IDeviceObject pIObj, IDeviceArray src) : base(pIObj, -1, 0, -1, null)
		{
			typElement = typeof(T);
			countSerialization = CountSerializationType.None;
			canChangeCount = true;
			canMoveItems = true;
			childOffset = 0;
			_createChildren(length);

			count = 0;
			totalBits = 0;
			for (int ndx = 0; ndx < src.Length; ndx++)
			{
				T item = (T)src.GetAbsObject(ndx);
				if (item != null)
					AddItem(item);
			}
		}

		/// <summary>
		/// Wraps the given objects directly as a fixed-size array, without copying. Its size is the
		/// sum of the children's sizes, so every entry must be non-null.
		/// </summary>
		public DTArray(IDeviceObject pIObj, IDeviceObject[] src)
			: base(pIObj, -1, 0, -1, null)
		{
			typElement = typeof(T);
			countSerialization = CountSerializationType.None;
			canChangeCount = false;
			canMoveItems = false;
			count = src.Length;
			childOffset = 0;
			children = src;
			totalBits = 0;
			for (int ndx = 0; ndx < children.Length; ndx++)
				totalBits += children[ndx].BitSize;
		}

		/// <summary>
		/// Starts with empty slots and no element constructor. Items have to arrive through AddItem
		/// or AddItemRef, which store the given objects in those slots.
		/// </summary>
		public DTArray(int length, IDeviceObject pIObj)
			: base(pIObj, -1, 0, -1, null)
		{
			typElement = typeof(T);
			countSerialization = CountSerializationType.None;
			canChangeCount = true;
			canMoveItems = true;
			childOffset = 0;
			children = new IDeviceObject[length];
			count = 0;
			totalBits = 0;
		}

		public override IDeviceObject[] Children
		{
			get { return this.GetActiveChildren(); }
		}

		/// <summary>
		/// Chooses the visible items by priority. A flex map wins. Next comes a cross-referenced
		/// section, where each related object's Ordinal selects the slot. Otherwise the visible
		/// slots up to count, or up to Length for fixed arrays, are used.
		/// </summary>
		public override IDeviceObject[] GetActiveChildren()
		{
			List<IDeviceObject> list = new List<IDeviceObject>();
			if (flexMap != null)
			{
				for (int ndx = 0; ndx < flexMap.Length; ndx++)
					list.Add(children[flexMap[ndx]]);
			}
			else
			{
				CrossReferenceAttribute xra = GetAttribute(typeof(CrossReferenceAttribute)) as CrossReferenceAttribute;
				IDeviceArray iArray = xra != null ? _getItemArray(App, xra.RelatedSection) : null;
				if (iArray != null)
				{
					// For analog input setup, a related input marked with the Unused sensor class
					// hides its slot.
					if (iArray.Section.SectionID == SectionCode.Setup_Analog_Input)
					{
						for (int ndx = 0; ndx < iArray.Count; ndx++)
						{
							IAnalogIn ai = iArray.GetMappedObject(ndx) as IAnalogIn;
							if (ai != null && ai.Ordinal < children.Length && ai.SensorClass != edbSensorClass.Unused)
								list.Add(children[ai.Ordinal]);
						}
					}
					else
					{
						for (int ndx = 0; ndx < iArray.Count; ndx++)
						{
							IDeviceObject io = iArray.GetMappedObject(ndx) as IDeviceObject;
							if (io != null && io.Ordinal < children.Length)
								list.Add(children[io.Ordinal]);
						}
					}
				}
				else if (canChangeCount)
				{
					for (int ndx = 0; ndx < count; ndx++)
						if (children[ndx].Visible)
							list.Add(children[ndx]);
				}
				else
				{
					for (int ndx = 0; ndx < this.Length; ndx++)
						if (children[ndx].Visible)
							list.Add(children[ndx]);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Reaches every non-null slot, including stale objects past count that add may reuse
		/// later.
		/// </summary>
		public override void Invalidate()
		{
			if (children != null)
			{
				for (int ndx = 0; ndx < children.Length; ndx++)
					if (children[ndx] != null)
						children[ndx].Invalidate();
			}
		}

		public override edbDataTypeCode DataType { get { return edbDataTypeCode.Complex; } }

		/// <summary>
		/// With no prefix, a resizable array reads count items and a fixed one reads every slot. A
		/// stored count is clipped to the slot total: 12 becomes 8 for 8 slots, and -1 becomes 0.
		/// Only the Count mode reads just that many items; CountAll and Length store the count but
		/// still read every slot. A fixed array never changes count.
		/// </summary>
		public override void Read(Stream stream)
		{
			int clampMax = canChangeCount ? count : children.Length;
			switch (countSerialization)
			{
				case CountSerializationType.Count:
					clampMax = _clipCount(Serialization.ReadInt32(stream), children.Length);
					if (canChangeCount)
						count = clampMax;
					break;
				case CountSerializationType.CountAll:
					clampMax = _clipCount(Serialization.ReadInt32(stream), children.Length);
					if (canChangeCount)
						count = clampMax;
					clampMax = children.Length;
					break;
				case CountSerializationType.Length:
					clampMax = _clipCount(Serialization.ReadInt32(stream), children.Length);
					if (canChangeCount)
						count = clampMax;
					clampMax = children.Length;
					break;
			}

			for (int ndx = 0; ndx < clampMax; ndx++)
				children[ndx].Read(stream);
			// Runs after all children are loaded, so validation sees the whole array.
			Validate();
		}

		/// <summary>
		/// Writes the same layout Read expects. Count writes the live count and then only those
		/// items. CountAll writes the count and then Length items. Length writes Length and then
		/// Length items. With no prefix, the number written matches Read's default.
		/// </summary>
		public override void Write(Stream stream)
		{
			Validate();
			int clampMax = canChangeCount ? count : children.Length;
			switch (countSerialization)
			{
				case CountSerializationType.Count:
					Serialization.Write(count, stream);
					clampMax = count;
					break;
				case CountSerializationType.CountAll:
					Serialization.Write(count, stream);
					clampMax = this.Length;
					break;
				case CountSerializationType.Length:
					// Length follows the flex map when one is set, but the loop below still writes
					// slots in physical order starting from 0.
					Serialization.Write(this.Length, stream);
					clampMax = this.Length;
					break;
			}

			for (int ndx = 0; ndx < clampMax; ndx++)
				children[ndx].Write(stream);
		}

		/// <summary>
		/// Copies element by element up to the shorter length, using the source indexer, so a
		/// mapped source is read in mapped order. The count is then clipped to this array's
		/// capacity.
		/// </summary>
		public override void Translate(object obj)
		{
			if (obj is TDeviceArray<T>)
			{
				TDeviceArray<T> src = obj as TDeviceArray<T>;
				int length = Math.Min(children.Length, src.Length);
				for (int ndx = 0; ndx < length; ndx++)
					children[ndx].Translate(src[ndx]);
				if (canChangeCount)
					count = _clipCount(src.Count, children.Length);
			}
		}

		#region IDeviceArray

		public override bool IsArray { get { return true; } }

		/// <summary>
		/// Creates a detached element at offset 0 with index -1. It is not stored in any slot.
		/// </summary>
		public object CreateFloater()
		{
			return _createChild(0, -1);
		}

		public object Add()
		{
			return this.add();
		}

		public object GetAbsObject(int index)
		{
			return _getAbsRecord(index);
		}

		public object GetMappedObject(int index)
		{
			return _getFlexRecord(index);
		}

		public CountSerializationType CountSaveType { get { return countSerialization; } }
		public bool CanChangeCount { get { return canChangeCount; } }
		public bool CanMoveItems { get { return canMoveItems; } }
		/// <summary>
		/// Compares with Length, so a flex map's length caps additions.
		/// </summary>
		public bool CanAddItem { get { return count < this.Length; } }
		public bool CanRemoveItem { get { return canChangeCount && count > 0; } }
		public int Length { get { return flexMap != null ? flexMap.Length : children.Length; } }

		/// <summary>
		/// A fixed array reports Length and ignores assignment. A resizable array with no slots
		/// treats the assigned value as a new capacity of empty slots. Otherwise the value is
		/// clipped, so setting 9 on 5 slots gives 5.
		/// </summary>
		public int Count
		{
			get { return canChangeCount ? count : this.Length; }
			set
			{
				if (canChangeCount)
				{
					if (children.Length == 0)
					{
						children = new IDeviceObject[value];
						count = 0;
						totalBits = szElement * children.Length;
					}
					else
						count = _clipCount(value, children.Length);
				}
			}
		}

		public Type ElementType { get { return typElement; } }
		public int ElementBitSize { get { return szElement; } }

		/// <summary>
		/// Ripples the new object forward one slot at a time until it passes count. For example,
		/// with count 3 and 5 slots, inserting at 1 moves the old items 1 and 2 to slots 2 and 3.
		/// The spare object in slot 3 is dropped and count becomes 4. Realignment then renumbers
		/// offsets.
		/// </summary>
		public void Insert(int index, object obj)
		{
			if (canChangeCount)
			{
				if (index >= 0 && index <= count && index < children.Length)
				{
					while (index <= count && index < children.Length)
					{
						object temp = children[index];
						children[index] = obj as IDeviceObject;
						obj = temp;
						index++;
					}
					// When the array is already full the count stays the same and the last live
					// item is pushed out of the array.
					if (count < children.Length)
						count += 1;
				}
				_alignChildren();
				Update();
			}
		}

		/// <summary>
		/// Shifts later slots left and parks the removed, invalidated object in the last slot,
		/// where add can reuse it. For example, removing index 1 of [A,B,C,D] gives [A,C,D,B] with
		/// one fewer live item.
		/// </summary>
		public void RemoveAt(int index)
		{
			if (canChangeCount && _isValidIndex(index))
			{
				IDeviceObject temp = children[index];
				while (index < (children.Length - 1))
				{
					children[index] = children[index + 1];
					index++;
				}
				temp.Invalidate();
				children[index] = temp;
				count--;
				_alignChildren();
				Update();
			}
		}

		/// <summary>
		/// Both indices are checked as logical positions against count or the flex map length, but
		/// the swap acts on physical slots.
		/// </summary>
		public void Swap(int index1, int index2)
		{
			if (canMoveItems && index1 != index2)
			{
				if (_isValidIndex(index1) && _isValidIndex(index2))
				{
					IDeviceObject temp = children[index1];
					children[index1] = children[index2];
					children[index2] = temp;
				}
				_alignChildren();
				Update();
			}
		}

		public void Translate(int index, IDeviceObject value)
		{
			_setFlexRecord(index, value);
		}

		/// <summary>
		/// Clear keeps the slot objects and only invalidates them, so add can reuse them. Wipe
		/// drops the objects, so add must construct new ones.
		/// </summary>
		public void Clear()
		{
			if (canChangeCount)
			{
				count = 0;
				for (int ndx = 0; ndx < children.Length; ndx++)
					if (children[ndx] != null)
						children[ndx].Invalidate();
			}
		}

		public void Wipe()
		{
			if (canChangeCount)
			{
				count = 0;
				for (int ndx = 0; ndx < children.Length; ndx++)
					children[ndx] = null;
			}
		}

		/// <summary>
		/// Only fixed-count arrays may be mapped. Passing null removes the map. The list is copied,
		/// so later edits to it have no effect here.
		/// </summary>
		public void SetFlexMap(List<int> fMap)
		{
			if (fMap != null && canChangeCount)
				throw new Exception("Cannot set a flex map in an array that can change counts");

			flexMap = fMap != null ? fMap.ToArray() : null;
		}

		/// <summary>
		/// With a map, index is a physical slot and is used if any map entry points to it. Without
		/// a map, it is a logical index checked against count or capacity.
		/// </summary>
		public bool IsUsed(int index)
		{
			if (flexMap == null)
				return _isValidIndex(index);
			for (int ndx = 0; ndx < flexMap.Length; ndx++)
				if (flexMap[ndx] == index)
					return true;
			return false;
		}

		/// <summary>
		/// Row labels are 1-based: index 0 of 8 slots gives "1 of 8".
		/// </summary>
		public virtual string RowName(int index)
		{
			return string.Format("{0} of {1}", index + 1, this.Length);
		}

		public PropertyInfo[] Visibility
		{
			get { return visibilityMap; }
			set { visibilityMap = value; }
		}

		#endregion

		/// <summary>
		/// Replaces the slot's object instead of copying a value into it, then realigns the offsets
		/// so the new object takes the slot's position.
		/// </summary>
		public void OverrideItem(T value, int index)
		{
			if (_isValidIndex(index))
			{
				if (flexMap != null)
					index = flexMap[index];
				children[index] = value as IDeviceObject;
				_alignChildren();
				Update();
			}
		}

		public void AddItem(T value)
		{
			this.add(value);
		}

		/// <summary>
		/// Stores the caller's object as it is. Unlike AddItem, it neither copies the value nor
		/// moves the object to the slot's offset.
		/// </summary>
		public void AddItemRef(T value)
		{
			addRef(value);
		}

		/// <summary>
		/// Physical access: ignores count and the flex map. Out-of-range indices give default(T).
		/// </summary>
		public T GetAbsItem(int index)
		{
            if (index >= 0 && index < children.Length)
                return (T)(object)children[index];
            else
                return default(T);
		}

		/// <summary>
		/// Logical access through the flex map. Setting copies the value into an existing object
		/// and stores the reference only when the slot is empty.
		/// </summary>
		public T this[int index]
		{
			get
			{
				return (T)(object)_getFlexRecord(index);
			}
			set
			{
				_setFlexRecord(index, value);
			}
		}

		public void SetItem(T value, int index)
		{
			_setFlexRecord(index, value);
		}

		public T[] ToArray()
		{
			List<T> list = new List<T>();

			if (flexMap != null)
				for(int ndx = 0;ndx < flexMap.Length;ndx++)
					list.Add((T)(object)children[flexMap[ndx]]);
			else
			{
				int max = canChangeCount ? count : this.Length;
				for (int ndx = 0; ndx < max; ndx++)
					list.Add((T)(object)children[ndx]);
			}
			return list.ToArray();
		}

		/// <summary>
		/// Enumerates the items ToArray gives.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			return ((IEnumerable<T>)ToArray()).GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// count is raised before each store so that the new slot passes the logical index check.
		/// Items beyond capacity are ignored without error.
		/// </summary>
		public void AddRange(T[] items)
		{
			if (canChangeCount)
			{
				if (count < children.Length)
				{
					for (int ndx = 0; ndx < items.Length; ndx++)
					{
						if (count < children.Length)
						{
							count++;
							_setFlexRecord(count - 1, items[ndx]);
						}
						else
							break;
					}

					Update();
				}
			}
		}

		/// <summary>
		/// Orders physical slots 0 to max-1 only, leaving spare slots past count untouched.
		/// </summary>
		public void Sort(System.Collections.IComparer comparer)
		{
			if (canMoveItems)
			{
				int max = canChangeCount ? count : Length;
				Array.Sort(children, 0, max, comparer);
			}
		}

		/// <summary>
		/// Builds one prototype at offset 0 and clones it into each slot at increasing byte
		/// offsets. For example, with childOffset 4 and 16-bit elements, the slots sit at 4, 6, 8
		/// and so on. Interface element types leave every slot null.
		/// </summary>
		private void _createChildren(int itemCount)
		{
			children = new IDeviceObject[itemCount];
			if (typElement.IsInterface == false)
			{
				constructor = _getConstructor(this, typElement);
				uint offset = childOffset;
				IDeviceObject obj = _createChild(0, 0);
				for (int ndx = 0; ndx < children.Length; ndx++)
				{
					children[ndx] = obj.Clone(this, offset, ndx);
					offset += (uint)(children[ndx].BitSize >> 3);
				}			
				szElement = obj.BitSize;
			}
		}

		/// <summary>
		/// Calls the element constructor with the array as parent, the array's ObjectID, the given
		/// offset and index, and no FieldInfo.
		/// </summary>
		private IDeviceObject _createChild(uint offset, int index)
		{
			return constructor.Invoke(new object[] { this, this.ObjectID, offset, index, null }) as IDeviceObject;
		}

		/// <summary>
		/// Returns null for an invalid logical index. A map entry pointing past the slots raises an
		/// exception, which is posted, and null is returned.
		/// </summary>
		private IDeviceObject _getFlexRecord(int index)
		{
			if (_isValidIndex(index))
			{
				try {
					return flexMap == null ? children[index] : children[flexMap[index]];
				} catch(Exception e) {
					XPlatformInterconnect.PostException(e, true);
				}
			}
			return null;
		}

		/// <summary>
		/// An empty slot receives the reference itself. An occupied slot receives a copy through
		/// Translate, unless the value is that same object.
		/// </summary>
		private void _setFlexRecord(int index, object value)
		{
			if (_isValidIndex(index))
			{
				IDeviceObject io = _getFlexRecord(index);
				if (io == null)
				{
					if (flexMap != null)
						index = flexMap[index];
					children[index] = value as IDeviceObject;
				}
				else if (io != value)
					io.Translate(value);

				_alignChildren();
				Update();
			}
		}

		private T _getAbsRecord(int index)
		{
			return (T)(object)((index >= 0 && index < children.Length) ? children[index] : null);
		}

		/// <summary>
		/// Validity follows the flex map if present, else count for resizable arrays, else slot
		/// capacity.
		/// </summary>
		private bool _isValidIndex(int index)
		{
			if (index >= 0)
			{
				if (flexMap != null)
					return index < flexMap.Length;
				else if (canChangeCount)
					return index < count;
				return index < children.Length;
			}
			return false;
		}

		/// <summary>
		/// Fills the next slot: it builds an object if the slot is empty, or resets a reused one by
		/// translating null. It then hands that object to add(T), which counts it without copying
		/// because the object is already in place.
		/// </summary>
		private T add()
		{
			if (canChangeCount)
			{
				if (count < children.Length)
				{
					if (ElementType.IsInterface)
						throw new Exception("Cannot create/add items in an interface array");
					if (children[count] == null)
						children[count] = _createChild(_offsetOf(count), count);
					else
						children[count].Translate(null);
					return add((T)(object)children[count]);
				}
			}
			return default(T);
		}

		/// <summary>
		/// Copy semantics: an existing slot object takes on the value, and the caller's object is
		/// stored only in an empty slot. Either way the slot's object is moved to its index and
		/// offset before count grows.
		/// </summary>
		protected T add(T value)
		{
			if (canChangeCount)
			{
				if (count < children.Length)
				{
					if (value != null)
					{
						if ((object)children[count] != (object)value)
						{
							if (children[count] != null)
								children[count].Translate(value);
							else
								children[count] = value as IDeviceObject;
							children[count].MoveTo(count, _offsetOf(count));
						}
						count++;
						Update();
						return (T)(object)children[count - 1];
					}
				}
			}
			return default(T);
		}

		protected T addRef(T value)
		{
			if (canChangeCount)
			{
				if (count < children.Length)
				{
					children[count] = value as IDeviceObject;
					count++;
					Update();
					return (T)(object)children[count - 1];
				}
			}
			return default(T);
		}

		private static int _clipCount(int fromStream, int max)
		{
			if (fromStream < 0) return 0;
			if (fromStream > max) return max;
			return fromStream;
		}

		/// <summary>
		/// The element bits are multiplied before the shift to bytes. For example, with childOffset
		/// 4 and 16-bit elements, index 3 gives 4 + 48/8 = 10.
		/// </summary>
		private uint _offsetOf(int index)
		{
			return (uint)(childOffset + ((index * szElement) >> 3));
		}

		/// <summary>
		/// The offset advances for null slots too, so each slot's position depends only on its
		/// index.
		/// </summary>
		private void _alignChildren()
		{
			uint offset = childOffset;
			uint szByte = (uint)(szElement >> 3);
			for (int ndx = 0; ndx < children.Length; ndx++)
			{
				if (children[ndx] != null)
					children[ndx].MoveTo(ndx, offset);
				offset += szByte;
			}
		}

		/// <summary>
		/// Shows the raw count field, even for fixed arrays.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} [{1}]", this.ObjectName, count);
		}
	}

	#endregion

	#region DTEnum

	public class DTEnum<T> : DeviceObject, IConvertible
	{
		/// <summary>
		/// Stored in one byte on the device, whatever the enum's underlying type.
		/// </summary>
		private T value;

		public DTEnum(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
		}

		public T Value
		{
			get { return value; }
			set
			{
				// Only a real change reaches SetDirty, which receives both the old and the new
				// value.
				if (!this.value.Equals(value))
				{
					T old = this.value;
					this.value = value;
					SetDirty(old, value);
				}
			}
		}

		public override string ToString()
		{
			return value.ToString();
		}

		public override edbDataTypeCode DataType => edbDataTypeCode.Byte;
		public override int BitSize => 8;

		public override string Text
		{
			get { return Language.EnumGetValue(typeof(T), value, App); }
		}

		#region IConvertible
		/// <summary>
		/// Reports Byte to match the stored size. Integral conversions go through Convert on the
		/// enum value, and the others throw InvalidCastException.
		/// </summary>
		public TypeCode GetTypeCode()
		{
			return TypeCode.Byte;
		}

		public bool ToBoolean(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public char ToChar(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public sbyte ToSByte(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public byte ToByte(IFormatProvider provider)
		{
			return Convert.ToByte(value);
		}

		public short ToInt16(IFormatProvider provider)
		{
			return Convert.ToInt16(value);
		}

		public ushort ToUInt16(IFormatProvider provider)
		{
			return Convert.ToUInt16(value);
		}

		public int ToInt32(IFormatProvider provider)
		{
			return Convert.ToInt32(value);
		}

		public uint ToUInt32(IFormatProvider provider)
		{
			return Convert.ToUInt32(value);
		}

		public long ToInt64(IFormatProvider provider)
		{
			return Convert.ToInt64(value);
		}

		public ulong ToUInt64(IFormatProvider provider)
		{
			return Convert.ToUInt64(value);
		}

		public float ToSingle(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public double ToDouble(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public decimal ToDecimal(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public DateTime ToDateTime(IFormatProvider provider)
		{
			throw new InvalidCastException();
		}

		public string ToString(IFormatProvider provider)
		{
			return value.ToString();
		}

		public object ToType(Type conversionType, IFormatProvider provider)
		{
			throw new InvalidCastException();
		}
		#endregion

		public override void Validate() { }

		/// <summary>
		/// ReadByte returns -1 at the end of the stream, and the cast turns that into 255. The
		/// field is set directly, so loading never marks the object dirty.
		/// </summary>
		public override void Read(Stream stream)
		{
			byte stored = (byte)stream.ReadByte();
			value = (T)Enum.ToObject(typeof(T), stored);
			isDirty = false;
		}

		public override void Write(Stream stream)
		{
			byte outputVal;
			try
			{
				// Convert.ToByte throws for values above 255, and those are written as 0.
				outputVal = Convert.ToByte(value);
			}
			catch
			{
				outputVal = 0;
			}
			stream.WriteByte(outputVal);
			isDirty = false;
		}

		/// <summary>
		/// Null resets to 0. A string is matched to an enum name, case-sensitively, and the value
		/// becomes that name's position in Enum.GetNames. An unmatched string leaves the value
		/// unchanged. Any other object goes through Enum.ToObject. Failures are posted, not thrown.
		/// </summary>
		public override void Translate(object obj)
		{
			try
			{
				if (obj == null)
					Value = (T)Enum.ToObject(typeof(T), (byte)0);
				else if (obj is DTEnum<T>)
					Value = ((DTEnum<T>)obj).Value;
				else if (obj is string)
				{
					string v = obj.ToString();
					string[] ev = Enum.GetNames(typeof(T));
					for (byte ndx = 0; ndx < ev.Length; ndx++)
					{
						if (String.Compare(v, ev[ndx]) == 0)
						{
							Value = (T)Enum.ToObject(typeof(T), ndx);
							break;
						}
					}
				}
				else
					Value = (T)Enum.ToObject(typeof(T), obj);
			}
			catch(Exception e)
			{
				XPlatformInterconnect.PostException(e, true);
			}
		}
	}

	#endregion

	#region DTBitArray

	/// <summary>
	/// Represents a bit array.  Variable T must be Byte, UInt16, 32 or 64.
	/// </summary>
	/// <typeparam name="T">Base type, Byte, UInt16, 32 or 64.</typeparam>
	public class DTBits<T> : DeviceObject, IBitArray
	{
		/// <summary>
		/// Taken from T's width: 8, 16, 32 or 64.
		/// </summary>
		int bitCount;
		TypeCode valueTypeCode;
		edbDataTypeCode localTypeCode;
		T value;

		public DTBits(IDeviceObject pIObj, int id, uint offset, int index, FieldInfo fi)
			: base(pIObj, id, offset, index, fi)
		{
			_init();
		}

		public T Value
		{
			get { return value; }
			set
			{
				if (!this.value.Equals(value))
				{
					T old = this.value;
					this.value = value;
					SetDirty(old, value);
				}
			}
		}

		public override string ToString()
		{
			return this.ObjectName;
		}

		public override string Text { get { return value.ToString(); } }

		#region IBitArray

		public bool this[int index]
		{
			// The setter writes the field directly, bypassing Value, so toggling a bit does not
			// call SetDirty.
			get { return _getBitState(value, index); }
			set { this.value = _setBitState(this.value, index, value); }
		}

		public override edbDataTypeCode DataType { get { return localTypeCode; } }
		public override int BitSize { get { return bitCount; } }

		#endregion

		public override void Validate() { }

		/// <summary>
		/// The number of bytes read matches T's type code, so the stream layout is 1, 2, 4 or 8
		/// bytes.
		/// </summary>
		public override void Read(Stream stream)
		{
			switch (valueTypeCode)
			{
				case TypeCode.Byte:
					value = (T)Convert.ChangeType((byte)stream.ReadByte(), valueTypeCode);
					break;
				case TypeCode.UInt16:
					value = (T)Convert.ChangeType(Serialization.ReadUInt16(stream), valueTypeCode);
					break;
				case TypeCode.UInt32:
					value = (T)Convert.ChangeType(Serialization.ReadUInt32(stream), valueTypeCode);
					break;
				case TypeCode.UInt64:
					value = (T)Convert.ChangeType(Serialization.ReadUInt64(stream), valueTypeCode);
					break;
			}
			isDirty = false;
		}

		public override void Write(Stream stream)
		{
			switch (valueTypeCode)
			{
				case TypeCode.Byte:
					stream.WriteByte(Convert.ToByte(value));
					break;
				case TypeCode.UInt16:
					Serialization.Write(Convert.ToUInt16(value), stream);
					break;
				case TypeCode.UInt32:
					Serialization.Write(Convert.ToUInt32(value), stream);
					break;
				case TypeCode.UInt64:
					Serialization.Write(Convert.ToUInt64(value), stream);
					break;
			}
			isDirty = false;
		}

		/// <summary>
		/// Null clears all bits, a T is taken as it is, and anything else is converted to T's type
		/// code. Conversion failures are posted and leave the value unchanged.
		/// </summary>
		public override void Translate(object obj)
		{
			try
			{
				if (obj == null)
					Value = (T)Convert.ChangeType((byte)0, valueTypeCode);
				else if (obj is T)
					Value = (T)obj;
				else
					Value = (T)Convert.ChangeType(obj, valueTypeCode);
			}
			catch(Exception e)
			{
				XPlatformInterconnect.PostException(e, true);
			}
		}

		/// <summary>
		/// With a cross-reference, the result is the whole-value child followed by one bit for each
		/// visible related object. The bit is found at the related object's Ordinal plus one and
		/// renamed after it. The result is null if no bit qualifies or the related array is
		/// missing. Without a cross-reference, every child is returned.
		/// </summary>
		public override IDeviceObject[] GetActiveChildren()
		{
			if (children != null)
			{
				CrossReferenceAttribute xra = GetAttribute(typeof(CrossReferenceAttribute)) as CrossReferenceAttribute;
				if (xra != null)
				{
					IDeviceArray xArray = _getItemArray(App, xra.RelatedSection);
					if (xArray != null)
					{
						List<IDeviceObject> list = new List<IDeviceObject>();
						list.Add(children[0]); // value object
						for (int ndx = 0; ndx < xArray.Count; ndx++)
						{
							IDeviceObject io = xArray.GetMappedObject(ndx) as IDeviceObject;
							if (io != null && io.Visible && io.Ordinal < children.Length)
							{
								DTBit nio = children[io.Ordinal + 1] as DTBit;
								nio.BitName = io.ObjectName;
								list.Add(nio);
							}
						}
						return list.Count > 1 ? list.ToArray() : null;
					}
				}
				else
					return children;
			}
			return null;
		}

		/// <summary>
		/// A cross-referenced bit field is hidden when its related array has no items.
		/// </summary>
		public override bool Visible
		{
			get
			{
				if (children != null)
				{
					CrossReferenceAttribute xra = GetAttribute(typeof(CrossReferenceAttribute)) as CrossReferenceAttribute;
					if (xra != null)
					{
						IDeviceArray xArray = _getItemArray(App, xra.RelatedSection);
						if (xArray != null)
							return xArray.Count > 0;
					}
					return true;
				}
				return base.Visible;
			}
		}

		/// <summary>
		/// Picks the child layout. A cross-reference gives a whole-value child plus one bit per
		/// position, so UInt16 gets 17 children. A BitFlags attribute gives only its listed bits
		/// and replaces the cross-reference layout if both are present. With neither, there is one
		/// bit per position.
		/// </summary>
		private void _init()
		{
			bool flags = false;
			valueTypeCode = Type.GetTypeCode(typeof(T));
			switch (valueTypeCode)
			{
				case TypeCode.Byte:
					localTypeCode = edbDataTypeCode.Byte;
					bitCount = 8;
					break;
				case TypeCode.UInt16:
					localTypeCode = edbDataTypeCode.UInt16;
					bitCount = 16;
					break;
				case TypeCode.UInt32:
					localTypeCode = edbDataTypeCode.UInt32;
					bitCount = 32;
					break;
				case TypeCode.UInt64:
					localTypeCode = edbDataTypeCode.UInt64;
					bitCount = 64;
					break;
				default:
					throw new Exception("Invalid system type for bit array");
			}

			CrossReferenceAttribute xra = GetAttribute(typeof(CrossReferenceAttribute)) as CrossReferenceAttribute;
			if (xra != null)
			{
				children = new IDeviceObject[bitCount + 1];
				switch (localTypeCode)
				{
					case edbDataTypeCode.Byte:
						children[0] = new DTByte(this, this.ObjectID);
						break;
					case edbDataTypeCode.UInt16:
						children[0] = new DTUInt16(this, this.ObjectID);
						break;
                    case edbDataTypeCode.UInt32:
						children[0] = new DTUInt32(this, this.ObjectID);
						break;
                    case edbDataTypeCode.UInt64:
						children[0] = new DTUInt64(this, this.ObjectID);
						break;
				}
				for (int ndx = 0; ndx < bitCount; ndx++)
				{
					edbDataTypeCode dtc = _getBitType(ndx);
					// Bit position ndx sits in byte ndx/8 of the value. For example, bit 13 sits
					// one byte in and uses the Bit5 type.
					uint bo = this.ByteOffset + (uint)(ndx / 8);
					children[ndx + 1] = new DTBit(this, this.ObjectID, bo, ndx, dtc);
				}
				flags = true;
			}

			BitFlagsAttribute bfa = GetAttribute(typeof(BitFlagsAttribute)) as BitFlagsAttribute;
			if (bfa != null)
			{
				// Objs holds pairs of id and ordinal. For example, {5, 10} gives one bit with id 5
				// at ordinal 10, one byte in, typed Bit2.
				int childCount = bfa.Objs.Length / 2;
				children = new IDeviceObject[childCount];
				for (int ndx = 0; ndx < bfa.Objs.Length; ndx += 2)
				{
					int id = (int)bfa.Objs[ndx];
					int ordinal = (int)bfa.Objs[ndx + 1];
					uint bo = this.ByteOffset + (uint)(ordinal / 8);
					children[ndx / 2] = new DTBit(this, id, bo, ordinal, _getBitType(ordinal));
				}
				flags = true;
			}

			if (flags == false)
			{
				children = new IDeviceObject[bitCount];
				for (int ndx = 0; ndx < children.Length; ndx++)
				{
					edbDataTypeCode dtc = _getBitType(ndx);
					uint bo = this.ByteOffset + (uint)(ndx / 8);
					children[ndx] = new DTBit(this, this.ObjectID, bo, ndx, dtc);
				}
			}
		}

		/// <summary>
		/// The value is widened to 64 bits, and indices outside 0 to 63 read as false.
		/// </summary>
		private static bool _getBitState(T value, int index)
		{
			ulong tv = Convert.ToUInt64(value);
			if (index > -1 && index < 64)
				return (tv & (1UL << index)) != 0;
			return false;
		}

		private static T _setBitState(T value, int index, bool state)
		{
			if (index > -1 && index < 64)
			{
				ulong tv = Convert.ToUInt64(value);
				ulong bitMask = 1UL << index;
				if (state) tv |= bitMask;
				else
				{
					// XOR with all ones inverts the mask, so the AND clears just that bit. For
					// example, clearing bit 1 of 0b111 gives 0b101.
					bitMask ^= ulong.MaxValue;
					tv &= bitMask;
				}
				return (T)Convert.ChangeType(tv, typeof(T));
			}
			return value;
		}

		/// <summary>
		/// The type code gives the bit's position within its byte. A negative ordinal leaves a
		/// negative remainder, matches no case and yields Bit0.
		/// </summary>
		private static edbDataTypeCode _getBitType(int ordinal)
		{
			switch (ordinal % 8)
			{
				case 1: return edbDataTypeCode.Bit1;
				case 2: return edbDataTypeCode.Bit2;
				case 3: return edbDataTypeCode.Bit3;
				case 4: return edbDataTypeCode.Bit4;
				case 5: return edbDataTypeCode.Bit5;
				case 6: return edbDataTypeCode.Bit6;
				case 7: return edbDataTypeCode.Bit7;
			}
			return edbDataTypeCode.Bit0;
		}
	}

	#endregion
}
