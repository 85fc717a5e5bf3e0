namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    partial class UserControlIOResH2SSensor
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlIOResH2SSensor));
            this.deviceGaugeRound1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound(this.components);
            this.deviceLabelMode1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelLongZero1Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelLongZero1Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA1Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA1Vl1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA1Vl2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero1Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero1Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart1Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart1Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart1Tk = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd1Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd1Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd1Tk = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelTxtDAC = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelDAC = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabeliLEDTxt = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabeliLED = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelTxtVRef = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelvRef = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd2Tk = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd2Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart2Tk = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart2Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero2Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd2Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart2Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero2Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.deviceLabelOnMotorStartTk = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelOnMotorStartVl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelOnMotorStart = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelOnMotorStopTk = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelOnMotorStopVl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelOnMotorStop = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero1Tk = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero2Tk = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelOnMotorStopLTk = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelOnMotorStopLVl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelOnMotorStopL = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelOnMotorStartLTk = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelOnMotorStartLVl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelOnMotorStartL = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.deviceLabelDegC = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelTxtDegC = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.SuspendLayout();
            // 
            // deviceGaugeRound1
            // 
            this.deviceGaugeRound1.ArcDirection = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
            this.deviceGaugeRound1.ArcEnd = 7F;
            this.deviceGaugeRound1.ArcStart = 7F;
            this.deviceGaugeRound1.AxisEnabled = true;
            this.deviceGaugeRound1.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceGaugeRound1.AxisMajorTickLength = 6;
            this.deviceGaugeRound1.AxisMajorTicks = 8;
            this.deviceGaugeRound1.AxisMaximum = 2000F;
            this.deviceGaugeRound1.AxisMinimum = 0F;
            this.deviceGaugeRound1.AxisMinorTickLength = 5;
            this.deviceGaugeRound1.AxisMinorTicks = 4;
            this.deviceGaugeRound1.AxisName = "";
            this.deviceGaugeRound1.AxisOrigin = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceControlAxis.PlotOrigin.TopLeft;
            this.deviceGaugeRound1.AxisTextEnable = true;
            this.deviceGaugeRound1.AxisTickColor = System.Drawing.Color.White;
            this.deviceGaugeRound1.AxisTickOffset = 2;
            this.deviceGaugeRound1.AxisTickTextOffset = 20;
            this.deviceGaugeRound1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound1.BackgroundImage")));
            this.deviceGaugeRound1.BorderColorInside = System.Drawing.Color.Black;
            this.deviceGaugeRound1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceGaugeRound1.BorderWidth = 5;
            this.deviceGaugeRound1.CenterOffset = 0;
            this.deviceGaugeRound1.ColorCenter = System.Drawing.Color.CadetBlue;
            this.deviceGaugeRound1.ColorSurround = System.Drawing.Color.Navy;
            this.deviceGaugeRound1.Dock = System.Windows.Forms.DockStyle.Top;
            this.deviceGaugeRound1.DrawingStyle = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound.Style.UpperHalf;
            this.deviceGaugeRound1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceGaugeRound1.IsEnabled = true;
            this.deviceGaugeRound1.Location = new System.Drawing.Point(0, 0);
            this.deviceGaugeRound1.Name = "deviceGaugeRound1";
            this.deviceGaugeRound1.NeedleColor = System.Drawing.Color.Red;
            this.deviceGaugeRound1.NeedleLength = 89;
            this.deviceGaugeRound1.NeedleStroke = true;
            this.deviceGaugeRound1.ShowDigits = true;
            this.deviceGaugeRound1.Size = new System.Drawing.Size(197, 118);
            this.deviceGaugeRound1.TabIndex = 1;
            this.deviceGaugeRound1.TextColor = System.Drawing.Color.LawnGreen;
            this.deviceGaugeRound1.Value = 500F;
            // 
            // deviceLabelMode1
            // 
            this.deviceLabelMode1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelMode1.BackgroundImage")));
            this.deviceLabelMode1.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelMode1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelMode1.BorderWidth = 2;
            this.deviceLabelMode1.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelMode1.Dock = System.Windows.Forms.DockStyle.Top;
            this.deviceLabelMode1.ForeColor = System.Drawing.Color.CadetBlue;
            this.deviceLabelMode1.IsEnabled = true;
            this.deviceLabelMode1.Location = new System.Drawing.Point(0, 118);
            this.deviceLabelMode1.Name = "deviceLabelMode1";
            this.deviceLabelMode1.ObjectID = -1;
            this.deviceLabelMode1.Size = new System.Drawing.Size(197, 18);
            this.deviceLabelMode1.TabIndex = 2;
            this.deviceLabelMode1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelLongZero1Text
            // 
            this.deviceLabelLongZero1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelLongZero1Text.BackgroundImage")));
            this.deviceLabelLongZero1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelLongZero1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelLongZero1Text.BorderWidth = 2;
            this.deviceLabelLongZero1Text.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelLongZero1Text.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelLongZero1Text.IsEnabled = true;
            this.deviceLabelLongZero1Text.Location = new System.Drawing.Point(7, 379);
            this.deviceLabelLongZero1Text.Name = "deviceLabelLongZero1Text";
            this.deviceLabelLongZero1Text.ObjectID = 382;
            this.deviceLabelLongZero1Text.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelLongZero1Text.TabIndex = 3;
            this.deviceLabelLongZero1Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelLongZero1Vl
            // 
            this.deviceLabelLongZero1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelLongZero1Vl.BackgroundImage")));
            this.deviceLabelLongZero1Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelLongZero1Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelLongZero1Vl.BorderWidth = 2;
            this.deviceLabelLongZero1Vl.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelLongZero1Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelLongZero1Vl.IsEnabled = true;
            this.deviceLabelLongZero1Vl.Location = new System.Drawing.Point(92, 379);
            this.deviceLabelLongZero1Vl.Name = "deviceLabelLongZero1Vl";
            this.deviceLabelLongZero1Vl.ObjectID = -1;
            this.deviceLabelLongZero1Vl.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelLongZero1Vl.TabIndex = 4;
            this.deviceLabelLongZero1Vl.Text = "0.0";
            this.deviceLabelLongZero1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelRRA1Text
            // 
            this.deviceLabelRRA1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Text.BackgroundImage")));
            this.deviceLabelRRA1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA1Text.BorderWidth = 2;
            this.deviceLabelRRA1Text.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelRRA1Text.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelRRA1Text.IsEnabled = true;
            this.deviceLabelRRA1Text.Location = new System.Drawing.Point(7, 136);
            this.deviceLabelRRA1Text.Name = "deviceLabelRRA1Text";
            this.deviceLabelRRA1Text.ObjectID = 331;
            this.deviceLabelRRA1Text.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelRRA1Text.TabIndex = 287;
            this.deviceLabelRRA1Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelRRA1Vl1
            // 
            this.deviceLabelRRA1Vl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Vl1.BackgroundImage")));
            this.deviceLabelRRA1Vl1.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA1Vl1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA1Vl1.BorderWidth = 2;
            this.deviceLabelRRA1Vl1.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelRRA1Vl1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelRRA1Vl1.IsEnabled = true;
            this.deviceLabelRRA1Vl1.Location = new System.Drawing.Point(92, 136);
            this.deviceLabelRRA1Vl1.Name = "deviceLabelRRA1Vl1";
            this.deviceLabelRRA1Vl1.ObjectID = -1;
            this.deviceLabelRRA1Vl1.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelRRA1Vl1.TabIndex = 283;
            this.deviceLabelRRA1Vl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelRRA1Vl2
            // 
            this.deviceLabelRRA1Vl2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Vl2.BackgroundImage")));
            this.deviceLabelRRA1Vl2.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA1Vl2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA1Vl2.BorderWidth = 2;
            this.deviceLabelRRA1Vl2.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelRRA1Vl2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelRRA1Vl2.IsEnabled = true;
            this.deviceLabelRRA1Vl2.Location = new System.Drawing.Point(137, 136);
            this.deviceLabelRRA1Vl2.Name = "deviceLabelRRA1Vl2";
            this.deviceLabelRRA1Vl2.ObjectID = -1;
            this.deviceLabelRRA1Vl2.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelRRA1Vl2.TabIndex = 276;
            this.deviceLabelRRA1Vl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelZero1Text
            // 
            this.deviceLabelZero1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero1Text.BackgroundImage")));
            this.deviceLabelZero1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero1Text.BorderWidth = 2;
            this.deviceLabelZero1Text.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelZero1Text.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelZero1Text.IsEnabled = true;
            this.deviceLabelZero1Text.Location = new System.Drawing.Point(7, 190);
            this.deviceLabelZero1Text.Name = "deviceLabelZero1Text";
            this.deviceLabelZero1Text.ObjectID = 333;
            this.deviceLabelZero1Text.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelZero1Text.TabIndex = 286;
            this.deviceLabelZero1Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelZero1Vl
            // 
            this.deviceLabelZero1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero1Vl.BackgroundImage")));
            this.deviceLabelZero1Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero1Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero1Vl.BorderWidth = 2;
            this.deviceLabelZero1Vl.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelZero1Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelZero1Vl.IsEnabled = true;
            this.deviceLabelZero1Vl.Location = new System.Drawing.Point(92, 190);
            this.deviceLabelZero1Vl.Name = "deviceLabelZero1Vl";
            this.deviceLabelZero1Vl.ObjectID = -1;
            this.deviceLabelZero1Vl.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelZero1Vl.TabIndex = 282;
            this.deviceLabelZero1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart1Text
            // 
            this.deviceLabelStart1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Text.BackgroundImage")));
            this.deviceLabelStart1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart1Text.BorderWidth = 2;
            this.deviceLabelStart1Text.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelStart1Text.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelStart1Text.IsEnabled = true;
            this.deviceLabelStart1Text.Location = new System.Drawing.Point(7, 208);
            this.deviceLabelStart1Text.Name = "deviceLabelStart1Text";
            this.deviceLabelStart1Text.ObjectID = 334;
            this.deviceLabelStart1Text.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelStart1Text.TabIndex = 285;
            this.deviceLabelStart1Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart1Vl
            // 
            this.deviceLabelStart1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Vl.BackgroundImage")));
            this.deviceLabelStart1Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart1Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart1Vl.BorderWidth = 2;
            this.deviceLabelStart1Vl.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelStart1Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelStart1Vl.IsEnabled = true;
            this.deviceLabelStart1Vl.Location = new System.Drawing.Point(92, 208);
            this.deviceLabelStart1Vl.Name = "deviceLabelStart1Vl";
            this.deviceLabelStart1Vl.ObjectID = -1;
            this.deviceLabelStart1Vl.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelStart1Vl.TabIndex = 281;
            this.deviceLabelStart1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart1Tk
            // 
            this.deviceLabelStart1Tk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Tk.BackgroundImage")));
            this.deviceLabelStart1Tk.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart1Tk.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart1Tk.BorderWidth = 2;
            this.deviceLabelStart1Tk.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelStart1Tk.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelStart1Tk.IsEnabled = true;
            this.deviceLabelStart1Tk.Location = new System.Drawing.Point(137, 208);
            this.deviceLabelStart1Tk.Name = "deviceLabelStart1Tk";
            this.deviceLabelStart1Tk.ObjectID = -1;
            this.deviceLabelStart1Tk.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelStart1Tk.TabIndex = 280;
            this.deviceLabelStart1Tk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd1Text
            // 
            this.deviceLabelEnd1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Text.BackgroundImage")));
            this.deviceLabelEnd1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd1Text.BorderWidth = 2;
            this.deviceLabelEnd1Text.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelEnd1Text.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelEnd1Text.IsEnabled = true;
            this.deviceLabelEnd1Text.Location = new System.Drawing.Point(7, 226);
            this.deviceLabelEnd1Text.Name = "deviceLabelEnd1Text";
            this.deviceLabelEnd1Text.ObjectID = 335;
            this.deviceLabelEnd1Text.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelEnd1Text.TabIndex = 284;
            this.deviceLabelEnd1Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd1Vl
            // 
            this.deviceLabelEnd1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Vl.BackgroundImage")));
            this.deviceLabelEnd1Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd1Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd1Vl.BorderWidth = 2;
            this.deviceLabelEnd1Vl.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelEnd1Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelEnd1Vl.IsEnabled = true;
            this.deviceLabelEnd1Vl.Location = new System.Drawing.Point(92, 226);
            this.deviceLabelEnd1Vl.Name = "deviceLabelEnd1Vl";
            this.deviceLabelEnd1Vl.ObjectID = -1;
            this.deviceLabelEnd1Vl.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelEnd1Vl.TabIndex = 279;
            this.deviceLabelEnd1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd1Tk
            // 
            this.deviceLabelEnd1Tk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Tk.BackgroundImage")));
            this.deviceLabelEnd1Tk.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd1Tk.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd1Tk.BorderWidth = 2;
            this.deviceLabelEnd1Tk.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelEnd1Tk.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelEnd1Tk.IsEnabled = true;
            this.deviceLabelEnd1Tk.Location = new System.Drawing.Point(137, 226);
            this.deviceLabelEnd1Tk.Name = "deviceLabelEnd1Tk";
            this.deviceLabelEnd1Tk.ObjectID = -1;
            this.deviceLabelEnd1Tk.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelEnd1Tk.TabIndex = 278;
            this.deviceLabelEnd1Tk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelTxtDAC
            // 
            this.deviceLabelTxtDAC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelTxtDAC.BackgroundImage")));
            this.deviceLabelTxtDAC.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelTxtDAC.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelTxtDAC.BorderWidth = 2;
            this.deviceLabelTxtDAC.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelTxtDAC.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelTxtDAC.IsEnabled = true;
            this.deviceLabelTxtDAC.Location = new System.Drawing.Point(30, 397);
            this.deviceLabelTxtDAC.Name = "deviceLabelTxtDAC";
            this.deviceLabelTxtDAC.ObjectID = -1;
            this.deviceLabelTxtDAC.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelTxtDAC.TabIndex = 274;
            this.deviceLabelTxtDAC.Text = "DAC (%)";
            this.deviceLabelTxtDAC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelDAC
            // 
            this.deviceLabelDAC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelDAC.BackgroundImage")));
            this.deviceLabelDAC.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelDAC.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelDAC.BorderWidth = 2;
            this.deviceLabelDAC.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelDAC.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelDAC.IsEnabled = true;
            this.deviceLabelDAC.Location = new System.Drawing.Point(92, 397);
            this.deviceLabelDAC.Name = "deviceLabelDAC";
            this.deviceLabelDAC.ObjectID = -1;
            this.deviceLabelDAC.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelDAC.TabIndex = 273;
            this.deviceLabelDAC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabeliLEDTxt
            // 
            this.deviceLabeliLEDTxt.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabeliLEDTxt.BackgroundImage")));
            this.deviceLabeliLEDTxt.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabeliLEDTxt.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabeliLEDTxt.BorderWidth = 2;
            this.deviceLabeliLEDTxt.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabeliLEDTxt.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabeliLEDTxt.IsEnabled = true;
            this.deviceLabeliLEDTxt.Location = new System.Drawing.Point(30, 415);
            this.deviceLabeliLEDTxt.Name = "deviceLabeliLEDTxt";
            this.deviceLabeliLEDTxt.ObjectID = -1;
            this.deviceLabeliLEDTxt.Size = new System.Drawing.Size(62, 18);
            this.deviceLabeliLEDTxt.TabIndex = 272;
            this.deviceLabeliLEDTxt.Text = "iLED";
            this.deviceLabeliLEDTxt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabeliLED
            // 
            this.deviceLabeliLED.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabeliLED.BackgroundImage")));
            this.deviceLabeliLED.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabeliLED.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabeliLED.BorderWidth = 2;
            this.deviceLabeliLED.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabeliLED.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabeliLED.IsEnabled = true;
            this.deviceLabeliLED.Location = new System.Drawing.Point(92, 415);
            this.deviceLabeliLED.Name = "deviceLabeliLED";
            this.deviceLabeliLED.ObjectID = -1;
            this.deviceLabeliLED.Size = new System.Drawing.Size(45, 18);
            this.deviceLabeliLED.TabIndex = 271;
            this.deviceLabeliLED.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelTxtVRef
            // 
            this.deviceLabelTxtVRef.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelTxtVRef.BackgroundImage")));
            this.deviceLabelTxtVRef.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelTxtVRef.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelTxtVRef.BorderWidth = 2;
            this.deviceLabelTxtVRef.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelTxtVRef.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelTxtVRef.IsEnabled = true;
            this.deviceLabelTxtVRef.Location = new System.Drawing.Point(30, 433);
            this.deviceLabelTxtVRef.Name = "deviceLabelTxtVRef";
            this.deviceLabelTxtVRef.ObjectID = -1;
            this.deviceLabelTxtVRef.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelTxtVRef.TabIndex = 270;
            this.deviceLabelTxtVRef.Text = "VRef";
            this.deviceLabelTxtVRef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelvRef
            // 
            this.deviceLabelvRef.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelvRef.BackgroundImage")));
            this.deviceLabelvRef.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelvRef.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelvRef.BorderWidth = 2;
            this.deviceLabelvRef.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelvRef.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelvRef.IsEnabled = true;
            this.deviceLabelvRef.Location = new System.Drawing.Point(92, 433);
            this.deviceLabelvRef.Name = "deviceLabelvRef";
            this.deviceLabelvRef.ObjectID = -1;
            this.deviceLabelvRef.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelvRef.TabIndex = 269;
            this.deviceLabelvRef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd2Tk
            // 
            this.deviceLabelEnd2Tk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd2Tk.BackgroundImage")));
            this.deviceLabelEnd2Tk.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd2Tk.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd2Tk.BorderWidth = 2;
            this.deviceLabelEnd2Tk.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelEnd2Tk.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelEnd2Tk.IsEnabled = true;
            this.deviceLabelEnd2Tk.Location = new System.Drawing.Point(137, 336);
            this.deviceLabelEnd2Tk.Name = "deviceLabelEnd2Tk";
            this.deviceLabelEnd2Tk.ObjectID = -1;
            this.deviceLabelEnd2Tk.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelEnd2Tk.TabIndex = 288;
            this.deviceLabelEnd2Tk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd2Vl
            // 
            this.deviceLabelEnd2Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd2Vl.BackgroundImage")));
            this.deviceLabelEnd2Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd2Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd2Vl.BorderWidth = 2;
            this.deviceLabelEnd2Vl.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelEnd2Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelEnd2Vl.IsEnabled = true;
            this.deviceLabelEnd2Vl.Location = new System.Drawing.Point(92, 336);
            this.deviceLabelEnd2Vl.Name = "deviceLabelEnd2Vl";
            this.deviceLabelEnd2Vl.ObjectID = -1;
            this.deviceLabelEnd2Vl.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelEnd2Vl.TabIndex = 289;
            this.deviceLabelEnd2Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart2Tk
            // 
            this.deviceLabelStart2Tk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart2Tk.BackgroundImage")));
            this.deviceLabelStart2Tk.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart2Tk.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart2Tk.BorderWidth = 2;
            this.deviceLabelStart2Tk.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelStart2Tk.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelStart2Tk.IsEnabled = true;
            this.deviceLabelStart2Tk.Location = new System.Drawing.Point(137, 318);
            this.deviceLabelStart2Tk.Name = "deviceLabelStart2Tk";
            this.deviceLabelStart2Tk.ObjectID = -1;
            this.deviceLabelStart2Tk.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelStart2Tk.TabIndex = 290;
            this.deviceLabelStart2Tk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart2Vl
            // 
            this.deviceLabelStart2Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart2Vl.BackgroundImage")));
            this.deviceLabelStart2Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart2Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart2Vl.BorderWidth = 2;
            this.deviceLabelStart2Vl.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelStart2Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelStart2Vl.IsEnabled = true;
            this.deviceLabelStart2Vl.Location = new System.Drawing.Point(92, 318);
            this.deviceLabelStart2Vl.Name = "deviceLabelStart2Vl";
            this.deviceLabelStart2Vl.ObjectID = -1;
            this.deviceLabelStart2Vl.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelStart2Vl.TabIndex = 291;
            this.deviceLabelStart2Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelZero2Vl
            // 
            this.deviceLabelZero2Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero2Vl.BackgroundImage")));
            this.deviceLabelZero2Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero2Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero2Vl.BorderWidth = 2;
            this.deviceLabelZero2Vl.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelZero2Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelZero2Vl.IsEnabled = true;
            this.deviceLabelZero2Vl.Location = new System.Drawing.Point(92, 300);
            this.deviceLabelZero2Vl.Name = "deviceLabelZero2Vl";
            this.deviceLabelZero2Vl.ObjectID = -1;
            this.deviceLabelZero2Vl.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelZero2Vl.TabIndex = 292;
            this.deviceLabelZero2Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd2Text
            // 
            this.deviceLabelEnd2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd2Text.BackgroundImage")));
            this.deviceLabelEnd2Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd2Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd2Text.BorderWidth = 2;
            this.deviceLabelEnd2Text.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelEnd2Text.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelEnd2Text.IsEnabled = true;
            this.deviceLabelEnd2Text.Location = new System.Drawing.Point(7, 336);
            this.deviceLabelEnd2Text.Name = "deviceLabelEnd2Text";
            this.deviceLabelEnd2Text.ObjectID = 335;
            this.deviceLabelEnd2Text.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelEnd2Text.TabIndex = 293;
            this.deviceLabelEnd2Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart2Text
            // 
            this.deviceLabelStart2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart2Text.BackgroundImage")));
            this.deviceLabelStart2Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart2Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart2Text.BorderWidth = 2;
            this.deviceLabelStart2Text.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelStart2Text.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelStart2Text.IsEnabled = true;
            this.deviceLabelStart2Text.Location = new System.Drawing.Point(7, 318);
            this.deviceLabelStart2Text.Name = "deviceLabelStart2Text";
            this.deviceLabelStart2Text.ObjectID = 334;
            this.deviceLabelStart2Text.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelStart2Text.TabIndex = 294;
            this.deviceLabelStart2Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelZero2Text
            // 
            this.deviceLabelZero2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero2Text.BackgroundImage")));
            this.deviceLabelZero2Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero2Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero2Text.BorderWidth = 2;
            this.deviceLabelZero2Text.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelZero2Text.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelZero2Text.IsEnabled = true;
            this.deviceLabelZero2Text.Location = new System.Drawing.Point(7, 300);
            this.deviceLabelZero2Text.Name = "deviceLabelZero2Text";
            this.deviceLabelZero2Text.ObjectID = 333;
            this.deviceLabelZero2Text.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelZero2Text.TabIndex = 295;
            this.deviceLabelZero2Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(7, 248);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 296;
            this.label1.Text = "Previous";
            // 
            // deviceLabelOnMotorStartTk
            // 
            this.deviceLabelOnMotorStartTk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStartTk.BackgroundImage")));
            this.deviceLabelOnMotorStartTk.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStartTk.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStartTk.BorderWidth = 2;
            this.deviceLabelOnMotorStartTk.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStartTk.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelOnMotorStartTk.IsEnabled = true;
            this.deviceLabelOnMotorStartTk.Location = new System.Drawing.Point(137, 154);
            this.deviceLabelOnMotorStartTk.Name = "deviceLabelOnMotorStartTk";
            this.deviceLabelOnMotorStartTk.ObjectID = -1;
            this.deviceLabelOnMotorStartTk.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelOnMotorStartTk.TabIndex = 297;
            this.deviceLabelOnMotorStartTk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelOnMotorStartVl
            // 
            this.deviceLabelOnMotorStartVl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStartVl.BackgroundImage")));
            this.deviceLabelOnMotorStartVl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStartVl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStartVl.BorderWidth = 2;
            this.deviceLabelOnMotorStartVl.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStartVl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelOnMotorStartVl.IsEnabled = true;
            this.deviceLabelOnMotorStartVl.Location = new System.Drawing.Point(92, 154);
            this.deviceLabelOnMotorStartVl.Name = "deviceLabelOnMotorStartVl";
            this.deviceLabelOnMotorStartVl.ObjectID = -1;
            this.deviceLabelOnMotorStartVl.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelOnMotorStartVl.TabIndex = 298;
            this.deviceLabelOnMotorStartVl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelOnMotorStart
            // 
            this.deviceLabelOnMotorStart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStart.BackgroundImage")));
            this.deviceLabelOnMotorStart.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStart.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStart.BorderWidth = 2;
            this.deviceLabelOnMotorStart.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStart.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelOnMotorStart.IsEnabled = true;
            this.deviceLabelOnMotorStart.Location = new System.Drawing.Point(7, 154);
            this.deviceLabelOnMotorStart.Name = "deviceLabelOnMotorStart";
            this.deviceLabelOnMotorStart.ObjectID = 376;
            this.deviceLabelOnMotorStart.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelOnMotorStart.TabIndex = 299;
            this.deviceLabelOnMotorStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelOnMotorStopTk
            // 
            this.deviceLabelOnMotorStopTk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStopTk.BackgroundImage")));
            this.deviceLabelOnMotorStopTk.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStopTk.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStopTk.BorderWidth = 2;
            this.deviceLabelOnMotorStopTk.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStopTk.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelOnMotorStopTk.IsEnabled = true;
            this.deviceLabelOnMotorStopTk.Location = new System.Drawing.Point(137, 172);
            this.deviceLabelOnMotorStopTk.Name = "deviceLabelOnMotorStopTk";
            this.deviceLabelOnMotorStopTk.ObjectID = -1;
            this.deviceLabelOnMotorStopTk.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelOnMotorStopTk.TabIndex = 300;
            this.deviceLabelOnMotorStopTk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelOnMotorStopVl
            // 
            this.deviceLabelOnMotorStopVl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStopVl.BackgroundImage")));
            this.deviceLabelOnMotorStopVl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStopVl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStopVl.BorderWidth = 2;
            this.deviceLabelOnMotorStopVl.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStopVl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelOnMotorStopVl.IsEnabled = true;
            this.deviceLabelOnMotorStopVl.Location = new System.Drawing.Point(92, 172);
            this.deviceLabelOnMotorStopVl.Name = "deviceLabelOnMotorStopVl";
            this.deviceLabelOnMotorStopVl.ObjectID = -1;
            this.deviceLabelOnMotorStopVl.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelOnMotorStopVl.TabIndex = 301;
            this.deviceLabelOnMotorStopVl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelOnMotorStop
            // 
            this.deviceLabelOnMotorStop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStop.BackgroundImage")));
            this.deviceLabelOnMotorStop.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStop.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStop.BorderWidth = 2;
            this.deviceLabelOnMotorStop.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStop.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelOnMotorStop.IsEnabled = true;
            this.deviceLabelOnMotorStop.Location = new System.Drawing.Point(7, 172);
            this.deviceLabelOnMotorStop.Name = "deviceLabelOnMotorStop";
            this.deviceLabelOnMotorStop.ObjectID = 377;
            this.deviceLabelOnMotorStop.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelOnMotorStop.TabIndex = 302;
            this.deviceLabelOnMotorStop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelZero1Tk
            // 
            this.deviceLabelZero1Tk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero1Tk.BackgroundImage")));
            this.deviceLabelZero1Tk.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero1Tk.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero1Tk.BorderWidth = 2;
            this.deviceLabelZero1Tk.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelZero1Tk.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelZero1Tk.IsEnabled = true;
            this.deviceLabelZero1Tk.Location = new System.Drawing.Point(137, 190);
            this.deviceLabelZero1Tk.Name = "deviceLabelZero1Tk";
            this.deviceLabelZero1Tk.ObjectID = -1;
            this.deviceLabelZero1Tk.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelZero1Tk.TabIndex = 303;
            this.deviceLabelZero1Tk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelZero2Tk
            // 
            this.deviceLabelZero2Tk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero2Tk.BackgroundImage")));
            this.deviceLabelZero2Tk.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero2Tk.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero2Tk.BorderWidth = 2;
            this.deviceLabelZero2Tk.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelZero2Tk.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelZero2Tk.IsEnabled = true;
            this.deviceLabelZero2Tk.Location = new System.Drawing.Point(137, 300);
            this.deviceLabelZero2Tk.Name = "deviceLabelZero2Tk";
            this.deviceLabelZero2Tk.ObjectID = -1;
            this.deviceLabelZero2Tk.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelZero2Tk.TabIndex = 304;
            this.deviceLabelZero2Tk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelOnMotorStopLTk
            // 
            this.deviceLabelOnMotorStopLTk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStopLTk.BackgroundImage")));
            this.deviceLabelOnMotorStopLTk.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStopLTk.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStopLTk.BorderWidth = 2;
            this.deviceLabelOnMotorStopLTk.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStopLTk.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelOnMotorStopLTk.IsEnabled = true;
            this.deviceLabelOnMotorStopLTk.Location = new System.Drawing.Point(137, 282);
            this.deviceLabelOnMotorStopLTk.Name = "deviceLabelOnMotorStopLTk";
            this.deviceLabelOnMotorStopLTk.ObjectID = -1;
            this.deviceLabelOnMotorStopLTk.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelOnMotorStopLTk.TabIndex = 308;
            this.deviceLabelOnMotorStopLTk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelOnMotorStopLVl
            // 
            this.deviceLabelOnMotorStopLVl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStopLVl.BackgroundImage")));
            this.deviceLabelOnMotorStopLVl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStopLVl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStopLVl.BorderWidth = 2;
            this.deviceLabelOnMotorStopLVl.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStopLVl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelOnMotorStopLVl.IsEnabled = true;
            this.deviceLabelOnMotorStopLVl.Location = new System.Drawing.Point(92, 282);
            this.deviceLabelOnMotorStopLVl.Name = "deviceLabelOnMotorStopLVl";
            this.deviceLabelOnMotorStopLVl.ObjectID = -1;
            this.deviceLabelOnMotorStopLVl.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelOnMotorStopLVl.TabIndex = 309;
            this.deviceLabelOnMotorStopLVl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelOnMotorStopL
            // 
            this.deviceLabelOnMotorStopL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStopL.BackgroundImage")));
            this.deviceLabelOnMotorStopL.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStopL.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStopL.BorderWidth = 2;
            this.deviceLabelOnMotorStopL.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStopL.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelOnMotorStopL.IsEnabled = true;
            this.deviceLabelOnMotorStopL.Location = new System.Drawing.Point(7, 282);
            this.deviceLabelOnMotorStopL.Name = "deviceLabelOnMotorStopL";
            this.deviceLabelOnMotorStopL.ObjectID = 377;
            this.deviceLabelOnMotorStopL.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelOnMotorStopL.TabIndex = 310;
            this.deviceLabelOnMotorStopL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelOnMotorStartLTk
            // 
            this.deviceLabelOnMotorStartLTk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStartLTk.BackgroundImage")));
            this.deviceLabelOnMotorStartLTk.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStartLTk.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStartLTk.BorderWidth = 2;
            this.deviceLabelOnMotorStartLTk.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStartLTk.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelOnMotorStartLTk.IsEnabled = true;
            this.deviceLabelOnMotorStartLTk.Location = new System.Drawing.Point(137, 264);
            this.deviceLabelOnMotorStartLTk.Name = "deviceLabelOnMotorStartLTk";
            this.deviceLabelOnMotorStartLTk.ObjectID = -1;
            this.deviceLabelOnMotorStartLTk.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelOnMotorStartLTk.TabIndex = 305;
            this.deviceLabelOnMotorStartLTk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelOnMotorStartLVl
            // 
            this.deviceLabelOnMotorStartLVl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStartLVl.BackgroundImage")));
            this.deviceLabelOnMotorStartLVl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStartLVl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStartLVl.BorderWidth = 2;
            this.deviceLabelOnMotorStartLVl.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStartLVl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelOnMotorStartLVl.IsEnabled = true;
            this.deviceLabelOnMotorStartLVl.Location = new System.Drawing.Point(92, 264);
            this.deviceLabelOnMotorStartLVl.Name = "deviceLabelOnMotorStartLVl";
            this.deviceLabelOnMotorStartLVl.ObjectID = -1;
            this.deviceLabelOnMotorStartLVl.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelOnMotorStartLVl.TabIndex = 306;
            this.deviceLabelOnMotorStartLVl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelOnMotorStartL
            // 
            this.deviceLabelOnMotorStartL.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelOnMotorStartL.BackgroundImage")));
            this.deviceLabelOnMotorStartL.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelOnMotorStartL.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelOnMotorStartL.BorderWidth = 2;
            this.deviceLabelOnMotorStartL.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelOnMotorStartL.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelOnMotorStartL.IsEnabled = true;
            this.deviceLabelOnMotorStartL.Location = new System.Drawing.Point(7, 264);
            this.deviceLabelOnMotorStartL.Name = "deviceLabelOnMotorStartL";
            this.deviceLabelOnMotorStartL.ObjectID = 376;
            this.deviceLabelOnMotorStartL.Size = new System.Drawing.Size(85, 18);
            this.deviceLabelOnMotorStartL.TabIndex = 307;
            this.deviceLabelOnMotorStartL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(7, 363);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 311;
            this.label2.Text = "Settings";
            // 
            // deviceLabelDegC
            // 
            this.deviceLabelDegC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelDegC.BackgroundImage")));
            this.deviceLabelDegC.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelDegC.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelDegC.BorderWidth = 2;
            this.deviceLabelDegC.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelDegC.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelDegC.IsEnabled = true;
            this.deviceLabelDegC.Location = new System.Drawing.Point(92, 451);
            this.deviceLabelDegC.Name = "deviceLabelDegC";
            this.deviceLabelDegC.ObjectID = -1;
            this.deviceLabelDegC.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelDegC.TabIndex = 312;
            this.deviceLabelDegC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelTxtDegC
            // 
            this.deviceLabelTxtDegC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelTxtDegC.BackgroundImage")));
            this.deviceLabelTxtDegC.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelTxtDegC.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelTxtDegC.BorderWidth = 2;
            this.deviceLabelTxtDegC.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelTxtDegC.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelTxtDegC.IsEnabled = true;
            this.deviceLabelTxtDegC.Location = new System.Drawing.Point(30, 451);
            this.deviceLabelTxtDegC.Name = "deviceLabelTxtDegC";
            this.deviceLabelTxtDegC.ObjectID = -1;
            this.deviceLabelTxtDegC.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelTxtDegC.TabIndex = 313;
            this.deviceLabelTxtDegC.Text = "DegC";
            this.deviceLabelTxtDegC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UserControlIOResH2SSensor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.deviceLabelDegC);
            this.Controls.Add(this.deviceLabelTxtDegC);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.deviceLabelOnMotorStopLTk);
            this.Controls.Add(this.deviceLabelOnMotorStopLVl);
            this.Controls.Add(this.deviceLabelOnMotorStopL);
            this.Controls.Add(this.deviceLabelOnMotorStartLTk);
            this.Controls.Add(this.deviceLabelOnMotorStartLVl);
            this.Controls.Add(this.deviceLabelOnMotorStartL);
            this.Controls.Add(this.deviceLabelZero2Tk);
            this.Controls.Add(this.deviceLabelZero1Tk);
            this.Controls.Add(this.deviceLabelOnMotorStopTk);
            this.Controls.Add(this.deviceLabelOnMotorStopVl);
            this.Controls.Add(this.deviceLabelOnMotorStop);
            this.Controls.Add(this.deviceLabelOnMotorStartTk);
            this.Controls.Add(this.deviceLabelOnMotorStartVl);
            this.Controls.Add(this.deviceLabelOnMotorStart);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.deviceLabelEnd2Tk);
            this.Controls.Add(this.deviceLabelEnd2Vl);
            this.Controls.Add(this.deviceLabelStart2Tk);
            this.Controls.Add(this.deviceLabelStart2Vl);
            this.Controls.Add(this.deviceLabelZero2Vl);
            this.Controls.Add(this.deviceLabelEnd2Text);
            this.Controls.Add(this.deviceLabelStart2Text);
            this.Controls.Add(this.deviceLabelZero2Text);
            this.Controls.Add(this.deviceLabelvRef);
            this.Controls.Add(this.deviceLabelTxtVRef);
            this.Controls.Add(this.deviceLabeliLED);
            this.Controls.Add(this.deviceLabeliLEDTxt);
            this.Controls.Add(this.deviceLabelDAC);
            this.Controls.Add(this.deviceLabelTxtDAC);
            this.Controls.Add(this.deviceLabelLongZero1Vl);
            this.Controls.Add(this.deviceLabelLongZero1Text);
            this.Controls.Add(this.deviceLabelRRA1Vl2);
            this.Controls.Add(this.deviceLabelMode1);
            this.Controls.Add(this.deviceLabelEnd1Tk);
            this.Controls.Add(this.deviceLabelEnd1Vl);
            this.Controls.Add(this.deviceLabelStart1Tk);
            this.Controls.Add(this.deviceLabelStart1Vl);
            this.Controls.Add(this.deviceLabelZero1Vl);
            this.Controls.Add(this.deviceLabelRRA1Vl1);
            this.Controls.Add(this.deviceLabelEnd1Text);
            this.Controls.Add(this.deviceLabelStart1Text);
            this.Controls.Add(this.deviceLabelZero1Text);
            this.Controls.Add(this.deviceLabelRRA1Text);
            this.Controls.Add(this.deviceGaugeRound1);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "UserControlIOResH2SSensor";
            this.Size = new System.Drawing.Size(197, 478);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound deviceGaugeRound1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelMode1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelLongZero1Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelLongZero1Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelRRA1Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelRRA1Vl1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelRRA1Vl2;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelZero1Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelZero1Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart1Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart1Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart1Tk;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd1Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd1Tk;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd1Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelTxtDAC;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelDAC;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabeliLEDTxt;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabeliLED;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelTxtVRef;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelvRef;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd2Tk;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd2Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart2Tk;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart2Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelZero2Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd2Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart2Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelZero2Text;
        private System.Windows.Forms.Label label1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStartTk;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStartVl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStart;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStopTk;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStopVl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStop;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelZero1Tk;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelZero2Tk;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStopLTk;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStopLVl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStopL;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStartLTk;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStartLVl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelOnMotorStartL;
        private System.Windows.Forms.Label label2;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelDegC;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelTxtDegC;
    }
}
