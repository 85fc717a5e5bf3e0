/*
 * Keeps per-section access rights for one device context. SectionOption pairs a SectionCode with a
 * Permission and converts that permission to and from a two-letter text code.
 * ContextPermissionGroup holds an array of these options and treats the numeric value of a
 * SectionCode as its index in the array, so the array must be laid out in SectionCode order.
 */
using System.Management;
using System.Windows.Forms;

namespace Mibedor.ICE.Services
{
    internal struct SectionOption
    {
        /// <summary>
        /// These are the text forms of None, ReadOnly and ReadWrite. Text that matches none of them
        /// reads as None.
        /// </summary>
        const string op1 = "na";
        const string op2 = "ro";
        const string op3 = "rw";

        public SectionCode Section;
        public Permission Permit;
        public SectionOption(SectionCode sCode)
        {
            Section = sCode;
            Permit = Permission.None;
        }
        public string PermissionText
        {
            get
            {
                if (Permit == Permission.ReadOnly) return op2;
                else if (Permit == Permission.ReadWrite) return op3;
                else return op1;
            }
            set
            {
                if (value == op2) Permit = Permission.ReadOnly;
                else if (value == op3) Permit = Permission.ReadWrite;
                else Permit = Permission.None;
            }
        }
        public override string ToString()
        {
            return string.Format("{0}:{1}", Section, Permit);
        }

    }
    internal class ContextPermissionGroup
    {
        public DeviceContext DevContext;
        public SectionOption[] Options;
        /// <summary>
        /// Entries start as default structs, so Section and Permit hold the zero values of their
        /// enums until they are set.
        /// </summary>
        public ContextPermissionGroup(DeviceContext ctx, int length)
        {
            DevContext = ctx;
            Options = new SectionOption[length];
        }

        /// <summary>
        /// The caller's array is kept by reference, so later changes made through either side show
        /// in both.
        /// </summary>
        public ContextPermissionGroup(DeviceContext ctx, SectionOption[] options)
        {
            DevContext = ctx;
            Options = options;
        }
        public Permission this[SectionCode sCode]
        {
            // Index (int)sCode must be less than Options.Length, or an IndexOutOfRangeException is
            // thrown.
            get { return Options[(int)sCode].Permit; }
        }
        /// <summary>
        /// Matches on the enum name of Section and updates only the first match. A name that
        /// matches nothing leaves every entry unchanged.
        /// </summary>
        public void SetOption(string optionName, string optionCode)
        {
            for (int i = 0; i < Options.Length; i++)
                if (Options[i].Section.ToString() == optionName)
                {
                    Options[i].PermissionText = optionCode;
                    return;
                }
        }
        public void SetOption(SectionCode sCode, Permission permit)
        {
            Options[(int)sCode].Permit = permit;
        }
        public void Invalidate()
        {
            // Resets only the permissions and keeps each Section.
            for (int i = 0; i < Options.Length; i++) Options[i].Permit = Permission.None;
        }
    }
}
