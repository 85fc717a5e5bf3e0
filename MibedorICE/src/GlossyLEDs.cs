using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Mibedor.ICE
{
	/// <summary>
	/// Cuts one of 36 LED pictures out of a sprite-sheet resource and scales it into a new bitmap
	/// of the requested size. The sheet and its table of cell rectangles are loaded on the first
	/// call and kept in static fields for all later calls. An ID's numeric value is its index in
	/// that table, laid out in a six-by-six grid in row-major order, so ID n sits in row n/6 and
	/// column n%6. For example, Green is 27, which is row 4 and column 3, so its cell starts at X
	/// 369 and Y 449.
	/// </summary>
	internal sealed class GlossyLEDs
	{
        /// <summary>
        /// The order of the members must match the grid order, since each value indexes the cell
        /// table directly.
        /// </summary>
        public enum ID : int
		{
            DarkRed,
            DarkOrange,
            DarkYellow,
            RoyalBlue,
            LightBlue,
            LightCyan,
            DarkCream, // 6
            DarkPurple,
            LimeGreen,
            Brown,
            Beige,
            LightGreen,	
            DarkAqua,  // 12
            Cyan,
            Magenta,
            DarkBrown,
            DarkGrey,
            DarkGreen,
            Black, // 18
            LightGrey,
            SmokeWhite,
            Red, // 21
            Orange,
            Yellow,
            Cream,
            LightBrown,
            Tan,
            Green, // 27  Green
            EmeraldGreen,
            Aqua,
            LawnGreen,
            FireBrickRed, // 31
            Purple,
            Blue,
            Mauve,
            DarkMagenta
		};

		private static Bitmap img;
		private static Rectangle[] borders;

		/// <summary>
		/// Top edge of the first grid row.
		/// </summary>
		private const int baseXY = 10;

		public static Bitmap GetImage( Graphics src, int width, int height, ID name )
		{
			if(img == null)
			{
				img = Properties.Resources._495914_small;
				borders = _getBorderInfo( img );
			}

			int N = (int)name;

			// The new bitmap takes its resolution from src.
			Bitmap bmp = new Bitmap(width, height, src );

			Rectangle rct = new Rectangle( 0, 0, width, height );

			using(Graphics g = Graphics.FromImage( bmp ) )
			{
				g.DrawImage( img, rct, borders[N], GraphicsUnit.Pixel );
				g.Dispose();
			}

			bmp.MakeTransparent();
			return bmp;
		}

		private static Rectangle[] _getBorderInfo( Bitmap bmp )
		{
			// Each cell is 100 by 100 pixels; the Y values below set rows of six, and the X values
			// set columns in steps of six indices.
			Rectangle[] border = new Rectangle[36];

			for(int n = 0; n < border.Length; n++)
			{
				border[n].Width = border[n].Height = 100;
			}

			int i;
			for(i = 0; i < 6; i++)
				border[i].Y = baseXY;

			for(; i < 12; i++)
				border[i].Y = 112;

			for(; i < 18; i++)
				border[i].Y = 215;

			for(; i < 24; i++)
				border[i].Y = 347;

			for(; i < 30; i++)
				border[i].Y = 449;

			for(; i < 36; i++)
				border[i].Y = 551;


			for(i = 0; i < 36; i += 6)
				border[i].X = 11;

			for(i = 1; i < 36; i += 6)
				border[i].X = 121;

			for(i = 2; i < 36; i += 6)
				border[i].X = 231;

			for(i = 3; i < 36; i += 6)
				border[i].X = 369;

			for(i = 4; i < 36; i += 6)
				border[i].X = 478;

			for(i = 5; i < 36; i += 6)
				border[i].X = 587;        
			
			return border;
		}
	}
}
