/*
 * Computes ISO 6976 style calorific values, compression factor, densities and Wobbe indices from
 * mole fractions and a parallel list of component records. Calculate hands everything to one
 * static routine, which stores the input conditions, fills the per-component arrays, then derives
 * each stream total from totals computed just before it. Private helpers switch on an
 * edbISOTemperatureOptions code and run per-temperature loops that write xᵢ times a column into a
 * caller-supplied array and return the sum. TableData and StreamData hold only a reference back to
 * the instance, so they expose whatever the latest Calculate stored.
 */
using System;
using System.Collections.Generic;


namespace Mibedor.Devices.Calculations
{
    sealed partial class MonEmulation
    {
        /// <summary>
        /// Holds ISO 6976 style results of one Calculate call; the arrays are index-aligned with
        /// the records list.
        /// </summary>
        public class ISOResults
        {
            /// <summary>
            /// Echo of the last call's conditions; the two temperature fields hold the nominal °C
            /// of each code, not kelvin.
            /// </summary>
            double combustionKpa;
            double combustionDegC;
            double meteringKpa;
            double meteringDegC;
            string[] names;
            float[] molePercents;
            double[] molarMasses;
            double[] grossCVs;
            /// <summary>
            /// Written twice per call: first with each component's water-vaporisation term, then
            /// replaced by gross minus that term.
            /// </summary>
            double[] netCVs;
            double netCV;
            /// <summary>
            /// Per-component CVs divided by the real molar volume, so these are per-volume rather
            /// than per-mole values.
            /// </summary>
            double[] realGrossCVs;
            double realGrossCV;
            double[] realNetCVs;
            double realNetCV;

            double molePercentTotal;
            double molarMass;
            double compressionFactorZ;
            double molar_GrossCalorificValue;
            double molar_NetCalorificValue;
            double mass_GrossCalorificValue;
            double mass_NetCalorificValue;
            double volume_GrossCalorificValue;
            /// <summary>
            /// Ideal molar volume R·T/p at metering conditions in dm³/mol; volume CVs and ideal
            /// density divide by it.
            /// </summary>
            double v0;
            double volume_NetCalorificValue;
            double realGas_GrossCalorificValue;
            /// <summary>
            /// Real molar volume, Z times v0; real-gas CVs divide by it and its reciprocal scales
            /// the per-component real CVs.
            /// </summary>
            double molarVolume;
            double realGas_NetCalorificValue;
            double idealGas_RelativeDensity;
            double idealGas_Density;
            double idealGas_GrossWobbeIndex;
            double idealGas_NetWobbeIndex;
            double realGas_RelativeDensity;
            /// <summary>
            /// Air compression factor corrected from 101.325 kPa to the metering pressure; it feeds
            /// only the real relative density.
            /// </summary>
            double zAir;
            double realGas_Density;
            double realGas_GrossWobbeIndex;
            double realGas_NetWobbeIndex;
            /// <summary>
            /// Real-gas CVs multiplied by the saturation factor that _getSaturatedConc returns for
            /// the metering code.
            /// </summary>
            double realGas_GrossSatCV;
            double realGas_NetSatCV;


            /// <summary>
            /// Built once in the constructor and never replaced, so callers may keep these wrapper
            /// references across calculations.
            /// </summary>
            TableData tData;
            StreamData sData;

            /// <summary>
            /// Enthalpy of vaporisation of water in kJ/mol at each reference temperature; these
            /// match the water row's CV columns.
            /// </summary>
            public const double EnthOfVapor_At0C = 45.064;
            /// <summary>
            /// Air compression factors at each reference temperature; no 25 °C value is defined, so
            /// the 25 °C code reuses the 20 °C one.
            /// </summary>
            public const double ZAir_At0C = 0.999419;
            public const double EnthOfVapor_At15C = 44.431;
            public const double ZAir_At15C = 0.999595;
            public const double EnthOfVapor_At15_55C = 44.408;
            public const double ZAir_At15_55C = 0.999601;
            public const double EnthOfVapor_At20C = 44.222;
            public const double ZAir_At20C = 0.999645;
            public const double EnthOfVapor_At25C = 44.013;
            /// <summary>
            /// Divisor for ideal relative density; a gas with molar mass 28.96546 g/mol gives
            /// exactly 1.
            /// </summary>
            public const double MolarMassDryAir = 28.96546;
            /// <summary>
            /// Molar gas constant in J/(mol·K); since 1 J equals 1 kPa·L, R·T/p with p in kPa comes
            /// out in dm³/mol.
            /// </summary>
            public const double RGas = 8.314462;

            /// <summary>
            /// Both return the wrappers created in the constructor, so the same objects serve every
            /// Calculate call.
            /// </summary>
            public TableData Tables { get { return tData; } }
            public StreamData Stream { get { return sData; } }
            public double CombustionKpa { get { return combustionKpa; } }
            public double CombustionDegC { get { return combustionDegC; } }
            public double MeteringKpa { get { return meteringKpa; } }
            public double MeteringDegC { get { return meteringDegC; } }
            /// <summary>
            /// Array getters return the arrays themselves; each Calculate assigns new arrays, so a
            /// reference taken earlier keeps the older results.
            /// </summary>
            public float[] MolePercents { get { return molePercents; } }
            public double[] MolarMasses { get { return molarMasses; } }
            public double[] GrossCVs { get { return grossCVs; } }
            public double[] NetCVs { get { return netCVs; } }
            public double[] RealGrossCVs { get { return realGrossCVs; } }
            public double[] RealNetCVs { get { return realNetCVs; } }


            /// <summary>
            /// Before the first Calculate every scalar reads 0 and every array getter returns null,
            /// since nothing is assigned until then.
            /// </summary>
            public double MolarMass { get { return molarMass; } }
            public double CompressionFactorZ{ get { return compressionFactorZ; } }
            public double Molar_GrossCalorificValue { get { return molar_GrossCalorificValue; } }
            public double Molar_NetCalorificValue { get { return molar_NetCalorificValue; } }
            public double Mass_GrossCalorificValue { get { return mass_GrossCalorificValue; } }
            public double Mass_NetCalorificValue { get { return mass_NetCalorificValue; } }
            public double Volume_GrossCalorificValue { get { return volume_GrossCalorificValue; } }
            /// <summary>
            /// V0 is the ideal molar volume at metering conditions, while MolarVolume below also
            /// includes the gas Z.
            /// </summary>
            public double V0 { get { return v0; } }
            public double Volume_NetCalorificValue { get { return volume_NetCalorificValue; } }
            public double RealGas_GrossCalorificValue { get { return realGas_GrossCalorificValue; } }
            public double RealGas_GrossCalorificSatValue { get { return realGas_GrossSatCV; } }
            public double MolarVolume { get { return molarVolume; } }
            public double RealGas_NetCalorificValue { get { return realGas_NetCalorificValue; } }
            public double RealGas_NetCalorificSatValue { get { return realGas_NetSatCV; } }
            public double IdealGas_RelativeDensity { get { return idealGas_RelativeDensity; } }
            public double IdealGas_Density { get { return idealGas_Density; } }
            public double IdealGas_GrossWobbeIndex { get { return idealGas_GrossWobbeIndex; } }
            public double IdealGas_NetWobbeIndex { get { return idealGas_NetWobbeIndex; } }
            public double RealGas_RelativeDensity { get { return realGas_RelativeDensity; } }
            public double ZAir { get { return zAir; } }
            public double RealGas_Density { get { return realGas_Density; } }
            public double RealGas_GrossWobbeIndex { get { return realGas_GrossWobbeIndex; } }
            public double RealGas_NetWobbeIndex { get { return realGas_NetWobbeIndex; } }
            public double RealGrossCV { get { return realGrossCV; } }
            public double RealNetCV { get { return realNetCV; } }

            //
            // Summary:
            //     Initializes a new instance of the Mibedor.Devices.Calculations.MonEmulation.ISOResults class.
            public ISOResults() { tData = new TableData(this); sData = new StreamData(this); }

            //
            // Summary:
            //     Does a MON calculation.
            //
            // Parameters:
            //   mFrac:
            //     The mole fractions of each component.
            //
            //   records:
            //     The list of chromatograph componenets and there corresponding data.
            public void Calculate(float[] mFrac, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records, float combustionKpa, edbISOTemperatureOptions combustionTCode, float meteringKpa, edbISOTemperatureOptions meteringTCode) { _calculate(mFrac, records, combustionKpa, combustionTCode, meteringKpa, meteringTCode, this); }
            /// <summary>
            /// Combustion settings pick the CV column and enthalpy; metering settings pick the
            /// summation factors, temperature and pressure for volume terms.
            /// </summary>
            static void _calculate(float[] mFrac, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records, float combustionKpa, edbISOTemperatureOptions combustionTCode, float meteringKpa, edbISOTemperatureOptions meteringTCode, ISOResults iRes)
            {
                // Pressures and the nominal temperatures of both codes are stored on the instance
                // next to the results they produced.
                iRes.combustionKpa = combustionKpa;
                // The stored temperature is the nominal value for the code; it is not used in the
                // arithmetic below.
                iRes.combustionDegC = _ISOTcodeToDegC(combustionTCode);

                iRes.meteringKpa = meteringKpa;
                iRes.meteringDegC = _ISOTcodeToDegC(meteringTCode);


                // recCnt sets the length of every per-component array; mFrac must hold at least
                // this many entries or the loops throw IndexOutOfRangeException.
                int recCnt = records.Count;

                // New arrays are allocated on every call, so arrays handed out by an earlier call
                // are never overwritten.
                iRes.names = new string[recCnt];
                iRes.molePercents = new float[recCnt];
                iRes.molarMasses = new double[recCnt];
                iRes.grossCVs = new double[recCnt];
                iRes.netCVs = new double[recCnt];
                iRes.realGrossCVs = new double[recCnt];
                iRes.realNetCVs = new double[recCnt];

                // Mole percent is only reported; the sums below use the raw fractions and are not
                // normalised, so a composition summing to 0.98 gives molar CVs and molar mass 2 %
                // below the normalised figures.
                iRes.molePercentTotal = 0;
                for (int i = 0; i < recCnt; i++)
                {
                    iRes.names[i] = records[i].Name;
                    iRes.molePercents[i] = mFrac[i] * 100f;
                    iRes.molePercentTotal += iRes.molePercents[i];
                }

                // The local sum is reused after this for kelvin, the square roots of relative
                // density, air Z, the reciprocal molar volume and the saturation factor, so each
                // use must come right after its assignment.
                double sum = _ISOSum(mFrac, records, meteringTCode);
                // Z = 1 − (p / 101.325) × (Σ xᵢ·sᵢ)²; for pure methane at 15 °C and 101.325 kPa, Z
                // = 1 − 0.04452² ≈ 0.99802.
                iRes.compressionFactorZ = 1 - ((meteringKpa / 101.325) * (sum * sum));
                // ISO molar masses are used, not the GPA MoleWeight column.
                iRes.molarMass = _ISOMolarMass(mFrac, iRes.molarMasses, records);
                // Fills grossCVs with xᵢ·CVᵢ at the combustion temperature and returns the total
                // in kJ/mol; an unlisted code returns 0 and leaves grossCVs all zero.
                iRes.molar_GrossCalorificValue = _ISOCVg(mFrac, iRes.grossCVs, records, combustionTCode);
                // Net = gross − Σ xᵢ·(H/2)·L, where H is hydrogen atoms; netCVs at this point
                // holds the water term, not net values.
                iRes.molar_NetCalorificValue = iRes.molar_GrossCalorificValue - _ISOCVn(mFrac, iRes.netCVs, records, combustionTCode);
                // A zero total molar mass gives infinity or NaN for the mass-based values.
                iRes.mass_GrossCalorificValue = iRes.molar_GrossCalorificValue / iRes.molarMass;
                iRes.mass_NetCalorificValue = iRes.molar_NetCalorificValue / iRes.molarMass;
                // sum is reused for the metering temperature in kelvin.
                sum = _ISOTcodeToKelvins(meteringTCode);
                // Ideal molar volume RT/p; 288.15 K at 101.325 kPa gives about 23.645 dm³/mol, so
                // CVs in kJ/mol come out in MJ/m³.
                iRes.v0 = (RGas) * (sum / meteringKpa);
                // Example: a molar gross CV of 891.56 kJ/mol over a v0 of 23.645 dm³/mol gives
                // about 37.71 MJ/m³.
                iRes.volume_GrossCalorificValue = iRes.molar_GrossCalorificValue / iRes.v0;
                iRes.volume_NetCalorificValue = iRes.molar_NetCalorificValue / iRes.v0;
                // An unsupported 25 °C metering code makes the summation factor 0, so Z becomes 1.
                iRes.molarVolume = iRes.compressionFactorZ * (RGas) * (sum / meteringKpa);
                // Dividing by the real rather than the ideal molar volume makes these larger than
                // the volume CVs whenever Z is below 1.
                iRes.realGas_GrossCalorificValue = iRes.molar_GrossCalorificValue / iRes.molarVolume;
                iRes.realGas_NetCalorificValue = iRes.molar_NetCalorificValue / iRes.molarVolume;
                // Example: a molar mass of 16.043 g/mol gives 16.043 / 28.96546 ≈ 0.5539.
                iRes.idealGas_RelativeDensity = iRes.molarMass / MolarMassDryAir;
                // Molar mass in g/mol over v0 in dm³/mol gives kg/m³; 16.043 / 23.645 ≈ 0.6785.
                iRes.idealGas_Density = iRes.molarMass / iRes.v0;
                // The ideal Wobbe indices divide by the square root of relative density, so a zero
                // molar mass gives infinity or NaN.
                sum = Math.Sqrt(iRes.idealGas_RelativeDensity);
                iRes.idealGas_GrossWobbeIndex = iRes.volume_GrossCalorificValue / sum;
                iRes.idealGas_NetWobbeIndex = iRes.volume_NetCalorificValue / sum;
                // Air Z follows the metering code; an unlisted code returns 0, which turns the
                // next line into 1 − p/101.325.
                sum = _ISOTcodeToZAir(meteringTCode);
                // Adjusts the tabulated air Z from 101.325 kPa to the metering pressure.
                iRes.zAir = 1 - ((meteringKpa / 101.325) * (1 - sum));
                // Real relative density is ideal × Z_air / Z_gas.
                iRes.realGas_RelativeDensity = (iRes.idealGas_RelativeDensity * iRes.zAir) / (iRes.compressionFactorZ);
                // Real density divides by the gas Z only, without the air factor that the real
                // relative density carries.
                iRes.realGas_Density = iRes.idealGas_Density / iRes.compressionFactorZ;
                sum = Math.Sqrt(iRes.realGas_RelativeDensity);
                // Real Wobbe indices pair the real-gas CVs with the square root of the real
                // relative density just computed.
                iRes.realGas_GrossWobbeIndex = iRes.realGas_GrossCalorificValue / sum;
                iRes.realGas_NetWobbeIndex = iRes.realGas_NetCalorificValue / sum;




                // Local accumulators for the per-component loop; they are copied to the instance
                // only after the loop ends.
                double netCV, realNetCV, realGrossCV;
                netCV = realNetCV = realGrossCV = 0;

                // Reciprocal of the real molar volume, used to turn per-mole values into
                // per-volume values.
                sum = 1 / iRes.molarVolume;
                // Example: with a molar volume of 23.598 dm³/mol the reciprocal is about 0.042377,
                // so a gross term of 891.56 kJ/mol becomes about 37.78 MJ/m³.
                for (int i = 0; i < recCnt; i++)
                {
                    // Turns the stored water term into the net CV per component; it must run after
                    // the molar net total is computed above.
                    iRes.netCVs[i] = iRes.grossCVs[i] - iRes.netCVs[i];
                    netCV += iRes.netCVs[i];

                    iRes.realGrossCVs[i] = iRes.grossCVs[i] * sum;
                    realGrossCV += iRes.realGrossCVs[i];

                    iRes.realNetCVs[i] = iRes.netCVs[i] * sum;
                    realNetCV += iRes.realNetCVs[i];
                }

                // netCV equals molar_NetCalorificValue, and realGrossCV and realNetCV equal the
                // real-gas CVs, up to rounding, because each is the same sum taken per component.
                iRes.netCV = netCV;
                iRes.realGrossCV = realGrossCV;
                iRes.realNetCV = realNetCV;

                //special case .. saturated stuff
                sum = _getSaturatedConc(meteringTCode);
                // The saturation factor scales the real-gas CVs, not the ideal volume CVs, and
                // uses the metering code.
                iRes.realGas_GrossSatCV = iRes.realGas_GrossCalorificValue * sum;
                iRes.realGas_NetSatCV = iRes.realGas_NetCalorificValue * sum;
            }

            #region private methods
            /// <summary>
            /// Fills mRes with xᵢ·Mᵢ and returns the sum; mRes must be at least as long as records.
            /// </summary>
            static double _ISOMolarMass(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double res = 0;
                // Indices are cast to int for array and list access; mRes, mFrac and records share
                // the same position for each component.
                for (ushort i = 0; i < records.Count; i++)
                {
                    // Example: a fraction of 0.9 with an ISO molar mass of 16.043 stores 14.4387
                    // g/mol for that component.
                    mRes[(int)i] = mFrac[(int)i] * records[(int)i].ISOMolarMass;
                    res += mRes[(int)i];
                }
                return res;
            }
            /// <summary>
            /// Unlike the CV helpers, the summation-factor sums fill no per-component array and
            /// return only the total.
            /// </summary>
            static double _ISOSum_At0C(float[] mFrac, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                    res += mFrac[(int)i] * records[(int)i].ISOSumFactorAt_0C;
                return res;
            }
            /// <summary>
            /// Same sum using the 15 °C summation-factor column.
            /// </summary>
            static double _ISOSum_At15C(float[] mFrac, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records) 
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                    res += mFrac[(int)i] * records[(int)i].ISOSumFactorAt_15C;
                return res;
            }
            /// <summary>
            /// Same sum using the 15.55 °C summation-factor column.
            /// </summary>
            static double _ISOSum_At15_55C(float[] mFrac, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double  res = 0;
                for (ushort i = 0; i < records.Count; i++)
                    res += mFrac[(int)i] * records[(int)i].ISOSumFactorAt_15_55C;
                return res;
            }
            /// <summary>
            /// Same sum using the 20 °C summation-factor column.
            /// </summary>
            static double _ISOSum_At20C(float[] mFrac, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                    res += mFrac[(int)i] * records[(int)i].ISOSumFactorAt_20C;
                return res;
            }
            /// <summary>
            /// Summation factors exist only up to 20 °C; the 25 °C code falls to the default and
            /// returns 0.
            /// </summary>
            static double _ISOSum(float[] mFrac, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records, edbISOTemperatureOptions code)
            {
                switch (code)
                {
                    case edbISOTemperatureOptions.TCode_0C: return _ISOSum_At0C(mFrac, records);
                    case edbISOTemperatureOptions.TCode_15C: return _ISOSum_At15C(mFrac, records);
                    case edbISOTemperatureOptions.TCode_15_55C: return _ISOSum_At15_55C(mFrac, records);
                    case edbISOTemperatureOptions.TCode_20C: return _ISOSum_At20C(mFrac, records);
                    default: return 0;
                }
            }
            /// <summary>
            /// Each per-temperature gross CV sum also fills mRes with the per-component terms.
            /// </summary>
            static double _ISOCVg_At0C(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                {
                    mRes[(int)i] = mFrac[(int)i] * records[(int)i].ISOCVSup_kJ_mol_At_0C;
                    res += mRes[(int)i];
                }
                return res;
            }
            /// <summary>
            /// Same pattern as the 0 °C version, reading the 15 °C superior CV column.
            /// </summary>
            static double _ISOCVg_At15C(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records) 
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                {
                    mRes[(int)i] = mFrac[(int)i] * records[(int)i].ISOCVSup_kJ_mol_At_15C;
                    res += mRes[(int)i];
                }
                return res;
            }
            /// <summary>
            /// Same pattern, reading the 15.55 °C superior CV column.
            /// </summary>
            static double _ISOCVg_At15_55C(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                {
                    mRes[(int)i] = mFrac[(int)i] * records[(int)i].ISOCVSup_kJ_mol_At_15_55C;
                    res += mRes[(int)i];
                }
                return res;
            }
            /// <summary>
            /// Same pattern, reading the 20 °C superior CV column.
            /// </summary>
            static double _ISOCVg_At20C(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                {
                    mRes[(int)i] = mFrac[(int)i] * records[(int)i].ISOCVSup_kJ_mol_At_20C;
                    res += mRes[(int)i];
                }
                return res;
            }
            /// <summary>
            /// Same pattern, reading the 25 °C superior CV column; unlike the summation factors, a
            /// 25 °C column exists here.
            /// </summary>
            static double _ISOCVg_At25C(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                {
                    mRes[(int)i] = mFrac[(int)i] * records[(int)i].ISOCVSup_kJ_mol_At_25C;
                    res += mRes[(int)i];
                }
                return res;
            }
            /// <summary>
            /// Dispatches on the combustion code; any value outside the five listed returns 0
            /// without writing to mRes.
            /// </summary>
            static double _ISOCVg(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records, edbISOTemperatureOptions code)
            {
                switch (code)
                {
                    case edbISOTemperatureOptions.TCode_0C: return _ISOCVg_At0C(mFrac,mRes,records);
                    case edbISOTemperatureOptions.TCode_15C: return _ISOCVg_At15C(mFrac, mRes, records);
                    case edbISOTemperatureOptions.TCode_15_55C: return _ISOCVg_At15_55C(mFrac, mRes, records);
                    case edbISOTemperatureOptions.TCode_20C: return _ISOCVg_At20C(mFrac, mRes, records);
                    case edbISOTemperatureOptions.TCode_25C: return _ISOCVg_At25C(mFrac, mRes, records);
                    default: return 0;
                }
            }
            /// <summary>
            /// Water formed per mole is H/2; for example methane (4 H) gives 2 × 45.064 at 0 °C.
            /// </summary>
            static double _ISOCVn_At0C(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                {
                    // HydrogenAtoms / 2.0f is float arithmetic with the fraction, widened to
                    // double only when multiplied by the enthalpy constant.
                    mRes[(int)i] = mFrac[(int)i] * (records[(int)i].HydrogenAtoms / 2.0f) * EnthOfVapor_At0C;
                    res += mRes[(int)i];
                }
                return res;
            }
            /// <summary>
            /// Same water term using the 15 °C enthalpy of vaporisation.
            /// </summary>
            static double _ISOCVn_At15C(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records) 
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                {
                    mRes[(int)i] = mFrac[(int)i] * (records[(int)i].HydrogenAtoms / 2.0f) * EnthOfVapor_At15C;
                    res += mRes[(int)i];
                }
                return res;
            }
            /// <summary>
            /// Same water term using the 15.55 °C enthalpy of vaporisation.
            /// </summary>
            static double _ISOCVn_At15_55C(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                {
                    mRes[(int)i] = mFrac[(int)i] * (records[(int)i].HydrogenAtoms / 2.0f) * EnthOfVapor_At15_55C;
                    res += mRes[(int)i];
                }
                return res;
            }
            /// <summary>
            /// Same water term using the 20 °C enthalpy of vaporisation.
            /// </summary>
            static double _ISOCVn_At20C(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                {
                    mRes[(int)i] = mFrac[(int)i] * (records[(int)i].HydrogenAtoms / 2.0f) * EnthOfVapor_At20C;
                    res += mRes[(int)i];
                }
                return res;
            }
            /// <summary>
            /// Same water term using the 25 °C enthalpy of vaporisation.
            /// </summary>
            static double _ISOCVn_At25C(float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records)
            {
                double res = 0;
                for (ushort i = 0; i < records.Count; i++)
                {
                    mRes[(int)i] = mFrac[(int)i] * (records[(int)i].HydrogenAtoms / 2.0f) * EnthOfVapor_At25C;
                    res += mRes[(int)i];
                }
                return res;
            }
            /// <summary>
            /// Takes the same combustion code as _ISOCVg, so the gross CV and the subtracted water
            /// term refer to one temperature.
            /// </summary>
            static double _ISOCVn( float[] mFrac, double[] mRes, List<Mibedor.Devices.Calculations.MonEmulation.IDatatableRecord> records, edbISOTemperatureOptions code)
            {
                switch (code)
                {
                    case edbISOTemperatureOptions.TCode_0C: return _ISOCVn_At0C(mFrac, mRes, records);
                    case edbISOTemperatureOptions.TCode_15C: return _ISOCVn_At15C(mFrac, mRes, records);
                    case edbISOTemperatureOptions.TCode_15_55C: return _ISOCVn_At15_55C(mFrac, mRes, records);
                    case edbISOTemperatureOptions.TCode_20C: return _ISOCVn_At20C(mFrac, mRes, records);
                    case edbISOTemperatureOptions.TCode_25C: return _ISOCVn_At25C(mFrac, mRes, records);
                    default: return 0;
                }
            }
            /// <summary>
            /// Any unlisted code returns 0 K, which gives a zero molar volume and infinite
            /// volume-based CVs.
            /// </summary>
            static double _ISOTcodeToKelvins(edbISOTemperatureOptions code)
            {
                switch (code)
                {
                    // Float literals widened to double read back slightly low, for example 273.15f
                    // as about 273.14999.
                    case edbISOTemperatureOptions.TCode_0C: return 273.15f;
                    case edbISOTemperatureOptions.TCode_15C: return 288.15f;
                    // 273.15 + 15.55 gives 288.70 K.
                    case edbISOTemperatureOptions.TCode_15_55C: return 288.7f;
                    case edbISOTemperatureOptions.TCode_20C: return 293.15f;
                    case edbISOTemperatureOptions.TCode_25C: return 298.15f;
                    default: return 0;
                }
            }
            /// <summary>
            /// Returns the enthalpy of vaporisation for a temperature code, narrowed to float;
            /// unlisted codes return 0.
            /// </summary>
            static double _ISOTcodeToEnthalpy(edbISOTemperatureOptions code)
            {
                // The float casts narrow each constant, so 45.064 is returned as about 45.063999.
                switch (code)
                {
                    case edbISOTemperatureOptions.TCode_0C: return (float)EnthOfVapor_At0C;
                    case edbISOTemperatureOptions.TCode_15C: return (float)EnthOfVapor_At15C;
                    case edbISOTemperatureOptions.TCode_15_55C: return (float)EnthOfVapor_At15_55C;
                    case edbISOTemperatureOptions.TCode_20C: return (float)EnthOfVapor_At20C;
                    case edbISOTemperatureOptions.TCode_25C: return (float)EnthOfVapor_At25C;
                    default: return 0;
                }
            }
            /// <summary>
            /// Air Z by metering code for the pressure correction in _calculate; values are
            /// narrowed to float before being returned, and an unlisted code gives 0.
            /// </summary>
            static double _ISOTcodeToZAir(edbISOTemperatureOptions code)
            {
                switch (code)
                {
                    case edbISOTemperatureOptions.TCode_0C: return (float)ZAir_At0C;
                    case edbISOTemperatureOptions.TCode_15C: return (float)ZAir_At15C;
                    case edbISOTemperatureOptions.TCode_15_55C: return (float)ZAir_At15_55C;
                    case edbISOTemperatureOptions.TCode_20C: return (float)ZAir_At20C;
                    // The 25 °C code returns the 20 °C air Z.
                    case edbISOTemperatureOptions.TCode_25C: return (float)ZAir_At20C;
                    default: return 0;
                }
            }
            /// <summary>
            /// 15.55 °C corresponds to 60 °F; unlisted codes return 0.
            /// </summary>
            static double _ISOTcodeToDegC(edbISOTemperatureOptions code)
            {
                switch (code)
                {
                    case edbISOTemperatureOptions.TCode_0C: return 0.0;
                    case edbISOTemperatureOptions.TCode_15C: return 15.0;
                    case edbISOTemperatureOptions.TCode_15_55C: return 15.55;
                    case edbISOTemperatureOptions.TCode_20C: return 20.0;
                    case edbISOTemperatureOptions.TCode_25C: return 25.0;
                    default: return 0;
                }
            }

            #endregion


            /// <summary>
            /// Per-component view of the last ISO calculation.
            /// </summary>
            public class TableData
            {
                /// <summary>
                /// Reference to the owning results; each getter reads the current field, so values
                /// change when that instance is recalculated.
                /// </summary>
                ISOResults src;
                public TableData(ISOResults res) { src = res; }
                //zero based index of each component value
                [ObjectID(21)]
                public string[] Names { get { return src.names; } }

                /// <summary>
                /// Mole percents on a 0..100 scale, while the calculation itself uses the raw
                /// fractions.
                /// </summary>
                [ObjectID(493)]
                public float[] MolePercents { get { return src.molePercents; } }

                /// <summary>
                /// ID 858 is also used by the stream MolarMass.
                /// </summary>
                [ObjectID(858)]
                public double[] MolarMasses { get { return src.molarMasses; } }

                [ObjectID(866)]
                public double[] GrossCVs { get { return src.grossCVs; } }

                /// <summary>
                /// After Calculate each entry is gross CV minus the water term for that component,
                /// in kJ/mol.
                /// </summary>
                [ObjectID(867)]
                public double[] NetCVs { get { return src.netCVs; } }

                /// <summary>
                /// Sum of the per-component net CVs in kJ/mol, carrying no ObjectID.
                /// </summary>
                public double NetCV { get { return src.netCV; } }

                /// <summary>
                /// IDs 772 and 773 are also used on the component record for its superior and
                /// inferior MJ/m³ columns.
                /// </summary>
                [ObjectID(772)]
                public double[] RealGrossCVs { get { return src.realGrossCVs; } }

                [ObjectID(773)]
                public double[] RealNetCVs { get { return src.realNetCVs; } }

                /// <summary>
                /// Total of the reported mole percents; the results are not rescaled when this
                /// differs from 100.
                /// </summary>
                public double MolePercentTotal { get { return src.molePercentTotal; } }
            }

            /// <summary>
            /// Stream totals of the last ISO calculation.
            /// </summary>
            public class StreamData
            {
                /// <summary>
                /// Same back-reference pattern as TableData, so these values also follow the latest
                /// Calculate.
                /// </summary>
                ISOResults src;
                public StreamData(ISOResults res) { src = res; }

                /// <summary>
                /// Every stream getter returns its stored field unchanged; unlike the GPA stream
                /// wrapper, none is multiplied by Z on read.
                /// </summary>
                [ObjectID(840)]
                public double CompressionFactorZ { get { return src.compressionFactorZ; } }
                [ObjectID(841)]
                public double Molar_GrossCalorificValue { get { return src.molar_GrossCalorificValue; } }
                [ObjectID(842)]
                public double Molar_NetCalorificValue { get { return src.molar_NetCalorificValue; } }
                [ObjectID(843)]
                public double Mass_GrossCalorificValue { get { return src.mass_GrossCalorificValue; } }
                [ObjectID(844)]
                public double Mass_NetCalorificValue { get { return src.mass_NetCalorificValue; } }
                [ObjectID(845)]
                public double Volume_GrossCalorificValue { get { return src.volume_GrossCalorificValue; } }
                [ObjectID(846)]
                public double Volume_NetCalorificValue { get { return src.volume_NetCalorificValue; } }
                [ObjectID(847)]
                public double RealGas_GrossCalorificValue { get { return src.realGas_GrossCalorificValue; } }
                [ObjectID(848)]
                public double RealGas_NetCalorificValue { get { return src.realGas_NetCalorificValue; } }
                [ObjectID(849)]
                public double IdealGas_RelativeDensity { get { return src.idealGas_RelativeDensity; } }
                [ObjectID(850)]
                public double IdealGas_Density { get { return src.idealGas_Density; } }
                [ObjectID(851)]
                public double IdealGas_GrossWobbeIndex { get { return src.idealGas_GrossWobbeIndex; } }
                [ObjectID(852)]
                public double IdealGas_NetWobbeIndex { get { return src.idealGas_NetWobbeIndex; } }
                [ObjectID(853)]
                public double RealGas_RelativeDensity { get { return src.realGas_RelativeDensity; } }
                [ObjectID(854)]
                public double RealGas_Density { get { return src.realGas_Density; } }
                [ObjectID(855)]
                public double RealGas_GrossWobbeIndex { get { return src.realGas_GrossWobbeIndex; } }
                [ObjectID(856)]
                public double RealGas_NetWobbeIndex { get { return src.realGas_NetWobbeIndex; } }
                [ObjectID(857)]
                public double MolarVolume { get { return src.molarVolume; } }
                [ObjectID(858)]
                public double MolarMass { get { return src.molarMass; } }
                [ObjectID(859)]
                public double ZAir { get { return src.zAir; } }
                /// <summary>
                /// The saturated real-gas CVs carry IDs 868 and 869, outside the 840 to 859 block
                /// of the other stream values.
                /// </summary>
                [ObjectID(868)]
                public double RealGas_GrossCalorificSatValue { get { return src.realGas_GrossSatCV; } }
                [ObjectID(869)]
                public double RealGas_NetCalorificSatValue { get { return src.realGas_NetSatCV; } }

            }


        }
    }

}
