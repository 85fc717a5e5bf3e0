namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    /// <summary>
    /// Object IDs of the site settings; an object's ID is its position in the language table.
    /// </summary>
    internal static class ObjectCode
    {
        /// <summary>Network usage option 0: the port answers the Sim2251 registers.</summary>
        public const int net_BAC_Port_RS485 = 742;
        /// <summary>Network usage option 1: the port answers the User Modbus registers.</summary>
        public const int Aceman_Channel = 456;
        /// <summary>A network address of 0 takes the Plug ID.</summary>
        public const int System_Generated = 744;
        public const int Net_Port_Address = 747;
    }
}
