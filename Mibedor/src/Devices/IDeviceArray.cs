using System;
using System.Collections;
using System.Reflection;

namespace Mibedor.Devices
{
	/// <summary>
	/// Array of device objects bound to the device memory map.
	/// </summary>
	public interface IDeviceArray : IDeviceObject
	{
		/// <summary>
		/// Creates a non-memory mapped instance.
		/// The returned obect is usefull for creating items that are not linked into serializing stream.
		/// </summary>
		object CreateFloater();

		/// <summary>
		/// Adds a linked and memory mapped object to the array.
		/// </summary>
		object Add();

		/// <summary>
		/// GetAbsObject indexes over all slots, GetMappedObject over mapped slots only, so the two
		/// indexes can differ.
		/// </summary>
		object GetAbsObject(int index);
		object GetMappedObject(int index);

		CountSerializationType CountSaveType { get; }
		bool CanChangeCount { get; }
		bool CanMoveItems { get; }
		bool CanAddItem { get; }
		bool CanRemoveItem { get; }

		/// <summary>
		/// Length is the fixed capacity; Count is the number in use and is settable only when
		/// CanChangeCount allows.
		/// </summary>
		int Length { get; }
		int Count { get; set; }
		System.Type ElementType { get; }
		int ElementBitSize { get; }

		void Insert(int index, object obj);
		void RemoveAt(int index);
		void Swap(int index1, int index2);
		void Sort(IComparer comparer);
		void Translate(int index, IDeviceObject value);
		void Clear();
		/// <summary>
		/// Sets the flex map list that relates slot positions to mapped items.
		/// </summary>
		void SetFlexMap(System.Collections.Generic.List<int> fMap);
		bool IsUsed(int index);

		string RowName(int index);
		PropertyInfo[] Visibility { get; set; }

	}
}
