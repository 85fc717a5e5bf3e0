namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Object IDs of the discrete items in the core results section (Results_Core_System).
    /// </summary>
    internal enum CoreDiscreteIndexEnum
    {
        /// <summary>
        /// Discrete input flags: the cross-referenced bit array whose child 0 is the whole value
        /// and children 1.. are the inputs.
        /// </summary>
        GCBitPatterns = 66,
        /// <summary>
        /// The pass/fail bit offered beside the discrete inputs; the alarm limits table knows
        /// that variable by the same id.
        /// </summary>
        ExternalDIs = (int)Mibedor.Devices.SectionCode.Process_Variables_Bits_PassFail,
    }

    /// <summary>
    /// Object IDs of the overall result map in the core results section.
    /// </summary>
    internal enum CoreOverallMapIndexEnum
    {
        /// <summary>
        /// Overall pass/fail output. Its child 0 is offered beside the discrete inputs and is
        /// selected again through ExternalDIs, so both name the same object.
        /// </summary>
        OverallOutput = CoreDiscreteIndexEnum.ExternalDIs,
    }

    /// <summary>
    /// Positions in the language table.
    /// </summary>
    internal enum MsgIndex
    {
        NrNone = 454,
    }
}
