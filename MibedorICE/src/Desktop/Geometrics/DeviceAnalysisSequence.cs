/*
 * Draws a panel showing two analysis slots and a list of procedure rows for an analyzer device.
 * _buildGraphic sizes the control, lays out title rows, slot rows and procedure rows, paints them
 * into a cached background bitmap, and records the text positions in fields. RefreshOutput stores
 * the latest elapsed-time and mode strings. Paint then writes all text strings over the background
 * at those stored positions. Property setters discard the bitmap through _resetGraphic, so the
 * next Paint rebuilds it.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Desktop.Geometrics {
  //.....................................................
  //.................................. DeviceAnalysisSequence
  //.....................................................
  class DeviceAnalysisSequence : DeviceControl {
    
    //============= text strings
    private string aTime1 = null;
    private string aTime2 = null;
    private string aMode1 = null;
    private string aMode2 = null;
    private string aStrm1 = null;
    private string aStrm2 = null;
    private bool aPrg1 = false;
    private bool aPrg2 = false;
    private struct sDat {
      public bool IsPurging;
      public string Text;
    }
    /// <summary>
    /// One entry per procedure row. _buildGraphic reallocates it with procedureCount entries, so
    /// any entries already set are lost on each rebuild.
    /// </summary>
    private sDat[] queue = new sDat[10];

    //============= geometric factors
    private BorderInformation border = new BorderInformation();
    private Font titleFont = new Font("Microsoft Sans Serif", 12.0f, FontStyle.Bold, 
      GraphicsUnit.Point, ((byte)(0)));
    private Color titleColor = Color.WhiteSmoke;
    private Color titleBackColor = Color.Gray;
    /// <summary>
    /// Number of procedure rows below the two slots. It decides both the queue length and the
    /// control's height.
    /// </summary>
    private int procedureCount = 10;

    //============= eData positions
    private float ySlot1, ySlot2;
    private float xAnaTime, xMode, xOnAnalysis;
    private PointF[] ptStreams;
    private float wdStreamTxt, htStreamTxt;
    private StringFormat pFmt = new StringFormat(StringFormatFlags.NoWrap);

    //============= text brushes
    private static SolidBrush bOnAnalysis = new SolidBrush(Color.LawnGreen);
    private static SolidBrush bOnPurge = new SolidBrush(Color.Yellow);
    private static SolidBrush bInQueue = new SolidBrush(Color.Red);
    private static SolidBrush bMode = new SolidBrush(Color.Cyan);

    //============= public interface
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public BorderInformation Border {
      get { return border; }
      // A null border is ignored, which keeps border non-null for the layout code.
      set { if(value != null) { border = value; _resetGraphic(); } }
    }
    public Font TitleFont {
      get { return titleFont; }
      set { titleFont = value; _resetGraphic(); }
    }
    public Color TitleColor {
      get { return titleColor; }
      set { titleColor = value; _resetGraphic(); }
    }
    public Color TitleBackColor {
      get { return titleBackColor; }
      set { titleBackColor = value; _resetGraphic(); }
    }
    public int ProcedureCount {
      get { return procedureCount; }
      set { procedureCount = value; _resetGraphic(); }
    }

    //============= public methods
    public override bool Initialize(IDeviceObject iObj) {
      //============= EACH time a new device is selected
      //============= return true if a reset is needed.
      _buildGraphic();
      // Always asks for a reset, because the layout is rebuilt for every newly selected device.
      return true;
    }
    public override void RefreshOutput(ICoreResults info) {
      //============= called by DeviceMonitor or ControlPanel
      //============= when data is read from analyzer.
      ICoreResultsE iResE = info as ICoreResultsE; if(iResE != null) {
        // Slot 1 shows elapsed time over total ticks, such as "120 of 380", while slot 2 shows
        // only the elapsed text.
        aTime1 = string.Format("{0} of {1}",
          iResE.AnalysisRuntime1.Elapsed.Text,
          iResE.AnalysisRuntime1.TotalTicks.Text
        );
        aTime2 = iResE.AnalysisRuntime2.Elapsed.Text;
        string mode1 = iResE.AnalysisStateDesc(iResE.AnalysisRuntime1);
        string mode2 = iResE.AnalysisStateDesc(iResE.AnalysisRuntime2);
        // A halt that has been commanded but not yet reached is flagged on both slots' mode text.
        if(iResE.HaltCommanded && !iResE.Halted) {
          aMode1 = string.Format("{0} (Halt Pending)", mode1);
          aMode2 = string.Format("{0} (Halt Pending)", mode2);
        }
        else {
          aMode1 = mode1;
          aMode2 = mode2;
        }
      }
    }
    public override void Paint(Graphics gr, int left, int top) {
      // A null background means the layout is stale, so it is rebuilt lazily here. If Width is 20
      // or less, no bitmap is made, and this rebuild repeats on every paint.
      if(this.BackgroundImage == null) _buildGraphic();
      if(this.BackgroundImage != null) {
        // left/top shift every stored position, so the same layout can be drawn onto another
        // surface at an offset; OnPaint passes 0,0.
        float left0 = left;
        float top0 = top;
        EDrawing.DrawText(gr, aTime1, this.Font, bOnAnalysis, xAnaTime, ySlot1, left0, top0);
        EDrawing.DrawText(gr, aMode1, this.Font, bMode, xMode, ySlot1, left0, top0);
        EDrawing.DrawText(gr, aTime2, this.Font, bOnAnalysis, xAnaTime, ySlot2, left0, top0);
        EDrawing.DrawText(gr, aMode2, this.Font, bMode, xMode, ySlot2, left0, top0);
        _drawLeft(gr, aStrm1, Font, (aPrg1) ? bOnPurge : bOnAnalysis, xOnAnalysis, ySlot1, left0, top0);
        _drawLeft(gr, aStrm2, Font, (aPrg2) ? bOnPurge : bOnAnalysis, xOnAnalysis, ySlot2, left0, top0);
        // Starts at 1: queue entry i is drawn in procedure row i-1 (ptStreams[i-1]), so entry 0 is
        // never drawn and the last row stays empty.
        for(int i = 1; i < queue.Length; i++) {
          if(queue[i].Text != null) _drawLeft(gr, queue[i].Text, Font,
            (queue[i].IsPurging) ? bOnPurge : bInQueue, ptStreams[i - 1], left0, top0);
        }
      }
    }

    //============= control members
    protected override void _resetGraphic() {
      //============= dispose of ALL managed items here !!!
      if(this.BackgroundImage != null) this.BackgroundImage.Dispose();
      this.BackgroundImage = null;
    }
    protected override void _buildGraphic() {
      //============= your Control "skin" drawing goes here.
      _resetGraphic();
      queue = new sDat[procedureCount];
      if(Width > 20) {
        // Body rows are the procedure rows plus the two slot rows; adding the three title rows
        // gives the total cell count.
        int rows1 = procedureCount + 1 + 1;
        int rows = rows1 + 3;
        // compute BoarderInformation
        float sHt1, sHt;
        using(Graphics gr = this.CreateGraphics()) {
          sHt1 = gr.MeasureString("Mg", titleFont).Height;
          sHt = gr.MeasureString("Mg", Font).Height;
          // Example: 10 procedures, a title height of 20, a text height of 13 and a border width
          // of 2 give 60 + 12*13 = 216, plus 4 = 220, times 1.25 = 275 pixels high.
          float reqHt = sHt1*3.0f + sHt*rows1;
          reqHt += (float)(border.Width * 2);
          reqHt *= 1.25f;
          this.Size = new Size(this.Width, (int)reqHt);
          gr.Dispose();
        }
        Bitmap bTmp = new Bitmap(this.Width, this.Height);
        RectangleF rect = BorderInformation.DrawBorder(bTmp, border);
        // The stream text box is 5 wider than the inner area; with NoWrap, long names stay on one
        // line and are clipped at the box edge.
        wdStreamTxt = rect.Width + 5;
        using(Graphics gr = Graphics.FromImage(bTmp)) {
          gr.FillRectangle(new SolidBrush(this.BackColor), rect);
          // Rescales both row heights so that the three title rows and all body rows exactly fill
          // the inner rectangle left after drawing the border.
          float ratio = rect.Height / (sHt1 * 3.0f + sHt * rows1);
          sHt1 *= ratio;
          sHt *= ratio;
          htStreamTxt = sHt;
          // Cell order from the top: title, slot 1, title, slot 2, title, then one cell per
          // procedure.
          RectangleF[] cells = new RectangleF[rows];
          float top = rect.Top;
          cells[0] = new RectangleF(rect.Left, top, rect.Width, sHt1);
          top += sHt1;
          cells[1] = new RectangleF(rect.Left, top, rect.Width, sHt);
          top += sHt;
          cells[2] = new RectangleF(rect.Left, top, rect.Width, sHt1);
          top += sHt1;
          cells[3] = new RectangleF(rect.Left, top, rect.Width, sHt);
          top += sHt;
          cells[4] = new RectangleF(rect.Left, top, rect.Width, sHt1);
          top += sHt1;
          for(int i = 0; i < procedureCount; i++) {
            cells[i+5] = new RectangleF(rect.Left, top, rect.Width, sHt);
            top += sHt;
          }
          //============= draw title rectangles
          SolidBrush bTmp2 = new SolidBrush(titleBackColor);
          gr.FillRectangle(bTmp2, cells[0]);
          gr.FillRectangle(bTmp2, cells[2]);
          gr.FillRectangle(bTmp2, cells[4]);
          bTmp2.Dispose();
          for(int i = 0; i < cells.Length; i++) _drawThinBorder(gr, border, cells[i]);
          PointF pt1 = EDrawing.GetCentre(cells[2]);
          PointF pt2 = EDrawing.GetCentre(cells[4]);
          //============= draw column titles
          bTmp2 = new SolidBrush(titleColor);
          // Splits the width into quarters. Time titles sit at 2.5 quarters, mode titles at 3.5
          // quarters and the slot label at 1 quarter from the left.
          float wd = cells[0].Width/4, wd2 = wd/2;
          float xStart = cells[0].Left + cells[0].Width / 2;
          float xTime = cells[0].Left + wd*2 + wd2;
          float xMode = cells[0].Left + wd*3 + wd2;
          float xTxt = cells[0].Left + wd;
          // Title strings come from Language.Name by numeric ID, so they follow the current
          // language. The third title cell (cells[4]) gets no text.
          EDrawing.DrawText(gr, Language.Name(465, this), titleFont, bTmp2, xTime, cells[0].Top+2.0f);
          EDrawing.DrawText(gr, Language.Name(466, this), titleFont, bTmp2, xMode, cells[0].Top + 2.0f);
          string sTmp = string.Format("{0} #1", Language.Name(534, this));
          EDrawing.DrawText(gr, sTmp, titleFont, bTmp2, xTxt, cells[0].Top + 2.0f);

          EDrawing.DrawText(gr, Language.Name(465, this), titleFont, bTmp2, xTime, cells[2].Top + 2.0f);
          EDrawing.DrawText(gr, Language.Name(466, this), titleFont, bTmp2, xMode, cells[2].Top + 2.0f);
          sTmp = string.Format("{0} #2", Language.Name(534, this));
          EDrawing.DrawText(gr, sTmp, titleFont, bTmp2, xTxt, cells[2].Top + 2.0f);
          bTmp2.Dispose();
          //============= textual content
          ySlot1 = cells[1].Y + 2;
          ySlot2 = cells[3].Y + 2;
          xOnAnalysis = cells[1].Left+1;
          xAnaTime = xTime;
          this.xMode = xMode;
          // One text origin per procedure row, matching the cells from index 5 onward.
          ptStreams = new PointF[procedureCount];
          for(int i = 0; i < ptStreams.Length; i++) {
            ptStreams[i] = new PointF(
              cells[i + 5].Left + 1, cells[i + 5].Top + 2
            );
          }
          // In the designer, sample text is baked into the bitmap so the layout can be previewed;
          // the procedure samples are guarded because procedureCount may be 0 or 1.
          if(this.DesignMode) {
            EDrawing.DrawText(gr, "000 of 380", Font, bOnAnalysis, xAnaTime, ySlot1);
            EDrawing.DrawText(gr, "Analysis", Font, bMode, xMode, ySlot1);
            _drawLeft(gr, "#1) Stream 1", Font, bOnAnalysis, xOnAnalysis, ySlot1, 0, 0);
            EDrawing.DrawText(gr, "000 of 380", Font, bOnAnalysis, xAnaTime, ySlot2);
            EDrawing.DrawText(gr, "Analysis", Font, bMode, xMode, ySlot2);
            _drawLeft(gr, "#3) Stream 2", Font, bOnAnalysis, xOnAnalysis, ySlot2, 0, 0);
            if(procedureCount > 0) _drawLeft(gr, "Stream #2", Font, bOnPurge, ptStreams[0], 0, 0);
            if(procedureCount > 1) _drawLeft(gr, "Stream #3", Font, bInQueue, ptStreams[1], 0, 0);
          }
          gr.Dispose();
         }
        // The finished bitmap becomes the cached skin, and Invalidate triggers a repaint so Paint
        // can lay the dynamic text over it.
        this.BackgroundImage = bTmp;
        this.Invalidate();
      }
    }

    //============= intercept events
    protected override void OnPaint(PaintEventArgs e) {
      Paint(e.Graphics, 0, 0);
    }

    //============= private members
    private void _drawLeft(Graphics gr, string text, Font font, SolidBrush br, PointF pt, float x, float y) {
      // A null string draws nothing, so slots and rows that have not been filled are simply left
      // blank.
      if(text != null) {
        // Every string gets the same box: the stream text width and the scaled row height, placed
        // at the origin plus the paint offset.
        RectangleF rText = new RectangleF(x + pt.X, y + pt.Y, wdStreamTxt, htStreamTxt);
        gr.DrawString(text, font, br, rText, pFmt);
      }
    }
    private void _drawLeft(Graphics gr, string text, Font font, SolidBrush br, float cX, float cY, float x, float y) {
      if(text != null) {
        RectangleF rText = new RectangleF(x + cX, y + cY, wdStreamTxt, htStreamTxt);
        gr.DrawString(text, font, br, rText, pFmt);
      }
    }
    private static void _drawThinBorder(Graphics gr, BorderInformation border, RectangleF rect) {
      // Draws the inside-colour outline first, then two-pixel lines in the outside colour along
      // the bottom and right edges.
      gr.DrawRectangle(new Pen(border.ColorInside), rect.X + 0f, rect.Y + 0f, rect.Width - 0f, rect.Height - 0f);
      Pen pOut = new Pen(border.ColorOutside);
      gr.DrawLine(pOut, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
      gr.DrawLine(pOut, rect.Left + 1, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
      gr.DrawLine(pOut, rect.Right, rect.Top, rect.Right, rect.Bottom);
      gr.DrawLine(pOut, rect.Right - 1, rect.Top + 1, rect.Right - 1, rect.Bottom);
    }
  } //================== end DeviceAnalysisSequence class
} //======================= end namespace
