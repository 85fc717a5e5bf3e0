/*
 * Static event hub: each of the four raise methods synchronously invokes its event's subscribed
 * handlers with the caller's arguments unchanged, or does nothing when none are subscribed.
 */
using System.Threading;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    public static class UpdateTableEventClass
    {
        public delegate void UpdateTbleDelegate(object rptObj);
        public static event UpdateTbleDelegate updateTblEvent;

        public static void RaiseUpdateTblEvent(object rptObj)
        {
            // With no subscribers the event is null, so the raise is a no-op; otherwise every
            // handler runs on the caller's thread before this returns.
            if (updateTblEvent != null)
                updateTblEvent.Invoke(rptObj);
        }

//      ////////////////////  Update Table cell status   /////////////////////
      public delegate void UpdateTbleCtrlsDelegate(object lbl, int col, int row);
        public static event UpdateTbleCtrlsDelegate UpdateTbleCtrlsEvent;

        /// <summary>
        /// col and row are forwarded as given, with no range check.
        /// </summary>
        public static void RaiseUpdateTbleCtrlsEvent(object lbl, int col, int row)
        {
            if (UpdateTbleCtrlsEvent != null)
                UpdateTbleCtrlsEvent.Invoke(lbl, col, row);
        }

        public delegate void FinishTbleCreationDelegate(CancellationToken token);
        public static event FinishTbleCreationDelegate FinishTbleCreationEvent;

        /// <summary>
        /// Handlers receive the token as is; this method never checks or cancels it.
        /// </summary>
        public static void FinishTbleCreation_RaiseEvevnt(CancellationToken token)
        {
            if (FinishTbleCreationEvent != null)
                FinishTbleCreationEvent.Invoke(token);
      }

      public delegate void UpdateAllRecsLoadedDisplayDelegate();
      public static event UpdateAllRecsLoadedDisplayDelegate UpdateAllRecsLoadedDisplayEvent;

      public static void UpdateAllRecsLoadedDisplay_RaiseEvent()
      {
         if (UpdateAllRecsLoadedDisplayEvent != null)
            UpdateAllRecsLoadedDisplayEvent.Invoke();
      }
   }
}
