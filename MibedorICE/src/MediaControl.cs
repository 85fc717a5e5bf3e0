/*
 * Cuts one of 15 media-button icons out of a sprite-sheet resource into a bitmap of the requested
 * size, loading the sheet and its cell table once and caching them statically. The cell table is
 * measured from the sheet's pixels: the offset to the first non-background pixel sets the cell
 * size, and the space left over sets the gaps. Cells are numbered row by row, five per row,
 * matching the ID order from Power at 0 to Reset at 14.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Mibedor.ICE
{
	internal sealed class MediaControl
	{
        public enum ID
		{
			Power,
			Play,
			Stop,
			Pause,
			Microphone,
			Record,
			End,
			Home,
			Next,
			Previous,
			Signal,
			Document,
			Volume,
			Setup,
			Reset
		};

		private static Bitmap img;
		private static Rectangle[] borders;

		public static Bitmap GetImage( Graphics src, int width, int height, ID name )
		{
			if(img == null)
			{
				img = Properties.Resources._626212;
				borders = _getBorderInfo( img );
			}

			int N = (int)name;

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
			// The sheet is made transparent in place before the corner pixel is sampled, so
			// background comparisons use the colour after that change.
			bmp.MakeTransparent();

			Color back = bmp.GetPixel( 0, 0 );

			int w2 = bmp.Width/6;
			int h2 = bmp.Height/4;

			Rectangle[] border = new Rectangle[15];

			int index;
			int x = 0, y = h2;
			for(; x < bmp.Width; x++ )
				if( bmp.GetPixel( x, y ) != back ) break;

			int w = x;

			x = w2;
			y = 0;
			for(; y < bmp.Height; y++ )
				if( bmp.GetPixel( x, y ) != back ) break;

			int h = y;

			// The width left after six cells is split into five gaps, and the height left after
			// four cells into three.
			int spaceX = ( bmp.Width - ( w * 6 ) ) / 5;
			int spaceY = ( bmp.Height - ( h * 4 ) ) / 3;

				for(int j = 0; j < 3; j++ )
				{
					for(int i = 0; i < 5; i++ )
					{
						index = j * 5 + i;
						// For example, with w 20 and spaceX 30, the cell at i 2 starts at X 20 +
						// 40 + 60 = 120.
						x = w + ( i * w ) + ( i * spaceX );
						y = h + ( j * h ) + ( j * spaceY );

						border[index] = new Rectangle( x, y,
							spaceX, spaceY );
					}
				}

			return border;
		}
	}
}
