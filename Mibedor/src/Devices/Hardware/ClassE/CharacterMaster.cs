/*
 * Provides a static Process entry point taking a device application; its body performs no work, so
 * calls have no effect.
 */
using System.Windows.Forms;

namespace Mibedor.Devices.Hardware.ClassE
{
	/// <summary>
	/// Holds no fields, so no state carries over between calls to Process.
	/// </summary>
	internal sealed class CharacterMaster
	{
		///////////////////////////////////////////////////////////////////////////////
		//								INIT										 //
		///////////////////////////////////////////////////////////////////////////////

		internal static void Process( IDeviceApplication iApp )
		{
		}
	}
}
