using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
   partial class DeviceChannelPD
   {
      private IContainer components = null;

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
         this.components = new Container();
         ComponentResourceManager resources = new ComponentResourceManager(typeof(DeviceChannelPD));
         this.deviceLabelName = new DeviceLabel(this.components);
         this.deviceLabelRRA1Vl2 = new DeviceLabel(this.components);
         this.deviceLabelMode1 = new DeviceLabel(this.components);
         this.deviceLabelEnd1Tm = new DeviceLabel(this.components);
         this.deviceLabelEnd1Vl = new DeviceLabel(this.components);
         this.deviceLabelStart1Tm = new DeviceLabel(this.components);
         this.deviceLabelStart1Vl = new DeviceLabel(this.components);
         this.deviceLabelZero1Vl = new DeviceLabel(this.components);
         this.deviceLabelRRA1Vl1 = new DeviceLabel(this.components);
         this.deviceLabelEnd1Text = new DeviceLabel(this.components);
         this.deviceLabelStart1Text = new DeviceLabel(this.components);
         this.deviceLabelZero1Text = new DeviceLabel(this.components);
         this.deviceLabelRRA1Text = new DeviceLabel(this.components);
         this.deviceGaugeRound1 = new DeviceGaugeRound(this.components);
         this.SuspendLayout();
         // 
         // deviceLabelName
         // 
         this.deviceLabelName.BackgroundImage = ((Image)(resources.GetObject("deviceLabelName.BackgroundImage")));
         this.deviceLabelName.BorderColorInside = Color.DimGray;
         this.deviceLabelName.BorderColorOutside = Color.Silver;
         this.deviceLabelName.BorderWidth = 2;
         this.deviceLabelName.Context = DeviceContext.Hybrid;
         this.deviceLabelName.Dock = DockStyle.Top;
         this.deviceLabelName.ForeColor = Color.Aqua;
         this.deviceLabelName.IsEnabled = true;
         this.deviceLabelName.Location = new Point(0, 0);
         this.deviceLabelName.Name = "deviceLabelName";
         this.deviceLabelName.ObjectID = -1;
         this.deviceLabelName.Size = new Size(197, 18);
         this.deviceLabelName.TabIndex = 159;
         this.deviceLabelName.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // deviceLabelRRA1Vl2
         // 
         this.deviceLabelRRA1Vl2.BackgroundImage = ((Image)(resources.GetObject("deviceLabelRRA1Vl2.BackgroundImage")));
         this.deviceLabelRRA1Vl2.BorderColorInside = Color.DimGray;
         this.deviceLabelRRA1Vl2.BorderColorOutside = Color.Silver;
         this.deviceLabelRRA1Vl2.BorderWidth = 2;
         this.deviceLabelRRA1Vl2.Context = DeviceContext.H2S;
         this.deviceLabelRRA1Vl2.ForeColor = Color.LawnGreen;
         this.deviceLabelRRA1Vl2.IsEnabled = true;
         this.deviceLabelRRA1Vl2.Location = new Point(150, 130);
         this.deviceLabelRRA1Vl2.Name = "deviceLabelRRA1Vl2";
         this.deviceLabelRRA1Vl2.ObjectID = -1;
         this.deviceLabelRRA1Vl2.Size = new Size(44, 18);
         this.deviceLabelRRA1Vl2.TabIndex = 158;
         this.deviceLabelRRA1Vl2.Text = "0.0";
         this.deviceLabelRRA1Vl2.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // deviceLabelMode1
         // 
         this.deviceLabelMode1.BackgroundImage = ((Image)(resources.GetObject("deviceLabelMode1.BackgroundImage")));
         this.deviceLabelMode1.BorderColorInside = Color.DimGray;
         this.deviceLabelMode1.BorderColorOutside = Color.Silver;
         this.deviceLabelMode1.BorderWidth = 2;
         this.deviceLabelMode1.Context = DeviceContext.Hybrid;
         this.deviceLabelMode1.ForeColor = Color.Aqua;
         this.deviceLabelMode1.IsEnabled = true;
         this.deviceLabelMode1.Location = new Point(1, 112);
         this.deviceLabelMode1.Name = "deviceLabelMode1";
         this.deviceLabelMode1.ObjectID = -1;
         this.deviceLabelMode1.Size = new Size(193, 18);
         this.deviceLabelMode1.TabIndex = 157;
         this.deviceLabelMode1.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // deviceLabelEnd1Tm
         // 
         this.deviceLabelEnd1Tm.BackgroundImage = ((Image)(resources.GetObject("deviceLabelEnd1Tm.BackgroundImage")));
         this.deviceLabelEnd1Tm.BorderColorInside = Color.DimGray;
         this.deviceLabelEnd1Tm.BorderColorOutside = Color.Silver;
         this.deviceLabelEnd1Tm.BorderWidth = 2;
         this.deviceLabelEnd1Tm.Context = DeviceContext.H2S;
         this.deviceLabelEnd1Tm.ForeColor = Color.LawnGreen;
         this.deviceLabelEnd1Tm.IsEnabled = true;
         this.deviceLabelEnd1Tm.Location = new Point(150, 184);
         this.deviceLabelEnd1Tm.Name = "deviceLabelEnd1Tm";
         this.deviceLabelEnd1Tm.ObjectID = -1;
         this.deviceLabelEnd1Tm.Size = new Size(45, 18);
         this.deviceLabelEnd1Tm.TabIndex = 156;
         this.deviceLabelEnd1Tm.Text = "0:00";
         this.deviceLabelEnd1Tm.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // deviceLabelEnd1Vl
         // 
         this.deviceLabelEnd1Vl.BackgroundImage = ((Image)(resources.GetObject("deviceLabelEnd1Vl.BackgroundImage")));
         this.deviceLabelEnd1Vl.BorderColorInside = Color.DimGray;
         this.deviceLabelEnd1Vl.BorderColorOutside = Color.Silver;
         this.deviceLabelEnd1Vl.BorderWidth = 2;
         this.deviceLabelEnd1Vl.Context = DeviceContext.H2S;
         this.deviceLabelEnd1Vl.ForeColor = Color.LawnGreen;
         this.deviceLabelEnd1Vl.IsEnabled = true;
         this.deviceLabelEnd1Vl.Location = new Point(88, 184);
         this.deviceLabelEnd1Vl.Name = "deviceLabelEnd1Vl";
         this.deviceLabelEnd1Vl.ObjectID = -1;
         this.deviceLabelEnd1Vl.Size = new Size(62, 18);
         this.deviceLabelEnd1Vl.TabIndex = 155;
         this.deviceLabelEnd1Vl.Text = "0.0";
         this.deviceLabelEnd1Vl.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // deviceLabelStart1Tm
         // 
         this.deviceLabelStart1Tm.BackgroundImage = ((Image)(resources.GetObject("deviceLabelStart1Tm.BackgroundImage")));
         this.deviceLabelStart1Tm.BorderColorInside = Color.DimGray;
         this.deviceLabelStart1Tm.BorderColorOutside = Color.Silver;
         this.deviceLabelStart1Tm.BorderWidth = 2;
         this.deviceLabelStart1Tm.Context = DeviceContext.H2S;
         this.deviceLabelStart1Tm.ForeColor = Color.LawnGreen;
         this.deviceLabelStart1Tm.IsEnabled = true;
         this.deviceLabelStart1Tm.Location = new Point(150, 166);
         this.deviceLabelStart1Tm.Name = "deviceLabelStart1Tm";
         this.deviceLabelStart1Tm.ObjectID = -1;
         this.deviceLabelStart1Tm.Size = new Size(45, 18);
         this.deviceLabelStart1Tm.TabIndex = 154;
         this.deviceLabelStart1Tm.Text = "0:00";
         this.deviceLabelStart1Tm.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // deviceLabelStart1Vl
         // 
         this.deviceLabelStart1Vl.BackgroundImage = ((Image)(resources.GetObject("deviceLabelStart1Vl.BackgroundImage")));
         this.deviceLabelStart1Vl.BorderColorInside = Color.DimGray;
         this.deviceLabelStart1Vl.BorderColorOutside = Color.Silver;
         this.deviceLabelStart1Vl.BorderWidth = 2;
         this.deviceLabelStart1Vl.Context = DeviceContext.H2S;
         this.deviceLabelStart1Vl.ForeColor = Color.LawnGreen;
         this.deviceLabelStart1Vl.IsEnabled = true;
         this.deviceLabelStart1Vl.Location = new Point(88, 166);
         this.deviceLabelStart1Vl.Name = "deviceLabelStart1Vl";
         this.deviceLabelStart1Vl.ObjectID = -1;
         this.deviceLabelStart1Vl.Size = new Size(62, 18);
         this.deviceLabelStart1Vl.TabIndex = 153;
         this.deviceLabelStart1Vl.Text = "0.0";
         this.deviceLabelStart1Vl.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // deviceLabelZero1Vl
         // 
         this.deviceLabelZero1Vl.BackgroundImage = ((Image)(resources.GetObject("deviceLabelZero1Vl.BackgroundImage")));
         this.deviceLabelZero1Vl.BorderColorInside = Color.DimGray;
         this.deviceLabelZero1Vl.BorderColorOutside = Color.Silver;
         this.deviceLabelZero1Vl.BorderWidth = 2;
         this.deviceLabelZero1Vl.Context = DeviceContext.H2S;
         this.deviceLabelZero1Vl.ForeColor = Color.LawnGreen;
         this.deviceLabelZero1Vl.IsEnabled = true;
         this.deviceLabelZero1Vl.Location = new Point(88, 148);
         this.deviceLabelZero1Vl.Name = "deviceLabelZero1Vl";
         this.deviceLabelZero1Vl.ObjectID = -1;
         this.deviceLabelZero1Vl.Size = new Size(62, 18);
         this.deviceLabelZero1Vl.TabIndex = 152;
         this.deviceLabelZero1Vl.Text = "0.0";
         this.deviceLabelZero1Vl.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // deviceLabelRRA1Vl1
         // 
         this.deviceLabelRRA1Vl1.BackgroundImage = ((Image)(resources.GetObject("deviceLabelRRA1Vl1.BackgroundImage")));
         this.deviceLabelRRA1Vl1.BorderColorInside = Color.DimGray;
         this.deviceLabelRRA1Vl1.BorderColorOutside = Color.Silver;
         this.deviceLabelRRA1Vl1.BorderWidth = 2;
         this.deviceLabelRRA1Vl1.Context = DeviceContext.H2S;
         this.deviceLabelRRA1Vl1.ForeColor = Color.LawnGreen;
         this.deviceLabelRRA1Vl1.IsEnabled = true;
         this.deviceLabelRRA1Vl1.Location = new Point(88, 130);
         this.deviceLabelRRA1Vl1.Name = "deviceLabelRRA1Vl1";
         this.deviceLabelRRA1Vl1.ObjectID = -1;
         this.deviceLabelRRA1Vl1.Size = new Size(62, 18);
         this.deviceLabelRRA1Vl1.TabIndex = 151;
         this.deviceLabelRRA1Vl1.Text = "0.0";
         this.deviceLabelRRA1Vl1.TextAlign = ContentAlignment.MiddleLeft;
         // 
         // deviceLabelEnd1Text
         // 
         this.deviceLabelEnd1Text.BackgroundImage = ((Image)(resources.GetObject("deviceLabelEnd1Text.BackgroundImage")));
         this.deviceLabelEnd1Text.BorderColorInside = Color.DimGray;
         this.deviceLabelEnd1Text.BorderColorOutside = Color.Silver;
         this.deviceLabelEnd1Text.BorderWidth = 2;
         this.deviceLabelEnd1Text.Context = DeviceContext.H2S;
         this.deviceLabelEnd1Text.ForeColor = Color.White;
         this.deviceLabelEnd1Text.IsEnabled = true;
         this.deviceLabelEnd1Text.Location = new Point(1, 184);
         this.deviceLabelEnd1Text.Name = "deviceLabelEnd1Text";
         this.deviceLabelEnd1Text.ObjectID = 335;
         this.deviceLabelEnd1Text.Size = new Size(87, 18);
         this.deviceLabelEnd1Text.TabIndex = 150;
         this.deviceLabelEnd1Text.Text = "Value @ End";
         this.deviceLabelEnd1Text.TextAlign = ContentAlignment.MiddleRight;
         // 
         // deviceLabelStart1Text
         // 
         this.deviceLabelStart1Text.BackgroundImage = ((Image)(resources.GetObject("deviceLabelStart1Text.BackgroundImage")));
         this.deviceLabelStart1Text.BorderColorInside = Color.DimGray;
         this.deviceLabelStart1Text.BorderColorOutside = Color.Silver;
         this.deviceLabelStart1Text.BorderWidth = 2;
         this.deviceLabelStart1Text.Context = DeviceContext.H2S;
         this.deviceLabelStart1Text.ForeColor = Color.White;
         this.deviceLabelStart1Text.IsEnabled = true;
         this.deviceLabelStart1Text.Location = new Point(1, 166);
         this.deviceLabelStart1Text.Name = "deviceLabelStart1Text";
         this.deviceLabelStart1Text.ObjectID = 334;
         this.deviceLabelStart1Text.Size = new Size(87, 18);
         this.deviceLabelStart1Text.TabIndex = 149;
         this.deviceLabelStart1Text.Text = "Value @ Start";
         this.deviceLabelStart1Text.TextAlign = ContentAlignment.MiddleRight;
         // 
         // deviceLabelZero1Text
         // 
         this.deviceLabelZero1Text.BackgroundImage = ((Image)(resources.GetObject("deviceLabelZero1Text.BackgroundImage")));
         this.deviceLabelZero1Text.BorderColorInside = Color.DimGray;
         this.deviceLabelZero1Text.BorderColorOutside = Color.Silver;
         this.deviceLabelZero1Text.BorderWidth = 2;
         this.deviceLabelZero1Text.Context = DeviceContext.H2S;
         this.deviceLabelZero1Text.ForeColor = Color.White;
         this.deviceLabelZero1Text.IsEnabled = true;
         this.deviceLabelZero1Text.Location = new Point(1, 148);
         this.deviceLabelZero1Text.Name = "deviceLabelZero1Text";
         this.deviceLabelZero1Text.ObjectID = 333;
         this.deviceLabelZero1Text.Size = new Size(87, 18);
         this.deviceLabelZero1Text.TabIndex = 148;
         this.deviceLabelZero1Text.Text = "Value @ Zero";
         this.deviceLabelZero1Text.TextAlign = ContentAlignment.MiddleRight;
         // 
         // deviceLabelRRA1Text
         // 
         this.deviceLabelRRA1Text.BackgroundImage = ((Image)(resources.GetObject("deviceLabelRRA1Text.BackgroundImage")));
         this.deviceLabelRRA1Text.BorderColorInside = Color.DimGray;
         this.deviceLabelRRA1Text.BorderColorOutside = Color.Silver;
         this.deviceLabelRRA1Text.BorderWidth = 2;
         this.deviceLabelRRA1Text.Context = DeviceContext.H2S;
         this.deviceLabelRRA1Text.ForeColor = Color.White;
         this.deviceLabelRRA1Text.IsEnabled = true;
         this.deviceLabelRRA1Text.Location = new Point(1, 130);
         this.deviceLabelRRA1Text.Name = "deviceLabelRRA1Text";
         this.deviceLabelRRA1Text.ObjectID = 331;
         this.deviceLabelRRA1Text.Size = new Size(87, 18);
         this.deviceLabelRRA1Text.TabIndex = 147;
         this.deviceLabelRRA1Text.Text = "Analysis RRA";
         this.deviceLabelRRA1Text.TextAlign = ContentAlignment.MiddleRight;
         // 
         // deviceGaugeRound1
         // 
         this.deviceGaugeRound1.AccessibleRole = AccessibleRole.None;
         this.deviceGaugeRound1.ArcDirection = DeviceGaugeRound.TickDirection.ClockWise;
         this.deviceGaugeRound1.ArcEnd = 7F;
         this.deviceGaugeRound1.ArcStart = 7F;
         this.deviceGaugeRound1.AxisEnabled = true;
         this.deviceGaugeRound1.AxisFont = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
         this.deviceGaugeRound1.AxisMajorTickLength = 10;
         this.deviceGaugeRound1.AxisMajorTicks = 6;
         this.deviceGaugeRound1.AxisMaximum = 1300F;
         this.deviceGaugeRound1.AxisMinimum = 700F;
         this.deviceGaugeRound1.AxisMinorTickLength = 5;
         this.deviceGaugeRound1.AxisMinorTicks = 10;
         this.deviceGaugeRound1.AxisName = "mV";
         this.deviceGaugeRound1.AxisOrigin = DeviceControlAxis.PlotOrigin.BottomLeft;
         this.deviceGaugeRound1.AxisTextEnable = true;
         this.deviceGaugeRound1.AxisTickColor = Color.Yellow;
         this.deviceGaugeRound1.AxisTickOffset = 0;
         this.deviceGaugeRound1.AxisTickTextOffset = 18;
         this.deviceGaugeRound1.BackgroundImage = ((Image)(resources.GetObject("deviceGaugeRound1.BackgroundImage")));
         this.deviceGaugeRound1.BackgroundImageLayout = ImageLayout.None;
         this.deviceGaugeRound1.BorderColorInside = Color.DimGray;
         this.deviceGaugeRound1.BorderColorOutside = Color.Silver;
         this.deviceGaugeRound1.BorderWidth = 3;
         this.deviceGaugeRound1.CenterOffset = -15;
         this.deviceGaugeRound1.ColorCenter = Color.CadetBlue;
         this.deviceGaugeRound1.ColorSurround = Color.Navy;
         this.deviceGaugeRound1.Cursor = Cursors.Default;
         this.deviceGaugeRound1.DrawingStyle = DeviceGaugeRound.Style.UpperHalf;
         this.deviceGaugeRound1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         this.deviceGaugeRound1.ForeColor = Color.LawnGreen;
         this.deviceGaugeRound1.IsEnabled = true;
         this.deviceGaugeRound1.Location = new Point(2, 20);
         this.deviceGaugeRound1.Name = "deviceGaugeRound1";
         this.deviceGaugeRound1.NeedleColor = Color.Red;
         this.deviceGaugeRound1.NeedleLength = 90;
         this.deviceGaugeRound1.NeedleStroke = true;
         this.deviceGaugeRound1.ShowDigits = true;
         this.deviceGaugeRound1.Size = new Size(192, 91);
         this.deviceGaugeRound1.TabIndex = 146;
         this.deviceGaugeRound1.Text = "Detector";
         this.deviceGaugeRound1.TextColor = Color.LawnGreen;
         this.deviceGaugeRound1.Value = 900F;
         // 
         // DeviceChannelPD
         // 
         this.BackColor = Color.Black;
         this.Controls.Add(this.deviceLabelName);
         this.Controls.Add(this.deviceLabelRRA1Vl2);
         this.Controls.Add(this.deviceLabelMode1);
         this.Controls.Add(this.deviceLabelEnd1Tm);
         this.Controls.Add(this.deviceLabelEnd1Vl);
         this.Controls.Add(this.deviceLabelStart1Tm);
         this.Controls.Add(this.deviceLabelStart1Vl);
         this.Controls.Add(this.deviceLabelZero1Vl);
         this.Controls.Add(this.deviceLabelRRA1Vl1);
         this.Controls.Add(this.deviceLabelEnd1Text);
         this.Controls.Add(this.deviceLabelStart1Text);
         this.Controls.Add(this.deviceLabelZero1Text);
         this.Controls.Add(this.deviceLabelRRA1Text);
         this.Controls.Add(this.deviceGaugeRound1);
         this.Name = "DeviceChannelPD";
         this.Size = new Size(197, 203);
         this.ResumeLayout(false);

      }

      private DeviceLabel deviceLabelName;
      private DeviceLabel deviceLabelRRA1Vl2;
      private DeviceLabel deviceLabelMode1;
      private DeviceLabel deviceLabelEnd1Tm;
      private DeviceLabel deviceLabelEnd1Vl;
      private DeviceLabel deviceLabelStart1Tm;
      private DeviceLabel deviceLabelStart1Vl;
      private DeviceLabel deviceLabelZero1Vl;
      private DeviceLabel deviceLabelRRA1Vl1;
      private DeviceLabel deviceLabelEnd1Text;
      private DeviceLabel deviceLabelStart1Text;
      private DeviceLabel deviceLabelZero1Text;
      private DeviceLabel deviceLabelRRA1Text;
      private DeviceGaugeRound deviceGaugeRound1;
   }
}
