/*
 * Holds two mutable pairs of dimensions, integer and float, where Width and Height only read the
 * public X and Y fields, which default to zero.
 */
namespace Mibedor.Devices.Drawing
{
    class Size
    {
        /// <summary>
        /// Width has no setter, so resizing means assigning X directly.
        /// </summary>
        public int Width { get { return X; } }
        public int Height { get { return Y; } }
        public int X;
        public int Y;
        public Size() {
            X = 0;
            Y = 0;
        }
        public Size(int x, int y)
        {
            X = x;
            Y = y;
        }
        
    }
 internal class SizeF {
  /// <summary>
  /// The float Width and Height also only read X and Y.
  /// </summary>
  public float Width { get { return X; } }
  public float Height { get { return Y; } }
  public float X;
  public float Y;
  public SizeF() {
   this.X = 0;
   this.Y = 0;
  }
  public SizeF(float x, float y) {
   this.X = x;
   this.Y = y;
  }
 
 }

}
