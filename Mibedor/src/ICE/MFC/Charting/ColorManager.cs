/*
 * Keeps a process-wide static palette of chart trace colors and a cursor into it. GetNextColor
 * hands out colors in rotation and wraps at the end. Slot 0 comes from the user's trace-color
 * preference, and resetBaseColors re-reads it. Save and Load persist the palette as a count
 * followed by ARGB integers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Drawing;

namespace Mibedor.ICE.MFC.Charting
{
    internal sealed class ColorManager
    {
        static public void resetBaseColors()
        {
            // Replaces only slot 0; if a Load read a count of zero, the list is empty and this
            // index throws.
            baseColors[0] = Color.FromArgb(Mibedor.Devices.BaseUserPreferences.ChartTraceColor.Argb);
        }

        static public void ResetColorIndex()
        {
            colorIndex = 0;
        }

        /// <summary>
        /// Seven default entries; the first is read from preferences when the type initializes.
        /// </summary>
        private static List<Color> baseColors = new List<Color>() 
        {
            Color.FromArgb(Mibedor.Devices.BaseUserPreferences.ChartTraceColor.Argb),
            
            Color.Yellow,
            Color.LightGreen,
            Color.LightSalmon,
            Color.Wheat,
            Color.Silver,
            Color.Tan
        };
        
        private static int colorIndex = 0;

        public static int CurrentColorIndex
        {
            get { return colorIndex; } 
            // Out-of-range values are ignored, so with seven colors setting 7 leaves the index
            // unchanged.
            set { if ((value >= 0) && (value < baseColors.Count)) colorIndex = value; }
        }

        /// <summary>
        /// Matches on R, G and B only, ignoring alpha, and returns the first match or -1.
        /// </summary>
        public static int GetColorIndex(Color c)
        {
            for (int i = 0; i < baseColors.Count; ++i)
                if (c.R == baseColors[i].R)
                    if (c.G == baseColors[i].G)
                        if (c.B == baseColors[i].B)
                            return i;
            return -1;
        }

        public static Color GetNextColor()
        {
            // After handing out index 6 the cursor is 7, so the next call resets it and returns
            // color 0. White is returned only if the list is empty.
            if (colorIndex >= baseColors.Count)
                colorIndex = 0;
            return colorIndex < baseColors.Count ? baseColors[colorIndex++] : Color.White;
        }

        public static Color GetCurrentColor()
        {
            // Does not wrap, so right after the last color is handed out this returns White.
            return colorIndex < baseColors.Count ? baseColors[colorIndex] : Color.White;
        } 

        public static Color GetColor(int index)
        {
            return (index >= 0) && (index < baseColors.Count) ? baseColors[index] : Color.White;
        }

        public static void Load(BinaryReader stream)
        {
            // Replaces the whole palette but leaves colorIndex as is; GetNextColor wraps it if it
            // now lies past the end.
            int count = stream.ReadInt32();
            baseColors.Clear();
            for (int i = 0; i < count; ++i)
                baseColors.Add(Color.FromArgb(stream.ReadInt32()));
        }

        public static void Save(BinaryWriter stream)
        {
            // Writes the same layout Load reads: an Int32 count, then one Int32 ARGB per color.
            stream.Write(baseColors.Count);            
            for (int i = 0; i < baseColors.Count; ++i)
                stream.Write(baseColors[i].ToArgb());                                          
        }
    }
}
