/*
 * Turns analysis cycles into tab-separated report documents, per-stream statistics and search
 * hits, and stores the user's column layout on disk. Initialize loads the layout into
 * ViewableItems, where index 0 is the component results table, 1 the AGA5 final results and 2 the
 * component order. The CreateReportObject overloads wrap results in an EntireReport. Its Add
 * builds one CycleData per result, matching calibration items, raw items and AGA5 stream data, and
 * files it under a StreamStatistics with overview, hourly, daily and monthly GroupStatistics.
 * GatherStatistics must run after the last Add, because statistic arrays are sized from each
 * group's cycle count. The Build methods then pass each cycle through _buildCycle, whose static
 * helpers write sections gated by the Show flags.
 */
namespace Mibedor.ICE.Utilities
{
	using System;
	using System.Data;
	using System.IO;
	using System.Text;
	using System.Drawing;
	using System.Reflection;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Collections;
	using System.Collections.Generic;
	using Mibedor.ICE;
	using Mibedor.ICE.Services;
	using Mibedor.ICE.Types;
	using Mibedor.ICE.Types.Interfaces;
	using Mibedor.ICE.Types.Classes;


	/// <summary>
	/// ViewableItems, the Show flags, Spare and DailyRollover are static, so every report built in
	/// the process shares one layout; a change made for one report shows up in the next one built.
	/// </summary>
	internal sealed class AnalysisReportFormatting
	{
		/// <summary>
		/// Overview spans all time; the other three map a timestamp to a bounded window through
		/// GetTicksRange.
		/// </summary>
		public enum GroupType
		{
			Overview,
			Hourly,
			Daily,
			Monthly
		}


		/// <summary>
		/// Divisor for every relative density computed here, both per component row and for the
		/// totals row or search value.
		/// </summary>
		private const float molarMassAir = 28.9625f;

		/// <summary>
		/// Component property records indexed by component ID; _createAnalysisResults reads
		/// per-component molar masses from it and CycleData passes it to CalcStreamData.
		/// </summary>
		private static Mibedor.ICE.Calculations.AGA5.RecordData[]	fixedTableOfComponentProperties = Mibedor.ICE.Calculations.AGA5.GetTable();
		/// <summary>
		/// Both fonts are pushed onto a ReportDocument around headings and popped straight after,
		/// so body lines keep the document's default font.
		/// </summary>
		private static Font		titleFont		= new Font("Microsoft Sans Serif", 11f, FontStyle.Bold, GraphicsUnit.Point, 0);
		private static Font		subTitleFont	= new Font("Microsoft Sans Serif", 9.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		/// <summary>
		/// Built once when the class is first touched, so it keeps the language active at that
		/// moment; its five tab columns line up with the name, StdDev1, minimum, maximum and
		/// StdDev2 fields written per row by _createStreamStats.
		/// </summary>
		private static string	stsHdr			= string.Format("{0}\t{1}\t{2}\t{3}\t{4}", new object[] { Language.Name(21), Language.Name((int)StringTable.AvStdDev), Language.Name((int)StringTable.Min), Language.Name((int)StringTable.Max), Language.Name((int)StringTable.StdDev) });

		/// <summary>
		/// Null until Initialize runs; helpers index slots 0, 1 and 2 directly, and _getViewItem
		/// appends further groups keyed by object type name and ObjectID, which SaveViewItems then
		/// persists.
		/// </summary>
		public static List<ViewingGroup>	ViewableItems = null;

		/// <summary>
		/// Default component order: each option gets ObjectID index + CmpIDOffset and Ordinal
		/// index, so Methane is 10000 with ordinal 0 and SulfurDioxide is 10029 with ordinal 29;
		/// SpecificationComparer ranks component rows by these ordinals.
		/// </summary>
		private static ViewingGroup.Option[] optComponents = new ViewingGroup.Option[] { 
			new ViewingGroup.Option(edbGlobalComponentID.Methane, 0),					new ViewingGroup.Option(edbGlobalComponentID.Nitrogen, 1),
			new ViewingGroup.Option(edbGlobalComponentID.CarbonDioxide, 2),				new ViewingGroup.Option(edbGlobalComponentID.Ethane, 3),
			new ViewingGroup.Option(edbGlobalComponentID.Propane, 4),					new ViewingGroup.Option(edbGlobalComponentID.Water,5),
			new ViewingGroup.Option(edbGlobalComponentID.HydrogenSulfide, 6),			new ViewingGroup.Option(edbGlobalComponentID.Hydrogen, 7),
			new ViewingGroup.Option(edbGlobalComponentID.CarbonMonoxide, 8),			new ViewingGroup.Option(edbGlobalComponentID.Oxygen, 9),
			new ViewingGroup.Option(edbGlobalComponentID.Isobutane, 10),				new ViewingGroup.Option(edbGlobalComponentID.NormalButane, 11),
			new ViewingGroup.Option(edbGlobalComponentID.Isopentane, 12),				new ViewingGroup.Option(edbGlobalComponentID.NormalPentane, 13),
			new ViewingGroup.Option(edbGlobalComponentID.Hexane, 14),					new ViewingGroup.Option(edbGlobalComponentID.Heptane, 15),
			new ViewingGroup.Option(edbGlobalComponentID.Octane, 16),					new ViewingGroup.Option(edbGlobalComponentID.Nonane, 17),
			new ViewingGroup.Option(edbGlobalComponentID.Decane, 18),					new ViewingGroup.Option(edbGlobalComponentID.Helium, 19),
			new ViewingGroup.Option(edbGlobalComponentID.Argon, 20),					new ViewingGroup.Option(edbGlobalComponentID._2_2_DimethylPropane, 21),
			new ViewingGroup.Option(edbGlobalComponentID._2_MethylPentane, 22),			new ViewingGroup.Option(edbGlobalComponentID._3_MethylPentane, 23),
			new ViewingGroup.Option(edbGlobalComponentID._2_2_DimethylButane, 24),		new ViewingGroup.Option(edbGlobalComponentID._2_3_DimethylButane, 25),
			new ViewingGroup.Option(edbGlobalComponentID.Ethylene, 26),					new ViewingGroup.Option(edbGlobalComponentID.Propylene, 27),
			new ViewingGroup.Option(edbGlobalComponentID.MethylAlcohol, 28),			new ViewingGroup.Option(edbGlobalComponentID.SulfurDioxide, 29)
		};

		/// <summary>
		/// Default columns of the per-component results table; the second argument is the column
		/// position that ViewingOptions sorts by.
		/// </summary>
		private static ViewingGroup.Option[] optResultsTable = new ViewingGroup.Option[] {
			new ViewingGroup.Option( 21, 0),
			new ViewingGroup.Option((int)StringTable.LiquidVolumePercent, 1),
			new ViewingGroup.Option((int)StringTable.avNormComponent, 2),
			new ViewingGroup.Option((int)StringTable.avComponentMolarMass, 3),
			new ViewingGroup.Option((int)StringTable.avComponentMolarMassIso, 4),
			new ViewingGroup.Option((int)StringTable.avGrossBTUAtPbTb, 5),
			new ViewingGroup.Option((int)StringTable.avNetBTUAtPbTb, 6),
			new ViewingGroup.Option((int)StringTable.avAGA5CmpZFactor, 7),
			new ViewingGroup.Option((int)StringTable.avGPM, 8),
			new ViewingGroup.Option((int)StringTable.colDataGrossHVAtPbTb, 9),
			new ViewingGroup.Option((int)StringTable.colDataNetHVAtPbTb, 10),
			new ViewingGroup.Option((int)StringTable.avComponentRelativeDensity, 11),
			new ViewingGroup.Option((int)StringTable.avComponentRelativeDensityISO, 12),
			new ViewingGroup.Option((int)StringTable.avLiquidVolumePercent, 13),
			new ViewingGroup.Option((int)StringTable.avWeightPercent, 14)

		};
		/// <summary>
		/// The 23 final-result rows; their order must match Statistics[0] through Statistics[22]
		/// filled in GroupStatistics.GatherStatistics, because _createStreamStats pairs the two by
		/// array position.
		/// </summary>
		private static ViewingGroup.Option[] optAga5ResultsTable = new ViewingGroup.Option[] {
			new ViewingGroup.Option((int)StringTable.colAnRptVolAtPbTb, 0),
			new ViewingGroup.Option((int)StringTable.colAnRptAtPbTbIdealVol, 1),
			new ViewingGroup.Option((int)StringTable.colAnRptAtPbTbDeltaHLiq, 2),
			new ViewingGroup.Option((int)StringTable.colAnRptAtPbTbHeatVap, 3),
			new ViewingGroup.Option((int)StringTable.colDataGrossHVAtPbTb, 4),
			new ViewingGroup.Option((int)StringTable.colDataNetHVAtPbTb, 5),
			new ViewingGroup.Option((int)StringTable.colBtuGrossHVAtPbTb, 6),
			new ViewingGroup.Option((int)StringTable.colBtuNetHVAtPbTb, 7),
			new ViewingGroup.Option((int)StringTable.colAnRptIdealRelDensity, 8),
			new ViewingGroup.Option((int)StringTable.colAnRptIdealAirRelDensity, 9),
			new ViewingGroup.Option((int)StringTable.colAnRptRealRelDensity, 10),
			new ViewingGroup.Option((int)StringTable.colAnRptRealAirRelDensity, 11),
			new ViewingGroup.Option((int)StringTable.colAnRptIdealHVWobbe, 12),
			new ViewingGroup.Option((int)StringTable.colAnRptIdealAirHVWobbe, 13),
			new ViewingGroup.Option((int)StringTable.colAnRptIdealBTUWobbe, 14),
			new ViewingGroup.Option((int)StringTable.colAnRptIdealAirBTUWobbe, 15),
			new ViewingGroup.Option((int)StringTable.colAnRptMTR1_Lin, 16),
			new ViewingGroup.Option((int)StringTable.colAnRptMTR1_MN, 17),
			new ViewingGroup.Option((int)StringTable.colAnRptMTR2_CARB, 18),
			new ViewingGroup.Option((int)StringTable.colAnRptMTR2_MN, 19),
			new ViewingGroup.Option((int)StringTable.avGPM, 20),
			new ViewingGroup.Option((int)StringTable.avAGA5CmpZFactor, 21),
			new ViewingGroup.Option((int)StringTable.avUntNormTotal, 22),

		};


		/// <summary>
		/// The Show flags are written and read back in this exact order, so reordering them changes
		/// how existing layout files load.
		/// </summary>
		public static bool ShowAnalysis			= true;
		public static bool ShowRaw				= true;
		public static bool ShowTimedEvents		= true;
		public static bool ShowCalTable			= true;
		public static bool ShowFinals			= true;
		public static bool ShowStreamStatsCmp	= true;
		public static bool ShowStreamStatsRes	= true;
		/// <summary>
		/// Hour of day, 0 to 23, at which daily and monthly windows start; a stored value above 23
		/// is reset to 6 on load.
		/// </summary>
		public static byte DailyRollover		= 6;

		/// <summary>
		/// Fifty flags that are written and read back as a block; changing the length shifts every
		/// later field in the layout file.
		/// </summary>
		public static bool[] Spare = new bool[50];

		/// <summary>
		/// The layout file sits beside the executable, so every user of that install shares one
		/// layout.
		/// </summary>
		private static string cfgFileName
		{
			get
			{
				return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "reportlayout.edb");
			}
		}


		/// <summary>
		/// Needs ViewableItems to be filled by Initialize first. Collects one search entry per
		/// enabled option of the results and AGA5 groups, except the normalized-component option,
		/// which expands into one entry per component found in the calibration tables.
		/// </summary>
		public static SearchParam[] GetSearchItems( IDeviceApplication iApp )
		{
			List<SearchParam>	inputList = new List<SearchParam>();

			foreach( ViewingGroup vi in AnalysisReportFormatting.ViewableItems )
				if( vi.ObjectID == (int)StringTable.avRptResults || vi.ObjectID == (int)StringTable.avRptAGA5FinalResults )
				{
					foreach( ViewingGroup.Option vio in vi.Children )
						if( vio.Enabled )
						{
							if( vio.ObjectID == (int)StringTable.avNormComponent )
							{
								// Name array indexed by component ID; the index cmp below is cast
								// straight to edbGlobalComponentID.
								string[]	cmpNames = Language.EnumGetValues( typeof( edbGlobalComponentID ), DeviceContext.Generic );
								object calTables = iApp[SectionCode.Archive_Calibration_Tables];
								if( calTables is IHybridMoleComponentCalTables )
								{
									IHybridMoleComponentCalTables hyTables = (IHybridMoleComponentCalTables)calTables;
									// Hybrid layout: a component index gets exactly one entry when
									// the tables hold at least one calibration item for it.
									for( int cmp=0; cmp<cmpNames.Length; cmp++ )
									{
										IMoleComponentCalItem[]	items = hyTables.GetItems((byte)cmp);
										if( items != null && items.Length > 0 )
											inputList.Add( new SearchParam(vi,vio,(edbGlobalComponentID)cmp,cmpNames[cmp] ) );
									}
								}
								else
								{
									// Standard layout: one entry per calibration item in every
									// table, so a pivot that appears in two tables yields two
									// entries; pivot IDs outside the name array or with a null
									// name are skipped.
									IMoleComponentCalTables	lyTables = calTables as IMoleComponentCalTables;
									for( int ctN=0; ctN<lyTables.Tables.Count; ctN++ )
									{
										IMoleComponentCalTable cTable = lyTables.Tables[ctN];
										for( int ctI=0; ctI<cTable.Array.Count; ctI++ )
										{
											IMoleComponentCalItem item = cTable.Array[ctI];
											if( item.PivotID >= 0 && item.PivotID < cmpNames.Length && cmpNames[item.PivotID] != null )
												inputList.Add( new SearchParam(vi,vio,(edbGlobalComponentID)item.PivotID,cmpNames[item.PivotID] ) );
										}
									}
								}
							}
							else inputList.Add( new SearchParam(vi,vio) );
						}
				}

			return inputList.ToArray();
		}


		/// <summary>
		/// Keeps every saved option and appends only those defaults whose index is at or past the
		/// saved count, because i carries over between the loops. With 13 saved and 15 defaults,
		/// defaults 13 and 14 are added; with 16 saved, nothing is added.
		/// </summary>
		private static ViewingGroup.Option[] _merge( ViewingGroup.Option[] asFound, ViewingGroup.Option[] toAdd )
		{
			List<ViewingGroup.Option>	items = new List<ViewingGroup.Option>();
			int i=0;
			for( ; i<asFound.Length; i++ )
				items.Add(asFound[i]);
			for( ; i<toAdd.Length; i++ )
				items.Add(toAdd[i]);

			return items.ToArray();
		}

		/// <summary>
		/// Looks for a saved group matching both the runtime type name and the ObjectID. A match is
		/// bound to the live object through Activate; otherwise a new group is built by reflection
		/// and appended, so the next SaveViewItems stores it.
		/// </summary>
		private static ViewingGroup _getViewItem( IDeviceObject iObj )
		{
			string name = iObj.GetType().FullName;
			for( int i=0; i<ViewableItems.Count; i++ )
				if( ViewableItems[i].TypeName.Equals( name ) && ViewableItems[i].ObjectID == iObj.ObjectID )
				{
					ViewableItems[i].Activate( iObj );
					return ViewableItems[i];
				}
			ViewableItems.Add( new ViewingGroup(iObj) );
			return ViewableItems[ViewableItems.Count-1];
		}

		/// <summary>
		/// Drops the saved options and appends a fresh reflection-built group at the end of the
		/// list, with every option enabled and ordinals in property discovery order.
		/// </summary>
		private static ViewingGroup _resetViewItem( ViewingGroup vi, IDeviceObject iObj )
		{
			ViewableItems.Remove( vi );
			ViewableItems.Add( new ViewingGroup(iObj) );
			return ViewableItems[ViewableItems.Count-1];
		}


		/// <summary>
		/// Runs only while ViewableItems is null, so repeated calls keep the in-memory layout.
		/// After loading the file it makes sure the three fixed groups exist at slots 0, 1 and 2,
		/// so the helpers that index those slots can rely on them.
		/// </summary>
		public static void Initialize()
		{
			if( AnalysisReportFormatting.ViewableItems == null )
			{
				ViewableItems = new List<ViewingGroup>();
				if( File.Exists(cfgFileName) )
				{
					// The read order is 7 Show flags, 50 Spare flags, a group count, each group,
					// then an optional rollover byte, mirroring SaveViewItems.
					using( BinaryReader stream = new BinaryReader(new FileStream(cfgFileName,FileMode.Open)) )
					{
						// Any read error is swallowed: values read before the failure keep their
						// new settings, later ones keep their defaults, and groups already read
						// stay in the list.
						try
						{
							ShowAnalysis = stream.ReadBoolean();
							ShowRaw = stream.ReadBoolean();
							ShowTimedEvents = stream.ReadBoolean();
							ShowCalTable = stream.ReadBoolean();
							ShowFinals = stream.ReadBoolean();
							ShowStreamStatsCmp = stream.ReadBoolean();
							ShowStreamStatsRes = stream.ReadBoolean();

							for( int i=0; i<Spare.Length; i++ )
								Spare[i] = stream.ReadBoolean();

							int howMany = stream.ReadInt32();
							for( int i=0; i<howMany; i++ )
								ViewableItems.Add( new ViewingGroup(stream) );

							// The rollover byte is read only when bytes remain, so a file that
							// ends after the groups still loads, with the default hour of 6.
							if( stream.BaseStream.Position < stream.BaseStream.Length )
							{
								DailyRollover = stream.ReadByte();
								if( DailyRollover > 23 ) DailyRollover = 6;
							}

						}
						catch {}
						finally
						{
							stream.Close();
						}
					}
				}


				// The three searches below use ObjectID alone, so a stored group with the same ID
				// counts as found whatever its type name.
				bool found = false;

				foreach( ViewingGroup vi in ViewableItems )
					if( vi.ObjectID == (int)StringTable.avRptResults )
					{
						found = true;
						break;
					}
				// A missing results group is inserted at slot 0. When one was found, the
				// option-count check and merge act on slot 0, relying on a file written by
				// SaveViewItems that already kept it there.
				if( !found )
				{
					ViewingGroup vi = new ViewingGroup(typeof(IAnalysisResult).FullName,(int)StringTable.avRptResults,AnalysisReportFormatting.optResultsTable);
					ViewableItems.Insert(0,vi);
				}
				else if( ViewableItems[0].Children.Length != optResultsTable.Length )
					ViewableItems[0].Children = _merge( ViewableItems[0].Children, optResultsTable );


				found = false;
				foreach( ViewingGroup vi in ViewableItems )
					if( vi.ObjectID == (int)StringTable.avRptAGA5FinalResults )
					{
						found = true;
						break;
					}
				// The same handling for the AGA5 group at slot 1, extending a shorter saved list
				// with the later defaults through _merge.
				if( !found )
				{
					ViewingGroup vi = new ViewingGroup("IAGA5CalcResults",(int)StringTable.avRptAGA5FinalResults,AnalysisReportFormatting.optAga5ResultsTable);
					ViewableItems.Insert(1,vi);
				}
				else if( ViewableItems[1].Children.Length != optAga5ResultsTable.Length )
					ViewableItems[1].Children = _merge( ViewableItems[1].Children, optAga5ResultsTable );


				found = false;
				foreach( ViewingGroup vi in ViewableItems )
					if( vi.ObjectID == (int)StringTable.GlobalComponents )
					{
						found = true;
						break;
					}
				// A layout whose slot 2 holds the avPivotOption group has it replaced in place by
				// the component group; otherwise the component group is inserted at slot 2 and
				// later groups shift down.
				if( !found )
				{
					if( ViewableItems.Count > 2 && ViewableItems[2].ObjectID == (int)StringTable.avPivotOption )
						ViewableItems[2] = new ViewingGroup("Components",(int)StringTable.GlobalComponents,AnalysisReportFormatting.optComponents);
					else
					{
						ViewingGroup vi = new ViewingGroup("Components",(int)StringTable.GlobalComponents,AnalysisReportFormatting.optComponents);
						ViewableItems.Insert(2,vi);
					}
				}
			}
		}

		/// <summary>
		/// Does nothing before Initialize. Writes the same sequence Initialize reads, ending with
		/// the rollover byte so that the read can treat it as optional.
		/// </summary>
		public static void SaveViewItems()
		{
			if( ViewableItems != null )
			{
				using( BinaryWriter stream = new BinaryWriter( new FileStream(cfgFileName,FileMode.OpenOrCreate) ) )
				{
					// OpenOrCreate keeps an existing file's bytes, so the length is cut to zero
					// first; otherwise a shorter layout would leave stale tail bytes that the next
					// load could take as the rollover byte.
					stream.BaseStream.SetLength( 0 );
					stream.Write(ShowAnalysis);
					stream.Write(ShowRaw);
					stream.Write(ShowTimedEvents);
					stream.Write(ShowCalTable);
					stream.Write(ShowFinals);
					stream.Write(ShowStreamStatsCmp);
					stream.Write(ShowStreamStatsRes);

					for( int i=0; i<Spare.Length; i++ )
						stream.Write(Spare[i]);

					stream.Write( AnalysisReportFormatting.ViewableItems.Count );
					for( int i=0; i<AnalysisReportFormatting.ViewableItems.Count; i++ )
						AnalysisReportFormatting.ViewableItems[i].Write( stream );

					stream.Write(DailyRollover);
					stream.Close();
				}
			}
		}


		/// <summary>
		/// Builds a report holding one cycle; returns null for a null result.
		/// </summary>
		public static EntireReport CreateReportObject( IAnalysisResult result )
		{
			if( result != null )
			{
				IDeviceApplication		iApp = result.App;
				EntireReport			report = new EntireReport( iApp );
				IMoleComponentCalTables	calTables = iApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
				ITimedEventTables		eventTables = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
				IMoleComponentCalTable	calTable;
				ITimedEventTable		eventTable;

				// In a hybrid setup the section objects themselves are used as the calibration and
				// event table; otherwise CalibrationTableID picks an entry from both the
				// calibration tables and the event tables.
				if( report.IsHybrid )
				{
					calTable = calTables as IMoleComponentCalTable;
					eventTable = eventTables as ITimedEventTable;
				}
				else
				{
					int	tableID = result.CalibrationTableID;
					calTable = calTables.Tables[tableID];
					eventTable = eventTables.Array[tableID];
				}

				AnalysisReportGroup	rpt = new AnalysisReportGroup( iApp, result, calTable, eventTable );
				report.Add( rpt );
				report.GatherStatistics();
				return report;
			}
			else return null;
		}

		/// <summary>
		/// Returns null when the collection is null or empty; each result is paired with its own
		/// tables in the same way as the single-result overload.
		/// </summary>
		public static EntireReport CreateReportObject( IAnalysisResults results )
		{
			if( results != null && results.Array.Count > 0 )
			{
				IDeviceApplication		iApp = results.App;
				EntireReport			report = new EntireReport( iApp );
				IMoleComponentCalTables	calTables = iApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
				ITimedEventTables		eventTables = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
				IMoleComponentCalTable	calTable;
				ITimedEventTable		eventTable;

				for( int i=0; i<results.Array.Count; i++ )
				{
					if( report.IsHybrid )
					{
						calTable = calTables as IMoleComponentCalTable;
						eventTable = eventTables as ITimedEventTable;
					}
					else
					{
						int	tableID = results.Array[i].CalibrationTableID;
						calTable = calTables.Tables[tableID];
						eventTable = eventTables.Array[tableID];
					}

					AnalysisReportGroup	rpt = new AnalysisReportGroup( iApp, results.Array[i], calTable, eventTable );
					// Results whose StreamID is not below the application's stream count are
					// dropped; EntireReport.Add applies the same check again.
					if( rpt.Results.StreamID < iApp.StreamCount )
						report.Add( rpt );
				}

				report.GatherStatistics();
				return report;
			}
			else return null;
		}

		/// <summary>
		/// Takes the application from the first group and assumes every group shares it, since
		/// EntireReport resolves its pivot table from that application only.
		/// </summary>
		public static EntireReport CreateReportObject( List<AnalysisReportGroup> reports )
		{
			if( reports != null && reports.Count > 0 )
			{
				EntireReport	report = new EntireReport( reports[0].IApp );
				foreach( AnalysisReportGroup rpt in reports )
					report.Add( rpt );
				report.GatherStatistics();
				return report;
			}
			else return null;
		}

		/// <summary>
		/// Walks the chart channel's cycles in index order and keeps only those that finished and
		/// were not removed.
		/// </summary>
		public static EntireReport CreateReportObject( MultiChannelChartRecorder.Channel chart )
		{
			if( chart != null )
			{
				IDeviceApplication	iApp = chart.Recorder.IApp;
				EntireReport		report = new EntireReport( iApp );
				for( int i=0; i<chart.CycleCount; i++ )
				{
					MultiChannelChartRecorder.Channel.Cycle	cycle = chart[i];
					if( !cycle.FlagRemoved && cycle.FlagCompleted )
						report.Add( cycle.DeviceReport );
				}
				report.GatherStatistics();
				return report;
			}
			else return null;
		}

		/// <summary>
		/// Wraps one existing group; statistics are then computed over that single cycle.
		/// </summary>
		public static EntireReport CreateReportObject( AnalysisReportGroup rpt )
		{
			if( rpt != null )
			{
				IDeviceApplication	iApp = rpt.IApp;
				EntireReport		report = new EntireReport( iApp );
				report.Add( rpt );
				report.GatherStatistics();
				return report;
			}
			else return null;
		}


		/// <summary>
		/// Orders newest first: a later timestamp compares as smaller.
		/// </summary>
		private sealed class CompareCycle : Comparer<CycleData>
		{
			public override int Compare( CycleData x, CycleData y )
			{
				if( x.RptGroup.Results.Timestamp > y.RptGroup.Results.Timestamp ) return -1;
				else if( x.RptGroup.Results.Timestamp < y.RptGroup.Results.Timestamp ) return 1;
				else return 0;
			}
		}

		/// <summary>
		/// Orders component rows by the position the user gave each component in the component
		/// group at slot 2, returning the difference of the two ordinals.
		/// </summary>
		private sealed class SpecificationComparer : IComparer<CycleData.ComponentSpecifications>
		{
			public int Compare( CycleData.ComponentSpecifications  x, CycleData.ComponentSpecifications  y )
			{
				int orderX = _getIDOrdinal(x);
				int orderY = _getIDOrdinal(y);
				return (orderX-orderY);
			}

			/// <summary>
			/// Adds CmpIDOffset to the component ID and looks for that option in slot 2, so it
			/// matches only when the component ID equals the index the option was built with. An ID
			/// of 3 looks for 10003; with no match it returns 0 and sorts beside the first
			/// component.
			/// </summary>
			private static int _getIDOrdinal( CycleData.ComponentSpecifications spec )
			{
				int ID = spec.ComponentID + ViewingGroup.Option.CmpIDOffset;
				ViewingGroup vi = AnalysisReportFormatting.ViewableItems[2];
				for( int i=0; i<vi.Children.Length; i++ )
					if( vi.Children[i].ObjectID == ID )
						return vi.Children[i].Ordinal;
				return 0;
			}
		}

		/// <summary>
		/// Sorts TCD items by MaxTm ascending; any pair involving a non-TCD item compares equal, so
		/// only TCD lists get a meaningful order.
		/// </summary>
		private sealed class CompareRawTCD : Comparer<IAnalysisResultItem>
		{
			public override int Compare( IAnalysisResultItem x, IAnalysisResultItem y )
			{
				if( x.SensorClass == edbSensorClass.TCD && y.SensorClass == edbSensorClass.TCD )
				{
					ushort tx = ((IAnalysisResultItemTCD)x).MaxTm;
					ushort ty = ((IAnalysisResultItemTCD)y).MaxTm;
					if( tx < ty ) return -1;
					if( tx > ty ) return 1;
				}
				return 0;
			}
		}


		/// <summary>
		/// One configurable table: a named set of column options that is saved to the layout file
		/// and, once bound through Activate, can read its values by reflection from a live object.
		/// </summary>
		public class ViewingGroup
		{
			public string			TypeName;
			public int				ObjectID;
			public string			Text;

			/// <summary>
			/// The setter copies the context onto every child, so Children must be assigned before
			/// Context is set.
			/// </summary>
			public DeviceContext	Context
			{
				get { return dContext; }
				set
				{
					dContext = value;
					for( int i=0; i<Children.Length; i++ )
						Children[i].Context = dContext;
				}
			}
			private DeviceContext	dContext = DeviceContext.Generic;

			/// <summary>
			/// Returns enabled options ordered by Ordinal: for each position 0 to Length-1 it takes
			/// the first child holding that ordinal. Ordinals outside that range never appear.
			/// Example: A with ordinal 1, disabled B with 0 and C with 2 give [A, C].
			/// </summary>
			public List<Option> ViewingOptions
			{
				get
				{
					List<Option>	items = new List<Option>();
					for( int i=0; i<Children.Length; i++ )
					{
						for( int j=0; j<Children.Length; j++ )
							if( Children[j].Ordinal == i )
							{
								if( Children[j].Enabled )
									items.Add(Children[j]);
								break;
							}
					}
					return items;
				}
			}

			/// <summary>
			/// Live object whose properties feed the columns; groups read from the file stay
			/// unbound until Activate supplies one.
			/// </summary>
			public IDeviceObject	Anchor = null;
			public bool				Enabled = true;
			public Option[]			Children = null;
			/// <summary>
			/// Set when Activate appends new options; cleared by Write.
			/// </summary>
			public bool				IsDirty = false;
			public string			AssignedName
			{
				get { return _getText(this); }
			}
	

			/// <summary>
			/// Stores the given array itself, so a group made from optResultsTable or
			/// optAga5ResultsTable shares its Option objects with that static default.
			/// </summary>
			public ViewingGroup( string typName, int objID, Option[] pChildren )
			{
				TypeName = typName;
				ObjectID = objID;
				Children = pChildren;
				Text = _getText( this );
			}

			/// <summary>
			/// Creates one option per viewable property in discovery order, with ordinal equal to
			/// position and PInfo bound, then sets Context after Children exist so the setter can
			/// reach them.
			/// </summary>
			public ViewingGroup( IDeviceObject iObj )
			{
				Anchor = iObj;
				TypeName = iObj.GetType().FullName;
				ObjectID = iObj.ObjectID;
				List<ViewableProperty>	properties = _getProperties( iObj );
				this.Children = new Option[properties.Count];
				for( int i=0; i<properties.Count; i++ )
					Children[i] = new Option(properties[i].ObjectID,i,properties[i].Property);
				Context = iObj.Context;
				Text = _getText( this );
			}

			/// <summary>
			/// Reads fields in the order Write emits them; the children get this context but no
			/// PInfo until Activate binds them.
			/// </summary>
			public ViewingGroup( BinaryReader stream )
			{
				dContext = (DeviceContext)stream.ReadInt32();
				TypeName = stream.ReadString();
				ObjectID = stream.ReadInt32();
				Enabled = stream.ReadBoolean();
				Text = stream.ReadString();
				int howMany = stream.ReadInt32();
				Children = new Option[howMany];
				for( int i=0; i<howMany; i++ )
					Children[i] = new Option( dContext, stream );
			}

			/// <summary>
			/// Binds only on the first call, while Anchor is null. Each saved option gets the
			/// PropertyInfo with its ObjectID, and each property used is removed so it is matched
			/// once. Properties left over are appended after the saved options with ordinal equal
			/// to their position, and the group is flagged dirty.
			/// </summary>
			public void Activate( IDeviceObject iObj )
			{
				if( this.Anchor == null )
				{
					this.Anchor = iObj;
					List<ViewableProperty>	properties = _getProperties( iObj );

					for( int i=0; i<Children.Length; i++ )
					{
						for( int j=0; j<properties.Count; j++ )
							if( properties[j].ObjectID == Children[i].ObjectID )
							{
								Children[i].PInfo = properties[j].Property;
								properties.RemoveAt(j);
								break;
							}
					}

					// An option with no matching property keeps a null PInfo, so its GetValue call
					// in the table builders throws; their catch blocks respond by rebuilding the
					// group.
					if( properties.Count > 0 )
					{
						List<Option>	temp = new List<Option>( Children );
						for( int j=0; j<properties.Count; j++ )
							temp.Add( new Option( properties[j].ObjectID, temp.Count, properties[j].Property ) );
						Children = temp.ToArray();
						this.IsDirty = true;
					}
				}
			}
		
			/// <summary>
			/// Writes what the BinaryReader constructor reads, then clears IsDirty because the
			/// stored copy now matches memory.
			/// </summary>
			public void Write( BinaryWriter stream )
			{
				stream.Write( (int)dContext );
				stream.Write( TypeName );
				stream.Write( ObjectID );
				stream.Write( Enabled );
				stream.Write( Text );
				stream.Write( Children.Length );
				for( int i=0; i<Children.Length; i++ )
					Children[i].Write( stream );
				IsDirty = false;
			}

			/// <summary>
			/// Scans the concrete type first and then each interface it implements; since the first
			/// property seen for an ObjectID wins, a class property takes precedence over an
			/// interface property with the same ID.
			/// </summary>
			private static List<ViewableProperty> _getProperties( object obj )
			{
				List<ViewableProperty>	pList = new List<ViewableProperty>();
				if( obj != null )
				{
					_updatePropertiesList( obj.GetType(), pList );
					Type[] derived = obj.GetType().GetInterfaces();
					foreach( Type t in derived )
						_updatePropertiesList( t, pList );
				}
				return pList;
			}

			/// <summary>
			/// The IDeviceObject and DeviceObject types themselves are skipped. A property is
			/// listed only when it has an ObjectIDAttribute and is not marked Browsable(false);
			/// attributes are read without inheritance.
			/// </summary>
			private static void _updatePropertiesList( Type t, List<ViewableProperty> list )
			{
				if( !t.Equals(typeof(IDeviceObject)) && !t.Equals(typeof(DeviceObject)) )
				{
					PropertyInfo[] props = t.GetProperties();
					foreach( PropertyInfo pInf in props )
					{
						object[]	custAttribs = pInf.GetCustomAttributes( false );
						bool		browsable = true;
						int			objID = -1;
						for( int i=0; i<custAttribs.Length; i++ )
						{
							if( custAttribs[i].GetType().Equals(typeof(ObjectIDAttribute)) )
								objID = ((ObjectIDAttribute)custAttribs[i]).DbID;
							else if( custAttribs[i].GetType().Equals(typeof(BrowsableAttribute)) )
								browsable = ((BrowsableAttribute)custAttribs[i]).Browsable;
						}
							
						// A property whose ID is already in the list is dropped, so each column ID
						// maps to one property.
						if( browsable && objID >= 0 )
						{
							for( int i=0; i<list.Count; i++ )
								if( list[i].ObjectID == objID )
								{
									objID = -1;
									break;
								}
							if( objID >= 0 )
								list.Add( new ViewableProperty(objID, pInf) );
						}
					}
				}
			}

			public override string ToString ()
			{
				return Text;
			}

			/// <summary>
			/// A group with an ObjectID of zero or more takes its text from the string table in its
			/// context. Otherwise the last two '+'-separated parts of the type name, as in
			/// "Ns.Outer+Inner", each go through ToCaption and are joined by a space; a name
			/// without '+' is returned unchanged.
			/// </summary>
			private static string _getText( ViewingGroup vi )
			{
				if( vi.ObjectID >= 0 )
					return Language.Name(vi.ObjectID,vi.Context);
				
				string[] parts = vi.TypeName.Split(new char[]{'+'});
				if( parts.Length >= 2 )
				{
					string outer = Serialization.ToCaption( parts[parts.Length-2] );
					string inner = Serialization.ToCaption( parts[parts.Length-1] );
					return outer+" "+inner;
				}
				else return vi.TypeName;
			}

			/// <summary>
			/// Pairs a property with the column ID taken from its ObjectIDAttribute, as the interim
			/// result of reflection.
			/// </summary>
			private struct ViewableProperty
			{
				public int				ObjectID;
				public PropertyInfo		Property;

				public ViewableProperty( int objID, PropertyInfo pi )
				{
					this.ObjectID = objID;
					this.Property = pi;
				}

				public override string ToString ()
				{
					return String.Format("ID = {0}, {1}",ObjectID,Property.ToString());
				}
			}


			/// <summary>
			/// One column of a group: its string-table ID, display position, on/off flag and, once
			/// bound, the property that supplies its value.
			/// </summary>
			public class Option
			{
				/// <summary>
				/// Shifts component indexes clear of string-table IDs, so component options and
				/// text options can share the ObjectID field.
				/// </summary>
				public const int		CmpIDOffset = 10000;

				public int				ObjectID;
				public int				Ordinal;
				public bool				Enabled;
				public PropertyInfo		PInfo;
				public string			Text;
				/// <summary>
				/// Looks the name up again on every read, while Text keeps the value captured at
				/// construction or read from the file.
				/// </summary>
				public string			AssignedName
				{
					get { return Language.Name(ObjectID,Context); }
				}
				public DeviceContext	Context = DeviceContext.Generic;
			

				public Option( int oId, int idx, PropertyInfo pInf )
				{
					ObjectID = oId;
					Ordinal = idx;
					Enabled = true;
					PInfo = pInf;
					Text = Language.Name(ObjectID,Context);
				}
				
				public Option( int oId, int idx )
				{
					ObjectID = oId;
					Ordinal = idx;
					Enabled = true;
					PInfo = null;
					Text = Language.Name(ObjectID,Context);
				}
				
				/// <summary>
				/// The ObjectID comes from the index argument, not from the enum value, and the
				/// caption comes from the enum member name.
				/// </summary>
				public Option( edbGlobalComponentID cId, int idx )
				{
					ObjectID = idx + CmpIDOffset;
					Ordinal = idx;
					Enabled = true;
					PInfo = null;
					Text = Serialization.ToCaption(cId.ToString());
				}
				
				/// <summary>
				/// PInfo is not stored in the file and stays null until the owning group is
				/// activated.
				/// </summary>
				public Option( DeviceContext dContext, BinaryReader stream )
				{
					Context = dContext;
					ObjectID = stream.ReadInt32();
					Ordinal = stream.ReadInt32();
					Enabled = stream.ReadBoolean();
					Text = stream.ReadString();
				}

				public void Write( BinaryWriter stream )
				{
					stream.Write( ObjectID );
					stream.Write( Ordinal );
					stream.Write( Enabled );
					stream.Write( Text );
				}

				public override string ToString ()
				{
					return Text;
				}
			}
		}


		/// <summary>
		/// One selectable search target: the group and option to search, plus a component when the
		/// option is per-component; ToString shows the title if one was given, otherwise the option
		/// text.
		/// </summary>
		public class SearchParam
		{
			private string						text;
			private AnalysisReportFormatting.ViewingGroup		group;
			private AnalysisReportFormatting.ViewingGroup.Option		option;
			private edbGlobalComponentID		id;


			public AnalysisReportFormatting.ViewingGroup Owner
			{
				get { return group; }
			}

			public AnalysisReportFormatting.ViewingGroup.Option Option
			{
				get { return option; }
			}

			public edbGlobalComponentID CmpID
			{
				get { return id; }
			}


			public SearchParam( AnalysisReportFormatting.ViewingGroup vi, AnalysisReportFormatting.ViewingGroup.Option vio, edbGlobalComponentID pCmpID, string title )
			{
				text = title;
				group = vi;
				option = vio;
				id = pCmpID;
			}

			public SearchParam( AnalysisReportFormatting.ViewingGroup vi, AnalysisReportFormatting.ViewingGroup.Option vio, string title )
			{
				text = title;
				group = vi;
				option = vio;
				id = edbGlobalComponentID.None;
			}

			public SearchParam( AnalysisReportFormatting.ViewingGroup vi, AnalysisReportFormatting.ViewingGroup.Option vio )
			{
				text = null;
				group = vi;
				option = vio;
				id = edbGlobalComponentID.None;
			}
		
			public override string ToString ()
			{
				return ( text != null ) ? text : option.ToString();
			}
		}

		/// <summary>
		/// One hit from DoSearch: the searched parameter, the cycle's index in the report's master
		/// list, and the value found.
		/// </summary>
		public class SearchResult
		{
			private SearchParam	param;
			private int			ordinal;
			private object		val;
			private CycleData	src;

			public SearchParam Param { get { return param; } }
			public int Ordinal { get { return ordinal; } }
			public object Value { get { return val; } }
			public Mibedor.ICE.Types.Classes.AnalysisReportGroup Report { get { return src.RptGroup; } }

			/// <summary>
			/// Takes the source through an as-cast, so Report works only when a CycleData was
			/// passed.
			/// </summary>
			public SearchResult( object pSrc, SearchParam pParam, int pOrdinal, object value )
			{
				src = pSrc as CycleData;
				param = pParam;
				ordinal = pOrdinal;
				val = value;
			}
		}

		/// <summary>
		/// Per-cycle working set built from one AnalysisReportGroup: sensors with their calibration
		/// and raw items, component rows, split rules and the AGA5 stream results computed from
		/// them.
		/// </summary>
		private class CycleData
		{
			public Mibedor.ICE.Types.Classes.AnalysisReportGroup					RptGroup;
			public List<SensorData>										Sensors = new List<SensorData>();
			public List<ComponentSpecifications>						Specifications = new List<ComponentSpecifications>();
			public Mibedor.ICE.Calculations.AGA5.ComponentSplit[]		Splits = null;
			/// <summary>
			/// Indexed by component ID, not by pivot ID; entries for components missing from the
			/// cycle stay 0.
			/// </summary>
			public float[]												ComponentValues = new float[Mibedor.ICE.Calculations.AGA5.MAX_COMPONENTS];
			public Mibedor.ICE.Calculations.AGA5.StreamData				StreamData = new Mibedor.ICE.Calculations.AGA5.StreamData();
			public bool													Normalized = true;
			/// <summary>
			/// Defaults used when no stream or application parameters override them.
			/// </summary>
			public float												StandardTemperatureC = 25.0f;
			public float												BaseTemperatureC = 15.0f;
			public float												BasePressure = 101.325f;


			/// <summary>
			/// Returns the display name of the component row with this pivot ID, or "Index #n" when
			/// none matches, for example "Index #7".
			/// </summary>
			public string GetName( int pivotID )
			{
				for( int i=0; i<Specifications.Count; i++ )
					if( pivotID == Specifications[i].PivotID )
						return Specifications[i].Name;
				return string.Format("Index #{0}",pivotID);
			}

			public void ReSort()
			{
				Specifications.Sort( new SpecificationComparer() );
			}


			/// <summary>
			/// The order matters: sensors and rows are built, rows are sorted, results are matched
			/// to rows, TCD raw items are sorted, and only then is CalcStreamData run on the
			/// collected unnormalized values.
			/// </summary>
			public CycleData( IPivotTable iSecPvt, IMoleComponentsHybrid iSecPvtH, Mibedor.ICE.Types.Classes.AnalysisReportGroup pGroup )
			{
				RptGroup = pGroup;

				if( iSecPvtH != null )
					_doHybrid( iSecPvt, iSecPvtH );
				else
					_doStd( iSecPvt, iSecPvtH );

				Specifications.Sort( new SpecificationComparer() );

				for( int ri=0; ri<RptGroup.Results.Array.Length; ri++ )
				{
					IAnalysisResultItem item = RptGroup.Results.Array[ri];
					if( item != null && item.IsValid )
					{
						// Each valid result goes to the first sensor whose class accepts it, so
						// sensor order, which follows calibration order, decides where Standard
						// results land when several sensors accept them.
						for( int s=0; s<Sensors.Count; s++ )
							if( _isCompatibleType( Sensors[s].SCls, item.SensorClass ) )
							{
								Sensors[s].ResItems.Add( item );
								break;
							}

						// A result matches the first row with its pivot ID. TCD values are
						// recomputed against that row's calibration item, then stored by component
						// ID and converted to mole percent using the row's calibration units.
						for( int i=0; i<Specifications.Count; i++ )
						{
							if( Specifications[i].PivotID == item.PivotID )
							{
								float val = item.ComponentValue;
								if( item.SensorClass == edbSensorClass.TCD )
									val = item.GetComponentValue( Specifications[i].CalItem );
								ComponentValues[Specifications[i].ComponentID] = val;
								StreamData.unnormalized[Specifications[i].ComponentID] = Misc.CalculateMolePercent( val, Specifications[i].Units );
								break;
							}
						}
					}
				}

				// Only sensors that accept TCD results get their raw rows reordered by MaxTm.
				for(int s=0 ;s<Sensors.Count; s++ )
					if( _isCompatibleType( Sensors[s].SCls, edbSensorClass.TCD ) )
						Sensors[s].ResItems.Sort( new CompareRawTCD() );
			
				Mibedor.ICE.Types.Interfaces.IMoleComponentAGA5[]	gpaTable = AnalysisReportFormatting.fixedTableOfComponentProperties;
				Mibedor.ICE.Calculations.AGA5.CalcStreamData( gpaTable, StreamData, Splits, Normalized, StandardTemperatureC, BaseTemperatureC, BasePressure );
			}


			/// <summary>
			/// Uses the group's calibration table directly when it is a single hybrid table,
			/// otherwise picks entry CalibrationTableID from the hybrid table set. Builds sensors
			/// and rows from every non-null item, takes normalization and base conditions from the
			/// stream, and builds split rules from the redistribution maps.
			/// </summary>
			private void _doHybrid( IPivotTable iSecPvt, IMoleComponentsHybrid iSecPvtH )
			{
				int			calTableID = RptGroup.Results.CalibrationTableID;
				IHybridMoleComponentCalTable hTable = RptGroup.CalibrationTable as IHybridMoleComponentCalTable;
				if ( hTable == null )
					hTable = ((IHybridMoleComponentCalTables)RptGroup.CalibrationTable).GetTable(calTableID);
				if( hTable != null )
				{
					for( int i=0; i<hTable.Length; i++ )
					{
						IMoleComponentCalItem item = hTable[i];
						if( item != null )
						{
							bool	found = false;
							// Items are grouped into sensors by SensorIndex, and a new sensor is
							// created the first time an index appears.
							for( int s=0; s<Sensors.Count; s++ )
								if( item.SensorIndex == Sensors[s].SensorID )
								{
									Sensors[s].CalItems.Add( item );
									found = true;
									break;
								}
							if( !found )
								Sensors.Add( new SensorData(item) );

							Specifications.Add( new ComponentSpecifications(iSecPvt, iSecPvtH, item) );
						}
					}

					// Base conditions are copied only when the stream's standard temperature is
					// non-zero; otherwise the 25, 15 and 101.325 defaults stay.
					IProductStream	iStream = RptGroup.IApp.GetStream(RptGroup.Results.StreamID);
					Normalized = iStream.Normalize;
					if( iStream.TemperatureStd != 0 )
					{
						StandardTemperatureC = iStream.TemperatureStd;	
						BaseTemperatureC = iStream.TemperatureBase;
						BasePressure = iStream.PressureBase;
					}
				}

				// Each calibration entry of the matching hybrid analysis whose split-map index is
				// in range yields one split for its pivot component.
				IFractionalDistributions	distribution = RptGroup.IApp[SectionCode.Setup_Redistributions] as IFractionalDistributions;
				IHybridAnalyses				hyAnalyses = RptGroup.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
				if( calTableID < hyAnalyses.Array.Count )
				{
					List<Mibedor.ICE.Calculations.AGA5.ComponentSplit>	temp = new List<Mibedor.ICE.Calculations.AGA5.ComponentSplit>();
					IHybridAnalysis	hyAnalysis = hyAnalyses.Array[calTableID];
					for( int calIdx=0; calIdx<hyAnalysis.CalibrationTableItems.Count; calIdx++ )
					{
						IHybridCalTableIndex	calItem = hyAnalysis.CalibrationTableItems[calIdx];
						if( calItem.SplitMapIndex < distribution.Array.Count )
						{
							IFractionalDistributionGroup	map = distribution.Array[calItem.SplitMapIndex];
							if( map != null )
							{
								Mibedor.ICE.Calculations.AGA5.ComponentSplit	split = new Mibedor.ICE.Calculations.AGA5.ComponentSplit( (edbGlobalComponentID)calItem.PivotIndex );
								for( int recIdx=0; recIdx<map.Array.Count; recIdx++ )
								{
									IFractionalDistributionRecord	record = map.Array[recIdx];
									// Only records holding a fixed float whose text parses as a
									// float become split fractions; other records are skipped.
									if( record.Va.FType == VaFetchType.FixedFloat )
									{
										float val;
										if( float.TryParse( record.Va.ToString(), out val ) )
											split.Splits.Add( new Mibedor.ICE.Calculations.AGA5.ComponentSplit.Split(record.ComponentID,val) );
									}
								}
								// A split with at least one fraction marks the matching row as
								// split, which appends "+" to its name, and is kept. Splits stays
								// null when none qualify.
								if( split.Splits.Count > 0 )
								{
									for( int sp=0; sp<Specifications.Count; sp++ )
									{
										if( Specifications[sp].PivotID == calItem.PivotIndex )
										{
											Specifications[sp].IsSplit = true;
											break;
										}
									}
									temp.Add( split );
								}
							}
						}
					}
					if( temp.Count > 0 )
						Splits = temp.ToArray();
				}
			}

			/// <summary>
			/// Builds sensors and rows from the active calibration items whose pivot IDs exist in
			/// the pivot table, filtered by the table each pivot item is assigned to, then sets
			/// normalization and the fixed heavy-end split.
			/// </summary>
			private void _doStd( IPivotTable iSecPvt, IMoleComponentsHybrid iSecPvtH )
			{
				int			calTableID = RptGroup.Results.CalibrationTableID;
				IMoleComponentCalTable	table = RptGroup.CalibrationTable;
				IDeviceObject[]			items = table.Array.GetActiveChildren();

				for( int i=0; i<items.Length; i++ )
				{
					IMoleComponentCalItem item = items[i] as IMoleComponentCalItem;
					if( item.PivotID < iSecPvt.PivotItems.Count )
					{
						bool			includeit = false;
						// AllTables always includes the item, Table1 only when the cycle used
						// calibration table 0, and Table2 only when it used table 1; any other
						// assignment leaves the item out.
						switch( iSecPvt.PivotItems[item.PivotID].CalibrationTable )
						{
							case edbPivotCalTableType.AllTables:
								includeit = true;
								break;
							case edbPivotCalTableType.Table1:
								if( calTableID == 0 ) includeit = true;
								break;
							case edbPivotCalTableType.Table2:
								if( calTableID == 1 ) includeit = true;
								break;
						}
						if( includeit )
						{
							includeit = false;
							for( int s=0; s<Sensors.Count; s++ )
								if( item.SensorIndex == Sensors[s].SensorID )
								{
									Sensors[s].CalItems.Add( item );
									includeit = true;
									break;
								}
							if( !includeit )
								Sensors.Add( new SensorData(item) );

							Specifications.Add( new ComponentSpecifications(iSecPvt, iSecPvtH, item) );
						}
					}
				}

				// For these three device contexts normalization is always off; the others follow
				// the calibration table's Normalize state.
				switch( RptGroup.IApp.Context )
				{
					case DeviceContext.Daniel700:
					case DeviceContext.H2S:
					case DeviceContext.Kongsberg272:
						this.Normalized = false;
						break;
					default:
						this.Normalized = table.Normalize == edbStandardDiscreteState.On;
						break;
				}

				// Without AGA5 application parameters the base conditions keep their defaults and
				// Splits stays null.
				Mibedor.ICE.Types.Interfaces.IParametersAGA5	appParams = RptGroup.IApp[SectionCode.Setup_Application] as Mibedor.ICE.Types.Interfaces.IParametersAGA5;
				if( appParams != null )
				{
					StandardTemperatureC = appParams.StandardTemperature;
					BaseTemperatureC = appParams.BaseTemperature;
					BasePressure = appParams.BasePressure;

					Splits = new Mibedor.ICE.Calculations.AGA5.ComponentSplit[1];

					Splits = new Mibedor.ICE.Calculations.AGA5.ComponentSplit[1];					
					// One split spreads Hexane over hexane through decane using the five
					// ComponentSplits fractions in that order.
					Splits[0] = new Mibedor.ICE.Calculations.AGA5.ComponentSplit( edbGlobalComponentID.Hexane );
					Splits[0].Splits.Add( new Mibedor.ICE.Calculations.AGA5.ComponentSplit.Split(edbGlobalComponentID.Hexane, appParams.ComponentSplits[0]) );
					Splits[0].Splits.Add( new Mibedor.ICE.Calculations.AGA5.ComponentSplit.Split(edbGlobalComponentID.Heptane, appParams.ComponentSplits[1]) );
					Splits[0].Splits.Add( new Mibedor.ICE.Calculations.AGA5.ComponentSplit.Split(edbGlobalComponentID.Octane, appParams.ComponentSplits[2]) );
					Splits[0].Splits.Add( new Mibedor.ICE.Calculations.AGA5.ComponentSplit.Split(edbGlobalComponentID.Nonane, appParams.ComponentSplits[3]) );
					Splits[0].Splits.Add( new Mibedor.ICE.Calculations.AGA5.ComponentSplit.Split(edbGlobalComponentID.Decane, appParams.ComponentSplits[4]) );
				}
			}
		

		
			/// <summary>
			/// Maps a calibration sensor class to the result classes it accepts: H2O, O2 and CO2
			/// sensors also take Standard results, the other listed classes take only their own,
			/// and an unlisted class takes none.
			/// </summary>
			private static bool _isCompatibleType( edbSensorClass clsCal, edbSensorClass clsRes )
			{
				switch( clsCal )
				{
					case edbSensorClass.Application:
						return clsRes == edbSensorClass.Application;
					case edbSensorClass.H2O:
						return clsRes == edbSensorClass.H2O || clsRes == edbSensorClass.Standard;
					case edbSensorClass.O2:
						return clsRes == edbSensorClass.O2 || clsRes == edbSensorClass.Standard;
					case edbSensorClass.CO2:
						return clsRes == edbSensorClass.CO2 || clsRes == edbSensorClass.Standard;
					case edbSensorClass.H2S:
						return clsRes == edbSensorClass.H2S;
					case edbSensorClass.Standard:
						return clsRes == edbSensorClass.Standard;
					case edbSensorClass.TCD:
						return clsRes == edbSensorClass.TCD;
				}
				return false;
			}


			public override string ToString()
			{
				return string.Format("Cycle @ {0} {1}",RptGroup.Results.StartedAt.ToShortDateString(),RptGroup.Results.StartedAt.ToShortTimeString());
			}



			/// <summary>
			/// One detector's calibration items and raw result items; the constructor adds its
			/// first calibration item, so CalItems is never empty.
			/// </summary>
			public class SensorData
			{
				public string				Name;
				public List<IMoleComponentCalItem>	CalItems = new List<IMoleComponentCalItem>();
				public List<IAnalysisResultItem>	ResItems = new List<IAnalysisResultItem>();
				public int						SensorID;
				public edbSensorClass			SCls;

				public SensorData( IMoleComponentCalItem calItem )
				{
					SensorID = calItem.SensorIndex;
					SCls = calItem.SensorClass;
					CalItems.Add( calItem );
					Name = Language.EnumGetValue(typeof(edbSensorClass),SCls,calItem.App);
				}
			}

			/// <summary>
			/// One component row: its calibration item and the component ID used to index stream
			/// data arrays.
			/// </summary>
			public class ComponentSpecifications
			{
				private IMoleComponentCalItem	calItem;
				private int						componentID;
				

				public string Name
				{
					get
					{
						if( IsSplit ) return string.Format("{0}+",calItem.ToString());
						else return calItem.ToString();
					}
				}
				public int PivotID
				{
					get { return calItem.PivotID; }
				}
				public int ComponentID
				{
					get { return componentID; }
				}
				public float Span
				{
					get { return calItem.Span; }
				}
				public edbCalGasEntryUnits Units
				{
					get { return calItem.CalGasUnits; }
				}
				public IMoleComponentCalItem CalItem
				{
					get { return calItem; }
				}
				public bool IsSplit = false;


				/// <summary>
				/// The component ID is the pivot ID unless a standard pivot table, or failing that
				/// a hybrid one, maps the pivot to a component.
				/// </summary>
				public ComponentSpecifications( IPivotTable iSecPvt, IMoleComponentsHybrid iSecPvtH, IMoleComponentCalItem pCalItem )
				{
					calItem = pCalItem;
					componentID = pCalItem.PivotID;
					if( iSecPvt != null )
						componentID = (int)iSecPvt.PivotItems[PivotID].CmpID;
					else if( iSecPvtH != null )
						componentID = (int)iSecPvtH.Properties[PivotID].CmpID;
				}
			}
		}


		/// <summary>
		/// Holds every cycle in the order added (masterList) and also groups them by stream
		/// (collectionOfStreams), keeping stream groups sorted by stream ordinal.
		/// </summary>
		public class EntireReport
		{
			private Mibedor.ICE.Types.Interfaces.IPivotTable							iSecPvt;
			private Mibedor.ICE.Types.Interfaces.IMoleComponentsHybrid				iSecPvtH;
			private DateTime													generatedTime;
			private string[]													title;
			private List<StreamStatistics>										collectionOfStreams = new List<StreamStatistics>();
			private List<CycleData>												masterList = new List<CycleData>();


			/// <summary>
			/// Taken from the first cycle, so it is null until a cycle is added, even though the
			/// constructor received an application.
			/// </summary>
			public Mibedor.ICE.Types.IDeviceApplication IApp
			{
				get
				{
					if( masterList.Count > 0 )
						return masterList[0].RptGroup.IApp;
					else return null;
				}
			}
			public Mibedor.ICE.Types.Interfaces.IPivotTable IPvt
			{
				get { return iSecPvt; }
			}
			public Mibedor.ICE.Types.Interfaces.IMoleComponentsHybrid IPvtH
			{
				get { return iSecPvtH; }
			}
			public bool IsHybrid
			{
				get { return iSecPvtH != null; }
			}
			/// <summary>
			/// True only when the report has exactly one stream and that stream has exactly one
			/// cycle.
			/// </summary>
			public bool IsSingleton
			{
				get { return ( collectionOfStreams.Count == 1 && collectionOfStreams[0].IsSingleton ); }
			}
			public DateTime GeneratedTime
			{
				get { return generatedTime; }
			}
			public string[] Title
			{
				get { return title; }
			}
			public int StreamCount
			{
				get { return collectionOfStreams.Count; }
			}


			public int GetStreamAnalysisCount( int streamIndex )
			{
				if( streamIndex >= 0 && streamIndex < collectionOfStreams.Count )
					return collectionOfStreams[streamIndex].MasterList.Count;
				return 0;
			}

			public int GetStreamSubSectionItemCount( int streamIndex, GroupType groupID )
			{
				if( streamIndex >= 0 && streamIndex < collectionOfStreams.Count )
				{
					StreamStatistics	stats = collectionOfStreams[streamIndex];
					switch( groupID )
					{
						case GroupType.Overview:
							return stats.MasterList.Count;
						case GroupType.Hourly:
							return stats.Hourly.Count;
						case GroupType.Daily:
							return stats.Daily.Count;
						case GroupType.Monthly:
							return stats.Monthly.Count;
					}
				}
				return 0;
			}

			public Mibedor.ICE.Types.Classes.AnalysisReportGroup GetStreamResult( int streamIndex, int index )
			{
				if( streamIndex >= 0 && streamIndex < collectionOfStreams.Count )
				{
					StreamStatistics	stats = collectionOfStreams[streamIndex];
					if( index >= 0 && index < stats.MasterList.Count )
						return stats.MasterList[index].RptGroup;
				}
				return null;
			}

			public List<AnalysisReportGroup> GetAllResults()
			{
				List<AnalysisReportGroup>	items = new List<AnalysisReportGroup>();
				foreach( CycleData cData in masterList )
					items.Add( cData.RptGroup );
				return items;
			}



			/// <summary>
			/// Records the build time and a one-line title from the device and customer data, then
			/// reads the pivot setup.
			/// </summary>
			public EntireReport( IDeviceApplication iApp )
			{
				generatedTime = DateTime.Now;
				title = new string[1];
				title[0] = string.Format("From {0} {1}[{2}] - {3}",iApp.WordReplaceDevice, iApp.CustomerData.CustomerInfo,iApp.CustomerData.SerialNumber,iApp.WordReplaceChart);

				// Both fields come from the same section through as-casts; whichever interface it
				// implements decides IsHybrid and how CycleData builds its rows.
				this.iSecPvt = iApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
				this.iSecPvtH = iApp[SectionCode.Setup_Pivot_Table] as IMoleComponentsHybrid;
			}


			/// <summary>
			/// Re-sorts every cycle's component rows against the current ordinals in slot 2.
			/// </summary>
			public void OnLanguageChanged()
			{
				foreach( CycleData rpt in masterList )
					rpt.ReSort();
			}


			/// <summary>
			/// The index is a position in the ordinal-sorted stream list, not a stream ID.
			/// </summary>
			public string GetStreamName( int streamIndex )
			{
				return collectionOfStreams[streamIndex].Stream.Name;
			}
			
			/// <summary>
			/// Drops results whose StreamID is not below the application's stream count. Otherwise
			/// it builds the cycle, appends it to masterList and files it under the stream group
			/// whose ordinal equals the StreamID, creating the group when none exists.
			/// </summary>
			public void Add( Mibedor.ICE.Types.Classes.AnalysisReportGroup rpt )
			{
				if( rpt.Results.StreamID < rpt.IApp.StreamCount )
				{
					CycleData	data = new CycleData( iSecPvt, iSecPvtH, rpt );

					this.masterList.Add( data );

					int	i=0;
					for( ; i<collectionOfStreams.Count; i++ )
						if( collectionOfStreams[i].Stream.Ordinal == data.RptGroup.Results.StreamID )
						{
							collectionOfStreams[i].Add( data );
							break;
						}
					if( i >= collectionOfStreams.Count )
					{
						IProductStream		iStream = data.RptGroup.IApp.GetStream(data.RptGroup.Results.StreamID);
						StreamStatistics	stats = new StreamStatistics( iStream, data );
						bool				foundit = false;

						// Add the items in ascending order.
						for( int sp=0; sp<collectionOfStreams.Count; sp++ )
							if( stats.Stream.Ordinal < collectionOfStreams[sp].Stream.Ordinal )
							{
								collectionOfStreams.Insert(sp,stats);
								foundit = true;
								break;
							}
						if( !foundit ) collectionOfStreams.Add( stats );
					}
				}
			}
	
			/// <summary>
			/// Must follow the last Add, since each group sizes its value arrays from its current
			/// cycle count.
			/// </summary>
			public void GatherStatistics()
			{
				foreach( StreamStatistics ssStats in collectionOfStreams )
					ssStats.GatherStatistics();
			}

			/// <summary>
			/// Finds the cycle holding this exact group object by reference and renders it alone;
			/// returns null when the group is not in the report.
			/// </summary>
			public ReportDocument BuildSingleton( Mibedor.ICE.Types.Classes.AnalysisReportGroup rpt )
			{
				foreach( StreamStatistics ssStats in collectionOfStreams )
				{
					foreach( CycleData cycle in ssStats.MasterList )
					{
						if( object.ReferenceEquals(cycle.RptGroup, rpt) )
						{
							ReportDocument	doc = new ReportDocument();
							doc.Title = new string[]{cycle.ToString()};
							doc.Info = new List<string>();

							_buildCycle( this, cycle, doc );

							return doc;
						}
					}
				}
				
				return null;
			}

			/// <summary>
			/// Renders the first cycle of the first stream, so the report must hold at least one
			/// cycle.
			/// </summary>
			public ReportDocument BuildSingleton()
			{
				CycleData			cycle = collectionOfStreams[0].MasterList[0];
				ReportDocument	doc = new ReportDocument();
				doc.Title = new string[]{cycle.ToString()};
				doc.Info = new List<string>();
	
				_buildCycle( this, cycle, doc );

				return doc;
			}

			/// <summary>
			/// Renders every cycle in the order added, each after an "&lt;areabreak&gt;" marker,
			/// then appends each stream's overview statistics when either statistics flag is on.
			/// </summary>
			public ReportDocument BuildAll()
			{
				ReportDocument		doc = new ReportDocument();
				doc.Info = new List<string>();

				doc.Title = this.title;

				foreach( CycleData cycle in this.masterList )
				{
					if( cycle != null )
					{
						doc.Info.Add("<areabreak>");
						_buildCycle( this, cycle, doc );
					}
				}
				
				if( ShowStreamStatsRes || ShowStreamStatsCmp )
				{
					foreach( StreamStatistics stStat in collectionOfStreams )
						_createStreamStats( stStat.Overview, doc );
				}

				return doc;
			}

			/// <summary>
			/// The stream index is used without a range check; a group index outside the chosen
			/// list, or an empty overview, returns null. Hourly titles carry the window text, while
			/// daily and monthly titles are fixed words.
			/// </summary>
			public ReportDocument BuildReport( int streamIndex, GroupType groupID, int groupSubIndex )
			{
				StreamStatistics	stats = collectionOfStreams[streamIndex];
				switch( groupID )
				{
					case GroupType.Overview:
						if( stats.Overview.MasterList.Count > 0 )
						{
							ReportDocument	doc = new ReportDocument();
							doc.Title = new string[]{"Analysis"};
							doc.Info = new List<string>();

							foreach( CycleData cycle in stats.Overview.MasterList )
							{
								if( cycle != null )
								{
									doc.Info.Add("<areabreak>");
									_buildCycle( this, cycle, doc );
								}
							}
							
							if( ShowStreamStatsRes || ShowStreamStatsCmp )
								_createStreamStats( stats.Overview, doc );

							return doc;
						}
						break;
					case GroupType.Hourly:
						if( groupSubIndex >= 0 && groupSubIndex < stats.Hourly.Count )
						{
							ReportDocument	doc = new ReportDocument();
							doc.Title = new string[]{stats.Hourly[groupSubIndex].ToString()};
							doc.Info = new List<string>();

							_buildReport( this, stats.Hourly[groupSubIndex], doc );

							return doc;
						}
						break;
					case GroupType.Daily:
						if( groupSubIndex >= 0 && groupSubIndex < stats.Daily.Count )
						{
							ReportDocument	doc = new ReportDocument();
							doc.Title = new string[]{"Daily"};
							doc.Info = new List<string>();

							_buildReport( this, stats.Daily[groupSubIndex], doc );

							return doc;
						}
						break;
					case GroupType.Monthly:
						if( groupSubIndex >= 0 && groupSubIndex < stats.Monthly.Count )
						{
							ReportDocument	doc = new ReportDocument();
							doc.Title = new string[]{"Monthly"};
							doc.Info = new List<string>();

							_buildReport( this, stats.Monthly[groupSubIndex], doc );

							return doc;
						}
						break;
				}
				
				return null;
			}

			/// <summary>
			/// Searches every cycle in add order and returns hits whose Ordinal is the cycle's
			/// position in masterList; options with no search case produce no hit.
			/// </summary>
			public SearchResult[] DoSearch( SearchParam pParam )
			{
				List<SearchResult>	items = new List<SearchResult>();

				for( int i=0; i<this.masterList.Count; i++ )
				{
					SearchResult	sResult = _searchAnalysisResults( this.masterList[i], i, pParam );
					if( sResult != null )
						items.Add( sResult );
				}

				return items.ToArray();
			}

			/// <summary>
			/// Reads the eight characters starting at index 4 as digits, the last one in the lowest
			/// four bits: characters above '9' lose 55, the others lose 48. For "0000002A", '2'
			/// gives 2 shifted 4 = 32 and 'A' gives 10, so the result is "42". The serial number
			/// needs at least 12 characters.
			/// </summary>
			public static string FormatSerialNumber( Mibedor.ICE.Types.Classes.Customer data )
			{
				ulong	calcValu = 0;
				string	sNumber = data.SerialNumber.Substring(4,8);

				for( int i=7,sh=0; i>=0; i--,sh+=4 )
				{
					ulong c = sNumber[i];
					if( c > (byte)'9' ) c -= 55;
					else c -= 48;
					calcValu |= ( c << sh );
				}
				
				return calcValu.ToString();
			}

			/// <summary>
			/// Returns null without any pivot setup. Otherwise it produces comma-separated lines
			/// for the first cycle only: a header, one fixed-width row per entry of _calvilixFmt, a
			/// TOTAL row and four summary rows.
			/// </summary>
			public string[] BuildCalvilixCustom()
			{
				if( iSecPvt != null || iSecPvtH != null )
				{
					List<string>		lines = new List<string>();
					IDeviceApplication	iApp = ( iSecPvt != null ) ? iSecPvt.App : iSecPvtH.App;
					DateTime			now = DateTime.Now;
					CycleData			cycle = this.masterList[0];
					int					chromID = cycle.RptGroup.Results.StreamID+1;
					// The date is written month/day/year from the current clock with a 12-hour
					// hour, while the stream number is shown 1-based.
					string				text = string.Format("{0} stream {1} on {2}/{3}/{4} {5}:{6}:{7} {8},,,",new object[]{ 
																						FormatSerialNumber(iApp.CustomerData),
																						cycle.RptGroup.Results.StreamID+1, 
																						now.Month,
																						now.Day,
																						now.Year, 
																						_convertHour24to12(now.Hour), 
																						now.Minute,
																						now.Second,
																						now.Hour < 12 ? "AM" : "PM" } );
					lines.Add(text);

					lines.Add(",,,");
					lines.Add("               ,   MolPct, BTUGross,  RelDens");

					float	total = 0;
					for( int lf=0; lf<_calvilixFmt.Length; lf++ )
					{
						float	molePct = 0;
						float	btugross = 0;
						float	reldens = 0;

						// Entries mapped to None, such as NEOPENTANE, print zeros and add nothing
						// to the total.
						int		which = ( _calvilixFmt[lf].CmpID == edbGlobalComponentID.None ) ? -1 : (int)_calvilixFmt[lf].CmpID;
						if( which >= 0 )
						{
							molePct = cycle.StreamData.normalized[which];
							btugross = ( molePct * 0.01f ) * cycle.StreamData.sHVG[which] * 26.839191f;
							reldens = cycle.StreamData.dRelDens[which];
						}
						
						total += molePct;
						text = _fmtLine( _calvilixFmt[lf].Name, molePct, btugross, reldens );
						lines.Add(text);
					}

					// TOTAL adds up only the listed components' percentages but shows the stream's
					// own gross BTU and relative density.
					text = _fmtLine( "TOTAL", total, cycle.StreamData.dGrossBTUAtPbTb, cycle.StreamData.dIdealGasRelativeDensity[0] );
					lines.Add(text);
					lines.Add(",,,");

					float	gross = cycle.StreamData.dGrossBTUAtPbTb;
					float	rel = cycle.StreamData.dIdealGasRelativeDensity[0];
					float	comp = cycle.StreamData.dZAtPbTb;
					// With a non-zero Z, gross is multiplied by Z, relative density is divided by
					// Z and the factor printed is 1/Z; for Z = 0.9975 the printed factor is about
					// 1.0025. A zero Z leaves all three unchanged.
					if( cycle.StreamData.dZAtPbTb != 0 )
					{
						gross *= cycle.StreamData.dZAtPbTb;
						rel /= cycle.StreamData.dZAtPbTb;
						comp = 1/comp;
					}

					// Each label is padded or cut to 31 characters so that the value column lines
					// up.
					text = string.Format("{0},{1,8:##0.0000},,",_pad("Compressibility Factor",31),comp);
					lines.Add(text);

					text = string.Format("{0},{1,8:####0.00},,",_pad("Heating Value Gross BTU Dry",31),gross);
					lines.Add(text);

					text = string.Format("{0},{1,8:##0.0000},,",_pad("Relative Density Gas Corr.",31),rel);
					lines.Add(text);

					text = string.Format("{0},{1,8:###0.000},,",_pad("Total Unnormalized Conc.",31),cycle.StreamData.tUnnormalized);
					lines.Add(text);

					return lines.ToArray();
				}
				else return null;
			}
			

			private struct CalvilixFmt
			{
				public string				Name;
				public edbGlobalComponentID	CmpID;

				public CalvilixFmt( string text, edbGlobalComponentID cmpid )
				{
					Name = text;
					CmpID = cmpid;
				}
			}

			/// <summary>
			/// The row order here is the order printed, independent of the component order
			/// configured in the layout.
			/// </summary>
			private static CalvilixFmt[]	_calvilixFmt = new CalvilixFmt[] { 
				new CalvilixFmt("C6+ 47/35/17", edbGlobalComponentID.Hexane ), 
				new CalvilixFmt("PROPANE", edbGlobalComponentID.Propane ),
				new CalvilixFmt("i-BUTANE", edbGlobalComponentID.Isobutane ),
				new CalvilixFmt("n-BUTANE", edbGlobalComponentID.NormalButane ),
				new CalvilixFmt("NEOPENTANE", edbGlobalComponentID.None ),
				new CalvilixFmt("i-PENTANE", edbGlobalComponentID.Isopentane ),
				new CalvilixFmt("n-PENTANE", edbGlobalComponentID.NormalPentane ),
				new CalvilixFmt("NITROGEN", edbGlobalComponentID.Nitrogen ),
				new CalvilixFmt("METHANE", edbGlobalComponentID.Methane ),
				new CalvilixFmt("CARBON DIOXIDE",edbGlobalComponentID.CarbonDioxide ),
				new CalvilixFmt("ETHANE", edbGlobalComponentID.Ethane ),
			};

			/// <summary>
			/// The name is padded to 15 characters, then each number is right-aligned in 9
			/// characters with four or two decimals.
			/// </summary>
			private static string _fmtLine( string cmpName, float molePct, float btugross, float reldens )
			{
				return string.Format("{0},{1,9:###0.0000},{2,9:#####0.00},{3,9:###0.0000}",new object[]{_pad(cmpName,15), molePct, btugross, reldens } );
			}

			/// <summary>
			/// Returns exactly len characters: "TOTAL" with len 15 becomes "TOTAL" plus ten spaces,
			/// and longer text is cut at len.
			/// </summary>
			private static string _pad( string text, int len )
			{
				char[]	data = new char[len];
				for( int i=0; i<data.Length; i++ )
					if( i < text.Length ) data[i] = text[i];
					else data[i] = ' ';
				return new string(data);
			}

			/// <summary>
			/// 0 becomes 12, 13 to 23 become 1 to 11, and 1 to 12 stay as they are.
			/// </summary>
			public static int _convertHour24to12( int hour )
			{
				if( hour == 0 ) return 12;
				else if( hour > 12 ) return hour-12;
				else return hour;
			}
		}

		/// <summary>
		/// One time window's cycles, the union of their components and, after GatherStatistics, one
		/// Stats column per final result and per component.
		/// </summary>
		private class GroupStatistics
		{
			/// <summary>
			/// One statistic column: a value per cycle, the indexes of its minimum and maximum, and
			/// two standard deviations.
			/// </summary>
			public sealed class Stats
			{
				public string					Name;
				public int						ObjectID;
				public int						MinIndex;
				public int						MaxIndex;
				public double					StdDev1;
				public double					StdDev2;
				public float[]					Values;

				public Stats( int pObjectID, int rptCount )
				{
					ObjectID = pObjectID;
					Name = Language.Name(ObjectID);
					MinIndex = MaxIndex = -1;
					Values = new float[rptCount];
				}

				public Stats( string pName, int rptCount )
				{
					Name = pName;
					ObjectID = -1;
					MinIndex = MaxIndex = -1;
					Values = new float[rptCount];
				}
			}

			private string			mintime;
			private string			maxtime;
			private long			minTicks;
			private long			maxTicks;


			public StreamStatistics	Owner;
			public GroupType		Grouping;
            public List<CycleData>		    MasterList;
            public Stats[]					Statistics;
			public List<CycleData.ComponentSpecifications>	AllComponents = new List<CycleData.ComponentSpecifications>();

			
			
			/// <summary>
			/// Used for the overview, which starts empty; its window is 0 to Int64.MaxValue, a tick
			/// count DateTime cannot hold, so no time text is built for it.
			/// </summary>
			internal GroupStatistics( StreamStatistics owner, GroupType gType, DateTime startedAt )
			{
				Owner = owner;
				Grouping = gType;
				MasterList = new List<CycleData>();
				AnalysisReportFormatting.GetTicksRange( startedAt, gType, out minTicks, out maxTicks );

				if( Grouping != GroupType.Overview )
				{
					DateTime dtt = new DateTime( minTicks );
					mintime = string.Format("{0} {1}",dtt.ToShortDateString(),dtt.ToShortTimeString());
					dtt = new DateTime( maxTicks );
					maxtime = string.Format("{0} {1}",dtt.ToShortDateString(),dtt.ToShortTimeString());
				}
				else
				{
					mintime = string.Empty;
					maxtime = string.Empty;
				}
			}

			/// <summary>
			/// Adds the cycle, then derives the window containing its start time and formats both
			/// window ends for the title.
			/// </summary>
			internal GroupStatistics( StreamStatistics owner, GroupType gType, CycleData cycle )
			{
				Owner = owner;
				Grouping = gType;
				MasterList = new List<CycleData>();
				Add( cycle );

				AnalysisReportFormatting.GetTicksRange( cycle.RptGroup.Results.StartedAt, gType, out minTicks, out maxTicks );

				if( Grouping != GroupType.Overview )
				{
					DateTime dtt = new DateTime( minTicks );
					mintime = string.Format("{0} {1}",dtt.ToShortDateString(),dtt.ToShortTimeString());
					dtt = new DateTime( maxTicks );
					maxtime = string.Format("{0} {1}",dtt.ToShortDateString(),dtt.ToShortTimeString());
				}
				else
				{
					mintime = string.Empty;
					maxtime = string.Empty;
				}
			}



			/// <summary>
			/// Both ends are inclusive, so a cycle stamped exactly on a boundary fits two adjacent
			/// windows and goes to whichever comes first in the list.
			/// </summary>
			public bool CanAdd( long ticks )
			{
				return ( ticks >= this.minTicks && ticks <= this.maxTicks );
			}

			/// <summary>
			/// AllComponents keeps the first row seen for each component ID, in order of first
			/// appearance across the window's cycles.
			/// </summary>
			public void Add( CycleData rpt )
			{
				MasterList.Add( rpt );
				foreach( CycleData.ComponentSpecifications spec in rpt.Specifications )
				{
					int	j=0;
					for( ; j<AllComponents.Count; j++ )
						if( AllComponents[j].ComponentID == spec.ComponentID ) break;
					if( j >= AllComponents.Count )
						AllComponents.Add( spec );
				}
			}

			/// <summary>
			/// Columns 0 to 22 take the stream-level results in optAga5ResultsTable order; column
			/// 23 + j takes component j of AllComponents, normalized or unnormalized according to
			/// each cycle's calibration table.
			/// </summary>
			public void GatherStatistics()
			{
				Statistics = _createStatisticsColumns( this );
					
				int	i=0;
				foreach( CycleData rpt in MasterList )
				{
					bool	isNormalized = ( rpt.RptGroup.CalibrationTable.Normalize == edbStandardDiscreteState.On );
					Statistics[0].Values[i]		= rpt.StreamData.sZAirAtPbTb;
					Statistics[1].Values[i]		= rpt.StreamData.sIdealGasMolarVolumeAtPbTb;
					Statistics[2].Values[i]		= rpt.StreamData.sDeltaHforLiquidWater;
					Statistics[3].Values[i]		= rpt.StreamData.sHeatOfVaporizationOfWater;
					Statistics[4].Values[i]		= rpt.StreamData.dGrossHVAtPbTb;
					Statistics[5].Values[i]		= rpt.StreamData.dNetHVAtPbTb;
					Statistics[6].Values[i]		= rpt.StreamData.dGrossBTUAtPbTb;
					Statistics[7].Values[i]		= rpt.StreamData.dNetBTUAtPbTb;
					Statistics[8].Values[i]		= rpt.StreamData.dIdealGasRelativeDensity[0];
					Statistics[9].Values[i]		= rpt.StreamData.dIdealGasRelativeDensity[1];
					Statistics[10].Values[i]	= rpt.StreamData.dRealGasRelativeDensity[0];
					Statistics[11].Values[i]	= rpt.StreamData.dRealGasRelativeDensity[1];
					Statistics[12].Values[i]	= rpt.StreamData.dWobbeHV[0];
					Statistics[13].Values[i]	= rpt.StreamData.dWobbeHV[1];
					Statistics[14].Values[i]	= rpt.StreamData.dWobbeBTU[0];
					Statistics[15].Values[i]	= rpt.StreamData.dWobbeBTU[1];
					Statistics[16].Values[i]	= rpt.StreamData.dMON1_LinearMethod;
					Statistics[17].Values[i]	= rpt.StreamData.dMON1MethaneNumber;
					Statistics[18].Values[i]	= rpt.StreamData.dMON2_CARB_Method;
					Statistics[19].Values[i]	= rpt.StreamData.dMON2MethaneNumber;
					Statistics[20].Values[i]	= rpt.StreamData.dGpm;
					Statistics[21].Values[i]	= rpt.StreamData.dZAtPbTb;
					Statistics[22].Values[i]	= rpt.StreamData.tUnnormalized;

					for( int j=0; j<AllComponents.Count; j++ )
					{
						int	which = AllComponents[j].ComponentID;
						Statistics[j+23].Values[i] = ( isNormalized ) ? rpt.StreamData.normalized[which] : rpt.StreamData.unnormalized[which];
					}

					i++;
				}

				// Runs the Misc helpers over each column's values, passing the minimum and maximum
				// indexes to StandardDevElim for StdDev2.
				foreach( Stats stat in Statistics )
				{
					stat.MinIndex = Misc.GetMinIndex(stat.Values);
					stat.MaxIndex = Misc.GetMaxIndex(stat.Values);
					stat.StdDev1 = Misc.StandardDev(stat.Values);
					stat.StdDev2 = Misc.StandardDevElim(stat.Values,stat.MinIndex,stat.MaxIndex);
				}
			}

			/// <summary>
			/// The column count is the fixed result count plus the number of distinct components;
			/// components get their row names as column names.
			/// </summary>
			private static Stats[] _createStatisticsColumns( GroupStatistics sDat )
			{
				Stats[]	stats = new Stats[AnalysisReportFormatting.optAga5ResultsTable.Length + sDat.AllComponents.Count];
				int		index = 0;
				for( int i=0; i<AnalysisReportFormatting.optAga5ResultsTable.Length; i++ )
					stats[index++] = new Stats( AnalysisReportFormatting.optAga5ResultsTable[i].ObjectID, sDat.MasterList.Count );
				for( int i=0; i<sDat.AllComponents.Count; i++ )
					stats[index++] = new Stats( sDat.AllComponents[i].Name, sDat.MasterList.Count );

				return stats;
			}

			public override string ToString ()
			{
				if ( Grouping != GroupType.Overview )
					return string.Format("{0} : {1} <-> {2}",Grouping,mintime,maxtime);
				else return string.Format("{0}",Grouping);
			}
		}
	

		/// <summary>
		/// One product stream's cycles, held in an all-time overview plus lists of hourly, daily
		/// and monthly windows created as cycles arrive.
		/// </summary>
		private class StreamStatistics
		{
			private GroupType		groupType;
			private IProductStream	iStream;
			private GroupStatistics	overview;
			private List<GroupStatistics>	hourly;
			private List<GroupStatistics>	daily;
			private List<GroupStatistics>	monthly;


			public GroupType GroupType { get { return groupType; } }
			public IProductStream Stream { get { return iStream; } }
			public bool IsSingleton { get { return ( overview.MasterList.Count == 1 ); } }
			public List<AnalysisReportFormatting.CycleData> MasterList { get { return Overview.MasterList; } }
			public GroupStatistics Overview { get { return overview; } }
			public List<GroupStatistics> Hourly { get { return hourly; } }
			public List<GroupStatistics> Daily { get { return daily; } }
			public List<GroupStatistics> Monthly { get { return monthly; } }

			/// <summary>
			/// The first cycle both creates the stream entry and is added to it.
			/// </summary>
			public StreamStatistics( IProductStream pStream, CycleData cycle )
			{
				this.iStream = pStream;
				this.overview = new GroupStatistics( this, GroupType.Overview, cycle.RptGroup.Results.StartedAt );
				this.hourly = new List<GroupStatistics>();
				this.daily = new List<GroupStatistics>();
				this.monthly = new List<GroupStatistics>();

				Add( cycle );
			}

			/// <summary>
			/// Every cycle goes to the overview and to exactly one window in each time list: the
			/// first existing window that accepts its start ticks, or a new window built around it.
			/// </summary>
			public void Add( CycleData cycle )
			{
				this.overview.Add( cycle );

				long			ticks = cycle.RptGroup.Results.StartedAt.Ticks;
				GroupStatistics	sDat = _findGroup( this.hourly, ticks );
				if( sDat != null )
					sDat.Add( cycle );
				else this.hourly.Add( new GroupStatistics(this,GroupType.Hourly,cycle) );

				sDat = _findGroup( this.daily, ticks );
				if( sDat != null )
					sDat.Add( cycle );
				else this.daily.Add( new GroupStatistics(this,GroupType.Daily,cycle) );

				sDat = _findGroup( this.monthly, ticks );
				if( sDat != null )
					sDat.Add( cycle );
				else this.monthly.Add( new GroupStatistics(this,GroupType.Monthly,cycle) );
			}

			public void GatherStatistics()
			{
				this.overview.GatherStatistics();
				foreach( GroupStatistics mStat in this.monthly ) mStat.GatherStatistics();
				foreach( GroupStatistics dStat in this.daily ) dStat.GatherStatistics();
				foreach( GroupStatistics hStat in this.hourly ) hStat.GatherStatistics();
			}

			/// <summary>
			/// Linear scan returning the first accepting window, or null when none accepts.
			/// </summary>
			private static GroupStatistics _findGroup( List<GroupStatistics> list, long ticks )
			{
				for( int i=0; i<list.Count; i++ )
					if( list[i].CanAdd( ticks ) )
						return list[i];
				return null;
			}
		}


		public static void GetTicksRange( GroupType gType, out long minTicks, out long maxTicks )
		{
			GetTicksRange( DateTime.Now, gType, out minTicks, out maxTicks );
		}

		/// <summary>
		/// Defaults to the whole tick range, which is what Overview gets, since it has no case.
		/// </summary>
		public static void GetTicksRange( DateTime dt, GroupType gType, out long minTicks, out long maxTicks )
		{
			minTicks = 0;
			maxTicks = Int64.MaxValue;

			switch( gType )
			{
				// A start at 14:37 maps to 14:00 through 15:00 on the same day.
				case GroupType.Hourly:
					minTicks = new DateTime(dt.Year,dt.Month,dt.Day,dt.Hour,0,0).Ticks;
					maxTicks = minTicks + TimeSpan.TicksPerHour;
					break;
				// With rollover 6, a start at 04:30 on 3 Jan falls before the rollover, so its
				// window runs from 06:00 on 2 Jan to 06:00 on 3 Jan.
				case GroupType.Daily:
					minTicks = new DateTime(dt.Year,dt.Month,dt.Day,DailyRollover,0,0).Ticks;
					if( dt.Hour < DailyRollover ) minTicks -= TimeSpan.TicksPerDay;
					maxTicks = minTicks + TimeSpan.TicksPerDay;
					break;
				case GroupType.Monthly:
					// Before the rollover hour on the 1st, the cycle still belongs to the previous
					// month, so that month's window is built instead.
					if( dt.Day == 1 && dt.Hour < DailyRollover )
					{
						// current month/date ticks does not apply.
						int		pmon = (dt.Month>1) ? dt.Month-1 : 12;
						// Stepping back from January to December also moves back a year.
						int		pyr = (pmon==12) ? dt.Year-1 : dt.Year;
						minTicks = new DateTime(pyr,pmon,1,DailyRollover,0,0).Ticks;
						maxTicks = new DateTime(dt.Year,dt.Month,1,DailyRollover,0,0).Ticks;
					}
					else
					{
						// A start at noon on 15 Dec maps to 06:00 on 1 Dec through 06:00 on 1 Jan
						// of the next year.
						minTicks = new DateTime(dt.Year,dt.Month,1,DailyRollover,0,0).Ticks;
						int		mon = (dt.Month<12) ? dt.Month+1 : 1;
						int		yr = (mon==1) ? dt.Year+1 : dt.Year;
						maxTicks = new DateTime(yr,mon,1,DailyRollover,0,0).Ticks;
					}
					break;
			}
		}


		/// <summary>
		/// The date comes from the start time only, so a run that crosses midnight shows the start
		/// date with both times.
		/// </summary>
		private static string _fmtTimeInfo( DateTime tStart, DateTime tEnd )
		{
			return string.Format("Date: {0}\tStart: {1:D2}:{2:D2}\tEnd: {3:D2}:{4:D2}",tStart.ToLongDateString(),tStart.Hour,tStart.Minute,tEnd.Hour,tEnd.Minute );
		}

		/// <summary>
		/// Falls back to "Stream # n" when there is no application or no stream at that index.
		/// </summary>
		private static string _fmtStreamName( IDeviceApplication iApp, int pStreamID )
		{
			if( iApp != null )
			{
				IProductStream	iStream = iApp.GetStream(pStreamID);
				if( iStream != null )
					return iStream.Name;
			}
			return string.Format("Stream # {0}",pStreamID);
		}

		/// <summary>
		/// Writes a bold line with the stream number shown 1-based, its name, the trigger and "Run
		/// # x of y", where zero or negative run values become 1, then the time line and the
		/// formatted analysis duration.
		/// </summary>
		private static void _getAreaHeader( Mibedor.ICE.Types.Classes.AnalysisReportGroup rpt, ushort analysisTicks, ReportDocument doc )
		{
			IAnalysisResult		analysis = rpt.Results;
			int					runIndex = ( analysis.RunIndex <= 0 ) ? 1 : analysis.RunIndex;
			int					totRuns = ( analysis.TotalRuns <= 0 ) ? 1 : analysis.TotalRuns;
			string				streamName = _fmtStreamName( analysis.App, analysis.StreamID );
			string				runIndexString = string.Format("Run # {0} of {1}",runIndex,totRuns);
			string				trigger = DeviceEvents.ToClass(analysis.RunEvent).ToString();
			string				cmdCt = Language.Name((int)BuiltInSRVR.StreamCfg,rpt.IApp);

			doc.PushFont( subTitleFont );
			doc.Info.Add( string.Format("{0}: ({1}) {2}\t\tTrigger: {3}\t{4}",cmdCt,analysis.StreamID+1,streamName,trigger,runIndexString ) );
			doc.PopFont();
			doc.Info.Add( _fmtTimeInfo( analysis.StartedAt, analysis.EndedAt ) );
			doc.Info.Add( DTAnalysisTicks.Format(analysis.App.Context,(int)StringTable.colAnRptAnalysisTimeMask,(int)analysisTicks) );
		}

		/// <summary>
		/// Writes the bold table name and then a tab-separated grid header of the enabled option
		/// texts, with the trailing tab removed.
		/// </summary>
		private static void _createTableHeader( edbSensorClass sCls, string tableName, List<ViewingGroup.Option> list, ReportDocument doc )
		{
			doc.PushFont( subTitleFont );
			doc.Info.Add( tableName );
			doc.PopFont();

			StringBuilder	txt = new StringBuilder();
			for( int i=0; i<list.Count; i++ )
				if( list[i].Enabled ) txt.AppendFormat("{0}\t", list[i].ToString(), sCls );
			if( txt.Length > 0 ) txt.Remove(txt.Length-1,1);
			doc.AddGridHeader( txt.ToString() );
		}

		/// <summary>
		/// data[0] is always present, since every SensorData starts with one calibration item. The
		/// group's context follows the sensor class, sensor type and unit columns are removed, and
		/// the pivot column prints the component name instead of its number.
		/// </summary>
		private static void _createCalTable( IPivotTable iSecPvt, IMoleComponentsHybrid iSecPvtH, List<IMoleComponentCalItem> data, ReportDocument doc, CycleData cycle )
		{
			ViewingGroup		group = _getViewItem( data[0] );
			group.Context = Language.ConvertToContext( data[0].SensorClass );
			List<ViewingGroup.Option>	items = group.ViewingOptions;
			_trimSensorFields(items);
			_createTableHeader( data[0].SensorClass, Language.Name((int)StringTable.TableAbbreviated), items, doc );


			StringBuilder		txt = new StringBuilder();
			foreach( IMoleComponentCalItem item in data )
			{
				txt.Remove(0,txt.Length);
				for( int i=0; i<items.Count; i++ )
				{
					if( items[i].Enabled )
					{
						try
						{
							object val = items[i].PInfo.GetValue( item, null );
							if( items[i].ObjectID == (int)StringTable.ColAnRptPvtComponent )
							{
								byte	pvtID = Convert.ToByte( val );
								txt.AppendFormat("{0}\t",cycle.GetName(pvtID) );
							}
							else txt.AppendFormat("{0}\t",val.ToString() ); 
						}
						catch
						{
							// String Table error
							group = _resetViewItem(group, data[0] );
							// A failed property read rebuilds the group from reflection and
							// refreshes the column list; the row being built keeps only the text
							// gathered before the failure.
							items = group.ViewingOptions;
						}
					}
				}
				if( txt.Length > 0 ) txt.Remove(txt.Length-1,1);
				doc.Info.Add( txt.ToString() );
			}
			doc.AddGridTerminator();
		}

		/// <summary>
		/// Skipped when the sensor has no raw results. Only valid items become rows, pivot IDs
		/// outside 0 to 40 print blank, and ushort properties print as formatted analysis ticks.
		/// </summary>
		private static void _createRawDataTable( IPivotTable iSecPvt, IMoleComponentsHybrid iSecPvtH, List<IAnalysisResultItem> data, ReportDocument doc, CycleData cycle )
		{
			if( data.Count > 0 )
			{
				ViewingGroup		group = _getViewItem( data[0] );
				List<ViewingGroup.Option>	items = group.ViewingOptions;
				_trimSensorFields(items);
				_createTableHeader( data[0].SensorClass, Language.Name((int)StringTable.avAnRptRawData), items, doc );


				StringBuilder		txt = new StringBuilder();
				foreach( IAnalysisResultItem item in data )
				{
					if( item.IsValid )
					{
						txt.Remove(0,txt.Length);
						for( int i=0; i<items.Count; i++ )
						{
							if( items[i].Enabled )
							{
								try
								{
									object val = items[i].PInfo.GetValue( item, null );
									if( items[i].ObjectID == (int)StringTable.ColAnRptPvtComponent )
									{
										if( item.IsValid )
										{
											int	pvtID = Convert.ToInt32( val );
											if( pvtID < 0 || pvtID > 40 )
												txt.AppendFormat( "{0}\t",string.Empty);
											else
												txt.AppendFormat( "{0}\t",cycle.GetName(pvtID) );
										}
										else
											txt.AppendFormat( "{0}\t", string.Empty );
									}
									else if( items[i].PInfo.PropertyType.Equals(typeof(ushort)) )
										txt.AppendFormat( "{0}\t", DTAnalysisTicks.Format(Convert.ToInt32(val)) );
									else txt.AppendFormat( "{0}\t",val.ToString() ); 
								}
								catch 
								{
									// String Table error
									group = _resetViewItem(group, data[0] );
									items = group.ViewingOptions;
								}
							}
						}
						if( txt.Length > 0 ) txt.Remove(txt.Length-1,1);
						doc.Info.Add( txt.ToString() );
					}
				}
				doc.AddGridTerminator();
			}
		}

		/// <summary>
		/// Writes nothing when the cycle's event table is empty; otherwise each event becomes one
		/// row of a single-column grid.
		/// </summary>
		private static void _createTimedEvents( AnalysisReportGroup data, ReportDocument doc )
		{
			if( data.TimedEventTable.Array.Count > 0 )
			{
				doc.PushFont( subTitleFont );
				doc.Info.Add( Language.Name((int)StringTable.secEvents) );
				doc.PopFont();
				doc.AddGridHeader( " " );
				for( int i=0; i<data.TimedEventTable.Array.Count; i++ )
					doc.Info.Add( string.Format("{0}",data.TimedEventTable.Array[i].ToString()) );
				doc.AddGridTerminator();
			}
		}


		private static List<IAnalysisResultItem> _sort( List<IAnalysisResultItem> data )
		{
			if( data != null && data.Count > 0 )
			{
			}
			return data;
		}

		/// <summary>
		/// Units not listed return an empty string.
		/// </summary>
		private static string _unitText( edbCalGasEntryUnits calUnits )
		{
			switch( calUnits )
			{
				case edbCalGasEntryUnits.LbMMScf: return "Lb MMScf";
				case edbCalGasEntryUnits.MoleFraction: return "Mole Frac.";
				case edbCalGasEntryUnits.MolePercent: return "Mole %";
				case edbCalGasEntryUnits.PPB: return "ppb";
				case edbCalGasEntryUnits.PPM: return "ppm";
				default: return string.Empty;
			}
		}

		/// <summary>
		/// Only the normalized-component option reads a per-component value; the rest return
		/// stream-level figures, and any option ID not listed returns null so that DoSearch drops
		/// it.
		/// </summary>
		private static SearchResult _searchAnalysisResults( CycleData group, int ordinal, SearchParam param )
		{
			ViewingGroup					ag = AnalysisReportFormatting.ViewableItems[0];
			List<ViewingGroup.Option>			fields = ag.ViewingOptions;

			switch( param.Option.ObjectID )
			{
				case (int)StringTable.avNormComponent:
				{
					// The component value comes from the normalized or unnormalized array
					// according to the cycle's own normalization setting.
					int	cmpId = (int)param.CmpID;
					float val = ( group.Normalized ) ? group.StreamData.normalized[cmpId] : group.StreamData.unnormalized[cmpId];
					return new SearchResult( group, param, ordinal, val );
				}
				// Both of these options report the unnormalized total.
				case (int)StringTable.avUntNormTotal:
				case (int)StringTable.LiquidVolumePercent:
					return new SearchResult( group, param, ordinal, group.StreamData.tUnnormalized );
				case (int)StringTable.avComponentMolarMass:
					return new SearchResult( group, param, ordinal, group.StreamData.dMolarMass[(int)MolarMassType.Gpa2145Table1] );
				case (int)StringTable.avComponentMolarMassIso:
					return new SearchResult( group, param, ordinal, group.StreamData.dMolarMass[(int)MolarMassType.Iso] );
				case (int)StringTable.avGrossBTUAtPbTb:
					return new SearchResult( group, param, ordinal, group.StreamData.dGrossHV );
				case (int)StringTable.avNetBTUAtPbTb:
					return new SearchResult( group, param, ordinal, group.StreamData.dNetHV );
				case (int)StringTable.avAGA5CmpZFactor:
					return new SearchResult( group, param, ordinal, group.StreamData.dZFactor );
				case (int)StringTable.avGPM:
					return new SearchResult( group, param, ordinal, group.StreamData.dGPM );
				case (int)StringTable.colBtuGrossHVAtPbTb:
					// The BTU variants scale dGrossHV and dNetHV by the same factor the report's
					// BTU columns use.
					return new SearchResult( group, param, ordinal, group.StreamData.dGrossHV*26.839191f );
				case (int)StringTable.colBtuNetHVAtPbTb:
					return new SearchResult( group, param, ordinal, group.StreamData.dNetHV*26.839191f );
				case (int)StringTable.avComponentRelativeDensity:
					// Relative density is molar mass over molarMassAir; a molar mass of 17.38
					// gives about 0.6001.
					return new SearchResult( group, param, ordinal, group.StreamData.dMolarMass[(int)MolarMassType.Gpa2145Table1] / AnalysisReportFormatting.molarMassAir );
				case (int)StringTable.avComponentRelativeDensityISO:
					return new SearchResult( group, param, ordinal, group.StreamData.dMolarMass[(int)MolarMassType.Iso] / AnalysisReportFormatting.molarMassAir );
			}
			return null;
		}



		/// <summary>
		/// Writes one row per component in the sorted row order, then a totals row. Per-row values
		/// are the component's percent as a fraction, so 90% becomes 0.9, times the stream data's
		/// per-component property.
		/// </summary>
		private static void _createAnalysisResults( CycleData group, ReportDocument doc )
		{
			ViewingGroup					ag = AnalysisReportFormatting.ViewableItems[0];
			List<ViewingGroup.Option>			fields = ag.ViewingOptions;			

			_createTableHeader( edbSensorClass.Standard, ag.ToString(), fields, doc );

			
			StringBuilder		txt = new StringBuilder();
			foreach( CycleData.ComponentSpecifications spec in group.Specifications )
			{
				int		cmpIdx = spec.ComponentID;
				float	vf = ( group.Normalized ) ? group.StreamData.normalized[cmpIdx] : group.StreamData.unnormalized[cmpIdx];
				vf *= 0.01f;

				float	gross = vf * group.StreamData.sHVG[cmpIdx];
				float	net = vf * group.StreamData.sHVN[cmpIdx];
				// Molar masses come from the fixed property table indexed by component ID, not
				// from the computed stream data.
				float	cmpmolmass = vf * AnalysisReportFormatting.fixedTableOfComponentProperties[cmpIdx].MolarMassGPA;
				float	cmpmolmassISO = vf * AnalysisReportFormatting.fixedTableOfComponentProperties[cmpIdx].MolarMassISO;
				float	cmpRelDnst = cmpmolmass / AnalysisReportFormatting.molarMassAir;
				float	cmpRelDnstISO = cmpmolmassISO / AnalysisReportFormatting.molarMassAir;

				txt.Remove(0,txt.Length);
				// A tab follows every enabled field even when its case writes nothing, so columns
				// stay aligned; only the final tab of the row is removed.
				for( int i=0; i<fields.Count; i++ )
				{
					if( fields[i].Enabled )
					{
						switch( fields[i].ObjectID )
						{
							case (int)StringTable.avComponentName: // AG Component Name.
								txt.Append(spec.Name);
								break;
							case (int)StringTable.LiquidVolumePercent:
								// This column shows the percent, not the fraction, and vf keeps
								// the fraction for any later column in this row.
								txt.Append(DTSingle.Format(( group.Normalized ) ? group.StreamData.normalized[cmpIdx] : group.StreamData.unnormalized[cmpIdx]));
								break;
							case (int)StringTable.avNormComponent: // AG Normalized Value.
								txt.Append(DTSingle.Format(group.StreamData.normalized[cmpIdx]));
								break;
							case (int)StringTable.avComponentMolarMass: // AG Molar Mass.
								txt.Append(DTSingle.Format(cmpmolmass));
								break;
							case (int)StringTable.avComponentMolarMassIso: // AG Molar Mass.
								txt.Append(DTSingle.Format(cmpmolmassISO));
								break;
							case (int)StringTable.avGrossBTUAtPbTb: // AG Gross HV.
								txt.Append(DTSingle.Format(gross));
								break;
							case (int)StringTable.avNetBTUAtPbTb: // AG Net HV.
								txt.Append(DTSingle.Format(net));
								break;
							case (int)StringTable.avAGA5CmpZFactor: // AG Cmp Z.
								txt.Append(DTSingle.Format(vf*group.StreamData.sZBase[cmpIdx]));
								break;
							case (int)StringTable.avGPM: // AG GPM.
								txt.Append(DTSingle.Format(vf*group.StreamData.sGPM[cmpIdx]));
								break;
							case (int)StringTable.colDataGrossHVAtPbTb: // AG Gross HV in BTU's.
								txt.Append(DTSingle.Format(gross*26.839191f));
								break;
							case (int)StringTable.colDataNetHVAtPbTb: // AG Net HV in BTU's.
								txt.Append(DTSingle.Format(net*26.839191f));
								break;
							case (int)StringTable.avComponentRelativeDensity: // AG Cmp Rel. Dens.
								txt.Append(DTSingle.Format(cmpRelDnst));
								break;
							case (int)StringTable.avComponentRelativeDensityISO: // AG Cmp Rel. Dens.
								txt.Append(DTSingle.Format(cmpRelDnstISO));
								break;
							case (int)StringTable.avLiquidVolumePercent: // AG Component Lv Percent
								txt.Append(DTSingle.Format(group.StreamData.dLvPrct[cmpIdx]));
								break;
							case (int)StringTable.avWeightPercent: // AG Component Weight Percent
								txt.Append(DTSingle.Format(group.StreamData.dWtPrct[cmpIdx]));
								break;
						}
						txt.Append("\t");
					}
				}
				if( txt.Length > 0 )
				{
					txt.Remove(txt.Length-1,1);
					doc.Info.Add( txt.ToString() );
				}
			}

			// In the totals row the normalized, liquid-volume and weight-percent columns stay
			// blank, and the percent column shows the unnormalized total only when the cycle is
			// not normalized.
			float	molarmass = group.StreamData.dMolarMass[(int)MolarMassType.Gpa2145Table1];
			float	molarmassISO = group.StreamData.dMolarMass[(int)MolarMassType.Iso];
			float	gross = group.StreamData.dGrossHV;
			float	net = group.StreamData.dNetHV;
			float	gthrdens = molarmass / AnalysisReportFormatting.molarMassAir;
			float	gthrdensISO = molarmassISO / AnalysisReportFormatting.molarMassAir;

			txt.Remove(0,txt.Length);
			for( int i=0; i<fields.Count; i++ )
			{
				if( fields[i].Enabled )
				{
					switch( fields[i].ObjectID )
					{
						case (int)StringTable.avComponentName:
							txt.Append(Language.Name((int)StringTable.secTotals));
							break;
						case (int)StringTable.LiquidVolumePercent:
							if( !group.Normalized ) txt.Append(DTSingle.Format(group.StreamData.tUnnormalized));
							break;
						case (int)StringTable.avComponentMolarMass: // AG Molar Mass.
							txt.Append(DTSingle.Format(molarmass));
							break;
						case (int)StringTable.avComponentMolarMassIso: // AG Molar Mass.
							txt.Append(DTSingle.Format(molarmassISO));
							break;
						case (int)StringTable.avGrossBTUAtPbTb:
							txt.Append(DTSingle.Format(gross));
							break;
						case (int)StringTable.avNetBTUAtPbTb:
							txt.Append(DTSingle.Format(net));
							break;
						case (int)StringTable.avAGA5CmpZFactor:
							txt.Append(DTSingle.Format(group.StreamData.dZFactor));
							break;
						case (int)StringTable.avGPM:
							txt.Append(DTSingle.Format(group.StreamData.dGPM));
							break;
						case (int)StringTable.colDataGrossHVAtPbTb:
							txt.Append(DTSingle.Format(gross*26.839191f));
							break;
						case (int)StringTable.colDataNetHVAtPbTb:
							txt.Append(DTSingle.Format(net*26.839191f));
							break;
						case (int)StringTable.avComponentRelativeDensity:
							txt.Append(DTSingle.Format(gthrdens));
							break;
						case (int)StringTable.avComponentRelativeDensityISO:
							txt.Append(DTSingle.Format(gthrdensISO));
							break;
					}
					txt.Append("\t");
				}
			}

			if( txt.Length > 0 )
			{
				txt.Remove(txt.Length-1,1);
				doc.Info.Add( txt.ToString() );
			}
			doc.AddGridTerminator();
		}

		/// <summary>
		/// Pressure is converted from kPa and temperature from unit index 0 into the user's units,
		/// and pressure is written first.
		/// </summary>
		private static void _createStreamParamters( CycleData cycle, ReportDocument doc )
		{
			string	unitsType = UserPreferences.UnitsText(Units.Category.Temperature);
			float	temperatureVal = (float)UserPreferences.ConvertToUser(Units.Category.Temperature,0,cycle.BaseTemperatureC);
			string	tempAtPbTb = string.Format("{0} : {1} {2}",Language.Name((int)StringTable.avRptTemperatureAtPbTb),DTSingle.Format(temperatureVal),unitsType);

			unitsType = UserPreferences.UnitsText(Units.Category.Pressure);
			float	pressureVal = (float)UserPreferences.ConvertToUser(Units.Category.Pressure,(int)edbPressureUnits.Kpa,cycle.BasePressure);
			string	presAtPbTb = string.Format("{0} : {1} {2}",Language.Name((int)StringTable.avRptPressureAtPbTb),DTSingle.Format(pressureVal),unitsType);

			doc.Info.Add(presAtPbTb);
			doc.Info.Add(tempAtPbTb);
		}

		/// <summary>
		/// Writes a two-column grid with one "label, value" row per enabled option, in the order
		/// the user set; option IDs without a case are skipped.
		/// </summary>
		private static void _createFinalResults( CycleData cycle, ReportDocument doc )
		{
			ViewingGroup					ag = AnalysisReportFormatting.ViewableItems[1];
			List<ViewingGroup.Option>			fields = ag.ViewingOptions;			

			doc.PushFont( subTitleFont );
			doc.Info.Add( ag.ToString() );
			doc.PopFont();
			_createStreamParamters( cycle, doc );
			doc.AddGridHeader( " \t " );

			for( int i=0; i<fields.Count; i++ )
			{
				if( fields[i].Enabled )
				{
					switch( fields[i].ObjectID )
					{
						case (int)StringTable.colAnRptVolAtPbTb:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.sZAirAtPbTb)));
							break;
						case (int)StringTable.colAnRptAtPbTbIdealVol:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.sIdealGasMolarVolumeAtPbTb)));
							break;
						case (int)StringTable.colAnRptAtPbTbDeltaHLiq:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.sDeltaHforLiquidWater)));
							break;
						case (int)StringTable.colAnRptAtPbTbHeatVap:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.sHeatOfVaporizationOfWater)));
							break;
						case (int)StringTable.colDataGrossHVAtPbTb:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dGrossHVAtPbTb)));
							break;
						case (int)StringTable.colDataNetHVAtPbTb:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dNetHVAtPbTb)));
							break;
						case (int)StringTable.colBtuGrossHVAtPbTb:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dGrossBTUAtPbTb)));
							break;
						case (int)StringTable.colBtuNetHVAtPbTb:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dNetBTUAtPbTb)));
							break;
						case (int)StringTable.colAnRptIdealRelDensity:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dIdealGasRelativeDensity[0])));
							break;
						case (int)StringTable.colAnRptIdealAirRelDensity:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dIdealGasRelativeDensity[1])));
							break;
						case (int)StringTable.colAnRptRealRelDensity:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dRealGasRelativeDensity[0])));
							break;
						case (int)StringTable.colAnRptRealAirRelDensity:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dRealGasRelativeDensity[1])));
							break;
						case (int)StringTable.colAnRptIdealHVWobbe:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dWobbeHV[0])));
							break;
						case (int)StringTable.colAnRptIdealAirHVWobbe:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dWobbeHV[1])));
							break;
						case (int)StringTable.colAnRptIdealBTUWobbe:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dWobbeBTU[0])));
							break;
						case (int)StringTable.colAnRptIdealAirBTUWobbe:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dWobbeBTU[1])));
							break;
						case (int)StringTable.colAnRptMTR1_Lin:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dMON1_LinearMethod)));
							break;
						case (int)StringTable.colAnRptMTR1_MN:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dMON1MethaneNumber)));
							break;
						case (int)StringTable.colAnRptMTR2_CARB:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dMON2_CARB_Method)));
							break;
						case (int)StringTable.colAnRptMTR2_MN:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dMON2MethaneNumber)));
							break;
						case (int)StringTable.avGPM:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dGpm)));
							break;
						case (int)StringTable.avAGA5CmpZFactor:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.dZAtPbTb)));
							break;
						case (int)StringTable.avUntNormTotal:
							doc.Info.Add(string.Format("{0}\t{1}",fields[i].ToString(),DTSingle.Format(cycle.StreamData.tUnnormalized)));
							break;
					}
				}
			}

			doc.AddGridTerminator();
		}

		/// <summary>
		/// Uses the first cycle's base conditions, so the group must hold at least one cycle. j
		/// runs across both blocks, so component rows always start after the 23 result rows even
		/// when the result block is hidden.
		/// </summary>
		private static void _createStreamStats( GroupStatistics stats, ReportDocument doc )
		{
			doc.Info.Add("<lineof:->");
			doc.PushFont( subTitleFont );
			doc.Info.Add(Language.Name((int)StringTable.secStatsForGroup));
			doc.PopFont();

			_createStreamParamters( stats.MasterList[0], doc );
			doc.AddGridHeader( stsHdr );

			int	j=0;
			if( ShowStreamStatsRes )
			{
				ViewingGroup ag = AnalysisReportFormatting.ViewableItems[1];
				// The Enabled flag is read by array position in slot 1's children rather than by
				// ordinal, which matches Statistics only while those children keep the
				// optAga5ResultsTable order.
				for( ; j<AnalysisReportFormatting.optAga5ResultsTable.Length; j++ )
					if( ag.Children[j].Enabled ) 
						doc.Info.Add( string.Format("{0}\t{1}\t{2}\t{3}\t{4}",ag.Children[j].ToString(),DTDouble.Format(stats.Statistics[j].StdDev1),DTDouble.Format(stats.Statistics[j].Values[stats.Statistics[j].MinIndex]),DTDouble.Format(stats.Statistics[j].Values[stats.Statistics[j].MaxIndex]),DTDouble.Format(stats.Statistics[j].StdDev2)) );
			}
			else j += AnalysisReportFormatting.optAga5ResultsTable.Length;

			if( ShowStreamStatsCmp )
				for( ; j<stats.Statistics.Length; j++ )
					doc.Info.Add( string.Format("{0}\t{1}\t{2}\t{3}\t{4}",stats.Statistics[j].Name,DTDouble.Format(stats.Statistics[j].StdDev1),DTDouble.Format(stats.Statistics[j].Values[stats.Statistics[j].MinIndex]),DTDouble.Format(stats.Statistics[j].Values[stats.Statistics[j].MaxIndex]),DTDouble.Format(stats.Statistics[j].StdDev2)) );

			doc.AddGridTerminator();
		}

		/// <summary>
		/// Stepping i back after each removal keeps the element that moved into the freed slot from
		/// being skipped.
		/// </summary>
		private static void _trimSensorFields( List<ViewingGroup.Option> list )
		{
			for( int i=0; i<list.Count; i++ )
			{	
				if( list[i].ObjectID == (int)StringTable.avSensorType )
				{
					list.RemoveAt(i);
					i--;
				}
				else if( list[i].ObjectID == (int)StringTable.avSensorUnits )
				{
					list.RemoveAt(i);
					i--;
				}
			}
		}

		/// <summary>
		/// Renders each cycle of the window after an "&lt;areabreak&gt;" marker, then the window's
		/// statistics when either statistics flag is on.
		/// </summary>
		private static void _buildReport( EntireReport rptObject, GroupStatistics stats, ReportDocument doc )
		{
			foreach( CycleData cycle in stats.MasterList )
			{
				if( cycle != null )
				{
					doc.Info.Add("<areabreak>");
					_buildCycle( rptObject, cycle, doc );
				}
			}
			
			if( ShowStreamStatsRes || ShowStreamStatsCmp )
				_createStreamStats( stats, doc );
		}

		/// <summary>
		/// Section order per cycle: header, timed events, then for each sensor its calibration
		/// table and raw table, then component results and final results, each gated by its Show
		/// flag. Timed events appear only when the calibration or raw section is on.
		/// </summary>
		private static void _buildCycle( EntireReport rptObject, CycleData cycle, ReportDocument doc )
		{
			doc.AddReportedObject( cycle.RptGroup );
			_getAreaHeader( cycle.RptGroup, cycle.RptGroup.Results.TotalTicks.Value, doc );
			doc.Info.Add( " " );
			
			if( ShowCalTable || ShowRaw )
			{
				if( ShowTimedEvents )
				{
					_createTimedEvents( cycle.RptGroup, doc );
					doc.Info.Add( " " );
				}

				foreach( CycleData.SensorData data in cycle.Sensors )
				{
					// The sensor name line is written only when the cycle has more than one
					// sensor.
					if( cycle.Sensors.Count > 1 )
						if( ShowCalTable || ShowRaw )
							doc.Info.Add( string.Format(".....{0}",data.Name) );
					
					if( ShowCalTable )
					{
						_createCalTable( rptObject.IPvt, rptObject.IPvtH, data.CalItems, doc, cycle );
						doc.Info.Add( " " );
					}
					if( ShowRaw )
						_createRawDataTable( rptObject.IPvt, rptObject.IPvtH, data.ResItems, doc, cycle );
					doc.Info.Add( " " );
				}
			}

			if( ShowAnalysis )
			{
				_createAnalysisResults( cycle, doc );
				if( ShowFinals ) doc.Info.Add( " " );
			}

			if( ShowFinals )
				_createFinalResults( cycle, doc );
		}
	}
}
