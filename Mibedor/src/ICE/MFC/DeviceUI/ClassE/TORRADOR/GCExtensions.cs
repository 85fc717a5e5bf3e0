using Mibedor.Devices;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Extension forms of the device library's text helpers, as the TORRADOR pages call them.
    /// </summary>
    internal static class GCExtensions
    {
        /// <summary>An enum or field name as a caption (Serialization.ToCaption).</summary>
        public static string ToCaption(this string name)
        {
            return Serialization.ToCaption(name);
        }

        /// <summary>The language table's description of an object id.</summary>
        public static string Desc(this int objectID)
        {
            return Language.Desc(objectID);
        }
    }
}
