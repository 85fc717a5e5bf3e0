/*
 * Formats chromatograph analysis, raw peak, calibration, calibration table and timed event reports
 * into ReportDocument line lists, supplies display text for the device state, and reads the
 * device's analysis archive. FormatReport picks a static builder by report type, and each builder
 * starts from _initReport. Analysis results are computed in _getAnalysisSingleton: peak area or
 * height divided by the calibration factor, then optionally scaled to 100 percent, and
 * _formatSingleton lays the rows out. Archive retrieval is a chain of asynchronous reads sharing
 * anaCollection, anaCallback and anaIndex. RetrieveAllAnalysis reads the index, each response
 * handler issues the next read, and the callback gets the collection once, when it is full or a
 * read fails.
 */
#region Using directives
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
using Mibedor.Devices.Hardware.ClassC;
#endregion

namespace Mibedor.Devices.Hardware.ClassC.GC
{
  /// <summary>
  /// The report builders are static and take the application as an argument. The archive retrieval
  /// state lives in instance fields, so a second RetrieveAllAnalysis on the same instance replaces
  /// the collection and callback of a retrieval still running.
  /// </summary>
  class Application : DeviceCore
  {

    public const string AppUID = "CF1E040B-DD97-4722-97A7-2FAFB8744D5B";
	  protected const string AppTitle  = "Model 131/132 Chromatograph";

    protected const string AppTitleH = "Model 131/132 Chromatograph-H";
	  private static string[] _analysisStates = new string[]{"Idle", "Stream Switch", "Purge", "Setup", "Run", "Process", "End"};

    #region IDeviceAppType Members

    /// <summary>
    /// The base _setApp runs first; then the first analog input is marked as a TCD sensor. The
    /// Setup_Analog_Input section must implement IAnalogIns and hold at least one input, otherwise
    /// the cast gives null and the assignment throws.
    /// </summary>
    protected void _setAppAndIO(Discovery dInfo, IDeviceApplication pIApp, IDeviceSection[] sections) {
      //call method in deviceCore
      _setApp(dInfo, pIApp, sections);
      IAnalogIns ai = this[SectionCode.Setup_Analog_Input] as IAnalogIns;
      ai.AnalogInputs[0].SensorClass = edbSensorClass.TCD;
    }
    #endregion

    #region IAnalysisReportFormatMethod Members

    /// <summary>
    /// Reports are computed and formatted in the order returned by _getList, each appended to the
    /// same document. Get receives the shared stat list, so later reports can add to statistics
    /// gathered from earlier ones. Each report's own normalize flag goes to UpdateTCD. After all
    /// reports, every statistics group adds a block with its name, a summary grid header and one
    /// formatted row per statistics row.
    /// </summary>
    protected static ReportDocument _getAnalysisReport(IDeviceApplication iApp, string pTitle, List<AnalysisReportGroup> list) {
      ReportDocument  doc = _initReport(pTitle, 250, iApp);
      AnalysisReportGroup[] arr =UICoreDevice._getList(list);

      List<AnalysisData> saved   = new List<AnalysisData>();
      List<StreamStatisitics> stat = new List<StreamStatisitics>();

      for (int x = 0; x < arr.Length; x++) {
        AnalysisData  sub = _getAnalysisSingleton(arr[x]);

        saved.Add(sub);

        _formatSingleton(sub, doc);

        StreamStatisitics fi   = StreamStatisitics.Get(sub, stat);

        fi.UpdateTCD(sub, arr[x].CalibrationTable.Normalize == edbStandardDiscreteState.On);
      }

      foreach (StreamStatisitics fi in stat) {
        doc.Info.Add("<lineof:->");
        doc.Info.Add(fi.Name);
        doc.AddGridHeader("Summary\tStd.Dev.\tMin\tMax\tStd.Dev. 1");
        for (int x = 0; x < fi.Rows.Length; x++) doc.Info.Add(UICoreDevice._formatStats(fi.Rows[x].Name, fi.Rows[x].Values));
        doc.AddGridTerminator();
      }

      return doc;
    }

    /// <summary>
    /// Single-report form: computes one AnalysisData and formats it into a new document titled with
    /// text id 250, without the per-stream statistics block.
    /// </summary>
    protected static ReportDocument _getAnalysisReport(string pTitle, AnalysisReportGroup rpt) {
      AnalysisData  ad = _getAnalysisSingleton(rpt);

      return _formatSingleton(ad, _initReport(pTitle, 250, rpt.IApp));
    }

   /// <summary>
   /// The row's PivotID is used directly as the index into the calibration table array, so a
   /// component's position there must equal its pivot id. A row gets 0 when its calibration record
   /// is invalid or when no result shares its pivot. The value is area or bit height divided by
   /// Factor; for example, a RawArea of 5000 with a Factor of 250 gives 20.
   /// </summary>
   private static AnalysisData _getAnalysisSingleton(AnalysisReportGroup rpt) {
      AnalysisData  ad = new AnalysisData(rpt);
      for (int x = 0; x < ad.Rows.Length; x++) {
        int pivotIndex = ad.Rows[x].PivotID;
        IMoleComponentCalItemTCD  calTblRec = rpt.CalibrationTable.Array[pivotIndex] as IMoleComponentCalItemTCD;
        float  u = 0;
        // A valid record has a nonzero Factor, so the division below never divides by zero.
        if (_isValidCalTableRecord(calTblRec)) {
          IAnalysisResultItemTCD  res = null;
          for (int y = 0; y < rpt.Results.Array.Count; y++) if (rpt.Results.Array[y].PivotID == pivotIndex) { res = rpt.Results.Array[y] as IAnalysisResultItemTCD;break; }
          if (res != null) {
       		  double base1, base2, conc;
            //Select area or height depending on method
            if((int)calTblRec.AnalysisMethod.Value == ((int)edbAnalyticalMethod.Area))
			         base1 = res.RawArea;
			      else
				       base1 = res.BitHeight;

            // A nonzero cutoff suppresses a peak by its bit height: a negative cutoff zeroes peaks
            // above its magnitude, a positive cutoff zeroes peaks below it, zero disables the check.
            if(calTblRec.Cutoff!= 0)
			      {
				      // Example: a cutoff of -500 zeroes a peak of bit height 600 and keeps one of
				      // 400. A cutoff of 500 zeroes the 400 peak and keeps the 600 one.
				      if(calTblRec.Cutoff<0)
				      {
                if(res.BitHeight>-calTblRec.Cutoff)
                  base1 = 0;
				      }
				      else if(calTblRec.Cutoff>0)
                 if(res.BitHeight<calTblRec.Cutoff)
                  base1 = 0;
			      }
			      base2 = (double)calTblRec.Factor;
			      conc = base1/base2;

            u  = (float) conc;
          }
        }
        // Both values start equal; NValue is rescaled below only when the un-normalized total is
        // positive.
        ad.Rows[x].UValue = ad.Rows[x].NValue = u;
        ad.UTotal += u;
      }

      // The scale factor makes the rows sum to 100: rows of 20 and 30 give a UTotal of 50 and n =
      // 2, so the NValues are 40 and 60 and NTotal is 100. If the total is zero or less, NValue
      // keeps the raw value and NTotal copies UTotal.
      if (ad.UTotal > 0) {
        float  n = (float)(100d / ad.UTotal);
        for (int x = 0; x < ad.Rows.Length; x++) {
          ad.Rows[x].NValue *= n;
          ad.NTotal += ad.Rows[x].NValue;
        }
      } else ad.NTotal = ad.UTotal;

      // Each row collects its values for the CstIndexes columns from the application's physical
      // properties section; _formatSingleton later reads them from Physicals by column position.
      IPhysicalProperties phy = rpt.IApp[SectionCode.Setup_Properties] as IPhysicalProperties;
      for (int x = 0; x < ad.Rows.Length; x++) {
        for (int y = 0; y < ad.CstIndexes.Length; y++) ad.Rows[x].CollectData(ad.CstIndexes, phy);
      }

      return ad;
	  }

    /// <summary>
    /// Lays out one analysis grid: the report header, then a header with a mole percent column
    /// (normalized or not, chosen by the calibration table's Normalize flag) followed by one column
    /// per property in CstIndexes. Next come one row per component named by its pivot, and a totals
    /// row.
    /// </summary>
    private static ReportDocument _formatSingleton(AnalysisData ad, ReportDocument doc) {
      IPhysicalProperties  phy = ad.Rpt.IApp[SectionCode.Setup_Properties] as IPhysicalProperties;
      UICoreDevice._getHeader(ad.Rpt, doc);
      int  hdrRows = doc.Info.Count;

      bool isNormalized = (ad.Rpt.CalibrationTable.Normalize == edbStandardDiscreteState.On);
      StringBuilder sb = new StringBuilder();
      if (isNormalized) sb.Append("Component\tNormalized Mole %");
      else sb.Append("Component\tUn-normalized Mole %");

      for (int x = 0; x < ad.CstIndexes.Length; x++) {
        IPhysicalProperty  prop = phy.Properties[ad.CstIndexes[x]];
        sb.AppendFormat("\t{0}", prop.ObjectName);
      }
      doc.AddGridHeader(sb.ToString());

      // Running sums of each physical property column, written on the totals row.
      float[]  totals = new float[ad.CstIndexes.Length];
      for (int x = 0; x < ad.Rows.Length; x++) {
        sb.Remove(0, sb.Length);
        string  name = ad.Rpt.IApp.GetPivotName(ad.Rows[x].PivotID);

        if (isNormalized) sb.AppendFormat("{0}\t{1}", name, DTSingle.Format(ad.Rows[x].NValue));
        else sb.AppendFormat("{0}\t{1}", name, DTSingle.Format(ad.Rows[x].UValue));

        for (int y = 0; y < ad.CstIndexes.Length; y++) {
          float  val = ad.Rows[x].Physicals[y];
          sb.AppendFormat("\t{0}", DTSingle.Format(val));
          totals[y] += val;
        }
        doc.Info.Add(sb.ToString());
      }
      sb.Remove(0, sb.Length);
      // The mole percent total comes from NTotal or UTotal computed in _getAnalysisSingleton; for
      // a normalized report with a positive total this is about 100, up to float rounding.
      if (isNormalized) sb.AppendFormat("Totals\t{0}", DTSingle.Format(ad.NTotal));
      else sb.AppendFormat("Totals\t{0}", DTSingle.Format(ad.UTotal));
      for (int x = 0; x < totals.Length; x++) sb.AppendFormat("\t{0}", DTSingle.Format(totals[x]));
      doc.Info.Add(sb.ToString());

      doc.AddGridTerminator();

	    // A normalized grid hides the raw sum, so it is printed separately beneath the grid.
	    if(isNormalized) {
        doc.Info.Add(" ");
        doc.Info.Add(string.Format("Un-normalized Mole % {0}", DTSingle.Format(ad.UTotal)));
        doc.Info.Add(" ");
	    }

      return doc;
	  }

    /// <summary>
    /// Builds one raw peak grid per report, in the order given by _getList, titled with text id
    /// 250's neighbour 252.
    /// </summary>
    protected static ReportDocument _getRawDataReport(IDeviceApplication iApp, string pTitle, List<AnalysisReportGroup> list) {
      ReportDocument  doc = _initReport(pTitle, 252, iApp);
		  AnalysisReportGroup[] arr=UICoreDevice._getList(list);
      for (int x = 0; x < arr.Length; x++) _getRawDataSingleton(arr[x], doc);
      return doc;
    }

    protected static ReportDocument _getRawDataReport(string pTitle, AnalysisReportGroup rpt) {
      return _getRawDataSingleton(rpt, _initReport(pTitle, 252, rpt.IApp));
    }

    /// <summary>
    /// Only results in the Processed or Captured state are listed. Peak numbers count listed peaks
    /// only, so they run 1, 2, 3 with no gaps even when other items are skipped.
    /// </summary>
    private static ReportDocument _getRawDataSingleton(AnalysisReportGroup rpt, ReportDocument rDoc) {
		  StringBuilder sb = new StringBuilder();
		  UICoreDevice._getHeader(rpt, rDoc);

      rDoc.AddGridHeader("Peak #\tRT\tArea\tHeight\tWidth\tStart Tm\tStart Vl\tStop Tm\tStop Vl\tID");

		  int index = 0;
 	    for(int x=0; x<rpt.Results.Array.Count; x++){
        if (rpt.Results.Array[x] != null) {      //there can be a hole at the end, this happens live   
		      IAnalysisResultItemTCD recFI = rpt.Results.Array[x] as IAnalysisResultItemTCD;

          if(recFI.State==edbItemsStateTCD.Processed || recFI.State==edbItemsStateTCD.Captured)
			    {
            index++;
            sb.Remove(0, sb.Length);

            // Tick values divided by 15 give seconds, the same rate calGroup uses for
            // AnalysisTicks. A MaxTm of 450 prints as 30.0. Width is stop minus start in seconds,
            // so a start of 300 and a stop of 360 give 4.0.
            float rt = recFI.MaxTm/15f;
            float strt = recFI.StartTm/15f;
            float ed = recFI.StopTm/15f;
            float width = ed-strt;
			    
            // Times and width print with one decimal place. Area, height and the start and stop
            // values print as stored, and the trailing tab leaves the ID column for the pivot
            // name.
            sb.AppendFormat("{0}\t{1:F1}\t{2}\t{3}\t{4:F1}\t{5:F1}\t{6}\t{7:F1}\t{8}\t", index, rt, recFI.RawArea, recFI.RawHeight, width, strt, recFI.StartVl, ed, recFI.StopVl);
            sb.Append(rpt.IApp.GetPivotName(recFI.PivotID));
            rDoc.Info.Add(sb.ToString());
			    }
        }
		  }
      rDoc.AddGridTerminator();
      return rDoc;
	  }

    /// <summary>
    /// Works directly on the list order, skipping entries without both a calibration result and a
    /// calibration table. Intermediate results get the analysis header and comparison grid. Final
    /// results add stream, trigger, time span, run length and a pass or fail line.
    /// </summary>
    protected static ReportDocument _getCalReport(IDeviceApplication iApp, string pTitle, List<AnalysisReportGroup> list) {
      ReportDocument  doc = _initReport(pTitle, 251, iApp);
      StringBuilder sb = new StringBuilder();

      for (int inde = 0; inde < list.Count; inde++) {
        ICalibrationResult calRes = list[inde].Results as ICalibrationResult;
        IMoleComponentCalTable iCt = list[inde].CalibrationTable;
        if (calRes != null && iCt != null) {
          doc.Info.Add("<areabreak>");          //breaks between records to prevent page splits within report info
		      if(!calRes.IsFinal) {
            UICoreDevice._getAnalysisHeader(list[inde], iCt.AnalysisTicks, doc);
            List<string> list2 = _formatCalSingleton(iCt, calRes, iApp[SectionCode.Setup_Pivot_Table] as IPivotTable, sb);
            doc.Info.AddRange(list2);
          } else {
            // The start is estimated as EndedAt minus one analysis length per run: 300 seconds per
            // run and 4 runs put the start 1200 seconds before the end.
            float sec = DTAnalysisTicks15.ConvertToSeconds(iCt.AnalysisTicks);
            float total = sec * calRes.TotalRuns;
            DateTime  end = calRes.EndedAt;
            DateTime  strt = end.AddSeconds(-total);
			
			      string streamName = UICoreDevice._fmtStreamName(iApp, calRes.StreamID);
            string trigger = DeviceEvents.ToClass(calRes.RunEvent).ToString();

            // StreamID is zero-based, so it is shown plus one.
            doc.Info.Add(string.Format("Stream: ({0}) {1}\t\tTrigger: {2}\tFinal Report", (calRes.StreamID + 1), streamName, trigger));
            doc.Info.Add(UICoreDevice._fmtTimeInfo(strt, end));
            doc.Info.Add(DTAnalysisTicks15.Format((int) iCt.AnalysisTicks));

            List<string>  list2 = _formatCalSingleton(iCt, calRes, iApp[SectionCode.Setup_Pivot_Table] as IPivotTable, sb);
            doc.Info.AddRange(list2);
            if(calRes.Pass)
              doc.Info.Add("Calibration: Pass");
            else
              doc.Info.Add("Calibration: Fail");
          }
        }
      }
      return doc;
    }

    /// <summary>
    /// Returns lines instead of writing to a document, using the list forms of the grid header and
    /// terminator, so the caller can place them after its own header. The caller's StringBuilder is
    /// reused and cleared before each row. Results are read at the same positions as the table, so
    /// the result array must hold at least as many items. Each result is matched to its table
    /// record by PivotID, and rows without a valid record are left out.
    /// </summary>
    private static List<string> _formatCalSingleton(IMoleComponentCalTable iCt, ICalibrationResult iCr, IPivotTable iPvt, StringBuilder sb) {

      List<string> res = new List<string>();

      ReportDocument.AddGridHeader("    \tCal. Gas\tOld RF\tNew RF\t% Dev.\tOld RT\tNew RT\tDev.", res);

      for (int x = 0; x < iCt.Array.Count; x++) {
        ICalibrationResultItemTCD rec = iCr.Array[x] as ICalibrationResultItemTCD;

        IMoleComponentCalItemTCD calTblRec = null;
        for (int y = 0; y < iCt.Array.Count; y++) if (iCt.Array[y].PivotID == rec.PivotID) { calTblRec = iCt.Array[y] as IMoleComponentCalItemTCD; break; }

        if (_isValidCalTableRecord(calTblRec)) {
          IPivotItem  piv = iPvt.Properties[rec.PivotID];
          sb.Remove(0, sb.Length);
          sb.Append(piv.ObjectName);
          sb.AppendFormat("\t{0}", DTSingle.Format(rec.GetComponentValue(calTblRec)));
          sb.AppendFormat("\t{0}", DTSingle.Format(rec.OldFactor));
          sb.AppendFormat("\t{0}", DTSingle.Format(rec.NewFactor));
          sb.AppendFormat("\t{0}", UICoreDevice._fmtDev(rec.OldFactor, rec.NewFactor));
          // The smaller retention time is subtracted from the larger, so the deviation is never
          // negative: 300 and 285 give 15 either way round.
          int dev = rec.OldRT > rec.NewRT ? rec.OldRT - rec.NewRT : rec.NewRT - rec.OldRT;
          sb.AppendFormat("\t{0}\t{1}\t{2:F2}", DTAnalysisTicks15.Format((int) rec.OldRT), DTAnalysisTicks15.Format((int) rec.NewRT), DTAnalysisTicks15.Format(dev));
          res.Add(sb.ToString());
        }
      }
      ReportDocument.AddGridTerminator(res);
      return res;
    }

    /// <summary>
    /// Lists the calibration table itself under ten localized column names, one row per valid
    /// record, in the order given by _getPivotIndexes. Cutoff prints as its signed number, with the
    /// sign meaning applied in _getAnalysisSingleton.
    /// </summary>
    protected static ReportDocument _getCalibrationTableReport(string pTitle, AnalysisReportGroup rpt) {
      ReportDocument  doc = _initReport(pTitle, 251, rpt.IApp);
      UICoreDevice._getHeader(rpt, doc);
      doc.AddGridHeader(string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}",
       Language.Name(21, rpt.IApp),
       Language.Name(118, rpt.IApp),
       Language.Name(120, rpt.IApp),
       Language.Name(121, rpt.IApp),
       Language.Name(125, rpt.IApp),
       Language.Name(126, rpt.IApp),
       Language.Name(124, rpt.IApp),
       Language.Name(130, rpt.IApp),
       Language.Name(131, rpt.IApp),
       Language.Name(132, rpt.IApp)
       ));

      int[] indx = _getPivotIndexes(rpt);
      for (int x = 0; x < indx.Length; x++) {
        IMoleComponentCalItemTCD rec = rpt.CalibrationTable.Array.GetAbsItem(indx[x]) as IMoleComponentCalItemTCD;
        if (_isValidCalTableRecord(rec)) {
          string  id = rpt.IApp.GetPivotName(rec.PivotID);
          string  span = DTSingle.Format(rec.Span);
          string  factor = DTDouble.Format(rec.Factor);
          string  factorDev = UICoreDevice._fmtDev(rec.FactorDeviation);
          string  rt = rec.RetentionTime;
          string  rtDev = rec.RetentionTimeDeviation;
          string  cutoff = rec.Cutoff.ToString();
          string analysisMethod = Language.EnumGetValue(typeof (edbAnalyticalMethod), rec.AnalysisMethod, rpt.IApp);
          string retentionTimeMethod = Language.EnumGetValue(typeof (edbRetentionTimeUpdate), rec.RetentionTimeUpdateMethod, rpt.IApp);
          string baselineRemoval = Language.EnumGetValue(typeof (edbBaselineMethod), rec.BaselineRemovalMethod, rpt.IApp);
          doc.Info.Add(string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}", id, span, factor, factorDev, rt, rtDev, cutoff, analysisMethod, retentionTimeMethod, baselineRemoval));
        }
      }

      doc.AddGridTerminator();

      return doc;
    }

    /// <summary>
    /// One row per timed event: its text followed by its time text, in table order.
    /// </summary>
    protected static ReportDocument _getTimedEventsReport(string pTitle, AnalysisReportGroup rpt) {
      ReportDocument  doc = _initReport(pTitle, 371, rpt.IApp);
      UICoreDevice._getHeader(rpt, doc);
      doc.AddGridHeader(string.Format("{0}\t{1}", Language.Name(248), Language.Name(249)));

      for (int x = 0; x < rpt.TimedEventTable.Events.Count; x++) {
        ITimedEvent  evt = rpt.TimedEventTable.Events[x];
        doc.Info.Add(string.Format("{0}\t @ {1}", evt.Text, evt.TicksText));
      }
      doc.AddGridTerminator();

      return doc;
    }

    /// <summary>
    /// The title is one line joining the caller's title with the localized name for lid. Info
    /// starts empty so builders can append to it.
    /// </summary>
    private static ReportDocument _initReport(string pTitle, int lid, IDeviceApplication iApp) {
      // Now generate the report data into ReportSegments for easyier formatting access
      ReportDocument doc = new ReportDocument();
      doc.Title = new string[] {string.Format("{0} : {1}", pTitle, Language.Name(lid, iApp))};
      doc.Info = new List<string>();
      return doc;
    }

    /// <summary>
    /// Records with no retention ticks or a zero factor are treated as absent by every report and
    /// by the concentration calculation.
    /// </summary>
    private static bool _isValidCalTableRecord(IMoleComponentCalItemTCD ci) {
      return (ci != null && ci.RetentionTicks>0 && ci.Factor!=0);
    }

    /// <summary>
    /// For a list, Calibration gives the calibration result report; any type not handled here
    /// returns null.
    /// </summary>
    public ReportDocument FormatReport(ReportDocumentType typ, string title, List<AnalysisReportGroup> list) {
      switch (typ) {
        case ReportDocumentType.Analysis:
          return _getAnalysisReport(iApp, title, list);
        case ReportDocumentType.RawAnalysis:
          return _getRawDataReport(iApp, title, list);
        case ReportDocumentType.Calibration:
          return _getCalReport(iApp, title, list);
      }

      return null;
    }

    /// <summary>
    /// For one report, Calibration gives the calibration table listing, and TimedEvents is also
    /// handled; other types return null.
    /// </summary>
    public ReportDocument FormatReport(ReportDocumentType typ, string title, AnalysisReportGroup rpt) {
      switch (typ) {
        case ReportDocumentType.Analysis:
          return _getAnalysisReport(title, rpt);
        case ReportDocumentType.RawAnalysis:
          return _getRawDataReport(title, rpt);
        case ReportDocumentType.Calibration:
          return _getCalibrationTableReport(title, rpt);
        case ReportDocumentType.TimedEvents:
          return _getTimedEventsReport(title, rpt);
      }
      return null;
    }

    /// <summary>
    /// Groups calibration results that share a calibration table, keeping them sorted by StartedAt.
    /// As a struct, a copy shares the same list but has its own time fields.
    /// </summary>
    struct calGroup
    {
      internal IMoleComponentCalTable  ct;
      internal List<ICalibrationResult>  list;
      internal long  oldestTm;
      internal long  newsetTm;

      public calGroup(IMoleComponentCalTable cTbl, ICalibrationResult rec)
      {
        ct = cTbl;
        list = new List<ICalibrationResult>();
        list.Add(rec);
        // Integer division truncates: 4507 ticks give 300 seconds.
        uint sec = (uint)(ct.AnalysisTicks/15);
        // Works back from this result's start by one run length per earlier run, plus half a run
        // as margin. With 300 seconds per run and RunIndex 2, oldestTm is 750 seconds before
        // StartedAt.
        oldestTm = rec.StartedAt.Subtract(TimeSpan.FromSeconds(sec * rec.RunIndex)).Subtract(TimeSpan.FromSeconds(sec/2)).Ticks;
        newsetTm = rec.StartedAt.Ticks;
      }

      public void Add(ICalibrationResult rec)
      {
        if (rec != null)
        {
          // A result goes in front of the first entry that starts at the same time or later, so
          // equal times are placed before existing ones. A null result is ignored.
          for (int x = 0; x < list.Count; x++) if (rec.StartedAt <= list[x].StartedAt) { list.Insert(x, rec); return; }
          list.Add(rec);
        }
      }
    }
    #endregion

    #region IDeviceAppType Members (Scan,Set)
    /// <summary>
    /// Returns the device context, necessary now that devices can be configured to be 1 or more
    /// of the device types simultaneously
    /// </summary>
    /// <returns></returns>
    public DeviceContext Context {
      get { return DeviceContext.GasChromatograph; }
    }

    /// <summary>
    /// Used on the user display to represent the current state of the device
    /// </summary>
    public virtual string AnalysisStateDesc(ICoreResults res) {
      // Halted always reads Idle whatever the state byte; states not listed here give null.
      if(res.Halted) return "Idle";

      switch(res.State) {
        case (byte)DeviceStateTCD.Purge_Setup:
        case (byte)DeviceStateTCD.Purge_Run:
        case (byte)DeviceStateTCD.Purge_Process:
        case (byte)DeviceStateTCD.Purge_End:
          return "Purge";
        case (byte)DeviceStateTCD.Setup://setup for Anal;ysis run or Cal run
        case (byte)DeviceStateTCD.Run:
        case (byte)DeviceStateTCD.Process:
          return AnalysisStateDesc(res.CurrentStream,res.CurrentStreamEventType,res.CurrentStreamRunCount,res.CurrentStreamRunTotal);
      }
      return null;
    }

    /// <summary>
    /// Process streams read Analysis. Calibration and baseline streams read Calibration, except a
    /// manual trigger with runTotal below ValidRunCount: with ValidRunCount 3, a runTotal of 2
    /// reads Analysis and 3 reads Calibration. Reference streams read Reference, and a missing
    /// stream or other type gives null.
    /// </summary>
    public virtual string AnalysisStateDesc(byte streamID, byte evTyp, byte runCount, byte runTotal) {
      IProductStream  stm = (this[SectionCode.Setup_Streams] as IProductStreams).Array[streamID];
   
      if(stm != null && stm.StrType == edbProductStreamType.Process) return "Analysis";
      if(stm != null && (stm.StrType == edbProductStreamType.Calibration || stm.StrType == edbProductStreamType.Baseline)) {
        if(DeviceEvents.ToClass(evTyp) == DeviceEvents.edbClassification.Manual)
          if(runTotal < stm.ValidRunCount) return "Analysis";
        return "Calibration";
      }
      if(stm != null && stm.StrType == edbProductStreamType.Reference) return "Reference";
      return null;
    }

    /// <summary>
    /// Identify what report formats exist on this device
    /// </summary>
    /// <param name="rType">the report format to check</param>
    public bool HasReportFormat(ReportDocumentType rType) {
      // Only Analysis and Calibration return true.
      switch (rType) {
        case ReportDocumentType.Analysis:
        case ReportDocumentType.Calibration:
          return true;
      }
      return false;
    }

    /// <summary>
    /// The number of raw data traces this device has. This changed with firmware 8
    /// with the addition of FID.
    /// </summary>
    public int AnalysisTraceCount {
      get { return discInfo.Major < 8 ? 1 : 2; }
    }

    /// <summary>
    /// Factory method to create the simulation raw data parser for each
    /// raw data trace that this device will simulate.
    /// </summary>
    /// <param name="traceIndex">0 based index of the requested simulator.</param>
    /// <returns>a new instance of the ATraceSimulator or null if traceIndex is
    /// outside the supported range for this device</returns>
    public ATraceSimulator CreateSimulator(int traceIndex) {
      // Only trace 0 has a simulator, so on firmware 8 and above, where AnalysisTraceCount is 2,
      // index 1 returns null.
      return (traceIndex == 0) ? new SimulationGC() : null;
    }

    private const string wordForChart = "Chromatogram";

    /// <summary>
    /// To clean up the error reporting, a generic term is returned from
    /// the device app to be used as the replace text for errors that refer
    /// to the device as being the source of the error
    /// </summary>
    public string WordReplaceChart { get { return wordForChart; } }

    private const string wordForDevice = "Chromatograph";

    /// <summary>
    /// To clean up the error reporting, a generic term is returned from
    /// the device app to be used as the replace text for errors that refer
    /// to the device as being the source of the error
    /// </summary>
    public string WordReplaceDevice { get { return wordForDevice; } }

    /// <summary>
    /// Utility is limited on the number of analysis results it will
    /// support.
    /// </summary>
    private IAnalysisResults anaCollection = null;
    /// <summary>
    /// Callback held while a retrieval runs; it is set to null after its single call, so later
    /// responses do nothing.
    /// </summary>
    private CommOnRecieveAnalysisReportInfo anaCallback = null;
    /// <summary>
    /// Position of the next archive record to read, counted in records, not bytes.
    /// </summary>
    private uint anaIndex = 0;
    public void RetrieveAllAnalysis(CommOnRecieveAnalysisReportInfo callback, int count) {
      // If not callback exist, no processing is needed
      if(callback != null) {
        // A count of zero or less is passed as -1. If no collection is created, nothing is read
        // and the callback is never called.
        anaCollection = iApp.CreateResultsCollection(SectionCode.Result_Analysis, count > 0 ? count : -1);
        if(anaCollection != null) {
          anaCallback = callback;
          anaCollection.Array.Clear();

          uint key = CreateKey(OSAccessCode.Device_Analysis_Archive, 0) | 0x01000000;
          // This first 4-byte read returns the archive index that anaAllRxIndex parses.
          XPlatformInterconnect.Read(iLink, null, key, (ushort)4, new CommOnReceiveData(anaAllRxIndex));
        }
      }
    }

    /// <summary>
    /// A failed index read ends retrieval; the callback gets the empty collection.
    /// </summary>
    private void anaAllRxIndex(CommResponseCode code, System.IO.Stream stream, object asyncObj) {
      if(code == CommResponseCode.Success && anaCallback != null) {
        stream.Seek(0, System.IO.SeekOrigin.Begin);
        anaIndex = Serialization.ReadUInt32(stream);
        // An index of uint.MaxValue is read as 0, so reading starts at the first record.
        if(anaIndex == uint.MaxValue) anaIndex = 0;
        anaAllGetNext();
      } else if(anaCallback != null) {
        anaCallback(anaCollection);
        anaCallback = null;
      }
    }

    private void anaAllGetNext() {
      // Reads continue until the collection's capacity is reached; the status text shows progress
      // as the one-based record number out of the capacity.
      if(anaCollection.Array.Count < anaCollection.Array.Length) {
        // ElementBitSize is in bits and the shift converts it to bytes: 576 bits make a 72-byte
        // record.
        ushort uiSIN = (ushort)(anaCollection.Array.ElementBitSize >> 3);
        string status = string.Format("{0} # {1}::{2}", Language.Name(241, iApp), anaCollection.Array.Count + 1, anaCollection.Array.Length);
        // The byte offset is the record position times the record size: index 5 with 72-byte
        // records reads at 360.
        uint len = anaIndex * uiSIN;
        uint key = CreateKey(OSAccessCode.Device_Analysis_Archive, len);
        XPlatformInterconnect.Read(iLink, status, key, uiSIN, new CommOnReceiveData(anaAllRxData));

        // After the first rx, we read the index differently
        if(anaIndex != 0) anaIndex--; else anaIndex = (uint)(15552/*GC: AnalysisResultsTCD.ResultMemorySize*/ / uiSIN - 1);
      } else if(anaCallback != null) {
        anaCallback(anaCollection);
        anaCallback = null;
      }
    }

    /// <summary>
    /// Each successful record is parsed into a new result of the collection's type, appended, and
    /// the next read is chained; a failed response stops the chain and the callback gets the
    /// results read so far.
    /// </summary>
    private void anaAllRxData(CommResponseCode code, System.IO.Stream stream, object asyncObj) {
      if(code == CommResponseCode.Success && anaCallback != null) {
        stream.Seek(0, System.IO.SeekOrigin.Begin);
        IAnalysisResult ar = anaCollection.GenerateCompatible(anaCollection.Array);
        ar.Read(stream);
        anaCollection.Array.AddItem(ar);

        anaAllGetNext();
      } else if(anaCallback != null) {
        anaCallback(anaCollection);
        anaCallback = null;
      }
    }
    #endregion

    public IVariableAttribute ArchiveKeyCreate(IDeviceSection iSec, IUserArchive aObj, int recordIndex, int fieldIndex, edbDataTypeCode dt) {
      return _archiveKeyCreate(iSec, aObj, recordIndex, fieldIndex, dt);
    }

    /// <summary>
    /// The key is resolved against this instance's application.
    /// </summary>
    public string ArchiveKeyResolve(IVariableAttribute key, out int recordIndex, out int fieldIndex, out edbDataTypeCode dt, bool getPath) {
      return _archiveKeyResolve(iApp, key, out recordIndex, out fieldIndex, out dt, getPath);
    }

    public void SetStreamSequencerInhibit(bool state) {
      // Device will handle this logic internally
    }
  }
}
