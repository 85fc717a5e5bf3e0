/*
 * Works out a measurement context from the configured analog inputs, turns result state into short
 * labels, hands out cached simulators for two sensor classes, and reads archived analysis or
 * calibration records over a link. A retrieval starts in procInit, which reads an index. procIndex
 * parses that index and calls procGetNext, which requests one record at a time. Each reply reaches
 * procReceiveData, which loops back to procGetNext until the collection is full, a record is
 * rejected or reads fail twice. Every handler shares requestToTerminate and activeRetrieval, so
 * replies that arrive after a cancel, or that belong to a replaced reader, are dropped.
 */
namespace Mibedor.Devices.Hardware.ClassE {
    using System;
    using System.IO;
    using System.Linq;
    using Mibedor.Devices.Communications;

    internal class Application : DeviceCore {
        protected const string AppIdS = "8B81FCEF-1058-4E64-B17F-630672697147";
        protected const string AppTitle = "Hybrid Controller";
        /// <summary>
        /// Slot 0 caches the H2S simulator and slot 1 the TCD simulator, so repeated
        /// CreateSimulator calls for the same sensor class return the same instance.
        /// </summary>
        private ATraceSimulator[] createdSims = new ATraceSimulator[2];
        /// <summary>
        /// Set when a retrieval method gets a null callback and checked first by every handler;
        /// procInit clears it again.
        /// </summary>
        private bool requestToTerminate = false;
        /// <summary>
        /// Handlers compare their async object to this by reference, so only replies for the most
        /// recently started reader are processed.
        /// </summary>
        private object activeRetrieval = null;

        /// <summary>
        /// The first recognised sensor class fixes the context, and a later input of a different
        /// recognised class returns Hybrid at once. Unrecognised classes are skipped, so with no
        /// recognised input the result stays Hybrid. Example: CO2, unknown, CO2 gives CO2, while
        /// CO2 followed by O2 gives Hybrid.
        /// </summary>
        public DeviceContext Context { get {
                IAnalogIns pAns = (IAnalogIns)this[SectionCode.Setup_Analog_Input];
                bool ctxSet = false;
                DeviceContext ctx = DeviceContext.Hybrid;

                for (int i = 0; i < pAns.AnalogInputs.Count; i++) {
                    switch (pAns.AnalogInputs[i].SensorClass) {
                        case edbSensorClass.CO2:
                            if (!ctxSet) {
                                ctxSet = true;
                                ctx = DeviceContext.CO2;
                            } else if (ctx != DeviceContext.CO2) return DeviceContext.Hybrid;
                            break;
                        case edbSensorClass.H2O:
                            if (!ctxSet) {
                                ctxSet = true;
                                ctx = DeviceContext.H2O;
                            } else if (ctx != DeviceContext.H2O) return DeviceContext.Hybrid;
                            break;
                        case edbSensorClass.H2S:
                            if (!ctxSet) {
                                ctxSet = true;
                                ctx = DeviceContext.H2S;
                            } else if (ctx != DeviceContext.H2S) return DeviceContext.Hybrid;
                            break;
                        case edbSensorClass.O2:
                            if (!ctxSet) {
                                ctxSet = true;
                                ctx = DeviceContext.O2;
                            } else if (ctx != DeviceContext.O2) return DeviceContext.Hybrid;
                            break;
                        case edbSensorClass.TCD:
                            if (!ctxSet) {
                                ctxSet = true;
                                ctx = DeviceContext.GasChromatograph;
                            } else if (ctx != DeviceContext.GasChromatograph) return DeviceContext.Hybrid;
                            break;
                    }
                }

                return ctx;

            } }

        /// <summary>
        /// A halted result reads as Idle whatever its state. States 1 to 3 are purge, 4 and 5 defer
        /// to the stream-based overload, and any other state yields null.
        /// </summary>
        public virtual string AnalysisStateDesc(ICoreResults res) {
            if (res.Halted) return "Idle";

            switch (res.State) {
                case 0:
                return "Idle";

                case 1:
                case 2:
                case 3:
                return "Purge";

                case 4:
                case 5:
                return AnalysisStateDesc(res.CurrentStream, res.CurrentStreamEventType, res.CurrentStreamRunCount, res.CurrentStreamRunTotal);
            }

            return null;
        }

        /// <summary>
        /// Process streams read as Analysis and Reference streams as Reference. Calibration and
        /// Baseline streams read as Calibration unless the event is manual and runTotal is below
        /// ValidRunCount. Example: a manual event with runTotal 1 and ValidRunCount 3 gives
        /// Analysis. An unknown stream, any other stream type or any exception gives null.
        /// </summary>
        public virtual string AnalysisStateDesc(byte streamID, byte evTyp, byte runCount, byte runTotal) {
            try {
                IProductStream s = _getStream(streamID);
                if (s != null) {
                    switch (s.StrType) {
                        case edbProductStreamType.Process:
                        return "Analysis";

                        case edbProductStreamType.Calibration:
                        case edbProductStreamType.Baseline:
                        if (DeviceEvents.ToClass(evTyp) == DeviceEvents.edbClassification.Manual)
                            if (runTotal < s.ValidRunCount) return "Analysis";
                        return "Calibration";

                        case edbProductStreamType.Reference:
                        return "Reference";
                    }
                }
            } catch { }
            return null;
        }

        /// <summary>
        /// Only report types whose integer value is 0, 1 or 2 are reported as available.
        /// </summary>
        public bool HasReportFormat(ReportDocumentType rType) { return (int)rType >= 0 && (int)rType <= 2; }

        public int AnalysisTraceCount { get { return 7; } }

        /// <summary>
        /// The first analog input whose Ordinal equals traceIndex decides the result: H2S and TCD
        /// get their cached simulator, and any other class gets null. An index outside 0 to 6, or
        /// no matching input, also gives null.
        /// </summary>
        public ATraceSimulator CreateSimulator(int traceIndex) {
            if (traceIndex >= 0 && traceIndex < AnalysisTraceCount) {
                IAnalogIns pAns = (IAnalogIns)iApp[SectionCode.Setup_Analog_Input];
                for (int i = 0; i < pAns.AnalogInputs.Count; i++) if (pAns.AnalogInputs[i].Ordinal == traceIndex)
                switch (pAns.AnalogInputs[i].SensorClass) {
                    case edbSensorClass.H2S:
                    if (createdSims[0] == null) createdSims[0] = new SimulationH2SHybrid();
                    return createdSims[0];

                    case edbSensorClass.TCD:
                    if (createdSims[1] == null) createdSims[1] = new SimulationGCHybrid();
                    return createdSims[1];

                    default:
                    return null;
                }
            }

            return null;
        }

        private const string wordForChart = "Chart";
        private const string wordForDevice = "Hybrid";

        public string WordReplaceChart { get { return wordForChart; } }

        public string WordReplaceDevice { get { return wordForDevice; } }

        public IVariableAttribute ArchiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt)
            { return DeviceCore.ArchiveKeyCreate(iSec, aObj, recordIndex, fieldIndex, dt); }

        /// <summary>
        /// A null callback cancels any retrieval in progress instead of starting one.
        /// </summary>
        public void RetrieveAllAnalysis(CommOnRecieveAnalysisReportInfo callback, int count) {
            if (callback == null) {
                requestToTerminate = true;
            } else {
                procInit(callback, ArchiveID.Analysis, OSAccessCode.Device_Analysis_Archive, count);
            }
        }

        /// <summary>
        /// calTableID does not affect the read; the calibration archive is fetched the same way as
        /// the analysis archive.
        /// </summary>
        public void RetrieveCalibrationResults(CommOnRecieveAnalysisReportInfo callback, int count, int calTableID) {
            if (callback == null) {
                requestToTerminate = true;
            } else {
                procInit(callback, ArchiveID.Calibration, OSAccessCode.Device_CalTable_ChangeLog, count);
            }
        }

        private void procInit(CommOnRecieveAnalysisReportInfo callback, ArchiveID id, OSAccessCode osCode, int count) {
            // Cleared here so a cancel made by an earlier request does not stop a new retrieval;
            // any pending handler checks the flag and that its reader is still the active one.
            requestToTerminate = false;
            // Calibration reads fill a calibration results collection; any other archive fills
            // analysis results. A count of zero or below becomes a capacity of 10.
            SectionCode scode = id == ArchiveID.Calibration ? SectionCode.Results_Calibration : SectionCode.Result_Analysis;
            IAnalysisResults obj = iApp.CreateResultsCollection(scode, count <= 0 ? 10 : count);
            ArchiveRepeatReader reader = new ArchiveRepeatReader(iApp, id, obj, callback);
            // Replacing the active reader makes the handlers ignore replies still pending for an
            // earlier one.
            activeRetrieval = reader;

            // The reader is passed as the async object, so procIndex gets the same instance it
            // checks against activeRetrieval.
            XPlatformInterconnect.Read(iLink, "Archive Index", reader.InitKey, reader.InitSize,
                new Communications.CommOnReceiveData(procIndex), reader);
        }

        /// <summary>
        /// Only a successful index read continues. A failed one ends the retrieval without invoking
        /// the callback.
        /// </summary>
        private void procIndex(CommResponseCode code, Stream stream, object asyncObj) {
            if (requestToTerminate || asyncObj != activeRetrieval) return;

            if (code == CommResponseCode.Success) {
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                reader.ParseInitResponse(stream);

                procGetNext(reader);
            }
        }
        /// <summary>
        /// While the collection has free capacity, the next record key is taken from the current
        /// count. Example: capacity 10 holding 3 records asks for record index 3 and shows "Reading
        /// 4 of 10". Once the collection is full, it is delivered to the callback, and any
        /// exception the callback throws is swallowed.
        /// </summary>
        private void procGetNext(ArchiveRepeatReader reader) {
            if (requestToTerminate || reader != activeRetrieval) return;

            IAnalysisResults obj = reader.AsyncObject as IAnalysisResults;
            if (obj.Array.Count < obj.Array.Length) {
                string msg = string.Format("Reading {0} of {1}", obj.Array.Count + 1, obj.Array.Length);
                uint key = reader.GetNextKeyAndParameters(obj.Array.Count);
                XPlatformInterconnect.Read(iLink, msg, key, (ushort)reader.ArchiveRecordSize,
                    new Communications.CommOnReceiveData(procReceiveData), reader, reader.Stream);
            } else {
                try { reader.ReportInfoCallback.Invoke(obj); } catch { }
            }
        }
        private void procReceiveData(CommResponseCode code, Stream stream, object asyncObj) {
            if (requestToTerminate || asyncObj != activeRetrieval) return;

            ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
            IAnalysisResults obj = reader.AsyncObject as IAnalysisResults;
            if (code == CommResponseCode.Success) {
                bool problem = false;
                // A slot is added before parsing. It is removed again if the read throws, the
                // timestamp is zero or the start year lies after the current year, and then what
                // was gathered so far is delivered, ending the retrieval.
                IAnalysisResult result = obj.Array.Add() as IAnalysisResult;
                try {
                    // Rewinds so the record is parsed from its first byte wherever the received
                    // stream's position was left.
                    stream.Seek(0L, SeekOrigin.Begin);
                    result.Read(stream);
                    if (result.Timestamp == 0 || result.StartedAt.Year > DateTime.Now.Year) {
                        obj.Array.RemoveAt(obj.Array.Count - 1);
                        problem = true;
                    }
                } catch { obj.Array.RemoveAt(obj.Array.Count - 1); problem = true; }

                if (problem) {
                    try { reader.ReportInfoCallback.Invoke(obj); } catch { }
                    return;
                }
                procGetNext(reader);
            } else {
                // FailCount belongs to the reader and is never reset on success. The first failed
                // read retries the same record, because the count has not changed, and a second
                // failure at any point delivers the partial collection.
                ++reader.FailCount;
                if (reader.FailCount < 2) {
                    procGetNext(reader);
                } else {
                    try { reader.ReportInfoCallback.Invoke(obj); } catch { }
                }
            }
        }
    }
}
