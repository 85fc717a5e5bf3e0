/*
 * Works on a float array of component fractions indexed by pivot index. Each splitter reads its
 * source slot and writes scaled shares of it into target slots, leaving the source slot unchanged.
 * Converge reverses this by summing the target slots back into the source slot and zeroing them.
 * Splitters run in array order, so a later splitter sees values written by earlier ones. Normalize
 * and ConvertFracs rescale arrays so their entries sum to a chosen constant.
 */
using System;
using System.Collections.Generic;

namespace Mibedor.Devices.Calculations
{
    class ComponentSplitter
    {
        public struct ComponentSplit
        {
            public int TargetPivotIndex;
            public float Fraction;

            public ComponentSplit(edbGlobalComponentID target, float frac)
            {
                TargetPivotIndex = (int)target;
                Fraction = frac;
            }

            public ComponentSplit(byte target, float frac)
            {
                TargetPivotIndex = target;
                Fraction = frac;
            }

            public void CalculateFraction(float src, float[] dst)
            {
                // Overwrites the target rather than adding to it, so the last split that writes a
                // slot wins; for example, src 0.4 with Fraction 0.25 stores 0.1.
                dst[TargetPivotIndex] = src * Fraction;
            }
        }

        public int SourcePivotIndex;
        public List<ComponentSplit> ComponentSplits = new List<ComponentSplit>();

        public ComponentSplitter(edbGlobalComponentID cmpID)
        {
            SourcePivotIndex = (int)cmpID;
        }

        public ComponentSplitter(edbGlobalComponentID cmpID, ComponentSplit[] splits)
        {
            SourcePivotIndex = (int)cmpID;
            ComponentSplits.AddRange(splits);
        }

        public static float[] Split(float[] unnormalized, ComponentSplitter[] splits, bool normalize)
        {
            // Works on a new array, so the caller's input is not modified.
            float[] mFracs = new float[unnormalized.Length];
            for (int i = 0; i < mFracs.Length; i++)             
                mFracs[i] = unnormalized[i] * 0.01f;
            if (normalize)
                Normalize(mFracs, 1f);
            if (splits != null)
            {
                for (int i = 0; i < splits.Length; i++)
                {
                    int spID = splits[i].SourcePivotIndex;
                    // The source value is read once before its splits run, so a split that targets
                    // its own source slot does not change what later splits receive.
                    float src = mFracs[spID];
                    for (int j = 0; j < splits[i].ComponentSplits.Count; j++)
                        splits[i].ComponentSplits[j].CalculateFraction(src, mFracs);
                }
            }
            return mFracs;
        }

        /// <summary>
        /// Applies splitters in place on the given array and returns that same array.
        /// </summary>
        public static float[] Split(float[] mFracs, ComponentSplitter[] splits)
        {
            if (splits != null)
            {
                for (int i = 0; i < splits.Length; i++)
                {
                    int spID = splits[i].SourcePivotIndex;
                    float src = mFracs[spID];
                    for (int j = 0; j < splits[i].ComponentSplits.Count; j++)
                        splits[i].ComponentSplits[j].CalculateFraction(src, mFracs);
                }
            }
            return mFracs;
        }

        public static void Converge(float[] data, ComponentSplitter[] splitters)
        {
            if (splitters != null)
            {
                for (int i = 0; i < splitters.Length; i++)
                {
                    int dstIndex = splitters[i].SourcePivotIndex;
                    float dstData = 0f;
                    for (int j = 0; j < splitters[i].ComponentSplits.Count; j++)
                    {
                        int srcIndex = splitters[i].ComponentSplits[j].TargetPivotIndex;
                        dstData += data[srcIndex];
                        // The source slot is written only after all targets are zeroed, so the sum
                        // survives even if the source index is also listed as a target.
                        data[srcIndex] = 0f;
                    }
                    data[dstIndex] = dstData;
                }
            }
        }
        
        public static float Normalize(float[] items, float normalizationConst)
        {
            float sum = 0f;
            for (int i = 0; i < items.Length; i++)
            {
                sum += items[i];
            }
            // A zero sum gives factor 0, which sets every entry to zero instead of dividing by
            // zero; for example, [1, 3] with constant 1 becomes [0.25, 0.75] and the method
            // returns 4.
            float factor = sum != 0f ? normalizationConst / sum : 0f;
            for (int i = 0; i < items.Length; i++)
            {
                items[i] *= factor;
            }
            return sum;
        }

        /// <summary>
        /// The sum covers all of src, but only dst.Length entries are written, and each reads src
        /// at the same index, so dst must not be longer than src.
        /// </summary>
        public static float Normalize(float[] dst, float[] src, float normalizationConst)
        {
            float sum = 0f;
            for (int i = 0; i < src.Length; i++)
            {
                sum += src[i];
            }
            float factor = sum != 0f ? normalizationConst / sum : 0f;
            for (int i = 0; i < dst.Length; i++)
            {
                dst[i] = src[i] * factor;
            }
            return sum;
        }

        public static void ConvertFracs(float[] dst, float[] src, bool normalize)
        {
            // Copies only the overlapping prefix; entries past it in dst keep their old values and
            // are not rescaled.
            float l = Math.Min(dst.Length, src.Length);
            float sum = 0f;
            for (int i = 0; i < l; i++)
            {
                dst[i] = src[i];
                sum += src[i];
            }
            if (normalize)
            {
                float factor = sum != 0f ? 1f / sum : 0f;
                for (int i = 0; i < l; i++)
                {
                    dst[i] *= factor;
                }
            }
        }
    }
}
