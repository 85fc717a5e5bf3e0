/*
 * Acts as the device core for an H2S analyzer. It marks the analog input as an H2S sensor, maps
 * run states and stream types to display labels, and builds text reports from analysis results.
 * Archived analyses are read asynchronously in a chain: RetrieveAllAnalysis reads a starting
 * index, and anaAllRxIndex stores it in anaIndex. Each anaAllGetNext request is then answered by
 * anaAllRxData, which adds one result and asks for the next, until the collection is full. The
 * fields anaCollection, anaCallback and anaIndex carry that state between callbacks, and a new
 * retrieval replaces them. Reports start from _initReport, take one _formatSingleton block per
 * run, and _getAnalysisReports adds calibration statistics for each stream.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Mibedor.ICE;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassC.H2S {
	/// <summary>
	/// Builds on DeviceCore members used below, such as discInfo, iApp, myLink and the section
	/// indexer.
	/// </summary>
	internal class Application : DeviceCore {
		#region Fields

		protected const string AppIdS = "38680CA4-A17A-4EA6-96D0-651B7CB6C16F";
		protected const string AppTitle = "Model 330/331 H2S Analyzer";
		protected const string AppTitleUF = "Model 330/331 H2S UltraFab";
		protected static Guid AppId = new Guid(AppIdS);

		private const string wordForChart = "Analysis";
		private const string wordForDevice = "H2S Analyzer";
		/// <summary>
		/// Revision threshold for CreateSimulator; application revision codes at or below it get a
		/// simulator.
		/// </summary>
		private const uint oldRev = 0x00090609;

		/// <summary>
		/// Collection filled by the archive read chain; it is created in RetrieveAllAnalysis and
		/// handed to anaCallback once full.
		/// </summary>
		IAnalysisResults anaCollection = null;
		/// <summary>
		/// Set while a retrieval runs and cleared right after it is invoked, so the Rx handlers
		/// ignore any reply that arrives later.
		/// </summary>
		OnRecieveAnalysisReportInfo anaCallback = null;
		/// <summary>
		/// Archive record position for the next read; it counts down and wraps around after each
		/// request.
		/// </summary>
		uint anaIndex = 0;
		#endregion
		#region DeviceCore Overrides

		/// <summary>
		/// _setApp runs first so that the section indexer can resolve Setup_Analog_Input; only then
		/// is the first analog input marked as an H2S sensor.
		/// </summary>
		protected void _setAppAndIO(Discovery dInfo, IDeviceApplication pIApp, IDeviceSection[] sections) {
			_setApp(dInfo, pIApp, sections);
			IAnalogIns ai = this[SectionCode.Setup_Analog_Input] as IAnalogIns;
			ai.AnalogInputs[0].SensorClass = edbSensorClass.H2S;
		}
		#endregion
		#region DeviceCore Members

		public DeviceContext Context { get { return DeviceContext.H2S; } }

		/// <summary>
		/// Halted results always read Idle. Otherwise major 9 with minor below 8 uses
		/// _analysisStates, and everything else uses _analysisStates1, which adds Hunting at index
		/// 10. A state past the table's end gives null: state 12 is Min. Time in the newer table
		/// but null in the older one.
		/// </summary>
		public string AnalysisStateDesc(ICoreResults res) {
			if (res.Halted) {
				return "Idle";
			}
			else if (discInfo.Major == 9 && discInfo.Minor < 8) {
				return res.State < _analysisStates.Length ? _analysisStates[(int)res.State] : null;
			} else 
				return res.State < _analysisStates1.Length ? _analysisStates1[(int)res.State] : null;
		}

		/// <summary>
		/// Process streams always read Analysis. Calibration and baseline streams read Analysis
		/// only for a manual event whose runTotal is below ValidRunCount, and otherwise read
		/// Calibration. For example, with ValidRunCount 3 a manual run with runTotal 2 is Analysis.
		/// Reference streams give Reference; an empty slot or any other type gives null.
		/// </summary>
		public string AnalysisStateDesc(byte streamID, byte evTyp, byte runCount, byte runTotal) {
			IProductStreams streams = this[SectionCode.Setup_Streams] as IProductStreams;
			IProductStream stream = streams.Array[streamID];

			if (stream != null) {
				switch (stream.StrType) {
					case edbProductStreamType.Process:
						return wordForChart;

					case edbProductStreamType.Calibration:
					case edbProductStreamType.Baseline:
						if (DeviceEvents.ToClass(evTyp) == DeviceEvents.edbClassification.Manual)
							if (runTotal < stream.ValidRunCount)
								return wordForChart;
						return "Calibration";
					case edbProductStreamType.Reference:
						return "Reference";
				}
			}
			return null;
		}

		static string[] _analysisStates = {
											  "Long Tape Run", "Long Tape Run", "Idle", "Stream Switch", "Purge", "Analysis Setup",
											  "Tape Run", "Tape Run", "Analysis",
											  "Analysis", "Analysis", "Min. Time"
									  };

		static string[] _analysisStates1 = {
											   "Long Tape Run", "Long Tape Run", "Idle", "Stream Switch", "Purge",
											   "Analysis Setup", "Tape Run", "Tape Run", "Analysis",
											   "Analysis", "Hunting", "Analysis", "Min. Time"
									   };

		static string[] _subStates = {
										 "Initialized", "Capture Zero", "RRA Only", "RRA Sample", "Complete"
									 };
		/// <summary>
		/// Codes 0 to 4 map to fixed substate names; any other code returns null instead of
		/// indexing out of range.
		/// </summary>
		public static string SubState(byte code) {
			switch (code) {
				case 0: return _subStates[0];
				case 1: return _subStates[1];
				case 2: return _subStates[2];
				case 3: return _subStates[3];
				case 4: return _subStates[4];
			}
			return null;
		}

		/// <summary>
		/// Only Analysis is reported as supported, which matches FormatReport: it throws for every
		/// other type.
		/// </summary>
		public bool HasReportFormat(ReportDocumentType rType) {
			switch (rType) {
				case ReportDocumentType.Analysis: return true;
				case ReportDocumentType.Calibration: break;
			}
			return false;
		}

		public int AnalysisTraceCount { get { return 2; } }

		/// <summary>
		/// Only trace 0 has a simulator, and only when the revision code is at or below oldRev;
		/// other traces and later revisions get null.
		/// </summary>
		public ATraceSimulator CreateSimulator(int traceIndex) {
			switch (traceIndex) {
				case 0:
					if (discInfo.ApplicationRevisionCode <= oldRev)
						return new SimulationH2S();
					break;
			}
			return null;
		}

		public string WordReplaceChart { get { return wordForChart; } }

		public string WordReplaceDevice { get { return wordForDevice; } }
		#endregion

		#region Collection Cursor Read Operation

		/// <summary>
		/// A null callback, or a null collection from CreateResultsCollection, ends the call
		/// without any read. Otherwise the collection is cleared and a 4-byte read is issued, whose
		/// reply anaAllRxIndex takes as the starting record index.
		/// </summary>
		public void RetrieveAllAnalysis(OnRecieveAnalysisReportInfo callback, int count) {
			if (callback != null) {
				anaCollection = iApp.CreateResultsCollection(67u, count);
				if (anaCollection != null) {
					anaCallback = callback;
					anaCollection.Array.Clear();

					uint key = DeviceCore.CreateKey(OSAccessCode.Device_Analysis_Archive, 0) | 0x01000000u;
					CommAPI.Read(myLink, null, key, (ushort)4, anaAllRxIndex);
				}
			}
		}

		/// <summary>
		/// The chain goes on only after a successful reply while a callback is pending; on failure
		/// it stops and the callback is never invoked. A stored uint.MaxValue is treated as record
		/// 0.
		/// </summary>
		void anaAllRxIndex(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj) {
			if (code == CommAPI.ResponseCode.Success && anaCallback != null) {
				stream.Seek(0, SeekOrigin.Begin);
				anaIndex = Serialization.ReadUInt32(stream);
				if (anaIndex == uint.MaxValue) {
					anaIndex = 0;
				}
				anaAllGetNext();
			}
		}

		/// <summary>
		/// Each call issues one record read until Count reaches Length, then delivers the
		/// collection once and clears the callback. The record size is ElementBitSize / 8 bytes,
		/// and the offset is anaIndex times that size.
		/// </summary>
		void anaAllGetNext() {
			if (anaCollection.Array.Count < anaCollection.Array.Length) {
				uint bytes = (ushort)(anaCollection.Array.ElementBitSize >> 3);
				// The progress title reads like "name # 3::10" for the third of ten records.
				string title = string.Format("{0} # {1}::{2}",
											 Language.Name(241, iApp),
											 anaCollection.Array.Count + 1,
											 anaCollection.Array.Length);

				uint offset = anaIndex * bytes;
				uint key = DeviceCore.CreateKey(OSAccessCode.Device_Analysis_Archive, offset);
				CommAPI.Read(myLink, title, key, (ushort)bytes, anaAllRxData);

				// The index steps back one after each request and wraps from 0 to 15552 / bytes -
				// 1; with 144-byte records, index 0 wraps to 107.
				if (anaIndex != 0) anaIndex--;
				else anaIndex = (uint)(15552 / bytes) - 1;
			} else {
				if (anaCallback != null) {
					anaCallback(anaCollection);
					anaCallback = null;
				}
			}
		}

		/// <summary>
		/// Add raises Count, and that is what eventually ends the loop in anaAllGetNext. A failed
		/// reply stops the chain without delivering anything.
		/// </summary>
		void anaAllRxData(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj) {
			if (code == CommAPI.ResponseCode.Success && anaCallback != null) {
				stream.Seek(0, SeekOrigin.Begin);
				IAnalysisResult obj = anaCollection.Array.Add() as IAnalysisResult;
				obj.Read(stream);
				anaAllGetNext();
			}
		}
		#endregion
		#region Device Key Conversion and Resolution

		/// <summary>
		/// Both key methods delegate to DeviceCore's shared archive helpers; only the resolve call
		/// also passes iApp.
		/// </summary>
		public IVariableAttribute ArchiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt) {
			return DeviceCore._archiveKeyCreate(iSec, aObj, recordIndex, fieldIndex, dt);
		}
		public string ArchiveKeyResolve(IVariableAttribute key,
			out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath) {
			return DeviceCore._archiveKeyResolve(iApp, key, out recordIndex, out fieldIndex, out dt, getPath);
		}
		#endregion
		#region Logic Report Formatters

		/// <summary>
		/// Both FormatReport overloads handle only Analysis and throw NotImplementedException for
		/// any other type.
		/// </summary>
		public ReportDocument FormatReport(ReportDocumentType typ, string title, List<AnalysisReportGroup> list) {
			switch (typ) {
				case ReportDocumentType.Analysis:
					return _getAnalysisReports(title, list);
			}
			throw new NotImplementedException();
		}

		public ReportDocument FormatReport(ReportDocumentType typ, string title, AnalysisReportGroup rpt) {
			switch (typ) {
				case ReportDocumentType.Analysis:
					// A single report gets the title from language entry 250, then that run's
					// block.
					return _formatSingleton(rpt, _initReport(title, 250, Context));
			}
			throw new NotImplementedException();
		}
		#endregion

		public DeskContent GetDashboard() {
			Dashboard d = new Dashboard();
			d.Size = new Size(800, 550);
			return d;
		}

		public DeskContent GetDeviceDiagnostics() {
			FormBaseDiagnostics dd = new FormBaseDiagnostics();
			return dd;
		}

		#region H2S Binary Formatter

		/// <summary>
		/// Builds an empty report whose single title line is "title : name", with the name looked
		/// up by languageID in ctx. Info starts empty so that the formatters can append to it.
		/// </summary>
		static ReportDocument _initReport(string pTitle, int languageID, DeviceContext ctx) {
			ReportDocument doc = new ReportDocument();
			doc.Title = new string[] {
                string.Format("{0} : {1}", pTitle, Language.Name(languageID, null, ctx))
            };
			doc.Info = new List<string>();
			return doc;
		}
		#endregion

		/// <summary>
		/// Holds a column label and the values gathered across runs for one statistic in
		/// _getAnalysisReports.
		/// </summary>
		struct Stats {
			public string Name;
			public List<float> Values;
			public Stats(string name) { Name = name; Values = new List<float>(); }
		}

		/// <summary>
		/// Values must not be empty, because element 0 seeds the scan; ties keep the earliest
		/// index, so [3, 1, 1] gives 1. _maxIndex mirrors this for the largest value.
		/// </summary>
		static int _minIndex(List<float> values) {
			float min = values[0];
			int minIndex = 0;
			for (int i = 1; i < values.Count; i++) {
				if (values[i] < min) {
					min = values[i];
					minIndex = i;
				}
			}
			return minIndex;
		}

		static int _maxIndex(List<float> values) {
			float max = values[0];
			int maxIndex = 0;
			for (int i = 1; i < values.Count; i++) {
				if (values[i] > max) {
					max = values[i];
					maxIndex = i;
				}
			}
			return maxIndex;
		}


		/// <summary>
		/// Appends each run's block in list order while grouping runs by StreamID. arch is padded
		/// with empty lists so that arch[StreamID] exists; runs on streams 2 and 0 give three
		/// lists, the middle one empty. Each non-empty stream then gets statistics for each entry
		/// of its calibration table, taken across all of its runs.
		/// </summary>
		protected static ReportDocument _getAnalysisReports(string pTitle, List<AnalysisReportGroup> list) {
			ReportDocument doc = _initReport(pTitle, 250, DeviceContext.H2S);
			AnalysisReportGroup[] items = UICoreDevice._getList(list);
			List<List<AnalysisReportGroup>> arch = new List<List<AnalysisReportGroup>>();
			if (items != null && items.Length > 0) {
				foreach (AnalysisReportGroup rpt in items) {
					while (arch.Count <= rpt.Results.StreamID)
						arch.Add(new List<AnalysisReportGroup>());

					arch[rpt.Results.StreamID].Add(rpt);
					_formatSingleton(rpt, doc);
				}

				// The first run's application supplies the stream names, pivot names and
				// calibration tables for every stream.
				IDeviceApplication iApp = items[0].IApp;
				IMoleComponentCalTables calTables = iApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
				foreach (List<AnalysisReportGroup> aList in arch) {
					if (aList != null && aList.Count > 0) {
						string name = UICoreDevice._fmtStreamName(iApp, aList[0].Results.StreamID);
						doc.Info.Add(" ");
						doc.Info.Add("<lineof:->");
						doc.PushFont(UICoreDevice.subTitleFont);
						doc.Info.Add(string.Format("{0} : {1}", name, Language.Name(546)));
						doc.PopFont();
						// Entries come from the table named by the first run's CalibrationTableID,
						// but each run's gain uses its own CalibrationTable at the same position
						// i.
						IMoleComponentCalTable t = calTables.Tables[aList[0].Results.CalibrationTableID];
						for (int i = 0; i < t.Array.Count; i++) {
							IMoleComponentCalItemPD item = t.Array[i] as IMoleComponentCalItemPD;

							string pivotName = iApp.GetPivotName(item.PivotID);
							float untilizedFullScale = item.FullScale;
							float span = item.Span;

							List<Stats> stats = new List<Stats>();
							stats.Add(new Stats("Gain"));
							stats.Add(new Stats(pivotName));
							stats.Add(new Stats(Language.Name(356))); // zero mV
							stats.Add(new Stats(Language.Name(357))); // zero time
							stats.Add(new Stats(Language.Name(358))); // start cal mV
							stats.Add(new Stats(Language.Name(359))); // start cal time
							stats.Add(new Stats(Language.Name(360))); // end cal mV
							stats.Add(new Stats(Language.Name(361))); // end cal time
							// A run whose table lacks entry i, or whose results lack that PivotID,
							// adds nothing, so all eight lists stay the same length.
							foreach (AnalysisReportGroup g in aList) {
								IMoleComponentCalItemPD cal = g.CalibrationTable.Array[i] as IMoleComponentCalItemPD;
								if (cal != null) {
									IAnalysisResultItemPD res = null;
									for (int ii = 0; ii < g.Results.Array.Count; ii++) {
										if (g.Results.Array[ii].PivotID == cal.PivotID) {
											res = g.Results.Array[ii] as IAnalysisResultItemPD;
											break;
										}
									}
									if (res != null) {
										// Gain comes from the run's span, its B coefficient and
										// the result; tick counts are divided by 15 for the time
										// columns.
										stats[0].Values.Add(SimulationH2S.CalculateGain(cal.Span, cal.B, res));
										stats[1].Values.Add(res.ComponentValue);
										stats[2].Values.Add(res.SensorValueAtZero);
										stats[3].Values.Add(res.TicksAtZero / 15f);
										stats[4].Values.Add(res.SensorValueAtStart);
										stats[5].Values.Add(res.TicksAtStart / 15f);
										stats[6].Values.Add(res.SensorValueAtEnd);
										stats[7].Values.Add(res.TicksAtEnd / 15f);
									}
								}
							}
							// The min and max indexes come from the component readings and are
							// reused below to drop the same runs from the gain average. With no
							// matching runs the list is empty and the entry is skipped.
							if (stats[1].Values.Count == 0)
								continue;
							int minIndex = _minIndex(stats[1].Values); // component reading
							int maxIndex = _maxIndex(stats[1].Values);
							// sDev0 uses all readings, while sDev1 leaves out the min and max
							// runs. dFS gives sDev1 as a percent of full scale, so 0.02 over 10
							// gives 0.2; a zero full scale leaves sDev1 unscaled.
							double sDev0 = Misc.StandardDev(stats[1].Values);
							double sDev1 = Misc.StandardDevElim(stats[1].Values, minIndex, maxIndex);
							double dFS = (untilizedFullScale != 0 ? sDev1 / untilizedFullScale * 100 : sDev1);

							double dSum = 0, dCount = 0;
							// The average gain skips the min and max runs, so five runs average
							// three gains. With a single run both indexes are 0, nothing is
							// summed, and 0 is printed.
							for (int s = 0; s < stats[0].Values.Count; s++) {
								if (s != minIndex && s != maxIndex) {
									dSum += stats[0].Values[s];
									dCount++;
								}
							}
							if (dCount > 0) dSum /= dCount; // average gain
							doc.Info.Add(pivotName);
							doc.Info.Add(string.Format("Cal. Gas\t{0:F2}", item.Span));
							doc.Info.Add(string.Format("Calc. Gain\t{0:F3}", dSum));
							doc.Info.Add(string.Format("%FS\t\t{0:F3}", dFS));
							doc.AddGridHeader("Summary\tStd.Dev.\tMin\tMax\tStd.Dev. 1");
							doc.Info.Add(string.Format("{0}\t{1:F4}\t{2:F2}\t{3:F2}\t{4:F4}", stats[1].Name, sDev0, stats[1].Values[minIndex], stats[1].Values[maxIndex], sDev1));
							// Rows from index 2 on go through UICoreDevice._formatStats; the gain
							// and component rows are written above.
							for (int k = 2; k < stats.Count; k++)
								doc.Info.Add(UICoreDevice._formatStats(stats[k].Name, stats[k].Values));

							doc.AddGridTerminator();
						}
					}
				}
			}
			return doc;
		}

		/// <summary>
		/// Writes the run header, then the motor-monitor start, end and delta readings along with
		/// the name of the monitoring analog input. After that comes a grid with one row per result
		/// item. The run's Results must be an IAnalysisResultPD.
		/// </summary>
		private static ReportDocument _formatSingleton(AnalysisReportGroup rpt, ReportDocument doc) {
			IAnalysisResultPD res = rpt.Results as IAnalysisResultPD;
			UICoreDevice._getHeader(rpt, doc);
			doc.Info.Add(" ");
			float start = res.SensorValueAtStartMotor;
			float end = res.SensorValueAtTermMotor;
			float delta = res.SensorValueDeltaMotor;
			doc.Info.Add(string.Format("{0}@\t{1:F3} mV", Language.Name(376), start));
			doc.Info.Add(string.Format("{0}@\t{1:F3} mV", Language.Name(377), end));
			doc.Info.Add(string.Format("{0}:\t{1:F3} mV", Language.Name(378), delta));
			doc.Info.Add(string.Format("{0}:\t{1}", Language.Name(387), (rpt.IApp[SectionCode.Setup_Analog_Input] as IAnalogIns).AnalogInputs[res.SensorIndexOfMotorMonitor].Name));
			doc.Info.Add(" ");
			StringBuilder bld = new StringBuilder();
			bld.Append(Language.Name(386));
			bld.AppendFormat("\t{0}", Language.Name(177));
			bld.AppendFormat("\t{0}", Language.Name(356)); // zero mV
			bld.AppendFormat("\t{0}", Language.Name(357)); // zero time
			bld.AppendFormat("\t{0}", Language.Name(358)); // start cal mV
			bld.AppendFormat("\t{0}", Language.Name(359)); // start cal time
			bld.AppendFormat("\t{0}", Language.Name(360)); // end cal mV
			bld.AppendFormat("\t{0}", Language.Name(361)); // end cal time
			bld.AppendFormat("\t{0}", Language.Name(379)); // gain
			bld.AppendFormat("\t{0}", Language.Name(383)); // delta mV
			bld.AppendFormat("\t{0}", Language.Name(384)); // delta time
			doc.AddGridHeader(bld.ToString());

			for (int i = 0; i < res.Array.Count; i++) {
				IAnalysisResultItemPD item = res.Array[i] as IAnalysisResultItemPD;
				// Items whose PivotID falls outside the run's calibration table are left out; the
				// PivotID also serves as the table index for the factor column.
				if (item.PivotID >= 0 && item.PivotID < rpt.CalibrationTable.Array.Count) {
					IMoleComponentCalItemPD itemCal = rpt.CalibrationTable.Array[item.PivotID] as IMoleComponentCalItemPD;
					// The builder is reused for every row and cleared first, so the header text
					// never carries into a row.
					bld.Remove(0, bld.Length);
					bld.Append(rpt.IApp.GetPivotName(item.PivotID));
					bld.AppendFormat("\t{0:F2}", item.ComponentValue);
					bld.AppendFormat("\t{0:F2}", item.SensorValueAtZero);
					bld.AppendFormat("\t{0:F2}", item.TicksAtZero / 15f);
					bld.AppendFormat("\t{0:F2}", item.SensorValueAtStart);
					bld.AppendFormat("\t{0:F2}", item.TicksAtStart / 15f);
					bld.AppendFormat("\t{0:F2}", item.SensorValueAtEnd);
					bld.AppendFormat("\t{0:F2}", item.TicksAtEnd / 15f);
					bld.AppendFormat("\t{0:F3}", itemCal.Factor);
					doc.Info.Add(bld.ToString());
				}
			}
			doc.AddGridTerminator();
			bld.Remove(0, bld.Length);

			return doc;
		}
	}
}
