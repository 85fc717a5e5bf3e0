/*
 * Static helpers used across device code, each working alone with no shared state besides the
 * MaxSaneValue limit. They cover type-ancestry checks and moving text in and out of fixed char and
 * byte buffers, with control-character truncation and zero padding. They also read zero-terminated
 * strings from streams and replace NaN, infinite and near-maximum values with zero. Others handle
 * linear scaling factors, bit flags, h:m:s text parsing, packing a sensor class and ID into one
 * byte, and min/max/average/population standard deviation over float samples. The rest convert gas
 * concentrations and apply calibration factors.
 */
using System;
using System.IO;
using System.Collections;

namespace Mibedor.Devices.Utilities
{
    internal sealed class Miscellaneous
    {
        /// <summary>
        /// ValidateUInt32 replaces this value and the two above it (the three largest UInt32
        /// values) with zero.
        /// </summary>
        static uint MaxSaneValue = 0xFFFFFFFD;
        /// <summary>
        /// Byte size of a GUID as stored in a device or file image.
        /// </summary>
        internal const int SzGUID = 16;

        // target type is base type
        public static Boolean HasType(Type targetType, object obj)
        {
            // A null object has no type, so it never matches.
            if (obj == null)
                return false;

            return HasType(targetType, obj.GetType());
        }

        /// <summary>
        /// Walks from objectType up the BaseType chain and looks only for an exact match, so a
        /// class matches itself and its ancestors. An interface never matches because interfaces
        /// are not on the BaseType chain. A null objectType gives false.
        /// </summary>
        public static Boolean HasType(Type targetType, Type objectType)
        {
            for (Type type = objectType; type != null; type = type.BaseType)
            {
                if (targetType.Equals(type))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the characters before the first control character, which includes '\0', tab and
        /// newline. Example: {'A','B','\0','C'} gives "AB". A null array or one starting with a
        /// control character gives String.Empty.
        /// </summary>
        public static string ArrayToString(Char[] data)
        {
            int len = 0;
            Char[] result;

            if (data != null)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    if (!char.IsControl(data[i]))
                        ++len;
                    else
                        break;
                }
            }
            if (len < 1)
                return String.Empty;

            result = new Char[len];

            for (int i = 0; i < len; i++)
                result[i] = data[i];

            return new String(result);
        }
        /// <summary>
        /// Each byte becomes the char with the same code (0x41 to 'A', 0xE9 to U+00E9), and the
        /// result is then cut at the first control character. data must not be null.
        /// </summary>
        public static string ArrayToString(Byte[] data)
        {
            Char[] chars = new Char[data.Length];

            for (int i = 0; i < data.Length; i++)
                chars[i] = (Char)data[i];

            return ArrayToString(chars);
        }
        /// <summary>
        /// Copies count bytes starting at offset, so offset + count must stay within data; the copy
        /// is then cut at its first control character.
        /// </summary>
        public static string ArrayToString(Byte[] data, int offset, int count)
        {
            Char[] result = new Char[count];

            for (int i = 0; i < count; i++ )
                result[i] = (char)data[offset++];

            return ArrayToString(result);
        }
        /// <summary>
        /// Reads bytes from the current position up to a zero byte or the end of the stream. The
        /// stream is left just past the terminator.
        /// </summary>
        public static String StreamToString(System.IO.Stream stream)
        {
            // Needs a seekable stream: the first pass counts bytes up to the terminator and the
            // second pass seeks back and rereads them. If the first byte is zero, the first pass
            // has already consumed it, so the stream still ends up past the terminator and
            // String.Empty is returned.
            if (stream != null && stream.Length > 0)
            {
                int count = 0;
                long currPos = stream.Position;
                while (stream.Position < stream.Length && stream.ReadByte() != '\0')
                    count++;
                if (count > 0)
                {
                    stream.Seek(currPos, SeekOrigin.Begin);
                    char[] array = new char[count];
                    for (int i = 0; i < count; i++)
                        array[i] = (char)stream.ReadByte();
                    // The zero byte is consumed here only when the stream did not end first; a
                    // string that runs to the end of the stream has no terminator to skip.
                    if (stream.Position < stream.Length)
                        stream.ReadByte();
                    return new string(array);
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// Copies at most target.Length characters, truncating a longer source, and fills the
        /// remainder with '\0'. Example: target of 4 and "AB" gives A, B, '\0', '\0'. A null or
        /// empty source clears the whole target; a null target is left alone.
        /// </summary>
        public static void StringToArray(Char[] target, string source)
        {
            if (target != null)
            {
                int count = String.IsNullOrEmpty(source) ? 0 : target.Length < source.Length ? target.Length : source.Length;
                for (int i = 0; i < count; i++)
                    target[i] = source[i];
                for (int i = count; i < target.Length; i++)
                    target[i] = '\0'; //pad the excess
            }
        }
        /// <summary>
        /// Same copy-and-pad as the char overload, but each char is cast to Byte, keeping only its
        /// low 8 bits: 'A' becomes 0x41, and a char above U+00FF loses its high byte.
        /// </summary>
        public static void StringToArray(Byte[] target, string source)
        {
            if (target != null)
            {
                int count = String.IsNullOrEmpty(source) ? 0 : target.Length < source.Length ? target.Length : source.Length;
                for (int i = 0; i < count; i++)
                    target[i] = (Byte)source[i];
                for (int i = count; i < target.Length; i++)
                    target[i] = 0; // pad the excess
            }
        }

        /// <summary>
        /// NaN and either infinity become 0; every finite value passes through unchanged, the same
        /// result as ValidateSingle.
        /// </summary>
        public static float Validate(float value)
        {
            if (float.IsNaN(value) || float.IsNegativeInfinity(value) || float.IsPositiveInfinity(value))
                return 0;

            return value;
        }
        
        /// <summary>
        /// Removes items from the end, so the first size items are kept; a size of zero empties the
        /// list.
        /// </summary>
        public static void LimitArraySize(IList list, int size)
        {
            while (list.Count > size)
                list.RemoveAt(list.Count - 1);
        }

        /// <summary>
        /// Slope of the linear map from the input range to the output range. Example: input 4 to 20
        /// and output 0 to 100 give 100 / 16 = 6.25. An empty input range returns 1 instead of
        /// dividing by zero.
        /// </summary>
        public static float CalculateFactor(float inZero, float inSpan, float outZero, float outSpan)
        {
            float inValue = inSpan - inZero;
            float outValue = outSpan - outZero;

            if (inValue != 0)
                return outValue / inValue;
            else
                return 1;
        }

        /// <summary>
        /// Same slope as the float overload; the integer input difference is taken before it is
        /// converted to float.
        /// </summary>
        public static float CalculateFactor(int inZero, int inSpan, float outZero, float outSpan)
        {
            float inValue = inSpan - inZero;
            float outValue = outSpan - outZero;

            if (inValue != 0)
                return outValue / inValue;
            else
                return 1;
        }

        #region Bit Flag Methods
        /// <summary>
        /// Works on a copy of value and hands the result back through b. The mask is truncated to a
        /// byte, so bitIndex 8 to 31 gives a zero mask and leaves the value unchanged.
        /// </summary>
        public static void SetBitState(Boolean state, int bitIndex, Byte value,  out Byte b)
        {
            Byte mask = (Byte)(1 << bitIndex);
            if (state)
                value |= mask;
            else
            {
                // Inverting the single-bit mask keeps every other bit when ANDed. Example: value
                // 0x05, bitIndex 2 gives mask 0x04, inverted 0xFB, result 0x01.
                mask ^= 0xFF;
                value &= mask;
            }
            b = value;
        }

        public static void SetBitState(Boolean state, int bitIndex, UInt32 value, out UInt32 b)
        {
            // C# uses only the low 5 bits of the shift count for a 32-bit value (6 bits in the
            // UInt64 overload), so an index of 32 acts like bit 0 here.
            uint mask = (uint)1 << bitIndex;
            if (state)
                value |= mask;
            else
            {
                mask ^= 0xFFFFFFFF;
                value &= mask;
            }
            b = value;
        }

        public static void SetBitState(Boolean state, int bitIndex, UInt64 value, out UInt64 b)
        {
            UInt64 mask = (UInt64)1 << bitIndex;
            if (state)
                value |= mask;
            else
            {
                mask ^= 0xFFFFFFFFFFFFFFFF;
                value &= mask;
            }
            b = value;
        }

        public static Boolean GetBitState(Byte b, int index)
        {
            // Indexes outside 0 to 7 return false explicitly, because the shift alone would wrap
            // rather than fail.
            if (index > -1 && index < 8)
                return (b & (1 << index)) != 0 ? true : false;
            else
                return false;
        }

        public static Boolean GetBitState(UInt32 flags, int index)
        {
            if (index > -1 && index < 32)
                return ((flags & ((uint)1 << index)) != 0) ? true : false;
            else
                return false;
        }

        public static Boolean GetBitState(UInt64 flags, int index)
        {
            if (index > -1 && index < 64)
            {
                // Moves the wanted bit down to position 0 and tests it there, after the range
                // check has ruled out shift counts that would wrap.
                UInt64 mask = flags >> index;
                return (mask & ((UInt64)1)) != 0 ? true : false;
            }
            else
                return false;
        }
        #endregion Bit Flag Methods

        /// <summary>
        /// Maps a nibble 0 to 15 to its upper-case hex digit; any value above 15 also gives 'F'
        /// through the default case. Example: 0x3C &gt;&gt; 4 = 3 gives '3'.
        /// </summary>
        public static char ByteToAscii(byte code)
        {
            switch (code)
            {
                case 0:
                    return '0';
                case 1:
                    return '1';
                case 2:
                    return '2';
                case 3:
                    return '3';
                case 4:
                    return '4';
                case 5:
                    return '5';
                case 6:
                    return '6';
                case 7:
                    return '7';
                case 8:
                    return '8';
                case 9:
                    return '9';
                case 10:
                    return 'A';
                case 11:
                    return 'B';
                case 12:
                    return 'C';
                case 13:
                    return 'D';
                case 14:
                    return 'E';
                default:
                    return 'F';
            }
        }

        /// <summary>
        /// Sanitizes before clipping, so NaN and infinities become 0 and then are clipped. Example:
        /// min 1, max 5 turns NaN into 1, and positive infinity also becomes 1, not 5.
        /// </summary>
        public static float ClipSingle(float value, float min, float max)
        {
            value = ValidateSingle(value);
            if (value < min)
                return min;
            else if (value > max)
                return max;
            return value;
        }

        #region Validate Methods
        public static float ValidateSingle(float value)
        {
            if (float.IsInfinity(value) || float.IsNaN(value))
                return 0;

            return value;
        }
        public static double ValidateDouble(double value)
        {
            if (double.IsInfinity(value) || double.IsNaN(value))
                return 0;

            return value;
        }
        public static UInt32 ValidateUInt32(UInt32 value)
        {
            // Any value from MaxSaneValue upward becomes 0; smaller values pass unchanged.
            if (value >= MaxSaneValue)
                value = 0;
            return value;
        }
        /// <summary>
        /// Passes every UInt16 through unchanged.
        /// </summary>
        public static UInt16 ValidateUInt16(UInt16 value)
        {
            return value;
        }
        #endregion Validate Methods

        /// <summary>
        /// Reads up to three colon-separated fields from the right: last is seconds (may be
        /// fractional), then minutes, then hours. Any fields further left are ignored, and a field
        /// that fails to parse counts as 0. Parsing uses the current culture's number format.
        /// Example: "1:30:15.5" gives 15.5 + 1800 + 3600 = 5415.5; null or empty text gives 0.
        /// </summary>
        public static float StringToSeconds(string text)
        {
            float secs = 0;
            float mins = 0;
            float hours = 0;

            if (!string.IsNullOrEmpty(text))
            {
                string[] arr = text.Split(':');

                if (arr.Length == 0)
                {
                    if (!Single.TryParse(text, out secs))
                        secs = 0;
                }
                else
                {
                    int iArr = arr.Length - 1;
                    int i = 0;
                    // Walks the fields backwards, so i counts the field's position from the right
                    // and picks its unit.
                    while (iArr >= 0 && i < 3)
                    {
                        switch (i)
                        {
                            case 0: // s.f
                                    if (!Single.TryParse(arr[iArr], out secs))
                                        secs = 0;
                                    break;
                                case 1: // min
                                    if (!Single.TryParse(arr[iArr], out mins))
                                        mins = 0;
                                    break;
                                case 2: // hour
                                    // The hour field may carry text before or after the number:
                                    // the scan finds the last digit, then the run of digits ending
                                    // there. Example: "Day 12" gives iChar 5 and then the start
                                    // index 4, so "12" is parsed. A field with no digit leaves
                                    // hours at 0.
                                    int iChar = arr[iArr].Length - 1;
                                    while (iChar >= 0)
                                    {
                                        if (!Char.IsDigit(arr[iArr][iChar]))
                                            iChar--;
                                        else
                                            break;
                                    }
                                    // A last digit at index 0 means the number is that single
                                    // character.
                                    if (iChar == 0)
                                    {
                                        string str = new String(arr[iArr][0], 1);
                                        if (!Single.TryParse(str, out hours))
                                            hours = 0;
                                    }
                                    else if (iChar > 0)
                                    {
                                        int iNumber = iChar - 1;
                                        while (iNumber > 0)
                                        {
                                            if (!Char.IsDigit(arr[iArr][iNumber]))
                                                break;
                                            iNumber--;
                                        }
                                        // The scan stops at a non-digit or at index 0, and a
                                        // non-digit there is skipped.
                                        if (!Char.IsDigit(arr[iArr][iNumber]))
                                            iNumber++;
                                        string str = arr[iArr].Substring(iNumber, iChar - iNumber + 1);
                                        if (!Single.TryParse(str, out hours))
                                            hours = 0;
                                    }
                                    break;
                            }
                            ++i;
                            --iArr;
                        }
                    }
                    // Combines the fields into seconds: minutes times 60 and hours times 3600.
                    secs += mins * 60;
                    secs += hours * 3600;
                }
            return secs;
        }

        /// <summary>
        /// Packs the class into the high nibble and the low 4 bits of sensorID into the low nibble.
        /// Example: class value 2 and ID 0x13 give 0x20 | 0x03 = 0x23. The byte shift drops any
        /// class bits above the fourth.
        /// </summary>
        public static byte CreateSensorClassAndID(int sensorID, edbSensorClass cls)
        {
            byte sensorClassAndID = (byte)cls;
            sensorClassAndID <<= 4;
            sensorClassAndID |= (byte)(sensorID & 0xF);
            return sensorClassAndID;
        }

        public static int ConvertSensorClassAndIDToSensorID(byte sensorClassAndID)
        {
            return sensorClassAndID & 0xF;
        }

        /// <summary>
        /// Reverses the packing for the class: the high nibble is used only when it is below the
        /// count of edbSensorClass names, otherwise Standard is returned.
        /// </summary>
        public static edbSensorClass ConvertSensorClassAndIDToClass(byte sensorClassAndID)
        {
            byte val = (byte)(sensorClassAndID >> 4);
            edbSensorClass sensorClass = edbSensorClass.Standard;

            if (val < Enum.GetNames(typeof(edbSensorClass)).Length)
                sensorClass = (edbSensorClass)val;

            return sensorClass;
        }

        /// <summary>
        /// Returns the first index holding the smallest value, since only a strictly smaller value
        /// replaces it; the list must hold at least one item.
        /// </summary>
        public static int GetMinIndex(System.Collections.Generic.List<float> values)
        {
            float min = values[0];
            int result = 0;
            for (int i = 1; i < values.Count; i++)
                if (values[i] < min)
                {
                    min = values[i];
                    result = i;
                }
            return result;
        }

        public static int GetMinIndex(float[] values)
        {
            float min = values[0];
            int result = 0;
            for (int i = 1; i < values.Length; i++)
                if (values[i] < min)
                {
                    min = values[i];
                    result = i;
                }
            return result;
        }

        public static int GetMaxIndex(System.Collections.Generic.List<float> values)
        {
            float max = values[0];
            int result = 0;
            for (int i = 1; i < values.Count; i++)
                if (values[i] > max)
                {
                    max = values[i];
                    result = i;
                }
            return result;
        }

        public static int GetMaxIndex(float[] values)
        {
            float max = values[0];
            int result = 0;
            for (int i = 1; i < values.Length; i++)
                if (values[i] > max)
                {
                    max = values[i];
                    result = i;
                }
            return result;
        }

        /// <summary>
        /// Null or empty input returns 0; otherwise the list is copied to an array and handled by
        /// the array overload.
        /// </summary>
        public static double StandardDev(System.Collections.Generic.List<float> values)
        {
            if (values != null && values.Count > 0)
                return StandardDev(values.ToArray());

            return 0;
        }

        /// <summary>
        /// Population standard deviation, dividing by the count rather than count minus 1, in two
        /// passes: the mean first, then the mean squared deviation. Example: {2,4,4,4,5,5,7,9} has
        /// mean 5, squared deviations summing to 32, 32 / 8 = 4, result 2.
        /// </summary>
        public static double StandardDev(float[] values)
        {
            if (values != null && values.Length > 0)
            {
               int count = values.Length;
               double localLength = 1 / (double)count;
               double sum = 0;

               for (int i = 0; i < count; i++)
                   sum += values[i];
               double avg = (sum * localLength);

               sum = 0;
               double diff;
               for (int i = 0; i < count; i++)
               {
                   diff = values[i] - avg;
                   sum += diff * diff;
               }

               return System.Math.Sqrt(sum * localLength);
            }
            return 0;
        }

        /// <summary>
        /// Filled in by CalculateStatistics. The index fields refer to positions in SampleArray as
        /// a whole, not offsets into the start-to-end range.
        /// </summary>
        public class Statistics
        {
            public int StartIndex;
            public int EndIndex;
            public float[] SampleArray;
            public float Minimum;
            public int MinimumIndex;
            public float Maximum;
            public int MaximumIndex;
            public float Average;
            public float StandardDeviation;
        }

        /// <summary>
        /// Returns a new Statistics covering array[start] through array[end], both inclusive.
        /// </summary>
        public static Statistics CreateStatistics(float[] array, int start, int end)
        {
            Statistics stats = new Statistics();
            CalculateStatistics(array, stats, start, end);
            return stats;
        }

        /// <summary>
        /// Covers the whole array; it must hold at least one element because the minimum and
        /// maximum start from array[0].
        /// </summary>
        public static void CalculateStatistics(float[] array, Statistics stats)
        {
            //stats are calculated over valid data (aggregate)
            CalculateStatistics(array, stats, 0, array.Length - 1);
        }

        /// <summary>
        /// SampleArray keeps a reference to the caller's array, so later changes to that array show
        /// through the result.
        /// </summary>
        public static void CalculateStatistics(float[] array, Statistics stats, int start, int end)
        {
            stats.StartIndex = start;
            stats.EndIndex = end;
            stats.SampleArray = array;
            // Minimum and maximum start from the first sample in the range; only strictly smaller
            // or larger values move them, so ties keep the earliest index.
            stats.Minimum = array[start];
            stats.MinimumIndex = start;
            stats.Maximum = array[start];
            stats.MaximumIndex = start;
            // end is inclusive, so start 2 and end 5 cover four samples.
            int count = end - start + 1;
            double localLength = 1 / (double)count;
            double sum = 0;
            float val;

            for (int i = 0; i < count; i++)
            {
                val = array[start + i];
                
                sum += val;

                //track min
                if (val < stats.Minimum)
                {
                    stats.Minimum = val;
                    stats.MinimumIndex = start + i;
                }

                //track max
                if (val > stats.Maximum)
                {
                    stats.Maximum = val;
                    stats.MaximumIndex = start + i;
                }
            }
            // The mean is kept in double for the deviation pass; only the stored copy is cut to
            // float.
            double localAverage = (sum * localLength); //do all calcs low overhead by local avg
            stats.Average = (float)localAverage;

            //track standard deviation
            sum = 0;
            double diff;
            for (int i = 0; i < count; i++)
            {
                diff = array[start + i] - localAverage;
                sum += diff * diff;
            }
            // Population standard deviation over the range, the same formula as StandardDev.
            stats.StandardDeviation = (float)System.Math.Sqrt(sum * localLength);
        }

        public static double StandardDevElim(System.Collections.Generic.List<float> values, int minIndex, int maxIndex)
        {
            if (values != null && values.Count > 0)
                return StandardDevElim(values.ToArray(), minIndex, maxIndex);
            
            return 0;
        }

        /// <summary>
        /// Population standard deviation of every element except the two given indexes. Passing the
        /// results of GetMinIndex and GetMaxIndex drops one extreme on each side. Equal indexes
        /// exclude only one element, and out-of-range indexes exclude none.
        /// </summary>
        public static double StandardDevElim(float[] values, int minIndex, int maxIndex)
        {
            if (values != null && values.Length > 0)
            {
                int localCount = 0;
                double sum = 0;
                for (int i = 0; i < values.Length; i++)
                    if (i != minIndex && i != maxIndex)
                    {
                        ++localCount;
                        sum += values[i];
                    }
                // When every element was excluded, such as two samples with both indexes given,
                // the result is 0.
                if (localCount > 0)
                {
                    double localLength = 1 / (double)localCount;
                    double avg = (sum * localLength);

                    sum = 0;
                    double diff;
                    for (int i = 0; i < values.Length; i++)
                    {
                        if(i != minIndex && i != maxIndex)
                        {
                            diff = values[i] - avg;
                            sum += diff * diff;
                        }
                    }

                    return System.Math.Sqrt(sum * localLength);
                }
            }
            return 0;
        }

        /// <summary>
        /// Scales the list in place so its items sum to normStandard, and returns the sum before
        /// scaling. Example: {1,1,2} with normStandard 100 gives a sum of 4 and a factor of 25, so
        /// the list becomes {25,25,50} and 4 is returned.
        /// </summary>
        public static float Normalize(System.Collections.Generic.List<float> values, float normStandard)
        {
            float sum = 0;
            for (int i = 0; i < values.Count; i++)
                sum += values[i];

            float normFactor = normStandard / sum;

            for (int i = 0; i < values.Count; i++)
                values[i] *= normFactor;

            return sum;
        }

        /// <summary>
        /// Converts a concentration to mole percent. Example: MoleFraction 0.05 becomes 5, and PPM
        /// 10000 becomes 1. IntlBTUPerCF and any unlisted unit return the value unchanged.
        /// </summary>
        public static float CalculateMolePercent(float concentration, edbCalGasEntryUnits units)
        {
            switch (units)
            {
                case edbCalGasEntryUnits.IntlBTUPerCF:
                    break;
                case edbCalGasEntryUnits.MoleFraction:
                    return concentration * 100;
                case edbCalGasEntryUnits.PPM:
                    return concentration * 0.0001f;
                case edbCalGasEntryUnits.PPB:
                    return concentration * 0.0000001f;
                case edbCalGasEntryUnits.LbMMScf:
                    // Example: 10 becomes 10 × 21.4 × 0.0001 = 0.0214.
                    return concentration * 21.4f * 0.0001f;
                default:
                    break;
            }
            return concentration;
        }

        /// <summary>
        /// Applies the linear calibration as raw × Factor + B. Example: raw 100, Factor 4, B 1
        /// gives 401.
        /// </summary>
        public static float CalculateComponentMult(double rawValue, IMoleComponentCalItem iCalItem)
        {
            return (float)(rawValue * iCalItem.Factor + iCalItem.B);
        }

        /// <summary>
        /// Inverse form, raw / Factor + B: with raw 100, Factor 4 and B 1 it gives 26. A zero
        /// Factor returns 0 outright, not B.
        /// </summary>
        public static float CalculateComponentDiv(double rawValue, IMoleComponentCalItem iCalItem)
        {
            if (iCalItem.Factor != 0)
                return (float)(rawValue / iCalItem.Factor + iCalItem.B);
            else
                return 0;
        }
    }
}
