/*
 * Turns a percentage vector indexed by global component ID into fractions, fans chosen source
 * components out into target components, and can fold them back. Split scales each entry by 0.01
 * and can normalize the sum to 1. It then reads each splitter's source entry and writes source
 * times fraction into each target slot. Converge sums each splitter's targets back into its source
 * and zeroes them. Splitters run in array order, so a splitter whose source is an earlier
 * splitter's target reads the value just written.
 */
using System;
using System.Collections.Generic;

namespace Mibedor.ICE.Calculations
{
    class ComponentSplitter
    {
        public int SourcePivotIndex;
        public List<ComponentSplit> ComponentSplits = new List<ComponentSplit>();

        public ComponentSplitter(edbGlobalComponentID cmpID) 
        {
            SourcePivotIndex = (int)cmpID;
        }

        public static float[] Split(float[] unnormalized, ComponentSplitter[] splits, bool normalize)
        {
            float[] outputData = new float[unnormalized.Length];
            // Input is in percent, so 25 becomes 0.25; the caller's array is left unchanged.
            for(int i = 0; i < outputData.Length; i++) outputData[i] = unnormalized[i] * 0.01f;

            if (normalize) Normalize(outputData, 1f);

            if (splits != null)
            {
                for (int i = 0; i < splits.Length; i++)
                {
                    int sourceIndex = splits[i].SourcePivotIndex;
                    // The source value is read once and stays in outputData; each target slot is
                    // overwritten, not added to.
                    float splitVal = outputData[sourceIndex];
                    
                    for (int j = 0; j < splits[i].ComponentSplits.Count; j++)
                        splits[i].ComponentSplits[j].CalculateFraction(splitVal, outputData);
                }
            }

            return outputData;
        }

        public static void Converge(float[] data, ComponentSplitter[] splitters)
        {
            if (splitters != null)
            {
                // back convert from  split to source
                for (int i = 0; i < splitters.Length; i++)
                {
                    int sourceIndex = splitters[i].SourcePivotIndex;

                    float totalSplit = 0f;
                    for (int j = 0; j < splitters[i].ComponentSplits.Count; j++)
                    {
                        int targetIndex = splitters[i].ComponentSplits[j].TargetPivotIndex;
                        totalSplit += data[targetIndex];

                        // Targets are zeroed so the total lives only at the source; a splitter
                        // with no splits sets its source to 0.
                        data[targetIndex] = 0;
                    }

                    data[sourceIndex] = totalSplit;
                }
            }
        }

        public static float Normalize(float[] items, float normalizationConst)
        {
            float sum = 0;
            for (int i = 0; i < items.Length; i++) sum += items[i];
            // A zero sum gives multiplier 0, so every entry becomes 0 instead of dividing by zero.
            // For example, [2,3,5] with constant 1 gives multiplier 0.1 and [0.2,0.3,0.5], and the
            // original sum 10 is returned.
            float mul = sum != 0 ? normalizationConst / sum : 0;
            for (int i = 0; i < items.Length; i++) items[i] *= mul;

            return sum;
        }

        public static float Normalize(float[] dst, float[] src, float normalizationConst)
        {
            float sum = 0;
            for (int i = 0; i < src.Length; i++) sum += src[i];
            float mul = sum != 0 ? normalizationConst / sum : 0;
            for (int i = 0; i < dst.Length; i++) dst[i] = src[i] * mul;

            return sum;
        }

        public static void ConvertFracs(float[] dst, float[] src, bool normalize)
        {
            // Only the shorter length is copied and normalized; extra dst entries keep their old
            // values.
            int copyCount = (int)Math.Min(dst.Length, src.Length);
            float sum = 0;
            for(int i = 0; i < copyCount; i++) 
            {
                dst[i] = src[i];
                sum += src[i];
            }
            if (normalize)
            {
                float mul = sum != 0 ? 1f / sum : 0;
                for (int i = 0; i < copyCount; i++) dst[i] *= mul;
            }
        }

        public struct ComponentSplit
        {
            public int TargetPivotIndex;
            public float Fraction;

            public ComponentSplit(edbGlobalComponentID target, float frac) 
            {
                TargetPivotIndex = (int)target;
                Fraction = frac;
            }

            public void CalculateFraction(float src, float[] dst)
            {
                // For example, src 0.4 with Fraction 0.25 sets the target slot to 0.1.
                dst[TargetPivotIndex] = src * Fraction;
            }
        }
    }
}
