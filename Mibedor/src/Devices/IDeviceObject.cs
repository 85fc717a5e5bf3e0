using System;
using System.Reflection;

namespace Mibedor.Devices
{
	/// <summary>
	/// Base contract for every node of the device tree: identity, memory position, serialization
	/// and update control.
	/// </summary>
	public interface IDeviceObject
	{
		IDeviceApplication App { get; }
		IDeviceSection Section { get; }
		IDeviceObject Parent { get; }
		DeviceContext Context { get; }

		/// <summary>
		/// for reflections, atoms, objects, etc.
		/// </summary>
		string ObjectName { get; }

		/// <summary>
		/// for reflections, atoms, objects, etc.
		/// </summary>
		string ObjectPath { get; }

		/// <summary>
		/// For reflections, objects, etc.
		/// </summary>
		edbDataTypeCode DataType { get; }

		int ObjectID { get; }

		/// <summary>
		///  Allows for sorting by object type.
		/// </summary>
		int Ordinal { get; }

		/// <summary>
		/// Describes how to position the object in the system.
		/// </summary>
		uint ByteOffset { get; }

		bool Visible { get; }
		bool IsArray { get; }
		bool IsGroup { get; }
		bool RepresentedByChildren { get; }
		bool IsResult { get; }

		/// <summary>
		/// A generic method to return text representation of the device object.
		/// </summary>
		string Text { get; }

		/// <summary>
		/// Bit size of the native object
		/// </summary>
		int BitSize { get; }

		/// <summary>
		/// IsDirty marks unsaved local changes.
		/// </summary>
		bool IsDirty { get; }
		IDeviceObject[] Children { get; }

		/// <summary>
		/// Places the object at a new byte offset, and in the index overload at an array slot as
		/// well.
		/// </summary>
		void MoveTo(int index, uint offset);

		void MoveTo(uint offset);

		void Validate();
		/// <summary>
		/// Read and Write serialize the native image through the given stream.
		/// </summary>
		void Read(System.IO.Stream stream);
		void Write(System.IO.Stream stream);

		void Update();

		void Translate(object obj);

		PropertyInfo GetProperty(object obj);

		bool HasAttribute(System.Type t);
		object GetAttribute(System.Type type);

		IDeviceObject[] GetActiveChildren();

		PropertyState GetPropertyState(PropertyInfo property);

		/// <summary>
		/// Copies the object under a new parent at the given offset and array index.
		/// </summary>
		IDeviceObject Clone(IDeviceObject parent, uint offset, int index);

		void Invalidate();

		/// <summary>
		/// BeginUpdate must be followed by EndUpdate to commit or CancelUpdate to discard.
		/// </summary>
		void BeginUpdate();
		void EndUpdate();
		void CancelUpdate();

	}
}
