using System;

namespace Mibedor.Devices.Hardware.ClassD
{
	/// <summary>
	/// Enum of Lcd Remote commands
	/// For the Class "D"							
	/// </summary>
	enum LCDRemoteCommand
	{
		/// <summary>
		/// the initialize command, passes in LcdXLength and LcdYLength of instantiating object
		/// </summary>
		Initialize,

		/// <summary>
		/// sets the power
		/// </summary>
		Power,

		/// <summary>
		/// sets the cursor
		/// </summary>
		Cursor,

		/// <summary>
		/// sets the cursor position
		/// </summary>
		SetPostion,

		/// <summary>
		/// clears the screen
		/// </summary>
		ClearScreen,

		/// <summary>
		/// puts a string to the screen
		/// </summary>
		PutString
	}
}
