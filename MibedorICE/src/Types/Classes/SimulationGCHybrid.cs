/*
 * Finds peaks in a sampled detector trace and turns them into component results for a calibration
 * table, and can also update that table's response factors and retention times from a finished
 * report. procSamplesToPeaks runs a slope state machine over the samples and fills tmpPeaks.
 * procPeaksViaCalTable then takes peaks out of that list, either by summing every peak inside an
 * external start/stop bracket or by picking the nearest one within each component's retention
 * window, and writes one result per matched component. Any peaks left over are written as captured
 * items with no value. createResults does nothing unless populateExecutionTables has already put
 * both a calibration table and an event table on the report.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Types.Classes
{
    // This object is used to emulate input data and provide
    // simulated analysis functionality on-demand for a user.
    internal class SimulationGCHybrid :ATraceSimulator
    {
        /// <summary>
        /// Working record for one detected peak: the time fields are sample indices, the value
        /// fields are raw sample values, and area is a running sum of sample values across the
        /// peak.
        /// </summary>
        private class TmpPeak
        {
            public int startTm;
            public int startVl;
            public int maxTm;
            public int rawHeight;
            public int stopTm;
            public int stopVl;
            public long area;
            /// <summary>
            /// Appends one tab-separated row; the integer start and stop times are given the F2
            /// format, so they come out with two decimal places.
            /// </summary>
            public void ToCSV(StringBuilder sb)
            {
                sb.AppendFormat("{0:F2}\t{1}\t{2}\t{3}\t{4:F2}\t{5}\t{6}",
                    startTm, startVl, maxTm, rawHeight, stopTm, stopVl, area);
            }
            public override string ToString()
            {
                return String.Format("Peak @ {0}", maxTm);
            }
        }
        /// <summary>
        /// Reused on every run: procSamplesToPeaks clears it and returns this same instance, and
        /// procPeaksViaCalTable removes peaks from it as they are consumed.
        /// </summary>
        List<TmpPeak> tmpPeaks = new List<TmpPeak>();
        private const int MAX_PEAKS = 20;

        // Update calibration table from results
        public override void UpdateCalibrationTable(AnalysisReportGroup rpt, IDeviceApplication iApp)
        {
            // A null report, null results or an empty result array leaves the calibration table
            // untouched.
            if (rpt != null && rpt.Results != null && rpt.Results.Array.Count > 0)
            {
                // Working copy of the result items, so that a matched peak can be removed and no
                // other component can claim it.
                List<IAnalysisResultItemTCD> peakList = new List<IAnalysisResultItemTCD>();
                for (int i = 0; i < rpt.Results.Array.Count; i++)
                    peakList.Add(rpt.Results.Array[i] as IAnalysisResultItemTCD);

                // Any exception is posted and the pending device updates are cancelled, so a
                // partial calibration is not committed.
                try
                {
                    IHybridMoleComponentCalTables cals = iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                    if (cals != null)
                    {
                        // The table is chosen by the CalibrationTableID stored in the report's
                        // results.
                        IHybridMoleComponentCalTable cal = cals.GetTable((int)rpt.Results.CalibrationTableID);
                        if (cal != null)
                        {
                            List<string> msgs = new List<string>();
                            // Paired with EndUpdate after the loop, or with CancelUpdates in the
                            // catch block.
                            iApp.BeginUpdate();
                            for (int i = 0; i < cal.Length; i++)
                            {
                                IMoleComponentCalItemTCD moleCalRec = cal[i] as IMoleComponentCalItemTCD;
                                if (moleCalRec != null)
                                {
                                    // A component is skipped, with a message, if its retention
                                    // time is zero, if it is at or past the analysis length, or if
                                    // its current factor is zero; these checks run in that order.
                                    if (moleCalRec.RetentionTicks == 0)
                                        msgs.Add(String.Format("Ignoring calibration of component {0} - Retention Time set to 0", i));
                                    else if (moleCalRec.RetentionTicks >= cal.AnalysisTicks)
                                        msgs.Add(String.Format("Ignoring calibration of component {0} - Retention > analysis time", i));
                                    else if (moleCalRec.Factor == 0.0f)
                                        msgs.Add(String.Format("Ignoring calibration of component {0} - Current RF == 0, must be > 0 to update", i));
                                    else
                                    {
                                        bool handled = false;
                                        // Retention window is RT plus or minus the deviation, and
                                        // the lower bound is clamped at 0 so the unsigned result
                                        // cannot wrap; RT 100 with deviation 10 gives 90..110, and
                                        // RT 5 with deviation 10 gives 0..15.
                                        ushort minRT = (ushort)(moleCalRec.RetentionTicks >= moleCalRec.RetentionTicksDeviation ?
                                                        moleCalRec.RetentionTicks - moleCalRec.RetentionTicksDeviation : 0);
                                        ushort maxRT = (ushort)(moleCalRec.RetentionTicks + moleCalRec.RetentionTicksDeviation);
                                        // The first peak in list order that lies inside the window
                                        // is taken, not the nearest one.
                                        for (int j = 0; j < peakList.Count; j++)
                                        {
                                            IAnalysisResultItemTCD resRec = peakList[j];
                                            if (resRec.MaxTm >= minRT && resRec.MaxTm <= maxRT)
                                            {
                                                long value = 0;
                                                // Only Area and Height supply a raw value here; any
                                                // other method leaves it at 0, which is then
                                                // reported as an invalid raw value. The new factor
                                                // is raw value divided by span, so an area of 50000
                                                // with span 10 gives 5000. The retention time update
                                                // is decided separately from the factor update.
                                                switch (moleCalRec.AnalysisMethod)
                                                {
                                                    case edbAnalyticalMethod.Area:
                                                        value = resRec.RawArea;
                                                        break;
                                                    case edbAnalyticalMethod.Height:
                                                        value = resRec.RawHeight;
                                                        break;
                                                }

                                                // Check RF Fixed attribute
                                                if (moleCalRec.ResponseFactorFixed)
                                                    msgs.Add(String.Format("Ignoring RF update on component {0} - RF Fixed option is set", i));
                                                else if (value == 0)
                                                    msgs.Add(String.Format("Ignoring RF update on component {0} - Raw value is invalid", i));
                                                else
                                                    moleCalRec.Factor = ((float)value / (float)moleCalRec.Span);

                                                // Update the RT
                                                if (moleCalRec.RetentionTimeUpdateMethod != RetentionTimeUpdateMethod.OnCalibration)
                                                    msgs.Add(String.Format("Ignoring RT update on component {0} - RT is set on analysis only", i));
                                                else
                                                    moleCalRec.RetentionTicks = resRec.MaxTm;

                                                // The matched peak is removed so that later
                                                // components cannot reuse it, and the search stops
                                                // for this component.
                                                handled = true;
                                                peakList.RemoveAt(j);
                                                break;
                                            }
                                        }

                                        // Raised when no remaining peak fell inside this
                                        // component's retention window.
                                        if (!handled)
                                            msgs.Add(String.Format("Ignoring calibration of component {0} - Raw component data not found", i));
                                    }
                                }
                            }

                            // Commits the changes and passes the calibration table as the updated
                            // object.
                            iApp.EndUpdate(cal as IDeviceObject);
                            if (msgs.Count > 0)
                            {
                                // All messages are joined with newlines, and the last one has no
                                // trailing newline, so everything appears in a single information
                                // dialog.
                                StringBuilder tmp = new StringBuilder();
                                for (int i = 0; i < msgs.Count - 1; i++)
                                    tmp.AppendFormat("{0}\n", msgs[i]);
                                tmp.Append(msgs[msgs.Count-1]);
                                MessageBox.Show(tmp.ToString(), "Calibration Info.",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
                catch (Exception rex)
                {
                    Program.PostException(rex, true);
                    iApp.CancelUpdates();
                }
            }
        }

        // Populate calibration and event tables for the analysis
        protected override ITimedEventTable populateExecutionTables()
        {
            // The results' CalibrationTableID is used as an index into the analyses array, while
            // the calibration table itself is looked up by the TCD sensor class.
            int idx = rpt.Results.CalibrationTableID;
            IHybridAnalyses analyses = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
            IHybridAnalysis analysis = analyses.Array[idx];
            if (analysis != null)
            {
                IHybridMoleComponentCalTables tables = iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                rpt.CalibrationTable = tables.GetTable(edbSensorClass.TCD);
                ITimedEventTables events = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
                // The event table comes from the selected analysis; if that analysis is null,
                // whatever event table the report already holds is returned.
                rpt.TimedEventTable = events.Array[analysis.EventTableIndex];
            }
            return rpt.TimedEventTable;
        }

        /// <summary>
        /// results2 is sized to match the sample data because procSamplesToPeaks writes the slope
        /// value for each sample index into it.
        /// </summary>
        protected override void createResults()
        {
            if (rpt.CalibrationTable != null && rpt.TimedEventTable != null)
            {
                results2 = new float[sData.Length];
                results3 = new float[sData.Length];
                List<TmpPeak> peaks = procSamplesToPeaks(rpt.TimedEventTable);
                procPeaksViaCalTable(rpt, peaks);
            }
        }
        /// <summary>
        /// Auto-scaling is requested for every results index.
        /// </summary>
        protected override bool autoScale(int resultsIndex) { return true; }

        // Locate the start/stop bracket that holds the RT and return its midpoint
        private int sumBracketTm(TDeviceArray<ITimedEvent> events, int rt, out int startTm, out int endTm)
        {
            // Pairs each ExternalStart with the next ExternalStop. Further starts seen while
            // waiting for a stop are ignored, and a pair whose stop is not after its start is not
            // tested against rt.
            bool waiting;
            endTm = startTm = -1;
            waiting = false;
            for (int i = 0; i < events.Count; i++)
            {
                ITimedEvent cur = events[i];
                if (!waiting)
                {
                    if (cur.Code == (int)edbEventID.ExternalStart)
                    {
                        waiting = true;
                        startTm = cur.Ticks;
                    }
                }
                else
                {
                    if (cur.Code == (int)edbEventID.ExternalStop)
                    {
                        waiting = false;
                        endTm = cur.Ticks;
                        if (endTm > startTm)
                        {
                            // The retention time must lie strictly inside the bracket; with start
                            // 200 and stop 300, an rt of 250 returns the midpoint 250, while an rt
                            // of 300 moves on to the next bracket.
                            if (startTm < rt && rt < endTm)
                                return startTm + (endTm - startTm) / 2;
                            endTm = startTm = -1;
                        }
                    }
                }
            }
            // No bracket holds rt; the out values may still hold a partial pair, so callers only
            // read them when the return value is positive.
            return -1;
        }
        // Get the peak raw value based on method
        private long getPeakRawValue(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
        {
            // Area and FixedArea use the summed area; every other method uses the height.
            if (calRecord.AnalysisMethod == edbAnalyticalMethod.Area ||
                calRecord.AnalysisMethod == edbAnalyticalMethod.FixedArea)
                return pk.area;
            else
                return pk.rawHeight;
        }
        // Get slope area of peak
        private long doSlopeArea(TmpPeak pk)
        {
            // Removes half the difference between the endpoint values times the width, and clamps
            // the result at 0. For startVl 100, stopVl 300 and a width of 10 samples, this
            // subtracts 100*10=1000; peaks two samples wide or narrower are left unchanged.
            long area = pk.area;
            int width = pk.stopTm - pk.startTm + 1;
            if (width > 2)
            {
                long min = pk.startVl < pk.stopVl ? pk.startVl : pk.stopVl;
                long max = pk.startVl > pk.stopVl ? pk.startVl : pk.stopVl;
                long rec = ((max - min) / 2) * width;
                area -= rec;
            }
            return area < 0 ? 0 : area;
        }
        // Get slope height of peak
        private int doSlopeHeight(TmpPeak pk)
        {
            int height = pk.rawHeight;
            // The baseline slope uses integer division, so it is truncated toward zero; startVl
            // 100, stopVl 300 across ticks 10..20 gives a slope of 20 per tick.
            int slope = (int)(pk.stopVl - pk.startVl) / (int)(pk.stopTm - pk.startTm);
            // Baseline value at the apex; with the figures above and maxTm 15, this is
            // 20*5+100=200, so a rawHeight of 500 becomes 500+100-200=400.
            int tmp = ((slope * (pk.maxTm - pk.startTm)) + pk.startVl);
            int min = Math.Min(pk.stopVl, pk.startVl);

            height += min;
            height -= tmp;

            return height < 0 ? 0 : height;
        }
        /// <summary>
        /// With Slope baseline removal, the peak's height and area are overwritten in place before
        /// the raw value is chosen; a null peak yields 0.
        /// </summary>
        private long procPeakRawData(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
        {
            if (pk != null)
            {
                if (calRecord.BaselineRemovalMethod == edbBaselineMethod.Slope)
                {
                    pk.rawHeight = doSlopeHeight(pk);
                    pk.area = doSlopeArea(pk);
                }
                return getPeakRawValue(calRecord, pk);
            }
            else return 0;
        }
        // Get the peak volume for testing calibration
        private float testPeakRawData(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
        {
            // Returns 0 unless the peak and record exist and both span and factor are nonzero. It
            // always applies the slope correction without storing it on the peak, then divides by
            // the factor.
            float ret = 0;
            if (pk != null && calRecord != null && calRecord.Span != 0.0f && calRecord.Factor != 0.0f)
            {
                long value;
                if (calRecord.AnalysisMethod == edbAnalyticalMethod.Height ||
                    calRecord.AnalysisMethod == edbAnalyticalMethod.FixedHeight)
                    value = doSlopeHeight(pk);
                else
                    value = doSlopeArea(pk);
                ret = ((float)value / calRecord.Factor);
            }
            return ret;
        }

        // Execute a summation for hybrid analyses
        private TmpPeak procSummation(IMoleComponentCalItemTCD calRec, List<TmpPeak> array,
            uint start, uint stop)
        {
            // Builds one merged peak from all peaks whose apex lies strictly inside the bracket;
            // the apex is placed at the bracket midpoint, so 200..300 gives 250.
            TmpPeak ret = new TmpPeak();
            ret.startVl = int.MaxValue;
            ret.stopVl = int.MaxValue;
            ret.maxTm = (ushort)(start + ((stop - start) / 2));
            ret.area = 0;
            uint w = 0;
            bool found = false;

            for (int p = 0; p < array.Count; p++)
            {
                if (start < array[p].maxTm && array[p].maxTm < stop)
                {
                    // We need to identify the lowest value from
                    // array peaks and use the low value from start/end
                    // for area removal
                    TmpPeak pk = array[p];
                    // Each member peak is removed from the caller's list, and the index is stepped
                    // back so the element that shifts into this slot is still examined.
                    array.RemoveAt(p);
                    p--;
                    found = true;

                    // Update ret variables
                    if (pk.startVl < ret.startVl)
                        ret.startVl = pk.startVl;
                    if (pk.stopVl < ret.stopVl)
                        ret.stopVl = pk.stopVl;

                    // Baseline processing is applied to each member in place before its area and
                    // height are added to the totals.
                    procPeakRawData(calRec, pk);
                    ret.area += pk.area;
                    ret.rawHeight += pk.rawHeight;
                    // Widths are summed as stop minus start, without the +1 used for widths
                    // elsewhere.
                    w += (ushort)(pk.stopTm - pk.startTm);
                }
            }

            if (!found)
                return null;

            // Half of the combined width, less one, on each side of the centre. For member widths
            // 10 and 20 this gives w=(30-1)/2=14. With no members, no summed peak is returned.
            w = (w - 1)/2;

            // The merged peak is symmetric about the midpoint; an apex of 250 with w 14 spans
            // 236..264.
            ret.startTm = (ushort)(ret.maxTm - w);
            ret.stopTm = (ushort)(ret.maxTm + w);
            return ret;
        }
        // Get item with lowest variance from specified RT window
        private TmpPeak _locateCalTableMatch(IMoleComponentCalItemTCD calRecord, List<TmpPeak> array)
        {
            // Picks the peak whose apex is nearest the component's RT within the deviation,
            // keeping the earlier one on a tie, and removes it from the list; rt 100 with
            // deviation 5 and apexes at 97 and 104 picks 97.
            int idx = -1;
            int lastVariance = 0;

            int window = calRecord.RetentionTicksDeviation;
            int rt = calRecord.RetentionTicks;
            for (int j = 0; j < array.Count; j++)
            {
                int variance = Math.Abs(rt - array[j].maxTm);
                if (variance <= window)
                {
                    bool doIt = false;
                    if (idx == -1)
                        doIt = true;
                    else if (variance < lastVariance)
                        doIt = true;
                    if (doIt)
                    {
                        idx = j;
                        lastVariance = variance;
                    }
                }
            }

            TmpPeak ret = idx < 0 ? null : array[idx];
            if (idx >= 0)
                array.RemoveAt(idx);
            return ret;
        }
        // Set IAnalysisResultItem 
        private static void _transfer(IAnalysisResultItemTCD item, TmpPeak pk, double value)
        {
            // The tick fields are narrowed to ushort as they are copied.
            item.StartTm = (ushort)pk.startTm;
            item.StartVl = pk.startVl;
            item.MaxTm = (ushort)pk.maxTm;
            item.RawHeight = pk.rawHeight;
            item.StopTm = (ushort)pk.stopTm;
            item.StopVl = pk.stopVl;
            item.RawArea = pk.area;
            item.ComponentValue = (float)value;
        }
        
        /// <summary>
        /// Walks the calibration records in table order, so earlier components get first claim on
        /// the peaks; the BeginUpdate here is closed by CancelUpdates at the end of the method.
        /// </summary>
        private void procPeaksViaCalTable(AnalysisReportGroup rpt, List<TmpPeak> array)
        {
            IHybridMoleComponentCalTable calTable = rpt.CalibrationTable as IHybridMoleComponentCalTable;
            IPACAnalysisResult results = rpt.Results as IPACAnalysisResult;
            rpt.IApp.BeginUpdate();

            int startIdx, stopIdx, evIdx;
            double val;
            for (int i = 0; i < calTable.Array.Length; i++)
            {
                IMoleComponentCalItemTCD moleCalRecord = calTable.Array[i] as IMoleComponentCalItemTCD;

                val = 0;
                TmpPeak pk = null;

                // Only records with a retention time strictly between 0 and the run's total ticks
                // are matched.
                if (moleCalRecord != null &&
                    moleCalRecord.RetentionTicks > 0 &&
                    moleCalRecord.RetentionTicks < rpt.Results.TotalTicks.Value)
                {
                    evIdx = sumBracketTm(rpt.TimedEventTable.Array, moleCalRecord.RetentionTicks, out startIdx, out stopIdx);
                    // If the RT falls inside an external start/stop bracket, the bracket's peaks
                    // are summed; otherwise a single nearest peak is used.
                    if (evIdx > 0)
                    {
                        pk = procSummation(moleCalRecord, array, (uint)startIdx, (uint)stopIdx);
                        // Summed peaks use the area for the Area and FixedArea methods, as single
                        // peaks do; every other method uses the height.
                        if (pk != null)
                            val = getPeakRawValue(moleCalRecord, pk);
                    }
                    else
                    {
                        pk = _locateCalTableMatch(moleCalRecord, array);
                        val = procPeakRawData(moleCalRecord, pk);
                    }
                }

                if (pk != null)
                {
                    if (moleCalRecord.Factor != 0.0f)
                    {
                        // Component value is raw value divided by factor, plus the B offset; raw
                        // 5000 with factor 50 and B 0.5 gives 100.5.
                        val = val / (double)moleCalRecord.Factor;
                        val  += moleCalRecord.B;
                        // A positive cutoff zeroes the value when the matched peak's height is
                        // below it.
                        if (moleCalRecord.Cutoff > 0)
                            if (pk.rawHeight < moleCalRecord.Cutoff)
                                val = 0.0f;
                    }
                    else
                        val = 0.0f;

                    // One result item is created per matched component, carrying that component's
                    // pivot and marked Processed.
                    IAnalysisResultItemTCD resultsRecord = results.CreateCompatible(edbSensorClass.TCD, tData.Ordinal, moleCalRecord) as IAnalysisResultItemTCD;
                    resultsRecord.PivotID = moleCalRecord.PivotID;
                    _transfer(resultsRecord, pk, val);
                    resultsRecord.State = edbItemsStateTCD.Processed;
                }

                // Matching stops once no peaks remain or the result array has reached its
                // capacity.
                if (array.Count < 1 || results.Array.Count >= results.Array.Length)
                {
                    break;
                }
            }

            // Handle any remaining array items    
            while (array.Count > 0 &&
                   rpt.Results.Array.Count < rpt.Results.Array.Length)
            {
                // Unmatched peaks are stored in list order with a value of 0 and Captured state
                // until the results are full.
                IAnalysisResultItemTCD resultsRecord = results.CreateCompatible(edbSensorClass.TCD, tData.Ordinal, null) as IAnalysisResultItemTCD;
                _transfer(resultsRecord, array[0], 0.0f);
                resultsRecord.State = edbItemsStateTCD.Captured;
                array.RemoveAt(0);
            }
            rpt.IApp.CancelUpdates();
        }
        /// <summary>
        /// Area contribution of one sample: its value plus half the absolute step from the previous
        /// sample, so 100 followed by 110 contributes 115.
        /// </summary>
        private int GetAreaFrac(int index)
        {
            int c = this[index];
            int p = this[index-1];
            int d = Math.Abs(c - p);

            return c + (d >> 1);
        }
        /// <summary>
        /// Removes a flat baseline taken from the endpoints. For an upright peak the lower endpoint
        /// is subtracted from the height and min*width from the area: endpoints 100 and 120 over
        /// ticks 10..19 subtract 100 from the height and 1000 from the area. For an inverted peak,
        /// height and area are measured down from the higher endpoint instead.
        /// </summary>
        private void prepForStorage(TmpPeak pk, bool invert)
        {
            long w = pk.stopTm - pk.startTm + 1;
            long rec;
            if (!invert)
            {
                int min = Math.Min(pk.startVl, pk.stopVl);
                pk.rawHeight -= min;
                rec = min * w;
                pk.area -= rec;
            }
            else
            {
                int max = Math.Max(pk.startVl, pk.stopVl);
                pk.rawHeight = max - pk.rawHeight;
                rec = max * w;
                pk.area = rec - pk.area;
            }
        }
        // Validate TcdPeak to screen out noise
        private bool isValidForStorage(TmpPeak pk)
        {
            // A peak is kept if its height exceeds 1000 and its area exceeds 1000000, or if its
            // height alone exceeds 5000.
            if ((pk.rawHeight > 1000 && pk.area > 1000000) || pk.rawHeight > 5000)
                return true;
            return false;
        }
        // get the end point by averaging 15 samples from the index
        private int GetEndPoint(int sIndex)
        {
            // Integer mean of the 15 samples starting at sIndex.
            int t = 0;
            for (int i = 0; i < 15; i++)
                t += this.tData[sIndex + i];
            return t / 15;
        }
        // calculate standard deviation
        private int GetStandardDev()
        {
            // Fits a straight line from the mean of samples 0..14 to the mean of samples 75..89,
            // then takes the root of the summed squared deviations of samples 15..74 from that
            // line, divided by 59; the result is never below 1.
            int ret = 0;
            if (tData != null && tData.Length > 60)
            {
                int s1 = GetEndPoint(0);
                int s2 = GetEndPoint(60 + 15);
                int rise = (s2 - s1) / 60;

                long avg = 0;
                for (int i = 0; i < 60; i++)
                {
                    int tmp = (rise * i) + s1;
                    int d = this.tData[i + 15] - tmp;
                    avg += (d * d);
                }
                avg /= 59;

                double val = Math.Sqrt(avg);
                ret = (int)val;
            }
            return ret < 1 ? 1 : ret;
        }
        /// <summary>
        /// Calc smoothed point
        /// </summary>
        /// <param name="sIndex">sample data index</param>
        /// <returns>smoothed point</returns>		
        private int GetPoint(int sIndex)
        {
            // 1-2-1 weighted smoothing; neighbours 10, 20, 30 give (10+40+30)/4=20.
            int x = this[sIndex - 1];
            x += (this[sIndex] * 2);
            x += this[sIndex + 1];
            return x / 4;
        }
        /// <summary>
        /// Peak detection states: 0 idle, 1 rising, 2 past the rise and waiting for the fall, 3
        /// falling until the slope climbs back above the negative threshold.
        /// </summary>
        private List<TmpPeak> procSamplesToPeaks(ITimedEventTable events)
        {
            bool drift = false;
            bool inv = false;
            int subIndex = 0;

            int state = 0;
            // gainLength is the minimum number of samples from peak start to stop that a peak
            // needs before it can be stored.
            byte gainCode = AnalysisTools.GetGainCode(50);
            int gainLength = AnalysisTools.GetGainLength(gainCode);
            float result2;
            int preRun = 7;

            tmpPeaks.Clear();
            TmpPeak curPeak = new TmpPeak();

            // The noise level serves as the slope threshold for starting and ending peaks.
            int minDev = GetStandardDev();
            // Scanning starts at 15 to match the noise window. At most one event is applied per
            // sample, in table order, once the sample index reaches its Ticks, so two events on
            // the same tick take effect on consecutive samples.
            for (int i = 15; i < sData.Length; i++)
            {
                if (subIndex < events.Array.Count)
                {
                    ITimedEvent ev = events.Array[subIndex];
                    if (i >= ev.Ticks)
                    {
                        switch (ev.Code)
                        {
                            case (int)edbEventID.ZeroOff:
                                drift = false;
                                state = 0;
                                break;
                            case (int)edbEventID.ZeroOn:
                                drift = true;
                                break;
                            case (int)edbEventID.ForwardFlow:
                                inv = true;
                                state = 0;
                                break;
                            case (int)edbEventID.ReverseFlow:
                                inv = false;
                                state = 0;
                                break;
                            // Codes 97 to 101 widen the slope window to 7, 11, 15, 23 or 31
                            // samples; half of that, by integer division, is used on each side.
                            case 97:
                                preRun = 7;
                                break;
                            case 98:
                                preRun = 11;
                                break;
                            case 99:
                                preRun = 15;
                                break;
                            case 100:
                                preRun = 23;
                                break;
                            case 101:
                                preRun = 31;
                                break;
                            default:
                                if (AnalysisTools.IsGainCode(ev.Code))
                                {
                                    gainCode = AnalysisTools.GetGainCode(ev.Code);
                                    gainLength = AnalysisTools.GetGainLength(gainCode);
                                }
                                break;
                        }
                        subIndex++;
                    }
                }

                int rawVl = this[i];
                bool test = false;

                // Slope is the smoothed value ahead minus the smoothed value behind; with preRun 7
                // at i=100, this is GetPoint(103)-GetPoint(97).
                result2 = GetPoint(i + (preRun / 2)) - GetPoint(i - (preRun / 2));
                results2[i] = result2;

                // While zeroing is on, an open peak is stored as it stands, without baseline
                // removal or the validity check, and detection stays idle.
                if (drift)
                {
                    if (state > 0)
                    {
                        tmpPeaks.Add(curPeak);
                        curPeak = new TmpPeak();
                    }
                    state = 0;
                }
                else
                {
                    // Flipping the sign lets the same state machine detect peaks that go downward.
                    if (inv)
                        result2 *= (float)-1.0d;

                    test = false;
                    if (state > 0)
                    {
                        // Inside a peak the area accumulates, and the apex follows the highest
                        // sample, or the lowest one when inverted.
                        curPeak.area += GetAreaFrac(i);
                        if (!inv)
                        {
                            if (curPeak.rawHeight < rawVl)
                                test = true;
                        }
                        else
                        {
                            if (curPeak.rawHeight > rawVl)
                                test = true;
                        }
                        if (test)
                        {
                            curPeak.rawHeight = rawVl;
                            curPeak.maxTm = i;
                        }
                    }

                    test = false;
                    switch (state)
                    {
                        case 0:
                            if (result2 > minDev)
                            {
                                // A new peak starts at this sample, and its area is seeded with
                                // the start value.
                                curPeak.startTm =
                                    curPeak.maxTm = i;
                                curPeak.startVl =
                                    curPeak.rawHeight = rawVl;
                                curPeak.area = curPeak.startVl;
                                state++;
                            }
                            break;
                        case 1:
                            if (result2 < minDev)
                                state++;
                            break;
                        case 2:
                            if (result2 > minDev)
                                state = 0;
                            else if (result2 < -minDev)
                                state++;
                            break;
                        case 3:
                            if (result2 > -minDev)
                            {
                                // Peaks shorter than gainLength are dropped, and curPeak is reused
                                // and overwritten at the next start.
                                if (i - curPeak.startTm > gainLength)
                                {
                                    curPeak.stopTm = i;
                                    curPeak.stopVl = rawVl;
                                    // Baseline removal runs before validation, so the thresholds
                                    // apply to heights and areas net of the baseline.
                                    prepForStorage(curPeak, inv);
                                    if (isValidForStorage(curPeak))
                                        tmpPeaks.Add(curPeak);
                                    curPeak = new TmpPeak();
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
            // The shared tmpPeaks list is returned, and the caller consumes it in place.
            return tmpPeaks;
        }
    }
}
