using Mibedor.Devices;
using Mibedor.Devices.Calculations;
using Xunit;

namespace Mibedor.Tests.Calculations
{
    /// <summary>
    /// AGA 5 heating value, relative density and Z of an analysis (the AGA5 results of a report).
    /// </summary>
    public class AGA5Tests
    {
        [Fact]
        public void Aga5ImperialWorkedExample()
        {
            // The published AGA 5 imperial worked example: 14.73 psia, 60 °F, enthalpies at
            // 298.15 K; Z 0.997776, gross HV 1034.8 BTU/ft3 (real), ideal relative density
            // 0.6075, real 0.6086.
            float[] x = new float[30];
            x[(int)edbGlobalComponentID.Methane] = 0.906724f;
            x[(int)edbGlobalComponentID.Nitrogen] = 0.031284f;
            x[(int)edbGlobalComponentID.CarbonDioxide] = 0.004676f;
            x[(int)edbGlobalComponentID.Ethane] = 0.045279f;
            x[(int)edbGlobalComponentID.Propane] = 0.008280f;
            x[(int)edbGlobalComponentID.Isobutane] = 0.001037f;
            x[(int)edbGlobalComponentID.NormalButane] = 0.001563f;
            x[(int)edbGlobalComponentID.Isopentane] = 0.000321f;
            x[(int)edbGlobalComponentID.NormalPentane] = 0.000443f;
            x[(int)edbGlobalComponentID.Hexane] = 0.000393f;

            var data = new AGA5.StreamData();
            AGA5.Calculate(AGA5.GetTable(), data, x, 25f, 15.5556f, 101.5598f);

            Assert.Equal(0.997776, data.dZAtPbTb, 4);
            Assert.Equal(1034.8, data.dGrossBTUAtPbTb, 0);
            Assert.Equal(0.6075, data.dIdealGasRelativeDensity[0], 3);
            Assert.Equal(0.6086, data.dRealGasRelativeDensity[0], 3);
        }

        /// <summary>
        /// The motor octane numbers: the linear method sums each component's coefficient (methane
        /// 137.78, ethane 29.948), the CARB method is a cubic in the H/C ratio (4 and 3).
        /// </summary>
        [Fact]
        public void Aga5MotorOctaneNumbers()
        {
            float[] x = new float[30];
            x[(int)edbGlobalComponentID.Methane] = 0.9f;
            x[(int)edbGlobalComponentID.Ethane] = 0.1f;

            var data = new AGA5.StreamData();
            AGA5.Calculate(AGA5.GetTable(), data, x, 25f, 15.5556f, 101.5598f);

            double hc = 0.9 * 4 + 0.1 * 3;
            Assert.Equal(0.9 * 137.78 + 0.1 * 29.948, data.dMON1_LinearMethod, 2);
            Assert.Equal(-406.14 + 508.04 * hc - 173.55 * hc * hc + 20.17 * hc * hc * hc, data.dMON2_CARB_Method, 1);
        }

        [Fact]
        public void Aga5OfAnEmptyAnalysisHasNoHeatingValue()
        {
            var data = new AGA5.StreamData();
            AGA5.Calculate(AGA5.GetTable(), data, new float[30], 25f, 15.5556f, 101.5598f);
            Assert.Equal(1f, data.dZAtPbTb);
            Assert.Equal(0f, data.dGrossBTUAtPbTb);
            Assert.All(data.normalized, v => Assert.Equal(0f, v));
        }
    }
}
