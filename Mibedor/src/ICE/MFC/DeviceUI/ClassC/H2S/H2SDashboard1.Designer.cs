namespace Mibedor.ICE.MFC.DeviceUI.ClassC.H2S
{
    internal partial class H2SDashboard1
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Mibedor.ICE.MFC.DeviceUI.ClassC.H2S.H2SDashboard1));
            Mibedor.ICE.MFC.Decorations.Geometrics.BorderInformation borderInformation1 = new Mibedor.ICE.MFC.Decorations.Geometrics.BorderInformation();
            this.devicePictureBox8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBox7 = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBox6 = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBox5 = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBox4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBox3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBox2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBox1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.deviceGaugeRound2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound(this.components);
            this.deviceLabelEnd2Tm = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart2Tm = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd2Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart2Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero2Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA2Vl1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd2Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart2Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero2Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA2Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelMode2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelMode1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd1Tm = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd1Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart1Tm = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart1Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero1Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA1Vl1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEnd1Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelStart1Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelZero1Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA1Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceButtonCancelHalt = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButton(this.components);
            this.deviceAnalogIO2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAnalogIOX(this.components);
            this.deviceAnalogIO1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAnalogIOX(this.components);
            this.deviceDiscreteDisplayVI8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI7 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI6 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI5 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayVI1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayR4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayR3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayR2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayR1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayS4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayS3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayS2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteDisplayS1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput7 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput6 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
            this.deviceDiscreteInput5 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceDiscreteDisplay(this.components);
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
            this.deviceClock1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceClock(this.components);
            this.deviceGaugeRound1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound(this.components);
            this.deviceButtonStream8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceButtonStream9 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceButtonStream10 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceButtonStream(this.components);
            this.deviceLabelRRA1Vl2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA2Vl2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.SuspendLayout();
            // 
            // devicePictureBox8
            // 
            this.devicePictureBox8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox8.BackgroundImage")));
            this.devicePictureBox8.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBox8.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBox8.BorderWidth = 0;
            this.devicePictureBox8.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBox8.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBox8.ForeColor = System.Drawing.Color.White;
            this.devicePictureBox8.IsEnabled = true;
            this.devicePictureBox8.Location = new System.Drawing.Point(694, 516);
            this.devicePictureBox8.Name = "devicePictureBox8";
            this.devicePictureBox8.ObjectID = -1;
            this.devicePictureBox8.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBox8.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.GreenLED;
            this.devicePictureBox8.Size = new System.Drawing.Size(38, 25);
            this.devicePictureBox8.TabIndex = 141;
            this.devicePictureBox8.Text = "Cal";
            this.devicePictureBox8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBox7
            // 
            this.devicePictureBox7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox7.BackgroundImage")));
            this.devicePictureBox7.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBox7.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBox7.BorderWidth = 0;
            this.devicePictureBox7.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBox7.ForeColor = System.Drawing.Color.White;
            this.devicePictureBox7.IsEnabled = true;
            this.devicePictureBox7.Location = new System.Drawing.Point(650, 516);
            this.devicePictureBox7.Name = "devicePictureBox7";
            this.devicePictureBox7.ObjectID = -1;
            this.devicePictureBox7.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBox7.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.GreenLED;
            this.devicePictureBox7.Size = new System.Drawing.Size(38, 25);
            this.devicePictureBox7.TabIndex = 140;
            this.devicePictureBox7.Text = "Stm-3";
            this.devicePictureBox7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBox6
            // 
            this.devicePictureBox6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox6.BackgroundImage")));
            this.devicePictureBox6.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBox6.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBox6.BorderWidth = 0;
            this.devicePictureBox6.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBox6.ForeColor = System.Drawing.Color.White;
            this.devicePictureBox6.IsEnabled = true;
            this.devicePictureBox6.Location = new System.Drawing.Point(606, 516);
            this.devicePictureBox6.Name = "devicePictureBox6";
            this.devicePictureBox6.ObjectID = -1;
            this.devicePictureBox6.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBox6.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.GreenLED;
            this.devicePictureBox6.Size = new System.Drawing.Size(38, 25);
            this.devicePictureBox6.TabIndex = 139;
            this.devicePictureBox6.Text = "Stm-2";
            this.devicePictureBox6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBox5
            // 
            this.devicePictureBox5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox5.BackgroundImage")));
            this.devicePictureBox5.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBox5.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBox5.BorderWidth = 0;
            this.devicePictureBox5.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBox5.ForeColor = System.Drawing.Color.White;
            this.devicePictureBox5.IsEnabled = true;
            this.devicePictureBox5.Location = new System.Drawing.Point(562, 516);
            this.devicePictureBox5.Name = "devicePictureBox5";
            this.devicePictureBox5.ObjectID = -1;
            this.devicePictureBox5.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBox5.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.GreenLED;
            this.devicePictureBox5.Size = new System.Drawing.Size(38, 25);
            this.devicePictureBox5.TabIndex = 138;
            this.devicePictureBox5.Text = "Stm-1";
            this.devicePictureBox5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBox4
            // 
            this.devicePictureBox4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox4.BackgroundImage")));
            this.devicePictureBox4.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBox4.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBox4.BorderWidth = 0;
            this.devicePictureBox4.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBox4.ForeColor = System.Drawing.Color.White;
            this.devicePictureBox4.IsEnabled = true;
            this.devicePictureBox4.Location = new System.Drawing.Point(694, 485);
            this.devicePictureBox4.Name = "devicePictureBox4";
            this.devicePictureBox4.ObjectID = -1;
            this.devicePictureBox4.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBox4.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBox4.Size = new System.Drawing.Size(38, 25);
            this.devicePictureBox4.TabIndex = 137;
            this.devicePictureBox4.Text = "Fault";
            this.devicePictureBox4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBox3
            // 
            this.devicePictureBox3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox3.BackgroundImage")));
            this.devicePictureBox3.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBox3.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBox3.BorderWidth = 0;
            this.devicePictureBox3.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBox3.ForeColor = System.Drawing.Color.White;
            this.devicePictureBox3.IsEnabled = true;
            this.devicePictureBox3.Location = new System.Drawing.Point(650, 485);
            this.devicePictureBox3.Name = "devicePictureBox3";
            this.devicePictureBox3.ObjectID = -1;
            this.devicePictureBox3.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBox3.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBox3.Size = new System.Drawing.Size(38, 25);
            this.devicePictureBox3.TabIndex = 136;
            this.devicePictureBox3.Text = "Alm 2";
            this.devicePictureBox3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBox2
            // 
            this.devicePictureBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox2.BackgroundImage")));
            this.devicePictureBox2.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBox2.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBox2.BorderWidth = 0;
            this.devicePictureBox2.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBox2.ForeColor = System.Drawing.Color.White;
            this.devicePictureBox2.IsEnabled = true;
            this.devicePictureBox2.Location = new System.Drawing.Point(606, 485);
            this.devicePictureBox2.Name = "devicePictureBox2";
            this.devicePictureBox2.ObjectID = -1;
            this.devicePictureBox2.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBox2.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBox2.Size = new System.Drawing.Size(38, 25);
            this.devicePictureBox2.TabIndex = 135;
            this.devicePictureBox2.Text = "Alm 1";
            this.devicePictureBox2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBox1
            // 
            this.devicePictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox1.BackgroundImage")));
            this.devicePictureBox1.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBox1.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBox1.BorderWidth = 0;
            this.devicePictureBox1.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBox1.ForeColor = System.Drawing.Color.White;
            this.devicePictureBox1.IsEnabled = true;
            this.devicePictureBox1.Location = new System.Drawing.Point(562, 485);
            this.devicePictureBox1.Name = "devicePictureBox1";
            this.devicePictureBox1.ObjectID = -1;
            this.devicePictureBox1.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBox1.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBox1.Size = new System.Drawing.Size(38, 25);
            this.devicePictureBox1.TabIndex = 134;
            this.devicePictureBox1.Text = "Bypass";
            this.devicePictureBox1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // deviceGaugeRound2
            // 
            this.deviceGaugeRound2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.deviceGaugeRound2.ArcDirection = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
            this.deviceGaugeRound2.ArcEnd = 7F;
            this.deviceGaugeRound2.ArcStart = 7F;
            this.deviceGaugeRound2.AxisEnabled = true;
            this.deviceGaugeRound2.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceGaugeRound2.AxisMajorTickLength = 10;
            this.deviceGaugeRound2.AxisMajorTicks = 6;
            this.deviceGaugeRound2.AxisMaximum = 1100F;
            this.deviceGaugeRound2.AxisMinimum = 800F;
            this.deviceGaugeRound2.AxisMinorTickLength = 5;
            this.deviceGaugeRound2.AxisMinorTicks = 10;
            this.deviceGaugeRound2.AxisName = "mV";
            this.deviceGaugeRound2.AxisOrigin = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
            this.deviceGaugeRound2.AxisTextEnable = true;
            this.deviceGaugeRound2.AxisTickColor = System.Drawing.Color.Yellow;
            this.deviceGaugeRound2.AxisTickOffset = 0;
            this.deviceGaugeRound2.AxisTickTextOffset = 18;
            this.deviceGaugeRound2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound2.BackgroundImage")));
            this.deviceGaugeRound2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.deviceGaugeRound2.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceGaugeRound2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceGaugeRound2.BorderWidth = 3;
            this.deviceGaugeRound2.CenterOffset = -15;
            this.deviceGaugeRound2.ColorCenter = System.Drawing.Color.CadetBlue;
            this.deviceGaugeRound2.ColorSurround = System.Drawing.Color.Navy;
            this.deviceGaugeRound2.Cursor = System.Windows.Forms.Cursors.Default;
            this.deviceGaugeRound2.DrawingStyle = Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound.Style.UpperHalf;
            this.deviceGaugeRound2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceGaugeRound2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceGaugeRound2.IsEnabled = true;
            this.deviceGaugeRound2.Location = new System.Drawing.Point(443, 214);
            this.deviceGaugeRound2.Name = "deviceGaugeRound2";
            this.deviceGaugeRound2.NeedleColor = System.Drawing.Color.Red;
            this.deviceGaugeRound2.NeedleLength = 90;
            this.deviceGaugeRound2.NeedleStroke = true;
            this.deviceGaugeRound2.ShowDigits = true;
            this.deviceGaugeRound2.Size = new System.Drawing.Size(192, 89);
            this.deviceGaugeRound2.TabIndex = 133;
            this.deviceGaugeRound2.Text = "Detector";
            this.deviceGaugeRound2.TextColor = System.Drawing.Color.LawnGreen;
            this.deviceGaugeRound2.Value = 900F;
            // 
            // deviceLabelEnd2Tm
            // 
            this.deviceLabelEnd2Tm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd2Tm.BackgroundImage")));
            this.deviceLabelEnd2Tm.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd2Tm.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd2Tm.BorderWidth = 2;
            this.deviceLabelEnd2Tm.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelEnd2Tm.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelEnd2Tm.IsEnabled = true;
            this.deviceLabelEnd2Tm.Location = new System.Drawing.Point(593, 376);
            this.deviceLabelEnd2Tm.Name = "deviceLabelEnd2Tm";
            this.deviceLabelEnd2Tm.ObjectID = -1;
            this.deviceLabelEnd2Tm.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelEnd2Tm.TabIndex = 132;
            this.deviceLabelEnd2Tm.Text = "0:00";
            this.deviceLabelEnd2Tm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart2Tm
            // 
            this.deviceLabelStart2Tm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart2Tm.BackgroundImage")));
            this.deviceLabelStart2Tm.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart2Tm.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart2Tm.BorderWidth = 2;
            this.deviceLabelStart2Tm.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelStart2Tm.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelStart2Tm.IsEnabled = true;
            this.deviceLabelStart2Tm.Location = new System.Drawing.Point(593, 358);
            this.deviceLabelStart2Tm.Name = "deviceLabelStart2Tm";
            this.deviceLabelStart2Tm.ObjectID = -1;
            this.deviceLabelStart2Tm.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelStart2Tm.TabIndex = 131;
            this.deviceLabelStart2Tm.Text = "0:00";
            this.deviceLabelStart2Tm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd2Vl
            // 
            this.deviceLabelEnd2Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd2Vl.BackgroundImage")));
            this.deviceLabelEnd2Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd2Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd2Vl.BorderWidth = 2;
            this.deviceLabelEnd2Vl.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelEnd2Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelEnd2Vl.IsEnabled = true;
            this.deviceLabelEnd2Vl.Location = new System.Drawing.Point(531, 376);
            this.deviceLabelEnd2Vl.Name = "deviceLabelEnd2Vl";
            this.deviceLabelEnd2Vl.ObjectID = -1;
            this.deviceLabelEnd2Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelEnd2Vl.TabIndex = 130;
            this.deviceLabelEnd2Vl.Text = "0.0";
            this.deviceLabelEnd2Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart2Vl
            // 
            this.deviceLabelStart2Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart2Vl.BackgroundImage")));
            this.deviceLabelStart2Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart2Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart2Vl.BorderWidth = 2;
            this.deviceLabelStart2Vl.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelStart2Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelStart2Vl.IsEnabled = true;
            this.deviceLabelStart2Vl.Location = new System.Drawing.Point(531, 358);
            this.deviceLabelStart2Vl.Name = "deviceLabelStart2Vl";
            this.deviceLabelStart2Vl.ObjectID = -1;
            this.deviceLabelStart2Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelStart2Vl.TabIndex = 129;
            this.deviceLabelStart2Vl.Text = "0.0";
            this.deviceLabelStart2Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelZero2Vl
            // 
            this.deviceLabelZero2Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero2Vl.BackgroundImage")));
            this.deviceLabelZero2Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero2Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero2Vl.BorderWidth = 2;
            this.deviceLabelZero2Vl.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelZero2Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelZero2Vl.IsEnabled = true;
            this.deviceLabelZero2Vl.Location = new System.Drawing.Point(531, 340);
            this.deviceLabelZero2Vl.Name = "deviceLabelZero2Vl";
            this.deviceLabelZero2Vl.ObjectID = -1;
            this.deviceLabelZero2Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelZero2Vl.TabIndex = 128;
            this.deviceLabelZero2Vl.Text = "0.0";
            this.deviceLabelZero2Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelRRA2Vl1
            // 
            this.deviceLabelRRA2Vl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA2Vl1.BackgroundImage")));
            this.deviceLabelRRA2Vl1.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA2Vl1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA2Vl1.BorderWidth = 2;
            this.deviceLabelRRA2Vl1.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelRRA2Vl1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelRRA2Vl1.IsEnabled = true;
            this.deviceLabelRRA2Vl1.Location = new System.Drawing.Point(531, 322);
            this.deviceLabelRRA2Vl1.Name = "deviceLabelRRA2Vl1";
            this.deviceLabelRRA2Vl1.ObjectID = -1;
            this.deviceLabelRRA2Vl1.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelRRA2Vl1.TabIndex = 127;
            this.deviceLabelRRA2Vl1.Text = "0.0";
            this.deviceLabelRRA2Vl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd2Text
            // 
            this.deviceLabelEnd2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd2Text.BackgroundImage")));
            this.deviceLabelEnd2Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd2Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd2Text.BorderWidth = 2;
            this.deviceLabelEnd2Text.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelEnd2Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelEnd2Text.IsEnabled = true;
            this.deviceLabelEnd2Text.Location = new System.Drawing.Point(444, 376);
            this.deviceLabelEnd2Text.Name = "deviceLabelEnd2Text";
            this.deviceLabelEnd2Text.ObjectID = 335;
            this.deviceLabelEnd2Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelEnd2Text.TabIndex = 126;
            this.deviceLabelEnd2Text.Text = "Value @ End";
            this.deviceLabelEnd2Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelStart2Text
            // 
            this.deviceLabelStart2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart2Text.BackgroundImage")));
            this.deviceLabelStart2Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart2Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart2Text.BorderWidth = 2;
            this.deviceLabelStart2Text.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelStart2Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelStart2Text.IsEnabled = true;
            this.deviceLabelStart2Text.Location = new System.Drawing.Point(444, 358);
            this.deviceLabelStart2Text.Name = "deviceLabelStart2Text";
            this.deviceLabelStart2Text.ObjectID = 334;
            this.deviceLabelStart2Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelStart2Text.TabIndex = 125;
            this.deviceLabelStart2Text.Text = "Value @ Start";
            this.deviceLabelStart2Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelZero2Text
            // 
            this.deviceLabelZero2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero2Text.BackgroundImage")));
            this.deviceLabelZero2Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero2Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero2Text.BorderWidth = 2;
            this.deviceLabelZero2Text.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelZero2Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelZero2Text.IsEnabled = true;
            this.deviceLabelZero2Text.Location = new System.Drawing.Point(444, 340);
            this.deviceLabelZero2Text.Name = "deviceLabelZero2Text";
            this.deviceLabelZero2Text.ObjectID = 333;
            this.deviceLabelZero2Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelZero2Text.TabIndex = 124;
            this.deviceLabelZero2Text.Text = "Value @ Zero";
            this.deviceLabelZero2Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelRRA2Text
            // 
            this.deviceLabelRRA2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA2Text.BackgroundImage")));
            this.deviceLabelRRA2Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA2Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA2Text.BorderWidth = 2;
            this.deviceLabelRRA2Text.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelRRA2Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelRRA2Text.IsEnabled = true;
            this.deviceLabelRRA2Text.Location = new System.Drawing.Point(444, 322);
            this.deviceLabelRRA2Text.Name = "deviceLabelRRA2Text";
            this.deviceLabelRRA2Text.ObjectID = 331;
            this.deviceLabelRRA2Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelRRA2Text.TabIndex = 123;
            this.deviceLabelRRA2Text.Text = "Analysis RRA";
            this.deviceLabelRRA2Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelMode2
            // 
            this.deviceLabelMode2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelMode2.BackgroundImage")));
            this.deviceLabelMode2.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelMode2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelMode2.BorderWidth = 2;
            this.deviceLabelMode2.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelMode2.ForeColor = System.Drawing.Color.Aqua;
            this.deviceLabelMode2.IsEnabled = true;
            this.deviceLabelMode2.Location = new System.Drawing.Point(444, 304);
            this.deviceLabelMode2.Name = "deviceLabelMode2";
            this.deviceLabelMode2.ObjectID = -1;
            this.deviceLabelMode2.Size = new System.Drawing.Size(193, 18);
            this.deviceLabelMode2.TabIndex = 122;
            this.deviceLabelMode2.Text = "deviceLabel1";
            this.deviceLabelMode2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelMode1
            // 
            this.deviceLabelMode1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelMode1.BackgroundImage")));
            this.deviceLabelMode1.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelMode1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelMode1.BorderWidth = 2;
            this.deviceLabelMode1.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelMode1.ForeColor = System.Drawing.Color.Aqua;
            this.deviceLabelMode1.IsEnabled = true;
            this.deviceLabelMode1.Location = new System.Drawing.Point(445, 122);
            this.deviceLabelMode1.Name = "deviceLabelMode1";
            this.deviceLabelMode1.ObjectID = -1;
            this.deviceLabelMode1.Size = new System.Drawing.Size(193, 18);
            this.deviceLabelMode1.TabIndex = 121;
            this.deviceLabelMode1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd1Tm
            // 
            this.deviceLabelEnd1Tm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Tm.BackgroundImage")));
            this.deviceLabelEnd1Tm.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd1Tm.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd1Tm.BorderWidth = 2;
            this.deviceLabelEnd1Tm.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelEnd1Tm.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelEnd1Tm.IsEnabled = true;
            this.deviceLabelEnd1Tm.Location = new System.Drawing.Point(594, 194);
            this.deviceLabelEnd1Tm.Name = "deviceLabelEnd1Tm";
            this.deviceLabelEnd1Tm.ObjectID = -1;
            this.deviceLabelEnd1Tm.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelEnd1Tm.TabIndex = 109;
            this.deviceLabelEnd1Tm.Text = "0:00";
            this.deviceLabelEnd1Tm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd1Vl
            // 
            this.deviceLabelEnd1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Vl.BackgroundImage")));
            this.deviceLabelEnd1Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd1Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd1Vl.BorderWidth = 2;
            this.deviceLabelEnd1Vl.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelEnd1Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelEnd1Vl.IsEnabled = true;
            this.deviceLabelEnd1Vl.Location = new System.Drawing.Point(532, 194);
            this.deviceLabelEnd1Vl.Name = "deviceLabelEnd1Vl";
            this.deviceLabelEnd1Vl.ObjectID = -1;
            this.deviceLabelEnd1Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelEnd1Vl.TabIndex = 108;
            this.deviceLabelEnd1Vl.Text = "0.0";
            this.deviceLabelEnd1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart1Tm
            // 
            this.deviceLabelStart1Tm.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Tm.BackgroundImage")));
            this.deviceLabelStart1Tm.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart1Tm.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart1Tm.BorderWidth = 2;
            this.deviceLabelStart1Tm.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelStart1Tm.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelStart1Tm.IsEnabled = true;
            this.deviceLabelStart1Tm.Location = new System.Drawing.Point(594, 176);
            this.deviceLabelStart1Tm.Name = "deviceLabelStart1Tm";
            this.deviceLabelStart1Tm.ObjectID = -1;
            this.deviceLabelStart1Tm.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelStart1Tm.TabIndex = 107;
            this.deviceLabelStart1Tm.Text = "0:00";
            this.deviceLabelStart1Tm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelStart1Vl
            // 
            this.deviceLabelStart1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Vl.BackgroundImage")));
            this.deviceLabelStart1Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart1Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart1Vl.BorderWidth = 2;
            this.deviceLabelStart1Vl.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelStart1Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelStart1Vl.IsEnabled = true;
            this.deviceLabelStart1Vl.Location = new System.Drawing.Point(532, 176);
            this.deviceLabelStart1Vl.Name = "deviceLabelStart1Vl";
            this.deviceLabelStart1Vl.ObjectID = -1;
            this.deviceLabelStart1Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelStart1Vl.TabIndex = 106;
            this.deviceLabelStart1Vl.Text = "0.0";
            this.deviceLabelStart1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelZero1Vl
            // 
            this.deviceLabelZero1Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero1Vl.BackgroundImage")));
            this.deviceLabelZero1Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero1Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero1Vl.BorderWidth = 2;
            this.deviceLabelZero1Vl.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelZero1Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelZero1Vl.IsEnabled = true;
            this.deviceLabelZero1Vl.Location = new System.Drawing.Point(532, 158);
            this.deviceLabelZero1Vl.Name = "deviceLabelZero1Vl";
            this.deviceLabelZero1Vl.ObjectID = -1;
            this.deviceLabelZero1Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelZero1Vl.TabIndex = 104;
            this.deviceLabelZero1Vl.Text = "0.0";
            this.deviceLabelZero1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelRRA1Vl1
            // 
            this.deviceLabelRRA1Vl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Vl1.BackgroundImage")));
            this.deviceLabelRRA1Vl1.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA1Vl1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA1Vl1.BorderWidth = 2;
            this.deviceLabelRRA1Vl1.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelRRA1Vl1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelRRA1Vl1.IsEnabled = true;
            this.deviceLabelRRA1Vl1.Location = new System.Drawing.Point(532, 140);
            this.deviceLabelRRA1Vl1.Name = "deviceLabelRRA1Vl1";
            this.deviceLabelRRA1Vl1.ObjectID = -1;
            this.deviceLabelRRA1Vl1.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelRRA1Vl1.TabIndex = 102;
            this.deviceLabelRRA1Vl1.Text = "0.0";
            this.deviceLabelRRA1Vl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEnd1Text
            // 
            this.deviceLabelEnd1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEnd1Text.BackgroundImage")));
            this.deviceLabelEnd1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelEnd1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelEnd1Text.BorderWidth = 2;
            this.deviceLabelEnd1Text.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelEnd1Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelEnd1Text.IsEnabled = true;
            this.deviceLabelEnd1Text.Location = new System.Drawing.Point(445, 194);
            this.deviceLabelEnd1Text.Name = "deviceLabelEnd1Text";
            this.deviceLabelEnd1Text.ObjectID = 335;
            this.deviceLabelEnd1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelEnd1Text.TabIndex = 99;
            this.deviceLabelEnd1Text.Text = "Value @ End";
            this.deviceLabelEnd1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelStart1Text
            // 
            this.deviceLabelStart1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelStart1Text.BackgroundImage")));
            this.deviceLabelStart1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelStart1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelStart1Text.BorderWidth = 2;
            this.deviceLabelStart1Text.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelStart1Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelStart1Text.IsEnabled = true;
            this.deviceLabelStart1Text.Location = new System.Drawing.Point(445, 176);
            this.deviceLabelStart1Text.Name = "deviceLabelStart1Text";
            this.deviceLabelStart1Text.ObjectID = 334;
            this.deviceLabelStart1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelStart1Text.TabIndex = 98;
            this.deviceLabelStart1Text.Text = "Value @ Start";
            this.deviceLabelStart1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelZero1Text
            // 
            this.deviceLabelZero1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelZero1Text.BackgroundImage")));
            this.deviceLabelZero1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelZero1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelZero1Text.BorderWidth = 2;
            this.deviceLabelZero1Text.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelZero1Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelZero1Text.IsEnabled = true;
            this.deviceLabelZero1Text.Location = new System.Drawing.Point(445, 158);
            this.deviceLabelZero1Text.Name = "deviceLabelZero1Text";
            this.deviceLabelZero1Text.ObjectID = 333;
            this.deviceLabelZero1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelZero1Text.TabIndex = 97;
            this.deviceLabelZero1Text.Text = "Value @ Zero";
            this.deviceLabelZero1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelRRA1Text
            // 
            this.deviceLabelRRA1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Text.BackgroundImage")));
            this.deviceLabelRRA1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA1Text.BorderWidth = 2;
            this.deviceLabelRRA1Text.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelRRA1Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelRRA1Text.IsEnabled = true;
            this.deviceLabelRRA1Text.Location = new System.Drawing.Point(445, 140);
            this.deviceLabelRRA1Text.Name = "deviceLabelRRA1Text";
            this.deviceLabelRRA1Text.ObjectID = 331;
            this.deviceLabelRRA1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelRRA1Text.TabIndex = 96;
            this.deviceLabelRRA1Text.Text = "Analysis RRA";
            this.deviceLabelRRA1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.deviceAnalogIO2.Location = new System.Drawing.Point(280, 481);
            this.deviceAnalogIO2.Name = "deviceAnalogIO2";
            this.deviceAnalogIO2.Size = new System.Drawing.Size(274, 64);
            this.deviceAnalogIO2.TabIndex = 80;
            this.deviceAnalogIO2.Text = "AO #2";
            this.deviceAnalogIO2.Value = 0F;
            this.deviceAnalogIO2.ValueColor = System.Drawing.Color.Cyan;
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
            this.deviceAnalogIO1.Location = new System.Drawing.Point(4, 481);
            this.deviceAnalogIO1.Name = "deviceAnalogIO1";
            this.deviceAnalogIO1.Size = new System.Drawing.Size(274, 64);
            this.deviceAnalogIO1.TabIndex = 79;
            this.deviceAnalogIO1.Text = "AO #1";
            this.deviceAnalogIO1.Value = 0F;
            this.deviceAnalogIO1.ValueColor = System.Drawing.Color.Cyan;
            // 
            // deviceDiscreteDisplayVI8
            // 
            this.deviceDiscreteDisplayVI8.AIOValue = 0F;
            this.deviceDiscreteDisplayVI8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI8.BackgroundImage")));
            this.deviceDiscreteDisplayVI8.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI8.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI8.BorderWidth = 3;
            this.deviceDiscreteDisplayVI8.DIOValue = true;
            this.deviceDiscreteDisplayVI8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI8.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI8.IsEnabled = true;
            this.deviceDiscreteDisplayVI8.Location = new System.Drawing.Point(648, 445);
            this.deviceDiscreteDisplayVI8.Name = "deviceDiscreteDisplayVI8";
            this.deviceDiscreteDisplayVI8.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI8.TabIndex = 78;
            this.deviceDiscreteDisplayVI8.Text = "Virtual #8";
            this.deviceDiscreteDisplayVI8.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI7
            // 
            this.deviceDiscreteDisplayVI7.AIOValue = 0F;
            this.deviceDiscreteDisplayVI7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI7.BackgroundImage")));
            this.deviceDiscreteDisplayVI7.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI7.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI7.BorderWidth = 3;
            this.deviceDiscreteDisplayVI7.DIOValue = true;
            this.deviceDiscreteDisplayVI7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI7.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI7.IsEnabled = true;
            this.deviceDiscreteDisplayVI7.Location = new System.Drawing.Point(556, 445);
            this.deviceDiscreteDisplayVI7.Name = "deviceDiscreteDisplayVI7";
            this.deviceDiscreteDisplayVI7.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI7.TabIndex = 77;
            this.deviceDiscreteDisplayVI7.Text = "Virtual #7";
            this.deviceDiscreteDisplayVI7.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI6
            // 
            this.deviceDiscreteDisplayVI6.AIOValue = 0F;
            this.deviceDiscreteDisplayVI6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI6.BackgroundImage")));
            this.deviceDiscreteDisplayVI6.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI6.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI6.BorderWidth = 3;
            this.deviceDiscreteDisplayVI6.DIOValue = true;
            this.deviceDiscreteDisplayVI6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI6.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI6.IsEnabled = true;
            this.deviceDiscreteDisplayVI6.Location = new System.Drawing.Point(464, 445);
            this.deviceDiscreteDisplayVI6.Name = "deviceDiscreteDisplayVI6";
            this.deviceDiscreteDisplayVI6.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI6.TabIndex = 76;
            this.deviceDiscreteDisplayVI6.Text = "Virtual #6";
            this.deviceDiscreteDisplayVI6.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI5
            // 
            this.deviceDiscreteDisplayVI5.AIOValue = 0F;
            this.deviceDiscreteDisplayVI5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI5.BackgroundImage")));
            this.deviceDiscreteDisplayVI5.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI5.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI5.BorderWidth = 3;
            this.deviceDiscreteDisplayVI5.DIOValue = true;
            this.deviceDiscreteDisplayVI5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI5.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI5.IsEnabled = true;
            this.deviceDiscreteDisplayVI5.Location = new System.Drawing.Point(372, 445);
            this.deviceDiscreteDisplayVI5.Name = "deviceDiscreteDisplayVI5";
            this.deviceDiscreteDisplayVI5.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI5.TabIndex = 75;
            this.deviceDiscreteDisplayVI5.Text = "Virtual #5";
            this.deviceDiscreteDisplayVI5.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI4
            // 
            this.deviceDiscreteDisplayVI4.AIOValue = 0F;
            this.deviceDiscreteDisplayVI4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI4.BackgroundImage")));
            this.deviceDiscreteDisplayVI4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI4.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI4.BorderWidth = 3;
            this.deviceDiscreteDisplayVI4.DIOValue = true;
            this.deviceDiscreteDisplayVI4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI4.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI4.IsEnabled = true;
            this.deviceDiscreteDisplayVI4.Location = new System.Drawing.Point(280, 445);
            this.deviceDiscreteDisplayVI4.Name = "deviceDiscreteDisplayVI4";
            this.deviceDiscreteDisplayVI4.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI4.TabIndex = 74;
            this.deviceDiscreteDisplayVI4.Text = "Virtual #4";
            this.deviceDiscreteDisplayVI4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI3
            // 
            this.deviceDiscreteDisplayVI3.AIOValue = 0F;
            this.deviceDiscreteDisplayVI3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI3.BackgroundImage")));
            this.deviceDiscreteDisplayVI3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI3.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI3.BorderWidth = 3;
            this.deviceDiscreteDisplayVI3.DIOValue = true;
            this.deviceDiscreteDisplayVI3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI3.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI3.IsEnabled = true;
            this.deviceDiscreteDisplayVI3.Location = new System.Drawing.Point(188, 445);
            this.deviceDiscreteDisplayVI3.Name = "deviceDiscreteDisplayVI3";
            this.deviceDiscreteDisplayVI3.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI3.TabIndex = 73;
            this.deviceDiscreteDisplayVI3.Text = "Virtual #3";
            this.deviceDiscreteDisplayVI3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI2
            // 
            this.deviceDiscreteDisplayVI2.AIOValue = 0F;
            this.deviceDiscreteDisplayVI2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI2.BackgroundImage")));
            this.deviceDiscreteDisplayVI2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI2.BorderWidth = 3;
            this.deviceDiscreteDisplayVI2.DIOValue = true;
            this.deviceDiscreteDisplayVI2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI2.IsEnabled = true;
            this.deviceDiscreteDisplayVI2.Location = new System.Drawing.Point(96, 445);
            this.deviceDiscreteDisplayVI2.Name = "deviceDiscreteDisplayVI2";
            this.deviceDiscreteDisplayVI2.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI2.TabIndex = 72;
            this.deviceDiscreteDisplayVI2.Text = "Virtual #2";
            this.deviceDiscreteDisplayVI2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayVI1
            // 
            this.deviceDiscreteDisplayVI1.AIOValue = 0F;
            this.deviceDiscreteDisplayVI1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayVI1.BackgroundImage")));
            this.deviceDiscreteDisplayVI1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayVI1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayVI1.BorderWidth = 3;
            this.deviceDiscreteDisplayVI1.DIOValue = true;
            this.deviceDiscreteDisplayVI1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayVI1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayVI1.IsEnabled = true;
            this.deviceDiscreteDisplayVI1.Location = new System.Drawing.Point(4, 445);
            this.deviceDiscreteDisplayVI1.Name = "deviceDiscreteDisplayVI1";
            this.deviceDiscreteDisplayVI1.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayVI1.TabIndex = 71;
            this.deviceDiscreteDisplayVI1.Text = "Virtual #1";
            this.deviceDiscreteDisplayVI1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayR4
            // 
            this.deviceDiscreteDisplayR4.AIOValue = 0F;
            this.deviceDiscreteDisplayR4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR4.BackgroundImage")));
            this.deviceDiscreteDisplayR4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayR4.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayR4.BorderWidth = 3;
            this.deviceDiscreteDisplayR4.DIOValue = true;
            this.deviceDiscreteDisplayR4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayR4.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayR4.IsEnabled = true;
            this.deviceDiscreteDisplayR4.Location = new System.Drawing.Point(648, 409);
            this.deviceDiscreteDisplayR4.Name = "deviceDiscreteDisplayR4";
            this.deviceDiscreteDisplayR4.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayR4.TabIndex = 70;
            this.deviceDiscreteDisplayR4.Text = "Relay #4";
            this.deviceDiscreteDisplayR4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayR3
            // 
            this.deviceDiscreteDisplayR3.AIOValue = 0F;
            this.deviceDiscreteDisplayR3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR3.BackgroundImage")));
            this.deviceDiscreteDisplayR3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayR3.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayR3.BorderWidth = 3;
            this.deviceDiscreteDisplayR3.DIOValue = true;
            this.deviceDiscreteDisplayR3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayR3.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayR3.IsEnabled = true;
            this.deviceDiscreteDisplayR3.Location = new System.Drawing.Point(556, 409);
            this.deviceDiscreteDisplayR3.Name = "deviceDiscreteDisplayR3";
            this.deviceDiscreteDisplayR3.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayR3.TabIndex = 69;
            this.deviceDiscreteDisplayR3.Text = "Relay #3";
            this.deviceDiscreteDisplayR3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayR2
            // 
            this.deviceDiscreteDisplayR2.AIOValue = 0F;
            this.deviceDiscreteDisplayR2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR2.BackgroundImage")));
            this.deviceDiscreteDisplayR2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayR2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayR2.BorderWidth = 3;
            this.deviceDiscreteDisplayR2.DIOValue = true;
            this.deviceDiscreteDisplayR2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayR2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayR2.IsEnabled = true;
            this.deviceDiscreteDisplayR2.Location = new System.Drawing.Point(464, 409);
            this.deviceDiscreteDisplayR2.Name = "deviceDiscreteDisplayR2";
            this.deviceDiscreteDisplayR2.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayR2.TabIndex = 68;
            this.deviceDiscreteDisplayR2.Text = "Relay #2";
            this.deviceDiscreteDisplayR2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayR1
            // 
            this.deviceDiscreteDisplayR1.AIOValue = 0F;
            this.deviceDiscreteDisplayR1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayR1.BackgroundImage")));
            this.deviceDiscreteDisplayR1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayR1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayR1.BorderWidth = 3;
            this.deviceDiscreteDisplayR1.DIOValue = true;
            this.deviceDiscreteDisplayR1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayR1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayR1.IsEnabled = true;
            this.deviceDiscreteDisplayR1.Location = new System.Drawing.Point(372, 409);
            this.deviceDiscreteDisplayR1.Name = "deviceDiscreteDisplayR1";
            this.deviceDiscreteDisplayR1.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayR1.TabIndex = 67;
            this.deviceDiscreteDisplayR1.Text = "Relay #1";
            this.deviceDiscreteDisplayR1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayS4
            // 
            this.deviceDiscreteDisplayS4.AIOValue = 0F;
            this.deviceDiscreteDisplayS4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayS4.BackgroundImage")));
            this.deviceDiscreteDisplayS4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayS4.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayS4.BorderWidth = 3;
            this.deviceDiscreteDisplayS4.DIOValue = true;
            this.deviceDiscreteDisplayS4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayS4.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayS4.IsEnabled = true;
            this.deviceDiscreteDisplayS4.Location = new System.Drawing.Point(280, 409);
            this.deviceDiscreteDisplayS4.Name = "deviceDiscreteDisplayS4";
            this.deviceDiscreteDisplayS4.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayS4.TabIndex = 66;
            this.deviceDiscreteDisplayS4.Text = "Solenoid #4";
            this.deviceDiscreteDisplayS4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayS3
            // 
            this.deviceDiscreteDisplayS3.AIOValue = 0F;
            this.deviceDiscreteDisplayS3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayS3.BackgroundImage")));
            this.deviceDiscreteDisplayS3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayS3.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayS3.BorderWidth = 3;
            this.deviceDiscreteDisplayS3.DIOValue = true;
            this.deviceDiscreteDisplayS3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayS3.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayS3.IsEnabled = true;
            this.deviceDiscreteDisplayS3.Location = new System.Drawing.Point(188, 409);
            this.deviceDiscreteDisplayS3.Name = "deviceDiscreteDisplayS3";
            this.deviceDiscreteDisplayS3.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayS3.TabIndex = 65;
            this.deviceDiscreteDisplayS3.Text = "Solenoid #3";
            this.deviceDiscreteDisplayS3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayS2
            // 
            this.deviceDiscreteDisplayS2.AIOValue = 0F;
            this.deviceDiscreteDisplayS2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayS2.BackgroundImage")));
            this.deviceDiscreteDisplayS2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayS2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayS2.BorderWidth = 3;
            this.deviceDiscreteDisplayS2.DIOValue = true;
            this.deviceDiscreteDisplayS2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayS2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayS2.IsEnabled = true;
            this.deviceDiscreteDisplayS2.Location = new System.Drawing.Point(96, 409);
            this.deviceDiscreteDisplayS2.Name = "deviceDiscreteDisplayS2";
            this.deviceDiscreteDisplayS2.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayS2.TabIndex = 64;
            this.deviceDiscreteDisplayS2.Text = "Solenoid #2";
            this.deviceDiscreteDisplayS2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteDisplayS1
            // 
            this.deviceDiscreteDisplayS1.AIOValue = 0F;
            this.deviceDiscreteDisplayS1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteDisplayS1.BackgroundImage")));
            this.deviceDiscreteDisplayS1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteDisplayS1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteDisplayS1.BorderWidth = 3;
            this.deviceDiscreteDisplayS1.DIOValue = true;
            this.deviceDiscreteDisplayS1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteDisplayS1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteDisplayS1.IsEnabled = true;
            this.deviceDiscreteDisplayS1.Location = new System.Drawing.Point(4, 409);
            this.deviceDiscreteDisplayS1.Name = "deviceDiscreteDisplayS1";
            this.deviceDiscreteDisplayS1.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteDisplayS1.TabIndex = 63;
            this.deviceDiscreteDisplayS1.Text = "Solenoid #1";
            this.deviceDiscreteDisplayS1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput8
            // 
            this.deviceDiscreteInput8.AIOValue = 0F;
            this.deviceDiscreteInput8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput8.BackgroundImage")));
            this.deviceDiscreteInput8.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput8.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput8.BorderWidth = 3;
            this.deviceDiscreteInput8.DIOValue = true;
            this.deviceDiscreteInput8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput8.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput8.IsEnabled = true;
            this.deviceDiscreteInput8.Location = new System.Drawing.Point(644, 359);
            this.deviceDiscreteInput8.Name = "deviceDiscreteInput8";
            this.deviceDiscreteInput8.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput8.TabIndex = 58;
            this.deviceDiscreteInput8.Text = "Discrete #8";
            this.deviceDiscreteInput8.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput4
            // 
            this.deviceDiscreteInput4.AIOValue = 0F;
            this.deviceDiscreteInput4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput4.BackgroundImage")));
            this.deviceDiscreteInput4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput4.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput4.BorderWidth = 3;
            this.deviceDiscreteInput4.DIOValue = true;
            this.deviceDiscreteInput4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput4.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput4.IsEnabled = true;
            this.deviceDiscreteInput4.Location = new System.Drawing.Point(643, 192);
            this.deviceDiscreteInput4.Name = "deviceDiscreteInput4";
            this.deviceDiscreteInput4.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput4.TabIndex = 57;
            this.deviceDiscreteInput4.Text = "Discrete #4";
            this.deviceDiscreteInput4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput7
            // 
            this.deviceDiscreteInput7.AIOValue = 0F;
            this.deviceDiscreteInput7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput7.BackgroundImage")));
            this.deviceDiscreteInput7.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput7.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput7.BorderWidth = 3;
            this.deviceDiscreteInput7.DIOValue = true;
            this.deviceDiscreteInput7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput7.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput7.IsEnabled = true;
            this.deviceDiscreteInput7.Location = new System.Drawing.Point(644, 318);
            this.deviceDiscreteInput7.Name = "deviceDiscreteInput7";
            this.deviceDiscreteInput7.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput7.TabIndex = 56;
            this.deviceDiscreteInput7.Text = "Discrete #6";
            this.deviceDiscreteInput7.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput3
            // 
            this.deviceDiscreteInput3.AIOValue = 0F;
            this.deviceDiscreteInput3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput3.BackgroundImage")));
            this.deviceDiscreteInput3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput3.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput3.BorderWidth = 3;
            this.deviceDiscreteInput3.DIOValue = true;
            this.deviceDiscreteInput3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput3.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput3.IsEnabled = true;
            this.deviceDiscreteInput3.Location = new System.Drawing.Point(644, 151);
            this.deviceDiscreteInput3.Name = "deviceDiscreteInput3";
            this.deviceDiscreteInput3.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput3.TabIndex = 55;
            this.deviceDiscreteInput3.Text = "Discrete #3";
            this.deviceDiscreteInput3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput6
            // 
            this.deviceDiscreteInput6.AIOValue = 0F;
            this.deviceDiscreteInput6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput6.BackgroundImage")));
            this.deviceDiscreteInput6.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput6.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput6.BorderWidth = 3;
            this.deviceDiscreteInput6.DIOValue = true;
            this.deviceDiscreteInput6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput6.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput6.IsEnabled = true;
            this.deviceDiscreteInput6.Location = new System.Drawing.Point(644, 277);
            this.deviceDiscreteInput6.Name = "deviceDiscreteInput6";
            this.deviceDiscreteInput6.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput6.TabIndex = 54;
            this.deviceDiscreteInput6.Text = "Discrete #6";
            this.deviceDiscreteInput6.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput2
            // 
            this.deviceDiscreteInput2.AIOValue = 0F;
            this.deviceDiscreteInput2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput2.BackgroundImage")));
            this.deviceDiscreteInput2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput2.BorderWidth = 3;
            this.deviceDiscreteInput2.DIOValue = true;
            this.deviceDiscreteInput2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput2.IsEnabled = true;
            this.deviceDiscreteInput2.Location = new System.Drawing.Point(644, 110);
            this.deviceDiscreteInput2.Name = "deviceDiscreteInput2";
            this.deviceDiscreteInput2.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput2.TabIndex = 53;
            this.deviceDiscreteInput2.Text = "Discrete #2";
            this.deviceDiscreteInput2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput5
            // 
            this.deviceDiscreteInput5.AIOValue = 0F;
            this.deviceDiscreteInput5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput5.BackgroundImage")));
            this.deviceDiscreteInput5.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput5.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput5.BorderWidth = 3;
            this.deviceDiscreteInput5.DIOValue = true;
            this.deviceDiscreteInput5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput5.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput5.IsEnabled = true;
            this.deviceDiscreteInput5.Location = new System.Drawing.Point(644, 236);
            this.deviceDiscreteInput5.Name = "deviceDiscreteInput5";
            this.deviceDiscreteInput5.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput5.TabIndex = 52;
            this.deviceDiscreteInput5.Text = "Discrete #5";
            this.deviceDiscreteInput5.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // deviceDiscreteInput1
            // 
            this.deviceDiscreteInput1.AIOValue = 0F;
            this.deviceDiscreteInput1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput1.BackgroundImage")));
            this.deviceDiscreteInput1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceDiscreteInput1.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceDiscreteInput1.BorderWidth = 3;
            this.deviceDiscreteInput1.DIOValue = true;
            this.deviceDiscreteInput1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceDiscreteInput1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceDiscreteInput1.IsEnabled = true;
            this.deviceDiscreteInput1.Location = new System.Drawing.Point(644, 69);
            this.deviceDiscreteInput1.Name = "deviceDiscreteInput1";
            this.deviceDiscreteInput1.Size = new System.Drawing.Size(90, 34);
            this.deviceDiscreteInput1.TabIndex = 51;
            this.deviceDiscreteInput1.Text = "Discrete #1";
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
            this.deviceButtonStream7.ShowValue = true;
            this.deviceButtonStream7.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream7.TabIndex = 49;
            this.deviceButtonStream7.Text = "Stream";
            this.deviceButtonStream7.ValueDecimals = 2;
            this.deviceButtonStream7.ValueDigits = 6;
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
            this.deviceButtonStream6.ShowValue = true;
            this.deviceButtonStream6.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream6.TabIndex = 48;
            this.deviceButtonStream6.Text = "Stream";
            this.deviceButtonStream6.ValueDecimals = 2;
            this.deviceButtonStream6.ValueDigits = 6;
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
            this.deviceButtonStream5.ShowValue = true;
            this.deviceButtonStream5.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream5.TabIndex = 47;
            this.deviceButtonStream5.Text = "Stream";
            this.deviceButtonStream5.ValueDecimals = 2;
            this.deviceButtonStream5.ValueDigits = 6;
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
            this.deviceButtonStream4.ShowValue = true;
            this.deviceButtonStream4.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream4.TabIndex = 46;
            this.deviceButtonStream4.Text = "Stream";
            this.deviceButtonStream4.ValueDecimals = 2;
            this.deviceButtonStream4.ValueDigits = 6;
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
            this.deviceButtonStream3.ShowValue = true;
            this.deviceButtonStream3.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream3.TabIndex = 45;
            this.deviceButtonStream3.Text = "Stream";
            this.deviceButtonStream3.ValueDecimals = 2;
            this.deviceButtonStream3.ValueDigits = 6;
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
            this.deviceButtonStream2.ShowValue = true;
            this.deviceButtonStream2.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream2.TabIndex = 44;
            this.deviceButtonStream2.Text = "Stream";
            this.deviceButtonStream2.ValueDecimals = 2;
            this.deviceButtonStream2.ValueDigits = 6;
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
            this.deviceButtonStream1.ValueDecimals = 2;
            this.deviceButtonStream1.ValueDigits = 6;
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
            this.deviceGaugeRound1.AxisMajorTicks = 6;
            this.deviceGaugeRound1.AxisMaximum = 1300F;
            this.deviceGaugeRound1.AxisMinimum = 700F;
            this.deviceGaugeRound1.AxisMinorTickLength = 5;
            this.deviceGaugeRound1.AxisMinorTicks = 10;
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
            this.deviceGaugeRound1.Location = new System.Drawing.Point(445, 32);
            this.deviceGaugeRound1.Name = "deviceGaugeRound1";
            this.deviceGaugeRound1.NeedleColor = System.Drawing.Color.Red;
            this.deviceGaugeRound1.NeedleLength = 90;
            this.deviceGaugeRound1.NeedleStroke = true;
            this.deviceGaugeRound1.ShowDigits = true;
            this.deviceGaugeRound1.Size = new System.Drawing.Size(192, 89);
            this.deviceGaugeRound1.TabIndex = 1;
            this.deviceGaugeRound1.Text = "Detector";
            this.deviceGaugeRound1.TextColor = System.Drawing.Color.LawnGreen;
            this.deviceGaugeRound1.Value = 900F;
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
            this.deviceButtonStream8.ShowValue = true;
            this.deviceButtonStream8.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream8.TabIndex = 142;
            this.deviceButtonStream8.Text = "Stream";
            this.deviceButtonStream8.ValueDecimals = 2;
            this.deviceButtonStream8.ValueDigits = 6;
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
            this.deviceButtonStream9.ShowValue = true;
            this.deviceButtonStream9.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream9.TabIndex = 143;
            this.deviceButtonStream9.Text = "Stream";
            this.deviceButtonStream9.ValueDecimals = 2;
            this.deviceButtonStream9.ValueDigits = 6;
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
            this.deviceButtonStream10.ShowValue = true;
            this.deviceButtonStream10.Size = new System.Drawing.Size(154, 33);
            this.deviceButtonStream10.TabIndex = 144;
            this.deviceButtonStream10.Text = "Stream";
            this.deviceButtonStream10.ValueDecimals = 2;
            this.deviceButtonStream10.ValueDigits = 6;
            // 
            // deviceLabelRRA1Vl2
            // 
            this.deviceLabelRRA1Vl2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA1Vl2.BackgroundImage")));
            this.deviceLabelRRA1Vl2.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA1Vl2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA1Vl2.BorderWidth = 2;
            this.deviceLabelRRA1Vl2.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelRRA1Vl2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelRRA1Vl2.IsEnabled = true;
            this.deviceLabelRRA1Vl2.Location = new System.Drawing.Point(593, 140);
            this.deviceLabelRRA1Vl2.Name = "deviceLabelRRA1Vl2";
            this.deviceLabelRRA1Vl2.ObjectID = -1;
            this.deviceLabelRRA1Vl2.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelRRA1Vl2.TabIndex = 145;
            this.deviceLabelRRA1Vl2.Text = "0.0";
            this.deviceLabelRRA1Vl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelRRA2Vl2
            // 
            this.deviceLabelRRA2Vl2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelRRA2Vl2.BackgroundImage")));
            this.deviceLabelRRA2Vl2.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelRRA2Vl2.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelRRA2Vl2.BorderWidth = 2;
            this.deviceLabelRRA2Vl2.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelRRA2Vl2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelRRA2Vl2.IsEnabled = true;
            this.deviceLabelRRA2Vl2.Location = new System.Drawing.Point(592, 322);
            this.deviceLabelRRA2Vl2.Name = "deviceLabelRRA2Vl2";
            this.deviceLabelRRA2Vl2.ObjectID = -1;
            this.deviceLabelRRA2Vl2.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelRRA2Vl2.TabIndex = 146;
            this.deviceLabelRRA2Vl2.Text = "0.0";
            this.deviceLabelRRA2Vl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // H2SDashboard1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.deviceLabelRRA2Vl2);
            this.Controls.Add(this.deviceLabelRRA1Vl2);
            this.Controls.Add(this.deviceButtonStream10);
            this.Controls.Add(this.deviceButtonStream9);
            this.Controls.Add(this.deviceButtonStream8);
            this.Controls.Add(this.devicePictureBox8);
            this.Controls.Add(this.devicePictureBox7);
            this.Controls.Add(this.devicePictureBox6);
            this.Controls.Add(this.devicePictureBox5);
            this.Controls.Add(this.devicePictureBox4);
            this.Controls.Add(this.devicePictureBox3);
            this.Controls.Add(this.devicePictureBox2);
            this.Controls.Add(this.devicePictureBox1);
            this.Controls.Add(this.deviceGaugeRound2);
            this.Controls.Add(this.deviceLabelEnd2Tm);
            this.Controls.Add(this.deviceLabelStart2Tm);
            this.Controls.Add(this.deviceLabelEnd2Vl);
            this.Controls.Add(this.deviceLabelStart2Vl);
            this.Controls.Add(this.deviceLabelZero2Vl);
            this.Controls.Add(this.deviceLabelRRA2Vl1);
            this.Controls.Add(this.deviceLabelEnd2Text);
            this.Controls.Add(this.deviceLabelStart2Text);
            this.Controls.Add(this.deviceLabelZero2Text);
            this.Controls.Add(this.deviceLabelRRA2Text);
            this.Controls.Add(this.deviceLabelMode2);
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
            this.Controls.Add(this.deviceClock1);
            this.Controls.Add(this.deviceGaugeRound1);
            this.Name = "H2SDashboard1";
            this.Size = new System.Drawing.Size(897, 619);
            this.ResumeLayout(false);

        }

        #endregion

        private Decorations.Geometrics.DeviceGaugeRound deviceGaugeRound1;
        private Decorations.Geometrics.DeviceClock deviceClock1;

        private Decorations.Geometrics.DeviceStreamSequence deviceStreamSequence1;
        private Decorations.Geometrics.DeviceButton deviceButtonRunStreamSeq;
        private Decorations.Geometrics.DeviceButton deviceButtonResetStrmSeq;
        private Decorations.Geometrics.DeviceButton deviceButtonAbortStrm;
        private Decorations.Geometrics.DeviceButton deviceButtonAbortAnalysis;
        private Decorations.Geometrics.DeviceButton deviceButtonHaltAnalysis;
        private Decorations.Geometrics.DeviceButton deviceButtonClearLatches;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream1;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream2;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream3;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream4;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream5;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream6;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream7;
        private Decorations.Geometrics.DeviceBoardTemperature deviceBoardTemperature1;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput1;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput5;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput2;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput6;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput3;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput7;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput4;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput8;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayS4;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayS3;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayS2;
        private Decorations.Geometrics.DeviceDiscreteDisplay deviceDiscreteDisplayS1;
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
        private Decorations.Geometrics.DeviceAnalogIOX deviceAnalogIO1;
        private Decorations.Geometrics.DeviceAnalogIOX deviceAnalogIO2;
        private Decorations.Geometrics.DeviceButton deviceButtonCancelHalt;
        private Decorations.Geometrics.DeviceLabel deviceLabelRRA1Text;
        private Decorations.Geometrics.DeviceLabel deviceLabelZero1Text;
        private Decorations.Geometrics.DeviceLabel deviceLabelStart1Text;
        private Decorations.Geometrics.DeviceLabel deviceLabelEnd1Text;
        private Decorations.Geometrics.DeviceLabel deviceLabelRRA1Vl1;
        private Decorations.Geometrics.DeviceLabel deviceLabelZero1Vl;
        private Decorations.Geometrics.DeviceLabel deviceLabelStart1Tm;
        private Decorations.Geometrics.DeviceLabel deviceLabelStart1Vl;
        private Decorations.Geometrics.DeviceLabel deviceLabelEnd1Tm;
        private Decorations.Geometrics.DeviceLabel deviceLabelEnd1Vl;
        private Decorations.Geometrics.DeviceLabel deviceLabelMode1;
        private Decorations.Geometrics.DeviceLabel deviceLabelMode2;
        private Decorations.Geometrics.DeviceLabel deviceLabelEnd2Text;
        private Decorations.Geometrics.DeviceLabel deviceLabelStart2Text;
        private Decorations.Geometrics.DeviceLabel deviceLabelZero2Text;
        private Decorations.Geometrics.DeviceLabel deviceLabelRRA2Text;
        private Decorations.Geometrics.DeviceLabel deviceLabelEnd2Vl;
        private Decorations.Geometrics.DeviceLabel deviceLabelStart2Vl;
        private Decorations.Geometrics.DeviceLabel deviceLabelZero2Vl;
        private Decorations.Geometrics.DeviceLabel deviceLabelRRA2Vl1;
        private Decorations.Geometrics.DeviceLabel deviceLabelEnd2Tm;
        private Decorations.Geometrics.DeviceLabel deviceLabelStart2Tm;
        private Decorations.Geometrics.DeviceGaugeRound deviceGaugeRound2;
        private Decorations.Geometrics.DevicePictureBox devicePictureBox1;
        private Decorations.Geometrics.DevicePictureBox devicePictureBox2;
        private Decorations.Geometrics.DevicePictureBox devicePictureBox3;
        private Decorations.Geometrics.DevicePictureBox devicePictureBox4;
        private Decorations.Geometrics.DevicePictureBox devicePictureBox8;
        private Decorations.Geometrics.DevicePictureBox devicePictureBox7;
        private Decorations.Geometrics.DevicePictureBox devicePictureBox6;
        private Decorations.Geometrics.DevicePictureBox devicePictureBox5;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream8;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream9;
        private Decorations.Geometrics.DeviceButtonStream deviceButtonStream10;
        private System.Drawing.BufferedGraphics grafx;
        private Decorations.Geometrics.DeviceLabel deviceLabelRRA1Vl2;
        private Decorations.Geometrics.DeviceLabel deviceLabelRRA2Vl2;
    }
}
