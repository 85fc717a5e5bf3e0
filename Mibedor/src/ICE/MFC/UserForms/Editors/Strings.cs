namespace Mibedor.ICE.MFC.UserForms.Editors
{
	/// <summary>
	/// Language ids of the editor titles and texts.
	/// </summary>
	internal static class Strings
	{
		internal static class ID
		{
			/// <summary>Discrete inputs page title.</summary>
			internal const int ContentName_FormDIOs_Input = 218;
			/// <summary>Discrete outputs page title.</summary>
			internal const int ContentName_FormDIOs_Output = 219;
			/// <summary>Communications page title.</summary>
			internal const int FormTitle_Comms = 223;
			/// <summary>Pivot table page title.</summary>
			internal const int FormTitle_Pivot = 229;
			/// <summary>The language table's fallback entry, shown for a register bound to nothing.</summary>
			internal const int InProperty_Empty = 244;
		}
	}
}
