/*
 * Computes gas-composition results from mole fractions that are aligned by index with a list of
 * component records. It produces per-component contributions and stream totals for molar mass,
 * heating values, real gas and liquid relative densities, RVP, GPM, weight and liquid-volume
 * percent, and cumulative GPM groups. Compressibility comes from AGA8_2003.CalculateZ, and the
 * contract pressure and temperature set the base-condition factors. Results live in private fields
 * of a GPAResults instance. They are read through its own properties or through TableData
 * (per-component arrays) and StreamData (stream totals), and both views read the fields again on
 * every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Mibedor.Devices.Calculations
{
    sealed partial class MonEmulation
    {
        /// <summary>
        /// One instance holds the outputs of the latest Calculate. Each call allocates fresh
        /// arrays, so an array fetched before a call keeps the earlier results.
        /// </summary>
        public class GPAResults
        {
            string[] names;
            float[] molePercents;
            double[] molarMasses;
            double[] realGasRelativeDensities;
            double[] realLiquidRelativeDensities;
            double[] liquidDensities;
            double[] grossHvs;
            double[] netHvs;
            double[] gpms;
            double[] lvPrcts;
            double[] wtPrcts;

            /// <summary>
            /// Sum of the mole percents; it is 100 when the input fractions sum to 1.
            /// </summary>
            double molePercentTotal;
            double reidVaporPressure;
            double realGasRelativeDensity;
            double molarMass;
            /// <summary>
            /// Reciprocal of the value AGA8_2003.CalculateZ returns for the contract conditions.
            /// Several getters multiply stored heating values by it at read time.
            /// </summary>
            double zFactor;
            double grossDryHv;
            /// <summary>
            /// The saturated and actual heating values are stored without zFactor; their getters
            /// apply it.
            /// </summary>
            double grossSaturatedHv;
            double grossActualHv;
            double grossDrycorrectHv;
            double netDryHv;
            double netSaturatedHv;
            double netActualHv;
            double netDryCorrectedHv;
            double gpmC2_Plus;
            double gpmC3_Plus;
            double gpmC4_Plus;
            double gpmC5_Plus;
            double gpmC6_Plus;
            double wobbe;
            double gasDensity;
            double realLiquidRelativeDensity;
            double liquidDensity;
            double gpm;
            double wtPrct;
            double lvPrct;


            /// <summary>
            /// Views created once in the constructor. They read this instance's fields on every
            /// access, so they always reflect the latest Calculate.
            /// </summary>
            TableData tData;
            StreamData sData;


            public TableData Tables { get { return tData; } }
            public StreamData Stream { get { return sData; } }


            [ObjectID(493)]
            public float[] MoleFracs { get { return molePercents; } }
            [ObjectID(488)]
            public double[] MolarMasses { get { return molarMasses; } }
            [ObjectID(732)]
            public double[] RealGasRelativeDensities { get { return realGasRelativeDensities; } }
            [ObjectID(733)]
            public double[] RealLiquidRelativeDensities { get { return realLiquidRelativeDensities; } }
            [ObjectID(735)]
            public double[] LiquidDensities { get { return liquidDensities; } }
            [ObjectID(289)]
            public double[] GrossHVs { get { return grossHvs; } }
            [ObjectID(290)]
            public double[] NetHVs { get { return netHvs; } }
            [ObjectID(296)]
            public double[] Gpms { get { return gpms; } }
            [ObjectID(644)]
            public double[] LvPrcts { get { return lvPrcts; } }
            [ObjectID(645)]
            public double[] WtPrcts { get { return wtPrcts; } }
            [ObjectID(736)]
            public double RVP { get { return reidVaporPressure; } }
            public double RealGasRelativeDensitiy { get { return realGasRelativeDensity; } }
            public double MolarMass { get { return molarMass; } }
            public double ZFactor { get { return zFactor; } }
            public double GrossDryHV { get { return grossDryHv; } }
            /// <summary>
            /// The stored value has no zFactor; the multiplication happens here on each read.
            /// </summary>
            public double GrossSaturatedHV { get { return grossSaturatedHv * zFactor; } }
            public double GrossActualHV { get { return grossActualHv * zFactor; } }
            /// <summary>
            /// Already includes zFactor and the base-condition factor, so it is returned as stored.
            /// </summary>
            public double GrossDryCorrectedHv { get { return grossDrycorrectHv; } }
            public double NetDryHV { get { return netDryHv * zFactor; } }
            public double NetSaturatedHV { get { return netSaturatedHv * zFactor; } }
            public double NetActualHV { get { return netActualHv * zFactor; } }
            public double NetDryCorrectedHV { get { return netDryCorrectedHv; } }
            [ObjectID(727)]
            public double GpmC2_Plus { get { return gpmC2_Plus; } }
            [ObjectID(728)]
            public double GpmC3_Plus { get { return gpmC3_Plus; } }
            [ObjectID(729)]
            public double GpmC4_Plus { get { return gpmC4_Plus; } }
            [ObjectID(730)]
            public double GpmC5_Plus { get { return gpmC5_Plus; } }
            [ObjectID(731)]
            public double GpmC6_Plus { get { return gpmC6_Plus; } }
            public double Wobbe { get { return wobbe; } }
            public double GasDensity { get { return gasDensity; } }
            public double RealLiquidRelativeDensity { get { return realLiquidRelativeDensity; } }
            public double LiquidDensity { get { return liquidDensity; } }
            public double GPM { get { return gpm; } }
            public double WtPrct { get { return wtPrct; } }
            public double LVPrct { get { return lvPrct; } }


            //
            // Summary:
            //     Initializes a new instance of the Mibedor.Devices.Calculations.MonEmulation.GPAResults class.
            public GPAResults() { tData = new TableData(this); sData = new StreamData(this); }

            //
            // Summary:
            //     Does a GPA 2261 calculation.
            //
            // Parameters:
            //   mFracs:
            //     The mole fractions of each component.
            //
            //   records:
            //     The list of chromatograph componenets and there corresponding data.
            public void Calculate(float[] mFracs, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records, float kPaContract, float celciusContract) { _calculate(mFracs, records, kPaContract, celciusContract, this); }
            /// <summary>
            /// Requires mFracs to hold at least records.Count entries, aligned by index with
            /// records, and every output array is sized from records.Count. The work runs in
            /// passes: mole percents; a first pass for molar mass, heating values, gas gravity and
            /// RVP; water handling; then GPM and weight percent; then liquid-volume shares; and
            /// last the C6+ to C2+ groups. Each pass relies on totals from the pass before it.
            /// </summary>
            static void _calculate(float[] mFracs, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records, float kPaContract, float celciusContract, GPAResults iRes)
            {
                //xw value used to calculate satuarted values
                double xw = _calcXw(kPaContract);
                // Worked base conditions at 101.325 kPa and 15 °C: 14.696 psia, which _calcXw maps
                // to 0.9826; pb = 14.696 / 14.73 ≈ 0.9977; 59 °F gives tfpb = 519.67 / 518.67 ≈
                // 1.00193.
                double factor;
                //psi = kpa * 0.145038
                double psia = kPaContract * 0.145038f;
                //F= C * 1.8 + 32
                double farenheit = celciusContract * 1.8f + 32;
                //pb
                double pb = ((kPaContract * 0.145038f) / 14.73f) * 1;
                //tfpb
                double tfpb = 519.67f / (farenheit + 459.67f);
                // Combined base-condition factor applied to corrected heating values and GPM; with
                // the two examples above pt = 0.9977 × 1.00193 ≈ 0.9996.
                double pt = pb * tfpb;


                // Only the fields reset below start from zero. zFactor, the saturated, actual and
                // corrected heating values, the GPM groups, wobbe and gasDensity are assigned only
                // inside the records.Count > 0 block, so with no records they keep the previous
                // call's values.
                int recCnt = records.Count;

                double[] molarGrav;
                double rhovLp;

                
                //initialize
                iRes.names = new string[recCnt];
                iRes.molePercents = new float[recCnt];
                iRes.molarMasses = new double[recCnt];
                iRes.molarMass = 0;
                iRes.realGasRelativeDensities = new double[recCnt];
                iRes.realGasRelativeDensity = 0;
                iRes.realLiquidRelativeDensities = new double[recCnt];
                iRes.realLiquidRelativeDensity = 0;
                iRes.liquidDensities = new double[recCnt];
                iRes.liquidDensity = 0;
                iRes.grossHvs = new double[recCnt];
                iRes.grossDryHv = 0;
                iRes.netHvs = new double[recCnt];
                iRes.netDryHv = 0;
                iRes.gpms = new double[recCnt];
                iRes.gpm = 0;
                iRes.lvPrcts = new double[recCnt];
                iRes.wtPrcts = new double[recCnt];
                iRes.reidVaporPressure = 0.0;
                iRes.wtPrct = 0;
                iRes.lvPrct = 0;
                // molarGrav and rhovLp are used twice. First they hold mole-fraction-weighted gas
                // relative density and its sum; later they hold weight percent over liquid density
                // and that sum.
                molarGrav = new double[recCnt];
                rhovLp = 0;


                //Calculate fraction
                iRes.molePercentTotal = 0;
                for (int i = 0; i < recCnt; i++)
                { 
                    iRes.names[i] = records[i].Name;
                    // For example, a fraction of 0.85 becomes 85.
                    iRes.molePercents[i] = mFracs[i] * 100f;
                    iRes.molePercentTotal += iRes.molePercents[i];
                }

                //get water fraction
                int idx = _indexOf(records, edbGlobalComponentID.Water);
                // idx is the first record whose AGA8 code equals Water. With no such record, idx
                // is -1 and the water fraction counts as 0.
                float mFracWater = idx<0?0:mFracs[idx];


                if (records.Count > 0)
                {
                    // Receives the caller's mFracs and a new array copied from the record list.
                    factor = AGA8_2003.CalculateZ(celciusContract, kPaContract, mFracs, records.ToArray());
                    iRes.zFactor =  1.0 / factor;
                    double molarMass, mFrac;
                    double gpmFactor2, gpmFactor3, gpmFactor4, gpmFactor5, gpmFactor6;
                    
                    for (int i = 0; i < recCnt; i++)
                    {
                        mFrac = mFracs[i];
                        molarMass = mFrac * records[i].MolarMass;
                        iRes.molarMasses[i] = molarMass;
                        iRes.molarMass += iRes.molarMasses[i];

                        iRes.grossHvs[i] = mFrac * records[i].GrossDryBTU;
                        iRes.grossDryHv += iRes.grossHvs[i];

                        iRes.netHvs[i] = mFrac * records[i].NetDryBTU;
                        iRes.netDryHv += iRes.netHvs[i];

                        // Ideal gravity contribution: mole fraction times the table's gas relative
                        // density.
                        molarGrav[i] = mFrac * records[i].RelDensGas;
                        rhovLp += molarGrav[i];

                        iRes.reidVaporPressure += mFrac * records[i].ReidVapor;


                        // Scales the ideal contribution by a fixed constant and zFactor. For
                        // example, pure methane with zFactor 1 gives 0.5539 × 0.99959 ≈ 0.5537.
                        iRes.realGasRelativeDensities[i] = molarGrav[i] * 0.9995899796485901 * iRes.zFactor;
                        iRes.realGasRelativeDensity += iRes.realGasRelativeDensities[i];
                    }
                    // The corrected values include both zFactor and pt and are exposed unchanged.
                    // The saturated values are scaled by xw here and by zFactor in their getters.
                    iRes.grossDrycorrectHv = iRes.grossDryHv * iRes.zFactor * pt;
                    iRes.grossSaturatedHv = iRes.grossDryHv * xw;

                    iRes.netDryCorrectedHv = iRes.netDryHv * iRes.zFactor * pt;
                    iRes.netSaturatedHv = iRes.netDryHv * xw;

                    // Divides the corrected gross value by the square root of the real gas
                    // relative density, which must therefore be positive.
                    iRes.wobbe = iRes.grossDrycorrectHv / Math.Sqrt( iRes.realGasRelativeDensity);
                    iRes.gasDensity = iRes.realGasRelativeDensity * 76.49759674072266;

                    // A missing water record and a zero water fraction both take this branch, so
                    // actual equals dry.
                    if(mFracWater==0)
                    {
                        iRes.grossActualHv = iRes.grossDryHv;
                        iRes.netActualHv = iRes.netDryHv;
                    }
                    else
                    {
                        double grossHV, netHV;
                        grossHV = netHV =0;

                        mFracs[idx] = mFracWater;
                        factor = AGA8_2003.CalculateZ(celciusContract, kPaContract, mFracs, records.ToArray());
                        double z1H2o = 1.0 / factor;

                        for (int i = 0; i < recCnt; i++)
                        {
                            mFrac = mFracs[i];
                            grossHV += mFrac * records[i].GrossDryBTU;
                            netHV += mFrac * records[i].NetDryBTU;                      
                        }
                        // Stored unscaled like the dry branch above; the getter applies zFactor.
                        iRes.grossActualHv = grossHV;
                        iRes.netActualHv = netHV;
                    }

                    // Reset so that the second use of rhovLp starts from 0 rather than from the
                    // summed gas gravity.
                    rhovLp = 0;
                    for (int i = 0; i < recCnt; i++)
                    {
                        mFrac =  mFracs[i];
                        // For example, propane at fraction 0.05 with pt ≈ 0.9996 gives 5 × 0.27543
                        // × 0.9996 ≈ 1.377.
                        iRes.gpms[i] = mFrac * 100 * records[i].Gal_1000scf * pt;
                        // The match goes through CmpID, which comes from the AGA8 code, so any
                        // table row that shares a code with methane, nitrogen or carbon dioxide is
                        // zeroed too.
                        switch (records[i].CmpID)
                        {
                            case edbGlobalComponentID.Methane:
                            case edbGlobalComponentID.Nitrogen:
                            case edbGlobalComponentID.CarbonDioxide:
                                iRes.gpms[i] = 0;
                                break;
                        }
                        iRes.gpm += iRes.gpms[i];
                        // Divides by molarMass, the total from the first pass, so that total must
                        // be nonzero. For example, 0.9 methane and 0.1 ethane give 14.438 and
                        // 3.007 out of 17.445, which is 82.76 % and 17.24 %.
                        iRes.wtPrcts[i] = mFrac * records[i].MolarMass / iRes.molarMass * 100.0;
                        iRes.wtPrct += iRes.wtPrcts[i];

                        // Weight percent divided by liquid density gives a share proportional to
                        // liquid volume, so each record needs a nonzero DensLiquid.
                        molarGrav[i] = iRes.wtPrcts[i] / records[i].DensLiquid;
                        rhovLp += molarGrav[i];
                    }
                    for (int i = 0; i < recCnt; i++)
                    {
                        // Normalises the shares so the lvPrcts sum to 100.
                        iRes.lvPrcts[i] = molarGrav[i] / rhovLp * 100.0;
                        iRes.lvPrct += iRes.lvPrcts[i];

                        // Liquid density and liquid relative density are averages weighted by
                        // liquid-volume percent; the 0.01 turns the percent into a fraction.
                        iRes.liquidDensities[i] = iRes.lvPrcts[i] * records[i].Lbs_Gal * 0.01f;
                        iRes.liquidDensity += iRes.liquidDensities[i];

                        iRes.realLiquidRelativeDensities[i] = iRes.lvPrcts[i] * records[i].RelDensLig * 0.01f;
                        iRes.realLiquidRelativeDensity += iRes.realLiquidRelativeDensities[i];
                    }


                    // The groups are cumulative. C6+ sums the hexane-through-decane GPMs, and each
                    // lighter group adds its own members to the heavier total, ending with C2+.
                    gpmFactor6 = _calculateLiquidVol(iRes, records, edbGlobalComponentID.Hexane);
                    gpmFactor6 += _calculateLiquidVol(iRes, records, edbGlobalComponentID.Heptane);
                    gpmFactor6 += _calculateLiquidVol(iRes, records, edbGlobalComponentID.Octane);
                    gpmFactor6 += _calculateLiquidVol(iRes, records, edbGlobalComponentID.Nonane);
                    gpmFactor6 += _calculateLiquidVol(iRes, records, edbGlobalComponentID.Decane);
                    iRes.gpmC6_Plus = gpmFactor6;

                    gpmFactor5 = gpmFactor6;
                    gpmFactor5 += _calculateLiquidVol(iRes, records, edbGlobalComponentID._2_2_DimethylPropane);
                    gpmFactor5 += _calculateLiquidVol(iRes, records, edbGlobalComponentID.Isopentane);
                    gpmFactor5 += _calculateLiquidVol(iRes, records, edbGlobalComponentID.NormalPentane);
                    iRes.gpmC5_Plus = gpmFactor5;

                    gpmFactor4 = gpmFactor5;
                    gpmFactor4 += _calculateLiquidVol(iRes, records, edbGlobalComponentID.Isobutane);
                    gpmFactor4 += _calculateLiquidVol(iRes, records, edbGlobalComponentID.NormalButane);
                    iRes.gpmC4_Plus = gpmFactor4;

                    gpmFactor3 = gpmFactor4;
                    gpmFactor3 += _calculateLiquidVol(iRes, records, edbGlobalComponentID.Propane);
                    iRes.gpmC3_Plus = gpmFactor3;

                    gpmFactor2 = gpmFactor3;
                    gpmFactor2 += _calculateLiquidVol(iRes, records, edbGlobalComponentID.Ethane);
                    iRes.gpmC2_Plus = gpmFactor2;
                }
            }


            /// <summary>
            /// Sums gpms over every record whose raw AGA8 code equals id, so records that repeat or
            /// share a code all count. It returns 0 when nothing matches.
            /// </summary>
            private static double _calculateLiquidVol(GPAResults iRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> list, edbGlobalComponentID id)
            {
                double res = 0;
                for (int i = 0; i < list.Count; i++)
                    if (list[i].AGA8CmpCode == (byte)id) res += iRes.gpms[i];
                return res;
            }

            /// <summary>
            /// Returns the first matching position, or -1 if none matches; later records with the
            /// same code are never reached.
            /// </summary>
            private static int _indexOf(List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> list, edbGlobalComponentID id)
            {
                for (int i = 0; i < list.Count; i++)
                    if (list[i].AGA8CmpCode == (byte)id) return i;
                return -1;
            }
            /// <summary>
            /// Step lookup on pressure in psia: above 15 gives 0.9829, from 14.67 up to 15 gives
            /// 0.9826, and below 14.67 gives 0.9825.
            /// </summary>
            private static float _calcXw(float pressKpa)
            {
                float psia = pressKpa * 0.145038f;
                if (psia > (15f)) return 0.9829f;
                else if (psia >= (14.7f)) return 0.9826f;
                else if (psia >= (14.67f)) return 0.9826f;
                else return 0.9825f;
            }
            /// <summary>
            /// Per-component view. It returns the result arrays themselves, so a caller that writes
            /// into them changes the stored results.
            /// </summary>
            public class TableData
            {
                GPAResults src;
                public TableData(GPAResults res) { src = res; }
                //zero based index of each component value
                [ObjectID(21)]
                public string[] Names { get { return src.names; } }

                [ObjectID(493)]
                public float[] MolePercents { get { return src.molePercents; } }

                [ObjectID(488)]
                public double[] MolarMasses { get { return src.molarMasses; } }

                public double MolarMass { get { return src.molarMass; } }

                [ObjectID(732)]
                public double[] RealGasRelativeDensities { get { return src.realGasRelativeDensities; } }

                [ObjectID(733)]
                public double[] RealLiquidRelativeDensities { get { return src.realLiquidRelativeDensities; } }

                [ObjectID(735)]
                public double[] LiquidDensities { get { return src.liquidDensities; } }

                [ObjectID(289)]
                public double[] GrossHVs { get { return src.grossHvs; } }

                public double GrossDryHV { get { return src.grossDryHv; } }

                [ObjectID(290)]
                public double[] NetHVs { get { return src.netHvs; } }

                public double NetDryHV { get { return src.netDryHv; } }

                [ObjectID(296)]
                public double[] Gpms { get { return src.gpms; } }

                [ObjectID(644)]
                public double[] LvPrcts { get { return src.lvPrcts; } }

                [ObjectID(645)]
                public double[] WtPrcts { get { return src.wtPrcts; } }

                public double MolePercentTotal { get { return src.molePercentTotal; } }
            }
            /// <summary>
            /// Stream-total view. The dry, saturated and actual heating values are multiplied by
            /// zFactor on read, while the corrected values are returned as stored.
            /// </summary>
            public class StreamData
            {
                GPAResults src;
                public StreamData(GPAResults res) { src = res; }

                [ObjectID(736)]
                public double RVP { get { return src.reidVaporPressure; } }
                [ObjectID(732)]
                public double RealGasRelativeDensitiy { get { return src.realGasRelativeDensity; } }           
                [ObjectID(740)]
                public double MolarMass { get { return src.molarMass; } }
                [ObjectID(739)]
                public double ZFactor { get { return src.zFactor; } }          
                [ObjectID(720)]
                public double GrossDryHV { get { return src.grossDryHv * src.zFactor; } }
                [ObjectID(721)]
                public double GrossSaturatedHV { get { return src.grossSaturatedHv * src.zFactor; } }
                [ObjectID(722)]
                public double GrossActualHV { get { return src.grossActualHv * src.zFactor; } }
                [ObjectID(864)]
                public double GrossDryCorrectedHv { get { return src.grossDrycorrectHv; } }
                [ObjectID(723)]
                public double NetDryHV { get { return src.netDryHv * src.zFactor; } }
                [ObjectID(724)]
                public double NetSaturatedHV { get { return src.netSaturatedHv * src.zFactor; } }
                [ObjectID(725)]
                public double NetActualHV { get { return src.netActualHv * src.zFactor; } }
                [ObjectID(865)]
                public double NetDryCorrectedHV { get { return src.netDryCorrectedHv; } }
                [ObjectID(727)]
                public double GpmC2_Plus { get { return src.gpmC2_Plus; } }
                [ObjectID(728)]
                public double GpmC3_Plus { get { return src.gpmC3_Plus; } }
                [ObjectID(729)]
                public double GpmC4_Plus { get { return src.gpmC4_Plus; } }
                [ObjectID(730)]
                public double GpmC5_Plus { get { return src.gpmC5_Plus; } }
                [ObjectID(731)]
                public double GpmC6_Plus { get { return src.gpmC6_Plus; } }
                [ObjectID(291)]
                public double Wobbe { get { return src.wobbe; } }
                [ObjectID(734)]
                public double GasDensity { get { return src.gasDensity; } }
                [ObjectID(733)]
                public double RealLiquidRelativeDensity { get { return src.realLiquidRelativeDensity; } }
                [ObjectID(735)]
                public double LiquidDensity { get { return src.liquidDensity; } }
                [ObjectID(726)]
                public double GPM { get { return src.gpm; } }
                [ObjectID(645)]
                public double WtPrct { get { return src.wtPrct; } }
                [ObjectID(644)]
                public double LVPrct { get { return src.lvPrct; } }
            }


        }
    }

}
