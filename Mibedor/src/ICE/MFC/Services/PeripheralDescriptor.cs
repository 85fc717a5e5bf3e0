/*
 * Wraps a parsed SVD peripheral in a nested record that exposes only its base address.
 */
namespace Mibedor.ICE.MFC.Services
{
    internal sealed class PeripheralDescriptor
    {
        public class SetupRecord
        {
            XmlSVDParser.Peripheral peripheral;
            public uint BaseAddress
            {
                get => peripheral.BaseAddress;
            }
        }
    }
}
