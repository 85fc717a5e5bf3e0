using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
	/// <summary>
	/// This control serves as a common base class for all of the graphic/
	/// graph controls in this directory.  Those controls drawn features 
	/// add properties when based on this object, such as BorderWidth.
	/// </summary>
	class DeviceControl : Control
    {
        #region Member Variables
        protected IDeviceObject devObj = null;
        protected IVariableAttribute iVar;
        private bool enabled = true;
        private int borderWidth;
        private bool isInitialized = false;
        private Color borderColorOutside;
        private Color borderColorInside;
        protected bool didChange = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor to create a DeviceControl.
        /// </summary>
        public DeviceControl() { }
        
        /// <summary>
        /// Custom constructor to create a DeviceControl that can reference the 
        /// underlying PLC's device attribute from the MFC container app.
        /// </summary>
        /// <param name="pIVar">The <c>IVariableAttribute</c> referenced from the calling side.</param>
		public DeviceControl(IVariableAttribute pIVar) { iVar = pIVar; }
        #endregion

        #region Properties (including Get/Set)
        /// <summary>
        /// Get/Set property to gain access to the private <c>enabled</c> member variable.  As 
        /// this member variable relates to each control, it defines whether the control is
        /// interactive or non-functional/disabled.
        /// </summary>
        public bool IsEnabled { get { return enabled; } set { enabled = value; } }

        /// <summary>
        /// Read-only property to gain access to the underlying DeviceObject of an instantiated
        /// DeviceControl.  All objexts derived from DeviceControl exhibit this (when Initialize 
        /// has been called).
        /// </summary>
		public IDeviceObject DeviceObject { get { return devObj; } }

        /// <summary>
        /// Read-only property to gain access to the underlying variable attribute.
        /// </summary>
		public IVariableAttribute Var { get { return iVar; } }
        
        /// <summary>
        /// Get/Set property to gain access the <c>borderWidth</c> member variable.  This
        /// property defines the number of pixels that will be used for the border of the
        /// control.
        /// </summary>
        [Category("Border"), DisplayName("Border Width"), Description("Number of pixels to include in the border (0 to disable)")]
        public int BorderWidth
        {
            get { return borderWidth; }
            set 
            { 
                // Negative widths are stored as 0, which turns off the rectangular border.
                borderWidth = value >= 0 ? value : 0;
                _buildGraphicTest();
            }
        }

        /// <summary>
        /// Get/Set property to gain access the <c>borderColorOutside</c> member variable.  This
        /// property specifies the color that will exist towards an exterior edge of the border.
        /// </summary>
        [Category("Border"), DisplayName("Border Color (Outside)"), Description("Color used to fill the outer edge of the border")]
        public Color BorderColorOutside
        {
            get { return borderColorOutside; }
            set 
            { 
                borderColorOutside = value;
                _buildGraphicTest();
            }
        }

        /// <summary>
        /// Get/Set property to gain access the <c>borderColorInside</c> member variable.  This
        /// property specifies the color that will exist towards an interior edge of the border.
        /// </summary>
        [Category("Border"), DisplayName("Border Color (Inside)"), Description("Color used to fill the inner edge of the border")]
        public Color BorderColorInside
        {
            get { return borderColorInside; }
            set 
            { 
                borderColorInside = value;
                _buildGraphicTest();
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// This public method serves as a helper method to simplify the initalization 
        /// process by avoiding the requirement of passing in the DeviceObject.
        /// </summary>
		public void Initialize() { if (iVar != null) Initialize(iVar.ReferenceObject); }

        /// <summary>
        /// This public method assigns the IDeviceObject that will be used by the specific
        /// DeviceControl subclasses.  This will need to be overridden by subclasses to
        /// implement the semantics of exactly how that IDeviceObject will be used.  In general,
        /// calls to this method and its overridden versions will require proper foreground
        /// handling within the calling app.
        /// </summary>
        /// <param name="pIObj">The IDeviceObject created and cached by the calling app.</param>
        public virtual bool Initialize(IDeviceObject pIObj) 
        {
            // Reports whether a different device object was assigned, so an override can skip work
            // when the same object is passed again.
            didChange = devObj != pIObj;

            Tag = pIObj;
            devObj = pIObj;
            // A null device object disables the control, and the parameterless Paint then draws
            // nothing.
            enabled = pIObj != null;

            _buildGraphic();

            return didChange;
        }

        /// <summary>
        /// This method must must be overridden by the specific subclasses to exhibit the desired
        /// behavior for updating a specific control at an interval.
        /// </summary>
        /// <param name="res">The device update object from the calling app.</param>
        public virtual void RefreshOutput(ICoreResults res) { }

        /// <summary>
        /// This method must must be overridden by the specific subclasses to exhibit the desired
        /// behavior for updating a specific control at an interval.
        /// </summary>
        /// <param name="res">The object from the calling app (has no special type).</param>
        public virtual void IRefreshOutput(Object res) { }

        /// <summary>
        /// This method triggers a repaint of the control and its children.  Each generation
        /// of repaints is based on the X-Y starting points for the bounds of the control, 
        /// treated as 0,0 by itself.  If true positioning will be required, then use the
        /// method defined in the <c>Paint(Graphics, int, int)</c> overload.
        /// </summary>
        /// <param name="gr">The object used to handle the drawing process.</param>
        public virtual void Paint(Graphics gr) { if (IsEnabled) Paint(gr, Bounds.Left, Bounds.Top); }

        /// <summary>
        /// This method triggers a repaint of the control and its children and uses the X-Y
        /// position provided to set the bounds of the control.
        /// </summary>
        /// <param name="gr">The object used to handle the drawing process.</param>
        /// <param name="left">The X-axix hoizontal offset in pixels for the object.</param>
        /// <param name="top">The Y-axis vertical offset in pixels for the object.</param>
        public virtual void Paint(Graphics gr, int left, int top) { }

        /// <summary>
        /// This method allows for custom behaviors when the left button on the mouse is 
        /// clicked over a specific location of the control, assuming that control can permit
        /// (such as a button).
        /// </summary>
        /// <param name="e">The EventArgs provided to the calling app for the mouse event.</param>
        /// <param name="isPolling">The Boolean flag used to signal the backround polling.</param>
        /// <param name="ctx">The DeviceContext construct to reference the IPC service.</param>
        public virtual void DoMouseDown(MouseEventArgs e, Boolean isPolling, DeviceContext ctx) { }
        #endregion

        #region Event Handling
        /// <summary>
        /// This event handling code defines what happens for children within the composite
        /// control when the layout for each grandchild has initialized.
        /// </summary>
        protected override void InitLayout()
        {
            base.InitLayout();

            // Rebuilds triggered by property changes before layout are skipped at runtime, so
            // property setters called during construction do not build graphics for a control that
            // is not sized yet.
            isInitialized = true;
        }

        /// <summary>
        /// This event handling code is called when the control is resized to allow subclasses
        /// to have the background repainted when the height and width change.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            _buildGraphicTest();
        }

        /// <summary>
        /// This event handling code is called when the control's <c>BackColor</c> changes to allow 
        /// subclasses to have their repainted with the new base color.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            _buildGraphicTest();
        }

        /// <summary>
        /// This event handling code is called when the control's <c>ForeColor</c> changes to allow 
        /// subclasses to have their repainted with the new text color.
        /// </summary>
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);

            _buildGraphicTest();
        }

        /// <summary>
        /// This event handling code is called when the control's <c>Text</c> property changes to allow 
        /// subclasses to have their repainted with the new text.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            _buildGraphicTest();
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// This method is overridden by subclasses to draw their specific graphic into the
        /// <c>BackgroundImage</c> of the control.
        /// </summary>
        protected virtual void _buildGraphic() { }

        /// <summary>
        /// This method resets the graphic of every child DeviceControl.
        /// </summary>
        protected virtual void _resetGraphic()
        {
            // Only DeviceControl children are reset; any other child controls are left alone.
            foreach (Control child in Controls)
                if (child is DeviceControl)
                    ((DeviceControl)child)._resetGraphic();
        }

        /// <summary>
        /// This helper method performs a <c>_buildGraphic()</c> based on whether the instance
        /// of DeviceControl is in design mode or is fully initialized and loaded.
        /// </summary>
        protected void _buildGraphicTest()
        {
            // The designer rebuilds at once so property edits show without the control being
            // initialized.
            if (DesignMode)
                _buildGraphic();
            else if (isInitialized)
                _buildGraphic();
        }

        /// <summary>
        /// This method is called to serve as a preflight check of whether the various
        /// properties and Control rendering characteristics align on an instance of a 
        /// DeviceControl derivative such that a specific graphic can be drawn into the
        /// <c>BackgroundImage</c> of the object.
        /// </summary>
        /// <param name="ctrl">The instance of the DeviceControl derivative being checked.</param>
        /// <returns>True if the control is large enough to support all of its properties and free-hand Graphics into <c>BackgroundImage</c>.</returns>
        protected static Boolean canBuild(DeviceControl ctrl)
        {
            // The border needs at least three widths in each dimension so a face is left inside;
            // with no border a 10 pixel floor applies. Example: BorderWidth 4 gives minSize 12, so
            // a 12x40 control fails and 13x40 passes.
            Int32 minSize = ctrl.borderWidth > 0 ? ctrl.BorderWidth * 3 : 10;

            return ctrl.Width > minSize && ctrl.Height > minSize;
        }

        /// <summary>
        /// This method sets up an interioir defenition for the border, based on the border width and control size.
        /// </summary>
        protected static Graphics getInitialLayer(DeviceControl ctrl, out Rectangle inner)
        {
            inner = Rectangle.Empty;

            // The old bitmap is released before a new one is built, because every resize or colour
            // change reaches here and would otherwise keep one unmanaged bitmap per rebuild.
            if (ctrl.BackgroundImage != null)
                ctrl.BackgroundImage.Dispose();

            ctrl.BackgroundImage = null;

            // Same size rule as canBuild; when it fails this returns null and leaves
            // BackgroundImage null, so callers must check for null before drawing.
            Int32 minSize = ctrl.borderWidth > 0 ? ctrl.BorderWidth * 3 : 10;

            if (ctrl.Width > minSize && ctrl.Height > minSize)
            {
                // The bitmap becomes the BackgroundImage and is disposed on the next rebuild; the
                // returned Graphics is not disposed here, so the caller owns it and must dispose
                // it.
                Bitmap bmp = new Bitmap(ctrl.Width, ctrl.Height);
                Graphics gr = Graphics.FromImage(bmp);

                gr.SmoothingMode = SmoothingMode.HighQuality;

                using (SolidBrush bgBack = new SolidBrush(ctrl.BackColor))
                {
                    gr.FillRectangle(bgBack, 0, 0, ctrl.Width, ctrl.Height);
                    bgBack.Dispose();
                }

                // The type order matters: DeviceButtonStream always gets a rectangular border,
                // DeviceGaugeRound never does here because it draws its own round border, and
                // every other control gets one only when BorderWidth is above zero.
                if (ctrl is DeviceButtonStream)
                    inner = drawBorderRect(bmp, ctrl);
                else if (ctrl is DeviceGaugeRound)
                    inner = new Rectangle(0, 0, ctrl.Width, ctrl.Height);
                else if (ctrl.borderWidth > 0)
                    inner = drawBorderRect(bmp, ctrl);
                else
                    inner = new Rectangle(0, 0, ctrl.Width, ctrl.Height);

                ctrl.BackgroundImage = bmp;

                return gr;
            }

			return null;
        }

        /// <summary>
        /// This method sets up an interioir defenition for the border, based on the border width and control size.
        /// </summary>
        protected static Graphics getInitialLayer(DeviceControl ctrl, out Rectangle inner, Boolean isVertical)
        {
            inner = Rectangle.Empty;

            if (ctrl.BackgroundImage != null)
                ctrl.BackgroundImage.Dispose();

            ctrl.BackgroundImage = null;

            Int32 minSize = ctrl.borderWidth > 0 ? ctrl.BorderWidth * 3 : 10;

            if (ctrl.Width > minSize && ctrl.Height > minSize)
            {
                Int32 bw = ctrl.borderWidth;

                // The interior excludes the border on every side. Example: a 100x40 control with
                // BorderWidth 5 gives an inner rectangle at 5,5 sized 90x30.
                inner = new Rectangle(bw, bw, 
                    ctrl.Width - bw * 2, 
                    ctrl.Height - bw * 2);

                Bitmap bmp = new Bitmap(ctrl.Width, ctrl.Height);
                Graphics gr = Graphics.FromImage(bmp);

                gr.SmoothingMode = SmoothingMode.HighQuality;

                // The gradient covers only half the interior along the chosen axis, and TileFlipXY
                // mirrors it into the other half, so the colour runs from BackColor at one edge to
                // BorderColorInside at the centre and back. Example: a vertical 90x30 interior
                // gives a 45x30 tile.
                Int32 x = isVertical ? inner.Width / 2 : inner.Width;
                Int32 y = isVertical ? inner.Height : inner.Height / 2;

                Rectangle smaller = new Rectangle(inner.Left, inner.Top, x, y);
                // 180 degrees runs the blend horizontally across a vertical control; 270 runs it
                // vertically across a horizontal one.
                Single deg = isVertical ? 180 : 270;

                using (LinearGradientBrush bgInner =
                        new LinearGradientBrush(smaller, ctrl.BackColor, ctrl.BorderColorInside, deg))
                {
                    bgInner.WrapMode = WrapMode.TileFlipXY;
                    gr.FillRectangle(bgInner, inner);
                    bgInner.Dispose();
                }

                // The interior gradient is painted first so the border drawn next covers its
                // edges; inner is then replaced by the rectangle the border returns.
                if (ctrl is DeviceButtonStream)
                    inner = drawBorderRect(bmp, ctrl);
                else if (ctrl is DeviceGaugeRound)
                    inner = new Rectangle(0, 0, ctrl.Width, ctrl.Height);
                else if (ctrl.borderWidth > 0)
                    inner = drawBorderRect(bmp, ctrl);
                else
                    inner = new Rectangle(0, 0, ctrl.Width, ctrl.Height);

                ctrl.BackgroundImage = bmp;

                return gr;
            }

			return null;
        }

        /// <summary>
        /// This method returns the configured ColorBlend for the border in the specified DeviceControl.
        /// </summary>
        /// <param name="ctrl">The DeviceControl that has the specific, relevant MFC properties.</param>
        /// <returns>The configured ColorBlend object for the border within the specified DeviceControl.</returns>
        protected static ColorBlend getBorderBlend(DeviceControl ctrl, Color merge)
        {
            ColorBlend blend = new ColorBlend();

            blend.Colors = new Color[] { 
                ctrl.borderColorOutside, 
                ctrl.borderColorInside, 
                merge,
                Color.Transparent };
            // Positions must match Colors one for one and start at 0 and end at 1, or GDI+ rejects
            // the blend. The outer colour turns into the inner colour within the first 8.5
            // percent, reaches the merge colour by 25 percent, and fades to transparent toward the
            // centre.
            blend.Positions = new Single[] { 0.0f, 0.085f, 0.25f, 1.0f };

            return blend;
        }

        /// <summary>
        /// Rounded buttons, toggles and LEDs typically have a double border with an anti-aliased gradient.
        /// This method draws that border given the relevant properties in the DeviceControl and a target
        /// Graphics object.
        /// </summary>
        /// <param name="gr">The Graphics object to target for drawing the border.</param>
        /// <param name="outer">The outer RectangleF for the border.</param>
        /// <param name="ctrl">The DeviceControl with the relevant border properties.</param>
        /// <param name="merge">The Color (from the DeviceControl.BackColor) for blending.</param>
        /// <returns>A RectangleF to define the inside/fill region of the border.</returns>
        protected static RectangleF drawBorderRound(Graphics gr, RectangleF outer, DeviceControl ctrl, Color merge)
        {
            Int32 bw = ctrl.borderWidth;

            // A width of 0 or 1 draws nothing and returns outer unchanged as the fill region.
            if (bw > 1)
            {
                // The inner ellipse is inset by the border width on each side. Example: a 60x60
                // outer at 0,0 with BorderWidth 4 gives 4,4 sized 52x52.
                RectangleF inner = new RectangleF(outer.X + bw, outer.Y + bw,
                    outer.Width - (bw * 2), outer.Height - (bw * 2));

				using (GraphicsPath inOn = new GraphicsPath())
				{
                inOn.AddEllipse(outer);
					inOn.AddEllipse(inner);

					// Alternate fill leaves the area inside the inner ellipse unfilled, so only
					// the ring between the two ellipses is painted.
					inOn.FillMode = FillMode.Alternate;

                using (PathGradientBrush pgb = new PathGradientBrush(inOn))
                {
                    pgb.WrapMode = WrapMode.Clamp;

                    // use merge in both critical locations for anti-aliasing
                    pgb.CenterColor = merge;
                    pgb.InterpolationColors = getBorderBlend(ctrl, merge);

					gr.FillPath(pgb, inOn);
                    pgb.Dispose();
                }

					inOn.Dispose();
                }

                return inner;
            }
            else
                return outer;
        }

        /// <summary>
        /// This method creates the border depicted from a flat / rectangular control.
        /// </summary>
        /// <param name="bmp">The Bitmap of the control to draw the border into.</param>
        /// <param name="ctrl">The DeviceControl that the border is being created for.</param>
        /// <returns>A rectangle describing the interior, visible area of the control after borders.</returns>
        protected static Rectangle drawBorderRect(Bitmap bmp, DeviceControl ctrl)
        {
            Int32 bw = ctrl.borderWidth;

            // With no border nothing is drawn, and the returned rectangle is the whole bitmap.
            if (bw > 0)
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    GraphicsPath path = new GraphicsPath();

                    // top

                    Rectangle a = new Rectangle(0, 0, bmp.Width, bw);

                    // The angle turns each side's gradient so it always runs from
                    // BorderColorOutside at the outer edge to BorderColorInside at the inner edge:
                    // 90 for top, 270 for bottom, 0 for left and 180 for right.
                    LinearGradientBrush brIn1 = new LinearGradientBrush(a,
                        ctrl.borderColorOutside, ctrl.borderColorInside, 90f);
                    brIn1.WrapMode = WrapMode.TileFlipXY;

                    // Each side is a trapezoid whose inner corners meet at diagonals, so adjoining
                    // sides share a mitred corner instead of overlapping.
                    path.AddLine(0, 0, bmp.Width, 0);
                    path.AddLine(bmp.Width, 0, bmp.Width - bw, bw);
                    path.AddLine(bmp.Width - bw, bw, bw, bw);
                    path.AddLine(bw, bw, 0, 0);

                    g.FillPath(brIn1, path);
                    brIn1.Dispose();
                    path.Dispose();

                    // bottom

                    a = new Rectangle(0, bmp.Height - bw, bmp.Width, bw);

                    brIn1 = new LinearGradientBrush(a,
                        ctrl.BorderColorOutside, ctrl.BorderColorInside, 270f);
                    brIn1.WrapMode = WrapMode.TileFlipXY;

                    path = new GraphicsPath();
                    
                    path.AddLine(bw, bmp.Height - bw, bmp.Width - bw, bmp.Height - bw);
                    path.AddLine(bmp.Width - bw, bmp.Height - bw, bmp.Width, bmp.Height);
                    path.AddLine(bmp.Width, bmp.Height, 0, bmp.Height);
                    path.AddLine(0, bmp.Height, bw, bmp.Height - bw);

                    g.FillPath(brIn1, path);
                    brIn1.Dispose();
                    path.Dispose();

                    // left

                    a = new Rectangle(0, 0, bw, bmp.Height);

                    brIn1 = new LinearGradientBrush(a,
                        ctrl.BorderColorOutside, ctrl.BorderColorInside, 0f);
                    brIn1.WrapMode = WrapMode.TileFlipXY;

                    path = new GraphicsPath();

                    path.AddLine(0, 0, bw, bw);
                    path.AddLine(bw, bw, bw, bmp.Height - bw);
                    path.AddLine(bw, bmp.Height - bw, 0, bmp.Height);
                    path.AddLine(0, bmp.Height, 0, 0);

                    g.FillPath(brIn1, path);
                    brIn1.Dispose();
                    path.Dispose();

                    // right

                    a = new Rectangle(bmp.Width - bw, 0, bw, bmp.Height);

                    brIn1 = new LinearGradientBrush(a,
                        ctrl.BorderColorOutside, ctrl.BorderColorInside, 180f);
                    brIn1.WrapMode = WrapMode.TileFlipXY;

                    path = new GraphicsPath();

                    path.AddLine(bmp.Width, 0, bmp.Width, bmp.Height);
                    path.AddLine(bmp.Width, bmp.Height, bmp.Width - bw, bmp.Height - bw);
                    path.AddLine(bmp.Width - bw, bmp.Height - bw, bmp.Width - bw, bw);
                    path.AddLine(bmp.Width - bw, bw, bmp.Width, 0);

                    g.FillPath(brIn1, path);
                    brIn1.Dispose();
                    path.Dispose();
                }
            }

            return new Rectangle(bw, bw, 
                    bmp.Width - (bw * 2),
                    bmp.Height - (bw * 2));
        }
        #endregion
    }
}
