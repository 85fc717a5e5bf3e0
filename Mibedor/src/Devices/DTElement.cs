using System;
using System.Reflection;
using System.Collections.Generic;

using Mibedor.Devices.Utilities;

namespace Mibedor.Devices
{
	/// <summary>
	/// Used as a temporary class in DataTable reporting GetElements()
	/// </summary>
	internal class DTElement
	{
		private object[] attributes; // any custom attribute i.e. make editable, must be recognized by the control:
		private ObjectIDAttribute idAttr; // custom attributes organized, type for fast control updating data source

		public DeviceContext Context { get { return this.idAttr.Context; } }
		public int ObjectID { get { return this.idAttr.DbID; } }
		public string Name { get { return ( name != null ? name : Language.Name( this.idAttr.DbID, this.idAttr.Context ) ); } }
		public string Description { get { return Language.Desc( this.idAttr.DbID, this.idAttr.Context ); } }

		public bool IsVariableAttribute { get { return ( this.ElementType.Equals( typeof( IVariableAttribute ) ) || ( this.ElementType.GetInterface( typeof( IVariableAttribute ).Name ) != null ) ); } }
		public bool IsArray { get { return ( this.ArrayColumns != null ); } }   // if not null - true

		public IDeviceApplication App;
		public System.Reflection.PropertyInfo Info;
		public Type ElementType;  // Type passed in below
		public DTElement[] ArrayColumns;
		public DTElement[] Columns { get { return ArrayColumns; } }

		private string name = null;
		public int DictionaryIndex = -1;
		public int ArrayIndex = -1;

		public DTElement( IDeviceApplication iApp, System.Reflection.PropertyInfo pi, object[] attrs ) // for non array items
		{
			_init( this, iApp, pi, attrs );
		}

		private DTElement( IDeviceArray iArray, System.Reflection.PropertyInfo pi, object[] attrs ) // for instancing arrays not created yet
		{
			_init( this, iArray, pi, attrs );
		}

		public DTElement( DTElement parent, int arrayIndex )
		{
			_init( this, parent, arrayIndex, null ); // pseudo name from device
		}

		public DTElement( DTElement parent, int arrayIndex, string pseudoName ) // call from server to set a pseudoName
		{
			_init( this, parent, arrayIndex, pseudoName );
		}

		public object GetAttribute( Type typeOfAttribute )
		{
			return _getAttribute( this.attributes, typeOfAttribute );
		}

		public override string ToString()
		{
			// if not null, the name was set in _init
			if( this.name != null ) return this.name;

			// else use dictionary lookup
			else
			{
				// the names of ObjectIDAttributes returned from dictionaries
				string txt = Language.Name( this.idAttr.DbID, this.App, this.idAttr.Context );

				switch( this.idAttr.Category )
				{
					case Units.Category.Temperature: return string.Format( "{0} ({1})", txt, BaseUserPreferences.UnitsText( Units.Category.Temperature ) );
					case Units.Category.Pressure: return string.Format( "{0} ({1})", txt, BaseUserPreferences.UnitsText( Units.Category.Pressure ) );
					default: return txt; // base descriptive name is returned
				}
			}
		}

		public static DTElement[] GetElements( IDeviceApplication iApp, object obj )
		{
			// create a new List<DTElement> to hold columns specific to this object
			List<DTElement> list = new List<DTElement>();

			// collect elements from the properties of this object
			DTElement._collectElements( iApp, obj, list );

			// Go back to caller with the default type elements for the desired object to create a row
			return list.ToArray();
		}

		public static DTElement[] RemoveElements( DTElement[] array, int dbID )
		{
			// if removing the locked field
			return _removeElements( array, dbID );
		}

		/// <summary>
		/// Builds one column per browsable property of a live object; arrays are detected by the
		/// property type name containing "TDeviceArray" and read from the instance.
		/// </summary>
		private static void _collectElements( IDeviceApplication iApp, object obj, List<DTElement> list )
		{
			// if this object exists
			if( obj != null )
			{
				// get various attributes about the objects properties: 
				PropertyInfo[] pInfoArray = obj.GetType().GetProperties();

				// switch for array or not array
				foreach( PropertyInfo pInfo in pInfoArray )
				{
					object[] attrs = Formatting.GetAllAttributes( pInfo );
					if( Formatting.IsBrowsable( attrs ) )
					{
						// The array value is cast with "as"; a value that is not an IDeviceArray
						// arrives as null and gets a plain element header instead.
						if( pInfo.PropertyType.Name.Contains( "TDeviceArray" ) )
						{
							IDeviceArray iArray = pInfo.GetValue( obj, null ) as IDeviceArray;
							// this will create the header for array element containing its attributes
							list.Add( iArray != null ? new DTElement( iArray, pInfo, attrs ) : new DTElement( iApp, pInfo, attrs ) );
							// the column should be passed back to caller with an array element and relevant attributes in tact
						}
						else
						{
							// this will create the header for a regular element containing its attributes
							list.Add( new DTElement( iApp, pInfo, attrs ) );
						}
					}
				}
			}
		}

		private static DTElement[] _createElements( IDeviceApplication iApp, Type type )
		{
			// create a new list to hold the columns of this type
			List<DTElement> list = new List<DTElement>();
			// collect elements from the properties of this type
			DTElement._collectElements( iApp, type, list );
			// Go back to caller with the default type elements for the desired object to create a row
			return list.ToArray();
		}

		/// <summary>
		/// Type-based walk for array element types; stops at object and the device base types so
		/// their members are never listed as columns.
		/// </summary>
		private static void _collectElements( IDeviceApplication iApp, Type type, List<DTElement> list )
		{
			if( type != null && // first of all there is should be a type
				!type.Equals( typeof( object ) ) && // second of all it shouldn't turn out as a regular object
				!type.Equals( typeof( DeviceObject ) ) && // none of the base classes
				!type.Equals( typeof( IDeviceObject ) ) )
			{
				PropertyInfo[] pInfoArray = type.GetProperties();

				// iterate through the the properties of this type
				foreach( PropertyInfo pInfo in pInfoArray )
				{
					// check if this element is supposed to be displayed, through a browsable attribute
					object[] attrs = Formatting.GetAllAttributes( pInfo );
					if( Formatting.IsBrowsable( attrs ) )
					{
						// will be adding currently visible attributes of desired object type defined in GetElements()
						DTElement el = new DTElement( iApp, pInfo, attrs );
						// Add happens before ArrayColumns is filled; the element is in the list
						// even if the nested walk finds nothing.
						list.Add( el );

						// test if the element is an array
						if( el.IsArray )
						{
							// create an array of elements for this element
							el.ArrayColumns = _createElements( iApp, el.ElementType );
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes every element with the given database ID at this level, then repeats inside each
		/// element's array columns, so nested matches go too.
		/// </summary>
		private static DTElement[] _removeElements( DTElement[] array, int dbID )
		{
			// find index of element to remove (Locked field)
			int ix = -1;
			for( int i = 0; i < array.Length; i++ ) { if( array[i].ObjectID == dbID ) { ix = i; break; } }

			if( ix >= 0 )
			{
				// remove locked field element from columns
				List<DTElement> list = new List<DTElement>();
				// Filters on the ID instead of removing only index ix, so duplicates are all
				// dropped.
				for( int i = 0; i < array.Length; i++ ) { if( array[i].ObjectID != dbID ) list.Add( array[i] ); }
				array = list.ToArray();
			}

			for( int i = 0; i < array.Length; i++ )
			{
				if( array[i].ArrayColumns != null )
				{
					array[i].ArrayColumns = _removeElements( array[i].ArrayColumns, dbID );
				}
			}

			return array;
		}

		/// <summary>
		/// A child shares the parent's attributes, ID attribute, property and type; only the name
		/// and array index are its own. A null name makes ToString fall back to the dictionary
		/// name.
		/// </summary>
		private static void _init( DTElement child, DTElement parent, int pIndex, string pName )
		{
			child.name = pName;
			child.idAttr = parent.idAttr;
			child.attributes = parent.attributes;
			child.App = parent.App;
			child.Info = parent.Info;
			child.DictionaryIndex = _getDictionaryIndex( child.attributes );
			child.ElementType = parent.ElementType;
			child.ArrayIndex = pIndex;
		}

		private static void _init( DTElement element, IDeviceApplication iApp, PropertyInfo pi, object[] attrs )
		{
			element.App = iApp;
			element.attributes = attrs;
			// Null when the property has no ObjectIDAttribute; Context, ObjectID, Name and
			// ToString then throw.
			element.idAttr = _getAttribute( attrs, typeof( ObjectIDAttribute ) ) as ObjectIDAttribute;
			element.Info = pi;
			element.ElementType = pi.PropertyType;
			element.DictionaryIndex = _getDictionaryIndex( attrs );
		}

		private static void _init( DTElement element, IDeviceArray iArray, PropertyInfo pi, object[] attrs )
		{
			element.App = iArray.App;
			element.attributes = attrs;
			element.idAttr = _getAttribute( attrs, typeof( ObjectIDAttribute ) ) as ObjectIDAttribute;
			element.Info = pi;
			element.ElementType = iArray.ElementType;
			// Array headers get their element columns at creation, from the element type rather
			// than from any existing items.
			element.ArrayColumns = _createElements( element.App, iArray.ElementType );
			element.DictionaryIndex = _getDictionaryIndex( attrs );
		}

		/// <summary>
		/// Exact type match only: a subclass of DictionaryEntryAttribute is not found. Returns -1
		/// when absent.
		/// </summary>
		private static int _getDictionaryIndex( object[] attributes )
		{
			for( int i = 0; i < attributes.Length; i++ )
				if( attributes[i].GetType().Equals( typeof( DictionaryEntryAttribute ) ) )
					return ( (DictionaryEntryAttribute)attributes[i] ).QueryCode;

			return -1;
		}

		/// <summary>
		/// Exact type match, first hit wins; returns null when absent.
		/// </summary>
		private static object _getAttribute( object[] attributes, Type typeOfAttribute )
		{
			for( int i = 0; i < attributes.Length; i++ )
				if( attributes[i].GetType().Equals( typeOfAttribute ) )
					return attributes[i];

			return null;
		}

	}// end of class DTElement
}// end of namespace Mibedor.Devices
