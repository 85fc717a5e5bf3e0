/*
 * Runs the program's stream calculations on small mixtures and compares the results with values
 * worked by hand from the component tables or taken from published examples. Compositions reach
 * the calculations in two shapes. AGA8_2003 and GPA2145_16 take a 30-slot array indexed by
 * edbGlobalComponentID. ISOResults and GPAResults take a short array read position by position
 * against a list of named records. Most cases use the 0.9 methane / 0.1 ethane mix at the 14.73
 * psia, 60 °F base, so the same Z of 0.99758 recurs in the AGA-8, GPA and GPA 2145 results. Each
 * group also checks what an all-zero or empty composition gives.
 */
using System;
using System.Collections.Generic;
using Mibedor.Devices;
using Mibedor.Devices.Calculations;
using Xunit;

namespace Mibedor.Tests.Calculations
{
    /// <summary>
    /// Stream calculations the program runs on an analysis: ISO 6976 and GPA results of the
    /// monitor tables, the GPA 2145-16 stream results, and the AGA-8 Z they use.
    /// </summary>
    public class GasCalculationTests
    {
        // 14.73 psia and 60 °F, the GPA contract base.
        const float KpaBase = 101.5598f;
        /// <summary>
        /// 60 °F in Celsius: (60 − 32) × 5/9 = 15.5556.
        /// </summary>
        const float DegCBase = 15.5556f;

        /// <summary>
        /// Methane 0.9 and ethane 0.1 in the 30-slot layout; the fractions already sum to 1, so
        /// normalizing leaves them unchanged.
        /// </summary>
        static float[] MethaneEthane()
        {
            float[] x = new float[30];
            x[(int)edbGlobalComponentID.Methane] = 0.9f;
            x[(int)edbGlobalComponentID.Ethane] = 0.1f;
            return x;
        }

        /// <summary>
        /// Builds one DatatableRecord per name, in the order given. The composition arrays paired
        /// with this list hold one value per record in that same order, as the ISO and GPA cases
        /// use them.
        /// </summary>
        static List<MonEmulation.IDatatableRecord> Records(params string[] names)
        {
            var list = new List<MonEmulation.IDatatableRecord>();
            foreach (var n in names) list.Add(new MonEmulation.DatatableRecord(n));
            return list;
        }

        [Fact]
        public void Aga8DetailMatchesThePublishedExampleGas()
        {
            // The 21-component example of the AGA-8 DETAIL reference program (NIST): 400 K,
            // 50 MPa, Z = 1.1738014.
            float[] x = new float[30];
            x[(int)edbGlobalComponentID.Methane] = 0.77824f;
            x[(int)edbGlobalComponentID.Nitrogen] = 0.02f;
            x[(int)edbGlobalComponentID.CarbonDioxide] = 0.06f;
            x[(int)edbGlobalComponentID.Ethane] = 0.08f;
            x[(int)edbGlobalComponentID.Propane] = 0.03f;
            x[(int)edbGlobalComponentID.Isobutane] = 0.0015f;
            x[(int)edbGlobalComponentID.NormalButane] = 0.003f;
            x[(int)edbGlobalComponentID.Isopentane] = 0.0005f;
            x[(int)edbGlobalComponentID.NormalPentane] = 0.00165f;
            x[(int)edbGlobalComponentID.Hexane] = 0.00215f;
            x[(int)edbGlobalComponentID.Heptane] = 0.00088f;
            x[(int)edbGlobalComponentID.Octane] = 0.00024f;
            x[(int)edbGlobalComponentID.Nonane] = 0.00015f;
            x[(int)edbGlobalComponentID.Decane] = 0.00009f;
            x[(int)edbGlobalComponentID.Hydrogen] = 0.004f;
            x[(int)edbGlobalComponentID.Oxygen] = 0.005f;
            x[(int)edbGlobalComponentID.CarbonMonoxide] = 0.002f;
            x[(int)edbGlobalComponentID.Water] = 0.0001f;
            x[(int)edbGlobalComponentID.HydrogenSulfide] = 0.0025f;
            x[(int)edbGlobalComponentID.Helium] = 0.007f;
            x[(int)edbGlobalComponentID.Argon] = 0.001f;

            // 400 K becomes 126.85 °C and 50 MPa is passed as 50000 kPa, the same units the other
            // calls use; the match is to four decimals.
            Assert.Equal(1.1738014, AGA8_2003.CalculateZ(400f - 273.15f, 50000f, x), 4);
        }

        [Fact]
        public void Aga8TakesRecordCodesAndNormalizesAndAnEmptyGasIsIdeal()
        {
            // The 30-slot overload gives the reference Z that the record-code and percentage calls
            // below must reproduce.
            float z = AGA8_2003.CalculateZ(DegCBase, KpaBase, MethaneEthane());
            // By the GPA summation factors: 1 - 14.73 psia × (0.9 × 0.0116 + 0.1 × 0.0238)² = 0.99758.
            Assert.Equal(0.99758, z, 4);

            var recs = Records("Methane", "Ethane").ToArray();
            Assert.Equal(z, AGA8_2003.CalculateZ(DegCBase, KpaBase, new[] { 0.9f, 0.1f }, recs), 5);
            // Percentages instead of fractions: the composition is normalized first.
            Assert.Equal(z, AGA8_2003.CalculateZ(DegCBase, KpaBase, new[] { 90f, 10f }, recs), 5);

            // An all-zero composition returns exactly 1, the ideal-gas value, rather than the
            // result of normalizing by a zero sum.
            Assert.Equal(1f, AGA8_2003.CalculateZ(DegCBase, KpaBase, new float[30]));
        }

        [Fact]
        public void IsoResultsOfMethaneEthane()
        {
            // Both pressures are 101.325 kPa and both temperature codes 15 °C here; the next test
            // varies only the first pressure.
            var iso = new MonEmulation.ISOResults();
            iso.Calculate(new[] { 0.9f, 0.1f }, Records("Methane", "Ethane"), 101.325f,
                edbISOTemperatureOptions.TCode_15C, 101.325f, edbISOTemperatureOptions.TCode_15C);

            // Hand-worked from the table: Z = 1 - (0.9 × 0.04452 + 0.1 × 0.0919)² = 0.997574,
            // Hs = 0.9 × 891.51 + 0.1 × 1562.14 = 958.573 kJ/mol, M = 17.44512 g/mol,
            // V0 = 8.314462 × 288.15 / 101.325 = 23.64496 l/mol.
            Assert.Equal(0.997574, iso.CompressionFactorZ, 5);
            Assert.Equal(958.573, iso.Molar_GrossCalorificValue, 2);
            Assert.Equal(17.44512, iso.MolarMass, 4);
            // The volume value is the molar value over V0: 958.573 / 23.64496 ≈ 40.540. The
            // real-gas value then divides once more by Z, giving ≈ 40.639.
            Assert.Equal(958.573 / 23.64496, iso.Volume_GrossCalorificValue, 3);
            Assert.Equal(958.573 / 23.64496 / 0.997574, iso.RealGas_GrossCalorificValue, 3);
            // 28.96546 g/mol is the molar mass of air, so the ideal relative density is 17.44512 /
            // 28.96546 ≈ 0.60227.
            Assert.Equal(17.44512 / 28.96546, iso.IdealGas_RelativeDensity, 5);
        }

        [Fact]
        public void IsoRealRelativeDensityDoesNotDependOnTheCombustionPressure()
        {
            var atBase = new MonEmulation.ISOResults();
            atBase.Calculate(new[] { 0.9f, 0.1f }, Records("Methane", "Ethane"), 101.325f,
                edbISOTemperatureOptions.TCode_15C, 101.325f, edbISOTemperatureOptions.TCode_15C);
            var other = new MonEmulation.ISOResults();
            other.Calculate(new[] { 0.9f, 0.1f }, Records("Methane", "Ethane"), 110f,
                edbISOTemperatureOptions.TCode_15C, 101.325f, edbISOTemperatureOptions.TCode_15C);

            // Only the first pressure differs (110 against 101.325 kPa), yet the real relative
            // density must agree to six decimals.
            Assert.Equal(atBase.RealGas_RelativeDensity, other.RealGas_RelativeDensity, 6);
        }

        [Fact]
        public void IsoResultsOfAnEmptyCompositionHaveNoCalorificValue()
        {
            var iso = new MonEmulation.ISOResults();
            iso.Calculate(new[] { 0f, 0f }, Records("Methane", "Ethane"), 101.325f,
                edbISOTemperatureOptions.TCode_15C, 101.325f, edbISOTemperatureOptions.TCode_15C);
            // With no component present, Z falls back to exactly 1 and the calorific value and
            // molar mass stay 0 instead of becoming NaN.
            Assert.Equal(1.0, iso.CompressionFactorZ);
            Assert.Equal(0.0, iso.Molar_GrossCalorificValue);
            Assert.Equal(0.0, iso.MolarMass);
        }

        [Fact]
        public void GpaResultsOfMethaneEthaneUseAga8Z()
        {
            var gpa = new MonEmulation.GPAResults();
            // The records are matched by name, so the two-entry array reads as methane, then
            // ethane.
            gpa.Calculate(new[] { 0.9f, 0.1f }, Records("Methane", "Ethane"), KpaBase, DegCBase);

            // Hand-worked from the table (14.73 psia): 0.9 × 1012.3 + 0.1 × 1773.8 BTU/ft3,
            // 0.9 × 16.0425 + 0.1 × 30.069 g/mol, Z = 0.99758.
            Assert.Equal(1088.45, gpa.GrossDryHV, 1);
            Assert.Equal(17.44515, gpa.MolarMass, 3);
            // ZFactor holds the reciprocal of Z, 1 / 0.99758 ≈ 1.002426. Corrected values are the
            // ideal ones multiplied by it: 1088.45 × 1.002426 ≈ 1091.09.
            Assert.Equal(1 / 0.99758, gpa.ZFactor, 4);
            Assert.Equal(1088.45 / 0.99758, gpa.GrossDryCorrectedHv, 0);
            // Methane is left out of the liquid yield; ethane: 10 % × 2.6737 gal/1000 scf.
            Assert.Equal(0.26737 * 10, gpa.GPM, 2);
        }

        [Fact]
        public void GpaActualHvOfAWetGasIsCorrectedByZOnce()
        {
            var gpa = new MonEmulation.GPAResults();
            // Water is the third record and the third fraction; the three fractions sum to 1.
            gpa.Calculate(new[] { 0.88f, 0.1f, 0.02f }, Records("Methane", "Ethane", "Water"), KpaBase, DegCBase);

            // The water is part of the actual composition (gross 50.426, net 0 BTU/ft3); the real
            // value is the ideal sum over Z, as for the dry and saturated values.
            Assert.Equal((0.88 * 1012.3 + 0.1 * 1773.8 + 0.02 * 50.426) * gpa.ZFactor, gpa.Stream.GrossActualHV, 1);
            // Water adds 0.02 × 50.426 ≈ 1.009 BTU/ft3 to the gross sum and nothing to the net
            // one. Multiplying by ZFactor divides by Z exactly once.
            Assert.Equal((0.88 * 911.5 + 0.1 * 1622.7) * gpa.ZFactor, gpa.Stream.NetActualHV, 1);
        }

        [Fact]
        public void GpaLiquidYieldAtA0CContractIsScaledTo60F()
        {
            var gpa = new MonEmulation.GPAResults();
            // The contract temperature is 0 °C instead of 60 °F. The liquid yield grows by 519.67
            // / 491.67 ≈ 1.05695, so 2.6737 becomes about 2.8260.
            gpa.Calculate(new[] { 0.9f, 0.1f }, Records("Methane", "Ethane"), KpaBase, 0f);

            // A cubic foot at 32 °F holds 519.67 / 491.67 times the gas of one at 60 °F.
            Assert.Equal(0.26737 * 10 * 519.67 / 491.67, gpa.GPM, 2);
        }

        [Fact]
        public void GpaResultsOfNoRecordsStayEmpty()
        {
            var gpa = new MonEmulation.GPAResults();
            // With no records and an empty array, GrossDryHV and ZFactor both stay 0. Unlike the
            // empty AGA8_2003 case, no Z of 1 is reported.
            gpa.Calculate(new float[0], Records(), KpaBase, DegCBase);
            Assert.Equal(0.0, gpa.GrossDryHV);
            Assert.Equal(0.0, gpa.ZFactor);
        }

        [Fact]
        public void Gpa2145StreamResultsOfMethaneEthane()
        {
            var data = new GPA2145_16.StreamDataX();
            // Both pressures are the 14.73 psia base, and FPS selects the BTU/ft3 columns. Gross:
            // 0.9 × 1010.0 + 0.1 × 1769.7 = 909.0 + 176.97 = 1085.97.
            GPA2145_16.StreamDataX.Calculate(data, MethaneEthane(), KpaBase, DegCBase, KpaBase, GPA2145_16.UnitSystem.FPS, true);

            // GPA 2145-16 at 14.696 psia: methane 1010.0, ethane 1769.7 BTU/ft3; the table
            // pressure factor 14.73/14.73 is 1.
            Assert.Equal(1085.97, data.GrossHv, 1);
            Assert.Equal(1 / 0.99758, data.ZFactor, 4);
            // The dry value is the ideal value times ZFactor: 1085.97 × 1.002426 ≈ 1088.60.
            Assert.Equal(1085.97 / 0.99758, data.GrossDryHv, 0);
            // Relative density 0.9 × 0.5539 + 0.1 × 1.0382, real: × 0.99959 / Z.
            Assert.Equal(0.60233 * 0.99959 / 0.99758, data.RealGasRelativeDensity, 4);
            // Mole-weighted molar mass: 14.43825 + 3.0069 = 17.44515 g/mol.
            Assert.Equal(0.9 * 16.0425 + 0.1 * 30.069, data.TotMolarMass, 3);
        }

        [Fact]
        public void Gpa2145StreamHeatingValuesInSiComeFromTheMJPerM3Columns()
        {
            var data = new GPA2145_16.StreamDataX();
            // SI selects the MJ/m3 columns for the same mix.
            GPA2145_16.StreamDataX.Calculate(data, MethaneEthane(), KpaBase, DegCBase, KpaBase, GPA2145_16.UnitSystem.SI, true);

            // GPA 2145-16 SI, ideal gas: gross methane 37.706, ethane 66.066 MJ/m3; net 33.95, 60.43.
            Assert.Equal(0.9 * 37.706 + 0.1 * 66.066, data.GrossHv, 2);
            // Net: 0.9 × 33.95 + 0.1 × 60.43 = 30.555 + 6.043 = 36.598 MJ/m3. The gross value
            // works out the same way to 40.542.
            Assert.Equal(0.9 * 33.95 + 0.1 * 60.43, data.NetHv, 2);
        }

        [Fact]
        public void Gpa2145StreamOfUnnormalizedFractionsIsNormalizedAndEmptyStaysUncalculated()
        {
            float[] pct = MethaneEthane();
            pct[0] *= 2; pct[3] *= 2;
            var data = new GPA2145_16.StreamDataX();
            // The doubled entries sum to more than 1, yet the expected gross value is the 1085.97
            // of the unscaled mix, so the calculation must normalize before it sums.
            GPA2145_16.StreamDataX.Calculate(data, pct, KpaBase, DegCBase, KpaBase, GPA2145_16.UnitSystem.FPS, true);
            Assert.Equal(1085.97, data.GrossHv, 1);

            var empty = new GPA2145_16.StreamDataX();
            // All-zero input leaves the results at their initial 0, ZFactor included, rather than
            // giving a Z of 1.
            GPA2145_16.StreamDataX.Calculate(empty, new float[30], KpaBase, DegCBase, KpaBase, GPA2145_16.UnitSystem.FPS, true);
            Assert.Equal(0f, empty.GrossHv);
            Assert.Equal(0f, empty.ZFactor);
        }
    }
}
