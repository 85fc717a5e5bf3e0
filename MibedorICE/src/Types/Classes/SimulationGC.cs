/*
 * Simulates a gas chromatograph's integrator over a sampled detector trace and turns the detected
 * peaks into component results. populateExecutionTables loads the calibration and timed-event
 * tables into the report. createResults then runs procSamplesToPeaks, which filters the samples,
 * derives a noise threshold and drives a per-sample state machine that collects peaks into the
 * shared tmpPeaks list. procPeaksViaCalTable consumes that list: each calibration record gets
 * either the peaks inside a bracket event pair or its nearest peak by retention time, raw area or
 * height is converted through the record's factor, and leftover peaks are appended as Captured
 * items. UpdateCalibrationTable works the other way, deriving response factors and retention times
 * from an existing report's results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types.CustomDataTypes;
using System.Windows.Forms;

namespace Mibedor.ICE.Types.Classes
{
    /// <summary>
    /// A algorithm for peak integration to simulate gc's instruments results
    /// </summary>
    internal class SimulationGC : ATraceSimulator
    {
        #region private constructs
        private const int MAX_PEAKS = 20;
        private const int d2GainLen = 7;
        private const int noiseCount = 60;
        /// <summary>
        /// Scratch buffer filled by GetRatioArea(int), holding the seven samples read around the
        /// requested index, newest first.
        /// </summary>
        private int[] rSamp = new int[d2GainLen];
        /// <summary>
        /// Peaks found by procSamplesToPeaks; it is cleared at the start of each detection pass,
        /// returned as is, and emptied item by item while results are assigned.
        /// </summary>
        private List<TmpPeak> tmpPeaks = new List<TmpPeak>();
        private const int PolySz = 7;
        private const int CoeffSz = PolySz + 1;
        private const int CoeffRowNum = CoeffSz;
        private const int CoeffColNum = 9;
        /// <summary>
        /// CoeffLoopNum is 15 (CoeffSz 8 times 2, minus 1); it is both the filter window length
        /// passed to GetAreaOverLine during detection and the first sample index the detection loop
        /// visits.
        /// </summary>
        private const int CoeffLoopNum = CoeffSz * 2 - 1;
        private const int CoeffItemNum = CoeffLoopNum + CoeffSz;
        /// <summary>
        /// Holds 23 entries, 15 power sums followed by 8 dependent-weighted sums, filled by
        /// updateAccum; being static, it is shared by every SimulationGC instance.
        /// </summary>
        private static double[] accum = new double[CoeffItemNum];
        #endregion
        /// <summary>
        /// Working record for one detected peak, in sample indices and raw signal units; the Inf
        /// fields hold inflection points found by the detection state machine, and maxDeriv holds
        /// the largest filter output seen while the peak was open.
        /// </summary>
        private class TmpPeak
        {
            public int startTm;
            public int startVl;
            public int startInfTm;

            public int maxTm;
            public int rawHeight;
            public int maxInfTm;
            public int maxInfVl;
            public int maxDeriv;

            public int stopInfTm;
            public int stopTm;
            public int stopVl;
            public long area;

            /// <summary>
            /// Appends one tab-separated row of start, apex, stop and area values; the F2 formats
            /// are applied to integer fields.
            /// </summary>
            public void ToCSV(StringBuilder sb)
            {
                sb.AppendFormat("{0:F2}\t{1}\t{2}\t{3}\t{4:F2}\t{5}\t{6}", startTm, startVl, maxTm, rawHeight, stopTm, stopVl, area);
            }
            public override string ToString()
            {
                return string.Format("Peak @ {0}", maxTm);
            }
        }
        /// <summary>
        /// Recalibrates the report's calibration table from a finished analysis: each eligible
        /// component takes the first still-unused result whose apex falls within its retention
        /// window. Its response factor becomes the raw area or height divided by Span, and its
        /// retention time may move to that apex. Changes sit between BeginUpdate and EndUpdate, and
        /// skipped components are gathered as messages shown together in one dialog.
        /// </summary>
        public override void UpdateCalibrationTable(AnalysisReportGroup rpt, IDeviceApplication iApp)
        {
            if (rpt != null && rpt.Results != null && rpt.Results.Array.Count > 0)
            {
                // Working copy of the results, so matched entries can be removed without touching
                // the report's array.
                List<IAnalysisResultItemTCD> array = new List<IAnalysisResultItemTCD>();
                for (int i = 0; i < rpt.Results.Array.Count; i++)
                    array.Add(rpt.Results.Array[i] as IAnalysisResultItemTCD);

                try 
                {
                    IMoleComponentCalTables tbls = iApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
                    if (tbls != null)
                    {
                        IMoleComponentCalTable calTbl = tbls.Tables[rpt.Results.CalibrationTableID];
                        if (calTbl != null)
                        {
                            iApp.BeginUpdate();
                            List<string> msgs = new List<string>();
                            for (int i = 0; i < calTbl.Array.Count; i++)
                            {
                                IMoleComponentCalItemTCD calRecord = calTbl.Array[i] as IMoleComponentCalItemTCD;

                                // A component is skipped, with a message, when its retention is 0,
                                // at or past the analysis length, or its current factor is 0; only
                                // the remaining components search for a matching result.
                                if (calRecord.RetentionTicks == 0)
                                    msgs.Add(string.Format("Ignoring calibration of component {0} - Retention Time set to 0",i));
                                else
                                    if (calRecord.RetentionTicks >= calTbl.AnalysisTicks)
                                        msgs.Add(string.Format("Ignoring calibration of component {0} - Retention > analysis time", i));
                                    else
                                        if (calRecord.Factor == 0 )
                                            msgs.Add(string.Format("Ignoring calibration of component {0} - Current RF == 0, must be > 0 to update",i));
                                        else
                                        {
                                            bool found = false;
                                            // The window is retention plus or minus its deviation,
                                            // floored at 0 and cast to ushort: retention 500 with
                                            // deviation 20 gives 480 to 520, and retention 10 with
                                            // deviation 20 gives 0 to 30.
                                            int fromTm = calRecord.RetentionTicks >= calRecord.RetentionTicksDeviation ? (ushort)(calRecord.RetentionTicks - calRecord.RetentionTicksDeviation) : (ushort)0;
                                            int toTm = (ushort)(calRecord.RetentionTicks + calRecord.RetentionTicksDeviation);

                                            for (int ar = 0;ar < array.Count;ar++)
                                            {
                                                IAnalysisResultItemTCD update = array[ar] as IAnalysisResultItemTCD;

                                                if (update.MaxTm >= fromTm && update.MaxTm <= toTm)
                                                {
                                                    long calValue = 0;
                                                    // Only the Area and Height methods yield a raw value
                                                    // here; any other method leaves calValue at 0, which
                                                    // skips the factor update below but still allows the
                                                    // retention update.
                                                    switch (calRecord.AnalysisMethod)
                                                    {
                                                        case edbAnalyticalMethod.Area: calValue = update.RawArea; break;
                                                        case edbAnalyticalMethod.Height: calValue = update.RawHeight; break;
                                                        default: break;
                                                    }

                                                    // A fixed response factor is left alone; otherwise
                                                    // factor = raw value / Span, e.g. raw area 50000
                                                    // with Span 25 gives 2000.
                                                    if (calRecord.ResponseFactorFixed)
                                                        msgs.Add(string.Format("Ignoring RF update on component {0} - RF Fixed option is set", i));
                                                    else
                                                        if (calValue == 0)
                                                            msgs.Add(string.Format("Ignoring RF update on component {0} - Raw value is invalid", i));
                                                    else calRecord.Factor = (float)((double)calValue / calRecord.Span);

                                                    // Retention moves to the matched apex only for the
                                                    // OnCalibration method; other methods just add a
                                                    // message.
                                                    switch (calRecord.RetentionTimeUpdateMethod)
                                                    {
                                                        case edbRetentionUpdateMthd.OnCalibration:
                                                            calRecord.RetentionTicks = update.MaxTm;
                                                            break;
                                                        default:
                                                            msgs.Add(string.Format("Ignoring RT update on component {0} - RT is set on analysis only", i));
                                                            break;
                                                    };
                                                    found = true;
                                                    // Removing the match and breaking out stops one
                                                    // result from calibrating two components; the next
                                                    // component scans the shortened list from the start.
                                                    array.RemoveAt(ar);
                                                    break;
                                                }
                                            }
                                            if (!found)
                                                msgs.Add(string.Format("Ignoring calibration of component {0} - Raw component data not found", i));
                                        }
                            }
                            iApp.EndUpdate(calTbl);

                            if (msgs.Count > 0)
                            {
                                StringBuilder sb = new StringBuilder();
                                // Messages are joined by newlines, with none after the last one.
                                for (int i = 0;i < msgs.Count - 1;i++)
                                    sb.AppendFormat("{0}\n", msgs[i]);
                                sb.Append(msgs[msgs.Count - 1]);
                                MessageBox.Show(sb.ToString(), "Calibration Info.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    // Any failure reports the exception and calls CancelUpdates in place of the
                    // EndUpdate the try block would have reached.
                    Program.PostException(e,true);
                    iApp.CancelUpdates();
                }
            }
        }
        /// <summary>
        /// Loads the calibration table and the timed-event table named by the results' calibration
        /// table ID into the report; createResults relies on both being non-null.
        /// </summary>
        protected override ITimedEventTable populateExecutionTables()
        {
            rpt.CalibrationTable = _getCalTable(iApp,rpt.Results.CalibrationTableID);
            rpt.TimedEventTable = _getTimedEvents(iApp,rpt.Results.CalibrationTableID);
            return rpt.TimedEventTable;
        }
        /// <summary>
        /// Runs only when both tables are loaded: it sizes the two diagnostic traces to the sample
        /// count, detects peaks from the samples and timed events, then turns them into component
        /// results. The local list is the same instance as the tmpPeaks field.
        /// </summary>
        protected override void createResults()
        {
            if (rpt.CalibrationTable != null && rpt.TimedEventTable != null)
            {
                results2 = new float[sData.Length];
                results3 = new float[sData.Length];
                List<TmpPeak> tmpPeaks = procSamplesToPeaks(rpt.TimedEventTable.Array);
                procPeaksViaCalTable(rpt, tmpPeaks);
            }
        }
        /// <summary>
        /// Auto scaling is requested for every result trace index.
        /// </summary>
        protected override bool autoScale(int resultsIndex)
        {
            return true;
        }

        /// <summary>
        /// Scans timed events for BracketPeak / BracketPeakEnd pairs and returns the midpoint of
        /// the first pair whose open interval strictly contains rt, with the pair's ticks in
        /// startTm and endTm; returns -1 when none does. A bracket from 400 to 600 with rt 500
        /// returns 500. A BracketPeak seen while a bracket is open is ignored, and a pair whose end
        /// is not after its start leaves its ticks in the outputs without matching.
        /// </summary>
        private int sumBracketTm(TDeviceArray<ITimedEvent> events, int rt, out int startTm, out int endTm)
        {
            bool found = false;
            endTm = startTm = -1;
            for (int i = 0; i < events.Count; i++)
            {
                ITimedEvent evnt = events[i];
                if (!found)
                {
                    if (evnt.Code == (int)edbTraceEvent.BracketPeak)
                    {
                        found = true;
                        startTm = evnt.Ticks;
                    }
                }
                else
                    if (evnt.Code == (int)edbTraceEvent.BracketPeakEnd)
                    {
                        found = false;
                        endTm = evnt.Ticks;
                        if (endTm > startTm)
                        {
                            if (startTm < rt && rt < endTm)
                                return (startTm + (endTm - startTm) / 2);
                            else
                                endTm = startTm = -1;
                        }
                    }
            }
            return -1;
        }
        /// <summary>
        /// Area and FixedArea use the accumulated area; every other method, the height methods
        /// included, uses the peak height.
        /// </summary>
        private long getPeakRawValue(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
        {
            if (calRecord.AnalysisMethod == edbAnalyticalMethod.Area || calRecord.AnalysisMethod == edbAnalyticalMethod.FixedArea)
                return pk.area;
            else return pk.rawHeight;
        }

        /// <summary>
        /// Subtracts from the area the triangle between the two end values, treating the lower end
        /// as the floor already removed by prepForStorage. Width is stopTm - startTm + 1, peaks two
        /// samples wide or less are left unchanged, and the result is clamped at 0.
        /// </summary>
        private long doSlopeArea(TmpPeak pk)
        {
            long rv = pk.area;
            int tm = pk.stopTm - pk.startTm + 1;
            if (tm > 2)
            {
                long start = pk.startVl < pk.stopVl ? pk.startVl : pk.stopVl;
                long stop = pk.startVl > pk.stopVl ? pk.startVl : pk.stopVl;
                // Halving is integer and happens before the multiply: end values 0 and 101 over
                // width 11 give 101 / 2 = 50, times 11 = 550 subtracted.
                long slope = (stop - start) / 2 * tm;
                rv -= slope;
            }
            return rv < 0 ? 0 : rv;
        }
        /// <summary>
        /// Replaces the height with its distance above a straight baseline from the start value to
        /// the stop value, evaluated at the apex, plus the lower end value, clamped at 0.
        /// </summary>
        private int doSlopeHeight(TmpPeak pk)
        {
            int rv = pk.rawHeight;

            // The slope uses integer division, so a rise smaller than the width gives slope 0.
            // Example: start 100 at value 0, stop 200 at value 100, apex 150 and height 1000 give
            // slope 1, baseline 50 and result 950.
            int slope = (pk.stopVl - pk.startVl) / (pk.stopTm - pk.startTm);
            int baseLine = slope * (pk.maxTm - pk.startTm) + pk.startVl;
            int offset = Math.Min(pk.stopVl, pk.startVl);
            rv += offset;
            rv -= baseLine;
            return rv < 0 ? 0 : rv;
        }

        /// <summary>
        /// For the Slope baseline method the peak's height and area are overwritten in place with
        /// slope-corrected values before the method's raw value is returned, so calling it twice on
        /// one peak corrects it twice. A null peak yields 0.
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
        /// <summary>
        /// Computes the value a peak would give, slope-corrected height or area divided by the
        /// factor, without altering the peak; returns 0 when the peak or record is null or Span or
        /// Factor is 0. Unlike getPeakRawValue, every method other than Height and FixedHeight uses
        /// area here.
        /// </summary>
        private float testPeakRawData(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
        {
            float rv = 0.0f;

            if (pk != null && calRecord != null && calRecord.Span != 0 && calRecord.Factor != 0.0f)
            {
                long rawData;

                if (calRecord.AnalysisMethod == edbAnalyticalMethod.Height || calRecord.AnalysisMethod == edbAnalyticalMethod.FixedHeight)
                {
                    rawData = doSlopeHeight(pk);
                }
                else
                {
                    rawData = doSlopeArea(pk);
                }

                rv = (float)((double)rawData / (double)(calRecord.Factor));

            }

            return rv;
        }

        /// <summary>
        /// Merges every peak whose apex lies strictly between start and stop into one synthetic
        /// peak and removes those members from the list. Each member is corrected by
        /// procPeakRawData before its area and height are added, and the summed start and stop
        /// values are the lowest among the members. The synthetic apex is the bracket midpoint,
        /// with the members' total width centered on it.
        /// </summary>
        private TmpPeak procSummation(IMoleComponentCalItemTCD calRec, List<TmpPeak> array, uint start, uint stop)
        {
            TmpPeak pk = new TmpPeak();
            pk.startVl = int.MaxValue;
            pk.stopVl = int.MaxValue;
            pk.maxTm = (ushort)(start + (stop - start)/2);
            pk.area = 0;

            uint totalLength = 0;
            for (int i = 0; i < array.Count; i++ )
            {
                if (start < array[i].maxTm && array[i].maxTm < stop)
                {
                    TmpPeak pk1 = array[i];
                    // Decrementing i after RemoveAt keeps the loop on the element that slid into
                    // this position.
                    array.RemoveAt(i--);
                    if (pk1.startVl < pk.startVl) pk.startVl = pk1.startVl;
                    if (pk1.stopVl < pk.stopVl) pk.stopVl = pk1.stopVl;
                    procPeakRawData(calRec, pk1);
                    pk.area += pk1.area;
                    pk.rawHeight += pk1.rawHeight;
                    totalLength += (ushort)(pk1.stopTm - pk1.startTm);
                }
            }
            // With no member peaks totalLength is 0, and no summed peak is returned.
            if (totalLength == 0)
                return null;
            // Uses half the total width less one sample: members 40 and 60 wide give 100, then 49,
            // so start 400 and stop 600 yield a peak from 451 to 549 around apex 500.
            totalLength = (totalLength - 1) / 2;
            pk.startTm = (ushort)(pk.maxTm - (int)totalLength);
            pk.stopTm = (ushort)(pk.maxTm + (int)totalLength);

            return pk;
        }
        /// <summary>
        /// Picks the peak whose apex is closest to the component's retention time, within its
        /// deviation, and removes it so no other component can claim it; ties keep the earlier
        /// peak. Retention 500, deviation 20 and apexes 485, 510 and 530 give distances 15, 10 and
        /// 30, so 510 is chosen.
        /// </summary>
        private TmpPeak _locateCalTableMatch(IMoleComponentCalItemTCD calRecord,List<TmpPeak> array)
        {
            int lastMatch = -1;
            int matchDiff = 0;

            int diff = calRecord.RetentionTicksDeviation;
            int rtAdjusted = calRecord.RetentionTicks;

            TmpPeak rv;
            for (int i = 0;i < array.Count;i++)
            {
                int thisMatch = Math.Abs(rtAdjusted - array[i].maxTm);
                if (thisMatch <= diff)
                {
                    bool found = false;
                    if (lastMatch == -1) found = true;
                    else if (thisMatch < matchDiff) found = true;
                    if (found)
                    {
                        lastMatch = i;
                        matchDiff = thisMatch;
                    }
                }
            }
            rv =  lastMatch >= 0 ? array[lastMatch] : null;
            if (lastMatch >= 0) array.RemoveAt(lastMatch);
            return rv;
        }
        /// <summary>
        /// Copies a peak's positions and raw values into a result item, truncating the times to
        /// ushort, and stores the computed component value.
        /// </summary>
        private static void _transfer(IAnalysisResultItemTCD item, TmpPeak pk, double value)
        {
            item.StartTm = (ushort)(pk.startTm);
            item.StartVl = pk.startVl;
            item.MaxTm = (ushort)(pk.maxTm);
            item.RawHeight = pk.rawHeight;
            item.StopTm = (ushort)(pk.stopTm);
            item.StopVl = pk.stopVl;
            item.RawArea = pk.area;
            item.ComponentValue = (float)value;
        }

        /// <summary>
        /// Rebuilds the report's result array: first one item per calibration record in table
        /// order, then leftover peaks as Captured items, then optional normalization to 100.
        /// Records without a peak keep an Invalid, zeroed item, so result indices still follow the
        /// table.
        /// </summary>
        private void procPeaksViaCalTable(AnalysisReportGroup rpt, List<TmpPeak> array)
        {
            rpt.IApp.BeginUpdate();
            // Every slot up to capacity (Length) is cleared, not just the used Count, before Count
            // is reset and items are re-added.
            for (int i = 0; i < rpt.Results.Array.Length; i++)
            {
                IAnalysisResultItemTCD item = rpt.Results.Array.GetAbsItem(i) as IAnalysisResultItemTCD;
                item.PivotID = -1;
                item.State = edbItemsStateTCD.Invalid;
                item.StartTm = item.MaxTm = item.StopTm = 0;
                item.StartVl = item.RawHeight = item.StopVl = 0;
                item.RawArea = 0;
                item.ComponentValue = 0f;
            }
            rpt.Results.Array.Count = 0;

            double calculated_total = 0;
            for (int i = 0; i < rpt.CalibrationTable.Array.Count; i++)
            {
                IMoleComponentCalItemTCD calRecord = rpt.CalibrationTable.Array[i] as IMoleComponentCalItemTCD;

                IAnalysisResultItemTCD item = rpt.Results.Array.Add() as IAnalysisResultItemTCD;
                item.PivotID = calRecord.PivotID;
                double value = 0;
                TmpPeak pk = null;
                // Only records whose retention lies strictly between 0 and the total ticks are
                // matched to peaks.
                if (calRecord != null && calRecord.RetentionTicks > 0 && calRecord.RetentionTicks < rpt.Results.TotalTicks.Value)
                {
                    int startTm, stopTm;
                    int rt = sumBracketTm(rpt.TimedEventTable.Array, calRecord.RetentionTicks, out startTm, out stopTm);
                    // A bracket event pair around the retention time takes precedence, and all
                    // peaks inside it are summed; without one, the single closest peak is used and
                    // corrected.
                    if (0 < rt)
                    {
                        pk = procSummation(calRecord, array, (uint)startTm, (uint)stopTm);
                        // Members were already corrected inside procSummation, so the summed
                        // peak's raw value is read without a second correction.
                        if (pk != null) value = getPeakRawValue(calRecord, pk);
                    }
                    else
                    {
                        pk = _locateCalTableMatch(calRecord, array);
                        value = procPeakRawData(calRecord, pk);
                    }
                }

                if (pk != null)
                {
                    // Value = raw / Factor + B: raw area 40000, factor 2000 and B 0.5 give 20.5. A
                    // zero factor gives 0, and a positive Cutoff zeroes the value when the peak
                    // height is below it, though the peak data is still transferred.
                    if (calRecord.Factor != 0.0f)
                    {
                        value = value / calRecord.Factor;
                        value += calRecord.B;
                        if (calRecord.Cutoff > 0)
                        {
                            if (pk.rawHeight < calRecord.Cutoff)
                                value = 0;
                        }
                    }
                    else
                        value = 0;

                    _transfer(item, pk, value);
                    item.State = edbItemsStateTCD.Processed;
                    calculated_total += value;
                }
            }

            // Unassigned peaks fill the remaining capacity in detection order with value 0 and
            // state Captured; any beyond capacity are not reported.
            while(array.Count > 0 && rpt.Results.Array.Count < rpt.Results.Array.Length)
            {
                IAnalysisResultItemTCD itm = rpt.Results.Array.Add() as IAnalysisResultItemTCD;
                _transfer(itm, array[0], 0);
                itm.State = edbItemsStateTCD.Captured;
                array.RemoveAt(0);
            }
            // Scales Processed values so they sum to 100: values 20 and 30 total 50, factor 2,
            // giving 40 and 60. Captured items are neither scaled nor counted in the total.
            if (rpt.CalibrationTable.Normalize == edbStandardDiscreteState.On && calculated_total > 0)
            {
                float normalizationValue = (float)(100d / calculated_total);
                for (int i = 0; i < rpt.Results.Array.Count; i++)
                    if ((rpt.Results.Array[i] as IAnalysisResultItemTCD).State == edbItemsStateTCD.Processed)
                        rpt.Results.Array[i].ComponentValue *= normalizationValue;
            }
            rpt.IApp.EndUpdate();
        }
        /// <summary>
        /// Linear interpolation between the sample at the integer part of x and the next one: x
        /// 10.25 with samples 100 and 200 gives 125.
        /// </summary>
        private int GetSampleValue(float x)
        {
            int ix1 = (int)x;
            float sy1 = this[ix1];
            float sy2 = this[ix1 + 1];
            float result = x - ix1;
            return (int)((sy2 - sy1) * result + sy1);
        }
        /// <summary>
        /// Returns the area of the gainLength samples ending at sampleIndex above the straight
        /// chord joining the first and last of them, so a hump gives a positive value and a dip a
        /// negative one; lengths of 2 or less give 0.
        /// </summary>
        private int GetAreaOverLine(int sampleIndex, int gainLength)
        {
            if (gainLength > 2)
            {
                int si = sampleIndex;
                long accum = 0;
                for (int i = 0; i < gainLength; i++)
                    accum += this[si--];
                int high = this[sampleIndex];
                int low = this[sampleIndex - (gainLength - 1)];
                long sl1 = (high < low) ? high : low;
                long sl2 = (high < low) ? low : high;
                // The chord's area is its midpoint value times the length: samples 10, 20 and 10
                // sum to 40, the chord gives 10 times 3 = 30, and 10 is left.
                long adjusted = (((sl2 - sl1) >> 1) + sl1) * gainLength;
                accum -= adjusted;
                return (int)accum;

            }
            else return 0;

        }
        /// <summary>
        /// Sums the 7 samples centered on sIndex, from three ahead to three behind, stores them
        /// newest first in rSamp, and divides the sum by newest minus oldest when that is nonzero;
        /// the division truncates.
        /// </summary>
        private int GetRatioArea(int sIndex)
        {
            sIndex += d2GainLen >> 1;
            int accum = 0;

            for (int i = 0; i < d2GainLen; i++)
            {
                rSamp[i] = this[sIndex--];
                accum += rSamp[i];
            }
            int denominator = rSamp[0] - rSamp[d2GainLen - 1];
            if (denominator != 0) accum /= denominator;
            return accum;
        }
        /// <summary>
        /// Same sum-over-end-difference ratio as above, taken over a caller-supplied array with
        /// array[0] as the newest value.
        /// </summary>
        private int GetRatioArea(int[] array)
        {
            int accum = 0;
            for (int i = 0; i < array.Length; i++)
                accum += array[i];
            int denominator = array[0] - array[array.Length - 1];
            if (denominator != 0) accum /= denominator;
            return accum;
        }
        /// <summary>
        /// Triangularly weighted average of the differences array[i] - array[i+1] for i from 1 to
        /// Length - 2; array[0] is not used. For length 7 the weights are 1, 2, 3, 2, 1 and accum,
        /// starting at 1, ends at the divisor 9. In detection, r[k] grows older with k, so this is
        /// a smoothed slope of the filter output centered on r[3].
        /// </summary>
        private int GetMomentum(int[] array)
        {
            int cl = array.Length / 2;
            int mult = 1;
            int accum = 1;
            int moment = 0;
            for (int i = 1; i < array.Length - 1; i++)
            {
                int prod = (array[i] - array[i + 1]) * mult;
                if (i < cl) mult++;
                else mult--;
                accum += mult;
                moment += prod;
            }
            return moment / accum;
        }
        /// <summary>
        /// Reads a list value, clamping the index to the first or last element.
        /// </summary>
        private static int GetSampleValue(int index, List<int> array)
        {
            {
                if (index < 0) return array[0];
                else
                    if (index >= array.Count) return array[array.Count - 1];
                    else return array[index];
            }
        }
        /// <summary>
        /// Returns the current sample plus half the absolute change from the previous one: 100
        /// after 80 gives 110.
        /// </summary>
        private int GetAreaFrac(int index)
        {
            int currentValue = this[index];
            int previousValue = this[index - 1];
            int diff = Math.Abs(currentValue - previousValue);
            return currentValue + (diff >> 1);
        }
        /// <summary>
        /// Averages the 15-sample chord-area filter over the 15 window ends starting at sIndex.
        /// </summary>
        private int GetEndPoint(int sIndex)
        {
            int accum = 0;
            for (int i = 0; i < CoeffLoopNum; i++)
                accum += GetAreaOverLine(sIndex + i, CoeffLoopNum);
            return accum / CoeffLoopNum;
        }
        /// <summary>
        /// Estimates noise at the start of the trace as the standard deviation of the filter output
        /// around a straight line between the averaged filter values at indices 0 and 75; detection
        /// uses it as its threshold. When tData has 60 entries or fewer, or the estimate is below
        /// 1, the result is 1.
        /// </summary>
        private int GetStandardDev()
        {
            int ret = 0;
            if (tData != null && tData.Length > noiseCount)
            {

                int ep_0 = GetEndPoint(0);
                int ep_75 = GetEndPoint(75);
                // The line rises by (ep_75 - ep_0) / 60 per step and is compared with filter
                // values ending at indices 15 to 74.
                int delta = (ep_75 - ep_0) / noiseCount;
                long variance = 0;
                for (int i = 0; i < noiseCount; i++)
                {
                    int bl = delta * i + ep_0;
                    int x = GetAreaOverLine(i + CoeffLoopNum, CoeffLoopNum) - bl;
                    variance += (x * x);
                }
                // Dividing by 59, one less than the 60 points, gives the sample variance.
                variance /= 59;
                double SDEV = Math.Sqrt((double)variance);
                ret = (int)SDEV;
            }
            return ret < 1 ? 1 : ret;
        }
        /// <summary>
        /// Measures the peak against a flat floor at its end values. Normal peaks subtract the
        /// lower end value from the height and that value times the width from the area: ends 100
        /// and 120, width 50, height 600 and area 20000 give height 500 and area 15000. Inverted
        /// peaks use the higher end value with the sign flipped, so a dip comes out as positive
        /// depth and area.
        /// </summary>
        private void prepForStorage(TmpPeak pk, bool invert)
        {
            long w = pk.stopTm - pk.startTm + 1;
            long rec;

            if (!invert)
            {
                int lowPt = Math.Min(pk.startVl, pk.stopVl);
                pk.rawHeight -= lowPt;
                rec = lowPt * w;
                pk.area -= rec;
            }
            else
            {
                int highPt = Math.Max(pk.startVl, pk.stopVl);
                pk.rawHeight = highPt - pk.rawHeight;
                rec = highPt * w;
                pk.area = rec - pk.area;
            }
        }
        /// <summary>
        /// Keeps peaks taller than 5000, or taller than 1000 with area above 1,000,000; height 3000
        /// with area 500000 is rejected.
        /// </summary>
        private bool isValidForStorage(TmpPeak pk)
        {
            if ((pk.rawHeight > 1000 && pk.area > 1000000) || pk.rawHeight > 5000)
                return true;
            return false;
        }

        /// <summary>
        /// Opens a peak at the current sample; its area starts with this sample's value and grows
        /// as later samples are added.
        /// </summary>
        private void startPeak(int sIndex, int signalValue, int deriv, TmpPeak pk)
        {
            pk.startTm = pk.maxTm = sIndex;
            pk.startVl = pk.rawHeight = signalValue;
            pk.area = pk.startVl;
            pk.maxInfTm = sIndex;
            pk.maxInfVl = signalValue;
            pk.maxDeriv = deriv;
        }

        private static void clearAccum()
        {
            for (int i = 0; i < accum.Length; i++) accum[i] = 0.0;
        }
        /// <summary>
        /// Adds one point to the power sums: accum[i] gains x^(i+1) for i from 0 to 14, and
        /// accum[15 + i] gains y * x^(i+1) for i from 0 to 7, where x is independant and y is
        /// dependant.
        /// </summary>
        private static void updateAccum(double dependant, double independant)
        {
            double value = independant;

            for (int i = 0; i < CoeffLoopNum; i++)
            {
                accum[i] += value;
                if (i < CoeffSz)
                    accum[i + CoeffLoopNum] += dependant * value;
                value *= independant;
            }

        }
        /// <summary>
        /// Walks the trace with a per-sample state machine. The filter output centered on tcdIndex
        /// must cross the noise threshold to open a peak, and sign changes of its smoothed slope
        /// then mark the rising inflection, the apex region and the falling inflection before the
        /// peak's bounds are set and it closes. Timed events suspend detection, switch polarity or
        /// change the gain length. Closed peaks that pass the width and size tests are appended to
        /// tmpPeaks, which is returned.
        /// </summary>
        private List<TmpPeak> procSamplesToPeaks(TDeviceArray<ITimedEvent> events)
        {
            bool subtract = false;
            bool subAP = false;
            bool highPt;
            int eventIndex = 0;
            int normalDeriv;
            int threshold;
            // deltaTm and spreadMult scale the apex-to-inflection distances into the peak's start
            // and stop bounds.
            int deltaTm = 3;
            int spreadMult = 1;
            int secondDer;
            int[] r = new int[d2GainLen];
            byte signalValue = 0;
            byte gainCode = AnalysisTools.GetGainCode(50);
            int gainLength = AnalysisTools.GetGainLength(gainCode);
            tmpPeaks.Clear();
            TmpPeak pk = new TmpPeak();
            threshold = GetStandardDev();
            // guardIndex is the sample at which the last peak was stored; a later peak's start is
            // kept after it.
            int guardIndex = 0;
            for (int i = 0; i < 100; i++)
            {
                results2[i] = 0;
                results3[i] = 0;
            }
            // Starting at 15 keeps the first filter window, 15 samples ending at i, inside the
            // trace.
            for (int i = CoeffLoopNum; i < sData.Length; i++)
            {
                // tcdIndex trails i by 10: r[3] was computed three samples earlier from the window
                // ending at i - 3, whose center is i - 10, so the filter output used below is
                // centered on tcdIndex.
                int tcdIndex = i - 10;
                // Events are expected in tick order, and at most one is applied per sample, so
                // events sharing a tick take effect on consecutive samples.
                if (eventIndex < events.Count)
                {
                    ITimedEvent evnt = events[eventIndex];
                    if (tcdIndex >= evnt.Ticks)
                    {
                        // BaselineOn suspends detection until BaselineOff. BaselineOff and both
                        // polarity events also reset the state machine: PositiveTCD switches to
                        // inverted handling and NegativeTCD switches back. A gain code changes
                        // gainLength, which sets the minimum peak widths.
                        switch (evnt.Code)
                        {
                            case (int)edbTraceEvent.BaselineOff:
                                subtract = false;
                                signalValue = 0;
                                break;
                            case (int)edbTraceEvent.BaselineOn:
                                subtract = true;
                                break;
                            case (int)edbTraceEvent.PositiveTCD: subAP = true;
                                signalValue = 0;
                                break;
                            case (int)edbTraceEvent.NegativeTCD: subAP = false;
                                signalValue = 0;
                                break;
                            default:
                                if (AnalysisTools.IsGainCode(evnt.Code))
                                {
                                    gainCode = AnalysisTools.GetGainCode(evnt.Code);
                                    gainLength = AnalysisTools.GetGainLength(gainCode);
                                }
                                break;
                        }
                        eventIndex++;
                    }
                }
                // Shifts the filter history so r[0] is the newest value and r[6] the oldest.
                for (int i1 = r.Length - 1; i1 > 0; i1--)
                    r[i1] = r[i1 - 1];
                r[0] = GetAreaOverLine(i, CoeffLoopNum);
                secondDer = GetMomentum(r);
                normalDeriv = r[3];


                highPt = subAP;
                int workingValue = this[tcdIndex];
                // The diagnostic traces store the values before any polarity inversion.
                results2[tcdIndex] = normalDeriv;
                results3[tcdIndex] = secondDer;
                // While detection is suspended, the state returns to 0 on every sample and any
                // peak in progress is dropped; only state 6 stores the peak first.
                if (subtract)
                {
                    if (signalValue == 6)
                    {
                        tmpPeaks.Add(pk);
                        guardIndex = tcdIndex;
                        pk = new TmpPeak();
                    }
                    signalValue = 0;
                }
                else
                {
                    // For inverted polarity both slopes are negated, so a dip follows the same
                    // state path as a rise.
                    if (highPt)
                    {
                        normalDeriv *= -1;
                        secondDer *= -1;
                    }
                    bool doSave = false;
                    // While a peak is open, its area grows by GetAreaFrac and its apex follows the
                    // highest sample, or the lowest one for inverted polarity.
                    if (signalValue > 0)
                    {
                        pk.area += GetAreaFrac(tcdIndex);

                        if (!highPt)
                        {
                            if (pk.rawHeight < workingValue) doSave = true;
                        }
                        else
                        {
                            if (pk.rawHeight > workingValue) doSave = true;
                        }
                        if (doSave)
                        {
                            pk.rawHeight = workingValue;
                            pk.maxTm = tcdIndex;
                        }
                        if (normalDeriv > pk.maxDeriv)
                        {
                            pk.maxDeriv = normalDeriv;
                        }
                    }
                    else
                    {
                        // The static power sums are reset whenever no peak is open.
                        clearAccum();
                    }


                    doSave = false;

                    switch (signalValue)
                    {
                        // A peak opens when the filter output drops below minus the noise
                        // threshold while the smoothed slope is negative.
                        case 0:           //Zero EdgeState
                            if (normalDeriv < -threshold && secondDer < 0)
                            {
                                startPeak(tcdIndex, workingValue, normalDeriv, pk);
                                signalValue++;
                            }
                            break;
                        // At the first positive slope, the rising inflection is accepted only if
                        // more than a quarter of gainLength samples have passed since the start
                        // (more than 5 for gainLength 20); otherwise the peak is abandoned.
                        case 1:           //First EdgeState
                            if (secondDer > 0)
                            {
                                int fs = tcdIndex - pk.startTm;
                                if (fs > gainLength >> 2)
                                {
                                    pk.startInfTm = tcdIndex;
                                    signalValue++;
                                }
                                else
                                    signalValue = 0;
                            }
                            break;
                        // The next negative slope marks the apex inflection and its value.
                        case 2:          //Second EdgeState
                            if (secondDer < 0)
                            {
                                pk.maxInfTm = tcdIndex;
                                pk.maxInfVl = workingValue;
                                signalValue++;
                            }
                            break;
                        // The next positive slope marks the falling inflection; if no sample rose
                        // above the start value, the apex inflection stands in for the apex.
                        case 3:          //Third EdgeState
                            if (secondDer > 0)
                            {
                                pk.stopInfTm = tcdIndex;
                                if (pk.startVl >= pk.rawHeight)
                                {
                                    pk.maxTm = pk.maxInfTm;
                                    pk.rawHeight = pk.maxInfVl;
                                }
                                // The bounds extend the apex-to-inflection distances threefold:
                                // rising inflection 100, apex 120 and falling inflection 135 give
                                // start 60 and stop 165. The start is kept after guardIndex and
                                // the stop within the trace.
                                int dl = (pk.maxTm - pk.startInfTm) * deltaTm * spreadMult;
                                pk.startTm = Math.Max(guardIndex + 1, pk.maxTm - dl);
                                dl = (pk.stopInfTm - pk.maxTm) * deltaTm * spreadMult;
                                pk.stopTm = Math.Min(Length - 1, pk.maxTm + dl);
                                signalValue++;
                            }
                            break;
                        // Waits until the stop bound is reached or the slope turns negative again.
                        case 4:
                            if (tcdIndex >= pk.stopTm || secondDer < 0)
                                signalValue++;
                            break; //4th EdgeState
                        // The peak closes at its stop bound, taking the sample there, or earlier
                        // at the first positive slope, taking the current sample as its end.
                        case 5:
                            if (tcdIndex >= pk.stopTm)
                            {
                                pk.stopVl = this[pk.stopTm];
                                signalValue = 0;
                            }
                            else
                                if (secondDer > 0)
                                {
                                    pk.stopTm = tcdIndex;
                                    pk.stopVl = workingValue;
                                    signalValue = 0;
                                }
                            if (signalValue == 0)
                            {
                                // A closed peak whose inflection span does not exceed gainLength,
                                // or that fails the size test after floor removal, is discarded; a
                                // fresh record is started either way.
                                if ((pk.stopInfTm - pk.startInfTm > gainLength))
                                {
                                    prepForStorage(pk, highPt);
                                    if (isValidForStorage(pk))
                                    {
                                        tmpPeaks.Add(pk);
                                        guardIndex = tcdIndex;
                                    }
                                }
                                pk = new TmpPeak();
                            }
                            break;
                        default:
                            signalValue = 0;
                            break;
                    }

                }
            }
            return tmpPeaks;
        }
    }
}
