/*
 * Holds a device's sections and dictionaries and keeps them cross-referenced after edits. _setApp
 * orders the sections through Service and builds lookup tables by section code and native code.
 * Edits then flow through Update, which runs _doSync before notifying the registered callback.
 * _doSync re-runs XRef and RefreshNames on every section and XRef on every registered dictionary.
 * A nesting counter (BeginUpdate/EndUpdate) defers syncing, and a syncInProgress flag blocks
 * re-entrant syncs, change logging and callbacks during load and application-wide updates. The
 * class also snapshots calibration tables for span-change reports, fans shared-data polls out to
 * listeners and supplies report-formatting helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;

namespace Mibedor.Devices {

  public class UICoreDevice {
    protected ChangeLog changeLogger;
    protected IMoleComponentCalTables iDeviceCal;
    /// <summary>
    /// Sections in the order returned by Service.CreateUpdateSequence; every section loop here
    /// walks them in that order. Null entries are skipped.
    /// </summary>
    protected IDeviceSection[] _contents;
    /// <summary>
    /// Indexed by the integer value of SectionCode.
    /// </summary>
    protected IDeviceSection[] _lookupBySection;
    /// <summary>
    /// Indexed by native code; the uint indexer checks the range against its length, while the
    /// IVariableAttribute indexer uses AreaCode as the index directly.
    /// </summary>
    protected IDeviceSection[] _lookupByNativeCode;
    protected CommSharedDataRegistryKey anaCore;

    protected Discovery discInfo = null;
    protected Customer custInfo = new Customer();
    protected IDeviceApplication iApp = null;
    protected IDeviceCommLink iLink = null;
    protected List<ADeviceDictionary> dictionaryList = new List<ADeviceDictionary>();
    protected List<listener> listeners = new List<listener>();
    protected Password devicePasswordInfo = null;
    private OnFieldValueChanged fcCallback = null;
    private OnFieldUpdate fuCallback = null;
    /// <summary>
    /// Nesting depth of BeginUpdate calls; Update syncs and calls back only while it is zero.
    /// </summary>
    private uint fcUpdateInhibits = 0;
    /// <summary>
    /// True while sections finish loading, during an application-wide update, or inside _doSync;
    /// while set, _doSync does not start, LogChange records nothing and Update fires no callback.
    /// </summary>
    private bool syncInProgress = false;

    public UICoreDevice() {
    }

    /// <summary>
    /// Must run before Count, ToArray, the indexers, OnLoadComplete or RefreshLanguage, because
    /// they read _contents and the lookup tables without a null check.
    /// </summary>
    protected void _setApp(Discovery dInfo, IDeviceApplication pIApp, IDeviceSection[] sections) {
      discInfo = dInfo;
      iApp = pIApp;
      iLink = dInfo.DeviceLink;
      _contents = Service.CreateUpdateSequence(sections);
      _lookupBySection = Service.CreateLookupSectionTable(_contents);
      _lookupByNativeCode = Service.CreateLookupNativeCodeTable(_contents);
      changeLogger = new ChangeLog(pIApp);
    }
    protected void _registerDictionary(ADeviceDictionary dictionary) {
      dictionaryList.Add(dictionary);
    }
    protected void _registerAnalysisCoreKey(CommSharedDataRegistryKey key) {
      anaCore = key;
    }

    public Discovery DiscoveryInfo {
      get { return discInfo; }
    }
    public Customer CustomerData {
      get { return custInfo; }
    }
    public IDeviceCommLink Link {
      get { return iLink; }
    }
    public int Count {
      get { return _contents.Length; }
    }
    public IDeviceSection[] ToArray() {
      return _contents;
    }
    public IDeviceSection this[SectionCode code] {
      get { return _lookupBySection[(int)code]; }
    }
    public IDeviceSection this[IVariableAttribute key] {
      get { return key != null ? _lookupByNativeCode[(int)key.AreaCode] : null; }
    }
    public IDeviceSection this[uint nativeCode] {
      get { return nativeCode < (uint)_lookupByNativeCode.Length ? _lookupByNativeCode[(int)nativeCode] : null; }
    }

    /// <summary>
    /// Compares the tables passed in against the snapshot held in DeviceCalibration. Items match
    /// when CalibrationTableIndex, SensorClass and PivotID are all equal, and each match whose Span
    /// differs gets a record. Returns null when there is no snapshot, the argument is null or
    /// nothing differs; it never returns an empty array. Each new item is checked against every old
    /// item, so duplicate keys yield one record per pairing.
    /// </summary>
    public CalTableItemChangeRecord[] GenerateReport(IMoleComponentCalTables iCalSec) {
      if (iDeviceCal != null && iCalSec != null) {
        List<CalTableItemChangeRecord> changes = new List<CalTableItemChangeRecord>();
        List<IMoleComponentCalItem> newItems = _createList(iCalSec);
        List<IMoleComponentCalItem> oldItems = _createList(iDeviceCal);
        foreach (IMoleComponentCalItem item in newItems) {
          for (int iter = 0; iter < oldItems.Count; iter++)
            if (item.CalibrationTableIndex == oldItems[iter].CalibrationTableIndex && item.SensorClass == oldItems[iter].SensorClass && item.PivotID == oldItems[iter].PivotID)
              if (item.Span != oldItems[iter].Span) changes.Add(new CalTableItemChangeRecord(item, oldItems[iter]));
        }
        return changes.Count > 0 ? changes.ToArray() : null;
      }
      return null;
    }
    /// <summary>
    /// Flattens all tables into one list, skipping null slots.
    /// </summary>
    private static List<IMoleComponentCalItem> _createList(IMoleComponentCalTables iCalSec) {
      List<IMoleComponentCalItem> items = new List<IMoleComponentCalItem>();
      TDeviceArray<IMoleComponentCalTable> tables = iCalSec.Tables;
      for (int tIter = 0; tIter < tables.Count; tIter++) {
        for (int iIter = 0; iIter < tables[tIter].Array.Count; iIter++)
          if (tables[tIter].Array[iIter] != null) items.Add(tables[tIter].Array[iIter]);
      }
      return items;
    }

    public IMoleComponentCalTables DeviceCalibration {
      get { return iDeviceCal; }
      // Assigning stores a separate instance rather than the reference. An object of the same
      // runtime type is created with the source's App, and the source is written to a memory
      // stream and read back into it. The type therefore needs a constructor taking that App. The
      // source's App stays inside BeginUpdate/EndUpdate during the copy.
      set {
        if (value == null) iDeviceCal = null;
        else {
          value.App.BeginUpdate();
          iDeviceCal = Activator.CreateInstance(value.GetType(), new object[] { value.App }) as IMoleComponentCalTables;
          MemoryStream ms = new MemoryStream();
          value.Write(ms);
          ms.Seek(0, SeekOrigin.Begin);
          iDeviceCal.Read(ms);
          value.App.EndUpdate();
        }
      }
    }

    /// <summary>
    /// Sets syncInProgress while each section finishes loading, so any Update or LogChange they
    /// trigger neither syncs nor logs. A section that throws is posted and the rest still run. The
    /// method then clears the inhibit count and does one full sync with no specific object.
    /// </summary>
    public void OnLoadComplete() {
      syncInProgress = true;
      for (int iter = 0; iter < _contents.Length; iter++) if (_contents[iter] != null) {
        try {
          _contents[iter].OnLoadComplete();
        } catch (Exception ex) {
          XPlatformInterconnect.PostException(ex, true);
        }
      }
      fcUpdateInhibits = 0;
      syncInProgress = false;
      _doSync(null);
    }
    /// <summary>
    /// Changes made during load, an application update or a sync are not recorded.
    /// </summary>
    public void LogChange(IDeviceObject pIObj, object preValue, object postValue) {
      if (!syncInProgress && changeLogger != null) changeLogger.Add(pIObj, preValue, postValue);
    }
    public ChangeLog ChangeLogger {
      get { return changeLogger; }
    }
    public void SetListener(OnFieldValueChanged callback) {
      fcCallback = callback;
    }
    public void SetListener(OnFieldUpdate callback) {
      fuCallback = callback;
    }

    public void BeginUpdate() {
      fcUpdateInhibits++;
    }
    /// <summary>
    /// Returns false while updates are inhibited; nothing is then synced or called back. The
    /// callback is also skipped if syncInProgress is still set after _doSync, as during an
    /// application update. A throwing callback is posted, not rethrown.
    /// </summary>
    public bool Update(IDeviceObject pIObj) {
      if (fcUpdateInhibits == 0) {
        _doSync(pIObj);
        if (fcCallback != null && !syncInProgress) {
          try {
            fcCallback(pIObj);
          } catch (Exception ex) {
            XPlatformInterconnect.PostException(ex, true);
          }
        }
      }
      return fcUpdateInhibits == 0;
    }
    /// <summary>
    /// Same flow as Update(IDeviceObject), but it feeds the OnFieldUpdate callback along with the
    /// sender.
    /// </summary>
    public bool Update(object sender, IDeviceObject pIObj) {
      if (fcUpdateInhibits == 0) {
        _doSync(pIObj);
        if (fuCallback != null && !syncInProgress) {
          try {
            fuCallback(sender, pIObj);
          } catch (Exception ex) {
            XPlatformInterconnect.PostException(ex, true);
          }
        }
      }
      return fcUpdateInhibits == 0;
    }
    /// <summary>
    /// Never goes below zero, and does not sync even when the count reaches zero.
    /// </summary>
    public void EndUpdate() {
      if (fcUpdateInhibits != 0) fcUpdateInhibits--;
    }
    /// <summary>
    /// Syncs only when the count ends at zero. After two BeginUpdate calls, the first EndUpdate
    /// leaves 1 and returns false; the second leaves 0, syncs and returns true. Called at 0 it also
    /// syncs.
    /// </summary>
    public bool EndUpdate(IDeviceObject pIObj) {
      if (fcUpdateInhibits != 0) fcUpdateInhibits--;
      if (fcUpdateInhibits == 0) {
        _doSync(pIObj);
        return true;
      }
      return false;
    }
    /// <summary>
    /// Drops every pending BeginUpdate at once without syncing.
    /// </summary>
    public void CancelUpdates() {
      fcUpdateInhibits = 0;
    }
    /// <summary>
    /// While set, _doSync, LogChange and the Update callbacks are suppressed. Close with
    /// EndAppUpdate to sync, or with CancelAppUpdate to skip the sync.
    /// </summary>
    public void BeginAppUpdate() {
      syncInProgress = true;
    }
    public void CancelAppUpdate() {
      syncInProgress = false;
    }
    public void EndAppUpdate() {
      syncInProgress = false;
      _doSync(null);
      fcUpdateInhibits = 0;
    }

    /// <summary>
    /// Runs three passes in fixed order: XRef on every section, then RefreshNames on every section,
    /// then XRef on every dictionary, so names refresh only after all sections have
    /// cross-referenced. The flag is held for the whole run so anything triggered inside cannot
    /// start a nested sync. Each failing call is posted and its pass continues.
    /// </summary>
    private void _doSync(IDeviceObject iObj) {
      if (_contents != null && !syncInProgress) {
        syncInProgress = true;
        for (int iter = 0; iter < _contents.Length; iter++) if (_contents[iter] != null) {
          try {
            _contents[iter].XRef(iObj);
          } catch (Exception ex) {
            XPlatformInterconnect.PostException(ex, true);
          }
        }
        for (int iter = 0; iter < _contents.Length; iter++) if (_contents[iter] != null) {
          try {
            _contents[iter].RefreshNames();
          } catch (Exception ex) {
            XPlatformInterconnect.PostException(ex, true);
          }
        }
        for (int iter = 0; iter < dictionaryList.Count; iter++) {
          try {
            dictionaryList[iter].XRef(iObj);
          } catch (Exception ex) {
            XPlatformInterconnect.PostException(ex, true);
          }
        }
        syncInProgress = false;
      }
    }

    /// <summary>
    /// Unlike _doSync, this neither checks nor sets syncInProgress and lets exceptions propagate.
    /// </summary>
    public void RefreshLanguage() {
      for (int iter = 0; iter < _contents.Length; iter++) if (_contents[iter] != null) _contents[iter].RefreshNames();
      for (int iter = 0; iter < dictionaryList.Count; iter++) dictionaryList[iter].XRef(null);
    }
    /// <summary>
    /// fieldCode is a position in registration order; out-of-range values give null.
    /// </summary>
    public ADeviceDictionary PublishDictionary(int fieldCode) {
      return (fieldCode < 0 || fieldCode >= dictionaryList.Count) ? null : dictionaryList[fieldCode];
    }
    public ISystemEvent GetSystemEvent(byte eventIndex) {
      // Returns null unless the section in lookup slot 13 implements IMonitoredEvents; eventIndex
      // is passed straight to its array.
      IMonitoredEvents events = _lookupBySection[13] as IMonitoredEvents;
      return events != null ? events.Array[eventIndex] : null;
    }

    /// <summary>
    /// The date comes from tStart only; hours and minutes are zero-padded, so a start at 9:05
    /// prints as 09:05.
    /// </summary>
    protected static string _fmtTimeInfo(DateTime tStart, DateTime tEnd) {
      return string.Format("Date: {0}\tStart: {1:D2}:{2:D2}\tEnd: {3:D2}:{4:D2}", tStart.ToLongDateString(), tStart.Hour, tStart.Minute, tEnd.Hour, tEnd.Minute);
    }
    protected static string _fmtStreamName(IDeviceApplication iApp, int pStreamID) {
      if (iApp != null) {
        IProductStream stream = iApp.GetStream(pStreamID);
        if (stream != null) return stream.Name;
      }
      return string.Format("Stream # {0}", pStreamID);
    }
    /// <summary>
    /// Magnitudes beyond 1000 in either direction print as Max.
    /// </summary>
    protected static string _fmtDev(float value) {
      if (value > 1000f || value < -1000f) return "Max";
      return DTSingle.Format(value);
    }
    /// <summary>
    /// Difference as a percentage of the mean: 10 and 12 give 2 / 11 × 100 ≈ 18.18. A zero mean
    /// gives 0 instead of a division by zero.
    /// </summary>
    protected static string _fmtDev(float v1, float v2) {
      float dev = Math.Abs(v1 - v2);
      float avg = (v1 + v2) / 2f;
      if (avg != 0f) dev = dev / avg * 100f;
      else dev = 0f;
      return _fmtDev(dev);
    }
    /// <summary>
    /// Copies the groups, leaving out null entries.
    /// </summary>
    protected static AnalysisReportGroup[] _getList(List<AnalysisReportGroup> recs) {
      List<AnalysisReportGroup> list = new List<AnalysisReportGroup>();
      foreach (AnalysisReportGroup rec in recs) if (rec != null) list.Add(rec);
      return list.ToArray();
    }
    protected static void _getHeader(AnalysisReportGroup rpt, ReportDocument doc) {
      doc.Info.Add("<areabreak>");
      // The tick count is CycleSeconds times 15, so 4 seconds gives 60; a product above 65535 does
      // not fit the ushort.
      _getAnalysisHeader(rpt, (ushort)(rpt.Results.CycleSeconds * 15u), doc);
    }
    /// <summary>
    /// Adds three Info lines: stream and trigger, times, then ticks. Run index and total below 1
    /// print as 1, and the stream ID prints one-based.
    /// </summary>
    protected static void _getAnalysisHeader(AnalysisReportGroup rpt, ushort analysisTicks, ReportDocument doc) {
      IAnalysisResult results = rpt.Results;
      int runIndex = results.RunIndex <= 0 ? 1 : results.RunIndex;
      int totalRuns = results.TotalRuns <= 0 ? 1 : results.TotalRuns;
      string streamName = _fmtStreamName(results.App, results.StreamID);
      string runInfo = string.Format("Run # {0} of {1}", runIndex, totalRuns);
      string trigger = DeviceEvents.ToClass(results.RunEvent).ToString();
      string label = Language.Name(189, rpt.IApp);
      doc.Info.Add(string.Format("{0}: ({1}) {2}\t\tTrigger: {3}\t{4}", label, results.StreamID + 1, streamName, trigger, runInfo));
      doc.Info.Add(_fmtTimeInfo(results.StartedAt, results.EndedAt));
      doc.Info.Add(DTAnalysisTicks15.Format(results.App.Context, 372, (int)analysisTicks));
    }
    /// <summary>
    /// Adds the same three lines as _getAnalysisHeader.
    /// </summary>
    protected static void _getCalibrationHeader(AnalysisReportGroup rpt, ushort analysisTicks, ReportDocument doc) {
      IAnalysisResult results = rpt.Results;
      int runIndex = results.RunIndex <= 0 ? 1 : results.RunIndex;
      int totalRuns = results.TotalRuns <= 0 ? 1 : results.TotalRuns;
      string streamName = _fmtStreamName(results.App, results.StreamID);
      string runInfo = string.Format("Run # {0} of {1}", runIndex, totalRuns);
      string trigger = DeviceEvents.ToClass(results.RunEvent).ToString();
      string label = Language.Name(189, rpt.IApp);
      doc.Info.Add(string.Format("{0}: ({1}) {2}\t\tTrigger: {3}\t{4}", label, results.StreamID + 1, streamName, trigger, runInfo));
      doc.Info.Add(_fmtTimeInfo(results.StartedAt, results.EndedAt));
      doc.Info.Add(DTAnalysisTicks15.Format(results.App.Context, 372, (int)analysisTicks));
    }
    /// <summary>
    /// Tab-separated output: name, standard deviation, minimum, maximum, then the value
    /// StandardDevElim computes given the min and max indices.
    /// </summary>
    protected static string _formatStats(string name, List<float> recs) {
      int minIndex = Utilities.Miscellaneous.GetMinIndex(recs);
      int maxIndex = Utilities.Miscellaneous.GetMaxIndex(recs);
      double stdDev = Utilities.Miscellaneous.StandardDev(recs);
      double stdDevElim = Utilities.Miscellaneous.StandardDevElim(recs, minIndex, maxIndex);
      return string.Format("{0}\t{1:F4}\t{2:F3}\t{3:F3}\t{4:F4}", name, stdDev, recs[minIndex], recs[maxIndex], stdDevElim);
    }

    /// <summary>
    /// Null callbacks are ignored. Polling of the analysis-core key is switched on only when the
    /// first listener arrives; later listeners share that poll.
    /// </summary>
    public void AddCoreDataListener(OnReceiveSharedData callback, object asyncObj) {
      if (callback != null) {
        listeners.Add(new listener(callback, asyncObj));
        if (listeners.Count == 1) XPlatformInterconnect.SetRegisteredPollState(iApp, anaCore, true, new CommOnReceiveSharedData(onCoreDataReceived));
      }
    }
    /// <summary>
    /// A null callback removes all listeners. With exactly one listener, it is removed without
    /// comparing callbacks. Otherwise the first listener whose delegate equals callback is removed.
    /// Polling is switched off once the list is empty.
    /// </summary>
    public void RemoveCoreDataListener(OnReceiveSharedData callback) {
      if (callback == null) listeners.Clear();
      else if (listeners.Count == 1) listeners.RemoveAt(0);
      else {
        for (int iter = 0; iter < listeners.Count; iter++) if ((Delegate)listeners[iter].Callback == (Delegate)callback) {
          listeners.RemoveAt(iter);
          break;
        }
      }
      if (listeners.Count < 1) XPlatformInterconnect.SetRegisteredPollState(iApp, anaCore, false, new CommOnReceiveSharedData(onCoreDataReceived));
    }
    /// <summary>
    /// A listener whose callback throws is removed, and iter steps back so the listener that shifts
    /// into its slot is not skipped.
    /// </summary>
    private void onCoreDataReceived(object asyncObj) {
      for (int iter = 0; iter < listeners.Count; iter++) {
        try {
          listeners[iter].Callback(asyncObj as IDeviceSection, listeners[iter].AsyncObject);
        } catch {
          listeners.RemoveAt(iter);
          iter--;
        }
      }
    }

    /// <summary>
    /// The base class allows every editor and every column; derived devices can override these.
    /// </summary>
    public virtual bool CanShowEditor(SectionCode sCode) {
      return true;
    }
    public virtual bool GetColumnVisibility(int dbId) {
      return true;
    }

    public Password DevicePasswordInfo {
      get { return devicePasswordInfo; }
      set { devicePasswordInfo = value; }
    }
    /// <summary>
    /// Without password info, every password gets UserAccess.Level4.
    /// </summary>
    public UserAccess CheckDevicePassword(string pw) {
      if (devicePasswordInfo != null) return devicePasswordInfo.CheckPassword(pw);
      return UserAccess.Level4;
    }

    /// <summary>
    /// Pairs a shared-data callback with the object handed back to it on each delivery.
    /// </summary>
    protected class listener {
      public OnReceiveSharedData Callback;
      public object AsyncObject;
      public listener(OnReceiveSharedData callback, object asyncObj) {
        Callback = callback;
        AsyncObject = asyncObj;
      }
    }

    public delegate void OnReceiveSharedData(IDeviceSection iSec, object asyncObj);
  }
}
