/*
 * Keeps a frame's width and two colours, and paints the frame as nested one-pixel rectangles that
 * blend from the outer colour to the inner one. Both DrawBorder overloads hand their area to
 * _drawBorder and return the rectangle left inside the frame. One draws on a bitmap over its full
 * size. The other draws on a Graphics over its visible clip bounds, rounded to whole pixels.
 */
using System;
using System.Drawing;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    /// <summary>
    /// Width and colours of a graphic's frame; DrawBorder paints it and gives the area inside.
    /// </summary>
    internal class BorderInformation
    {
        /// <summary>
        /// The default width of 2 gives two rings: the outer one in the outside colour and the
        /// inner one in the inside colour.
        /// </summary>
        private int width = 2;
        private Color colorInside = Color.White;
        private Color colorOutside = Color.DarkGray;

        public BorderInformation() { }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public Color ColorInside
        {
            get { return colorInside; }
            set { colorInside = value; }
        }

        public Color ColorOutside
        {
            get { return colorOutside; }
            set { colorOutside = value; }
        }

        public static Rectangle DrawBorder(Bitmap bmp, BorderInformation border)
        {
            // The Graphics made from the bitmap is disposed once the frame is drawn; the area
            // starts at (0,0).
            using (Graphics gr = Graphics.FromImage(bmp))
                return _drawBorder(gr, new Rectangle(0, 0, bmp.Width, bmp.Height), border);
        }

        public static Rectangle DrawBorder(Graphics gr, BorderInformation border)
        {
            return _drawBorder(gr, Rectangle.Round(gr.VisibleClipBounds), border);
        }

        /// <summary>
        /// One ring per pixel of width, blending from the outside colour at the edge to the
        /// inside colour at the inner edge.
        /// </summary>
        private static Rectangle _drawBorder(Graphics gr, Rectangle area, BorderInformation border)
        {
            int bw = border.width;
            for (int i = 0; i < bw; i++)
            {
                // f runs from 0 at the outermost ring to 1 at the innermost, so width 3 gives 0,
                // 0.5 and 1; with DarkGray (R 169) outside and White (R 255) inside, the middle
                // ring's R is 169 + 86 × 0.5 = 212. With width 1 the single ring takes the outside
                // colour.
                float f = bw > 1 ? (float)i / (bw - 1) : 0f;
                Color c = Color.FromArgb(
                    (int)(border.colorOutside.R + (border.colorInside.R - border.colorOutside.R) * f),
                    (int)(border.colorOutside.G + (border.colorInside.G - border.colorOutside.G) * f),
                    (int)(border.colorOutside.B + (border.colorInside.B - border.colorOutside.B) * f));
                using (Pen p = new Pen(c))
                    gr.DrawRectangle(p, area.Left + i, area.Top + i, area.Width - 1 - i * 2, area.Height - 1 - i * 2);
            }
            // The inside shrinks by the width on every side, so a 100×50 area with width 2 leaves
            // (2, 2, 96, 46); width 0 draws no ring and returns the area unchanged.
            return new Rectangle(area.Left + bw, area.Top + bw, area.Width - bw * 2, area.Height - bw * 2);
        }
    }
}
