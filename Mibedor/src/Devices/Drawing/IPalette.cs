/*
 * Describes a drawing surface that keeps a current position, left and right margins, and pen and
 * text settings as state alongside its drawing and measuring calls. Colors are passed as packed
 * ARGB integers rather than Color values.
 */
using System.Drawing;

namespace Mibedor.Devices.Drawing
{
    internal interface IPalette
    {
        float X { get; set; }
        float Y { get; set; }
        float LeftMargin { get; set; }
        float RightMargin { get; set; }
        int DrawingPenColorARGB { get; set; }
        float DrawingPenWidth { get; set; }
        bool DrawingPenIsDashed { get; set; }
        float TextHeight { get; }
        int TextColorARGB { get; set; }
        void CarrigeReturn();
        void DrawLine(float X1, float Y1, float X2, float Y2);
        void DrawString(string Text, float X, float Y);
        void DrawString(string Text, RectangleF rect);
        void FillRectangle(int argb, float X, float Y, float Width, float Height);
        void FillRectangle(int argb, RectangleF rect);
        Font GetFont();
        void LineFeed(float lineHeight);
        void Tab(float width);
        SizeF MeasureString(string text);
        void SetFont(Font pFont);
        float GetLineHeight(Font font);
    }
}
