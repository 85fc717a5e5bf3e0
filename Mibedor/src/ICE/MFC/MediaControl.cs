// Tools, Utilities

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC
{
    internal sealed class MediaControl
    {
        public enum ID : int
        {
            Power = 0,
            Play = 1, Stop = 2, Pause = 3,
            Microphone = 4, Record = 5,
            End = 6, Home = 7, Next = 8, Previous = 9,
            Signal = 10, Document = 11, Volume = 12, Setup = 13, Reset =14,
        }

        static Bitmap img;
        static Rectangle[] borders;

        #region * TabImages
        private static System.Drawing.Image tabImageNew;
        private static System.Drawing.Image tabImageClose;

        /// <summary>
        /// Forwards with inhibitRemove false, so the close icon is drawn.
        /// </summary>
        public static void OnDrawTabItem(DrawItemEventArgs e, TabControl tCtrl, bool isAdder)
        {
            OnDrawTabItem(e, tCtrl, isAdder, false);
        }

        public static void OnDrawTabItem(DrawItemEventArgs e, TabControl tCtrl, bool isAdder,bool inhibitRemove)
        {
            // tabImageNew is the load flag for both tab icons.
            if (tabImageNew == null)
            {
                tabImageNew = Properties.Resources.filenew;
                tabImageClose = Properties.Resources.fileclose;
            }

            var rectX = e.Bounds.X;
            // rectY starts at the vertical centre of the tab and is shifted up by part of the text
            // height below.
            var rectY = e.Bounds.Y + e.Bounds.Height / 2;


            string txt;
            if (isAdder)
            {
                txt = "+";
                rectY -= (int)e.Graphics.MeasureString(txt, tCtrl.Font).Height / 2;
                var TextWidth = (int)e.Graphics.MeasureString(txt, tCtrl.Font).Width;
                // The new-file icon is a square of Bounds.Height - 2 pixels, placed 2 pixels right
                // of the "+" text.
                e.Graphics.DrawImage(tabImageNew, rectX + TextWidth + 2, e.Bounds.Y + 1, e.Bounds.Height - 2, e.Bounds.Height - 2);
                e.Graphics.DrawString(txt, tCtrl.Font, Brushes.DarkGray, rectX, rectY);
            }
            else
            {
                txt = tCtrl.TabPages[e.Index].Text;
                int size = e.Bounds.Height - 2;

                // Ordinary tabs shift up by only a third of the text height, not half, so their
                // text sits lower than the "+".
                rectY -= (int)e.Graphics.MeasureString(txt, tCtrl.Font).Height / 3;


                if (e.Index == tCtrl.SelectedIndex)
                {
                    e.Graphics.FillRectangle(Brushes.CadetBlue, e.Bounds);
                    e.Graphics.DrawString(txt, tCtrl.Font, Brushes.White, rectX, rectY);
                }
                else
                {
                    e.Graphics.DrawString(txt, tCtrl.Font, Brushes.Black, rectX, rectY);
                }
                // The close icon is a square of Bounds.Height - 2 pixels, inset 1 pixel from the
                // tab's right and top edges.
                if(!inhibitRemove)
                    e.Graphics.DrawImage(tabImageClose, e.Bounds.Right - (size + 1), e.Bounds.Y + 1, size, size);
            }
        }
        #endregion

        // 탭 이름 //
        public static string GetTabText(string text)
        {
            // The trailing spaces widen the label, so text drawn from the left edge stays clear of
            // the close icon at the right.
            return String.Format("{0}           ", text);
        }
        // 탭 추가 //
        public static void AddTab(TabControl tCtrl, Control child, string text)
        {
            // 나의이름
            child.Text = text;

            var tabPage = new TabPage(GetTabText(text));
            tabPage.BackColor = Mibedor.ICE.MFC.Services.DrawingTools.IndexAreaBrush.Color;

            child.Dock = DockStyle.Fill;
            tabPage.Controls.Add(child);

            tCtrl.TabPages.Add(tabPage);
        }

        public static Bitmap GetImage(Graphics src, int width, int height, ID name)
        {
            if (img == null)
            {
                img = Properties.Resources._626212;
                borders = _getBorderInfo(img);
            }
            // Only Power through Reset (0–14) have rectangles; borders holds 15 entries.
            int i = (int)name;
            Bitmap bmp = new Bitmap(width, height, src);
            Rectangle rect = new Rectangle(0, 0, width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawImage(img, rect, borders[i], GraphicsUnit.Pixel);
                g.Dispose();
            }

            bmp.MakeTransparent();
            return bmp;
        }

        static Rectangle[] _getBorderInfo(Bitmap bmp)
        {
            bmp.MakeTransparent();
            // The corner pixel is taken as the background colour for the scans below.
            var background = bmp.GetPixel(0, 0);
            int startX = bmp.Width / 6;
            int startY = bmp.Height / 4;
            Rectangle[] rectangles = new Rectangle[15];
            int i;
            int x = 0;
            int y = startY;
            // Scanning the row at a quarter of the height from the left gives the left margin as
            // width. If the whole row matches the background, width becomes bmp.Width.
            for (; x < bmp.Width; x++) if (bmp.GetPixel(x, y) != background) break;
            int width = x;
            x = startX;
            y = 0;
            // The same scan down the column at a sixth of the width gives the top margin as
            // height.
            for (; y < bmp.Height; y++) if (bmp.GetPixel(x, y) != background) break;
            int height = y;
            // Example: a 600-pixel-wide image with width 50 gives xspace = (600 - 300) / 5 = 60.
            int xspace = (bmp.Width - (width * 6)) / 5;
            int yspace = (bmp.Height - (height * 4)) / 3;
            for (int h = 0; h < 3; h++)
            {
                for (int w = 0; w < 5; w++)
                {
                    i = (h * 5) + w;
                    // With width 50 and xspace 60, column w = 1 starts at x = 50 + 50 + 60 = 160.
                    x = width + (w * width) + (w * xspace);
                    y = height + (h * height) + (h * yspace);
                    // Each rectangle is xspace × yspace in size, not width × height. Only 3 rows
                    // of 5 are filled, matching the 15 enum values.
                    rectangles[i] = new Rectangle(x, y, xspace, yspace);
                }
            }
            return rectangles;
        }
    }
}
