/*
 * Checks ComponentSplitter on 30-slot percent arrays indexed by edbGlobalComponentID. Split turns
 * percents into fractions and shares one component's amount among others by fixed ratios. Converge
 * folds those shares back onto the source component.
 */
using Mibedor.Devices;
using Mibedor.Devices.Calculations;
using Xunit;
using ComponentSplit = Mibedor.Devices.Calculations.ComponentSplitter.ComponentSplit;

namespace Mibedor.Tests.Calculations
{
    /// <summary>
    /// The C6+ split of an analysis into its heavier components, and the merge back.
    /// </summary>
    public class ComponentSplitterTests
    {
        /// <summary>
        /// Splits Hexane into itself, Heptane and Octane at 0.5, 0.3 and 0.2, ratios that add up to
        /// 1.
        /// </summary>
        static ComponentSplitter[] C6PlusSplit()
        {
            return new[] { new ComponentSplitter(edbGlobalComponentID.Hexane, new[] {
                new ComponentSplit(edbGlobalComponentID.Hexane, 0.5f),
                new ComponentSplit(edbGlobalComponentID.Heptane, 0.3f),
                new ComponentSplit(edbGlobalComponentID.Octane, 0.2f) }) };
        }

        [Fact]
        public void SplitNormalizesPercentsAndSharesTheC6Plus()
        {
            float[] pct = new float[30];
            pct[(int)edbGlobalComponentID.Methane] = 88f;
            pct[(int)edbGlobalComponentID.Ethane] = 6f;
            pct[(int)edbGlobalComponentID.Hexane] = 4f;   // sums to 98 %

            // With normalizing, each value is divided by the 98 total rather than by 100. Methane
            // becomes 88/98 ≈ 0.898, and hexane's 4/98 ≈ 0.0408 is shared as about 0.0204, 0.0122
            // and 0.0082.
            float[] x = ComponentSplitter.Split(pct, C6PlusSplit(), true);
            Assert.Equal(88.0 / 98, x[(int)edbGlobalComponentID.Methane], 5);
            Assert.Equal(4.0 / 98 * 0.5, x[(int)edbGlobalComponentID.Hexane], 5);
            Assert.Equal(4.0 / 98 * 0.3, x[(int)edbGlobalComponentID.Heptane], 5);
            Assert.Equal(4.0 / 98 * 0.2, x[(int)edbGlobalComponentID.Octane], 5);

            // Converge changes x in place, putting the shared parts back on Hexane and leaving
            // Heptane at zero.
            ComponentSplitter.Converge(x, C6PlusSplit());
            Assert.Equal(4.0 / 98, x[(int)edbGlobalComponentID.Hexane], 5);
            Assert.Equal(0f, x[(int)edbGlobalComponentID.Heptane]);
        }

        [Fact]
        public void SplitWithoutNormalizingKeepsTheTotalAndAnEmptyAnalysisStaysZero()
        {
            float[] pct = new float[30];
            pct[(int)edbGlobalComponentID.Methane] = 88f;
            pct[(int)edbGlobalComponentID.Ethane] = 6f;
            // Without normalizing, the percents are divided by 100 even though they only add up to
            // 94, and a null splitter list is accepted.
            float[] x = ComponentSplitter.Split(pct, null, false);
            Assert.Equal(0.88, x[(int)edbGlobalComponentID.Methane], 5);

            // An all-zero analysis must come back as all zeros, and Normalize of all zeros must
            // return 0.
            float[] empty = ComponentSplitter.Split(new float[30], C6PlusSplit(), true);
            Assert.All(empty, v => Assert.Equal(0f, v));
            Assert.Equal(0f, ComponentSplitter.Normalize(new float[30], 100f));
        }
    }
}
