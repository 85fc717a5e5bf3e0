namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
    /// <summary>
    /// Access codes of the device points the diagnostics screen writes directly.
    /// </summary>
    internal enum PointCode : uint
    {
        /// <summary>Device control block; byte 4 holds the bypass state.</summary>
        Home_Status = 0x21,
        /// <summary>Stepper motor block; the run flag is byte 0, the speed starts at byte 4.</summary>
        H2S_Motor_Run = 0x68,
    }
}
