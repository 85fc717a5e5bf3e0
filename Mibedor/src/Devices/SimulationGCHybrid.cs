/*
 * Turns one sensor channel's sampled trace into chromatographic peaks. It matches those peaks to
 * the TCD calibration table to build result items, and it recalibrates response factors and
 * retention times from finished results. createResults runs procSamplesToPeaks, which fills the
 * shared tmpPeaks list with baseline-adjusted peaks, then procPeaksViaCalTable, which removes
 * peaks from that list as calibration entries claim them and stores leftovers as captured results.
 * Both stages read the timed event table, where area-sum brackets found by sumBracketTm switch an
 * entry from nearest-peak matching to summing every peak in the bracket. getCalTableFromReport
 * resolves the TCD table for both result building and UpdateCalibrationTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices
{
  internal class SimulationGCHybrid : ATraceSimulator
  {
    const int MAX_PEAKS = 20;

    /// <summary>
    /// Working record of one detected peak: times are sample indexes into the trace, and area is a
    /// running sum that prepForStorage later reduces by the baseline.
    /// </summary>
    private class TmpPeak
    {
      public int startTm;         // In samples, multiple by 15 for ticks
      public int startVl;         // this is the value of the raw data corresponding to the left side of the valley
      public int maxTm;           // In samples, multiple by 15 for ticks
      public int rawHeight;       // raw value corresponting to max height
      public int stopTm;          // In samples, multiple by 15 for ticks
      public int stopVl;          // this is the value of the raw data corresponding to the right side of the valley
      public long area;

      /// <summary>
      /// Writes the seven fields tab-separated with no trailing newline, so the caller adds row
      /// breaks.
      /// </summary>
      public void ToCSV(StringBuilder sb)
      {
        sb.AppendFormat("{0:F2}\t{1}\t{2}\t{3}\t{4:F2}\t{5}\t{6}", startTm, startVl,
                     maxTm, rawHeight, stopTm, stopVl, area);
      }

      public override string ToString()
      {
        return string.Format("Peak @ {0}({1})", maxTm/15f, maxTm);
      }

    }


    /// <summary>
    /// Peaks found by procSamplesToPeaks, in detection order; cleared at the start of each
    /// detection pass and consumed by procPeaksViaCalTable, which removes each peak it assigns.
    /// </summary>
    List<TmpPeak> tmpPeaks = new List<TmpPeak>();

    #region Override

    public override void UpdateCalibrationTable(AnalysisReportGroup rpt, IDeviceApplication iApplication)
    {
      IHybridSensorMoleComponentCalTable cal = getCalTableFromReport(rpt);
      // Recalibration needs the TCD table and at least one result; otherwise nothing runs,
      // including EndAppUpdate.
      if (cal != null && rpt.Results.Array.Count > 0)
      {
        try
        {
          // Paired with EndAppUpdate and Update(cal) in finally, so the table is pushed even when
          // a step throws.
          iApplication.BeginAppUpdate();

          // collect the result peaks that are in range
          List<IAnalysisResultItemTCD> peaks = new List<IAnalysisResultItemTCD>();
          for (int i = 0; i < rpt.Results.Array.Count; i++)
          {
            IAnalysisResultItemTCD peak = rpt.Results.Array[i] as IAnalysisResultItemTCD;
            // Only TCD result items whose State byte is above 3 are eligible; each can feed at
            // most one calibration entry because matching removes it from the list.
            if (peak != null && (byte)peak.State > 3)
              peaks.Add(peak);
          }

          IHybridAnalyses anls = iApplication[SectionCode.Setup_Analyses] as IHybridAnalyses;

          // An out-of-range table ID skips every entry with no message.
          if (rpt.Results.CalibrationTableID < anls.Array.Count)
          {
            IHybridAnalysis anl = anls.Array[rpt.Results.CalibrationTableID];

            List<string> strings = new List<string>();
            for (int i = 0; i < cal.Array.Count; i++)
            {
              IMoleComponentCalItemTCD co = cal.Array[i] as IMoleComponentCalItemTCD;
              // Entries with zero retention, retention at or past the cycle length, or a zero
              // current factor are reported and left unchanged.
              if (co.RetentionTicks == 0)
                strings.Add(string.Format("Ignoring calibration of {0} - Retention Time set to 0", co.ToString()));
              else if (co.RetentionTicks >= anl.CycleTicks)
                strings.Add(string.Format("Ignoring calibration of {0} - Retention > analysis time", co.ToString()));
              else if (co.Factor == 0)
                strings.Add(string.Format("Ignoring calibration of {0} - Current RF == 0, must be > 0 to update", co.ToString()));
              else
              {
                bool found = false;
                long sum = 0;
                int tmRt = 0, tmstart, tmend;
                // A positive return means the retention time lies inside an area-sum bracket on
                // this sensor, with tmstart and tmend holding that bracket.
                int n = sumBracketTm(rpt.TimedEventTable.Events, co.SensorIndex, co.RetentionTicks, out tmstart, out tmend);
                if (n > 0)
                {
                  // In bracket mode the new retention time is the bracket end, not a peak apex.
                  tmRt = tmend;
                  // Sums the area of every eligible peak whose apex is in the bracket (inclusive),
                  // using area whatever the entry's analysis method; j is decremented after
                  // RemoveAt so the next peak is not skipped.
                  for (int j = 0; j < peaks.Count; j++)
                  {
                    IAnalysisResultItemTCD peak = peaks[j];
                    if (peak.SensorID == co.SensorIndex &&
                        peak.MaxTm >= tmstart && peak.MaxTm <= tmend)
                    {
                      found = true;
                      sum += peak.GetRawValue(edbAnalyticalMethod.Area, co.BaselineRemovalMethod.Value);
                      peaks.RemoveAt(j);
                      j--;
                    }
                  }
                }
                else
                {
                  // Window is RT ± deviation with the lower bound clamped at 0 to avoid negative
                  // ticks, e.g. RT 40 and deviation 60 give 0..100.
                  tmstart = co.RetentionTicks >= co.RetentionTicksDeviation ? co.RetentionTicks - co.RetentionTicksDeviation : 0;
                  tmend = co.RetentionTicks + co.RetentionTicksDeviation;
                  // Takes the first eligible peak in list order inside the window, not the nearest
                  // one; a Summation item supplies its stored RawArea directly.
                  for (int j = 0; j < peaks.Count; j++)
                  {
                    IAnalysisResultItemTCD peak = peaks[j];
                    if (peak.SensorID == co.SensorIndex &&
                        peak.MaxTm >= tmstart && peak.MaxTm <= tmend)
                    {
                      found = true;
                      if (peak.State==edbItemsStateTCD.Summation)
                        sum = peak.RawArea;
                      else
                        sum = peak.GetRawValue(co.AnalysisMethod.Value, co.BaselineRemovalMethod.Value);
                      tmRt = peak.MaxTm;
                      peaks.RemoveAt(j);
                      break;
                    }
                  }
                }

                if (co.ResponseFactorFixed)
                  strings.Add(string.Format("Ignoring RF update on {0} - RF Fixed option is set", co.ToString()));
                else if (sum == 0)
                  strings.Add(string.Format("Ignoring RF update on {0} - Raw value is invalid", co.ToString()));
                else if (co.Span == 0)
                  strings.Add(string.Format("Span Gas Error on {0} - Must be greater than 0", co.ToString()));
                else
                {
                  // New factor is raw value per unit span, truncated toward zero in decimal
                  // arithmetic, e.g. sum 123456 and Span 50 give 2469.12, stored as 2469.
                  decimal a = Convert.ToDecimal(sum);
                  decimal b = Convert.ToDecimal(co.Span);
                  decimal c = Math.Truncate(a / b);
                  co.Factor = Convert.ToDouble(c);
                }
                // Retention time is updated independently of the factor, so a fixed RF can still
                // move the RT; the value is narrowed to ushort.
                if (co.RetentionTimeUpdateMethod.Value != edbRetentionTimeUpdate.Calibration)
                  strings.Add(string.Format("Ignoring RT update on {0} - RT is set on analysis only", co.ToString()));
                else if (found)
                  co.RetentionTicks = (ushort)tmRt;

                if (!found)
                  strings.Add(string.Format("Ignoring calibration of {0} - Raw component data not found", co.ToString()));
              }

              // Messages are shown once per calibration entry, joined by newlines without a
              // trailing one, then cleared so the next entry starts fresh.
              if (strings.Count > 0)
              {
                StringBuilder sb = new StringBuilder();
                for (int j = 0; j < strings.Count - 1; j++)
                  sb.AppendFormat("{0}\n", strings[j]);
                sb.Append(strings[strings.Count - 1]);
                XPlatformInterconnect.MessageBox(sb.ToString(), "Calibration Info.", MessageButtons.OK, MessageIcon.Asterisk);
                strings.Clear();
              }
            }
          }
        }
        catch (Exception ex)
        {
          // Errors are posted rather than rethrown; finally still ends the update.
          XPlatformInterconnect.PostException(ex, true);
        }
        finally
        {
          iApplication.EndAppUpdate();
          iApplication.Update(cal);
        }
      }
    }

    protected override ITimedEventTable populateExecutionTables()
    {
      // Tables are only reassigned when the report's calibration ID indexes an existing analysis;
      // otherwise the report's current event table is returned unchanged.
      IHybridAnalyses anlyzs = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;

      if (rpt.Results.CalibrationTableID < anlyzs.Array.Count)
      {
        // Assign correct calibration and event tables
        IHybridAnalysis anlys = anlyzs.Array[rpt.Results.CalibrationTableID];

        rpt.CalibrationTable = getCalTableFromReport(rpt);

        ITimedEventTables events = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;

        // The analysis selects which event table drives peak detection and bracket lookup.
        rpt.TimedEventTable = events.Tables[anlys.TimedEventTableIndex];
      }

      return rpt.TimedEventTable;
    }

    /// <summary>
    /// Resolves the TCD table from the forms the report's CalibrationTable can take: a TCD sensor
    /// table is returned as is, null falls back to archived tables, and a table collection or
    /// multi-sensor table is narrowed to TCD. Collection lookups use the analysis's
    /// VirtualCalibrationTableIndex and need the ID to index an existing analysis.
    /// </summary>
    private IHybridSensorMoleComponentCalTable getCalTableFromReport(AnalysisReportGroup rpt)
    {
      if (rpt.CalibrationTable is IHybridSensorMoleComponentCalTable &&
          (rpt.CalibrationTable as IHybridSensorMoleComponentCalTable).SensorClass == edbSensorClass.TCD)
        return rpt.CalibrationTable as IHybridSensorMoleComponentCalTable;
      else
      {
        if (rpt.CalibrationTable == null)
        {
          IHybridAnalyses anlyzs = rpt.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;

          if (rpt.Results.CalibrationTableID < anlyzs.Array.Count)
          {
            IHybridMoleComponentCalTables calibrations = rpt.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
            return calibrations.GetTable(anlyzs.Array[rpt.Results.CalibrationTableID].VirtualCalibrationTableIndex, edbSensorClass.TCD);
          }
        }
        else if (rpt.CalibrationTable is IHybridMoleComponentCalTables)
        {
          IHybridAnalyses anlyzs = rpt.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;

          if (rpt.Results.CalibrationTableID < anlyzs.Array.Count)
            return (rpt.CalibrationTable as IHybridMoleComponentCalTables).GetTable(anlyzs.Array[rpt.Results.CalibrationTableID].VirtualCalibrationTableIndex, edbSensorClass.TCD);
        }
        else if (rpt.CalibrationTable is IHybridMoleComponentCalTable)
          return (rpt.CalibrationTable as IHybridMoleComponentCalTable)[edbSensorClass.TCD];
        // Reached for a sensor table of another class, an out-of-range ID, or an unrecognised
        // type.
        return null;
      }
    }

    protected override void createResults()
    {
      // Detection must run first, since procPeaksViaCalTable consumes the tmpPeaks list it fills.
      if (rpt.CalibrationTable != null && rpt.TimedEventTable != null)
      {
        procSamplesToPeaks(rpt.TimedEventTable);
        procPeaksViaCalTable(rpt, tmpPeaks);
        rpt.RefreshEventList();
      }
    }

    protected override bool autoScale(int resultsIndex)
    {
      // Reports auto-scaling for every results index.
      return true;
    }

    #endregion

    /// <summary>
    /// Scans channelIndex's events in order for Start/Stop area-sum pairs; a Start while a bracket
    /// is open is ignored. The first bracket ending after its start and containing rt (inclusive)
    /// returns its midpoint, e.g. 100..200 with rt 150 returns 150, leaving startTm and endTm set.
    /// A bracket that misses rt resets them to -1 and scanning continues; -1 is returned when none
    /// matches.
    /// </summary>
    int sumBracketTm(TDeviceArray<ITimedEvent> events, int channelIndex, int rt, out int startTm, out int endTm)
    {
      bool isStart = false;
      startTm = endTm = -1;
      for (int i = 0; i < events.Count; i++)
      {
        ITimedEvent ev = events[i];
        if (ev.SensorIndex != channelIndex)
          continue;
        if (isStart == false)
        {
          if (ev.Code == (int)TimedEventCodes.Start_Area_Sum_TCD)
          {
            isStart = true;
            startTm = ev.Ticks;
          }
        }
        else
        {
          if (ev.Code == (int)TimedEventCodes.Stop_Area_Sum_TCD)
          {
            isStart = false;
            endTm = ev.Ticks;
            if (endTm > startTm)
            {
              if (startTm <= rt && rt <= endTm)
                return startTm + (endTm - startTm) / 2;
              else
                endTm = startTm = -1;
            }
          }
        }
      }
      return -1;
    }

    /// <summary>
    /// Slope-baseline area: removes the triangle between the two valley levels, (high − low) ×
    /// width / 2, e.g. valleys 100 and 300 over 11 samples subtract 1100; widths of 2 or less are
    /// untouched and the result is clamped at 0.
    /// </summary>
    private long doSlopeArea(TmpPeak pk)
    {
      long area = pk.area;
      int len = pk.stopTm - pk.startTm + 1;
      if (len > 2)
      {
        long startvl = pk.startVl < pk.stopVl ? pk.startVl : pk.stopVl;
        long stopvl = pk.startVl > pk.stopVl ? pk.startVl : pk.stopVl;
        long sub = (stopvl - startvl) * len / 2;
        area -= sub;
      }
      return area < 0 ? 0 : area;
    }

    private int doSlopeHeight(TmpPeak pk)
    {
      int v = pk.rawHeight;
      int slope = (pk.stopVl - pk.startVl) / (pk.stopTm - pk.startTm);
      int refHeight = slope * (pk.maxTm - pk.startTm) + pk.startVl;
      int min = Math.Min(pk.stopVl, pk.startVl);
      v += min;
      v -= refHeight;
      return v < 0 ? 0 : v;
    }

    /// <summary>
    /// Returns area for Area and FixedArea methods and height for any other method, slope-corrected
    /// when the entry's baseline method is Slope; 0 when either argument is null.
    /// </summary>
    private long procPeakRawData(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
    {
      if (pk != null && calRecord != null)
      {
        int value = pk.rawHeight;
        long area = pk.area;
        if (calRecord.BaselineRemovalMethod.Value == edbBaselineMethod.Slope)
        {
          value = doSlopeHeight(pk);
          area = doSlopeArea(pk);
        }
        return ((calRecord.AnalysisMethod.Value == edbAnalyticalMethod.Area||
                 calRecord.AnalysisMethod.Value==edbAnalyticalMethod.FixedArea)
                 ? area : value);
      }
      else
        return 0;
    }

    /// <summary>
    /// Always applies slope correction whatever the baseline setting, then divides the raw value by
    /// Factor; yields 0 when Span or Factor is zero or either argument is null.
    /// </summary>
    private float testPeakRawData(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
    {
      float result = 0;
      if (pk != null && calRecord != null && calRecord.Span!=0 && calRecord.Factor!=0)
      {
        long value;
        if (calRecord.AnalysisMethod.Value == edbAnalyticalMethod.Height ||
            calRecord.AnalysisMethod.Value == edbAnalyticalMethod.FixedHeight)
          value = doSlopeHeight(pk);
        else
          value = doSlopeArea(pk);
        result = (float)((double)value / calRecord.Factor);
      }
      return result;
    }

    /// <summary>
    /// Combines every peak whose apex lies strictly between start and stop into one record spanning
    /// the bracket; those peaks are removed from array and each is stored as a Summed result item.
    /// </summary>
    private TmpPeak procSummation(IMoleComponentCalItemTCD iCalItem, List<TmpPeak> array, uint start, uint stop, IHybridAnalysisResult res)
    {
      TmpPeak retVal = new TmpPeak();
      // Valleys start at int.MaxValue so minima across the summed peaks can be taken; they stay
      // there if no peak falls in the bracket.
      retVal.startVl = int.MaxValue;
      retVal.stopVl = int.MaxValue;
      retVal.maxTm = (ushort)stop;
      retVal.startTm = (ushort)start;
      retVal.stopTm = (ushort)stop;
      retVal.area = 0;

      // collect summation values
      List<IAnalysisResultItemTCD> summedPeaks = new List<IAnalysisResultItemTCD>();
      for (int i = 0; i < array.Count; i++)
      {
        if (start < array[i].maxTm && array[i].maxTm < stop)
        {
          TmpPeak pk = array[i];
          array.RemoveAt(i);
          i--;

          // Track global leftmost and rightmost
          if (pk.startVl < retVal.startVl)
            retVal.startVl = pk.startVl;
          if (pk.stopVl < retVal.stopVl)
            retVal.stopVl = pk.stopVl;

          // add data
          procPeakRawData(iCalItem, pk);
          // Area and height are plain sums of the peaks' stored values.
          retVal.area += pk.area;
          retVal.rawHeight += pk.rawHeight;

          IAnalysisResultItemTCD item = res.CreateCompatible(edbSensorClass.TCD, tData.ChannelIndex, iCalItem) as IAnalysisResultItemTCD;
          item.PivotID = iCalItem.PivotID;
          _transfer(item, pk);
          item.State = edbItemsStateTCD.Summed;

          summedPeaks.Add(item);
        }
      }

      // generate item for summation record, only when a peak was summed
      if (iCalItem.Factor != 0 && summedPeaks.Count > 0)
      {
        // note: because we want proper slope area calculations, we find the metadata for
        //       left and right of summed area, but wait to calculate the true area.
        double v = retVal.area;
        v = v / iCalItem.Factor;
        v += iCalItem.B;
        if (iCalItem.Cutoff > 0)
          if (retVal.rawHeight < iCalItem.Cutoff) v = 0;

        // transfer
        IAnalysisResultItemTCD rItem = res.CreateCompatible(edbSensorClass.TCD, tData.ChannelIndex, iCalItem) as IAnalysisResultItemTCD;
        rItem.PivotID = iCalItem.PivotID;
        _transfer(rItem, retVal);
        rItem.MaxTm = iCalItem.RetentionTicks;
        rItem.State = edbItemsStateTCD.Summation;
      }

      return retVal;
    }

    /// <summary>
    /// Picks the peak whose apex is nearest the expected retention time within the inclusive
    /// deviation; ties keep the earlier index. E.g. RT 300, deviation 20, apexes 285 and 310 give
    /// distances 15 and 10, so 310 wins. The chosen peak is removed from array so no other entry
    /// can claim it; null when none qualifies.
    /// </summary>
    private TmpPeak _locateCalTableMatch(IMoleComponentCalItemTCD calRecord, List<TmpPeak> array)
    {
      int index = -1;
      int dist = 0;
      int deviation = calRecord.RetentionTicksDeviation;
      int expectation = calRecord.RetentionTicks;

      for (int i = 0; i < array.Count; i++)
      {
        int currDist = Math.Abs(expectation - array[i].maxTm);
        if (currDist <= deviation)
        {
          bool bWin = false;
          if (index == -1)
            bWin = true;
          else if (currDist < dist)
            bWin = true;

          if (bWin)
          {
            index = i;
            dist = currDist;
          }
        }
      }

      TmpPeak found = index >= 0 ? array[index] : null;

      if (index >= 0)
        array.RemoveAt(index);

      return found;
    }

    /// <summary>
    /// Copies a peak into a result item, narrowing times to ushort.
    /// </summary>
    static void _transfer(IAnalysisResultItemTCD item, TmpPeak pk)
    {
      item.StartTm = (ushort)pk.startTm;
      item.StartVl = pk.startVl;
      item.MaxTm = (ushort)pk.maxTm;
      item.BitHeight = pk.rawHeight;
      item.StopTm = (ushort)pk.stopTm;
      item.StopVl = pk.stopVl;
      item.RawArea = pk.area;
    }

    /// <summary>
    /// Walks calibration entries for this channel whose retention time is above 0 and below
    /// CycleSeconds × 15, letting each claim peaks by bracket summation or nearest match, then
    /// stores leftover peaks as Captured items.
    /// </summary>
    private void procPeaksViaCalTable(AnalysisReportGroup rpt, List<TmpPeak> array)
    {
      IHybridSensorMoleComponentCalTable coCal = getCalTableFromReport(rpt) as IHybridSensorMoleComponentCalTable;
      IHybridAnalysisResult coRes = rpt.Results as IHybridAnalysisResult;

      IHybridAnalyses anlyzs = rpt.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
      if (anlyzs != null)
      {
        rpt.IApp.BeginUpdate();

        for (int j=0; j<coCal.Array.Length; ++j)
        {
          IMoleComponentCalItemTCD co = coCal.Array[j] as IMoleComponentCalItemTCD;
          double fcn = 0;
          TmpPeak found = null;
          int tstart=0, tstop=0;
          if (co != null &&
              co.SensorIndex == tData.ChannelIndex &&
              co.RetentionTicks>0&&
            co.RetentionTicks < rpt.Results.CycleSeconds * 15)
          {
            // A bracket containing the entry's retention time routes it to summation; found stays
            // null, so no Processed item follows.
            if (sumBracketTm(rpt.TimedEventTable.Events, co.SensorIndex, co.RetentionTicks, out tstart, out tstop) > 0)
              procSummation(co, array, (uint)tstart, (uint)tstop, coRes);
            else
            {
              found = _locateCalTableMatch(co, array);
              fcn = procPeakRawData(co, found);
            }
          }

          if (found != null)
          {
            // Concentration is raw / Factor + B, forced to 0 below a positive height cutoff or
            // when Factor is 0.
            if (co.Factor != 0)
            {
              fcn = fcn / co.Factor;
              fcn += co.B;
              if (co.Cutoff > 0 && found.rawHeight < co.Cutoff) fcn = 0;
            }
            else
              fcn = 0;

            IAnalysisResultItemTCD item = coRes.CreateCompatible(edbSensorClass.TCD, tData.ChannelIndex, co) as IAnalysisResultItemTCD;
            item.PivotID = co.PivotID;
            _transfer(item, found);
            item.State = edbItemsStateTCD.Processed;
          }

          // Stops early once every peak is claimed or the results array reaches its Length.
          if (array.Count < 1 || coRes.Array.Count >= coRes.Array.Length)
            break;
        }
      }

      // Leftover peaks are stored in detection order as Captured items, each paired with the
      // calibration entry at the current result count, until peaks run out or results reach
      // capacity.
      while (array.Count > 0 && rpt.Results.Array.Count < rpt.Results.Array.Length)
      {
        IAnalysisResultItemTCD item = coRes.CreateCompatible(edbSensorClass.TCD, tData.ChannelIndex, coCal.Array[rpt.Results.Array.Count]) as IAnalysisResultItemTCD;
        _transfer(item, array[0]);
        item.State = edbItemsStateTCD.Captured;
        array.RemoveAt(0);
      }

      rpt.IApp.CancelUpdates();
    }

    /// <summary>
    /// Area contribution of one sample: its value plus half its absolute step from the previous
    /// sample, e.g. 90 then 100 gives 105.
    /// </summary>
    int GetAreaFrac(int index)
    {
      int h = this[index];
      int l = this[index - 1];
      int d = Math.Abs(h - l);
      return h + (d >> 1);
    }

    /// <summary>
    /// Rebases a finished peak against its valleys. Normal peaks lose the lower valley from height
    /// and lower valley × width from area, e.g. valleys 200 and 250, height 1200, width 10, area
    /// 8000 become 1000 and 6000. Inverted peaks are measured down from the higher valley, so dips
    /// also give positive height and area.
    /// </summary>
    private void prepForStorage(TmpPeak pk, bool invert)
    {
      long len = pk.stopTm - pk.startTm + 1;
      int baseValue = pk.rawHeight;
      long baseArea = pk.area;
      if (!invert)
      {
        // Remove the base line
        int vbase = Math.Min(pk.startVl, pk.stopVl);
        baseValue = pk.rawHeight - vbase;
        long dfA = vbase * len;
        baseArea = pk.area - dfA;
      }
      else
      {
        int vbase = Math.Max(pk.startVl, pk.stopVl);
        baseValue = vbase - pk.rawHeight;
        long dfA = vbase * len;
        // Remove the base line
        baseArea = dfA - pk.area;
      }

      pk.rawHeight = baseValue;
      pk.area = baseArea;
    }

    private bool isValidForStorage(TmpPeak pk)
    {
      // Keeps a peak when height > 1000 and area > 1,000,000, or when height alone exceeds 5000;
      // e.g. height 1500 with area 900,000 is dropped.
      if (!(pk.rawHeight <= 1000 || pk.area <= 1000000) || pk.rawHeight > 5000)
        return true;
      else
        return false;
    }

    /// <summary>
    /// Mean of the 15 samples starting at sIndex, with integer division.
    /// </summary>
    private int GetEndPoint(int sIndex)
    {
      int sum = 0;
      for (int p = 0; p < 15; p++)
        sum += tData[sIndex + p];

      return sum / 15;
    }

    /// <summary>
    /// Estimates baseline noise by drawing a line between the means of samples 0–14 and 75–89, then
    /// taking the root of the summed squared deviations of samples 15–74 from that line over 59.
    /// Integer truncation applies throughout, and the result is never below 1.
    /// </summary>
    private int GetStandardDev()
    {
      int dev = 0;
      if (tData != null && tData.Length > 60)
      {
        int ep1 = GetEndPoint(0);
        int ep2 = GetEndPoint(75);

        int s = (ep2 - ep1) / 60;

        long sum = 0;

        for (int i = 0; i < 60; i++)
        {
          int v = s*i + ep1;

          int c = tData[i + 15] - v;

          sum += c * c;
        }

        sum /= 59;
        double devd = Math.Sqrt(sum);
        dev = (int) devd;
      }

      return dev < 1 ? 1 : dev;
    }

    /// <summary>
    /// 1-2-1 weighted average of a sample and its neighbours, e.g. 10, 20, 30 gives 20.
    /// </summary>
    private int GetPoint(int sIndex)
    {
      return (this[sIndex - 1] + (this[sIndex] * 2) + this[sIndex + 1]) / 4;
    }

    /// <summary>
    /// Scans the trace once, applying timed events as their ticks are reached and running a
    /// four-state edge detector on the difference between samples slopeHead/2 ahead and behind.
    /// State 0 waits for a rise above rV, 1 for the rise to end, 2 for a fall below −rV (a new rise
    /// abandons the peak), and 3 for the fall to end, when the peak is stored if wider than
    /// autoGainLength.
    /// </summary>
    private void procSamplesToPeaks(ITimedEventTable events)
    {
      bool isWindowInvert = false;
      bool isGainInvert = false;
      bool c;
      int eventIndex = 0;
      int v, rV;
      byte state = 0;
      // Default minimum peak width until a gain event sets another.
      byte autoGainCode = AnalysisTools.GetGainCode(50);
      int autoGainLength = AnalysisTools.GetGainLength(autoGainCode);
      int diff;
      int slopeHead = 7;

      tmpPeaks.Clear();
      TmpPeak tmpPeak = new TmpPeak();

      // Fixed slope threshold shared by all four states.
      rV = 1000;

      {
        // Start index comes from the initial slopeHead of 7, giving 15; later slope events do not
        // move it.
        for (int i = slopeHead*2+1; i < sData.Length; i++)
        {
          // Only one event is consumed per sample, so events sharing a tick apply on consecutive
          // samples; events for other channels are still stepped past.
          if (eventIndex < events.Events.Count)
          {
            ITimedEvent evt = events.Events[eventIndex];
            if (i >= evt.Ticks)
            {
              if (evt.SensorIndex == tData.ChannelIndex)
              {
                switch (evt.Code)
                {
                  case (int) TimedEventCodes.Start_Peak_Over:
                    isWindowInvert = false;
                    state = 0;
                    break;
                  case (int) TimedEventCodes.Start_Peak_Under:
                    isWindowInvert = true;
                    break;
                  case (int) TimedEventCodes.Invert_Over:
                    isGainInvert = true;
                    state = 0;
                    break;
                  case (int) TimedEventCodes.Invert_Under:
                    isGainInvert = false;
                    state = 0;
                    break;
                  case (int) TimedEventCodes.Slope_7:
                    slopeHead = 7;
                    break;
                  case (int) TimedEventCodes.Slope_15:
                    slopeHead = 11;
                    break;
                  case (int) TimedEventCodes.Slope_31:
                    slopeHead = 15;
                    break;
                  case (int) TimedEventCodes.Slope_60:
                    slopeHead = 23;
                    break;
                  case (int) TimedEventCodes.Slope_90:
                    slopeHead = 31;
                    break;

                  default:
                    if (AnalysisTools.IsGainCode(evt.Code))
                    {
                      autoGainCode = AnalysisTools.GetGainCode(evt.Code);
                      autoGainLength = AnalysisTools.GetGainLength(autoGainCode);
                    }
                    break;
                }
              }
              eventIndex++;
            }
          }

          v = this[i];
          // With slopeHead 7 the half-width is 3, so diff spans samples i−3 to i+3.
          int vHyp0 = this[i + slopeHead / 2];
          int vHyp1 = this[i - slopeHead / 2];

          diff = vHyp0 - vHyp1;
          results1[i] = diff;

          // An under-window closes any peak already on its falling edge and suspends detection
          // until Start_Peak_Over.
          if (isWindowInvert == true)
          {
            if (state > 2)
            {
              tmpPeak.area += GetAreaFrac(i);
              tmpPeak.stopTm = i;
              tmpPeak.stopVl = v;

              prepForStorage(tmpPeak, isGainInvert);

              if (isValidForStorage(tmpPeak))
                tmpPeaks.Add(tmpPeak);
              tmpPeak = new TmpPeak();
            }
            state = 0;
            continue;
          }

          // Negating diff lets the same state machine detect dips when gain is inverted.
          if (isGainInvert == true)
            diff *= -1;

          c = false;
          // While a peak is open, area accumulates every sample and the apex tracks the maximum,
          // or the minimum when inverted.
          if (state > 0)
          {
            tmpPeak.area += GetAreaFrac(i);
            if (isGainInvert == false)
            {
              if (tmpPeak.rawHeight < v)
                c = true;
            }
            else
            {
              if (tmpPeak.rawHeight > v)
                c = true;
            }

            if (c)
            {
              tmpPeak.rawHeight = v;
              tmpPeak.maxTm = i;
            }
          }

          c = false;

          switch (state)
          {
            case 0:
              if (diff > rV)
              {
                // Opening a peak overwrites the earlier fields, so a peak abandoned in state 2
                // leaves nothing behind.
                tmpPeak.startTm = tmpPeak.maxTm = i;
                tmpPeak.rawHeight = tmpPeak.startVl = v;
                tmpPeak.area = tmpPeak.startVl;
                state++;
              }
              break;
            case 1:
              if (diff < rV)
                state++;
              break;
            case 2:
              if (diff > rV)
                state = 0;
              else if (diff < -rV)
                state++;
              break;
            case 3:
              if (diff > -rV)
              {
                // Peaks no wider than autoGainLength samples are discarded and detection restarts.
                if ((i - tmpPeak.startTm) > autoGainLength)
                {
                  tmpPeak.stopTm = i;
                  tmpPeak.stopVl = v;
                  prepForStorage(tmpPeak, isGainInvert);

                  if (isValidForStorage(tmpPeak))
                    tmpPeaks.Add(tmpPeak);
                  tmpPeak = new TmpPeak();
                }
                state = 0;
              }
              break;
            default:
              state = 0;
              break;
          }
        }
      }
    }

  }
}
