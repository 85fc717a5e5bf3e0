/*
 * Declares a user archive whose name, record limit, consumed area, WaitFor entries and attribute
 * array are tagged with ObjectIDs 23 to 27, and which can parse raw records.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Mibedor.ICE.Types.Classes.DeviceEvents;
using Mibedor.ICE.Types.Classes.MetaObjects;
using Mibedor.ICE.Types.Classes.Collections;

namespace Mibedor.ICE.Types.Interfaces
{
	interface IUserArchive : IDeviceObject
	{
		[ObjectID(23)]
		string Name { get; set; }
		[ObjectID(24)]
		int MaxRecordCount { get; set; }
		[ObjectID(25)]
		long ConsumedArea { get; }
		[ObjectID(27)]
		TDeviceArray<IVariableAttribute> Array { get; }
		[ObjectID(26)]
		TrapAndInterval[] WaitFor { get; }

		int SizeOfRecord { get; }
		/// <summary>
		/// Returns nothing, so parsed records reach the caller only through the list passed in.
		/// </summary>
		void Parse(MemoryStream stream, List<IArchiveRecord> list);
	}
}
