namespace Mibedor.Devices.Drawing
{
    /// <summary>
    /// An area on a report palette: its top-left corner and its size.
    /// </summary>
    internal class RectangleF
    {
        public float X;
        public float Y;
        public float Width;
        public float Height;
        public RectangleF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
