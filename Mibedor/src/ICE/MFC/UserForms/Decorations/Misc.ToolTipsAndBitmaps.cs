using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    /// <summary>
    /// Tool tips shown over controls while the user's information option is on, and the terminal
    /// images of the I/O board layouts.
    /// </summary>
    internal static partial class Misc
    {
        private static ToolTip ttLocal = null;
        private static Bitmap bitmapAnalogIO, bitmapDiscreteIO, bitmapFrequency;

        internal static void ShowToolTip(string text, Control ctrl)
        {
            ShowToolTip(text, ctrl.Text, ctrl, ctrl.ClientRectangle.X, ctrl.ClientRectangle.Y - 44);
        }

        internal static void ShowToolTip(IVariableAttribute key, Control ctrl, int X, int Y)
        {
            if (key != null) ShowToolTip(key.ObjectPath, key.ToString(), ctrl, X, Y);
        }

        internal static void ShowToolTip(string text, string title, Control ctrl, int X, int Y)
        {
            if (ttLocal == null)
            {
                ttLocal = new ToolTip();
                ttLocal.UseFading = true;
                ttLocal.UseAnimation = true;
                ttLocal.ToolTipIcon = ToolTipIcon.Info;
            }
            if (BaseUserOptions.InfoEnabled && !String.IsNullOrEmpty(text))
            {
                ttLocal.ToolTipTitle = title;
                ttLocal.Show(text, ctrl, X, Y, 15000);
            }
        }

        internal static void HideToolTip(Control ctrl)
        {
            if (ttLocal != null) ttLocal.Hide(ctrl);
        }

        /// <summary>
        /// The text drawn on a bitmap just large enough to hold it.
        /// </summary>
        internal static Bitmap CreateBitmapOfText(string text, Font font, Brush backBrush, Brush textBrush)
        {
            Size sz;
            using (Bitmap measure = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(measure))
                sz = Size.Ceiling(g.MeasureString(text, font));
            Bitmap bm = new Bitmap(Math.Max(sz.Width, 1), Math.Max(sz.Height, 1));
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.FillRectangle(backBrush, 0, 0, bm.Width, bm.Height);
                g.DrawString(text, font, textBrush, 0, 0);
            }
            return bm;
        }

        /// <summary>
        /// A cursor showing the bitmap at its own size (up to 256 x 256) with the hot spot at
        /// (xHotSpot, yHotSpot). The bitmap is written as a 32-bit cursor file and loaded from it;
        /// the width is padded with transparent pixels to whole bytes of the mask.
        /// </summary>
        internal static Cursor CreateCursorNoResize(Bitmap bmp, int xHotSpot, int yHotSpot)
        {
            int w = Math.Min((bmp.Width + 7) / 8 * 8, 256), h = Math.Min(bmp.Height, 256);
            int maskStride = ((w + 31) / 32) * 4;
            int imageSize = 40 + w * h * 4 + maskStride * h;
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // directory: one cursor image
            bw.Write((ushort)0); bw.Write((ushort)2); bw.Write((ushort)1);
            bw.Write((byte)(w & 0xFF)); bw.Write((byte)(h & 0xFF)); bw.Write((byte)0); bw.Write((byte)0);
            bw.Write((ushort)xHotSpot); bw.Write((ushort)yHotSpot);
            bw.Write(imageSize); bw.Write(22);
            // bitmap header; the height counts the colour rows and the mask rows
            bw.Write(40); bw.Write(w); bw.Write(h * 2); bw.Write((ushort)1); bw.Write((ushort)32);
            bw.Write(0); bw.Write(imageSize - 40); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0);
            for (int y = h - 1; y >= 0; y--)
                for (int x = 0; x < w; x++)
                    bw.Write(x < bmp.Width ? bmp.GetPixel(x, y).ToArgb() : 0);
            // mask: a set bit lets the screen show through where the image is transparent
            for (int y = h - 1; y >= 0; y--)
            {
                byte[] row = new byte[maskStride];
                for (int x = 0; x < w; x++)
                    if (x >= bmp.Width || bmp.GetPixel(x, y).A == 0) row[x / 8] |= (byte)(0x80 >> (x % 8));
                bw.Write(row);
            }
            ms.Position = 0;
            return new Cursor(ms);
        }

        /// <summary>
        /// Terminal images of the board layouts; the art is missing, so each is a blank
        /// placeholder.
        /// </summary>
        internal static Bitmap BitmapAnalogIO
        {
            get { return bitmapAnalogIO ?? (bitmapAnalogIO = new Bitmap(16, 16)); }
        }

        internal static Bitmap BitmapDiscreteIO
        {
            get { return bitmapDiscreteIO ?? (bitmapDiscreteIO = new Bitmap(16, 16)); }
        }

        internal static Bitmap BitmapFrequency
        {
            get { return bitmapFrequency ?? (bitmapFrequency = new Bitmap(16, 16)); }
        }
    }
}
