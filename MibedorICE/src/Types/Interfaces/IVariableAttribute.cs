/*
 * Defines how a variable attribute's value is fetched, and a cloneable attribute exposing locator,
 * area code and offset, referenced object and bit flag.
 */
using System;

using Mibedor.ICE.Types.Classes.MetaObjects;
using Mibedor.ICE.Types.Classes.Collections;

namespace Mibedor.ICE.Types.Interfaces
{
	enum VaFetchType
	{
		/// <summary>
		/// Unknown comes first, so it has value zero and is the enum's default.
		/// </summary>
		Unknown,
		FixedFloat,
		Archive,
		Object
	}

	interface IVariableAttribute : IDeviceObject, ICloneable
	{
		VaFetchType FType { get; }
		uint Locator { get; set; }
		uint AreaCode { get; }
		uint AreaOffset { get; }
		ushort Attribute { get; set; }
		bool IsValid { get; }
		IDeviceObject ReferenceObject { get; }
		bool IsBit { get; }
	}
}
