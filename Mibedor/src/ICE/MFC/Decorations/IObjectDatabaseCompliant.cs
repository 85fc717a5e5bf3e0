/*
 * Gives an object an id, an enum type with an index, and a language-change hook.
 */
using System;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations
{
	interface IObjectDatabaseCompliant
	{
		int ObjectID { get; set; }
		void SetEnumID(Type eType, int idx);
		void OnLanguageChange(IDeviceApplication iApp);
	}

}
