/*
 * A Windows Forms control that hosts a Managed DirectX (Direct3D) device, draws whatever
 * I3DXContext is currently assigned, and turns mouse, wheel and keyboard input into camera moves,
 * rotations and zooms on that context. The device and sprite are created once in OnCreateControl
 * at runtime. Every frame goes through _deviceRender, which checks the device, clears it, lets the
 * context draw with the shared device and sprite, then presents, and resets the device after a
 * size change. A context must be assigned through Context first; every wrapper and input handler
 * does nothing without one. A 100 ms timer detects a resting pointer to open edge fly-in menus,
 * and a right-button drag draws an XOR frame in screen coordinates that becomes a zoom area on
 * release.
 */
namespace Mibedor.ICE.MFC {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.DirectX;
    using Microsoft.DirectX.Direct3D;

    /// <summary>
    /// Owns the Direct3D device and sprite, which are lent to the active context on every render;
    /// all camera state lives in the context, not in this control.
    /// </summary>
    internal class View3DX : Control {
	
        /// <summary>
        /// The hover timer runs from construction with a 100 ms period, but does nothing until a
        /// buttonless mouse move sets mouseHoverPhase to 0. UserPaint with AllPaintingInWmPaint
        /// routes all drawing through OnPaint, where the runtime path renders with Direct3D.
        /// </summary>
        public View3DX() {
            this.mouseHoverTimer.Tick += new EventHandler(this.mouseHoverTimer_Tick);
            this.mouseHoverTimer.Interval = 100;
            this.mouseHoverTimer.Enabled = true;

            // Set up a 3D graphics region, and redraw style
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }
        /// <summary>
        /// On explicit disposal the hover timer is released before the base control tears down its
        /// handle.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) this.mouseHoverTimer.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Each camera wrapper below forwards to the active context and does nothing when no
        /// context is set.
        /// </summary>
        public void MoveBy(float distX, float distY, float distZ) {
            if (this.context != null)
                this.context.CameraMoveBy(distX, distY, distZ);
        }
        public void MoveTo(float posX, float posY, float posZ) {
            if (this.context != null)
                this.context.CameraMoveTo(posX, posY, posZ);
        }
        public void MoveXBy(float dist) {
            if (this.context != null) 
                this.context.CameraMoveXBy(dist);
        }
        /// <summary>
        /// With no context the getter returns 0 and the setter discards the value; the same holds
        /// for the other position and rotation properties.
        /// </summary>
        public float PositionX {
            get { return this.context != null ? this.context.CameraPositionX : 0; }
            set {
                if (this.context != null) 
                    this.context.CameraPositionX = value;
            }
        }
        public void MoveYBy(float dist) {
            if (this.context != null)
                this.context.CameraMoveYBy(dist);
        }
        public float PositionY {
            get { return this.context != null ? this.context.CameraPositionY : 0; }
            set {
                if (this.context != null)
                    this.context.CameraPositionY = value;
            }
        }
        public void MoveZBy(float dist) {
            if (this.context != null)
                this.context.CameraMoveZBy(dist);
        }
        public float PositionZ {
            get { return this.context != null ? this.context.CameraPositionZ : 0; }
            set {
                if (this.context != null)
                    this.context.CameraPositionZ = value;
            }
        }
        public void RotateReset() {
            if (this.context != null)
                this.context.CameraRotateReset();
        }
        /// <summary>
        /// Forwards to the context's RotateBy, the rotation it inherits from I3DXObject, not
        /// CameraRotateBy; middle-button dragging uses the same call.
        /// </summary>
        public void RotateBy(float thetaX, float thetaY, float thetaZ) {
            if (this.context != null)
                this.context.RotateBy(thetaX, thetaY, thetaZ);
        }
        public void RotateTo(float thetaX, float thetaY, float thetaZ) {
            if (this.context != null)
                this.context.CameraRotateTo(thetaX, thetaY, thetaZ);
        }
        public void RotateXBy(float degrees) {
            if (this.context != null)
                this.context.CameraRotateXBy(degrees);
        }
        public float RotationX {
            get { return this.context != null ? this.context.CameraRotationX : 0; }
            set { if (this.context != null) this.context.CameraRotationX = value; }
        }
        public void RotateYBy(float degrees) {
            if (this.context != null)
                this.context.CameraRotateYBy(degrees);
        }
        public float RotationY {
            get { return this.context != null ? this.context.CameraRotationY : 0; }
            set { if (this.context != null) this.context.CameraRotationY = value; }
        }
        public void RotateZBy(float degrees) {
            if (this.context != null)
                this.context.CameraRotateZBy(degrees);
        }
        public float RotationZ {
            get { return this.context != null ? this.context.CameraRotationZ : 0; }
            set { if (this.context != null) this.context.CameraRotationZ = value; }
        }
        /// <summary>
        /// Draws only when the caller passes the context this view currently shows, so a context
        /// that is no longer assigned cannot trigger a frame here.
        /// </summary>
        public void Render(I3DXContext ctx) {
            if (this.context == ctx)
                this._deviceRender();
        }
        /// <summary>
        /// Assigning a context tells it the current client size at once, because otherwise it would
        /// learn the size only on the next resize. Assigning null detaches the view, and wrappers
        /// and input handlers then do nothing.
        /// </summary>
        public I3DXContext Context {
            get { return this.context; }
            set { 
                this.context = value;
                if (this.context != null)
                    this.context.Resize(this.ClientRectangle.Width, this.ClientRectangle.Height); 
            }
        }
        /// <summary>
        /// Null until OnCreateControl has run at runtime; no device is created in the designer.
        /// </summary>
        public Device ScreenDevice {
            get { return this.device; }
        }

        #region - Private members -
        /// <summary>
        /// Kept so the device can be reset with a new back buffer size after
        /// DeviceNotResetException.
        /// </summary>
        private PresentParameters presentParams;
        internal Device device;
        /// <summary>
        /// Set once render state has been applied after a reset and cleared after each presented
        /// frame, so several DeviceReset events before the next frame apply the state only once.
        /// </summary>
        private bool hasReset = false;

        /// <summary>
        /// Local sprite object that is used to draw sprites
        /// </summary>
        internal Sprite sprite;
        /// <summary>
        /// The active context
        /// </summary>
        private I3DXContext context;
        // Translation data
        private Timer mouseHoverTimer = new Timer();
        /// <summary>
        /// Hover state: 0 means counting ticks, any other value means idle. The starting value of
        /// 10 keeps the timer idle until the first buttonless move.
        /// </summary>
        private int mouseHoverPhase = 10;
        /// <summary>
        /// Ticks counted while the phase is 0; every buttonless move sets it back to zero.
        /// </summary>
        private int mouseHoverTicks = 0;
        /// <summary>
        /// Previous mouse position in client coordinates, used for drag deltas; it starts at
        /// int.MinValue so it differs from any real position.
        /// </summary>
        private Point mouseLastPos = new Point(int.MinValue, int.MinValue);
        /// <summary>
        /// Counts frames that reached Present.
        /// </summary>
        private int numRender = 0;
        /// <summary>
        /// Right-drag zoom box in screen coordinates; X and Y of -1 with zero size mean no box is
        /// in progress, which is the state terminateBoxDrag restores.
        /// </summary>
        private Rectangle zoomArea = new Rectangle(-1, -1, 0, 0);

        #region ImplStructs

        /// <summary>
        /// A rectangle in a y-up space, so Bottom is Top minus Height. For Left 2, Top 10, Width 5
        /// and Height 4, Right is 7 and Bottom is 6.
        /// </summary>
        public struct RegionF {
            private float left, top, width, height;
            public RegionF(float x, float y, float w, float h) {
                this.left = x; this.top = y;
                this.width = w; this.height = h;
            }
            public float Left { get { return this.left; } }
            public float Top { get { return this.top; } }
            public float Right { get { return this.left + this.width; } }
            public float Bottom { get { return this.top - this.height; } }
            public float Width { get { return this.width; } }
            public float Height { get { return this.height; } }
            public override string ToString() {
                return string.Format("Left:{0} Top:{1} Right:{2} Bottom:{3}", this.left, this.top,
                    this.Right, this.Bottom);
            }
        }

        #endregion

        /// <summary>
        /// Builds a windowed hardware device on adapter 0, bound to this control. The automatic
        /// 24-bit depth buffer is what ClearFlags.ZBuffer clears each frame, and Immediate
        /// presentation does not wait for vertical sync. FpuPreserve keeps the FPU at double
        /// precision for the rest of the program. The sprite is created from the same device.
        /// </summary>
        private void _deviceCreate() {
            this.presentParams = new PresentParameters();
            this.presentParams.Windowed = true;
            this.presentParams.SwapEffect = SwapEffect.Discard;
            this.presentParams.EnableAutoDepthStencil = true;
            this.presentParams.AutoDepthStencilFormat = DepthFormat.D24X8;
            this.presentParams.PresentationInterval = PresentInterval.Immediate;
            // Allocate a 3D image rendering device
            this.device = new Device(0, DeviceType.Hardware, this, 
                CreateFlags.HardwareVertexProcessing | CreateFlags.FpuPreserve, this.presentParams);
            this.sprite = new Sprite(this.device);
            // Handle events that cause interruption in DirectX flow
            this.device.DeviceLost += new EventHandler(this.device_DeviceLost);
            this.device.DeviceReset += new EventHandler(this.device_DeviceReset);
            this.device.DeviceResizing += new CancelEventHandler(this.device_DeviceResizing);
        }
        /// <summary>
        /// Cancels the automatic resize reset while the view area is invalid (design mode, or 100
        /// px or less either way), which keeps the device at its old size; _deviceRender also
        /// declines to draw then.
        /// </summary>
        private void device_DeviceResizing(object sender, CancelEventArgs e) {
            e.Cancel = !this._isViewAreaValid;
        }
        /// <summary>
        /// Runs after every device reset, including the one _deviceRender requests. The context
        /// resets first so it can rebuild its own resources; if that throws, the error is posted
        /// and the render state below is still applied. The render state is set again here because
        /// a reset returns device state to its defaults.
        /// </summary>
        private void device_DeviceReset(object sender, EventArgs e) {
            if (this.hasReset == false) {
                // Set the render state: solid fill without lighting
                if (this.context != null)
                    try {
                        this.context.Reset();
                    }
                    catch (Exception ex) {
                        Program.PostException(ex, true);
                    }
                this.device.RenderState.FillMode = FillMode.Solid;
                this.device.RenderState.CullMode = Cull.None;
                this.device.RenderState.DitherEnable = false;
                this.device.RenderState.MultiSampleAntiAlias = true;
                this.device.RenderState.AlphaBlendEnable = true;
                this.device.RenderState.AlphaBlendOperation = BlendOperation.Add;
                this.device.RenderState.Lighting = false;
                this.device.RenderState.Ambient = Color.Orange;
                this.hasReset = true;
            }
        }
        private void device_DeviceLost(object sender, EventArgs e) {
            // Nothing to do during loss of device, but this function must exist
        }
        /// <summary>
        /// Draws one frame only if the device, sprite and context exist and the view area is valid.
        /// TestCooperativeLevel throws before BeginScene when the device is lost or needs a reset,
        /// so no scene is begun on an unusable device.
        /// </summary>
        private void _deviceRender() {
            if (this.device != null && this.sprite != null && this.context != null)
            if (this._isViewAreaValid)
                try {
                    // Test that device is valid to use
                    this.device.TestCooperativeLevel();
                    // Attempt scene rendering
                    this.device.BeginScene();
                    // Clears color to BackColor and depth to 1.0, the far plane.
                    this.device.Clear(ClearFlags.Target | ClearFlags.ZBuffer, this.BackColor, 1.0f, 0);

                    // Errors from the context's drawing are posted without leaving the frame, so
                    // EndScene and Present still run and each BeginScene stays paired.
                    try {
                        if (this.context != null)
                            this.context.Render(this.device, this.sprite);
                    }
                    catch (Exception ex) {
                        Program.PostException(ex, true);
                    }

                    this.device.EndScene();
                    this.device.Present();
                    // A frame was presented, so the next DeviceReset will apply render state
                    // again.
                    this.hasReset = false;
                    this.numRender++;
                }
                catch (DeviceLostException) {
                    // Nothing we can do until device is restored.
                    return;
                }
                catch (DeviceNotResetException) {
                    // Attempt to reset the device with changed presentation parameters (size)
                    this.presentParams.BackBufferWidth = this.ClientRectangle.Width;
                    this.presentParams.BackBufferHeight = this.ClientRectangle.Height;
                    // Resetting with the client-sized back buffer raises DeviceReset, which
                    // restores render state; drawing resumes on the next call, not during this
                    // one.
                    this.device.Reset(this.presentParams);
                }
                catch (Exception ex) {
                    Program.PostException(ex, true);
                }
        }
        #endregion

        #region - Message handlers -

        /// <summary>
        /// Errors from base resize handling are swallowed so the context still receives the new
        /// size.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            try {
                base.OnResize(e);
            }
            catch {
            }
            if (this.context != null) 
                this.context.Resize(this.ClientRectangle.Width, this.ClientRectangle.Height);
        }
        /// <summary>
        /// Creates the device only at runtime and only once; if the handle is created again, the
        /// existing device is kept.
        /// </summary>
        protected override void OnCreateControl() {
            base.OnCreateControl();
            // The device is only created at runtime
            if (this.DesignMode == false) {
                // Only create device once, when the window is first created
                if (this.device == null) 
                    this._deviceCreate();
            }
        }
        /// <summary>
        /// A double-click zooms so that all objects are shown, then redraws at once.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e) {
            if (this.context != null) {
                this.context.CameraZoomAll();
                this._deviceRender();
            }
        }
        /// <summary>
        /// The left button goes to the context. The right button ends any earlier box, captures the
        /// mouse so that moves and the release still arrive when outside the control, and anchors
        /// the box at the press point in screen coordinates. The middle button needs no setup,
        /// since rotation uses only deltas.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            if (this.context != null) {
                if (e.Button == MouseButtons.Left)
                    this.context.MouseDown(this.device, e);
                else if (e.Button == MouseButtons.Right) {
                    this.terminateBoxDrag();
                    this.Capture = true;
                    this.zoomArea.Location = this.PointToScreen(e.Location);
                }
            }
        }
        /// <summary>
        /// Buttonless moves restart the hover countdown and let the context hit-test, redrawing if
        /// it asks. Moves with a button held are handled only when the position changed since the
        /// last event.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            // if not focused, then assign focus
            if (this.Focused == false) this.Focus();
            if (e.Button == MouseButtons.None) {
                this.mouseHoverPhase = this.mouseHoverTicks = 0;
                if (this.context != null)
                    if (this.context.MouseMove(this.device, e))
                        this._deviceRender();
            }
            else if (e.X != this.mouseLastPos.X || e.Y != this.mouseLastPos.Y) {
                // Handle mouse movements in drag mode
                float diffX = e.X - this.mouseLastPos.X;
                // Deltas in pixels from the previous event; the stored position below is updated
                // on every event, dragged or not.
                float diffY = e.Y - this.mouseLastPos.Y;
                if (this.context != null) {
                    // Left pan
                    if (e.Button == MouseButtons.Left) {
                        // A left drag pans by the raw pixel deltas; for example, a 5 px drag to
                        // the right moves the camera by 5 on X.
                        this.context.CameraMoveBy(diffX, diffY, 0);
                        this._deviceRender();
                    }
                    // Right zoom, or box zoom
                    else if (e.Button == MouseButtons.Right) {
                        // Runs only while a box started in OnMouseDown is live. The frame is XOR
                        // drawn, so drawing the old box again erases it; the box is then resized
                        // and drawn anew. Dragging left of or above the anchor clamps width or
                        // height to 0.
                        if (this.Capture == true && this.zoomArea.X >= 0 && this.zoomArea.Y >= 0) {
                            this.drawFocusRect();
                            Point screenPoint = this.PointToScreen(e.Location);
                            int w = screenPoint.X - this.zoomArea.X, h = screenPoint.Y - this.zoomArea.Y;
                            this.zoomArea.Width = w < 0 ? 0 : w;
                            this.zoomArea.Height = h < 0 ? 0 : h;
                            if (this.context.MouseMove(this.device, e))
                                _deviceRender();
                            this.drawFocusRect();
                        }
                    }
                    // Middle drag to rotate
                    else if (e.Button == MouseButtons.Middle) {
                        // Vertical drag rotates about X and horizontal drag about Y, at 0.25 per
                        // pixel with the horizontal sign reversed: 8 px to the right gives -2 on
                        // Y.
                        this.context.RotateBy(diffY * 0.25f, -(diffX * 0.25f), 0);
                        this._deviceRender();
                    }
                    // Not recognized button, reset mouse hover
                    else {
                        // Restarts the hover countdown, as a buttonless move would.
                        this.mouseHoverPhase = 0;
                        this.mouseHoverTicks = 0;
                    }
                }
            }
            // Preserve this position for the next time
            this.mouseLastPos.X = e.X;
            this.mouseLastPos.Y = e.Y;
            // Pass to base class for handling
            base.OnMouseMove(e);
        }
        /// <summary>
        /// A right release ends a box drag. The frame is erased; a box larger than 5 px in both
        /// directions is converted to client coordinates and passed to CameraZoomToArea, and a
        /// smaller one is dropped. Without a live box of at least 1 by 1, the release is forwarded
        /// to the context's MouseDown.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            if (this.context != null) {
                // On right up in area select mode, perform a camera zoom to area function
                if (e.Button == MouseButtons.Right) {
                    if (this.Capture == true && this.zoomArea.Width >= 1 && this.zoomArea.Height >= 1) {
                        this.drawFocusRect();
                        if (this.zoomArea.Width > 5 && this.zoomArea.Height > 5) {
                            Point p = this.PointToClient(this.zoomArea.Location);
                            Rectangle rect = new Rectangle(p.X, p.Y, this.zoomArea.Width, this.zoomArea.Height);
                            // Ends the drag before zooming; rect already holds the box.
                            this.terminateBoxDrag();
                            this.context.CameraZoomToArea(rect);
                            this._deviceRender();
                        }
                        else this.terminateBoxDrag();
                    }
                    else this.context.MouseDown(this.device, e);
                }
            }
        }
        /// <summary>
        /// The zoom step scales with distance: at a camera Z of -200 the factor is 10, and it never
        /// drops below 0.0001, so zooming still moves near Z 0. A negative Delta (wheel toward the
        /// user) passes the positive factor, and a positive Delta passes the negative one.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e) {
            if (this.context != null) {
                float zoomLevel = Math.Abs(this.context.CameraPositionZ);
                float zoomFactor = zoomLevel * 0.05f;
                if (zoomFactor < 0.0001f) zoomFactor = 0.0001f;
                if (e.Delta < 0)
                    this.context.CameraZoomOnPoint(e.X, e.Y, zoomFactor);
                else
                    this.context.CameraZoomOnPoint(e.X, e.Y, -zoomFactor);
                this._deviceRender();
            }
        }
        /// <summary>
        /// Entering hides any fly-in menus and takes focus so that key chords reach ProcessCmdKey.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e) {
            // Forward to base class for standard processing
            base.OnMouseEnter(e);
            if (this.context != null)
                this.context.HideFlyIns();
            // Set the focus to this window to keep key events going to us
            this.Focus();
        }
        /// <summary>
        /// Redraws only if the context reports a change, then hands focus to the parent.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e) {
            if (this.context != null) {
                if (this.context.MouseLeave(this.device, e))
                    this._deviceRender();
            }
            // Assign focus to our container
            this.Parent.Focus();
        }
        /// <summary>
        /// At runtime the background is not erased, since the Direct3D frame covers the client
        /// area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent) {
            // Call to base only within design, since runtime is direct DirectX paint
            if (this.DesignMode)
                base.OnPaintBackground(pevent);
        }
        /// <summary>
        /// Every runtime paint renders a full frame through the device.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            // Call to base only within design, since runtime is direct DirectX paint
            if (this.DesignMode)
                base.OnPaint(e);
            else
                this._deviceRender();
        }
        /// <summary>
        /// Maps key chords to context commands and redraws once for any chord it recognises. The
        /// case values are Keys combinations: RButton|MButton|Space equals Up, Back|Space equals
        /// Down, LButton|RButton|MButton|Space equals Right, and LButton|MButton|Space equals Left.
        /// Ctrl with an arrow rotates by 0.125; plain arrows move by 1, Shift arrows by 10 and
        /// Ctrl+Shift arrows by 50. Right moves X negative and Up moves Y positive.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // Process the key depend upon camera context, camera must exist
            if (this.context != null) {
                bool retVal = true;
                switch (keyData) {
                    // Reset the rotation
                    case Keys.Space | Keys.Shift:
                        // Shift+Space resets the context's own rotation through RotateReset, not
                        // CameraRotateReset.
                        this.context.RotateReset();
                        break;
                    // Zoom all objects to screen
                    case Keys.Space | Keys.Shift | Keys.Control:
                        this.context.CameraZoomAll();
                        break;
                    // Zoom to best fit
                    case Keys.Space | Keys.Control:
                        this.context.CameraZoomBestFit();
                        break;
                    // Rotate !
                    case Keys.RButton | Keys.MButton | Keys.Space | Keys.Control:
                        // Ctrl+Up.
                        this.context.RotateXBy(0.125f);
                        break;   // Accellerated
                    // Ctrl+Down.
                    case Keys.Back | Keys.Space | Keys.Control:
                        this.context.RotateXBy(-0.125f);
                        break;  // Accellerated
                    // Ctrl+Right.
                    case Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Control:
                        this.context.RotateYBy(0.125f);
                        break;     // Accellerated
                    // Ctrl+Left.
                    case Keys.LButton | Keys.MButton | Keys.Space | Keys.Control:
                        this.context.RotateYBy(-0.125f);
                        break;    // Accellerated
                    // Pan left
                    case Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift | Keys.Control:
                        // Ctrl+Shift+Right.
                        this.context.CameraMoveXBy(-50);
                        break;// Accellerated
                    // Pan right
                    case Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift | Keys.Control:
                        // Ctrl+Shift+Left.
                        this.context.CameraMoveXBy(50);
                        break;    // Accellerated
                    // Pan up
                    case Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift | Keys.Control:
                        // Ctrl+Shift+Up.
                        this.context.CameraMoveYBy(50);
                        break;    // Accellerated
                    // Pan down
                    case Keys.Back | Keys.Space | Keys.Shift | Keys.Control:
                        // Ctrl+Shift+Down.
                        this.context.CameraMoveYBy(-50);
                        break;   // Accellerated
                    // Pan left
                    case Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift:
                        // Shift+Right.
                        this.context.CameraMoveXBy(-10);
                        break;
                    // Pan right
                    case Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift:
                        // Shift+Left.
                        this.context.CameraMoveXBy(10);
                        break;
                    // Pan up
                    case Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift:
                        // Shift+Up.
                        this.context.CameraMoveYBy(10);
                        break;
                    // Pan down
                    case Keys.Back | Keys.Space | Keys.Shift:
                        // Shift+Down.
                        this.context.CameraMoveYBy(-10);
                        break;
                    // Pan appropriately with standard keys
                    case Keys.Right: this.context.CameraMoveXBy(-1); break;
                    case Keys.Left: this.context.CameraMoveXBy(1); break;
                    case Keys.Up: this.context.CameraMoveYBy(1); break;
                    case Keys.Down: this.context.CameraMoveYBy(-1); break;
                    // Unrecognised keys skip the redraw.
                    default: retVal = false; break;
                }
                // Request a re-rendering of the scene
                if (retVal) this._deviceRender();
            }
            // The key is passed to the base class even when a chord was handled here.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// After a buttonless move, ticks are counted at 100 ms each. The post-increment compares 0
        /// through 5 against 4, so the check passes on the sixth tick, about 0.6 s, and phase 1
        /// then keeps it from firing again until the next rest. With a context and the pointer
        /// inside the client area, a 10 px band at an edge opens that edge's fly-in; left and right
        /// are tested first, so corners go to them. Anywhere else the context gets a hover at the
        /// pointer.
        /// </summary>
        private void mouseHoverTimer_Tick(object sender, EventArgs e) {
            int i = this.mouseHoverPhase;
            if (i == 0) {
                if (this.mouseHoverTicks++ > 4) {
                    this.mouseHoverPhase = 1;
                    // Mouse hover functions
                    if (this.context != null) {
                        Point ptr = this.PointToClient(System.Windows.Forms.Control.MousePosition);
                        if (this.ClientRectangle.Contains(ptr)) {
                            if (ptr.X < this.ClientRectangle.Left + 10)
                                this.context.ShowFlyInMenu(E3DXFlyIn.Left);
                            else if (ptr.X > this.ClientRectangle.Right - 10)
                                this.context.ShowFlyInMenu(E3DXFlyIn.Right);
                            else if (ptr.Y < this.ClientRectangle.Top + 10)
                                this.context.ShowFlyInMenu(E3DXFlyIn.Top);
                            else if (ptr.Y > this.ClientRectangle.Bottom - 10)
                                this.context.ShowFlyInMenu(E3DXFlyIn.Bottom);
                            else
                                this.context.MouseHover(this.device, ptr);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws an XOR frame in screen coordinates, so drawing the same box twice erases it. Boxes
        /// of 5 px or less in either direction are not drawn, which matches the size test in
        /// OnMouseUp.
        /// </summary>
        private void drawFocusRect() {
            if (this.zoomArea.Width > 5 && this.zoomArea.Height > 5)
                System.Windows.Forms.ControlPaint.DrawReversibleFrame(zoomArea, Color.White, System.Windows.Forms.FrameStyle.Dashed);
        }
        /// <summary>
        /// Releases capture and restores the no-box sentinel that OnMouseMove checks.
        /// </summary>
        private void terminateBoxDrag() {
            this.Capture = false; 
            this.zoomArea.X = this.zoomArea.Y = -1;
            this.zoomArea.Height = this.zoomArea.Width = 0;
        }
        /// <summary>
        /// False in the designer, before the handle exists, or when the client area is 100 px or
        /// less in width or height; it gates both rendering and device resizing.
        /// </summary>
        private bool _isViewAreaValid {
            get {
                if (this.DesignMode == false)
                    return this.IsHandleCreated && this.ClientRectangle.Height > 100 && this.ClientRectangle.Width > 100;
                return false;
            }
        }
        #endregion
    
        #region - Interfaces -

        /// <summary>
        /// A scene object within a context: its position, rotation and scale, eight named corner
        /// points, its transform, and Reset and Render using the view's device and sprite.
        /// </summary>
        public interface I3DXObject {
            string Name { get; }
            bool Enabled { get; set; }
            void MoveBy(float distX, float distY, float distZ);
            void MoveTo(float posX, float posY, float posZ);
            void MoveXBy(float dist);
            float PositionX { get; set; }
            void MoveYBy(float dist);
            float PositionY { get; set; }
            void MoveZBy(float dist);
            float PositionZ { get; set; }
            Vector3 Position { get; }
            void RotateReset();
            void RotateBy(float thetaX, float thetaY, float thetaZ);
            void RotateTo(float thetaX, float thetaY, float thetaZ);
            void RotateXBy(float degrees);
            float RotationX { get; set; }
            void RotateYBy(float degrees);
            float RotationY { get; set; }
            void RotateZBy(float degrees);
            float RotationZ { get; set; }
            void ScaleBy(float factorX, float factorY);
            void ScaleTo(float factorX, float factorY);
            void ScaleXBy(float factor);
            float ScaleX { get; set; }
            void ScaleYBy(float factor);
            float ScaleY { get; set; }
            Vector3 LeftTopFront { get; }
            Vector3 RightTopFront { get; }
            Vector3 RightBottomFront { get; }
            Vector3 LeftBottomFront { get; }
            Vector3 LeftTopBack { get; }
            Vector3 RightTopBack { get; }
            Vector3 RightBottomBack { get; }
            Vector3 LeftBottomBack { get; }
            Matrix Transform { get; }
            void Reset();
            void Render(Device dev, Sprite sprite);
        }

        /// <summary>
        /// The scene a View3DX shows, extending I3DXObject with camera control, zoom commands,
        /// object management, and mouse and fly-in handling. The view calls Reset after device
        /// resets, Resize on size changes, and Render(Device, Sprite) each frame. It redraws when
        /// MouseMove or MouseLeave returns true.
        /// </summary>
        public interface I3DXContext : I3DXObject {
            E3DLayoputMode LayoutMode { get; set; }
            Control ViewArea { get; }
            void Render();
            void CameraMoveBy(float deltaX, float deltaY, float deltaZ);
            void CameraMoveTo(float distX, float distY, float distZ);
            void CameraMoveXBy(float dist);
            float CameraPositionX { get; set; }
            void CameraMoveYBy(float dist);
            float CameraPositionY { get; set; }
            void CameraMoveZBy(float dist);
            float CameraPositionZ { get; set; }
            void CameraRotateReset();
            void CameraRotateBy(float deltaX, float deltaY, float deltaZ);
            void CameraRotateTo(float thetaX, float thetaY, float thetaZ);
            void CameraRotateXBy(float degrees);
            float CameraRotationX { get; set; }
            void CameraRotateYBy(float degrees);
            float CameraRotationY { get; set; }
            void CameraRotateZBy(float degrees);
            float CameraRotationZ { get; set; }
            void CameraZoomOnPoint(int x, int y, float zoomFactor);
            void CameraZoomToArea(Rectangle area);
            void CameraZoomAll();
            void CameraZoomBestFit();
            void Resize(int width, int height);
            void AddObject(I3DXObject iObj);
            void RemoveObject(I3DXObject iObj);
            bool MouseDown(Device dev, MouseEventArgs e);
            bool MouseMove(Device dev, MouseEventArgs e);
            bool MouseLeave(Device dev, EventArgs e);
            bool MouseHover(Device dev, Point point);
            bool HasFlyIn(E3DXFlyIn flyinType);
            void ShowFlyInMenu(E3DXFlyIn flyinType);
            void HideFlyIns();
            bool IsInFrustum(Vector3 coord);
            RegionF ViewRegion { get; }
            LeftMouseAction DragType { get; }
            Device Device { get; }
        }
        /// <summary>
        /// A disposable drawable element that renders against a context rather than directly
        /// against a device.
        /// </summary>
        public interface I3DXArtifact : IDisposable {
            bool Enabled { get; set; }
            bool IsString { get; }
            void SetColor(Color color);
            void Reset();
            void Render(I3DXContext context);
        }

        #region ImplEnums

        /// <summary>
        /// The kind of value a context reports through DragType.
        /// </summary>
        public enum LeftMouseAction {
            MoveCamera,
            DrawBox,
            Rotate,
            None
        }
        
        /// <summary>
        /// The kind of value a context exposes through its LayoutMode property.
        /// </summary>
        public enum E3DLayoputMode {
            InlineSingle,
            InlineMulti,
            UnifiedSpace,
            _3DSpace
        }
        /// <summary>
        /// Screen edge of a fly-in menu; the hover timer picks one from a 10 px band at the
        /// matching edge.
        /// </summary>
        public enum E3DXFlyIn {
            Left,
            Top,
            Right,
            Bottom
        }
        #endregion

        #endregion

    }
}
