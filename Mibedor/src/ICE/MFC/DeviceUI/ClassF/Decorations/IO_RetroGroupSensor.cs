namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    /// <summary>
    /// Thread (group) ID of an H2S sensor's network key: a sensor on a retrofit card is reached
    /// through the I/O-card thread (2, as the cards' channels), one on an H2S module through the
    /// machine-engineering thread (3, as UserControlDiagH2S addresses it).
    /// </summary>
    internal enum IO_RetroGroupSensor : byte
    {
        IOCard = 2,
        MachineEngineering = 3
    }
}
