using System.Drawing;
using System.Drawing.Printing;

using Mibedor.ICE.Types;
using Mibedor.ICE.Printing;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Properties;

namespace Mibedor.ICE.Printing
{
	internal sealed class Utilities
	{
		public static object Serialization { get; internal set; }

		private static Font titleFont = new Font( "Microsoft Sans Serif", 12, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ( (byte)( 0 ) ) );
		private static Font stdFont = new Font( "Microsoft Sans Serif", 8, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
		private const float hdrPadding = 10;
		private const int topDown = 110;

		public static float PrintHeader( PrintPageEventArgs e, string title )
		{
			// calculate header metrics
			int topMax = ( e.MarginBounds.Top - e.PageBounds.Top ) / 2;  // max distance from top to print in
			int top = e.MarginBounds.Top - topMax - 5;                  // top of printing area
			// One eighth of the margin width is the unit; the logo takes one unit and the title
			// band four. E.g. width 800 gives a 100 logo box and a 400 title band.
			int wBox = e.MarginBounds.Width / 8;                      // common size to allow for reduction later
			Rectangle rect = new Rectangle( e.MarginBounds.Left, top, wBox, topMax );

			// size and draw logo on the left, mid height
			Rectangle rectLogo = new Rectangle( rect.Right + 1, top, wBox * 4, topMax );
			// Logo is drawn into rect, not rectLogo; rectLogo only positions the title.
			e.Graphics.DrawImage( Resources.New_logo_Aug_2007_cropped, rect );

			// size and draw centered Report title
			SizeF szText = e.Graphics.MeasureString( title, Utilities.titleFont );
			float x = rectLogo.X + ( rectLogo.Width / 2 ) - ( szText.Width / 2 );
			float y = rectLogo.Y + ( rectLogo.Height / 2 ) - ( szText.Height / 2 );
			e.Graphics.DrawString( title, Utilities.titleFont, System.Drawing.Brushes.Black, x, y );

			// calculate certification box metrics
			float wImg = topMax * 0.75f;
			float top2 = e.MarginBounds.Top - wImg - 5;
			// Three images take 1.5 + 1 + 1 widths plus two 4-unit gaps, so starting 3.8 widths
			// from the right margin keeps them just inside it.
			float left = e.MarginBounds.Right - wImg * 3.8f;

			// create rect for each image
			RectangleF rect3 = new RectangleF( left, top2, wImg * 1.5f, wImg ); left = rect3.Right + 4;
			RectangleF rect4 = new RectangleF( left, top2, wImg, wImg ); left = rect4.Right + 4;
			RectangleF rect5 = new RectangleF( left, top2, wImg, wImg );

			// size and draw imagery on the right, vertically centered
			e.Graphics.DrawImage( Resources.New_logo_Aug_2007_cropped, rect3 );
			e.Graphics.DrawImage( Resources.csa, rect4 );
			e.Graphics.DrawImage( Resources.iso_9001_2008_2, rect5 );

			// draw horizontal boarder lines
			PointF ptFrom = new PointF( rect.Right, rect.Bottom );
			// First line runs from under the logo to just past the title text, so its length
			// follows the title width.
			PointF ptTo = new PointF( x + szText.Width + Utilities.hdrPadding, rect.Bottom );
			e.Graphics.DrawLine( Pens.LightBlue, ptFrom, ptTo );
			ptFrom = ptTo;
			ptTo.X = rect3.Left - Utilities.hdrPadding;
			// Second line climbs to just above the certification images, and the third continues
			// level to the right margin.
			ptTo.Y = rect3.Top - 5;
			e.Graphics.DrawLine( Pens.LightBlue, ptFrom, ptTo );
			ptFrom = ptTo;
			ptTo.X = e.MarginBounds.Right;
			e.Graphics.DrawLine( Pens.LightBlue, ptFrom, ptTo );

			float y2 = System.Math.Max( rect.Bottom, rect3.Bottom );
			// Returned position is 5 below the lower of the logo box and the certification images,
			// the first free row under the header.
			return y2 + 5;
		}

	}//end class
}//end namespace
