/*
 * Shows one device I/O point either as a two-state lamp or as a numeric value, depending on the
 * kind of device object it is bound to. Initialize reads the object's interfaces to set isAnalog,
 * isOutput, the index and Text, and then rebuilds the graphic. _buildGraphic clears old bitmaps,
 * draws the title through the shared initial layer, and makes an active and an inactive lamp for
 * the area under it (bmpRect). RefreshOutput copies the current value out of the core results by
 * index, and Paint draws the formatted number for analog points or the lamp matching bValue.
 * OnPaint and OnPaintBackground build the graphic lazily when none exists.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Mibedor.Devices;
using Mibedor.Devices.Utilities;
using System.ComponentModel;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    class DeviceDiscreteDisplay : DeviceControl
    {
        #region protected operations

        /// <summary>
        /// Both lamps share the same rectangle and font and differ only in caption and fill colour:
        /// orange for active, gray for inactive.
        /// </summary>
        protected void _createLamps(RectangleF rect, Font f, Control ctrl, string text1, string text2)
        {
            int h = (int)rect.Height;
            int w = (int)rect.Width;

            sBmpActive = EDrawing.CreateLamp(rect, text1, f, Color.Orange, Color.Black, null);
            sBmpInactive = EDrawing.CreateLamp(rect, text2, f, Color.Gray, Color.Black, null);
        }

        #endregion

        #region public properties

        /// <summary>
        /// The setter stores the value and calls Invalidate so the control repaints with it.
        /// </summary>
        public float AIOValue
        {
            get
            {
                return aValue;
            }
            set
            {
                aValue = value;
                this.Invalidate();
            }
        }
        public bool DIOValue
        {
            get
            {
                return bValue;
            }
            set
            {
                bValue = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Changing the font calls _resetGraphic, which disposes the background and both lamps;
        /// check_background rebuilds them on the next paint when canBuild allows.
        /// </summary>
        public Font ValueFont
        {
            get
            {
                return valueFont;
            }
            set
            {
                valueFont = value;
                _resetGraphic();
            }
        }

        [Browsable(false)]
        public int SectionIndex
        {
            get { return this.myIndex; }
        }

        #endregion

        #region private properties

        private Bitmap sBmpActive = null;
        private Bitmap sBmpInactive = null;

        private bool bValue = false;
        private float aValue = 0.0f;
        /// <summary>
        /// Position of this point in the core result arrays; -1 until Initialize runs.
        /// </summary>
        private int myIndex = -1;
        private bool isOutput = false;
        private bool isAnalog = false;
        private SolidBrush sbValue = null;
        private Font valueFont = new System.Drawing.Font("Microsoft Sans Serif",10.0F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        private RectangleF bmpRect; // Rectangle describing graphic position and dimensions.

        #endregion

        #region constructors & initializers

        public DeviceDiscreteDisplay()
        {
            _buildGraphic();
        }

        public DeviceDiscreteDisplay(System.ComponentModel.IContainer container)
        {
            _buildGraphic();
            container.Add(this);
        }

        public override bool Initialize(IDeviceObject iObj)
        {
            base.Initialize(iObj);
            // isOutput and isAnalog are cleared first so that rebinding to another kind of object
            // keeps no old flags. The interface tests then check discrete in, discrete out, analog
            // in and analog out, in that order.
            if (iObj != null) {
                string s = this.Text;
                this.myIndex = iObj.Ordinal;
                isOutput = false;
                isAnalog = false;
                if (iObj is IDiscreteIn) this.Text = ((IDiscreteIn)iObj).ObjectName;
                else if (iObj is IDiscreteOut) { isOutput = true; this.Text = ((IDiscreteOut)iObj).ObjectName; }
                else if (iObj is IAnalogIn) { isAnalog = true; this.Text = ((IAnalogIn)iObj).ObjectName; }
                else if (iObj is IAnalogOut) { isOutput = true; isAnalog = true; this.Text = ((IAnalogOut)iObj).ObjectName; }
                else this.Text = iObj.ToString();
                _buildGraphic();
                // didChange is set when the caption differs from before; it is not cleared here,
                // so it stays true once set.
                if (string.Compare(s,Text) != 0) didChange = true;
            }
            return didChange;
        }

        public bool Initialize(IDeviceObject iObj, int index)
        {
            // The explicit index replaces the Ordinal that Initialize stored.
            Initialize(iObj);
            this.myIndex = index;
            return didChange;
        }
        #endregion

        public override void RefreshOutput(ICoreResults res)
        {
            // Analog points read OutputValue from the AOs or AIs array, and discrete points read a
            // bit from Dos or Dis, both at myIndex. Unlike the property setters, this does not
            // call Invalidate.
            if (isAnalog) {
                if (isOutput) aValue = res.AOs[myIndex].OutputValue; else aValue = res.AIs[myIndex].OutputValue;
            }
            else {
                if (isOutput) bValue = Miscellaneous.GetBitState(res.Dos, myIndex); else bValue = Miscellaneous.GetBitState(res.Dis, myIndex);
            }
        }

        public void RefreshOutput(bool state)
        {
            bValue = state;
        }

        #region event handlers

        public override void DoMouseDown(MouseEventArgs e, bool isPolling, DeviceContext ctx)
        {
            // Opens the context menu at the control's screen position, with the control stored in
            // Tag; the mouse position is not used.
            if (ContextMenuStrip != null) {
                ContextMenuStrip.Tag = this;
                Point menuPt = Parent.PointToScreen(Location);
                this.ContextMenuStrip.Show(menuPt);
            }
            return;
        }

        #endregion

        public override void Paint(Graphics gr, Int32 left, Int32 top)
        {
            // Analog: the value text is centred across the width of bmpRect at its top. Discrete:
            // the lamp is drawn unscaled 2 px below the top of bmpRect.
            if (isAnalog) {
                string stext = Mibedor.Devices.DTSingle.Format(aValue);
                SizeF sz = gr.MeasureString(stext, valueFont);
                float x = left + (bmpRect.Width / 2.0f) - (sz.Width / 2.0f);
                float y = top + bmpRect.Y;
                gr.DrawString(stext, valueFont, sbValue, x, y);
            }
            else {
                // Draws nothing until both lamps exist.
                if ((sBmpActive != null) && (sBmpInactive != null)) {
                    int x = left + (Int32)(0 + bmpRect.X);
                    int y = top + (Int32)(2 + bmpRect.Y);
                    if (bValue) gr.DrawImageUnscaled(sBmpActive, x, y);
                    else gr.DrawImageUnscaled(sBmpInactive, x, y);
                }
            }
        }

        /// <summary>
        /// Each image is disposed before its reference is dropped.
        /// </summary>
        protected override void _resetGraphic()
        {
            if (this.BackgroundImage != null) this.BackgroundImage.Dispose();
            this.BackgroundImage = null;
            if (sBmpActive != null) sBmpActive.Dispose();
            sBmpActive = null;
            if (sBmpInactive != null) sBmpInactive.Dispose();
            sBmpInactive = null;
        }

        protected override void _buildGraphic()
        {
            // Old images are cleared first, so each rebuild starts from nothing.
            this._resetGraphic();
            this.sbValue = new SolidBrush(this.ForeColor);
            Rectangle pRect;
            Graphics base_layer = DeviceControl.getInitialLayer(this, out pRect);
            if (base_layer != null) {
                #region create values

                RectangleF titleRect = EDrawing.DrawTitleRect(base_layer, this.Text, this.Font, this.ForeColor, pRect);
                // The lamp area is everything below the title strip: the same left edge and width,
                // with a height equal to the panel height minus the title height.
                float h = pRect.Height - titleRect.Height;
                bmpRect = new RectangleF(titleRect.Left, titleRect.Bottom, titleRect.Width, h);
                // Design mode uses fixed captions, while at run time the captions come from
                // Language.Name.
                string s1 = this.DesignMode ? "Closed" : Language.Name(563);
                string s2 = this.DesignMode ? "Open" : Language.Name(564);
                _createLamps(bmpRect, valueFont, this, s1, s2);

                #endregion

                // After the drawing layer is disposed, the four corner pixels of the background
                // bitmap are overwritten with BackColor.
                base_layer.Dispose();
                Bitmap bmap = this.BackgroundImage as Bitmap;
                bmap.SetPixel(0, 0, BackColor);
                bmap.SetPixel(bmap.Width - 1, 0, BackColor);
                bmap.SetPixel(0, bmap.Height - 1, BackColor);
                bmap.SetPixel(bmap.Width - 1, bmap.Height - 1, BackColor);
            }
        }

        /// <summary>
        /// Paints the control background.
        /// </summary>
        /// <param name="pevent"></param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Base background painting happens only in design mode.
            check_background();
            if (this.DesignMode) base.OnPaintBackground(pevent);
        }

        /// <summary>
        /// Paints the control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            check_background();
            if (this.DesignMode) base.OnPaint(e);
            Paint(e.Graphics, 0, 0);
        }

        /// <summary>
        /// Checks the background to see if we should attempt to create the graphic.
        /// </summary>
        private void check_background()
        {
            // Builds only when canBuild allows and no background image exists, so repeated paints
            // do not rebuild.
            if (DeviceControl.canBuild(this))
                if (BackgroundImage == null) _buildGraphic();
        }
    }
}
