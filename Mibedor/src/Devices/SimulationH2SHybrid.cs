/*
 * Models H2S analysis of a single trace channel by computing signal slopes and fitting them
 * against a log term. createResults pairs analog input 0 with the first matching H2S calibration
 * item and creates a result item before handing off to procSamples. Each ChannelManager takes one
 * sample index per SetStep: it computes a windowed slope and a smoothed quadratic slope, and while
 * the drop from the zero reading is large enough it accumulates sums for a degree-2 fit of slope
 * against the log of that drop. accumToCoefficients solves those sums; update and
 * UpdateCalibrationTable write gains and coefficients back into calibration tables.
 */
using System;
using System.Linq;

namespace Mibedor.Devices
{
    class SimulationH2SHybrid
        :ATraceSimulator
    {
        /// <summary>
        /// Multiplies every per-tick slope before it meets a gain, both in update and
        /// _calculateGain and in _calcComponentValue.
        /// </summary>
        public const float FudgeFactor = 32f;
        public const int POLY_SIZE = 2;
        public const int COEFF_SIZE = POLY_SIZE + 1;
        public const int COEFFROWNUM = POLY_SIZE + 1;
        public const int COEFFCOLNUM = POLY_SIZE + 2;
        public const int COEFFLOOPNUM = POLY_SIZE * 2 + 1;
        /// <summary>
        /// With POLY_SIZE 2 this is 5 + 3 = 8, the same length accumCreate gives AccumDeltaIdx.
        /// </summary>
        public const int COEFFITEMNUM = COEFFLOOPNUM + COEFFROWNUM;

        /// <summary>
        /// dvdtRRALn blends from the short-window slope to the 150-sample quadratic slope over this
        /// many ticks after RRA_WIDTH, that is from tick 150 to tick 225.
        /// </summary>
        private const ushort RRA_DELAY = 75;//75
        private const ushort RRA_WIDTH = 150;//150
        private const float RRAGAIN = 1000000.0f;
        private const float deltaZeroMvMin = 5f;
        private const float deltaZeroMvMin1 = 0.5f;

        enum MState : int
		{
			MACHINESTATE_TAPERUNPREP  = 0,
			MACHINESTATE_TAPERUN = 1,
			MACHINESTATE_PROCANALYSIS = 2,
			MACHINESTATE_FORCEDEND = 3,
			MACHINESTATE_WAITMINTIME = 4,
		};

        private class TMP_PD
        {
            public float dvdt;
            public float fx;
            public ushort validTicks;
            public ushort hiRangeCount;
            public ushort failCode;
            public float[] rraCoeff = new float[5];
            public Double[] accum = new Double[COEFFITEMNUM];
        };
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

        private class ChannelManager
        {
            private float mv;							
            private float dvdt;
            private double fxMv;
            private float dvdtPoly;

            /// <summary>
            /// The raw trace; AI.ConvertRaw turns its entries into millivolts.
            /// </summary>
            public IListBasic<int> Samples;
            public float SpanGas;
            public IAnalysisResultItemPD ComponentData;
            public IAnalysisResultCalItemPD CalibrationData;
            public double[] CalibrationCoeff;
            public IAnalogIn AI;

            /// <summary>
            /// Fit sums built by accumCollectSample: entries 0 to 4 hold the sums of fx^0 through
            /// fx^4, and entries 5 to 7 hold the sums of dvdt·fx^0 through dvdt·fx^2.
            /// </summary>
            public Double[] AccumDeltaIdx = accumCreate(POLY_SIZE);

            public edbItemsStatePD State
            {
                get
                {
                    return ComponentData.State;
                }
                set
                {
                    ComponentData.State = value;
                }
            }
            public int ZeroTicks
            {
                get
                {
                    return ComponentData.TicksAtZero;
                }
            }
            public float ZeroMv
            {
                get
                {
                    return ComponentData.SensorValueAtZero;
                }
            }
            public float StepMv
            {
                get
                {
                    return mv;
                }
            }
            public double StepFxMv
            {
                get
                {
                    return fxMv;
                }
            }
            public float StepDvdtPoly
            {
                get
                {
                    return dvdtPoly;
                }
            }

            /// <summary>
            /// Clamps only negative indexes to 0, so an index past the end is not clamped.
            /// </summary>
            public float GetMillivolts(int index)
            {
                return AI.ConvertRaw(Samples[(index < 0) ? 0 : index]);
            }
            /// <summary>
            /// Must run before SetStep, because dvdtRRALn measures every step from TicksAtZero and
            /// SensorValueAtZero. The tick is stored as a ushort, so values above 65535 wrap.
            /// </summary>
            public void Initialize(int ticksAtZero)
            {
                ComponentData.TicksAtZero = (ushort)ticksAtZero;
                ComponentData.SensorValueAtZero = AI.ConvertRaw(Samples[ticksAtZero]);
            }
            /// <summary>
            /// Returns the short-window slope; StepMv, StepFxMv and StepDvdtPoly read the other
            /// values from the same step.
            /// </summary>
            public float SetStep(int ioIndex)
            {
                dvdtRRALn(this, ioIndex);
                return dvdt;
            }
            /// <summary>
            /// The slope window grows with the ticks since zero and is kept between 1 and
            /// RRA_WIDTH. With TicksAtZero 100: tick 100 gives 1, tick 180 gives 80, and tick 400
            /// gives 150.
            /// </summary>
            public int GetDvdtLength(int ticks)
            {
                int delta = ticks - ComponentData.TicksAtZero;
                if (delta < 1)
                    return 1;
                return (delta > RRA_WIDTH) ? RRA_WIDTH : delta;
            }

            public override string ToString()
            {
                return string.Format("{0} : {1}", ComponentData.SensorID, ComponentData.State);
            }

            private static void dvdtRRALn(ChannelManager lpChannel, int ioIndex)
            {
                lpChannel.fxMv = 0;

                // fxMv is reset first, so a step that skips the log term reports 0.
                lpChannel.mv = lpChannel.AI.ConvertRaw(lpChannel.Samples[ioIndex]);
                float deltaZeroMv = lpChannel.ZeroMv - lpChannel.mv;
                int termStepTicks = ioIndex - lpChannel.ZeroTicks;
                int dvdtLen = lpChannel.GetDvdtLength(ioIndex);
                float sampleDelta = lpChannel.GetMillivolts(ioIndex - dvdtLen) - lpChannel.mv;

                // The older reading minus the current one, divided by the window length. A falling
                // signal gives a positive slope, and a rising one is clamped to 0.
                lpChannel.dvdt = Math.Max(sampleDelta / dvdtLen, 0);
                // Sampling starts once more than 375 ticks have passed since zero, or once the
                // reading has dropped at least 10 mV. Any step meeting neither test wipes the
                // sums, so the fit restarts from empty.
                if (termStepTicks > RRA_WIDTH * 2.5f || deltaZeroMv >= 10)
                {
                    // The +10 offset keeps the log argument at 20 or more whenever the drop test
                    // passes. When only the tick test passes, a rise above ZeroMv of 10 mV or more
                    // makes the argument zero or negative, and the step adds no sample.
                    if (deltaZeroMv + 10 > 0)
                    {
                        lpChannel.fxMv = Math.Log(deltaZeroMv + 10);
                        // Once the component reaches Completed, the sums are frozen even while
                        // fxMv keeps updating.
                        if (lpChannel.ComponentData.State < edbItemsStatePD.Completed)
                        {
                            accumCollectSample(POLY_SIZE, lpChannel.dvdt, lpChannel.fxMv, lpChannel.AccumDeltaIdx);
                        }
                    }
                }
                else
                {
                    Array.Clear(lpChannel.AccumDeltaIdx, 0, lpChannel.AccumDeltaIdx.Length);
                }
                // From 150 ticks after zero, a quadratic is fitted to the 150 samples ending at
                // ioIndex. Its value at x=150 (older) minus its value at x=1 (newer) is converted
                // through ConvertRaw and divided by 150.
                if (termStepTicks >= RRA_WIDTH)
                {
                    double[] coes150 = QuadraticOn150.Calculate(lpChannel.Samples, ioIndex);
                    double onePoint = _convertFxToY(1, coes150);
                    double onePoint100 = _convertFxToY(RRA_WIDTH, coes150);
                    float dvdtPoly150 = lpChannel.AI.ConvertRaw((int)(onePoint100 - onePoint));
                    float dvdt150 = dvdtPoly150 / RRA_WIDTH;
                    // Between ticks 150 and 224 the two slopes are blended. At 180, factor = 30/75
                    // = 0.4, giving 0.4·quadratic slope + 0.6·window slope; from 225 onward the
                    // quadratic slope is used alone.
                    if (termStepTicks < 225)
                    {
                        float factor = (termStepTicks - RRA_WIDTH) * (1f / RRA_DELAY);
                        dvdt150 = dvdt150 * factor + (lpChannel.dvdt * (1 - factor));
                    }
                    lpChannel.dvdtPoly = dvdt150;
                }
                else
                {
                    lpChannel.dvdtPoly = lpChannel.dvdt;
                }
            }
            /// <summary>
            /// Adds one (fx, dvdt) pair to the normal-equation sums for a fit of dvdt against fx.
            /// mcount steps through fx^0 to fx^4; only the first three powers are also weighted by
            /// dvdt.
            /// </summary>
            private static void accumCollectSample(int polySize, double independantValue, double dependantValue, Double[] accum)
            {
                int coeffSize = polySize + 1;
                int loopSize = coeffSize * 2 - 1;
                double mcount = 1;
                for (int i = 0; i < loopSize; i++)
                {
                    accum[i] += mcount;
                    if (i < coeffSize)
                    {
                        accum[coeffSize * 2 - 1 + i] += independantValue * mcount;
                    }
                    mcount *= dependantValue;
                }
            }
        }
        /// <summary>
        /// For each completed result item, PivotID picks the matching entry in both the archived
        /// calibration table and the report's table, and Translate is called on the archived entry
        /// with the report's entry. Each item has its own try, so a failing item is posted and the
        /// loop goes on.
        /// </summary>
        public override void UpdateCalibrationTable(AnalysisReportGroup rpt, IDeviceApplication iApp)
        {
            if (rpt != null && rpt.Results != null)
            {
                IMoleComponentCalTable lpTbl = _getCalTable(iApp, rpt.Results.CalibrationTableID);
                if (lpTbl != null)
                {
                    for (int i = 0; i < rpt.Results.Array.Count; i++)
                    {
                        try
                        {
                            IAnalysisResultItemPD ary = rpt.Results.Array[i] as IAnalysisResultItemPD;
                            if (ary.State == edbItemsStatePD.Completed)
                            {
                                int ch = ary.PivotID;
                                IMoleComponentCalItemPD pTblSrc = lpTbl.Array[ch] as IMoleComponentCalItemPD;
                                IMoleComponentCalItemPD pTblData = rpt.CalibrationTable.Array[ch] as IMoleComponentCalItemPD;
                                if (pTblSrc != null && pTblData != null)
                                    pTblSrc.Translate(pTblData);
                            }
                        }
                        catch (Exception e)
                        {
                            XPlatformInterconnect.PostException(e, true);
                        }
                    }
                }
            }
        }

        private sealed class QuadraticOn30
        {
            private static float[,] ident = new float[,] 
            {
                {0,14.5f,-135.33333f,1/30f},
                {435f,0,29,0.0004449387991f},
                {8555f,65177.5f,0,7.448811974e-6f}
            };
            /// <summary>
            /// Steps backwards from start for 30 samples, with x counting 0, 1, 2…, and sums s, s·x
            /// and s·x² into long accumulators. The three sums are then combined with the fixed
            /// table through three scale-and-subtract rounds; dvdtRRALn evaluates the 150-sample
            /// variant's result with _convertFxToY.
            /// </summary>
            public static float[] Calculate(int[] samples, int start)
            {
                float[] results = new float[3];

                long[] accums = new long[3];
                long count = 0;
                for (int i = 0; i < 30; i++)
                {
                    long current;
                    // A start below zero reads the first sample and one above Length reads the
                    // last, so the loop keeps summing that end value.
                    if (start < 0)
                        current = (long)samples[0];
                    else if (start > samples.Length)
                        current = (long)samples[samples.Length - 1];
                    else
                        current = (long)samples[start];

                    long val = 1;
                    for (uint accIndex = 0; accIndex < 3; accIndex++)
                    {
                        accums[accIndex] += current * val;
                        val *= count;
                    }
                    count++;
                    start--;
                }
                results[0] = accums[0];
                results[1] = accums[1];
                results[2] = accums[2];

                // In each round, row k is scaled by ident[k,3] and ident[r,k] times row k is
                // subtracted from the other two rows.
                results[0] *= ident[0, 0 + 3];
                results[1] -= results[0] * ident[1, 0];
                results[2] -= results[0] * ident[2, 0];

                results[1] *= ident[1, 1 + 3];
                results[0] -= results[1] * ident[0, 1];
                results[2] -= results[1] * ident[2, 1];

                results[2] *= ident[2, 2 + 3];
                results[0] -= results[2] * ident[0, 2];
                results[1] -= results[2] * ident[1, 2];

                return results;
            }
        }
        private sealed class QuadraticOn150
        {
            private static double[,] ident = new double[,] 
            {
                {0,74.5,-3675.333333d,1/150d},
                {11175,0,149,0.00000355571358727054},
                {1113775,41904387.5d,0,0.00000000237089721768573}
            };
            private const int count = 150;
            /// <summary>
            /// Same procedure as QuadraticOn30, but over 150 samples, with a double table and an
            /// IListBasic source.
            /// </summary>
            public static double[] Calculate(IListBasic<int> samples, int start)
            {
                double[] results = new double[3];

                long[] accums = new long[3];
                long cnt = 0;
                for (int i = 0; i < count; i++)
                {
                    long current;
                    if (start < 0)
                        current = (long)samples[0];
                    else if (start > samples.Length)
                        current = (long)samples[samples.Length - 1];
                    else
                        current = (long)samples[start];

                    long val = 1;
                    for (uint accIndex = 0; accIndex < 3; accIndex++)
                    {
                        accums[accIndex] += current * val;
                        val *= cnt;
                    }
                    cnt++;
                    start--;
                }
                results[0] = accums[0];
                results[1] = accums[1];
                results[2] = accums[2];

                results[0] *= ident[0, 0 + 3];
                results[1] -= results[0] * ident[1, 0];
                results[2] -= results[0] * ident[2, 0];

                results[1] *= ident[1, 1 + 3];
                results[0] -= results[1] * ident[0, 1];
                results[2] -= results[1] * ident[2, 1];

                results[2] *= ident[2, 2 + 3];
                results[0] -= results[2] * ident[0, 2];
                results[1] -= results[2] * ident[1, 2];

                return results;
            }
        }

		private sealed class QuadraticOn300
		{
			private static double[,] ident = new double[,]
			{
				{0,149.5,-14850.33333d,1/300d},
				{44850,0,299,0.000000444449382770919},
				{8955050,672742525d,0,0.0000000000740781894924641}
			};
			private const int count = 300;
			/// <summary>
			/// Same procedure over 300 samples of a plain array.
			/// </summary>
			public static double[] Calculate(int[] samples, int start)
			{
				double[] results = new double[3];

				long[] accums = new long[3];
				long cnt = 0;
				for (int i = 0; i < count; i++)
				{
					long current;
					if (start < 0)
						current = (long) samples[0];
					else if (start > samples.Length)
						current = (long) samples[samples.Length - 1];
					else
						current = (long) samples[start];

					long val = 1;
					for (uint accIndex = 0; accIndex < 3; accIndex++)
					{
						accums[accIndex] += current * val;
						val *= cnt;
					}
					cnt++;
					start--;
				}
				results[0] = accums[0];
				results[1] = accums[1];
				results[2] = accums[2];

				results[0] *= ident[0, 0 + 3];
				results[1] -= results[0] * ident[1, 0];
				results[2] -= results[0] * ident[2, 0];

				results[1] *= ident[1, 1 + 3];
				results[0] -= results[1] * ident[0, 1];
				results[2] -= results[1] * ident[2, 1];

				results[2] *= ident[2, 2 + 3];
				results[0] -= results[2] * ident[0, 2];
				results[1] -= results[2] * ident[1, 2];

				return results;
			}
		}

        private UnifiedOps UnifiedTape = new UnifiedOps();
        /// <summary>
        /// For each completed channel with a calibration entry at its PivotID, this sets Factor
        /// from the start-to-end drop and replaces Coefficients with the fit solved from the
        /// channel's sums. Example: Span 10 and B 0 give 10; a drop of 50 over 100 ticks gives
        /// 0.5·32 = 16, so Factor is 0.625.
        /// </summary>
        private void update(ChannelManager[] channels, AnalysisReportGroup rpt, IDeviceApplication iApp)
        {
            if (channels != null && rpt != null)
            {
                IMoleComponentCalTable lpTbl = _getCalTable(iApp, rpt.Results.CalibrationTableID);
                if (lpTbl != null)
                {
                    for (int i = 0; i < channels.Length; i++)
                    {
                        if (channels[i].ComponentData != null && channels[i].ComponentData.State == edbItemsStatePD.Completed)
                        {
                            IMoleComponentCalItemPD src = lpTbl.Array.GetAbsItem(channels[i].ComponentData.PivotID) as IMoleComponentCalItemPD;
                            if (src != null)
                            {
                                float ticks = (float)(channels[i].ComponentData.TicksAtEnd - channels[i].ComponentData.TicksAtStart);
                                float vDelta = channels[i].ComponentData.SensorValueAtStart - channels[i].ComponentData.SensorValueAtEnd;
                                float dvdt = vDelta / ticks * FudgeFactor;
                                // Gain is (Span+B)/slope, so slope*Gain-B gives the span. A zero
                                // sum or zero slope skips the update, so neither the factor nor
                                // the coefficients change.
                                float spValue = (float)(src.Span + (float)src.B);
                                if (spValue != 0 && dvdt != 0)
                                {
                                    float factor = spValue / dvdt;
                                    src.Factor = factor;

                                    double[] accum = accumToCoefficients(POLY_SIZE, channels[i].AccumDeltaIdx);
                                    float[] coeff = new float[accum.Length];
                                    for (int j = 0; j < coeff.Length; j++)
                                        coeff[j] = (float)accum[j];
                                    src.Coefficients = coeff;
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Runs only when populateExecutionTables found both tables. Analog input 0 is always the
        /// unified channel. The hybrid analysis is looked up by the results' CalibrationTableID,
        /// and the first of its items with class H2S and the channel's ordinal gets a result item.
        /// procSamples runs only when such an item was created.
        /// </summary>
        protected override void createResults()
        {
            if (rpt.CalibrationTable != null && rpt.TimedEventTable != null)
            {
                results2 = new float[sData.Length];
                results3 = new float[sData.Length];

                IAnalogIns AIs = iApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
                UnifiedTape.lpCh = AIs.AnalogInputs[0];
                IHybridAnalysisResult hyres = rpt.Results as IHybridAnalysisResult;
                IHybridAnalyses hyAnalyses = rpt.IApp[SectionCode.Setup_Analyses] as IHybridAnalyses;
                if (hyres != null && hyAnalyses != null && hyres.CalibrationTableID < hyAnalyses.Array.Count)
                {
                    IHybridAnalysis hyAnalysis = hyAnalyses.Array[hyres.CalibrationTableID];
                    for (int i = 0; i < hyAnalysis.CalibrationTableItems.Count; i++)
                    {
                        int j = hyAnalysis.CalibrationTableItems[i].GlobalCalibrationTableIndex;
                        IMoleComponentCalItem cal = rpt.CalibrationTable.Array[j];
                        if (cal.SensorClass == edbSensorClass.H2S && cal.SensorIndex == UnifiedTape.lpCh.Ordinal)
                        {
                            UnifiedTape.lpRes = hyres.CreateCompatible(edbSensorClass.H2S, UnifiedTape.lpCh.Ordinal, cal) as IAnalysisResultItemPD;
                            break;
                        }
                    }
                }
                if (UnifiedTape.lpRes != null)
                    procSamples();
            }
        }
		/// <summary>
		/// AutoScale therefore answers false for every index of this simulator.
		/// </summary>
		protected override bool autoScale(int resultsIndex)
        {
            return false;
        }

        /// <summary>
        /// Both tables come from the same CalibrationTableID; if either is missing, createResults
        /// does nothing.
        /// </summary>
        protected override ITimedEventTable populateExecutionTables()
        {
            rpt.CalibrationTable = _getCalTable(iApp, rpt.Results.CalibrationTableID);
            rpt.TimedEventTable = _getTimedEvents(iApp, rpt.Results.CalibrationTableID);
            return rpt.TimedEventTable;
        }

		/// <summary>
		/// The first pass copies each PD calibration entry's gain, offset and cutoff into the
		/// result, seeds the zero reading from SensorValueAtTermMotor, and loads coefficients,
		/// falling back to the defaults. The second pass binds each channel to its result item and
		/// to analog input 1 if Secondary is selected, else input 0. channels needs a non-null
		/// manager at every index it reaches. The count of bound PD entries is returned.
		/// </summary>
		private  int _initAnalysisRuntime(AnalysisReportGroup rpt, ChannelManager[] channels)
        {
            IAnalysisResultPD pRes = rpt.Results as IAnalysisResultPD;
            for (int i = 0; i < rpt.CalibrationTable.Array.Count; i++)
            {
                IMoleComponentCalItemPD pTbl = rpt.CalibrationTable.Array[i] as IMoleComponentCalItemPD;
                if (pTbl == null)
                    continue;
                IAnalysisResultCalItemPD pRst = pRes.CalibrationItems[i];
                IAnalysisResultItemPD pArray = pRes.Array[i] as IAnalysisResultItemPD;
                pRst.Gain = (float)pTbl.Factor;
                pRst.Offset = (float)pTbl.B;
                pRst.LowCutoff = pTbl.LowCutoff;

                pArray.SensorValueAtZero = pRes.SensorValueAtTermMotor;
                pArray.PivotID = pTbl.PivotID;
                pArray.SelectedSensor = pTbl.Sensor;
                pArray.State = edbItemsStatePD.Initialized;

                float[] f = pTbl.Coefficients;
                if (f != null)
                {
                    channels[i].CalibrationCoeff = new double[f.Length];
                    for (int k = 0; k < f.Length; k++)
                        channels[i].CalibrationCoeff[k] = f[k];
                }
                else
                    channels[i].CalibrationCoeff = _getRra1Coeff();
            }

            int cnt = 0;
            for (int i = 0; i < channels.Length; i++)
            {
                IMoleComponentCalItemPD calItem = rpt.CalibrationTable.Array[i] as IMoleComponentCalItemPD;
                if (calItem != null)
                {
                    IAnalysisResultItemPD arrayIitem = pRes.Array.GetAbsItem(i) as IAnalysisResultItemPD;
                    channels[i].SpanGas = calItem.Span;
                    channels[i].ComponentData = arrayIitem;
                    channels[i].CalibrationData = pRes.CalibrationItems[i];
                    channels[i].Samples = tData;
                    channels[i].AI = (arrayIitem.SelectedSensor == edbSensorSelection.Secondary) ? ((IAnalogIns)rpt.IApp[SectionCode.Setup_Analog_Input]).AnalogInputs[1] : ((IAnalogIns)rpt.IApp[SectionCode.Setup_Analog_Input]).AnalogInputs[0];
                    if (channels[i].CalibrationCoeff == null)
                        channels[i].CalibrationCoeff = _getRra1Coeff();
                    cnt++;
                }
                else
                {
                    channels[i].ComponentData = null;
                    channels[i].CalibrationData = null;
                }

            }
            return cnt;
        }

        /// <summary>
        /// Example: dvdt 0.5, Gain 0.625 and Offset 0 give 0.5·32·0.625 = 10. Any result below
        /// LowCutoff is raised to LowCutoff.
        /// </summary>
        private float _calcComponentValue(float dvdt, IAnalysisResultCalItemPD lpCal)
        {
            float val = dvdt * FudgeFactor * lpCal.Gain - lpCal.Offset;

            return (val < lpCal.LowCutoff) ? lpCal.LowCutoff : val;
        }

        /// <summary>
        /// Evaluates the fitted curve at fx and turns the result into a component value v. The
        /// slope is then scaled by refCmpVal / v before conversion. With refCmpVal 20 and v 10,
        /// dvdt is doubled. A v of exactly 0 returns 0 so the ratio is never taken.
        /// </summary>
        private float _calcComponentValue(float dvdt, IAnalysisResultCalItemPD lpCal, float refCmpVal, double fx, double[] coeff)
        {
            float high = (float)_convertFxToY(fx, coeff);
            float v = _calcComponentValue(high, lpCal);
            if (v == 0)
                return 0;
            float ratio = refCmpVal / v;

            return _calcComponentValue(dvdt * ratio, lpCal);
        }

        void SampleTick()
        {
        }

        void procSamples()
        {
        }

        /// <summary>
        /// The length is (2p+1) power sums plus (p+1) weighted sums; p=2 gives 8.
        /// </summary>
        private static double[] accumCreate(int polySize)
        {
            int coeffSize = polySize + 1;
            int loopSize = coeffSize * 2 - 1;
            double[] accum = new double[loopSize + coeffSize];
            return accum;
        }
        /// <summary>
        /// Lays the sums out as a 3×4 augmented matrix, where row j holds accum[j..j+2] and then
        /// accum[j+5]. Gauss-Jordan elimination is done without pivoting, and the last column is
        /// returned as c0, c1, c2. A zero pivot leaves its row multiplied by 0, so empty sums give
        /// all-zero coefficients.
        /// </summary>
        private static double[] accumToCoefficients(int polySize, double[] accum)
        {
            int coeffSize = polySize + 1;
            int coeffColm = coeffSize + 1;
            int loopSize = coeffSize * 2 - 1;
            double[,] matrix = new double[coeffSize, coeffColm];
            //to 2-d matrix
            for (int j = 0; j < coeffSize; j++)
            {
                for (int i = 0; i < coeffColm - 1; i++)
                    matrix[j, i] = accum[j + i];

                matrix[j, coeffColm - 1] = accum[(j + coeffSize * 2 - 1)];
            }
            //Inverse Matrix
            int index = 0;
            int index1 = 0; double uu;
            for (; index < coeffSize; index++, index1++)
            {
                uu = matrix[index, index1];
                if (uu != 0)
                    uu = 1 / uu;
                for (int j = index1; j < coeffColm; j++)
                    matrix[index, j] *= uu;

                for (int j1 = 0; j1 < coeffSize; j1++)
                {
                    if (j1 != index)
                    {
                        uu = matrix[j1, index1];
                        for (int j2 = index1; j2 < coeffColm; j2++)
                            matrix[j1, j2] -= (matrix[index, j2]) * uu;
                    }
                }
            }
            double[] result = new double[coeffSize];
            for (index = 0; index < coeffSize; index++)
                result[index] = matrix[index, coeffColm - 1];
            return result;
        }

        /// <summary>
        /// Sums coeff[i]·fx^i. With coeff {1, 2, 3} and fx 2, the result is 1 + 4 + 12 = 17. An
        /// empty array throws.
        /// </summary>
        private static double _convertFxToY(double fx, double[] coeff)
        {
            double fxPow = fx;
            double result = coeff[0];
            for (int i = 1; i < coeff.Length; i++)
            {
                result += fxPow * coeff[i];
                fxPow *= fx;
            }
            return result;
        }

        /// <summary>
        /// Clamps into [min, max]: 12 with range 0..10 gives 10.
        /// </summary>
        private static float _limit(float value, float min, float max)
        {
            if (value < min)
                return min;
            else if (value > max)
                return max;
            else
                return value;
        }
        /// <summary>
        /// Returns a new five-element array on every call, so callers may keep or change it.
        /// </summary>
        private static double[] _getRra1Coeff()
        {
            double[] rst = new double[COEFF_SIZE + POLY_SIZE]
            {
                0.005996322724968195,0.002309161936864257,0.00002171889354940504,-0.00006682991079287603,0.000003632156449384638
            };
            return rst;
        }
        /// <summary>
        /// The same gain rule as update. CalGasConc 10, Offset 0, dv 50 and dt 100 give a slope of
        /// 16 and a gain of 0.625. A dt of zero or less, or a zero slope, gives 0.
        /// </summary>
        private static float _calculateGain(float CalGasConc, float Offset, float dv, float dt)
        {
            if (dt > 0)
            {
                float dvdt = ((float)(dv / dt)) * FudgeFactor;
                if (dvdt != 0)
                {
                    float span = CalGasConc + Offset;
                    return span / dvdt;
                }
            }
            return 0;
        }
    }
}
