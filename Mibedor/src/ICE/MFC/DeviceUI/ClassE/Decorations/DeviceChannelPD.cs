using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.Devices;


namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
   internal partial class DeviceChannelPD:  DeviceControl
   {

      DeviceControl [] dControls;

      public DeviceChannelPD()
      {

         InitializeComponent();

         // Must follow InitializeComponent; run earlier, the child list would be empty. Children
         // added later are never refreshed, clicked or painted.
         dControls = this.scanControls();

      }

      public override bool Initialize(IDeviceObject pIObj)
      {

         //This is just a band-aid for what I think is a misconception used in adding this item to the 
         //the Owner's Controls list. The intent was to avoid the need for a sub/GroupBox, while keeping this
         //listed as a possible control. However, the serialization algorithm used by the IDE requires an Enumerator
         //Instance. To prevent any problems with the type, we find the castable items first and IF this one refuses
         //cast for some reason, we can safely exit the Initialize Pipeline....
         if (pIObj is IAnalogIn)
         {

            base.Initialize(pIObj);

            IAnalogIn iIn = pIObj as IAnalogIn;

            if (iIn.SensorClass == edbSensorClass.H2S)
            {

               deviceLabelName.Text = iIn.Name;

               deviceGaugeRound1.Initialize(iIn);

            }
         }

         // The name and gauge are set only for H2S analog inputs; other objects leave them
         // unchanged.
         return didChange;

      }

      public override void RefreshOutput(ICoreResults res)
      {


         for (int i = 0; i < this.dControls.Length; i++)
            this.dControls[i].RefreshOutput(res);

      }

      public override void DoMouseDown(MouseEventArgs e, bool isPolling, DeviceContext ctx)
      {

         for (int i = 0; i < this.dControls.Length; i++)
         {
            // Every child whose bounds hold the point gets the click, so overlapping children all
            // receive it.
            if (this.dControls[i].Bounds.Contains(e.Location))
               this.dControls[i].DoMouseDown(e, isPolling, ctx);
         }
      }

      public override void Paint(Graphics gr, int left, int top)
      {

         if (this.BackgroundImage == null)
            this._buildGraphic();

         // Children are painted only once a background exists.
         if (this.BackgroundImage != null)
         {
            for (int i = 0; i < this.dControls.Length; i++)
            {
               this.dControls[i].Paint(gr, left, top);
            }
         }

      }

      protected override void OnPaint(PaintEventArgs e)
      {


         if (this.BackgroundImage == null)
         {
            this._buildGraphic();
            // If no background could be built, the default painting is used. On the pass that
            // builds it, children are not drawn until the next paint.
            if (this.BackgroundImage == null)
               base.OnPaint(e);
         }
         else
         {
            this.Paint(e.Graphics, 0, 0);
         }

      }

      protected override void _buildGraphic()
      {

         Rectangle rec;

         Graphics gr = DeviceControl.getInitialLayer(this, out rec);

         if (gr != null)
         {

            for (int i = 0; i < this.dControls.Length; i++)
            {

               if (this.dControls[i].IsEnabled)
                  if (this.dControls[i].BackgroundImage != null)
                     gr.DrawImageUnscaled(this.dControls[i].BackgroundImage, this.dControls[i].Bounds);

               // Each child is hidden once its background is drawn into the layer, so from here on
               // children appear only through Paint. Disabled children are hidden too but leave
               // nothing on the layer.
               this.dControls[i].Visible = false;
            }

         }

      }

      private DeviceControl[] scanControls()
      {

         List<DeviceControl> lRet = new List<DeviceControl>();

         foreach (Control iC in this.Controls)
         {
            if (iC is DeviceControl)
            {
               lRet.Add(iC as DeviceControl);
            }
         }

         return lRet.ToArray();

      }

   }
}
