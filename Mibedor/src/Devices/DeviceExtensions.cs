using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// Extension forms of helpers the device classes call on enum values and id lists.
    /// </summary>
    internal static class DeviceExtensions
    {
        /// <summary>
        /// The enum's number, as written into a bit field of a device word.
        /// </summary>
        public static uint GetValue(this Enum value)
        {
            return Convert.ToUInt32(value);
        }

        /// <summary>
        /// One name per object id, as Formatting.GetObjectIDNames gives them.
        /// </summary>
        public static string[] GetObjectIDNames(this int[] ids, edbSensorClass sCls)
        {
            return Utilities.Formatting.GetObjectIDNames(ids, sCls);
        }
    }
}
