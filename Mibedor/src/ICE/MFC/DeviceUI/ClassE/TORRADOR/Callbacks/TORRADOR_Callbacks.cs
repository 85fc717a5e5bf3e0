using static Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks
{
    /// <summary>
    /// Events shared between the main window, the pages and the popups; each is raised through its
    /// Raise_ method.
    /// </summary>
    static class TORRADOR_Callbacks
    {
        /// <summary>
        /// Each delegate fixes the handler signature for the event of the same name below.
        /// </summary>
        public delegate void FileTypeSelectionDelegate(object discovery);
        public delegate void CycleEndSyncDelegate(string time, object table);
        public delegate void ContFlagsSyncDelegate(bool keepFlags);
        public delegate void AccessLvlChangedDelegate(AccessLevel accessLevel);
        public delegate void PassConfigChangedDelegate(PasswordConfiguration configType);
        public delegate void WriteCompleteDelegate(bool isSuccess);
        public delegate void RestoreMinimizedScreenDelegate();
        public delegate void PreferencesChangedDelegate();
        public delegate void ArchivesChngdDelegate();
        public delegate void ComponentSelectDelegate();
        public delegate void ComponentDeletedDelegate(object component);
        public delegate void SystmEventsPopupCloseDelegate();
        public delegate void TbDoubleClicDelegate();

        /// <summary>
        /// These events are static, so they hold every subscriber until it unsubscribes. A page or
        /// popup must detach its handlers when it closes, or it stays referenced and keeps
        /// receiving events.
        /// </summary>
        public static event FileTypeSelectionDelegate FileTypeSelectionEvent;
        public static event CycleEndSyncDelegate CycleEndSyncEvent;
        public static event ContFlagsSyncDelegate ContFlagsSyncEvent;
        public static event AccessLvlChangedDelegate AccessLvlChangedEvent;
        public static event PassConfigChangedDelegate PassConfigChangedEvent;
        public static event WriteCompleteDelegate WriteCompleteEvent;
        public static event RestoreMinimizedScreenDelegate RestoreMinimizedScreenEvent;
        public static event PreferencesChangedDelegate PreferencesChangedEvent;
        public static event ArchivesChngdDelegate ArchivesChngdEvent;
        public static event ComponentSelectDelegate ComponentSelectionEvent;
        public static event ComponentDeletedDelegate ComponentDeletedEvent;
        public static event SystmEventsPopupCloseDelegate SystmEventsPopupCloseEvent;
        public static event TbDoubleClicDelegate TbDoubleClicEvent;

        /// <summary>
        /// With no subscribers, each Raise method does nothing. Handlers run at once on the
        /// caller's thread, in the order they subscribed. An exception in one skips the rest and
        /// reaches the caller.
        /// </summary>
        public static void Raise_FileTypeSelectionEvent(object discovery) { FileTypeSelectionEvent?.Invoke(discovery); }
        public static void Raise_CycleEndSyncEvent(string time, object table) { CycleEndSyncEvent?.Invoke(time, table); }
        public static void Raise_ContFlagsSyncEvent(bool keepFlags) { ContFlagsSyncEvent?.Invoke(keepFlags); }
        public static void Raise_AccessLvlChangedEvent(AccessLevel accessLevel) { AccessLvlChangedEvent?.Invoke(accessLevel); }
        public static void Raise_PassConfigChangedEvent(PasswordConfiguration configType) { PassConfigChangedEvent?.Invoke(configType); }
        public static void Raise_WriteCompleteEvent(bool isSuccess) { WriteCompleteEvent?.Invoke(isSuccess); }
        public static void Raise_RestoreMinimizedScreenEvent() { RestoreMinimizedScreenEvent?.Invoke(); }
        public static void Raise_PreferencesChangedEvent() { PreferencesChangedEvent?.Invoke(); }
        public static void Raise_ArchivesChngdEvent() { ArchivesChngdEvent?.Invoke(); }
        /// <summary>
        /// This pair is named without the underscore; callers use these names as they stand.
        /// </summary>
        public static void RaiseComponentSelectionEvent() { ComponentSelectionEvent?.Invoke(); }
        public static void RaiseCompoentDeletedEvent(object component) { ComponentDeletedEvent?.Invoke(component); }
        public static void Raise_SystmEventsPopupCloseEvent() { SystmEventsPopupCloseEvent?.Invoke(); }
        public static void Raise_TbDoubleClicEvent() { TbDoubleClicEvent?.Invoke(); }
    }
}
