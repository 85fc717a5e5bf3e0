/*
 * Simulates an H2S analysis over a recorded trace, handling up to two sensor channels. For each
 * channel it steps tick by tick through the samples, measures how fast the millivolts fall below
 * their zero level, and turns that rate into a concentration using the channel's gain, offset and
 * low cutoff. A per-channel state machine records where the sampling span starts and ends. A
 * timeout or a low-signal condition closes every channel that has not finished. Each channel also
 * accumulates least-squares sums of drop rate against the log of the voltage drop, which update
 * solves into polynomial coefficients and which scale later readings against the span gas value.
 * Calibration tables are read before the run, channel 0's per-tick values go into results2 and
 * results3, and completed components are copied back into the stored table afterwards.
 */
using System;

namespace Mibedor.Devices
{
    internal class SimulationH2S : ATraceSimulator
    {
        #region Inner Types

        private class SUPERSTRUCT
        {
            public float                        spanGasValue;
            public uint                         chID;
            public float                        mV;
            public float                        mVDeltaZero;
            public float                        dvdt;
            public double                       fx;
#pragma warning disable 0649
            public double[]                     calCoeff = new double[COEFF_SIZE];
            public double[]                     accum = new double[accumItemNum];
            public IAnalysisResultCalItemPD     lpCal;
            public IAnalysisResultItemPD        lpCmp;
#pragma warning restore 0649
        }

        private class CompleteAnalysis
        {
            public AnalysisReportGroup          rpt;
            public SUPERSTRUCT[]                lpSs = new SUPERSTRUCT[MAX_COMPONENTS];
        }

        private enum MState
        {
            MACHINESTATE_TAPERUNPREP,
            MACHINESTATE_TAPERUN,
            MACHINESTATE_PROCANALYSIS,
            MACHINESTATE_FORCEDEND,
            MACHINESTATE_WAITMINTIME,
        }

        /// <summary>
        /// Holds one sensor channel's working values for the current tick. ComponentData, AI and
        /// Samples must be assigned before any call, because every calculation reads them. SetStep
        /// must run for a tick before the Step getters reflect that tick.
        /// </summary>
        private class ChannelManager
        {
            /// <summary>
            /// Values from the last SetStep: mv is the converted sample, dvdt the raw drop rate,
            /// dvdtPoly the blended rate, and fxMv the log of the drop, or 0 when no log was taken.
            /// </summary>
            private float mv, dvdt, dvdtPoly;
            private double fxMv;

            public IListBasic<int> Samples;

            public float SpanGas;

            public IAnalysisResultItemPD ComponentData;
            public IAnalysisResultCalItemPD CalibrationData;
            public double[] CalibrationCoeff;

            public IAnalogIn AI;

            /// <summary>
            /// Least-squares sums of dvdt against fxMv for a fourth-degree fit, 14 slots. They are
            /// cleared on each tick until the drop threshold is reached and frozen once the channel
            /// is Completed.
            /// </summary>
            public double[] AccumDeltaIdx = accumCreate (POLY_SIZE);

            #region getters

            public edbItemsStatePD State { get { return ComponentData.State; } set { ComponentData.State = value; } }
            public int ZeroTicks { get { return ComponentData.TicksAtZero; } }
            public float ZeroMv { get { return ComponentData.SensorValueAtZero; } }
            public float StepMv { get { return mv; } }
            public double StepFxMv { get { return fxMv; } }
            public float StepDvdtPoly { get { return dvdtPoly; } }

            #endregion

            /// <summary>
            /// Negative indexes read sample 0, so a look-back window that reaches before the start
            /// of the trace uses the first sample.
            /// </summary>
            public float GetMillivolts (int index)
            {
                return AI.ConvertRaw (Samples [index < 0 ? 0 : index]); 
            }

            /// <summary>
            /// Records the zero tick and the converted millivolts at that tick. ticksAtZero must be
            /// a valid sample index and must fit in a ushort.
            /// </summary>
            public void Initialize (int ticksAtZero)
            {
                ComponentData.TicksAtZero = (ushort)ticksAtZero;
                ComponentData.SensorValueAtZero = AI.ConvertRaw (Samples [ticksAtZero]);
            }

            /// <summary>
            /// Recomputes all step values for ioIndex and returns the raw drop rate. The other step
            /// values are then read through the getters.
            /// </summary>
            public float SetStep (int ioIndex)
            {
                dvdtRRALn (this, ioIndex);
                return dvdt;
            }

            /// <summary>
            /// Look-back length for the drop rate: the ticks since zero, clamped to 1..150. With
            /// zero at tick 100, tick 120 gives 20, tick 300 gives 150 and tick 90 gives 1.
            /// </summary>
            public int  GetDvdtLength (int ticks)
            {
                int     ticksSinceZero = ticks - ComponentData.TicksAtZero;

                if (ticksSinceZero < 1) return 1;

                return ticksSinceZero > 150 ? 150 : ticksSinceZero;
            }

            public override string ToString ()
            {
                return string.Format ("{0} : {1}", ComponentData.SensorID, ComponentData.State);
            }

            #region Private Methods

            /// <summary>
            /// Computes every step value for one tick. delta_v is positive when the sensor reads
            /// below its zero level.
            /// </summary>
            private static void    dvdtRRALn (ChannelManager lpChannel, int ioIndex)
            {
                lpChannel.fxMv = 0;
                lpChannel.mv = lpChannel.AI.ConvertRaw (lpChannel.Samples [ioIndex]);

                float                   delta_v = lpChannel.ZeroMv - lpChannel.mv;

                int                     spanTicks = ioIndex - lpChannel.ZeroTicks,
                                        dvdtLength = lpChannel.GetDvdtLength (ioIndex);

                // The drop over the look-back window is divided by its length and floored at 0, so
                // a rising signal counts as no drop. For example, 2 mV lost over 100 ticks gives a
                // dvdt of 0.02.
                float                   tmp = lpChannel.GetMillivolts (ioIndex - dvdtLength) - lpChannel.mv;

                lpChannel.dvdt = Math.Max (tmp / dvdtLength, 0);

                // Past 375 ticks from zero or 10 mV of drop, the sample joins the curve fit with
                // fx = ln(drop + 10), so fx is at least ln 20 once the drop threshold is met.
                // Before that the accumulator is cleared every tick, so only samples past the
                // threshold are fitted. A rise of 10 mV or more above zero leaves no log to take,
                // and that step adds no sample.
                if (spanTicks > 375 || delta_v >= 10f)
                {
                    if (delta_v + 10f > 0)
                    {
                        lpChannel.fxMv = Math.Log (delta_v + 10f);
                        if (lpChannel.ComponentData.State < edbItemsStatePD.Completed)
                            accumCollectSample (POLY_SIZE, lpChannel.dvdt, lpChannel.fxMv, lpChannel.AccumDeltaIdx);
                    }
                }
                else Array.Clear (lpChannel.AccumDeltaIdx, 0, lpChannel.AccumDeltaIdx.Length);

                // From 150 ticks after zero, a quadratic fitted to the last 150 raw samples is
                // evaluated 1 and 150 samples back. The raw difference between those two points is
                // converted to millivolts and spread over 150 ticks to give a second rate.
                if (spanTicks >= 150)
                {
                    var                 calCoeff = QuadraticOn150.Calculate (lpChannel.Samples, ioIndex);
                    double              Y0 = _convertFxToY (1, calCoeff),
                                        Y1 = _convertFxToY (150, calCoeff);
                    // The fitted difference is truncated to an int raw value before conversion, so
                    // the conversion sees whole counts only.
                    float               tmpVal = lpChannel.AI.ConvertRaw ((int) (Y1 - Y0));

                    tmp = tmpVal / 150;

                    // Between 150 and 224 ticks the two rates are blended, and the weight of the
                    // fitted rate rises by about 1/75 per tick. At 150 the raw dvdt stands alone,
                    // at 187 each rate weighs about a half, and from 225 the fitted rate stands
                    // alone.
                    if (spanTicks < 225)
                    {
                        float               gain = (spanTicks - 150) * 0.0133333f;
                        tmp = tmp * gain + lpChannel.dvdt * (1.0f - gain);
                    }

                    lpChannel.dvdtPoly = tmp;
                }
                else lpChannel.dvdtPoly = lpChannel.dvdt;
            }

            #endregion

            #region Double Array Accumulator Methods

            /// <summary>
            /// Accumulates least-squares sums with fxMv as the power variable. For i below cLoops,
            /// accum[i] gains y^i. For i below cCols, accum[i + cLoops] gains x·y^i. With
            /// polySize 4 that is 9 + 5 = 14 slots, matching accumCreate.
            /// </summary>
            private static void accumCollectSample (int polySize, double independantValue, double dependantValue, double[] accum)
            {
                int                         cCols = polySize + 1,
                                            cLoops = (cCols * 2) - 1;
                double                      tmp = 1;

                for (int i = 0; i < cLoops; i++)
                {
                    accum[i] += tmp;
                    // The x·y^i sums start at slot cLoops, so they never overlap the y^i power
                    // sums in slots 0..cLoops−1.
                    if (i < cCols) accum[i + (cCols * 2) - 1] += (independantValue * tmp);
                    tmp *= dependantValue;
                }
            }

            #endregion

        }

        #endregion

        #region Constants

        /// <summary>
        /// procSamples always builds exactly this many channel managers.
        /// </summary>
        private const int               MAX_COMPONENTS = 2;
        /// <summary>
        /// Multiplies every drop rate before a gain or factor is applied, in _calculateGain,
        /// _calcComponentValue and update.
        /// </summary>
        private const float             FudgeFactor = 32f;

        private const int               POLY_SIZE = 4;
        private const int               COEFF_SIZE = POLY_SIZE + 1;

        private const int               accumRowCount = 5;
        private const int               accumColCount = COEFF_SIZE + 1;
        private const int               accumLoopCount = (accumColCount * 2) - 1;
        private const int               accumItemNum = (accumLoopCount) + accumColCount;

        /// <summary>
        /// RRA_WIDTH, 150 ticks, is how far back the forced-end path places the start of a channel
        /// that never began sampling.
        /// </summary>
        private const ushort            RRA_DELAY = 75,
                                        RRA_WIDTH = RRA_DELAY * 2;

        /// <summary>
        /// Scale applied to the values stored into results2 and results3.
        /// </summary>
        private const float             RRAGAIN = 1000000f;

        private const float             deltaZeroMvMin = 5.0f;
        private const float             deltaZeroMvMin1 = 0.5f;

        #endregion

        #region Public Methods

        //----------------------------------------------------------------------------
        // Calibration_CalculateGain
        //
        // PURPOSE
        //  Calculate the gain of a calibration run
        //
        // RESULT VALUE
        //  float	= The gain
        //
        // PARAMETERS
        //  CalGasConcentration	  = concentration of the calibration gas
        //  float	Offset		  = Offset value
        //  float	SensorChange  = the sensor change on this run
        //  float	TimeChange    = the time of the change
        //
        // NOTES:
        //	By definition:
        //		* DvDt = SensorChange / TimeChange
        //  	* Gain = (Calibration Gas Concentration + Offset) / (DvDt * 32)
        //
        //	Gain defaults at zero (0.0f), resulting in a return value of 0.
        //
        //------------------------------------------------------------------------------
        public static float CalculateGain (float CalGasConc, float Offset, IAnalysisResultItemPD lpCmp)
        {
            // dv is the start reading minus the end reading, so a falling sensor gives a positive
            // drop. dt counts ticks.
            float                       dv = lpCmp.SensorValueAtStart - lpCmp.SensorValueAtEnd;
            float                       dt = lpCmp.TicksAtEnd - lpCmp.TicksAtStart;

            return _calculateGain (CalGasConc, Offset, dv, dt);
        }

        #region ATraceSimulator Members

        /// <summary>
        /// Copies the calibration items of Completed components from the report's calibration table
        /// into the stored table. Both tables are indexed by each result's PivotID.
        /// </summary>
        public override void UpdateCalibrationTable (AnalysisReportGroup rpt, IDeviceApplication iApp)
        {
            if (rpt != null && rpt.Results != null)
            {
                IMoleComponentCalTable  dstCalTbl = _getCalTable (iApp, rpt.Results.CalibrationTableID);

                if (dstCalTbl != null)
                {
                    for (int i = 0; i < rpt.Results.Array.Count; i++)
                        try
                        {
                            if ((rpt.Results.Array [i] as IAnalysisResultItemPD).State == edbItemsStatePD.Completed)
                            {
                                int                 pivotID = (rpt.Results.Array [i] as IAnalysisResultItemPD).PivotID;
                                IMoleComponentCalItemPD
                                                    dst = dstCalTbl.Array [pivotID] as IMoleComponentCalItemPD,
                                                    src = rpt.CalibrationTable.Array [pivotID] as IMoleComponentCalItemPD;

                                // An item that is missing from either table is skipped without
                                // error.
                                if (dst != null && src != null)
                                    dst.Translate (src);
                            }
                        }
                        catch (Exception ex)
                        {
                            XPlatformInterconnect.PostException (ex, true);
                        }
                }
            }
        }

        /// <summary>
        /// Runs only when populateExecutionTables found both tables. results2 and results3 get one
        /// slot per sample before procSamples fills them.
        /// </summary>
        protected override void createResults ()
        {
            if (rpt.CalibrationTable != null && rpt.TimedEventTable != null)
            {
                results2 = new float [sData.Length];
                results3 = new float [sData.Length];
                procSamples (tData.Cycle, rpt);
            }
        }

        /// <summary>
        /// Both tables are looked up by the results' calibration table ID and must be set before
        /// createResults, which checks them.
        /// </summary>
        protected override ITimedEventTable populateExecutionTables ()
        {
            rpt.CalibrationTable = _getCalTable (iApp, rpt.Results.CalibrationTableID);
            rpt.TimedEventTable = _getTimedEvents (iApp, rpt.Results.CalibrationTableID);

            return rpt.TimedEventTable;
        }

        /// <summary>
        /// Scaling of the result traces is never automatic in this simulator.
        /// </summary>
        protected override bool autoScale (int resultsIndex)
        {
            return false;
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Turns each Completed channel's measured span into a new calibration factor and new
        /// fitted coefficients in the stored table, looking each component up by PivotID.
        /// </summary>
        private void update (ChannelManager [] channels, AnalysisReportGroup rpt, IDeviceApplication iApp)
        {
            if (channels != null && rpt != null)
            {
                //
                //  The Calibration Table will contain the results from
                //    the prior calibration, and should be updated.
                //
                IMoleComponentCalTable  destTable = _getCalTable (iApp, rpt.Results.CalibrationTableID);

                if (destTable != null)
                {
                    //
                    //  The actual number of results that we have in the report group is
                    //    driven off the number of sensors that we have in the table.
                    //
                    for (int i = 0; i < channels.Length; i++)
                        if (channels [i].ComponentData != null && channels [i].ComponentData.State == edbItemsStatePD.Completed)
                        {
                            IMoleComponentCalItemPD     dstCurCmp = destTable.Array.GetAbsItem (channels [i].ComponentData.PivotID) as IMoleComponentCalItemPD;

                            if (dstCurCmp != null)
                            {
                                // Worked example: a 6 mV drop over 200 ticks gives 0.03·32 = 0.96.
                                // With B at 0.16 the net slope is 0.8, and a span of 20 gives a
                                // factor of 25.
                                float spanTicks = channels [i].ComponentData.TicksAtEnd - channels [i].ComponentData.TicksAtStart,
                                      dv = (channels [i].ComponentData.SensorValueAtStart - channels [i].ComponentData.SensorValueAtEnd),
                                      dvdt = dv / spanTicks * FudgeFactor,
                                      netSlope = dvdt - (float)dstCurCmp.B,
                                      spanGas = dstCurCmp.Span - 0;

                                // A zero span or zero net slope leaves the stored item unchanged,
                                // which avoids a division by zero.
                                if (spanGas != 0 && netSlope != 0)
                                {
                                    float   factor = spanGas / netSlope;

                                    //
                                    // Assign the Factor and the Coefficients to the Destination Table.
                                    //
                                    dstCurCmp.Factor = factor;

                                    // The coefficients come from the channel's sums of dvdt
                                    // against log drop and are narrowed to float for the table.
                                    double[] calCoeff = accumToCoefficients (POLY_SIZE, channels [i].AccumDeltaIdx);

                                    float[] dstCoeff = new float [calCoeff.Length];
                                    for (int j = 0; j < dstCoeff.Length; j++)
                                        dstCoeff [j] = (float) calCoeff [j];

                                    dstCurCmp.Coefficients = dstCoeff;
                                }
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Copies each calibration item's Factor, B and LowCutoff into the run's calibration items
        /// and resets each result to Initialized. It then wires the channels to their data and
        /// returns how many channels received a calibration item. The first loop indexes channels
        /// by calibration item, so the table must not hold more items than there are channels.
        /// </summary>
        private int _initAnalysisRuntime (AnalysisReportGroup rpt, ChannelManager [] channels)
        {
            var                         lpRes = rpt.Results as IAnalysisResultPD;

            //
            //  Copy the correct data to establish an instance of RRA_CALDATA
            //
            for (int i = 0; i < rpt.CalibrationTable.Array.Count; i++)
            {
                var                     lpAbsCmp = rpt.CalibrationTable.Array [i] as IMoleComponentCalItemPD;
                var                     lpCal = lpRes.CalibrationItems [i];
                var                     lpCmp = lpRes.Array [i] as IAnalysisResultItemPD;

                lpCal.Gain = (float) lpAbsCmp.Factor;
                lpCal.Offset = (float) lpAbsCmp.B;
                lpCal.LowCutoff = lpAbsCmp.LowCutoff;

                // Every component takes the result's SensorValueAtTermMotor as its zero level.
                lpCmp.SensorValueAtZero = lpRes.SensorValueAtTermMotor;
                lpCmp.PivotID = lpAbsCmp.PivotID;
                lpCmp.SelectedSensor = lpAbsCmp.Sensor;
                lpCmp.State = edbItemsStatePD.Initialized;

                float[]             coeff = lpAbsCmp.Coefficients;

                // Without stored coefficients the channel falls back to the built-in default set.
                if (coeff != null)
                {
                    channels [i].CalibrationCoeff = new double [coeff.Length];
                    for (int j = 0; j < coeff.Length; j++)
                        channels [i].CalibrationCoeff [j] = coeff [j];
                }
                else channels [i].CalibrationCoeff = _getRra1Coeff ();
            }

            int                         cChannels = 0;

            for (int i = 0; i < channels.Length; i++)
            {
                var                     lpAbsCmp = rpt.CalibrationTable.Array [i] as IMoleComponentCalItemPD;

                if (lpAbsCmp != null)
                {
                    var                     lpCmp = lpRes.Array.GetAbsItem (i) as IAnalysisResultItemPD;

                    channels [i].SpanGas = lpAbsCmp.Span;
                    channels [i].ComponentData = lpCmp;
                    channels [i].CalibrationData = lpRes.CalibrationItems [i];
                    channels [i].Samples = tData;
                    // Components set to the secondary sensor read analog input 1; all others read
                    // input 0.
                    channels [i].AI = lpCmp.SelectedSensor == edbSensorSelection.Secondary ?
                        ((IAnalogIns) rpt.IApp [SectionCode.Setup_Analog_Input]).AnalogInputs [1] :
                        ((IAnalogIns) rpt.IApp [SectionCode.Setup_Analog_Input]).AnalogInputs [0];

                    // Ensures every wired channel has coefficients before procSamples evaluates
                    // the fit.
                    if (channels [i].CalibrationCoeff == null)
                        channels [i].CalibrationCoeff = _getRra1Coeff ();

                    cChannels++;
                }
                else
                {
                    channels [i].ComponentData = null;
                    channels [i].CalibrationData = null;
                }
            }

            return cChannels;
        }

        /// <summary>
        /// Concentration from a rate: rate·32·gain minus offset, never below LowCutoff. For
        /// example, rate 0.01, gain 5 and offset 0.2 give 1.6 − 0.2 = 1.4.
        /// </summary>
        private float _calcComponentValue (float dvdt, IAnalysisResultCalItemPD lpCal)
        {
            float                       value = dvdt * FudgeFactor * lpCal.Gain - lpCal.Offset;

            return value < lpCal.LowCutoff ? lpCal.LowCutoff : value;
        }

        /// <summary>
        /// Predicts a rate from the fitted polynomial at log drop fx and converts it to a
        /// concentration. The ratio of refCmpVal (the span gas value) to that prediction scales the
        /// measured rate before its own conversion. A prediction of zero returns 0 instead of
        /// dividing.
        /// </summary>
        private float _calcComponentValue (float dvdt, IAnalysisResultCalItemPD lpCal, float refCmpVal, double fx, double[] coeff)
        {
            float                       deltaV = (float) _convertFxToY (fx, coeff);

            //
            // We should employ a test just to determine if deltaV is zero, because it is not
            //  typically an expensive calculation, and it is better to do a zero test than
            //  a Not-a-Number test in the division.
            //
            var                         fitValue = _calcComponentValue (deltaV, lpCal);

            if (fitValue == 0)
                return 0f;
            else
            {
                var                     ratio = refCmpVal / fitValue;

                return _calcComponentValue (dvdt * ratio, lpCal);
            }
        }

        /// <summary>
        /// Walks the trace from the first result's zero tick and steps every valid channel on each
        /// tick. It returns as soon as all counted channels are Completed, or when the trace ends.
        /// </summary>
        private ChannelManager [] procSamples (ChartRecorder.AnalysisCycle cycle, AnalysisReportGroup rpt)
        {
            int                         cEx;
            IParametersPD               paramPD = rpt.IApp [SectionCode.Setup_Application] as IParametersPD;
            ChannelManager [] channels = new ChannelManager [MAX_COMPONENTS];
            ChannelManager    pCM;

            channels [0] = new ChannelManager ();
            channels [1] = new ChannelManager ();

            // Tick count at which the run is forced to end.
            ushort                      usCycleSeconds = (ushort)rpt.Results.CycleSeconds;
            
            float                       ccValue,
                                        ccValue1;
            bool                        ff = false;

            int cChannels = _initAnalysisRuntime (rpt, channels);
            // Only the first cChannels managers are stepped, so the wired channels are expected at
            // the front of the array.
            for (int i = 0; i < cChannels; i++)
                channels [i].State = edbItemsStatePD.RRAOnly;

            //
            //  We rely on the fact that the zero tick is a pretty good guide
            //    to when the step occurs.  This should be a good way to proceed
            //    because it will become our method of extending the base line
            //    of the calibration gas even though it didn't cause a problem
            //    for ZAP.
            //
            int                         fromIndex = ((IAnalysisResultItemPD)cycle.Report.Results.Array [0]).TicksAtZero;

            // i is also the tick value stored into TicksAtStart, TicksAtEnd and TicksAtZero.
            for (ushort i = (ushort)fromIndex; i < tData.Length; i++)
            {
#region Save Step and Wait for Ready

                //
                // If we find any MoleComponents that are ready to be
                // calculated we go do that right here.
                //
                for (int j = 0; j < cChannels; j++)
                {
                    pCM = channels [j];

                    if (pCM.ComponentData.State != edbItemsStatePD.Invalid)
                    {
                        // SetStep must run before any Step value below is read for this tick.
                        pCM.SetStep (i);

                        int                 ticks = i - pCM.ZeroTicks;
                        float               deltaV = pCM.ZeroMv - pCM.StepMv;

                        ccValue = _calcComponentValue (pCM.StepDvdtPoly, pCM.CalibrationData);

                        // By default, results3 holds channel 0's blended rate scaled by RRAGAIN.
                        // Past the threshold that value is replaced by the concentration.
                        if (j == 0) results3 [(int) i] = (int) (pCM.StepDvdtPoly * RRAGAIN);

                        // This is the same threshold as in dvdtRRALn. StepFxMv is the log drop
                        // here, unless the signal rose 10 mV or more above zero, in which case it
                        // is 0.
                        if (ticks > 375 || deltaV >= 10f)
                        {
                            // A channel without a zero tick takes this tick as its zero. That
                            // restarts the tick counts SetStep measures from on later ticks.
                            if (pCM.ComponentData.TicksAtZero == 0)
                                pCM.ComponentData.TicksAtZero = i;
                            ccValue1 = _calcComponentValue (
                                     pCM.StepDvdtPoly,
                                     pCM.CalibrationData,
                                     pCM.SpanGas,
                                     pCM.StepFxMv,
                                     pCM.CalibrationCoeff);

                            if (j == 0)
                            {
                                results3 [(int) i] = (int) (ccValue * RRAGAIN);
                                results2 [(int) i] = (int) (ccValue1 * RRAGAIN);
                            }
                        }

                        switch (pCM.State)
                        {
#region RRAOnly
                            case edbItemsStatePD.RRAOnly:
                                // Sampling begins once the drop reaches DeltaStart, and the end is
                                // placed a fifth of the elapsed ticks later. With zero at tick 100
                                // and the drop reached at tick 400, ticks is 300, so the end is
                                // set to 460.
                                if (deltaV >= paramPD.DeltaStart)
                                {
                                    pCM.ComponentData.TicksAtStart = i;
                                    pCM.ComponentData.SensorValueAtStart = pCM.StepMv;
                                    pCM.ComponentData.TicksAtEnd = (ushort)(i + ticks / 5);

                                    pCM.State = edbItemsStatePD.RRASample;
                                }
                                break;
#endregion

#region RRASample
                            case edbItemsStatePD.RRASample:
                                // At the planned end tick, the current millivolts become the end
                                // value and the channel is Completed.
                                if (i >= pCM.ComponentData.TicksAtEnd)
                                {
                                    pCM.ComponentData.SensorValueAtEnd = pCM.StepMv;
                                    pCM.ComponentData.TicksAtEnd = i;
                                    pCM.State = edbItemsStatePD.Completed;
                                }
                                break;
#endregion

                            case edbItemsStatePD.Completed:
                                // A completed channel whose signal has fallen below MinMvForTape
                                // forces the end of the run for every channel.
                                if (pCM.StepMv < paramPD.MinMvForTape)
                                    ff = true;
                                break;
                        }
                    }
                }
#endregion
#region Time Out Conditions

                // Reaching the cycle length also forces the end. ff is never reset, so it stays
                // set for the rest of the run.
                if (i >= usCycleSeconds)
                    ff = true;

                if (ff)
                {
                    for (int j = 0; j < cChannels; j++)
                    {
                        pCM = channels [j];

                        // Any state ordered before Completed counts as unfinished. Such a channel
                        // is closed at this tick with this tick's reading.
                        if (pCM.State < edbItemsStatePD.Completed)
                        {
                            if (pCM.State == edbItemsStatePD.RRAOnly)
                            {
                                // The ushort subtraction is done in int, so Math.Max clamps it. At
                                // tick 100 the difference is −50 and the start becomes 0.
                                pCM.ComponentData.TicksAtStart = (ushort) Math.Max (i - RRA_WIDTH, 0);
                                pCM.ComponentData.SensorValueAtStart = pCM.GetMillivolts (pCM.ComponentData.TicksAtStart);
                            }

                            pCM.ComponentData.TicksAtEnd = i;
                            pCM.ComponentData.SensorValueAtEnd = pCM.GetMillivolts (pCM.ComponentData.TicksAtEnd);
                            pCM.State = edbItemsStatePD.Completed;
                        }
                    }
                }
#endregion
#region Termination Conditions

                // Counts finished channels. The run returns early once all are finished; otherwise
                // it ends with the trace.
                cEx = 0;

                for (int j = 0; j < cChannels; j++)
                    if (channels [j].State >= edbItemsStatePD.Completed)
                        cEx++;

                if (cEx >= cChannels)
                    return channels;
#endregion
            }
            return channels;
        }
#endregion

#region Double Array Accumulator Methods

        /// <summary>
        /// Sizes the sums for a degree-polySize fit: 2·(polySize+1)−1 power sums plus polySize+1
        /// cross sums, which is 14 for degree 4.
        /// </summary>
        private static double [] accumCreate (int polySize)
        {
            int                         cCols = polySize + 1,
                                        cLoops = (cCols * 2) - 1;

            return new double [cLoops + cCols];
        }

        /// <summary>
        /// Solves the least-squares normal equations built from accumCollectSample's sums. It
        /// returns polySize+1 coefficients, lowest power first, such that dvdt ≈ Σ c[k]·fx^k.
        /// </summary>
        private static double [] accumToCoefficients (int polySize, double [] accum)
        {
            int                         cCols = polySize + 1,
                                        cRows = cCols + 1,
                                        cLoops = (cCols * 2) - 1;
            var                         matrix = new double [cCols,cRows];

            double                      tmpVal;
            int                         row;

            //
            // The augmented matrix [cCols,cRows] i.e [cCols,cCols+1] is assigned this way:
            //
            //     [row,col]   = accum [row + col]      for col < cCols
            //     [row,cCols] = accum [row + cLoops]
            //

            for (row = 0; row < cCols; row++)
            {
                for (int col = 0; col < cRows - 1; col++)
                    matrix [row, col] = accum [row + col];
                matrix [row, cRows - 1] = accum [row + (cCols * 2) - 1];
            }

            //
            // We will now perform a Gauss-Jordan elimination on the matrix to
            //   solve for the polynomial coefficients.
            //
            row = 0;
            // Gauss-Jordan elimination without a pivot search. A zero pivot leaves the multiplier
            // at 0, so that row is zeroed instead of divided. With all-zero sums, as when no
            // sample passed the threshold, every coefficient comes out as 0.
            for (int col = 0; col < cCols; row++, col++)
            {
                tmpVal = matrix [row, col];
                if (tmpVal != 0)
                    tmpVal = 1 / tmpVal;

                for (int j1 = col; j1 < cRows; j1++)
                    matrix [row, j1] *= tmpVal;

                // Every other row subtracts the normalized pivot row, clearing this column
                // everywhere except at the pivot.
                for (int i = 0; i < cCols; i++)
                {
                    if (i != row)
                    {
                        tmpVal = matrix [i, col];
                        for (int j = col; j < cRows; j++)
                            matrix [i, j] -= matrix [row, j] * tmpVal;
                    }
                }
            }

            double[]                    results = new double [cCols];
            for (int i = 0; i < cCols; i++)
                results [i] = matrix [i, cRows - 1];
            return results;
        }

        /// <summary>
        /// Evaluates coeff[0] + coeff[1]·fx + coeff[2]·fx² + … using running powers. It serves both
        /// the five-term calibration fit and the three-term quadratic. For example, coeff {1, 2, 3}
        /// at fx 2 gives 1 + 4 + 12 = 17.
        /// </summary>
        private static double _convertFxToY (double fx, double[] coeff)
        {
            double                      fxPow = fx,
                                        result = coeff [0];

            for (int i = 1; i < coeff.Length; i++)
            {
                result += fxPow * coeff [i];
                fxPow *= fx;
            }

            return result;
        }

#endregion

#region Sampling Method

        //
        //  Limit the value so it is in the range of min to max.
        //
        private static float _limit (float value, float min, float max)
        {
            if (value < min) return min;
            else if (value > max) return max;
            else return value;
        }

        /// <summary>
        /// Default fit coefficients, lowest power first, used when a calibration item stores none.
        /// Each call returns a new array, so channels never share one.
        /// </summary>
        private static double [] _getRra1Coeff ()
        {
            return new double [COEFF_SIZE] {
                0.005996322724968195,
                0.002309161936864257,
                0.00002171889354940504,
               -0.00006682991079287603,
                0.000003632156449384638
            };
        }

        /// <summary>
        /// Returns 0 when dt is not positive or the rate is zero. Example: a 3 mV drop over 100
        /// ticks gives 0.03·32 = 0.96; with a concentration of 10 and an offset of 0.2, the gain is
        /// 10.2 / 0.96 ≈ 10.625.
        /// </summary>
        private static float _calculateGain (float CalGasConc, float Offset, float dv, float dt)
        {
            if (dt > 0)
            {
                float                   dvdt = dv / dt * FudgeFactor;

                if (dvdt != 0)
                {
                    float               span = CalGasConc + Offset,
                                        gain = span / dvdt;

                    return gain;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same procedure as QuadraticOn150, over 30 samples and in float.
        /// </summary>
        private sealed class QuadraticOn30
        {
            private static float [,] ident = {
                {     0.0F,    14.5F,  -135.33333F,   0.03333333F },
                {   435.0F,      0.0F,   29.00000F,   0.000444939F },
                {  8555.0F,  65177.5F,       0.0F,    7.449e-06F  },
            };
            public static float[] Calculate (int[] samples, int start)
            {
                float[]                 result = new float [3];
                long[]                  sums = new long [3];

                for (long delta = 0; delta < 30; delta++)
                {
                    long                current;

                    // Indexes before the trace read the first sample, so a window that starts near
                    // tick 0 repeats it.
                    if (start < 0)                  current = samples [0];
                    else if (start > samples.Length)    current = samples [samples.Length - 1];
                    else                            current = samples [start];

                    long                fx = 1;

                    for (uint j = 0; j < 3; j++)
                    {
                        sums [j] += current * fx;
                        fx *= delta;
                    }
                    start--;
                }

                result [0] = sums [0];
                result [1] = sums [1];
                result [2] = sums [2];

                result [0] *= ident [0,3];
                result [1] -= result [0] * ident [1,0];
                result [2] -= result [0] * ident [2,0];

                result [1] *= ident [1,3];
                result [0] -= result [1] * ident [0,1];
                result [2] -= result [1] * ident [2,1];

                result [2] *= ident [2,3];
                result [0] -= result [2] * ident [0,2];
                result [1] -= result [2] * ident [1,2];

                return result;
            }
        }

        /// <summary>
        /// Fits over the 150 samples ending at start, walking backward so that delta 0 is the
        /// newest sample. The three sums of sample·delta^j for j = 0..2 are combined with the fixed
        /// table in three scale-then-eliminate steps. dvdtRRALn evaluates the result through
        /// _convertFxToY as c0 + c1·delta + c2·delta².
        /// </summary>
        private sealed class QuadraticOn150
        {
            private const int       count = 150;

            private static double[,] ident = {
                {     0.0,       74.5,    -3675.333333,       0.006666667    },
                {   11175.0,       0.0,      149.0,       3.55571358727054e-06   },
                {    1113775.0,  41904387.5,       0.0,     2.37089721768573e-09 },
            };

            public static double[] Calculate (IListBasic<int> samples, int start)
            {
                double[] result = new double [3];
                long[] sums = new long [3];

                for (long delta = 0; delta < count; delta++)
                {
                    long                    current;

                    // Indexes before the trace read the first sample, so an early window repeats
                    // it.
                    if (start < 0) current = samples [0];
                    else if (start > samples.Length) current = samples [samples.Length - 1];
                    else                        current = samples [start];

                    long                    fx = 1;

                    for (uint j = 0; j < 3; j++)
                    {
                        sums [j] += current * fx;
                        fx *= delta;
                    }
                    start--;
                }

                result [0] = sums [0];
                result [1] = sums [1];
                result [2] = sums [2];

                // Each step scales one sum by the table's last column and removes it from the
                // other two. The order matters because each step uses values changed by the step
                // before it.
                result [0] *= ident [0, 3];
                result [1] -= result [0] * ident [1, 0];
                result [2] -= result [0] * ident [2, 0];

                result [1] *= ident [1, 3];
                result [0] -= result [1] * ident [0, 1];
                result [2] -= result [1] * ident [2, 1];

                result [2] *= ident [2, 3];
                result [0] -= result [2] * ident [0, 2];
                result [1] -= result [2] * ident [1, 2];

                return result;
            }
        }

        /// <summary>
        /// Same procedure as QuadraticOn150, over 300 samples and with its own table.
        /// </summary>
        private sealed class QuadraticOn300
        {
            private const int       count = 300;

            private static double[,] ident = {
                {     0.0,   149.5,  -14850.33333,  0.003333333   },
                {    44850.0,   0.0,     299.0,             4.44449382770919e-07   },
                {  8955050.0,   672742525.0,  0.0,         7.40781894924641e-11 },
            };

            public static double[] Calculate (int[] samples, int start)
            {
                double[] result = new double [3];
                long[] sums = new long [3];

                for (long delta = 0; delta < count; delta++)
                {
                    long                    current;

                    if (start < 0) current = samples [0];
                    else if (start > samples.Length) current = samples [samples.Length - 1];
                    else                        current = samples [start];

                    long                    fx = 1;

                    for (uint j = 0; j < 3; j++)
                    {
                        sums [j] += current * fx;
                        fx *= delta;
                    }
                    start--;
                }

                result [0] = sums [0];
                result [1] = sums [1];
                result [2] = sums [2];

                result [0] *= ident [0, 3];
                result [1] -= result [0] * ident [1, 0];
                result [2] -= result [0] * ident [2, 0];

                result [1] *= ident [1, 3];
                result [0] -= result [1] * ident [0, 1];
                result [2] -= result [1] * ident [2, 1];

                result [2] *= ident [2, 3];
                result [0] -= result [2] * ident [0, 2];
                result [1] -= result [2] * ident [1, 2];

                return result;
            }
        }
#endregion
    }
}
