/*
 * Cuts one LED picture out of a shared resource sheet and scales it to the requested size. The
 * sheet and a table of 36 source rectangles are loaded on the first GetImage call and kept in
 * static fields. Each enum value indexes that table, and the chosen cell is drawn into a new
 * bitmap, which is then made transparent.
 */
using System.Drawing;

namespace Mibedor.ICE.MFC
{
	internal sealed class GlossyLEDs
	{
		public enum ID : int
		{
			/// <summary>
			/// Values run from 0 in declaration order, so each value's integer is its cell index:
			/// six cells per row, row-major.
			/// </summary>
			DarkRed = 0,
			DarkOrange, DarkYellow, RoyalBlue, LightBlue, LightCyan,
	 		DarkCream, DarkPurple, LimeGreen, Brown, Beige, LightGreen,
	 		DarkAqua, Cyan, Magenta, DarkBrown, DarkGrey, DarkGreen,
	 		Black, LightGrey, SmokeWhite, Red, Orange, Yellow, Cream,
	 		LightBrown, Tan, Green, EmeraldGreen, Aqua, LawnGreen,
	 		FireBrickRed, Purple, Blue, Mauve, DarkMagenta
		}

		static Bitmap img;
		static Rectangle[] borders;

		const int baseXY = 10;

		public static Bitmap GetImage ( Graphics src , int width , int height , ID name )
		{
			// img doubles as the flag that borders has been filled, so both are set together.
			if ( img == null )
			{
				img = Mibedor.ICE.MFC.Properties.Resources._495914_small;
				borders = _getBorderInfo ( img );
			}

			var i = (int)name;
			var bmp = new Bitmap ( width , height , src );
			var rect = new Rectangle( 0 , 0 , width , height ); 
			using ( var g = Graphics.FromImage ( bmp ) )
			{
				// The whole source cell is stretched into the full width × height destination.
				g.DrawImage ( img , rect , borders[(int)name] , GraphicsUnit.Pixel );
				g.Dispose ();
			}
			bmp.MakeTransparent ();
			return bmp;
		}

		static Rectangle[] _getBorderInfo ( Bitmap bmp )
		{
			Rectangle[] rects = new Rectangle[36];
			
			for ( var n = 0 ; n < rects.Length; n++ )
			{
				rects[n].Width = rects[n].Height = 100;
			}
			// Y
			int i = 0;
			for ( ; i < 6 ; i++ ) rects[i].Y = baseXY;
			for ( ; i < 12 ; i++ ) rects[i].Y = baseXY + 100 + 2;
			// The row gap grows unevenly. For example, DarkPurple (7) falls in the second block,
			// so Y = 10 + 100 + 2 = 112, and index 7 % 6 = 1 gives X = 10 + 100 + 11 = 121.
			for ( ; i < 18 ; i++ ) rects[i].Y = baseXY + 200 + 2 + 3;
			for ( ; i < 24 ; i++ ) rects[i].Y = baseXY + 300 + 2 + 35;
			for ( ; i < 30 ; i++ ) rects[i].Y = baseXY + 400 + 2 + 37;
			for ( ; i < 36 ; i++ ) rects[i].Y = baseXY + 500 + 2 + 39;
			// X
			for ( i = 0 ; i < 36 ; i+=6 ) rects[i].X = baseXY +1 ;
			for ( i = 1 ; i < 36 ; i+=6 ) rects[i].X = baseXY +100+11;
		for ( i = 2 ; i < 36 ; i+=6 ) rects[i].X = baseXY +200+21;
			for ( i = 3 ; i < 36 ; i+=6 ) rects[i].X = baseXY +300+59;
			for ( i = 4 ; i < 36 ; i+=6 ) rects[i].X = baseXY +400+68;
			for ( i = 5 ; i < 36 ; i+=6 ) rects[i].X = baseXY +500+77;
			return rects;
		}
	}
}
