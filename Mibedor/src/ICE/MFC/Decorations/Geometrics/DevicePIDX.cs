/*
 * Combines two analog bar displays, one for a process value and one for an output value, into one
 * control with two lamps that flag when the process value drifts above or below the process bar's
 * caret value. Initialize binds each bar to a device and calls _buildGraphic, which lays out the
 * bars and lamps, draws the title and the bars' backgrounds onto a shared layer, and derives the
 * over and under thresholds. UpdateLive only pushes new values into the bars. Paint then picks the
 * lamp bitmaps from those thresholds and has each bar paint itself at its offset.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Properties;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
  internal class DevicePIDX : DeviceControl
  {

    #region ATTRIBUTES

    /// <summary>
    /// Shared by every instance and filled once by _buildLeds: index 0 is the unlit lamp, 1 is
    /// shown above the over mark, 2 below the under mark.
    /// </summary>
    private static Bitmap[] leds;

    private DeviceAnalogIOX process;
    private DeviceAnalogIOX output;

    private Rectangle rLed1;
    private Rectangle rLed2;

    /// <summary>
    /// Thresholds set by _buildGraphic from the process bar's caret value and axis range; Paint
    /// compares the process value against them.
    /// </summary>
    private float vOver;
    private float vUnder;

    protected const int ledSz = 32;

    #endregion

    #region VIRTUAL MEMBERS

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      process = new DeviceAnalogIOX(components);
      output = new DeviceAnalogIOX(components);
      process.AxisEnabled = true;
      process.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      process.AxisMajorTickLength = 7;
      process.AxisMajorTicks = 10;
      process.AxisMaximum = 100F;
      process.AxisMinimum = 0F;
      process.AxisMinorTickLength = 3;
      process.AxisMinorTicks = 4;
      process.AxisName = "";
      process.AxisOrigin = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
      process.AxisTextEnable = true;
      process.AxisTickColor = System.Drawing.Color.Yellow;
      process.AxisTickOffset = 4;
      process.AxisTickTextOffset = 25;
      process.BackColor = System.Drawing.Color.Black;
      process.BorderColorInside = System.Drawing.Color.DimGray;
      process.BorderColorOutside = System.Drawing.Color.Silver;
      process.BorderWidth = 4;
      process.ForeColor = System.Drawing.Color.White;
      process.Location = new System.Drawing.Point(0, 0);
      process.Name = "deviceAnalogIO1";
      process.Size = new System.Drawing.Size(148, 402);
      process.TabIndex = 5;
      process.Text = "Proces";
      process.Value = 50F;
      process.ValueColor = System.Drawing.Color.Red;
      output.AxisEnabled = true;
      output.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      output.AxisMajorTickLength = 7;
      output.AxisMajorTicks = 10;
      output.AxisMaximum = 1F;
      output.AxisMinimum = 0F;
      output.AxisMinorTickLength = 3;
      output.AxisMinorTicks = 4;
      output.AxisName = "";
      output.AxisOrigin = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceControlAxis.PlotOrigin.BottomRight;
      output.AxisTextEnable = true;
      output.AxisTickColor = System.Drawing.Color.Yellow;
      output.AxisTickOffset = 4;
      output.AxisTickTextOffset = 25;
      output.BackColor = System.Drawing.Color.Black;
      output.BorderColorInside = System.Drawing.Color.DimGray;
      output.BorderColorOutside = System.Drawing.Color.Silver;
      output.BorderWidth = 4;
      output.ForeColor = System.Drawing.Color.White;
      output.Location = new System.Drawing.Point(148, 0);
      output.Name = "deviceAnalogIO1";
      output.Size = new System.Drawing.Size(148, 402);
      output.TabIndex = 5;
      output.Text = "Output";
      output.Value = 0.24F;
      output.ValueColor = System.Drawing.Color.Red;
      this.Controls.Add(this.process);
      this.Controls.Add(this.output);
    }

    #endregion

    #region ATTRIBUTES

    private System.ComponentModel.IContainer components = null;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public DeviceAnalogIOX Process
    {
      get { return this.process; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public DeviceAnalogIOX Output
    {
      get { return this.output; }
    }

    #endregion

    #region CONSTRUCTOR

    public DevicePIDX()
    {
      this.InitializeComponent();
      _buildLeds();
    }

    public DevicePIDX(IContainer container)
    {
      this.InitializeComponent();
      container.Add(this);
      _buildLeds();
    }

    #endregion

    #region METHODS

    /// <summary>
    /// Initialize the process and output displays
    /// </summary>
    /// <param name="iProcess">process device</param>
    /// <param name="iControl">control device</param>
    public void Initialize(IDeviceObject iProcess, IDeviceObject iControl)
    {
      // Both bars are initialized before _buildGraphic because the layout and thresholds read
      // their axis limits, caret value and background images.
      process.Initialize(iProcess);
      output.Initialize(iControl);
      _buildGraphic();
    }

    /// <summary>
    /// Update display with device values
    /// </summary>
    /// <param name="vProcess">process value</param>
    /// <param name="vControl">control value now</param>
    public void UpdateLive(float vProcess, float vControl)
    {
      // Only the bar values change here; the thresholds stay fixed until _buildGraphic runs again,
      // so the lamps follow on the next Paint.
      process.Value = vProcess;
      output.Value = vControl;
    }

    /// <summary>
    /// Paint function
    /// </summary>
    public override void Paint(Graphics gr, int left, int top)
    {
      // Nothing is drawn until _buildGraphic has produced a background image.
      if (this.BackgroundImage != null)
      {
        float  v = process.Value;
        // Lamp rectangles are relative to this control, so the caller's left and top shift them
        // onto the target surface.
        Rectangle rd1 = new Rectangle(left + this.rLed1.Left, top + this.rLed1.Top, this.rLed1.Width, this.rLed1.Height);
        Rectangle rd2 = new Rectangle(left + this.rLed2.Left, top + this.rLed2.Top, this.rLed2.Width, this.rLed2.Height);

        // The checks are exclusive, so at most one lamp is lit at a time.
        if (v > this.vOver)
        {
          gr.DrawImageUnscaled(leds[1], rd1);
          gr.DrawImageUnscaled(leds[0], rd2);
        }
        else
        {
          if (v < this.vUnder)
          {
            gr.DrawImageUnscaled(leds[0], rd1);
            gr.DrawImageUnscaled(leds[2], rd2);
          }
          else
          {
            gr.DrawImageUnscaled(leds[0], rd1);
            gr.DrawImageUnscaled(leds[0], rd2);
          }
        }

        // Offsets are added to each bar's bounds, so the bars keep their layout positions.
        int x1 = left + this.process.Bounds.Left;
        int y1 = top + this.process.Bounds.Top;
        int x2 = left + this.output.Bounds.Left;
        int y2 = top + this.output.Bounds.Top;

        process.Paint(gr, x1, y1);
        output.Paint(gr, x2, y2);
      }
    }

    #endregion

    #region GRAPHIC TOOLS

    protected override void _resetGraphic()
    {
      if (this.BackgroundImage != null) this.BackgroundImage.Dispose();
      this.BackgroundImage = null;
    }

    protected override void _buildGraphic()
    {
      this._resetGraphic();
      _buildLeds();

      Rectangle rInner;
      // When no layer is returned, the layout, lamp rectangles and thresholds keep their previous
      // values.
      Graphics gr = DeviceControl.getInitialLayer(this, out rInner);

      if (gr != null)
      {
        SizeF strLn = (string.IsNullOrEmpty(this.Text) ? new SizeF(0, 0) : gr.MeasureString(this.Text, this.Font));
        // Four pixels of padding are added; with no title the strip has zero height and the bars
        // start at the inner top.
        int hStr = (strLn.Height > 0 ? (int)strLn.Height + 4 : 0);
        Rectangle rStr = new Rectangle(rInner.Left, rInner.Top, rInner.Width, hStr);
        // The title strip is removed from the height, and 40 pixels are kept free to the right for
        // the lamps.
        Rectangle rGrp = new Rectangle(rInner.Left, rStr.Bottom, rInner.Width - 40, rInner.Height - rStr.Height);
        // Example: a 300 by 420 inner area with a 16 pixel title gives a 20 pixel strip and a 260
        // by 400 group, so the layout is vertical with w 400, h 260 and h2 130, and each bar is
        // 130 by 400.
        bool isVert = (rGrp.Height > rGrp.Width);
        int w = (isVert ? rGrp.Height : rGrp.Width);
        int h = (isVert ? rGrp.Width : rGrp.Height);
        int h2 = h / 2;

        if (isVert)
        {
          this.process.Location = new Point(rInner.Left, rStr.Bottom);
          this.process.Size = new Size(h2, w);
          this.output.Location = new Point(rInner.Right - h2, rStr.Bottom);
          this.output.Size = new Size(h2, w);
          // In the vertical layout the lamps stack in the gap just right of the process bar.
          int c = rInner.Left + h2 + 4;
          this.rLed1 = new Rectangle(c, rStr.Bottom + 4, ledSz, ledSz);
          this.rLed2 = new Rectangle(c, this.rLed1.Bottom + 8, ledSz, ledSz);
        }
        else
        {
          this.process.Location = new Point(rGrp.Left, rGrp.Top);
          this.process.Size = new Size(w, h2);
          // The output bar is pulled up by one border width so the two bars share a border line.
          this.output.Location = new Point(rGrp.Left, rGrp.Top + h2 - output.BorderWidth);
          this.output.Size = new Size(w, h2);
          this.rLed1 = new Rectangle(rGrp.Right + 4, rGrp.Top + 4, ledSz, ledSz);
          this.rLed2 = new Rectangle(rGrp.Right + 4, this.rLed1.Bottom, ledSz, ledSz);
        }

        if (hStr > 0)
        {
          // The title is centered only in the vertical layout; otherwise it starts 2 pixels from
          // the left.
          int xTxt = (isVert ? rStr.Left + rStr.Width / 2 - (int)(strLn.Width / 2) : 2);
          int yTxt = rStr.Top + rStr.Height / 2 - (int)(strLn.Height / 2);

          using (SolidBrush bText = new SolidBrush(this.ForeColor))
            gr.DrawString(this.Text, this.Font, bText, xTxt, yTxt);
        }

        if (this.process.BackgroundImage != null)
          gr.DrawImageUnscaled(process.BackgroundImage, process.Bounds);
        if (this.output.BackgroundImage != null)
          gr.DrawImageUnscaled(output.BackgroundImage, output.Bounds);

        float vMax = this.process.AxisMaximum;
        float vMin = this.process.AxisMinimum;
        float vRng = vMax - vMin;
        // Over mark is the caret value plus 2% of the axis range: a caret of 50 on a 0 to 100 axis
        // gives 52.
        this.vOver = this.process.CaratValue + vRng * 0.02f;
        // Under mark is the caret value minus 1% of the range, 49 in the same example. Below it the
        // lower lamp lights red, and from 49 to 52 both lamps stay black.
        this.vUnder = this.process.CaratValue - vRng * 0.01f;
        // The layer is released before the repaint requests so the next paint uses the new layout.
        gr.Dispose();
        this.process.Invalidate();
        this.output.Invalidate();
        this.Invalidate();
      }
    }

    private static void _buildLeds()
    {
      // The null check makes the bitmaps get built only once, however many instances call this.
      if (leds == null)
      {
        leds = new Bitmap[3];
        int sz = ledSz;
        leds[0] = new Bitmap(Resources.BlackLed, sz, sz);
        leds[1] = new Bitmap(Resources.BlueLed, sz, sz);
        leds[2] = new Bitmap(Resources.RedLed, sz, sz);
      }
    }

    #endregion

    #region EVENTS

    protected override void OnPaint(PaintEventArgs e)
    {
      // Builds the layout lazily on the first paint, since Paint draws nothing without a
      // background image.
      if (this.BackgroundImage == null) this._buildGraphic();
      this.Paint(e.Graphics, 0, 0);
    }

    #endregion

  }

}
