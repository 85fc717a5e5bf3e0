/*
 * Holds the ordering rules for device sections and timed events. GetTopDownSortedList copies an
 * application's sections and sorts them with DeviceSectionCompare. That comparer looks up a fixed
 * weight for each section code in one of two tables, and the device class picks the table.
 * TimedEventComparer puts null and invalid events after real ones, then orders the rest by Ticks
 * and then by Code. It works as both a generic and a non-generic comparer.
 */
using System;
using System.Collections.Generic;

namespace Mibedor.Devices.Utilities
{
    internal sealed class LogicalLayout
    {
        /// <summary>
        /// True only when DeviceSection reports the Configuration class for this code; every other
        /// class gives false.
        /// </summary>
        public static Boolean IsConfiguration(SectionCode ac)
        {
            if (DeviceSection.GetSectionClass(ac) == SectionClass.Configuration)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Sorts a new list built from iApp.ToArray(), so the application's own collection keeps
        /// its order. List.Sort is not stable, so sections with equal weight can come out in either
        /// order. This covers every unlisted code and the ties in the second table.
        /// </summary>
        public static List<IDeviceSection> GetTopDownSortedList(IDeviceApplication iApp)
        {
            List<IDeviceSection> sections = new List<IDeviceSection>(iApp.ToArray());

            // ClassE links use table 1 (sort2); every other device class uses table 0 (sort1).
            sections.Sort(new DeviceSectionCompare(iApp.Link.Class == DeviceClass.ClassE ? 1 : 0));

            return sections;
        }
        
        #region Nested Classes

        /// <summary>
        /// Orders sections only by their table weight; nothing else about the section is compared,
        /// so any two sections with equal weight compare as equal.
        /// </summary>
        class DeviceSectionCompare : IComparer<IDeviceSection>
        {
            /// <summary>
            /// Table 0 gives all 37 listed codes distinct weights from 0 to 36. Setup_Serial_Port
            /// is not in this table, so under it that code gets ErrorCode and sorts after every
            /// listed section.
            /// </summary>
            static Weight[] sort1 = new Weight[] {
                new Weight(00, SectionCode.Setup_IOChannels),
                new Weight(01, SectionCode.Setup_Master_Polls),
                new Weight(02, SectionCode.Setup_Discrete_Input),
                new Weight(03, SectionCode.Setup_Analog_Input),
                new Weight(04, SectionCode.Setup_Frequency_Input),
                new Weight(05, SectionCode.Setup_Pivot_Table),
                new Weight(06, SectionCode.Setup_Properties),
                new Weight(07, SectionCode.Setup_Streams),
                new Weight(08, SectionCode.Setup_Monitored_Events),
                new Weight(09, SectionCode.Setup_Events_Analysis),
                new Weight(10, SectionCode.Setup_Calibration_Tables),
                new Weight(11, SectionCode.Archive_Calibration_Tables),
                new Weight(12, SectionCode.Setup_Redistributions),
                new Weight(13, SectionCode.Setup_Basic),
                new Weight(14, SectionCode.Setup_Application),
                new Weight(15, SectionCode.Setup_Analyses),
                new Weight(16, SectionCode.Setup_Calculator_Blocks),
                new Weight(17, SectionCode.Setup_Logic_Diagrams),
                new Weight(18, SectionCode.Setup_Periodic_Sampling),
                new Weight(19, SectionCode.Setup_Alarms),
                new Weight(20, SectionCode.Setup_Analog_Output),
                new Weight(21, SectionCode.Setup_Frequency_Output),
                new Weight(22, SectionCode.Setup_Discrete_Output),
                new Weight(23, SectionCode.Setup_Archives_User),
                new Weight(24, SectionCode.Setup_Communications),
                new Weight(25, SectionCode.Setup_Display),
                new Weight(26, SectionCode.Result_UserArchive),
                new Weight(27, SectionCode.Results_Core_System),
                new Weight(28, SectionCode.Results_Calculator_Blocks),
                new Weight(29, SectionCode.Results_Stream),
                new Weight(30, SectionCode.Results_Periodic_Sampling),
                new Weight(31, SectionCode.Result_Analysis),
                new Weight(32, SectionCode.Results_Calibration),
                new Weight(33, SectionCode.Result_Alarms),
                new Weight(34, SectionCode.Results_Sim2251),
                new Weight(35, SectionCode.OS_Sample_Data),
                new Weight(36, SectionCode.OS_Diagnostics),
            };
            /// <summary>
            /// Table 1 lets groups share a weight, for example the three input setups at 1 and the
            /// three output setups at 2. It also moves some sections, e.g. Setup_Display is 18 here
            /// and Setup_Archives_User 19, so Display comes first, while table 0 (25 against 23)
            /// puts it after.
            /// </summary>
            static Weight[] sort2 = new Weight[] {
               new Weight(00, SectionCode.Setup_IOChannels),
                new Weight(01, SectionCode.Setup_Discrete_Input),
                new Weight(01, SectionCode.Setup_Analog_Input),
                new Weight(01, SectionCode.Setup_Frequency_Input),
                new Weight(02, SectionCode.Setup_Analog_Output),
                new Weight(02, SectionCode.Setup_Frequency_Output),
                new Weight(02, SectionCode.Setup_Discrete_Output),
                new Weight(03, SectionCode.Setup_Serial_Port),
                new Weight(04, SectionCode.Setup_Master_Polls),
                new Weight(05, SectionCode.Setup_Streams),
                new Weight(06, SectionCode.Setup_Pivot_Table),
                new Weight(06, SectionCode.Setup_Properties),
                new Weight(07, SectionCode.Setup_Monitored_Events),
                new Weight(08, SectionCode.Setup_Events_Analysis),
                new Weight(09, SectionCode.Setup_Calibration_Tables),
                new Weight(09, SectionCode.Archive_Calibration_Tables),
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
                new Weight(31, SectionCode.OS_Diagnostics),
            };

            /// <summary>
            /// Zero selects sort1; any other value selects sort2.
            /// </summary>
            int table;

            public DeviceSectionCompare(int pTable)
            {
                table = pTable;
            }

            #region IComparer Members

            public int Compare(IDeviceSection x, IDeviceSection y)
            {
                // The sign of the weight difference gives the order: negative puts x first.
                // Weights lie between 0 and 1000, so the subtraction cannot overflow. Example in
                // table 0: Setup_Streams (7) against Setup_Properties (6) gives 1, so Properties
                // sorts first.
                if(table == 0)
                    return Weight._findPriority1(x.SectionID) - Weight._findPriority1(y.SectionID);
                else
                    return Weight._findPriority2(x.SectionID) - Weight._findPriority2(y.SectionID);
            }

            #endregion

            #region Nested Classes

            // we need the int because the enumeration doesn't represent 
            // the desired sort sequence.
            struct Weight
            {
                /// <summary>
                /// Larger than any weight in either table, so a code missing from the active table
                /// sorts after all listed codes and ties with other missing codes.
                /// </summary>
                public const int ErrorCode = 1000;
                public int Priority;
                public SectionCode Code;

                public Weight(int wt, SectionCode code)
                {
                    Code = code;
                    Priority = wt;
                }

                /// <summary>
                /// Linear scan that returns the first matching entry's weight; a code listed twice
                /// would only ever get its first weight.
                /// </summary>
                public static int _findPriority1(SectionCode code)
                {
                    for (int i = 0; i < sort1.Length; i++)
                    {
                        if (code == sort1[i].Code)
                            return sort1[i].Priority;
                    }
                    return ErrorCode;
                }

                public static int _findPriority2(SectionCode code)
                {
                    for (int i = 0; i < sort2.Length; i++)
                    {
                        if (code == sort2[i].Code)
                            return sort2[i].Priority;
                    }
                    return ErrorCode;
                }
            }

            #endregion
        }
               
        /// <summary>
        /// Implements both IComparer forms so the same ordering serves generic lists and
        /// non-generic collections such as ArrayList.Sort.
        /// </summary>
        public class TimedEventComparer: IComparer<ITimedEvent>, System.Collections.IComparer
        {
            #region IComparer<ITimedEvent> Members
            public int Compare(ITimedEvent x, ITimedEvent y)
            {
                return _compare(x, y);
            }

            #endregion
            #region IComparer Members

            /// <summary>
            /// The as casts turn any argument that is not an ITimedEvent into null, so such objects
            /// sort with the nulls at the end.
            /// </summary>
            public int Compare(object e1, object e2)
            {
                return _compare(e1 as ITimedEvent, e2 as ITimedEvent);
            }

            #endregion
            #region Helper Methods
            /// <summary>
            /// Order of tests matters: nulls go after non-nulls, then invalid events go after valid
            /// ones, and only two valid events reach the Ticks and Code comparisons. Two nulls, or
            /// two invalid events, compare equal regardless of their other fields.
            /// </summary>
            private static int _compare(ITimedEvent te1, ITimedEvent te2)
            {
                if (te1 == null && te2 == null)
                    return 0;
                else if (te1 == null && te2 != null)
                    return 1;
                else if (te1 != null && te2 == null)
                    return -1;

                if (!te1.IsValid && !te2.IsValid)
                    return 0;
                else if (!te1.IsValid && te2.IsValid)
                    return 1;
                else if (te1.IsValid && !te2.IsValid)
                    return -1;

                // Earlier Ticks first.
                if (te1.Ticks < te2.Ticks)
                    return -1;
                else if (te1.Ticks > te2.Ticks)
                    return 1;

                // Equal Ticks fall back to the lower Code first, so simultaneous events get a
                // fixed order.
                if (te1.Code < te2.Code)
                    return -1;
                else if (te1.Code > te2.Code)
                    return 1;

                return 0;
            }
            #endregion
        }
        #endregion
    }
}
