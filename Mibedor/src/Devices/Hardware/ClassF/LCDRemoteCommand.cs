using System;

namespace Mibedor.Devices.Hardware.ClassF
{
	/// <summary>
	/// Enum of Lcd Remote commands
	/// For the Class "F"							
	/// </summary>
	[Serializable]
	public enum LCDRemoteCommand
	{
		/// <summary>
		/// the initialize command, passes in the possible old values of
		/// Columns, Rows, Data, and contrast
		/// </summary>
		Initialize = 0x00,

		/// <summary>
		/// sets the backlight
		/// </summary>
		Power= 0x01,

		/// <summary>
		/// sets the cursor
		/// </summary>
		Cursor= 0x02,

		/// <summary>
		/// sets the cursor position
		/// </summary>
		SetPostion= 0x03,

		/// <summary>
		/// clears the screen
		/// </summary>
		ClearScreen= 0x04,

		/// <summary>
		/// puts a string to the screen
		/// </summary>
		PutString= 0x05
	}
}
