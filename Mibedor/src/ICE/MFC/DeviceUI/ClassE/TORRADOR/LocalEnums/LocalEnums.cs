/*
 * Groups the enumerations used by this device UI as nested types of one class, so callers refer to
 * them as LocalEnums.LocalEnums.X. No member has an explicit value, so each member's underlying
 * integer is its position, counted from 0. Reordering or inserting members changes those integers
 * for any code that stores or casts them.
 */
using System;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums
{
    public class LocalEnums
    {
         ///<summary>
	     ///	Pass	Access Level
	     ///	----	------------
	     ///	0		Operator
	     ///	1		Technician
	     ///	2		Factory
	     ///	3		Special
	     /// 4       No Access
	     ///</summary>
        public enum AccessLevel
        {
            Operator,
            Technician,
            Factory,
            Special,
            /// <summary>
            /// The visibility providers switch on these members by name, so a newly added level
            /// falls to their default case and gets false.
            /// </summary>
            NoAccess
            
        }

        public enum ArchiveDataType
        {

            Component,
            CalculationIsoPri,
            CalculationIsoSec,
            CalculationGPA,
            /// <summary>
            /// Invalid has the value 4; the trailing comma is allowed by C# and adds no member.
            /// </summary>
            Invalid,

        }

        public enum ArchivePageType
        {
            Components,
            Calculations_ISOPri,
            Calculations_ISOSec,
            Calculations_GPA,
            OvenDiags,
            AnalysisOnly,
            /// <summary>
            /// The lower-case invalid has the value 6, after the six real page types.
            /// </summary>
            invalid,
            
        }

        public enum PasswordAction
        {
            PasswordEntry,
            PasswordSet,
            PasswordEntryOperator,
            PasswordEntryTech,
            PasswordEntryFactory,
            PasswordEntrySpecial,
            LogIn,
            PasswordAuth,
            OfflinePassEntry
        }

        public enum PasswordConfigAction
        {
            InitialConfig,
            ChangeConfig,
            /// <summary>
            /// Unset has the value 2.
            /// </summary>
            Unset
        }

        public enum PasswordConfiguration
        {
            Passwordless,
            SinglePoint,
            MultiLevel
        }
        
        public enum RunType
        {	
            Single,
            Continuous,
            /// <summary>
            /// This ForceCal is a separate member from forceCalStage.ForceCal; the two are
            /// different types and do not convert to each other without a cast.
            /// </summary>
            ForceCal
        }

        public enum TwentyFourHrClock
        {
            /// <summary>
            /// The DataAnnotations Display attribute supplies the text to show for each member; the
            /// names carry an underscore because identifiers cannot start with a digit. Each
            /// member's value equals its hour, for example _13 is 13 and shows 13:00.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Display(Name = "0:00")]
            _0,
            [System.ComponentModel.DataAnnotations.Display(Name = "1:00")]
            _1,
            [System.ComponentModel.DataAnnotations.Display(Name = "2:00")]
            _2,
            [System.ComponentModel.DataAnnotations.Display(Name = "3:00")]
            _3,
            [System.ComponentModel.DataAnnotations.Display(Name = "4:00")]
            _4,
            [System.ComponentModel.DataAnnotations.Display(Name = "5:00")]
            _5,
            [System.ComponentModel.DataAnnotations.Display(Name = "6:00")]
            _6,
            [System.ComponentModel.DataAnnotations.Display(Name = "7:00")]
            _7,
            [System.ComponentModel.DataAnnotations.Display(Name = "8:00")]
            _8,
            /// <summary>
            /// The member is named _90, yet its position is 9 and its display name is 9:00, so its
            /// value is 9; lookups by name must use _90.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Display(Name = "9:00")]
            _90,
            [System.ComponentModel.DataAnnotations.Display(Name = "10:00")]
            _10,
            [System.ComponentModel.DataAnnotations.Display(Name = "11:00")]
            _11,
            [System.ComponentModel.DataAnnotations.Display(Name = "12:00")]
            _12,
            [System.ComponentModel.DataAnnotations.Display(Name = "13:00")]
            _13,
            [System.ComponentModel.DataAnnotations.Display(Name = "14:00")]
            _14,
            [System.ComponentModel.DataAnnotations.Display(Name = "15:00")]
            _15,
            [System.ComponentModel.DataAnnotations.Display(Name = "16:00")]
            _16,
            [System.ComponentModel.DataAnnotations.Display(Name = "17:00")]
            _17,
            [System.ComponentModel.DataAnnotations.Display(Name = "18:00")]
            _18,
            [System.ComponentModel.DataAnnotations.Display(Name = "19:00")]
            _19,
            [System.ComponentModel.DataAnnotations.Display(Name = "20:00")]
            _20,
            [System.ComponentModel.DataAnnotations.Display(Name = "21:00")]
            _21,
            [System.ComponentModel.DataAnnotations.Display(Name = "22:00")]
            _22,
            [System.ComponentModel.DataAnnotations.Display(Name = "23:00")]
            _23
        }

        public enum VariableOptionsMode
        {
            All,
            Calc_Norm,
            NormOnly,
            Calc_Nrm_VolWght
        }

        public enum calPopupRunOptions
        {
            Normal,
            Forced,
            /// <summary>
            /// Cancel has the value 2, after Normal (0) and Forced (1).
            /// </summary>
            Cancel
        }

        public enum forceCalStage
        {
            /// <summary>
            /// Values run from WaitingForCal = 0 to Finished = 3, in the order listed.
            /// </summary>
            WaitingForCal,
            RunningCal,
            ForceCal,
            Finished
        }
    }
}
