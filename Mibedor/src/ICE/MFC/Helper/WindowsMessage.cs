namespace Mibedor.ICE.MFC.Helper
{
    /// <summary>
    /// Windows message numbers the forms compare against in their message hooks.
    /// </summary>
    internal enum WindowsMessage
    {
        WM_KEYDOWN = 0x0100,
        WM_SYSKEYDOWN = 0x0104,
    }
}
