/*
 * Draws an analog input or output as a bar gauge with a tick scale, an optional triangular carat
 * marker and a centred numeric readout. _buildGraphic does the layout: it measures text, fixes the
 * bar and readout rectangles, and pre-renders the scale into bmpGraduations and the carat into its
 * own bitmap. Paint then draws per frame: a bar sized from the scaled value, the scale bitmap over
 * it, the carat, and the value text. Initialize binds the control to a device, storing whether it
 * is an output and its ordinal, and RefreshOutput uses these to pull the current value from the
 * polled results. Property setters and OnPaint trigger a rebuild whenever cached resources are
 * missing or stale.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
  internal class DeviceAnalogIOX : DeviceControlAxis
  {
    #region ___ FIELDS AND PROPERTIES ___
    /// <summary>
    /// Layout rectangles relative to the control's origin; Paint adds its left/top offset to place
    /// them.
    /// </summary>
    RectangleF rectValueText,
               rectValueBar;
    /// <summary>
    /// Top-left point where bmpGraduations is drawn, also relative to the control's origin.
    /// </summary>
    Point locationGraduations;
    Bitmap bmpGraduations;
    Color cBar;
    SolidBrush sbBar;
    SolidBrush sbValue;
    float val;
    /// <summary>
    /// Set by _buildGraphic from the current size; a square control counts as horizontal.
    /// </summary>
    bool isVertical;

    bool caratEnable;
    Color caratColor;
    Bitmap carat;
    /// <summary>
    /// Carat position in axis units, scaled with the same axis as the bar value.
    /// </summary>
    float cVal;

    /// <summary>
    /// Outside design mode the setter does not invalidate, so the caller must trigger the repaint.
    /// </summary>
    public float Value { get { return this.val; } set { this.val = value; if (this.DesignMode) this.Invalidate(); } }
    /// <summary>
    /// _buildGraphic recreates sbBar from this colour, so a later rebuild keeps the choice.
    /// </summary>
    public Color ValueColor { get { return this.cBar; } set { this.cBar = value; if (this.sbBar != null) this.sbBar.Dispose(); this.sbBar = new SolidBrush(this.cBar); this.Invalidate(); } }

    public float CaratValue { get { return this.cVal; } set { this.cVal = value; if (this.caratEnable) this.Invalidate(); } }
    /// <summary>
    /// The carat colour is baked into the carat bitmap, so a full rebuild is needed, but only while
    /// the carat is shown.
    /// </summary>
    public Color CaratColor { get { return this.caratColor; } set { this.caratColor = value; if (this.caratEnable) this._buildGraphic(); } }
    /// <summary>
    /// Always rebuilds so the carat bitmap is created when enabled and left null when disabled.
    /// </summary>
    public bool CaratEnable { get { return this.caratEnable; } set { this.caratEnable = value; this._buildGraphic(); } }

    #endregion

    #region ___ CONSTRUCTORS AND INITIALIZERS ___


    // Flag for demarcation for different types of control
    bool isOutput = false;

    // The ordinal of the device
    Int32 secIndex = 0;


    public DeviceAnalogIOX()
    {
      this._buildGraphic();
    }

    /// <summary>
    /// Unlike the parameterless constructor, this one builds nothing; OnPaint builds lazily on the
    /// first paint.
    /// </summary>
    public DeviceAnalogIOX(System.ComponentModel.IContainer container)
    {
      container.Add(this);
    }

    /// <summary>
    /// Returns the base class's didChange flag; with a null device only the base call runs.
    /// </summary>
    public override bool Initialize(IDeviceObject iObj)
    {
      base.Initialize(iObj);      //  get references to the device objects

      if (iObj != null)
      {
        // Flag whether the device is an output
        isOutput = iObj is IAnalogOut;

        // Store the ordinal of the device
        secIndex = iObj.Ordinal;

        // Write the Text property
        this.Text = iObj.ToString();

        // Rebuild because the new Text changes the label size and therefore the bar layout.
        this._buildGraphic();
      }

      return this.didChange;
    }

    /// <summary>
    /// Takes the value of the input or output at the stored ordinal from the polled results; an
    /// ordinal past the results keeps the previous value.
    /// </summary>
    public override void RefreshOutput(ICoreResults res)
    {
      // The stored ordinal indexes the analog-output array for outputs and the analog-input array
      // otherwise.
      IIOResult[] values = isOutput ? res.AOs : res.AIs;
      if (secIndex < values.Length)
        val = values[secIndex].OutputValue;
    }
    #endregion

    #region ___ PAINTING ___

    public override void Paint(Graphics gr, int left, int top)
    {
      try
      {
        if (BackgroundImage != null)
        {
          // ToScale gives the value as a fraction of the axis; zero or less draws no bar, above 1
          // is clamped. E.g. 0.4 on a 200 px wide horizontal bar gives w = 80.
          Single valPercent = primaryAxis.ToScale(val);

          if (valPercent > 0f)
          {
            if (valPercent > 1.0f) valPercent = 1.0f;
            float x = left + rectValueBar.Left,
                  y = top + rectValueBar.Top,
                  w = isVertical ? rectValueBar.Width : valPercent * rectValueBar.Width,
                  h = isVertical ? valPercent * rectValueBar.Height : rectValueBar.Height;

            // The origin picks the edge the bar grows from. E.g. TopRight, horizontal, Right =
            // 210, w = 80: x = left + 130, so the bar fills toward the right end.
            switch (primaryAxis.origin)
            {
              case PlotOrigin.TopLeft:
                break;
              case PlotOrigin.TopRight:
                if (!isVertical) x = left + rectValueBar.Right - w;
                break;
              case PlotOrigin.BottomLeft:
                if (isVertical) y = top + rectValueBar.Bottom - h;
                break;
              case PlotOrigin.BottomRight:
                if (isVertical) y = top + rectValueBar.Bottom - h;
                else x = left + rectValueBar.Right - w;
                break;
            }

            gr.FillRectangle(sbBar, x, y, w, h);
          }

          // The scale bitmap is drawn after the bar so the ticks stay visible on top of the fill.
          if (bmpGraduations != null)
            gr.DrawImageUnscaled(bmpGraduations, locationGraduations.X + left, locationGraduations.Y + top);

          if (caratEnable && carat != null)
          {
            valPercent = primaryAxis.ToScale(cVal);
            // The carat bitmap is square, so half its width also centres it along the bar.
            int carH = carat.Width / 2;
            // The carat position is not clamped, so values outside the axis place it beyond the
            // bar's ends.
            int pos = (int)(isVertical ? valPercent * rectValueBar.Height : valPercent * rectValueBar.Width);

            int cx = left + (int)rectValueBar.Left,
              cy = top + (int)rectValueBar.Top,
              cr = (int)rectValueBar.Right,
              cb = (int)rectValueBar.Bottom;

            // cr and cb lack the left/top offset, so the far-edge cases add it back. E.g.
            // BottomLeft vertical, cb = 150, pos = 60, carH = 5: cy = top + 85.
            switch (primaryAxis.origin)
            {
              case PlotOrigin.TopLeft:
                if (isVertical) cy += pos - carH;
                else cx += pos - carH;
                break;
              case PlotOrigin.TopRight:
                if (isVertical) cy += pos - carH;
                else cx = left + (cr - (pos + carH));
                break;
              case PlotOrigin.BottomLeft:
                if (isVertical) cy = top + (cb - (pos + carH));
                else cx += pos - carH;
                break;
              case PlotOrigin.BottomRight:
                if (isVertical) cy = top + (cb - (pos + carH));
                else cx = left + (cr - (pos + carH));
                break;
            }

            gr.DrawImageUnscaled(carat, cx, cy);
          }

          // Drawn last so the readout sits above the bar and the scale.
          centerText(gr, DTSingle.Format(val), this.Font, left + rectValueText.Left, top + rectValueText.Top, rectValueText.Width, rectValueText.Height, sbValue);
        }
      }
      catch (Exception exc) { Program.PostException(exc, true); }
    }


    /// <summary>
    /// Disposes and nulls every cached bitmap and brush; with BackgroundImage null, Paint draws
    /// nothing and OnPaint rebuilds.
    /// </summary>
    protected override void _resetGraphic()
    {
      if (this.BackgroundImage != null)
        this.BackgroundImage.Dispose();

      this.BackgroundImage = null;

      if (this.bmpGraduations != null)
        this.bmpGraduations.Dispose();

      this.bmpGraduations = null;

      if (this.sbBar != null)
        this.sbBar.Dispose();

      this.sbBar = null;

      if (this.sbValue != null)
        this.sbValue.Dispose();

      this.sbValue = null;

      if (this.carat != null)
        this.carat.Dispose();

      this.carat = null;

    }

    protected override void _buildGraphic()
    {
      // Old resources are released first so each rebuild does not leak GDI handles.
      this._resetGraphic();

      this.isVertical = this.Width < this.Height;

      System.Drawing.Rectangle r;
      // r is the drawable area; if no layer Graphics is returned, layout is skipped but the
      // control is still invalidated.
      Graphics gr = getInitialLayer(this, out r, this.isVertical); if (gr != null)
      {
        System.Drawing.RectangleF R;

        // The line height of "M" in the control font sets the height of the value readout band.
        float FDescent = gr.MeasureString("M", Font).Height;

        // In vertical mode the label is drawn rotated so it runs down the side of the scale.
        var fmt = new StringFormat(isVertical ? StringFormatFlags.DirectionVertical : StringFormatFlags.NoWrap);

        // "000." serves as a sample tick label, reserving width and height for the scale text.
        SizeF txtSize = (!string.IsNullOrEmpty(this.Text)) ? gr.MeasureString(this.Text, Font, r.Width, fmt) : new SizeF(0, 0),
              tkSize = gr.MeasureString("000.", AxisFont);

        // Space taken by the major ticks plus their offset, added to the scale's thickness.
        float spc = AxisTickOffset + AxisMajorTickLength;

        #region ___ vs. Horizontal ___
        if (this.isVertical)
        {
          // The readout band sits at the bottom of r with 4 px of padding.
          this.rectValueText = new RectangleF((float)r.Left, (float)(r.Bottom - (FDescent + 4)), (float)r.Width, FDescent + 4);

          float barW = (AxisTextEnable ? tkSize.Width : 0) + spc;                                                   // Write the width + Ticks and their offset
          // Two readout heights are reserved, one above and one below the scale.
          float barH = r.Height - (rectValueText.Height * 2);                                                       // Write the entire height - text
          float barY = r.Top + rectValueText.Height;

          // Bar thickness equals the major tick length plus one pixel.
          float barValW = AxisMajorTickLength + 1;
          // The bar is shortened by one label height and shifted down by half of it, so its ends
          // line up with the first and last tick centres drawn by rctR below.
          float barValH = barH - tkSize.Height;
          float barValY = barY + (tkSize.Height / 2f);

          // For a left axis, the label sits at the left with the scale to its right and the bar on
          // the scale's left edge; otherwise everything is mirrored.
          if (this.primaryAxis.IsLeft)
          {
            drawText(gr, this.Text, Font, this.ForeColor, new RectangleF((float)(r.Left - 1), (float)r.Top, txtSize.Width, (float)r.Height), fmt);
            R = new RectangleF(r.Left + txtSize.Width + 2, barY, barW, barH);

            rectValueBar = new RectangleF(R.Left, barValY, barValW, barValH);
          }
          else
          {
            drawText(gr, this.Text, Font, this.ForeColor, new RectangleF(r.Right - (txtSize.Width + 2), (float)r.Top, txtSize.Width, (float)r.Height), fmt);
            R = new RectangleF(r.Left, barY, barW, barH);

            rectValueBar = new RectangleF(R.Right - barValW, barValY, barValW, barValH);
          }

          bmpGraduations = new Bitmap((int)R.Width, (int)R.Height);
          using (Graphics grR = Graphics.FromImage(bmpGraduations))
          {
            float ofsY = tkSize.Height / 2f;
            // ofsY equals barValY - barY, so the ticks drawn in the bitmap span exactly the bar's
            // height.
            RectangleF rctR = new RectangleF(1, ofsY, R.Width, R.Height - tkSize.Height);

            grR.FillRectangle(Brushes.Transparent, 0, 0, R.Width, R.Height);
            drawTicks(grR, this, rctR, isVertical);
          }

          this.locationGraduations = new Point((int)R.X, (int)R.Y);
        }
        else
        {
          // The readout shares the top band with the label: the label is drawn once into the layer
          // and the value each paint.
          this.rectValueText = new RectangleF((float)r.Left, (float)r.Top, (float)r.Width, txtSize.Height);

          drawText(gr, this.Text, Font, this.ForeColor, new RectangleF((float)r.Left, (float)r.Top, (float)r.Width, txtSize.Height), fmt);

          // The scale takes 95% of the available width.
          float barW = r.Width * 0.95f;                  //  Write 95% of the width
          float barH = (AxisTextEnable ? tkSize.Height * 1.5f : 0) + spc;                     //  Write the entire height
          // barX is used as the vertical position: 1.2 text-band heights below the top of r.
          float barX = r.Top + (rectValueText.Height * 1.2f);
          float barValW = barW - tkSize.Width;
          float barValH = AxisMajorTickLength + 1;
          float barValY = barX;

          R = new RectangleF(r.Left + (tkSize.Width / 2f), barX, barW, barH);
          // The bitmap starts half a label width in and rctR adds another half, so the first tick
          // falls at r.Left + tkSize.Width, the same as rectValueBar.Left.
          rectValueBar = new RectangleF(R.Left + (tkSize.Width / 2f), barValY, barValW, barValH);

          bmpGraduations = new Bitmap((int)barW, (int)barH);
          using (Graphics grR = Graphics.FromImage(bmpGraduations))
          {
            float ofsY = tkSize.Width / 2f;
            RectangleF rctR = new RectangleF(ofsY, 1, R.Width - tkSize.Width, R.Height - 2);

            grR.FillRectangle(Brushes.Transparent, 0, 0, R.Width, R.Height);
            drawTicks(grR, this, rctR, isVertical);
          }
          this.locationGraduations = new Point((int)R.X, (int)R.Y);
        }
        #endregion

        // Both brushes are recreated because _resetGraphic disposed them.
        this.sbBar = new SolidBrush(this.ValueColor);
        this.sbValue = new SolidBrush(this.ForeColor);

        // The carat is sized from rectValueBar, so its side equals the bar thickness.
        if (caratEnable)
          this.carat = _buildCarat(primaryAxis.origin, caratColor, rectValueBar);
      }
      Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // A null BackgroundImage marks the cache as reset, so the layout is rebuilt before painting.
      if (this.BackgroundImage == null) this._buildGraphic();
      this.Paint(e.Graphics, 0, 0);
    }

    #endregion

    #region ___ UTILITIES ___
    /// <summary>
    /// Centres the measured text box on the rectangle; text larger than the rectangle spills evenly
    /// over both sides.
    /// </summary>
    protected static void centerText(Graphics gr, string txt, Font f, RectangleF r, SolidBrush sb)
    {
      SizeF sz = gr.MeasureString(txt, f);

      float x = r.Left + (r.Width / 2) - (sz.Width / 2),
          y = r.Top + (r.Height / 2) - (sz.Height / 2);

      gr.DrawString(txt, f, sb, x, y);
    }

    protected static void centerText(Graphics gr, string txt, Font f, float left, float top, float w, float h, SolidBrush sb)
    {
      SizeF sz = gr.MeasureString(txt, f);

      float x = left + (w / 2) - (sz.Width / 2),
            y = top + (h / 2) - (sz.Height / 2);

      gr.DrawString(txt, f, sb, x, y);
    }

    protected static void drawText(Graphics gr, string txt, Font f, Color c, RectangleF r, StringFormat fmt)
    {
      if (!string.IsNullOrEmpty(txt))
      {
        using (SolidBrush sb = new SolidBrush(c))
        {
          gr.DrawString(txt, f, sb, r, fmt);
          sb.Dispose();
        }
      }
    }

    /// <summary>
    /// Splits r into AxisMajorTicks equal segments with a labelled major tick at each boundary and
    /// AxisMinorTicks - 1 minor ticks inside each. E.g. axis 0..100, 5 majors, length 200: majLen =
    /// 40, labels 0, 20, ... 100; with 4 minors, minLen = 10.
    /// </summary>
    protected static void drawTicks(Graphics gr, DeviceControlAxis ctrl, RectangleF r, bool vertical)
    {
      Pen penTk = new Pen(ctrl.AxisTickColor);

      SolidBrush sb = new SolidBrush(ctrl.AxisTickColor);

      float rSmall = (float)(vertical ? r.Height : r.Width),
            axSpan = ctrl.AxisMaximum - ctrl.AxisMinimum,
            majLen = rSmall / ctrl.AxisMajorTicks,
            minLen = majLen / ctrl.AxisMinorTicks,
            curAmt = ctrl.AxisMinimum,
            majAmtDev = axSpan / ctrl.AxisMajorTicks,
            x, y, mjX, mjY, offX, offY, len;
      // Left/top choose both where the minimum sits and which side the ticks and labels extend
      // toward.
      bool left = ctrl.primaryAxis.IsLeft,
            top = ctrl.primaryAxis.IsTop;

      // The loop is inclusive, so AxisMajorTicks + 1 major ticks are drawn, covering both ends.
      for (int ii = 0; ii <= ctrl.AxisMajorTicks; ii++, curAmt += majAmtDev)
      {
        string curValue = DTSingle.Format(curAmt);

        SizeF szc = gr.MeasureString(curValue, ctrl.AxisFont);
        len = ii * majLen;

        if (vertical)
        {
          if (left)
          {
            x = r.Left;
            mjX = x + ctrl.AxisMajorTickLength;
            offX = mjX + 2;
          }
          else
          {
            x = r.Right;
            mjX = x - ctrl.AxisMajorTickLength;
            // On a right axis the label is placed so it ends 2 px before the tick tip.
            offX = mjX - (szc.Width + 2);
          }

          float y2 = top ? r.Top + len : r.Bottom - len;

          mjY = y2;
          y = y2;
          offY = y - (szc.Height / 2);
        }
        else
        {
          float x2 = left ? r.Left + len : r.Right - len;

          mjX = x2;
          x = x2;
          offX = x - (szc.Width / 2);

          // A top origin puts the ticks on the bottom edge pointing up, with labels above them.
          if (top)
          {
            y = r.Bottom;
            mjY = y - ctrl.AxisMajorTickLength;
            offY = mjY - (szc.Height + 2);
          }
          else
          {
            y = r.Top;
            mjY = y + ctrl.AxisMajorTickLength;
            offY = mjY + 2;
          }
        }

        gr.DrawLine(penTk, x, y, mjX, mjY);
        if (ctrl.AxisTextEnable) gr.DrawString(curValue, ctrl.AxisFont, sb, offX, offY);

        // The last major tick has no segment after it, so no minor ticks follow it.
        if (ii < ctrl.AxisMajorTicks)
        {
          for (int jj = 1; jj < ctrl.AxisMinorTicks; jj++)
          {
            len = jj * minLen;

            if (vertical)
            {
              mjX = left ? x + ctrl.AxisMinorTickLength : x - ctrl.AxisMinorTickLength;
              // Minor ticks step from the current major tick toward the next one, in the same
              // direction as len.
              mjY = top ? y + len : y - len;

              gr.DrawLine(penTk, x, mjY, mjX, mjY);
            }
            else
            {
              mjX = left ? x + len : x - len;
              mjY = top ? y - ctrl.AxisMinorTickLength : y + ctrl.AxisMinorTickLength;

              gr.DrawLine(penTk, mjX, y, mjX, mjY);
            }
          }
        }
      }
    }

    /// <summary>
    /// Draws a filled triangle pointing down in a square of side C, then rotates it: vertical bars
    /// with a left origin point right, other vertical bars point left, and horizontal bars with a
    /// top origin point up. Returns null for an empty rectangle, which Paint skips.
    /// </summary>
    protected static Bitmap _buildCarat(DeviceControlAxis.PlotOrigin org, Color c, RectangleF rGrad)
    {
      if (rGrad.Width > 0f && rGrad.Height > 0f)
      {
        // Orientation comes from the rectangle's shape, not from isVertical.
        bool vert = rGrad.Height > rGrad.Width;
        bool head = org == DeviceControlAxis.PlotOrigin.TopLeft || org == DeviceControlAxis.PlotOrigin.BottomLeft;

        int C = (int)(vert ? rGrad.Width : rGrad.Height),
          hC = C / 2;

        Bitmap ret = new Bitmap(C, C);

        using (GraphicsPath p = new GraphicsPath())
        {
          p.AddLine(0, 0, C, 0);
          p.AddLine(C, 0, hC, C);
          p.AddLine(hC, C, 0, 0);
          p.Flatten();

          using (Graphics gr = Graphics.FromImage(ret))
          {
            gr.SmoothingMode = SmoothingMode.HighQuality;
            using (SolidBrush sb = new SolidBrush(c))
            {
              gr.FillPath(sb, p);
              sb.Dispose();
            }
            gr.Dispose();
          }
        }

        if (vert)
        {
          if (head) ret.RotateFlip(RotateFlipType.Rotate270FlipNone);
          else ret.RotateFlip(RotateFlipType.Rotate90FlipNone);
        }
        else if (org == DeviceControlAxis.PlotOrigin.TopLeft || org == DeviceControlAxis.PlotOrigin.TopRight)
          ret.RotateFlip(RotateFlipType.Rotate180FlipNone);

        return ret;
      }
      else return null;
    }
    #endregion
  }
}
