/*
 * Draws a status panel with two analysis slots and a list of queued stream rows. _buildGraphic
 * measures the fonts, sets the control's height to fit three title rows plus procedureCount + 2
 * data rows, and renders a fixed background bitmap with title bands, cell borders and column
 * titles. It also stores the coordinates that Paint later reads. RefreshOutput turns runtime
 * results into time and mode strings, and Paint draws them over the background. The property
 * setters discard the background, so the layout is rebuilt on the next paint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
   /// <summary>
   /// Represents an analysis sequence graphic
   /// </summary>
   internal class DeviceAnalysisSequence : DeviceControl
   {
      /// <summary>
      /// Y positions of the two slot rows, each 2 px below the row top; set by _buildGraphic and
      /// offset by Paint's top.
      /// </summary>
      private float ySlot1;
      private float ySlot2;
      /// <summary>
      /// X of the parameters column centre, where the time text goes.
      /// </summary>
      private float xAnaTime;
      /// <summary>
      /// X of the results column centre, where the mode text goes.
      /// </summary>
      private float xMode;
      /// <summary>
      /// Left edge (+1 px) of the slot rows, where the stream names start.
      /// </summary>
      private float xOnAnalysis;
      /// <summary>
      /// One text origin per queue row (left +1, top +2), so its length equals procedureCount after
      /// a build.
      /// </summary>
      private PointF[] ptStreams;
      /// <summary>
      /// Clip box for _drawLeft: the bordered width plus 5 px, and the scaled data-row height.
      /// </summary>
      private float wdStreamTxt, htStreamTxt;
      //
      private struct sDat
      {
         /// <summary>
         /// Chooses the yellow purge brush over the red queued brush in Paint.
         /// </summary>
         public bool IsPurging;
         public string Text;
      }

      /// <summary>
      /// Written by RefreshOutput from the first runtime, e.g. "12 of 380".
      /// </summary>
      private string aTime1=null;
      private string aTime2=null;
      private string aMode1=null;
      private string aMode2=null;
      /// <summary>
      /// Drawn at the slot rows by _drawLeft, which draws nothing while they are null.
      /// </summary>
      private string aStrm1=null;
      private string aStrm2=null;
      /// <summary>
      /// When set, the slot's stream name uses the purge brush instead of the on-analysis one.
      /// </summary>
      private bool   aPrg1=false;
      private bool   aPrg2=false;
      /// <summary>
      /// The initial length of 10 is replaced by an array of procedureCount entries on every build.
      /// </summary>
      private sDat[] queue = new sDat[10];
      //
      private static SolidBrush bOnAnalysis = new SolidBrush(Color.LawnGreen);
      /// <summary>
      /// Static, so all instances share these brushes.
      /// </summary>
      private static SolidBrush bOnPurge = new SolidBrush(Color.Yellow);
      private static SolidBrush bInQueue = new SolidBrush(Color.Red);
      private static SolidBrush bMode = new SolidBrush(Color.Cyan);

      private BorderInformation border = new BorderInformation();
      /// <summary>
      /// Its measured height sets the height of the three title rows before scaling.
      /// </summary>
      private Font      titleFont = new Font("Microsoft Sans Serif",12f,FontStyle.Bold,GraphicsUnit.Point,((byte)(0)));
      private Color     titleColor = Color.WhiteSmoke;
      private Color     titleBackColor = Color.Gray;

      /// <summary>
      /// Number of queue rows below the two slot rows.
      /// </summary>
      private int procedureCount = 10;
      //
      [TypeConverter(typeof(ExpandableObjectConverter))]
      public BorderInformation Border
      {
         get
         {
            return this.border;
         }

         set
         {
            // A null border is ignored and the current one is kept.
            if (value != null)
            {
               this.border = value;
               this._resetGraphic();
            }
         }
      }

      /// <summary>
      /// Gets or sets the style used to draw the text
      /// </summary>
      public Font TitleFont
      {
         get
         {
            return this.titleFont;
         }

         set
         {
            this.titleFont = value;
            this._resetGraphic();
         }
      }

      /// <summary>
      /// Gets or sets the color used to draw the text
      /// </summary>
      public Color TitleColor
      {
         get
         {
            return this.titleColor;
         }

         set
         {
            this.titleColor = value;
            this._resetGraphic();
         }
      }

      /// <summary>
      /// Gets or sets the color used to draw the text background
      /// </summary>
      public Color TitleBackColor
      {
         get
         {
            return titleBackColor;
         }

         set
         {
            titleBackColor = value;
            this._resetGraphic();
         }
      }

      /// <summary>
      /// Must be zero or more, because _buildGraphic allocates arrays of this length; a negative
      /// value throws when the graphic is built.
      /// </summary>
      public int ProcedureCount
      {
         get
         {
            return procedureCount;
         }
         set
         {
            procedureCount = value;
            this._resetGraphic();
         }
      }
      
      /// <summary>
      /// Called during initialization
      /// </summary>
      /// <returns>True to call for updates</returns>
      public override bool Initialize(IDeviceObject iObj)
      {
         // Builds the layout here so the slot and queue coordinates exist before the first Paint.
         this._buildGraphic();
         //
         return(true);
         //
      }

      /// <summary>
      /// Refresh protocol
      /// </summary>
      public override void RefreshOutput(ICoreResults info)
      {
         //
         ICoreResultsE c = info as ICoreResultsE;
         //
         if (c != null)
         {
	         //
            aTime1 = string.Format("{0} of {1}",c.AnalysisRuntime1.Elapsed.Text,c.AnalysisRuntime1.Cycle.Text);
            // The second slot shows only the elapsed text, without the "of" cycle part.
            aTime2 = c.AnalysisRuntime2   .Elapsed.Text;
            //
            string s1 = c.AnalysisStateDesc(c.AnalysisRuntime1);
            string s2 = c.AnalysisStateDesc(c.AnalysisRuntime2);
            //
            if (c.HaltCommanded && !c.Halted)
            {
               // A halt that has been commanded but not yet reached tags both modes; once Halted
               // is true the plain descriptions return.
               aMode1 = string.Format("{0} (Halt Pending)",s1);
               aMode2 = string.Format("{0} (Halt Pending)",s2);
            }
            else
            {
               aMode1 = s1;
               aMode2 = s2;
            }
         }
      }

      /// <summary>
      /// Called to paint the data
      /// </summary>
      public override void Paint(Graphics gr,int left,int top)
      {
         ////  "000 of 380" time string
         if (this.BackgroundImage == null) _buildGraphic();
         //
         if (this.BackgroundImage != null)
         {
            // Adding left/top to every stored coordinate lets the same layout be drawn at an
            // offset; OnPaint passes 0,0.
            float l = left;
            float t = top;
            //
            //  "000 of 380"
            EDrawing.DrawText(gr, aTime1, this.Font, bOnAnalysis, xAnaTime, this.ySlot1, l, t);
            //
            //  "Analysis" / "Regeneration"
            EDrawing.DrawText(gr,aMode1,this.Font,bMode,xMode,this.ySlot1,l,t);

            //
            //  "Stream #2
            EDrawing.DrawText(gr, aTime2, this.Font,bOnAnalysis, xAnaTime, this.ySlot2, l, t);
            // When Width is 20 or less no image is created, so every Paint retries the build and
            // draws nothing.
            EDrawing.DrawText(gr, aMode2, this.Font, bMode, xMode, this.ySlot2, l, t);
            //
            _drawLeft(gr, aStrm1, this.Font,aPrg1?bOnPurge:bOnAnalysis, xOnAnalysis, this.ySlot1, l, t);
            // In the queue loop below, entry 0 is skipped and entry i uses ptStreams[i-1]; both
            // arrays have procedureCount entries, so the index stays in range.
            _drawLeft(gr, aStrm2, this.Font,aPrg2?bOnPurge:bOnAnalysis, xOnAnalysis, this.ySlot2, l, t);
            //
            for (int i = 1; i < queue.Length; i++)
               if (queue[i].Text != null)
                  _drawLeft(gr, queue[i].Text, this.Font, queue[i].IsPurging ? bOnPurge : bInQueue, ptStreams[i-1], l, t);
         }
      }

      /// <summary>
      /// Resets the graphic if appropriate
      /// </summary>
      protected override void _resetGraphic()
      {
         //
         if (this.BackgroundImage != null) this.BackgroundImage.Dispose();
         // Clearing the reference is what makes the next Paint call _buildGraphic.
         this.BackgroundImage = null;
      }

      /// <summary>
      /// Creates the background graphic
      /// </summary>
      protected override void _buildGraphic()
      {
         //
         this._resetGraphic();
         //
         queue = new sDat[procedureCount];
         //
         if (this.Width > 20)
         {
            // Two slot rows plus the queue rows; the three title rows are added next. With
            // procedureCount 10 this gives 12 and 15.
            int numRows    = procedureCount + 1 + 1;
            int numAllRows = numRows        + 3;
            //
            float hT1,hTx;

            // A throwaway Graphics is used only to measure the fonts. Example with title height
            // 20, text height 15, 10 queue rows and border width 2: 60 + 180 = 240, plus 4 = 244,
            // times 1.25 gives a height of 305.
            using (Graphics chkCoord = this.CreateGraphics())
            {
               //  Measure title font for layout
               hT1 = chkCoord.MeasureString("Mg",this.titleFont).Height;
               hTx = chkCoord.MeasureString("Mg",this.Font     ).Height;
               //
               float f = hT1*3 + hTx*numRows;  // data rows + 3 titles
               f += this.border.Width * 2;     // 2 borders
               f *= 1.25f;                     // give more room
               //
               this.Size = new Size(this.Width,(int)f);
               //
               chkCoord.Dispose();
            }
            //  Create new image with appropriate size
            Bitmap graphic = new Bitmap(this.Width, this.Height);
            //  Draw the border
            Rectangle rectangle = BorderInformation.DrawBorder(graphic,this.border);
            //
            //  Draw the colored background
            using (Graphics gr = Graphics.FromImage(graphic))
            {
               // rTw scales the measured heights so the rows exactly fill the inner rectangle,
               // absorbing the 1.25 margin. E.g. 297 / 240 = 1.2375 stretches a 20 px title row to
               // 24.75.
               float rTw;
               //
               wdStreamTxt = rectangle.Width+5;
               //
               gr.FillRectangle(new SolidBrush(this.BackColor), rectangle);
               //
               //  Obtain row sizes based on graphic height
               rTw = rectangle.Height/(hT1*3 + hTx*numRows);
               //
               hT1*=rTw;
               hTx*=rTw;
               //
               htStreamTxt = hTx;
               //
               //  Setup cells
               RectangleF[] cells = new RectangleF[numAllRows];
               //
               //  Title headers for procedures
               //  0,2,4 are title rows
               //  1,3 are procedure rows
               //
               float y = rectangle.Top;
               //
               cells[0] = new RectangleF( rectangle.Left, y, rectangle.Width, hT1);
               //
               y+=hT1;
               //
               cells[1] = new RectangleF(rectangle.Left, y, rectangle.Width, hTx);
               //
               y+=hTx;
               //
               cells[2] = new RectangleF(rectangle.Left, y, rectangle.Width, hT1);
               //
               y+=hT1;
               //
               cells[3] = new RectangleF(rectangle.Left, y, rectangle.Width, hTx);
               //
               y+=hTx;
               //
               cells[4] = new RectangleF(rectangle.Left, y, rectangle.Width, hT1);
               //
               y+=hT1;
               //
               for (int r = 0; r < procedureCount; r++)
               {
                  // Queue rows start at index 5, after the five fixed title and slot rows.
                  cells[r+5] = new RectangleF(rectangle.Left,y,rectangle.Width,hTx);
                  //
                  y += hTx;
               }
               //
               //  Backgrounds for title rows.
               //
               SolidBrush backBrush = new SolidBrush(this.titleBackColor);
               //
               gr.FillRectangle(backBrush,cells[0]);
               // Only rows 0, 2 and 4 get the title background; slot and queue rows keep
               // BackColor.
               gr.FillRectangle(backBrush,cells[2]);
               gr.FillRectangle(backBrush,cells[4]);
               //
               backBrush.Dispose();
               //
               //  Cell borders
               for (int i = 0; i < cells.Length; i++)
                  _drawThinBorder(gr, border, cells[i]);
               //
               //
               //
               PointF ptRCenter = EDrawing.GetCentre(cells[2]);
               PointF ptWCenter = EDrawing.GetCentre(cells[4]);
               //
               //  Titles and data
               SolidBrush txtBrush = new SolidBrush(this.titleColor);
               //
               float txtWd    = cells[0].Width/4;
               // The width is split into quarters. For a 400 px cell, txtWd is 100 and txtSpc is
               // 50, so parameters sits at 250, results at 350 and the slot title at 100.
               float txtSpc   = txtWd/2;
               //
               float centerEvents     = cells[0].Left + cells[0].Width/2;
               float centerParameters = cells[0].Left + txtWd*2 + txtSpc;
               float centerResults    = cells[0].Left + txtWd*3 + txtSpc;
               float centerLower      = cells[0].Left + txtWd;
               //
               //  Column titles
               EDrawing.DrawText(gr, Language.Name(465),titleFont,txtBrush, centerParameters, cells[0].Top+2);
               EDrawing.DrawText(gr, Language.Name(466),titleFont,txtBrush, centerResults   , cells[0].Top+2);
               //
               string sTitle1 = string.Format("{0} #1",Language.Name(534));
               // The slot title is a localized name followed by "#1"; the second title block
               // repeats this with "#2".
               EDrawing.DrawText(gr, sTitle1,titleFont,txtBrush, centerLower, cells[0].Top+2);
               //
               EDrawing.DrawText(gr, Language.Name(465),titleFont,txtBrush, centerParameters, cells[2].Top+2);
               EDrawing.DrawText(gr, Language.Name(466),titleFont,txtBrush, centerResults   , cells[2].Top+2);
               //
               string sTitle2 = string.Format("{0} #2",Language.Name(534));
               EDrawing.DrawText(gr, sTitle2,titleFont,txtBrush, centerLower, cells[2].Top+2);
               //
               txtBrush.Dispose();
               //
               ySlot1 = cells[1].Y + 2;
               ySlot2 = cells[3].Y + 2;
               //
               xOnAnalysis = cells[1].Left + 1;
               //
               xAnaTime = centerParameters;
               // Times and modes are placed on the same x positions as their column titles.
               xMode    = centerResults;
               //
               //  stats
               ptStreams = new PointF[procedureCount];
               // Each queue row's text origin is offset by 1 px from the left edge and 2 px from
               // the top of its cell.
               for (int i2 = 0; i2 < ptStreams.Length; i2++)
                  ptStreams[i2] = new PointF(cells[i2+5].Left+1,cells[i2+5].Top+2);
               //
               //  Design-time, show in graphic
               //
               if (this.DesignMode)
               {
                  // Sample text at design time only, so the designer shows where values will
                  // appear.
                  EDrawing.DrawText(gr, "000 of 380", this.Font, bOnAnalysis, xAnaTime, this.ySlot1);
                  EDrawing.DrawText(gr, "Analysis"  , this.Font, bMode      , xMode   , this.ySlot1);
                  //
                  _drawLeft(gr,"#1) Stream 1",this.Font,bOnAnalysis, xOnAnalysis, this.ySlot1, 0, 0);
                  //
                  EDrawing.DrawText(gr, "000 of 380", this.Font, bOnAnalysis, xAnaTime, this.ySlot2);
                  EDrawing.DrawText(gr, "Analysis"  , this.Font, bMode      , xMode   , this.ySlot2);
                  //
                  _drawLeft(gr,"#3) Stream 2",this.Font,bOnAnalysis, xOnAnalysis, this.ySlot2, 0, 0);
                  //
                  if (procedureCount > 0) _drawLeft(gr,"Stream #2",this.Font, bOnPurge         , ptStreams[0], 0, 0);
                  if (procedureCount > 1) _drawLeft(gr,"Stream #3",this.Font, bInQueue         , ptStreams[1], 0, 0);
               }
               //
               gr.Dispose();
            }
            //
            //
            //  Assign image
            this.BackgroundImage = graphic;
            //
            this.Invalidate();
         }
      }

      /// <summary>
      /// OnPaint override so we don't have to use any extras
      /// </summary>
      protected override void OnPaint(PaintEventArgs e)
      {
         // Draws at the control's own origin, so no offset is applied.
         this.Paint(e.Graphics,0,0);
      }

      /// <summary>
      /// Places text at pt plus the x,y offset, clipped to wdStreamTxt by htStreamTxt with no
      /// wrapping. Null text draws nothing.
      /// </summary>
      private void _drawLeft(Graphics gr,string text,Font font,SolidBrush br,PointF pt,float x,float y)
      {
         if (text!=null)
         {
            RectangleF  area = new RectangleF(x+pt.X,y+pt.Y,this.wdStreamTxt,this.htStreamTxt);
            //
            gr.DrawString(text,font,br,area,this.pFmt);
         }
      }
      /// <summary>
      /// Same as the point overload, but takes the position as separate coordinates.
      /// </summary>
      private void _drawLeft(Graphics gr,string text,Font font,SolidBrush br, float cX, float cY, float x,float y)
      {
         if (text!=null)
         {
            RectangleF  area = new RectangleF(x+cX,y+cY,this.wdStreamTxt,this.htStreamTxt);
            //
            gr.DrawString(text,font,br,area,this.pFmt);
         }
      }

      /// <summary>
      /// Draws the cell outline in the inside colour, then redraws the bottom and right edges two
      /// pixels thick in the outside colour.
      /// </summary>
      private static void _drawThinBorder(Graphics gr,BorderInformation border,RectangleF rect)
      {
         gr.DrawRectangle(new Pen(border.ColorInside ), rect.X+0f, rect.Y+0, rect.Width-0, rect.Height-0);
         //
         Pen pOut = new Pen(border.ColorOutside);
         gr.DrawLine(pOut, rect.Left , rect.Bottom, rect.Right, rect.Bottom);
         gr.DrawLine(pOut, rect.Left+1, rect.Bottom - 1, rect.Right, rect.Bottom-1);
         gr.DrawLine(pOut, rect.Right, rect.Top, rect.Right, rect.Bottom);
         gr.DrawLine(pOut, rect.Right - 1, rect.Top+ 1, rect.Right - 1, rect.Bottom);
      }

      //  StringFormat for unwrapped text
      private StringFormat pFmt = new StringFormat(StringFormatFlags.NoWrap);
   }
}
