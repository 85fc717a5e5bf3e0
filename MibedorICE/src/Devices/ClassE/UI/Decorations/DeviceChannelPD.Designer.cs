namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    internal partial class DeviceChannelPD
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceChannelPD));
            this.deviceLabelName = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA1Vl2 = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelMode1 = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd1Tm = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd1Vl = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart1Tm = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart1Vl = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero1Vl = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA1Vl1 = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd1Text = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart1Text = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero1Text = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA1Text = new Mibedor.ICE.Desktop.Geometrics.DeviceLabel(this.components);
            this.deviceGaugeRound1 = new Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound(this.components);
            this.SuspendLayout();
            // 
            // deviceLabelName
            // 
            this.deviceLabelName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelName.BackgroundImage")));
            this.deviceLabelName.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelName.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelName.BorderWidth = 2;
            this.deviceLabelName.Context = Mibedor.ICE.Types.DeviceContext.Generic;
            this.deviceLabelName.Dock = System.Windows.Forms.DockStyle.Top;
            this.deviceLabelName.ForeColor = System.Drawing.Color.Aqua;
            this.deviceLabelName.IsEnabled = true;
            this.deviceLabelName.Location = new System.Drawing.Point(0, 0);
            this.deviceLabelName.Name = "deviceLabelName";
            this.deviceLabelName.ObjectID = -1;
            this.deviceLabelName.Size = new System.Drawing.Size(197, 18);
            this.deviceLabelName.TabIndex = 159;
            this.deviceLabelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelRRA1Vl2
            // 
            this.deviceLabelRRA1Vl2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Vl2.BackgroundImage")));
            this.deviceLabelRRA1Vl2.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA1Vl2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA1Vl2.BorderWidth = 2;
            this.deviceLabelRRA1Vl2.Context = Mibedor.ICE.Types.DeviceContext.H2S;
            this.deviceLabelRRA1Vl2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelRRA1Vl2.IsEnabled = true;
            this.deviceLabelRRA1Vl2.Location = new System.Drawing.Point(150, 130);
            this.deviceLabelRRA1Vl2.Name = "deviceLabelRRA1Vl2";
            this.deviceLabelRRA1Vl2.ObjectID = -1;
            this.deviceLabelRRA1Vl2.Size = new System.Drawing.Size(44, 18);
            this.deviceLabelRRA1Vl2.TabIndex = 158;
            this.deviceLabelRRA1Vl2.Text = "0.0";
            this.deviceLabelRRA1Vl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelMode1
            // 
            this.deviceLabelMode1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelMode1.BackgroundImage")));
            this.deviceLabelMode1.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelMode1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelMode1.BorderWidth = 2;
            this.deviceLabelMode1.Context = Mibedor.ICE.Types.DeviceContext.Generic;
            this.deviceLabelMode1.ForeColor = System.Drawing.Color.Aqua;
            this.deviceLabelMode1.IsEnabled = true;
            this.deviceLabelMode1.Location = new System.Drawing.Point(1, 112);
            this.deviceLabelMode1.Name = "deviceLabelMode1";
            this.deviceLabelMode1.ObjectID = -1;
            this.deviceLabelMode1.Size = new System.Drawing.Size(193, 18);
            this.deviceLabelMode1.TabIndex = 157;
            this.deviceLabelMode1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd1Tm
            // 
            this.deviceLabelEnd1Tm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Tm.BackgroundImage")));
            this.deviceLabelEnd1Tm.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd1Tm.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd1Tm.BorderWidth = 2;
            this.deviceLabelEnd1Tm.Context = Mibedor.ICE.Types.DeviceContext.H2S;
            this.deviceLabelEnd1Tm.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelEnd1Tm.IsEnabled = true;
            this.deviceLabelEnd1Tm.Location = new System.Drawing.Point(150, 184);
            this.deviceLabelEnd1Tm.Name = "deviceLabelEnd1Tm";
            this.deviceLabelEnd1Tm.ObjectID = -1;
            this.deviceLabelEnd1Tm.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelEnd1Tm.TabIndex = 156;
            this.deviceLabelEnd1Tm.Text = "0:00";
            this.deviceLabelEnd1Tm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd1Vl
            // 
            this.deviceLabelEnd1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Vl.BackgroundImage")));
            this.deviceLabelEnd1Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd1Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd1Vl.BorderWidth = 2;
            this.deviceLabelEnd1Vl.Context = Mibedor.ICE.Types.DeviceContext.H2S;
            this.deviceLabelEnd1Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelEnd1Vl.IsEnabled = true;
            this.deviceLabelEnd1Vl.Location = new System.Drawing.Point(88, 184);
            this.deviceLabelEnd1Vl.Name = "deviceLabelEnd1Vl";
            this.deviceLabelEnd1Vl.ObjectID = -1;
            this.deviceLabelEnd1Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelEnd1Vl.TabIndex = 155;
            this.deviceLabelEnd1Vl.Text = "0.0";
            this.deviceLabelEnd1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart1Tm
            // 
            this.deviceLabelStart1Tm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Tm.BackgroundImage")));
            this.deviceLabelStart1Tm.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart1Tm.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart1Tm.BorderWidth = 2;
            this.deviceLabelStart1Tm.Context = Mibedor.ICE.Types.DeviceContext.H2S;
            this.deviceLabelStart1Tm.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelStart1Tm.IsEnabled = true;
            this.deviceLabelStart1Tm.Location = new System.Drawing.Point(150, 166);
            this.deviceLabelStart1Tm.Name = "deviceLabelStart1Tm";
            this.deviceLabelStart1Tm.ObjectID = -1;
            this.deviceLabelStart1Tm.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelStart1Tm.TabIndex = 154;
            this.deviceLabelStart1Tm.Text = "0:00";
            this.deviceLabelStart1Tm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart1Vl
            // 
            this.deviceLabelStart1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Vl.BackgroundImage")));
            this.deviceLabelStart1Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart1Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart1Vl.BorderWidth = 2;
            this.deviceLabelStart1Vl.Context = Mibedor.ICE.Types.DeviceContext.H2S;
            this.deviceLabelStart1Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelStart1Vl.IsEnabled = true;
            this.deviceLabelStart1Vl.Location = new System.Drawing.Point(88, 166);
            this.deviceLabelStart1Vl.Name = "deviceLabelStart1Vl";
            this.deviceLabelStart1Vl.ObjectID = -1;
            this.deviceLabelStart1Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelStart1Vl.TabIndex = 153;
            this.deviceLabelStart1Vl.Text = "0.0";
            this.deviceLabelStart1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelZero1Vl
            // 
            this.deviceLabelZero1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero1Vl.BackgroundImage")));
            this.deviceLabelZero1Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero1Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero1Vl.BorderWidth = 2;
            this.deviceLabelZero1Vl.Context = Mibedor.ICE.Types.DeviceContext.H2S;
            this.deviceLabelZero1Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelZero1Vl.IsEnabled = true;
            this.deviceLabelZero1Vl.Location = new System.Drawing.Point(88, 148);
            this.deviceLabelZero1Vl.Name = "deviceLabelZero1Vl";
            this.deviceLabelZero1Vl.ObjectID = -1;
            this.deviceLabelZero1Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelZero1Vl.TabIndex = 152;
            this.deviceLabelZero1Vl.Text = "0.0";
            this.deviceLabelZero1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelRRA1Vl1
            // 
            this.deviceLabelRRA1Vl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Vl1.BackgroundImage")));
            this.deviceLabelRRA1Vl1.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA1Vl1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA1Vl1.BorderWidth = 2;
            this.deviceLabelRRA1Vl1.Context = Mibedor.ICE.Types.DeviceContext.H2S;
            this.deviceLabelRRA1Vl1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelRRA1Vl1.IsEnabled = true;
            this.deviceLabelRRA1Vl1.Location = new System.Drawing.Point(88, 130);
            this.deviceLabelRRA1Vl1.Name = "deviceLabelRRA1Vl1";
            this.deviceLabelRRA1Vl1.ObjectID = -1;
            this.deviceLabelRRA1Vl1.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelRRA1Vl1.TabIndex = 151;
            this.deviceLabelRRA1Vl1.Text = "0.0";
            this.deviceLabelRRA1Vl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd1Text
            // 
            this.deviceLabelEnd1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Text.BackgroundImage")));
            this.deviceLabelEnd1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd1Text.BorderWidth = 2;
            this.deviceLabelEnd1Text.Context = Mibedor.ICE.Types.DeviceContext.H2S;
            this.deviceLabelEnd1Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelEnd1Text.IsEnabled = true;
            this.deviceLabelEnd1Text.Location = new System.Drawing.Point(1, 184);
            this.deviceLabelEnd1Text.Name = "deviceLabelEnd1Text";
            this.deviceLabelEnd1Text.ObjectID = 335;
            this.deviceLabelEnd1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelEnd1Text.TabIndex = 150;
            this.deviceLabelEnd1Text.Text = "Value @ End";
            this.deviceLabelEnd1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelStart1Text
            // 
            this.deviceLabelStart1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Text.BackgroundImage")));
            this.deviceLabelStart1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart1Text.BorderWidth = 2;
            this.deviceLabelStart1Text.Context = Mibedor.ICE.Types.DeviceContext.H2S;
            this.deviceLabelStart1Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelStart1Text.IsEnabled = true;
            this.deviceLabelStart1Text.Location = new System.Drawing.Point(1, 166);
            this.deviceLabelStart1Text.Name = "deviceLabelStart1Text";
            this.deviceLabelStart1Text.ObjectID = 334;
            this.deviceLabelStart1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelStart1Text.TabIndex = 149;
            this.deviceLabelStart1Text.Text = "Value @ Start";
            this.deviceLabelStart1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelZero1Text
            // 
            this.deviceLabelZero1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero1Text.BackgroundImage")));
            this.deviceLabelZero1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero1Text.BorderWidth = 2;
            this.deviceLabelZero1Text.Context = Mibedor.ICE.Types.DeviceContext.H2S;
            this.deviceLabelZero1Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelZero1Text.IsEnabled = true;
            this.deviceLabelZero1Text.Location = new System.Drawing.Point(1, 148);
            this.deviceLabelZero1Text.Name = "deviceLabelZero1Text";
            this.deviceLabelZero1Text.ObjectID = 333;
            this.deviceLabelZero1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelZero1Text.TabIndex = 148;
            this.deviceLabelZero1Text.Text = "Value @ Zero";
            this.deviceLabelZero1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelRRA1Text
            // 
            this.deviceLabelRRA1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Text.BackgroundImage")));
            this.deviceLabelRRA1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA1Text.BorderWidth = 2;
            this.deviceLabelRRA1Text.Context = Mibedor.ICE.Types.DeviceContext.H2S;
            this.deviceLabelRRA1Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelRRA1Text.IsEnabled = true;
            this.deviceLabelRRA1Text.Location = new System.Drawing.Point(1, 130);
            this.deviceLabelRRA1Text.Name = "deviceLabelRRA1Text";
            this.deviceLabelRRA1Text.ObjectID = 331;
            this.deviceLabelRRA1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelRRA1Text.TabIndex = 147;
            this.deviceLabelRRA1Text.Text = "Analysis RRA";
            this.deviceLabelRRA1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceGaugeRound1
            // 
            this.deviceGaugeRound1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.deviceGaugeRound1.ArcDirection = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
            this.deviceGaugeRound1.ArcEnd = 7F;
            this.deviceGaugeRound1.ArcStart = 7F;
            this.deviceGaugeRound1.AxisEnabled = true;
            this.deviceGaugeRound1.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceGaugeRound1.AxisMajorTickLength = 10;
            this.deviceGaugeRound1.AxisMajorTicks = 6;
            this.deviceGaugeRound1.AxisMaximum = 1300F;
            this.deviceGaugeRound1.AxisMinimum = 700F;
            this.deviceGaugeRound1.AxisMinorTickLength = 5;
            this.deviceGaugeRound1.AxisMinorTicks = 10;
            this.deviceGaugeRound1.AxisName = "mV";
            this.deviceGaugeRound1.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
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
            this.deviceGaugeRound1.DrawingStyle = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.Style.UpperHalf;
            this.deviceGaugeRound1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceGaugeRound1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceGaugeRound1.IsEnabled = true;
            this.deviceGaugeRound1.Location = new System.Drawing.Point(2, 20);
            this.deviceGaugeRound1.Name = "deviceGaugeRound1";
            this.deviceGaugeRound1.NeedleColor = System.Drawing.Color.Red;
            this.deviceGaugeRound1.NeedleLength = 90;
            this.deviceGaugeRound1.NeedleStroke = true;
            this.deviceGaugeRound1.ShowDigits = true;
            this.deviceGaugeRound1.Size = new System.Drawing.Size(192, 91);
            this.deviceGaugeRound1.TabIndex = 146;
            this.deviceGaugeRound1.Text = "Detector";
            this.deviceGaugeRound1.TextColor = System.Drawing.Color.LawnGreen;
            this.deviceGaugeRound1.Value = 900F;
            // 
            // DeviceChannelPD
            // 
            this.BackColor = System.Drawing.Color.Black;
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
            this.Size = new System.Drawing.Size(197, 203);
            this.ResumeLayout(false);

        }

        #endregion

        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelName;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelRRA1Vl2;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelMode1;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelEnd1Tm;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelEnd1Vl;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelStart1Tm;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelStart1Vl;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelZero1Vl;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelRRA1Vl1;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelEnd1Text;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelStart1Text;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelZero1Text;
        private Mibedor.ICE.Desktop.Geometrics.DeviceLabel deviceLabelRRA1Text;
        private Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound deviceGaugeRound1;
    }
}
