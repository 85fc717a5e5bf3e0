/*
 * Draws and drives a small stream-control tile. _buildGraphic renders a caption, a "Continuous"
 * check box and an optional numeric readout box once into BackgroundImage, and Paint overlays the
 * live parts on each draw. RefreshOutput reads the stream state and command bits for the bound
 * object's ordinal from core results, and Paint turns them into an LED colour and an X in the
 * check box. Clicks, through DoMouseDown or OnMouseDown, ask the owning app to start a stream, or
 * toggle continuous running when they land inside the check box. The LED bitmaps and the X pen are
 * static, built once and shared by every instance.
 */
namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;

	using Mibedor.Devices;
	using Mibedor.Devices.Utilities;
	using Mibedor.ICE.MFC.Decorations.Geometrics;

	internal class DeviceButtonAnalysis:DeviceControl
	{
		/// <summary>
		/// Shared by all instances and created lazily by _createLeds; only bmpLedRed is tested to
		/// decide whether the four LEDs and the pen already exist.
		/// </summary>
		private static Bitmap bmpLedRed, bmpLedYellow, bmpLedGreen, bmpLedGray;
		private static Pen penX;
		/// <summary>
		/// Bit positions in the per-object command byte read by RefreshOutput: bit 1 gives isOn and
		/// bit 7 the continuous lock shown by the X.
		/// </summary>
		private const int BIT_KPD = 0;
		private const int BIT_GUI = 1;
		private const int BIT_POP = 2;
		private const int BIT_CONT = 7;
		private const string defaultName = "Stream Controller";
		/// <summary>
		/// Layout rectangles relative to the control, set by _buildGraphic; contRect is also the
		/// hit area for the continuous toggle.
		/// </summary>
		private RectangleF ledRect, contRect;
		private RectangleF showValueRect;
		private bool isOn = false, isLockedOn = false, isLockedOut = false;
		private State streamState = State.Idle;
		private bool showValue = false;
		private int showValueDigits = 0, showValueDecimals = 0;
		/// <summary>
		/// Numeric format such as "F2", rebuilt from showValueDecimals only when a value box is
		/// laid out.
		/// </summary>
		private string showValueFmt = null;
		private float shownValue = 0;

		public Action OnUserPress = null;
		/// <summary>
		/// Flags at bits 11 and 10, above an 8-bit code kept in the low byte.
		/// </summary>
		public const int CommandLocked = 0x800;
		public const int CommandOn = 0x400;
		public const int CodeMask = 0xFF;


        public bool ShowValue
        {
            get
            {
                return showValue;
            }

            // Changing any readout setting lays the tile out again, because the box size and
            // format depend on it.
            set
            {
                showValue = value;
                _buildGraphic();
            }
        }

        public int ValueDigits
        {
            get
            {
                return showValueDigits;
            }

            set
            {
                showValueDigits = value;
                _buildGraphic();
            }
        }

        public int ValueDecimals
        {
            get
            {
                return showValueDecimals;
            }

            set
            {
                showValueDecimals = value;
                _buildGraphic();
            }
        }

        public float ShownValue
        {
            get
            {
                return shownValue;
            }

            // No rebuild here; the value is only read at paint time.
            set
            {
                shownValue = value;
            }
        }

        public DeviceButtonAnalysis()
		{
			_buildGraphic();
		}

		public DeviceButtonAnalysis(IContainer container)
		{
			_buildGraphic();
			container.Add(this);
		}

		public bool LockoutState
		{
			set
			{
				isLockedOut = value;
			}
			get
			{
				return isLockedOut;
			}
		}

		public override bool Initialize(IDeviceObject iObj)
		{
			base.Initialize(iObj);
			if (iObj != null)
				Text = iObj.ObjectName;
			return didChange;
		}

		/// <summary>
		/// Reads the command byte and stream state at the object's ordinal; with no bound object
		/// the tile shows idle and unlocked.
		/// </summary>
		public override void RefreshOutput(ICoreResults dat)
		{
			if (devObj != null)
			{
				byte cmd = dat.CommandCodes[devObj.Ordinal];
				streamState = _translateState(dat.GetStreamState(devObj.Ordinal));
				isOn = Miscellaneous.GetBitState(cmd, BIT_GUI);
				isLockedOn = Miscellaneous.GetBitState(cmd, BIT_CONT);
			}
			else
			{
				streamState = State.Idle;
				isOn = isLockedOn = false;
			}
		}

        /// <summary>
        /// left and top offset every layout rectangle so the overlays can be drawn into a larger
        /// surface. The LED is green when running, yellow when purging, red when queued and gray
        /// otherwise.
        /// </summary>
        public override void Paint(Graphics gr, int left, int top)
        {            
            if(BackgroundImage == null)
                _buildGraphic();
            if (BackgroundImage != null)
            {
                int x = left, y = top;
                switch (streamState)
                {
                    case State.Running:
                        gr.DrawImage(bmpLedGreen, new RectangleF(x + ledRect.Left, y + ledRect.Top, ledRect.Width, ledRect.Height));
                        break;
                    case State.Purging:
                        gr.DrawImage(bmpLedYellow, new RectangleF(x + ledRect.Left, y + ledRect.Top, ledRect.Width, ledRect.Height));
                        break;
                    case State.InQueue:
                        gr.DrawImage(bmpLedRed, new RectangleF(x + ledRect.Left, y + ledRect.Top, ledRect.Width, ledRect.Height));
                        break;
                    default:
                        gr.DrawImage(bmpLedGray, new RectangleF(x + ledRect.Left, y + ledRect.Top, ledRect.Width, ledRect.Height));
                        break;
                }
                if (isLockedOn)
                {
                    gr.DrawLine(penX, x + contRect.Left, y + contRect.Top, x + contRect.Right, y + contRect.Bottom);
                    gr.DrawLine(penX, x + contRect.Left, y + contRect.Bottom, x + contRect.Right, y + contRect.Top);
                }

                if (showValue)
                {
                    // The text is right-aligned inside the black box laid out by _buildGraphic.
                    string str = shownValue.ToString(showValueFmt);
                    SizeF sz = gr.MeasureString(str, Font);
                    gr.DrawString(str, Font, Brushes.LawnGreen, showValueRect.Right - sz.Width, showValueRect.Top + 1);
                }              
            }
        }

		/// <summary>
		/// For a hybrid tag the mouse point is made relative to Bounds before testing contRect.
		/// Inside the box, a locked stream is stopped and unlocked and an unlocked one is started
		/// and locked; a click elsewhere starts the stream without a lock.
		/// </summary>
		public override void DoMouseDown(MouseEventArgs e, bool isPolling, DeviceContext ctx)
		{
			if ((Tag != null) && (Tag is IHybridAnalysis))
			{
				IHybridAnalysis hyb = Tag as IHybridAnalysis;
				Point loc = new Point(e.X - Bounds.Left, e.Y - Bounds.Top);
				if (contRect.Contains(loc))
				{
					if (isLockedOn)
						hyb.Section.App.SetStreamRun(hyb.Ordinal, false, false);
					else
						hyb.Section.App.SetStreamRun(hyb.Ordinal, true, true);
				}
				else
					hyb.Section.App.SetStreamRun(hyb.Ordinal, true, false);
			}
		}

        /// <summary>
        /// Disposes the old background so that repeated rebuilds do not keep stale images.
        /// </summary>
        protected override void _resetGraphic()
        {            
            if (BackgroundImage != null)
                BackgroundImage.Dispose();
            BackgroundImage = null;
        }

        /// <summary>
        /// Layout comes from the layer height: the top half holds the LED, and the next third holds
        /// the check box and readout. For a height of 60, f is 30 and ff is 20, so the box is 22
        /// square at 30 down and the LED is 16.5 square at the top right.
        /// </summary>
        protected override void _buildGraphic()
        {
            _createLeds();

            _resetGraphic();
            Rectangle rect;
            // With no layer returned, no layout is computed and the rectangles keep their earlier
            // values.
            Graphics gr = getInitialLayer(this, out rect);
            if (gr != null)
            {
                Image mesh = Mibedor.ICE.MFC.Properties.Resources.Mesh;
                EDrawing.ImageTile(gr, mesh, rect);

                float f = rect.Height * 0.5F, ff = rect.Height * (1f / 3);
                RectangleF topRect = new RectangleF(rect.Left, rect.Top, rect.Width, f);
                RectangleF bottomRect = new RectangleF(rect.Left, rect.Top + f, rect.Width, ff);
                RectangleF checkRect = new RectangleF(bottomRect.Left + 1, bottomRect.Top, ff + 2, ff + 2);
                contRect = new RectangleF(checkRect.Location, checkRect.Size);
                gr.FillRectangle(new SolidBrush(Color.White), checkRect);
                gr.DrawRectangle(new Pen(Color.Black), checkRect.Left, checkRect.Top, checkRect.Width, checkRect.Height);
                // In the designer a literal label is used instead of the localized lookup.
                string s = DesignMode ? "Continuous" : Language.Name(Language.SpecL.Continuous);
                gr.DrawString(s, _toStd(Font), new SolidBrush(ForeColor), checkRect.Right + 2, bottomRect.Top + 2);

                TextRenderer.DrawText(gr, Text, Font, rect, ForeColor, Color.Transparent, TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak | TextFormatFlags.PreserveGraphicsClipping);

                f *= (float)0.55;
                ledRect = new RectangleF(topRect.Right - f - 1, topRect.Top + 1, f, f);                              

                // The box width is the width of "0" times the digit count plus 4. With an 8-pixel
                // zero and 5 digits it is 44; the box is aligned to the right edge and reaches 4
                // pixels below the bottom band.
                if (showValue && (showValueDigits > 0))
                {
                    showValueFmt = String.Format("F{0}", showValueDecimals);

                    SizeF sz = gr.MeasureString("0", Font);
                    float w = sz.Width * showValueDigits + 4, x = bottomRect.Right - w, y = bottomRect.Bottom - sz.Height + 4;
                    showValueRect = new RectangleF(x, y, w, sz.Height);
                    gr.FillRectangle(Brushes.Black, showValueRect);
                }
            }
        }

		public enum State
		{
			Idle = 0,
			InQueue = 1,
			Purging = 2,
			/// <summary>
			/// Implicitly 3.
			/// </summary>
			Running
		}

		/// <summary>
		/// Signature carried by OnUserPress.
		/// </summary>
		public delegate void Action(int streamIndex, bool on, bool locked);


		/// <summary>
		/// Same click rules as DoMouseDown, applied to a product-stream tag; e.Location is already
		/// control-relative.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if ((Tag != null) && (Tag is IProductStream))
			{
				IProductStream prod = Tag as IProductStream;
				if (contRect.Contains(e.Location))
				{
					if (isLockedOn)
						prod.Section.App.SetStreamRun(prod.Ordinal, false, false);
					else
						prod.Section.App.SetStreamRun(prod.Ordinal, true, true);
				}
				else
					prod.Section.App.SetStreamRun(prod.Ordinal, true, false);
			}
		}

		/// <summary>
		/// Overlays are drawn only when a background existed on entry; if building fails, the base
		/// painting runs instead.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (BackgroundImage == null)
			{
				_buildGraphic();
				if (BackgroundImage == null)
					base.OnPaint(e);
			}
			else
				Paint(e.Graphics, 0, 0);
		}

		/// <summary>
		/// Returns a regular copy of a bold font so the check-box label is never bold; a non-bold
		/// font is returned as is.
		/// </summary>
		private static Font _toStd(Font f)
		{
			if (f.Bold)
			{
				return new Font(f, FontStyle.Regular);
			}
			else
				return f;
		}

		private static void _createLeds()
		{
			if (bmpLedRed == null)
			{
				bmpLedRed = _createLed(Color.Red);
				bmpLedGreen = _createLed(Color.LawnGreen);
				bmpLedYellow = _createLed(Color.Yellow);
				bmpLedGray = _createLed(Color.DarkGray);
				penX = new Pen(Color.Black, 4f);
			}
		}

		/// <summary>
		/// A fixed 32-pixel disc, which Paint scales to ledRect.
		/// </summary>
		private static Bitmap _createLed(Color color)
		{
			Bitmap b = new Bitmap(32, 32);
			using (Graphics gr = Graphics.FromImage(b))
			{
				using (SolidBrush br = new SolidBrush(color))
				{
					gr.FillEllipse(br, 0, 0, 32, 32);
					gr.Dispose();
				}
				gr.Dispose();
			}
			return b;
		}

		/// <summary>
		/// Unknown states map to Idle, which paints gray.
		/// </summary>
		private static State _translateState(edbProductStreamState state)
		{
			switch (state)
			{
				case edbProductStreamState.Idle:
					return State.Idle;
				case edbProductStreamState.Purging:
					return State.Purging;
				case edbProductStreamState.Queued:
					return State.InQueue;
				case edbProductStreamState.Running:
					return State.Running;
				default:
					return State.Idle;
			}
		}

	}
}
