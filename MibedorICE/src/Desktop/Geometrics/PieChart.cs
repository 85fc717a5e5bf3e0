/*
 * Draws a pie chart in which each item's slice is its Amount divided by TotalSize, not by the sum
 * of the items, so part of the circle can stay empty. Slices start at InitialAngle and run
 * clockwise, and each is labelled with its name and percentage along its middle angle. An optional
 * footer shows the consumed share, which is the sum of all amounts, and the remaining share of
 * TotalSize. Each property setter and each resize repaints the control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Mibedor.ICE.Desktop.Geometrics
{
  public class PieChart : Control
  {
    
    public PieChart()
    {
      InitializeComponent();
      DoubleBuffered = true;
      if (DesignMode) _initForTest();
    }
    #region Test Construio
    void _initForTest()
    {
      items.Clear();
      items.Add(new Item("Daily Components", 11.25));
      items.Add(new Item("Oven Temp.", 15.8));
      items.Add(new Item("Stream #1 Averages", 20.75));
    }
    #endregion
    #region Container
    private System.ComponentModel.IContainer components = null;
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) components.Dispose();
      base.Dispose(disposing);
    }
    #region InitializeComponent
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // PieChart
      // 
      this.Name = "PieChart";
      this.Size = new System.Drawing.Size(272, 297);
      this.ResumeLayout(false);

    }
    #endregion
    #region Properties
    #region InitialAngle
    public float InitialAngle
    {
      get { return startAngle; }
      set { startAngle = value; Invalidate(); }
    }
    #endregion
    #region Total
    public double TotalSize
    {
      get { return totalSize; }
      set { totalSize = value; Invalidate(); }
    }
    #endregion
    #region ShowStatistics
    bool showStats = true;
    public bool ShowStatistics
    {
      get { return showStats; }
      set { showStats = value; Invalidate(); }
    }
    #endregion
    #region LineColor
    Color lineColor = Color.Silver;
    public Color LineColor
    {
      get { return lineColor; }
      set { lineColor = value; Invalidate(); }
    }
    #endregion
    #region Items
    /// <summary>
    /// The getter returns the live list, so adding or removing items does not repaint by itself,
    /// while assigning a new list does; Hidden keeps the designer from serializing the list.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<Item> Items
    {
      get { return items; }
      set { items = value; Invalidate(); }
    }
    #endregion
    #endregion
    #region Resize
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      Invalidate();
    }
    #endregion
    #region Paint
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      if (Height <= 50 || Width <= 50) return; // size too small, don't bother
      if (totalSize <= 0) return;             // don't bother
      if (items.Count == 0) return;           // don't bother

      // Height reserved for the two statistics rows: twice the height of one measured line plus 4
      // pixels.
      float lenStats = showStats ? e.Graphics.MeasureString("M", Font).Height * 2 + 4 : 0;
      // The diameter leaves a 6-pixel margin on each side of the shorter dimension; 272 by 297
      // gives diameter 260 and radius 130.
      float r = (float)(Math.Min(Width, Height) - 12);
      float rr = (float)r / 2;
      PointF center = new PointF(Width / 2, Height / 2);
      System.Drawing.RectangleF rect = new RectangleF(center.X - rr, center.Y - rr, r, r);

      Pen p = new Pen(lineColor,1.75F);
      SolidBrush b = new SolidBrush(ForeColor);
      float txtBuffer = 10;
      float rotRadius = (rr - txtBuffer);
      float rotOffset = this.startAngle ;
      double bar = 0;
      e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
      for (int i = 0; i < items.Count; i++)
      {
        // Example with TotalSize 100 and an item of 11.25: share 0.1125, a 40.5 degree slice
        // starting at 270, label rotated to 290.25.
        double amt = items[i].Amount / totalSize;
        float rotSweep = ((float)amt) * 360F;
        // A zero or negative share draws nothing, but its amount still counts toward the consumed
        // total and its sweep still shifts the next slice's start.
        if (amt > 0)
        {
          e.Graphics.DrawPie(p, rect, rotOffset, rotSweep);
          string txt = items[i].Name ;
          string pc = string.Format("{0:F1}%", amt * 100);
          SizeF szText = e.Graphics.MeasureString(txt, Font);
          float txtOffset = rotRadius - szText.Width;
          // The origin moves to the centre and turns to the slice's middle angle, so the name ends
          // at rotRadius just above the radius line. The percentage goes just below, starting at
          // the same x because the two half-width terms cancel; ResetTransform restores
          // coordinates for the next slice.
          e.Graphics.TranslateTransform(center.X, center.Y);
          e.Graphics.RotateTransform(rotOffset + rotSweep/2);
          e.Graphics.DrawString(txt, Font, b, txtOffset, -szText.Height);
          szText = e.Graphics.MeasureString(pc, Font);
          e.Graphics.DrawString(pc, Font, b, txtOffset + szText.Width / 2 - szText.Width / 2, 0);

          e.Graphics.ResetTransform();
        }
        bar += items[i].Amount;
        rotOffset += rotSweep;
      }

      // The outline is drawn again, thicker, over the slice edges.
      p.Width = 3.5F;
      e.Graphics.DrawEllipse(p, rect);

      if (showStats)
      {
        string line;
        // The footer starts lenStats above the circle's bottom; halving lenStats then gives the
        // step from each caption to its value row.
        float lineY = rect.Bottom - lenStats;
        lenStats /= 2;
        float lineX = rect.Left - 2;
        line = "Consumed";
        SizeF szText = e.Graphics.MeasureString(line, Font);
        e.Graphics.DrawString(line, Font, b, lineX, lineY);
        // rotRadius is reused as the caption's x centre, so each percentage is centred under its
        // caption. With amounts 11.25, 15.8 and 20.75 of 100, this shows 47.8% consumed and 52.2%
        // remaining.
        rotRadius = lineX + szText.Width / 2;
        line = string.Format("{0:F1}%", bar / totalSize * 100);
        szText = e.Graphics.MeasureString(line, Font);
        e.Graphics.DrawString(line, Font, b, rotRadius - szText.Width / 2, lineY + lenStats);

        lineX = rect.Right + 2;
        line = "Remaining";
        szText = e.Graphics.MeasureString(line, Font);
        e.Graphics.DrawString(line, Font, b, lineX - szText.Width, lineY);
        rotRadius = lineX - szText.Width / 2;
        line = string.Format("{0:F1}%", (totalSize - bar) / totalSize * 100);
        szText = e.Graphics.MeasureString(line, Font);
        e.Graphics.DrawString(line, Font, b, rotRadius - szText.Width / 2, lineY + lenStats);
      }
      p.Dispose();
      b.Dispose();
    }
    #endregion
    #region Item Class
    /// <summary>
    /// Amount uses the same units as TotalSize, since each slice is Amount divided by TotalSize.
    /// </summary>
    public class Item
    {
      public string Name;
      public double Amount;
      public Item(string name, double amount) { Name = name; Amount = amount; }
    }
    #endregion

    #region Data
    /// <summary>
    /// 270 degrees points straight up, because GDI+ angles run clockwise from the positive x axis.
    /// </summary>
    private float startAngle = 270F;
    private System.Collections.Generic.List<Item> items = new System.Collections.Generic.List<Item>();
    private double totalSize = 100;
    #endregion
  }
}
