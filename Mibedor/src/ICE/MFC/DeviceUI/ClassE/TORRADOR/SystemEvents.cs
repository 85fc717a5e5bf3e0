/*
 * Rebuilds the monitored-events list from the event generators of a set of traps, then points each
 * trap at its generator's new position. Finalize collects the distinct valid generators in order
 * of first appearance, then clears and refills the array between BeginAppUpdate and EndAppUpdate.
 * The refill is capped at the array's Length, and a trap whose generator is absent afterwards is
 * reset by _assign_event_index.
 */
using System;
using System.Collections.Generic;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Makes setup eventtraps.
    /// </summary>
    internal sealed class SystemEvents
    {
        /// <summary>
        /// Finalize the system events and link the eventtraps.
        /// </summary>
        /// <remarks>Makes all traps relative to the system eventlist.</remarks>
        /// <param name="iApp"></param>
        /// <param name="eventTraps">Event traps to link to the system events.</param>
        public static void Finalize(IDeviceApplication iApp, List<IDeviceObject> eventTraps)
        {
            var iSEs = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;

            if (iSEs != null)
            {
                var evts = new List<ISystemEvent>();


                // foreach casts each IDeviceObject to IEventTrap, so an element of any other type
                // throws InvalidCastException.
                foreach (IEventTrap e in eventTraps)
                    _addUnique(evts, e.EventFlagGenerator);

                var iArray = iSEs.Array;

                // The finally block keeps BeginAppUpdate and EndAppUpdate paired even when an
                // insert or an index assignment throws.
                iApp.BeginAppUpdate();
                try
                {
                iArray.Clear();

                // Only as many generators as the array's Length are inserted; for example, 12
                // distinct generators and a Length of 10 leave two out, and their traps are reset
                // in the loop below.
                int min = Math.Min(evts.Count, iArray.Length);

                for (int j = 0; j < min; j++)
                    iArray.AddItem(evts[j]);    // insert

                foreach (IEventTrap e in eventTraps)   // update each trap with index
                    _assign_event_index(e, iArray);
                }
                finally
                {
                    iApp.EndAppUpdate();
                }
            }
        }

        /// <summary>
        /// The first entry that Equals the trap's generator gives EventIndex; a null generator or
        /// no match clears the generator and sets EventIndex to 0xFF. A null trap is left
        /// untouched.
        /// </summary>
        private static void _assign_event_index(IEventTrap trap, TDeviceArray<ISystemEvent> list)
        {
            if (trap != null)
            {
                if (trap.EventFlagGenerator != null)
                {
                    for (int i = 0; i < list.Count; ++i)
                        if (trap.EventFlagGenerator.Equals(list[i]))
                        {
                            trap.EventIndex = (byte)i;
                            return;
                        }
                }

                // Not found. reset the trap
                trap.EventFlagGenerator = null;
                trap.EventIndex = 0xFF;
            }
        }

        private static void _addUnique(List<ISystemEvent> list, ISystemEvent iEvt)
        {
            // Null generators and generators classified Invalid are dropped; a duplicate by
            // reference or by Equals is skipped, so the first occurrence keeps its place.
            if (iEvt != null && iEvt.Event != DeviceEvents.edbClassification.Invalid)
            {
                for (int i = 0; i < list.Count; i++)
                    if (list[i] == iEvt
                        || iEvt.Equals(list[i])
                        )
                        return;
                list.Add(iEvt);
            }
        }
    }
}
