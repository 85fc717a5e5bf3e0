/*
 * Shows a PID loop as two DeviceAnalogIOX gauges, process and output, with two LED indicators
 * between or beside them. Initialize binds the gauges and then runs _buildGraphic. _buildGraphic
 * lays the gauges out for the current size, draws the caption and their backgrounds onto one
 * layer, and derives the vOver and vUnder limits from the process CaratValue. Paint then picks the
 * LED images by comparing the live process value with those limits, and has each gauge paint
 * itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    class DevicePID : DeviceControl
    {
        private IContainer components = null;

        /// <summary>
        /// Shared by every instance and filled once: index 0 is unlit, 1 marks a value above vOver,
        /// 2 a value below vUnder.
        /// </summary>
        private static Bitmap[] leds;
        private DeviceAnalogIOX process, output;
        private Rectangle rLed1, rLed2;
        private float vOver, vUnder;

        /// <summary>
        /// Width of the strip reserved for the LEDs; each LED slot is ledSz - 8 square and each
        /// bitmap is ledSz - 16.
        /// </summary>
        protected const int ledSz = 32;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.process = new DeviceAnalogIOX(this.components);
            this.output = new DeviceAnalogIOX(this.components);
            // 
            // process
            // 
            this.process.AxisEnabled = true;
            this.process.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.process.AxisMajorTickLength = 7;
            this.process.AxisMajorTicks = 10;
            this.process.AxisMaximum = 100F;
            this.process.AxisMinimum = 0F;
            this.process.AxisMinorTickLength = 3;
            this.process.AxisMinorTicks = 4;
            this.process.AxisName = "";
            this.process.AxisOrigin = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
            this.process.AxisTextEnable = true;
            this.process.AxisTickColor = System.Drawing.Color.Yellow;
            this.process.AxisTickOffset = 4;
            this.process.AxisTickTextOffset = 25;
            this.process.BackColor = System.Drawing.Color.Black;
            this.process.BorderColorInside = System.Drawing.Color.DimGray;
            this.process.BorderColorOutside = System.Drawing.Color.Silver;
            this.process.BorderWidth = 4;
            this.process.ForeColor = System.Drawing.Color.White;
            this.process.Location = new System.Drawing.Point(0, 0);
            this.process.Name = "deviceAnalogIO1";
            this.process.Size = new System.Drawing.Size(148, 402);
            this.process.TabIndex = 5;
            this.process.Text = "Proces";
            this.process.Value = 50F;
            this.process.ValueColor = System.Drawing.Color.Red;
            // 
            // output
            // 
            this.output.AxisEnabled = true;
            this.output.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.output.AxisMajorTickLength = 7;
            this.output.AxisMajorTicks = 10;
            this.output.AxisMaximum = 1F;
            this.output.AxisMinimum = 0F;
            this.output.AxisMinorTickLength = 3;
            this.output.AxisMinorTicks = 4;
            this.output.AxisName = "";
            this.output.AxisOrigin = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceControlAxis.PlotOrigin.BottomRight;
            this.output.AxisTextEnable = true;
            this.output.AxisTickColor = System.Drawing.Color.Yellow;
            this.output.AxisTickOffset = 4;
            this.output.AxisTickTextOffset = 25;
            this.output.BackColor = System.Drawing.Color.Black;
            this.output.BorderColorInside = System.Drawing.Color.DimGray;
            this.output.BorderColorOutside = System.Drawing.Color.Silver;
            this.output.BorderWidth = 4;
            this.output.ForeColor = System.Drawing.Color.White;
            this.output.Location = new System.Drawing.Point(148, 0);
            this.output.Name = "deviceAnalogIO1";
            this.output.Size = new System.Drawing.Size(148, 402);
            this.output.TabIndex = 5;
            this.output.Text = "Output";
            this.output.Value = 0.24F;
            this.output.ValueColor = System.Drawing.Color.Red;

            this.Controls.Add(process);
            this.Controls.Add(output);
        }
        
        /// <summary>
        /// ExpandableObjectConverter lets a property grid expand the gauge's settings; the property
        /// has no setter, so the gauge itself cannot be replaced.
        /// </summary>
        [ TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public DeviceAnalogIOX Process
        {
            get
            {
                return process;
            }
        }

        [TypeConverterAttribute(typeof(ExpandableObjectConverter))]
        public DeviceAnalogIOX Output
        {
            get
            {
                return output;
            }
        }

        public DevicePID()
        {
            InitializeComponent();
            _buildLeds();
        }

        public DevicePID(IContainer container)
        {
            InitializeComponent();
            container.Add(this);
            _buildLeds();
        }

        /// <summary>
        /// The gauges are bound first so that the layout and limits in _buildGraphic use their axis
        /// range and CaratValue.
        /// </summary>
        public void Initialize(IDeviceObject iProcess, IDeviceObject iControl)
        {
            process.Initialize(iProcess);
            output.Initialize(iControl);
            _buildGraphic();
        }

        /// <summary>
        /// Only stores the values; Paint uses the new process value the next time it runs.
        /// </summary>
        public void UpdateLive(float vProcess, float vControl)
        {
            process.Value = vProcess;
            output.Value = vControl;
        }

        /// <summary>
        /// left and top let the control draw into another surface's Graphics; OnPaint passes 0, 0.
        /// </summary>
        public override void Paint(Graphics gr, int left, int top)
        {
            if (this.BackgroundImage != null)
            {
                float vProcess = process.Value;
                Rectangle r1 = new Rectangle(left + rLed1.Left, top + rLed1.Top, rLed1.Width, rLed1.Height);
                Rectangle r2 = new Rectangle(left + rLed2.Left, top + rLed2.Top, rLed2.Width, rLed2.Height);
                // E.g. with limits 52 and 49, a value of 60 lights only the first LED, 45 only the
                // second, and 50 neither.
                if (vProcess > vOver)
                {
                    // DrawImageUnscaled keeps the 16-pixel bitmap's own size, so the 24-pixel slot
                    // only positions it.
                    gr.DrawImageUnscaled(leds[1], r1);
                    gr.DrawImageUnscaled(leds[0], r2);
                }
                else if (vProcess < vUnder)
                {
                    gr.DrawImageUnscaled(leds[0], r1);
                    gr.DrawImageUnscaled(leds[2], r2);
                }
                else
                {
                    gr.DrawImageUnscaled(leds[0], r1);
                    gr.DrawImageUnscaled(leds[0], r2);
                }

                int processLeft = left + process.Bounds.Left;
                int processTop = top + process.Bounds.Top;
                int outputLeft = left + output.Bounds.Left;
                int outputTop = top + output.Bounds.Top;

                process.Paint(gr, processLeft, processTop);
                output.Paint(gr, outputLeft, outputTop);
            }
        }

        protected override void _resetGraphic()
        {
            // Disposes the old image before dropping it so its GDI resources are freed on each
            // rebuild.
            if (BackgroundImage != null) BackgroundImage.Dispose();
            BackgroundImage = null;
        }

        protected override void _buildGraphic()
        {
            _resetGraphic();
            _buildLeds();

            Rectangle client;
            Graphics gr = getInitialLayer(this, out client);

            if (gr != null)
            {
                SizeF szText = string.IsNullOrEmpty(this.Text) ? new SizeF(0f, 0f) : gr.MeasureString(this.Text, this.Font);
                // The caption gets 4 pixels of padding, or 0 height when Text is empty so the
                // gauges get the full height.
                int textHeight = szText.Height > 0 ? (int)szText.Height + 4 : 0;
                Rectangle rText = new Rectangle(client.Left, client.Top, client.Width, textHeight);
                Rectangle dev = new Rectangle(client.Left, rText.Bottom, client.Width - ledSz, client.Height - rText.Height);

                bool vertical = dev.Height > dev.Width;
                int length = vertical ? dev.Height : dev.Width;
                int width = vertical ? dev.Width : dev.Height;
                // E.g. a client 300 wide and taller than that, with no caption: dev is 268 wide,
                // onethird is 134 + 2 = 136 with BorderWidth 4, and endoffset is 168.
                int onethird = width / 2 + (output.BorderWidth / 2);
                int endoffset = onethird + ledSz;
                if (vertical)
                {
                    process.Location = new Point(dev.Left, dev.Top);
                    process.Size = new Size(onethird, length);
                    // The ledSz gap between the two gauges holds rLed1 and rLed2, stacked one
                    // below the other.
                    output.Location = new Point(endoffset, dev.Top);
                    output.Size = new Size(onethird, length);
                    rLed1 = new Rectangle(dev.Left + onethird + 4, dev.Top + 4, ledSz - 8, ledSz - 8);
                    rLed2 = new Rectangle(dev.Left + onethird + 4, rLed1.Bottom, ledSz - 8, ledSz - 8);
                }
                else
                {
                    process.Location = new Point(dev.Left, dev.Top);
                    process.Size = new Size(length, onethird);
                    // Overlaps the process gauge by one border width; the LEDs go in the strip to
                    // the right of dev.
                    output.Location = new Point(dev.Left, dev.Top + onethird - output.BorderWidth);
                    output.Size = new Size(length, onethird);
                    rLed1 = new Rectangle(dev.Right + 4, dev.Top + 4, ledSz - 8, ledSz - 8);
                    rLed2 = new Rectangle(dev.Right + 4, rLed1.Bottom, ledSz - 8, ledSz - 8);
                }

                if (textHeight > 0)
                {
                    int txtX = rText.Left + (rText.Width / 2) - (int)(szText.Width / 2f);
                    int txtY = rText.Top + (rText.Height / 2) - (int)(szText.Height / 2f);

                    using (SolidBrush brTxt = new SolidBrush(this.ForeColor))
                    {
                        gr.DrawString(this.Text, this.Font, brTxt, txtX, txtY);
                        brTxt.Dispose();
                    }
                }

                if (process.BackgroundImage != null) gr.DrawImageUnscaled(process.BackgroundImage, process.Bounds);
                if (output.BackgroundImage != null) gr.DrawImageUnscaled(output.BackgroundImage, output.Bounds);

                float mx = process.AxisMaximum;
                float mn = process.AxisMinimum;
                float span = mx - mn;
                // The limits sit just above and just below CaratValue, e.g. axis 0..100 with
                // CaratValue 50 gives vOver 52 and vUnder 49.
                vOver = process.CaratValue + span * 0.02f;
                vUnder = process.CaratValue - span * 0.01f;

                // The layer's Graphics is released before repaints of the gauges and this control
                // are queued.
                gr.Dispose();

                process.Invalidate();
                output.Invalidate();
                this.Invalidate();
            }
        }

        private static void _buildLeds()
        {
            if (leds == null)
            {
                leds = new Bitmap[3];
                int sz = ledSz - 16;
                leds[0] = new Bitmap(Properties.Resources.BlackLed, sz, sz);
                leds[1] = new Bitmap(Properties.Resources.BlueLed, sz, sz);
                leds[2] = new Bitmap(Properties.Resources.RedLed, sz, sz);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Until a background exists the base painting runs; after that all drawing goes
            // through Paint.
            if (this.BackgroundImage == null) base.OnPaint(e);
            else
                Paint(e.Graphics, 0, 0);
        }
    }
}
