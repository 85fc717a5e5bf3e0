#pragma warning disable 1591

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
	partial class UserControlIO
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlIO));
			this.devicePictureBox8 = new Mibedor.ICE.Desktop.Geometrics.DevicePictureBox(this.components);
			this.devicePictureBox7 = new Mibedor.ICE.Desktop.Geometrics.DevicePictureBox(this.components);
			this.devicePictureBox6 = new Mibedor.ICE.Desktop.Geometrics.DevicePictureBox(this.components);
			this.devicePictureBox5 = new Mibedor.ICE.Desktop.Geometrics.DevicePictureBox(this.components);
			this.devicePictureBox4 = new Mibedor.ICE.Desktop.Geometrics.DevicePictureBox(this.components);
			this.devicePictureBox3 = new Mibedor.ICE.Desktop.Geometrics.DevicePictureBox(this.components);
			this.devicePictureBox2 = new Mibedor.ICE.Desktop.Geometrics.DevicePictureBox(this.components);
			this.devicePictureBox1 = new Mibedor.ICE.Desktop.Geometrics.DevicePictureBox(this.components);
			this.deviceBoardTemperature1 = new Mibedor.ICE.Desktop.Geometrics.DeviceBoardTemperature(this.components);
			this.deviceClock1 = new Mibedor.ICE.Desktop.Geometrics.DeviceClock(this.components);
			this.deviceAnalogIO7 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceAnalogIO6 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceAnalogIO5 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceAnalogIO4 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceAnalogIO3 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceGaugeRound7 = new Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound(this.components);
			this.deviceGaugeRound6 = new Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound(this.components);
			this.deviceGaugeRound5 = new Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound(this.components);
			this.deviceGaugeRound4 = new Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound(this.components);
			this.deviceGaugeRound3 = new Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound(this.components);
			this.deviceGaugeRound2 = new Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound(this.components);
			this.deviceGaugeRound1 = new Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound(this.components);
			this.deviceAnalogIO2 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceAnalogIO1 = new Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO(this.components);
			this.deviceDiscreteInput16 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput15 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput14 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput13 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput12 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput11 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput10 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput9 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput8 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput7 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput6 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput5 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput4 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput3 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput2 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteInput1 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput27 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput28 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput29 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput14 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput15 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput16 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput17 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput18 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput19 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput20 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput21 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput22 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput23 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput24 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput25 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput26 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput13 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput12 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput11 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput10 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput9 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput8 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput7 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput6 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput5 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput4 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput3 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput2 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.deviceDiscreteOutput1 = new Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay(this.components);
			this.contextMenuStripDOControl = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.autoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.offToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.onToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripDOControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// devicePictureBox8
			// 
			this.devicePictureBox8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox8.BackgroundImage")));
			this.devicePictureBox8.BorderColorInside = System.Drawing.Color.Empty;
			this.devicePictureBox8.BorderColorOutside = System.Drawing.Color.Empty;
			this.devicePictureBox8.BorderWidth = 0;
			this.devicePictureBox8.Context = Mibedor.ICE.DeviceContext.Generic;
			this.devicePictureBox8.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.devicePictureBox8.ForeColor = System.Drawing.Color.White;
			this.devicePictureBox8.IsEnabled = true;
			this.devicePictureBox8.Location = new System.Drawing.Point(703, 6);
			this.devicePictureBox8.Name = "devicePictureBox8";
			this.devicePictureBox8.ObjectID = -1;
			this.devicePictureBox8.OffImage = global::Mibedor.ICE.Properties.Resources.BlackLed;
			this.devicePictureBox8.OnImage = global::Mibedor.ICE.Properties.Resources.GreenLED;
			this.devicePictureBox8.Size = new System.Drawing.Size(55, 25);
			this.devicePictureBox8.TabIndex = 227;
			this.devicePictureBox8.Text = "Cal";
			this.devicePictureBox8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// devicePictureBox7
			// 
			this.devicePictureBox7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox7.BackgroundImage")));
			this.devicePictureBox7.BorderColorInside = System.Drawing.Color.Empty;
			this.devicePictureBox7.BorderColorOutside = System.Drawing.Color.Empty;
			this.devicePictureBox7.BorderWidth = 0;
			this.devicePictureBox7.Context = Mibedor.ICE.DeviceContext.Generic;
			this.devicePictureBox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.devicePictureBox7.ForeColor = System.Drawing.Color.White;
			this.devicePictureBox7.IsEnabled = true;
			this.devicePictureBox7.Location = new System.Drawing.Point(647, 6);
			this.devicePictureBox7.Name = "devicePictureBox7";
			this.devicePictureBox7.ObjectID = -1;
			this.devicePictureBox7.OffImage = global::Mibedor.ICE.Properties.Resources.BlackLed;
			this.devicePictureBox7.OnImage = global::Mibedor.ICE.Properties.Resources.GreenLED;
			this.devicePictureBox7.Size = new System.Drawing.Size(55, 25);
			this.devicePictureBox7.TabIndex = 226;
			this.devicePictureBox7.Text = "Stm-3";
			this.devicePictureBox7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// devicePictureBox6
			// 
			this.devicePictureBox6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox6.BackgroundImage")));
			this.devicePictureBox6.BorderColorInside = System.Drawing.Color.Empty;
			this.devicePictureBox6.BorderColorOutside = System.Drawing.Color.Empty;
			this.devicePictureBox6.BorderWidth = 0;
			this.devicePictureBox6.Context = Mibedor.ICE.DeviceContext.Generic;
			this.devicePictureBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.devicePictureBox6.ForeColor = System.Drawing.Color.White;
			this.devicePictureBox6.IsEnabled = true;
			this.devicePictureBox6.Location = new System.Drawing.Point(591, 6);
			this.devicePictureBox6.Name = "devicePictureBox6";
			this.devicePictureBox6.ObjectID = -1;
			this.devicePictureBox6.OffImage = global::Mibedor.ICE.Properties.Resources.BlackLed;
			this.devicePictureBox6.OnImage = global::Mibedor.ICE.Properties.Resources.GreenLED;
			this.devicePictureBox6.Size = new System.Drawing.Size(55, 25);
			this.devicePictureBox6.TabIndex = 225;
			this.devicePictureBox6.Text = "Stm-2";
			this.devicePictureBox6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// devicePictureBox5
			// 
			this.devicePictureBox5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox5.BackgroundImage")));
			this.devicePictureBox5.BorderColorInside = System.Drawing.Color.Empty;
			this.devicePictureBox5.BorderColorOutside = System.Drawing.Color.Empty;
			this.devicePictureBox5.BorderWidth = 0;
			this.devicePictureBox5.Context = Mibedor.ICE.DeviceContext.Generic;
			this.devicePictureBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.devicePictureBox5.ForeColor = System.Drawing.Color.White;
			this.devicePictureBox5.IsEnabled = true;
			this.devicePictureBox5.Location = new System.Drawing.Point(535, 6);
			this.devicePictureBox5.Name = "devicePictureBox5";
			this.devicePictureBox5.ObjectID = -1;
			this.devicePictureBox5.OffImage = global::Mibedor.ICE.Properties.Resources.BlackLed;
			this.devicePictureBox5.OnImage = global::Mibedor.ICE.Properties.Resources.GreenLED;
			this.devicePictureBox5.Size = new System.Drawing.Size(55, 25);
			this.devicePictureBox5.TabIndex = 224;
			this.devicePictureBox5.Text = "Stm-1";
			this.devicePictureBox5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// devicePictureBox4
			// 
			this.devicePictureBox4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox4.BackgroundImage")));
			this.devicePictureBox4.BorderColorInside = System.Drawing.Color.Empty;
			this.devicePictureBox4.BorderColorOutside = System.Drawing.Color.Empty;
			this.devicePictureBox4.BorderWidth = 0;
			this.devicePictureBox4.Context = Mibedor.ICE.DeviceContext.Generic;
			this.devicePictureBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.devicePictureBox4.ForeColor = System.Drawing.Color.White;
			this.devicePictureBox4.IsEnabled = true;
			this.devicePictureBox4.Location = new System.Drawing.Point(479, 6);
			this.devicePictureBox4.Name = "devicePictureBox4";
			this.devicePictureBox4.ObjectID = -1;
			this.devicePictureBox4.OffImage = global::Mibedor.ICE.Properties.Resources.BlackLed;
			this.devicePictureBox4.OnImage = global::Mibedor.ICE.Properties.Resources.RedLed;
			this.devicePictureBox4.Size = new System.Drawing.Size(55, 25);
			this.devicePictureBox4.TabIndex = 223;
			this.devicePictureBox4.Text = "Fault";
			this.devicePictureBox4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// devicePictureBox3
			// 
			this.devicePictureBox3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox3.BackgroundImage")));
			this.devicePictureBox3.BorderColorInside = System.Drawing.Color.Empty;
			this.devicePictureBox3.BorderColorOutside = System.Drawing.Color.Empty;
			this.devicePictureBox3.BorderWidth = 0;
			this.devicePictureBox3.Context = Mibedor.ICE.DeviceContext.Generic;
			this.devicePictureBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.devicePictureBox3.ForeColor = System.Drawing.Color.White;
			this.devicePictureBox3.IsEnabled = true;
			this.devicePictureBox3.Location = new System.Drawing.Point(423, 6);
			this.devicePictureBox3.Name = "devicePictureBox3";
			this.devicePictureBox3.ObjectID = -1;
			this.devicePictureBox3.OffImage = global::Mibedor.ICE.Properties.Resources.BlackLed;
			this.devicePictureBox3.OnImage = global::Mibedor.ICE.Properties.Resources.RedLed;
			this.devicePictureBox3.Size = new System.Drawing.Size(55, 25);
			this.devicePictureBox3.TabIndex = 222;
			this.devicePictureBox3.Text = "Alm 2";
			this.devicePictureBox3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// devicePictureBox2
			// 
			this.devicePictureBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox2.BackgroundImage")));
			this.devicePictureBox2.BorderColorInside = System.Drawing.Color.Empty;
			this.devicePictureBox2.BorderColorOutside = System.Drawing.Color.Empty;
			this.devicePictureBox2.BorderWidth = 0;
			this.devicePictureBox2.Context = Mibedor.ICE.DeviceContext.Generic;
			this.devicePictureBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.devicePictureBox2.ForeColor = System.Drawing.Color.White;
			this.devicePictureBox2.IsEnabled = true;
			this.devicePictureBox2.Location = new System.Drawing.Point(367, 6);
			this.devicePictureBox2.Name = "devicePictureBox2";
			this.devicePictureBox2.ObjectID = -1;
			this.devicePictureBox2.OffImage = global::Mibedor.ICE.Properties.Resources.BlackLed;
			this.devicePictureBox2.OnImage = global::Mibedor.ICE.Properties.Resources.RedLed;
			this.devicePictureBox2.Size = new System.Drawing.Size(55, 25);
			this.devicePictureBox2.TabIndex = 221;
			this.devicePictureBox2.Text = "Alm 1";
			this.devicePictureBox2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// devicePictureBox1
			// 
			this.devicePictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBox1.BackgroundImage")));
			this.devicePictureBox1.BorderColorInside = System.Drawing.Color.Empty;
			this.devicePictureBox1.BorderColorOutside = System.Drawing.Color.Empty;
			this.devicePictureBox1.BorderWidth = 0;
			this.devicePictureBox1.Context = Mibedor.ICE.DeviceContext.Generic;
			this.devicePictureBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.devicePictureBox1.ForeColor = System.Drawing.Color.White;
			this.devicePictureBox1.IsEnabled = true;
			this.devicePictureBox1.Location = new System.Drawing.Point(311, 6);
			this.devicePictureBox1.Name = "devicePictureBox1";
			this.devicePictureBox1.ObjectID = -1;
			this.devicePictureBox1.OffImage = global::Mibedor.ICE.Properties.Resources.BlackLed;
			this.devicePictureBox1.OnImage = global::Mibedor.ICE.Properties.Resources.RedLed;
			this.devicePictureBox1.Size = new System.Drawing.Size(55, 25);
			this.devicePictureBox1.TabIndex = 220;
			this.devicePictureBox1.Text = "Bypass";
			this.devicePictureBox1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// deviceBoardTemperature1
			// 
			this.deviceBoardTemperature1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceBoardTemperature1.BackgroundImage")));
			this.deviceBoardTemperature1.BorderColorInside = System.Drawing.Color.Silver;
			this.deviceBoardTemperature1.BorderColorOutside = System.Drawing.Color.Gray;
			this.deviceBoardTemperature1.BorderWidth = 2;
			this.deviceBoardTemperature1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.deviceBoardTemperature1.ForeColor = System.Drawing.Color.Yellow;
			this.deviceBoardTemperature1.InputColor = System.Drawing.Color.Gray;
			this.deviceBoardTemperature1.IsEnabled = true;
			this.deviceBoardTemperature1.Location = new System.Drawing.Point(208, 3);
			this.deviceBoardTemperature1.Name = "deviceBoardTemperature1";
			this.deviceBoardTemperature1.OutputColor = System.Drawing.Color.Cyan;
			this.deviceBoardTemperature1.Size = new System.Drawing.Size(97, 58);
			this.deviceBoardTemperature1.TabIndex = 219;
			this.deviceBoardTemperature1.Text = "Board Temp.";
			this.deviceBoardTemperature1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			// 
			// deviceClock1
			// 
			this.deviceClock1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceClock1.BackgroundImage")));
			this.deviceClock1.BorderColorInside = System.Drawing.Color.Silver;
			this.deviceClock1.BorderColorOutside = System.Drawing.Color.DarkGray;
			this.deviceClock1.BorderWidth = 2;
			this.deviceClock1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.deviceClock1.ForeColor = System.Drawing.Color.Yellow;
			this.deviceClock1.IsEnabled = true;
			this.deviceClock1.Location = new System.Drawing.Point(3, 3);
			this.deviceClock1.Name = "deviceClock1";
			this.deviceClock1.Size = new System.Drawing.Size(202, 28);
			this.deviceClock1.TabIndex = 218;
			this.deviceClock1.Text = "deviceClock1";
			// 
			// deviceAnalogIO7
			// 
			this.deviceAnalogIO7.AxisEnabled = true;
			this.deviceAnalogIO7.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceAnalogIO7.AxisMajorTickLength = 7;
			this.deviceAnalogIO7.AxisMajorTicks = 10;
			this.deviceAnalogIO7.AxisMaximum = 1F;
			this.deviceAnalogIO7.AxisMinimum = 0F;
			this.deviceAnalogIO7.AxisMinorTickLength = 3;
			this.deviceAnalogIO7.AxisMinorTicks = 5;
			this.deviceAnalogIO7.AxisName = "test";
			this.deviceAnalogIO7.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO7.AxisTextEnable = true;
			this.deviceAnalogIO7.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO7.AxisTickOffset = 0;
			this.deviceAnalogIO7.AxisTickTextOffset = 15;
			this.deviceAnalogIO7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO7.BackgroundImage")));
			this.deviceAnalogIO7.BorderColorInside = System.Drawing.Color.Silver;
			this.deviceAnalogIO7.BorderColorOutside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO7.BorderWidth = 2;
			this.deviceAnalogIO7.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO7.CaratEnable = false;
			this.deviceAnalogIO7.CaratValue = 0F;
			this.deviceAnalogIO7.IsEnabled = true;
			this.deviceAnalogIO7.Location = new System.Drawing.Point(845, 228);
			this.deviceAnalogIO7.Name = "deviceAnalogIO7";
			this.deviceAnalogIO7.Size = new System.Drawing.Size(54, 171);
			this.deviceAnalogIO7.TabIndex = 217;
			this.deviceAnalogIO7.Text = "FO #5";
			this.deviceAnalogIO7.Value = 0.5F;
			this.deviceAnalogIO7.ValueColor = System.Drawing.Color.WhiteSmoke;
			// 
			// deviceAnalogIO6
			// 
			this.deviceAnalogIO6.AxisEnabled = true;
			this.deviceAnalogIO6.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceAnalogIO6.AxisMajorTickLength = 7;
			this.deviceAnalogIO6.AxisMajorTicks = 10;
			this.deviceAnalogIO6.AxisMaximum = 1F;
			this.deviceAnalogIO6.AxisMinimum = 0F;
			this.deviceAnalogIO6.AxisMinorTickLength = 3;
			this.deviceAnalogIO6.AxisMinorTicks = 5;
			this.deviceAnalogIO6.AxisName = "test";
			this.deviceAnalogIO6.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO6.AxisTextEnable = true;
			this.deviceAnalogIO6.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO6.AxisTickOffset = 0;
			this.deviceAnalogIO6.AxisTickTextOffset = 15;
			this.deviceAnalogIO6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO6.BackgroundImage")));
			this.deviceAnalogIO6.BorderColorInside = System.Drawing.Color.Silver;
			this.deviceAnalogIO6.BorderColorOutside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO6.BorderWidth = 2;
			this.deviceAnalogIO6.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO6.CaratEnable = false;
			this.deviceAnalogIO6.CaratValue = 0F;
			this.deviceAnalogIO6.IsEnabled = true;
			this.deviceAnalogIO6.Location = new System.Drawing.Point(789, 228);
			this.deviceAnalogIO6.Name = "deviceAnalogIO6";
			this.deviceAnalogIO6.Size = new System.Drawing.Size(54, 171);
			this.deviceAnalogIO6.TabIndex = 216;
			this.deviceAnalogIO6.Text = "FO #4";
			this.deviceAnalogIO6.Value = 0.5F;
			this.deviceAnalogIO6.ValueColor = System.Drawing.Color.WhiteSmoke;
			// 
			// deviceAnalogIO5
			// 
			this.deviceAnalogIO5.AxisEnabled = true;
			this.deviceAnalogIO5.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceAnalogIO5.AxisMajorTickLength = 7;
			this.deviceAnalogIO5.AxisMajorTicks = 10;
			this.deviceAnalogIO5.AxisMaximum = 1F;
			this.deviceAnalogIO5.AxisMinimum = 0F;
			this.deviceAnalogIO5.AxisMinorTickLength = 3;
			this.deviceAnalogIO5.AxisMinorTicks = 5;
			this.deviceAnalogIO5.AxisName = "test";
			this.deviceAnalogIO5.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO5.AxisTextEnable = true;
			this.deviceAnalogIO5.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO5.AxisTickOffset = 0;
			this.deviceAnalogIO5.AxisTickTextOffset = 15;
			this.deviceAnalogIO5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO5.BackgroundImage")));
			this.deviceAnalogIO5.BorderColorInside = System.Drawing.Color.Silver;
			this.deviceAnalogIO5.BorderColorOutside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO5.BorderWidth = 2;
			this.deviceAnalogIO5.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO5.CaratEnable = false;
			this.deviceAnalogIO5.CaratValue = 0F;
			this.deviceAnalogIO5.IsEnabled = true;
			this.deviceAnalogIO5.Location = new System.Drawing.Point(734, 228);
			this.deviceAnalogIO5.Name = "deviceAnalogIO5";
			this.deviceAnalogIO5.Size = new System.Drawing.Size(54, 171);
			this.deviceAnalogIO5.TabIndex = 215;
			this.deviceAnalogIO5.Text = "FO #3";
			this.deviceAnalogIO5.Value = 0.5F;
			this.deviceAnalogIO5.ValueColor = System.Drawing.Color.WhiteSmoke;
			// 
			// deviceAnalogIO4
			// 
			this.deviceAnalogIO4.AxisEnabled = true;
			this.deviceAnalogIO4.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceAnalogIO4.AxisMajorTickLength = 7;
			this.deviceAnalogIO4.AxisMajorTicks = 10;
			this.deviceAnalogIO4.AxisMaximum = 1F;
			this.deviceAnalogIO4.AxisMinimum = 0F;
			this.deviceAnalogIO4.AxisMinorTickLength = 3;
			this.deviceAnalogIO4.AxisMinorTicks = 5;
			this.deviceAnalogIO4.AxisName = "test";
			this.deviceAnalogIO4.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO4.AxisTextEnable = true;
			this.deviceAnalogIO4.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO4.AxisTickOffset = 0;
			this.deviceAnalogIO4.AxisTickTextOffset = 15;
			this.deviceAnalogIO4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO4.BackgroundImage")));
			this.deviceAnalogIO4.BorderColorInside = System.Drawing.Color.Silver;
			this.deviceAnalogIO4.BorderColorOutside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO4.BorderWidth = 2;
			this.deviceAnalogIO4.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO4.CaratEnable = false;
			this.deviceAnalogIO4.CaratValue = 0F;
			this.deviceAnalogIO4.IsEnabled = true;
			this.deviceAnalogIO4.Location = new System.Drawing.Point(678, 228);
			this.deviceAnalogIO4.Name = "deviceAnalogIO4";
			this.deviceAnalogIO4.Size = new System.Drawing.Size(54, 171);
			this.deviceAnalogIO4.TabIndex = 214;
			this.deviceAnalogIO4.Text = "FO #2";
			this.deviceAnalogIO4.Value = 0.5F;
			this.deviceAnalogIO4.ValueColor = System.Drawing.Color.WhiteSmoke;
			// 
			// deviceAnalogIO3
			// 
			this.deviceAnalogIO3.AxisEnabled = true;
			this.deviceAnalogIO3.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceAnalogIO3.AxisMajorTickLength = 7;
			this.deviceAnalogIO3.AxisMajorTicks = 10;
			this.deviceAnalogIO3.AxisMaximum = 1F;
			this.deviceAnalogIO3.AxisMinimum = 0F;
			this.deviceAnalogIO3.AxisMinorTickLength = 3;
			this.deviceAnalogIO3.AxisMinorTicks = 5;
			this.deviceAnalogIO3.AxisName = "test";
			this.deviceAnalogIO3.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO3.AxisTextEnable = true;
			this.deviceAnalogIO3.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO3.AxisTickOffset = 0;
			this.deviceAnalogIO3.AxisTickTextOffset = 15;
			this.deviceAnalogIO3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO3.BackgroundImage")));
			this.deviceAnalogIO3.BorderColorInside = System.Drawing.Color.Silver;
			this.deviceAnalogIO3.BorderColorOutside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO3.BorderWidth = 2;
			this.deviceAnalogIO3.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO3.CaratEnable = false;
			this.deviceAnalogIO3.CaratValue = 0F;
			this.deviceAnalogIO3.IsEnabled = true;
			this.deviceAnalogIO3.Location = new System.Drawing.Point(622, 228);
			this.deviceAnalogIO3.Name = "deviceAnalogIO3";
			this.deviceAnalogIO3.Size = new System.Drawing.Size(53, 171);
			this.deviceAnalogIO3.TabIndex = 213;
			this.deviceAnalogIO3.Text = "FO #1";
			this.deviceAnalogIO3.Value = 0.5F;
			this.deviceAnalogIO3.ValueColor = System.Drawing.Color.WhiteSmoke;
			// 
			// deviceGaugeRound7
			// 
			this.deviceGaugeRound7.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.deviceGaugeRound7.ArcDirection = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
			this.deviceGaugeRound7.ArcEnd = 15F;
			this.deviceGaugeRound7.ArcStart = 15F;
			this.deviceGaugeRound7.AxisEnabled = true;
			this.deviceGaugeRound7.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceGaugeRound7.AxisMajorTickLength = 10;
			this.deviceGaugeRound7.AxisMajorTicks = 5;
			this.deviceGaugeRound7.AxisMaximum = 100F;
			this.deviceGaugeRound7.AxisMinimum = 0F;
			this.deviceGaugeRound7.AxisMinorTickLength = 5;
			this.deviceGaugeRound7.AxisMinorTicks = 10;
			this.deviceGaugeRound7.AxisName = "";
			this.deviceGaugeRound7.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceGaugeRound7.AxisTextEnable = true;
			this.deviceGaugeRound7.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceGaugeRound7.AxisTickOffset = 0;
			this.deviceGaugeRound7.AxisTickTextOffset = 18;
			this.deviceGaugeRound7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound7.BackgroundImage")));
			this.deviceGaugeRound7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.deviceGaugeRound7.BorderColorInside = System.Drawing.Color.DimGray;
			this.deviceGaugeRound7.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceGaugeRound7.BorderWidth = 2;
			this.deviceGaugeRound7.CenterOffset = -20;
			this.deviceGaugeRound7.ColorCenter = System.Drawing.Color.CadetBlue;
			this.deviceGaugeRound7.ColorSurround = System.Drawing.Color.Navy;
			this.deviceGaugeRound7.Cursor = System.Windows.Forms.Cursors.Default;
			this.deviceGaugeRound7.DrawingStyle = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.Style.Circle;
			this.deviceGaugeRound7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceGaugeRound7.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound7.IsEnabled = true;
			this.deviceGaugeRound7.Location = new System.Drawing.Point(825, 67);
			this.deviceGaugeRound7.Name = "deviceGaugeRound7";
			this.deviceGaugeRound7.NeedleColor = System.Drawing.Color.Red;
			this.deviceGaugeRound7.NeedleLength = 40;
			this.deviceGaugeRound7.NeedleStroke = true;
			this.deviceGaugeRound7.ShowDigits = true;
			this.deviceGaugeRound7.Size = new System.Drawing.Size(90, 90);
			this.deviceGaugeRound7.TabIndex = 212;
			this.deviceGaugeRound7.TextColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound7.Value = 35F;
			// 
			// deviceGaugeRound6
			// 
			this.deviceGaugeRound6.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.deviceGaugeRound6.ArcDirection = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
			this.deviceGaugeRound6.ArcEnd = 15F;
			this.deviceGaugeRound6.ArcStart = 15F;
			this.deviceGaugeRound6.AxisEnabled = true;
			this.deviceGaugeRound6.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceGaugeRound6.AxisMajorTickLength = 10;
			this.deviceGaugeRound6.AxisMajorTicks = 5;
			this.deviceGaugeRound6.AxisMaximum = 100F;
			this.deviceGaugeRound6.AxisMinimum = 0F;
			this.deviceGaugeRound6.AxisMinorTickLength = 5;
			this.deviceGaugeRound6.AxisMinorTicks = 10;
			this.deviceGaugeRound6.AxisName = "";
			this.deviceGaugeRound6.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceGaugeRound6.AxisTextEnable = true;
			this.deviceGaugeRound6.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceGaugeRound6.AxisTickOffset = 0;
			this.deviceGaugeRound6.AxisTickTextOffset = 18;
			this.deviceGaugeRound6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound6.BackgroundImage")));
			this.deviceGaugeRound6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.deviceGaugeRound6.BorderColorInside = System.Drawing.Color.DimGray;
			this.deviceGaugeRound6.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceGaugeRound6.BorderWidth = 2;
			this.deviceGaugeRound6.CenterOffset = -20;
			this.deviceGaugeRound6.ColorCenter = System.Drawing.Color.CadetBlue;
			this.deviceGaugeRound6.ColorSurround = System.Drawing.Color.Navy;
			this.deviceGaugeRound6.Cursor = System.Windows.Forms.Cursors.Default;
			this.deviceGaugeRound6.DrawingStyle = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.Style.Circle;
			this.deviceGaugeRound6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceGaugeRound6.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound6.IsEnabled = true;
			this.deviceGaugeRound6.Location = new System.Drawing.Point(731, 67);
			this.deviceGaugeRound6.Name = "deviceGaugeRound6";
			this.deviceGaugeRound6.NeedleColor = System.Drawing.Color.Red;
			this.deviceGaugeRound6.NeedleLength = 40;
			this.deviceGaugeRound6.NeedleStroke = true;
			this.deviceGaugeRound6.ShowDigits = true;
			this.deviceGaugeRound6.Size = new System.Drawing.Size(90, 90);
			this.deviceGaugeRound6.TabIndex = 211;
			this.deviceGaugeRound6.TextColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound6.Value = 35F;
			// 
			// deviceGaugeRound5
			// 
			this.deviceGaugeRound5.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.deviceGaugeRound5.ArcDirection = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
			this.deviceGaugeRound5.ArcEnd = 15F;
			this.deviceGaugeRound5.ArcStart = 15F;
			this.deviceGaugeRound5.AxisEnabled = true;
			this.deviceGaugeRound5.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceGaugeRound5.AxisMajorTickLength = 10;
			this.deviceGaugeRound5.AxisMajorTicks = 5;
			this.deviceGaugeRound5.AxisMaximum = 100F;
			this.deviceGaugeRound5.AxisMinimum = 0F;
			this.deviceGaugeRound5.AxisMinorTickLength = 5;
			this.deviceGaugeRound5.AxisMinorTicks = 10;
			this.deviceGaugeRound5.AxisName = "";
			this.deviceGaugeRound5.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceGaugeRound5.AxisTextEnable = true;
			this.deviceGaugeRound5.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceGaugeRound5.AxisTickOffset = 0;
			this.deviceGaugeRound5.AxisTickTextOffset = 18;
			this.deviceGaugeRound5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound5.BackgroundImage")));
			this.deviceGaugeRound5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.deviceGaugeRound5.BorderColorInside = System.Drawing.Color.DimGray;
			this.deviceGaugeRound5.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceGaugeRound5.BorderWidth = 2;
			this.deviceGaugeRound5.CenterOffset = -20;
			this.deviceGaugeRound5.ColorCenter = System.Drawing.Color.CadetBlue;
			this.deviceGaugeRound5.ColorSurround = System.Drawing.Color.Navy;
			this.deviceGaugeRound5.Cursor = System.Windows.Forms.Cursors.Default;
			this.deviceGaugeRound5.DrawingStyle = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.Style.Circle;
			this.deviceGaugeRound5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceGaugeRound5.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound5.IsEnabled = true;
			this.deviceGaugeRound5.Location = new System.Drawing.Point(637, 68);
			this.deviceGaugeRound5.Name = "deviceGaugeRound5";
			this.deviceGaugeRound5.NeedleColor = System.Drawing.Color.Red;
			this.deviceGaugeRound5.NeedleLength = 40;
			this.deviceGaugeRound5.NeedleStroke = true;
			this.deviceGaugeRound5.ShowDigits = true;
			this.deviceGaugeRound5.Size = new System.Drawing.Size(90, 90);
			this.deviceGaugeRound5.TabIndex = 210;
			this.deviceGaugeRound5.TextColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound5.Value = 35F;
			// 
			// deviceGaugeRound4
			// 
			this.deviceGaugeRound4.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.deviceGaugeRound4.ArcDirection = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
			this.deviceGaugeRound4.ArcEnd = 15F;
			this.deviceGaugeRound4.ArcStart = 15F;
			this.deviceGaugeRound4.AxisEnabled = true;
			this.deviceGaugeRound4.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceGaugeRound4.AxisMajorTickLength = 10;
			this.deviceGaugeRound4.AxisMajorTicks = 5;
			this.deviceGaugeRound4.AxisMaximum = 100F;
			this.deviceGaugeRound4.AxisMinimum = 0F;
			this.deviceGaugeRound4.AxisMinorTickLength = 5;
			this.deviceGaugeRound4.AxisMinorTicks = 10;
			this.deviceGaugeRound4.AxisName = "";
			this.deviceGaugeRound4.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceGaugeRound4.AxisTextEnable = true;
			this.deviceGaugeRound4.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceGaugeRound4.AxisTickOffset = 0;
			this.deviceGaugeRound4.AxisTickTextOffset = 18;
			this.deviceGaugeRound4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound4.BackgroundImage")));
			this.deviceGaugeRound4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.deviceGaugeRound4.BorderColorInside = System.Drawing.Color.DimGray;
			this.deviceGaugeRound4.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceGaugeRound4.BorderWidth = 2;
			this.deviceGaugeRound4.CenterOffset = -20;
			this.deviceGaugeRound4.ColorCenter = System.Drawing.Color.CadetBlue;
			this.deviceGaugeRound4.ColorSurround = System.Drawing.Color.Navy;
			this.deviceGaugeRound4.Cursor = System.Windows.Forms.Cursors.Default;
			this.deviceGaugeRound4.DrawingStyle = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.Style.Circle;
			this.deviceGaugeRound4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceGaugeRound4.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound4.IsEnabled = true;
			this.deviceGaugeRound4.Location = new System.Drawing.Point(543, 68);
			this.deviceGaugeRound4.Name = "deviceGaugeRound4";
			this.deviceGaugeRound4.NeedleColor = System.Drawing.Color.Red;
			this.deviceGaugeRound4.NeedleLength = 40;
			this.deviceGaugeRound4.NeedleStroke = true;
			this.deviceGaugeRound4.ShowDigits = true;
			this.deviceGaugeRound4.Size = new System.Drawing.Size(90, 90);
			this.deviceGaugeRound4.TabIndex = 209;
			this.deviceGaugeRound4.TextColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound4.Value = 45F;
			// 
			// deviceGaugeRound3
			// 
			this.deviceGaugeRound3.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.deviceGaugeRound3.ArcDirection = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
			this.deviceGaugeRound3.ArcEnd = 7F;
			this.deviceGaugeRound3.ArcStart = 7F;
			this.deviceGaugeRound3.AxisEnabled = true;
			this.deviceGaugeRound3.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceGaugeRound3.AxisMajorTickLength = 8;
			this.deviceGaugeRound3.AxisMajorTicks = 5;
			this.deviceGaugeRound3.AxisMaximum = 120F;
			this.deviceGaugeRound3.AxisMinimum = 20F;
			this.deviceGaugeRound3.AxisMinorTickLength = 4;
			this.deviceGaugeRound3.AxisMinorTicks = 10;
			this.deviceGaugeRound3.AxisName = "";
			this.deviceGaugeRound3.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceGaugeRound3.AxisTextEnable = true;
			this.deviceGaugeRound3.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceGaugeRound3.AxisTickOffset = 0;
			this.deviceGaugeRound3.AxisTickTextOffset = 14;
			this.deviceGaugeRound3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound3.BackgroundImage")));
			this.deviceGaugeRound3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.deviceGaugeRound3.BorderColorInside = System.Drawing.Color.DimGray;
			this.deviceGaugeRound3.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceGaugeRound3.BorderWidth = 2;
			this.deviceGaugeRound3.CenterOffset = 0;
			this.deviceGaugeRound3.ColorCenter = System.Drawing.Color.CadetBlue;
			this.deviceGaugeRound3.ColorSurround = System.Drawing.Color.Navy;
			this.deviceGaugeRound3.Cursor = System.Windows.Forms.Cursors.Default;
			this.deviceGaugeRound3.DrawingStyle = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.Style.UpperHalf;
			this.deviceGaugeRound3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.deviceGaugeRound3.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound3.IsEnabled = true;
			this.deviceGaugeRound3.Location = new System.Drawing.Point(401, 77);
			this.deviceGaugeRound3.Name = "deviceGaugeRound3";
			this.deviceGaugeRound3.NeedleColor = System.Drawing.Color.Red;
			this.deviceGaugeRound3.NeedleLength = 65;
			this.deviceGaugeRound3.NeedleStroke = true;
			this.deviceGaugeRound3.ShowDigits = true;
			this.deviceGaugeRound3.Size = new System.Drawing.Size(139, 79);
			this.deviceGaugeRound3.TabIndex = 208;
			this.deviceGaugeRound3.Text = "Detector";
			this.deviceGaugeRound3.TextColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound3.Value = 55F;
			// 
			// deviceGaugeRound2
			// 
			this.deviceGaugeRound2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.deviceGaugeRound2.ArcDirection = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
			this.deviceGaugeRound2.ArcEnd = 7F;
			this.deviceGaugeRound2.ArcStart = 7F;
			this.deviceGaugeRound2.AxisEnabled = true;
			this.deviceGaugeRound2.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceGaugeRound2.AxisMajorTickLength = 10;
			this.deviceGaugeRound2.AxisMajorTicks = 5;
			this.deviceGaugeRound2.AxisMaximum = 1200F;
			this.deviceGaugeRound2.AxisMinimum = 700F;
			this.deviceGaugeRound2.AxisMinorTickLength = 5;
			this.deviceGaugeRound2.AxisMinorTicks = 10;
			this.deviceGaugeRound2.AxisName = "mV";
			this.deviceGaugeRound2.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceGaugeRound2.AxisTextEnable = true;
			this.deviceGaugeRound2.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceGaugeRound2.AxisTickOffset = 0;
			this.deviceGaugeRound2.AxisTickTextOffset = 18;
			this.deviceGaugeRound2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound2.BackgroundImage")));
			this.deviceGaugeRound2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.deviceGaugeRound2.BorderColorInside = System.Drawing.Color.DimGray;
			this.deviceGaugeRound2.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceGaugeRound2.BorderWidth = 2;
			this.deviceGaugeRound2.CenterOffset = -15;
			this.deviceGaugeRound2.ColorCenter = System.Drawing.Color.CadetBlue;
			this.deviceGaugeRound2.ColorSurround = System.Drawing.Color.Navy;
			this.deviceGaugeRound2.Cursor = System.Windows.Forms.Cursors.Default;
			this.deviceGaugeRound2.DrawingStyle = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.Style.UpperHalf;
			this.deviceGaugeRound2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.deviceGaugeRound2.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound2.IsEnabled = true;
			this.deviceGaugeRound2.Location = new System.Drawing.Point(203, 67);
			this.deviceGaugeRound2.Name = "deviceGaugeRound2";
			this.deviceGaugeRound2.NeedleColor = System.Drawing.Color.Red;
			this.deviceGaugeRound2.NeedleLength = 90;
			this.deviceGaugeRound2.NeedleStroke = true;
			this.deviceGaugeRound2.ShowDigits = true;
			this.deviceGaugeRound2.Size = new System.Drawing.Size(192, 89);
			this.deviceGaugeRound2.TabIndex = 207;
			this.deviceGaugeRound2.Text = "Detector";
			this.deviceGaugeRound2.TextColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound2.Value = 900F;
			// 
			// deviceGaugeRound1
			// 
			this.deviceGaugeRound1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.deviceGaugeRound1.ArcDirection = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.TickDirection.ClockWise;
			this.deviceGaugeRound1.ArcEnd = 7F;
			this.deviceGaugeRound1.ArcStart = 7F;
			this.deviceGaugeRound1.AxisEnabled = true;
			this.deviceGaugeRound1.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.deviceGaugeRound1.AxisMajorTickLength = 10;
			this.deviceGaugeRound1.AxisMajorTicks = 5;
			this.deviceGaugeRound1.AxisMaximum = 1200F;
			this.deviceGaugeRound1.AxisMinimum = 700F;
			this.deviceGaugeRound1.AxisMinorTickLength = 5;
			this.deviceGaugeRound1.AxisMinorTicks = 10;
			this.deviceGaugeRound1.AxisName = "Det 1";
			this.deviceGaugeRound1.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceGaugeRound1.AxisTextEnable = true;
			this.deviceGaugeRound1.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceGaugeRound1.AxisTickOffset = 0;
			this.deviceGaugeRound1.AxisTickTextOffset = 18;
			this.deviceGaugeRound1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceGaugeRound1.BackgroundImage")));
			this.deviceGaugeRound1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.deviceGaugeRound1.BorderColorInside = System.Drawing.Color.DimGray;
			this.deviceGaugeRound1.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceGaugeRound1.BorderWidth = 2;
			this.deviceGaugeRound1.CenterOffset = -15;
			this.deviceGaugeRound1.ColorCenter = System.Drawing.Color.CadetBlue;
			this.deviceGaugeRound1.ColorSurround = System.Drawing.Color.Navy;
			this.deviceGaugeRound1.Cursor = System.Windows.Forms.Cursors.Default;
			this.deviceGaugeRound1.DrawingStyle = Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound.Style.UpperHalf;
			this.deviceGaugeRound1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.deviceGaugeRound1.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound1.IsEnabled = true;
			this.deviceGaugeRound1.Location = new System.Drawing.Point(5, 67);
			this.deviceGaugeRound1.Name = "deviceGaugeRound1";
			this.deviceGaugeRound1.NeedleColor = System.Drawing.Color.Red;
			this.deviceGaugeRound1.NeedleLength = 90;
			this.deviceGaugeRound1.NeedleStroke = true;
			this.deviceGaugeRound1.ShowDigits = true;
			this.deviceGaugeRound1.Size = new System.Drawing.Size(192, 89);
			this.deviceGaugeRound1.TabIndex = 206;
			this.deviceGaugeRound1.Text = "Detector";
			this.deviceGaugeRound1.TextColor = System.Drawing.Color.LawnGreen;
			this.deviceGaugeRound1.Value = 700F;
			// 
			// deviceAnalogIO2
			// 
			this.deviceAnalogIO2.AxisEnabled = true;
			this.deviceAnalogIO2.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.deviceAnalogIO2.AxisMajorTickLength = 10;
			this.deviceAnalogIO2.AxisMajorTicks = 10;
			this.deviceAnalogIO2.AxisMaximum = 1F;
			this.deviceAnalogIO2.AxisMinimum = 0F;
			this.deviceAnalogIO2.AxisMinorTickLength = 5;
			this.deviceAnalogIO2.AxisMinorTicks = 10;
			this.deviceAnalogIO2.AxisName = "";
			this.deviceAnalogIO2.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO2.AxisTextEnable = true;
			this.deviceAnalogIO2.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO2.AxisTickOffset = 10;
			this.deviceAnalogIO2.AxisTickTextOffset = 25;
			this.deviceAnalogIO2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO2.BackgroundImage")));
			this.deviceAnalogIO2.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO2.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceAnalogIO2.BorderWidth = 2;
			this.deviceAnalogIO2.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO2.CaratEnable = false;
			this.deviceAnalogIO2.CaratValue = 0F;
			this.deviceAnalogIO2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.deviceAnalogIO2.ForeColor = System.Drawing.Color.White;
			this.deviceAnalogIO2.IsEnabled = true;
			this.deviceAnalogIO2.Location = new System.Drawing.Point(5, 314);
			this.deviceAnalogIO2.Name = "deviceAnalogIO2";
			this.deviceAnalogIO2.Size = new System.Drawing.Size(616, 85);
			this.deviceAnalogIO2.TabIndex = 205;
			this.deviceAnalogIO2.Text = "AO #2";
			this.deviceAnalogIO2.Value = 0.55F;
			this.deviceAnalogIO2.ValueColor = System.Drawing.Color.WhiteSmoke;
			// 
			// deviceAnalogIO1
			// 
			this.deviceAnalogIO1.AxisEnabled = true;
			this.deviceAnalogIO1.AxisFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.deviceAnalogIO1.AxisMajorTickLength = 10;
			this.deviceAnalogIO1.AxisMajorTicks = 10;
			this.deviceAnalogIO1.AxisMaximum = 1F;
			this.deviceAnalogIO1.AxisMinimum = 0F;
			this.deviceAnalogIO1.AxisMinorTickLength = 5;
			this.deviceAnalogIO1.AxisMinorTicks = 10;
			this.deviceAnalogIO1.AxisName = "";
			this.deviceAnalogIO1.AxisOrigin = Mibedor.ICE.Desktop.Geometrics.DeviceControlAxis.PlotOrigin.BottomLeft;
			this.deviceAnalogIO1.AxisTextEnable = true;
			this.deviceAnalogIO1.AxisTickColor = System.Drawing.Color.Yellow;
			this.deviceAnalogIO1.AxisTickOffset = 10;
			this.deviceAnalogIO1.AxisTickTextOffset = 25;
			this.deviceAnalogIO1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAnalogIO1.BackgroundImage")));
			this.deviceAnalogIO1.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceAnalogIO1.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceAnalogIO1.BorderWidth = 2;
			this.deviceAnalogIO1.CaratColor = System.Drawing.Color.Empty;
			this.deviceAnalogIO1.CaratEnable = false;
			this.deviceAnalogIO1.CaratValue = 0F;
			this.deviceAnalogIO1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.deviceAnalogIO1.ForeColor = System.Drawing.Color.White;
			this.deviceAnalogIO1.IsEnabled = true;
			this.deviceAnalogIO1.Location = new System.Drawing.Point(5, 228);
			this.deviceAnalogIO1.Name = "deviceAnalogIO1";
			this.deviceAnalogIO1.Size = new System.Drawing.Size(616, 85);
			this.deviceAnalogIO1.TabIndex = 204;
			this.deviceAnalogIO1.Text = "AO #1";
			this.deviceAnalogIO1.Value = 0.55F;
			this.deviceAnalogIO1.ValueColor = System.Drawing.Color.WhiteSmoke;
			// 
			// deviceDiscreteInput16
			// 
			this.deviceDiscreteInput16.AIOValue = 0F;
			this.deviceDiscreteInput16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput16.BackgroundImage")));
			this.deviceDiscreteInput16.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput16.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput16.BorderWidth = 2;
			this.deviceDiscreteInput16.DIOValue = true;
			this.deviceDiscreteInput16.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput16.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput16.IsEnabled = true;
			this.deviceDiscreteInput16.Location = new System.Drawing.Point(658, 195);
			this.deviceDiscreteInput16.Name = "deviceDiscreteInput16";
			this.deviceDiscreteInput16.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput16.TabIndex = 203;
			this.deviceDiscreteInput16.Text = "Discrete #16";
			this.deviceDiscreteInput16.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput15
			// 
			this.deviceDiscreteInput15.AIOValue = 0F;
			this.deviceDiscreteInput15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput15.BackgroundImage")));
			this.deviceDiscreteInput15.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput15.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput15.BorderWidth = 2;
			this.deviceDiscreteInput15.DIOValue = true;
			this.deviceDiscreteInput15.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput15.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput15.IsEnabled = true;
			this.deviceDiscreteInput15.Location = new System.Drawing.Point(564, 195);
			this.deviceDiscreteInput15.Name = "deviceDiscreteInput15";
			this.deviceDiscreteInput15.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput15.TabIndex = 202;
			this.deviceDiscreteInput15.Text = "Discrete #15";
			this.deviceDiscreteInput15.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput14
			// 
			this.deviceDiscreteInput14.AIOValue = 0F;
			this.deviceDiscreteInput14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput14.BackgroundImage")));
			this.deviceDiscreteInput14.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput14.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput14.BorderWidth = 2;
			this.deviceDiscreteInput14.DIOValue = true;
			this.deviceDiscreteInput14.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput14.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput14.IsEnabled = true;
			this.deviceDiscreteInput14.Location = new System.Drawing.Point(471, 195);
			this.deviceDiscreteInput14.Name = "deviceDiscreteInput14";
			this.deviceDiscreteInput14.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput14.TabIndex = 201;
			this.deviceDiscreteInput14.Text = "Discrete #14";
			this.deviceDiscreteInput14.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput13
			// 
			this.deviceDiscreteInput13.AIOValue = 0F;
			this.deviceDiscreteInput13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput13.BackgroundImage")));
			this.deviceDiscreteInput13.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput13.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput13.BorderWidth = 2;
			this.deviceDiscreteInput13.DIOValue = true;
			this.deviceDiscreteInput13.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput13.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput13.IsEnabled = true;
			this.deviceDiscreteInput13.Location = new System.Drawing.Point(378, 195);
			this.deviceDiscreteInput13.Name = "deviceDiscreteInput13";
			this.deviceDiscreteInput13.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput13.TabIndex = 200;
			this.deviceDiscreteInput13.Text = "Discrete #13";
			this.deviceDiscreteInput13.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput12
			// 
			this.deviceDiscreteInput12.AIOValue = 0F;
			this.deviceDiscreteInput12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput12.BackgroundImage")));
			this.deviceDiscreteInput12.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput12.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput12.BorderWidth = 2;
			this.deviceDiscreteInput12.DIOValue = true;
			this.deviceDiscreteInput12.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput12.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput12.IsEnabled = true;
			this.deviceDiscreteInput12.Location = new System.Drawing.Point(285, 195);
			this.deviceDiscreteInput12.Name = "deviceDiscreteInput12";
			this.deviceDiscreteInput12.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput12.TabIndex = 199;
			this.deviceDiscreteInput12.Text = "Discrete #12";
			this.deviceDiscreteInput12.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput11
			// 
			this.deviceDiscreteInput11.AIOValue = 0F;
			this.deviceDiscreteInput11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput11.BackgroundImage")));
			this.deviceDiscreteInput11.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput11.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput11.BorderWidth = 2;
			this.deviceDiscreteInput11.DIOValue = true;
			this.deviceDiscreteInput11.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput11.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput11.IsEnabled = true;
			this.deviceDiscreteInput11.Location = new System.Drawing.Point(192, 195);
			this.deviceDiscreteInput11.Name = "deviceDiscreteInput11";
			this.deviceDiscreteInput11.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput11.TabIndex = 198;
			this.deviceDiscreteInput11.Text = "Discrete #11";
			this.deviceDiscreteInput11.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput10
			// 
			this.deviceDiscreteInput10.AIOValue = 0F;
			this.deviceDiscreteInput10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput10.BackgroundImage")));
			this.deviceDiscreteInput10.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput10.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput10.BorderWidth = 2;
			this.deviceDiscreteInput10.DIOValue = true;
			this.deviceDiscreteInput10.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput10.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput10.IsEnabled = true;
			this.deviceDiscreteInput10.Location = new System.Drawing.Point(98, 195);
			this.deviceDiscreteInput10.Name = "deviceDiscreteInput10";
			this.deviceDiscreteInput10.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput10.TabIndex = 197;
			this.deviceDiscreteInput10.Text = "Discrete #10";
			this.deviceDiscreteInput10.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput9
			// 
			this.deviceDiscreteInput9.AIOValue = 0F;
			this.deviceDiscreteInput9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput9.BackgroundImage")));
			this.deviceDiscreteInput9.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput9.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput9.BorderWidth = 2;
			this.deviceDiscreteInput9.DIOValue = true;
			this.deviceDiscreteInput9.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput9.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput9.IsEnabled = true;
			this.deviceDiscreteInput9.Location = new System.Drawing.Point(5, 195);
			this.deviceDiscreteInput9.Name = "deviceDiscreteInput9";
			this.deviceDiscreteInput9.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput9.TabIndex = 196;
			this.deviceDiscreteInput9.Text = "Discrete #9";
			this.deviceDiscreteInput9.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput8
			// 
			this.deviceDiscreteInput8.AIOValue = 0F;
			this.deviceDiscreteInput8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput8.BackgroundImage")));
			this.deviceDiscreteInput8.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput8.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput8.BorderWidth = 2;
			this.deviceDiscreteInput8.DIOValue = true;
			this.deviceDiscreteInput8.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput8.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput8.IsEnabled = true;
			this.deviceDiscreteInput8.Location = new System.Drawing.Point(658, 162);
			this.deviceDiscreteInput8.Name = "deviceDiscreteInput8";
			this.deviceDiscreteInput8.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput8.TabIndex = 195;
			this.deviceDiscreteInput8.Text = "Discrete #8";
			this.deviceDiscreteInput8.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput7
			// 
			this.deviceDiscreteInput7.AIOValue = 0F;
			this.deviceDiscreteInput7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput7.BackgroundImage")));
			this.deviceDiscreteInput7.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput7.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput7.BorderWidth = 2;
			this.deviceDiscreteInput7.DIOValue = true;
			this.deviceDiscreteInput7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput7.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput7.IsEnabled = true;
			this.deviceDiscreteInput7.Location = new System.Drawing.Point(564, 162);
			this.deviceDiscreteInput7.Name = "deviceDiscreteInput7";
			this.deviceDiscreteInput7.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput7.TabIndex = 194;
			this.deviceDiscreteInput7.Text = "Discrete #7";
			this.deviceDiscreteInput7.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput6
			// 
			this.deviceDiscreteInput6.AIOValue = 0F;
			this.deviceDiscreteInput6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput6.BackgroundImage")));
			this.deviceDiscreteInput6.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput6.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput6.BorderWidth = 2;
			this.deviceDiscreteInput6.DIOValue = true;
			this.deviceDiscreteInput6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput6.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput6.IsEnabled = true;
			this.deviceDiscreteInput6.Location = new System.Drawing.Point(471, 162);
			this.deviceDiscreteInput6.Name = "deviceDiscreteInput6";
			this.deviceDiscreteInput6.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput6.TabIndex = 193;
			this.deviceDiscreteInput6.Text = "Discrete #6";
			this.deviceDiscreteInput6.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput5
			// 
			this.deviceDiscreteInput5.AIOValue = 0F;
			this.deviceDiscreteInput5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput5.BackgroundImage")));
			this.deviceDiscreteInput5.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput5.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput5.BorderWidth = 2;
			this.deviceDiscreteInput5.DIOValue = true;
			this.deviceDiscreteInput5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput5.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput5.IsEnabled = true;
			this.deviceDiscreteInput5.Location = new System.Drawing.Point(378, 162);
			this.deviceDiscreteInput5.Name = "deviceDiscreteInput5";
			this.deviceDiscreteInput5.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput5.TabIndex = 192;
			this.deviceDiscreteInput5.Text = "Discrete #5";
			this.deviceDiscreteInput5.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput4
			// 
			this.deviceDiscreteInput4.AIOValue = 0F;
			this.deviceDiscreteInput4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput4.BackgroundImage")));
			this.deviceDiscreteInput4.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput4.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput4.BorderWidth = 2;
			this.deviceDiscreteInput4.DIOValue = true;
			this.deviceDiscreteInput4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput4.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput4.IsEnabled = true;
			this.deviceDiscreteInput4.Location = new System.Drawing.Point(285, 162);
			this.deviceDiscreteInput4.Name = "deviceDiscreteInput4";
			this.deviceDiscreteInput4.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput4.TabIndex = 191;
			this.deviceDiscreteInput4.Text = "Discrete #4";
			this.deviceDiscreteInput4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput3
			// 
			this.deviceDiscreteInput3.AIOValue = 0F;
			this.deviceDiscreteInput3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput3.BackgroundImage")));
			this.deviceDiscreteInput3.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput3.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput3.BorderWidth = 2;
			this.deviceDiscreteInput3.DIOValue = true;
			this.deviceDiscreteInput3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput3.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput3.IsEnabled = true;
			this.deviceDiscreteInput3.Location = new System.Drawing.Point(192, 162);
			this.deviceDiscreteInput3.Name = "deviceDiscreteInput3";
			this.deviceDiscreteInput3.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput3.TabIndex = 190;
			this.deviceDiscreteInput3.Text = "Discrete #3";
			this.deviceDiscreteInput3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput2
			// 
			this.deviceDiscreteInput2.AIOValue = 0F;
			this.deviceDiscreteInput2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput2.BackgroundImage")));
			this.deviceDiscreteInput2.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput2.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput2.BorderWidth = 2;
			this.deviceDiscreteInput2.DIOValue = true;
			this.deviceDiscreteInput2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput2.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput2.IsEnabled = true;
			this.deviceDiscreteInput2.Location = new System.Drawing.Point(98, 162);
			this.deviceDiscreteInput2.Name = "deviceDiscreteInput2";
			this.deviceDiscreteInput2.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput2.TabIndex = 189;
			this.deviceDiscreteInput2.Text = "Discrete #2";
			this.deviceDiscreteInput2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteInput1
			// 
			this.deviceDiscreteInput1.AIOValue = 0F;
			this.deviceDiscreteInput1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteInput1.BackgroundImage")));
			this.deviceDiscreteInput1.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteInput1.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteInput1.BorderWidth = 2;
			this.deviceDiscreteInput1.DIOValue = true;
			this.deviceDiscreteInput1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteInput1.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteInput1.IsEnabled = true;
			this.deviceDiscreteInput1.Location = new System.Drawing.Point(5, 162);
			this.deviceDiscreteInput1.Name = "deviceDiscreteInput1";
			this.deviceDiscreteInput1.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteInput1.TabIndex = 188;
			this.deviceDiscreteInput1.Text = "Discrete #1";
			this.deviceDiscreteInput1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput27
			// 
			this.deviceDiscreteOutput27.AIOValue = 0F;
			this.deviceDiscreteOutput27.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput27.BackgroundImage")));
			this.deviceDiscreteOutput27.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput27.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput27.BorderWidth = 2;
			this.deviceDiscreteOutput27.DIOValue = true;
			this.deviceDiscreteOutput27.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput27.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput27.IsEnabled = true;
			this.deviceDiscreteOutput27.Location = new System.Drawing.Point(191, 500);
			this.deviceDiscreteOutput27.Name = "deviceDiscreteOutput27";
			this.deviceDiscreteOutput27.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput27.TabIndex = 187;
			this.deviceDiscreteOutput27.Text = "DO #27";
			this.deviceDiscreteOutput27.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput28
			// 
			this.deviceDiscreteOutput28.AIOValue = 0F;
			this.deviceDiscreteOutput28.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput28.BackgroundImage")));
			this.deviceDiscreteOutput28.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput28.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput28.BorderWidth = 2;
			this.deviceDiscreteOutput28.DIOValue = true;
			this.deviceDiscreteOutput28.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput28.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput28.IsEnabled = true;
			this.deviceDiscreteOutput28.Location = new System.Drawing.Point(285, 500);
			this.deviceDiscreteOutput28.Name = "deviceDiscreteOutput28";
			this.deviceDiscreteOutput28.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput28.TabIndex = 186;
			this.deviceDiscreteOutput28.Text = "DO #28";
			this.deviceDiscreteOutput28.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput29
			// 
			this.deviceDiscreteOutput29.AIOValue = 0F;
			this.deviceDiscreteOutput29.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput29.BackgroundImage")));
			this.deviceDiscreteOutput29.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput29.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput29.BorderWidth = 2;
			this.deviceDiscreteOutput29.DIOValue = true;
			this.deviceDiscreteOutput29.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput29.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput29.IsEnabled = true;
			this.deviceDiscreteOutput29.Location = new System.Drawing.Point(379, 500);
			this.deviceDiscreteOutput29.Name = "deviceDiscreteOutput29";
			this.deviceDiscreteOutput29.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput29.TabIndex = 185;
			this.deviceDiscreteOutput29.Text = "DO #29";
			this.deviceDiscreteOutput29.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput14
			// 
			this.deviceDiscreteOutput14.AIOValue = 0F;
			this.deviceDiscreteOutput14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput14.BackgroundImage")));
			this.deviceDiscreteOutput14.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput14.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput14.BorderWidth = 2;
			this.deviceDiscreteOutput14.DIOValue = true;
			this.deviceDiscreteOutput14.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput14.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput14.IsEnabled = true;
			this.deviceDiscreteOutput14.Location = new System.Drawing.Point(472, 434);
			this.deviceDiscreteOutput14.Name = "deviceDiscreteOutput14";
			this.deviceDiscreteOutput14.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput14.TabIndex = 184;
			this.deviceDiscreteOutput14.Text = "DO #14";
			this.deviceDiscreteOutput14.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput15
			// 
			this.deviceDiscreteOutput15.AIOValue = 0F;
			this.deviceDiscreteOutput15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput15.BackgroundImage")));
			this.deviceDiscreteOutput15.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput15.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput15.BorderWidth = 2;
			this.deviceDiscreteOutput15.DIOValue = true;
			this.deviceDiscreteOutput15.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput15.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput15.IsEnabled = true;
			this.deviceDiscreteOutput15.Location = new System.Drawing.Point(566, 434);
			this.deviceDiscreteOutput15.Name = "deviceDiscreteOutput15";
			this.deviceDiscreteOutput15.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput15.TabIndex = 183;
			this.deviceDiscreteOutput15.Text = "DO #15";
			this.deviceDiscreteOutput15.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput16
			// 
			this.deviceDiscreteOutput16.AIOValue = 0F;
			this.deviceDiscreteOutput16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput16.BackgroundImage")));
			this.deviceDiscreteOutput16.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput16.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput16.BorderWidth = 2;
			this.deviceDiscreteOutput16.DIOValue = true;
			this.deviceDiscreteOutput16.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput16.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput16.IsEnabled = true;
			this.deviceDiscreteOutput16.Location = new System.Drawing.Point(660, 434);
			this.deviceDiscreteOutput16.Name = "deviceDiscreteOutput16";
			this.deviceDiscreteOutput16.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput16.TabIndex = 182;
			this.deviceDiscreteOutput16.Text = "DO #16";
			this.deviceDiscreteOutput16.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput17
			// 
			this.deviceDiscreteOutput17.AIOValue = 0F;
			this.deviceDiscreteOutput17.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput17.BackgroundImage")));
			this.deviceDiscreteOutput17.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput17.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput17.BorderWidth = 2;
			this.deviceDiscreteOutput17.DIOValue = true;
			this.deviceDiscreteOutput17.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput17.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput17.IsEnabled = true;
			this.deviceDiscreteOutput17.Location = new System.Drawing.Point(5, 467);
			this.deviceDiscreteOutput17.Name = "deviceDiscreteOutput17";
			this.deviceDiscreteOutput17.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput17.TabIndex = 181;
			this.deviceDiscreteOutput17.Text = "DO #17";
			this.deviceDiscreteOutput17.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput18
			// 
			this.deviceDiscreteOutput18.AIOValue = 0F;
			this.deviceDiscreteOutput18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput18.BackgroundImage")));
			this.deviceDiscreteOutput18.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput18.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput18.BorderWidth = 2;
			this.deviceDiscreteOutput18.DIOValue = true;
			this.deviceDiscreteOutput18.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput18.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput18.IsEnabled = true;
			this.deviceDiscreteOutput18.Location = new System.Drawing.Point(98, 467);
			this.deviceDiscreteOutput18.Name = "deviceDiscreteOutput18";
			this.deviceDiscreteOutput18.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput18.TabIndex = 180;
			this.deviceDiscreteOutput18.Text = "DO #18";
			this.deviceDiscreteOutput18.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput19
			// 
			this.deviceDiscreteOutput19.AIOValue = 0F;
			this.deviceDiscreteOutput19.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput19.BackgroundImage")));
			this.deviceDiscreteOutput19.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput19.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput19.BorderWidth = 2;
			this.deviceDiscreteOutput19.DIOValue = true;
			this.deviceDiscreteOutput19.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput19.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput19.IsEnabled = true;
			this.deviceDiscreteOutput19.Location = new System.Drawing.Point(191, 467);
			this.deviceDiscreteOutput19.Name = "deviceDiscreteOutput19";
			this.deviceDiscreteOutput19.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput19.TabIndex = 179;
			this.deviceDiscreteOutput19.Text = "DO #19";
			this.deviceDiscreteOutput19.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput20
			// 
			this.deviceDiscreteOutput20.AIOValue = 0F;
			this.deviceDiscreteOutput20.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput20.BackgroundImage")));
			this.deviceDiscreteOutput20.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput20.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput20.BorderWidth = 2;
			this.deviceDiscreteOutput20.DIOValue = true;
			this.deviceDiscreteOutput20.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput20.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput20.IsEnabled = true;
			this.deviceDiscreteOutput20.Location = new System.Drawing.Point(285, 467);
			this.deviceDiscreteOutput20.Name = "deviceDiscreteOutput20";
			this.deviceDiscreteOutput20.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput20.TabIndex = 178;
			this.deviceDiscreteOutput20.Text = "DO #20";
			this.deviceDiscreteOutput20.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput21
			// 
			this.deviceDiscreteOutput21.AIOValue = 0F;
			this.deviceDiscreteOutput21.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput21.BackgroundImage")));
			this.deviceDiscreteOutput21.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput21.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput21.BorderWidth = 2;
			this.deviceDiscreteOutput21.DIOValue = true;
			this.deviceDiscreteOutput21.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput21.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput21.IsEnabled = true;
			this.deviceDiscreteOutput21.Location = new System.Drawing.Point(379, 467);
			this.deviceDiscreteOutput21.Name = "deviceDiscreteOutput21";
			this.deviceDiscreteOutput21.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput21.TabIndex = 177;
			this.deviceDiscreteOutput21.Text = "DO #21";
			this.deviceDiscreteOutput21.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput22
			// 
			this.deviceDiscreteOutput22.AIOValue = 0F;
			this.deviceDiscreteOutput22.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput22.BackgroundImage")));
			this.deviceDiscreteOutput22.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput22.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput22.BorderWidth = 2;
			this.deviceDiscreteOutput22.DIOValue = true;
			this.deviceDiscreteOutput22.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput22.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput22.IsEnabled = true;
			this.deviceDiscreteOutput22.Location = new System.Drawing.Point(472, 467);
			this.deviceDiscreteOutput22.Name = "deviceDiscreteOutput22";
			this.deviceDiscreteOutput22.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput22.TabIndex = 176;
			this.deviceDiscreteOutput22.Text = "DO #22";
			this.deviceDiscreteOutput22.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput23
			// 
			this.deviceDiscreteOutput23.AIOValue = 0F;
			this.deviceDiscreteOutput23.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput23.BackgroundImage")));
			this.deviceDiscreteOutput23.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput23.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput23.BorderWidth = 2;
			this.deviceDiscreteOutput23.DIOValue = true;
			this.deviceDiscreteOutput23.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput23.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput23.IsEnabled = true;
			this.deviceDiscreteOutput23.Location = new System.Drawing.Point(566, 467);
			this.deviceDiscreteOutput23.Name = "deviceDiscreteOutput23";
			this.deviceDiscreteOutput23.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput23.TabIndex = 175;
			this.deviceDiscreteOutput23.Text = "DO #23";
			this.deviceDiscreteOutput23.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput24
			// 
			this.deviceDiscreteOutput24.AIOValue = 0F;
			this.deviceDiscreteOutput24.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput24.BackgroundImage")));
			this.deviceDiscreteOutput24.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput24.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput24.BorderWidth = 2;
			this.deviceDiscreteOutput24.DIOValue = true;
			this.deviceDiscreteOutput24.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput24.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput24.IsEnabled = true;
			this.deviceDiscreteOutput24.Location = new System.Drawing.Point(660, 467);
			this.deviceDiscreteOutput24.Name = "deviceDiscreteOutput24";
			this.deviceDiscreteOutput24.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput24.TabIndex = 174;
			this.deviceDiscreteOutput24.Text = "DO #24";
			this.deviceDiscreteOutput24.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput25
			// 
			this.deviceDiscreteOutput25.AIOValue = 0F;
			this.deviceDiscreteOutput25.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput25.BackgroundImage")));
			this.deviceDiscreteOutput25.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput25.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput25.BorderWidth = 2;
			this.deviceDiscreteOutput25.DIOValue = true;
			this.deviceDiscreteOutput25.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput25.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput25.IsEnabled = true;
			this.deviceDiscreteOutput25.Location = new System.Drawing.Point(5, 500);
			this.deviceDiscreteOutput25.Name = "deviceDiscreteOutput25";
			this.deviceDiscreteOutput25.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput25.TabIndex = 173;
			this.deviceDiscreteOutput25.Text = "DO #25";
			this.deviceDiscreteOutput25.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput26
			// 
			this.deviceDiscreteOutput26.AIOValue = 0F;
			this.deviceDiscreteOutput26.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput26.BackgroundImage")));
			this.deviceDiscreteOutput26.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput26.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput26.BorderWidth = 2;
			this.deviceDiscreteOutput26.DIOValue = true;
			this.deviceDiscreteOutput26.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput26.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput26.IsEnabled = true;
			this.deviceDiscreteOutput26.Location = new System.Drawing.Point(98, 500);
			this.deviceDiscreteOutput26.Name = "deviceDiscreteOutput26";
			this.deviceDiscreteOutput26.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput26.TabIndex = 172;
			this.deviceDiscreteOutput26.Text = "DO #26";
			this.deviceDiscreteOutput26.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput13
			// 
			this.deviceDiscreteOutput13.AIOValue = 0F;
			this.deviceDiscreteOutput13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput13.BackgroundImage")));
			this.deviceDiscreteOutput13.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput13.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput13.BorderWidth = 2;
			this.deviceDiscreteOutput13.DIOValue = true;
			this.deviceDiscreteOutput13.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput13.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput13.IsEnabled = true;
			this.deviceDiscreteOutput13.Location = new System.Drawing.Point(379, 434);
			this.deviceDiscreteOutput13.Name = "deviceDiscreteOutput13";
			this.deviceDiscreteOutput13.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput13.TabIndex = 171;
			this.deviceDiscreteOutput13.Text = "DO #13";
			this.deviceDiscreteOutput13.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput12
			// 
			this.deviceDiscreteOutput12.AIOValue = 0F;
			this.deviceDiscreteOutput12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput12.BackgroundImage")));
			this.deviceDiscreteOutput12.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput12.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput12.BorderWidth = 2;
			this.deviceDiscreteOutput12.DIOValue = true;
			this.deviceDiscreteOutput12.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput12.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput12.IsEnabled = true;
			this.deviceDiscreteOutput12.Location = new System.Drawing.Point(285, 434);
			this.deviceDiscreteOutput12.Name = "deviceDiscreteOutput12";
			this.deviceDiscreteOutput12.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput12.TabIndex = 170;
			this.deviceDiscreteOutput12.Text = "DO #12";
			this.deviceDiscreteOutput12.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput11
			// 
			this.deviceDiscreteOutput11.AIOValue = 0F;
			this.deviceDiscreteOutput11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput11.BackgroundImage")));
			this.deviceDiscreteOutput11.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput11.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput11.BorderWidth = 2;
			this.deviceDiscreteOutput11.DIOValue = true;
			this.deviceDiscreteOutput11.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput11.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput11.IsEnabled = true;
			this.deviceDiscreteOutput11.Location = new System.Drawing.Point(191, 434);
			this.deviceDiscreteOutput11.Name = "deviceDiscreteOutput11";
			this.deviceDiscreteOutput11.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput11.TabIndex = 169;
			this.deviceDiscreteOutput11.Text = "DO #11";
			this.deviceDiscreteOutput11.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput10
			// 
			this.deviceDiscreteOutput10.AIOValue = 0F;
			this.deviceDiscreteOutput10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput10.BackgroundImage")));
			this.deviceDiscreteOutput10.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput10.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput10.BorderWidth = 2;
			this.deviceDiscreteOutput10.DIOValue = true;
			this.deviceDiscreteOutput10.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput10.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput10.IsEnabled = true;
			this.deviceDiscreteOutput10.Location = new System.Drawing.Point(98, 434);
			this.deviceDiscreteOutput10.Name = "deviceDiscreteOutput10";
			this.deviceDiscreteOutput10.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput10.TabIndex = 168;
			this.deviceDiscreteOutput10.Text = "DO #10";
			this.deviceDiscreteOutput10.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput9
			// 
			this.deviceDiscreteOutput9.AIOValue = 0F;
			this.deviceDiscreteOutput9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput9.BackgroundImage")));
			this.deviceDiscreteOutput9.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput9.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput9.BorderWidth = 2;
			this.deviceDiscreteOutput9.DIOValue = true;
			this.deviceDiscreteOutput9.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput9.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput9.IsEnabled = true;
			this.deviceDiscreteOutput9.Location = new System.Drawing.Point(5, 434);
			this.deviceDiscreteOutput9.Name = "deviceDiscreteOutput9";
			this.deviceDiscreteOutput9.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput9.TabIndex = 167;
			this.deviceDiscreteOutput9.Text = "DO #9";
			this.deviceDiscreteOutput9.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput8
			// 
			this.deviceDiscreteOutput8.AIOValue = 0F;
			this.deviceDiscreteOutput8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput8.BackgroundImage")));
			this.deviceDiscreteOutput8.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput8.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput8.BorderWidth = 2;
			this.deviceDiscreteOutput8.DIOValue = true;
			this.deviceDiscreteOutput8.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput8.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput8.IsEnabled = true;
			this.deviceDiscreteOutput8.Location = new System.Drawing.Point(660, 401);
			this.deviceDiscreteOutput8.Name = "deviceDiscreteOutput8";
			this.deviceDiscreteOutput8.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput8.TabIndex = 166;
			this.deviceDiscreteOutput8.Text = "DO #8";
			this.deviceDiscreteOutput8.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput7
			// 
			this.deviceDiscreteOutput7.AIOValue = 0F;
			this.deviceDiscreteOutput7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput7.BackgroundImage")));
			this.deviceDiscreteOutput7.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput7.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput7.BorderWidth = 2;
			this.deviceDiscreteOutput7.DIOValue = true;
			this.deviceDiscreteOutput7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput7.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput7.IsEnabled = true;
			this.deviceDiscreteOutput7.Location = new System.Drawing.Point(566, 401);
			this.deviceDiscreteOutput7.Name = "deviceDiscreteOutput7";
			this.deviceDiscreteOutput7.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput7.TabIndex = 165;
			this.deviceDiscreteOutput7.Text = "DO #7";
			this.deviceDiscreteOutput7.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput6
			// 
			this.deviceDiscreteOutput6.AIOValue = 0F;
			this.deviceDiscreteOutput6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput6.BackgroundImage")));
			this.deviceDiscreteOutput6.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput6.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput6.BorderWidth = 2;
			this.deviceDiscreteOutput6.DIOValue = true;
			this.deviceDiscreteOutput6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput6.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput6.IsEnabled = true;
			this.deviceDiscreteOutput6.Location = new System.Drawing.Point(472, 401);
			this.deviceDiscreteOutput6.Name = "deviceDiscreteOutput6";
			this.deviceDiscreteOutput6.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput6.TabIndex = 164;
			this.deviceDiscreteOutput6.Text = "DO #6";
			this.deviceDiscreteOutput6.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput5
			// 
			this.deviceDiscreteOutput5.AIOValue = 0F;
			this.deviceDiscreteOutput5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput5.BackgroundImage")));
			this.deviceDiscreteOutput5.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput5.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput5.BorderWidth = 2;
			this.deviceDiscreteOutput5.DIOValue = true;
			this.deviceDiscreteOutput5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput5.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput5.IsEnabled = true;
			this.deviceDiscreteOutput5.Location = new System.Drawing.Point(379, 401);
			this.deviceDiscreteOutput5.Name = "deviceDiscreteOutput5";
			this.deviceDiscreteOutput5.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput5.TabIndex = 163;
			this.deviceDiscreteOutput5.Text = "DO #5";
			this.deviceDiscreteOutput5.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput4
			// 
			this.deviceDiscreteOutput4.AIOValue = 0F;
			this.deviceDiscreteOutput4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput4.BackgroundImage")));
			this.deviceDiscreteOutput4.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput4.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput4.BorderWidth = 2;
			this.deviceDiscreteOutput4.DIOValue = true;
			this.deviceDiscreteOutput4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput4.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput4.IsEnabled = true;
			this.deviceDiscreteOutput4.Location = new System.Drawing.Point(285, 401);
			this.deviceDiscreteOutput4.Name = "deviceDiscreteOutput4";
			this.deviceDiscreteOutput4.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput4.TabIndex = 162;
			this.deviceDiscreteOutput4.Text = "DO #4";
			this.deviceDiscreteOutput4.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput3
			// 
			this.deviceDiscreteOutput3.AIOValue = 0F;
			this.deviceDiscreteOutput3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput3.BackgroundImage")));
			this.deviceDiscreteOutput3.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput3.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput3.BorderWidth = 2;
			this.deviceDiscreteOutput3.DIOValue = true;
			this.deviceDiscreteOutput3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput3.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput3.IsEnabled = true;
			this.deviceDiscreteOutput3.Location = new System.Drawing.Point(191, 401);
			this.deviceDiscreteOutput3.Name = "deviceDiscreteOutput3";
			this.deviceDiscreteOutput3.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput3.TabIndex = 161;
			this.deviceDiscreteOutput3.Text = "DO #3";
			this.deviceDiscreteOutput3.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput2
			// 
			this.deviceDiscreteOutput2.AIOValue = 0F;
			this.deviceDiscreteOutput2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput2.BackgroundImage")));
			this.deviceDiscreteOutput2.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput2.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput2.BorderWidth = 2;
			this.deviceDiscreteOutput2.DIOValue = true;
			this.deviceDiscreteOutput2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput2.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput2.IsEnabled = true;
			this.deviceDiscreteOutput2.Location = new System.Drawing.Point(98, 401);
			this.deviceDiscreteOutput2.Name = "deviceDiscreteOutput2";
			this.deviceDiscreteOutput2.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput2.TabIndex = 160;
			this.deviceDiscreteOutput2.Text = "DO #2";
			this.deviceDiscreteOutput2.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// deviceDiscreteOutput1
			// 
			this.deviceDiscreteOutput1.AIOValue = 0F;
			this.deviceDiscreteOutput1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceDiscreteOutput1.BackgroundImage")));
			this.deviceDiscreteOutput1.BorderColorInside = System.Drawing.Color.DarkGray;
			this.deviceDiscreteOutput1.BorderColorOutside = System.Drawing.Color.Silver;
			this.deviceDiscreteOutput1.BorderWidth = 2;
			this.deviceDiscreteOutput1.DIOValue = true;
			this.deviceDiscreteOutput1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold);
			this.deviceDiscreteOutput1.ForeColor = System.Drawing.Color.LawnGreen;
			this.deviceDiscreteOutput1.IsEnabled = true;
			this.deviceDiscreteOutput1.Location = new System.Drawing.Point(5, 401);
			this.deviceDiscreteOutput1.Name = "deviceDiscreteOutput1";
			this.deviceDiscreteOutput1.Size = new System.Drawing.Size(90, 31);
			this.deviceDiscreteOutput1.TabIndex = 159;
			this.deviceDiscreteOutput1.Text = "DO #1";
			this.deviceDiscreteOutput1.ValueFont = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
			// 
			// contextMenuStripDOControl
			// 
			this.contextMenuStripDOControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.autoToolStripMenuItem,
            this.offToolStripMenuItem,
            this.onToolStripMenuItem});
			this.contextMenuStripDOControl.Name = "contextMenuStripDOControl";
			this.contextMenuStripDOControl.Size = new System.Drawing.Size(153, 92);
			// 
			// autoToolStripMenuItem
			// 
			this.autoToolStripMenuItem.Name = "autoToolStripMenuItem";
			this.autoToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.autoToolStripMenuItem.Text = "Auto";
			this.autoToolStripMenuItem.Click += new System.EventHandler(this.autoToolStripMenuItem_Click);
			// 
			// offToolStripMenuItem
			// 
			this.offToolStripMenuItem.Name = "offToolStripMenuItem";
			this.offToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.offToolStripMenuItem.Text = "Off";
			this.offToolStripMenuItem.Click += new System.EventHandler(this.offToolStripMenuItem_Click);
			// 
			// onToolStripMenuItem
			// 
			this.onToolStripMenuItem.Name = "onToolStripMenuItem";
			this.onToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.onToolStripMenuItem.Text = "On";
			this.onToolStripMenuItem.Click += new System.EventHandler(this.onToolStripMenuItem_Click);
			// 
			// UserControlIO
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.devicePictureBox8);
			this.Controls.Add(this.devicePictureBox7);
			this.Controls.Add(this.devicePictureBox6);
			this.Controls.Add(this.devicePictureBox5);
			this.Controls.Add(this.devicePictureBox4);
			this.Controls.Add(this.devicePictureBox3);
			this.Controls.Add(this.devicePictureBox2);
			this.Controls.Add(this.devicePictureBox1);
			this.Controls.Add(this.deviceBoardTemperature1);
			this.Controls.Add(this.deviceClock1);
			this.Controls.Add(this.deviceAnalogIO7);
			this.Controls.Add(this.deviceAnalogIO6);
			this.Controls.Add(this.deviceAnalogIO5);
			this.Controls.Add(this.deviceAnalogIO4);
			this.Controls.Add(this.deviceAnalogIO3);
			this.Controls.Add(this.deviceGaugeRound7);
			this.Controls.Add(this.deviceGaugeRound6);
			this.Controls.Add(this.deviceGaugeRound5);
			this.Controls.Add(this.deviceGaugeRound4);
			this.Controls.Add(this.deviceGaugeRound3);
			this.Controls.Add(this.deviceGaugeRound2);
			this.Controls.Add(this.deviceGaugeRound1);
			this.Controls.Add(this.deviceAnalogIO2);
			this.Controls.Add(this.deviceAnalogIO1);
			this.Controls.Add(this.deviceDiscreteInput16);
			this.Controls.Add(this.deviceDiscreteInput15);
			this.Controls.Add(this.deviceDiscreteInput14);
			this.Controls.Add(this.deviceDiscreteInput13);
			this.Controls.Add(this.deviceDiscreteInput12);
			this.Controls.Add(this.deviceDiscreteInput11);
			this.Controls.Add(this.deviceDiscreteInput10);
			this.Controls.Add(this.deviceDiscreteInput9);
			this.Controls.Add(this.deviceDiscreteInput8);
			this.Controls.Add(this.deviceDiscreteInput7);
			this.Controls.Add(this.deviceDiscreteInput6);
			this.Controls.Add(this.deviceDiscreteInput5);
			this.Controls.Add(this.deviceDiscreteInput4);
			this.Controls.Add(this.deviceDiscreteInput3);
			this.Controls.Add(this.deviceDiscreteInput2);
			this.Controls.Add(this.deviceDiscreteInput1);
			this.Controls.Add(this.deviceDiscreteOutput27);
			this.Controls.Add(this.deviceDiscreteOutput28);
			this.Controls.Add(this.deviceDiscreteOutput29);
			this.Controls.Add(this.deviceDiscreteOutput14);
			this.Controls.Add(this.deviceDiscreteOutput15);
			this.Controls.Add(this.deviceDiscreteOutput16);
			this.Controls.Add(this.deviceDiscreteOutput17);
			this.Controls.Add(this.deviceDiscreteOutput18);
			this.Controls.Add(this.deviceDiscreteOutput19);
			this.Controls.Add(this.deviceDiscreteOutput20);
			this.Controls.Add(this.deviceDiscreteOutput21);
			this.Controls.Add(this.deviceDiscreteOutput22);
			this.Controls.Add(this.deviceDiscreteOutput23);
			this.Controls.Add(this.deviceDiscreteOutput24);
			this.Controls.Add(this.deviceDiscreteOutput25);
			this.Controls.Add(this.deviceDiscreteOutput26);
			this.Controls.Add(this.deviceDiscreteOutput13);
			this.Controls.Add(this.deviceDiscreteOutput12);
			this.Controls.Add(this.deviceDiscreteOutput11);
			this.Controls.Add(this.deviceDiscreteOutput10);
			this.Controls.Add(this.deviceDiscreteOutput9);
			this.Controls.Add(this.deviceDiscreteOutput8);
			this.Controls.Add(this.deviceDiscreteOutput7);
			this.Controls.Add(this.deviceDiscreteOutput6);
			this.Controls.Add(this.deviceDiscreteOutput5);
			this.Controls.Add(this.deviceDiscreteOutput4);
			this.Controls.Add(this.deviceDiscreteOutput3);
			this.Controls.Add(this.deviceDiscreteOutput2);
			this.Controls.Add(this.deviceDiscreteOutput1);
			this.Name = "UserControlIO";
			this.Size = new System.Drawing.Size(925, 548);
			this.contextMenuStripDOControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Mibedor.ICE.Desktop.Geometrics.DevicePictureBox devicePictureBox8;
		private Mibedor.ICE.Desktop.Geometrics.DevicePictureBox devicePictureBox7;
		private Mibedor.ICE.Desktop.Geometrics.DevicePictureBox devicePictureBox6;
		private Mibedor.ICE.Desktop.Geometrics.DevicePictureBox devicePictureBox5;
		private Mibedor.ICE.Desktop.Geometrics.DevicePictureBox devicePictureBox4;
		private Mibedor.ICE.Desktop.Geometrics.DevicePictureBox devicePictureBox3;
		private Mibedor.ICE.Desktop.Geometrics.DevicePictureBox devicePictureBox2;
		private Mibedor.ICE.Desktop.Geometrics.DevicePictureBox devicePictureBox1;
		private Mibedor.ICE.Desktop.Geometrics.DeviceBoardTemperature deviceBoardTemperature1;
		private Mibedor.ICE.Desktop.Geometrics.DeviceClock deviceClock1;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO7;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO6;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO5;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO4;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO3;
		private Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound deviceGaugeRound7;
		private Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound deviceGaugeRound6;
		private Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound deviceGaugeRound5;
		private Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound deviceGaugeRound4;
		private Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound deviceGaugeRound3;
		private Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound deviceGaugeRound2;
		private Mibedor.ICE.Desktop.Geometrics.DeviceGaugeRound deviceGaugeRound1;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO2;
		private Mibedor.ICE.Desktop.Geometrics.DeviceAnalogIO deviceAnalogIO1;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput16;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput15;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput14;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput13;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput12;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput11;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput10;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput9;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput8;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput7;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput6;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput5;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput4;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput3;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput2;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteInput1;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput27;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput28;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput29;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput14;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput15;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput16;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput17;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput18;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput19;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput20;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput21;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput22;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput23;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput24;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput25;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput26;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput13;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput12;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput11;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput10;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput9;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput8;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput7;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput6;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput5;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput4;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput3;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput2;
		private Mibedor.ICE.Desktop.Geometrics.DeviceDiscreteDisplay deviceDiscreteOutput1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripDOControl;
		private System.Windows.Forms.ToolStripMenuItem autoToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem offToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem onToolStripMenuItem;
	}
}

#pragma warning restore 1591
