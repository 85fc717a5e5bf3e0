/*
 * Turns a stored sample trace into peaks, matches them to calibration components and writes result
 * items, simulating a time-based scan; it can also update a calibration table from a finished
 * report. populateExecutionTables uses the report's calibration table ID to choose the analysis,
 * calibration table and timed event table and stores them on rpt. createResults does nothing until
 * both tables are set; it then runs procSamplesToPeaks, a per-sample state machine driven by timed
 * events, and hands the peak list to procPeaksViaCalTable, which removes peaks from the list as
 * components claim them. The tmpPeaks and rSamp fields are reused on every run, so the peak list
 * returned by one run is cleared by the next.
 */
using System;
using System.Collections.Generic;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;
using System.Text;

namespace Mibedor.ICE.Types.Classes
{
    /// <summary>
    /// This class is used to simulate &amp; emulate a time-based
    /// 'ROCScan' data acquisition sequence. Used for testing purposes.
    /// </summary>
    class SimulationGCHybridOld : ATraceSimulator
    {

        #region Calibration Table Methods and Data

        /// <summary>
        /// Each valid calibration record is matched to the first still-unmatched result whose MaxTm
        /// falls inside its retention window. The match can set the response factor to the raw
        /// value divided by Span and move the retention ticks to MaxTm. A matched result is taken
        /// off the working list, so one result never calibrates two components. All changes run
        /// between BeginUpdate and EndUpdate. Skip reasons are collected and shown together at the
        /// end. On an exception the error is posted and pending updates are cancelled.
        /// </summary>
        public override void UpdateCalibrationTable(AnalysisReportGroup rpt, IDeviceApplication iApp)
        {
            //VISANC-265
            if (rpt != null && rpt.Results != null && rpt.Results.Array.Count > 0)
            {
                //create a working list of what we have to match
                List<IAnalysisResultItemTCD> unmatched = new List<IAnalysisResultItemTCD>();
                for (int listCounter = 0; listCounter < rpt.Results.Array.Count; listCounter++)
				{
					// Each result is added through an as cast, in report order, which is also the
					// order matches are tried in.
					unmatched.Add(rpt.Results.Array[listCounter] as IAnalysisResultItemTCD);
					}
                //now update the caltables, removing from the unmatched as we go, to speed up processing
                try
                {
                    IHybridMoleComponentCalTables calTables = iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                    if (calTables != null)
                    {
                        // The table is chosen by the report's CalibrationTableID; a missing table
                        // or table set means no update and no message.
                        IHybridMoleComponentCalTable calTable = calTables.GetTable(rpt.Results.CalibrationTableID);
                        if (calTable != null)
                        {
                            // Every BeginUpdate here is closed by EndUpdate on success or by
                            // CancelUpdates in the catch block.
                            iApp.BeginUpdate();
                            //will use _tmpList to hold on to the messages, then display them all at the end:
                            var _tmpList = new List<string>();

                            for (int calID = 0; calID < calTable.Length; calID++)
                            {
                                IMoleComponentCalItemTCD currentCalRec = calTable[calID] as IMoleComponentCalItemTCD;
                                if (currentCalRec != null)
                                {
                                    // The checks run in order: zero retention, retention at or
                                    // past the analysis length, then zero factor. The first one
                                    // that fails records its message and skips the record.
                                    if (currentCalRec.RetentionTicks == 0) _tmpList.Add(String.Format("Ignoring calibration of component {0} - Retention Time set to 0",calID));
                                    else if (currentCalRec.RetentionTicks >= calTable.AnalysisTicks) _tmpList.Add(String.Format("Ignoring calibration of component {0} - Retention > analysis time", calID));
                                    else if (currentCalRec.Factor == 0.0f) _tmpList.Add(String.Format("Ignoring calibration of component {0} - Current RF == 0, must be > 0 to update", calID));
                                    else
                                    {
                                        bool matched = false;
                                        // Retention window: RetentionTicks 500 with deviation 20
                                        // gives 480..520. The lower bound is clamped to 0 when the
                                        // deviation exceeds the retention, so RetentionTicks 10
                                        // with deviation 20 gives 0..30. Both casts keep only the
                                        // low 16 bits.
                                        UInt16 cal_min = (UInt16)((currentCalRec.RetentionTicks >= currentCalRec.RetentionTicksDeviation) ? (currentCalRec.RetentionTicks - currentCalRec.RetentionTicksDeviation) : 0);
                                        UInt16 cal_max = (UInt16)(currentCalRec.RetentionTicks + currentCalRec.RetentionTicksDeviation);
                                        // The first result in the window wins, not the closest
                                        // one.
                                        for (int j = 0; j < unmatched.Count; j++)
                                        {
                                            IAnalysisResultItemTCD result = unmatched[j];
                                            if (result.MaxTm >= cal_min && result.MaxTm <= cal_max)
                                            {
                                                // The new factor is rawValue divided by Span: a raw
                                                // area of 40000 with Span 8 gives 5000.
                                                long rawValue = 0;
                                                // Methods other than Area and Height leave rawValue
                                                // at 0, which leads to the "Raw value is invalid"
                                                // message instead of an RF update.
                                                switch (currentCalRec.AnalysisMethod)
                                                {
                                                    case edbAnalyticalMethod.Area: //area types
                                                        rawValue = result.RawArea;
                                                        break;
                                                    case edbAnalyticalMethod.Height: //height types
                                                        rawValue = result.RawHeight;
                                                        break;
                                                }
                                                //VISANC-264 - only update rf if autocal is set...honors fixed response factor directive
                                                if (currentCalRec.ResponseFactorFixed) _tmpList.Add(String.Format("Ignoring RF update on component {0} - RF Fixed option is set", calID));
                                                else if (rawValue == 0) _tmpList.Add(String.Format("Ignoring RF update on component {0} - Raw value is invalid", calID));
                                                else currentCalRec.Factor = (float)((double)rawValue / currentCalRec.Span);
                                                //update RT, if appropriate. //VISANC-264 - only update retention if environment allows...
                                                if (currentCalRec.RetentionTimeUpdateMethod == edbRetentionUpdateMethod.Never) _tmpList.Add(String.Format("Ignoring RT update on component {0} - RT is set on analysis only", calID));
                                                else currentCalRec.RetentionTicks = result.MaxTm;

                                                // Removing at j and breaking at once keeps the loop
                                                // index valid.
                                                matched = true;
                                                unmatched.RemoveAt(j);
                                                break;
                                            }
                                        }

                                        // A record with no result in its window is reported and
                                        // keeps its factor and retention unchanged.
                                        if (!matched) _tmpList.Add(String.Format("Ignoring calibration of component {0} - Raw component data not found", calID));
                                    }
                                }
                            }
                            // EndUpdate commits before any message is shown, so skipped records do
                            // not block the records that were updated.
                            iApp.EndUpdate(calTable as IDeviceObject);
                            if (_tmpList.Count > 0)
                            {
                                // Messages are joined with "\n" and the last one has no trailing
                                // newline.
                                StringBuilder messages = new StringBuilder();
                                //put out all but the last part of the message
                                for (int messageCounter = 0; (messageCounter < _tmpList.Count - 1); messageCounter++)
                                {
                                    messages.AppendFormat("{0}\n",_tmpList[messageCounter]);
                                }
                                messages.Append(_tmpList[_tmpList.Count - 1]);

                                // The box is modal, so the call returns only after the user closes
                                // it.
                                System.Windows.Forms.MessageBox.Show(messages.ToString(), "Calibration Info.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            }
                        }
                    }
                }
                catch (Exception _e)
                {
                    // The exception is posted first, then CancelUpdates discards whatever the
                    // BeginUpdate block had changed.
                    Program.PostException(_e, true);
                    iApp.CancelUpdates();
                }
            }
        }

        #endregion

        #region Process Execution()

        /// <summary>
        /// One index, the report's CalibrationTableID, picks both the analysis and the calibration
        /// table. The analysis's EventTableIndex then picks the timed event table. If that analysis
        /// slot is null, nothing is assigned and the event table already on rpt is returned.
        /// </summary>
        protected override ITimedEventTable populateExecutionTables()
        {
            int index = rpt.Results.CalibrationTableID;
            IHybridAnalyses iAnalyses = iApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
            IHybridAnalysis activeAnalysis = iAnalyses.Array[index];
            if (activeAnalysis != null)
            {
                IHybridMoleComponentCalTables iCalTables = iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                rpt.CalibrationTable = iCalTables.GetTable(index);

                ITimedEventTables iEvents = iApp[SectionCode.Setup_Events_Analysis] as ITimedEventTables;
                rpt.TimedEventTable = iEvents.Array[activeAnalysis.EventTableIndex];
            }

            return rpt.TimedEventTable;
        }

        /// <summary>
        /// results2 gets one entry per sample, filled by procSamplesToPeaks; results3 is cleared.
        /// </summary>
        protected override void createResults()
        {
            if (rpt.CalibrationTable != null && rpt.TimedEventTable != null)
            {
                // allocate parallel
                results2 = new float[sData.Length];

                results3 = null;


                // peform signal processing:

                // #1 - get peaks created by the baseline sensor-based component
                List<TmpPeak> units = procSamplesToPeaks(rpt.TimedEventTable);

                // #2 - using component data, determine if corresponding
                //    peaks exist and compute final results.
                procPeaksViaCalTable(rpt, units);
            }
        }

        /// <summary>
        /// Returns true for every results index.
        /// </summary>
        protected override bool autoScale(int resultsIndex)
        {

            return true;
        }

        /// <summary>
        /// Returns the computed center value (x) of the first bracket pair containing rt, or -1.
        /// </summary>
        private int sumBracketTm(TDeviceArray<ITimedEvent> events, int rt, out int startTm, out int endTm)
        {
            bool active;
            startTm = endTm = -1;
            active = false;

            // Events are scanned in table order. An On event opens a bracket only when none is
            // open, and the next Off event closes it. A bracket counts only if its end is after
            // its start and rt lies strictly between them. The return value is the midpoint: start
            // 100, end 300, rt 150 gives 200, with the bounds left in startTm and endTm. Brackets
            // that do not contain rt reset both bounds to -1, and scanning continues.
            for (int i = 0; i < events.Count; i++)
            {
                ITimedEvent curr = events[i];

                if (!active)
                {
                    if (curr.Code == Codes.Timed_Summation_On)
                    {
                        active = true;
                        startTm = curr.Ticks;
                    }
                }
                else
                {
                    if (curr.Code == Codes.Timed_Summation_Off)
                    {
                        active = false;
                        endTm = curr.Ticks;
                        if (endTm > startTm)
                        {
                            if (startTm < rt && rt < endTm) return (startTm + (endTm - startTm) / 2);
                            endTm = startTm = -1;
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the raw value (area or height) used by the calibration record's analysis method.
        /// </summary>
        private long getPeakRawValue(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
        {
            // FixedArea is treated like Area; every other method, including Height and
            // FixedHeight, uses rawHeight.
            if (calRecord.AnalysisMethod == edbAnalyticalMethod.Area || calRecord.AnalysisMethod == edbAnalyticalMethod.FixedArea)
            {
                return pk.area;
            }
            return pk.rawHeight;
        }

        /// <summary>
        /// For peaks wider than two samples, half the endpoint difference times the width is taken
        /// off the area. With start value 100, stop value 300 and width 11, that is (200 &gt;&gt;
        /// 1) * 11 = 1100. A negative result is clamped to 0.
        /// </summary>
        private long doSlopeArea(TmpPeak pk)
        {
            long area = pk.area;
            int width = pk.stopTm - pk.startTm + 1;

            if (width > 2)
            {
                long quickLow = (pk.startVl < pk.stopVl ? pk.startVl : pk.stopVl);
                long quickHigh = (pk.startVl > pk.stopVl ? pk.startVl : pk.stopVl);
                long quickSlope = ((quickHigh - quickLow) >> 1) * width;
                area -= quickSlope;
            }

            return (area < 0 ? 0 : area);
        }

        /// <summary>
        /// The slope uses integer division and needs stopTm to differ from startTm. Example: start
        /// (0, 100), stop (10, 200), maxTm 4, rawHeight 500 gives slope 10 and a baseline of 140 at
        /// the apex. Adding the lower endpoint 100 and subtracting 140 gives 460. The result is
        /// clamped at 0.
        /// </summary>
        private int doSlopeHeight(TmpPeak pk)
        {
            //get our initial height
            int rHeight = pk.rawHeight;
            //compute our slope
            int slope = (pk.stopVl - pk.startVl) / (pk.stopTm - pk.startTm);
            //find where on our sloped line should be, versus our current top - 
            //if the top of the line is lower that where it should be using our slope formula, this means the top of the 
            //peak is lower than it should be & should be _raised_ up...
            int boottom = (slope * (pk.maxTm - pk.startTm) + pk.startVl);
            //raised peak should not be lowerbelow our initial point (either the left or right could be the most lower) - set the min
            int startHeight = Math.Min(pk.stopVl, pk.startVl);
            //go ahead and raise the peak above the slope - ensure no gaps...
            rHeight += startHeight;
            //find how much to lower the peak, to ensure it starts "just" above the slope formula
            rHeight -= boottom;
            //cannot have a negative height...
            return (rHeight < 0 ? 0 : rHeight);
        }

        /// <summary>
        /// With the Slope baseline method, the peak's height and area are rewritten in place before
        /// the raw value is chosen; a null peak yields 0.
        /// </summary>
        private long procPeakRawData(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
        {
            if (pk != null)
            {
                //baseline removal stuff...
                if (calRecord.BaselineRemovalMethod == edbBaselineMethod.Slope)
                {
                    pk.rawHeight = doSlopeHeight(pk);
                    pk.area = doSlopeArea(pk);
                }
                return getPeakRawValue(calRecord, pk);
            }
            return 0;
        }

        /// <summary>
        /// Applies both slope corrections without changing the peak and divides by Factor. Height
        /// methods use the corrected height and all others use the corrected area. A null peak or
        /// record, zero Span or zero Factor gives 0.
        /// </summary>
        private float testPeakRawData(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
        {
            float value = 0.0f;
            if (pk != null && calRecord != null && calRecord.Span != 0 && calRecord.Factor != 0.0f)
            {
                long rawValue;
                if (calRecord.AnalysisMethod == edbAnalyticalMethod.Height || calRecord.AnalysisMethod == edbAnalyticalMethod.FixedHeight)
                {
                    rawValue = doSlopeHeight(pk);
                }
                else
                {
                    rawValue = doSlopeArea(pk);
                }
                value = (float)((double)rawValue / calRecord.Factor);
            }

            return value;
        }

        /// <summary>
        /// Every peak whose apex lies strictly between start and stop is removed from the list and
        /// folded into one new peak. The i-- keeps the loop on the element that shifted into the
        /// removed slot. Each merged peak is first processed by procPeakRawData, so slope
        /// correction applies per peak before the sums. The apex is the bracket midpoint: start
        /// 100, stop 300 gives 200.
        /// </summary>
        private TmpPeak procSummation(IMoleComponentCalItemTCD calRec, List<TmpPeak> array, UInt32 start, UInt32 stop)
        {
            TmpPeak summaPk = new TmpPeak();
            summaPk.startVl = Int32.MaxValue;
            summaPk.stopVl = Int32.MaxValue;
            summaPk.maxTm = (UInt16)(start + ((stop - start) >> 1));
            summaPk.area = 0L;
            UInt32 totalWidth = 0;
            bool merged = false;
            for (int i = 0; i < array.Count; i++)
            {
                if (start < array[i].maxTm && array[i].maxTm < stop)
                {
                    TmpPeak curr = array[i];
                    array.RemoveAt(i--);
                    merged = true;

                    {
                        // Both values start at Int32.MaxValue, so the first merged peak sets them;
                        // after that they keep the lowest value seen.
                        if (curr.startVl < summaPk.startVl) summaPk.startVl = curr.startVl;
                        if (curr.stopVl < summaPk.stopVl) summaPk.stopVl = curr.stopVl;
                    }
                    procPeakRawData(calRec, curr);
                    summaPk.area += curr.area;
                    summaPk.rawHeight += curr.rawHeight;
                    totalWidth += (UInt16)(curr.stopTm - curr.startTm);
                }
            }
            // With no peaks merged there is no summed peak. Start and stop come from half the
            // merged width cast to UInt16.
            if (!merged) return null;
            // Widths 10 and 14 sum to 24, which becomes (24 - 1) >> 1 = 11. With apex 200, the
            // span is 189..211.
            totalWidth = (totalWidth - 1) >> 1;
            summaPk.startTm = (UInt16)(summaPk.maxTm - totalWidth);
            summaPk.stopTm = (UInt16)(summaPk.maxTm + totalWidth);

            return summaPk;
        }

        /// <summary>
        /// Picks the peak whose apex is nearest the retention ticks and within the deviation; ties
        /// keep the earlier peak. With RetentionTicks 500, deviation 20 and apexes 485 and 510, the
        /// diffs are 15 and 10, so 510 is chosen. The chosen peak is removed from the list so no
        /// later component can claim it. No peak in range returns null.
        /// </summary>
        private TmpPeak _locateCalTableMatch(IMoleComponentCalItemTCD calRecord, List<TmpPeak> array)
        {
            int peakIndex = -1;
            int minDiff = 0;

            // find the peak closest to the retention time, within the allowed deviation...
            int dev = calRecord.RetentionTicksDeviation;
            int cal = calRecord.RetentionTicks;
            for (int i = 0; i < array.Count; i++)
            {
                int diff = Math.Abs(cal - array[i].maxTm);

                if (diff <= dev)
                {
                    bool ok = false;
                    if (peakIndex == -1) ok = true;
                    else if (diff < minDiff) ok = true;
                    if (ok)
                    {
                        peakIndex = i;
                        minDiff = diff;
                    }
                }
            }

            TmpPeak tPk = (peakIndex >= 0 ? array[peakIndex] : null);
            if (peakIndex >= 0) array.RemoveAt(peakIndex);
            return tPk;
        }

        /// <summary>
        /// Copies the peak into the result item, narrowing ticks to UInt16 and the computed value
        /// to Single.
        /// </summary>
        private static void _transfer(IAnalysisResultItemTCD item, TmpPeak pk, double value)
        {
            item.StartTm = (UInt16)(pk.startTm);
            item.StartVl = (Int32)(pk.startVl);
            item.MaxTm = (UInt16)(pk.maxTm);
            item.RawHeight = (Int32)(pk.rawHeight);
            item.StopTm = (UInt16)(pk.stopTm);
            item.StopVl = (Int32)(pk.stopVl);
            item.RawArea = (Int64)(pk.area);
            item.ComponentValue = (Single)value;
        }

        /// <summary>
        /// Locates & characterizes results within the given TmpPeak list,
        /// using the specified IAnalysisResult. Also removes any additional
        /// (unused) peaks detected in the list.
        /// </summary>
        /// <param name="rpt"></param>
        /// <param name="array"></param>
        private void procPeaksViaCalTable(AnalysisReportGroup rpt, List<TmpPeak> array)
        {
            // Only components whose SensorIndex equals tData.Ordinal are processed. A component
            // gets a result item only if a peak is found for it. A component with retention
            // outside (0, TotalTicks) finds no peak and so gets no item.
            IHybridMoleComponentCalTable caltable = (rpt.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables).GetTable(rpt.Results.CalibrationTableID);
            IPACAnalysisResult dResult = rpt.Results as IPACAnalysisResult;

            #region --- process each component in the table ---

            // The BeginUpdate here is closed by CancelUpdates at the end of this method, not by
            // EndUpdate.
            rpt.IApp.BeginUpdate();

            for (int ci = 0; ci < caltable.Length; ci++)
            {
                IMoleComponentCalItemTCD item = caltable[ci] as IMoleComponentCalItemTCD;
                if (item != null && item.SensorIndex == tData.Ordinal)
                {
                    double val = 0;
                    TmpPeak pk = null;
                    if (item != null && item.RetentionTicks > 0 && item.RetentionTicks < rpt.Results.TotalTicks.Value)
                    {
                        int startIndex, stopIndex;

                        // #2a - handle summation...
                        int sumIndex = sumBracketTm(rpt.TimedEventTable.Array, item.RetentionTicks, out startIndex, out stopIndex);
                        // Summation is used when the retention falls inside a summation bracket.
                        // getPeakRawValue suffices here because procSummation has already applied
                        // baseline handling to each merged peak.
                        if (sumIndex > 0)
                        {
                            pk = procSummation(item, array, (uint)startIndex, (uint)stopIndex);
                            val = (pk != null ? getPeakRawValue(item, pk) : 0);
                        }

                        // #2b - no summation, so find corresponding peak...
                        else
                        {
                            pk = _locateCalTableMatch(item, array);
                            val = procPeakRawData(item, pk);
                        }

                    }

                    if (pk != null)
                    {
                        // value, applied.
                        if (item.Factor != 0.0f)
                        {
                            // Raw 46000 with Factor 5000 gives 9.2 before B is added.
                            val /= (double)item.Factor;
                            val += item.B;
                            // The cutoff is compared against the peak height, not the computed
                            // value, and is applied only when Cutoff is positive.
                            if (item.Cutoff > 0) if(pk.rawHeight < item.Cutoff) val = 0;
                        }
                        else
                            val = 0;

                        // #3 - append data to collection
                        IAnalysisResultItemTCD nextItem = dResult.CreateCompatible(edbSensorClass.TCD, tData.Ordinal, item) as IAnalysisResultItemTCD;
                        // VISANC-259 add pivotid to measurement
                        nextItem.PivotID = item.PivotID;
                        _transfer(nextItem, pk, val);

                        nextItem.State = edbItemsStateTCD.Processed;
                    }

                    // #4 - break, if no remaining peaks or if no capacity...
                    if (array.Count < 1 || dResult.Array.Count >= dResult.Array.Length) break;
                }
            }

                // #5 - handle any remaining peaks...
                while (array.Count > 0 && rpt.Results.Array.Count < rpt.Results.Array.Length)
                {
                    // Peaks no component claimed become Captured items with value 0, written in
                    // list order while the results array has capacity.
                    IAnalysisResultItemTCD nextItem = dResult.CreateCompatible(edbSensorClass.TCD, tData.Ordinal, null) as IAnalysisResultItemTCD;
                    _transfer(nextItem, array[0], 0);
                    nextItem.State = edbItemsStateTCD.Captured;
                    array.RemoveAt(0);
                }

            #endregion

            // Ends the update block opened before the component loop.
            rpt.IApp.CancelUpdates();
        }

        /// <summary>
        /// The window is centered by moving to sIndex + gainLength / 2. gainLength samples are then
        /// summed walking backwards, with spStart the newest sample and spFinish the oldest. For
        /// gainLength 4 and sIndex 10, samples 12, 11, 10 and 9 are summed. The straight-line area
        /// between the endpoints is subtracted. Below a length of 2 the endpoint difference is
        /// returned instead.
        /// </summary>
        private int GetAreaOverLine(int sIndex, int gainLength)
        {
            sIndex += (gainLength >> 1);
            int spStart = this[sIndex]; long spSum = 0;
            for (int i = 0; i < gainLength; i++) spSum += this[sIndex--];
            int spFinish = this[++sIndex];
            if (gainLength < 2) return (spStart - spFinish);
            int low = ((spStart < spFinish) ? (int)(spStart) : (int)(spFinish));
            int high = ((spStart < spFinish) ? (int)(spFinish) : (int)(spStart));
            long slope = (((long)(high - low) >> 1) + low) * gainLength;
            spSum -= slope;
            return (int)(spSum);
        }

        /// <summary>
        /// Seven samples from sIndex + 3 down to sIndex - 3 are stored in rSamp, newest first, and
        /// summed. The sum is divided by the newest minus the oldest value. Samples 4..10 give a
        /// sum of 49 over a difference of 6, which is 8. When the difference is 0 the raw sum is
        /// returned.
        /// </summary>
        private int GetRatioArea(int sIndex)
        {
            sIndex += 3;
            int bigArea = 0;
            for (int i = 0; i < 7; i++)
            {
                rSamp[i] = this[sIndex--];
                bigArea += rSamp[i];
            }
            int days = (rSamp[0] - rSamp[6]);
            if (days != 0)
                bigArea /= days;
            return bigArea;
        }

        /// <summary>
        /// Clamps the index to the list's first or last element.
        /// </summary>
        private static int GetSampleValue(int index, List<int> array)
        {
            if (index < 0) return array[0];
            if (index >= array.Count) return array[array.Count - 1];
            return array[index];
        }

        /// <summary>
        /// Returns the current sample plus half its absolute change from the previous one: current
        /// 100 and previous 80 give 110.
        /// </summary>
        private int GetAreaFrac(int index)
        {
            int t = this[index];
            int p = this[index - 1];
            int adjust = Math.Abs(t - p);
            return (t + (adjust >> 1));
        }

        /// <summary>
        /// Removes the baseline: the lower endpoint comes off the height, and that value times the
        /// sample count comes off the area. Start 100, stop 120 and 11 samples take 100 from the
        /// height and 1100 from the area. With invert, both are measured down from the higher
        /// endpoint. The caller passes state_Normal as invert.
        /// </summary>
        private void prepForStorage(TmpPeak pk, bool invert)
        {
            long tSum = (pk.stopTm - pk.startTm + 1);
            if (!invert)
            {
                int low = Math.Min(pk.startVl, pk.stopVl);
                pk.rawHeight -= low;

                long stk = (low * tSum);
                pk.area -= stk;
            }
            else
            {
                int high = Math.Max(pk.startVl, pk.stopVl);
                pk.rawHeight = (high - pk.rawHeight);

                long stk = (high * tSum);
                pk.area = (stk - pk.area);
            }
        }

        /// <summary>
        /// &amp;&amp; binds before ||, so a peak is kept when height exceeds 1000 with area over
        /// 1,000,000, or when height alone exceeds 5000.
        /// </summary>
        private bool isValidForStorage(TmpPeak pk)
        {
            if (pk.rawHeight > 1000 && pk.area > 1000000L || pk.rawHeight > 5000) return true;
            return false;
        }

        /// <summary>
        /// Only moves the peak start later, never earlier, and takes its value from that sample.
        /// </summary>
        private void startPeak(Int16 sIndex, TmpPeak pk)
        {
            if (sIndex > pk.startTm)
            {
                pk.startTm = sIndex;
                pk.startVl = this[sIndex];
            }
        }

        /// <summary>
        /// At most one timed event, in table order, is applied per loop pass once the sample
        /// reaches its ticks. Events sharing a tick therefore take effect on successive passes.
        /// State 0 resets the peak and state 1 waits for the slope sign that opens a peak. State 2
        /// accumulates area until the sign flips at the apex. State 3 accumulates until the peak
        /// ends.
        /// </summary>
        private List<TmpPeak> procSamplesToPeaks(ITimedEventTable events)
        {

            bool state_Advance = false;
            bool state_Normal = false;
            bool state_Endtrack = false;
            int peakCounter = 0;
            Int16 i2TDs = 0;
            Byte i_state = 0;
            // Gain code and window length start from the value AnalysisTools returns for 50, until
            // a gain event replaces them.
            byte code = AnalysisTools.GetGainCode(50);
            int m = AnalysisTools.GetGainLength(code);
            // The same list object is cleared and returned on every call, and the caller drains it
            // by removing peaks.
            tmpPeaks.Clear();
            TmpPeak pk = new TmpPeak();

            for (Int16 sampleCounter = 0; sampleCounter < sData.Length; sampleCounter++)
            {
                if (peakCounter < events.Array.Count)
                {
                    ITimedEvent e = events.Array[peakCounter];
                    if (sampleCounter >= e.Ticks)
                    {
                        switch (e.Code)
                        {
                            case Codes.Timed_Advance_Off: state_Advance = false; i_state = 0; break;
                            case Codes.Timed_Advance_On: state_Advance = true; break;
                            case Codes.Timed_Normal_Mode: state_Normal = true; i_state = 0; break;
                            case Codes.Timed_Inverted_Mode: state_Normal = false; i_state = 0; break;
                            case Codes.Timed_Shutoff_Tracking_Off: state_Endtrack = false; break;
                            case Codes.Timed_Shutoff_Tracking_On: state_Endtrack = true; break;
                            default: //VISANC-398 set gain if there is a gain code
                                if (AnalysisTools.IsGainCode(e.Code))
                                {
                                    code = AnalysisTools.GetGainCode(e.Code);
                                    m = AnalysisTools.GetGainLength(code);
                                }
                                break;
                        }
                        peakCounter++;
                    }
                }

                int ratio_area = GetRatioArea(sampleCounter);
                if (sampleCounter + (m >> 1) < sData.Length)
                {
                    // The centered window must end before the last sample; positions where it
                    // would not get float.MinValue.
                    results2[sampleCounter] = this.GetAreaOverLine(sampleCounter, m >> 1);
                }
                else
                {
                    results2[sampleCounter] = float.MinValue;
                }
                // While advance is on, detection is held in state 0 and nothing is accumulated,
                // except that a peak already in state 3 is allowed to close.
                if (state_Advance == true && i_state != 3) { i_state = 0; continue; }

                bool ok = false;
                switch (i_state)
                {
                    // The decrement makes the loop re-run the same sample in state 1, so a peak
                    // can start on the sample that reset it.
                    case 0:
                        pk.maxTm = pk.startTm = 0;
                        pk.area = 0;
                        sampleCounter--;
                        i_state++;
                        break;

                    // Normal mode waits for a negative ratio and the other mode waits for a
                    // positive one. The start sample seeds the area.
                    case 1:
                        if (state_Normal == false)
                        { if (ratio_area > 0) ok = true; }
                        else
                        { if (ratio_area < 0) ok = true; }
                        if (ok)
                        {
                            pk.startTm = sampleCounter;
                            pk.startVl = this[sampleCounter];
                            pk.area = pk.startVl;
                            i_state++;
                        }
                        break;

                    // The apex is the first sample where the ratio sign turns opposite to the one
                    // that started the peak.
                    case 2:
                        pk.area += this.GetAreaFrac(sampleCounter);
                        if (state_Normal == false)
                        { if (ratio_area < 0) ok = true; }
                        else
                        { if (ratio_area > 0) ok = true; }
                        if (ok)
                        {
                            pk.maxTm = sampleCounter;
                            pk.rawHeight = this[sampleCounter];
                            if (state_Endtrack)
                            {
                                // With end tracking on, the peak is forced to end 1.5 rise lengths
                                // after the apex. Start 100 and apex 140 give a rise of 40, so 140
                                // + 40 + 20 = 200. Without tracking the limit is Int16.MaxValue.
                                i2TDs = (Int16)(pk.maxTm - pk.startTm);
                                i2TDs = (Int16)(pk.maxTm + i2TDs + (i2TDs >> 1));
                            }
                            else
                                i2TDs = (Int16)(Int16.MaxValue);
                            i_state++;
                        }
                        break;

                    case 3: // find end of peak
                        pk.area += GetAreaFrac(sampleCounter);
                        if (state_Normal == false)
                        { if (ratio_area >= 0) ok = true; }
                        else
                        { if (ratio_area <= 0) ok = true; }

                        // A peak ends when advance turns on, the ratio returns to zero or
                        // reverses, the tracking limit is reached, or the trace runs out.
                        if (state_Advance || ok || sampleCounter >= i2TDs || (sampleCounter + 1) == sData.Length)
                        {
                            // Peaks spanning fewer than m samples are dropped. The same object is
                            // then reset and reused by state 0.
                            if ((sampleCounter - (pk.startTm)) >= m)
                            {
                                pk.stopTm = sampleCounter;
                                pk.stopVl = this[pk.stopTm];
                                prepForStorage(pk, state_Normal);
                                if (isValidForStorage(pk) && tmpPeaks.Count < MAX_PEAKS)
                                    tmpPeaks.Add(pk);
                                // Once MAX_PEAKS peaks are stored, later detections are not added
                                // and a peak object that was not stored is reused as the scratch peak.
                                if (tmpPeaks.Count < MAX_PEAKS || tmpPeaks.Contains(pk))
                                    pk = new TmpPeak();
                            }

                            // Back to state 0, and the ending sample is re-run so it can start the
                            // next peak.
                            i_state = 0;
                            sampleCounter--;
                        }
                        break;

                    default: i_state = 0; break;
                }
            }

            return tmpPeaks;
        }

        /// <summary>
        /// Used to perform calculations in the execution loop
        /// </summary>
        private int[] rSamp = new int[7];

        /// <summary>
        /// Used as preallocated list in the execution loop
        /// </summary>
        private List<TmpPeak> tmpPeaks = new List<TmpPeak>();

        /// <summary>
        /// maximum number of peaks to detect
        /// </summary>
        const int MAX_PEAKS = 20;

        const int d2GainLen = 7;

        #endregion

        #region Internal Types

        /// <summary>
        /// Tmp 'Peak' primitive for characterizing 'Peaks' along a
        /// 1-d plane, such as a time-based plane.
        /// </summary>
        class TmpPeak
        {
            /// <summary>
            /// Tick positions and values for the start, apex and stop, plus the accumulated area.
            /// </summary>
            public int startTm, startVl;
            public int maxTm, rawHeight;
            public int stopTm, stopVl;
            public Int64 area;

            /// <summary>
            /// Writes seven tab-separated fields with no trailing newline; the two-decimal format
            /// applies to the integer start and stop ticks.
            /// </summary>
            public void ToCSV(StringBuilder sb)
            {
                sb.AppendFormat("{0:F2}\t{1}\t{2}\t{3}\t{4:F2}\t{5}\t{6}", this.startTm, this.startVl, this.maxTm, this.rawHeight, this.stopTm, this.stopVl, this.area);

            }

            /// <summary>
            /// Identifies the peak by its apex tick only.
            /// </summary>
            public override string ToString()
            {
                return string.Format("Peak @ {0}", this.maxTm);
            }
        }


        #endregion

    }
}
