namespace Mibedor.Devices.Hardware.ClassC
{
    /// <summary>
    /// Constants shared by the ClassC applications.
    /// </summary>
    static class AppCommon
    {
        /// <summary>
        /// Kelvin value of 0 C; the device keeps its base temperatures in kelvin.
        /// </summary>
        public const float TEMPERATURE_K_BASE = 273.15f;
    }

    /// <summary>
    /// Analysis state byte of the TCD (GC) core results.
    /// </summary>
    public enum DeviceStateTCD : byte
    {
        Idle,
        Purge_Setup,
        Purge_Run,
        Purge_Process,
        Purge_End,
        Setup,
        Run,
        Process
    }

    /// <summary>
    /// Language table entries used by the H2S application.
    /// </summary>
    static class StringsH2S
    {
        public const int Not_Installed = 506;
        public const int Virtual_Input = 575;
    }
}
