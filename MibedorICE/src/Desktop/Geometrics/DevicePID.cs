/*
 * Combines two analog gauges, one for a process value and one for a controller output, into one
 * control with a centred caption and two indicator LEDs. Initialize binds each gauge to its device
 * object and then calls _buildGraphic. That method sizes and places the gauges to suit the
 * control's shape, draws the caption and the gauges' background images onto this control's layer,
 * and derives over and under thresholds from the process gauge's caret. Paint then draws the LEDs
 * picked by comparing the live process value with those thresholds, followed by each gauge at its
 * offset.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

using Mibedor.ICE.Types;

namespace Mibedor.ICE.Desktop.Geometrics
{
  internal class DevicePID : DeviceControl
  {
    /// <summary>
    /// Width in pixels reserved beside the gauges for the LED column; _buildGraphic subtracts it
    /// from the available width.
    /// </summary>
    protected const int ledSz = 32;

    public DevicePID()
    {
      InitializeComponent();
      // _buildLeds is static and loads the shared bitmaps only on its first call, so every
      // constructor can safely call it.
      _buildLeds();
    }
    public DevicePID(System.ComponentModel.IContainer container)
    {
      ///
      /// Required for Windows.Forms Class Composition Designer support
      ///
      InitializeComponent();
      // Registering with the container lets the container dispose this control together with its
      // other components.
      container.Add(this);
      _buildLeds();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region COMPONENTS
    private System.ComponentModel.IContainer components = null;
    #endregion
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      process = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(components);
      output = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(components);
      // 
      // deviceAnalogIO1
      // 
      process.AxisEnabled = true;
      process.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      process.AxisMajorTickLength = 7;
      process.AxisMajorTicks = 10;
      process.AxisMaximum = 100F;
      process.AxisMinimum = 0F;
      process.AxisMinorTickLength = 3;
      process.AxisMinorTicks = 4;
      process.AxisName = "";
      process.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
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
      // 
      // deviceAnalogIO1
      // 
      output.AxisEnabled = true;
      output.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      output.AxisMajorTickLength = 7;
      output.AxisMajorTicks = 10;
      output.AxisMaximum = 1F;
      output.AxisMinimum = 0F;
      output.AxisMinorTickLength = 3;
      output.AxisMinorTicks = 4;
      output.AxisName = "";
      output.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomRight;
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
      output.Value = 0.24f;
      output.ValueColor = System.Drawing.Color.Red;
      
      Controls.Add(process);
      Controls.Add(output);
   }

    #region PROPERTIES
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public DeviceAnalogIO Process
    {
      get { return process; }
    }

    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public DeviceAnalogIO Output
    {
      get { return output; }
    }
    #endregion

    #region MANIPULATORS
    public void Initialize(IDeviceObject iProcess, IDeviceObject iControl)
    {
      process.Initialize(iProcess);
      output.Initialize(iControl);
      _buildGraphic();
    }

    public void UpdateLive(float vProcess, float vControl)
    {
      process.Value = vProcess;
      output.Value = vControl;
    }

    public override void Paint(Graphics gr, int left, int top)
    {
      // Nothing is drawn until _buildGraphic has produced a background layer; OnPaint falls back
      // to base painting in that case.
      if (BackgroundImage != null) 
      {
      // Now paint LEDs
      float v = process.Value;
      // LED rectangles are stored relative to this control, so they are shifted by the same left
      // and top offset as the gauges.
      Rectangle r1 = new Rectangle(left + rLed1.Left, top + rLed1.Top, rLed1.Width, rLed1.Height);
      Rectangle r2 = new Rectangle(left + rLed2.Left, top + rLed2.Top, rLed2.Width, rLed2.Height);
      // Above vOver the first LED shows the BlueLed image and the second stays dark; below vUnder
      // the second shows RedLed; in between both are dark. With vOver 52 and vUnder 49, a value of
      // 50.5 leaves both dark.
      if (v > vOver)
      {
        gr.DrawImageUnscaled(leds[1], r1);
        gr.DrawImageUnscaled(leds[0], r2);
      }
      else if (v < vUnder)
      {
        gr.DrawImageUnscaled(leds[0], r1);
        gr.DrawImageUnscaled(leds[2], r2);
      }
      else
      {
        gr.DrawImageUnscaled(leds[0], r1);
        gr.DrawImageUnscaled(leds[0], r2);
      }

      // Each gauge is painted at its own bounds position plus the offset.
      int l1 = left + process.Bounds.Left;
      int t1 = top + process.Bounds.Top;
      int l2 = left + output.Bounds.Left;
      int t2 = top + output.Bounds.Top;

      process.Paint(gr, l1, t1);
      output.Paint(gr, l2, t2);
     }

    }

    protected override void _resetGraphic()
    {
      if (BackgroundImage != null) BackgroundImage.Dispose();
      BackgroundImage = null;
    }

    protected override void _buildGraphic()
    {
      // The old layer is disposed first, so if getInitialLayer returns null below, the control
      // keeps no background and Paint draws nothing.
      _resetGraphic();
      _buildLeds();


      Rectangle r0;
      Graphics gr = getInitialLayer(this, out r0);
      if (gr == null) return;
      // The caption row is the measured text height plus 4 pixels, or 0 when Text is empty; the
      // controls area lies below it, narrowed by ledSz.
      SizeF szText = string.IsNullOrEmpty(Text) ? new SizeF(0,0) : gr.MeasureString(Text, Font);
      int heightTextRow = szText.Height > 0 ? (int)szText.Height + 4 : 0;
      Rectangle rMessage = new Rectangle(r0.Left, r0.Top, r0.Width, heightTextRow);
      Rectangle rControls = new Rectangle(r0.Left, rMessage.Bottom, r0.Width - ledSz, r0.Height - rMessage.Height);

      // Example: a 300 by 400 area with a 13-pixel caption gives a 268 by 383 controls area, so
      // the gauges stand side by side. lenSlice 268 and BorderWidth 4 give wSlice 136, so each
      // gauge is 136 by 383, and the output gauge starts at x 168.
      bool horizontal = rControls.Height > rControls.Width;
      int lenParallel = horizontal ? rControls.Height : rControls.Width;
      int lenSlice = horizontal ? rControls.Width : rControls.Height;
      int wSlice = lenSlice / 2 + output.BorderWidth / 2;
      if (horizontal)
      {
        // SysAnalogIn Left
        // SysAnalogOut Right
        process.Location = new Point(rControls.Left, rControls.Top);
        process.Size = new Size(wSlice, lenParallel);

        int offSet = wSlice + ledSz;
        output.Location = new Point(offSet, rControls.Top);
        output.Size = new Size(wSlice, lenParallel);

        rLed1 = new Rectangle(rControls.Left + wSlice + 4, rControls.Top + 4, 24, 24);
        rLed2 = new Rectangle(rControls.Left + wSlice + 4, rLed1.Bottom, 24, 24);
      }
      else 
      {
        // SysAnalogIn Top
        // SysAnalogOut bottom
        int w = lenParallel;
        int h = wSlice;
        process.Location = new Point(rControls.Left, rControls.Top);
        process.Size = new Size(lenParallel, wSlice);
        // Starting the output gauge one border width early makes the stacked gauges overlap by
        // BorderWidth pixels.
        output.Location = new Point(rControls.Left, rControls.Top + wSlice - output.BorderWidth);
        output.Size = new Size(lenParallel, wSlice);

        rLed1 = new Rectangle(rControls.Right + 4, rControls.Top + 4, 24, 24);
        rLed2 = new Rectangle(rControls.Right + 4, rLed1.Bottom, 24, 24);
      }

      // Header message
      if (heightTextRow > 0)
      {
        int l = rMessage.Left + rMessage.Width / 2 - (int)(szText.Width / 2);
        int t = rMessage.Top + rMessage.Height / 2 - (int)(szText.Height / 2);
        using (SolidBrush b = new SolidBrush(ForeColor))
        {
          gr.DrawString(Text, Font, b, l, t);
          b.Dispose();
        }
      }

      // The gauges' background images are copied onto this layer at the bounds just assigned.
      if (this.process.BackgroundImage != null) gr.DrawImageUnscaled(this.process.BackgroundImage, this.process.Bounds);
      if (this.output.BackgroundImage != null) gr.DrawImageUnscaled(this.output.BackgroundImage, this.output.Bounds);

      float vMax = this.process.AxisMaximum;
      float vMin = this.process.AxisMinimum;
      float vRange = vMax - vMin;
      // Both thresholds are offsets from the process caret, as a fraction of the axis span. An
      // axis of 0..100 with the caret at 50 gives vOver 52 and vUnder 49.
      vOver = process.CaratValue + vRange * 0.02F;
      vUnder = process.CaratValue - vRange * 0.01F;

      // The layer graphics is released before this control and both gauges are invalidated, so
      // they repaint with the new layout.
      gr.Dispose();
      process.Invalidate();
      output.Invalidate();
      Invalidate();
    }

    #endregion

    #region Leds
    /// <summary>
    /// Shared by all instances: index 0 is the dark LED, 1 the BlueLed resource and 2 the RedLed
    /// resource, each scaled to 16 by 16 pixels.
    /// </summary>
    static Bitmap[] leds = null;
    static void _buildLeds()
    {
      if (leds == null)
      {
        leds = new Bitmap[3];
        int sz = 16;
        leds[0] = new Bitmap(Properties.Resources.BlackLed, sz, sz);
        leds[1] = new Bitmap(Properties.Resources.BlueLed, sz, sz);
        leds[2] = new Bitmap(Properties.Resources.RedLed, sz, sz);
      }
    }
    #endregion

    #region UTILITY
    protected override void OnPaint(PaintEventArgs e)
    {
      if (BackgroundImage == null) base.OnPaint(e);
      else Paint(e.Graphics, 0, 0);
    }
    #endregion
    /// <summary>
    /// Thresholds in process-axis units, set by _buildGraphic; both stay 0 until it first runs.
    /// </summary>
    float vOver = 0;
    float vUnder = 0;

    DeviceAnalogIO process;         // Absolute process value
    DeviceAnalogIO output;          // Controller output value
    /// <summary>
    /// LED positions relative to this control, recomputed by _buildGraphic for the current layout.
    /// </summary>
    Rectangle rLed1;
    Rectangle rLed2;
 }
}
