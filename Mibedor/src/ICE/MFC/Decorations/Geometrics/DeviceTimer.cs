/*
 * Shows an elapsed time as text. RefreshOutput(uint) formats milliseconds into valueText; the
 * ICoreResults overload does nothing, so times arrive only through the uint overload.
 * _buildGraphic makes the brush and the vertical offset that centres one text line. Paint draws
 * valueText, else the device object's text, else a zero placeholder. OnPaint always goes through
 * Paint.
 */
using System.Drawing;

using System.Windows.Forms;
using System.ComponentModel;

using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    /// <summary>
    /// Summary description for DeviceTimer.
    /// </summary>
    /// 
    internal class DeviceTimer : DeviceControl
    {
        private SolidBrush bText = null;
        /// <summary>
        /// Vertical offset that centres one line of text in the layer template.
        /// </summary>
        private float yOfs = 0;
        private string valueText = null;

        //========================================================  

        public DeviceTimer() { }
        /// <summary>
        /// Registers the control with a designer container.
        /// </summary>
        public DeviceTimer(IContainer container) { container.Add(this); }

        public override bool Initialize( IDeviceObject iObj )
        {
            base.Initialize( iObj );

            // The caption comes from the object's ToString and is set after base.Initialize.
            if (iObj != null)  Text = iObj.ToString();

			return didChange ;
        }

		public override void RefreshOutput( ICoreResults res )
		{
		}

        public void RefreshOutput(uint mSec)
        {
            // Stored text only; it appears on the next Paint.
            valueText = DTAnalysisTicks1000.Format_mm_ss_ss(mSec);
        }

		//========================================================  
		//  device renderer methods
        //
		public override void Paint ( Graphics gr, int left, int top )
		{
			// Nothing is drawn until _buildGraphic has produced a background layer and bText; the
			// designer's background image alone (a paint while the panel is still being built) is
			// not enough.
			if( BackgroundImage != null && bText != null ) 
			{
				float x = left ;
				float y = top + yOfs ;

                if (valueText != null) gr.DrawString(valueText, Font, bText, x, y);
                else
                {
                    // Without a device object a zero time is shown so the display is never blank.
                    string s = devObj == null ? "0:00.00" : devObj.Text;
                    gr.DrawString(s, Font, bText, x, y);
                }
			}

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
                // Example: a template height of 30 with a text height of 14 gives yOfs = 16 / 2 =
                // 8.
                float fh = gr1.MeasureString("00", Font).Height;
                float hObj = template.Height - fh;

                yOfs = hObj / 2F;
            }

            // Repaints even without a layer; yOfs then keeps its previous value.
            Invalidate();
        }

		//========================================================  
		//  main control overrides
        //
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			if((this.DesignMode) || (BackgroundImage == null))
				base.OnPaintBackground(pevent);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
            // All painting, including in the designer, goes through Paint, which draws nothing
            // until a layer and brush exist.
            Paint(e.Graphics, 0, 0);
		}

    } // end of class DeviceTimer

}
