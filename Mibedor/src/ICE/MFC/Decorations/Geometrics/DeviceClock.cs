/*
 * Shows one line of clock text. Both RefreshOutput overloads turn a timestamp into text with
 * DTTimestamp.Format and repaint. Paint draws that text, or a dashed placeholder before any value
 * arrives, lowered by an offset that _buildGraphic works out to centre one line vertically. Paint
 * rebuilds through _buildGraphic when no background image exists, and _resetGraphic frees the
 * image and the text brush.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    /// <summary>
    /// Shows the device's clock, taken from the core results' timestamp.
    /// </summary>
    internal class DeviceClock : DeviceControl
    {
        private SolidBrush bText = null;
        /// <summary>
        /// The vertical offset of the text inside the control, set by _buildGraphic.
        /// </summary>
        private float yOfs = 0;
        private string valueText = null;

        public DeviceClock() { }
        public DeviceClock(IContainer container) { container.Add(this); }

        public override void RefreshOutput(ICoreResults res)
        {
            // Null results keep the last text shown.
            if (res != null)
            {
                valueText = DTTimestamp.Format(res.Timestamp);
                Invalidate();
            }
        }

        /// <summary>
        /// Set when the timestamps shown are in the ClassF device's time base.
        /// </summary>
        public bool IsTimeCorrected { get; set; }

        public void RefreshOutput(uint timestamp)
        {
            // With IsTimeCorrected the raw timestamp is formatted in the ClassF device's time
            // base, otherwise in the default one.
            valueText = IsTimeCorrected ? DTTimestamp.Format(timestamp, DeviceClass.ClassF) : DTTimestamp.Format(timestamp);
            Invalidate();
        }

        public override void Paint(Graphics gr, int left, int top)
        {
            if (BackgroundImage == null) _buildGraphic();
            // The text starts at the left edge, so it is not centred across; without a brush
            // nothing is drawn.
            if (BackgroundImage != null && bText != null)
                gr.DrawString(valueText ?? "--:--:--", Font, bText, left, top + yOfs);
        }

        protected override void _resetGraphic()
        {
            if (BackgroundImage != null) BackgroundImage.Dispose();
            BackgroundImage = null;
            if (bText != null) bText.Dispose();
            bText = null;
        }

        protected override void _buildGraphic()
        {
            _resetGraphic();
            bText = new SolidBrush(ForeColor);
            Rectangle template;
            Graphics gr1 = getInitialLayer(this, out template);
            if (gr1 != null)
            {
                // One line of text, centred vertically.
                yOfs = (template.Height - gr1.MeasureString("00", Font).Height) / 2F;
                gr1.Dispose();
            }
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            if (DesignMode || BackgroundImage == null)
                base.OnPaintBackground(pevent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Paint(e.Graphics, 0, 0);
        }
    }
}
