/*
 * Exposes a single read-only object typed as plain object.
 */
namespace Mibedor.Devices
{
	public interface IDeviceMorph
	{
		object MorphedObject { get; }
	}
}
