/*
 * Shows an operator dashboard whose designer-built device controls are all hidden and then drawn
 * by the parent. _updateSurface copies the background images of enabled controls into one cached
 * bitmap, and OnPaint draws that bitmap into a buffer, paints each enabled control's live part on
 * top, and renders the result. The constructor builds the index lists. OnResize creates the buffer
 * and bitmap. OnContentChanged binds each control to DeviceApp sections and rebuilds the bitmap.
 * While subscribed, each core data record updates control values and invalidates the dashboard.
 * Clicks are hit-tested by bounds and forwarded to the control that was hit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.DeviceUI.ClassC.GC
{
    /// <summary>
    /// Operator dashboard whose child controls are drawn by this class, not by Windows Forms.
    /// Static backgrounds are cached in one bitmap and live parts are painted on top into a buffer.
    /// Every child must derive from DeviceControl, because OnPaint casts each one.
    /// </summary>
    class Dashboard : Desktop.DeskContent
    {
        #region Local Member Variables
        /// <summary>
        /// Holds the off-screen frame, sized to the client area and tied to a Graphics from
        /// CreateGraphics. It stays null until the first resize that is not minimized, and while it
        /// is null OnPaint and OnPaintBackground fall back to the base class.
        /// </summary>
        private BufferedGraphics grafx;
        /// <summary>
        /// Filled by _capture in numeric order, so index 0 is button 1, whatever order the designer
        /// uses in Controls.
        /// </summary>
        private List<DeviceButtonStream> bStreams = new List<DeviceButtonStream>();
        /// <summary>
        /// Index i is bound by _mapDI0 to discrete input i of the device section.
        /// </summary>
        private List<DeviceDiscreteDisplay> bDI = new List<DeviceDiscreteDisplay>();        
	    /// <summary>
	    /// Twenty output displays. The device output index equals the list position, so reordering
	    /// the Add calls in _capture changes which output each display shows.
	    /// </summary>
	    private List<DeviceDiscreteDisplay> bDO = new List<DeviceDiscreteDisplay>();        
        /// <summary>
        /// Thirty-two lamps. _mapAlarms enables one lamp for each alarm setup, starting at index 0.
        /// </summary>
        private List<DeviceAlarmLamp> bAlms = new List<DeviceAlarmLamp>();
        /// <summary>
        /// Starts true so live updates are ignored until OnResize sees a client area of at least 10
        /// by 10 pixels.
        /// </summary>
        private bool minimized = true;
        /// <summary>
        /// Client-sized bitmap holding a black fill plus the static backgrounds of enabled
        /// controls. Each resize that is not minimized disposes and replaces it, and _updateSurface
        /// redraws into it.
        /// </summary>
        private Bitmap surface = null;
        /// <summary>
        /// Passed to each control's DoMouseDown, so clicks can act differently while live data is
        /// subscribed.
        /// </summary>
        private bool isPolling = false;
        #endregion


        /// <summary>
        /// Binds nothing to the device. Bindings, enable flags and button actions are set later,
        /// when OnContentChanged runs _mapControls.
        /// </summary>
        public Dashboard() : base()
        {
            InitializeComponent();

            // Gives every device control an unbound state before any device section is mapped to
            // it.
            foreach (Control c in this.Controls)
                if(c is DeviceControl)
                    ((DeviceControl) c).Initialize(null);

            // Must follow InitializeComponent, since it reads the designer fields.
            _capture();
        }

        #region Desktop.DeskContent implementation
        /// <summary>
        /// The passed object is ignored. Every call rebinds all controls from the current DeviceApp
        /// sections and redraws the cached background.
        /// </summary>
        public override void OnContentChanged(IDeviceObject pIObj)
        {
            _mapControls();
        }

        //Polling registration
        public override void SetPollingState(bool enable)
        {
            // Set before the listener is added, so a click arriving just after reports the new
            // state.
            isPolling = enable;
            // Subscribes with a null async object, which the handler receives as asyncObj and does
            // not read.
            if (enable)
                DeviceApp.AddCoreDataListener(onReceiveAnalysisCoreDataUpdate, null);
            else
                DeviceApp.RemoveCoreDataListener(onReceiveAnalysisCoreDataUpdate);
        }
        /// <summary>
        /// The dashboard polls the live results while it is shown and the port is open.
        /// </summary>
        public override void OnPrepareShow()
        {
            // If the port is offline, no subscription is made here; OnCommLinkStatusChanged
            // subscribes once the link comes up.
            base.OnPrepareShow();
            if (CommAPI.PortIsOnline) SetPollingState(true);
        }
        public override void OnPrepareHide()
        {
            // Unsubscribes whatever the port state, so a hidden dashboard gets no further updates.
            SetPollingState(false);
        }
        public override void OnCommLinkStatusChanged(bool newState)
        {
            // The link state is passed through as is: a lost link unsubscribes and a restored link
            // subscribes.
            SetPollingState(newState);
        }
        #endregion 

        #region Internal Controls Constructor
        /// <summary>
        /// Map internal controls to device control array
        /// </summary>
        private void _capture()
        {
            // List order is the binding order: button i shows product stream i.
            bStreams.Add(deviceButtonStream1); 
            bStreams.Add(deviceButtonStream2);
            bStreams.Add(deviceButtonStream3);
            bStreams.Add(deviceButtonStream4); 
            bStreams.Add(deviceButtonStream5); 
            bStreams.Add(deviceButtonStream6);
            bStreams.Add(deviceButtonStream7); 
            bStreams.Add(deviceButtonStream8);
            bStreams.Add(deviceButtonStream9);
            bStreams.Add(deviceButtonStream10);

            // Inputs are added in numeric order. The designer declares and adds them in a
            // different order, but only this list decides the binding.
            bDI.Add(deviceDiscreteInput1);
            bDI.Add(deviceDiscreteInput2);
            bDI.Add(deviceDiscreteInput3);
            bDI.Add(deviceDiscreteInput4);
            bDI.Add(deviceDiscreteInput5);
            bDI.Add(deviceDiscreteInput6);
            bDI.Add(deviceDiscreteInput7);
            bDI.Add(deviceDiscreteInput8);

            // Output index order is four V, four S, four R, then eight VI displays, so device
            // outputs 0 to 19 land in that order.
            bDO.Add(deviceDiscreteDisplayV1);
            bDO.Add(deviceDiscreteDisplayV2);
            bDO.Add(deviceDiscreteDisplayV3);
            bDO.Add(deviceDiscreteDisplayV4);
            bDO.Add(deviceDiscreteDisplayS1);
            bDO.Add(deviceDiscreteDisplayS2);
            bDO.Add(deviceDiscreteDisplayS3);
            bDO.Add(deviceDiscreteDisplayS4);
            bDO.Add(deviceDiscreteDisplayR1);
            bDO.Add(deviceDiscreteDisplayR2);
            bDO.Add(deviceDiscreteDisplayR3);
            bDO.Add(deviceDiscreteDisplayR4);
            bDO.Add(deviceDiscreteDisplayVI1);
            bDO.Add(deviceDiscreteDisplayVI2);
            bDO.Add(deviceDiscreteDisplayVI3);
            bDO.Add(deviceDiscreteDisplayVI4);
            bDO.Add(deviceDiscreteDisplayVI5);
            bDO.Add(deviceDiscreteDisplayVI6);
            bDO.Add(deviceDiscreteDisplayVI7);
            bDO.Add(deviceDiscreteDisplayVI8);

            // Lamp i shows alarm setup i.
            bAlms.Add(deviceAlarmLamp1);
            bAlms.Add(deviceAlarmLamp2);
            bAlms.Add(deviceAlarmLamp3);
            bAlms.Add(deviceAlarmLamp4);
            bAlms.Add(deviceAlarmLamp5);
            bAlms.Add(deviceAlarmLamp6);
            bAlms.Add(deviceAlarmLamp7);
            bAlms.Add(deviceAlarmLamp8);
            bAlms.Add(deviceAlarmLamp9);
            bAlms.Add(deviceAlarmLamp10);
            bAlms.Add(deviceAlarmLamp11);
            bAlms.Add(deviceAlarmLamp12);
            bAlms.Add(deviceAlarmLamp13);
            bAlms.Add(deviceAlarmLamp14);
            bAlms.Add(deviceAlarmLamp15);
            bAlms.Add(deviceAlarmLamp16);
            bAlms.Add(deviceAlarmLamp17);
            bAlms.Add(deviceAlarmLamp18);
            bAlms.Add(deviceAlarmLamp19);
            bAlms.Add(deviceAlarmLamp20);
            bAlms.Add(deviceAlarmLamp21);
            bAlms.Add(deviceAlarmLamp22);
            bAlms.Add(deviceAlarmLamp23);
            bAlms.Add(deviceAlarmLamp24);
            bAlms.Add(deviceAlarmLamp25);
            bAlms.Add(deviceAlarmLamp26);
            bAlms.Add(deviceAlarmLamp27);
            bAlms.Add(deviceAlarmLamp28);
            bAlms.Add(deviceAlarmLamp29);
            bAlms.Add(deviceAlarmLamp30);
            bAlms.Add(deviceAlarmLamp31);
            bAlms.Add(deviceAlarmLamp32);
        }
        #endregion
        #region Device Object Initialization to IDataVariant device.
        /// <summary>
        /// Device control initialization to device section.
        /// </summary>
        private void _mapControls()
        {
            // static and ui state items
            deviceClock1.Initialize(null);

            // Plain assignment replaces any earlier action, so calling _mapControls again on each
            // content change does not stack handlers.
            deviceButtonAbortStrm.OnUserPress = DeviceApp.AbortCurrentStream;
            deviceButtonResetStrmSeq.OnUserPress = DeviceApp.ResetStreamSequence;
            deviceButtonRunStreamSeq.OnUserPress = DeviceApp.RunStreamSequence;
            deviceButtonHaltAnalysis.OnUserPress = DeviceApp.HaltAnalysis;
            deviceButtonCancelHalt.OnUserPress = DeviceApp.UnhaltAnalysis;            
            deviceButtonClearLatches.OnUserPress = DeviceApp.ClearLatches;
            deviceButtonAbortAnalysis.OnUserPress = DeviceApp.AbortAnalysis;
            
            // Bound to no section. Its value is written directly by the live handler from analog
            // input 0.
            deviceGaugeRound1.Initialize(null);
            deviceGaugeRound1.IsEnabled = true;
            
            // Mapping must finish before _updateSurface, because the cached background only takes
            // controls whose IsEnabled is already set.
            _mapStreams();
            _mapDI0();
            _mapAlarms();

            // calculated items.
            ICalculationModulesC calcsc = DeviceApp[SectionCode.Setup_Calculator_Blocks] as ICalculationModulesC;

            // Only the first PID calculator block sets the caret. With no PID block the caret
            // keeps its earlier state.
            for (int i = 0; i < calcsc.Array.Count; i++)
            {
                ICalculationModuleC calc = calcsc.Array[i];
                if (calc.UnaryBlockType == edbCalculatorUnaryComplex.PID)
                {
                    // The caret is turned off while its colour and value change and turned back on
                    // afterwards. The block's first parameter becomes the caret position on the
                    // PID process bar.
                    devicePID1.Process.CaratEnable = false;
                    devicePID1.Process.CaratColor = Color.CadetBlue;
                    devicePID1.Process.CaratValue = calc.Param1;
                    devicePID1.Process.CaratEnable = true;
                    break;
                }
            }

            // Indices 0, 1 and 2 are read below, so this section needs at least three analog
            // outputs.
            IAnalogOuts aos = DeviceApp[SectionCode.Setup_Analog_Output] as IAnalogOuts;

            // The axis runs from the output's input zero to its input span. The live handler feeds
            // InputValue, so the bar and the axis share units.
            deviceAnalogIO1.AxisMaximum = aos.AnalogOutputs[0].InputSpan;
            deviceAnalogIO1.AxisMinimum = aos.AnalogOutputs[0].InputZero;
            // The axis limits are set before Initialize. Example: an output with input zero 4 and
            // input span 20 gives an axis from 4 to 20.
            deviceAnalogIO1.Initialize(aos.AnalogOutputs[0]);

            deviceAnalogIO2.AxisMaximum = aos.AnalogOutputs[1].InputSpan;
            deviceAnalogIO2.AxisMinimum = aos.AnalogOutputs[1].InputZero;
            deviceAnalogIO2.Initialize(aos.AnalogOutputs[1]);

            IAnalogIns ais = DeviceApp[SectionCode.Setup_Analog_Input] as IAnalogIns;
            // Process comes from analog input 1 and output from analog output 2. The live handler
            // reads the same indices, so change both places together.
            devicePID1.Initialize(ais.AnalogInputs[1], aos.AnalogOutputs[2]);

            // Enabling it puts its background in the cached surface and its live part in OnPaint.
            devicePID1.IsEnabled = true;
            // Shows zero until the first live record arrives.
            devicePID1.Process.Value = 0;
            devicePID1.Output.Value = 0;

            // Does nothing before the first non-minimized resize, because the surface bitmap does
            // not exist yet.
            _updateSurface();
        }

        private void _mapStreams()
        {
            IProductStreams inst = DeviceApp[SectionCode.Setup_Streams] as IProductStreams;
            // Binds at most ten buttons. Example: 7 configured streams give buttons 1 to 7 bound
            // and 8 to 10 disabled and hidden.
            int count = inst.Array.Count < bStreams.Count ? inst.Array.Count : bStreams.Count;
            int streamIndex = 0;
            // The loop counts with i but indexes with streamIndex. Both advance together, and
            // streamIndex carries on into the loop below, which starts at the first unbound
            // button.
            for (int i = 0; i < count; i++)
            {
                bStreams[streamIndex].IsEnabled = true;
                bStreams[streamIndex].Visible = true;
                bStreams[streamIndex].Initialize(inst.Array[streamIndex]);  streamIndex++;
            }
            // Leftover buttons are disabled so they are left out of the cached background and the
            // live refresh.
            while (streamIndex < bStreams.Count)
            {
                bStreams[streamIndex].IsEnabled = false;
                bStreams[streamIndex].Visible = false; streamIndex++;
            }            
        }
        private void _mapDI0()
        {
            IDiscreteIns dix = DeviceApp[SectionCode.Setup_Discrete_Input] as IDiscreteIns;
            // Only eight input displays exist, so the device must report no more than eight
            // discrete inputs.
            for (int i = 0; i < dix.DiscreteInputs.Count; i++)
                bDI[i].Initialize(dix.DiscreteInputs[i]);
            
            // Unlike the input loop, this one is driven by the display count, not by the device's
            // output count.
            IDiscreteOuts dox = DeviceApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
            // Loops over all 20 displays, so the device must supply at least 20 discrete outputs.
            for (int i = 0; i < bDO.Count; i++)
                bDO[i].Initialize(dox.DiscreteOutputs[i]);

        }
        private void _mapAlarms()
        {
            IAlarms alms = DeviceApp[SectionCode.Setup_Alarms] as IAlarms;

            // At most 32 lamps exist. Example: 20 alarm setups show lamps 1 to 20 and hide 21 to
            // 32.
            int alarmCount = alms.AlarmSetups.Count;
            int idx = 0;
            // Example: 0 alarm setups skip this loop and the next loop disables all 32 lamps.
            while (idx < alarmCount)
            {
                bAlms[idx].Initialize(alms.AlarmSetups[idx]);
                bAlms[idx].IsEnabled = true;
                bAlms[idx].Visible = true;
                idx++;
            }
            while (idx < bAlms.Count)
            {
                bAlms[idx].IsEnabled = false;
                bAlms[idx].Visible = false;
                idx++;
            }

        }

        #endregion

        #region Bitmap caching and MouseDownEvents
        /// <summary>
        /// Cache the background images (text, lines, etc) of enabled controls
        /// on one surface, not redrawing every control.
        /// </summary>
        private void _updateSurface()
        {
            // Null until OnResize allocates a bitmap for a non-minimized size.
            if (surface != null)
            {
                // The Graphics is disposed when the block ends, while the bitmap stays alive for
                // OnPaint.
                using (Graphics g = Graphics.FromImage(surface))
                {
                    // Clears the previous cache, so a control disabled since the last call leaves
                    // a black area. Black matches the dashboard's BackColor.
                    g.FillRectangle(Brushes.Black, 0, 0, surface.Width, surface.Height);

                    foreach (Control c in this.Controls)
                    {
                        if (c is DeviceControl)
                        {
                            // Each image is drawn unscaled at the control's Bounds, in client
                            // coordinates, which match the bitmap's pixel coordinates.
                            if (((DeviceControl)c).IsEnabled)
                                if (c.BackgroundImage != null)
                                    g.DrawImageUnscaled(
                                        c.BackgroundImage, c.Bounds);
                            // Every device control is hidden, whether enabled or not, so Windows
                            // never paints it as a child window. OnPaint draws it instead, and
                            // mouse input reaches OnMouseDown here. Visible set during mapping
                            // lasts only until this point.
                            c.Visible = false;
                        }
                    }
                }

                // Repaints with the new cached background.
                this.Invalidate();
            }
        }
        #region control mouse down event handler
        // pass to lamps, buttons, "gauge round", pid and streams
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The base handler runs first, so MouseDown subscribers see the click before any
            // control acts on it.
            base.OnMouseDown(e);
            // Children are hidden and receive no input, so hit-testing is done here by bounds. The
            // first child in Controls order whose bounds hold the point gets the click, and no
            // other child is tried.
            for (int i = 0; i < this.Controls.Count; i++)
            {
                Control c = this.Controls[i];
                // Hidden controls keep their Bounds, so this test still works. Example: the clock
                // spans y 4 to 34 and the gauge starts at y 30. Both cover (500, 32), and the
                // clock was added to Controls first, so it gets the click.
                if (c.Bounds.Contains(e.Location))
                {
                    if (c is DeviceControl)
                        ((DeviceControl)c).DoMouseDown(e, isPolling, DeviceApp.Context);
                    // A hit on a control that is not a DeviceControl still ends the search.
                    return;
                }
            }
        }
        #endregion
        #endregion
        #region Buffered Graphics/Drawing Services
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Example: a client area of 800 by 5 sets minimized, and the buffer, bitmap and live
            // updates stay as they were.
            Rectangle r = this.ClientRectangle;

            // A very small client area counts as minimized. The old buffers are kept and live
            // updates are skipped.
            minimized = (r.Width < 10 || r.Height < 10);

            // Both the buffer and the cached bitmap depend on the client size, so each resize
            // replaces them.
            if (!minimized)
            {
                // The old buffer is disposed before reallocation so repeated resizes do not hold
                // several frames.
                if (grafx != null)
                    grafx.Dispose();
                grafx = null;

                if (surface != null)
                    surface.Dispose();
                surface = null;

                BufferedGraphicsContext c = BufferedGraphicsManager.Current;
                // Lets the shared buffered graphics context hold a buffer of the whole client
                // area.
                c.MaximumBuffer = r.Size;

                // The buffer is tied to a Graphics of this control, so Render draws to the window
                // and not to the PaintEventArgs graphics.
                grafx = c.Allocate(this.CreateGraphics(), r);
                // Applies to everything painted into the buffer, both the cached bitmap copy and
                // each control's live drawing.
                grafx.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                // The new bitmap is empty, so the static backgrounds are drawn again at once.
                surface = new Bitmap(r.Width, r.Height);
                _updateSurface();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // With a buffer in place, OnPaint covers the whole area, so the background erase is
            // skipped to avoid flicker.
            if (grafx == null)
                base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Before the first resize that is not minimized there is no buffer, and the control
            // paints normally.
            if (grafx == null)
                base.OnPaint(e);
            else
            {
                // The buffer's Graphics lives from one frame to the next, so clip and transform
                // are reset and state from earlier drawing does not carry into this frame.
                grafx.Graphics.ResetClip();
                grafx.Graphics.ResetTransform();

                // Cached static backgrounds first, then the live parts of enabled controls on top
                // at each control's own position.
                grafx.Graphics.DrawImageUnscaled(surface, 0, 0);

                // Controls are painted in Controls order, so where two overlap, the one added
                // later draws on top. The gauge, added last, draws over the lower edge of the
                // clock.
                foreach (DeviceControl c in this.Controls)
                    if (c != null && c.IsEnabled)
                        c.Paint(grafx.Graphics, c.Bounds.Left, c.Bounds.Top);

                // Copies the finished frame to the screen in one step.
                grafx.Render();
            }
        }

        #endregion
        #region Async System Notification Handlers

        /// <summary>
        /// SharedPath Async Update Bus
        /// </summary>
        /// <param name="dRec"></param>
        /// <param name="asyncObj"></param>
        private void onReceiveAnalysisCoreDataUpdate(IDeviceSection dRec, object asyncObj)
        {
            // The section must be an ICoreResults. Otherwise rec is null and the first member
            // access throws.
            ICoreResults rec = dRec as ICoreResults;
            
            // Skipped while minimized. No buffer sized for the window exists yet, or the window is
            // too small to show anything.
            if (!minimized)
            {
                // Both controls read what they need from the whole record.
                deviceClock1.RefreshOutput(rec);
                deviceBoardTemperature1.RefreshOutput(rec);
                // Analog input 0 drives the detector gauge, whose designer axis runs from 0 to
                // 2500 mV.
                deviceGaugeRound1.Value = rec.AIs[0].OutputValue;

                // Disabled stream buttons are skipped, matching their absence from the cached
                // background and from OnPaint.
                for (int i = 0; i < bStreams.Count; i++)
                    if (bStreams[i].IsEnabled)
                        bStreams[i].RefreshOutput(rec);

                for (int i = 0; i < bDI.Count; i++)
                    if (bDI[i].IsEnabled)
                        bDI[i].RefreshOutput(rec);

                for (int i = 0; i < bDO.Count; i++)
                    if (bDO[i].IsEnabled)
                        bDO[i].RefreshOutput(rec);

                // Lamps are refreshed whether enabled or not, unlike the lists above.
                for (int i = 0; i < bAlms.Count; i++)
                    bAlms[i].RefreshOutput(rec);
                    
                // Refreshed from the same record as the other controls.
                deviceStreamSequence1.RefreshOutput(rec);
                // Indices match the PID binding in _mapControls: input 1 is the process value and
                // output 2 is the controller output.
                devicePID1.UpdateLive(
                    rec.AIs[1].OutputValue, rec.AOs[2].OutputValue);

                // use input value to align with set
                deviceAnalogIO1.Value = rec.AOs[0].InputValue;
                // Output 1 goes to the second bar, mirroring the bindings in _mapControls.
                deviceAnalogIO2.Value = rec.AOs[1].InputValue;
                // The controls only update their values here. The redraw happens in OnPaint.
                this.Invalidate();          
            }
        }
        #endregion

        #region Dispose and Component Construction

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container that the child controls were created with.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes the remaining Control resources.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dashboard));
            Mibedor.ICE.MFC.Decorations.Geometrics.BorderInformation borderInformation1 = new Mibedor.ICE.MFC.Decorations.Geometrics.BorderInformation();
            this.deviceDiscreteInput1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceBoardTemperature1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceBoardTemperature(this.components);
            this.deviceButtonStream7 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceButtonStream6 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceButtonStream5 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceButtonStream4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceButtonStream3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceButtonStream2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceButtonStream1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceButtonClearLatches = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonHaltAnalysis = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonAbortAnalysis = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonAbortStrm = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonResetStrmSeq = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonRunStreamSeq = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceStreamSequence1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceStreamSequence();
            this.devicePID1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePID(this.components);
            this.deviceAlarmLamp32 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp31 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp30 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp29 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp28 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp27 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp26 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp25 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp24 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp23 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp22 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp21 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp20 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp19 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp18 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp17 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp16 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp15 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp14 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp13 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp12 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp11 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp10 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp9 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp7 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp6 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp5 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceClock1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceClock(this.components);
            this.deviceGaugeRound1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound(this.components);
            this.deviceDiscreteInput5 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput6 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput7 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayS4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayS3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayS2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayS1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayV4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayV3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayV2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayV1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayR4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayR3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayR2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayR1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI7 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI6 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI5 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceAnalogIO1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAnalogIOX(this.components);
            this.deviceAnalogIO2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAnalogIOX(this.components);
            this.deviceButtonCancelHalt = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceButtonStream8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceButtonStream9 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceButtonStream10 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.SuspendLayout();
            // 
            // deviceDiscreteInput1
            // 
            this.deviceDiscreteInput1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput1.BackgroundImage")));
            this.deviceDiscreteInput1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput1.BorderWidth = 3;
            this.deviceDiscreteInput1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput1.IsEnabled = true;
            this.deviceDiscreteInput1.Location = new System.Drawing.Point(644, 69);
            this.deviceDiscreteInput1.Name = "deviceDiscreteInput1";
            this.deviceDiscreteInput1.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput1.TabIndex = 51;
            this.deviceDiscreteInput1.Text = "Discrete #1";
            this.deviceDiscreteInput1.DIOValue = true;
            this.deviceDiscreteInput1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceBoardTemperature1
            // 
            this.deviceBoardTemperature1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceBoardTemperature1.BackgroundImage")));
            this.deviceBoardTemperature1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceBoardTemperature1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceBoardTemperature1.BorderWidth = 3;
            this.deviceBoardTemperature1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceBoardTemperature1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceBoardTemperature1.InputColor = System.Drawing.Color.Gray;
            this.deviceBoardTemperature1.IsEnabled = true;
            this.deviceBoardTemperature1.Location = new System.Drawing.Point(643, 5);
            this.deviceBoardTemperature1.Name = "deviceBoardTemperature1";
            this.deviceBoardTemperature1.OutputColor = System.Drawing.Color.Cyan;
            this.deviceBoardTemperature1.Size = new System.Drawing.Size(90, 57);
            this.deviceBoardTemperature1.TabIndex = 50;
            this.deviceBoardTemperature1.Text = "deviceBoardTemperature1";
            this.deviceBoardTemperature1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceButtonStream7
            // 
            this.deviceButtonStream7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream7.BackgroundImage")));
            this.deviceButtonStream7.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonStream7.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonStream7.BorderWidth = 3;
            this.deviceButtonStream7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonStream7.ForeColor = System.Drawing.Color.White;
            this.deviceButtonStream7.IsEnabled = true;
            this.deviceButtonStream7.Location = new System.Drawing.Point(5, 226);
            this.deviceButtonStream7.Name = "deviceButtonStream7";
            this.deviceButtonStream7.ShownValue = 0F;
            this.deviceButtonStream7.ShowValue = false;
            this.deviceButtonStream7.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream7.TabIndex = 49;
            this.deviceButtonStream7.Text = "Stream";
            this.deviceButtonStream7.ValueDecimals = 0;
            this.deviceButtonStream7.ValueDigits = 0;
            // 
            // deviceButtonStream6
            // 
            this.deviceButtonStream6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream6.BackgroundImage")));
            this.deviceButtonStream6.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonStream6.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonStream6.BorderWidth = 3;
            this.deviceButtonStream6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonStream6.ForeColor = System.Drawing.Color.White;
            this.deviceButtonStream6.IsEnabled = true;
            this.deviceButtonStream6.Location = new System.Drawing.Point(5, 189);
            this.deviceButtonStream6.Name = "deviceButtonStream6";
            this.deviceButtonStream6.ShownValue = 0F;
            this.deviceButtonStream6.ShowValue = false;
            this.deviceButtonStream6.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream6.TabIndex = 48;
            this.deviceButtonStream6.Text = "Stream";
            this.deviceButtonStream6.ValueDecimals = 0;
            this.deviceButtonStream6.ValueDigits = 0;
            // 
            // deviceButtonStream5
            // 
            this.deviceButtonStream5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream5.BackgroundImage")));
            this.deviceButtonStream5.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonStream5.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonStream5.BorderWidth = 3;
            this.deviceButtonStream5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonStream5.ForeColor = System.Drawing.Color.White;
            this.deviceButtonStream5.IsEnabled = true;
            this.deviceButtonStream5.Location = new System.Drawing.Point(5, 152);
            this.deviceButtonStream5.Name = "deviceButtonStream5";
            this.deviceButtonStream5.ShownValue = 0F;
            this.deviceButtonStream5.ShowValue = false;
            this.deviceButtonStream5.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream5.TabIndex = 47;
            this.deviceButtonStream5.Text = "Stream";
            this.deviceButtonStream5.ValueDecimals = 0;
            this.deviceButtonStream5.ValueDigits = 0;
            // 
            // deviceButtonStream4
            // 
            this.deviceButtonStream4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream4.BackgroundImage")));
            this.deviceButtonStream4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonStream4.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonStream4.BorderWidth = 3;
            this.deviceButtonStream4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonStream4.ForeColor = System.Drawing.Color.White;
            this.deviceButtonStream4.IsEnabled = true;
            this.deviceButtonStream4.Location = new System.Drawing.Point(5, 115);
            this.deviceButtonStream4.Name = "deviceButtonStream4";
            this.deviceButtonStream4.ShownValue = 0F;
            this.deviceButtonStream4.ShowValue = false;
            this.deviceButtonStream4.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream4.TabIndex = 46;
            this.deviceButtonStream4.Text = "Stream";
            this.deviceButtonStream4.ValueDecimals = 0;
            this.deviceButtonStream4.ValueDigits = 0;
            // 
            // deviceButtonStream3
            // 
            this.deviceButtonStream3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream3.BackgroundImage")));
            this.deviceButtonStream3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonStream3.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonStream3.BorderWidth = 3;
            this.deviceButtonStream3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonStream3.ForeColor = System.Drawing.Color.White;
            this.deviceButtonStream3.IsEnabled = true;
            this.deviceButtonStream3.Location = new System.Drawing.Point(5, 77);
            this.deviceButtonStream3.Name = "deviceButtonStream3";
            this.deviceButtonStream3.ShownValue = 0F;
            this.deviceButtonStream3.ShowValue = false;
            this.deviceButtonStream3.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream3.TabIndex = 45;
            this.deviceButtonStream3.Text = "Stream";
            this.deviceButtonStream3.ValueDecimals = 0;
            this.deviceButtonStream3.ValueDigits = 0;
            // 
            // deviceButtonStream2
            // 
            this.deviceButtonStream2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream2.BackgroundImage")));
            this.deviceButtonStream2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonStream2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonStream2.BorderWidth = 3;
            this.deviceButtonStream2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonStream2.ForeColor = System.Drawing.Color.White;
            this.deviceButtonStream2.IsEnabled = true;
            this.deviceButtonStream2.Location = new System.Drawing.Point(5, 40);
            this.deviceButtonStream2.Name = "deviceButtonStream2";
            this.deviceButtonStream2.ShownValue = 0F;
            this.deviceButtonStream2.ShowValue = false;
            this.deviceButtonStream2.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream2.TabIndex = 44;
            this.deviceButtonStream2.Text = "Stream";
            this.deviceButtonStream2.ValueDecimals = 0;
            this.deviceButtonStream2.ValueDigits = 0;
            // 
            // deviceButtonStream1
            // 
            this.deviceButtonStream1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream1.BackgroundImage")));
            this.deviceButtonStream1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonStream1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonStream1.BorderWidth = 3;
            this.deviceButtonStream1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonStream1.ForeColor = System.Drawing.Color.White;
            this.deviceButtonStream1.IsEnabled = true;
            this.deviceButtonStream1.Location = new System.Drawing.Point(5, 3);
            this.deviceButtonStream1.Name = "deviceButtonStream1";
            this.deviceButtonStream1.ShownValue = 0F;
            this.deviceButtonStream1.ShowValue = false;
            this.deviceButtonStream1.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream1.TabIndex = 43;
            this.deviceButtonStream1.Text = "Stream";
            this.deviceButtonStream1.ValueDecimals = 0;
            this.deviceButtonStream1.ValueDigits = 0;
            // 
            // deviceButtonClearLatches
            // 
            this.deviceButtonClearLatches.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonClearLatches.BackgroundImage")));
            this.deviceButtonClearLatches.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonClearLatches.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonClearLatches.BorderWidth = 3;
            this.deviceButtonClearLatches.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonClearLatches.ForeColor = System.Drawing.Color.PowderBlue;
            this.deviceButtonClearLatches.IsEnabled = true;
            this.deviceButtonClearLatches.LanguageID = 262;
            this.deviceButtonClearLatches.Location = new System.Drawing.Point(165, 333);
            this.deviceButtonClearLatches.Name = "deviceButtonClearLatches";
            this.deviceButtonClearLatches.Size = new System.Drawing.Size(130, 37);
            this.deviceButtonClearLatches.TabIndex = 42;
            this.deviceButtonClearLatches.Text = "Halt Analysis";
            // 
            // deviceButtonHaltAnalysis
            // 
            this.deviceButtonHaltAnalysis.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonHaltAnalysis.BackgroundImage")));
            this.deviceButtonHaltAnalysis.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonHaltAnalysis.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonHaltAnalysis.BorderWidth = 3;
            this.deviceButtonHaltAnalysis.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonHaltAnalysis.ForeColor = System.Drawing.Color.Tomato;
            this.deviceButtonHaltAnalysis.IsEnabled = true;
            this.deviceButtonHaltAnalysis.LanguageID = 261;
            this.deviceButtonHaltAnalysis.Location = new System.Drawing.Point(307, 292);
            this.deviceButtonHaltAnalysis.Name = "deviceButtonHaltAnalysis";
            this.deviceButtonHaltAnalysis.Size = new System.Drawing.Size(60, 37);
            this.deviceButtonHaltAnalysis.TabIndex = 41;
            this.deviceButtonHaltAnalysis.Text = "Halt";
            // 
            // deviceButtonAbortAnalysis
            // 
            this.deviceButtonAbortAnalysis.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAbortAnalysis.BackgroundImage")));
            this.deviceButtonAbortAnalysis.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonAbortAnalysis.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonAbortAnalysis.BorderWidth = 3;
            this.deviceButtonAbortAnalysis.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAbortAnalysis.ForeColor = System.Drawing.Color.Tomato;
            this.deviceButtonAbortAnalysis.IsEnabled = true;
            this.deviceButtonAbortAnalysis.LanguageID = 260;
            this.deviceButtonAbortAnalysis.Location = new System.Drawing.Point(307, 333);
            this.deviceButtonAbortAnalysis.Name = "deviceButtonAbortAnalysis";
            this.deviceButtonAbortAnalysis.Size = new System.Drawing.Size(130, 37);
            this.deviceButtonAbortAnalysis.TabIndex = 40;
            this.deviceButtonAbortAnalysis.Text = "Abort Analysis";
            // 
            // deviceButtonAbortStrm
            // 
            this.deviceButtonAbortStrm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonAbortStrm.BackgroundImage")));
            this.deviceButtonAbortStrm.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonAbortStrm.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonAbortStrm.BorderWidth = 3;
            this.deviceButtonAbortStrm.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonAbortStrm.ForeColor = System.Drawing.Color.YellowGreen;
            this.deviceButtonAbortStrm.IsEnabled = true;
            this.deviceButtonAbortStrm.LanguageID = 259;
            this.deviceButtonAbortStrm.Location = new System.Drawing.Point(165, 292);
            this.deviceButtonAbortStrm.Name = "deviceButtonAbortStrm";
            this.deviceButtonAbortStrm.Size = new System.Drawing.Size(130, 37);
            this.deviceButtonAbortStrm.TabIndex = 39;
            this.deviceButtonAbortStrm.Text = "Abort Current Stream";
            // 
            // deviceButtonResetStrmSeq
            // 
            this.deviceButtonResetStrmSeq.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonResetStrmSeq.BackgroundImage")));
            this.deviceButtonResetStrmSeq.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonResetStrmSeq.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonResetStrmSeq.BorderWidth = 3;
            this.deviceButtonResetStrmSeq.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonResetStrmSeq.ForeColor = System.Drawing.Color.YellowGreen;
            this.deviceButtonResetStrmSeq.IsEnabled = true;
            this.deviceButtonResetStrmSeq.LanguageID = 258;
            this.deviceButtonResetStrmSeq.Location = new System.Drawing.Point(307, 251);
            this.deviceButtonResetStrmSeq.Name = "deviceButtonResetStrmSeq";
            this.deviceButtonResetStrmSeq.Size = new System.Drawing.Size(130, 37);
            this.deviceButtonResetStrmSeq.TabIndex = 38;
            this.deviceButtonResetStrmSeq.Text = "Reset Stream Sequence";
            // 
            // deviceButtonRunStreamSeq
            // 
            this.deviceButtonRunStreamSeq.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonRunStreamSeq.BackgroundImage")));
            this.deviceButtonRunStreamSeq.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonRunStreamSeq.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonRunStreamSeq.BorderWidth = 3;
            this.deviceButtonRunStreamSeq.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonRunStreamSeq.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceButtonRunStreamSeq.IsEnabled = true;
            this.deviceButtonRunStreamSeq.LanguageID = 257;
            this.deviceButtonRunStreamSeq.Location = new System.Drawing.Point(165, 251);
            this.deviceButtonRunStreamSeq.Name = "deviceButtonRunStreamSeq";
            this.deviceButtonRunStreamSeq.Size = new System.Drawing.Size(130, 37);
            this.deviceButtonRunStreamSeq.TabIndex = 37;
            this.deviceButtonRunStreamSeq.Text = "Run Stream Sequence";
            // 
            // deviceStreamSequence1
            // 
            this.deviceStreamSequence1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceStreamSequence1.BackgroundImage")));
            borderInformation1.ColorInside = System.Drawing.Color.Gainsboro;
            borderInformation1.ColorOutside = System.Drawing.Color.DarkGray;
            borderInformation1.Width = 5;
            this.deviceStreamSequence1.Border = borderInformation1;
            this.deviceStreamSequence1.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceStreamSequence1.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceStreamSequence1.BorderWidth = 1;
            this.deviceStreamSequence1.IsEnabled = true;
            this.deviceStreamSequence1.Location = new System.Drawing.Point(165, 3);
            this.deviceStreamSequence1.Name = "deviceStreamSequence1";
            this.deviceStreamSequence1.Size = new System.Drawing.Size(273, 243);
            this.deviceStreamSequence1.StreamCount = 7;
            this.deviceStreamSequence1.TabIndex = 36;
            this.deviceStreamSequence1.TitleBackColor = System.Drawing.Color.Gray;
            this.deviceStreamSequence1.TitleColor = System.Drawing.Color.WhiteSmoke;
            this.deviceStreamSequence1.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // devicePID1
            // 
            this.devicePID1.BackColor = System.Drawing.Color.Black;
            this.devicePID1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePID1.BackgroundImage")));
            this.devicePID1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.devicePID1.BorderColorOutside = System.Drawing.Color.Silver;
            this.devicePID1.BorderWidth = 3;
            this.devicePID1.ForeColor = System.Drawing.Color.White;
            this.devicePID1.IsEnabled = true;
            this.devicePID1.Location = new System.Drawing.Point(446, 114);
            this.devicePID1.Name = "devicePID1";
            this.devicePID1.Size = new System.Drawing.Size(191, 283);
            this.devicePID1.TabIndex = 35;
            this.devicePID1.Text = "Oven Controller";
            // 
            // deviceAlarmLamp32
            // 
            this.deviceAlarmLamp32.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp32.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp32.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp32.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp32.BackgroundImage")));
            this.deviceAlarmLamp32.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp32.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp32.BorderWidth = 2;
            this.deviceAlarmLamp32.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp32.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp32.IsEnabled = true;
            this.deviceAlarmLamp32.Location = new System.Drawing.Point(742, 527);
            this.deviceAlarmLamp32.Name = "deviceAlarmLamp32";
            this.deviceAlarmLamp32.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp32.TabIndex = 34;
            this.deviceAlarmLamp32.Text = "12345678";
            this.deviceAlarmLamp32.Value = false;
            // 
            // deviceAlarmLamp31
            // 
            this.deviceAlarmLamp31.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp31.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp31.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp31.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp31.BackgroundImage")));
            this.deviceAlarmLamp31.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp31.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp31.BorderWidth = 2;
            this.deviceAlarmLamp31.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp31.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp31.IsEnabled = true;
            this.deviceAlarmLamp31.Location = new System.Drawing.Point(742, 510);
            this.deviceAlarmLamp31.Name = "deviceAlarmLamp31";
            this.deviceAlarmLamp31.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp31.TabIndex = 33;
            this.deviceAlarmLamp31.Text = "12345678";
            this.deviceAlarmLamp31.Value = false;
            // 
            // deviceAlarmLamp30
            // 
            this.deviceAlarmLamp30.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp30.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp30.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp30.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp30.BackgroundImage")));
            this.deviceAlarmLamp30.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp30.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp30.BorderWidth = 2;
            this.deviceAlarmLamp30.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp30.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp30.IsEnabled = true;
            this.deviceAlarmLamp30.Location = new System.Drawing.Point(742, 493);
            this.deviceAlarmLamp30.Name = "deviceAlarmLamp30";
            this.deviceAlarmLamp30.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp30.TabIndex = 32;
            this.deviceAlarmLamp30.Text = "12345678";
            this.deviceAlarmLamp30.Value = false;
            // 
            // deviceAlarmLamp29
            // 
            this.deviceAlarmLamp29.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp29.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp29.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp29.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp29.BackgroundImage")));
            this.deviceAlarmLamp29.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp29.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp29.BorderWidth = 2;
            this.deviceAlarmLamp29.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp29.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp29.IsEnabled = true;
            this.deviceAlarmLamp29.Location = new System.Drawing.Point(742, 476);
            this.deviceAlarmLamp29.Name = "deviceAlarmLamp29";
            this.deviceAlarmLamp29.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp29.TabIndex = 31;
            this.deviceAlarmLamp29.Text = "12345678";
            this.deviceAlarmLamp29.Value = false;
            // 
            // deviceAlarmLamp28
            // 
            this.deviceAlarmLamp28.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp28.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp28.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp28.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp28.BackgroundImage")));
            this.deviceAlarmLamp28.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp28.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp28.BorderWidth = 2;
            this.deviceAlarmLamp28.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp28.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp28.IsEnabled = true;
            this.deviceAlarmLamp28.Location = new System.Drawing.Point(742, 459);
            this.deviceAlarmLamp28.Name = "deviceAlarmLamp28";
            this.deviceAlarmLamp28.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp28.TabIndex = 30;
            this.deviceAlarmLamp28.Text = "12345678";
            this.deviceAlarmLamp28.Value = false;
            // 
            // deviceAlarmLamp27
            // 
            this.deviceAlarmLamp27.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp27.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp27.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp27.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp27.BackgroundImage")));
            this.deviceAlarmLamp27.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp27.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp27.BorderWidth = 2;
            this.deviceAlarmLamp27.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp27.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp27.IsEnabled = true;
            this.deviceAlarmLamp27.Location = new System.Drawing.Point(742, 442);
            this.deviceAlarmLamp27.Name = "deviceAlarmLamp27";
            this.deviceAlarmLamp27.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp27.TabIndex = 29;
            this.deviceAlarmLamp27.Text = "12345678";
            this.deviceAlarmLamp27.Value = false;
            // 
            // deviceAlarmLamp26
            // 
            this.deviceAlarmLamp26.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp26.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp26.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp26.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp26.BackgroundImage")));
            this.deviceAlarmLamp26.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp26.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp26.BorderWidth = 2;
            this.deviceAlarmLamp26.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp26.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp26.IsEnabled = true;
            this.deviceAlarmLamp26.Location = new System.Drawing.Point(742, 425);
            this.deviceAlarmLamp26.Name = "deviceAlarmLamp26";
            this.deviceAlarmLamp26.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp26.TabIndex = 28;
            this.deviceAlarmLamp26.Text = "12345678";
            this.deviceAlarmLamp26.Value = false;
            // 
            // deviceAlarmLamp25
            // 
            this.deviceAlarmLamp25.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp25.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp25.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp25.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp25.BackgroundImage")));
            this.deviceAlarmLamp25.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp25.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp25.BorderWidth = 2;
            this.deviceAlarmLamp25.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp25.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp25.IsEnabled = true;
            this.deviceAlarmLamp25.Location = new System.Drawing.Point(742, 408);
            this.deviceAlarmLamp25.Name = "deviceAlarmLamp25";
            this.deviceAlarmLamp25.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp25.TabIndex = 27;
            this.deviceAlarmLamp25.Text = "12345678";
            this.deviceAlarmLamp25.Value = false;
            // 
            // deviceAlarmLamp24
            // 
            this.deviceAlarmLamp24.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp24.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp24.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp24.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp24.BackgroundImage")));
            this.deviceAlarmLamp24.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp24.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp24.BorderWidth = 2;
            this.deviceAlarmLamp24.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp24.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp24.IsEnabled = true;
            this.deviceAlarmLamp24.Location = new System.Drawing.Point(742, 391);
            this.deviceAlarmLamp24.Name = "deviceAlarmLamp24";
            this.deviceAlarmLamp24.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp24.TabIndex = 26;
            this.deviceAlarmLamp24.Text = "12345678";
            this.deviceAlarmLamp24.Value = false;
            // 
            // deviceAlarmLamp23
            // 
            this.deviceAlarmLamp23.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp23.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp23.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp23.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp23.BackgroundImage")));
            this.deviceAlarmLamp23.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp23.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp23.BorderWidth = 2;
            this.deviceAlarmLamp23.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp23.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp23.IsEnabled = true;
            this.deviceAlarmLamp23.Location = new System.Drawing.Point(742, 374);
            this.deviceAlarmLamp23.Name = "deviceAlarmLamp23";
            this.deviceAlarmLamp23.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp23.TabIndex = 25;
            this.deviceAlarmLamp23.Text = "12345678";
            this.deviceAlarmLamp23.Value = false;
            // 
            // deviceAlarmLamp22
            // 
            this.deviceAlarmLamp22.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp22.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp22.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp22.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp22.BackgroundImage")));
            this.deviceAlarmLamp22.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp22.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp22.BorderWidth = 2;
            this.deviceAlarmLamp22.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp22.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp22.IsEnabled = true;
            this.deviceAlarmLamp22.Location = new System.Drawing.Point(742, 357);
            this.deviceAlarmLamp22.Name = "deviceAlarmLamp22";
            this.deviceAlarmLamp22.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp22.TabIndex = 24;
            this.deviceAlarmLamp22.Text = "12345678";
            this.deviceAlarmLamp22.Value = false;
            // 
            // deviceAlarmLamp21
            // 
            this.deviceAlarmLamp21.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp21.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp21.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp21.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp21.BackgroundImage")));
            this.deviceAlarmLamp21.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp21.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp21.BorderWidth = 2;
            this.deviceAlarmLamp21.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp21.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp21.IsEnabled = true;
            this.deviceAlarmLamp21.Location = new System.Drawing.Point(742, 340);
            this.deviceAlarmLamp21.Name = "deviceAlarmLamp21";
            this.deviceAlarmLamp21.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp21.TabIndex = 23;
            this.deviceAlarmLamp21.Text = "12345678";
            this.deviceAlarmLamp21.Value = false;
            // 
            // deviceAlarmLamp20
            // 
            this.deviceAlarmLamp20.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp20.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp20.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp20.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp20.BackgroundImage")));
            this.deviceAlarmLamp20.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp20.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp20.BorderWidth = 2;
            this.deviceAlarmLamp20.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp20.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp20.IsEnabled = true;
            this.deviceAlarmLamp20.Location = new System.Drawing.Point(742, 323);
            this.deviceAlarmLamp20.Name = "deviceAlarmLamp20";
            this.deviceAlarmLamp20.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp20.TabIndex = 22;
            this.deviceAlarmLamp20.Text = "12345678";
            this.deviceAlarmLamp20.Value = false;
            // 
            // deviceAlarmLamp19
            // 
            this.deviceAlarmLamp19.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp19.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp19.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp19.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp19.BackgroundImage")));
            this.deviceAlarmLamp19.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp19.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp19.BorderWidth = 2;
            this.deviceAlarmLamp19.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp19.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp19.IsEnabled = true;
            this.deviceAlarmLamp19.Location = new System.Drawing.Point(742, 306);
            this.deviceAlarmLamp19.Name = "deviceAlarmLamp19";
            this.deviceAlarmLamp19.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp19.TabIndex = 21;
            this.deviceAlarmLamp19.Text = "12345678";
            this.deviceAlarmLamp19.Value = false;
            // 
            // deviceAlarmLamp18
            // 
            this.deviceAlarmLamp18.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp18.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp18.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp18.BackgroundImage")));
            this.deviceAlarmLamp18.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp18.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp18.BorderWidth = 2;
            this.deviceAlarmLamp18.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp18.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp18.IsEnabled = true;
            this.deviceAlarmLamp18.Location = new System.Drawing.Point(742, 289);
            this.deviceAlarmLamp18.Name = "deviceAlarmLamp18";
            this.deviceAlarmLamp18.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp18.TabIndex = 20;
            this.deviceAlarmLamp18.Text = "12345678";
            this.deviceAlarmLamp18.Value = false;
            // 
            // deviceAlarmLamp17
            // 
            this.deviceAlarmLamp17.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp17.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp17.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp17.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp17.BackgroundImage")));
            this.deviceAlarmLamp17.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp17.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp17.BorderWidth = 2;
            this.deviceAlarmLamp17.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp17.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp17.IsEnabled = true;
            this.deviceAlarmLamp17.Location = new System.Drawing.Point(742, 272);
            this.deviceAlarmLamp17.Name = "deviceAlarmLamp17";
            this.deviceAlarmLamp17.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp17.TabIndex = 19;
            this.deviceAlarmLamp17.Text = "12345678";
            this.deviceAlarmLamp17.Value = false;
            // 
            // deviceAlarmLamp16
            // 
            this.deviceAlarmLamp16.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp16.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp16.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp16.BackgroundImage")));
            this.deviceAlarmLamp16.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp16.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp16.BorderWidth = 2;
            this.deviceAlarmLamp16.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp16.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp16.IsEnabled = true;
            this.deviceAlarmLamp16.Location = new System.Drawing.Point(742, 255);
            this.deviceAlarmLamp16.Name = "deviceAlarmLamp16";
            this.deviceAlarmLamp16.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp16.TabIndex = 18;
            this.deviceAlarmLamp16.Text = "12345678";
            this.deviceAlarmLamp16.Value = false;
            // 
            // deviceAlarmLamp15
            // 
            this.deviceAlarmLamp15.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp15.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp15.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp15.BackgroundImage")));
            this.deviceAlarmLamp15.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp15.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp15.BorderWidth = 2;
            this.deviceAlarmLamp15.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp15.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp15.IsEnabled = true;
            this.deviceAlarmLamp15.Location = new System.Drawing.Point(742, 238);
            this.deviceAlarmLamp15.Name = "deviceAlarmLamp15";
            this.deviceAlarmLamp15.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp15.TabIndex = 17;
            this.deviceAlarmLamp15.Text = "12345678";
            this.deviceAlarmLamp15.Value = false;
            // 
            // deviceAlarmLamp14
            // 
            this.deviceAlarmLamp14.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp14.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp14.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp14.BackgroundImage")));
            this.deviceAlarmLamp14.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp14.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp14.BorderWidth = 2;
            this.deviceAlarmLamp14.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp14.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp14.IsEnabled = true;
            this.deviceAlarmLamp14.Location = new System.Drawing.Point(742, 221);
            this.deviceAlarmLamp14.Name = "deviceAlarmLamp14";
            this.deviceAlarmLamp14.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp14.TabIndex = 16;
            this.deviceAlarmLamp14.Text = "12345678";
            this.deviceAlarmLamp14.Value = false;
            // 
            // deviceAlarmLamp13
            // 
            this.deviceAlarmLamp13.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp13.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp13.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp13.BackgroundImage")));
            this.deviceAlarmLamp13.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp13.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp13.BorderWidth = 2;
            this.deviceAlarmLamp13.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp13.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp13.IsEnabled = true;
            this.deviceAlarmLamp13.Location = new System.Drawing.Point(742, 204);
            this.deviceAlarmLamp13.Name = "deviceAlarmLamp13";
            this.deviceAlarmLamp13.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp13.TabIndex = 15;
            this.deviceAlarmLamp13.Text = "12345678";
            this.deviceAlarmLamp13.Value = false;
            // 
            // deviceAlarmLamp12
            // 
            this.deviceAlarmLamp12.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp12.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp12.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp12.BackgroundImage")));
            this.deviceAlarmLamp12.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp12.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp12.BorderWidth = 2;
            this.deviceAlarmLamp12.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp12.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp12.IsEnabled = true;
            this.deviceAlarmLamp12.Location = new System.Drawing.Point(742, 187);
            this.deviceAlarmLamp12.Name = "deviceAlarmLamp12";
            this.deviceAlarmLamp12.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp12.TabIndex = 14;
            this.deviceAlarmLamp12.Text = "12345678";
            this.deviceAlarmLamp12.Value = false;
            // 
            // deviceAlarmLamp11
            // 
            this.deviceAlarmLamp11.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp11.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp11.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp11.BackgroundImage")));
            this.deviceAlarmLamp11.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp11.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp11.BorderWidth = 2;
            this.deviceAlarmLamp11.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp11.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp11.IsEnabled = true;
            this.deviceAlarmLamp11.Location = new System.Drawing.Point(742, 170);
            this.deviceAlarmLamp11.Name = "deviceAlarmLamp11";
            this.deviceAlarmLamp11.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp11.TabIndex = 13;
            this.deviceAlarmLamp11.Text = "12345678";
            this.deviceAlarmLamp11.Value = false;
            // 
            // deviceAlarmLamp10
            // 
            this.deviceAlarmLamp10.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp10.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp10.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp10.BackgroundImage")));
            this.deviceAlarmLamp10.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp10.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp10.BorderWidth = 2;
            this.deviceAlarmLamp10.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp10.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp10.IsEnabled = true;
            this.deviceAlarmLamp10.Location = new System.Drawing.Point(742, 153);
            this.deviceAlarmLamp10.Name = "deviceAlarmLamp10";
            this.deviceAlarmLamp10.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp10.TabIndex = 12;
            this.deviceAlarmLamp10.Text = "12345678";
            this.deviceAlarmLamp10.Value = false;
            // 
            // deviceAlarmLamp9
            // 
            this.deviceAlarmLamp9.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp9.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp9.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp9.BackgroundImage")));
            this.deviceAlarmLamp9.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp9.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp9.BorderWidth = 2;
            this.deviceAlarmLamp9.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp9.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp9.IsEnabled = true;
            this.deviceAlarmLamp9.Location = new System.Drawing.Point(742, 136);
            this.deviceAlarmLamp9.Name = "deviceAlarmLamp9";
            this.deviceAlarmLamp9.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp9.TabIndex = 11;
            this.deviceAlarmLamp9.Text = "12345678";
            this.deviceAlarmLamp9.Value = false;
            // 
            // deviceAlarmLamp8
            // 
            this.deviceAlarmLamp8.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp8.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp8.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp8.BackgroundImage")));
            this.deviceAlarmLamp8.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp8.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp8.BorderWidth = 2;
            this.deviceAlarmLamp8.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp8.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp8.IsEnabled = true;
            this.deviceAlarmLamp8.Location = new System.Drawing.Point(742, 119);
            this.deviceAlarmLamp8.Name = "deviceAlarmLamp8";
            this.deviceAlarmLamp8.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp8.TabIndex = 10;
            this.deviceAlarmLamp8.Text = "12345678";
            this.deviceAlarmLamp8.Value = false;
            // 
            // deviceAlarmLamp7
            // 
            this.deviceAlarmLamp7.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp7.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp7.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp7.BackgroundImage")));
            this.deviceAlarmLamp7.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp7.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp7.BorderWidth = 2;
            this.deviceAlarmLamp7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp7.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp7.IsEnabled = true;
            this.deviceAlarmLamp7.Location = new System.Drawing.Point(742, 102);
            this.deviceAlarmLamp7.Name = "deviceAlarmLamp7";
            this.deviceAlarmLamp7.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp7.TabIndex = 9;
            this.deviceAlarmLamp7.Text = "12345678";
            this.deviceAlarmLamp7.Value = false;
            // 
            // deviceAlarmLamp6
            // 
            this.deviceAlarmLamp6.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp6.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp6.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp6.BackgroundImage")));
            this.deviceAlarmLamp6.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp6.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp6.BorderWidth = 2;
            this.deviceAlarmLamp6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp6.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp6.IsEnabled = true;
            this.deviceAlarmLamp6.Location = new System.Drawing.Point(742, 85);
            this.deviceAlarmLamp6.Name = "deviceAlarmLamp6";
            this.deviceAlarmLamp6.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp6.TabIndex = 8;
            this.deviceAlarmLamp6.Text = "12345678";
            this.deviceAlarmLamp6.Value = false;
            // 
            // deviceAlarmLamp5
            // 
            this.deviceAlarmLamp5.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp5.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp5.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp5.BackgroundImage")));
            this.deviceAlarmLamp5.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp5.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp5.BorderWidth = 2;
            this.deviceAlarmLamp5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp5.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp5.IsEnabled = true;
            this.deviceAlarmLamp5.Location = new System.Drawing.Point(742, 68);
            this.deviceAlarmLamp5.Name = "deviceAlarmLamp5";
            this.deviceAlarmLamp5.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp5.TabIndex = 7;
            this.deviceAlarmLamp5.Text = "12345678";
            this.deviceAlarmLamp5.Value = false;
            // 
            // deviceAlarmLamp4
            // 
            this.deviceAlarmLamp4.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp4.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp4.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp4.BackgroundImage")));
            this.deviceAlarmLamp4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp4.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp4.BorderWidth = 2;
            this.deviceAlarmLamp4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp4.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp4.IsEnabled = true;
            this.deviceAlarmLamp4.Location = new System.Drawing.Point(742, 51);
            this.deviceAlarmLamp4.Name = "deviceAlarmLamp4";
            this.deviceAlarmLamp4.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp4.TabIndex = 6;
            this.deviceAlarmLamp4.Text = "12345678";
            this.deviceAlarmLamp4.Value = false;
            // 
            // deviceAlarmLamp3
            // 
            this.deviceAlarmLamp3.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp3.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp3.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp3.BackgroundImage")));
            this.deviceAlarmLamp3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp3.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp3.BorderWidth = 2;
            this.deviceAlarmLamp3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp3.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp3.IsEnabled = true;
            this.deviceAlarmLamp3.Location = new System.Drawing.Point(742, 34);
            this.deviceAlarmLamp3.Name = "deviceAlarmLamp3";
            this.deviceAlarmLamp3.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp3.TabIndex = 5;
            this.deviceAlarmLamp3.Text = "12345678";
            this.deviceAlarmLamp3.Value = false;
            // 
            // deviceAlarmLamp2
            // 
            this.deviceAlarmLamp2.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp2.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp2.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp2.BackgroundImage")));
            this.deviceAlarmLamp2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp2.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp2.BorderWidth = 2;
            this.deviceAlarmLamp2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp2.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp2.IsEnabled = true;
            this.deviceAlarmLamp2.Location = new System.Drawing.Point(742, 17);
            this.deviceAlarmLamp2.Name = "deviceAlarmLamp2";
            this.deviceAlarmLamp2.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp2.TabIndex = 4;
            this.deviceAlarmLamp2.Text = "12345678";
            this.deviceAlarmLamp2.Value = false;
            // 
            // deviceAlarmLamp1
            // 
            this.deviceAlarmLamp1.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp1.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp1.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp1.BackgroundImage")));
            this.deviceAlarmLamp1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp1.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp1.BorderWidth = 2;
            this.deviceAlarmLamp1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp1.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp1.IsEnabled = true;
            this.deviceAlarmLamp1.Location = new System.Drawing.Point(742, 0);
            this.deviceAlarmLamp1.Name = "deviceAlarmLamp1";
            this.deviceAlarmLamp1.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp1.TabIndex = 3;
            this.deviceAlarmLamp1.Text = "12345678";
            this.deviceAlarmLamp1.Value = false;
            // 
            // deviceClock1
            // 
            this.deviceClock1.BackColor = System.Drawing.Color.Black;
            this.deviceClock1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceClock1.BackgroundImage")));
            this.deviceClock1.BorderColorInside = System.Drawing.Color.Gray;
            this.deviceClock1.BorderColorOutside = System.Drawing.Color.DimGray;
            this.deviceClock1.BorderWidth = 5;
            this.deviceClock1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceClock1.ForeColor = System.Drawing.Color.White;
            this.deviceClock1.IsEnabled = true;
            this.deviceClock1.Location = new System.Drawing.Point(445, 4);
            this.deviceClock1.Name = "deviceClock1";
            this.deviceClock1.Size = new System.Drawing.Size(192, 30);
            this.deviceClock1.TabIndex = 2;
            this.deviceClock1.Text = "deviceClock1";
            // 
            // deviceGaugeRound1
            // 
            this.deviceGaugeRound1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.deviceGaugeRound1.ArcDirection = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
            this.deviceGaugeRound1.ArcEnd = 7F;
            this.deviceGaugeRound1.ArcStart = 7F;
            this.deviceGaugeRound1.AxisEnabled = true;
            this.deviceGaugeRound1.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceGaugeRound1.AxisMajorTickLength = 10;
            this.deviceGaugeRound1.AxisMajorTicks = 5;
            this.deviceGaugeRound1.AxisMaximum = 2500F;
            this.deviceGaugeRound1.AxisMinimum = 0F;
            this.deviceGaugeRound1.AxisMinorTickLength = 5;
            this.deviceGaugeRound1.AxisMinorTicks = 5;
            this.deviceGaugeRound1.AxisName = "mV";
            this.deviceGaugeRound1.AxisOrigin = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
            this.deviceGaugeRound1.AxisTextEnable = true;
            this.deviceGaugeRound1.AxisTickColor = System.Drawing.Color.Yellow;
            this.deviceGaugeRound1.AxisTickOffset = 0;
            this.deviceGaugeRound1.AxisTickTextOffset = 18;
            this.deviceGaugeRound1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound1.BackgroundImage")));
            this.deviceGaugeRound1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.deviceGaugeRound1.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceGaugeRound1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceGaugeRound1.BorderWidth = 3;
            this.deviceGaugeRound1.CenterOffset = -15;
            this.deviceGaugeRound1.ColorCenter = System.Drawing.Color.CadetBlue;
            this.deviceGaugeRound1.ColorSurround = System.Drawing.Color.Navy;
            this.deviceGaugeRound1.Cursor = System.Windows.Forms.Cursors.Default;
            this.deviceGaugeRound1.DrawingStyle = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound.Style.UpperHalf;
            this.deviceGaugeRound1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceGaugeRound1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceGaugeRound1.IsEnabled = true;
            this.deviceGaugeRound1.Location = new System.Drawing.Point(445, 30);
            this.deviceGaugeRound1.Name = "deviceGaugeRound1";
            this.deviceGaugeRound1.NeedleColor = System.Drawing.Color.Red;
            this.deviceGaugeRound1.NeedleLength = 78;
            this.deviceGaugeRound1.NeedleStroke = true;
            this.deviceGaugeRound1.ShowDigits = true;
            this.deviceGaugeRound1.Size = new System.Drawing.Size(192, 85);
            this.deviceGaugeRound1.TabIndex = 1;
            this.deviceGaugeRound1.Text = "GC Detector";
            this.deviceGaugeRound1.TextColor = System.Drawing.Color.LawnGreen;
            this.deviceGaugeRound1.Value = 1500F;
            // 
            // deviceDiscreteInput5
            // 
            this.deviceDiscreteInput5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput5.BackgroundImage")));
            this.deviceDiscreteInput5.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput5.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput5.BorderWidth = 3;
            this.deviceDiscreteInput5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput5.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput5.IsEnabled = true;
            this.deviceDiscreteInput5.Location = new System.Drawing.Point(644, 236);
            this.deviceDiscreteInput5.Name = "deviceDiscreteInput5";
            this.deviceDiscreteInput5.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput5.TabIndex = 52;
            this.deviceDiscreteInput5.Text = "Discrete #5";
            this.deviceDiscreteInput5.DIOValue = true;
            this.deviceDiscreteInput5.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput2
            // 
            this.deviceDiscreteInput2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput2.BackgroundImage")));
            this.deviceDiscreteInput2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput2.BorderWidth = 3;
            this.deviceDiscreteInput2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput2.IsEnabled = true;
            this.deviceDiscreteInput2.Location = new System.Drawing.Point(644, 110);
            this.deviceDiscreteInput2.Name = "deviceDiscreteInput2";
            this.deviceDiscreteInput2.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput2.TabIndex = 53;
            this.deviceDiscreteInput2.Text = "Discrete #2";
            this.deviceDiscreteInput2.DIOValue = true;
            this.deviceDiscreteInput2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput6
            // 
            this.deviceDiscreteInput6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput6.BackgroundImage")));
            this.deviceDiscreteInput6.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput6.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput6.BorderWidth = 3;
            this.deviceDiscreteInput6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput6.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput6.IsEnabled = true;
            this.deviceDiscreteInput6.Location = new System.Drawing.Point(644, 277);
            this.deviceDiscreteInput6.Name = "deviceDiscreteInput6";
            this.deviceDiscreteInput6.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput6.TabIndex = 54;
            this.deviceDiscreteInput6.Text = "Discrete #6";
            this.deviceDiscreteInput6.DIOValue = true;
            this.deviceDiscreteInput6.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput3
            // 
            this.deviceDiscreteInput3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput3.BackgroundImage")));
            this.deviceDiscreteInput3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput3.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput3.BorderWidth = 3;
            this.deviceDiscreteInput3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput3.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput3.IsEnabled = true;
            this.deviceDiscreteInput3.Location = new System.Drawing.Point(644, 151);
            this.deviceDiscreteInput3.Name = "deviceDiscreteInput3";
            this.deviceDiscreteInput3.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput3.TabIndex = 55;
            this.deviceDiscreteInput3.Text = "Discrete #3";
            this.deviceDiscreteInput3.DIOValue = true;
            this.deviceDiscreteInput3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput7
            // 
            this.deviceDiscreteInput7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput7.BackgroundImage")));
            this.deviceDiscreteInput7.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput7.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput7.BorderWidth = 3;
            this.deviceDiscreteInput7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput7.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput7.IsEnabled = true;
            this.deviceDiscreteInput7.Location = new System.Drawing.Point(644, 318);
            this.deviceDiscreteInput7.Name = "deviceDiscreteInput7";
            this.deviceDiscreteInput7.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput7.TabIndex = 56;
            this.deviceDiscreteInput7.Text = "Discrete #6";
            this.deviceDiscreteInput7.DIOValue = true;
            this.deviceDiscreteInput7.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput4
            // 
            this.deviceDiscreteInput4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput4.BackgroundImage")));
            this.deviceDiscreteInput4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput4.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput4.BorderWidth = 3;
            this.deviceDiscreteInput4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput4.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput4.IsEnabled = true;
            this.deviceDiscreteInput4.Location = new System.Drawing.Point(643, 192);
            this.deviceDiscreteInput4.Name = "deviceDiscreteInput4";
            this.deviceDiscreteInput4.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput4.TabIndex = 57;
            this.deviceDiscreteInput4.Text = "Discrete #4";
            this.deviceDiscreteInput4.DIOValue = true;
            this.deviceDiscreteInput4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput8
            // 
            this.deviceDiscreteInput8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput8.BackgroundImage")));
            this.deviceDiscreteInput8.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput8.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput8.BorderWidth = 3;
            this.deviceDiscreteInput8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput8.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput8.IsEnabled = true;
            this.deviceDiscreteInput8.Location = new System.Drawing.Point(644, 359);
            this.deviceDiscreteInput8.Name = "deviceDiscreteInput8";
            this.deviceDiscreteInput8.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput8.TabIndex = 58;
            this.deviceDiscreteInput8.Text = "Discrete #8";
            this.deviceDiscreteInput8.DIOValue = true;
            this.deviceDiscreteInput8.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayS4
            // 
            this.deviceDiscreteDisplayS4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayS4.BackgroundImage")));
            this.deviceDiscreteDisplayS4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayS4.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayS4.BorderWidth = 3;
            this.deviceDiscreteDisplayS4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayS4.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayS4.IsEnabled = true;
            this.deviceDiscreteDisplayS4.Location = new System.Drawing.Point(280, 409);
            this.deviceDiscreteDisplayS4.Name = "deviceDiscreteDisplayS4";
            this.deviceDiscreteDisplayS4.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayS4.TabIndex = 66;
            this.deviceDiscreteDisplayS4.Text = "Solenoid #4";
            this.deviceDiscreteDisplayS4.DIOValue = true;
            this.deviceDiscreteDisplayS4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayS3
            // 
            this.deviceDiscreteDisplayS3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayS3.BackgroundImage")));
            this.deviceDiscreteDisplayS3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayS3.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayS3.BorderWidth = 3;
            this.deviceDiscreteDisplayS3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayS3.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayS3.IsEnabled = true;
            this.deviceDiscreteDisplayS3.Location = new System.Drawing.Point(188, 409);
            this.deviceDiscreteDisplayS3.Name = "deviceDiscreteDisplayS3";
            this.deviceDiscreteDisplayS3.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayS3.TabIndex = 65;
            this.deviceDiscreteDisplayS3.Text = "Solenoid #3";
            this.deviceDiscreteDisplayS3.DIOValue = true;
            this.deviceDiscreteDisplayS3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayS2
            // 
            this.deviceDiscreteDisplayS2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayS2.BackgroundImage")));
            this.deviceDiscreteDisplayS2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayS2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayS2.BorderWidth = 3;
            this.deviceDiscreteDisplayS2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayS2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayS2.IsEnabled = true;
            this.deviceDiscreteDisplayS2.Location = new System.Drawing.Point(96, 409);
            this.deviceDiscreteDisplayS2.Name = "deviceDiscreteDisplayS2";
            this.deviceDiscreteDisplayS2.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayS2.TabIndex = 64;
            this.deviceDiscreteDisplayS2.Text = "Solenoid #2";
            this.deviceDiscreteDisplayS2.DIOValue = true;
            this.deviceDiscreteDisplayS2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayS1
            // 
            this.deviceDiscreteDisplayS1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayS1.BackgroundImage")));
            this.deviceDiscreteDisplayS1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayS1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayS1.BorderWidth = 3;
            this.deviceDiscreteDisplayS1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayS1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayS1.IsEnabled = true;
            this.deviceDiscreteDisplayS1.Location = new System.Drawing.Point(4, 409);
            this.deviceDiscreteDisplayS1.Name = "deviceDiscreteDisplayS1";
            this.deviceDiscreteDisplayS1.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayS1.TabIndex = 63;
            this.deviceDiscreteDisplayS1.Text = "Solenoid #1";
            this.deviceDiscreteDisplayS1.DIOValue = true;
            this.deviceDiscreteDisplayS1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayV4
            // 
            this.deviceDiscreteDisplayV4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayV4.BackgroundImage")));
            this.deviceDiscreteDisplayV4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayV4.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayV4.BorderWidth = 3;
            this.deviceDiscreteDisplayV4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayV4.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayV4.IsEnabled = true;
            this.deviceDiscreteDisplayV4.Location = new System.Drawing.Point(280, 373);
            this.deviceDiscreteDisplayV4.Name = "deviceDiscreteDisplayV4";
            this.deviceDiscreteDisplayV4.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayV4.TabIndex = 62;
            this.deviceDiscreteDisplayV4.Text = "Valve #4";
            this.deviceDiscreteDisplayV4.DIOValue = true;
            this.deviceDiscreteDisplayV4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayV3
            // 
            this.deviceDiscreteDisplayV3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayV3.BackgroundImage")));
            this.deviceDiscreteDisplayV3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayV3.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayV3.BorderWidth = 3;
            this.deviceDiscreteDisplayV3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayV3.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayV3.IsEnabled = true;
            this.deviceDiscreteDisplayV3.Location = new System.Drawing.Point(188, 373);
            this.deviceDiscreteDisplayV3.Name = "deviceDiscreteDisplayV3";
            this.deviceDiscreteDisplayV3.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayV3.TabIndex = 61;
            this.deviceDiscreteDisplayV3.Text = "Valve #3";
            this.deviceDiscreteDisplayV3.DIOValue = true;
            this.deviceDiscreteDisplayV3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayV2
            // 
            this.deviceDiscreteDisplayV2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayV2.BackgroundImage")));
            this.deviceDiscreteDisplayV2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayV2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayV2.BorderWidth = 3;
            this.deviceDiscreteDisplayV2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayV2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayV2.IsEnabled = true;
            this.deviceDiscreteDisplayV2.Location = new System.Drawing.Point(96, 373);
            this.deviceDiscreteDisplayV2.Name = "deviceDiscreteDisplayV2";
            this.deviceDiscreteDisplayV2.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayV2.TabIndex = 60;
            this.deviceDiscreteDisplayV2.Text = "Valve #2";
            this.deviceDiscreteDisplayV2.DIOValue = true;
            this.deviceDiscreteDisplayV2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayV1
            // 
            this.deviceDiscreteDisplayV1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayV1.BackgroundImage")));
            this.deviceDiscreteDisplayV1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayV1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayV1.BorderWidth = 3;
            this.deviceDiscreteDisplayV1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayV1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayV1.IsEnabled = true;
            this.deviceDiscreteDisplayV1.Location = new System.Drawing.Point(4, 373);
            this.deviceDiscreteDisplayV1.Name = "deviceDiscreteDisplayV1";
            this.deviceDiscreteDisplayV1.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayV1.TabIndex = 59;
            this.deviceDiscreteDisplayV1.Text = "Valve #1";
            this.deviceDiscreteDisplayV1.DIOValue = true;
            this.deviceDiscreteDisplayV1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayR4
            // 
            this.deviceDiscreteDisplayR4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR4.BackgroundImage")));
            this.deviceDiscreteDisplayR4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayR4.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayR4.BorderWidth = 3;
            this.deviceDiscreteDisplayR4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayR4.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayR4.IsEnabled = true;
            this.deviceDiscreteDisplayR4.Location = new System.Drawing.Point(648, 409);
            this.deviceDiscreteDisplayR4.Name = "deviceDiscreteDisplayR4";
            this.deviceDiscreteDisplayR4.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayR4.TabIndex = 70;
            this.deviceDiscreteDisplayR4.Text = "Relay #4";
            this.deviceDiscreteDisplayR4.DIOValue = true;
            this.deviceDiscreteDisplayR4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayR3
            // 
            this.deviceDiscreteDisplayR3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR3.BackgroundImage")));
            this.deviceDiscreteDisplayR3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayR3.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayR3.BorderWidth = 3;
            this.deviceDiscreteDisplayR3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayR3.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayR3.IsEnabled = true;
            this.deviceDiscreteDisplayR3.Location = new System.Drawing.Point(556, 409);
            this.deviceDiscreteDisplayR3.Name = "deviceDiscreteDisplayR3";
            this.deviceDiscreteDisplayR3.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayR3.TabIndex = 69;
            this.deviceDiscreteDisplayR3.Text = "Relay #3";
            this.deviceDiscreteDisplayR3.DIOValue = true;
            this.deviceDiscreteDisplayR3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayR2
            // 
            this.deviceDiscreteDisplayR2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR2.BackgroundImage")));
            this.deviceDiscreteDisplayR2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayR2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayR2.BorderWidth = 3;
            this.deviceDiscreteDisplayR2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayR2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayR2.IsEnabled = true;
            this.deviceDiscreteDisplayR2.Location = new System.Drawing.Point(464, 409);
            this.deviceDiscreteDisplayR2.Name = "deviceDiscreteDisplayR2";
            this.deviceDiscreteDisplayR2.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayR2.TabIndex = 68;
            this.deviceDiscreteDisplayR2.Text = "Relay #2";
            this.deviceDiscreteDisplayR2.DIOValue = true;
            this.deviceDiscreteDisplayR2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayR1
            // 
            this.deviceDiscreteDisplayR1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR1.BackgroundImage")));
            this.deviceDiscreteDisplayR1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayR1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayR1.BorderWidth = 3;
            this.deviceDiscreteDisplayR1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayR1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayR1.IsEnabled = true;
            this.deviceDiscreteDisplayR1.Location = new System.Drawing.Point(372, 409);
            this.deviceDiscreteDisplayR1.Name = "deviceDiscreteDisplayR1";
            this.deviceDiscreteDisplayR1.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayR1.TabIndex = 67;
            this.deviceDiscreteDisplayR1.Text = "Relay #1";
            this.deviceDiscreteDisplayR1.DIOValue = true;
            this.deviceDiscreteDisplayR1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI4
            // 
            this.deviceDiscreteDisplayVI4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI4.BackgroundImage")));
            this.deviceDiscreteDisplayVI4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI4.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI4.BorderWidth = 3;
            this.deviceDiscreteDisplayVI4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI4.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI4.IsEnabled = true;
            this.deviceDiscreteDisplayVI4.Location = new System.Drawing.Point(280, 445);
            this.deviceDiscreteDisplayVI4.Name = "deviceDiscreteDisplayVI4";
            this.deviceDiscreteDisplayVI4.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI4.TabIndex = 74;
            this.deviceDiscreteDisplayVI4.Text = "Virtual #4";
            this.deviceDiscreteDisplayVI4.DIOValue = true;
            this.deviceDiscreteDisplayVI4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI3
            // 
            this.deviceDiscreteDisplayVI3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI3.BackgroundImage")));
            this.deviceDiscreteDisplayVI3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI3.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI3.BorderWidth = 3;
            this.deviceDiscreteDisplayVI3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI3.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI3.IsEnabled = true;
            this.deviceDiscreteDisplayVI3.Location = new System.Drawing.Point(188, 445);
            this.deviceDiscreteDisplayVI3.Name = "deviceDiscreteDisplayVI3";
            this.deviceDiscreteDisplayVI3.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI3.TabIndex = 73;
            this.deviceDiscreteDisplayVI3.Text = "Virtual #3";
            this.deviceDiscreteDisplayVI3.DIOValue = true;
            this.deviceDiscreteDisplayVI3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI2
            // 
            this.deviceDiscreteDisplayVI2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI2.BackgroundImage")));
            this.deviceDiscreteDisplayVI2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI2.BorderWidth = 3;
            this.deviceDiscreteDisplayVI2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI2.IsEnabled = true;
            this.deviceDiscreteDisplayVI2.Location = new System.Drawing.Point(96, 445);
            this.deviceDiscreteDisplayVI2.Name = "deviceDiscreteDisplayVI2";
            this.deviceDiscreteDisplayVI2.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI2.TabIndex = 72;
            this.deviceDiscreteDisplayVI2.Text = "Virtual #2";
            this.deviceDiscreteDisplayVI2.DIOValue = true;
            this.deviceDiscreteDisplayVI2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI1
            // 
            this.deviceDiscreteDisplayVI1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI1.BackgroundImage")));
            this.deviceDiscreteDisplayVI1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI1.BorderWidth = 3;
            this.deviceDiscreteDisplayVI1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI1.IsEnabled = true;
            this.deviceDiscreteDisplayVI1.Location = new System.Drawing.Point(4, 445);
            this.deviceDiscreteDisplayVI1.Name = "deviceDiscreteDisplayVI1";
            this.deviceDiscreteDisplayVI1.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI1.TabIndex = 71;
            this.deviceDiscreteDisplayVI1.Text = "Virtual #1";
            this.deviceDiscreteDisplayVI1.DIOValue = true;
            this.deviceDiscreteDisplayVI1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI8
            // 
            this.deviceDiscreteDisplayVI8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI8.BackgroundImage")));
            this.deviceDiscreteDisplayVI8.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI8.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI8.BorderWidth = 3;
            this.deviceDiscreteDisplayVI8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI8.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI8.IsEnabled = true;
            this.deviceDiscreteDisplayVI8.Location = new System.Drawing.Point(648, 445);
            this.deviceDiscreteDisplayVI8.Name = "deviceDiscreteDisplayVI8";
            this.deviceDiscreteDisplayVI8.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI8.TabIndex = 78;
            this.deviceDiscreteDisplayVI8.Text = "Virtual #8";
            this.deviceDiscreteDisplayVI8.DIOValue = true;
            this.deviceDiscreteDisplayVI8.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI7
            // 
            this.deviceDiscreteDisplayVI7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI7.BackgroundImage")));
            this.deviceDiscreteDisplayVI7.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI7.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI7.BorderWidth = 3;
            this.deviceDiscreteDisplayVI7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI7.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI7.IsEnabled = true;
            this.deviceDiscreteDisplayVI7.Location = new System.Drawing.Point(556, 445);
            this.deviceDiscreteDisplayVI7.Name = "deviceDiscreteDisplayVI7";
            this.deviceDiscreteDisplayVI7.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI7.TabIndex = 77;
            this.deviceDiscreteDisplayVI7.Text = "Virtual #7";
            this.deviceDiscreteDisplayVI7.DIOValue = true;
            this.deviceDiscreteDisplayVI7.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI6
            // 
            this.deviceDiscreteDisplayVI6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI6.BackgroundImage")));
            this.deviceDiscreteDisplayVI6.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI6.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI6.BorderWidth = 3;
            this.deviceDiscreteDisplayVI6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI6.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI6.IsEnabled = true;
            this.deviceDiscreteDisplayVI6.Location = new System.Drawing.Point(464, 445);
            this.deviceDiscreteDisplayVI6.Name = "deviceDiscreteDisplayVI6";
            this.deviceDiscreteDisplayVI6.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI6.TabIndex = 76;
            this.deviceDiscreteDisplayVI6.Text = "Virtual #6";
            this.deviceDiscreteDisplayVI6.DIOValue = true;
            this.deviceDiscreteDisplayVI6.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI5
            // 
            this.deviceDiscreteDisplayVI5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI5.BackgroundImage")));
            this.deviceDiscreteDisplayVI5.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI5.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI5.BorderWidth = 3;
            this.deviceDiscreteDisplayVI5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI5.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI5.IsEnabled = true;
            this.deviceDiscreteDisplayVI5.Location = new System.Drawing.Point(372, 445);
            this.deviceDiscreteDisplayVI5.Name = "deviceDiscreteDisplayVI5";
            this.deviceDiscreteDisplayVI5.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI5.TabIndex = 75;
            this.deviceDiscreteDisplayVI5.Text = "Virtual #5";
            this.deviceDiscreteDisplayVI5.DIOValue = true;
            this.deviceDiscreteDisplayVI5.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceAnalogIO1
            // 
            this.deviceAnalogIO1.AxisEnabled = true;
            this.deviceAnalogIO1.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAnalogIO1.AxisMajorTickLength = 7;
            this.deviceAnalogIO1.AxisMajorTicks = 10;
            this.deviceAnalogIO1.AxisMaximum = 100F;
            this.deviceAnalogIO1.AxisMinimum = 0F;
            this.deviceAnalogIO1.AxisMinorTickLength = 4;
            this.deviceAnalogIO1.AxisMinorTicks = 5;
            this.deviceAnalogIO1.AxisName = "";
            this.deviceAnalogIO1.AxisOrigin = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceControlAxis.PlotOrigin.TopLeft;
            this.deviceAnalogIO1.AxisTextEnable = true;
            this.deviceAnalogIO1.AxisTickColor = System.Drawing.Color.Yellow;
            this.deviceAnalogIO1.AxisTickOffset = 0;
            this.deviceAnalogIO1.AxisTickTextOffset = 25;
            this.deviceAnalogIO1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO1.BackgroundImage")));
            this.deviceAnalogIO1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAnalogIO1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceAnalogIO1.BorderWidth = 3;
            this.deviceAnalogIO1.CaratColor = System.Drawing.Color.Empty;
            this.deviceAnalogIO1.CaratEnable = false;
            this.deviceAnalogIO1.CaratValue = 0F;
            this.deviceAnalogIO1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAnalogIO1.ForeColor = System.Drawing.Color.White;
            this.deviceAnalogIO1.IsEnabled = true;
            this.deviceAnalogIO1.Location = new System.Drawing.Point(4, 482);
            this.deviceAnalogIO1.Name = "deviceAnalogIO1";
            this.deviceAnalogIO1.Size = new System.Drawing.Size(290, 64);
            this.deviceAnalogIO1.TabIndex = 79;
            this.deviceAnalogIO1.Text = "AO #1";
            this.deviceAnalogIO1.Value = 0F;
            this.deviceAnalogIO1.ValueColor = System.Drawing.Color.Cyan;
            // 
            // deviceAnalogIO2
            // 
            this.deviceAnalogIO2.AxisEnabled = true;
            this.deviceAnalogIO2.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAnalogIO2.AxisMajorTickLength = 7;
            this.deviceAnalogIO2.AxisMajorTicks = 10;
            this.deviceAnalogIO2.AxisMaximum = 100F;
            this.deviceAnalogIO2.AxisMinimum = 0F;
            this.deviceAnalogIO2.AxisMinorTickLength = 4;
            this.deviceAnalogIO2.AxisMinorTicks = 5;
            this.deviceAnalogIO2.AxisName = "";
            this.deviceAnalogIO2.AxisOrigin = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceControlAxis.PlotOrigin.TopLeft;
            this.deviceAnalogIO2.AxisTextEnable = true;
            this.deviceAnalogIO2.AxisTickColor = System.Drawing.Color.Yellow;
            this.deviceAnalogIO2.AxisTickOffset = 0;
            this.deviceAnalogIO2.AxisTickTextOffset = 25;
            this.deviceAnalogIO2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO2.BackgroundImage")));
            this.deviceAnalogIO2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAnalogIO2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceAnalogIO2.BorderWidth = 3;
            this.deviceAnalogIO2.CaratColor = System.Drawing.Color.Empty;
            this.deviceAnalogIO2.CaratEnable = false;
            this.deviceAnalogIO2.CaratValue = 0F;
            this.deviceAnalogIO2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAnalogIO2.ForeColor = System.Drawing.Color.White;
            this.deviceAnalogIO2.IsEnabled = true;
            this.deviceAnalogIO2.Location = new System.Drawing.Point(301, 482);
            this.deviceAnalogIO2.Name = "deviceAnalogIO2";
            this.deviceAnalogIO2.Size = new System.Drawing.Size(290, 64);
            this.deviceAnalogIO2.TabIndex = 80;
            this.deviceAnalogIO2.Text = "AO #2";
            this.deviceAnalogIO2.Value = 0F;
            this.deviceAnalogIO2.ValueColor = System.Drawing.Color.Cyan;
            // 
            // deviceButtonCancelHalt
            // 
            this.deviceButtonCancelHalt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonCancelHalt.BackgroundImage")));
            this.deviceButtonCancelHalt.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonCancelHalt.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonCancelHalt.BorderWidth = 3;
            this.deviceButtonCancelHalt.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonCancelHalt.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceButtonCancelHalt.IsEnabled = true;
            this.deviceButtonCancelHalt.LanguageID = 280;
            this.deviceButtonCancelHalt.Location = new System.Drawing.Point(377, 292);
            this.deviceButtonCancelHalt.Name = "deviceButtonCancelHalt";
            this.deviceButtonCancelHalt.Size = new System.Drawing.Size(60, 37);
            this.deviceButtonCancelHalt.TabIndex = 81;
            this.deviceButtonCancelHalt.Text = "Halt";
            // 
            // deviceButtonStream8
            // 
            this.deviceButtonStream8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream8.BackgroundImage")));
            this.deviceButtonStream8.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonStream8.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonStream8.BorderWidth = 3;
            this.deviceButtonStream8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonStream8.ForeColor = System.Drawing.Color.White;
            this.deviceButtonStream8.IsEnabled = true;
            this.deviceButtonStream8.Location = new System.Drawing.Point(5, 263);
            this.deviceButtonStream8.Name = "deviceButtonStream8";
            this.deviceButtonStream8.ShownValue = 0F;
            this.deviceButtonStream8.ShowValue = false;
            this.deviceButtonStream8.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream8.TabIndex = 82;
            this.deviceButtonStream8.Text = "Stream";
            this.deviceButtonStream8.ValueDecimals = 0;
            this.deviceButtonStream8.ValueDigits = 0;
            // 
            // deviceButtonStream9
            // 
            this.deviceButtonStream9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream9.BackgroundImage")));
            this.deviceButtonStream9.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonStream9.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonStream9.BorderWidth = 3;
            this.deviceButtonStream9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonStream9.ForeColor = System.Drawing.Color.White;
            this.deviceButtonStream9.IsEnabled = true;
            this.deviceButtonStream9.Location = new System.Drawing.Point(5, 300);
            this.deviceButtonStream9.Name = "deviceButtonStream9";
            this.deviceButtonStream9.ShownValue = 0F;
            this.deviceButtonStream9.ShowValue = false;
            this.deviceButtonStream9.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream9.TabIndex = 83;
            this.deviceButtonStream9.Text = "Stream";
            this.deviceButtonStream9.ValueDecimals = 0;
            this.deviceButtonStream9.ValueDigits = 0;
            // 
            // deviceButtonStream10
            // 
            this.deviceButtonStream10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceButtonStream10.BackgroundImage")));
            this.deviceButtonStream10.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceButtonStream10.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceButtonStream10.BorderWidth = 3;
            this.deviceButtonStream10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceButtonStream10.ForeColor = System.Drawing.Color.White;
            this.deviceButtonStream10.IsEnabled = true;
            this.deviceButtonStream10.Location = new System.Drawing.Point(5, 337);
            this.deviceButtonStream10.Name = "deviceButtonStream10";
            this.deviceButtonStream10.ShownValue = 0F;
            this.deviceButtonStream10.ShowValue = false;
            this.deviceButtonStream10.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream10.TabIndex = 84;
            this.deviceButtonStream10.Text = "Stream";
            this.deviceButtonStream10.ValueDecimals = 0;
            this.deviceButtonStream10.ValueDigits = 0;
            // 
            // Dashboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.deviceButtonStream10);
            this.Controls.Add(this.deviceButtonStream9);
            this.Controls.Add(this.deviceButtonStream8);
            this.Controls.Add(this.deviceButtonCancelHalt);
            this.Controls.Add(this.deviceAnalogIO2);
            this.Controls.Add(this.deviceAnalogIO1);
            this.Controls.Add(this.deviceDiscreteDisplayVI8);
            this.Controls.Add(this.deviceDiscreteDisplayVI7);
            this.Controls.Add(this.deviceDiscreteDisplayVI6);
            this.Controls.Add(this.deviceDiscreteDisplayVI5);
            this.Controls.Add(this.deviceDiscreteDisplayVI4);
            this.Controls.Add(this.deviceDiscreteDisplayVI3);
            this.Controls.Add(this.deviceDiscreteDisplayVI2);
            this.Controls.Add(this.deviceDiscreteDisplayVI1);
            this.Controls.Add(this.deviceDiscreteDisplayR4);
            this.Controls.Add(this.deviceDiscreteDisplayR3);
            this.Controls.Add(this.deviceDiscreteDisplayR2);
            this.Controls.Add(this.deviceDiscreteDisplayR1);
            this.Controls.Add(this.deviceDiscreteDisplayS4);
            this.Controls.Add(this.deviceDiscreteDisplayS3);
            this.Controls.Add(this.deviceDiscreteDisplayS2);
            this.Controls.Add(this.deviceDiscreteDisplayS1);
            this.Controls.Add(this.deviceDiscreteDisplayV4);
            this.Controls.Add(this.deviceDiscreteDisplayV3);
            this.Controls.Add(this.deviceDiscreteDisplayV2);
            this.Controls.Add(this.deviceDiscreteDisplayV1);
            this.Controls.Add(this.deviceDiscreteInput8);
            this.Controls.Add(this.deviceDiscreteInput4);
            this.Controls.Add(this.deviceDiscreteInput7);
            this.Controls.Add(this.deviceDiscreteInput3);
            this.Controls.Add(this.deviceDiscreteInput6);
            this.Controls.Add(this.deviceDiscreteInput2);
            this.Controls.Add(this.deviceDiscreteInput5);
            this.Controls.Add(this.deviceDiscreteInput1);
            this.Controls.Add(this.deviceBoardTemperature1);
            this.Controls.Add(this.deviceButtonStream7);
            this.Controls.Add(this.deviceButtonStream6);
            this.Controls.Add(this.deviceButtonStream5);
            this.Controls.Add(this.deviceButtonStream4);
            this.Controls.Add(this.deviceButtonStream3);
            this.Controls.Add(this.deviceButtonStream2);
            this.Controls.Add(this.deviceButtonStream1);
            this.Controls.Add(this.deviceButtonClearLatches);
            this.Controls.Add(this.deviceButtonHaltAnalysis);
            this.Controls.Add(this.deviceButtonAbortAnalysis);
            this.Controls.Add(this.deviceButtonAbortStrm);
            this.Controls.Add(this.deviceButtonResetStrmSeq);
            this.Controls.Add(this.deviceButtonRunStreamSeq);
            this.Controls.Add(this.deviceStreamSequence1);
            this.Controls.Add(this.devicePID1);
            this.Controls.Add(this.deviceAlarmLamp32);
            this.Controls.Add(this.deviceAlarmLamp31);
            this.Controls.Add(this.deviceAlarmLamp30);
            this.Controls.Add(this.deviceAlarmLamp29);
            this.Controls.Add(this.deviceAlarmLamp28);
            this.Controls.Add(this.deviceAlarmLamp27);
            this.Controls.Add(this.deviceAlarmLamp26);
            this.Controls.Add(this.deviceAlarmLamp25);
            this.Controls.Add(this.deviceAlarmLamp24);
            this.Controls.Add(this.deviceAlarmLamp23);
            this.Controls.Add(this.deviceAlarmLamp22);
            this.Controls.Add(this.deviceAlarmLamp21);
            this.Controls.Add(this.deviceAlarmLamp20);
            this.Controls.Add(this.deviceAlarmLamp19);
            this.Controls.Add(this.deviceAlarmLamp18);
            this.Controls.Add(this.deviceAlarmLamp17);
            this.Controls.Add(this.deviceAlarmLamp16);
            this.Controls.Add(this.deviceAlarmLamp15);
            this.Controls.Add(this.deviceAlarmLamp14);
            this.Controls.Add(this.deviceAlarmLamp13);
            this.Controls.Add(this.deviceAlarmLamp12);
            this.Controls.Add(this.deviceAlarmLamp11);
            this.Controls.Add(this.deviceAlarmLamp10);
            this.Controls.Add(this.deviceAlarmLamp9);
            this.Controls.Add(this.deviceAlarmLamp8);
            this.Controls.Add(this.deviceAlarmLamp7);
            this.Controls.Add(this.deviceAlarmLamp6);
            this.Controls.Add(this.deviceAlarmLamp5);
            this.Controls.Add(this.deviceAlarmLamp4);
            this.Controls.Add(this.deviceAlarmLamp3);
            this.Controls.Add(this.deviceAlarmLamp2);
            this.Controls.Add(this.deviceAlarmLamp1);
            this.Controls.Add(this.deviceClock1);
            this.Controls.Add(this.deviceGaugeRound1);
            this.Name = "GCControlView";
            this.Size = new System.Drawing.Size(803, 550);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Each designer field is added to Controls in InitializeComponent. That Add order decides
        /// click priority in OnMouseDown and paint order in OnPaint.
        /// </summary>
        private Decorations.Geometrics.DeviceGaugeRound deviceGaugeRound1;
        private Decorations.Geometrics.DeviceClock deviceClock1;
        /// <summary>
        /// Lamps 1 to 32 sit in one column at x 742, 17 pixels apart from y 0 to 527, and reach
        /// _mapAlarms through bAlms in numeric order.
        /// </summary>
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp1;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp2;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp3;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp4;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp5;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp6;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp7;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp8;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp9;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp10;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp11;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp12;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp13;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp14;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp15;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp16;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp17;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp18;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp19;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp20;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp21;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp22;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp23;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp24;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp25;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp26;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp27;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp28;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp29;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp30;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp31;
        private Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp32;
        /// <summary>
        /// The only control fed two live values per record, process and output, through UpdateLive.
        /// </summary>
        private Decorations.Geometrics.DevicePID devicePID1;
        /// <summary>
        /// Refreshed on every record but bound to no section in _mapControls.
        /// </summary>
        private Decorations.Geometrics.DeviceStreamSequence deviceStreamSequence1;
        private Decorations.Geometrics.DeviceButton deviceButtonRunStreamSeq;
        private Decorations.Geometrics.DeviceButton deviceButtonResetStrmSeq;
        private Decorations.Geometrics.DeviceButton deviceButtonAbortStrm;
        private Decorations.Geometrics.DeviceButton deviceButtonAbortAnalysis;
        private Decorations.Geometrics.DeviceButton deviceButtonHaltAnalysis;
        private Decorations.Geometrics.DeviceButton deviceButtonClearLatches;
        /// <summary>
        /// Buttons 1 to 7 are declared here and 8 to 10 further down. bStreams restores numeric
        /// order for binding.
        /// </summary>
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream1;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream2;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream3;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream4;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream5;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream6;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream7;
        /// <summary>
        /// Refreshed by the live handler but given no section binding in this class.
        /// </summary>
        private Decorations.Geometrics.DeviceBoardTemperature deviceBoardTemperature1;
        /// <summary>
        /// Declared and added out of numeric order. Only bDI fixes which input each display shows.
        /// </summary>
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput1;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput5;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput2;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput6;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput3;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput7;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput4;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput8;
        /// <summary>
        /// Output displays, rebound through bDO in the order valves, solenoids, relays, virtual
        /// outputs, whatever the order of these declarations.
        /// </summary>
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayS4;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayS3;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayS2;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayS1;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayV4;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayV3;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayV2;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayV1;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayR4;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayR3;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayR2;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayR1;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI4;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI3;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI2;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI1;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI8;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI7;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI6;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayVI5;
        /// <summary>
        /// The designer axis runs from 0 to 100, but _mapControls replaces it with the bound
        /// output's input zero and input span.
        /// </summary>
        private Decorations.Geometrics.DeviceAnalogIOX deviceAnalogIO1;
        private Decorations.Geometrics.DeviceAnalogIOX deviceAnalogIO2;
        /// <summary>
        /// Gets its action from _mapControls like the other command buttons. Its position in
        /// Controls only matters where its bounds overlap another control's.
        /// </summary>
        private Decorations.Geometrics.DeviceButton deviceButtonCancelHalt;
        /// <summary>
        /// Declared after the other stream buttons and added to Controls first. They are bound only
        /// when at least eight streams are configured.
        /// </summary>
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream8;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream9;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream10;

        #endregion
    }
}
