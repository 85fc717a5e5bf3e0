/*
 * Static helpers for sample traces: they classify event codes, smooth a trace under filter codes
 * set by timed events, turn integrated peak data into a calibrated value, and hold polynomial-fit
 * and real-transform routines. ProcessSignalData walks the events in tick order, maps each filter
 * event through GetFilterCode, and calls GetSampleValuePyramid or GetSampleValueBoxcar for every
 * sample. The fit path runs ProcSpecial, which fills the shared packed array via LoadPBuf, then a
 * ProcOn method that applies a stored elimination table, then evaluates the result at the window
 * centre. Several static arrays are scratch space shared by every caller and overwritten on each
 * call.
 */
using System;
using System.Collections.Generic;

using Mibedor.ICE.Forms.Services;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Utilities
{
	/// <summary>
	/// AnalysisTools.cs
	/// </summary>
	internal sealed class AnalysisTools
	{
		#region Declarations
		// event types used for physical samples (events)...  positional significance is assumed for some types...  mutually exclusive types (different byte categories like
		// 0x01 and 0xF0) are not considered in positional significance...  only count for separate-if-alike eg 0x23 <>0x21

		public const byte ANALYSIS_START_CODE = 0x01;
		public const byte ANALYSIS_STOP_CODE = 0x02;
		/// <summary>
		/// Codes 0xF0 to 0xF4 form the peak set that IsPeakEvent tests; the two analysis codes
		/// above are not part of it.
		/// </summary>
		public const byte PEAK_START_CODE = 0xF0;
		public const byte PEAK_MAX_CODE = 0xF1;
		public const byte PEAK_STOP_CODE = 0xF2;
		public const byte PEAK_INF1_CODE = 0xF3;
		public const byte PEAK_INF2_CODE = 0xF4;


		struct SummationBracket
		{
			public UInt16 startTm;
			public UInt16 stopTm;
		}

		/// <summary>
		/// Sixteen-entry window that _test1 fills backward from its start index; its length sets
		/// how many samples _test1 reads.
		/// </summary>
		private static int[] sWin = new int[16];
		/// <summary>
		/// Holds the sixteen first differences that LoadBufferNoise writes and GetAverage sums; it
		/// is static, so each load replaces the previous contents for every caller.
		/// </summary>
		private static int[] sBuf = new int[16];

		/// <summary>
		/// sBufSz is the buffer length and sBufLSL its base-2 log (16 = 1 &lt;&lt; 4), which is why
		/// GetAverage can divide by shifting right 4.
		/// </summary>
		private const int sBufSz = 16;
		private const int sBufLSL = 4;

		// Identity matrices are replacements for NxN minor Gauss-Jordan operations done in their entirety...
		// saves a lot of time if the operations are always the same...
		// identity matrix for 16 points (cubic fit)
		private static float[,] ident16 = new float[,] { {   0.0f,   7.5f, -35.0f,   1.0f / 16.0f },
												{ 120.0f,    0.0f,  15.0f,   1.0f / 340.0f },
												{1240.0f, 5100.0f,   0.0f,   1.0f / 5712.0f } };
		// identity matrix for 32 points (cubic fit)
		private static float[,] ident32 = new float[,] { {    0.0f,  15.50f, -155.0f,   1.0f /   32.0f },
												{  496.0f,   0.00f,   31.0f,   1.0f /  2728.0f },
												{10416.0f, 84568.0f,    0.0f,   1.0f / 185504.0f } };
		// identity matrix for 60 points (cubic fit)
		private static double[,] ident60 = new double[,] { {  0.0,    29.5,  -570.3333333,  1.0 / 60.0 },
												{1770.0,     0.0,    59.0,         1.0 / 17995.0 },
												{70210.0, 1061705.0,    0.0,          2.31803359047021e-07} };
		// identity matrix for 15 points (quadratic fit)
		private static float[,] ident15 = new float[,] { {    0.0f,  7.0f, -30.333334f,  1.0f / 15.0f },
												{  105.0f,  0.0f,  14.0f,   1.0f / 280.0f },
												{ 1015.0f, 3920.0f, 0.0f,   0.00024240465f } };
		// Reserved areas for operations...
		private static double[] packed = new double[3];

		/// <summary>
		/// Scratch buffers of 1-2-1 smoothed samples for the 15- and 60-point fits; ProcSpecial
		/// centres its window on half their length, so their sizes fix the window. The packed array
		/// above holds the three fit sums after ProcSpecial and is rewritten in place by a ProcOn
		/// method.
		/// </summary>
		private static int[] pBuf15 = new int[15];
		private static int[] pBuf60 = new int[60];

		#endregion

		#region Scans and Calculates

		/// ---------------------------------------------------------------
		/// <summary>
		/// Determines whether an event code is one of the peak event codes.
		/// </summary>
		/// ---------------------------------------------------------------
		public static Boolean IsPeakEvent ( byte code )
		{
			return ( ( code == AnalysisTools.PEAK_START_CODE )
				  || ( code == AnalysisTools.PEAK_INF1_CODE )
				  || ( code == AnalysisTools.PEAK_MAX_CODE )
				  || ( code == AnalysisTools.PEAK_INF2_CODE )
				  || ( code == AnalysisTools.PEAK_STOP_CODE ) );
		}

		/// ---------------------------------------------------------------
		/// <summary>
		/// Determines whether a sample value has an event code.
		/// </summary>
		/// <param name="sampleValue">The sample value.</param>
		/// ---------------------------------------------------------------
		public static Boolean HasEvent ( uint sampleValue )
		{
			// Only the low two bits are tested: a value ending in binary 01, 10 or 11 counts as
			// carrying an event, so 0x05 does and 0x04 does not.
			return ( sampleValue & 0x03 ) != 0x00;
		}

		/// <summary>
		/// Accepts 0x24 and 0x26 to 0x2D, the same codes GetFilterCode maps to filter numbers 8 and
		/// 0 to 7; 0x25 is rejected.
		/// </summary>
		public static Boolean IsFilterCode ( byte code )
		{
			switch ( code )
			{
				case 0x24:
					return true;
				case 0x26:
				case 0x27:
				case 0x28:
				case 0x29:
				case 0x2A:
				case 0x2B:
				case 0x2C:
				case 0x2D:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Accepts the seventeen codes 0x2F to 0x3F, exactly the codes GetGainCode maps to 0 to 16.
		/// </summary>
		public static Boolean IsGainCode ( byte code )
		{
			switch ( code )
			{
				case 0x2F:
				case 0x30:
				case 0x31:
				case 0x32:
				case 0x33:
				case 0x34:
				case 0x35:
				case 0x36:
				case 0x37:
				case 0x38:
				case 0x39:
				case 0x3A:
				case 0x3B:
				case 0x3C:
				case 0x3D:
				case 0x3E:
				case 0x3F:
					return true;
				default:
					return false;
			}
		}

		// past test function for scrumbling noise...  real window functions used these days...  best to keep on hand
		static Int32 _test1 ( Int32 sIndex, List<Int32> samples )
		{
			Int32 retVal = 0;
			Int32 total = 0;
			int min = Int32.MaxValue;
			int max = Int32.MinValue;
			// Reads sWin.Length samples walking backward from sIndex; _getSampleAtIndex clamps
			// positions outside the list, so a start of 3 reads indices 3, 2, 1, 0, 0, 0 and so
			// on.
			for ( Int32 x = 0; x < sWin.Length; x++ )
			{
				Int32 value = _getSampleAtIndex ( sIndex-- , samples );
				total += value;
				if( value < min) min = value;
				if( value > max ) max = value;
				sWin[ x ] = value;
			}
			// Integer average, truncated toward zero.
			Int32 ave = total / sWin.Length;

			Int32 S = 0;
			for ( Int32 x = 0; x < sWin.Length; x++ )
				S += sWin [ x ] - ave;

			S = Math.Abs ( S );

			// sWin[0] came from sIndex itself, so dis is the newest sample's deviation from the
			// mean.
			Int32 dis = sWin [ 0 ] - ave;


			// The summed deviation S comes only from the rounding of the integer average: sixteen
			// values summing to 100 give an average of 6 and S = |100 - 96| = 4, so the result is
			// 6 + dis * 4.
			retVal = ave + ( dis * S );

			return retVal;
		}

		/// <summary>
		/// Clamps an out-of-range index to the nearest end; an empty list still throws from the
		/// indexer.
		/// </summary>
		private static Int32 _getSampleAtIndex ( Int32 index , List<Int32> list )
		{
			if( index < 0 ) return list [ 0 ];
			else if( index >= list.Count ) return list [ list.Count - 1 ];
			else return list [ index ];
		}

		/// ---------------------------------------------------------------
		/// <summary>
		/// Processes the signal data.
		/// </summary>
		/// <param name="isBoxcar">if set to <c>true</c> [is boxcar].</param>
		/// <param name="samples">The samples.</param>
		/// <param name="events">The events.</param>
		/// ---------------------------------------------------------------
		public static Int32[] ProcessSignalData (Boolean isBoxcar , IListBasic<Int32> samples , List<ITimedEvent> events )
		{
			Int32[] trace = new Int32[samples.Length];

			// Filtering starts at code 0, which returns raw samples, until an event selects
			// another filter.
			Byte filterCode = 0x00;

			Int32 idx = 0;
			// A null event list is treated as empty, so the whole trace comes back unfiltered.
			Int32 count = (events == null ? 0 : events.Count);
			for( Int32 x = 0; x< trace.Length; x++)
			{
				// Events are consumed in list order and the loop stops at the first one whose
				// Ticks lie past x, so the list must be sorted by Ticks; an earlier event placed
				// after a later one waits behind it. Among all events reached by x, the last
				// filter event wins.
				while ( idx < count )
				{
					ITimedEvent evt = events [ idx ];

					if ( x >= evt.Ticks )
					{
						if ( IsFilterCode ( evt.Code ) )
							filterCode = GetFilterCode ( evt.Code );

						// The cursor advances past non-filter events too, so each event is visited
						// once over the whole trace rather than once per sample.
						idx++;
					}
					else
					{
						break;
					}
				}

				// Both filters read neighbouring samples from the unfiltered input, never from
				// trace, so earlier outputs do not feed later ones.
				if ( isBoxcar )
					trace [ x ] = GetSampleValueBoxcar ( filterCode , x , samples );
				else
					trace [ x ] = GetSampleValuePyramid ( filterCode , x , samples );
					
			}

			return trace;
		}

		/// ---------------------------------------------------------------
		/// <summary>
		/// Processes the signal data.
		/// </summary>
		/// <param name="isBoxcar">if set to <c>true</c> [is boxcar].</param>
		/// <param name="samples">The samples.</param>
		/// <param name="events">The events.</param>
		/// ---------------------------------------------------------------
		public static Int32[] ProcessSignalData (Boolean isBoxcar , Types.MultiChannelChartRecorder.Channel.Cycle.Trace samples , ITimedEventTable events )
		{
			Int32[] trace = new Int32[samples.Length];

			Byte filterCode = 0x00;

			Int32 idx = 0;
			// Same sweep as the list overload, but over the table's Array, and a filter event
			// changes the code only when its SensorIndex equals the trace's Ordinal; events for
			// other sensors are still stepped over so the cursor keeps pace with x.
			Int32 count = ( events == null ? 0 : events.Array.Count );
			for ( Int32 x = 0; x < trace.Length; x++ )
			{
				while ( idx < count )
				{
					ITimedEvent evt = events.Array [ idx ];

					if ( x >= evt.Ticks )
					{
						if ( IsFilterCode ( evt.Code ) )
							if ( samples.Ordinal == evt.SensorIndex )
								filterCode = GetFilterCode ( evt.Code );

						idx++;
					}
					else
					{
						break;
					}
				}

				if ( isBoxcar )
					trace [ x ] = GetSampleValueBoxcar ( filterCode , x , samples );
				else
					trace [ x ] = GetSampleValuePyramid ( filterCode , x , samples );

			}

			return trace;
		}

		/// <summary>
		/// Scans the whole list without assuming any order: every filter event with Ticks at or
		/// before sampleIndex overwrites the code, so the last such event in list order wins, and
		/// the passed filterCode comes back unchanged when none qualifies.
		/// </summary>
		public static Byte GetFilterCode ( List<ITimedEvent> events , Int32 sampleIndex , Byte filterCode )
		{
			for ( Int32 x = 0; x < events.Count; x++ )
			{
				if ( events [ x ].Ticks <= sampleIndex )
					if ( IsFilterCode ( events [ x ].Code ) )
						filterCode = GetFilterCode ( events [ x ].Code );
			}

			return filterCode;
		}

		/// <summary>
		/// Turns a filter event code into the filter number the two GetSampleValue methods switch
		/// on: 0x26 to 0x2D give 0 to 7, and 0x24 gives 8, the widest window.
		/// </summary>
		public static Byte GetFilterCode ( Byte code )
		{
			switch ( code )
			{
				case 0x26:
					return 0;
				case 0x27:
					return 1;
				case 0x28:
					return 2;
				case 0x29:
					return 3;
				case 0x2A:
					return 4;
				case 0x2B:
					return 5;
				case 0x2C:
					return 6;
				case 0x2D:
					return 7;
				case 0x24:
					return 8;
				default:
					return 3;	// Default = 3rd order pyramid
			}
		}

		/// <summary>
		/// Maps 0x2F to 0x3F in order to gain numbers 0 to 16, which GetGainLength turns into
		/// window lengths; any other code falls back to 2.
		/// </summary>
		public static Byte GetGainCode ( Byte code )
		{
			switch ( code )
			{
				case 0x2F:
					return 0;
				case 0x30:
					return 1;
				case 0x31:
					return 2;
				case 0x32:
					return 3;
				case 0x33:
					return 4;
				case 0x34:
					return 5;
				case 0x35:
					return 6;
				case 0x36:
					return 7;
				case 0x37:
					return 8;
				case 0x38:
					return 9;
				case 0x39:
					return 10;
				case 0x3A:
					return 11;
				case 0x3B:
					return 12;
				case 0x3C:
					return 13;
				case 0x3D:
					return 14;
				case 0x3E:
					return 15;
				case 0x3F:
					return 16;
				default:
					return 2;	// Default = 5 window size
			}
		}

		/// <summary>
		/// Window length for a gain number, growing with the number: code 0x34 gives gain 5 and so
		/// 15 samples. Numbers past 16 give 8.
		/// </summary>
		public static Int32 GetGainLength ( Byte code )
		{
			switch ( code )
			{
				case 0:
					return 1;
				case 1:
					return 3;
				case 2:
					return 5;
				case 3:
					return 7;
				case 4:
					return 11;
				case 5:
					return 15;
				case 6:
					return 23;
				case 7:
					return 31;
				case 8:
					return 45;
				case 9:
					return 61;
				case 10:
					return 75;
				case 11:
					return 91;
				case 12:
					return 105;
				case 13:
					return 225;
				case 14:
					return 300;
				case 15:
					return 420;
				case 16:
					return 555;
				default:
					return 8;
			}
		}

		/// <summary>
		/// Largest of range samples ending at index and walking backward, with positions clamped by
		/// GetSampleValue; a range of 1 or less returns the single sample at index.
		/// </summary>
		private static Int32 GetMaxSampleVale( List<Int32> sData , Int32 index , Int32 range )
		{
			Int32 result = (Int32)GetSampleValue ( sData , index-- );

			for ( Int32 c = 0 ; c < ( range - 1 ) ; c++ )
			{
				Int32 value = (Int32)GetSampleValue ( sData , index-- );
				if( value > result ) result = value;
			}

			return result;
		}

		/// <summary>
		/// Smallest of range samples ending at index and walking backward, clamped the same way as
		/// GetMaxSampleVale.
		/// </summary>
		private static Int32 GetMinSampleVale ( List<Int32> sData , Int32 index , Int32 range )
		{
			Int32 result = (Int32)GetSampleValue ( sData , index-- );

			for ( Int32 c = 0 ; c < ( range - 1 ) ; c++ )
			{
				Int32 value = (Int32)GetSampleValue ( sData , index-- );
				if ( value < result ) result = value;
			}

			return result;
		}

		/// <summary>
		/// Minimum over index and up to 15 samples before it. Reading stops at position 0 instead
		/// of clamping, so near the start fewer samples count (index 3 uses 4), and index itself
		/// must lie inside the list.
		/// </summary>
		private static Int32 GetMin ( Int32 index , List<Int32> sData )
		{
			Int32 result = sData [ index-- ];

			for ( Int32 c = 0 ; c < 15 ; c++ )
				if( index >= 0 )
					result = Math.Min ( sData [ index -- ] , result );

			return result;
		}

		/// <summary>
		/// Maximum over the same window as GetMin, with the same stop at position 0.
		/// </summary>
		private static Int32 GetMax ( Int32 index , List<Int32> sData )
		{
			Int32 result = sData [ index-- ];

			for ( Int32 c = 0 ; c < 15 ; c++ )
				if ( index >= 0 )
					result = Math.Max ( sData [ index -- ] , result );

			return result;
		}

		/// <summary>
		/// Triangular weighted average: the weights rise by one to a peak and fall back, and they
		/// sum to a power of two so a right shift divides. Filters 2 to 8 are centred, because
		/// offset moves the read start ahead by half the window before samples are read backward.
		/// Filter 1 is a trailing plain mean of 8 samples.
		/// </summary>
		public static Int32 GetSampleValuePyramid ( Int32 filterCode , Int32 index , IListBasic<Int32> trace )
		{
			Int64 result = 0;
			Int32 result32;
			Int32 offset = 0;
			// Below the first index whose full window fits, index is raised to that minimum and
			// offset stays 0, so early samples share one output: with filter 3, indices 0 to 5 all
			// read samples 6 down to 0.
			switch ( filterCode )
			{
				case 1:
					if ( index < 7 ) index = 7;
					break;
				case 2:
					if ( index < 2 )
						index = 2;
					else
						offset = 1;
					break;
				case 3:
					if ( index < 6 )
						index = 6;
					else
						offset = 3;
					break;
				case 4:
					if ( index < 14 )
						index = 14;
					else
						offset = 7;
					break;
				case 5:
					if ( index < 30 )
						index = 30;
					else
						offset = 15;
					break;
				case 6:
					if ( index < 62 )
						index = 62;
					else
						offset = 31;
					break;
				case 7:
					if ( index < 126 )
						index = 126;
					else
						offset = 63;
					break;
				case 8:
					if ( index < 254 )
						index = 254;
					else
						offset = 127;
					break;
			}

			index += offset;

			// Within half a window of the end the centred read would run past the array, so the
			// last sample is returned instead; this also covers traces shorter than the raised
			// minimum index.
			if ( index >= trace.Length )
				return trace [ trace.Length - 1 ];

			switch( filterCode )
			{
				case 0:  // Do Not Filter
					return trace [ index ];
				case 1:  // 8q
					for( Int32 x = 0; x < 8; x++)
						result += trace[index--];
					// This division truncates toward zero, while the Int64 right shifts below
					// round toward negative infinity; the two differ only for negative sums.
					return (Int32)( result / 8 );
				case 2:  // 2
					// Weights 1, 2, 1 sum to 4: with samples 4, 8, 12 at positions 4, 5, 6 and
					// index 5, offset makes index 6 and the result is (12 + 16 + 4) >> 2 = 8.
					result += trace[index--];
					result += trace[index--] * 2;
					result += trace[index--];
					result32 = (Int32)(result >> 2);
					return result32;
				case 3:  // 3
					// Weights 1 to 4 and back over 7 samples sum to 16, hence the shift by 4. Each
					// wider case below doubles the peak weight and adds two to the shift, because
					// the sum is always the peak squared (8 gives 64, 16 gives 256).
					result += trace[index--];
					result += trace[index--] * 2;
					result += trace[index--] * 3;
					result += trace[index--] * 4;
					result += trace[index--] * 3;
					result += trace[index--] * 2;
					result += trace[index--];
					result32 = (Int32)( result >> 4 );
					return result32;
				case 4:  // 4
					result += trace[index--];
					result += trace[index--] * 2;
					result += trace[index--] * 3;
					result += trace[index--] * 4;
					result += trace[index--] * 5;
					result += trace[index--] * 6;
					result += trace[index--] * 7;
					result += trace[index--] * 8;
					result += trace[index--] * 7;
					result += trace[index--] * 6;
					result += trace[index--] * 5;
					result += trace[index--] * 4;
					result += trace[index--] * 3;
					result += trace[index--] * 2;
					result += trace[index--];
					result32 = (Int32)( result >> 6 );
					return result32;
				case 5:  // 5
					result += trace[index--];
					result += trace[index--] * 2;
					result += trace[index--] * 3;
					result += trace[index--] * 4;
					result += trace[index--] * 5;
					result += trace[index--] * 6;
					result += trace[index--] * 7;
					result += trace[index--] * 8;
					result += trace[index--] * 9;
					result += trace[index--] * 10;
					result += trace[index--] * 11;
					result += trace[index--] * 12;
					result += trace[index--] * 13;
					result += trace[index--] * 14;
					result += trace[index--] * 15;
					result += trace[index--] * 16;
					result += trace[index--] * 15;
					result += trace[index--] * 14;
					result += trace[index--] * 13;
					result += trace[index--] * 12;
					result += trace[index--] * 11;
					result += trace[index--] * 10;
					result += trace[index--] * 9;
					result += trace[index--] * 8;
					result += trace[index--] * 7;
					result += trace[index--] * 6;
					result += trace[index--] * 5;
					result += trace[index--] * 4;
					result += trace[index--] * 3;
					result += trace[index--] * 2;
					result += trace[index--];
					result32 = (Int32)( result >> 8 );
					return result32;
				case 6:  // 6
					result += trace[index--];
					result += trace[index--] * 2;
					result += trace[index--] * 3;
					result += trace[index--] * 4;
					result += trace[index--] * 5;
					result += trace[index--] * 6;
					result += trace[index--] * 7;
					result += trace[index--] * 8;
					result += trace[index--] * 9;
					result += trace[index--] * 10;
					result += trace[index--] * 11;
					result += trace[index--] * 12;
					result += trace[index--] * 13;
					result += trace[index--] * 14;
					result += trace[index--] * 15;
					result += trace[index--] * 16;
					result += trace[index--] * 17;
					result += trace[index--] * 18;
					result += trace[index--] * 19;
					result += trace[index--] * 20;
					result += trace[index--] * 21;
					result += trace[index--] * 22;
					result += trace[index--] * 23;
					result += trace[index--] * 24;
					result += trace[index--] * 25;
					result += trace[index--] * 26;
					result += trace[index--] * 27;
					result += trace[index--] * 28;
					result += trace[index--] * 29;
					result += trace[index--] * 30;
					result += trace[index--] * 31;
					result += trace[index--] * 32;
					result += trace[index--] * 31;
					result += trace[index--] * 30;
					result += trace[index--] * 29;
					result += trace[index--] * 28;
					result += trace[index--] * 27;
					result += trace[index--] * 26;
					result += trace[index--] * 25;
					result += trace[index--] * 24;
					result += trace[index--] * 23;
					result += trace[index--] * 22;
					result += trace[index--] * 21;
					result += trace[index--] * 20;
					result += trace[index--] * 19;
					result += trace[index--] * 18;
					result += trace[index--] * 17;
					result += trace[index--] * 16;
					result += trace[index--] * 15;
					result += trace[index--] * 14;
					result += trace[index--] * 13;
					result += trace[index--] * 12;
					result += trace[index--] * 11;
					result += trace[index--] * 10;
					result += trace[index--] * 9;
					result += trace[index--] * 8;
					result += trace[index--] * 7;
					result += trace[index--] * 6;
					result += trace[index--] * 5;
					result += trace[index--] * 4;
					result += trace[index--] * 3;
					result += trace[index--] * 2;
					result += trace[index--];
					result32 = (Int32)( result >> 10 );
					return result32;
				case 7:
					result += trace[index--];
					result += trace[index--] * 2;
					result += trace[index--] * 3;
					result += trace[index--] * 4;
					result += trace[index--] * 5;
					result += trace[index--] * 6;
					result += trace[index--] * 7;
					result += trace[index--] * 8;
					result += trace[index--] * 9;
					result += trace[index--] * 10;
					result += trace[index--] * 11;
					result += trace[index--] * 12;
					result += trace[index--] * 13;
					result += trace[index--] * 14;
					result += trace[index--] * 15;
					result += trace[index--] * 16;
					result += trace[index--] * 17;
					result += trace[index--] * 18;
					result += trace[index--] * 19;
					result += trace[index--] * 20;
					result += trace[index--] * 21;
					result += trace[index--] * 22;
					result += trace[index--] * 23;
					result += trace[index--] * 24;
					result += trace[index--] * 25;
					result += trace[index--] * 26;
					result += trace[index--] * 27;
					result += trace[index--] * 28;
					result += trace[index--] * 29;
					result += trace[index--] * 30;
					result += trace[index--] * 31;
					result += trace[index--] * 32;
					result += trace[index--] * 33;
					result += trace[index--] * 34;
					result += trace[index--] * 35;
					result += trace[index--] * 36;
					result += trace[index--] * 37;
					result += trace[index--] * 38;
					result += trace[index--] * 39;
					result += trace[index--] * 40;
					result += trace[index--] * 41;
					result += trace[index--] * 42;
					result += trace[index--] * 43;
					result += trace[index--] * 44;
					result += trace[index--] * 45;
					result += trace[index--] * 46;
					result += trace[index--] * 47;
					result += trace[index--] * 48;
					result += trace[index--] * 49;
					result += trace[index--] * 50;
					result += trace[index--] * 51;
					result += trace[index--] * 52;
					result += trace[index--] * 53;
					result += trace[index--] * 54;
					result += trace[index--] * 55;
					result += trace[index--] * 56;
					result += trace[index--] * 57;
					result += trace[index--] * 58;
					result += trace[index--] * 59;
					result += trace[index--] * 60;
					result += trace[index--] * 61;
					result += trace[index--] * 62;
					result += trace[index--] * 63;
					result += trace[index--] * 64;
					result += trace[index--] * 63;
					result += trace[index--] * 62;
					result += trace[index--] * 61;
					result += trace[index--] * 60;
					result += trace[index--] * 59;
					result += trace[index--] * 58;
					result += trace[index--] * 57;
					result += trace[index--] * 56;
					result += trace[index--] * 55;
					result += trace[index--] * 54;
					result += trace[index--] * 53;
					result += trace[index--] * 52;
					result += trace[index--] * 51;
					result += trace[index--] * 50;
					result += trace[index--] * 49;
					result += trace[index--] * 48;
					result += trace[index--] * 47;
					result += trace[index--] * 46;
					result += trace[index--] * 45;
					result += trace[index--] * 44;
					result += trace[index--] * 43;
					result += trace[index--] * 42;
					result += trace[index--] * 41;
					result += trace[index--] * 40;
					result += trace[index--] * 39;
					result += trace[index--] * 38;
					result += trace[index--] * 37;
					result += trace[index--] * 36;
					result += trace[index--] * 35;
					result += trace[index--] * 34;
					result += trace[index--] * 33;
					result += trace[index--] * 32;
					result += trace[index--] * 31;
					result += trace[index--] * 30;
					result += trace[index--] * 29;
					result += trace[index--] * 28;
					result += trace[index--] * 27;
					result += trace[index--] * 26;
					result += trace[index--] * 25;
					result += trace[index--] * 24;
					result += trace[index--] * 23;
					result += trace[index--] * 22;
					result += trace[index--] * 21;
					result += trace[index--] * 20;
					result += trace[index--] * 19;
					result += trace[index--] * 18;
					result += trace[index--] * 17;
					result += trace[index--] * 16;
					result += trace[index--] * 15;
					result += trace[index--] * 14;
					result += trace[index--] * 13;
					result += trace[index--] * 12;
					result += trace[index--] * 11;
					result += trace[index--] * 10;
					result += trace[index--] * 9;
					result += trace[index--] * 8;
					result += trace[index--] * 7;
					result += trace[index--] * 6;
					result += trace[index--] * 5;
					result += trace[index--] * 4;
					result += trace[index--] * 3;
					result += trace[index--] * 2;
					result += trace[index--];
					result32 = (Int32)( result >> 12 );
					return result32;
				case 8:
					int d = 0;
					// The first loop multiplies by d = 1 to 128 and leaves d at 129; after the
					// decrement the second loop starts from 127, so the weights run 1 to 128 and
					// back over 255 samples and sum to 128 squared, 16384 = 1 << 14.
					while( ( d += 1 ) <= 128 )
						result += trace [ index-- ] * d;

					d -= 1;

					while( ( d -= 1 ) > 0 )
						result += trace [ index-- ] * d;
							
					result32 = (Int32)( result >> 14 );
					return result32;

				default:
					return trace[index];
			}
		}

		/// <summary>
		/// Trailing plain mean: filters 2 to 8 average 4, 8, 16 up to 256 samples ending at index
		/// and divide by a shift, while filter 1 averages 8 samples and divides with /8. Unlike the
		/// pyramid, the window is not centred, so the output lags the input by about half a window.
		/// </summary>
		public static Int32 GetSampleValueBoxcar ( Int32 filterCode , Int32 index , IListBasic<Int32> trace )
		{
			// index is raised so the window's oldest sample is position 0: filter 4 lifts any
			// index below 15 to 15, so the first 16 outputs are equal.
			switch ( filterCode )
			{
				case 1:
					if ( index < 7 ) index = 7;
					break;
				case 2:
					if ( index < 3 ) index = 3;
					break;
				case 3:
					if ( index < 7 ) index = 7;
					break;
				case 4:
					if ( index < 15 ) index = 15;
					break;
				case 5:
					if ( index < 31 ) index = 31;
					break;
				case 6:
					if ( index < 63 ) index = 63;
					break;
				case 7:
					if ( index < 127 ) index = 127;
					break;
				case 8:
					if ( index < 255 ) index = 255;
					break;
			}

			// Returns the last sample when even the raised index is past the end; filter 8 on a
			// 200-sample trace gives the last sample everywhere.
			if ( index >= trace.Length )
				return trace [ trace.Length - 1 ];

			Int64 result = 0;
			switch( filterCode )
			{
				case 0:
					// Do Not Filter
					if ( index < 0 ) index = 0;  // Fixes negative index value issue when ramping up the signal at trace start
					return trace [ index ];
				case 1:
					// 8q
					for( Int32 x = 0; x < 8; x++)
						result += trace[index--];
					return (Int32)( result / 8 );
				case 2:
					for( Int32 x = 0; x < 4; x++)
						result += trace[index--];
					return (Int32)( result >> 2 );
				case 3:
					for( Int32 x = 0; x < 8; x++)
						result += trace[index--];
					return (Int32)(result >> 3);
				case 4:
					for( Int32 x = 0; x < 16; x++)
						result += trace[index--];
					return (Int32)( result >> 4 );
				case 5:
					for( Int32 x = 0; x < 32; x++)
						result += trace[index--];
					return (Int32)( result >> 5 );
				case 6:
					for( Int32 x = 0; x < 64; x++)
						result += trace[index--];
					return (Int32)( result >> 6 );
				case 7:
					for( Int32 x = 0; x < 128; x++)
						result += trace[index--];
					return (Int32)( result >> 7 );
				case 8:
					for( Int32 x = 0; x < 256; x++)
						result += trace[index--];
					return (Int32)( result >> 8 );
			}

			return trace[index];
		}

		/// <summary>
		/// Clamping read: negative positions give the first sample and positions past the end give
		/// the last, so the window loops may run off either end. The list must not be empty.
		/// </summary>
		public static Int64 GetSampleValue ( List<Int32> list , Int32 index )
		{
			if ( index < 0 )
				return list [ 0 ];
			else if ( index >= list.Count )
				return list [ list.Count - 1 ];
			else
				return list [ index ];
		}

		/// <summary>
		/// Array version of the list reader, with the same clamping at both ends.
		/// </summary>
		public static Int64 GetSampleValue ( Int32[] list , Int32 index )
		{
			if ( index < 0 )
				return list [ 0 ];
			else if ( index >= list.Length )
				return list [ list.Length - 1 ];
			else
				return list [ index ];
		}

		#region Calculate

		/// <summary>
		/// Turns a peak's raw area or height into a calibrated value: the measure chosen by
		/// iCal.AnalysisMethod, optionally minus a straight baseline, divided by Factor, plus B.
		/// Any method other than the four handled leaves the measure at 0, so the result is just B.
		/// </summary>
		public static Single CalculateTCDData ( IAnalysisResultItemTCD iRes , IMoleComponentCalItemTCD iCal )
		{
			// Get the area/height properly adjusted for baseline removal
			double area = 0;
			switch ( iCal.AnalysisMethod )
			{
				case edbAnalyticalMethod.Area:
				case edbAnalyticalMethod.FixedArea:
					if ( iCal.BaselineRemovalMethod == edbBaselineMethod.Slope )
					{
						Int64 lArea = iRes.RawArea;

						// Slope correction subtracts the area under the straight baseline from
						// start to stop. With StartVl 100, StopVl 40 and Tm 0 to 10, that is
						// (40 + 30) * 11 = 770. A negative result is clamped to 0.
						Int64 pWidth = ( iRes.StopTm - iRes.StartTm ) + 1;
						Int64 off = Math.Min ( iRes.StartVl , iRes.StopVl );
						Int64 siz = Math.Max ( iRes.StartVl , iRes.StopVl );
						Int64 correction = ( off + ( siz - off ) / 2 ) * pWidth;
						lArea = lArea - correction;
						if ( lArea < 0 )
							lArea = 0;

						area = lArea;
					}
					else
					{
						area = iRes.RawArea;
					}
					break;

				case edbAnalyticalMethod.Height:
				case edbAnalyticalMethod.FixedHeight:
					if ( iCal.BaselineRemovalMethod == edbBaselineMethod.Slope )
					{
						Int64 lHeight = iRes.RawHeight;

						// Baseline slope uses integer division, so fractional slopes truncate
						// toward zero. When StopTm equals StartTm the slope is taken as 0.
						Int64 PeakSlope = ( iRes.StopTm != iRes.StartTm ) ? ( (Int64)(iRes.StopVl) - (Int64)(iRes.StartVl) ) / ( (Int64)(iRes.StopTm)-(Int64)(iRes.StartTm) ) : 0;
						// PeakOffset is the baseline at MaxTm. With StartVl 100, StopVl 40, Tm 0
						// to 10, MaxTm 4 and RawHeight 500: the slope is -6, PeakOffset is 76, and
						// the height is 500 + 40 - 76 = 464. Unlike the area path, a negative
						// height is not clamped.
						Int64 PeakOffset = ( PeakSlope * ( (Int64)(iRes.MaxTm)-(Int64)(iRes.StartTm) ) + (Int64)(iRes.StartVl) );
						Int64 off = Math.Min ( iRes.StartVl , iRes.StopVl );
						lHeight = ( (Int64)( lHeight ) ) + off;
						lHeight = lHeight - PeakOffset;

						area = lHeight;
					}
					else
					{
						area = iRes.RawHeight;
					}
					break;
			}

			// The division is done in double, so a Factor of 0 gives an infinite or NaN result
			// rather than an exception.
			return (Single)( area / iCal.Factor ) + iCal.B;
		}

		/// ---------------------------------------------------------------
		/// <summary>
		/// Gets the specified number of values from a trace in order from
		/// high to low...  (bubble sort...  oof)
		/// </summary>
		/// ---------------------------------------------------------------
		private static void GetSortedSampleValues ( Int32 index , List<Int32> sData , Int32[] data )
		{
			// Each new sample, read backward from index with clamping, is swapped toward the front
			// while it exceeds its neighbour, so data ends in descending order: samples 3, 9, 5
			// give 9, 5, 3. data.Length sets how many are read.
			Int32 tmp;

			for ( Int32 y = 0; y < data.Length; y ++ )
			{
				data [ y ] = (Int32)GetSampleValue ( sData , index-- );
				for ( Int32 x = y; x > 0; x-- )
					if ( data [ x ] > data [ x-1 ] )
					{
						tmp = data[x-1];
						data [ x-1 ] = data[x];
						data [ x ] = tmp;
					}
			}
		}

		/// <summary>
		/// Each entry is a sample minus the one before it, read at index and index - 1, and the
		/// next pair starts two positions further back, so pairs never overlap. Entries end in
		/// descending order, sorted the same way as in GetSortedSampleValues.
		/// </summary>
		private static void GetSortedNoiseValues ( Int32 index , List<Int32> sData , Int32[] data )
		{
			Int32 tmp;
			Int32 fr;
			Int32 to;

			for ( Int32 y = 0; y < data.Length; y++ )
			{
				fr = (Int32)GetSampleValue ( sData , index-- );
				to = (Int32)GetSampleValue ( sData , index-- );
				tmp = fr - to;
				data [ y ] = tmp;				
				for ( Int32 x = y; x > 0; x-- )
					if ( data [ x ] > data [ x-1 ] )
					{
						tmp = data[x-1];
						data [ x-1 ] = data[x];
						data [ x ] = tmp;
					}
			}
		}

		/// <summary>
		/// Mean of the sixteen sBuf entries, found by shifting the Int64 sum right 4;
		/// LoadBufferNoise must run first or this averages stale data.
		/// </summary>
		private static Int32 GetAverage ()
		{
			Int64 result = 0;

			for ( Int32 x = 0; x < sBufSz; x++ )
			{
				 result += sBuf [ x ];
			}

			return (Int32)( result >> 4 );
		}

		private static void LoadBufferNoise ( Int32 index , List<Int32> sData )
		{
			// The sixteen differences cover positions index - 9 through index + 6, each minus its
			// predecessor: index 20 fills sBuf[0] with s[11] - s[10].
			index -= 9;

			for ( Int32 x = 0; x < sBufSz; x++ )
			{
				sBuf [ x ] = (Int32)( GetSampleValue ( sData , index ) - GetSampleValue ( sData , index-1 ) );
				index ++;
			}
		}

		/// <summary>
		/// Replays a fixed elimination on packed in three rounds, one per row k: scale row k by the
		/// reciprocal pivot stored in column 3, then subtract that row times the multiplier stored
		/// in column k from the other two rows. The rounds must run in the order 0, 1, 2, the order
		/// in which GetIdentity records its steps.
		/// </summary>
		private static void ProcOn16 ()
		{
			packed [ 0 ] = packed [ 0 ] * ident16 [ 0 , 3 ];
			packed [ 1 ] -= packed[0] * ident16[1,0];
			packed [ 2 ] -= packed[0] * ident16[2,0];

			packed [ 1 ] = packed [ 1 ] * ident16 [ 1 , 3 ];
			packed [ 0 ] -= packed[1] * ident16[0,1];
			packed [ 2 ] -= packed[1] * ident16[2,1];

			packed [ 2 ] = packed [ 2 ] * ident16 [ 2 , 3 ];
			packed [ 0 ] -= packed[2] * ident16[0,2];
			packed [ 1 ] -= packed[2] * ident16[1,2];
		}
		/// <summary>
		/// Same 16-point rounds, applied to a caller's array of at least three entries instead of
		/// the shared packed.
		/// </summary>
		public static void ProcOn16 ( Double[] packedDat )
		{
			packedDat[ 0 ] = packedDat[ 0 ] * ident16[ 0 , 3 ];
			packedDat[ 1 ] -= packedDat[0] * ident16[1,0];
			packedDat [ 2 ] -= packedDat[0] * ident16[2,0];
            
			packedDat [ 1 ] = packedDat [ 1 ] * ident16 [ 1 , 3 ];
			packedDat [ 0 ] -= packedDat [ 1 ] * ident16 [ 0 , 1 ];
			packedDat [ 2 ] -= packedDat [ 1 ] * ident16 [ 2 , 1 ];

			packedDat [ 2 ] = packedDat [ 2 ] * ident16 [ 2 , 3 ];
			packedDat [ 0 ] -= packedDat [ 2 ] * ident16 [ 0 , 2 ];
			packedDat [ 1 ] -= packedDat [ 2 ] * ident16 [ 1 , 2 ];
		}

		/// <summary>
		/// Same three rounds using the 32-point table.
		/// </summary>
		private static void ProcOn32 ()
		{
			packed [ 0 ] = packed [ 0 ] * ident32 [ 0 , 3 ];
			packed [ 1 ] -= packed[0] * ident32[1,0];
			packed [ 2 ] -= packed[0] * ident32[2,0];

			packed [ 1 ] = packed [ 1 ] * ident32 [ 1 , 3 ];
			packed [ 0 ] -= packed[1] * ident32[0,1];
			packed [ 2 ] -= packed[1] * ident32[2,1];

			packed [ 2 ] = packed [ 2 ] * ident32 [ 2 , 3 ];
			packed [ 0 ] -= packed[2] * ident32[0,2];
			packed [ 1 ] -= packed[2] * ident32[1,2];
		}

		/// <summary>
		/// Same three rounds using the 60-point table, whose entries are doubles.
		/// </summary>
		private static void ProcOn60 ()
		{
			packed [ 0 ] = packed [ 0 ] * ident60 [ 0 , 3 ];
			packed [ 1 ] -= packed[0] * ident60[1,0];
			packed [ 2 ] -= packed[0] * ident60[2,0];

			packed [ 1 ] = packed [ 1 ] * ident60 [ 1 , 3 ];
			packed [ 0 ] -= packed[1] * ident60[0,1];
			packed [ 2 ] -= packed[1] * ident60[2,1];

			packed [ 2 ] = packed [ 2 ] * ident60 [ 2 , 3 ];
			packed [ 0 ] -= packed[2] * ident60[0,2];
			packed [ 1 ] -= packed[2] * ident60[1,2];
		}

		/// <summary>
		/// Same three rounds using the 15-point table; ProcSpecial15 relies on this one.
		/// </summary>
		private static void ProcOn15 ()
		{
			packed [ 0 ] = packed [ 0 ] * ident15 [ 0 , 3 ];
			packed [ 1 ] -= packed[0] * ident15[1,0];
			packed [ 2 ] -= packed[0] * ident15[2,0];

			packed [ 1 ] = packed [ 1 ] * ident15 [ 1 , 3 ];
			packed [ 0 ] -= packed[1] * ident15[0,1];
			packed [ 2 ] -= packed[1] * ident15[2,1];

			packed [ 2 ] = packed [ 2 ] * ident15 [ 2 , 3 ];
			packed [ 0 ] -= packed[2] * ident15[0,2];
			packed [ 1 ] -= packed[2] * ident15[1,2];
		}
		/// <summary>
		/// Same 15-point rounds, applied to a caller's array instead of the shared packed.
		/// </summary>
		public static void ProcOn15 ( Double[] packedDat )
		{
			packedDat [ 0 ] = packedDat [ 0 ] * ident15 [ 0 , 3 ];
			packedDat [ 1 ] -= packedDat[0] * ident15[1,0];
			packedDat [ 2 ] -= packedDat[0] * ident15[2,0];

			packedDat [ 1 ] = packedDat [ 1 ] * ident15 [ 1 , 3 ];
			packedDat [ 0 ] -= packedDat[1] * ident15[0,1];
			packedDat [ 2 ] -= packedDat[1] * ident15[2,1];

			packedDat [ 2 ] = packedDat [ 2 ] * ident15 [ 2 , 3 ];
			packedDat [ 0 ] -= packedDat[2] * ident15[0,2];
			packedDat [ 1 ] -= packedDat[2] * ident15[1,2];
		}

		/// <summary>
		/// Scans count samples forward from index and returns the position of the first smallest
		/// value, because the strict comparison keeps the earliest of equal values. The position is
		/// the scan position itself, not clamped, so it can lie outside the list when the window
		/// runs past an end.
		/// </summary>
		private static Int32 GetMinIndex ( Int32 index , List<Int32> sData , Int32 count )
		{
			Int32 result = (Int32)GetSampleValue ( sData , index++ );
			Int32 rIdx = ( index - 1 );

			for ( Int32 c = 0 ; c < ( count - 1 ) ; c++ )
			{
				Int32 value = (Int32)GetSampleValue ( sData , index++ );

				if ( value < result )
				{
					result = value;
					rIdx = ( index - 1 );
				}
			}

			return rIdx;
		}

		/// <summary>
		/// Forward scan like GetMinIndex, returning the position of the first largest value, also
		/// unclamped.
		/// </summary>
		private static Int32 GetMaxIndex ( Int32 index , List<Int32> sData , Int32 count )
		{
			Int32 result = (Int32)GetSampleValue ( sData , index++ );
			Int32 rIdx = ( index - 1 );

			for ( Int32 c = 0 ; c < ( count - 1 ) ; c++ )
			{
				Int32 value = (Int32)GetSampleValue ( sData , index++ );

				if ( value > result )
				{
					result = value;
					rIdx = ( index - 1 );
				}
			}

			return rIdx;
		}

		/// <summary>
		/// Fills pBuf with 1-2-1 smoothed samples: pBuf[i] = (s[index+i-1] + 2*s[index+i] +
		/// s[index+i+1]) &gt;&gt; 2, so neighbours 4, 8, 12 give 8. l, c and n slide one step per
		/// entry, so after the first two reads each new sample is read once.
		/// </summary>
		private static void LoadPBuf ( Int32 index , List<Int32> sData , Int32[] pBuf )
		{
			Int32 l = (Int32)GetSampleValue ( sData , index-1 );
			Int32 c = (Int32)GetSampleValue ( sData , index++ );
			Int32 n;
			Int32 av;

			for ( Int32 i = 0; i < pBuf.Length; i ++ )
			{
				n = (Int32)GetSampleValue ( sData , index++ );
				av = ( l + ( c * 2 ) + n ) >> 2;
				pBuf [ i ] = av;
				l = c;
				c = n;
			}
		}

		/// <summary>
		/// ProcSpecial starts the 15-sample window 7 positions before index, so index sits at t =
		/// 7; the result treats packed as a + b*t + c*t² evaluated there.
		/// </summary>
		private static Int32 ProcSpecial15 ( Int32 index , List<Int32> sData )
		{
			ProcSpecial ( index , sData , pBuf15 );

			ProcOn15 ();

			Int32 result = (Int32)( packed [ 0 ] + ( 7.0 * packed [ 1 ] ) + ( 49.0 * packed [ 2 ] ) );
			return result;
		}

		/// <summary>
		/// The 60-sample window starts at index - 30, so index sits at t = 30 and the value is a +
		/// 30b + 900c; each term is cut to Int32 before the sum.
		/// </summary>
		private static Int32 ProcSpecial60 ( Int32 index , List<Int32> sData )
		{
			ProcSpecial ( index , sData , pBuf60 );

			ProcOn60 ();
			Int32 a = (Int32)packed [ 0 ];
			Int32 b = (Int32)( packed [ 1 ] * 30.0 );
			Int32 c = (Int32)( packed [ 2 ] * 900.0 );
			Int32 d = b + c;
			Int32 result = a + d;
			return result;
		}

		/// <summary>
		/// Builds the right-hand sums for the fit: the window starts half its length before index,
		/// then packed[0], packed[1] and packed[2] collect the sums of y, t*y and t²*y over t = 0
		/// to length - 1, with each product formed in Int64.
		/// </summary>
		private static void ProcSpecial ( Int32 index , List<Int32> sData , Int32[] pBuf )
		{
			index -= ( pBuf.Length / 2 );

			// packed is shared and a ProcOn call leaves its results there, so it must be cleared
			// before new sums accumulate.
			packed [ 0 ] = packed [ 1 ] = packed [ 2 ] = 0.0;

			LoadPBuf ( index , sData , pBuf );

			Int32 pSum = 0;
			for ( Int32 c= 0; c < pBuf.Length; c ++ )
			{
				Int64 buf = pBuf[c];
				packed[0] += (double)( buf );
				packed[1] += (double)( buf * (Int64)pSum );
				packed[2] += (double)( buf * (Int64)( pSum * pSum ) );
				pSum ++;
			}
		}

		/// <summary>
		/// Builds the matrix of power sums, sum of t^(i+j) over t = 0 to sampleCount - 1, for a
		/// polynomial of degree polySize. It runs Gauss-Jordan elimination without row swaps and
		/// returns the steps rather than the inverse: the last column holds each row's reciprocal
		/// pivot, each off-diagonal cell holds the multiplier used to clear it, and the diagonal
		/// stays 0. The result has polySize + 1 rows and polySize + 2 columns, the shape of the
		/// ProcOn tables.
		/// </summary>
		public static double[ , ] GetIdentity ( Int32 sampleCount , UInt32 polySize )
		{
			UInt32 adjOrd = polySize + 1;
			UInt32 adjOrd2 = polySize + 2;
			UInt32 adjOrdIdx = adjOrd - 1;
			UInt32 adjOrdIdx2 = adjOrd2 - 1;
			double[ , ] middle = new double[ adjOrd , adjOrd];
			double pv;
			UInt64 x , y , z , m;
			// Set up a decomposition of Xt.X, then flip that matrix by LUP decomposition...    Xt.X words lots better than A.T.tran(A), but...   I can't trust that...  no one can.
			for( Int32 ordinal = 0 ; ordinal < sampleCount ; ordinal ++ )
			{
				// The first loop adds t^x to every cell on the anti-diagonal y + z = x, up to x =
				// polySize. pv leaves that loop at t^(polySize+1), so the second loop fills the
				// lower anti-diagonals up to y + z = 2*polySize. With sampleCount 16 and polySize
				// 2, the top row becomes 16, 120, 1240; at t = 0, pv starts at 1, so 0 to the
				// power 0 counts as 1.
				pv = 1;
				for( x = 0 ; x < adjOrd ; x ++ )
				{
					z = x;
					for( y = 0 ; y <= x ; y ++ )
					{
						middle[ y , z ] += pv;
						z --;
					}

					pv *= ordinal;
				}
				
				for( x = 1 ; x < adjOrd ; x ++ )
				{
					z = adjOrdIdx;
					for( y = x ; y < adjOrd ; y ++ )
					{
						middle[ y , z ] += pv;
						z --;
					}

					pv *= ordinal;
				}
			}

			// to allow for inverse while the projection denominators are set up
			double[ , ] ret = new double[ adjOrd , adjOrd2];			
			z = 0;
			for ( y = 0; y < adjOrd ; y ++ )
			{
				pv = middle [ y , z ];
				// A zero pivot stores 0 as its reciprocal and zeroes the row instead of dividing
				// by zero.
				if ( pv != 0 ) pv = 1 / pv;
				ret [ y , (Int32)adjOrdIdx2] = pv;				
				// middle has polySize + 1 columns, which equals adjOrdIdx2, so this loop scales
				// the rest of row y from the pivot column on.
				for ( x = z; x < adjOrdIdx2 ; x ++ )
				{
					middle[ y , x ] *= pv;
				}

				for ( x = 0; x < adjOrd ; x ++ )
				{
					if ( x != y )
					{
						// The multiplier is recorded before row x is reduced; a ProcOn method
						// later multiplies the scaled row by this value.
						pv = middle [ x , z ];
						ret [ x , (Int32)z ] = pv;
						for ( m = z; m < adjOrdIdx2 ; m ++ )
						{
							middle [ x , m ] -= middle[ y , m ] * pv;
						}
					}
				}

				z ++;
			}

			return ret;
		}

		#region iFFT

		/// <summary>
		/// Low-pass by transform: it runs the transform over input in place, so input is
		/// overwritten, then copies the first elimIndex entries to output with the rest zeroed,
		/// runs the reverse direction on output and rescales. output must be at least as long as
		/// input.
		/// </summary>
		static void _iFFT ( float[] input , float[] output , Int32 elimIndex )
		{
			_iFFT ( 1f , input );	// Populate the ifft vector

			for( Int32 x = 0; x < input.Length; x ++ )
				output[x] = ( x >= elimIndex ) ? 0f : input[x];

			_iFFT ( -1f , output );	// Perform the reverse ifft
			_scaleOutput ( output );
		}

		/// <summary>
		/// In-place radix-2 pass that uses only the cosine term, so the values stay real. N must be
		/// a power of two for the bit reversal and the doubling block loop to cover the whole
		/// array. Each butterfly halves its sum and difference, so a full pass scales everything by
		/// 1/N.
		/// </summary>
		static void _iFFT ( float dir , float[] data )
		{
			Int32 N = data.Length;
			_bitReverse ( data , N );
			float cosComp;
			for ( Int32 blockEnd = 2; blockEnd <= N; blockEnd <<= 1 )
			{
				// d is the angle step for this block size; dir = -1 flips its sign, but cosine is
				// even, so both directions apply the same factors.
				float d = 2 * (float)Math.PI / blockEnd * dir;
				for ( Int32 i = 0; i < ( blockEnd / 2 ); i ++ )
				{
					cosComp = (float)Math.Cos ( i * d );
					for ( Int32 j = 0; j < N; j += blockEnd )
					{
						Int32 n = j + i;
						Int32 n2 = ( j + i ) + ( blockEnd / 2 );
						float comp1 = data [ n ];
						float comp2 = data [ n2 ] * cosComp;
						data [ n ] = ( comp1 + comp2 ) / 2f;
						data [ n2 ] = ( comp1 - comp2 ) / 2f;
					}
				}
			}
		}

		/// <summary>
		/// Multiplies each entry by the array length to undo the halving of the last pass: with 8
		/// entries the three stages divide by 8, and multiplying by 8 restores the scale.
		/// </summary>
		static void _scaleOutput ( float[] output )
		{
			float div = (float)( output.Length );
			for ( Int32 x = 0; x < output.Length; x ++ )
				output [ x ] *= div;
		}

		/// <summary>
		/// target counts in bit-reversed order alongside position, and swapping only when position
		/// &lt; target exchanges each pair once. For N = 8 this swaps 1 with 4 and 3 with 6, and
		/// the last position reverses to itself, so the loop stops before it.
		/// </summary>
		static void _bitReverse ( float[] data , Int32 N )
		{
			Int32 target = 0;
			for ( Int32 position = 0; position < ( N - 1 ); position ++ )
			{
				if ( position < target )
				{
					float temp1 = data [ position ];
					data [ position ] = data [ target ];
					data [ target ] = temp1;
				}

				// Adds one to target in reversed bit order: set bits are cleared from the top mask
				// downward, then the first clear bit is set.
				Int32 mask = ( N >> 1 );
				while ( mask <= target )
				{
					target -= mask;
					mask >>= 1;
				}
				target += mask;
			}
		}


		#endregion iFFT

		#endregion

		#endregion
	}
}
