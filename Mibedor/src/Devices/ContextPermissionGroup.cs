using System;

namespace Mibedor.Devices {

	#region SectionOption (Structure)
	/// <summary>
	/// Structure containing permission-level data for a (single) Context type.
	/// </summary>
	internal struct SectionOption {
		#region Constants
		/// <summary>
		/// These are the only recognised permission codes. Matching is exact and case-sensitive.
		/// </summary>
		private const String op1	= "na";
		private const String op2	= "ro";
		private const String op3	= "rw";
		#endregion Constants

		#region Member Variables (Public),
		/// <summary>
		/// Record type this option set represents
		/// </summary>
		public SectionCode Section;

		/// <summary>
		/// Whether or not the current cleared Action Level lets you
		/// have/view/edit (or not) this data in the Context
		/// </summary>
		public Permission Permit;
		#endregion Member Variables (Public ),

		#region Public Constructor(s)
		/// <summary>
		/// general constructor
		/// </summary>
		/// <param name="sCode">Record type this group represents</param>
		public SectionOption(SectionCode sCode) 
		{
			this.Section	= sCode;
			// Every section starts with no access until a permission is assigned.
			this.Permit		= Permission.None;
		} //end: .ctor
		#endregion Public Constructor(s),

		#region Public Properties
		public String PermissionText {
			get
			{
				// Any Permit value other than ReadOnly or ReadWrite reads back as "na".
				if ( this.Permit == Permission.ReadOnly )
					return op2;
				else if ( this.Permit == Permission.ReadWrite )
					return op3;
				else
					return op1;
			}
			set
			{
				// An unrecognised code, including null, sets the permission to None rather than
				// keeping the old value.
				if ( value == op2 )
					this.Permit = Permission.ReadOnly;
				else if ( value == op3 )
					this.Permit = Permission.ReadWrite;
				else
					this.Permit = Permission.None;
			} //end: set PermissionText

		} //end: PermissionText
		#endregion Public Properties,

		#region Public Methods
		public override String ToString() 
		{
			return String.Format(	"{0}:{1}",
								this.Section,
								this.Permit);
		} //end: ToString*
		#endregion Public Methods

	} //end: SectionOption
	#endregion SectionOption

	#region ContextPermissionGroup (conclass)
	/// <summary>
	/// class to determine what aspects of a device should be available to the end user
	/// </summary>
	internal class ContextPermissionGroup {

		#region Public Members
		/// <summary>
		/// The device context this set of options applies to
		/// </summary>
		public DeviceContext DevContext;

		/// <summary>
		/// Collection of permission-level indicators for a context in which
		/// the Action Level scenario is applicable.
		/// </summary>
		public SectionOption[] Options;
		#endregion Public Members,

		#region Public Constructor(s)
		public ContextPermissionGroup(DeviceContext ctx, int length) {
			DevContext	= ctx;
			// Options is indexed by (int)SectionCode, so length must cover every code. The array
			// slots start as default structs and are not built by the SectionOption constructor.
			Options		= new SectionOption[length];
		}
		public ContextPermissionGroup(DeviceContext ctx, SectionOption[] options) {
			DevContext	= ctx;
			// The array is stored by reference, so later changes through this group also affect
			// the caller's array.
			Options		= options;
		}
		#endregion Public Constructor(s),

		#region Public Methods
		public Permission this[SectionCode sCode] {
			get {
				// A code at or beyond Options.Length throws IndexOutOfRangeException.
				return Options[(int)sCode].Permit;
			}
		}

		public void SetOption(String optionName, String optionCode) {
			// The match compares against the enum's name text. Only the first matching entry
			// changes, and an unknown name is silently ignored.
			for( int i = 0 ; i < Options.Length ; i++ )
				if ( Options[i].Section.ToString() == optionName )
				{
					// Options[i] is assigned directly so the struct in the array is changed and
					// not a copy of it.
					Options[i].PermissionText = optionCode;
					return;
				}
		} //end: SetOption*
		public void SetOption(SectionCode sCode, Permission permit) {
			Options[(int)sCode].Permit = permit;
		} //end: SetOption*

		/// <summary>
		/// Intended for as-needed invalidation of currently applied
		/// Action Level permission-level settings for this device object.
		/// </summary>
		public void Invalidate() {
			// This resets only the permissions. The section codes stay in place.
			for( int i = 0 ; i < Options.Length ; i++ )
				Options[i].Permit = Permission.None;
		} //end: Invalidate*
		#endregion Public Methods,
	} //end: ContextPermissionGroup
	#endregion ContextPermissionGroup

} //end: Mibedor.Devices*
