/*
 * Acts as a composite panel: the constructor collects its child DeviceControls once, and refresh,
 * mouse and paint calls are then forwarded to each of them. On the first paint, the children's
 * background images are merged into one layer and the children are hidden, so from then on they
 * appear only through Paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Desktop.Geometrics;

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    internal partial class DeviceChannelPD : DeviceControl
    {
        DeviceControl[] dControls;

        public DeviceChannelPD()
        {
            InitializeComponent();
            // Must run after InitializeComponent, or the Controls collection is still empty and
            // every forwarding loop does nothing.
            dControls = scanControls();
        }

        /// <summary>
        /// Non-IAnalogIn objects skip base initialization entirely, and only sensors of class H2S
        /// get the name label and gauge set up.
        /// </summary>
        public override bool Initialize(IDeviceObject pIObj)
        {
            if (pIObj is IAnalogIn)
            {
                base.Initialize(pIObj);
                IAnalogIn i = pIObj as IAnalogIn;
                if (i.SensorClass == edbSensorClass.H2S)
                {
                    deviceLabelName.Text = i.Name;
                    deviceGaugeRound1.Initialize(i);
                }
            }
            return didChange;
        }

        public override void RefreshOutput(ICoreResults res)
        {
            for (int i = 0; i < dControls.Length; i++)
                dControls[i].RefreshOutput(res);
        }

        /// <summary>
        /// A click reaches every child whose bounds contain the point, so overlapping children each
        /// receive it.
        /// </summary>
        public override void DoMouseDown(MouseEventArgs e, bool isPolling, DeviceContext ctx)
        {
            for (int i = 0; i < dControls.Length; i++)
                if (dControls[i].Bounds.Contains(e.Location))
                    dControls[i].DoMouseDown(e, isPolling, ctx);
        }

        public override void Paint(Graphics gr, int left, int top)
        {
            // Builds the merged layer lazily; if it is still missing afterwards, no child is
            // painted.
            if (BackgroundImage == null)
                _buildGraphic();

            if (BackgroundImage != null)
            {
                for (int i = 0; i < dControls.Length; i++)
                    dControls[i].Paint(gr, left, top);
            }
        }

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

        protected override void _buildGraphic()
        {
            Rectangle innerRectangle;
            Graphics g = getInitialLayer(this, out innerRectangle);

            if (g != null)
            {
                for (int i = 0; i < dControls.Length; i++)
                {
                    if(dControls[i].IsEnabled)
                        if (dControls[i].BackgroundImage != null)
                            g.DrawImageUnscaled(dControls[i].BackgroundImage, dControls[i].Bounds);
                    // Inside the null check, so children stay visible when no layer could be
                    // obtained.
                    dControls[i].Visible = false;
                }
            }
        }

        DeviceControl[] scanControls()
        {
            List<DeviceControl> arr = new List<DeviceControl>();

            // Only direct children are scanned, not controls nested inside them.
            foreach (Control c in Controls)
            {
                if (c is DeviceControl)
                    arr.Add(c as DeviceControl);
            }

            return arr.ToArray();
        }


    }
}
