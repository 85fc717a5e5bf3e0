/*
 * Shared constants and small helpers for turning C parameter declarations into generated C# code.
 * Character and token tests classify source text: whitespace, operators, identifier characters,
 * numbers, keywords and declaration qualifiers. A table maps each C parameter struct name to a
 * declared name and two codes. String fragments supply the regions, method signatures and class
 * headers written into output. A few routines handle string I/O, mapping null and empty to each
 * other, and extract text between two markers.
 */
using System;
using System.IO;

namespace Mibedor.ICE.MFC.ObjectParser
{
    sealed class FixedStrings
    {
        /// <summary>
        /// Lines of a block-comment header, one array element per output line.
        /// </summary>
        static internal string[] Copyright = new string[] {
            "/*====================================================================================",
            " * Copyright © 2014 Contoso Devices Inc. All rights reserved.",
            " *====================================================================================",
            " * This code is protected by Canadian, U.S. and international copyright laws and ",
            " * is confidential to Contoso Devices Inc., and may not be used, copied, modified,",
            " * shared or distributed without prior written permission of Contoso Devices Inc.",
            " *====================================================================================*/"};
        #region Table 
        /// <summary>
        /// One table row: a C struct name with its declared variable name and two code names.
        /// </summary>
        public struct Codes
        {
            public string StructName;
            public string DeclaredName;
            public string EmbeddedCode, SectionCode;
            public Codes(String pStructName, String pDeclaredName, String pEmbCode, String pSecCode)
            {
                StructName = pStructName;
                DeclaredName = pDeclaredName;
                EmbeddedCode = pEmbCode;
                SectionCode = pSecCode;
            }
        }

        /// <summary>
        /// Looked up by StructName, and the first match wins. SectionCode values repeat
        /// (Setup_Events_System appears twice), so that column cannot be used to find a row.
        /// </summary>
        public static Codes[] CodeTable = {
            new Codes("XRPARAM_STATE_MONITOR", "ParamStateMonitor", "Device_System_Basics","Setup_Events_System"),
            new Codes("XRPARAM_COMPONENT", "ParamCalibration", "Device_Component_Setup", "Setup_Calibration_Tables"),
            new Codes("XRPARAM_COMPONENT_PIVOT", "ParamPivot", "Device_Pivot_Setup", "Setup_Pivot_Table"),
            new Codes("XRPARAM_TIMED_EVENTS", "ParamTimedEvents", "Device_TimedEvent_Setup", "Setup_Events_Analysis"),
            new Codes("XRPARAM_ANALOG_INPUT", "ParamAnalogIns", "Device_AnalogInput_Setup", "Setup_Analog_Input"),
            new Codes("XRPARAM_ANALOG_OUTPUT", "ParamAnalogOuts", "Device_AnalogOutput_Setup", "Setup_Analog_Output"),
            new Codes("XRPARAM_DISCRETE_INPUT", "ParamDiscreteIns", "Device_DiscreteInput_Setup", "Setup_Discrete_Input"),
            new Codes("XRPARAM_DISCRETE_OUTPUT", "ParamDiscreteOuts", "Device_DiscreteOutput_Setup", "Setup_Discrete_Output"),
            new Codes("XRPARAM_FREQUENCY_INPUT", "ParamFrequencyIns", "Device_FrequencyInput_Setup", "Setup_Frequency_Input"),
            new Codes("XRPARAM_FREQUENCY_OUTPUT", "ParamFrequencyOuts", "Device_FrequencyOutput_Setup", "Setup_Frequency_Output"),           
            new Codes("XRPARAM_SYSTEM_EVENT", "ParamSystemEvents", "Device_Event_Setup", "Setup_Events_System"),
            new Codes("XRPARAM_COMM", "ParamComms", "Device_Comm_Setup", "Setup_Communications"),
            new Codes("XRPARAM_DISPLAY", "ParamDisplays", "Device_Display_Setup", "Setup_Display"),
            new Codes("XRPARAM_ALARM", "ParamAlarms", "Device_Alarm_Setup", "Setup_Alarms"),
            new Codes("XRPARAM_PERIODIC", "ParamPeriodics", "Device_Periodic_Setup", "Setup_Periodic_Sampling"),
            new Codes("XRPARAM_ARCHIVE", "ParamArchives", "Device_Archive_Setup", "Setup_Archives_User"),
            new Codes("XRPARAM_CALCULATION", "ParamCalculators", "Device_Calculator_Setup", "Setup_Calculator_Blocks"),
            new Codes("XRPARAM_STREAM", "ParamStreams", "Device_Stream_Setup", "Setup_Streams"),
            new Codes("XRPARAM_SERIAL_PORT", "ParamSerialPort", "Device_Serial_Ports", "Setup_Serial_Port"),       
            new Codes("XRPARAM_IOMAPPING", "ParamIOMap", "Device_IOMap", "Setup_IOChannels"),
            new Codes("XRPARAM_SERIAL_STREAM", "ParamSerialStreams", "Application_Parameters", "Setup_Master_Polls"),
            new Codes("XRPARAM_POLL", "ParamModbusRegisters", "Device_Modbus_Registers", "Setup_Registers"),
            new Codes("XRPARAM_RECIPE", "ParamRecipes", "Device_Recipe_Setup", "Setup_Recipes")
        };

        /// <summary>
        /// pIndex picks the column: 0 StructName, 1 DeclaredName, 2 EmbeddedCode, 3 SectionCode.
        /// For example, ("XRPARAM_COMM", 3) gives "Setup_Communications". An unknown struct name or
        /// any other index gives null.
        /// </summary>
        static private string _getCodeTableParam(string structName, int pIndex)
        {
            for (int i = 0; i < CodeTable.Length; i++)
            {
                if (structName == CodeTable[i].StructName)
                {
                    switch (pIndex)
                    {
                        case 0:
                            return CodeTable[i].StructName;
                        case 1:
                            return CodeTable[i].DeclaredName;
                        case 2:
                            return CodeTable[i].EmbeddedCode;
                        case 3:
                            return CodeTable[i].SectionCode;
                        default:
                            return null;
                    }
                }
            }
            return null;
        }

        #endregion
         /// <summary>
         /// Only space and tab count, unlike Char.IsWhiteSpace, which also accepts line breaks and
         /// other Unicode spaces.
         /// </summary>
         static internal bool IsWhiteSpace(char c)
        {
            return ((c == ' ') || (c == '\t'));
        }

        static internal bool IsLineOperator(char c)
        {
            for (int i = 0; i < LineOps.Length; i++)
                if (c == LineOps[i])
                    return true;
            return false;
        }
        /// <summary>
        /// Looks only at the first character, so s must be non-empty; "+x" counts as an operator.
        /// </summary>
        static internal bool IsLineOperator(string s)
        {
            for (int i = 0; i < LineOps.Length; i++)
                if (s[0] == LineOps[i])
                     return true;
            return false;
        }
        /// <summary>
        /// Follows the C identifier rule: a letter or underscore at position 0, then letters,
        /// digits or underscores. Char.IsLetter also accepts non-ASCII letters.
        /// </summary>
        static internal bool IsValidCText(char c, int position)
        {
            if (position == 0)
            {
                if ((Char.IsLetter(c)) || (c == '_'))
                    return true;
            }
            else
            {
                if ((Char.IsLetterOrDigit(c)) || (c == '_'))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Exact, case-sensitive match against Keywords; null and empty give false.
        /// </summary>
        static internal bool IsKeyword(String str)
        {
            if (!String.IsNullOrEmpty(str))
            {
                for (int i = 0; i < Keywords.Length; i++)
                    if (str == Keywords[i])
                        return true;
            }
            return false;
        }

        static internal bool IsHexdigit(char c)
        {
            switch (c)
            {
                case '0': case '1': case '2': case '3': case '4': case '5': case '6': case '7': case '8': case '9':
                case 'A': case 'B': case 'C': case 'D': case 'E': case 'F':
                case 'a': case 'b': case 'c': case 'd': case 'e': case 'f':
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Starting char and digit, optionally signed
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        static internal bool IsNumber(String str)
        {
            // Tests run in order and the first one decides. "-5", "+.5", "0x1F" and "12abc" are
            // true (only the first one or two characters are checked). "a+1", "5*2" and " 1" are
            // false.
            if (!String.IsNullOrEmpty(str))
            {
                if (str.IndexOfAny(WhiteSpace) >= 0)
                    return false;
                // Signs are checked before the LineOps test, because '+' and '-' are in LineOps
                // and would otherwise reject every signed number; "-x" falls through and is
                // rejected there.
                if ((str[0].Equals('-')) && ((str.Length > 1) && (Char.IsDigit(str[1]) || (str[1] == '.'))))
                    return true;
                if ((str[0].Equals('+')) && ((str.Length > 1) && (Char.IsDigit(str[1]) || (str[1] == '.'))))
                    return true;
                if (str.IndexOfAny(LineOps) >= 0)
                    return false;
                if (str.StartsWith("0x"))
                    return true;
                if ((Char.IsDigit(str[0])) || (str[0] == '.'))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Byte sizes per type code, with Char counted as 2. Any other code, such as SByte, Int64
        /// or String, returns 0.
        /// </summary>
        static internal int GetSize(System.TypeCode tc)
        {
            switch (tc)
            {
                case TypeCode.Boolean:
                    return 1;
                case TypeCode.Byte:
                    return 1;
                case TypeCode.Char:
                    return 2;
                case TypeCode.Double:
                    return 8;
                case TypeCode.Int16:
                    return 2;
                case TypeCode.Int32:
                    return 4;
                case TypeCode.Single:
                    return 4;
                case TypeCode.UInt16:
                    return 2;
                case TypeCode.UInt32:
                    return 4;
                case TypeCode.UInt64:
                    return 8;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Whole-token match, so "((aligned))" must appear exactly as written to be recognised.
        /// </summary>
        static internal bool IsDefKeyword(string ident)
        {
            for (int i = 0; i < DefKeyWords.Length; i++)
                if (DefKeyWords[i] == ident)
                    return true;
            return false;
        }

        static internal char[] WhiteSpace = new char[] { ' ', '\t' };
        static internal char[] Signage = new char[] { '+', '-' };
        /// <summary>
        /// Shared by IsLineOperator and IsNumber; changing this set changes what both treat as an
        /// operator.
        /// </summary>
        static internal char[] LineOps = new char[] { '(', ')' , '+', '-', '*', '/' };
        static internal char[] LineSplit = new char[] { ',' };
        static internal String[] Keywords = new String[] {"sizeof"};

        static internal string braceOpen = "{";
        static internal string braceClose = "}";
        static internal string semiColon = ";";

        static internal string rgnEnd = "#endregion";
        static internal string rgnOpenLocal = "#region Local constants";
        static internal string rgnOpenValues = "#region Value Types";
        static internal string rgnOpenIDevObj = "#region IDeviceObject Members";

        static internal string methodValidate = "public override void Validate()";
        static internal string methodRead = "public override void Read(System.IO.Stream stream)";
        static internal string methodWrite = "public override void Write(System.IO.Stream stream)";
       
        static internal string recordOpen = "public class Record : ADeviceObject";
        /// <summary>
        /// {0} is a String.Format placeholder for the generated class name.
        /// </summary>
        static internal string classOpen = "protected internal class {0} : ADeviceSection";

        static internal String[] DefKeyWords = new String[] {
            "const",
            "data",
            "__attribute__",
            "((aligned))"
        };
        #region Routines 
        /// <summary>
        /// Pairs with DoStringWrite: null is written as an empty string and an empty string reads
        /// back as null, so both end up null.
        /// </summary>
        public static string DoStringRead(System.IO.BinaryReader stream)
        {
            string s = stream.ReadString();
            return String.IsNullOrEmpty(s) ? null : s;
        }

        public static void DoStringWrite(System.IO.BinaryWriter stream, string str)
        {
            stream.Write(String.IsNullOrEmpty(str) ? string.Empty : str);
        }

        #endregion

        /// <summary>
        /// Uses the first occurrence of each marker; null or empty input gives null.
        /// </summary>
        public static String GetTextBetweenMarkers(String str, Char marker1, char marker2)
        {
            if (!String.IsNullOrEmpty(str))
                return GetTextBetweenIndexes(str, str.IndexOf(marker1), str.IndexOf(marker2));
            else return null;
        }
        
        /// <summary>
        /// Example: "f(a, b)" with indexes 1 and 6 gives sz 5 and Substring(2, 4), which is "a, b".
        /// Adjacent markers such as "()", reversed order or a missing index all give null.
        /// </summary>
        public static String GetTextBetweenIndexes(String str, int indexOf1, int indexOf2)
        {
            if (!String.IsNullOrEmpty(str))
            {
                if ((indexOf1 >= 0) && (indexOf2 >= 0) && (indexOf2 > indexOf1))
                {
                    int sz = indexOf2 - indexOf1;
                    if (sz > 1)
                        return str.Substring(indexOf1 + 1, sz - 1).Trim();
                }
            }
            return null;
        }
    }
}
