/*
 * Holds a fixed change log in memory: a static array of Entry values, each with a version label, a
 * date and one or more comment lines, exposed through the Entries property. The static initializer
 * builds the array once in the order it is written, and nothing here sorts, parses or checks it.
 * Versions and dates are plain text shown exactly as written. Every read of Entries returns the
 * same array instance, so a change made through it is seen by all later readers.
 */
using System;

namespace Mibedor.ICE.MFC
{
	/// <summary>
	/// Sealed holder for the revision list; all of its data is reached through the static Entries
	/// property.
	/// </summary>
	internal sealed class RevisionText
	{

		/// <summary>
		/// A mutable struct: copying an Entry copies its three references, so the copies share one
		/// Comments array.
		/// </summary>
		public struct Entry
		{
			/// <summary>
			/// Version label kept as dotted text; no code here compares or orders by it.
			/// </summary>
			public string Number;
			/// <summary>
			/// Free text whose format differs between entries, for example with or without a comma
			/// or with doubled spaces, so it suits display and not parsing.
			/// </summary>
			public string Date;
			/// <summary>
			/// One element per comment line; entries built from a single string always hold exactly
			/// one.
			/// </summary>
			public string[] Comments;

			/// <summary>
			/// Wraps the single comment in a one-element array, so readers can always loop over
			/// Comments the same way.
			/// </summary>
			public Entry( string num, string date, string comment )
			{
				Number = num;
				Date = date;
				Comments = new string[1];
				Comments[0] = comment;
			}

			/// <summary>
			/// Stores the caller's array as is, without copying it, so a null array or later edits
			/// to it show up in the entry.
			/// </summary>
			public Entry( string num, string date, string[] comments )
			{
				Number = num;
				Date = date;
				Comments = comments;
			}
		}

		/// <summary>
		/// Listed in the order written; entries with several comment lines use the string[]
		/// constructor, and the rest use the single-string one.
		/// </summary>
		static Entry[] entries = new Entry[]
		{
			new Entry( "7.0.1.9" , "May 3, 2013" , "Extended timeout on reading the serial connection" ),
			new Entry( "7.0.2.9" , "Jun 2, 2013" , "Implemented alarm reader functionality" ),
			new Entry( "7.0.2.10" , "Jun 14, 2013" , "Relabled DB lables on basic setup for GC applications" ),
			new Entry( "7.0.2.11" , "Jun 18, 2013" , "Archve structures (H2S Rev.9) updated to use ANSI string reader/writer" ),
			new Entry( "7.0.2.12" , "Jul 3 2013" , "Stream activation list was causing an exception on startup, issue found an fixed" ),
			new Entry( "7.0.2.13" , "Jul 29 2013" , "AGA5 calculations modified to remove 2 constants references and put back as variables" ),
			new Entry( "7.0.3.0" , "Aug 14 2013" , "Added GC model for upgraded OS" ),
			new Entry( "7.0.4.0" , "Aug 22 2013" , "Added ability to use device analysis data to updated a calibration table" ),
			new Entry( "7.0.4.1" , "Sep 1 2013" , "Changed GC stored analysis count to 23" ),
			new Entry( "7.0.4.2" , "Oct 3 2013" , "Changes to archives was causing an exception when archvie keys were being displayed but were actually gone"),
			new Entry( "7.1.0.0" , "Nov  1, 2013", "First Beta release" ),
			new Entry( "7.1.0.1" , "Nov  1, 2013", "Change to GC Sim. to honor Fixed RF option on cal. table record" ),
			new Entry( "7.1.2.0" , "Nov 15, 2013", "Loads Chart data on last sample instead of start next, Chart time changed to match charting data" ),
			new Entry( "7.2.2.0" , "Dec 11, 2013", "Add Time/Date to logger format for AO board polling info." ),
			new Entry( "7.2.2.1" , "Dec 31, 2013", "Timestamp decoder corrected" ),
			new Entry( "7.2.2.2" , "Jan 27, 2014", "Added 17 sec. filter sync. back to analysis tools "),
			new Entry( "7.3.2.2" , "Apr 15, 2014", "Test/upgrade for deivce discovery" ),
			new Entry( "7.3.3.2" , "Apr 15, 2014", "Add Forced Kernal upgrade option to Hex Burner Dialog"),
			new Entry( "7.3.3.3" , "Apr 17, 2014", "Put back archive reader to  formats for devices < Class D"),
			new Entry( "7.3.3.4" , "May 23, 2014", "Discrete output review changed to meet modifiable IO map"),
			new Entry( "7.4.0.0" , "Jun 26, 2014", "Fixes Modbus master poll list, initial release of 3D charts."),
			new Entry( "7.4.1.0" , "Jul  8, 2014", "Display serial port editor for Valnoria application"),
			new Entry( "7.4.1.1" , "Jul 21, 2014", "Re-show the calibration table editor for the Class D devices (Valnoria)"),
			new Entry( "7.4.1.2" , "Aug 14, 2014", "Cleaned bugs in language translation processing and added support to menu system" ),
			new Entry( "7.4.1.3" , "Oct 24, 2014", "Added LCD LED controls to class C, D and E devices" ),
			new Entry( "8.0.0.0" , "Feb  2, 2015",	"Section grid to Array grid + multiport communications" ),
			new Entry( "8.0.0.1" , "Jun  9, 2015",	"Beta release to customer requied this update" ),
			new Entry( "8.0.0.2" , "Aug 28, 2015",	"Beta release for internal testing, upgrades to GC forced cals..."),
			new Entry( "8.0.0.3" , "Sep  2, 2015",	"Language editing/loading w/preview is re-enabled under new SW"),
			new Entry( "8.1.0.0" , "Oct  7, 2015",	"Object translation now managing translation for all IDeviceObject entities"),
			new Entry( "8.1.1.0" , "Oct 12, 2015",	"Time/Date base archive access added to archvie reader"),
			new Entry( "8.1.1.1" , "Oct 12, 2015",	"Force naming on H2S (Rev C) for first 4 discrete outputs"),
			new Entry( "8.1.1.2" , "Oct 22, 2015",	"Crossrefernce naming for stream controls on Rev 9 H2S applications"),
			new Entry( "8.1.2.0" , "Oct 23, 2015",	"Saved Serial setttings, Serial Auto Profile, Archive polling fix"),
			new Entry( "8.1.2.2" , "Oct 29, 2015",	"Chart viewer crashing when hidden or minimized, Variables not changing names on read"),
			new Entry( "8.1.2.3" , "Nov 18, 2015",	"Trace Index overrun in chart display was not being handled, it is now. AO ticks scaling uses 1 decimal again"),
			new Entry(
				"8.1.2.4",
				"Dec  9, 2015",
				new string[]{
					"Drag drop option on display page now using path for showing diagnostic variable name",
					"Corrected formatting issue with 16 bit 1 second timers when being displayed in HH:MM:SS",
					"File import for online devices simplified if configurations are compatible",
					"Updated chart display/movements from mouse and keyboard to emulate some popular implementations",
					"Added H2S firmware version 9.8 to device files"  }),
			new Entry( "8.1.2.5" , "Jan 19, 2016",	"Added SW fix for decoding embedded Timestamp on a leap year"),
			new Entry( "8.1.3.0" , "Feb  2, 2016",	"Added support for H2S Version 8.6"),
			new Entry( "8.1.4.0" , "Feb 18, 2016",	"For AGA5 applications, added some viewing options for calculation verification"),
			new Entry( "8.1.4.1" , "Feb 22, 2016",	"Cleanup on GC forced calibrations to eliminate duplicate peak assignments"),
			new Entry( "8.1.4.2" , "Mar  8, 2016",	"Placed fixed curve for RRA2 linearization in ICE for download to H2S firmware"),
            new Entry( "8.2.0.0" , "Jul 25, 2017",	"First release of the Hybrid interface plugin" ),
            new Entry( "8.2.1.1" , "Jul 25, 2017",	"Set Modbus slave item list to 1500 from 677" ),
            new Entry( "8.2.2.1" , "Jul 26, 2017",	"Added Total Un-Normalized Mole % to report statistics" ),
            new Entry( "8.2.3.0" , "Aug  2, 2017",	"GC Ver. 8, went from 5 stream lockouts to 10" ),
            new Entry( "8.2.4.0" , "Aug  3, 2017",	"Added Base temperature & pressure values to final results reports" ),
            new Entry( "8.2.4.1" , "Nov 21, 2017",	"Corrected offsets to Cal. table keys" ),
            new Entry( "8.2.4.2" , "Nov 27, 2017",	"Cleanup on non-synchronized Modbus list" ),
            new Entry( "8.2.4.3" , "Dec 21, 2017",	"Catch for possible issue on Report Formatting file mismatch" ),
            new Entry( "8.2.5.0" , "Jan 15, 2018",	"Added event marking to Analysis Report Comparisons" ),
            new Entry( "8.2.6.0" , "Jan 22, 2018",	"Added peak marking to chromatogram overlays" ),
            new Entry(
                        "8.2.7.0",
                        "Jan 23, 2018",
                        new string[]{
                            "Added standalone 'Analysis Results' viewer to Options Menu",
                            "Added multi-file overlays to chromatogram overlays"}),
            new Entry( "8.2.7.1" , "Feb 2, 2018",	"Cleanup on database tree duplicate result name issues" ),
            new Entry( "8.2.8.0" , "Apr 30, 2018",	"Added Communications Setup Import/Export utility" ),
            new Entry( "8.3.0.0" , "Nov 21, 2018",	"Added TCP Modbus to Modcom" ),
            new Entry( "8.3.1.0" , "Jan 10, 2018",	"Added 'Elution order' sort button to TCD calibration table" ),
            new Entry( "8.3.2.0" , "Feb 7, 2019",	"Corrected issues with H2S interface on non-hybrid hardware" ),
            new Entry( "8.3.2.1" , "Feb 26, 2019",	"Disabled folding menu"),
            new Entry( "8.3.2.2" , "Mar 27, 2019",	"Fixed Number formatting issue on H2S Application page")
         };



		/// <summary>
		/// Returns the backing array itself rather than a copy; its length is the number of entries
		/// written above.
		/// </summary>
		public static Entry[] Entries
		{
			get
			{
				return entries;
			}
		}

	}
}
