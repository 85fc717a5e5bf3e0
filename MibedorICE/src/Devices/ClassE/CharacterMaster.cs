/*
 * Holds a Process entry point that takes an application and has an empty body.
 */
#define OSX2
#define APPLICATION
using Mibedor.ICE.Types;

#pragma warning disable 1591

namespace Mibedor.ICE.Devices.ClassE
{
	internal sealed class CharacterMaster
	{
		internal static void Process(IDeviceApplication iApp)
		{ }
	}
}
