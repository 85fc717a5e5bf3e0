/*
 * Builds a sampled bell-shaped curve for one analysis peak so it can be read back at any time
 * between the peak's start and stop. The constructor derives front and back widths from the start,
 * maximum and stop times and fills the sample array once. Each side uses its own Gaussian width,
 * and both meet at the peak height at the maximum. IsValid reports whether samples were built, and
 * the calibration item only feeds the span gas mole percent.
 */
using System;

namespace Mibedor.Devices.Calculations
{
    /// <summary>
    /// Gauss analysis processor
    /// </summary>
    internal class Gauss
    {
        #region Private Members

        /// <summary> Peak analyzed by this gauss </summary>
        IAnalysisResultItemTCD iPeak;
        /// <summary> Calibration item </summary>
        IMoleComponentCalItem iCalItem;

        /// <summary>
        /// Sample counts before and after the maximum; both must exceed 1 or no samples are built.
        /// </summary>
        int frontWd, backWd;

        float[] data;

        #endregion

        #region Ctor

        public Gauss(IAnalysisResultItemTCD pPeak, IMoleComponentCalItem pCalItem)
        {
            iPeak = pPeak;
            iCalItem = pCalItem;
            ushort wd = (ushort)(iPeak.StopTm - iPeak.StartTm);
            ushort inv = (ushort)(wd / 2);

            frontWd = iPeak.MaxTm - iPeak.StartTm;
            backWd = iPeak.StopTm - iPeak.MaxTm;

            // Runs after frontWd and backWd are set, because sample generation reads them.
            data = _createSamples(this);
        }

        /// <summary>
        /// True if the peak is wide enough for samples to be created
        /// </summary>
        public bool IsValid
        {
            get
            {
                return data != null;
            }
        }

        public IAnalysisResultItemTCD IPeak
        {
            get
            {
                return iPeak;
            }
        }

        public IMoleComponentCalItem ICalItem
        {
            get
            {
                return iCalItem;
            }
        }

        /// <summary> 
        /// Calculated span gas mole percent
        /// </summary>
        public float SpanGasMolePercent
        {
            get
            {
                if (iCalItem != null)
                    return Mibedor.Devices.Utilities.Miscellaneous.CalculateMolePercent(iCalItem.Span,
                        iCalItem.CalGasUnits);
                else
                    return 0;
            }
        }

        /// <summary> Length for external use </summary>
        public int Length
        {
            get
            {
                // Reads data directly, so callers check IsValid first.
                return data.Length;
            }
        }

        /// <summary>
        /// index for analysis cycles
        /// </summary>
        public float this[int index]
        {
            get
            {
                if (data != null)
                {
                    if (index >= iPeak.StartTm && index <= iPeak.StopTm)
                    {
                        // The array holds StopTm - StartTm + 1 samples, so every time in range
                        // maps to a slot; StartTm 100 and index 103 read data[3].
                        int realIndex = index - iPeak.StartTm;
                        if (realIndex >= 0 && realIndex < data.Length)
                            return data[realIndex];
                    }
                }

                return 0;
            }
        }

        public float[] Data
        {
            get
            {
                return data;
            }
        }
        #endregion

        #region Methods

        static float[] _createSamples(Gauss gauss)
        {
            if (gauss.frontWd > 1 && gauss.backWd > 1)
            {
                float height = gauss.iPeak.BitHeight;

                float[] data = new float[gauss.frontWd + 1 + gauss.backWd];
                data[gauss.frontWd] = height;
                float width = gauss.frontWd;
                // The value is 1/(2σ²), with σ equal to half this side's width.
                float inv = _calcC2Inv(width / 2f);
                float stepSize;
                // incr starts where the curve has fallen to a tenth of the height and drops by
                // stepSize per sample, ending at stepSize beside the peak. For frontWd 4, inv is
                // 0.125, incr is 9 and stepSize is 2.25, so the front uses 9, 6.75, 4.5 and 2.25.
                float incr = _calcIncrement(height, width, inv, out stepSize);
                for (int i = 0; i < gauss.frontWd; i++)
                {
                    data[i] = (float)(height * Math.Pow(Math.E, -(incr * incr * inv)));
                    incr -= stepSize;
                }

                width = gauss.backWd;
                inv = _calcC2Inv(width / 2f);
                incr = _calcIncrement(height, width, inv, out stepSize);
                // The back side fills from the last slot toward the peak, so it mirrors the front
                // with its own width.
                for (int i = data.Length - 1; i > gauss.frontWd; i--)
                {
                    data[i] = (float)(height * Math.Pow(Math.E, -(incr * incr * inv)));
                    incr -= stepSize;
                }

                return data;
            }
            return null;
        }

        static float _calcIncrement(float ht, float wd, float inv, out float stepSize)
        {
            float val = wd;
            float skip = ht * 0.1f;

            // Steps one unit at a time past wd until the curve centred at wd is at or below 10% of
            // the height.
            do
            {
                val++;
            } while (_generatePoint(ht, wd, inv, val) > skip);

            // Dividing by wd means wd steps take val down to zero.
            stepSize = val / wd;
            return val;
        }

        static float _generatePoint(float a, float b, float c2Inv, float x)
        {
            float cval = x - b;
            return (float)(a * Math.Pow(Math.E, -(cval * cval * c2Inv)));
        }

        static float _calcC2Inv(float wdInf)
        {
            return 1f / (2f * (wdInf * wdInf));
        }

        public override string ToString()
        {
            return string.Format("Peak from {0} to {1}", iPeak.StartTm, iPeak.StopTm);
        }
        #endregion
    }
}
