/*
 * Runs the Hybrid device's part of the controller application: it turns controller state into
 * short status words, picks a trace simulator for an analog input, and supplies the dashboard and
 * diagnostics forms. Archive records are read asynchronously over myLink through a chain of
 * callbacks. procInit requests the archive index, and procIndex parses it. procGetNext and
 * procReceiveData then alternate, reading one record per request until the results collection is
 * full or reads have failed twice, and finally hand the collection to the caller's callback. All
 * steps share the requestToTerminate flag, so passing a null callback to either Retrieve method
 * stops the chain at its next step.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Mibedor.ICE.Types.AccessCodes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Devices.ClassE.UI;

namespace Mibedor.ICE.Devices.ClassE.Hybrid {
	internal class Application : DeviceCore {

		#region Constant(s)
		protected const string AppIdS = "8B81FCEF-1058-4E64-B17F-630672697147";
		protected const string AppTitle = "Hybrid Controller";
		private const string wordForChart = "Chart";
		private const string wordForDevice = "Hybrid";
		#endregion

		#region Properties
		public DeviceContext Context {
			get { return DeviceContext.Generic; }
		}
		#endregion

		#region Interface(s)

		#region Analysis
		/// <summary>
		/// A halted result or state 0 reads as Idle, and states 1 to 3 as Purge. States 4 and 5 are
		/// described from the current stream, and any other state gives null.
		/// </summary>
		public virtual string AnalysisStateDesc(ICoreResults res) {
			if (res.Halted) return "Idle";
			switch (res.State) {
				case 0: return "Idle";
				case 1:
				case 2:
				case 3: return "Purge";
				case 4:
				case 5: return AnalysisStateDesc(res.CurrentStream, res.CurrentStreamEventType, res.CurrentStreamRunCount, res.CurrentStreamRunTotal);
			}
			return null;
		}

		/// <summary>
		/// Process streams read as Analysis and Reference streams as Reference. Calibration or
		/// baseline streams read as Analysis only for a manual event whose runTotal is below the
		/// stream's ValidRunCount, so runTotal 2 with ValidRunCount 3 gives Analysis. An unknown
		/// stream, an unlisted type or any exception gives null.
		/// </summary>
		public virtual string AnalysisStateDesc(byte streamID, byte evTyp, byte runCount, byte runTotal) {
			try {
				IProductStream ps = _getStream(streamID);
				if (ps != null) {
					switch (ps.StrType) {
						case edbProductStreamType.Process: return "Analysis";
						case edbProductStreamType.Calibration:
						case edbProductStreamType.Baseline:
							// EventType only set to "manual" when operator is
							//   manually performing an operation
							if (DeviceEvents.ToClass(evTyp) == DeviceEvents.edbClassification.Manual)
								if (runTotal < ps.ValidRunCount) return "Analysis";
							return "Calibration";
						case edbProductStreamType.Reference: return "Reference";
					}
				}
			}
			catch {}
			return null;
		}

		public bool HasReportFormat(ReportDocumentType rType) {
			switch (rType) {
				case ReportDocumentType.Analysis:
				case ReportDocumentType.Calibration:
				case ReportDocumentType.ActivityLog:
					return true;
				default:
					return false;
			}
		}

		public int AnalysisTraceCount {
			get { return 7; }
		}
		/// <summary>
		/// Matches traceIndex against each analog input's Ordinal, and the first match decides. An
		/// H2S sensor gets the H2S simulator and a TCD sensor the GC one. Any other sensor class,
		/// no match, or an index outside 0 to 6 gives null.
		/// </summary>
		public ATraceSimulator CreateSimulator(int traceIndex) {
			if (traceIndex >= 0 && traceIndex < AnalysisTraceCount) {
				IAnalogIns ai = iApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
				for (int i=0; i<ai.AnalogInputs.Count; i++)
					if (ai.AnalogInputs[i].Ordinal == traceIndex)
						switch(ai.AnalogInputs[i].SensorClass) {
							case edbSensorClass.H2S: return new SimulationH2SHybrid();
							case edbSensorClass.TCD: return new SimulationGCHybrid();
							default: return null;
						}
			}
			return null;
		}
		#endregion

		#region Word replacement(s)
		public string WordReplaceChart {
			get { return wordForChart; }
		}

		public string WordReplaceDevice {
			get { return wordForDevice; }
		}
		#endregion
		#region Retrieval
		public IVariableAttribute ArchiveKeyCreate(Types.IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt) {
			return DeviceCore.ArchiveKeyCreate(iSec, aObj, recordIndex, fieldIndex, dt);
		}
		/// <summary>
		/// Cleared by procInit at the start of each retrieval and checked at every callback step,
		/// so a stop request only affects the retrieval running now.
		/// </summary>
		private bool requestToTerminate=false;
		public void RetrieveAllAnalysis(OnRecieveAnalysisReportInfo callback, int count) {
			if (callback == null) 
				requestToTerminate = true;
			else
				procInit(callback, ArchiveID.Analysis, OSAccessCode.Device_Analysis_Archive, count);
		}

		public void RetrieveCalibrationResults(OnRecieveAnalysisReportInfo callback, int count, int calTableID) {
			if (callback == null) 
				requestToTerminate = true;
			else
				procInit(callback, ArchiveID.Calibration, OSAccessCode.Device_CalTable_ChangeLog, count);
		}

		private void procInit(OnRecieveAnalysisReportInfo callback, ArchiveID id, OSAccessCode osCode, int count) {
			requestToTerminate = false;
			// A count of zero or below falls back to a capacity of 10 records.
			IAnalysisResults arr = iApp.CreateResultsCollection((uint)osCode, (count <=0)? 10: count);
			ArchiveRepeatReader arrrd = new ArchiveRepeatReader(iApp, id, arr, callback);

			// The first read fetches the archive index that the reader needs before it can compute
			// any record keys.
			CommAPI.Read(myLink, "Archive Index", arrrd.InitKey, arrrd.InitSize, new CommAPI.OnReceiveData(procIndex), arrrd);
		}

		private void procIndex(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj) {
			// A failed index response ends the retrieval without calling the callback.
			if (requestToTerminate) return;
			if (code == CommAPI.ResponseCode.Success) {
				ArchiveRepeatReader arrrd = asyncObj as ArchiveRepeatReader;
				arrrd.ParseInitResponse(stream);
				procGetNext(arrrd);
			}
		}

		private void procGetNext(ArchiveRepeatReader reader) {
			if (requestToTerminate) return;
			IAnalysisResults arr = reader.AsyncObject as IAnalysisResults;
			// Array.Count doubles as the next record index. With Length 10 and 3 records read,
			// this requests record 3 and reports "Reading 4 of 10".
			if (arr.Array.Count < arr.Array.Length) {
				string desc = string.Format("Reading {0} of {1}", arr.Array.Count + 1, arr.Array.Length);
				uint key = reader.GetNextKeyAndParameters(arr.Array.Count);
				CommAPI.Read(myLink, desc, key, (ushort)reader.ArchiveRecordSize, new CommAPI.OnReceiveData(procReceiveData), reader, reader.Stream);
			} else {
				try {
					// Exceptions thrown by the caller's callback are swallowed.
					reader.ReportInfoCallback(arr);
				}
				catch {}
			}
		}

		private void procReceiveData(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj) {
			if (requestToTerminate) return;
			ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
			IAnalysisResults arr = reader.AsyncObject as IAnalysisResults;
			if (code == CommAPI.ResponseCode.Success) {
				// The slot is added before parsing, and the stream is rewound so the record is
				// read from its start.
				IAnalysisResult ar = arr.Array.Add() as IAnalysisResult;
				stream.Seek(0, SeekOrigin.Begin);
				ar.Read(stream);

				procGetNext(reader);
			} else {
                // The failed index is retried, because Count did not change. Failures add up over
                // the whole retrieval, and once FailCount reaches 2 the partial collection is
                // handed to the callback.
                reader.FailCount++;
                if (reader.FailCount < 2)
                    procGetNext(reader);
                else
                {
                    try
                    {
                        reader.ReportInfoCallback(arr);
                    }
                    catch { }
                }
			}
		}
		#endregion

		#region UI
		public DeskContent GetDashboard() {
			FormDashboard form = new FormDashboard();
			// Both forms open at a fixed 800 by 550 size.
			form.Size = new System.Drawing.Size(800, 550);
			return form;
		}

		public DeskContent GetDeviceDiagnostics() {
			FormDiagnostics form = new FormDiagnostics();
			form.Size = new System.Drawing.Size(800, 550);
			return form;
		}
		#endregion
		#endregion

	}
}
