using System.Drawing;
using System.Drawing.Printing;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Services;
using static Mibedor.ICE.MFC.Services.Reporting;

namespace Mibedor.ICE.MFC.Printing
{
  internal class PrintedReportDocument : PrintDocument
  {
    private ReportDocument      rDoc;
    private GraphicDocument     gDoc;
    private string              pageTitle;

    private int                 pageCount = 0;
    private int                 pageIndex = -1;

    public PrintedReportDocument (string docName, string pTitle, ReportDocument pDoc) : base ()
    {
      this.DocumentName = docName;
      this.pageTitle    = pTitle;
      this.rDoc         = pDoc;
    }
    protected override void OnQueryPageSettings (QueryPageSettingsEventArgs e)
    {
      base.OnQueryPageSettings (e);
      Graphics grfx;
      // Mono has no CreateMeasurementGraphics: there the text is measured on a bitmap in
      // hundredths of an inch, the unit of the page settings.
      try { grfx = e.PageSettings.PrinterSettings.CreateMeasurementGraphics (); }
      catch (System.NotImplementedException) { grfx = Graphics.FromImage (new Bitmap (1, 1)); grfx.PageUnit = GraphicsUnit.Inch; grfx.PageScale = 0.01f; }

      // Built once and reused, so a later page-settings query only repaginates instead of
      // rebuilding the layout.
      if (this.gDoc == null)
        this.gDoc = new GraphicDocument (rDoc, grfx, DrawingTools.TextFont);

      // The body area handed to pagination is the printable height minus the fixed header band, so
      // content never overlaps the header drawn on every page.
      // Mono leaves PrintableArea empty; there the page's bounds stand for it.
      float printable = e.PageSettings.PrintableArea.IsEmpty ? e.PageSettings.Bounds.Height : e.PageSettings.PrintableArea.Height;
      this.pageCount = this.gDoc.Paginate1 (grfx, printable - Utilities.HeaderSize);
    }
    protected override void OnBeginPrint (PrintEventArgs e)
    {
      base.OnBeginPrint (e);
      // Reset so a second print or preview run starts again from the first page.
      this.pageIndex = -1;
    }
    protected override void OnPrintPage (PrintPageEventArgs e)
    {
      // The header is drawn on every page, including when there is nothing to paginate.
      Utilities.PrintHeader (e, this.pageTitle);

      if (this.pageCount > 0)
      {
        // Index starts at -1 and is moved to 0 on the first page of each run.
        if (this.pageIndex < 0)
          this.pageIndex = 0;

        if (this.pageIndex < this.pageCount)
        {
          this.gDoc.LeftMargin  = e.MarginBounds.Left;
          this.gDoc.RightMargin = e.MarginBounds.Right;

          this.gDoc.Draw (e.Graphics, this.pageIndex, Utilities.HeaderSize);
          this.pageIndex++;
        }

        // Asks for another page only while pages remain; zero pages prints a header-only single
        // page.
        e.HasMorePages  = this.pageIndex < this.pageCount;
      }
      else
        e.HasMorePages  = false;
    }
  }
  //
  //    Stand-Alone Utility  Methods and Properties
  //
  internal sealed class Utilities
  {
    static Font   titleFont = new Font ("Microsoft Sans Serif", 12, FontStyle.Bold | FontStyle.Italic);
    static Font   stdFont   = new Font ("Microsoft Sans Serif",  8, FontStyle.Regular);

    const float   hdrPadding  = 10;
    const int     topDown     = 110;

    public const float HeaderSize = 110;

    public  static object Serialization { get; internal set; }

    public static float PrintHeader (PrintPageEventArgs e, string title)
    {
      /* First Header Row (only where the title is - between the company and cert logos) */

      int           delta = (e.MarginBounds.Top - e.PageBounds.Top) / 2;
      /* Row Rectangle */
      int           rT    = e.MarginBounds.Top - delta - 5;
      // The margin width is split into eighths: one for the left logo, four for the title, the
      // rest for the certification logos.
      int           dCSA  = e.MarginBounds.Width / 8;
      Rectangle     rLCo  = new Rectangle (e.MarginBounds.Left, rT, dCSA, delta);
      Rectangle     rTtl  = new Rectangle (rLCo.Right + 1, rT, dCSA * 4, delta);
      /*              */

      e.Graphics.DrawImage (Properties.Resources.New_logo_Aug_2007_cropped, rLCo);
      var           sz    = e.Graphics.MeasureString (title, titleFont);
      // Centres the title in its cell; with a 400-wide cell at X 100 and a 180-wide title, the
      // text starts at 210.
      float         tX    = rTtl.X + rTtl.Width / 2 - sz.Width / 2;
      float         tY    = rTtl.Y + rTtl.Height / 2 - sz.Height / 2;

      e.Graphics.DrawString (title, titleFont, Brushes.Black, tX, tY);

      /* Row Rectangle, width and height */
      float         delt  = delta * 0.75f;
      float         cY    = e.MarginBounds.Top - delt - 5;
      // Starts far enough left of the right margin for the three logos (1.5 + 1 + 1 widths of
      // delt) plus the 4-unit gaps.
      float         cX    = e.MarginBounds.Right - delt * 3.8f;

      /* cTM = cCSA * 1.5 */
      RectangleF    cTM   = new RectangleF (cX, cY, delt * 1.5f, delt);
      cX = cTM.Right + 4;

      RectangleF    cCSA  = new RectangleF (cX, cY, delt, delt);
      cX = cCSA.Right + 4;

      RectangleF    cISO  = new RectangleF (cX, cY, delt, delt);

      /* TmX CSA ISO */

      e.Graphics.DrawImage (Properties.Resources.New_logo_Aug_2007_cropped, cTM);
      e.Graphics.DrawImage (Properties.Resources.csa, cCSA);
      e.Graphics.DrawImage (Properties.Resources.iso_9001_2008_2, cISO);

      /***** HR Lines *****/
      PointF        pA    = new PointF (rLCo.Right, rLCo.Bottom);
      // The first divider runs from the left logo to just past the measured title text.
      PointF        pB    = new PointF (tX + sz.Width + hdrPadding, rLCo.Bottom);

      /* Logo to Title */
      e.Graphics.DrawLine (Pens.LightBlue, pA, pB);

      /* Title to TmX */
      pA = pB;
      pB.X = cTM.Left - hdrPadding;
      // The line steps up to the top of the certification logos, so the middle segment slopes from
      // the title row.
      pB.Y = cTM.Top - 5;
      e.Graphics.DrawLine (Pens.LightBlue, pA, pB);

      /* TmX to Right */
      pA = pB;
      pB.X = e.MarginBounds.Right;
      e.Graphics.DrawLine (Pens.LightBlue, pA, pB);

      // Returns the Y 5 below the lower of the left logo and the certification logos, where
      // content may start.
      return System.Math.Max (rLCo.Bottom, cTM.Bottom) + 5;
    }
  }
}
