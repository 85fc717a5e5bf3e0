/*
 * Turns device data into display and report text. It covers a packed real-time-clock record with a
 * seconds count and stream I/O, and a two-way mapping between device byte codes 128–254 and code
 * page 437 characters. It also holds static routines that write section headers, tab-separated
 * grids and rows into a ReportDocument. The Report* routines share ReportSectionHeader and
 * ValueToString, which turn stored indexes and bitmasks into names through the application's
 * analog input, discrete output and monitored event sections. Timed events are sorted by three
 * lookup tables into columns before a table is printed, and the remaining helpers format packed
 * decimal dates and times and gather reflection attributes for a property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Text;
using Mibedor.Devices.Drawing;


namespace Mibedor.Devices.Utilities
{
	/// <summary>
	/// Global functions and classes for formatting
	/// </summary>
	/// <remarks>Include in end-user class library if used</remarks>
	internal sealed class Formatting
	{
		#region Device DateTime Utilities

        /// <summary>
        /// Convenient structure to represent a date and time aquired from a device 
        /// (values are in binary format, and are not converted to BCD).
        /// </summary>
        public struct RTCData
        {
            public byte Second;
            public byte Minute;
            public byte Hour;
            public byte DayOfWeek;
            public byte Day;
            public byte Month;
            /// <summary>
            /// Holds only the last two digits of the year (0–99 when set by the constructor);
            /// ToString adds 2000 and GetTimestamp counts years from 00.
            /// </summary>
            public byte Year;
            /// <summary>
            /// Always zero when built from a DateTime; it is still read and written so the record
            /// stays eight bytes long on the stream.
            /// </summary>
            public byte Spare;

            /// <summary>
            /// DayOfWeek is stored as the enum's integer value, so Sunday is 0 and Saturday is 6.
            /// </summary>
            public RTCData( DateTime dt )
            {
                Second = (byte)dt.Second;
                Minute = (byte)dt.Minute;
                Hour = (byte)dt.Hour;
                DayOfWeek = (byte)dt.DayOfWeek;
                Day = (byte)dt.Day;
                Month = (byte)dt.Month;
                Year = (byte)(dt.Year %100);
                Spare = 0;
            }

            /// <summary>
            /// Counts seconds from 00:00:00 on 1 January of year 00 by adding whole days for the
            /// years, months and days, then scaling through hours, minutes and seconds. Example, 1
            /// March 2004 00:00:00: 4*365 + 4/4 = 1461, leap year with Month 3 adds 1 to make 1462,
            /// MonthTable[2] adds 59 to make 1521, day 1 adds 0, and 1521*86400 = 131,414,400.
            /// </summary>
            public uint GetTimestamp()
            {
                uint timestamp;
                byte yr = this.Year;
                timestamp = (uint)((yr * 365));
                timestamp += (uint)(yr / 4);
                // Year 00 and every fourth year are leap years here. In a leap year only dates
                // after February get that year's extra day. In any other year the extra 1 stands
                // for year 00's leap day, because yr/4 then counts only leap years 04, 08 and so
                // on up to yr. Example: yr 5 gives 1825 + 1 + 1 = 1827 days.
                if (yr % 4 == 0)
                {
                    if (this.Month > 2)
                        timestamp++;
                }
                else
                    timestamp++;

                // Month is 1-based; a zero month is treated as January, and a month past 12 falls
                // outside MonthTable and adds no days.
                yr = this.Month;
                if (yr > 0)
                    yr--;
                timestamp += (uint)((yr < MonthTable.Length) ? (int)MonthTable[yr] : 0);

                // Day is 1-based, so the first of the month adds no days; a zero day is treated
                // the same as day 1.
                yr = this.Day;
                if (yr > 0)
                    yr--;
                timestamp += yr;
                timestamp *= 24;
                timestamp += this.Hour;
                timestamp *= 60;
                timestamp += this.Minute;
                timestamp *= 60;
                timestamp += this.Second;

                return timestamp;
            }

            /// <summary>
            /// Days elapsed before the start of each month in a non-leap year; leap days are added
            /// separately in GetTimestamp.
            /// </summary>
            private static uint[] MonthTable = new uint[] { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };

            /// <summary>
            /// Pads single digits with a leading zero so 7 prints as "07"; values of 10 or more
            /// print unchanged.
            /// </summary>
            private string Digit( byte digit )
            {
                return digit < 10 ? string.Format("0{0}", digit) : string.Format("{0}", digit);
            }

            /// <summary>
            /// Reads eight single bytes in the same field order that Write uses; changing the order
            /// on one side breaks round-tripping.
            /// </summary>
            public void Read( System.IO.Stream stream )
            {
                this.Second = Serialization.ReadByte(stream);
                this.Minute = Serialization.ReadByte(stream);
                this.Hour = Serialization.ReadByte(stream);
                this.DayOfWeek = Serialization.ReadByte(stream);
                this.Day = Serialization.ReadByte(stream);
                this.Month = Serialization.ReadByte(stream);
                this.Year = Serialization.ReadByte(stream);
                this.Spare = Serialization.ReadByte(stream);
            }

            public void Write(  System.IO.Stream stream )
            {
                Serialization.Write(this.Second, stream);
                Serialization.Write(this.Minute, stream);
                Serialization.Write(this.Hour, stream);
                Serialization.Write(this.DayOfWeek, stream);
                Serialization.Write(this.Day, stream);
                Serialization.Write(this.Month, stream);
                Serialization.Write(this.Year, stream);
                Serialization.Write(this.Spare, stream);
            }

            /// <summary>
            /// Prints day/month/year then time, for example "05/03/2024 07:08:09" for Day 5, Month
            /// 3, Year 24, 07:08:09.
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0}/{1}/{2} {3}:{4}:{5}",
                        Digit(this.Day), Digit(this.Month), this.Year + 2000, Digit(this.Hour), Digit(this.Minute), Digit(this.Second));
            }
        }
		#endregion

		#region Device UIString Transposition

		/// <summary>
        /// Info about ASCII extended characters
		/// </summary>
		public class ExtendedCharacter
		{
			/// <summary>Fount desired character
            /// on user display</summary>
			public char CharacterCode;

            /// <summary>
            /// A one-character string of CharacterCode, for use where a string rather than a char
            /// is needed.
            /// </summary>
            public string UserView;

			/// <summary>Return char code sent to the device</summary>
			public byte DeviceCode;
		
            /// <summary>
            /// index is the character's position in the upper half of code page 437, so DeviceCode
            /// is index + 128; index 96 gives device code 224.
            /// </summary>
            internal ExtendedCharacter(char user, int index)
            {
                this.CharacterCode = user;
                this.UserView = new string(user, 1);
                this.DeviceCode = (byte)(index + 128);
            }
		}

		/// <summary>
		/// Built lazily on the first call to any lookup below and then shared by all of them; it
		/// stays null until then.
		/// </summary>
		private static ExtendedCharacter[] extChCache = null;

		private static void _createExtenderCharacters()
		{
			if (extChCache == null )
			{
				// Bytes 128 to 255 in order, so position i in the decoded character array belongs
				// to device code i + 128.
				byte[] hBytes = new byte[128];
				for (int i=0; i<128; i++)
					hBytes[i] = (byte)(i + 128);
				System.Text.Encoding code = Encoding.GetEncoding("437");
				char[] chars = code.GetString( hBytes ).ToCharArray();
				// Position 126 (device code 254) is replaced with the Greek capital delta, so that
				// code maps to U+0394 rather than the code page 437 character.
				chars[126] = '\u0394';

				List<ExtendedCharacter> newTable = new List<ExtendedCharacter>();
				// Only positions 0–47 (without 30) and 96–126 get entries, 78 in all. Device codes
				// for the other positions, including 158, 176–223 and 255, have no entry and pass
				// through both conversions unchanged.
				for ( int i=0; i<48; i++ )
					if ( i != 30 )		// delta
                        newTable.Add( new ExtendedCharacter(chars[i], i) );
				for ( int i=96; i<127; i++ )
                    newTable.Add( new ExtendedCharacter( chars[i], i ) );
				// The cache is assigned only after the list is complete, so later calls see either
				// null or the full table.
				extChCache = newTable.ToArray(); 
			}
		}

		/// <summary>
		/// Get extended character attributes by character code
		/// </summary>
        /// <param name="c">Character code of info desired</param>
		/// <returns>Info for extended character</returns>
        public static ExtendedCharacter GetExtenderCharacterInfo( char c )
		{
			_createExtenderCharacters();
			// Characters 0–127 are never looked up and always give null, as does any higher
			// character with no table entry; the first match in table order wins.
			if ( c > 127 )
			{
				for ( int i=0; i<extChCache.Length; i++ )
                    if ( extChCache[i].CharacterCode == c )
						return extChCache[i];
			}
			return null;
		}

		/// <summary>
		/// Obtain the extended character table
		/// </summary>
        /// <returns>Extended character table</returns>
        public static ExtendedCharacter[] GetExtendedCharacters()
		{
			// Returns the cached array itself, so changes made to its entries are seen by every
			// later lookup and conversion.
			_createExtenderCharacters();
			return extChCache;
		}

		/// <summary>
		/// Transpose device ASCII codes to user display ASCII codes
		/// </summary>
		/// <param name="input">Original array (destroyed)</param>
		/// <returns>Transposed array</returns>
		public static char[] ANSIDeviceStringToUIString( char[] input )
		{
			_createExtenderCharacters();
			for ( int i=0; i<input.Length; i++ )
			{				
				// Only chars in 128–255 are treated as device codes; other chars are left as they
				// are. The array is changed in place and the same instance is returned.
				if ( input[i] > 127 && input[i] < 256 )
				{
					byte code = (byte) input[i];
					for ( int j=0; j<extChCache.Length; j++ )
					{
						// A code with no entry leaves the char unchanged, so unmapped device bytes
						// stay as raw chars 128–255.
						if ( extChCache[j].DeviceCode == code )
						{
                            input[i] = extChCache[j].CharacterCode;
							break;
						}
					}
				}
			}
			return input;
		}
		
		/// <summary>
        /// Transpose  user display ASCII codes to device ASCII codes
		/// </summary>
        /// <param name="input">Original array (destroyed)</param>
		/// <returns>Transposed array</returns>
		public static char[] ANSIUIStringToDeviceString( char[] input )
		{
			_createExtenderCharacters();
			for ( int i=0; i<input.Length; i++ )
			{
				// don't change inherent ANSI codes
				if ( input[i] > 127 )		
				{
					for ( int j=0; j<extChCache.Length; j++ )
					{
                        if ( extChCache[j].CharacterCode == input[i] )
						{
							input[i] = (char)extChCache[j].DeviceCode;
							break;
						}
					}
				}
			}
			return input;
		}
		#endregion

        #region Formatting Names and Descriptions

        /// <summary>
        /// Returns one name per id, in the same order as ids, each resolved with the same sensor
        /// class; an empty ids array gives an empty result.
        /// </summary>
        public static string[] GetObjectIDNames( int[] ids, edbSensorClass sCls )
        {
            string[] names = new string[ids.Length];
            
            for ( int i=0; i<ids.Length; i++ )
                names[i] = Language.Name( ids[i], sCls );
            
            return names;
        }
        #endregion

        #region Device data reporting routines (called by DeviceEvents.DeviceDocument)

        /// <summary>
        /// Shared by all callers of ReportSectionHeader; the default can be replaced through
        /// RegisterTitleFont.
        /// </summary>
        private static Font titleFont = new Font( "Microsoft Sans Serif", 12f, "FontStyle.Bold | FontStyle.Italic", -16777216 );

        /// <summary>
        /// Replaces the static title font for every header written afterwards in the process; only
        /// face name, size and style vary, and the colour value stays the same as the default.
        /// </summary>
        public static void RegisterTitleFont( string fName, float sz, string style )
        {
            titleFont = new Font( fName, sz, style, -16777216 );
        }

        public static string ReportSectionHeader( ReportDocument rpt, IDeviceSection iSec, IDeviceApplication pIApp )
        {
            // A negative ObjectID means the section has no object of its own, so the name comes
            // from the language table by SectionID; otherwise the object's own name is used.
            string usr = iSec.ObjectID < 0 ? Language.Name( iSec.SectionID, pIApp ) : iSec.ObjectName;
            // The title font is pushed only around the header and popped straight after, so
            // following text goes back to the font in use before the call.
            rpt.PushFont( titleFont );
            rpt.AddAreaHeader( usr );
            rpt.PopFont();
            return usr;
        }

        public static void ReportModbusSlave( ReportDocument rpt, IModbusSlave iSec, IDeviceApplication pIApp )
        {
            // Two-column grid header used for every category: the alias id and the variable path.
            string	idPpty = string.Format("{0}\t{1}",  Language.Name(450), Language.Name(0) );

            ReportSectionHeader( rpt, iSec, pIApp );

            rpt.Info.Add( string.Format( "{0}:\t {1}", Language.Name(213), iSec.Protocol ) );
            rpt.Info.Add( string.Format( "{0}:\t {1}", Language.Name(212), iSec.Address ) );

            // Categories with no elements are skipped completely, with no name line and no grid
            // header.
            int categoryCount = ProtocolCategories.GetCategoryCount(iSec.Protocol);
            
            for (int i = 0; i < categoryCount; i++)
            {
                int arrayCount = iSec.GetCount(i);
                
                if (arrayCount > 0)
                {
                    ProtocolCategories.Item category = ProtocolCategories.GetCategory(iSec.Protocol, i);
                    rpt.Info.Add(category.Name);

                    rpt.AddGridHeader(idPpty);
                    for (int j = 0; j < arrayCount; j++)
                    {
                        int id = iSec.GetAlias(i, j);
                        IVariableAttribute varAttr = iSec[i, j];
                        // Null slots and entries whose object name contains "Padding" are left
                        // out, so the alias numbers in a category can show gaps.
                        if ( varAttr != null && !varAttr.ObjectName.Contains( "Padding" ) )
                            rpt.Info.Add( string.Format( "{0}\t{1}", id, varAttr.ObjectPath ) );
                    }
                    // An empty line separates categories; the only grid terminator is written once
                    // after the last category.
                    rpt.Info.Add( string.Empty );
                }
            }

            rpt.AddGridTerminator();
            rpt.Info.Add( " " );
        }

        public static void ReportTimedEvents( ReportDocument rpt, ITimedEventTables iSec, IDeviceApplication pIApp )
        {
            ReportSectionHeader( rpt, iSec, pIApp );
            for ( int tableIndex = 0; tableIndex < iSec.Tables.Count; tableIndex++ )
            {
                ITimedEventTable tbl = iSec.Tables[tableIndex];

                if ( tbl.Events.Count <= 0 ) continue;

                string t = null;
                string tc = null;
                // The analyses section is looked up once per table; the first analysis whose
                // TimedEventTableIndex equals this table's index gives the cycle time text.
                IHybridAnalyses ha = iSec.App[SectionCode.Setup_Analyses] as IHybridAnalyses;
                int count = ha.Array.Count;
                for ( int i=0; i<count; i++ )
                    if ( ha.Array[i].TimedEventTableIndex == tableIndex )
                    {
                        tc = ha.Array[i].CycleTime;
                        break;
                    }
                
                int timestamp = 0;
                for ( int i=0; i<tbl.Events.Count; i++ )
                {
                    // If several start events exist, the last one in table order gives the start
                    // text. The loop also keeps the largest tick count of all events for the
                    // fallbacks below.
                    if ( tbl.Events[i].Code == (byte)edbAnalysisEventCode.TE_Analyze_Start )		// DT_AnalysisStart
                        t = tbl.Events[i].TicksText;
                    timestamp = Math.Max( tbl.Events[i].Ticks, timestamp );
                }
                
                // With no matching analysis, the cycle time is shown as the largest tick plus 150;
                // with no start event, the start is shown as the largest tick. Example: a largest
                // tick of 1200 formats 1350 for the cycle time and 1200 for the start.
                if ( tc == null )
                    tc = DTAnalysisTicks15.Format( timestamp + 150 );
                if ( t == null )
                    t = DTAnalysisTicks15.Format( timestamp );

                rpt.Info.Add( string.Format( "{0}:\t{1}", Language.Name(249), t ) );
                rpt.Info.Add( string.Format( "{0}:\t{1}", Language.Name(49), tc ) );
                rpt.Info.Add( string.Format( "Timed Events Table #{0}", tableIndex + 1 ) );
                ReportTimedEventTable( rpt, SplitEventTable1( tbl ), pIApp );
                rpt.Info.Add( " " );
            }
            rpt.Info.Add( " " );
        }

        public static void ReportTimedEventTable( ReportDocument rpt, List<ITimedEvent>[] tArray, IDeviceApplication pIApp )
        {
            // The list order must match SplitEventTable1: discrete-output events, then integration
            // events, then spectrum-gain events.
            List<ITimedEvent> dio = tArray[0];
            List<ITimedEvent> sio = tArray[1];
            List<ITimedEvent> spn = tArray[2];

            IAnalogIns ain = pIApp[SectionCode.Setup_Analog_Input] as IAnalogIns;

            string h1 = Language.Name(770);
            string h2 = Language.Name(249);
            string h3 = Language.Name(769);
            string h4 = Language.Name(536);
            string h5 = Language.Name(768);

            // Eight columns: two for discrete-output events, three for integration and three for
            // spectrum gain. h2 is repeated as the time column of each group and h4 as the sensor
            // column of the last two groups.
            string headers = string.Format("{0}\t{1}\t{2}\t{3}\t{1}\t{4}\t{3}\t{1}", h1, h2, h3, h4, h5 );
            rpt.AddGridHeader( headers );

            // One row per index up to the longest list; groups that run out earlier print single
            // spaces so the columns stay aligned.
            int maxCount = Math.Max(dio.Count, sio.Count );
            maxCount = Math.Max(maxCount, spn.Count);

            string[] doCells = new string[2];
            string[] integrationCells = new string[3];
            string[] gainCells = new string[3];
            for ( int i=0; i<maxCount; i++ )
            {
                if ( i < dio.Count )
                {
                    doCells[0] = Language.EnumGetValue( typeof(edbAnalysisEventCode), dio[i].Code, dio[i].App );
                    doCells[1] = dio[i].TicksText;
                }
                else
                    doCells[0] = doCells[1] = " ";

                if ( i < sio.Count )
                {
                    integrationCells[0] = Language.EnumGetValue( typeof(edbAnalysisEventCode), sio[i].Code, sio[i].App );
                    // SensorIndex is used directly as an index into the analog inputs. When no
                    // input is found there, index 0 shows "Det 1" and any other index shows "Det
                    // 2".
                    IAnalogIn a = ain.AnalogInputs[sio[i].SensorIndex];
                    if ( a != null )
                        integrationCells[1] = a.Name;
                    else
                        integrationCells[1] = sio[i].SensorIndex == 0 ? "Det 1" : "Det 2";
                    integrationCells[2] = sio[i].TicksText;
                }
                else
                    integrationCells[0] = integrationCells[1] = integrationCells[2] = " ";

                if ( i < spn.Count )
                {
                    gainCells[0] = Language.EnumGetValue( typeof(edbAnalysisEventCode), spn[i].Code, spn[i].App );
                    IAnalogIn a = ain.AnalogInputs[spn[i].SensorIndex];
                    if ( a != null )
                        gainCells[1] = a.Name;
                    else
                        gainCells[1] = spn[i].SensorIndex == 0 ? "Det 1" : "Det 2";
                    gainCells[2] = spn[i].TicksText;
                }
                else
                    gainCells[0] = gainCells[1] = gainCells[2] = " ";

                // All eight cells are set on every pass, either from an event or as blanks, so
                // reusing the cell arrays across rows carries no values over.
                rpt.Info.Add( string.Format( "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}", 
                    doCells[0], doCells[1], integrationCells[0], integrationCells[1], integrationCells[2],
                    gainCells[0], gainCells[1], gainCells[2] ) );
            }

            rpt.AddGridTerminator();
            rpt.Info.Add( " " );
        }

        public static void ReportSerialPorts( ReportDocument rpt, ISerialPorts iSec, IDeviceApplication pIApp )
        {
            // These ids set the column count of each row; the header repeats them as literal
            // arguments, so the two lists must be kept in step.
            int[] idArray = new int[] { 455, 436, 437, 453, 760 };

            ReportSectionHeader( rpt, iSec, pIApp );
            rpt.AddGridHeader( string.Format( "{0}\t{1}\t{2}\t{3}\t{4}", 
                    Language.Name(455), // prot
                    Language.Name(436), // name
                    Language.Name(437), // baud
                    Language.Name(453), // format
                    Language.Name(760)  // bits
                ) );

            for ( int i=0; i<iSec.Array.Count; i++ )
            {
                string[] col = new string[idArray.Length];
                ISerialPort iP = iSec.Array[i];

                // A disabled port shows only the disabled text in the first column, with the other
                // four columns empty.
                if ( !iP.IsEnabled )
                {
                    col[0] = Language.Name( 506 );
                    col[1] = col[2] = col[3] = col[4] = string.Empty;
                }
                else
                {
                    // The role checks run in priority order, so a port that is both a remote
                    // display and an application master is reported as a remote display.
                    if ( iP.IsRemoteDisplay )
                        col[0] = Language.Name( 354 );
                    else if ( iP.IsAppMasterRx || iP.IsAppMasterTx )
                        col[0] = Language.Name( 441 );
                    else if ( iP.IsSim2251 )
                        col[0] = Language.Name( 742 );
                    else
                        col[0] = Language.Name( 456 );
                    col[1] = iP.Name;
                    col[2] = iP.BaudRate.ToString();
                    // RTU is checked before ASCII; when neither flag is set, the third format text
                    // is used.
                    if ( iP.IsRTU )
                        col[3] = Language.Name(440);
                    else if ( iP.IsAscii )
                        col[3] = Language.Name(439);
                    else
                        col[3] = Language.Name(454);
                    col[4] = iP.StopBits2 ? "2" : "1";
                }
                    
                rpt.Info.Add( string.Format( "{0}\t{1}\t{2}\t{3}\t{4}", 
                                            col[0], col[1], col[2], col[3], col[4] ) );
            }
            rpt.AddGridTerminator();
            rpt.Info.Add( " " );
        }

        /// <summary>
        /// Prints the distribution groups side by side, one column per group, with one row per
        /// record position.
        /// </summary>
        public static void ReportFractionalRedist( ReportDocument rpt, IFractionalDistributions iSec, IDeviceApplication pIApp )
        {
            ReportSectionHeader( rpt, iSec, pIApp );
            int count = iSec.Array.Count;
            if ( count > 0 )
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for ( int i=0; i<count; i++ )
                    sb.AppendFormat( "Split #{0}\t", i+1 );
                // The trailing tab left by the loop is trimmed so the header has exactly one
                // column per group.
                rpt.AddGridHeader( sb.ToString().TrimEnd( new char[]{'\t'} ) );

                List<List<string>> a = new List<List<string>>();
                int max = 0;
                for ( int i=0; i<count; i++ )
                {
                    a.Add( new List<string>() );
                    IFractionalDistributionGroup item = iSec.Array[i];
                    max = Math.Max( max, item.Array.Count );
                    for ( int j=0; j<item.Array.Count; j++ )
                    {
                        IFractionalDistributionRecord rec = item.Array[j];
                        a[i].Add( rec.ToString() );
                    }
                }

                // Transposes the per-group lists into rows. Example: groups with 3 and 1 records
                // give 3 rows, and rows 2 and 3 put a space in the second column.
                for ( int i=0; i<max; i++ )
                {
                    sb.Length = 0;
                    for ( int j=0; j<count; j++ )
                    {
                        string val = a[j].Count > i ? a[j][i] : " ";
                        sb.AppendFormat( "{0}\t", val );
                    }
                    rpt.Info.Add( sb.ToString().TrimEnd( new char[]{'\t'} ) );
                }

                rpt.AddGridTerminator();
            }
            // The empty line is written even when there are no groups and therefore no grid.
            rpt.Info.Add( string.Empty );
        }

        public static void ReportAnalyses( ReportDocument rpt, IHybridAnalyses iSec, IDeviceApplication pIApp )
        {
            ReportSectionHeader( rpt, iSec, pIApp );
            rpt.AddGridHeader( string.Format( "{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}", 
                        Language.Name(549),	// ID
                        Language.Name(516),	// Lockout
                        Language.Name(517), // UnLock
                        Language.Name(509),	// Starts
                        Language.Name(185), // DWell
                        Language.Name(232),	// TargetStream
                        Language.Name(189),	// Purge
                        Language.Name(182),	// DO
                        Language.Name(183),	// DO
                        Language.Name(193)  // TECn
                         )
                    );

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for ( int i=0; i<iSec.Array.Count; i++ )
            {
                sb.Length = 0;
                IHybridAnalysis iC = iSec.Array[i];
                
                sb.AppendFormat(  "{0}\t", iC.Name );
                // The Lockout, Unlock and Starts columns are filled with fixed text rather than
                // values from the analysis.
                sb.Append( "Lockout\t" );
                sb.Append( "Unlock\t" );
                sb.Append( "False\t" );
                // Only the first wait-for trap is shown; an index with no monitored event prints
                // the fallback name.
                sb.AppendFormat( "{0}\t", _getSystemEventText( iC.WaitFor[0], pIApp ) );
                sb.AppendFormat( "{0}\t", iC.TimedEventTableIndex );
                sb.AppendFormat( "{0}\t", iC.TargetStream );
                sb.AppendFormat( "{0}\t", _getDOText( iC.PurgeOutputs, pIApp ) );
                sb.AppendFormat( "{0}\t", _getDOText( iC.TelemOutputs, pIApp ) );
                // The last column has no trailing tab, so each row has exactly ten cells to match
                // the header.
                sb.AppendFormat( "{0}",	iC.CycleTime );

                rpt.Info.Add( sb.ToString() );
            }
            rpt.AddGridTerminator();
            rpt.Info.Add( string.Empty );
        }

        /// <summary>
        /// Append the data of the object to the output
        /// </summary>
        /// <param name="rpt">Output Document or writer</param>
        /// <param name="obj">Object (may or may not be IDeviceArray)</param>
        /// <param name="element">Element being referenced</param>
        public static void ReportObject( ReportDocument rpt, object obj, DTElement element, string sectionTitle )
        {
            // A null object writes nothing at all, not even the element name.
            if ( obj != null )
            {
                if ( !element.IsArray )
                {
                    string v = ValueToString( element, obj );
                    // The tab count depends on name length so values line up: names under 9
                    // characters get three tabs, 9–13 characters get two, and longer names get
                    // one.
                    if ( element.Name.Length < 9 )
                        rpt.Info.Add( string.Format("{0}:\t\t\t{1}", element.Name, v ) );
                    else if ( element.Name.Length < 14 )
                        rpt.Info.Add( string.Format("{0}:\t\t{1}", element.Name, v ) );
                    else
                        rpt.Info.Add( string.Format("{0}:\t{1}", element.Name, v ) );
                }
                else
                { 
                    // Array elements are expected to be IDeviceArray instances; the heading line
                    // is added only when the array's name is non-empty and differs from the
                    // section title.
                    IDeviceArray iArray = obj as IDeviceArray;

                    StringBuilder sb = new StringBuilder();
                    if ( !string.IsNullOrEmpty( iArray.ObjectName ) && iArray.ObjectName != sectionTitle )
                        rpt.Info.Add( iArray.ObjectName );

                    ReportArray( rpt, element.Columns, iArray, element.App );
                }
            }
        }

        /// <summary>
        /// Writes a grid with one header column per column element, then one row per array slot,
        /// and ends with a grid terminator.
        /// </summary>
        public static void ReportArray( ReportDocument rpt, DTElement[] columns, IDeviceArray iArray, IDeviceApplication iApp )
        {
            StringBuilder sb = new StringBuilder();
            sb.Length = 0;
            for ( int j=0; j<columns.Length; j++ )
                sb.AppendFormat( "{0}\t", Language.Name( columns[j].ObjectID, iApp ) );
            rpt.AddGridHeader( sb.ToString().TrimEnd( new char[]{'\t'} ) );

            for ( int e=0; e < iArray.Count; e++ )
            {
                // Generators print as their ToString text and variable attributes print as their
                // path, both in a single cell. Null slots add no row, so rows do not map
                // one-to-one to indexes.
                IDeviceObject iObj = iArray.GetMappedObject( e ) as IDeviceObject;

                if ( iObj is DeviceEvents.Generator )
                    rpt.Info.Add( iObj.ToString() );
                else if ( iObj is IVariableAttribute )
                    rpt.Info.Add( iObj.ObjectPath );
                else if ( iObj != null )
                { 
                    sb.Length = 0;
                    for ( int j=0; j<columns.Length; j++ )
                    {
                        // A property whose state is not Ok still gets a blank cell so later
                        // columns stay aligned; the property is read through reflection only when
                        // its state is Ok.
                        if ( iObj.GetPropertyState(columns[j].Info) == PropertyState.Ok )
                            sb.AppendFormat("{0}\t", ValueToString( columns[j], columns[j].Info.GetValue(iObj, null) ) );
                        else
                            sb.Append(" \t");
                    }
                    rpt.Info.Add( sb.ToString().TrimEnd( new char[]{'\t'} ) );
                }
            }
            rpt.AddGridTerminator();
        }
        
        /// <summary>
        /// Null gives an empty string. Otherwise the element's ObjectID picks a special format, and
        /// any other id falls back to formatting by the value's runtime type.
        /// </summary>
        public static string ValueToString( DTElement element, object obj )
        {
            if ( obj == null )
                return string.Empty;

            switch ( element.ObjectID )					// Formatted display values
            {
                case 486:									// value not string participle
                    IAnalogIns ani = element.App[SectionCode.Setup_Analog_Input] as IAnalogIns;
                    // The value is converted to a byte and used as an index into the analog
                    // inputs; a missing input gives an empty string.
                    IAnalogIn ain = ani.AnalogInputs[Convert.ToByte( obj )];
                    return ain != null ? ain.Name : string.Empty;

                case 170:
                    return element.App.GetPivotName( Convert.ToByte( obj ) );
                        
                case 374:									// don't use enumconverter for written value
                    return Language.EnumGetValue( typeof(edbSensorClass), obj, element.App );

                case 749:									// common property not a record
                case 750:
                    return obj.ToString();

                case 751:
                    IEventTrap orem = obj as IEventTrap;
                    IMonitoredEvents em = element.App[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                    ISystemEvent sem = em.Array[orem.EventIndex];
                    // The trap's EventIndex is looked up in the monitored events, and the fallback
                    // name is used when no event sits at that index.
                    return sem != null ? sem.ToString() : Language.Name(506);

                case 138:									// Primary alarm Hi limit may refer to DO
                case 182:
                case 183:
                    // These ids hold a discrete-output bitmask, which is shown as the name of its
                    // lowest set output.
                    return _getDOText( obj, element.App );

                case 495:
                    return Language.EnumGetValue( typeof(edbCalGasEntryUnits), obj, element.App );
                        
                default:										// default legacy

                    // Checked before the type tests: any property whose type's full name contains
                    // "Trap" is shown as event names, comma-joined for collections.
                    if ( element.Info.PropertyType.FullName.Contains( "Trap" ) )
                        return _getEventText( obj, element.App, false );
                    else if ( obj is byte )
                    {
                        // For byte values, 255 means unset and prints as an empty string.
                        if ( (byte)obj == 255 )
                            return string.Empty;
                        else
                            return obj.ToString();
                    }
                    else if ( obj is bool )
                        return (bool)obj ? "Y" : "N";
                    else if ( obj is IVariableAttribute )
                        return ((IVariableAttribute)obj).ObjectName;
                    else
                        return string.Format("{0}", obj != null ? obj : string.Empty );
            }
        }
        #endregion

        #region Device data report private routines
        
        /// <summary>
        /// Finds the lowest set bit of the value and returns that discrete output's name. Example:
        /// 12 (binary 1100) gives bit 2, so output 2's name is returned.
        /// </summary>
        private static string _getDOText( object obj, IDeviceApplication iApp )
        {
            // Convert.ToUInt64 throws OverflowException for a negative input, so masks must be
            // non-negative.
            ulong val = Convert.ToUInt64( obj );
            int i = 0;
            for ( ; i<64 ; val >>= 1, i++ )
            {
                if ( (val & 1) != 0 )
                    break;
            }
            // A zero mask runs all 64 shifts and ends with i = 64; that case, or an empty output
            // slot, gives the fallback name.
            if ( i < 64 )
            {
                IDiscreteOuts ido = iApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                IDiscreteOut iDO = ido.DiscreteOutputs[i];
                if ( iDO != null )
                    return iDO.Name;
            }
            return Language.Name(506);
        }

        /// <summary>
        /// Accepts three shapes of input: an IDeviceArray of traps, a CLR array of traps, or a
        /// single trap. Resolved event names are joined with commas. terminateOnNull decides
        /// whether the first unresolved trap ends the list or is passed over.
        /// </summary>
        private static string _getEventText( object obj, IDeviceApplication iApp, bool terminateOnNull )
		{
			IMonitoredEvents me = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
            if ( obj is IDeviceArray )
			{
				StringBuilder sb = new StringBuilder();
				IDeviceArray a = obj as IDeviceArray;
				for ( int i=0; i<a.Count; i++ )
				{
					IEventTrap et = a.GetMappedObject( i ) as IEventTrap;
					ISystemEvent sev = me.Array[et.EventIndex];
					if ( sev != null )
					{
						if ( sb.Length > 0 )
							sb.Append( ',' );
						sb.Append( sev.ToString() );
					}
					else
					{
						// When terminating, the names collected so far are returned, or the
						// fallback name if there are none yet.
						if ( terminateOnNull )
							return sb.Length > 0 ? sb.ToString() : Language.Name(506);
						else
						{
							// An unresolved trap otherwise adds only a bare comma, and only before
							// the last two positions. Example: three traps with the first
							// unresolved give ",B,C".
							if ( i < a.Length-2 )
								sb.Append( ',' );
						}
					}
				}
				return sb.ToString();
			}
			else if ( obj.GetType().IsArray )
			{
				StringBuilder sb = new StringBuilder();
				Array a = obj as Array;
				for ( int i=0; i<a.Length; i++ )
				{
					IEventTrap et = a.GetValue( i ) as IEventTrap;
					ISystemEvent sev = me.Array[et.EventIndex];
					if ( sev != null )
					{
						if ( sb.Length > 0 )
							sb.Append( ',' );
						sb.Append( sev.ToString() );
					}
					else
					{
						if ( terminateOnNull )
							return sb.Length > 0 ? sb.ToString() : Language.Name(506);
						else
						{
							if ( i < a.Length-2 )
								sb.Append( ',' );
						}
					}
				}
				return sb.ToString();
			}
			else
			{
				// A single trap resolves to one event name, or to the fallback name when no event
				// exists at its index.
				IEventTrap et = obj as IEventTrap;
				ISystemEvent sev = me.Array[et.EventIndex];
				return sev != null ? sev.ToString() : Language.Name(506);
			}
		}
		
		/// <summary>
		/// Resolves one trap to its monitored event's text, with the same fallback as the
		/// single-trap case above.
		/// </summary>
		private static string _getSystemEventText( IEventTrap iTrap, IDeviceApplication iApp )
		{
			IMonitoredEvents me = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
			ISystemEvent sev = me.Array[iTrap.EventIndex];
			return sev != null ? sev.ToString() : Language.Name(506);
		}
		#endregion
		
        #region Device event tables formatting

		/// <summary>
		/// Describes one selectable timed-event code with its display caption and, for
		/// discrete-output events, the output it drives.
		/// </summary>
		public class TimedEventCode
		{
			public edbAnalysisEventCode	code;
			/// <summary>
			/// The discrete output index the code switches; -1 means the code is not tied to an
			/// output.
			/// </summary>
			public int			doIndex;
			public string		Name;

			/// <summary>
			/// The caption is built from the enum member's name through Serialization.ToCaption.
			/// </summary>
			public TimedEventCode( edbAnalysisEventCode pCode, int pDoIndex )
			{
				this.code = pCode;
				this.doIndex = pDoIndex;
				this.Name = Serialization.ToCaption( this.code.ToString() );
			}

            /// <summary>
            /// Takes the caption as given and sets no output index.
            /// </summary>
            public TimedEventCode( edbAnalysisEventCode pCode, string str )
            {
                this.code = pCode;
                this.doIndex = -1;
                this.Name = str;
            }

			/// <summary>
			/// Used only by Clone, which sets every field itself.
			/// </summary>
			private TimedEventCode()
			{ }

			/// <summary>
			/// Copies all three fields into a new instance, so callers can change a copy without
			/// touching the shared tables below.
			/// </summary>
			public Formatting.TimedEventCode Clone()
			{
				Formatting.TimedEventCode val = new Formatting.TimedEventCode();
				val.code = this.code;
				val.doIndex = this.doIndex;
				val.Name = this.Name;
				return val;
			}

			public override string ToString()
			{
				return Name;
			}
		}

		/// <summary>
		/// On and Off codes for the same output share a doIndex. Entries with -1 or a literal
		/// caption have no output, but they still count as discrete-output events for
		/// classification.
		/// </summary>
		private static Formatting.TimedEventCode[] doTimedEventCodesGC = new TimedEventCode[]
		{
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_BufferPurge_On, 8 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_BufferPurge_Off, 8 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_BackgroundValve_On, 9 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_BackgroundValve_Off, 9 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_CalibrationValve_On, 10 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_CalibrationValve_Off, 10 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_HiCalibrationValve_On, 11 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_HiCalibrationValve_Off, 11 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_ExtOut_1_On, 4 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_ExtOut_1_Off, 4 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_ExtOut_2_On, 5 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_ExtOut_2_Off, 5 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_ExtOut_3_On, 6 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_ExtOut_3_Off, 6 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_ExtOut_4_On, 7 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_ExtOut_4_Off, 7 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_ReverseFlow_On, 0 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_ReverseFlow_Off, 0 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_LiquidInount_On, 1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_LiquidInount_Off, 1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_LiquidOutount_On, 2 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_LiquidOutount_Off, 2 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_SprayerPump_On, 3 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_SprayerPump_Off, 3 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Sampling_Off, "Smpl Off" ),
			new TimedEventCode( edbAnalysisEventCode.TE_Sampling_On, "Smpl On" ),
			new TimedEventCode( edbAnalysisEventCode.TE_Valve_Backpressure_On, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Valve_Backpressure_Off, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Valve_PressureHold_On, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Valve_PressureHold_Off, -1 )
		};

		private static Formatting.TimedEventCode[] igrTimedEventCodes = new TimedEventCode[]
		{
			new TimedEventCode( edbAnalysisEventCode.TE_IntegrationWindow_On, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_IntegrationWindow_Off, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_BufferPurge_Start,"Purge Next" ),
			new TimedEventCode( edbAnalysisEventCode.TE_DetectionWindow_On, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_DetectionWindow_Off, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_SteepSlope_On, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_SteepSlope_Off, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Integrator_SetFirst, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Integrator_SetBeg, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Integrator_BoostMode, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Integrator_Boost, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Integration_Disable, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Integration_Enable, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Blank_Enable, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Blank_Disable, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Ready, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Hold, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_Pressurize, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_ValveTime, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_TelemTime, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_HoldTime, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_SweepTime, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_ValMissingCal, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_5min_GasLimit, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_SampleEntry, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_Downselect, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_SteelLimit, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_PressureLimit, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_Lockout, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Stop_Other, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Buffer_On, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Buffer_Off, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_PurgeMainValve_On, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_PurgeMainValve_Off, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Sweep_On, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_Cycle_Sweep_Off, -1 ),
		};

		private static Formatting.TimedEventCode[] specTimedEventCodes = new TimedEventCode[]
		{
			new TimedEventCode( edbAnalysisEventCode.TE_SpectrumGain_100, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_SpectrumGain_200, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_SpectrumGain_400, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_SpectrumGain_800, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_SpectrumGain_1600, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_SpectrumGain_DrkOffset, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_SpectrumGain_Off, -1 ),
			new TimedEventCode( edbAnalysisEventCode.TE_SpectrumGain_On, -1 )
		};

		/// <summary>
		/// These properties return the static arrays themselves, so changes made through them
		/// affect every later lookup and report.
		/// </summary>
		public static Formatting.TimedEventCode[] DiscreteOutputEvents
		{ get { return doTimedEventCodesGC; } }
		public static Formatting.TimedEventCode[] IntegrationEvents
		{ get { return igrTimedEventCodes; } }
		public static Formatting.TimedEventCode[] SpectrumGainEvents
		{ get { return specTimedEventCodes; } }

		/// <summary>
		/// Compares only the low eight bits of each enum value with the event byte and returns the
		/// first matching position, or -1.
		/// </summary>
		private static int _seekInTable(byte code,  Formatting.TimedEventCode[] table)
		{
			for (int i = 0; i < table.Length; i++)
				if ( (byte)table[i].code == code )
					return i;
			return -1;
		}

		public static bool IsDiscreteOutputEvent( byte code )
		{
			return _seekInTable( code, doTimedEventCodesGC ) >= 0;
		}

		public static bool IsIntegrationEvent( byte code )
		{
			return _seekInTable( code, igrTimedEventCodes ) >= 0;
		}

		public static bool IsSpectrumGain( byte code )
		{
			return _seekInTable( code, specTimedEventCodes ) >= 0;
		}

        /// <summary>
        /// Sorts events into discrete-output, integration and spectrum-gain lists, checked in that
        /// order, so a code in more than one table goes to the first. Events in no table are
        /// dropped, and each list keeps the table order.
        /// </summary>
        public static List<ITimedEvent>[] SplitEventTable1( ITimedEventTable iTbl )
        {
            List<ITimedEvent> dio = new List<ITimedEvent>();
            List<ITimedEvent> iGr = new List<ITimedEvent>();
            List<ITimedEvent> spc = new List<ITimedEvent>();

            int count = iTbl.Events.Count;
            for ( int i=0; i<count; i++ )
            {
                ITimedEvent iTE = iTbl.Events[i];
                if ( IsDiscreteOutputEvent( iTE.Code ) )
                    dio.Add( iTE );
                else if ( IsIntegrationEvent( iTE.Code ) )
                    iGr.Add( iTE );
                else if ( IsSpectrumGain( iTE.Code ) )
                    spc.Add( iTE );
            }

            List<ITimedEvent>[] ary = new List<ITimedEvent>[3];
            ary[0] = dio;
            ary[1] = iGr;
            ary[2] = spc;

            return ary;
        }

        /// <summary>
        /// Same split as the overload above, applied to a plain list of events; the result feeds
        /// ReportTimedEventTable.
        /// </summary>
        public static List<ITimedEvent>[] SplitEventTable1( List<ITimedEvent> iTbl )
        {
            List<ITimedEvent> dio = new List<ITimedEvent>();
            List<ITimedEvent> iGr = new List<ITimedEvent>();
            List<ITimedEvent> spc = new List<ITimedEvent>();

            int count = iTbl.Count;
            for ( int i=0; i<count; i++ )
            {
                ITimedEvent iTE = iTbl[i];
                if ( IsDiscreteOutputEvent( iTE.Code ) )
                    dio.Add( iTE );
                else if ( IsIntegrationEvent( iTE.Code ) )
                    iGr.Add( iTE );
                else if ( IsSpectrumGain( iTE.Code ) )
                    spc.Add( iTE );
            }

            List<ITimedEvent>[] ary = new List<ITimedEvent>[3];
            ary[0] = dio;
            ary[1] = iGr;
            ary[2] = spc;

            return ary;
        }
		#endregion

        #region Euro-A data display formatting

        /// <summary>
        /// Properly format a device date
        /// </summary>
        /// <param name="value">Device date (YYMMDD)</param>
        /// <returns>Formatted date string</returns>
        public static string DeviceDateToString( int value )
        {
            // Splits YYMMDD by integer division and prints year/month/day with two-digit padding.
            // Example: 240315 gives "24/03/15".
            int dt = value;
            int yy = dt/10000;
            dt -= (yy*10000);
            int mm = dt/100;
            dt -= (mm*100);
            return string.Format( "{0:D2}/{1:D2}/{2:D2}", yy, mm, dt );
        }

        /// <summary>
        /// Properly format a device date
        /// </summary>
        /// <param name="value">Device date (MMDDYY)</param>
        /// <returns>Formatted date string</returns>
        public static string DeviceDateUSToString( int value )
        {
            // Splits MMDDYY the same way: the middle two digits land in yy and are printed second,
            // so the output keeps input order. Example: 031524 gives "03/15/24".
            int dt = value;
            int mm = dt/10000;
            int yy;
            dt -= (mm*10000);
            yy = dt/100;
            dt -= (yy*100);
            return string.Format( "{0:D2}/{1:D2}/{2:D2}", mm, yy, dt );
        }
        
        /// <summary>
        /// Properly format a device time
        /// </summary>
        /// <param name="value">Device time (HHMMSS)</param>
        /// <returns>Formatted time string</returns>
        public static string DeviceTimeToString( int value )
        {
            // Splits HHMMSS into fields. Example: 93005 gives "09:30:05"; a leading field of 100
            // or more prints in full.
            int dt = value;
            int hh = dt/10000;
            dt -= (hh*10000);
            int mm = dt/100;
            dt -= (mm*100);
            return string.Format( "{0:D2}:{1:D2}:{2:D2}", hh, mm, dt );
        }

        /// <summary>
        /// Format a device ticks
        /// </summary>
        /// <param name="seconds">time in seconds (float)</param>
        /// <returns>Formatted Hours:Minutes:Seconds string</returns>
        public static string DeviceTicks10HzToString( float seconds )
        {
            // Each field is truncated rather than rounded. Example: 3725.9 seconds gives 1 hour, 2
            // minutes and 5 seconds, printed as "01:02:05".
            int hh = (int)(seconds / 3600.0f);
            seconds -= (hh*3600);
            int mm = (int)(seconds / 60);
            seconds -= (mm*60);
            int ss = (int)seconds;

            return string.Format( "{0:D2}:{1:D2}:{2:D2}",
                                hh, mm, ss );
        }
        #endregion

        #region Device object attribute helpers
        /// <summary>
		/// Get all member attributes, including interface attributes in hierarchy order
		/// </summary>
		/// <param name="property">Property attributes to retrieve</param>
		/// <returns>Inheritted and type attributes</returns>
		public static object[] GetAllAttributes( PropertyInfo property )
		{
			// The property's own attributes go in first and are kept whole, so they take
			// precedence over type and interface attributes of the same type.
			List<object> list = new List<object>( property.GetCustomAttributes( false ) );

			// individual types declared
			object[] a = property.PropertyType.GetCustomAttributes( false );
			// Attributes on the property's type are added only when no attribute of the same exact
			// type is already present.
			for ( int i=0; i<a.Length; i++ )
				_addUnique( a[i], list );

            // get all interfaces
            Type[] ta = property.ReflectedType.GetInterfaces();
            // Interfaces are visited from the end of the GetInterfaces array backwards; only those
            // declaring a property of the same name contribute, again one attribute per exact
            // type.
            for ( int k=ta.Length - 1; k >= 0; k-- )
            {
                PropertyInfo pff = ta[k].GetProperty( property.Name );
                if ( pff != null )
                {
                    a = pff.GetCustomAttributes( false );
                    for ( int m=0; m<a.Length; m++ )
                        _addUnique( a[m], list );
                }
            }
			return list.ToArray();
		}

		public static bool			IsBrowsable( object[] attrs )			
		{
			// Any BrowsableAttribute set to false makes the property non-browsable regardless of
			// its other attributes.
			for ( int i=0; i<attrs.Length; i++ )
				if ( attrs[i] is BrowsableAttribute )
					if ( !((BrowsableAttribute)attrs[i]).Browsable )
						return false;
			// Otherwise the property is browsable only if it carries an ObjectIDAttribute with a
			// non-negative DbID.
			return GetObjectIDFromAttributes( attrs ) >= 0;
		}

		public static object		GetAttribute( object[] attrs, Type attrType )
		{
			// Matches the exact runtime type only, so subclasses of attrType are not returned;
			// null when nothing matches.
			for ( int i=0; i<attrs.Length; i++ )
				if ( attrs[i].GetType() == attrType )
					return attrs[i];
			return null;
		}

		public static int			GetObjectIDFromAttributes( object[] attrs )
		{
			// Uses "is", so a subclass of ObjectIDAttribute also counts; the first one wins, and
			// -1 means none was found.
			for ( int i=0; i<attrs.Length; i++ )
				if ( attrs[i] is ObjectIDAttribute )
					return ((ObjectIDAttribute)attrs[i]).DbID;
			return -1;
		}
		
		public static DeviceContext GetObjectContextFromAttributes( object[] attrs )
		{
			for ( int i=0; i<attrs.Length; i++ )
				if ( attrs[i] is ObjectIDAttribute )
					return ((ObjectIDAttribute)attrs[i]).Context;
			// Hybrid is the context used when no ObjectIDAttribute is present.
			return DeviceContext.Hybrid;
		}

		private static void _addUnique( object attribute, List<object> list )
		{
			// Uniqueness is by exact runtime type, so an attribute whose type is already in the
			// list is discarded even if its values differ.
			Type attrType = attribute.GetType();
			for ( int i=0; i<list.Count; i++ )
				if ( list[i].GetType().Equals(attrType) )
					return;
			list.Add( attribute );
		}
		#endregion
    }
}
