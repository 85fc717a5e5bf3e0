using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    /// <summary>
    /// Text, title, lamp and tile drawing shared by the device graphics.
    /// </summary>
    internal static class EDrawing
    {
        /// <summary>
        /// Draws text centred on a point (the point usually comes from GetCentre).
        /// </summary>
        public static void DrawText(Graphics gr, string text, Font font, Brush brush, PointF pt)
        {
            DrawText(gr, text, font, brush, pt, 0, 0);
        }

        /// <summary>
        /// Draws text centred on pt, moved by left/top (the control's paint origin).
        /// </summary>
        public static void DrawText(Graphics gr, string text, Font font, Brush brush, PointF pt, float left, float top)
        {
            if (text != null)
            {
                SizeF sz = gr.MeasureString(text, font);
                gr.DrawString(text, font, brush, pt.X + left - sz.Width / 2, pt.Y + top - sz.Height / 2);
            }
        }

        /// <summary>
        /// Draws text centred across x, with its top at y.
        /// </summary>
        public static void DrawText(Graphics gr, string text, Font font, Brush brush, float x, float y)
        {
            DrawText(gr, text, font, brush, x, y, 0, 0);
        }

        /// <summary>
        /// Draws text centred across x, with its top at y, moved by left/top.
        /// </summary>
        public static void DrawText(Graphics gr, string text, Font font, Brush brush, float x, float y, float left, float top)
        {
            if (text != null)
            {
                SizeF sz = gr.MeasureString(text, font);
                gr.DrawString(text, font, brush, x + left - sz.Width / 2, y + top);
            }
        }

        /// <summary>
        /// Draws text centred in a rectangle.
        /// </summary>
        public static void DrawText(Graphics gr, string text, Font font, Brush brush, RectangleF rect)
        {
            DrawText(gr, text, font, brush, GetCentre(rect));
        }

        public static PointF GetCentre(RectangleF rect)
        {
            return new PointF(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
        }

        /// <summary>
        /// Writes the title centred at the top of the area and returns the strip it takes.
        /// </summary>
        public static RectangleF DrawTitleRect(Graphics gr, string text, Font font, Color color, RectangleF area)
        {
            return DrawTitleRect(gr, text, font, color, area, null);
        }

        public static RectangleF DrawTitleRect(Graphics gr, string text, Font font, Color color, RectangleF area, Control ctrl)
        {
            float height = gr.MeasureString(String.IsNullOrEmpty(text) ? "0" : text, font).Height;
            RectangleF title = new RectangleF(area.Left, area.Top, area.Width, height);
            using (SolidBrush br = new SolidBrush(color))
                DrawText(gr, text, font, br, title);
            return title;
        }

        /// <summary>
        /// Builds a lamp image: a rounded face of the lamp colour with the text centred on it.
        /// </summary>
        public static Bitmap CreateLamp(RectangleF rect, string text, Font font, Color lampColor, Color textColor, Control ctrl)
        {
            int w = Math.Max(1, (int)rect.Width), h = Math.Max(1, (int)rect.Height);
            Bitmap bmp = new Bitmap(w, h);
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                gr.SmoothingMode = SmoothingMode.HighQuality;
                Rectangle face = new Rectangle(1, 1, w - 3, h - 3);
                using (LinearGradientBrush br = new LinearGradientBrush(new Rectangle(0, 0, w, h), ControlPaint.Light(lampColor), lampColor, 90f))
                    gr.FillEllipse(br, face);
                using (Pen p = new Pen(ControlPaint.Dark(lampColor)))
                    gr.DrawEllipse(p, face);
                using (SolidBrush tb = new SolidBrush(textColor))
                    DrawText(gr, text, font, tb, new RectangleF(0, 0, w, h));
            }
            return bmp;
        }

        /// <summary>
        /// Fills the rectangle with copies of the image, left to right and top to bottom.
        /// </summary>
        public static void ImageTile(Graphics gr, Image img, Rectangle rect)
        {
            if (img != null && img.Width > 0 && img.Height > 0)
            {
                Region clip = gr.Clip;
                gr.SetClip(rect);
                for (int y = rect.Top; y < rect.Bottom; y += img.Height)
                    for (int x = rect.Left; x < rect.Right; x += img.Width)
                        gr.DrawImage(img, x, y, img.Width, img.Height);
                gr.Clip = clip;
            }
        }
    }
}
