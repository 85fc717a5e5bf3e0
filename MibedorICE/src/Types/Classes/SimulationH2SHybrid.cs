/*
 * Simulates an H2S rate-of-change analysis over a trace. populateExecutionTables picks the
 * calibration and timed-event tables by the report's CalibrationTableID. createResults then looks
 * for the first H2S calibration item on the pen's analog-input ordinal and creates a matching
 * result item. ChannelManager follows one channel from its zero tick: each step measures the
 * millivolt drop since zero, a rate over up to 150 ticks and a blended quadratic rate, and feeds a
 * least-squares fit of rate against the log of the drop. update and UpdateCalibrationTable turn
 * completed channels into calibration factors and fit coefficients in the application's table.
 */
using System;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;
using MultiChannelChartRecorder;

namespace Mibedor.ICE.Types.Classes
{
    /// <summary>
    /// RRA1/RRA2 - H2S
    /// </summary>
    class SimulationH2SHybrid : ATraceSimulator
    {
        #region Other CS order classes
        class TMP_PD
        {
            public float dvdt;
            public float fx;
            public UInt16 validTicks;
            public UInt16 hiRangeCount;
            public UInt16 failCode;
            public float[] rraCoeff = new float[5];
            public double[] accum = new double[8];
        }

        sealed class QuadraticOn30
        {
            static float[,] ident = new float[,]
			{
				{0.0f, 14.5f, -135.33333f, 0.03333333f},
				{435.0f, 0.0f, 29.0f, 0.000444939f},
				{8555.0f, 65177.5f, 0.0f, 0.000007449f}
			};

            /// <summary>
            /// Fits a quadratic over the 30 samples ending at start, read backwards: m is 0 at
            /// start and 29 at the oldest sample, so the coefficients describe the curve against
            /// ticks into the past.
            /// </summary>
            public static float[] Calculate(Int32[] samples, Int32 start)
            {
                float[] result = new float[3];
                Int64[] sums = new Int64[3]; // 3 x SampleType

                Int64 m = 0;
                for (UInt32 i = 0; i < 30; i++)
                {
                    // get sample
                    Int64 sample;
                    // A negative index repeats samples[0]: with start 10, the first 11 reads take
                    // samples 10 down to 0 and the remaining 19 all read samples[0].
                    if (start < 0)
                        sample = samples[0];
                    else if (start > samples.Length)
                        sample = samples[samples.Length - 1];
                    else sample = samples[start];
                    // accumulate
                    Int64 power = 1;
                    // sums[p] collects the sample times m to the power p; for the third sample (m
                    // = 2) that adds s, 2s and 4s.
                    for (UInt32 poly = 0; poly < 3; poly++)
                    {
                        sums[poly] += (sample * power);
                        power *= m;
                    }
                    m++;
                    start--;
                }

                result[0] = sums[0];
                result[1] = sums[1];
                result[2] = sums[2];

                // The sums are solved in place in three fixed steps. Each row is scaled by its
                // last-column entry and then used to remove its term from the other two rows, with
                // the table's off-diagonal entries as multipliers. The order row 0, row 1, row 2
                // must be kept, since each step reads values the one before changed.
                result[0] *= ident[0, 3];
                result[1] -= result[0] * ident[1, 0];
                result[2] -= result[0] * ident[2, 0];

                result[1] *= ident[1, 3];
                result[0] -= result[1] * ident[0, 1];
                result[2] -= result[1] * ident[2, 1];

                result[2] *= ident[2, 3];
                result[0] -= result[2] * ident[0, 2];
                result[1] -= result[2] * ident[1, 2];

                return result;
            }
        }

        /// <summary>
        /// Same fit as QuadraticOn30, over 150 samples in double precision; it reads through
        /// IListBasic, so a Trace can be passed directly, as dvdtRRALn does.
        /// </summary>
        sealed class QuadraticOn150
        {
            const int count = 150;

            static double[,] ident = new double[,]
			{
				{0.0, 74.5, -3675.333333, 0.006666667},
				{11175.0, 0.0, 149.0, 0.00000355571358727054},
				{1113775.0, 41904387.5, 0.0, 0.00000000237089721768573}
			};

            public static double[] Calculate(IListBasic<Int32> samples, Int32 start)
            {
                double[] result = new double[3];
                // originally int, changed to long for accuracy
                Int64[] sums = new Int64[3]; // 3 x SampleType

                Int64 m = 0;
                for (UInt32 i = 0; i < count; i++)
                {
                    // get sample
                    Int64 sample;
                    if (start < 0)
                        sample = samples[0];
                    else if (start > samples.Length)
                        sample = samples[samples.Length - 1];
                    else sample = samples[start];
                    // accumulate
                    Int64 power = 1;
                    for (UInt32 poly = 0; poly < 3; poly++)
                    {
                        sums[poly] += (sample * power);
                        power *= m;
                    }
                    m++;
                    start--;
                }

                result[0] = sums[0];
                result[1] = sums[1];
                result[2] = sums[2];

                result[0] *= ident[0, 3];
                result[1] -= result[0] * ident[1, 0];
                result[2] -= result[0] * ident[2, 0];

                result[1] *= ident[1, 3];
                result[0] -= result[1] * ident[0, 1];
                result[2] -= result[1] * ident[2, 1];

                result[2] *= ident[2, 3];
                result[0] -= result[2] * ident[0, 2];
                result[1] -= result[2] * ident[1, 2];

                return result;
            }
        }

        /// <summary>
        /// Same fit again, over 300 samples, reading from a plain array.
        /// </summary>
        sealed class QuadraticOn300
        {
            static double[,] ident = new double[,]
			{
				{0.0, 149.5, -14850.33333, 0.003333333},
				{44850.0, 0.0, 299.0, 0.000000444449382770919},
				{8955050.0, 672742525.0, 0.0, 0.0000000000740781894924641}
			};

            const int count = 300;

            public static double[] Calculate(Int32[] samples, Int32 start)
            {
                double[] result = new double[3];
                // originally int, changed to long for accuracy
                Int64[] sums = new Int64[3]; // 3 x SampleType

                Int64 m = 0;
                for (UInt32 i = 0; i < count; i++)
                {
                    // get sample
                    Int64 sample;
                    if (start < 0)
                        sample = samples[0];
                    else if (start > samples.Length)
                        sample = samples[samples.Length - 1];
                    else sample = samples[start];
                    // accumulate
                    Int64 power = 1;
                    for (UInt32 poly = 0; poly < 3; poly++)
                    {
                        sums[poly] += (sample * power);
                        power *= m;
                    }
                    m++;
                    start--;
                }

                result[0] = sums[0];
                result[1] = sums[1];
                result[2] = sums[2];

                result[0] *= ident[0, 3];
                result[1] -= result[0] * ident[1, 0];
                result[2] -= result[0] * ident[2, 0];

                result[1] *= ident[1, 3];
                result[0] -= result[1] * ident[0, 1];
                result[2] -= result[1] * ident[2, 1];

                result[2] *= ident[2, 3];
                result[0] -= result[2] * ident[0, 2];
                result[1] -= result[2] * ident[1, 2];

                return result;
            }
        }

        /// <summary>
        /// State for the single H2S channel that createResults looks for: lpCh is the pen's analog
        /// input and lpRes is the result item created for the matching calibration entry.
        /// </summary>
        class UnifiedOps
        {
            public byte runState;

            public float mVChannel;
            public float mVMotorStart;
            public float mVDeltaZero;

            public IAnalogIn lpCh;
            public IAnalysisResultItemPD lpRes;

            public byte streamID;
            public TMP_PD lpTmp = new TMP_PD();
        }

        /// <summary>
        /// Follows one calibrated component over a trace. Initialize must come first, because the
        /// rate calculations read the zero tick and zero reading back from ComponentData; each
        /// SetStep call then refreshes the values exposed by StepMv, StepFxMv and StepDvdtPoly.
        /// </summary>
        class ChannelManager
        {
            public IListBasic<Int32> Samples;

            public Single SpanGas;

            public IAnalogIn AI;
            public IAnalysisResultItemPD ComponentData;
            public IAnalysisResultCalItemPD CalibrationData;

            public Double[] CalibrationCoeff;
            public Double[] AccumDeltaIdx = accumCreate(2);

            public edbItemsStatePD State
            {
                get { return ComponentData.State; }
                set { ComponentData.State = value; }
            }

            public Int32 ZeroTicks
            {
                get { return ComponentData.TicksAtZero; }
            }

            public Single ZeroMv
            {
                get { return ComponentData.SensorValueAtZero; }
            }

            Single mv;

            public Single StepMv
            {
                get { return mv; }
            }

            Single dvdt;

            Double fxMv;
            public Double StepFxMv
            {
                get { return fxMv; }
            }

            Single dvdtPoly;
            public Single StepDvdtPoly
            {
                get { return dvdtPoly; }
            }

            public Single GetMillivolts(Int32 index)
            {
                // Only negative indexes are clamped, to the first sample, so rate windows that
                // reach back before the trace start read samples[0].
                return AI.ConvertRaw(Samples[index < 0 ? 0 : index]);
            }

            public void Initialize(Int32 ticksAtZero)
            {
                // The tick is narrowed to UInt16 for ComponentData; the zero reading is taken at
                // that tick through the channel's analog input.
                ComponentData.TicksAtZero = (UInt16)(ticksAtZero);
                ComponentData.SensorValueAtZero = AI.ConvertRaw(Samples[ticksAtZero]); // mv
            }

            public Single SetStep(Int32 ioIndex)
            {
                // Runs the whole step calculation at ioIndex and returns the plain rate; the other
                // step values are read through the properties afterwards.
                dvdtRRALn(this, ioIndex);
                return dvdt;
            }

            public Int32 GetDvdtLength(Int32 ticks)
            {
                // The rate window grows from 1 tick up to 150: with zero at tick 100, tick 100 or
                // earlier gives 1, tick 130 gives 30 and tick 400 gives 150.
                Int32 ticksFromZero = ticks - (Int32)ComponentData.TicksAtZero;
                if (ticksFromZero < 1)
                    return 1;
                return (ticksFromZero > 150) ? 150 : ticksFromZero;
            }

            public override string ToString()
            {
                return string.Format("{0} : {1}", ComponentData.SensorID, ComponentData.State);
            }
            /***********************************************************************
            * local helpers
            ***********************************************************************/

            #region RRA rate calculations

            private static void dvdtRRALn(ChannelManager lpChannel, Int32 ioIndex)
            {
                // Reset so that a step which takes no log sample reports 0.
                lpChannel.fxMv = 0;
                lpChannel.mv = lpChannel.AI.ConvertRaw(lpChannel.Samples[ioIndex]);
                // Positive when the reading has fallen since zero: a zero reading of 500 mV with
                // 480 mV now gives 20.
                Single mv = (lpChannel.ZeroMv - lpChannel.mv);
                Int32 ticksFromZero = (ioIndex - lpChannel.ZeroTicks);
                // dvdt begins at zero... going down
                Int32 dvdtSize = lpChannel.GetDvdtLength(ioIndex);
                // The rate is the fall across the window per tick, and a rise is floored at 0: 490
                // mV ten ticks back and 480 mV now give 1 mV per tick.
                Single dmv = lpChannel.GetMillivolts(ioIndex - dvdtSize) - lpChannel.mv;
                lpChannel.dvdt = Math.Max(dmv / dvdtSize, 0);

                // Samples feed the log fit only past tick 375 or once the drop reaches 10 mV; the
                // +10 keeps the log argument at 10 or above. Below that, the accumulator is
                // cleared, so a brief return under the threshold discards all earlier samples. A
                // rise of 10 mV or more above zero leaves no log to take, and adds no sample.
                if (ticksFromZero > 375 || mv >= 10)
                {
                    if (mv + 10 > 0)
                    {
                        lpChannel.fxMv = Math.Log(mv + 10);
                        // dont keep collecting on consumat step
                        if (lpChannel.ComponentData.State < edbItemsStatePD.Failed) // as long as we aren't failed or completed...
                            accumCollectSample(2, lpChannel.dvdt, lpChannel.fxMv, lpChannel.AccumDeltaIdx);
                    }
                }
                else Array.Clear(lpChannel.AccumDeltaIdx, 0, lpChannel.AccumDeltaIdx.Length);

                // From 150 ticks after zero, the quadratic over the last 150 samples is evaluated
                // at m = 1 and m = 150. Since m counts back in time, the older value minus the
                // newer gives the raw-count fall across the window, which is converted and divided
                // by 150.
                if (ticksFromZero >= 150)
                {
                    Double[] rraB = QuadraticOn150.Calculate(lpChannel.Samples, ioIndex);
                    Double xFirstPeak = _convertFxToY(1, rraB);
                    Double xSecondPeak = _convertFxToY(150.0f, rraB);
                    Single dv = lpChannel.AI.ConvertRaw((Int32)(xSecondPeak - xFirstPeak));
                    Single slopePoly = dv / 150;

                    // Between 150 and 225 ticks the fitted slope is blended in linearly: at 180
                    // ticks the weight is 30/75 = 0.4, giving 0.4 of the fitted slope plus 0.6 of
                    // the plain rate; from 225 on only the fitted slope is used.
                    if (ticksFromZero < 225)
                    {
                        Single lilFudgeFacator = (ticksFromZero - 150) * (1.0f / 75);
                        slopePoly = slopePoly * lilFudgeFacator + lpChannel.dvdt * (1 - lilFudgeFacator);
                    }
                    lpChannel.dvdtPoly = slopePoly;
                }
                else lpChannel.dvdtPoly = lpChannel.dvdt;
            }

            #endregion

            #region Accumulators
            /* Can't think of a better way to make these more static, forward the
             * fetcher interface to our samples buffer... We only ever change those
             * samples in one place anyway, so it should be safe. HOWEVER, the target
             * device may re-use buffers, which could really put a hamper in results */
            private static void accumCollectSample(Int32 polySize, Double independantValue, Double dependantValue, Double[] accum)
            {
                // internal defines
                Int32 polysizePlusOne = polySize + 1;
                // With polySize 2 this is 5 power sums of x (x^0 up to x^4), plus 3 cross sums y,
                // y*x and y*x^2 starting at slot 5. The three cross sums need 8 slots in all,
                // and accumCreate makes only 6.
                Int32 doubletikSize = polysizePlusOne * 2 - 1;

                // Each call adds one point. Slot i gains the dependantValue argument (fx in
                // dvdtRRALn) to the power i, for i from 0 to 4, and for i from 0 to 2 slot 5 + i
                // gains the rate times that power. With fx = 2 and rate 3, slots 0 to 4 gain 1, 2,
                // 4, 8, 16 and slots 5 to 7 gain 3, 6, 12.
                Double xPower = 1;
                for (Int32 i = 0; i < doubletikSize; i++)
                {
                    accum[i] += xPower;
                    if (i < polysizePlusOne)
                        (accum[i + polysizePlusOne * 2 - 1]) += (independantValue * xPower);
                    xPower *= dependantValue;
                }
            }

            #endregion
        }

        enum MState : int
        {
            MACHINESTATE_TAPERUNPREP = 0,
            MACHINESTATE_TAPERUN = 1,
            MACHINESTATE_PROCANALYSIS = 2,
            MACHINESTATE_FORCEDEND = 3,
            MACHINESTATE_WAITMINTIME = 4
        }

        #endregion

        private const UInt16 RRA_DELAY = 75;
        private const UInt16 RRA_WIDTH = 150;

        private const Single RRAGAIN = 1000000.0f;
        private const Single deltaZeroMvMin = 5f;
        private const Single deltaZeroMvMin1 = 0.5f;

        /// <summary>
        /// Scale applied to the rate before gain and offset in update, _calcComponentValue and
        /// _calculateGain.
        /// </summary>
        public const float FudgeFactor = 32.0f;

        /// <summary>
        /// With POLY_SIZE 2 these come to 3 coefficients, 4 matrix columns, 5 power sums and 8
        /// accumulator slots, the same sizes accumCreate and accumToCoefficients derive from a
        /// polySize of 2.
        /// </summary>
        public const Int32 POLY_SIZE = 2;
        public const Int32 COEFF_SIZE = POLY_SIZE + 1;
        public const Int32 COEFFROWNUM = COEFF_SIZE;
        public const Int32 COEFFCOLNUM = COEFF_SIZE + 1;
        public const Int32 COEFFLOOPNUM = COEFF_SIZE * 2 - 1;
        public const Int32 COEFFITEMNUM = COEFFLOOPNUM + COEFF_SIZE;

        private UnifiedOps UnifiedTape = new UnifiedOps();

        ///////////////////////////////////////////////////////////////////////

        public override void UpdateCalibrationTable(AnalysisReportGroup rpt, IDeviceApplication iApp)
        {
            // The report's calibration table, chosen by populateExecutionTables, is the source and
            // the application's table with the same ID is the destination; entries are matched by
            // PivotID.
            if (rpt != null && rpt.Results != null)
            {
                IMoleComponentCalTable table = _getCalTable(iApp, rpt.Results.CalibrationTableID);
                if (table != null)
                {
                    for (int i = 0; i < rpt.Results.Array.Count; i++)
                    {
                        // A failure on one item, including an item that is not a PD result and so
                        // is null here, is posted and the loop moves on to the next item.
                        try
                        {
                            IAnalysisResultItemPD item = rpt.Results.Array[i] as IAnalysisResultItemPD;
                            if (item.State == edbItemsStatePD.Completed)
                            {
                                Int32 pivotID = item.PivotID;
                                IMoleComponentCalItemPD entry = table.Array[pivotID] as IMoleComponentCalItemPD;
                                IMoleComponentCalItemPD reference = rpt.CalibrationTable.Array[pivotID] as IMoleComponentCalItemPD;
                                if (entry != null && reference != null)
                                    entry.Translate(reference);
                            }
                        }
                        catch (Exception e)
                        {
                            Program.PostException(e, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each completed channel, the factor becomes span plus B divided by the scaled rate;
        /// with span 50, rate 2.5 and B 0.5 that gives 50.5/2.5 = 20.2. New fit coefficients are
        /// stored only when both that sum and the rate are non-zero.
        /// </summary>
        private void update(ChannelManager[] channels, AnalysisReportGroup rpt, IDeviceApplication iApp)
        {
            if (channels != null && rpt != null)
            {
                IMoleComponentCalTable table = _getCalTable(iApp, rpt.Results.CalibrationTableID);
                if (table != null)
                {
                    for (int i = 0; i < channels.Length; i++)
                    {
                        if (channels[i].ComponentData != null
                            && channels[i].ComponentData.State == edbItemsStatePD.Completed)
                        {
                            IMoleComponentCalItemPD entry = table.Array.GetAbsItem(channels[i].ComponentData.PivotID) as IMoleComponentCalItemPD;
                            if (entry != null)
                            {
                                // The rate is the fall from start to end per tick, times
                                // FudgeFactor: 200 mV over 400 ticks gives 0.5 × 32 = 16.
                                Single deltaTicks = channels[i].ComponentData.TicksAtEnd - channels[i].ComponentData.TicksAtStart;
                                Single deltaMillivolts = channels[i].ComponentData.SensorValueAtStart - channels[i].ComponentData.SensorValueAtEnd;
                                Single dvdt = (deltaMillivolts / deltaTicks) * FudgeFactor;
                                Single x1 = dvdt;
                                Single x2 = entry.Span + entry.B;
                                if (x2 != 0 && x1 != 0)
                                {
                                    Single c = (Single)(x2 / x1);
                                    entry.Factor = c;
                                    // The channel's accumulated log-fit sums are solved into three
                                    // coefficients and stored as floats next to the new factor.
                                    Double[] coefficients = accumToCoefficients(2, channels[i].AccumDeltaIdx);
                                    Single[] result = new Single[coefficients.Length];
                                    for (int j = 0; j < result.Length; j++)
                                        result[j] = (Single)coefficients[j];
                                    entry.Coefficients = result;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works in two passes. The first copies each PD calibration entry's factor, B and cutoff
        /// into the result's calibration items, resets the matching device item, and takes fit
        /// coefficients from the entry or the default set. The second binds each channel to its
        /// result item, its calibration item, the trace and the primary or secondary analog input.
        /// Returns how many channels have a PD entry.
        /// </summary>
        private Int32 _initAnalysisRuntime(AnalysisReportGroup rpt, ChannelManager[] channels)
        {
            IAnalysisResultPD compData = rpt.Results as IAnalysisResultPD;
            // The first pass walks the calibration table and indexes channels by the same
            // position, so channels must be at least as long as the table.
            for (Int32 i = 0; i < rpt.CalibrationTable.Array.Count; i++)
            {
                IMoleComponentCalItemPD calEntry = rpt.CalibrationTable.Array[i] as IMoleComponentCalItemPD;
                if (calEntry == null)
                    continue;

                IAnalysisResultCalItemPD item = compData.CalibrationItems[i];
                item.Gain = calEntry.Factor;
                item.Offset = calEntry.B;
                item.LowCutoff = calEntry.LowCutoff;

                IAnalysisResultItemPD deviceData = compData.Array[i] as IAnalysisResultItemPD;
                // Every item starts with the reading at motor termination as its zero reading,
                // until Initialize sets the channel's own.
                deviceData.SensorValueAtZero = compData.SensorValueAtTermMotor;
                deviceData.PivotID = calEntry.PivotID;
                deviceData.SelectedSensor = calEntry.Sensor;
                // Set to Initialized so that the state checks in dvdtRRALn and update begin from a
                // fresh run.
                deviceData.State = edbItemsStatePD.Initialized;

                float[] calEntryCoeff = calEntry.Coefficients;
                if (calEntryCoeff != null)
                {
                    channels[i].CalibrationCoeff = new Double[calEntryCoeff.Length];
                    for (int j = 0; j < calEntryCoeff.Length; j++)
                        channels[i].CalibrationCoeff[j] = calEntryCoeff[j];
                }
                else channels[i].CalibrationCoeff = _getRra1Coeff();
            }

            /*
            * We don't go by tics, but biquad suggests we should run through everything
            * inbetween each channels zero tics (to hi tics), rather than on set break points
            */
            Int32 activeChannels = 0;

            for (Int32 i = 0; i < channels.Length; i++)
            {
                IMoleComponentCalItemPD entry = rpt.CalibrationTable.Array[i] as IMoleComponentCalItemPD;
                if (entry != null)
                {
                    IAnalysisResultItemPD src = compData.Array.GetAbsItem(i) as IAnalysisResultItemPD;
                    channels[i].SpanGas = entry.Span;
                    channels[i].ComponentData = src;
                    channels[i].CalibrationData = compData.CalibrationItems[i];
                    channels[i].Samples = tData;
                    // Secondary selects analog input 1; any other selection uses input 0.
                    channels[i].AI = src.SelectedSensor == edbSensorSelection.Secondary ?
                        ((IAnalogIns)rpt.IApp[SectionCode.Setup_Analog_Input]).AnalogInputs[1] :
                        ((IAnalogIns)rpt.IApp[SectionCode.Setup_Analog_Input]).AnalogInputs[0];

                    if (channels[i].CalibrationCoeff == null)
                        channels[i].CalibrationCoeff = _getRra1Coeff();

                    activeChannels++;
                }
                else
                {
                    // Channels without a PD entry are left unbound and are not counted.
                    channels[i].ComponentData = null;
                    channels[i].CalibrationData = null;
                }
            }
            return activeChannels;
        }

        private Single _calcComponentValue(Single dvdt, IAnalysisResultCalItemPD lpCal)
        {
            // The value is rate × 32 × gain − offset, floored at the cutoff: rate 0.5, gain 2 and
            // offset 1 give 31, and any result below the cutoff returns the cutoff.
            Single result = (dvdt * FudgeFactor * (lpCal.Gain)) - (lpCal.Offset);
            return (result < lpCal.LowCutoff) ? lpCal.LowCutoff : result;
        }

        private Single _calcComponentValue(Single dvdt, IAnalysisResultCalItemPD lpCal, Single refCmpVal, Double fx, Double[] coeff)
        {
            // The fit maps the log term fx back to a rate. The value that rate would give sets the
            // ratio ref/simulated, which rescales the measured rate before the final calculation;
            // with ref 40 and simulated 20 the rate is doubled.
            Single dvdtFx = (Single)(_convertFxToY(fx, coeff));
            Single simulCmpVal = _calcComponentValue(dvdtFx, lpCal);
            // A simulated value of exactly 0, such as a cutoff of 0 being reached, returns 0
            // instead of dividing by it.
            if (simulCmpVal == 0)
                return 0; // deal with it

            Single ratio = refCmpVal / simulCmpVal;
            return _calcComponentValue(dvdt * ratio, lpCal);
        }

        private void SampleTick()
        {
        }

        private void procSamples()
        {
        }

        # region Meat and taters
        /****************************************************************************
        *
        * ACCUM

        * MEANT TO BE CALLED AFTER SAMPLE HAS BEEN ADDED *
        * using private data, acummulate XMAX powers of X and store in ACCUM
        * Automagically selects data points for between part of A curve
        ****************************************************************************/

        private static double[] accumCreate(Int32 polySize)
        {
            Int32 polysizePlusOne = polySize + 1;
            Int32 doubletikSize = polysizePlusOne * 2 - 1;
            // With polySize 2 that is 5 + 3 = 8 slots: power sums in slots 0 to 4 and cross sums
            // in slots 5 to 7, the layout accumCollectSample fills and accumToCoefficients reads.
            double[] newAccum = new double[doubletikSize + polysizePlusOne];
            return newAccum;
        }

        /*! Solve xab=c using gauss-jordan elemenation for 1/(x.xt).xt.y 
		* returns the solved coefficient values in a 1d array. */
        private static Double[] accumToCoefficients(Int32 polySize, Double[] accum)
        {
            // Builds the normal equations of a least-squares polynomial: row i holds power sums i
            // to i + polySize, and the last column holds the cross sum from slot 2·polySize + 1 +
            // i. Gauss-Jordan elimination then works down the diagonal without swapping rows.
            Int32 polysizePlusOne = polySize + 1;
            Int32 polysizePlusTwo = polysizePlusOne + 1;
            Int32 doubletikSize = polysizePlusOne * 2 - 1;

            Double[,] ident = new Double[polysizePlusOne, polysizePlusTwo];

            Int32 isx;
            for (Int32 i = 0; i < polysizePlusOne; i++)
                for (Int32 j = 0; j < polysizePlusTwo - 1; j++)
                    ident[i, j] = accum[i + j];
            isx = polysizePlusOne * 2 - 1;
            for (Int32 i = 0; i < polysizePlusOne; i++)
                ident[i, polysizePlusTwo - 1] = accum[isx + i];

            Int32 i1 = 0;
            Int32 j1 = 0;
            while (i1 < polysizePlusOne)
            {
                double c = ident[i1, j1];
                // A zero pivot leaves c at 0, so that row is cleared instead of divided by zero,
                // and its coefficient comes out as 0.
                if (c != 0)
                    c = 1.0f / c;
                for (Int32 p = j1; p < polysizePlusTwo; p++)
                    ident[i1, p] *= c;
                for (Int32 k = 0; k < polysizePlusOne; k++)
                {
                    if (k != i1)
                    {
                        c = ident[k, j1];
                        for (Int32 l = j1; l < polysizePlusTwo; l++)
                            ident[k, l] -= ident[i1, l] * c;
                    }
                }
                i1++;
                j1++;
            }

            // After elimination the last column holds the solution, lowest power first, which is
            // the order _convertFxToY expects.
            Double[] coeff = new Double[polysizePlusOne];
            for (Int32 i = 0; i < polysizePlusOne; i++)
                coeff[i] = ident[i, polysizePlusOne];
            return (coeff);
        }
        #endregion

        #region Low level

        /// <summary>
        /// Evaluates coeff[0] + coeff[1]·fx + coeff[2]·fx² and so on, for any length: with
        /// coefficients 1, 2, 3 and fx = 2 that is 1 + 4 + 12 = 17.
        /// </summary>
        static Double _convertFxToY(Double fx, Double[] coeff)
        {
            Double fullExp = fx;
            Double result = coeff[0];
            for (Int32 i = 1; i < coeff.Length; i++)
            {
                result += (fullExp * coeff[i]);
                fullExp *= (fx);
            }
            return result;
        }

        /// <summary>
        /// Clamps value into the range min to max.
        /// </summary>
        private static Single _limit(Single value, Single min, Single max)
        {
            if (value < min)
                return min;
            else if (value > max)
                return max;
            return value;
        }

        /// <summary>
        /// Default five-coefficient set, used when a calibration entry has no coefficients of its
        /// own; a new array is returned on each call, so callers can keep and change it.
        /// </summary>
        private static Double[] _getRra1Coeff()
        {
            return new Double[] {
					0.005996322724968195,
					0.002309161936864257,
					0.00002171889354940504,
					-0.00006682991079287603,
					0.000003632156449384638
				};
        }

        /// <summary>
        /// Gain is (concentration + offset) / (dv/dt × 32), or 0 when dt is not positive or the
        /// rate is 0. For example, 50 and 0.5 with a fall of 100 over 1000 ticks give a rate of 3.2
        /// and a gain of 15.78.
        /// </summary>
        private static Single _calculateGain(Single CalGasConc, Single Offset, Single dv, Single dt)
        {
            if (dt > 0)
            {
                Single dvdt = (dv / dt) * FudgeFactor;
                if (dvdt != 0)
                {
                    Single result = (CalGasConc + Offset) / dvdt;
                    return (result);
                }
            }
            return 0;
        }

        #endregion

        #region Availability methods


        protected override Mibedor.ICE.Types.Interfaces.ITimedEventTable populateExecutionTables()
        {
            // The same CalibrationTableID indexes both the calibration tables and the timed-event
            // tables, and either lookup gives null when its section is not a table collection.
            rpt.CalibrationTable = _getCalTable(iApp, rpt.Results.CalibrationTableID);
            rpt.TimedEventTable = _getTimedEvents(iApp, rpt.Results.CalibrationTableID);
            // The returned timing drives the signal processing in the base class's _init.
            return rpt.TimedEventTable;
        }

        protected override bool autoScale(int resultsIndex)
        {
            // No result series of this simulator auto-scales.
            return false;
        }

        #endregion

        #region Abstract class methods

        protected override void createResults()
        {
            // Without both tables no results are built, and results2 and results3 keep whatever
            // they held before.
            if (rpt.CalibrationTable != null && rpt.TimedEventTable != null)
            {
                // Sized to the processed signal, so each index lines up with sData and results1.
                results2 = new float[sData.Length];
                results3 = new float[sData.Length];

                // ********** Gen firmare test runtime **********
                UnifiedTape.lpCh = tData.Pen.SourceAI;
                IPACAnalysisResult pacResult = rpt.Results as IPACAnalysisResult;
                IHybridAnalyses analysesTables = rpt.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                // The analyses entry is picked by the same table ID, and an ID past the end skips
                // the search.
                if (pacResult != null && analysesTables != null
                    && pacResult.CalibrationTableID < analysesTables.Array.Count)
                {
                    // begin by creating our array of items
                    IHybridAnalysis analyses = analysesTables.Array[pacResult.CalibrationTableID];
                    for (int i = 0; i < analyses.CalibrationTableItems.Count; i++)
                    {// for each instrument configured....
                        // TableIndex gives the analysis item's position in the calibration table.
                        Int32 k = analyses.CalibrationTableItems[i].TableIndex;
                        IMoleComponentCalItem lpCmp = rpt.CalibrationTable.Array[k];

                        // Only the first H2S item whose sensor index equals the pen's analog-input
                        // ordinal is used, and break ends the search there.
                        if (lpCmp.SensorClass == edbSensorClass.H2S &&
                            lpCmp.SensorIndex == UnifiedTape.lpCh.Ordinal)
                        {
                            // found one... H2S... on Channel Index (0) : it's HP6890's H2S
                            UnifiedTape.lpRes = pacResult.CreateCompatible
                                (edbSensorClass.H2S, UnifiedTape.lpCh.Ordinal, lpCmp) as IAnalysisResultItemPD;
                            break;
                        }
                    }
                }

                // if we got our data, compute the thing...
                if (UnifiedTape.lpRes != null)
                    procSamples();
            }
        }

        #endregion
    }
}
