/*
 * Tests a two-part methane and ethane recipe: Calculate fills its blended properties from the raw
 * constituent fractions, the results scale with the first argument, and Save and Load move the
 * shared static CustomCompounds list through a stream.
 */
using System.IO;
using Mibedor.Devices.Calculations;
using Xunit;
using ComponentRecipe = Mibedor.Devices.Calculations.GPA2145_Tables.ComponentRecipe;
using ComponentRecipeConstituent = Mibedor.Devices.Calculations.GPA2145_Tables.ComponentRecipeConstituent;

namespace Mibedor.Tests.Calculations
{
    /// <summary>
    /// GPA 2145-16 user blends (the program's GPA 2145 recipe screen): properties of a blend
    /// from its parts, and the recipe file.
    /// </summary>
    public class ComponentRecipeTests
    {
        static ComponentRecipe Blend(float methane, float ethane)
        {
            var r = new ComponentRecipe { Name = "Blend" };
            r.Constituents.Add(new ComponentRecipeConstituent { Name = "methane", ContentFraction = methane });
            r.Constituents.Add(new ComponentRecipeConstituent { Name = "ethane", ContentFraction = ethane });
            return r;
        }

        [Fact]
        public void BlendOfMethaneAndEthaneAtBaseAndDoublePressure()
        {
            var r = Blend(0.9f, 0.1f);
            r.Calculate(101.325f, 15f);
            // GPA 2145-16: 16.0425 / 30.0690 g/mol, ideal gas gross 1010.0 / 1769.7 and net
            // 909.4 / 1619.0 BTU/ft3.
            Assert.Equal(1.0, r.ContentFraction, 5);
            Assert.Equal(0.9 * 16.0425 + 0.1 * 30.069, r.MolarMass, 4);
            // Gross heating is fraction-weighted: 0.9 × 1010.0 + 0.1 × 1769.7 = 909.0 + 176.97 =
            // 1085.97, and net heating is 0.9 × 909.4 + 0.1 × 1619.0 = 980.36.
            Assert.Equal(1085.97, r.GrossHeating, 2);
            Assert.Equal(980.36, r.NetHeating, 2);
            Assert.Equal(0.9 * 59.138 + 0.1 * 37.488, r.LiqVolume2, 2);

            r.Calculate(202.65f, 15f);
            // Doubling the first argument doubles gross heating to 2171.94 but leaves molar mass
            // at 17.44515.
            Assert.Equal(2 * 1085.97, r.GrossHeating, 1);
            Assert.Equal(0.9 * 16.0425 + 0.1 * 30.069, r.MolarMass, 4);
        }

        [Fact]
        public void FractionsThatDoNotSumToOneAreNotNormalized()
        {
            var r = Blend(0.45f, 0.05f);
            // The fractions sum to 0.5 and gross heating halves to 542.985, so Calculate weights
            // by the raw fractions without dividing by their sum.
            r.Calculate(101.325f, 15f);
            Assert.Equal(0.5, r.ContentFraction, 5);
            Assert.Equal(1085.97 / 2, r.GrossHeating, 2);
        }

        [Fact]
        public void RecipesSaveAndLoadBack()
        {
            // CustomCompounds is static and shared across tests, so it is emptied before this test
            // and again at its end.
            GPA2145_Tables.CustomCompounds.Clear();
            GPA2145_Tables.CustomCompounds.Add(Blend(0.9f, 0.1f));
            var ms = new MemoryStream();
            GPA2145_Tables.Save(ms);

            GPA2145_Tables.CustomCompounds.Clear();
            // Rewind the stream so Load reads from its start.
            ms.Position = 0;
            GPA2145_Tables.Load(ms);

            Assert.Single(GPA2145_Tables.CustomCompounds);
            var r = GPA2145_Tables.CustomCompounds[0];
            Assert.Equal("Blend", r.Name);
            Assert.Equal(2, r.Constituents.Count);
            Assert.Equal("ethane", r.Constituents[1].Name);
            // Blend never sets Formula, so C2H6 must be filled in by the library code from the
            // name ethane.
            Assert.Equal("C2H6", r.Constituents[1].Formula);
            // Calculate is never called in this test, so this molar mass comes from the loaded
            // recipe itself.
            Assert.Equal(0.9 * 16.0425 + 0.1 * 30.069, r.MolarMass, 4);
            GPA2145_Tables.CustomCompounds.Clear();
        }
    }
}
