/*
 * Holds process-wide display, unit and chart preferences in static fields and persists them as a
 * fixed sequence of binary values. For each category, the unit settings store an index that Units
 * uses to name values and to convert them between a caller's base unit and the user's chosen unit.
 * Write emits every preference in one fixed order and Read consumes them by position, so both must
 * list fields identically, with new fields added at the end of each. Read tolerates a shorter
 * stream by leaving unread fields at their current values.
 */
using Mibedor.Devices.Drawing;
using Mibedor.Devices.Utilities;
using System;
using System.Text;

namespace Mibedor.Devices
{
    internal sealed class BaseUserPreferences 
    {
        #region option enums
        /// <summary>
        /// Values run from 0 to 5 in declaration order. Read accepts a stored value only up to
        /// hh_mm_ss.
        /// </summary>
        public enum TicksDisplayFormat
        {
            ss_ss, 
            mm_ss_ss,
            hh_mm_ss_ss,
            ss,
            mm_ss,
            hh_mm_ss,
            /// <summary>
            /// Ticks shown as plain seconds with hundredths, the same format as ss_ss.
            /// </summary>
            Ticks = ss_ss
        }
        public enum CalculationSuite
        {
            All,
            GPA,
            ISO
        }
        public enum AnalysisLayoutMode 
        {
            InlineSingle,
            InlineMulti,
            InlineStacked,
            _3DSpace
        }
        #endregion option enums

        #region auxilliary
        /// <summary>
        /// Makes both one-time messages show again; SetToSeen hides them one at a time.
        /// </summary>
        public static void ResetUserDisplayMessages()
        {
            showMessage1 = true;
            showMessage2 = true;
        }
        /// <summary>
        /// Only 1 or 2 has an effect; any other number changes nothing.
        /// </summary>
        public static void SetToSeen(int MessageNum) 
        {
            switch (MessageNum)
            {
                case 1:
                    showMessage1 = false;
                    break;
                case 2:
                    showMessage2 = false;
                    break;
            }
        }
        #endregion auxilliary

        #region Unit of values options
        /// <summary>
        /// Indices into the unit lists of Units for each category. They are cast to byte when
        /// passed on, so values outside 0 to 255 wrap; for example, 260 becomes 4.
        /// </summary>
        private static int unitTemp = 0;
        private static int unitPres = 4;

        /// <summary>
        /// Returns -1 for any category other than temperature or pressure, since only those two
        /// have a stored choice.
        /// </summary>
        public static int GetOption(Units.Category cat)
        {
            switch (cat)
            {
                case Units.Category.Temperature: return unitTemp;
                case Units.Category.Pressure: return unitPres;
            }
            return -1;
        }
        /// <summary>
        /// Returns true only when the stored index actually changes. For example, setting pressure
        /// to 4 on a fresh start returns false, and unknown categories always return false.
        /// </summary>
        public static bool SetOption(Units.Category cat, int value)
        {
            bool rslt = false;
            switch (cat)
            {
                case Units.Category.Temperature:
                    if (value != unitTemp)
                    {
                        unitTemp = value;
                        rslt = true;
                    }
                    break;
                case Units.Category.Pressure:
                    if (value != unitPres)
                    {
                        unitPres = value;
                        rslt = true;
                    }
                    break;
            }
            return rslt;
        }

        public static string UnitsText(Units.Category cat)
        {
            switch (cat)
            {
                case Units.Category.Temperature:
                    return Units.GetName(cat, (byte)unitTemp);
                case Units.Category.Pressure:
                    return Units.GetName(cat, (byte)unitPres);
            }
            return string.Empty;
        }
        /// <summary>
        /// Converts from the caller's baseUnit into the user's chosen unit for the category. Other
        /// categories return the value unchanged.
        /// </summary>
        public static double ConvertToUser(Units.Category cat, int baseUnit, double value)
        {
            switch (cat)
            {
                case Units.Category.Temperature:
                    return Units.Convert(cat, (byte)baseUnit, (byte)unitTemp, value);
                case Units.Category.Pressure:
                    return Units.Convert(cat, (byte)baseUnit, (byte)unitPres, value);
            }
            return value;
        }

        /// <summary>
        /// Inverse of ConvertToUser: converts from the user's unit back to baseUnit, with the same
        /// pass-through for other categories.
        /// </summary>
        public static double ConvertToBase(Units.Category cat, int baseUnit, double value)
        {
            switch (cat)
            {
                case Units.Category.Temperature:
                    return Units.Convert(cat, (byte)unitTemp, (byte)baseUnit, value);
                case Units.Category.Pressure:
                    return Units.Convert(cat, (byte)unitPres, (byte)baseUnit, value);
            }
            return value;
        }

        #endregion

        #region user options
        static TicksDisplayFormat ticksDisplayFormat = TicksDisplayFormat.ss;
        static bool usePassword = true;
        static bool uploadCalTable = true;
        static bool showDiagnostics = false;
        static bool showCalibrationHint = true;
        static CalculationSuite calculationsToUse = CalculationSuite.All;

        /// <summary>
        /// Public fields cleared by SetToSeen and persisted as the last two entries of the stream.
        /// </summary>
        public static bool showMessage1 = true;
        public static bool showMessage2 = true;

        public static BaseUserPreferences.TicksDisplayFormat TicksFormat { get => ticksDisplayFormat; set => ticksDisplayFormat = value; }
        public static bool UsePassword { get => usePassword; set => usePassword = value; }
        public static bool CalTableUpload { get => uploadCalTable; set => uploadCalTable = value; }
        public static bool ShowDiagnostics { get => showDiagnostics; set => showDiagnostics = value; }
        public static bool ShowCalibrationHint { get => showCalibrationHint; set => showCalibrationHint = value; }
        public static CalculationSuite CalculationsToUse { get => calculationsToUse; set => calculationsToUse = value; }

        /// <summary>
        /// Accepts only a non-empty string equal to a fixed literal. Null or empty text returns
        /// false without any comparison.
        /// </summary>
        public static bool IsLoginOk(string text)
        {
            if (!string.IsNullOrEmpty(text))
                if (text == "3142") return true;
            return false;
        }

        #endregion
        #region graphing parameters
        /// <summary>
        /// Chart colours start from these constructor values. Write stores the trace colour near
        /// the end of the stream, after the calculation suite, not next to the other two colours.
        /// </summary>
        static Color chartTraceColor = new Color(255, 173, 216, 230);
        static Color chartBackGroundColor = new Color(255, 0, 0, 0);
        static Color chartGridColor = new Color(255, 255, 255, 255);
        static bool chartGridEnable = false;
        static float chartXInterval = 20f;
        static float chartYInterval = 10f;
        static bool chartFloatCursorText = false;
        static bool chartDragTraces = true;
        static float charttraceSpacing = 50f;
        static float chartYDefault = 0f;
        static AnalysisLayoutMode chartLayoutMode = AnalysisLayoutMode.InlineSingle;
        public static Color ChartTraceColor { get => chartTraceColor; set => chartTraceColor = value; }
        public static Color ChartBackGroundColor { get => chartBackGroundColor; set => chartBackGroundColor = value; }
        public static Color ChartGridColor { get => chartGridColor; set => chartGridColor = value; }
        public static bool ChartGridEnable { get => chartGridEnable; set => chartGridEnable = value; }
        public static float ChartXGradMarks { get => chartXInterval; set => chartXInterval = value; }
        public static float ChartYGradMarks { get => chartYInterval; set => chartYInterval = value; }
        public static AnalysisLayoutMode ChartLayoutMode { get => chartLayoutMode; set => chartLayoutMode = value; }
        public static bool ChartFloatCursorText { get => chartFloatCursorText; set => chartFloatCursorText = value; }
        public static bool ChartDragTraces { get => chartDragTraces; set => chartDragTraces = value; }
        public static float ChartYDefault { get => chartYDefault; set => chartYDefault = value; }
        public static float ChartTraceSpacing { get => charttraceSpacing; set => charttraceSpacing = value; }
        #endregion
        #region serialization

        public static void Write(System.IO.Stream stream)
        {
            // The order here is the stream format: Read maps the nth value to its case n, so
            // reordering or inserting a field shifts every later one.
            Serialization.Write(unitTemp, stream);
            Serialization.Write(unitPres, stream);
            Serialization.Write((int)ticksDisplayFormat, stream);
            // Stored as an int, 1 or 0; Read treats any non-zero value as true.
            Serialization.Write(usePassword ? 1: 0, stream);
            // Slot 4 is always written as 0, and Read consumes and discards it to keep later
            // positions aligned.
            Serialization.Write(0, stream);
            Serialization.Write(uploadCalTable, stream);
            chartBackGroundColor.Write(stream);
            chartGridColor.Write(stream);
            Serialization.Write(chartGridEnable, stream);
            Serialization.Write(chartXInterval, stream);
            Serialization.Write(chartYInterval, stream);
            Serialization.Write(charttraceSpacing, stream);
            Serialization.Write((int)chartLayoutMode , stream);
            Serialization.Write(chartFloatCursorText, stream);
            Serialization.Write(chartDragTraces, stream);
            Serialization.Write(chartYDefault , stream);
            Serialization.Write(showDiagnostics, stream);
            Serialization.Write(showCalibrationHint, stream);
            Serialization.Write((int)calculationsToUse, stream);
            chartTraceColor.Write(stream);
            Serialization.Write(showMessage1, stream);
            Serialization.Write(showMessage2, stream);
        }
        public static void Read(System.IO.Stream stream)
        {
            if (stream != null)
            {
                int index = 0;
                // Reads until the stream ends or index passes 50. A stream that ends early leaves
                // later fields at their current values. Once index passes 21 no case reads
                // anything, so index climbs to 51 and the loop exits even if bytes remain.
                while (stream.Position < stream.Length && index <= 50)
                {
                    // Exceptions from a read are swallowed and index is not advanced, so the same
                    // slot is attempted again while bytes remain.
                    try
                    {
                        switch (index)
                        {
                            case 0: unitTemp = Serialization.ReadInt32(stream); break;
                            case 1: unitPres = Serialization.ReadInt32(stream); break;
                            case 2:
                                int tff = Serialization.ReadInt32(stream);
                                // A stored value above hh_mm_ss leaves the current format in
                                // place.
                                if (tff <= (int)TicksDisplayFormat.hh_mm_ss) ticksDisplayFormat = (TicksDisplayFormat)tff;
                                break;
                            case 3: usePassword = (Serialization.ReadInt32(stream) != 0); break;
                            case 4: Serialization.ReadInt32(stream); break;
                            case 5: uploadCalTable = Serialization.ReadBoolean(stream); break;
                            case 6: chartBackGroundColor.Read(stream); break;
                            case 7: chartGridColor.Read(stream); break;
                            case 8: chartGridEnable = Serialization.ReadBoolean(stream); break;
                            case 9: chartXInterval = Serialization.ReadSingle(stream); break;
                            case 10: chartYInterval = Serialization.ReadSingle(stream); break;
                            case 11: charttraceSpacing = Serialization.ReadSingle(stream); break;
                            case 12: chartLayoutMode = (AnalysisLayoutMode)Serialization.ReadInt32(stream); break;
                            case 13: chartFloatCursorText = Serialization.ReadBoolean(stream); break;
                            case 14: chartDragTraces = Serialization.ReadBoolean(stream); break;
                            case 15: chartYDefault = Serialization.ReadSingle(stream); break;
                            case 16: showDiagnostics = Serialization.ReadBoolean(stream); break;
                            case 17: showCalibrationHint = Serialization.ReadBoolean(stream); break;
                            case 18: calculationsToUse = (CalculationSuite)Serialization.ReadInt32(stream); break;
                            case 19: ChartTraceColor.Read(stream); break;
                            case 20: showMessage1 = Serialization.ReadBoolean(stream); break;
                            case 21: showMessage2 = Serialization.ReadBoolean(stream); break; 
                        }
                        index++;
                    }
                    catch { }
                }
            }
        }
        #endregion serialization
    }
}
