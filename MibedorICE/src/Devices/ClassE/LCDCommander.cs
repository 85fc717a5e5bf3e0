/*
 * Builds display command messages into a MemoryStream that the caller supplies. _initBuffer writes
 * a fixed header of the OS-access byte, the host-to-display write byte and a key made by
 * _createKey. SetLED then appends the LED command code and the LED bits, so any command must start
 * with _initBuffer before its own bytes.
 */
using System.IO;

using Mibedor.ICE.Devices.ClassE.PreservedValues;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassE
{
	internal sealed class LCDCommander
	{
		// I2C LCD COMMANDS
		private const byte I2CDISP_OS = 0xFE;      // OS Only access
		private const byte SYSTEM_READ = 0x0A;     // LCD to Host
		private const byte SYSTEM_WRITE = 0x09;     // Host to LCD
		private const byte MODE_NORMAL = 0x00;
		private const byte MODE_MENU = 0x01;
		private const byte MODE_EDIT = 0x02;
		private const byte COL_NUM = 128;     // number of columns
		private const byte ROW_NUM = 64;

		// LCDCodes used in instruction.LCDCode
		private const byte LCDCODE_BACKLITE = 0x00;
		private const byte LCDCODE_CURSOR = 0x01;
		private const byte LCDCODE_CURSORPOS = 0x02;
		private const byte LCDCODE_CLRSCR = 0x03;
		private const byte LCDCODE_RECT_CLR = 0x04;
		private const byte LCDCODE_RECT_DRAW = 0x05;
		private const byte LCDCODE_RECT_XOR = 0x06;
		private const byte LCDCODE_RECT_FILL = 0x07;
		private const byte LCDCODE_IMAGE = 0x08;
		private const byte LCDCODE_TEXT_LT = 0x09;
		private const byte LCDCODE_TEXT_RT = 0x0A;
		private const byte LCDCODE_TEXT_CT = 0x0B;
		private const byte LCDCODE_DIGITS_LG = 0x0C;
		private const byte LCDCODE_DIGITS_SM = 0x0D;
		private const byte LCDCODE_LED = 0x0E;
		private const byte LCDCODE_REVTEXT = 0x0F;
		private const byte LCDCODE_INVALID = 0x10;

		// Access codes per channel
		private const byte KEY_LED_DAT = 0x5C;
		private const byte KEY_LCD_CMD = 0x00;

		// All fonts
		private const byte MAX_DIGITS = 9;
		private const byte FONT_LG_WIDTH = 11;
		private const byte FONT_LG_HEIGHT = 16;
		private const byte FONT_SM_WIDTH = 6;
		private const byte FONT_SM_HEIGHT = 10;

		// CURSOR TYPES
		private const byte CSRTYPE_NONE = 0x00;
		private const byte CSRTYPE_LINE_SOLID = 0x01;
		private const byte CSRTYPE_LINE_BLINK = 0x02;
		private const byte CSRTYPE_BLOC_SOLID = 0x03;
		private const byte CSRTYPE_BLOC_BLINK = 0x04;

		// EDIT IMAGES
		private const byte IMGTYPE_EDIT = 0x00;
		private const byte IMGTYPE_CHECK = 0x01;
		private const byte IMGTYPE_CANCEL = 0x02;
		private const byte IMGTYPE_BUTTON = 0x03;
		private const byte IMGTYPE_MLEFT = 0x04;
		private const byte IMGTYPE_MRIGHT = 0x05;
		private const byte IMGTYPE_PWROFF = 0x06;
		private const byte IMGTYPE_PWRON = 0x07;

		/// <summary>
		/// Puts the code in bits 25 and up and ORs the offset into the low bits; e.g. code 0x5C
		/// with offset 0 gives 0xB8000000. Only 7 code bits fit, and the offset must stay below
		/// 2^25 or it mixes into the code bits.
		/// </summary>
		private static uint _createKey(uint sCode, uint offset)
		{
			uint key;

			key = sCode << 25;
			key |= offset;
			return key;
		}

		private static void _initBuffer(MemoryStream dispBuffer, byte vaCode)
		{
			// Seeking to 0 does not shorten the stream, so bytes from an earlier, longer command
			// stay past the new end unless the caller truncates.
			dispBuffer.Seek(0, SeekOrigin.Begin);
			// Header order: the OS-access byte, the host-to-display write byte, then the key for
			// vaCode at offset 0.
			Serialization.Write(I2CDISP_OS, dispBuffer);
			Serialization.Write(SYSTEM_WRITE, dispBuffer);
			Serialization.Write(_createKey(vaCode, 0), dispBuffer);
		}

		public static void SetLED(byte leds, MemoryStream dispBuffer)
		{
			// KEY_LCD_CMD is 0, so the key written in the header is 0.
			_initBuffer(dispBuffer, KEY_LCD_CMD);
			// After the header come the LED command code and the caller's LED byte, written whole
			// with no masking.
			Serialization.Write(LCDCODE_LED, dispBuffer);
			Serialization.Write(leds, dispBuffer);
		}
	}
}
