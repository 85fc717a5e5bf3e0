/*
 * Holds an event index, a secondary byte and a settable ISystemEvent generator. CreateNewGenerator
 * returns a new ISystemEvent.
 */
namespace Mibedor.Devices
{
    public interface IEventTrap : IDeviceObject
    {
        byte EventIndex { get; set; }
        byte Secondary { get; set; }
        ISystemEvent EventFlagGenerator { get; set; }
        ISystemEvent CreateNewGenerator();
    }
}
