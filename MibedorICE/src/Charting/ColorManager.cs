using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;

namespace Mibedor.ICE.Charting
{
    /// <summary>
    /// Provides a method for assigning a specific color chart 
    /// </summary>
    internal sealed class ColorManager
    {
        /// <summary>
        /// List of available color values
        /// </summary>
        private static List<Color> baseColors = new List<Color>(new Color[] 
{
    Color.LightBlue,
    Color.Yellow,
    Color.LightGreen,
    Color.LightSalmon,
    Color.Wheat,
    Color.Silver,
    Color.Tan
});
        /// <summary>
        /// Position of the next color GetNextColor hands out. It is shared by every caller because
        /// the class is static in practice, so two charts drawing at once interleave their picks.
        /// </summary>
        private static int colorIndex = 0;

        /// <summary>
        /// Resets the color index to first predefined element.
        /// </summary>
        public static void ResetColorIndex()
        {
            colorIndex = 0;
        }

        /// <summary>
        /// Accesses the color index for this manager class.
        /// </summary>
        public static int CurrentColorIndex
        {
            get { return colorIndex; }
            set
            {
                // Out-of-range values are ignored rather than clamped, so the index keeps its
                // previous value.
                if ((value >= 0) && (value < baseColors.Count))
                    colorIndex = value;
            }
        }

        /// <summary>
        /// Looks up and returns an index for any color that was generated
        /// out of this color manager class.
        /// </summary>
        public static int GetColorIndex(Color c)
        {
            // I don't use the == because the Alpha (A) does not
            // seem to be equal no matter what I do.
            for (int Index = 0; Index < baseColors.Count; Index++)
                if (c.R == baseColors[Index].R)
                    if (c.G == baseColors[Index].G)
                        if (c.B == baseColors[Index].B)
                            return Index;
            // -1 means the color is not in the palette; GetColor(-1) then yields White.
            return -1;
        }

        /// <summary>
        /// Returns the next color in the sequence.
        /// </summary>
        public static Color GetNextColor()
        {
            // The index can be left at or past Count after Load shrinks the palette, so it wraps
            // here before reading.
            if (colorIndex >= baseColors.Count)
                colorIndex = 0;
            // Post-increment, so the index returned is one behind colorIndex afterwards. With an
            // empty palette this returns White and leaves the index at 0.
            return (colorIndex < baseColors.Count) ? baseColors[colorIndex++] : Color.White;
        }

        /// <summary>
        /// Returns the current color in the sequence.
        /// </summary>
        public static Color GetCurrentColor()
        {
            // Unlike GetNextColor this does not wrap, so an index past the end after Load gives
            // White.
            return (colorIndex < baseColors.Count) ? baseColors[colorIndex] : Color.White;
        }

        /// <summary>
        /// Returns the color for the given index.
        /// </summary>
        public static Color GetColor(int index)
        {
            return ((index >= 0) && (index < baseColors.Count)) ? baseColors[index] : Color.White;
        }

        /// <summary>
        /// Load from a stream.
        /// </summary>
        public static void Load(BinaryReader stream)
        {
            // Format is an Int32 count followed by that many Int32 ARGB values, matching Save. A
            // zero or negative count leaves the palette empty.
            int count = stream.ReadInt32();
            // The old palette is cleared before reading, so a stream that ends early leaves a
            // partial palette and the read throws.
            baseColors.Clear();
            while (--count >= 0)
            {
                baseColors.Add(Color.FromArgb(stream.ReadInt32()));
            }
        }

        /// <summary>
        /// Save to a stream.
        /// </summary>
        public static void Save(BinaryWriter stream)
        {
            // The count is written first so Load knows how many ARGB entries follow.
            stream.Write(baseColors.Count);
            for (int Index = 0; Index < baseColors.Count; Index++)
            {
                stream.Write(baseColors[Index].ToArgb());
            }
        }
    }
}
