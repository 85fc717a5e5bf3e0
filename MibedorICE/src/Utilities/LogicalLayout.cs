/*
 * Orders a device application's sections for processing, choosing one of two fixed priority tables
 * by the link's device class, and orders timed events. GetTopDownSortedList copies the sections
 * into a new list and sorts it with DeviceSectionCompare. That comparer looks each SectionCode up
 * in the chosen table through Weight, and codes absent from the table get a large fallback weight.
 * TimedEventComparer serves both generic and non-generic sorts through one shared comparison.
 */
using System;
using System.Collections.Generic;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Utilities
{
    internal sealed class LogicalLayout
    {
        /// <summary>
        /// True only when DeviceSection.GetSectionClass maps the code to
        /// SectionClass.Configuration; the sorting below does not use it.
        /// </summary>
        public static bool IsConfiguration(SectionCode ac) { return Mibedor.ICE.Types.Classes.DeviceSection.GetSectionClass(ac) == Mibedor.ICE.Types.SectionClass.Configuration; }
        /// <summary>
        /// The sort runs on a new List built from iApp.ToArray(), so iApp's own element order is
        /// not changed by it.
        /// </summary>
        public static List<IDeviceSection> GetTopDownSortedList(IDeviceApplication iApp)
        {
            List<IDeviceSection> retList = new List<IDeviceSection>(iApp.ToArray());
            // A ClassE link selects table 1 (sort2) and every other device class selects table 0
            // (sort1), so the same sections can come out in different orders.
            retList.Sort(new DeviceSectionCompare(iApp.Link.Class == DeviceClass.ClassE ? 1 : 0));
            return retList;
        }

        private class DeviceSectionCompare : IComparer<IDeviceSection>
        {
            /// <summary>
            /// 0 selects sort1 and any other value selects sort2.
            /// </summary>
            private int table;
            public DeviceSectionCompare(int pTable) { table = pTable; }
            public int Compare(IDeviceSection x, IDeviceSection y)
            {
                // The result is the plain difference of two weights, which range from 0 to 1000,
                // so the subtraction cannot overflow. For example, with table 0, Setup_IOChannels
                // (0) against Setup_Master_Polls (1) gives -1. Equal weights give 0, and List.Sort
                // is not stable, so sections with the same weight may end up in either order.
                if (table == 0) return Weight._findPriority1(x.SectionID) - Weight._findPriority1(y.SectionID);
                else return Weight._findPriority2(x.SectionID) - Weight._findPriority2(y.SectionID);
            }

            private struct Weight
            {
                /// <summary>
                /// A code missing from the table gets this weight, which puts it after every listed
                /// code. For example, Setup_Serial_Port is absent from sort1, so with table 0 it
                /// sorts to the end.
                /// </summary>
                public const int ErrorCode = 1000;
                public int Priority;
                public SectionCode Code;

                public Weight(int wt, SectionCode code) { Code = code; Priority = wt; }
            
                /// <summary>
                /// This is a linear scan that returns the weight of the first entry whose Code
                /// matches, so a code listed twice would take its first weight.
                /// </summary>
                public static int _findPriority1(SectionCode code)
                {
                    for (int i = 0; i < sort1.Length; i++) if (code == sort1[i].Code) return sort1[i].Priority;
                    return ErrorCode;
                }
                /// <summary>
                /// This works the same way as _findPriority1 but reads sort2.
                /// </summary>
                public static int _findPriority2(SectionCode code)
                {
                    for (int i = 0; i < sort2.Length; i++) if (code == sort2[i].Code) return sort2[i].Priority;
                    return ErrorCode;
                }
            }

            /// <summary>
            /// Lower weights come first, and entry order here does not matter, only the numbers.
            /// Several codes share a weight (Setup_Basic and Setup_Application are both 12), and
            /// the weights do not rise with the list. Results_Periodic_Sampling is 21, so it sorts
            /// beside Setup_Archives_User, ahead of Result_UserArchive at 24.
            /// </summary>
            private static Weight[] sort1 = new Weight[] { 
                new Weight(0, SectionCode.Setup_IOChannels),
                new Weight(1, SectionCode.Setup_Master_Polls),
                new Weight(2, SectionCode.Setup_Discrete_Input), 
                new Weight(3, SectionCode.Setup_Analog_Input), 
                new Weight(4, SectionCode.Setup_Frequency_Input), 
                new Weight(5, SectionCode.Setup_Pivot_Table), 
                new Weight(6, SectionCode.Setup_Properties),
                new Weight(7, SectionCode.Setup_Events_System), 
                new Weight(8, SectionCode.Setup_Events_Analysis),
                new Weight(9, SectionCode.Setup_Calibration_Tables), 
                new Weight(10, SectionCode.Archive_Calibration_Tables),
                new Weight(11, SectionCode.Setup_Redistributions),
                new Weight(12, SectionCode.Setup_Basic),
                new Weight(12, SectionCode.Setup_Application),
                new Weight(13, SectionCode.Setup_Streams),
                new Weight(14, SectionCode.Setup_Analyses),
                new Weight(15, SectionCode.Setup_Calculator_Blocks), 
                new Weight(15, SectionCode.Setup_Logic_Diagrams),
                new Weight(16, SectionCode.Setup_Periodic_Sampling),
                new Weight(17, SectionCode.Setup_Alarms),
                new Weight(18, SectionCode.Setup_Analog_Output),
                new Weight(19, SectionCode.Setup_Frequency_Output),
                new Weight(20, SectionCode.Setup_Discrete_Output), 
                new Weight(21, SectionCode.Setup_Archives_User),
                new Weight(22, SectionCode.Setup_Communications),
                new Weight(23, SectionCode.Setup_Display),
                new Weight(24, SectionCode.Result_UserArchive),
                new Weight(29, SectionCode.Results_Core_System),
                new Weight(28, SectionCode.Results_Calculator_Blocks),
                new Weight(29, SectionCode.Results_Stream),
                new Weight(21, SectionCode.Results_Periodic_Sampling),
                new Weight(27, SectionCode.Result_Analysis),
                new Weight(28, SectionCode.Results_Calibration),
                new Weight(29, SectionCode.Result_Alarms),
                new Weight(30, SectionCode.Results_Sim2251),
                new Weight(31, SectionCode.OS_Sample_Data),
                new Weight(32, SectionCode.OS_Diagnostics),
                };

            /// <summary>
            /// This table is used for ClassE links. It groups the input setups at 1 and the output
            /// setups at 2, directly after Setup_IOChannels, and it is the only table that lists
            /// Setup_Serial_Port.
            /// </summary>
            private static Weight[] sort2 = new Weight[] { 
                new Weight(0, SectionCode.Setup_IOChannels),
                new Weight(1, SectionCode.Setup_Discrete_Input), 
                new Weight(1, SectionCode.Setup_Analog_Input), 
                new Weight(1, SectionCode.Setup_Frequency_Input), 
                new Weight(2, SectionCode.Setup_Analog_Output), 
                new Weight(2, SectionCode.Setup_Frequency_Output), 
                new Weight(2, SectionCode.Setup_Discrete_Output), 
                new Weight(3, SectionCode.Setup_Serial_Port), 
                new Weight(4, SectionCode.Setup_Master_Polls), 
                new Weight(5, SectionCode.Setup_Pivot_Table), 
                new Weight(6, SectionCode.Setup_Properties),
                new Weight(7, SectionCode.Setup_Events_System), 
                new Weight(8, SectionCode.Setup_Streams), 
                new Weight(9, SectionCode.Setup_Events_Analysis),
                new Weight(10, SectionCode.Setup_Calibration_Tables), 
                new Weight(10, SectionCode.Archive_Calibration_Tables),
                new Weight(10, SectionCode.Setup_Redistributions),
                new Weight(11, SectionCode.Setup_Analyses),
                new Weight(12, SectionCode.Setup_Basic),
                new Weight(13, SectionCode.Setup_Application),
                new Weight(14, SectionCode.Setup_Calculator_Blocks), 
                new Weight(15, SectionCode.Setup_Logic_Diagrams),
                new Weight(16, SectionCode.Setup_Periodic_Sampling),
                new Weight(17, SectionCode.Setup_Alarms),
                new Weight(18, SectionCode.Setup_Display),
                new Weight(19, SectionCode.Setup_Archives_User),
                new Weight(20, SectionCode.Setup_Communications),
                new Weight(21, SectionCode.Result_UserArchive),
                new Weight(22, SectionCode.Results_Core_System),
                new Weight(23, SectionCode.Results_Calculator_Blocks),
                new Weight(24, SectionCode.Results_Stream),
                new Weight(25, SectionCode.Results_Periodic_Sampling),
                new Weight(26, SectionCode.Result_Analysis),
                new Weight(27, SectionCode.Results_Calibration),
                new Weight(28, SectionCode.Result_Alarms),
                new Weight(29, SectionCode.Results_Sim2251),
                new Weight(30, SectionCode.OS_Sample_Data),
                new Weight(31, SectionCode.OS_Diagnostics)
                };
        }
        /// <summary>
        /// Both Compare overloads delegate to _compare, so typed and untyped sorts order events
        /// identically.
        /// </summary>
        public class TimedEventComparer : IComparer<ITimedEvent>, System.Collections.IComparer
        {
            public int Compare(ITimedEvent x, ITimedEvent y) { return _compare(x, y); }
            
            #region IComparer Members
            /// <summary>
            /// The as casts turn any argument that is not an ITimedEvent into null, so such objects
            /// sort as if they were null, which is last.
            /// </summary>
            public int Compare(object e1, object e2) { return _compare(e1 as ITimedEvent, e2 as ITimedEvent); }
            
            #endregion
            

            /// <summary>
            /// Checks run in a fixed order. A null event goes after a non-null one, and an invalid
            /// event goes after a valid one. After that, earlier Ticks come first and Code breaks
            /// ties. For example, two valid events with equal Ticks and Codes 3 and 5 return -1.
            /// Two invalid events compare equal whatever their Ticks.
            /// </summary>
            private static int _compare(ITimedEvent te1, ITimedEvent te2)
            {
                if (te1 == null && te2 == null) return 0;
                else if (te1 == null && te2 != null) return 1;
                else if (te1 != null && te2 == null) return -1;
                else if (!te1.IsValid && !te2.IsValid) return 0;
                else if (!te1.IsValid && te2.IsValid) return 1;
                else if (te1.IsValid && !te2.IsValid) return -1;
                else if (te1.Ticks < te2.Ticks) return -1;
                else if (te1.Ticks > te2.Ticks) return 1;
                else if (te1.Code < te2.Code) return -1;
                else if (te1.Code > te2.Code) return 1;
                else return 0;
            }

        }
    }
}
