namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Tab changes of the Components and Timed Events pages, passed to the table pages they host.
    /// Static events keep every subscriber reachable for the life of the process.
    /// </summary>
    public static class TabEventClass
    {
        /// <summary>Component data tables (UserControlComponents).</summary>
        public delegate void CDT_Delegate(string message);
        public static event CDT_Delegate CDT_TabEvent;

        public static void CDT_RaiseEvent(string message)
        {
            if (CDT_TabEvent != null)
                CDT_TabEvent.Invoke(message);
        }

        /// <summary>Timed event tables (UserControlEvents).</summary>
        public delegate void TE_Delegate(string message);
        public static event TE_Delegate TE_TabEvent;

        public static void TE_RaiseEvent(string message)
        {
            if (TE_TabEvent != null)
                TE_TabEvent.Invoke(message);
        }
    }
}
