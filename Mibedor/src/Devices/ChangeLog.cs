/*
 * Keeps per-object undo history. Each device object gets one Record, created on its first change
 * with the value it held before; every later change appends an Info with the new value and the
 * time it was made. Undo passes the object the value that preceded its latest change through
 * Translate, then drops that change. The Record is removed once its changes run out. Comparer
 * orders Records by the time of their latest change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Mibedor.Devices
{
	public class ChangeLog
	{
		private IDeviceApplication iApp;

		/// <summary>
		/// Holds at most one Record per object, since Add looks up an existing one before creating
		/// another.
		/// </summary>
		private List<Record> items = new List<Record>();
		public List<Record> Items
		{
			get { return items; }
		} // Items

		public ChangeLog( IDeviceApplication pIApp )
		{
			iApp = pIApp;
		} // ChangeLog

		public void Add( IDeviceObject pIObj, object preValue, object postValue )
		{
			// For an object already logged, preValue is ignored, so only the first call's preValue
			// is kept as the value restored after every change is undone.
			Record lRecord = findRecord( pIObj );
			if( lRecord != null ) lRecord.Add( postValue );
			else items.Add( new Record( pIObj, preValue, postValue ) );
		} // Add

		public bool Undo( IDeviceObject pIObj )
		{
			Record r = findRecord( pIObj );
			if( r != null ) {
				r.Undo();
				// Removing an emptied Record lets a later Add start fresh with a new pre-change
				// value.
				if( r.Changes.Count < 1 ) items.Remove( r );
			}
			return false;
		} // Undo( pIObj )

		private Record findRecord( IDeviceObject pIObj )
		{
			for( int i = 0; i < items.Count; i++ )
				if( (object)pIObj == (object)items[i].IObject ) return items[i];
			return null;
		} // findRecord

		public class Record
		{
			private IDeviceObject iObj;
			public IDeviceObject IObject
			{
				get { return iObj; }
			} // IObject

			private List<Info> changes;
			public List<Info> Changes
			{
				get { return changes; }
			} // Changes

			public DateTime Timestamp
			{
				// An empty record reports the current time.
				get { return ( changes.Count > 0 ? changes[changes.Count - 1].Timestamp : DateTime.Now ); }
			} // Timestamp ( last record )

			private object initialValue;

			public Record( IDeviceObject pIObj, object preVal, object postVal )
			{
				iObj = pIObj;
				changes = new List<Info>();
				changes.Add( new Info( postVal ) );
				initialValue = preVal;
			} // Record

			public void Add( object postVal )
			{
				changes.Add( new Info( postVal ) );
			} // Add

			public void Undo()
			{

				// Get Last Value

				int lCnt = changes.Count - 1;
				if( lCnt < 0 ) return;

				// Hands the value held before the latest change to Translate: the previous
				// change's value, or the record's pre-change value when only one change exists.
				iObj.Translate( lCnt > 0 ? changes[lCnt - 1].ModifiedValue : initialValue );

				changes.RemoveAt( changes.Count - 1 );

			} // Undo

			public override string ToString()
			{
				// Example: with initial value 1 and changes 2 then 5, the text shows 2 → 5; with
				// only the change 2, it shows 1 → 2.
				object oldValue = ( changes.Count > 1 ? changes[changes.Count - 2].ModifiedValue : initialValue );
				return ( changes.Count > 0 ? changes[changes.Count - 1].Format( iObj, oldValue ) : base.ToString() );
			} // ToString

			public class Info
			{
				private DateTime timestamp;
				public DateTime Timestamp
				{
					get { return timestamp; }
				} // Timestamp

				private object newValue;
				public object ModifiedValue
				{
					get { return newValue; }
				} // ModifiedValue

				public Info( object postVal )
				{
					this.timestamp = DateTime.Now;
					this.newValue = postVal;
				} // Info

				public string Format( IDeviceObject iObj, object oldValue )
				{
					return string.Format( "{0} @ {1} :: {2} {3} → {4}", timestamp.ToLongDateString(), timestamp.ToLongTimeString(), iObj.ObjectPath, oldValue, newValue );
				}
			} // Info

		} // Record

		public class Comparer : IComparer<Record>, IComparer
		{
			public int Compare( object x, object y )
			{
				return Compare( x as Record, y as Record );
			} // Compare

			public int Compare( Record x, Record y )
			{
				// Orders by latest change time, so sorting with this puts the least recently
				// changed records first.
				return ( x.Timestamp < y.Timestamp ? -1 : ( x.Timestamp > y.Timestamp ? 1 : 0 ) );
			} // Compare
		} // Comparer

	} // ChangeLog

} // Mibedor.Devices
