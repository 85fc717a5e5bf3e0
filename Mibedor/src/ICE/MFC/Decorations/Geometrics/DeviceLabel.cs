/*
 * DeviceLabel draws a text label onto a cached background bitmap and repaints it with either a
 * live field value or fixed text. Changing ObjectID, Context or TextAlign, or calling SetAccessor,
 * rebuilds the cache through _buildGraphic, which first frees the old bitmap and brush in
 * _resetGraphic. It then recreates the text brush, measures a line height, draws the border and,
 * when languageID is not negative, the language text. RefreshOutput reads a field from
 * ICoreResults by reflection into fldValue, and Paint formats that value by its type code; with no
 * value it falls back to Text or the language name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics {
  class DeviceLabel : DeviceControl {
    #region Public Methods and Members

    public int ObjectID {
      get { return languageID; }
      set {
        languageID = value;
        _buildGraphic();
      }
    }
    public DeviceContext Context {
      get { return context; }
      set {
        context = value;
        _buildGraphic();
      }
    }
    public ContentAlignment TextAlign {
      get { return align; }
      set {
        align = value;
        _buildGraphic();
      }
    }
    #endregion

    #region Overridden Methods
    public DeviceLabel() { }
    public DeviceLabel(System.ComponentModel.IContainer container) {
      container.Add(this);
    }
    #endregion

    #region Public Methods
    public void SetFieldValue(object val) {
      fldValue = val;
    }
    /// <summary>
    /// This function allows reflection to be used to map a data type
    /// using compatible fields from the Core structures. The type paramter
    /// is equated in the Device's XML definition using the Label tag. 
    /// For example,
    ///   a) LocalTemperature uses "eSystemFaults.body_temperature_c"
    ///   b) LocalPressure  uses "eSystemFaults.environmental_pressure_kpa"
    /// </summary>
    /// <param name="fi"></param>
    public void SetAccessor(FieldInfo fi) {
      fld = fi;
      _buildGraphic();
    }
    /// <summary>
    /// didChange is set only when the language name for languageID differs from the current Text;
    /// in design mode Text is compared with itself, so nothing is flagged here.
    /// </summary>
    public override bool Initialize(IDeviceObject iObj) {
      string oldText = this.Text;
      string newText = (this.DesignMode) ? this.Text
      : Language.Name(languageID, null, context);

      if (string.Compare(oldText, newText) != 0)
        this.didChange = true;

      base.Initialize(iObj);
      this.IsEnabled = true;

      return this.didChange;
    }
    /// <summary>
    /// Without an accessor, fldValue keeps whatever SetFieldValue last stored.
    /// </summary>
    public override void RefreshOutput(ICoreResults res) {
      if (fld != null)
        fldValue = fld.GetValue(res);
    }
    public override void Paint(Graphics gr, int left, int top) {
      if (this.BackgroundImage != null) {
        if (fldValue != null) {
          // Integers, strings, booleans, bytes and chars print with ToString, and floats and
          // doubles print with four decimals, so 2.5f shows "2.5000". DateTime, Decimal, DBNull,
          // Empty and Object values print nothing, and neither fallback runs for them.
          switch (Type.GetTypeCode(fldValue.GetType())) {
            case TypeCode.Boolean:
            case TypeCode.Byte:
            case TypeCode.Char:
            _paintText(gr, left, top, fldValue.ToString());
            break;
            case TypeCode.DateTime: break;
            case TypeCode.DBNull: break;
            case TypeCode.Decimal: break;
            case TypeCode.Double:
            case TypeCode.Single:
            _paintText(gr, left, top, string.Format("{0:F4}", fldValue));
            break;
            case TypeCode.Empty: break;
            case TypeCode.Int16:
            case TypeCode.Int32:
            case TypeCode.Int64:
            case TypeCode.SByte:
            case TypeCode.String:
            case TypeCode.UInt16:
            case TypeCode.UInt32:
            case TypeCode.UInt64:
            _paintText(gr, left, top,  fldValue.ToString());
            break;
            case TypeCode.Object: break;
          }
        }
        else if (Text != null)
          _paintText(gr, left, top, Text);
        else if ( languageID >= 0) {
          // errant Text-string may get in the way when using LanguageID
          // during designation 
          //
          Text = Language.Name(languageID, null, context);
          _paintText(gr, left, top, Text);
        }
      }
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// The brush is disposed here because _buildGraphic creates a new one on each rebuild;
    /// _paintText skips drawing while sbTxt is null.
    /// </summary>
    protected override void _resetGraphic() {
      if (this.BackgroundImage != null)
        this.BackgroundImage.Dispose();
      this.BackgroundImage = null;

      if (sbTxt != null)
        sbTxt.Dispose();
      sbTxt = null;
    }
    protected override void _buildGraphic() {
      _resetGraphic();
      sbTxt = new SolidBrush(this.ForeColor);
      // getInitialLayer also fills inner, and gr is null when no layer could be made, in which
      // case nothing is measured or drawn.
      Graphics gr = DeviceControl.getInitialLayer(this, out inner);
      if (gr != null) {
        // The height of "M" is used for vertical placement instead of each string's own height, so
        // every label places its text by the same line height.
        htM = gr.MeasureString("M", this.Font).Height;
        if (BorderWidth > 0)
          DeviceControl.drawBorderRect(this.BackgroundImage as Bitmap, this);

        if (languageID >= 0) {
          string lbl = (this.DesignMode) ? this.Text
           : Language.Name(languageID, null, context);
          _paintText(gr, 0, 0, lbl);
        }
        gr.Dispose();
        Invalidate();
      }
    }

    protected override void OnPaintBackground(PaintEventArgs pevent) {
      // Once a cached image exists, it is drawn as it is, without the default fill, to avoid
      // flicker.
      if (this.DesignMode || (this.BackgroundImage == null))
        base.OnPaintBackground(pevent);
      else
        pevent.Graphics.DrawImageUnscaled(this.BackgroundImage, 0, 0);
    }
    /// <summary>
    /// Until a cached image exists, and always in design mode, the default control painting is used
    /// instead of Paint.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
      if (this.DesignMode || (this.BackgroundImage == null))
        base.OnPaint(e);
      else
        Paint(e.Graphics, 0, 0);
    }
    #endregion

    #region Private Members & Methods
    private int languageID = -1;
    private DeviceContext context = DeviceContext.Hybrid;
    private ContentAlignment align = ContentAlignment.MiddleLeft;

    private FieldInfo fld;
    private object fldValue;
    private Rectangle inner;
    private SolidBrush sbTxt;
    private float htM;

    /// <summary>
    /// Text is only drawn once _buildGraphic has run, since that sets both sbTxt and htM.
    /// </summary>
    private void _paintText(Graphics gr, int left, int top, string txt) {
      if (!string.IsNullOrEmpty(txt) && sbTxt != null) {
        SizeF size = gr.MeasureString(txt, this.Font);
        float x, y;
        float w = (float)(this.Width - BorderWidth);
        float h = (float)(this.Height - BorderWidth);
        // Width excludes BorderWidth; for width 100, border 2 and text 40 wide, centered gives x =
        // left + 49 - 20 = left + 29, right gives left + 58, and the left variants use a 2 pixel
        // margin.
        switch (align) {
          case ContentAlignment.MiddleCenter:
          case ContentAlignment.TopCenter:
          case ContentAlignment.BottomCenter:
          x = (float)left + w / 2.0f - size.Width / 2.0f;
          break;
          case ContentAlignment.MiddleRight:
          case ContentAlignment.TopRight:
          case ContentAlignment.BottomRight:
          x = (float)left + w - size.Width;
          break;
          default:
          x = (float)left + 2;
          break;
        }
        // For height 30, border 2 and htM 14, middle gives y = top + 14 - 7 = top + 7, bottom
        // gives top + 14, and the top variants use top itself.
        switch (align) {
          case ContentAlignment.MiddleCenter:
          case ContentAlignment.MiddleLeft:
          case ContentAlignment.MiddleRight:
          y = (float)top + h / 2.0f - htM / 2.0f;
          break;
          case ContentAlignment.BottomCenter:
          case ContentAlignment.BottomLeft:
          case ContentAlignment.BottomRight:
          y = (float)top + h - htM;
          break;
          default:
          y = top;
          break;
        }
        gr.DrawString(txt, this.Font, sbTxt, x, y);
      }
    }
    #endregion
  }
}
