/*
 * Shows one discrete device point as a lamp that switches between an active and an inactive
 * bitmap. Initialize sets the index, Text and isOutput from the device object and rebuilds the
 * graphic. _buildGraphic draws the title through the shared initial layer and makes both lamps,
 * sized to the area beneath it, in the control's own font. RefreshOutput reads the point's bit
 * from the discrete-output or discrete-input set, and Paint draws whichever lamp matches it.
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
    class DeviceDiscreteDisplay1 : DeviceControl
    {
        #region protected operations

        /// <summary>
        /// The lamps share a rectangle and font; the active one is orange and the inactive one
        /// gray, each with its own caption.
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

        /// <summary>
        /// Setting the state calls Invalidate, so the matching lamp is drawn on the next paint.
        /// </summary>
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
        /// -1 until Initialize copies the device object's Ordinal.
        /// </summary>
        private int myIndex = -1;
        private bool isOutput = false;
        private SolidBrush sbValue = null;
        private RectangleF bmpRect; // Rectangle describing graphic position and dimensions.

        #endregion

        #region constructors & initializers

        public DeviceDiscreteDisplay1()
        {
            _buildGraphic();
        }

        public DeviceDiscreteDisplay1(System.ComponentModel.IContainer container)
        {
            _buildGraphic();
            container.Add(this);
        }

        public override bool Initialize(IDeviceObject iObj)
        {
            base.Initialize(iObj);
            if (iObj != null) {
                string s = this.Text;
                this.myIndex = iObj.Ordinal;
                // isOutput is cleared before the interface checks, so only a discrete-output
                // object sets it; any other object type stays on the input path and uses ToString
                // as its caption.
                isOutput = false;
                if (iObj is IDiscreteIn) this.Text = ((IDiscreteIn)iObj).ObjectName;
                else if (iObj is IDiscreteOut) { isOutput = true; this.Text = ((IDiscreteOut)iObj).ObjectName; }
                else this.Text = iObj.ToString();
                _buildGraphic();
                // didChange becomes true when the caption changed and is otherwise left as it was.
                if (string.Compare(s, Text) != 0) didChange = true;
            }
            return didChange;
        }

        #endregion

        public override void RefreshOutput(ICoreResults res)
        {
            // Reads bit myIndex of the Dos or Dis set; Invalidate is not called here.
            if (isOutput) bValue = Miscellaneous.GetBitState(res.Dos, myIndex);
            else bValue = Miscellaneous.GetBitState(res.Dis, myIndex);
        }

        #region paint methods

        public override void Paint(Graphics gr, Int32 left, Int32 top)
        {
            // Draws nothing until both lamps exist; the lamp sits 2 px below the top of bmpRect.
            if ((sBmpActive != null) && (sBmpInactive != null))
            {
                int x = left + (Int32)(0 + bmpRect.X);
                int y = top + (Int32)(2 + bmpRect.Y);
                if (bValue) gr.DrawImageUnscaled(sBmpActive, x, y);
                else gr.DrawImageUnscaled(sBmpInactive, x, y);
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
            if (base_layer != null)
            {
                RectangleF titleRect = EDrawing.DrawTitleRect(base_layer, this.Text, this.Font, this.ForeColor, pRect);
                // The lamp area is everything below the title strip, with the title's left edge
                // and width.
                float h = pRect.Height - titleRect.Height;
                bmpRect = new RectangleF(titleRect.Left, titleRect.Bottom, titleRect.Width, h);
                // Design mode uses fixed captions, while at run time the captions come from
                // Language.Name.
                string s1 = this.DesignMode ? "Closed" : Language.Name(563);
                string s2 = this.DesignMode ? "Open" : Language.Name(564);
                // Unlike DeviceDiscreteDisplay, the lamps here use the control's Font.
                _createLamps(bmpRect, this.Font, this, s1, s2);

                base_layer.Dispose();
                Bitmap bmap = this.BackgroundImage as Bitmap;
                // After the drawing layer is disposed, the four corner pixels of the background
                // bitmap are overwritten with BackColor.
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
            check_background();
            // Base background painting happens only in design mode.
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

        #endregion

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
