/*
 * Writes command packets for a display and LED controller into a MemoryStream supplied by the
 * caller. Each packet starts with the header from _initBuffer: the display OS byte, the write
 * operation code and a packed 32-bit key. SetLED then appends the LED opcode and the LED bit byte.
 * The constants name the controller's opcodes, modes, screen size, fonts, cursor styles and image
 * types.
 */
using System.IO;

using Mibedor.Devices.Utilities;
using Mibedor.Devices.Communications;

namespace Mibedor.Devices.Hardware.ClassE {
  internal
    sealed class LCDCommander {
    const byte I2CDISP_OS = 0xFE;
    const byte SYSTEM_READ = 0x0A;
    const byte SYSTEM_WRITE = 0x09;

    const byte MODE_NORMAL = 0x00,
               MODE_MENU = 0x01,
               MODE_EDIT = 0x02;

    const byte COL_NUM = 128, ROW_NUM = 64;

    const byte LCDCODE_BACKLITE = 0,
               LCDCODE_CURSOR = 1,
               LCDCODE_CURSORPOS = 2,
               LCDCODE_CLRSCR = 3,
               LCDCODE_RECT_CLR = 4,
               LCDCODE_RECT_DRAW = 5,
               LCDCODE_RECT_XOR = 6,
               LCDCODE_RECT_FILL = 7,
               LCDCODE_IMAGE = 8,
               LCDCODE_TEXT_LT = 9,
               LCDCODE_TEXT_RT = 10,
               LCDCODE_TEXT_CT = 11,
               LCDCODE_DIGITS_LG = 12,
               LCDCODE_DIGITS_SM = 13,
               LCDCODE_LED = 14,
               LCDCODE_REVTEXT = 15,
               LCDCODE_INVALID = 16;

    const byte KEY_LED_DAT = 0x5C;
    const byte KEY_LCD_CMD = 0x00;

    const byte MAX_DIGITS = 9;

    const byte FONT_LG_WIDTH = 11, FONT_LG_HEIGHT = 16;
    const byte FONT_SM_WIDTH = 6, FONT_SM_HEIGHT = 10;

    const byte CSRTYPE_NONE = 0, CSRTYPE_LINE_SOLID = 1, CSRTYPE_LINE_BLINK = 2, CSRTYPE_BLOC_SOLID = 3, CSRTYPE_BLOC_BLINK = 4;

    const byte IMGTYPE_EDIT = 0, IMGTYPE_CHECK = 1, IMGTYPE_CANCEL = 2, IMGTYPE_BUTTON = 3,
               IMGTYPE_MLEFT = 4, IMGTYPE_MRIGHT = 5, IMGTYPE_PWROFF = 6, IMGTYPE_PWRON = 7;

    /// <summary>
    /// Packs the code into the top 7 bits and the offset into the low 25 bits. For example, code
    /// 0x5C gives 0xB8000000. Code bits above the seventh are shifted out, and an offset of 2^25 or
    /// more runs into the code bits.
    /// </summary>
    private static uint _createKey(uint sCode, uint offset) {
      uint key = (sCode << 25);
      key |= offset;
      return key;
    }

    private static void _initBuffer(MemoryStream dispBuffer, byte vaCode) {
      // Rewinding reuses the buffer without shrinking it, so a packet ends at the stream's
      // Position, not at its Length.
      dispBuffer.Seek(0, SeekOrigin.Begin);
      Serialization.Write(I2CDISP_OS, dispBuffer);
      Serialization.Write(SYSTEM_WRITE, dispBuffer);
      Serialization.Write(_createKey(vaCode, 0), dispBuffer);
    }

    /// <summary>
    /// Overwrites the start of the caller's buffer. The key uses KEY_LCD_CMD, which is 0, so the
    /// packed key is 0.
    /// </summary>
    public static void SetLED(byte leds, MemoryStream dispBuffer) {
      _initBuffer(dispBuffer, KEY_LCD_CMD);
      Serialization.Write(LCDCODE_LED, dispBuffer);
      Serialization.Write(leds, dispBuffer);
    }
  }
}
