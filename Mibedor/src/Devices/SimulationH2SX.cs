/*
 * Simulates the analysis of a recorded trace in two component slots. procSamples loads each slot
 * from the report's calibration entries and results, picks a zero tick, then walks the ticks. At
 * each tick it updates a slot's running minimum, slope and polynomial sums until an end condition
 * closes the slot. Channel 0's values go into the inherited results2 array. UpdateCalibrationTable
 * separately copies each completed report entry into the live calibration table, matched by pivot
 * index. All methods share the base class's rpt, iApp, tData and results fields.
 */
using System;

using Mibedor.Devices;


namespace Mibedor.Devices
{
	#region SimulationH2SX

	internal class SimulationH2SX : ATraceSimulator
	{
		#region Setup

		#region Constants && inline functions

		/// <summary>
		/// Number of component slots procSamples creates; _initializeAnalysisRuntime maps
		/// calibration entry i onto slot i.
		/// </summary>
		const int MAX_COMPONENTS = 2;
		/// <summary>
		/// Multiplier applied to every slope before gain and offset in _calcComponentValue.
		/// </summary>
		const float FudgeFactor = 32.0f;

		// rra has 150 sec worth of samples
		const ushort RRA_WIDTH = 150;
		const float RRAGAIN = 1000000;

		/// <summary>
		/// Fourth-degree fit of slope against fx: 5 coefficients, 9 power sums (x^0..x^8) and 14
		/// accumulator slots, the last 5 holding y*x^0..y*x^4.
		/// </summary>
		const int RRA_POLYSZ = 4;
		const int RRA_COEFFSZ = RRA_POLYSZ + 1;
		const int RRA_ARRAYROWNUM = RRA_COEFFSZ;
		const int RRA_ARRAYCOLNUM = RRA_ARRAYROWNUM + 1;
		const int RRA_ARRAYLOOPNUM = RRA_COEFFSZ * 2 - 1;
		const int RRA_ARRAYITEMNUM = RRA_ARRAYLOOPNUM + RRA_ARRAYROWNUM;

		/// <summary>
		/// Fifth-degree fit of signal against ticks since start: 6 coefficients, 11 power sums and
		/// 17 accumulator slots, the last 6 holding y*x^0..y*x^5.
		/// </summary>
		const int ANA1_POLYSZ = 5;
		const int ANA1_COEFFSZ = ANA1_POLYSZ + 1;
		const int ANA1_ARRAYROWNUM = ANA1_COEFFSZ;
		const int ANA1_ARRAYCOLNUM = ANA1_ARRAYROWNUM + 1;
		const int ANA1_ARRAYLOOPNUM = ANA1_COEFFSZ * 2 - 1;
		const int ANA1_ARRAYITEMNUM = ANA1_ARRAYLOOPNUM + ANA1_ARRAYROWNUM;

		/// <summary>
		/// Piece Superstructure
		/// </summary>
		class SUPERSTRUCTURE
		{
			public float calSpan;

			public uint chID;

            /// <summary>
            /// Running minimum of the converted signal; _calcChannelStep only ever lowers it, and
            /// _initializeZero resets it to the zero-tick value.
            /// </summary>
            public float mV;
			/// <summary>
			/// Zero-tick value minus the running minimum, so never negative once the slot is
			/// zeroed; it drives the start, RRA and end thresholds.
			/// </summary>
			public float mVDeltaZero;
			/// <summary>
			/// Signal fall per tick; positive while the signal drops.
			/// </summary>
			public float dvdt;
			/// <summary>
			/// ln(mVDeltaZero + 10) when the RRA branch runs, else 0; it is the x of the RRA fit
			/// and of rraCoeff.
			/// </summary>
			public double fx;

			public IAnalysisResultCalItemPD lpCal;
			public IAnalysisResultItemPD    lpCmp;
			public IListBasic<int>          lpStream;
			public IAnalogIn             ai;

			/// <summary>
			/// Loaded from the calibration entry's Coefficients, so that array must hold at least
			/// RRA_COEFFSZ values.
			/// </summary>
			public double[] rraCoeff     = new double[RRA_COEFFSZ];
			/// <summary>
			/// Running normal-equation sums of dvdt against fx, cleared whenever the RRA condition
			/// fails.
			/// </summary>
			public double[] rraArray     = new double[RRA_ARRAYITEMNUM];
			/// <summary>
			/// Running normal-equation sums of mV against ticks since TicksAtStart, fitted by
			/// _onEndOfSample.
			/// </summary>
			public double[] ana2Array    = new double[ANA1_ARRAYITEMNUM];
		}
		#endregion
		#endregion

		#region ATraceSimultator implementation

		/// <summary>
		/// Always false, so results from this simulator are never auto-scaled.
		/// </summary>
		protected override bool autoScale(int resultsIndex) { return false; }

		/// <summary>
		/// This is a method that should be overridden to handle dynamic calibration. 
		/// </summary>
		/// <param name="rpt"></param>
		/// <param name="iApp"></param>
		public override void UpdateCalibrationTable(AnalysisReportGroup rpt, IDeviceApplication iApp)
		{
			if (rpt != null && rpt.Results != null)
			{
				// The live table is looked up by the results' table ID and updated in place from
				// the report's own CalibrationTable.
				IMoleComponentCalTable iCalTable = _getCalTable(iApp, rpt.Results.CalibrationTableID);
				if (iCalTable != null)
				{
					for (int i = 0; i < rpt.Results.Array.Count; i++)
					{
						try
						{
							IAnalysisResultItemPD lpCmp = rpt.Results.Array[i] as IAnalysisResultItemPD;

							// Only items that reached Completed are copied; each item is handled
							// in its own try block, so a failing item is posted and the loop goes
							// on to the next one.
							if (lpCmp.State == edbItemsStatePD.Completed)
							{
								int indx = lpCmp.PivotID;

								// PivotID is used as the index into both the live and the report
								// table, so both must list entries in the same positions.
								IMoleComponentCalItemPD iCalCmp = iCalTable.Array[indx] as IMoleComponentCalItemPD;
								IMoleComponentCalItemPD iRptCmp = rpt.CalibrationTable.Array[indx] as IMoleComponentCalItemPD;

								if (iCalCmp != null && iRptCmp != null)
									iCalCmp.Translate(iRptCmp);
							}
						}
						catch (Exception ex)
						{
							XPlatformInterconnect.PostException(ex, true);
						}
					}
				}
			}
		}

		protected override void createResults()
		{
			// Does nothing unless both tables are set, which populateExecutionTables does.
			if (rpt.CalibrationTable != null && rpt.TimedEventTable != null)
			{
				results2 = new float[tData.Length];
				results3 = new float[tData.Length];

				// float.MinValue marks ticks that receive no computed value; procSamples only
				// writes results2, and only for channel 0.
				for (int j = 0; j < results2.Length; j++) { results2[j] = float.MinValue; results3[j] = float.MinValue; }
				
				SUPERSTRUCTURE[] channels = procSamples(tData.Cycle, rpt);
			}
		}

		/// <summary>
		/// Loads the calibration table and the timed events for the same table ID into the report,
		/// and returns the events.
		/// </summary>
		protected override ITimedEventTable populateExecutionTables()
		{
			rpt.CalibrationTable = _getCalTable(iApp, rpt.Results.CalibrationTableID);
			rpt.TimedEventTable  = _getTimedEvents(iApp, rpt.Results.CalibrationTableID);

			return rpt.TimedEventTable;
		}

		#endregion

		#region update

		private void update(AnalysisReportGroup rpt, IDeviceApplication iApp)
        {
            if (rpt != null && rpt.Results != null)
            {
                IMoleComponentCalTable iCalTable = _getCalTable(iApp, rpt.Results.CalibrationTableID);
                if (iCalTable != null)
                {
                    for (int i = 0; i < rpt.Results.Array.Count; i++)
                    {
                        try
                        {
                            IAnalysisResultItemPD lpCmp = rpt.Results.Array[i] as IAnalysisResultItemPD;

                            if (lpCmp.State == edbItemsStatePD.Completed)
                            {
                                int indx = lpCmp.PivotID;

                                IMoleComponentCalItemPD iCalCmp = iCalTable.Array[indx] as IMoleComponentCalItemPD;
                                IMoleComponentCalItemPD iRptCmp = rpt.CalibrationTable.Array[indx] as IMoleComponentCalItemPD;

                                if (iCalCmp != null && iRptCmp != null)
                                    iCalCmp.Translate(iRptCmp);
                            }
                        }
                        catch (Exception ex)
                        {
                            XPlatformInterconnect.PostException(ex, true);
                        }
                    }
                }
            }
		}

		void update(SUPERSTRUCTURE[] channels, AnalysisReportGroup rpt, IDeviceApplication iApp)
		{
			if (channels != null && rpt != null)
			{
				IMoleComponentCalTable iCalTable = _getCalTable(iApp, rpt.Results.CalibrationTableID);
				if (iCalTable != null)
				{
					for (int i = 0; i < channels.Length; i++)
					{
						if (channels[i].lpCmp != null && channels[i].lpCmp.State == edbItemsStatePD.Completed)
						{
							IMoleComponentCalItemPD iCmp = iCalTable.Array.GetAbsItem(channels[i].lpCmp.PivotID) as IMoleComponentCalItemPD;

							if (iCmp != null)
							{
								float ticksAtZero     = (float)  (channels[i].lpCmp.TicksAtEnd - channels[i].lpCmp.TicksAtStart);   
								float sensorValAtZero = (float)  (channels[i].lpCmp.SensorValueAtStart - channels[i].lpCmp.SensorValueAtEnd);
								float dvdt            = sensorValAtZero / ticksAtZero * FudgeFactor;

								float calSpan = iCmp.Span;
								float calOffs = 0.0f;
								float calGain = dvdt;

								float calComp = calGain - (float)iCmp.B;

								// Calculate new Gain factor if not zero span;
								if (calSpan != 0.0f && calComp != 0.0f)
								{
									float factor = calSpan / calComp;

									iCmp.Factor = factor;

									double[] Coeff = new double[RRA_COEFFSZ];

									// Calculate new Coefficients based on new Gain Factors
									_calcCoefficients(channels[i].rraArray, RRA_COEFFSZ, RRA_ARRAYCOLNUM, Coeff);

									float[] f = new float[Coeff.Length];
									for (int n = 0; n < f.Length; n++) f[n] = (float)Coeff[n];
									iCmp.Coefficients = f;
								}
							}
						}
					}
				}
			}
		}

		#endregion

		#region Sub-Calculations

		/// <summary>
		/// Evaluates coeff[0] + coeff[1]*fx + ... up to coeffCount terms; e.g. fx = 2 with {1, 3,
		/// 0.5} gives 1 + 6 + 2 = 9.
		/// </summary>
		float _convertFxToY(double fx, double[] coeff, uint coeffCount)
		{
			double x = fx;
			double Value = coeff[0];

			for (uint i=1; i < coeffCount; i++)
			{
				Value += x * coeff[i];
				x *= fx;
			}

			return (float)Value;
		}

		float _calcComponentValue(float dvdt, IAnalysisResultCalItemPD lpCal)
		{
			// Example: dvdt 0.2, Gain 5, Offset 1 gives 0.2*32*5 - 1 = 31; results below LowCutoff
			// are raised to it.
			float val = dvdt * FudgeFactor * lpCal.Gain - lpCal.Offset;

			return (val < lpCal.LowCutoff)? lpCal.LowCutoff : val;
		}

		float _calcComponentValue(IAnalysisResultItemPD lpCmp, IAnalysisResultCalItemPD lpCal)
		{
			float ticksAtZero = (float)(lpCmp.TicksAtEnd - lpCmp.TicksAtStart);
			float sensorValAtZero = (float)(lpCmp.SensorValueAtStart - lpCmp.SensorValueAtEnd);

			float dvdt = (ticksAtZero > 0)? sensorValAtZero / ticksAtZero : 0.0f;

			return _calcComponentValue(dvdt, lpCal);
		}

		float _calcComponentValue(float dvdt, IAnalysisResultCalItemPD lpCal, float refCmpVal, double fx, double[] coeff)
		{
			float fxToY = (float)_convertFxToY(fx, coeff);
			float R = _calcComponentValue(fxToY, lpCal);

			if (R == 0.0f)
				return 0.0f;

			float F = refCmpVal / R;

			return _calcComponentValue(dvdt * F, lpCal);
		}

		float _correctDvdtToComponent(float dvdt, IAnalysisResultCalItemPD lpCal, 
										double fx, double[] coeff, float refCmp)
		{
			// Evaluates the slot's calibration polynomial at the current fx to get the slope
			// expected at this drop, then converts it to a component value R.
			float fxToY = _convertFxToY(fx, coeff, RRA_COEFFSZ);
			float R = _calcComponentValue(fxToY, lpCal);
			// F rescales the measured slope so a reading equal to the expected one maps onto
			// calSpan.
			float F = refCmp / R;

			return _calcComponentValue(dvdt * F, lpCal);
		}

		#endregion

		#region Process Samples

		/// <summary>
		/// Runs both slots over ticks from the zero point up to lastTick and returns them with
		/// their result items updated and closed.
		/// </summary>
		SUPERSTRUCTURE[] procSamples(ChartRecorder.AnalysisCycle cycle, 
									 AnalysisReportGroup rpt)
		{
			IParametersPD iParams = rpt.IApp[SectionCode.Setup_Application] as IParametersPD;

			SUPERSTRUCTURE[] lpSsArray = new SUPERSTRUCTURE[MAX_COMPONENTS];

			SUPERSTRUCTURE lpSs;

			// Caps the walk at the cycle length and the trace length, whichever is smaller.
			ushort lastTick = (ushort)Math.Min(rpt.Results.CycleSeconds, tData.Length);

			lpSsArray[0] = new SUPERSTRUCTURE();
			lpSsArray[1] = new SUPERSTRUCTURE();

			_initializeAnalysisRuntime(lpSsArray, rpt, cycle);

			// Slots not matched to a calibration entry stay Invalid and are skipped below; the
			// rest enter the RRAOnly phase.
			for (int i = 0; i < lpSsArray.Length; i++) { if (lpSsArray[i].lpCmp.State != edbItemsStatePD.Invalid) lpSsArray[i].lpCmp.State = edbItemsStatePD.RRAOnly; }

			// A stored zero tick of 0 on the first result item means none was set, so the trace's
			// largest sample (first one if tied) becomes the zero point.
			int ioIndex = ((IAnalysisResultItemPD)cycle.Report.Results.Array[0]).TicksAtZero;
			
			if (ioIndex == 0)
			{
				int chID = -1;
				
				for (int i = 0; i < lpSsArray.Length; i++)
				{
					if (lpSsArray[i].lpCmp.State != edbItemsStatePD.Invalid)
					{
						chID = (int)lpSsArray[i].chID;
						break;
					}
				}

				int maxValue = tData[0];
				int maxIndex = 0;

				for (int i = 1; i < tData.Length; i++)
				{
					if (tData[i] > maxValue)
					{
						maxValue = tData[i];
						maxIndex = i;
					}
				}
				
				// Re-zeroes each active slot at the new index, replacing the zero taken in
				// _initializeAnalysisRuntime.
				for (int i = 0; i < lpSsArray.Length; i++) { if (lpSsArray[i].lpCmp.State == edbItemsStatePD.RRAOnly) _initializeZero(maxIndex, lpSsArray[i]); }

				ioIndex = maxIndex;
			}

			bool cycleEnd = false;
			// Each tick is processed for every active slot in turn; the order matters because
			// cycleEnd set by one slot affects the end test of later ones.
			for (ushort i = (ushort)ioIndex; i < lastTick; i++)
			{
				int Counter;

				for (int chanIndx=0; chanIndx < lpSsArray.Length; chanIndx++)
				{
					lpSs = lpSsArray[chanIndx];

					if (lpSs.lpCmp.State != edbItemsStatePD.Invalid)
					{
						_calcChannelStep(lpSs, i);

						float C1 = _calcComponentValue(lpSs.dvdt, lpSs.lpCal);

						// The corrected value is written only after a drop of at least 10, and
						// only channel 0's goes into results2.
						if (lpSs.mVDeltaZero >= 10)
						{
							float R = _correctDvdtToComponent(lpSs.dvdt, lpSs.lpCal, lpSs.fx,
															  lpSs.rraCoeff, lpSs.calSpan);

							if (chanIndx == 0)
								results2[i] = R;
						}

						if (lpSs.lpCmp.State == edbItemsStatePD.RRAOnly)
							{
								// A slot closes when any slot has ended the cycle, its drop
								// reaches 120, its signal falls below MinMvForTape, or on the
								// final tick.
								if ((cycleEnd || lpSs.mVDeltaZero >= 120 || lpSs.mV < iParams.MinMvForTape) || (i >= (lastTick - 1)))
								{
									lpSs.lpCmp.TicksAtEnd = i;
									lpSs.lpCmp.SensorValueAtEnd = lpSs.mV;
									_onEndOfSample(lpSs);
								}
							}

						if (lpSs.mV <= iParams.MinMvForTape && !cycleEnd)
						{
							cycleEnd = true;
							// Setting 0 makes the loop increment resume at index 1, so when slot 1
							// trips this it is processed again at the same tick, now with cycleEnd
							// set so its end branch fires.
							chanIndx = 0;  // reset back to first channel so that missed peak is caught.  i.e. this caused problems for the latter channel peaks being missed when one of 2 peaks was from TCD
						}
					}
				}

				// Counts slots whose state is ordered at or after Completed; the walk stops early
				// once that covers every slot.
				Counter = lpSsArray.Length;
				for (int j = 0; j < lpSsArray.Length; j++) if (lpSsArray[j].lpCmp.State < edbItemsStatePD.Completed) Counter--;

				if (Counter >= lpSsArray.Length) 
				{
					break;
				}
			}

			return lpSsArray;
		}

		/// <summary>
		/// Resets both slots, then fills slot i from calibration entry i; the table's count must
		/// not exceed the two slots.
		/// </summary>
		void _initializeAnalysisRuntime(SUPERSTRUCTURE[] lpSsArray,
											   AnalysisReportGroup rpt,
											   ChartRecorder.AnalysisCycle cycle)
		{
			IAnalysisResultPD iRpt = rpt.Results as IAnalysisResultPD;

			for (int i = 0; i < lpSsArray.Length; i++)
			{
				lpSsArray[i].lpCal = iRpt.CalibrationItems[i];
                lpSsArray[i].lpCmp = iRpt.Array[i] as IAnalysisResultItemPD;

				lpSsArray[i].lpCmp.PivotID       = 255;
				lpSsArray[i].chID                = 255;
				lpSsArray[i].lpCmp.State         = edbItemsStatePD.Invalid;

				for (int j = 0; j < lpSsArray[i].rraArray.Length; j++) 
					lpSsArray[i].rraArray[j] = 0.0;

				for (int j = 0; j < lpSsArray[i].ana2Array.Length; j++) 
					lpSsArray[i].ana2Array[j] = 0.0;
			}

			// Only slots with a calibration entry get a real pivot and Initialized state; the
			// others keep pivot 255 and Invalid.
			for (int i = 0; i < rpt.CalibrationTable.Array.Count; i++)
			{
				lpSsArray[i].lpCmp.PivotID = rpt.CalibrationTable.Array[i].PivotID;
				lpSsArray[i].lpCmp.State   = edbItemsStatePD.Initialized;
			}

			for (int i = 0; i < rpt.CalibrationTable.Array.Count; i++)
			{
				IMoleComponentCalItemPD cmp = rpt.CalibrationTable.Array[i] as IMoleComponentCalItemPD;

				// Primary-sensor components read stream 0; every other sensor reads stream 1.
				int chanIndx = ((byte)cmp.Sensor == (byte)edbSensorSelection.Primary)? 0 : 1;
				lpSsArray[i].lpStream = cycle[chanIndx];
				lpSsArray[i].chID = (uint)chanIndx;

				lpSsArray[i].lpCal.Gain        = (float)cmp.Factor;
				lpSsArray[i].lpCal.Offset      = (float)cmp.B;
				lpSsArray[i].lpCal.LowCutoff   = cmp.LowCutoff;
				lpSsArray[i].calSpan           = cmp.Span;

				// Gain, offset, cutoff, span and RRA coefficients all come from the calibration
				// entry, so the result item's calibration values are overwritten here.
				for (int j = 0; j < lpSsArray[i].rraCoeff.Length; j++)
					lpSsArray[i].rraCoeff[j] = cmp.Coefficients[j];

				// The analog input shares the stream index, so the same converter turns that
				// stream's raw samples into signal values.
				lpSsArray[i].ai                         = ((IAnalogIns)rpt.IApp[SectionCode.Setup_Analog_Input]).AnalogInputs[chanIndx];
				lpSsArray[i].lpCmp.SelectedSensor       = cmp.Sensor;

				// Takes the zero from the result item's existing TicksAtZero; procSamples may
				// later move it.
				_initializeZero(lpSsArray[i].lpCmp.TicksAtZero, lpSsArray[i]);
			}
		}

		/// <summary>
		/// Records the zero tick and its converted value and restarts the running minimum from that
		/// value.
		/// </summary>
		void _initializeZero(int maxIndex, SUPERSTRUCTURE lpSs)
		{
			lpSs.lpCmp.TicksAtZero      = (ushort)maxIndex;
			lpSs.lpCmp.SensorValueAtZero = lpSs.ai.ConvertRaw(lpSs.lpStream[maxIndex]);
			lpSs.mV = lpSs.lpCmp.SensorValueAtZero;
		}

		/// <summary>
		/// Advances one slot by one tick: updates minimum, drop and slope, then the start-phase and
		/// RRA sums; later steps rely on fields set by earlier ones.
		/// </summary>
		void _calcChannelStep(SUPERSTRUCTURE lpSs, ushort ioIndex)
		{
			double[] accum = new double[3];
			long[] result = new long[3];

			float mV = lpSs.ai.ConvertRaw(lpSs.lpStream[ioIndex]);
			lpSs.fx = 0.0;

			lpSs.mV = (mV < lpSs.mV) ? mV : lpSs.mV;
			lpSs.mVDeltaZero = lpSs.lpCmp.SensorValueAtZero - lpSs.mV;

			int iX = ioIndex - lpSs.lpCmp.TicksAtZero;
			// The slope window is the ticks since zero, capped at 150.
			int width = (iX < RRA_WIDTH) ? iX : RRA_WIDTH;

			// Example: with width 150, a sample 150 ticks back at 500 and a minimum of 470 give
			// mVDeltaT 30 and dvdt 0.2 per tick.
			float mVDeltaT = (lpSs.ai.ConvertRaw(lpSs.lpStream[ioIndex - width])) - lpSs.mV;

			lpSs.dvdt = (mVDeltaT > 0 && width > 0) ? mVDeltaT / (float)width : 0.0f;

			// The start phase begins once the signal has dropped at all, or once 150 ticks have
			// passed in any case.
			if (lpSs.mVDeltaZero > 0 || ioIndex >= RRA_WIDTH)
			{
				// A TicksAtStart of 0 means not yet started, so the first qualifying tick stamps
				// the start tick and value.
				if (lpSs.lpCmp.TicksAtStart == 0)
				{
					lpSs.lpCmp.TicksAtStart      = ioIndex;
					lpSs.lpCmp.SensorValueAtStart = lpSs.mV;
				}

				double y = lpSs.mV;
				double fx = ioIndex - lpSs.lpCmp.TicksAtStart;
				double x = 1.0;

				for (uint col=0; col < ANA1_ARRAYLOOPNUM; col++)
				{
					lpSs.ana2Array[col] += x;

					if (col < ANA1_COEFFSZ) 
						lpSs.ana2Array[col + ANA1_ARRAYLOOPNUM] += y * x;

					x *= fx;
				}
			}
			else
			{
				// Before any drop, start stamp and sums are discarded so the fit covers only the
				// falling part.
				lpSs.lpCmp.TicksAtStart = 0;

				for (uint col=0; col < ANA1_ARRAYITEMNUM; col++)
					lpSs.ana2Array[col] = 0.0;
			}

			// RRA sums gather after 375 ticks from zero (2.5 times the width) or once the drop
			// reaches 10.
			if (iX > (RRA_WIDTH * 2.5f) || lpSs.mVDeltaZero >= 10.0f)
			{
				// Example: a drop of 10 gives fx = ln 20, about 3.0; the +10 keeps the log defined
				// at a drop of 0.
				lpSs.fx = Math.Log(lpSs.mVDeltaZero + 10.0);

				double y = lpSs.dvdt;
				double x = 1.0;

				// These sums use the window slope from above, before the quadratic fit below can
				// replace dvdt.
				for (uint col=0; col < RRA_ARRAYLOOPNUM; col++)
				{
					lpSs.rraArray[col] += x;

					if (col < RRA_COEFFSZ)
						lpSs.rraArray[col + RRA_ARRAYLOOPNUM] += y * x;

					x *= lpSs.fx;
				}
			}
			else
			{
				for (uint col=0; col < RRA_ARRAYITEMNUM; col++)
					lpSs.rraArray[col] = 0.0;
			}

			// Calculate dvdt by using a quadratic extrapolation of the last 150 datapoints.
			if (iX > 150)
			{
				// Fits a quadratic to the 150 raw samples ending at ioIndex, where x counts ticks
				// backwards from ioIndex.
				accum = QuadraticOn150.Calculate(lpSs.lpStream, ioIndex);
				// Evaluated at x = 1 and x = 150, so Y2 is the older point and (Y2 - Y1)/150 is
				// positive while the signal falls, matching the window slope's sign.
				double Y1 = lpSs.ai.ConvertRaw((float)(accum[0] + 1.0 * accum[1] + 1.0 * accum[2])); // Tick - 1
				double Y2 = lpSs.ai.ConvertRaw((float)(accum[0] + 150.0 * accum[1] + 22500.0f * accum[2])); // Tick

				lpSs.dvdt = (float)((Y2 - Y1) / 150.0);
			}
		}

		/// <summary>
		/// Closes a slot: fits the start-phase curve, trims the span, locates the midway point,
		/// writes channel 0's fitted curve into results2, and marks the slot Completed.
		/// </summary>
		void _onEndOfSample(SUPERSTRUCTURE lpSs)
		{
			double[] coeff = new double[ANA1_COEFFSZ];

			// Captured before the trim so the curve written below starts 5 ticks after the
			// original start.
			int tStart = lpSs.lpCmp.TicksAtStart + 5;
			// Slot 0 of ana2Array holds the point count; with no points nothing is fitted, but the
			// slot is still marked Completed.
			if (lpSs.ana2Array[0] != 0.0)
			{
				_calcCoefficients(lpSs.ana2Array, ANA1_COEFFSZ, ANA1_ARRAYCOLNUM, coeff);

				// Trims 5 ticks off each end; e.g. start 100 and end 300 become 105 and 295, so
				// ticks is 190 and the search starts at x = 95 with step 47.5.
				lpSs.lpCmp.TicksAtStart += 5;
				lpSs.lpCmp.TicksAtEnd -= 5;

				int ticks = (int)(lpSs.lpCmp.TicksAtEnd - lpSs.lpCmp.TicksAtStart);

				// x starts at half the span; the search then halves its step
				// each pass, up to 50 passes, until the fit is within 0.1 of the midway level.
				float x = ticks / 2;
				float step = x / 2.0f;

				// Target level halfway between the recorded start and end values.
				float yStart = lpSs.lpCmp.SensorValueAtStart - ((lpSs.lpCmp.SensorValueAtStart - lpSs.lpCmp.SensorValueAtEnd) / 2.0f);

				for (int i = 0; i < 50; i++)
				{
					float y = _convertFxToY(x, coeff, ANA1_ARRAYROWNUM);
					float deltaY = Math.Abs(yStart - y);

					if (deltaY < 0.1f) { break; }

					// The signal falls with x, so a fitted value still above the target means the
					// midpoint lies further right.
					if (y > yStart)
						x += step;
					else
						x -= step;

					if (step > 0)
						step *= 0.5f;
				}

				// x is truncated to whole ticks when added to the start tick.
				lpSs.lpCmp.TicksAtStart			+= (ushort)x;
				lpSs.lpCmp.SensorValueAtStart   = _convertFxToY(x, coeff, ANA1_ARRAYROWNUM);
				lpSs.lpCmp.SensorValueAtEnd     = _convertFxToY(ticks,  coeff, ANA1_ARRAYROWNUM);
	
				// The fit's x counts from the original start, so x = 5 matches index tStart; in
				// the example results2[105..294] receive the fit at x = 5..194.
				x = 5;
				if (lpSs.chID == 0)
				{
					for (int i=0; i < ticks; i++) 
					{ 
						results2[tStart] = _convertFxToY(x, coeff, ANA1_ARRAYROWNUM);
						tStart++; x++;
					}
				}
			}

			lpSs.lpCmp.State = edbItemsStatePD.Completed;
		}

		#endregion

		#region Calculations

		static double[] accumCreate(int polySize)
		{
			int arrayRowNum = polySize + 1;
			int arrayLoopNum = arrayRowNum * 2 - 1;
			int arrayItemNum = arrayLoopNum + arrayRowNum;

			double[] tArr = new double[arrayItemNum];

			return tArr;
		}

		/// <summary>
		/// Solves the normal equations held in accum by Gauss-Jordan elimination without row swaps;
		/// colCount must be rowCount + 1.
		/// </summary>
		static void _calcCoefficients(double[] accum, 
										int    rowCount,
										int    colCount,
										double[] coeff)
		{
			int    i, j, k;
			double[,] array = new double[rowCount, colCount];
			double   v;

			// The coefficient matrix takes power sums accum[j + k], so each row is the previous
			// one shifted by one power.
			for (j = 0; j < rowCount; j++)
				for (k = 0; k < (colCount - 1); k++)
					array[j, k] = accum[j + k];

			// Right-hand sides sit after the 2*rowCount - 1 power sums.
			for (j=0; j < rowCount; j++)
				array[j, colCount-1] = accum[j + rowCount * 2 - 1];

			int row = 0;
			int col = 0;

			for (; row < rowCount; row++, col++)
			{
				v = array[row, col];

				// A zero pivot leaves v at 0, which zeroes that row rather than dividing by zero,
				// so its coefficient comes out 0.
				if (v != 0.0) v = 1.0 / v;

				for (i = col; i < colCount; i++)
					array[row, i] *= v;

				for (k=0; k < rowCount; k++)
				{
					if (k != row)
					{
						v = array[k, col];

						for (i=col; i < colCount; i++)
							array[k, i] -= array[row, i] * v;
					}
				}
			}

			// After elimination the last column holds the coefficients, lowest power first.
			for (j = 0; j < rowCount; j++)
				coeff[j] = array[j, colCount - 1];
		}

		static double _convertFxToY(double fx, double[] coeff)
		{
			double x = fx;
			double Value = coeff[0];

			for (int i=1; i < coeff.Length; i++)
			{
				Value += x * coeff[i];
				x *= fx;
			}

			return Value;
		}

		static float _limit(float value, float min, float max)
		{
			if (value < min) return min;
			else if (value > max) return max;
			else return value;
		}

		#endregion

		#region Resetting

		static double[] _getRra1Coeff()
		{
			double[] coeff = new double[RRA_COEFFSZ];

			coeff[0] = 0.005996322724968195;
			coeff[1] = 0.002309161936864257;
			coeff[2] = 2.171889354940504e-5;
			coeff[3] = -6.682991079287603e-5;
			coeff[4] = 3.632156449384638e-6;

			return coeff;
		}

		static float _calculateGain(float CalGasConc, float Offset, float dv, float dt)
		{
			if (dt > 0.0f)
			{
				float dvdt = (dv / dt) * FudgeFactor;

				if (dvdt != 0.0f)
				{
					float total = CalGasConc + Offset;
					float Factor = total / dvdt;

					return Factor;
				}
			}

			return 0.0f;
		}
		#endregion

	#region QuadraticOn30

	sealed class QuadraticOn30
	{
		static float[,] ident = { { 0.0f, 14.5f,      -135.33333f, 0.03333333f },    // 0
									   { 435.0f, 0.0f,       29.0f,      0.000444939f }, // 1
									   { 8555.0f, 65177.5f,  0.0f,      0.000007449f } }; // 2

		public static float[] Calculate(int[] samples, int start)
		{
			float[] a = new float[3];
			long[] result = new long[3];

			long x = 0L;

			for (int i=0; i < 30; i++)
			{
				long y;

				if (start < 0) y = samples[0];
				else if (start > samples.Length) y = samples[samples.Length - 1];
				else y = samples[start];

				long x1 = 1L;

				for (uint col=0; col < 3; col++)
				{
					result[col] += y * x1;
					x1 *= x;
				}

				x++;
				start--;
			}

			a[0] = (float)result[0];
			a[1] = (float)result[1];
			a[2] = (float)result[2];

			a[0] = a[0] * ident[0, 3];
			a[1] -= a[0] * ident[1, 0];
			a[2] -= a[0] * ident[2, 0];

			a[1] = a[1] * ident[1, 3];
			a[0] -= a[1] * ident[0, 1];
			a[2] -= a[1] * ident[2, 1];

			a[2] = a[2] * ident[2, 3];
			a[0] -= a[2] * ident[0, 2];
			a[1] -= a[2] * ident[1, 2];

			return a;
		}
	}

	#endregion

	#region QuadraticOn150

	/// <summary>
	/// Fits a quadratic to a fixed window of 150 samples counted backwards from a start index.
	/// </summary>
	sealed class QuadraticOn150
	{
		const int count = 150;

		static double[,] ident = { { 0.0,            74.5,             -3675.333333,     0.006666667 },    // 0
									   { 11175.0,        0.0,              149.0,            0.00000355571358727054 }, // 1
									   { 1113775.0,      41904387.5,       0.0,              0.00000000237089721768573 } }; // 2

		public static double[] Calculate(IListBasic<int> samples, int start)
		{
			double[] a = new double[3];
			long[] result = new long[3];

			long x = 0L;

			for (int i=0; i < count; i++)
			{
				long y;

				// Indexes below 0 repeat the first sample, so a window reaching past the trace
				// start is padded with samples[0].
				if (start < 0) y = samples[0];
				else if (start > samples.Length) y = samples[samples.Length-1];
				else y = samples[start];

				long x1 = 1L;

				// Accumulates y, y*x and y*x*x in long arithmetic, with x = 0 at start and rising
				// by one per older sample.
				for (uint col=0; col < 3; col++)
				{
					result[col] += y * x1;
					x1 *= x;
				}

				x++;
				start--;
			}

			// The three sums are combined with the fixed constants in ident in three
			// scale-and-subtract steps; the caller uses a[0], a[1] and a[2] as the constant,
			// linear and squared terms.
			a[0] = result[0];
			a[1] = result[1];
			a[2] = result[2];

			a[0] = a[0] * ident[0, 3];
			a[1] -= a[0] * ident[1, 0];
			a[2] -= a[0] * ident[2, 0];

			a[1] = a[1] * ident[1, 3];
			a[0] -= a[1] * ident[0, 1];
			a[2] -= a[1] * ident[2, 1];

			a[2] = a[2] * ident[2, 3];
			a[0] -= a[2] * ident[0, 2];
			a[1] -= a[2] * ident[1, 2];

			return a;
		}
	}

	#endregion

	#region QuadraticOn300

	sealed class QuadraticOn300
	{
		const int count = 300;

		static double[,] ident = { { 0.0,            149.5,             -14850.33333,    0.003333333 },    // 0
									   { 44850.0,       0.0,              299.0,           0.00000044444938277092 }, // 1
									   { 8955050.0,     672742525.0,      0.0,             0.0000000000740781894924641 } }; // 2

		public static double[] Calculate(int[] samples, int start)
		{
			double[] a = new double[3];
			long[] result = new long[3];

			long x = 0L;

			for (int i=0; i < count; i++)
			{
				long y;

				if (start < 0) y = samples[0];
				else if (start > samples.Length) y = samples[samples.Length-1];
				else y = samples[start];

				long x1 = 1L;

				for (uint col=0; col < 3; col++)
				{
					result[col] += y * x1;
					x1 *= x;
				}

				x++;
				start--;
			}

			a[0] = result[0];
			a[1] = result[1];
			a[2] = result[2];

			a[0] = a[0] * ident[0, 3];
			a[1] -= a[0] * ident[1, 0];
			a[2] -= a[0] * ident[2, 0];

			a[1] = a[1] * ident[1, 3];
			a[0] -= a[1] * ident[0, 1];
			a[2] -= a[1] * ident[2, 1];

			a[2] = a[2] * ident[2, 3];
			a[0] -= a[2] * ident[0, 2];
			a[1] -= a[2] * ident[1, 2];

			return a;
		}
	}
	#endregion 
	}

	#endregion
}
