/*
 * Turns a sampled trace into peaks and matches them to calibration records, and separately updates
 * calibration response factors from an earlier report. createResults first runs
 * procSamplesToPeaks, an event-driven per-sample state machine that fills the reused tmpPeaks
 * list. procPeaksViaCalTable then consumes that list, removing each peak as it is assigned to a
 * calibration record or bracket sum and appending leftovers as captured items. createResults does
 * nothing unless rpt.CalibrationTable and rpt.TimedEventTable are set, as populateExecutionTables
 * does. The static accum buffer is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SH = Mibedor.Devices.Utilities.AnalysisTools;

namespace Mibedor.Devices
{
	class SimulationGC : ATraceSimulator
	{
		// max peaks represents the estimated max number of peaks
		// found in a sample run
		const int MAX_PEAKS = 20;
		/// <summary>
		/// Scratch buffer for GetRatioArea(int); every call overwrites all seven slots, so it only
		/// holds the latest call's samples.
		/// </summary>
		private int[] rSamp = new int[7];

		private const int d2GainLen = 7;
		private const int noiseCount = 60;
		private const int PolySz = d2GainLen;
		private const int CoeffSz = PolySz + 1;
		private const int CoeffRowNum = CoeffSz;
		private const int CoeffColNum = CoeffSz + 1; // plus accum element support
		/// <summary>
		/// Derived sizes: PolySz 7, CoeffSz 8, CoeffLoopNum 15. CoeffLoopNum is the window used by
		/// GetAreaOverLine in detection and noise estimation, and the first sample position
		/// processed.
		/// </summary>
		private const int CoeffLoopNum = 2 * PolySz + 1;
		/// <summary>
		/// 23 slots: 15 power sums followed by 8 cross sums, the layout updateAccum writes into
		/// accum.
		/// </summary>
		private const int CoeffItemNum = CoeffLoopNum + CoeffSz;

		/// <summary>
		/// Working peak record in sample-index units; the *InfTm fields hold the slope turning
		/// points found by procSamplesToPeaks and are not copied into results.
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
			/// Appends seven tab-separated fields with no trailing newline; startTm and stopTm are
			/// ints, so F2 only adds ".00".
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
		/// Cleared and refilled by each procSamplesToPeaks call and returned by reference, so
		/// procPeaksViaCalTable's removals empty this same list.
		/// </summary>
		private List<TmpPeak> tmpPeaks = new List<TmpPeak>();


		/// <summary>
		/// A component is skipped when its retention is zero, its retention is at or past
		/// AnalysisTicks, or its factor is zero. Otherwise the first remaining report peak whose
		/// apex lies within RetentionTicks ± RetentionTicksDeviation gives a new Factor of raw
		/// value over Span. Skipped steps are gathered into one message box after EndUpdate. An
		/// exception cancels the pending updates instead.
		/// </summary>
		public override void UpdateCalibrationTable(AnalysisReportGroup rpt, IDeviceApplication iApp)
		{
			// calibrate
			if (rpt != null &&
				rpt.Results != null &&
				rpt.Results.Array.Count > 0)
			{
				// get current results into managed list
				List<IAnalysisResultItemTCD> peaks = new List<IAnalysisResultItemTCD>();
				// Copied into a local list so a matched peak can be removed, keeping one peak from
				// calibrating two components, without altering the report.
				for (int i = 0; i < rpt.Results.Array.Count; ++i) peaks.Add(rpt.Results.Array[i] as IAnalysisResultItemTCD);
				try
				{
					IMoleComponentCalTables calTables = iApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
					if (null != calTables)
					{
						IMoleComponentCalTable calTable = calTables.Tables[rpt.Results.CalibrationTableID];
						if (null != calTable)
						{
							iApp.BeginUpdate();
							List<string> ignoredComps = new List<string>();
							for (int i = 0; i < calTable.Array.Count; ++i)
							{
								IMoleComponentCalItemTCD calItem = calTable.Array[i] as IMoleComponentCalItemTCD;

								// check for 'zero' retention time, cannot process that
								if (calItem.RetentionTicks == 0)
								{
									ignoredComps.Add(String.Format("Ignoring calibration of component {0} - Retention Time set to 0", i));
								}
								else if (calItem.RetentionTicks >= calTable.AnalysisTicks) // check retention tick is less than analytical ticks
								{
									ignoredComps.Add(String.Format("Ignoring calibration of component {0} - Retention > analysis time", i));
								}
								else if (calItem.Factor == 0.0)
								{
									ignoredComps.Add(String.Format("Ignoring calibration of component {0} - Current RF == 0, must be > 0 to update", i));
								}
								else
								{
									bool calibrated = false;

									// Window example: RetentionTicks 300 with deviation 20 gives
									// 280..320; RetentionTicks 10 with deviation 20 clamps the
									// lower bound to 0, giving 0..30.
									UInt16 minRetentionTimeTicks = (UInt16)((calItem.RetentionTicks >= calItem.RetentionTicksDeviation) ?
										calItem.RetentionTicks - calItem.RetentionTicksDeviation : 0);
									UInt16 maxRetentionTimeTicks = (UInt16)(calItem.RetentionTicks + calItem.RetentionTicksDeviation);

									for (int f = 0; f < peaks.Count; ++f)
									{
										IAnalysisResultItemTCD result = peaks[f];
										if (result.MaxTm >= minRetentionTimeTicks && result.MaxTm <= maxRetentionTimeTicks)
										{
											long rawValue = 0;
											// Only Area and Height pick a value; any other method
											// leaves rawValue at 0, which is reported below as an
											// invalid raw value.
											switch (calItem.AnalysisMethod.Value)
											{
												case edbAnalyticalMethod.Area:
													rawValue = result.RawArea;
													break;
												case edbAnalyticalMethod.Height:
													rawValue = result.BitHeight;
													break;
											}

											if (calItem.ResponseFactorFixed)
											{
												ignoredComps.Add(String.Format("Ignoring RF update on component {0} - RF Fixed option is set", i));
											}
											else if (rawValue == 0)
											{
												ignoredComps.Add(String.Format("Ignoring RF update on component {0} - Raw value is invalid", i));
											}
											else
											{
												// Example: RawArea 50000 with Span 100 gives Factor
												// 500, which procPeaksViaCalTable later divides raw
												// values by.
												calItem.Factor = (double)rawValue / (double)calItem.Span;
											}

											// The retention time is written only when the update
											// method is Calibration. Every other method leaves it
											// unchanged and adds a note to the report.
											if (calItem.RetentionTimeUpdateMethod.Value != edbRetentionTimeUpdate.Calibration)
											{
												ignoredComps.Add(String.Format("Ignoring RT update on component {0} - RT is set on analysis only", i));
											}
											else
											{
												calItem.RetentionTicks = result.MaxTm;
											}
											calibrated = true;
											// Removing the used peak stops later components from
											// matching it; the break right after means the shifted
											// list is not walked further.
											peaks.RemoveAt(f);
											break;
										}
									}
									// Reached when no remaining report peak has its apex inside
									// the window, including when an earlier component already
									// consumed it.
									if (!calibrated)
									{
										ignoredComps.Add(String.Format("Ignoring calibration of component {0} - Raw component data not found", i));
									}
								}
							}
							iApp.EndUpdate(calTable);
							if (ignoredComps.Count > 0)
							{
								StringBuilder sb = new StringBuilder();
								for (int i = 0; i < ignoredComps.Count - 1; ++i)
								{
									sb.AppendFormat("{0}\n", ignoredComps[i]);
								}
								sb.Append(ignoredComps[ignoredComps.Count - 1]);
								XPlatformInterconnect.MessageBox(sb.ToString(), "Calibration Info.", MessageButtons.OK, MessageIcon.Information);
							}
						}
					}
				}
				catch (Exception ex)
				{
					// post exception
					XPlatformInterconnect.PostException(ex, true);

					// cancel calibration
					iApp.CancelUpdates();
				}
			}
		}

		protected override ITimedEventTable populateExecutionTables()
		{
			// Both tables are looked up with the same CalibrationTableID, so the timed events
			// follow the chosen calibration table.
			this.rpt.CalibrationTable = ATraceSimulator._getCalTable(this.iApp, this.rpt.Results.CalibrationTableID);
			this.rpt.TimedEventTable = ATraceSimulator._getTimedEvents(this.iApp, this.rpt.Results.CalibrationTableID);

			return this.rpt.TimedEventTable;
		}

		protected override void createResults()
		{
			if (this.rpt.CalibrationTable != null && this.rpt.TimedEventTable != null)
			{
				// Per-sample arrays sized to sData; procSamplesToPeaks stores d2ox and dg for each
				// classified sample in them.
				this.results2 = new float[this.sData.Length];
				this.results3 = new float[this.sData.Length];
				List<TmpPeak> peaks = procSamplesToPeaks(this.rpt.TimedEventTable.Events);
				procPeaksViaCalTable(this.rpt, peaks);
			}
		}

		/// <summary>
		/// Scans events in order for a bracket opened by code 31 and closed by code 30. It returns
		/// the midpoint of the first bracket strictly containing rt and sets startTm and endTm to
		/// that bracket's edges; otherwise it returns -1. Example: bracket 100..200 with rt 150
		/// returns 150. A 31 while a bracket is open, or a 30 while none is, is ignored.
		/// </summary>
		private int sumBracketTm(TDeviceArray<ITimedEvent> events, int rt, out int startTm, out int endTm)
		{
			bool bracketOn;
			int value = endTm = startTm = -1;
			bracketOn = false;
			for (int i = 0; i < events.Count; ++i)
			{
				ITimedEvent ev = events[i];
				if (!bracketOn)
				{
					if (ev.Code == 31)
					{
						bracketOn = true;
						startTm = ev.Ticks;
					}
				}
				else if (ev.Code == 30)
				{
					bracketOn = false;
					endTm = ev.Ticks;
					if (endTm > startTm)
					{
						if (startTm < rt && rt < endTm)
						{
							return startTm + (endTm - startTm) / 2;
						}
						else
						{
							// A closed bracket that misses rt resets both out values, so callers
							// see -1 edges after a miss.
							endTm = value = -1;
							startTm = value;
						}
					}
				}
			}
			return -1;
		}

		private long getPeakRawValue(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
		{
			// Area and FixedArea use area; every other method, Height and FixedHeight included,
			// uses rawHeight.
			if (calRecord.AnalysisMethod.Value == edbAnalyticalMethod.Area ||
				calRecord.AnalysisMethod.Value == edbAnalyticalMethod.FixedArea)
			{
				return pk.area;
			}
			else
			{
				return pk.rawHeight;
			}
		}

		/// <summary>
		/// Removes the triangle between the end values, (|stopVl - startVl| / 2) × width, from an
		/// area that prepForStorage already reduced by the lower end times width. Example: ends 100
		/// and 300 over width 51 subtract 5100. Widths of 2 or less are left as is, and the result
		/// is clamped at 0.
		/// </summary>
		private long doSlopeArea(TmpPeak pk)
		{
			long area = pk.area;
			int sTm = pk.stopTm - pk.startTm + 1;

			if (sTm > 2)
			{
				long lowValue = (pk.startVl < pk.stopVl) ? pk.startVl : pk.stopVl;
				long highValue = (pk.startVl > pk.stopVl) ? pk.startVl : pk.stopVl;
				long slopeArea = ((highValue - lowValue) >> 1) * sTm;

				area -= slopeArea;
			}
			return (area < 0) ? 0 : area;
		}

		/// <summary>
		/// Height above the straight line joining start and stop, read at maxTm. Example: start
		/// (100, 100), stop (200, 300), apex at 150, rawHeight 900 gives slope 2 and line value
		/// 200, so 900 + 100 - 200 = 800. The slope truncates by integer division, and the result
		/// is clamped at 0.
		/// </summary>
		private int doSlopeHeight(TmpPeak pk)
		{
			int height = pk.rawHeight;
			int slope = (pk.stopVl - pk.startVl) / (pk.stopTm - pk.startTm);
			int refHeight = slope * (pk.maxTm - pk.startTm) + pk.startVl;
			int low = Math.Min(pk.stopVl, pk.startVl);
			height += low;
			height -= refHeight;
			return (height < 0) ? 0 : height;
		}

		/// <summary>
		/// With the Slope method this rewrites pk in place, so a peak must pass through once; both
		/// callers remove it from the list as they process it.
		/// </summary>
		private long procPeakRawData(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
		{
			if (pk != null)
			{
				if (calRecord.BaselineRemovalMethod.Value == edbBaselineMethod.Slope)
				{
					pk.rawHeight = doSlopeHeight(pk);
					pk.area = doSlopeArea(pk);
				}
				return getPeakRawValue(calRecord, pk);
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Divides slope-corrected height (Height, FixedHeight) or slope-corrected area (otherwise)
		/// by Factor without changing pk; 0 when the peak or record is missing or Span or Factor is
		/// zero.
		/// </summary>
		private float testPeakRawData(IMoleComponentCalItemTCD calRecord, TmpPeak pk)
		{
			float rv = 0;
			if( pk != null &&
				calRecord != null &&
				calRecord.Span != 0 &&
				calRecord.Factor != 0)
			{
				long raw;

				if(calRecord.AnalysisMethod.Value == edbAnalyticalMethod.Height ||
					calRecord.AnalysisMethod.Value == edbAnalyticalMethod.FixedHeight)
				{
					raw = doSlopeHeight(pk);
				}
				else
				{
					raw = doSlopeArea(pk);
				}
				rv = (float)((double)raw / calRecord.Factor);
			}
			return rv;
		}

		/// <summary>
		/// Merges every peak whose apex lies strictly inside (start, stop) into one synthetic peak
		/// centred on the bracket. Each merged peak is removed from the array, so it cannot also be
		/// matched on its own. Start and stop values take the lowest of the merged peaks. If no
		/// peak falls inside, null is returned.
		/// </summary>
		private TmpPeak procSummation(IMoleComponentCalItemTCD calRec, List<TmpPeak> array, UInt32 start, UInt32 stop)
		{
			// Both start at Int32.MaxValue so the first merged peak always replaces them.
			TmpPeak pk = new TmpPeak();
			pk.startVl = Int32.MaxValue;
			pk.stopVl = Int32.MaxValue;
			// Bracket midpoint, e.g. 100..200 gives 150; the merged result is reported at this
			// apex.
			pk.maxTm = (UInt16)(start + ((stop - start) >> 1));
			pk.area = 0;
			UInt32 duration = 0;

			for (int i = 0; i < array.Count; ++i)
			{
				if (start < array[i].maxTm && array[i].maxTm < stop)
				{
					TmpPeak pk2 = array[i];
					// i-- offsets the removal so the element shifted into slot i is still tested.
					array.RemoveAt(i--);

					if (pk2.startVl < pk.startVl) pk.startVl = pk2.startVl;
					if (pk2.stopVl < pk.stopVl) pk.stopVl = pk2.stopVl;

					// apply precise calculation
					procPeakRawData(calRec, pk2);

					// accumulate area, height and duration
					pk.area += pk2.area;
					// Heights are summed, so two bracketed peaks of 400 report 800 for the cutoff
					// check and Height methods.
					pk.rawHeight += pk2.rawHeight;
					duration += (UInt16)(pk2.stopTm - pk2.startTm);
				}
			}
			// Also null when the merged widths sum to zero; those peaks stay removed from the
			// list.
			if (duration == 0)
				return null;
			// shorten duration
			duration = (duration != 0) ? (duration - 1) >> 1 : 0;
			// Half of the summed width less one on each side: widths 40 and 21 give 61, then 30,
			// so midpoint 150 yields 120..180.
			pk.startTm = (UInt16)(pk.maxTm - duration);
			pk.stopTm = (UInt16)(pk.maxTm + duration);

			return pk;
		}

		/// <summary>
		/// Takes and removes the peak whose apex is nearest RetentionTicks within the deviation; a
		/// tie keeps the earlier peak. Example: retention 300, deviation 20, apexes 285 and 310
		/// give distances 15 and 10, so 310 wins.
		/// </summary>
		private TmpPeak _locateCalTableMatch(IMoleComponentCalItemTCD calRecord, List<TmpPeak> array)
		{
			int index = -1;
			int diff = 0;

			int timeDeviation = calRecord.RetentionTicksDeviation;
			int retTm = calRecord.RetentionTicks;

			for (int i = 0; i < array.Count; ++i)
			{
				int delTm = Math.Abs(retTm - array[i].maxTm);
				if (delTm <= timeDeviation)
				{
					bool use = false;
					if (index == -1) use = true;
					else if (delTm < diff) use = true;

					if (use)
					{
						index = i;
						diff = delTm;
					}
				}
			}

			TmpPeak pk = (index >= 0) ? array[index] : null;

			if (index >= 0) array.RemoveAt(index);

			return pk;
		}

		/// <summary>
		/// Times are cast to UInt16; the inflection fields and maxDeriv are not carried over.
		/// </summary>
		private static void _transfer(IAnalysisResultItemTCD item, TmpPeak pk)
		{
			item.StartTm = (UInt16)pk.startTm;
			item.StartVl = pk.startVl;
			item.MaxTm = (UInt16)pk.maxTm;
			item.BitHeight = pk.rawHeight;
			item.StopTm = (UInt16)pk.stopTm;
			item.StopVl = pk.stopVl;
			item.RawArea = pk.area;
		}

		/// <summary>
		/// Resets every result slot up to capacity, then adds one result per calibration record in
		/// table order, carrying its PivotID. A record whose retention lies in a 31/30 bracket
		/// takes the bracket sum, any other its nearest peak. Leftover peaks follow as Captured
		/// until Length slots are used; any beyond stay in the list.
		/// </summary>
		private void procPeaksViaCalTable(AnalysisReportGroup rpt, List<TmpPeak> array)
		{
			rpt.IApp.BeginUpdate();
			// erase contents from rpt.Results
			double totalArea = 0;
			int peakOnTm;
			int peakOffTm;
			double result;

			// Runs to Length, not Count, so slots beyond the previous count are reset too.
			for (int i = 0; i < rpt.Results.Array.Length; ++i)
			{
				IAnalysisResultItemTCD item = rpt.Results.Array.GetAbsItem(i) as IAnalysisResultItemTCD;
				item.PivotID = -1;
				item.State = edbItemsStateTCD.Invalid;
				item.StartTm = item.MaxTm = item.StopTm = 0;
				item.StartVl = item.BitHeight = item.StopVl = 0;
				item.RawArea = 0;
			}
			rpt.Results.Array.Count = 0;

			totalArea = 0;
			for (int i = 0; i < rpt.CalibrationTable.Array.Count; ++i)
			{
				// iterate over CalTable
				IMoleComponentCalItemTCD calRecord = rpt.CalibrationTable.Array[i] as IMoleComponentCalItemTCD;

				// add result item
				IAnalysisResultItemTCD itemResult = (rpt.Results.Array.Add() as IAnalysisResultItemTCD);
				itemResult.PivotID = calRecord.PivotID;

				// find beginning of array from CalTable
				result = 0;
				TmpPeak pk = null;
				// CycleSeconds × 15 cast to UInt16; records with RetentionTicks 0 or at or above
				// this stay unmatched.
				UInt16 cycleTicks = (UInt16)(rpt.Results.CycleSeconds * 15);
				if (calRecord != null && (calRecord.RetentionTicks > 0 && calRecord.RetentionTicks < cycleTicks))
				{
					int bracketMid = sumBracketTm(rpt.TimedEventTable.Events, calRecord.RetentionTicks, out peakOnTm, out peakOffTm);
					// Positive only when a bracket contains the retention time; otherwise the
					// nearest single peak is used.
					if (bracketMid > 0)
					{
						pk = procSummation(calRecord, array, (UInt32)peakOnTm, (UInt32)peakOffTm);
						if (pk != null) result = getPeakRawValue(calRecord, pk);
					}
					else
					{
						pk = _locateCalTableMatch(calRecord, array);
						result = procPeakRawData(calRecord, pk);
					}
				}

				if (pk != null)
				{
					if (calRecord.Factor != 0)
					{
						// Example: raw 40000, Factor 500, B 2 gives 82; a positive Cutoff zeroes
						// it when rawHeight is below Cutoff. The peak is transferred either way.
						result = result / calRecord.Factor;
						result += calRecord.B;

						if (calRecord.Cutoff > 0)
							if (pk.rawHeight < calRecord.Cutoff)
								result = 0;
					}
					else
					{
						result = 0;
					}

					_transfer(itemResult, pk);

					itemResult.State = edbItemsStateTCD.Processed;
					totalArea += result;
				}
			}

			// Taking from the front keeps leftovers in detection order.
			while (array.Count > 0 && rpt.Results.Array.Count < rpt.Results.Array.Length)
			{
				IAnalysisResultItemTCD itemResult = (rpt.Results.Array.Add() as IAnalysisResultItemTCD);
				_transfer(itemResult, array[0]);
				itemResult.State = edbItemsStateTCD.Captured;
				array.RemoveAt(0);
			}

			rpt.IApp.EndUpdate();
		}

		/// <summary>
		/// Linear interpolation: x 10.25 with this[10] 100 and this[11] 200 gives 125, truncated to
		/// int.
		/// </summary>
		private int GetSampleValue(float x)
		{
			int v = (int)x;
			float m1 = this[v];
			float p1 = this[v + 1];
			float v1 = x - v;

			return (int)((p1 - m1) * v1 + m1);
		}

		#region AnalysisTools.cs

		/// <summary>
		/// Sums gainLength samples ending at sampleIndex and subtracts the trapezoid under the
		/// chord between the window's end samples. The result is negative where the signal sags
		/// below that chord. Example: samples 10, 20, 10 give 40 - 30 = 10. Windows of 2 or fewer
		/// return 0.
		/// </summary>
		private int GetAreaOverLine(int sampleIndex, int gainLength)
		{
			if(gainLength > 2)
			{
				int startIdx = sampleIndex;
				long realArea = 0;

				// add raw value areas 
				for (int i = 0; i < gainLength; ++i)
					realArea += this[startIdx--];

				// calculate area of slope
				int high = this[sampleIndex];
				int low = this[sampleIndex - (gainLength - 1)];
				long minLvl = (high < low) ? high : low;
				long maxLvl = (high < low) ? low : high;
				long slopeArea = ((((maxLvl - minLvl) >> 1) + minLvl) * gainLength);

				// calculate net area
				realArea -= slopeArea;

				// return net area
				return (int)realArea;
			}
			else return 0;
		}

		/// <summary>
		/// Reads samples sIndex+3 down to sIndex-3 into rSamp, sums them, and divides by first
		/// minus last when nonzero; integer division truncates.
		/// </summary>
		private int GetRatioArea(int sIndex)
		{
			sIndex += 3;
			int realArea = 0;
			int d3ofZero;

			for (int i = 0; i < d2GainLen; i++)
			{
				rSamp[i] = this[sIndex--];
				realArea += rSamp[i];
			}

			d3ofZero = rSamp[0] - rSamp[6];
			if (d3ofZero != 0) realArea /= d3ofZero;

			return realArea;
		}

		/// <summary>
		/// Example: 5, 7, 3 sum to 15; first minus last is 2, giving 7.
		/// </summary>
		private int GetRatioArea(int[] array)
		{
			int realArea = 0;
			int d3ofZero;

			for (int i = 0; i < array.Length; i++)
				realArea += array[i];

			d3ofZero = array[0] - array[array.Length - 1];
			if (d3ofZero != 0) realArea /= d3ofZero;

			return realArea;
		}

		/// <summary>
		/// Weighted average of array[i] - array[i+1] for i from 1 to Length-2; the pair at index 0
		/// is unused. For seven elements the weights are 1, 2, 3, 2, 1 and totWeight ends at 9,
		/// giving a slope centred on element 3 that is positive when newer values exceed older
		/// ones.
		/// </summary>
		private int GetMomentum(int[] array)
		{
			int scalar;
			int midPoint;
			int totWeight;
			int momentum;

			midPoint = (array.Length >> 1);
			scalar = 1;
			totWeight = 1;
			momentum = 0;

			for (int i = 1; i < array.Length - 1; ++i)
			{
				int slope = (array[i] - array[i + 1]) * scalar;

				if (i < midPoint)
					++scalar;
				else
					--scalar;

				totWeight += scalar;

				momentum += slope;
			}
			return momentum / totWeight;
		}

		/// <summary>
		/// Clamps the index to the list ends; an empty list throws.
		/// </summary>
		private static int GetSampleValue(int index, List<int> array)
		{
			if (index < 0) return array[0];
			else if (index < array.Count) return array[index];
			else return array[array.Count - 1];
		}

		#endregion

		/// <summary>
		/// Current sample plus half the absolute step from the previous one, e.g. 100 then 140
		/// gives 160.
		/// </summary>
		private int GetAreaFrac(int index)
		{
			int b = this[index];
			int a = this[index - 1];
			int avg = Math.Abs(b - a);

			return b + (avg >> 1);
		}

		/// <summary>
		/// Mean of 15 area-over-line values whose 15-sample windows end at sIndex through
		/// sIndex+14.
		/// </summary>
		private int GetEndPoint(int sIndex)
		{
			int endPoint = 0;
			for (int i = 0; i < CoeffLoopNum; ++i)
				endPoint += GetAreaOverLine(sIndex + i, CoeffLoopNum);
			return endPoint / CoeffLoopNum;
		}

		/// <summary>
		/// Fits a straight line between averaged area-over-line values at both ends of the noise
		/// span. It then takes the root mean square of 60 values about that line, dividing by 59.
		/// Example: residuals all ±3 give 540 / 59 = 9 in integer division, root 3. The result is
		/// at least 1, and exactly 1 when tData has 60 entries or fewer.
		/// </summary>
		private int GetStandardDev()
		{
			int rv = 0;
			if (tData != null && tData.Length > noiseCount)
			{
				int stTm = GetEndPoint(0);
				int edTm = GetEndPoint(noiseCount + CoeffLoopNum); // get areas from 0 -> 60 (datalogger noise)
				int step = (edTm - stTm) / noiseCount;
				long sqr = 0;
				for (int i = 0; i < noiseCount; ++i)
				{
					int idx0 = step * i + stTm;
					int idx1 = GetAreaOverLine(i + CoeffLoopNum, CoeffLoopNum) - idx0; // get areas from 15 -> 75 (skip datalogger noise)
					sqr += (idx1 * idx1);
				}
				sqr /= (noiseCount - 1);
				double sqr2 = Math.Sqrt(sqr);
				rv = (int)sqr2;
			}
			return (rv < 1) ? 1 : rv;
		}

		/// <summary>
		/// Reads height and area from a flat baseline at the lower end value, or for an inverted
		/// peak flips them about the higher one. Example: ends 100 and 300 at width 51 lower the
		/// height by 100 and the area by 5100. startVl and stopVl keep their values.
		/// </summary>
		private void prepForStorage(TmpPeak pk, bool invert)
		{
			long tks = pk.stopTm - pk.startTm + (long)1;
			if (!invert)
			{
				// report raw peak as if x axis (aka baseline) is at zero 
				int baseLine = Math.Min(pk.startVl, pk.stopVl);
				pk.rawHeight -= baseLine;
				long offset = (long)baseLine * tks;
				pk.area -= offset;
			}
			else
			{
				// report raw peak as if x axis (aka baseline) is at zero 
				int baseLine = Math.Max(pk.startVl, pk.stopVl);
				pk.rawHeight = baseLine - pk.rawHeight;
				long offset = (long)baseLine * tks;
				pk.area = offset - pk.area;
			}
		}

		/// <summary>
		/// Keeps peaks taller than 5000, or taller than 1000 with area above 1,000,000; height 3000
		/// with area 500,000 is rejected.
		/// </summary>
		private bool isValidForStorage(TmpPeak pk)
		{
			if ( ( ( ( pk.rawHeight > 1000) && (pk.area > 1000000) ) || (pk.rawHeight > 5000)))
				return true;
			return false;
		}

		/// <summary>
		/// Seeds a candidate at the detection sample, with its area holding that one sample value.
		/// </summary>
		private void startPeak(int sIndex, int signalValue, int deriv, TmpPeak pk)
		{
			pk.startTm = pk.maxTm = sIndex;
			pk.startVl = pk.rawHeight = signalValue;
			pk.area = pk.startVl;

			// maxInf: a plateau equates to a negative slope of zero 
			pk.maxInfTm = sIndex;
			pk.maxInfVl = signalValue;

			pk.maxDeriv = deriv;
		}

		/// <summary>
		/// Static, so shared by every instance. updateAccum adds x through x^15 into slots 0-14 and
		/// y·x through y·x^8 into slots 15-22.
		/// </summary>
		private static double[] accum = new double[CoeffItemNum];
		private static void clearAccum()
		{
			for (int i = 0; i < accum.Length; ++i)
				accum[i] = 0;
		}
		private static void updateAccum(double dependant, double independant)
		{
			double p = independant;
			for (int i = 0; i < CoeffLoopNum; ++i)
			{
				accum[i] += p;
				if (i < CoeffSz)
					accum[CoeffLoopNum + i] += (dependant * p);
				p *= independant;
			}
		}
		
		/// <summary>
		/// States 0-5 run per sample. A candidate starts when the curvature measure d2ox drops
		/// below minus the noise level while its slope dg is negative. dg must then turn positive,
		/// negative and positive again, giving the start, apex and stop inflections. The bounds are
		/// then extended and the peak closed. Peaks wider than gn between inflections are
		/// baseline-corrected and kept if isValidForStorage passes.
		/// </summary>
		private List<TmpPeak> procSamplesToPeaks(TDeviceArray<ITimedEvent> events)
		{
			int sd;
			int dg;
			int d2ox;
			int d2oy;
			bool useBn = false;
			bool invert = false;
			bool c0FND;
			int ePtr = 0;
			int cyx = 0;
			int svTm;
			const int vPeak = 3;
			const int sScalar = 1;
			int[] d0s = new int[d2GainLen];
			byte oProc = 0;
			byte g = SH.GetGainCode(50);
			int gn = SH.GetGainLength(g);
			TmpPeak pk = new TmpPeak();
			svTm = 0;

			tmpPeaks.Clear();
			sd = GetStandardDev();
			// Requires at least 100 samples in the result arrays.
			for(int i=0;i<100;++i)
			{
				results2[i] = 0;
				results3[i] = 0;
			}
			for (int tmPos = CoeffLoopNum; tmPos < sData.Length; ++tmPos)
			{
				// A 15-sample window ending three samples back (tmPos-17..tmPos-3) has its
				// midpoint at tmPos-10, so d0s[3] is centred on cyx.
				cyx = tmPos - 10;
				// At most one event is applied per sample, in list order, once cyx reaches its
				// Ticks. Events sharing a tick act on successive samples, and an unreached event
				// holds back the later ones.
				if (ePtr < events.Count)
				{
					ITimedEvent evt = events[ePtr];
					if (cyx >= evt.Ticks)
					{
						switch (evt.Code)
						{
							case 4: // Baselining Off
								useBn = false;
								oProc = 0;
								break;
							case 5: // Baselining On
								useBn = true;
								break;
							case 33: // Invert
								invert = true;
								oProc = 0;
								break;
							case 32: // No Invert
								invert = false;
								oProc = 0;
								break;
							default:
								if (SH.IsGainCode(evt.Code))
								{
									g = SH.GetGainCode(evt.Code);
									gn = SH.GetGainLength(g);
								}
								break;
						}
						++ePtr;
					}
				}

				// move data into discrete D0
				for (int i = d0s.Length - 1; i > 0; --i)
					d0s[i] = d0s[i - 1];
				// After the shift d0s[0] holds the newest window and d0s[6] the oldest.
				d0s[0] = GetAreaOverLine(tmPos, CoeffLoopNum);

				dg = GetMomentum(d0s); // first derivative of d0; smoothed
				d2ox = d0s[3]; // first derivative of zero sample (index 3)
				d2oy = this[cyx];

				// Stored before inversion, so these arrays keep their uninverted sign.
				results2[cyx] = d2ox;
				results3[cyx] = dg;

				// While event 5's flag is on, detection is suspended. The state returns to 0 each
				// sample and no area or apex is tracked, so a candidate in progress is dropped.
				if (useBn)
				{
					if (oProc == 6)
					{
						tmpPeaks.Add(pk);
						svTm = cyx;
						pk = new TmpPeak();
					}
					oProc = 0;
					continue;
				}

				// Negating both signals lets the same thresholds find downward peaks; the apex
				// test below flips with them.
				if (invert)
				{
					d2ox *= -1;
					dg *= -1;
				}

				c0FND = false;
				if (oProc > 0)
				{
					// While a candidate is open, every sample adds to its area; the apex follows
					// the highest sample, or the lowest when inverted.
					pk.area += GetAreaFrac(cyx);
					if (!invert)
					{
						if (pk.rawHeight < d2oy)
							c0FND = true;
					}
					else
					{
						if (pk.rawHeight > d2oy)
							c0FND = true;
					}
					if (c0FND)
					{
						pk.rawHeight = d2oy;
						pk.maxTm = cyx;
					}
					if (d2ox > pk.maxDeriv)
					{
						pk.maxDeriv = d2ox;
					}
				}
				else
				{
					clearAccum();
				}
				c0FND = false;

				switch (oProc)
				{
					case 0:
						if (d2ox < -sd && dg < 0)
						{
							startPeak(cyx, d2oy, d2ox, pk);
							++oProc;
						}
						break;
					case 1:
						if (dg > 0)
						{
							int dt = cyx - pk.startTm;
							// A dg sign change within gn/4 samples of the start counts as noise
							// and drops the candidate.
							if (dt > (gn / 4))
							{
								pk.startInfTm = cyx;
								++oProc;
							}
							else oProc = 0;
						}
						break;
					case 2:
						if (dg < 0)
						{
							pk.maxInfTm = cyx;
							pk.maxInfVl = d2oy;
							++oProc;
						}
						break;
					case 3:
						if (dg > 0)
						{
							pk.stopInfTm = cyx;
							// If no sample rose above the start value, the dg turning point from
							// state 2 is used as the apex.
							if (pk.startVl >= pk.rawHeight)
							{
								pk.maxTm = pk.maxInfTm;
								pk.rawHeight = pk.maxInfVl;
							}
							// Bounds reach three times the inflection-to-apex distance: apex 500
							// with inflections 480 and 530 gives 440 and 590. The start is kept
							// after the last stored peak (svTm + 1) and the stop at or before
							// Length - 1.
							int tksPriorMax = (pk.maxTm - pk.startInfTm) * vPeak * sScalar;
							pk.startTm = Math.Max(svTm + 1, pk.maxTm - tksPriorMax);
							int tksAfterMax = (pk.stopInfTm - pk.maxTm) * vPeak * sScalar;
							pk.stopTm = Math.Min(((int)Length) - 1, pk.maxTm + tksAfterMax);
							++oProc;
						}
						break;
					case 4:
						// Leaves state 4 at the stop bound or when dg turns negative again.
						if (cyx >= pk.stopTm || dg < 0)
						{
							++oProc;
						}
						break;
					case 5:
						// Ends at the stop bound, reading its sample, or earlier where dg turns
						// positive.
						if (cyx >= pk.stopTm)
						{
							pk.stopVl = this[pk.stopTm];
							oProc = 0;
						}
						else if (dg > 0)
						{
							pk.stopTm = cyx;
							pk.stopVl = d2oy;
							oProc = 0;
						}
						
						if (oProc == 0)
						{
							// Width is judged between inflections, not the extended bounds; svTm
							// moves only when a peak is kept.
							if (pk.stopInfTm - pk.startInfTm > gn)
							{
								prepForStorage(pk, invert);
								if (isValidForStorage(pk))
								{
									tmpPeaks.Add(pk);
									svTm = cyx;
								}
							}
							// A new object each time, so a stored peak is not overwritten by the
							// next candidate.
							pk = new TmpPeak();
						}
						break;
					default:
						oProc = 0;
						break;
				}
			}

			return tmpPeaks;
		}

		public SimulationGC()
		{
		}

		/// <summary>
		/// Returns true for every results index.
		/// </summary>
		protected override bool autoScale(int resultsIndex)
		{
			return true;
		}
	}
}
