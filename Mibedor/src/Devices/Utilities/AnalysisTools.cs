/*
 * Filters integer sample traces and derives peak figures from them. ProcessSignalData walks the
 * samples in order while consuming a time-ordered event list, so the code of the latest filter
 * event at or before each sample picks the window of the boxcar or pyramid kernel. EventTracker
 * keeps the same kind of running state (gain, width, filter code, summation) for one channel
 * across calls. CalculateTCDData takes a peak's area or height, removes a straight baseline from
 * it and passes the result on to Miscellaneous.CalculateComponentDiv. The remaining helpers work
 * on static scratch buffers (sWin, sBuf, packed, pBuf15, pBuf60) that each call overwrites, feed a
 * three-term least-squares fit whose elimination steps come from fixed tables or from GetIdentity,
 * or run an in-place radix-2 transform to zero high bins.
 */
using System;
using System.Collections.Generic;

using Mibedor.Devices.Utilities;


namespace Mibedor.Devices.Utilities
{
    /// <summary>
    /// Static utility that performs signal analysis.
    /// </summary>
    internal sealed class AnalysisTools
    {
        /// <summary>
        /// Window length for sWin and sBuf. sBufLSL is its base-2 log (1 &lt;&lt; 4 = 16), and
        /// GetAverage divides by shifting with sBufLSL, so the two constants must change together.
        /// GetGainCode also returns this value for code 63.
        /// </summary>
        private const int sBufSz = 16;
        private const int sBufLSL = 4;

        /// <summary>
        /// Shared scratch window that _test1 refills on every call; its length, not a parameter,
        /// sets how many samples _test1 reads.
        /// </summary>
        private static int[] sWin = new int[sBufSz];

        #region Disconnect processing
        /// <summary>
        /// Reads the 16 samples ending at sIndex, newest first into sWin[0], walking backward with
        /// out-of-range positions clamped to the list ends. It returns the window average plus the
        /// newest sample's offset from that average, multiplied by the absolute sum of all offsets.
        /// </summary>
        private static int _test1(int sIndex, List<int> samples)
        {
            int result = 0;

            int total = 0;
            int min = int.MaxValue, max = int.MinValue, subValue;
            for (int i = 0; i < sWin.Length; i++)
            {
                int val = _getSampleAtIndex(sIndex--, samples);
                total += val;
                if (val < min)
                    min = val;
                if (val > max)
                    max = val;
                sWin[i] = val;
            }

            int avg = total / sWin.Length;

            int minMaxMagnitude = 0;
            for (int i = 0; i < sWin.Length; i++)
                minMaxMagnitude += sWin[i] - avg;
            // Because avg was truncated by integer division, this absolute sum is only the
            // remainder of that division, so it lies between 0 and 15.
            minMaxMagnitude = Math.Abs(minMaxMagnitude);
            subValue = sWin[0] - avg;
            // Example: a window of 16, 15, ..., 1 totals 136, so avg is 8, the offsets sum to 8
            // and sWin[0] - avg is 8, giving 8 + 8 * 8 = 72.
            result = (avg + (subValue * minMaxMagnitude));
            return result;

        }
        /// <summary>
        /// Clamped read: an index below 0 returns the first item and an index at or past Count
        /// returns the last, so a backward walk past the start keeps repeating list[0]. An empty
        /// list throws.
        /// </summary>
        private static int _getSampleAtIndex(int index, List<int> list)
        {
            return index < 0 ? list[0] : index >= list.Count ? list[list.Count - 1] : list[index];
        }
        #endregion

        #region msr
        /// <summary>
        /// Produces one filtered value per sample. Each event whose Ticks is at or before the
        /// current sample is applied once, and the scan stops at the first later event, so events
        /// must be in ascending Ticks order. The filter code starts at 0, which both kernels pass
        /// through unfiltered, and keeps the last filter event's value until another replaces it. A
        /// null event list leaves code 0 for every sample. In this overload, events from any sensor
        /// count.
        /// </summary>
        public static int [] ProcessSignalData(bool isBoxcar, IListBasic<int> samples, List<ITimedEvent> events)
        {
            int [] result = new int[samples.Length];
            int filterCode = 0, eIndex = 0;
            int eventCount = events != null ? events.Count : 0;
            
            for (int sIndex = 0; sIndex < result.Length; sIndex++)
            {
                // eIndex is never reset, so each event is visited at most once across the whole
                // trace, and the scan stays linear in samples plus events.
                while (eIndex < eventCount)
                {
                    ITimedEvent ev = events[eIndex];
                    if (sIndex >= ev.Ticks)
                    {
                        // Non-filter codes are consumed without effect. Example: a code-41 event
                        // at tick 100 makes sample 100 and every later one use filter 3, until
                        // another filter event arrives.
                        if (IsFilterCode(ev.Code))
                            filterCode = GetFilterCode(ev.Code);
                        eIndex++;
                    }
                    else
                        break;
                }

                // The kernel is chosen once per call by isBoxcar, not per event.
                if(isBoxcar)
                    result[sIndex] = GetSampleValueBoxcar(filterCode, sIndex, samples);
                else
                    result[sIndex] = GetSampleValuePyramid(filterCode, sIndex, samples);
            }

            return result;
        }
        /// <summary>
        /// Same walk as the list overload, but it reads events from the table and applies a filter
        /// event only for the trace's own channel.
        /// </summary>
        public static int[] ProcessSignalData(bool isBoxcar, ChartRecorder.AnalysisCycle.ISampleTrace samples, ITimedEventTable events)
        {
            int[] result = new int[samples.Length];
            int filterCode = 0, eIndex = 0;
            int eventCount = events != null ? events.Events.Count : 0;

            for (int sIndex = 0; sIndex < result.Length; sIndex++)
            {
                while (eIndex < eventCount)
                {
                    ITimedEvent ev = events.Events[eIndex];
                    if (sIndex >= ev.Ticks)
                    {
                        // Filter events for other channels still advance eIndex below, so they are
                        // skipped for good rather than held back.
                        if (IsFilterCode(ev.Code))
                            if (samples.ChannelIndex == ev.SensorIndex)
                                filterCode = GetFilterCode(ev.Code);
                        eIndex++;
                    }
                    else
                        break;
                }

                if (isBoxcar)
                    result[sIndex] = GetSampleValueBoxcar(filterCode, sIndex, samples);
                else
                    result[sIndex] = GetSampleValuePyramid(filterCode, sIndex, samples);
            }

            return result;
        }
        /// <summary>
        /// Incremental per-channel view of an event list. It remembers how far it has read and the
        /// settings the applied events left behind, so a caller stepping through samples can read
        /// the current gain, width, filter and summation state without rescanning. It reads from
        /// the list when built with one, otherwise from the table.
        /// </summary>
        public class EventTracker
        {
            /// <summary>
            /// Position of the next unread event. It only grows, so Next must be called with
            /// non-decreasing sample indexes; an index lower than an earlier one changes nothing.
            /// </summary>
            private int evIndex = 0;
            private int channelIndex = 0;
            private List<ITimedEvent> events = null;
            private ITimedEventTable table = null;

            /// <summary>
            /// Most recent event for this channel that reached update, whatever its code, including
            /// codes that change no other field. It stays null until such an event arrives.
            /// </summary>
            public ITimedEvent LastEvent;
            public float ScreenGain = 1f;
            public byte FilterCode = 0;
            public bool Summation = false;
            /// <summary>
            /// These are the starting values until an event for this channel sets them; no event
            /// code sets Width to 4.
            /// </summary>
            public int Width = 4;

            /// <summary>
            /// Applies every event with Ticks at or before startAt straight away, so the fields
            /// already reflect the state at startAt when construction returns.
            /// </summary>
            public EventTracker(List<ITimedEvent> pEvents, int pChannelIndex, int startAt)
            {
                events = pEvents;
                channelIndex = pChannelIndex;
                Next(startAt);
            }
            public EventTracker(ITimedEventTable pEvents, int pChannelIndex, int startAt)
            {
                table = pEvents;
                channelIndex = pChannelIndex;
                Next(startAt);
            }

            /// <summary>
            /// Applies, in list order, every unread event with Ticks at or before sIndex.
            /// </summary>
            public void Next(int sIndex)
            {
                if (events != null)
                    update(this, sIndex, events);
                else
                    update(this, sIndex, table);
            }
            private static void update(EventTracker value, int sIndex, List<ITimedEvent> list)
            {
                // Stops at the first event later than sIndex and leaves evIndex on it for the next
                // call. Like ProcessSignalData, this relies on ascending Ticks.
                while (value.evIndex < list.Count)
                {
                    ITimedEvent ev = list[value.evIndex];
                    if (sIndex >= ev.Ticks)
                    {
                        update(value, ev);
                        value.evIndex++;
                    }
                    else
                        return;
                }
            }
            private static void update(EventTracker value, int sIndex, ITimedEventTable list)
            {
                while (value.evIndex < list.Events.Count)
                {
                    ITimedEvent ev = list.Events[value.evIndex];
                    if (sIndex >= ev.Ticks)
                    {
                        update(value, ev);
                        value.evIndex++;
                    }
                    else
                        return;
                }
            }
            /// <summary>
            /// Applies one event's code to the tracker. Events for other channels are consumed by
            /// the callers but leave every field unchanged, LastEvent included.
            /// </summary>
            private static void update(EventTracker value, ITimedEvent evt)
            {
                if (evt.SensorIndex == value.channelIndex)
                {
                    value.LastEvent = evt;
                    switch (evt.Code)
                    {
                        // Codes 224 to 231 set ScreenGain to 1, 2, 5, 10, 20, 30, 40 and 50 in
                        // turn.
                        case 224:
                            value.ScreenGain = 1f;
                            break;
                        case 225:
                            value.ScreenGain = 2f;
                            break;
                        case 226:
                            value.ScreenGain = 5f;
                            break;
                        case 227:
                            value.ScreenGain = 10f;
                            break;
                        case 228:
                            value.ScreenGain = 20f;
                            break;
                        case 229:
                            value.ScreenGain = 30f;
                            break;
                        case 230:
                            value.ScreenGain = 40f;
                            break;
                        case 231:
                            value.ScreenGain = 50f;
                            break;
                        // Codes 47 to 63 set Width to the same lengths that
                        // GetGainLength(GetGainCode(code)) yields; for example, code 55 gives gain
                        // index 8 and length 45.
                        case 47:
                            value.Width = 1;
                            break;
                        case 48:
                            value.Width = 3;
                            break;
                        case 49:
                            value.Width = 5;
                            break;
                        case 50:
                            value.Width = 7;
                            break;
                        case 51:
                            value.Width = 11;
                            break;
                        case 52:
                            value.Width = 15;
                            break;
                        case 53:
                            value.Width = 23;
                            break;
                        case 54:
                            value.Width = 31;
                            break;
                        case 55:
                            value.Width = 45;
                            break;
                        case 56:
                            value.Width = 61;
                            break;
                        case 57:
                            value.Width = 75;
                            break;
                        case 58:
                            value.Width = 91;
                            break;
                        case 59:
                            value.Width = 105;
                            break;
                        case 60:
                            value.Width = 225;
                            break;
                        case 61:
                            value.Width = 300;
                            break;
                        case 62:
                            value.Width = 420;
                            break;
                        case 63:
                            value.Width = 555;
                            break;
                        // Codes 36 and 38 to 45 set the same filter numbers that
                        // GetFilterCode(byte) returns for them.
                        case 38:
                            value.FilterCode = 0;
                            break;
                        case 39:
                            value.FilterCode = 1;
                            break;
                        case 40:
                            value.FilterCode = 2;
                            break;
                        case 41:
                            value.FilterCode = 3;
                            break;
                        case 42:
                            value.FilterCode = 4;
                            break;
                        case 43:
                            value.FilterCode = 5;
                            break;
                        case 44:
                            value.FilterCode = 6;
                            break;
                        case 45:
                            value.FilterCode = 7;
                            break;
                        case 36:
                            value.FilterCode = 8;
                            break;
                        // Code 30 clears the Summation flag and code 31 sets it.
                        case 30:
                            value.Summation = false;
                            break;
                        case 31:
                            value.Summation = true;
                            break;
                        // These codes, and any code not listed, change nothing beyond LastEvent,
                        // which was already set above.
                        case 32:
                            break;
                        case 33:
                            break;
                        case 34:
                            break;
                        case 35:
                            break;
                        case 37:
                            break;
                        case 46:
                            break;
                    }
                }
            }
        }
        #endregion

        #region Specialized TCD data processing functions
        /// <summary>
        /// True for exactly the nine codes that GetFilterCode(byte) maps explicitly. Callers test
        /// this first because GetFilterCode returns 3 for any other code.
        /// </summary>
        public static bool IsFilterCode(byte code)
        {
            switch (code)
            {
                case 36:
                case 38:
                case 39:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                    return true;
            }

            return false;
        }
        /// <summary>
        /// True for 47 through 63 inclusive, the 17 codes GetGainCode maps; any other code would
        /// get GetGainCode's default of 2.
        /// </summary>
        public static bool IsGainCode(byte code)
        {
            if (code >= 47 && code <= 63)
                return true;

            return false;
        }
        /// <summary>
        /// Rescans the events from the start on every call and returns the last filter code for
        /// channelIndex with Ticks at or before sampleIndex. If none qualifies, the passed-in
        /// filterCode comes back unchanged. Example: channel-0 events with code 40 at tick 10 and
        /// code 43 at tick 50 give 2 for sampleIndex 30 and 5 for sampleIndex 60.
        /// </summary>
        public static byte GetFilterCode(List<ITimedEvent> events, int channelIndex, int sampleIndex, byte filterCode)
        {
            for (int i = 0; i < events.Count; i++)
            {
                // Assumes ascending Ticks: the scan ends at the first later event, so anything
                // after it is never seen.
                if (events[i].Ticks > sampleIndex)
                    break;
                if (events[i].SensorIndex == channelIndex && AnalysisTools.IsFilterCode(events[i].Code))
                    filterCode = AnalysisTools.GetFilterCode(events[i].Code);
            }
            
            return filterCode;
        }
        /// <summary>
        /// Maps codes 38 to 45 onto 0 to 7 and code 36 onto 8; any other code yields 3.
        /// </summary>
        public static byte GetFilterCode(byte code)
        {
            switch (code)
            {
                case 38: return 0;
                case 39: return 1;
                case 40: return 2;
                case 41: return 3;
                case 42: return 4;
                case 43: return 5;
                case 44: return 6;
                case 45: return 7;
                case 36: return 8;
                default: return 3;
            }
        }
        /// <summary>
        /// Maps 47 to 63 onto 0 to 16 in order, which are the indexes GetGainLength accepts; any
        /// other code yields 2.
        /// </summary>
        public static byte GetGainCode(byte code)
        {
            switch (code)
            {
                case 47: return 0;
	            case 48: return 1;
	            case 49: return 2;
	            case 50: return 3;
	            case 51: return 4;
	            case 52: return 5;
	            case 53: return 6;
	            case 54: return 7;
	            case 55: return 8;
	            case 56: return 9;
	            case 57: return 10;
	            case 58: return 11;
	            case 59: return 12;
	            case 60: return 13;
	            case 61: return 14;
	            case 62: return 15;
	            // sBufSz is 16, which continues the sequence.
	            case 63: return sBufSz;
                default: return 2;
            }
        }
        /// <summary>
        /// Converts a gain index 0 to 16 from GetGainCode into a length, rising from 1 to 555; any
        /// other index yields 8.
        /// </summary>
        public static int GetGainLength(byte code)
        {
            switch (code)
            {
                case 0: return 1;
	            case 1: return 3;
	            case 2: return 5;
	            case 3: return 7;
	            case 4: return 11;
	            case 5: return 15;
	            case 6: return 23;
	            case 7: return 31;
	            case 8: return 45;
	            case 9: return 61;
	            case 10: return 75;
	            case 11: return 91;
	            case 12: return 105;
	            case 13: return 225;
	            case 14: return 300;
	            case 15: return 420;
	            case 16: return 555;
                default: return 8;
            }
        }

        /// <summary>
        /// Returns the largest of range samples, reading backward from index. Positions before the
        /// start repeat the first sample and positions past the end repeat the last. A range of 1
        /// or less returns the single sample at index.
        /// </summary>
        private static int GetMaxSampleVale(List<int> sData, int index, int range)
        {
            int max, val = (int)GetSampleValue(sData, index--);
            for (int i = 0; i < (range - 1); i++)
            {
                max = (int)GetSampleValue(sData, index--);
                if (max > val)
                    val = max;
            }

            return val;
        }
        /// <summary>
        /// Mirror of GetMaxSampleVale that returns the smallest value; the local named max holds
        /// each candidate.
        /// </summary>
        private static int GetMinSampleVale(List<int> sData, int index, int range)
        {
            int max, val = (int)GetSampleValue(sData, index--);
            for (int i = 0; i < (range-1); i++)
            {
                max = (int)GetSampleValue(sData, index--);
                if (max < val)
                    val = max;
            }

            return val;
        }

        /// <summary>
        /// Smallest of up to 16 samples ending at index. It stops at the list start instead of
        /// clamping, so near the start fewer samples are compared. index itself is read unchecked
        /// and must lie inside the list.
        /// </summary>
        private static int GetMin(int index, List<int> sData)
        {
            int min = sData[index--];
            for (int i = 0; i < 15; i++)
                if (index >= 0)
                    min = Math.Min(sData[index--], min);
            return min;
        }
        /// <summary>
        /// Same walk as GetMin, returning the largest value.
        /// </summary>
        private static int GetMax(int index, List<int> sData)
        {
            int max = sData[index--];
            for (int i = 0; i < 15; i++)
                if (index >= 0)
                    max = Math.Max(sData[index--], max);
            return max;
        }
        
        /// <summary>
        /// Picks the kernel from the trace's own IsBoxcarAveraging setting, whereas
        /// ProcessSignalData takes the choice as a parameter.
        /// </summary>
        public static int GetSampleValue(int filterCode, int index, ChartRecorder.AnalysisCycle.ISampleTrace samples)
        {
            return samples.IsBoxcarAveraging ? GetSampleValueBoxcar(filterCode, index, samples) : GetSampleValuePyramid(filterCode, index, samples);
        }

        /// <summary>
        /// Triangle-weighted smoothing centred on index. Filter codes 2 to 8 use windows of 3, 7,
        /// 15, 31, 63, 127 and 255 samples, with weights rising by one to a peak and falling back.
        /// The weighted sum is shifted right by log2 of the weight total (4, 16, 64 ... 16384), and
        /// the shift floors, so a negative total rounds toward minus infinity. Code 1 is a plain
        /// 8-sample trailing mean. Code 0 and any other code return the sample at index.
        /// </summary>
        public static int GetSampleValuePyramid(int filterCode, int index, IListBasic<int> trace)
        {
            long sampleTotal = 0;
            int result;
            int indexShift = 0;

            // indexShift moves the read start forward by half a window so that the peak weight
            // falls on the requested sample. Where a centred window would reach below 0, index is
            // raised to window length minus 1 instead and no shift is added, so all those early
            // samples share the first full window.
            switch (filterCode)
            {
                case 1:
                    if (index < 7)
                        index = 7;
                    break;
                // Example for code 2: index 5 reads samples 6, 5 and 4 with weights 1, 2 and 1;
                // index 0 or 1 reads samples 2, 1 and 0.
                case 2:
                    if (index < 2)
                        index = 2;
                    else
                        indexShift = 1;
                    break;
                case 3:
                    if (index < 6)
                        index = 6;
                    else
                        indexShift = 3;
                    break;
                case 4:
                    if (index < 14)
                        index = 14;
                    else
                        indexShift = 7;
                    break;
                case 5:
                    if (index < 30)
                        index = 30;
                    else
                        indexShift = 15;
                    break;
                case 6:
                    if (index < 62)
                        index = 62;
                    else
                        indexShift = 31;
                    break;
                case 7:
                    if (index < 126)
                        index = 126;
                    else
                        indexShift = 63;
                    break;
                case 8:
                    if (index < 254)
                        index = 254;
                    else
                        indexShift = 127;
                    break;
            }

            // When the shifted start passes the trace end, the last raw sample is returned. For
            // the centred codes this covers the final half-window of outputs.
            index += indexShift;
            if (index >= trace.Length)
                return trace[trace.Length - 1];
            else
                switch (filterCode)
                {

                    case 0:
                        result = trace[index];
                        break;
                    // Trailing mean of samples index down to index-7, with no centring shift;
                    // integer division truncates toward zero.
                    case 1:
                        for (int i = 0; i < 8; i++)
                            sampleTotal += trace[index--];
                        result = (int)(sampleTotal / 8);
                        break;
                    // Weights 1, 2, 1 total 4, hence the shift by 2.
                    case 2:
                        sampleTotal += trace[index--];
                        sampleTotal += trace[index--] * 2;
                        sampleTotal += trace[index--];
                        result = (int)(sampleTotal >> 2);
                        break;
                    // Weights 1..4..1 total 16, hence the shift by 4. Example: seven samples of
                    // 100 sum to 1600, and 1600 >> 4 gives back 100.
                    case 3:
                        sampleTotal += trace[index--];
                        sampleTotal += trace[index--] * 2;
                        sampleTotal += trace[index--] * 3;
                        sampleTotal += trace[index--] * 4;
                        sampleTotal += trace[index--] * 3;
                        sampleTotal += trace[index--] * 2;
                        sampleTotal += trace[index--];
                        result = (int)(sampleTotal >> 4);
                        break;
                    // Weights 1..8..1 total 64, which is 2^6.
                    case 4:
                        sampleTotal += trace[index--];
                        sampleTotal += trace[index--] * 2;
                        sampleTotal += trace[index--] * 3;
                        sampleTotal += trace[index--] * 4;
                        sampleTotal += trace[index--] * 5;
                        sampleTotal += trace[index--] * 6;
                        sampleTotal += trace[index--] * 7;
                        sampleTotal += trace[index--] * 8;

                        sampleTotal += trace[index--] * 7;
                        sampleTotal += trace[index--] * 6;
                        sampleTotal += trace[index--] * 5;
                        sampleTotal += trace[index--] * 4;
                        sampleTotal += trace[index--] * 3;
                        sampleTotal += trace[index--] * 2;
                        sampleTotal += trace[index--];
                        result = (int)(sampleTotal >> 6);
                        break;
                    // Weights 1..16..1 total 256, which is 2^8.
                    case 5:
                        sampleTotal += trace[index--];
                        sampleTotal += trace[index--] * 2;
                        sampleTotal += trace[index--] * 3;
                        sampleTotal += trace[index--] * 4;
                        sampleTotal += trace[index--] * 5;
                        sampleTotal += trace[index--] * 6;
                        sampleTotal += trace[index--] * 7;
                        sampleTotal += trace[index--] * 8;
                        sampleTotal += trace[index--] * 9;
                        sampleTotal += trace[index--] * 10;
                        sampleTotal += trace[index--] * 11;
                        sampleTotal += trace[index--] * 12;
                        sampleTotal += trace[index--] * 13;
                        sampleTotal += trace[index--] * 14;
                        sampleTotal += trace[index--] * 15;
                        sampleTotal += trace[index--] * 16;

                        sampleTotal += trace[index--] * 15;
                        sampleTotal += trace[index--] * 14;
                        sampleTotal += trace[index--] * 13;
                        sampleTotal += trace[index--] * 12;
                        sampleTotal += trace[index--] * 11;
                        sampleTotal += trace[index--] * 10;
                        sampleTotal += trace[index--] * 9;
                        sampleTotal += trace[index--] * 8;
                        sampleTotal += trace[index--] * 7;
                        sampleTotal += trace[index--] * 6;
                        sampleTotal += trace[index--] * 5;
                        sampleTotal += trace[index--] * 4;
                        sampleTotal += trace[index--] * 3;
                        sampleTotal += trace[index--] * 2;
                        sampleTotal += trace[index--];
                        result = (int)(sampleTotal >> 8);
                        break;
                    // Weights 1..32..1 total 1024, which is 2^10.
                    case 6:
                        sampleTotal += trace[index--];
                        sampleTotal += trace[index--] * 2;
                        sampleTotal += trace[index--] * 3;
                        sampleTotal += trace[index--] * 4;
                        sampleTotal += trace[index--] * 5;
                        sampleTotal += trace[index--] * 6;
                        sampleTotal += trace[index--] * 7;
                        sampleTotal += trace[index--] * 8;
                        sampleTotal += trace[index--] * 9;
                        sampleTotal += trace[index--] * 10;
                        sampleTotal += trace[index--] * 11;
                        sampleTotal += trace[index--] * 12;
                        sampleTotal += trace[index--] * 13;
                        sampleTotal += trace[index--] * 14;
                        sampleTotal += trace[index--] * 15;
                        sampleTotal += trace[index--] * 16;
                        sampleTotal += trace[index--] * 17;
                        sampleTotal += trace[index--] * 18;
                        sampleTotal += trace[index--] * 19;
                        sampleTotal += trace[index--] * 20;
                        sampleTotal += trace[index--] * 21;
                        sampleTotal += trace[index--] * 22;
                        sampleTotal += trace[index--] * 23;
                        sampleTotal += trace[index--] * 24;
                        sampleTotal += trace[index--] * 25;
                        sampleTotal += trace[index--] * 26;
                        sampleTotal += trace[index--] * 27;
                        sampleTotal += trace[index--] * 28;
                        sampleTotal += trace[index--] * 29;
                        sampleTotal += trace[index--] * 30;
                        sampleTotal += trace[index--] * 31;
                        sampleTotal += trace[index--] * 32;

                        sampleTotal += trace[index--] * 31;
                        sampleTotal += trace[index--] * 30;
                        sampleTotal += trace[index--] * 29;
                        sampleTotal += trace[index--] * 28;
                        sampleTotal += trace[index--] * 27;
                        sampleTotal += trace[index--] * 26;
                        sampleTotal += trace[index--] * 25;
                        sampleTotal += trace[index--] * 24;
                        sampleTotal += trace[index--] * 23;
                        sampleTotal += trace[index--] * 22;
                        sampleTotal += trace[index--] * 21;
                        sampleTotal += trace[index--] * 20;
                        sampleTotal += trace[index--] * 19;
                        sampleTotal += trace[index--] * 18;
                        sampleTotal += trace[index--] * 17;
                        sampleTotal += trace[index--] * 16;
                        sampleTotal += trace[index--] * 15;
                        sampleTotal += trace[index--] * 14;
                        sampleTotal += trace[index--] * 13;
                        sampleTotal += trace[index--] * 12;
                        sampleTotal += trace[index--] * 11;
                        sampleTotal += trace[index--] * 10;
                        sampleTotal += trace[index--] * 9;
                        sampleTotal += trace[index--] * 8;
                        sampleTotal += trace[index--] * 7;
                        sampleTotal += trace[index--] * 6;
                        sampleTotal += trace[index--] * 5;
                        sampleTotal += trace[index--] * 4;
                        sampleTotal += trace[index--] * 3;
                        sampleTotal += trace[index--] * 2;
                        sampleTotal += trace[index--];
                        result = (int)(sampleTotal >> 10);
                        break;
                    // Weights 1..64..1 total 4096, which is 2^12.
                    case 7:

                        sampleTotal += trace[index--];
                        sampleTotal += trace[index--] * 2;
                        sampleTotal += trace[index--] * 3;
                        sampleTotal += trace[index--] * 4;
                        sampleTotal += trace[index--] * 5;
                        sampleTotal += trace[index--] * 6;
                        sampleTotal += trace[index--] * 7;
                        sampleTotal += trace[index--] * 8;
                        sampleTotal += trace[index--] * 9;
                        sampleTotal += trace[index--] * 10;
                        sampleTotal += trace[index--] * 11;
                        sampleTotal += trace[index--] * 12;
                        sampleTotal += trace[index--] * 13;
                        sampleTotal += trace[index--] * 14;
                        sampleTotal += trace[index--] * 15;
                        sampleTotal += trace[index--] * 16;
                        sampleTotal += trace[index--] * 17;
                        sampleTotal += trace[index--] * 18;
                        sampleTotal += trace[index--] * 19;
                        sampleTotal += trace[index--] * 20;
                        sampleTotal += trace[index--] * 21;
                        sampleTotal += trace[index--] * 22;
                        sampleTotal += trace[index--] * 23;
                        sampleTotal += trace[index--] * 24;
                        sampleTotal += trace[index--] * 25;
                        sampleTotal += trace[index--] * 26;
                        sampleTotal += trace[index--] * 27;
                        sampleTotal += trace[index--] * 28;
                        sampleTotal += trace[index--] * 29;
                        sampleTotal += trace[index--] * 30;
                        sampleTotal += trace[index--] * 31;
                        sampleTotal += trace[index--] * 32;
                        sampleTotal += trace[index--] * 33;
                        sampleTotal += trace[index--] * 34;
                        sampleTotal += trace[index--] * 35;
                        sampleTotal += trace[index--] * 36;
                        sampleTotal += trace[index--] * 37;
                        sampleTotal += trace[index--] * 38;
                        sampleTotal += trace[index--] * 39;
                        sampleTotal += trace[index--] * 40;
                        sampleTotal += trace[index--] * 41;
                        sampleTotal += trace[index--] * 42;
                        sampleTotal += trace[index--] * 43;
                        sampleTotal += trace[index--] * 44;
                        sampleTotal += trace[index--] * 45;
                        sampleTotal += trace[index--] * 46;
                        sampleTotal += trace[index--] * 47;
                        sampleTotal += trace[index--] * 48;
                        sampleTotal += trace[index--] * 49;
                        sampleTotal += trace[index--] * 50;
                        sampleTotal += trace[index--] * 51;
                        sampleTotal += trace[index--] * 52;
                        sampleTotal += trace[index--] * 53;
                        sampleTotal += trace[index--] * 54;
                        sampleTotal += trace[index--] * 55;
                        sampleTotal += trace[index--] * 56;
                        sampleTotal += trace[index--] * 57;
                        sampleTotal += trace[index--] * 58;
                        sampleTotal += trace[index--] * 59;
                        sampleTotal += trace[index--] * 60;
                        sampleTotal += trace[index--] * 61;
                        sampleTotal += trace[index--] * 62;
                        sampleTotal += trace[index--] * 63;
                        sampleTotal += trace[index--] * 64;

                        sampleTotal += trace[index--] * 63;
                        sampleTotal += trace[index--] * 62;
                        sampleTotal += trace[index--] * 61;
                        sampleTotal += trace[index--] * 60;
                        sampleTotal += trace[index--] * 59;
                        sampleTotal += trace[index--] * 58;
                        sampleTotal += trace[index--] * 57;
                        sampleTotal += trace[index--] * 56;
                        sampleTotal += trace[index--] * 55;
                        sampleTotal += trace[index--] * 54;
                        sampleTotal += trace[index--] * 53;
                        sampleTotal += trace[index--] * 52;
                        sampleTotal += trace[index--] * 51;
                        sampleTotal += trace[index--] * 50;
                        sampleTotal += trace[index--] * 49;
                        sampleTotal += trace[index--] * 48;
                        sampleTotal += trace[index--] * 47;
                        sampleTotal += trace[index--] * 46;
                        sampleTotal += trace[index--] * 45;
                        sampleTotal += trace[index--] * 44;
                        sampleTotal += trace[index--] * 43;
                        sampleTotal += trace[index--] * 42;
                        sampleTotal += trace[index--] * 41;
                        sampleTotal += trace[index--] * 40;
                        sampleTotal += trace[index--] * 39;
                        sampleTotal += trace[index--] * 38;
                        sampleTotal += trace[index--] * 37;
                        sampleTotal += trace[index--] * 36;
                        sampleTotal += trace[index--] * 35;
                        sampleTotal += trace[index--] * 34;
                        sampleTotal += trace[index--] * 33;
                        sampleTotal += trace[index--] * 32;
                        sampleTotal += trace[index--] * 31;
                        sampleTotal += trace[index--] * 30;
                        sampleTotal += trace[index--] * 29;
                        sampleTotal += trace[index--] * 28;
                        sampleTotal += trace[index--] * 27;
                        sampleTotal += trace[index--] * 26;
                        sampleTotal += trace[index--] * 25;
                        sampleTotal += trace[index--] * 24;
                        sampleTotal += trace[index--] * 23;
                        sampleTotal += trace[index--] * 22;
                        sampleTotal += trace[index--] * 21;
                        sampleTotal += trace[index--] * 20;
                        sampleTotal += trace[index--] * 19;
                        sampleTotal += trace[index--] * 18;
                        sampleTotal += trace[index--] * 17;
                        sampleTotal += trace[index--] * 16;
                        sampleTotal += trace[index--] * 15;
                        sampleTotal += trace[index--] * 14;
                        sampleTotal += trace[index--] * 13;
                        sampleTotal += trace[index--] * 12;
                        sampleTotal += trace[index--] * 11;
                        sampleTotal += trace[index--] * 10;
                        sampleTotal += trace[index--] * 9;
                        sampleTotal += trace[index--] * 8;
                        sampleTotal += trace[index--] * 7;
                        sampleTotal += trace[index--] * 6;
                        sampleTotal += trace[index--] * 5;
                        sampleTotal += trace[index--] * 4;
                        sampleTotal += trace[index--] * 3;
                        sampleTotal += trace[index--] * 2;
                        sampleTotal += trace[index--];
                        result = (int)(sampleTotal >> 12);
                        break;
                    case 8:
                        int val = 0;
                        // The first loop adds weights 1 to 128 and exits with val at 129. The
                        // decrement and the second loop then add 127 down to 1, giving 255 samples
                        // whose weights total 128 * 128 = 16384, which is 2^14.
                        while (++val <= 128)
                            sampleTotal += trace[index--] * val;
                        val--;
                        while (--val > 0)
                            sampleTotal += trace[index--] * val;
                        result = (int)(sampleTotal >> 14);
                        break;
                    default:
                        result = trace[index];
                        break;
                }
            return result;
        }
        /// <summary>
        /// Flat trailing average whose window ends at index: 8 samples for codes 1 and 3, and 4,
        /// 16, 32, 64, 128 and 256 samples for codes 2 and 4 to 8. There is no centring shift, so
        /// the output for a sample reflects only samples at or before it.
        /// </summary>
        public static int GetSampleValueBoxcar(int filterCode, int index, IListBasic<int> trace)
        {
            // Each case raises index to window length minus 1 so the backward walk stops at sample
            // 0; the earliest outputs therefore all repeat the first full window.
            switch (filterCode)
            {
                case 1:
                    if (index < 7)
                        index = 7;
                    break;
                case 2:
                    if (index < 3)
                        index = 3;
                    break;
                case 3:
                    if (index < 7)
                        index = 7;
                    break;
                case 4:
                    if (index < 15)
                        index = 15;
                    break;
                case 5:
                    if (index < 31)
                        index = 31;
                    break;
                case 6:
                    if (index < 63)
                        index = 63;
                    break;
                case 7:
                    if (index < 127)
                        index = 127;
                    break;
                case 8:
                    if (index < 255)
                        index = 255;
                    break;
            }
            // This is reached only when index already lies beyond the trace, and it returns the
            // last raw sample.
            if (index >= trace.Length)
                return trace[trace.Length - 1];
            else
            {
                long total = 0;
                switch (filterCode)
                {
                    // Code 0 passes the sample through, raising a negative index to 0.
                    case 0:
                        if (index < 0)
                            index = 0;
                        return trace[index];
                    // Codes 1 and 3 both average 8 samples but differ on negative totals: division
                    // truncates toward zero (-9 / 8 = -1), while the shift floors (-9 >> 3 = -2).
                    case 1:
                        for (int i = 0; i < 8; i++)
                            total += trace[index--];
                        return (int)(total / 8);
                    case 2:
                        for (int i = 0; i < 4; i++)
                            total += trace[index--];
                        return (int)(total >> 2);
                    case 3:
                        for (int i = 0; i < 8; i++)
                            total += trace[index--];
                        return (int)(total >> 3);
                    case 4:
                        for (int i = 0; i < 16; i++)
                            total += trace[index--];
                        return (int)(total >> 4);
                    case 5:
                        for (int i = 0; i < 32; i++)
                            total += trace[index--];
                        return (int)(total >> 5);
                    case 6:
                        for (int i = 0; i < 64; i++)
                            total += trace[index--];
                        return (int)(total >> 6);
                    case 7:
                        for (int i = 0; i < 128; i++)
                            total += trace[index--];
                        return (int)(total >> 7);
                    case 8:
                        for (int i = 0; i < 256; i++)
                            total += trace[index--];
                        return (int)(total >> 8);
                }

                // Filter codes outside 0 to 8 return the unfiltered sample.
                return trace[index];
            }
        }

        /// <summary>
        /// Clamped read: negative indexes give the first item and indexes at or past the end give
        /// the last. An empty list throws.
        /// </summary>
        public static long GetSampleValue(List<int> list, int index)
        {
            return index < 0 ? list[0] : index >= list.Count ? list[list.Count - 1] : list[index];
        }
        /// <summary>
        /// Array form of the same clamped read.
        /// </summary>
        public static long GetSampleValue(int[] list, int index)
        {
            return index < 0 ? list[0] : index >= list.Length ? list[list.Length - 1] : list[index];
        }

        /// <summary>
        /// Calculates the TCD value for the analysis item based upon the calibration method.
        /// </summary>
        public static float CalculateTCDData(IAnalysisResultItemTCD iRes, IMoleComponentCalItemTCD iCal)
        {
            // Stays 0 for any analysis method not handled below, and that 0 is still passed to
            // CalculateComponentDiv.
            double mResult = 0;
            //analysis mode could be 0 (Area), 1(Height), 2 (Fixed Area), 3(Fixed Height)
            switch (iCal.AnalysisMethod.Value)
            {
                case edbAnalyticalMethod.Area:
                case edbAnalyticalMethod.FixedArea:
                    if (iCal.BaselineRemovalMethod.Value == edbBaselineMethod.Slope)
                    {
                        long endArea = iRes.RawArea;	//raw endArea;
                        long rangeOfPeak = iRes.StopTm - iRes.StartTm + 1;
                        long minVal = Math.Min(iRes.StartVl, iRes.StopVl);
                        long maxVal = Math.Max(iRes.StartVl, iRes.StopVl);
                        // The area under the straight baseline from start to stop is removed. For
                        // example, StartVl 100, StopVl 60 and a 10-tick peak give (60 + 20) * 10
                        // = 800 removed from the raw area. A result below zero is clamped to 0.
                        long rr = (minVal + (maxVal - minVal) / 2) * rangeOfPeak;
                        endArea -= rr;
                        if (endArea < 0)
                            endArea = 0;

                        mResult = endArea;
                    }
                    else
                        mResult = iRes.RawArea;

                    break;
                case edbAnalyticalMethod.Height:
                case edbAnalyticalMethod.FixedHeight:
                    if (iCal.BaselineRemovalMethod.Value == edbBaselineMethod.Slope)
                    {
                        long endHeight = iRes.BitHeight;
                        // This is integer division, so the slope truncates toward zero, e.g. a
                        // 50-count rise over 100 ticks gives 0. When StopTm equals StartTm, the
                        // slope is taken as 0.
                        long slope = iRes.StopTm != iRes.StartTm ? (iRes.StopVl - iRes.StartVl) / (iRes.StopTm - iRes.StartTm) : 0;
                        // valToSubtract is the straight baseline's level at MaxTm, and the lower
                        // end value is then added back. Example: StartVl 100, StopVl 60, StartTm
                        // 0, StopTm 10, MaxTm 5 and BitHeight 500 give slope -4, baseline 80 and
                        // endHeight 500 + 60 - 80 = 480. Unlike the area branch, a result below
                        // zero is not clamped.
                        long valToSubtract = slope * (iRes.MaxTm - iRes.StartTm) + iRes.StartVl;
                        long minVal = Math.Min(iRes.StartVl, iRes.StopVl);
                        endHeight += minVal;
                        endHeight -= valToSubtract;
                        mResult = endHeight;
                    }
                    else
                        mResult = iRes.BitHeight;
                    break;
                default:
                    break;
            }
            return Miscellaneous.CalculateComponentDiv(mResult, iCal);
        }
        #endregion

        #region Disconnect processing for Chart Recorder
        /// <summary>
        /// Scratch buffer of sBufSz first differences, filled by LoadBufferNoise and summed by
        /// GetAverage. It is shared across calls, so a load and its average must not be interleaved
        /// with another load.
        /// </summary>
        private static int[] sBuf = new int[sBufSz];

        /// <summary>
        /// Insertion sort into data, largest first. Each step reads the next sample walking back
        /// from index, clamped to the list ends, and bubbles it forward past smaller values;
        /// data.Length sets how many samples are read. Example: samples 3, 9 and 5 read back from
        /// index end up as 9, 5, 3.
        /// </summary>
        private static void GetSortedSampleValues(int index, List<int> sData, int[] data)
        {
            int temp;
            for (int i = 0; i < data.Length; i++, index--)
            {
                data[i] = (int)GetSampleValue(sData, index);
                for (int j = i; j > 0; j--)
                    if (data[j] > data[j - 1])
                    {
                        temp = data[j - 1];
                        data[j - 1] = data[j];
                        data[j] = temp;
                    }
            }
        }
        /// <summary>
        /// Like GetSortedSampleValues, but it stores the difference between each sample and the one
        /// before it and steps back two positions per entry, so the pairs do not overlap. Example:
        /// index 10 uses s[10] - s[9], then s[8] - s[7], and so on, sorted largest first.
        /// </summary>
        private static void GetSortedNoiseValues(int index, List<int> sData, int[] data)
        {
            int temp;
            for (int i = 0; i < data.Length; i++, index -= 2)
            {
                int winData = (int)GetSampleValue(sData, index - 0);
                int valleyData = (int)GetSampleValue(sData, index - 1);
                int subData = winData - valleyData;
                data[i] = subData;

                for (int j = i; j > 0; j--)
                    if (data[j] > data[j - 1])
                    {
                        temp = data[j - 1];
                        data[j - 1] = data[j];
                        data[j] = temp;
                    }
            }
        }
        /// <summary>
        /// Mean of sBuf. Shifting by sBufLSL divides by sBufSz only while sBufSz equals 1 &lt;&lt;
        /// sBufLSL, and the shift floors negative sums.
        /// </summary>
        private static int GetAverage()
        {
            long avg = 0;
            for (int i = 0; i < sBufSz; i++)
                avg += sBuf[i];

            return (int)(avg >> sBufLSL);
        }
        /// <summary>
        /// Fills sBuf with 16 consecutive first differences s[k] - s[k-1], for k from index-9 to
        /// index+6, with reads beyond either list end clamped.
        /// </summary>
        private static void LoadBufferNoise(int index, List<int> sData)
        {
            // Steps back 9 (16 / 2 + 1) so that the 16 differences sit around the requested index.
            index -= sBufSz / 2 + 1;
            for (int i = 0; i < sBufSz; i++)
            {
                sBuf[i] = (int)(GetSampleValue(sData, index) - GetSampleValue(sData, index - 1));
                index++;
            }
        }

        /// <summary>
        /// Each 3-by-4 table is read by its matching ProcOn routine. Column 3 of a row scales that
        /// row, and the other off-diagonal entries are the amounts of one row subtracted from
        /// another, the same layout GetIdentity returns for polySize 2. This table and ident32 and
        /// ident15 are float, so their values are widened when combined with packed's doubles.
        /// </summary>
        static float[,] ident16 = new float[,]{
    {0.0f, 7.5f, -35.0f, 1.0f/16},
    {120, 0, 15, 1.0f/340},
    {1240, 5100, 0, 0.00017507f}
};
#region Identity 32
        static float[,] ident32 = new float[,]{
    {0.0f, 15.5f, -155.0f, 1.0f/32},
    {496, 0, 31, 0.000366569f},
    {10416, 84568, 0, 5.3907193e-06f}
};
#endregion

#region Identity 15 
        static float[,] ident15 = new float[,]{
    {0.0f, 7f, -30.333334f, 1.0f/15},
    {105, 0, 14, 0.003571429f},
    {1015, 3920, 0, 0.00024240465f}
};
#endregion
#region Identity 60

	/// <summary>
	/// Unlike the other three tables, ident60 is held as double.
	/// </summary>
	static double[,] ident60 = new double[,]{
    {0.0, 29.5, -570.3333333, 1.0/60},
    {1770, 0, 59, 5.55709919422061e-05},
    {70210, 1061705, 0, 2.31803359047021e-07}
};
#endregion

        //
        // process 3-point polynomials zero crossover peak
        //    
        private static void ProcOn16()
        {
            // Replays a fixed elimination on packed in place: it scales row 0 and removes its
            // share from rows 1 and 2, then does the same with row 1 and then with row 2. The
            // order matters because each step uses values updated by the step before.
            packed[0] = packed[0] * ident16[0, 3];
            packed[1] -= packed[0] * ident16[1, 0];
            packed[2] -= packed[0] * ident16[2, 0];
            packed[1] = packed[1] * ident16[1, 3];
            packed[0] -= packed[1] * ident16[0, 1];
            packed[2] -= packed[1] * ident16[2, 1];
            packed[2] = packed[2] * ident16[2, 3];
            packed[0] -= packed[2] * ident16[0, 2];
            packed[1] -= packed[2] * ident16[1, 2];
        }
        #region msr
		/// <summary>
		/// Same elimination with ident16, but applied to a caller-supplied array of at least three
		/// values, leaving the shared packed buffer untouched.
		/// </summary>
		public static void ProcOn16(double[] packedDat)
		{
            packedDat[0] = packedDat[0] * ident16[0, 3];
            packedDat[1] -= packedDat[0] * ident16[1, 0];
            packedDat[2] -= packedDat[0] * ident16[2, 0];
            packedDat[1] = packedDat[1] * ident16[1, 3];
            packedDat[0] -= packedDat[1] * ident16[0, 1];
            packedDat[2] -= packedDat[1] * ident16[2, 1];
            packedDat[2] = packedDat[2] * ident16[2, 3];
            packedDat[0] -= packedDat[2] * ident16[0, 2];
            packedDat[1] -= packedDat[2] * ident16[1, 2];
		}
        #endregion
        /// <summary>
        /// Same steps as ProcOn16, using the ident32 table.
        /// </summary>
        private static void ProcOn32()
        {
            packed[0] = packed[0] * ident32[0, 3];
            packed[1] -= packed[0] * ident32[1, 0];
            packed[2] -= packed[0] * ident32[2, 0];
            packed[1] = packed[1] * ident32[1, 3];
            packed[0] -= packed[1] * ident32[0, 1];
            packed[2] -= packed[1] * ident32[2, 1];
            packed[2] = packed[2] * ident32[2, 3];
            packed[0] -= packed[2] * ident32[0, 2];
            packed[1] -= packed[2] * ident32[1, 2];
        }
        /// <summary>
        /// Same steps, using the double-precision ident60 table.
        /// </summary>
        private static void ProcOn60()
        {
            packed[0] = packed[0] * ident60[0, 3];
            packed[1] -= packed[0] * ident60[1, 0];
            packed[2] -= packed[0] * ident60[2, 0];
            packed[1] = packed[1] * ident60[1, 3];
            packed[0] -= packed[1] * ident60[0, 1];
            packed[2] -= packed[1] * ident60[2, 1];
            packed[2] = packed[2] * ident60[2, 3];
            packed[0] -= packed[2] * ident60[0, 2];
            packed[1] -= packed[2] * ident60[1, 2];
        }
        /// <summary>
        /// Same steps, using the ident15 table; ProcSpecial15 relies on this one.
        /// </summary>
        private static void ProcOn15()
        {
            packed[0] = packed[0] * ident15[0, 3];
            packed[1] -= packed[0] * ident15[1, 0];
            packed[2] -= packed[0] * ident15[2, 0];
            packed[1] = packed[1] * ident15[1, 3];
            packed[0] -= packed[1] * ident15[0, 1];
            packed[2] -= packed[1] * ident15[2, 1];
            packed[2] = packed[2] * ident15[2, 3];
            packed[0] -= packed[2] * ident15[0, 2];
            packed[1] -= packed[2] * ident15[1, 2];
        }
		/// <summary>
		/// ident15 elimination on a caller-supplied array instead of packed.
		/// </summary>
		public static void ProcOn15(double[] packedDat)
		{
            packedDat[0] = packedDat[0] * ident15[0, 3];
            packedDat[1] -= packedDat[0] * ident15[1, 0];
            packedDat[2] -= packedDat[0] * ident15[2, 0];
            packedDat[1] = packedDat[1] * ident15[1, 3];
            packedDat[0] -= packedDat[1] * ident15[0, 1];
            packedDat[2] -= packedDat[1] * ident15[2, 1];
            packedDat[2] = packedDat[2] * ident15[2, 3];
            packedDat[0] -= packedDat[2] * ident15[0, 2];
            packedDat[1] -= packedDat[2] * ident15[1, 2];
		}
        
/// <summary>
/// Three running sums shared by ProcSpecial, the ProcOn routines and ProcSpecial15/60. ProcSpecial
/// writes them, a ProcOn call transforms them in place and the caller reads the result, so that
/// sequence must finish before another begins.
/// </summary>
static double[] packed = new double[3];

/// <summary>
/// Scans count samples forward from index and returns the position of the first smallest value;
/// ties keep the earliest. Reads past the list ends are clamped, but the returned position is not,
/// so it can lie outside the list.
/// </summary>
static private int GetMinIndex(int index, List<int> sData, int count)
{
    int min = (int)GetSampleValue(sData, index++);
    int minIndex = index - 1;
    for (int i = 0; i < count-1; i++)
    {
        int newVal = (int)GetSampleValue(sData, index++);
        if (newVal < min)
        {
            min = newVal;
            minIndex = index - 1;
        }
    }
    return minIndex;
}
/// <summary>
/// Same forward scan, returning the position of the first largest value.
/// </summary>
static private int GetMaxIndex(int index, List<int> sData, int count)
{
    int max = (int)GetSampleValue(sData, index++);
    int maxIndex = index - 1;
    for (int i = 0; i < count - 1; i++)
    {
        int newVal = (int)GetSampleValue(sData, index++);
        if (newVal > max)
        {
            max = newVal;
            maxIndex = index-1;
        }
    }
    return maxIndex;
}

/// <summary>
/// Smoothed-sample buffers for ProcSpecial15 and ProcSpecial60; their lengths set the width of the
/// fit window.
/// </summary>
static int[] pBuf15 = new int[15];
static int[] pBuf60 = new int[60];
/// <summary>
/// Fills pBuf with 1-2-1 smoothed samples, pBuf[i] = (s[index+i-1] + 2*s[index+i] + s[index+i+1])
/// &gt;&gt; 2, using clamped reads. Example: neighbours 4, 8 and 12 give (4 + 16 + 12) &gt;&gt; 2 =
/// 8.
/// </summary>
static void LoadPBuf(int index, List<int> sData, int[] pBuf)
{
    int a = (int)GetSampleValue(sData, index - 1);
    int b = (int)GetSampleValue(sData, index++);

    int c, d;
    for (int i = 0; i < pBuf.Length; i++)
    {
        c = (int)GetSampleValue(sData, index++);
        d = (a + (b << 1) + c) >> 2;
        pBuf[i] = d;
        // a and b slide forward one position so that each sample is read only once.
        a = b;
        b = c;
    }
}

/// <summary>
/// Fits the 15 smoothed samples around index and evaluates the fit at position 7, the middle of
/// 0..14, which corresponds to index itself.
/// </summary>
static int ProcSpecial15(int index, List<int> sData)
{
    ProcSpecial(index, sData, pBuf15);
    // 3-points polynomials fit
    ProcOn15();

    // packed now holds the constant, linear and squared terms, so this is p0 + p1*7 + p2*7*7; the
    // cast truncates toward zero.
    int result = (int)(packed[0] + packed[1] * 7 + packed[2] * 49);
    return result;
}
/// <summary>
/// 60-sample version. Position 30 corresponds to index because ProcSpecial starts the window 30
/// samples earlier.
/// </summary>
static int ProcSpecial60(int index, List<int> sData)
{
    ProcSpecial(index, sData, pBuf60);
    // 3-points polynomials fit
    ProcOn60();

    // Each term is truncated to int separately before the sum, so the result can differ from
    // truncating the whole sum by less than 3.
    int p0 = (int)packed[0];
    int p1 = (int)(packed[1] * 30);
    int p2 = (int)(packed[2] * 900);
    int p2p1Sum = p1 + p2;
    int result = p0 + p2p1Sum;
    return result;
}
/// <summary>
/// Resets packed, loads smoothed samples starting half a buffer before index, and accumulates the
/// sums of y, y*n and y*n*n over positions n = 0, 1, 2, and so on. These sums are the values the
/// ProcOn elimination then turns into fit terms.
/// </summary>
static void ProcSpecial(int index, List<int> sData, int[] pBuf)
{
    // Integer division gives 7 for the 15-sample buffer and 30 for the 60-sample one, so the
    // requested index lands at position 7 or 30.
    index -= pBuf.Length / 2;
    packed[0] = packed[1] = packed[2] = 0.0;
    LoadPBuf(index, sData, pBuf);
    int n = 0;
    for (int i = 0; i < pBuf.Length; i++)
    {
        long add = pBuf[i];
        packed[0] += add;
        packed[1] += add * n;
        // n*n is int arithmetic; with 60 positions it reaches at most 3481.
        packed[2] += add * (n * n);
        n++;
    }
}
#endregion

#region Get identity, 2d array, 17 bins
    // Builds the identity matrix for fitting a polynomial of order polySize to
    // sampleCount data points. The returned array has dimension
    // [polySize+1, polySize+2]; the last column holds the weights.
public static double[,] GetIdentity(int sampleCount, uint polySize)
{
    // For polySize 2: powerNum is 3 unknowns, rows is 4 output columns (the extra one holds scale
    // factors), powerM1 is 2, and lastVal is 3, the index of that extra column.
    uint powerNum = polySize + 1;
    uint rows = powerNum + 1;
    uint powerM1 = powerNum - 1;
    uint lastVal = rows - 1;
    double[,] powerSums = new double[powerNum, powerNum];

    // Builds powerSums[r, c] as the sum of v^(r+c) over v = 0 to sampleCount-1. vPow starts at 1,
    // so v = 0 adds 1 to the v^0 entry. The first inner loop fills the anti-diagonals with r+c
    // from 0 to powerNum-1.
    for (int vCount = 0; vCount < sampleCount; vCount++)
    {
        double vPow = 1;
        for (uint i = 0; i < powerNum; i++)
        {
            uint j = i;
            for (uint k = 0; k <= i; k++)
            {
                powerSums[k, j] += vPow;
                j--;
            }
            vPow *= vCount;
        }
        // The second loop continues with powers powerNum up to 2*powerNum-2, filling the
        // lower-right anti-diagonals, so every entry gets exactly one term per v.
        for (uint i = 1; i < powerNum; i++)
        {
            uint j = powerM1;
            for (uint k = i; k < powerNum; k++)
            {
                powerSums[k, j] += vPow;
                j--;
            }
            vPow *= vCount;
        }
    }
    // Gauss-Jordan elimination without row swaps over powerSums, recording the steps instead of
    // solving for a right-hand side. ident[i, lastVal] gets 1 / pivot of row i, and ident[k, l]
    // gets the multiple of row i subtracted from row k; the ProcOn routines replay these in the
    // same order. Diagonal entries of ident stay 0.
    double[,] ident = new double[powerNum, rows];
    uint l = 0;
    for (uint i = 0; i < powerNum; i++)
    {
        double fact = powerSums[i, l];
        // A zero pivot stores 0 rather than dividing, leaving that row unscaled.
        if (fact != 0)
            fact = 1 / fact;
        ident[i, lastVal] = fact;
        uint k;
        for (k = l; k < lastVal; k++)
            powerSums[i, k] *= fact;
        for (k = 0; k < powerNum; k++)
            if (k != i)
            {
                fact = powerSums[k, l];
                ident[k, l] = fact;
                for (uint j = l; j < lastVal; j++)
                    powerSums[k, j] -= powerSums[i, j] * fact;
            }
        l++;
    }
    // Example: sampleCount 3 and polySize 1 give sums [[3, 3], [3, 5]]. Step 0 stores 1/3 and
    // factor 3, leaving row 1 as [0, 2]; step 1 stores 0.5 and factor 1, so the result is [[0, 1,
    // 1/3], [3, 0, 0.5]].
    return ident;
}
#endregion

    #region msr
    /// <summary>
    /// Zeroes high bins through the transform: it transforms input forward in place, so input is
    /// overwritten, copies the bins below elimIndex into output with the rest set to 0, transforms
    /// back and rescales. The length must be a power of two, as the bit reversal and butterfly
    /// strides assume, and output must be at least as long as input.
    /// </summary>
    private static void _iFFT(float[] input, float[] output, int elimIndex)
    {
        // _forward transform
        _iFFT(1, input);

        for (int i = 0; i < input.Length; i++)
            output[i] = i >= elimIndex ? 0 : input[i];

        //Backwards tranform
        _iFFT(-1, output);

        _scaleOutput(output);
    }
    /// <summary>
    /// Radix-2 in-place pass: after bit reversal, stages of size i = 2, 4, ..., N combine pairs
    /// half a stage apart with weight cos(j * angle), and dir sets the sign of the angle.
    /// </summary>
    private static void _iFFT(float dir, float[] data)
    {
        int N = data.Length;
        _bitReverse(data, N);

        float wx;
        for (int i = 2; i <= N; i <<= 1) {
            float angle = (float)(2 * Math.PI / i) * dir;
            for (int j = 0; j < i / 2; j++) {
                wx = (float)Math.Cos(j * angle);
                for (int k = 0; k < N; k += i) {
                    int c1 = k + j;
                    int c2 = k + j + (i / 2);
                    float val1 = data[c1];
                    float val2 = data[c2] * wx;
                    // Both halves are divided by 2 at every stage, so each transform scales values
                    // down by N; _scaleOutput multiplies by N only once, after the backward pass.
                    data[c1] = (val1 + val2) / 2f;
                    data[c2] = (val1 - val2) / 2f;
                }
            }
        }
    }

    /// <summary>
    /// Revert transform from scalar applied
    /// </summary>
    private static void _scaleOutput(float[] output)
    {
        // Multiplies every value by the array length N.
        float scalar = output.Length;
        for (int i = 0; i < output.Length; i++)
            output[i] *= scalar;
    }

    /// <summary>
    /// Bit-Reverse Algorithm
    /// </summary>
    private static void _bitReverse(float[] data, int N)
    {
        float temp;

        // j tracks the bit-reversed counterpart of i, and swapping only when i < j keeps each pair
        // from being swapped twice. For N = 8, positions 1 and 4 swap, as do 3 and 6. The inner
        // loop adds 1 to j in reversed bit order by clearing the carried high bits.
        int j = 0;
        for (int i = 0; i < N - 1; i++) {
            if (i < j) {
                temp = data[i];
                data[i] = data[j];
                data[j] = temp;
            }
            int k = N >> 1;
            while (k <= j) {
                j -= k;
                k >>= 1;
            }
            j += k;
        }
    }
    #endregion

        /// <summary>
        /// Start and stop times held as 16-bit unsigned values, so each is limited to the range 0
        /// to 65535.
        /// </summary>
        private struct SummationBracket
        {
            public ushort startTm;
            public ushort stopTm;
        }
}
}
