using System;

namespace Mibedor.Devices.Hardware.ClassE
{
	/// <summary>
	/// Enum of Lcd Remote commands
	/// For the Class "E"							
	/// </summary>
	public enum LCDRemoteCommand
	{
		/// <summary>
		/// the initialize command, passes in the possible old values of
		/// Columns, Rows, Data, and contrast
		/// </summary>
		Initialize	,

		/// <summary>
		/// sets the backlight
		/// </summary>
		Power		,

		/// <summary>
		/// sets the cursor
		/// </summary>
		Cursor		,

		/// <summary>
		/// sets the cursor position
		/// </summary>
		SetPostion	,

		/// <summary>
		/// clears the screen
		/// </summary>
		ClearScreen	,

		/// <summary>
		/// puts a string to the screen
		/// </summary>
		PutString	
	}
}
