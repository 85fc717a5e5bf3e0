/*
 * Names the 10 terminal blocks and 66 terminals of the Rev D I/O board as enums whose values are
 * indices into the board's block and terminal tables. Terminals are numbered in one run from DI_1P
 * = 0 to PWR_LH = 65, kept together by function (digital inputs, analog inputs, serial ports, I2C,
 * stepper, analog outputs, relays, SFO, power). Any table indexed by these values must follow the
 * same order, since inserting or renumbering a member shifts every later index.
 */
namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    /// <summary>
    /// Terminal blocks of the Rev D I/O board, in the order of its block table.
    /// </summary>
    internal enum IOBlocks
    {
        DIGITAL_INPUTS = 0,
        ANALOG_INPUTS = 1,
        SERIAL_CONFIG1 = 2,
        SERIAL_CONFIG4 = 3,
        I2C = 4,
        STEPPER_MOTOR = 5,
        ANALOG_OUTPUTS = 6,
        RELAY_OUTPUTS = 7,
        SFO_OUTPUTS = 8,
        POWERSUPPLY = 9
    }

    /// <summary>
    /// Terminals of the Rev D I/O board, in the order of its terminal table.
    /// </summary>
    internal enum IO
    {
        /// <summary>
        /// Each digital input is a P and N pair on consecutive values: input n takes 2(n-1) and
        /// 2(n-1)+1, so DI_3P = 4 and DI_3N = 5.
        /// </summary>
        DI_1P = 0,
        DI_1N = 1,
        DI_2P = 2,
        DI_2N = 3,
        DI_3P = 4,
        DI_3N = 5,
        DI_4P = 6,
        DI_4N = 7,
        AI_PWR = 8,
        AI_SENP = 9,
        AI_SENN = 10,
        AI_COM = 11,
        AI_P = 12,
        AI_N = 13,
        RS485_1_COM = 14,
        RS485_1_B = 15,
        RS485_1_A = 16,
        RS232_0_COM = 17,
        RS232_0_TX = 18,
        RS232_0_RX = 19,
        RS485_3_COM = 20,
        RS485_3_B = 21,
        RS485_3_A = 22,
        RS485_2_COM = 23,
        RS485_2_B = 24,
        RS485_2_A = 25,
        I2C_COM = 26,
        I2C_SCL = 27,
        I2C_SDA = 28,
        I2C_VCC = 29,
        STP_WHT = 30,
        STP_BLK = 31,
        STP_BLU = 32,
        STP_RED = 33,
        STP_PWR = 34,
        /// <summary>
        /// The analog outputs run from output 2 down to output 1, with N before P, unlike the
        /// digital inputs.
        /// </summary>
        AO_2N = 35,
        AO_2P = 36,
        AO_1N = 37,
        AO_1P = 38,
        /// <summary>
        /// Each relay takes three consecutive values in the order NO, COM, NC, and relay n starts
        /// at 39 + 3(n-1), so RLY_3NO = 45.
        /// </summary>
        RLY_1NO = 39,
        RLY_1COM = 40,
        RLY_1NC = 41,
        RLY_2NO = 42,
        RLY_2COM = 43,
        RLY_2NC = 44,
        RLY_3NO = 45,
        RLY_3COM = 46,
        RLY_3NC = 47,
        RLY_4NO = 48,
        RLY_4COM = 49,
        RLY_4NC = 50,
        SFO_S1_1 = 51,
        SFO_S1_2 = 52,
        SFO_S2_1 = 53,
        SFO_S2_2 = 54,
        SFO_S3_1 = 55,
        SFO_S3_2 = 56,
        SFO_S4_1 = 57,
        SFO_S4_2 = 58,
        SFO_F1_1 = 59,
        SFO_F1_2 = 60,
        PWR_FG = 61,
        PWR_FH = 62,
        PWR_FN = 63,
        PWR_LN = 64,
        PWR_LH = 65
    }
}
