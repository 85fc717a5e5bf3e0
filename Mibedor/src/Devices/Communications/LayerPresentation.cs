using System;
using System.IO;

namespace Mibedor.Devices.Communications
{
    /// <summary>
    /// OSI Layer 6: the frames travel as the application layer builds them, so this layer passes
    /// them to and from the session layer unchanged.
    /// </summary>
    internal class LayerPresentation
    {
        LayerSession layer5;

        public LayerPresentation(PortDescription info, string options)
        {
            this.layer5 = new LayerSession(info, options);
        }

        public LayerSession Layer5 { get { return layer5; } }

        public CommResponseCode Write(Stream stream)
        {
            return layer5.Write(stream);
        }

        public CommResponseCode Read(Stream stream)
        {
            return layer5.Read(stream);
        }

        public CommResponseCode Read(Stream stream, int count)
        {
            return layer5.Read(stream, count);
        }
    }
}
