namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    partial class UserControlEnuciator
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlEnuciator));
            this.deviceLabelHtTmout = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelBPTmout = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.devicePictureBoxHtEnabled = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBoxBPEnabled = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.deviceLabelBPText = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelHTText = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEstDays = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelTapeRemaining = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelTapeUsed = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabel10 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabel8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabel6 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelLongZero2Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelLongZero2Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelLongZero1Vl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelLongZero1Text = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceTimer32 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer31 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer30 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer29 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer28 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer27 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer26 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer25 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer24 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer23 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer22 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer21 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer20 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer19 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer18 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer17 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer16 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer15 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer14 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer13 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer12 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer11 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer10 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer9 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer7 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer6 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer5 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceTimer1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer(this.components);
            this.deviceAlarmLamp32 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp31 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp30 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp29 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp28 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp27 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp26 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp25 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp24 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp23 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp22 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp21 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp20 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp19 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp18 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp17 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp16 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp15 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp14 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp13 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp12 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp11 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp10 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp9 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp7 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp6 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp5 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp4 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceAlarmLamp1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp(this.components);
            this.deviceLabelRRA2Vl2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelRRA1Vl2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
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
            this.deviceGaugeRound1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound(this.components);
            this.SuspendLayout();
            // 
            // deviceLabelHtTmout
            // 
            this.deviceLabelHtTmout.BackColor = System.Drawing.Color.Black;
            this.deviceLabelHtTmout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelHtTmout.BackgroundImage")));
            this.deviceLabelHtTmout.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelHtTmout.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelHtTmout.BorderWidth = 0;
            this.deviceLabelHtTmout.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelHtTmout.ForeColor = System.Drawing.Color.Yellow;
            this.deviceLabelHtTmout.IsEnabled = true;
            this.deviceLabelHtTmout.Location = new System.Drawing.Point(212, 40);
            this.deviceLabelHtTmout.Name = "deviceLabelHtTmout";
            this.deviceLabelHtTmout.ObjectID = -1;
            this.deviceLabelHtTmout.Size = new System.Drawing.Size(55, 23);
            this.deviceLabelHtTmout.TabIndex = 254;
            this.deviceLabelHtTmout.Text = "0:00:00";
            this.deviceLabelHtTmout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelBPTmout
            // 
            this.deviceLabelBPTmout.BackColor = System.Drawing.Color.Black;
            this.deviceLabelBPTmout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelBPTmout.BackgroundImage")));
            this.deviceLabelBPTmout.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelBPTmout.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelBPTmout.BorderWidth = 0;
            this.deviceLabelBPTmout.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelBPTmout.ForeColor = System.Drawing.Color.Yellow;
            this.deviceLabelBPTmout.IsEnabled = true;
            this.deviceLabelBPTmout.Location = new System.Drawing.Point(212, 4);
            this.deviceLabelBPTmout.Name = "deviceLabelBPTmout";
            this.deviceLabelBPTmout.ObjectID = -1;
            this.deviceLabelBPTmout.Size = new System.Drawing.Size(55, 23);
            this.deviceLabelBPTmout.TabIndex = 253;
            this.deviceLabelBPTmout.Text = "0:00:00";
            this.deviceLabelBPTmout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // devicePictureBoxHtEnabled
            // 
            this.devicePictureBoxHtEnabled.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBoxHtEnabled.BackgroundImage")));
            this.devicePictureBoxHtEnabled.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBoxHtEnabled.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBoxHtEnabled.BorderWidth = 0;
            this.devicePictureBoxHtEnabled.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBoxHtEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBoxHtEnabled.ForeColor = System.Drawing.Color.White;
            this.devicePictureBoxHtEnabled.IsEnabled = true;
            this.devicePictureBoxHtEnabled.Location = new System.Drawing.Point(149, 38);
            this.devicePictureBoxHtEnabled.Name = "devicePictureBoxHtEnabled";
            this.devicePictureBoxHtEnabled.ObjectID = -1;
            this.devicePictureBoxHtEnabled.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBoxHtEnabled.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBoxHtEnabled.Size = new System.Drawing.Size(57, 25);
            this.devicePictureBoxHtEnabled.TabIndex = 250;
            this.devicePictureBoxHtEnabled.Text = "Halt";
            this.devicePictureBoxHtEnabled.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBoxBPEnabled
            // 
            this.devicePictureBoxBPEnabled.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBoxBPEnabled.BackgroundImage")));
            this.devicePictureBoxBPEnabled.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBoxBPEnabled.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBoxBPEnabled.BorderWidth = 0;
            this.devicePictureBoxBPEnabled.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBoxBPEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBoxBPEnabled.ForeColor = System.Drawing.Color.White;
            this.devicePictureBoxBPEnabled.IsEnabled = true;
            this.devicePictureBoxBPEnabled.Location = new System.Drawing.Point(149, 4);
            this.devicePictureBoxBPEnabled.Name = "devicePictureBoxBPEnabled";
            this.devicePictureBoxBPEnabled.ObjectID = -1;
            this.devicePictureBoxBPEnabled.OffImage = global::Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBoxBPEnabled.OnImage = global::Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBoxBPEnabled.Size = new System.Drawing.Size(57, 25);
            this.devicePictureBoxBPEnabled.TabIndex = 249;
            this.devicePictureBoxBPEnabled.Text = "Bypass";
            this.devicePictureBoxBPEnabled.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // deviceLabelBPText
            // 
            this.deviceLabelBPText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelBPText.BackgroundImage")));
            this.deviceLabelBPText.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelBPText.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelBPText.BorderWidth = 0;
            this.deviceLabelBPText.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelBPText.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelBPText.IsEnabled = true;
            this.deviceLabelBPText.Location = new System.Drawing.Point(278, 6);
            this.deviceLabelBPText.Name = "deviceLabelBPText";
            this.deviceLabelBPText.ObjectID = -1;
            this.deviceLabelBPText.Size = new System.Drawing.Size(290, 20);
            this.deviceLabelBPText.TabIndex = 248;
            this.deviceLabelBPText.Text = "Bypass";
            this.deviceLabelBPText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelHTText
            // 
            this.deviceLabelHTText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelHTText.BackgroundImage")));
            this.deviceLabelHTText.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelHTText.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelHTText.BorderWidth = 0;
            this.deviceLabelHTText.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelHTText.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelHTText.IsEnabled = true;
            this.deviceLabelHTText.Location = new System.Drawing.Point(278, 42);
            this.deviceLabelHTText.Name = "deviceLabelHTText";
            this.deviceLabelHTText.ObjectID = -1;
            this.deviceLabelHTText.Size = new System.Drawing.Size(290, 20);
            this.deviceLabelHTText.TabIndex = 247;
            this.deviceLabelHTText.Text = "Halt";
            this.deviceLabelHTText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelEstDays
            // 
            this.deviceLabelEstDays.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelEstDays.BackgroundImage")));
            this.deviceLabelEstDays.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelEstDays.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelEstDays.BorderWidth = 0;
            this.deviceLabelEstDays.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelEstDays.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelEstDays.IsEnabled = true;
            this.deviceLabelEstDays.Location = new System.Drawing.Point(269, 341);
            this.deviceLabelEstDays.Name = "deviceLabelEstDays";
            this.deviceLabelEstDays.ObjectID = -1;
            this.deviceLabelEstDays.Size = new System.Drawing.Size(74, 23);
            this.deviceLabelEstDays.TabIndex = 246;
            this.deviceLabelEstDays.Text = "0.0";
            this.deviceLabelEstDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelTapeRemaining
            // 
            this.deviceLabelTapeRemaining.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelTapeRemaining.BackgroundImage")));
            this.deviceLabelTapeRemaining.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelTapeRemaining.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelTapeRemaining.BorderWidth = 0;
            this.deviceLabelTapeRemaining.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelTapeRemaining.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelTapeRemaining.IsEnabled = true;
            this.deviceLabelTapeRemaining.Location = new System.Drawing.Point(269, 316);
            this.deviceLabelTapeRemaining.Name = "deviceLabelTapeRemaining";
            this.deviceLabelTapeRemaining.ObjectID = -1;
            this.deviceLabelTapeRemaining.Size = new System.Drawing.Size(74, 23);
            this.deviceLabelTapeRemaining.TabIndex = 245;
            this.deviceLabelTapeRemaining.Text = "0.0";
            this.deviceLabelTapeRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelTapeUsed
            // 
            this.deviceLabelTapeUsed.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelTapeUsed.BackgroundImage")));
            this.deviceLabelTapeUsed.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelTapeUsed.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelTapeUsed.BorderWidth = 0;
            this.deviceLabelTapeUsed.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelTapeUsed.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelTapeUsed.IsEnabled = true;
            this.deviceLabelTapeUsed.Location = new System.Drawing.Point(269, 290);
            this.deviceLabelTapeUsed.Name = "deviceLabelTapeUsed";
            this.deviceLabelTapeUsed.ObjectID = -1;
            this.deviceLabelTapeUsed.Size = new System.Drawing.Size(74, 23);
            this.deviceLabelTapeUsed.TabIndex = 244;
            this.deviceLabelTapeUsed.Text = "0.0";
            this.deviceLabelTapeUsed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabel10
            // 
            this.deviceLabel10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabel10.BackgroundImage")));
            this.deviceLabel10.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabel10.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabel10.BorderWidth = 0;
            this.deviceLabel10.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabel10.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabel10.IsEnabled = true;
            this.deviceLabel10.Location = new System.Drawing.Point(149, 341);
            this.deviceLabel10.Name = "deviceLabel10";
            this.deviceLabel10.ObjectID = 341;
            this.deviceLabel10.Size = new System.Drawing.Size(114, 23);
            this.deviceLabel10.TabIndex = 243;
            this.deviceLabel10.Text = "Est. Time (Days)";
            this.deviceLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabel8
            // 
            this.deviceLabel8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabel8.BackgroundImage")));
            this.deviceLabel8.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabel8.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabel8.BorderWidth = 0;
            this.deviceLabel8.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabel8.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabel8.IsEnabled = true;
            this.deviceLabel8.Location = new System.Drawing.Point(149, 316);
            this.deviceLabel8.Name = "deviceLabel8";
            this.deviceLabel8.ObjectID = 340;
            this.deviceLabel8.Size = new System.Drawing.Size(114, 23);
            this.deviceLabel8.TabIndex = 242;
            this.deviceLabel8.Text = "Tape Remaining (Ft)";
            this.deviceLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabel6
            // 
            this.deviceLabel6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabel6.BackgroundImage")));
            this.deviceLabel6.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabel6.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabel6.BorderWidth = 0;
            this.deviceLabel6.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabel6.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabel6.IsEnabled = true;
            this.deviceLabel6.Location = new System.Drawing.Point(149, 290);
            this.deviceLabel6.Name = "deviceLabel6";
            this.deviceLabel6.ObjectID = 339;
            this.deviceLabel6.Size = new System.Drawing.Size(114, 23);
            this.deviceLabel6.TabIndex = 241;
            this.deviceLabel6.Text = "Tape Used (Ft)";
            this.deviceLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelLongZero2Vl
            // 
            this.deviceLabelLongZero2Vl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelLongZero2Vl.BackgroundImage")));
            this.deviceLabelLongZero2Vl.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelLongZero2Vl.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelLongZero2Vl.BorderWidth = 2;
            this.deviceLabelLongZero2Vl.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelLongZero2Vl.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelLongZero2Vl.IsEnabled = true;
            this.deviceLabelLongZero2Vl.Location = new System.Drawing.Point(435, 193);
            this.deviceLabelLongZero2Vl.Name = "deviceLabelLongZero2Vl";
            this.deviceLabelLongZero2Vl.ObjectID = -1;
            this.deviceLabelLongZero2Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelLongZero2Vl.TabIndex = 240;
            this.deviceLabelLongZero2Vl.Text = "0.0";
            this.deviceLabelLongZero2Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelLongZero2Text
            // 
            this.deviceLabelLongZero2Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelLongZero2Text.BackgroundImage")));
            this.deviceLabelLongZero2Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelLongZero2Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelLongZero2Text.BorderWidth = 2;
            this.deviceLabelLongZero2Text.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelLongZero2Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelLongZero2Text.IsEnabled = true;
            this.deviceLabelLongZero2Text.Location = new System.Drawing.Point(348, 193);
            this.deviceLabelLongZero2Text.Name = "deviceLabelLongZero2Text";
            this.deviceLabelLongZero2Text.ObjectID = 382;
            this.deviceLabelLongZero2Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelLongZero2Text.TabIndex = 239;
            this.deviceLabelLongZero2Text.Text = "Long Tape Zero";
            this.deviceLabelLongZero2Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.deviceLabelLongZero1Vl.Location = new System.Drawing.Point(236, 193);
            this.deviceLabelLongZero1Vl.Name = "deviceLabelLongZero1Vl";
            this.deviceLabelLongZero1Vl.ObjectID = -1;
            this.deviceLabelLongZero1Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelLongZero1Vl.TabIndex = 238;
            this.deviceLabelLongZero1Vl.Text = "0.0";
            this.deviceLabelLongZero1Vl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelLongZero1Text
            // 
            this.deviceLabelLongZero1Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelLongZero1Text.BackgroundImage")));
            this.deviceLabelLongZero1Text.BorderColorInside = System.Drawing.Color.DimGray;
            this.deviceLabelLongZero1Text.BorderColorOutside = System.Drawing.Color.Silver;
            this.deviceLabelLongZero1Text.BorderWidth = 2;
            this.deviceLabelLongZero1Text.Context = Mibedor.Devices.DeviceContext.H2S;
            this.deviceLabelLongZero1Text.ForeColor = System.Drawing.Color.White;
            this.deviceLabelLongZero1Text.IsEnabled = true;
            this.deviceLabelLongZero1Text.Location = new System.Drawing.Point(149, 193);
            this.deviceLabelLongZero1Text.Name = "deviceLabelLongZero1Text";
            this.deviceLabelLongZero1Text.ObjectID = 382;
            this.deviceLabelLongZero1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelLongZero1Text.TabIndex = 237;
            this.deviceLabelLongZero1Text.Text = "Long Tape Zero";
            this.deviceLabelLongZero1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceTimer32
            // 
            this.deviceTimer32.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer32.BackgroundImage")));
            this.deviceTimer32.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer32.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer32.BorderWidth = 0;
            this.deviceTimer32.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer32.IsEnabled = true;
            this.deviceTimer32.Location = new System.Drawing.Point(65, 531);
            this.deviceTimer32.Name = "deviceTimer32";
            this.deviceTimer32.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer32.TabIndex = 236;
            this.deviceTimer32.Text = "deviceTimer32";
            // 
            // deviceTimer31
            // 
            this.deviceTimer31.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer31.BackgroundImage")));
            this.deviceTimer31.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer31.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer31.BorderWidth = 0;
            this.deviceTimer31.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer31.IsEnabled = true;
            this.deviceTimer31.Location = new System.Drawing.Point(65, 514);
            this.deviceTimer31.Name = "deviceTimer31";
            this.deviceTimer31.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer31.TabIndex = 235;
            this.deviceTimer31.Text = "deviceTimer31";
            // 
            // deviceTimer30
            // 
            this.deviceTimer30.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer30.BackgroundImage")));
            this.deviceTimer30.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer30.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer30.BorderWidth = 0;
            this.deviceTimer30.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer30.IsEnabled = true;
            this.deviceTimer30.Location = new System.Drawing.Point(65, 497);
            this.deviceTimer30.Name = "deviceTimer30";
            this.deviceTimer30.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer30.TabIndex = 234;
            this.deviceTimer30.Text = "deviceTimer30";
            // 
            // deviceTimer29
            // 
            this.deviceTimer29.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer29.BackgroundImage")));
            this.deviceTimer29.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer29.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer29.BorderWidth = 0;
            this.deviceTimer29.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer29.IsEnabled = true;
            this.deviceTimer29.Location = new System.Drawing.Point(65, 480);
            this.deviceTimer29.Name = "deviceTimer29";
            this.deviceTimer29.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer29.TabIndex = 233;
            this.deviceTimer29.Text = "deviceTimer29";
            // 
            // deviceTimer28
            // 
            this.deviceTimer28.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer28.BackgroundImage")));
            this.deviceTimer28.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer28.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer28.BorderWidth = 0;
            this.deviceTimer28.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer28.IsEnabled = true;
            this.deviceTimer28.Location = new System.Drawing.Point(65, 463);
            this.deviceTimer28.Name = "deviceTimer28";
            this.deviceTimer28.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer28.TabIndex = 232;
            this.deviceTimer28.Text = "deviceTimer28";
            // 
            // deviceTimer27
            // 
            this.deviceTimer27.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer27.BackgroundImage")));
            this.deviceTimer27.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer27.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer27.BorderWidth = 0;
            this.deviceTimer27.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer27.IsEnabled = true;
            this.deviceTimer27.Location = new System.Drawing.Point(65, 446);
            this.deviceTimer27.Name = "deviceTimer27";
            this.deviceTimer27.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer27.TabIndex = 231;
            this.deviceTimer27.Text = "deviceTimer27";
            // 
            // deviceTimer26
            // 
            this.deviceTimer26.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer26.BackgroundImage")));
            this.deviceTimer26.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer26.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer26.BorderWidth = 0;
            this.deviceTimer26.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer26.IsEnabled = true;
            this.deviceTimer26.Location = new System.Drawing.Point(65, 429);
            this.deviceTimer26.Name = "deviceTimer26";
            this.deviceTimer26.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer26.TabIndex = 230;
            this.deviceTimer26.Text = "deviceTimer26";
            // 
            // deviceTimer25
            // 
            this.deviceTimer25.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer25.BackgroundImage")));
            this.deviceTimer25.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer25.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer25.BorderWidth = 0;
            this.deviceTimer25.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer25.IsEnabled = true;
            this.deviceTimer25.Location = new System.Drawing.Point(65, 412);
            this.deviceTimer25.Name = "deviceTimer25";
            this.deviceTimer25.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer25.TabIndex = 229;
            this.deviceTimer25.Text = "deviceTimer25";
            // 
            // deviceTimer24
            // 
            this.deviceTimer24.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer24.BackgroundImage")));
            this.deviceTimer24.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer24.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer24.BorderWidth = 0;
            this.deviceTimer24.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer24.IsEnabled = true;
            this.deviceTimer24.Location = new System.Drawing.Point(65, 394);
            this.deviceTimer24.Name = "deviceTimer24";
            this.deviceTimer24.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer24.TabIndex = 228;
            this.deviceTimer24.Text = "deviceTimer24";
            // 
            // deviceTimer23
            // 
            this.deviceTimer23.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer23.BackgroundImage")));
            this.deviceTimer23.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer23.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer23.BorderWidth = 0;
            this.deviceTimer23.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer23.IsEnabled = true;
            this.deviceTimer23.Location = new System.Drawing.Point(65, 378);
            this.deviceTimer23.Name = "deviceTimer23";
            this.deviceTimer23.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer23.TabIndex = 227;
            this.deviceTimer23.Text = "deviceTimer23";
            // 
            // deviceTimer22
            // 
            this.deviceTimer22.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer22.BackgroundImage")));
            this.deviceTimer22.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer22.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer22.BorderWidth = 0;
            this.deviceTimer22.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer22.IsEnabled = true;
            this.deviceTimer22.Location = new System.Drawing.Point(65, 361);
            this.deviceTimer22.Name = "deviceTimer22";
            this.deviceTimer22.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer22.TabIndex = 226;
            this.deviceTimer22.Text = "deviceTimer22";
            // 
            // deviceTimer21
            // 
            this.deviceTimer21.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer21.BackgroundImage")));
            this.deviceTimer21.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer21.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer21.BorderWidth = 0;
            this.deviceTimer21.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer21.IsEnabled = true;
            this.deviceTimer21.Location = new System.Drawing.Point(65, 344);
            this.deviceTimer21.Name = "deviceTimer21";
            this.deviceTimer21.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer21.TabIndex = 225;
            this.deviceTimer21.Text = "deviceTimer21";
            // 
            // deviceTimer20
            // 
            this.deviceTimer20.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer20.BackgroundImage")));
            this.deviceTimer20.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer20.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer20.BorderWidth = 0;
            this.deviceTimer20.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer20.IsEnabled = true;
            this.deviceTimer20.Location = new System.Drawing.Point(65, 327);
            this.deviceTimer20.Name = "deviceTimer20";
            this.deviceTimer20.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer20.TabIndex = 224;
            this.deviceTimer20.Text = "deviceTimer20";
            // 
            // deviceTimer19
            // 
            this.deviceTimer19.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer19.BackgroundImage")));
            this.deviceTimer19.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer19.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer19.BorderWidth = 0;
            this.deviceTimer19.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer19.IsEnabled = true;
            this.deviceTimer19.Location = new System.Drawing.Point(65, 310);
            this.deviceTimer19.Name = "deviceTimer19";
            this.deviceTimer19.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer19.TabIndex = 223;
            this.deviceTimer19.Text = "deviceTimer19";
            // 
            // deviceTimer18
            // 
            this.deviceTimer18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer18.BackgroundImage")));
            this.deviceTimer18.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer18.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer18.BorderWidth = 0;
            this.deviceTimer18.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer18.IsEnabled = true;
            this.deviceTimer18.Location = new System.Drawing.Point(65, 293);
            this.deviceTimer18.Name = "deviceTimer18";
            this.deviceTimer18.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer18.TabIndex = 222;
            this.deviceTimer18.Text = "deviceTimer18";
            // 
            // deviceTimer17
            // 
            this.deviceTimer17.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer17.BackgroundImage")));
            this.deviceTimer17.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer17.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer17.BorderWidth = 0;
            this.deviceTimer17.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer17.IsEnabled = true;
            this.deviceTimer17.Location = new System.Drawing.Point(65, 276);
            this.deviceTimer17.Name = "deviceTimer17";
            this.deviceTimer17.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer17.TabIndex = 221;
            this.deviceTimer17.Text = "deviceTimer17";
            // 
            // deviceTimer16
            // 
            this.deviceTimer16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer16.BackgroundImage")));
            this.deviceTimer16.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer16.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer16.BorderWidth = 0;
            this.deviceTimer16.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer16.IsEnabled = true;
            this.deviceTimer16.Location = new System.Drawing.Point(65, 259);
            this.deviceTimer16.Name = "deviceTimer16";
            this.deviceTimer16.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer16.TabIndex = 220;
            this.deviceTimer16.Text = "deviceTimer16";
            // 
            // deviceTimer15
            // 
            this.deviceTimer15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer15.BackgroundImage")));
            this.deviceTimer15.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer15.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer15.BorderWidth = 0;
            this.deviceTimer15.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer15.IsEnabled = true;
            this.deviceTimer15.Location = new System.Drawing.Point(65, 242);
            this.deviceTimer15.Name = "deviceTimer15";
            this.deviceTimer15.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer15.TabIndex = 219;
            this.deviceTimer15.Text = "deviceTimer15";
            // 
            // deviceTimer14
            // 
            this.deviceTimer14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer14.BackgroundImage")));
            this.deviceTimer14.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer14.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer14.BorderWidth = 0;
            this.deviceTimer14.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer14.IsEnabled = true;
            this.deviceTimer14.Location = new System.Drawing.Point(65, 225);
            this.deviceTimer14.Name = "deviceTimer14";
            this.deviceTimer14.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer14.TabIndex = 218;
            this.deviceTimer14.Text = "deviceTimer14";
            // 
            // deviceTimer13
            // 
            this.deviceTimer13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer13.BackgroundImage")));
            this.deviceTimer13.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer13.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer13.BorderWidth = 0;
            this.deviceTimer13.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer13.IsEnabled = true;
            this.deviceTimer13.Location = new System.Drawing.Point(65, 208);
            this.deviceTimer13.Name = "deviceTimer13";
            this.deviceTimer13.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer13.TabIndex = 217;
            this.deviceTimer13.Text = "deviceTimer13";
            // 
            // deviceTimer12
            // 
            this.deviceTimer12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer12.BackgroundImage")));
            this.deviceTimer12.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer12.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer12.BorderWidth = 0;
            this.deviceTimer12.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer12.IsEnabled = true;
            this.deviceTimer12.Location = new System.Drawing.Point(65, 191);
            this.deviceTimer12.Name = "deviceTimer12";
            this.deviceTimer12.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer12.TabIndex = 216;
            this.deviceTimer12.Text = "deviceTimer12";
            // 
            // deviceTimer11
            // 
            this.deviceTimer11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer11.BackgroundImage")));
            this.deviceTimer11.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer11.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer11.BorderWidth = 0;
            this.deviceTimer11.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer11.IsEnabled = true;
            this.deviceTimer11.Location = new System.Drawing.Point(65, 174);
            this.deviceTimer11.Name = "deviceTimer11";
            this.deviceTimer11.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer11.TabIndex = 215;
            this.deviceTimer11.Text = "deviceTimer11";
            // 
            // deviceTimer10
            // 
            this.deviceTimer10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer10.BackgroundImage")));
            this.deviceTimer10.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer10.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer10.BorderWidth = 0;
            this.deviceTimer10.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer10.IsEnabled = true;
            this.deviceTimer10.Location = new System.Drawing.Point(65, 157);
            this.deviceTimer10.Name = "deviceTimer10";
            this.deviceTimer10.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer10.TabIndex = 214;
            this.deviceTimer10.Text = "deviceTimer10";
            // 
            // deviceTimer9
            // 
            this.deviceTimer9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer9.BackgroundImage")));
            this.deviceTimer9.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer9.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer9.BorderWidth = 0;
            this.deviceTimer9.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer9.IsEnabled = true;
            this.deviceTimer9.Location = new System.Drawing.Point(65, 140);
            this.deviceTimer9.Name = "deviceTimer9";
            this.deviceTimer9.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer9.TabIndex = 213;
            this.deviceTimer9.Text = "deviceTimer9";
            // 
            // deviceTimer8
            // 
            this.deviceTimer8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer8.BackgroundImage")));
            this.deviceTimer8.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer8.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer8.BorderWidth = 0;
            this.deviceTimer8.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer8.IsEnabled = true;
            this.deviceTimer8.Location = new System.Drawing.Point(65, 123);
            this.deviceTimer8.Name = "deviceTimer8";
            this.deviceTimer8.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer8.TabIndex = 212;
            this.deviceTimer8.Text = "deviceTimer8";
            // 
            // deviceTimer7
            // 
            this.deviceTimer7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer7.BackgroundImage")));
            this.deviceTimer7.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer7.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer7.BorderWidth = 0;
            this.deviceTimer7.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer7.IsEnabled = true;
            this.deviceTimer7.Location = new System.Drawing.Point(65, 106);
            this.deviceTimer7.Name = "deviceTimer7";
            this.deviceTimer7.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer7.TabIndex = 211;
            this.deviceTimer7.Text = "deviceTimer7";
            // 
            // deviceTimer6
            // 
            this.deviceTimer6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer6.BackgroundImage")));
            this.deviceTimer6.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer6.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer6.BorderWidth = 0;
            this.deviceTimer6.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer6.IsEnabled = true;
            this.deviceTimer6.Location = new System.Drawing.Point(65, 89);
            this.deviceTimer6.Name = "deviceTimer6";
            this.deviceTimer6.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer6.TabIndex = 210;
            this.deviceTimer6.Text = "deviceTimer6";
            // 
            // deviceTimer5
            // 
            this.deviceTimer5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer5.BackgroundImage")));
            this.deviceTimer5.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer5.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer5.BorderWidth = 0;
            this.deviceTimer5.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer5.IsEnabled = true;
            this.deviceTimer5.Location = new System.Drawing.Point(65, 72);
            this.deviceTimer5.Name = "deviceTimer5";
            this.deviceTimer5.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer5.TabIndex = 209;
            this.deviceTimer5.Text = "deviceTimer5";
            // 
            // deviceTimer4
            // 
            this.deviceTimer4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer4.BackgroundImage")));
            this.deviceTimer4.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer4.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer4.BorderWidth = 0;
            this.deviceTimer4.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer4.IsEnabled = true;
            this.deviceTimer4.Location = new System.Drawing.Point(65, 54);
            this.deviceTimer4.Name = "deviceTimer4";
            this.deviceTimer4.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer4.TabIndex = 208;
            this.deviceTimer4.Text = "deviceTimer4";
            // 
            // deviceTimer3
            // 
            this.deviceTimer3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer3.BackgroundImage")));
            this.deviceTimer3.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer3.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer3.BorderWidth = 0;
            this.deviceTimer3.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer3.IsEnabled = true;
            this.deviceTimer3.Location = new System.Drawing.Point(65, 37);
            this.deviceTimer3.Name = "deviceTimer3";
            this.deviceTimer3.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer3.TabIndex = 207;
            this.deviceTimer3.Text = "deviceTimer3";
            // 
            // deviceTimer2
            // 
            this.deviceTimer2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer2.BackgroundImage")));
            this.deviceTimer2.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer2.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer2.BorderWidth = 0;
            this.deviceTimer2.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer2.IsEnabled = true;
            this.deviceTimer2.Location = new System.Drawing.Point(65, 20);
            this.deviceTimer2.Name = "deviceTimer2";
            this.deviceTimer2.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer2.TabIndex = 206;
            this.deviceTimer2.Text = "deviceTimer2";
            // 
            // deviceTimer1
            // 
            this.deviceTimer1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer1.BackgroundImage")));
            this.deviceTimer1.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer1.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer1.BorderWidth = 0;
            this.deviceTimer1.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer1.IsEnabled = true;
            this.deviceTimer1.Location = new System.Drawing.Point(65, 3);
            this.deviceTimer1.Name = "deviceTimer1";
            this.deviceTimer1.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer1.TabIndex = 205;
            this.deviceTimer1.Text = "deviceTimer1";
            // 
            // deviceAlarmLamp32
            // 
            this.deviceAlarmLamp32.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp32.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp32.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp32.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp32.BackgroundImage")));
            this.deviceAlarmLamp32.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp32.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp32.BorderWidth = 2;
            this.deviceAlarmLamp32.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp32.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp32.IsEnabled = true;
            this.deviceAlarmLamp32.Location = new System.Drawing.Point(3, 531);
            this.deviceAlarmLamp32.Name = "deviceAlarmLamp32";
            this.deviceAlarmLamp32.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp32.TabIndex = 204;
            this.deviceAlarmLamp32.Text = "12345678";
            this.deviceAlarmLamp32.Value = false;
            // 
            // deviceAlarmLamp31
            // 
            this.deviceAlarmLamp31.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp31.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp31.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp31.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp31.BackgroundImage")));
            this.deviceAlarmLamp31.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp31.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp31.BorderWidth = 2;
            this.deviceAlarmLamp31.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp31.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp31.IsEnabled = true;
            this.deviceAlarmLamp31.Location = new System.Drawing.Point(3, 514);
            this.deviceAlarmLamp31.Name = "deviceAlarmLamp31";
            this.deviceAlarmLamp31.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp31.TabIndex = 203;
            this.deviceAlarmLamp31.Text = "12345678";
            this.deviceAlarmLamp31.Value = false;
            // 
            // deviceAlarmLamp30
            // 
            this.deviceAlarmLamp30.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp30.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp30.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp30.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp30.BackgroundImage")));
            this.deviceAlarmLamp30.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp30.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp30.BorderWidth = 2;
            this.deviceAlarmLamp30.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp30.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp30.IsEnabled = true;
            this.deviceAlarmLamp30.Location = new System.Drawing.Point(3, 497);
            this.deviceAlarmLamp30.Name = "deviceAlarmLamp30";
            this.deviceAlarmLamp30.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp30.TabIndex = 202;
            this.deviceAlarmLamp30.Text = "12345678";
            this.deviceAlarmLamp30.Value = false;
            // 
            // deviceAlarmLamp29
            // 
            this.deviceAlarmLamp29.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp29.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp29.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp29.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp29.BackgroundImage")));
            this.deviceAlarmLamp29.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp29.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp29.BorderWidth = 2;
            this.deviceAlarmLamp29.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp29.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp29.IsEnabled = true;
            this.deviceAlarmLamp29.Location = new System.Drawing.Point(3, 480);
            this.deviceAlarmLamp29.Name = "deviceAlarmLamp29";
            this.deviceAlarmLamp29.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp29.TabIndex = 201;
            this.deviceAlarmLamp29.Text = "12345678";
            this.deviceAlarmLamp29.Value = false;
            // 
            // deviceAlarmLamp28
            // 
            this.deviceAlarmLamp28.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp28.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp28.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp28.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp28.BackgroundImage")));
            this.deviceAlarmLamp28.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp28.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp28.BorderWidth = 2;
            this.deviceAlarmLamp28.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp28.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp28.IsEnabled = true;
            this.deviceAlarmLamp28.Location = new System.Drawing.Point(3, 463);
            this.deviceAlarmLamp28.Name = "deviceAlarmLamp28";
            this.deviceAlarmLamp28.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp28.TabIndex = 200;
            this.deviceAlarmLamp28.Text = "12345678";
            this.deviceAlarmLamp28.Value = false;
            // 
            // deviceAlarmLamp27
            // 
            this.deviceAlarmLamp27.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp27.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp27.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp27.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp27.BackgroundImage")));
            this.deviceAlarmLamp27.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp27.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp27.BorderWidth = 2;
            this.deviceAlarmLamp27.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp27.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp27.IsEnabled = true;
            this.deviceAlarmLamp27.Location = new System.Drawing.Point(3, 446);
            this.deviceAlarmLamp27.Name = "deviceAlarmLamp27";
            this.deviceAlarmLamp27.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp27.TabIndex = 199;
            this.deviceAlarmLamp27.Text = "12345678";
            this.deviceAlarmLamp27.Value = false;
            // 
            // deviceAlarmLamp26
            // 
            this.deviceAlarmLamp26.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp26.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp26.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp26.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp26.BackgroundImage")));
            this.deviceAlarmLamp26.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp26.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp26.BorderWidth = 2;
            this.deviceAlarmLamp26.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp26.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp26.IsEnabled = true;
            this.deviceAlarmLamp26.Location = new System.Drawing.Point(3, 429);
            this.deviceAlarmLamp26.Name = "deviceAlarmLamp26";
            this.deviceAlarmLamp26.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp26.TabIndex = 198;
            this.deviceAlarmLamp26.Text = "12345678";
            this.deviceAlarmLamp26.Value = false;
            // 
            // deviceAlarmLamp25
            // 
            this.deviceAlarmLamp25.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp25.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp25.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp25.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp25.BackgroundImage")));
            this.deviceAlarmLamp25.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp25.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp25.BorderWidth = 2;
            this.deviceAlarmLamp25.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp25.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp25.IsEnabled = true;
            this.deviceAlarmLamp25.Location = new System.Drawing.Point(3, 412);
            this.deviceAlarmLamp25.Name = "deviceAlarmLamp25";
            this.deviceAlarmLamp25.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp25.TabIndex = 197;
            this.deviceAlarmLamp25.Text = "12345678";
            this.deviceAlarmLamp25.Value = false;
            // 
            // deviceAlarmLamp24
            // 
            this.deviceAlarmLamp24.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp24.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp24.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp24.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp24.BackgroundImage")));
            this.deviceAlarmLamp24.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp24.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp24.BorderWidth = 2;
            this.deviceAlarmLamp24.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp24.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp24.IsEnabled = true;
            this.deviceAlarmLamp24.Location = new System.Drawing.Point(3, 395);
            this.deviceAlarmLamp24.Name = "deviceAlarmLamp24";
            this.deviceAlarmLamp24.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp24.TabIndex = 196;
            this.deviceAlarmLamp24.Text = "12345678";
            this.deviceAlarmLamp24.Value = false;
            // 
            // deviceAlarmLamp23
            // 
            this.deviceAlarmLamp23.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp23.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp23.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp23.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp23.BackgroundImage")));
            this.deviceAlarmLamp23.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp23.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp23.BorderWidth = 2;
            this.deviceAlarmLamp23.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp23.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp23.IsEnabled = true;
            this.deviceAlarmLamp23.Location = new System.Drawing.Point(3, 378);
            this.deviceAlarmLamp23.Name = "deviceAlarmLamp23";
            this.deviceAlarmLamp23.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp23.TabIndex = 195;
            this.deviceAlarmLamp23.Text = "12345678";
            this.deviceAlarmLamp23.Value = false;
            // 
            // deviceAlarmLamp22
            // 
            this.deviceAlarmLamp22.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp22.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp22.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp22.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp22.BackgroundImage")));
            this.deviceAlarmLamp22.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp22.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp22.BorderWidth = 2;
            this.deviceAlarmLamp22.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp22.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp22.IsEnabled = true;
            this.deviceAlarmLamp22.Location = new System.Drawing.Point(3, 361);
            this.deviceAlarmLamp22.Name = "deviceAlarmLamp22";
            this.deviceAlarmLamp22.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp22.TabIndex = 194;
            this.deviceAlarmLamp22.Text = "12345678";
            this.deviceAlarmLamp22.Value = false;
            // 
            // deviceAlarmLamp21
            // 
            this.deviceAlarmLamp21.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp21.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp21.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp21.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp21.BackgroundImage")));
            this.deviceAlarmLamp21.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp21.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp21.BorderWidth = 2;
            this.deviceAlarmLamp21.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp21.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp21.IsEnabled = true;
            this.deviceAlarmLamp21.Location = new System.Drawing.Point(3, 344);
            this.deviceAlarmLamp21.Name = "deviceAlarmLamp21";
            this.deviceAlarmLamp21.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp21.TabIndex = 193;
            this.deviceAlarmLamp21.Text = "12345678";
            this.deviceAlarmLamp21.Value = false;
            // 
            // deviceAlarmLamp20
            // 
            this.deviceAlarmLamp20.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp20.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp20.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp20.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp20.BackgroundImage")));
            this.deviceAlarmLamp20.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp20.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp20.BorderWidth = 2;
            this.deviceAlarmLamp20.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp20.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp20.IsEnabled = true;
            this.deviceAlarmLamp20.Location = new System.Drawing.Point(3, 327);
            this.deviceAlarmLamp20.Name = "deviceAlarmLamp20";
            this.deviceAlarmLamp20.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp20.TabIndex = 192;
            this.deviceAlarmLamp20.Text = "12345678";
            this.deviceAlarmLamp20.Value = false;
            // 
            // deviceAlarmLamp19
            // 
            this.deviceAlarmLamp19.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp19.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp19.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp19.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp19.BackgroundImage")));
            this.deviceAlarmLamp19.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp19.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp19.BorderWidth = 2;
            this.deviceAlarmLamp19.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp19.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp19.IsEnabled = true;
            this.deviceAlarmLamp19.Location = new System.Drawing.Point(3, 310);
            this.deviceAlarmLamp19.Name = "deviceAlarmLamp19";
            this.deviceAlarmLamp19.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp19.TabIndex = 191;
            this.deviceAlarmLamp19.Text = "12345678";
            this.deviceAlarmLamp19.Value = false;
            // 
            // deviceAlarmLamp18
            // 
            this.deviceAlarmLamp18.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp18.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp18.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp18.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp18.BackgroundImage")));
            this.deviceAlarmLamp18.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp18.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp18.BorderWidth = 2;
            this.deviceAlarmLamp18.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp18.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp18.IsEnabled = true;
            this.deviceAlarmLamp18.Location = new System.Drawing.Point(3, 293);
            this.deviceAlarmLamp18.Name = "deviceAlarmLamp18";
            this.deviceAlarmLamp18.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp18.TabIndex = 190;
            this.deviceAlarmLamp18.Text = "12345678";
            this.deviceAlarmLamp18.Value = false;
            // 
            // deviceAlarmLamp17
            // 
            this.deviceAlarmLamp17.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp17.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp17.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp17.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp17.BackgroundImage")));
            this.deviceAlarmLamp17.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp17.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp17.BorderWidth = 2;
            this.deviceAlarmLamp17.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp17.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp17.IsEnabled = true;
            this.deviceAlarmLamp17.Location = new System.Drawing.Point(3, 276);
            this.deviceAlarmLamp17.Name = "deviceAlarmLamp17";
            this.deviceAlarmLamp17.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp17.TabIndex = 189;
            this.deviceAlarmLamp17.Text = "12345678";
            this.deviceAlarmLamp17.Value = false;
            // 
            // deviceAlarmLamp16
            // 
            this.deviceAlarmLamp16.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp16.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp16.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp16.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp16.BackgroundImage")));
            this.deviceAlarmLamp16.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp16.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp16.BorderWidth = 2;
            this.deviceAlarmLamp16.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp16.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp16.IsEnabled = true;
            this.deviceAlarmLamp16.Location = new System.Drawing.Point(3, 259);
            this.deviceAlarmLamp16.Name = "deviceAlarmLamp16";
            this.deviceAlarmLamp16.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp16.TabIndex = 188;
            this.deviceAlarmLamp16.Text = "12345678";
            this.deviceAlarmLamp16.Value = false;
            // 
            // deviceAlarmLamp15
            // 
            this.deviceAlarmLamp15.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp15.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp15.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp15.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp15.BackgroundImage")));
            this.deviceAlarmLamp15.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp15.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp15.BorderWidth = 2;
            this.deviceAlarmLamp15.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp15.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp15.IsEnabled = true;
            this.deviceAlarmLamp15.Location = new System.Drawing.Point(3, 242);
            this.deviceAlarmLamp15.Name = "deviceAlarmLamp15";
            this.deviceAlarmLamp15.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp15.TabIndex = 187;
            this.deviceAlarmLamp15.Text = "12345678";
            this.deviceAlarmLamp15.Value = false;
            // 
            // deviceAlarmLamp14
            // 
            this.deviceAlarmLamp14.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp14.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp14.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp14.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp14.BackgroundImage")));
            this.deviceAlarmLamp14.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp14.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp14.BorderWidth = 2;
            this.deviceAlarmLamp14.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp14.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp14.IsEnabled = true;
            this.deviceAlarmLamp14.Location = new System.Drawing.Point(3, 225);
            this.deviceAlarmLamp14.Name = "deviceAlarmLamp14";
            this.deviceAlarmLamp14.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp14.TabIndex = 186;
            this.deviceAlarmLamp14.Text = "12345678";
            this.deviceAlarmLamp14.Value = false;
            // 
            // deviceAlarmLamp13
            // 
            this.deviceAlarmLamp13.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp13.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp13.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp13.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp13.BackgroundImage")));
            this.deviceAlarmLamp13.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp13.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp13.BorderWidth = 2;
            this.deviceAlarmLamp13.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp13.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp13.IsEnabled = true;
            this.deviceAlarmLamp13.Location = new System.Drawing.Point(3, 208);
            this.deviceAlarmLamp13.Name = "deviceAlarmLamp13";
            this.deviceAlarmLamp13.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp13.TabIndex = 185;
            this.deviceAlarmLamp13.Text = "12345678";
            this.deviceAlarmLamp13.Value = false;
            // 
            // deviceAlarmLamp12
            // 
            this.deviceAlarmLamp12.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp12.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp12.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp12.BackgroundImage")));
            this.deviceAlarmLamp12.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp12.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp12.BorderWidth = 2;
            this.deviceAlarmLamp12.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp12.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp12.IsEnabled = true;
            this.deviceAlarmLamp12.Location = new System.Drawing.Point(3, 191);
            this.deviceAlarmLamp12.Name = "deviceAlarmLamp12";
            this.deviceAlarmLamp12.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp12.TabIndex = 184;
            this.deviceAlarmLamp12.Text = "12345678";
            this.deviceAlarmLamp12.Value = false;
            // 
            // deviceAlarmLamp11
            // 
            this.deviceAlarmLamp11.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp11.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp11.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp11.BackgroundImage")));
            this.deviceAlarmLamp11.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp11.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp11.BorderWidth = 2;
            this.deviceAlarmLamp11.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp11.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp11.IsEnabled = true;
            this.deviceAlarmLamp11.Location = new System.Drawing.Point(3, 174);
            this.deviceAlarmLamp11.Name = "deviceAlarmLamp11";
            this.deviceAlarmLamp11.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp11.TabIndex = 183;
            this.deviceAlarmLamp11.Text = "12345678";
            this.deviceAlarmLamp11.Value = false;
            // 
            // deviceAlarmLamp10
            // 
            this.deviceAlarmLamp10.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp10.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp10.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp10.BackgroundImage")));
            this.deviceAlarmLamp10.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp10.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp10.BorderWidth = 2;
            this.deviceAlarmLamp10.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp10.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp10.IsEnabled = true;
            this.deviceAlarmLamp10.Location = new System.Drawing.Point(3, 157);
            this.deviceAlarmLamp10.Name = "deviceAlarmLamp10";
            this.deviceAlarmLamp10.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp10.TabIndex = 182;
            this.deviceAlarmLamp10.Text = "12345678";
            this.deviceAlarmLamp10.Value = false;
            // 
            // deviceAlarmLamp9
            // 
            this.deviceAlarmLamp9.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp9.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp9.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp9.BackgroundImage")));
            this.deviceAlarmLamp9.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp9.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp9.BorderWidth = 2;
            this.deviceAlarmLamp9.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp9.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp9.IsEnabled = true;
            this.deviceAlarmLamp9.Location = new System.Drawing.Point(3, 140);
            this.deviceAlarmLamp9.Name = "deviceAlarmLamp9";
            this.deviceAlarmLamp9.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp9.TabIndex = 181;
            this.deviceAlarmLamp9.Text = "12345678";
            this.deviceAlarmLamp9.Value = false;
            // 
            // deviceAlarmLamp8
            // 
            this.deviceAlarmLamp8.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp8.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp8.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp8.BackgroundImage")));
            this.deviceAlarmLamp8.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp8.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp8.BorderWidth = 2;
            this.deviceAlarmLamp8.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp8.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp8.IsEnabled = true;
            this.deviceAlarmLamp8.Location = new System.Drawing.Point(3, 123);
            this.deviceAlarmLamp8.Name = "deviceAlarmLamp8";
            this.deviceAlarmLamp8.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp8.TabIndex = 180;
            this.deviceAlarmLamp8.Text = "12345678";
            this.deviceAlarmLamp8.Value = false;
            // 
            // deviceAlarmLamp7
            // 
            this.deviceAlarmLamp7.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp7.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp7.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp7.BackgroundImage")));
            this.deviceAlarmLamp7.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp7.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp7.BorderWidth = 2;
            this.deviceAlarmLamp7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp7.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp7.IsEnabled = true;
            this.deviceAlarmLamp7.Location = new System.Drawing.Point(3, 106);
            this.deviceAlarmLamp7.Name = "deviceAlarmLamp7";
            this.deviceAlarmLamp7.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp7.TabIndex = 179;
            this.deviceAlarmLamp7.Text = "12345678";
            this.deviceAlarmLamp7.Value = false;
            // 
            // deviceAlarmLamp6
            // 
            this.deviceAlarmLamp6.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp6.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp6.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp6.BackgroundImage")));
            this.deviceAlarmLamp6.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp6.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp6.BorderWidth = 2;
            this.deviceAlarmLamp6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp6.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp6.IsEnabled = true;
            this.deviceAlarmLamp6.Location = new System.Drawing.Point(3, 89);
            this.deviceAlarmLamp6.Name = "deviceAlarmLamp6";
            this.deviceAlarmLamp6.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp6.TabIndex = 178;
            this.deviceAlarmLamp6.Text = "12345678";
            this.deviceAlarmLamp6.Value = false;
            // 
            // deviceAlarmLamp5
            // 
            this.deviceAlarmLamp5.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp5.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp5.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp5.BackgroundImage")));
            this.deviceAlarmLamp5.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp5.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp5.BorderWidth = 2;
            this.deviceAlarmLamp5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp5.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp5.IsEnabled = true;
            this.deviceAlarmLamp5.Location = new System.Drawing.Point(3, 72);
            this.deviceAlarmLamp5.Name = "deviceAlarmLamp5";
            this.deviceAlarmLamp5.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp5.TabIndex = 177;
            this.deviceAlarmLamp5.Text = "12345678";
            this.deviceAlarmLamp5.Value = false;
            // 
            // deviceAlarmLamp4
            // 
            this.deviceAlarmLamp4.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp4.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp4.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp4.BackgroundImage")));
            this.deviceAlarmLamp4.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp4.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp4.BorderWidth = 2;
            this.deviceAlarmLamp4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp4.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp4.IsEnabled = true;
            this.deviceAlarmLamp4.Location = new System.Drawing.Point(3, 55);
            this.deviceAlarmLamp4.Name = "deviceAlarmLamp4";
            this.deviceAlarmLamp4.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp4.TabIndex = 176;
            this.deviceAlarmLamp4.Text = "12345678";
            this.deviceAlarmLamp4.Value = false;
            // 
            // deviceAlarmLamp3
            // 
            this.deviceAlarmLamp3.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp3.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp3.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp3.BackgroundImage")));
            this.deviceAlarmLamp3.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp3.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp3.BorderWidth = 2;
            this.deviceAlarmLamp3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp3.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp3.IsEnabled = true;
            this.deviceAlarmLamp3.Location = new System.Drawing.Point(3, 38);
            this.deviceAlarmLamp3.Name = "deviceAlarmLamp3";
            this.deviceAlarmLamp3.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp3.TabIndex = 175;
            this.deviceAlarmLamp3.Text = "12345678";
            this.deviceAlarmLamp3.Value = false;
            // 
            // deviceAlarmLamp2
            // 
            this.deviceAlarmLamp2.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp2.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp2.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp2.BackgroundImage")));
            this.deviceAlarmLamp2.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp2.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp2.BorderWidth = 2;
            this.deviceAlarmLamp2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp2.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp2.IsEnabled = true;
            this.deviceAlarmLamp2.Location = new System.Drawing.Point(3, 21);
            this.deviceAlarmLamp2.Name = "deviceAlarmLamp2";
            this.deviceAlarmLamp2.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp2.TabIndex = 174;
            this.deviceAlarmLamp2.Text = "12345678";
            this.deviceAlarmLamp2.Value = false;
            // 
            // deviceAlarmLamp1
            // 
            this.deviceAlarmLamp1.ActiveBackGroundColor = System.Drawing.Color.Red;
            this.deviceAlarmLamp1.ActiveForeGroundColor = System.Drawing.Color.White;
            this.deviceAlarmLamp1.BackColor = System.Drawing.Color.DimGray;
            this.deviceAlarmLamp1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceAlarmLamp1.BackgroundImage")));
            this.deviceAlarmLamp1.BorderColorInside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp1.BorderColorOutside = System.Drawing.Color.DarkGray;
            this.deviceAlarmLamp1.BorderWidth = 2;
            this.deviceAlarmLamp1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.deviceAlarmLamp1.ForeColor = System.Drawing.Color.Silver;
            this.deviceAlarmLamp1.IsEnabled = true;
            this.deviceAlarmLamp1.Location = new System.Drawing.Point(3, 3);
            this.deviceAlarmLamp1.Name = "deviceAlarmLamp1";
            this.deviceAlarmLamp1.Size = new System.Drawing.Size(58, 18);
            this.deviceAlarmLamp1.TabIndex = 173;
            this.deviceAlarmLamp1.Text = "12345678";
            this.deviceAlarmLamp1.Value = false;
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
            this.deviceLabelRRA2Vl2.Location = new System.Drawing.Point(496, 210);
            this.deviceLabelRRA2Vl2.Name = "deviceLabelRRA2Vl2";
            this.deviceLabelRRA2Vl2.ObjectID = -1;
            this.deviceLabelRRA2Vl2.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelRRA2Vl2.TabIndex = 172;
            this.deviceLabelRRA2Vl2.Text = "0.0";
            this.deviceLabelRRA2Vl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.deviceLabelRRA1Vl2.Location = new System.Drawing.Point(297, 210);
            this.deviceLabelRRA1Vl2.Name = "deviceLabelRRA1Vl2";
            this.deviceLabelRRA1Vl2.ObjectID = -1;
            this.deviceLabelRRA1Vl2.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelRRA1Vl2.TabIndex = 171;
            this.deviceLabelRRA1Vl2.Text = "0.0";
            this.deviceLabelRRA1Vl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.deviceGaugeRound2.Location = new System.Drawing.Point(347, 85);
            this.deviceGaugeRound2.Name = "deviceGaugeRound2";
            this.deviceGaugeRound2.NeedleColor = System.Drawing.Color.Red;
            this.deviceGaugeRound2.NeedleLength = 90;
            this.deviceGaugeRound2.NeedleStroke = true;
            this.deviceGaugeRound2.ShowDigits = true;
            this.deviceGaugeRound2.Size = new System.Drawing.Size(192, 89);
            this.deviceGaugeRound2.TabIndex = 170;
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
            this.deviceLabelEnd2Tm.Location = new System.Drawing.Point(497, 264);
            this.deviceLabelEnd2Tm.Name = "deviceLabelEnd2Tm";
            this.deviceLabelEnd2Tm.ObjectID = -1;
            this.deviceLabelEnd2Tm.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelEnd2Tm.TabIndex = 169;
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
            this.deviceLabelStart2Tm.Location = new System.Drawing.Point(497, 246);
            this.deviceLabelStart2Tm.Name = "deviceLabelStart2Tm";
            this.deviceLabelStart2Tm.ObjectID = -1;
            this.deviceLabelStart2Tm.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelStart2Tm.TabIndex = 168;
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
            this.deviceLabelEnd2Vl.Location = new System.Drawing.Point(435, 264);
            this.deviceLabelEnd2Vl.Name = "deviceLabelEnd2Vl";
            this.deviceLabelEnd2Vl.ObjectID = -1;
            this.deviceLabelEnd2Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelEnd2Vl.TabIndex = 167;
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
            this.deviceLabelStart2Vl.Location = new System.Drawing.Point(435, 246);
            this.deviceLabelStart2Vl.Name = "deviceLabelStart2Vl";
            this.deviceLabelStart2Vl.ObjectID = -1;
            this.deviceLabelStart2Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelStart2Vl.TabIndex = 166;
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
            this.deviceLabelZero2Vl.Location = new System.Drawing.Point(435, 228);
            this.deviceLabelZero2Vl.Name = "deviceLabelZero2Vl";
            this.deviceLabelZero2Vl.ObjectID = -1;
            this.deviceLabelZero2Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelZero2Vl.TabIndex = 165;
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
            this.deviceLabelRRA2Vl1.Location = new System.Drawing.Point(435, 210);
            this.deviceLabelRRA2Vl1.Name = "deviceLabelRRA2Vl1";
            this.deviceLabelRRA2Vl1.ObjectID = -1;
            this.deviceLabelRRA2Vl1.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelRRA2Vl1.TabIndex = 164;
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
            this.deviceLabelEnd2Text.Location = new System.Drawing.Point(348, 264);
            this.deviceLabelEnd2Text.Name = "deviceLabelEnd2Text";
            this.deviceLabelEnd2Text.ObjectID = 335;
            this.deviceLabelEnd2Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelEnd2Text.TabIndex = 163;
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
            this.deviceLabelStart2Text.Location = new System.Drawing.Point(348, 246);
            this.deviceLabelStart2Text.Name = "deviceLabelStart2Text";
            this.deviceLabelStart2Text.ObjectID = 334;
            this.deviceLabelStart2Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelStart2Text.TabIndex = 162;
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
            this.deviceLabelZero2Text.Location = new System.Drawing.Point(348, 228);
            this.deviceLabelZero2Text.Name = "deviceLabelZero2Text";
            this.deviceLabelZero2Text.ObjectID = 333;
            this.deviceLabelZero2Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelZero2Text.TabIndex = 161;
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
            this.deviceLabelRRA2Text.Location = new System.Drawing.Point(348, 210);
            this.deviceLabelRRA2Text.Name = "deviceLabelRRA2Text";
            this.deviceLabelRRA2Text.ObjectID = 331;
            this.deviceLabelRRA2Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelRRA2Text.TabIndex = 160;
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
            this.deviceLabelMode2.Location = new System.Drawing.Point(348, 175);
            this.deviceLabelMode2.Name = "deviceLabelMode2";
            this.deviceLabelMode2.ObjectID = -1;
            this.deviceLabelMode2.Size = new System.Drawing.Size(193, 18);
            this.deviceLabelMode2.TabIndex = 159;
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
            this.deviceLabelMode1.Location = new System.Drawing.Point(149, 175);
            this.deviceLabelMode1.Name = "deviceLabelMode1";
            this.deviceLabelMode1.ObjectID = -1;
            this.deviceLabelMode1.Size = new System.Drawing.Size(193, 18);
            this.deviceLabelMode1.TabIndex = 158;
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
            this.deviceLabelEnd1Tm.Location = new System.Drawing.Point(298, 264);
            this.deviceLabelEnd1Tm.Name = "deviceLabelEnd1Tm";
            this.deviceLabelEnd1Tm.ObjectID = -1;
            this.deviceLabelEnd1Tm.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelEnd1Tm.TabIndex = 157;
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
            this.deviceLabelEnd1Vl.Location = new System.Drawing.Point(236, 264);
            this.deviceLabelEnd1Vl.Name = "deviceLabelEnd1Vl";
            this.deviceLabelEnd1Vl.ObjectID = -1;
            this.deviceLabelEnd1Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelEnd1Vl.TabIndex = 156;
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
            this.deviceLabelStart1Tm.Location = new System.Drawing.Point(298, 246);
            this.deviceLabelStart1Tm.Name = "deviceLabelStart1Tm";
            this.deviceLabelStart1Tm.ObjectID = -1;
            this.deviceLabelStart1Tm.Size = new System.Drawing.Size(45, 18);
            this.deviceLabelStart1Tm.TabIndex = 155;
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
            this.deviceLabelStart1Vl.Location = new System.Drawing.Point(236, 246);
            this.deviceLabelStart1Vl.Name = "deviceLabelStart1Vl";
            this.deviceLabelStart1Vl.ObjectID = -1;
            this.deviceLabelStart1Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelStart1Vl.TabIndex = 154;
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
            this.deviceLabelZero1Vl.Location = new System.Drawing.Point(236, 228);
            this.deviceLabelZero1Vl.Name = "deviceLabelZero1Vl";
            this.deviceLabelZero1Vl.ObjectID = -1;
            this.deviceLabelZero1Vl.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelZero1Vl.TabIndex = 153;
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
            this.deviceLabelRRA1Vl1.Location = new System.Drawing.Point(236, 210);
            this.deviceLabelRRA1Vl1.Name = "deviceLabelRRA1Vl1";
            this.deviceLabelRRA1Vl1.ObjectID = -1;
            this.deviceLabelRRA1Vl1.Size = new System.Drawing.Size(62, 18);
            this.deviceLabelRRA1Vl1.TabIndex = 152;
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
            this.deviceLabelEnd1Text.Location = new System.Drawing.Point(149, 264);
            this.deviceLabelEnd1Text.Name = "deviceLabelEnd1Text";
            this.deviceLabelEnd1Text.ObjectID = 335;
            this.deviceLabelEnd1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelEnd1Text.TabIndex = 151;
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
            this.deviceLabelStart1Text.Location = new System.Drawing.Point(149, 246);
            this.deviceLabelStart1Text.Name = "deviceLabelStart1Text";
            this.deviceLabelStart1Text.ObjectID = 334;
            this.deviceLabelStart1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelStart1Text.TabIndex = 150;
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
            this.deviceLabelZero1Text.Location = new System.Drawing.Point(149, 228);
            this.deviceLabelZero1Text.Name = "deviceLabelZero1Text";
            this.deviceLabelZero1Text.ObjectID = 333;
            this.deviceLabelZero1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelZero1Text.TabIndex = 149;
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
            this.deviceLabelRRA1Text.Location = new System.Drawing.Point(149, 210);
            this.deviceLabelRRA1Text.Name = "deviceLabelRRA1Text";
            this.deviceLabelRRA1Text.ObjectID = 331;
            this.deviceLabelRRA1Text.Size = new System.Drawing.Size(87, 18);
            this.deviceLabelRRA1Text.TabIndex = 148;
            this.deviceLabelRRA1Text.Text = "Analysis RRA";
            this.deviceLabelRRA1Text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.deviceGaugeRound1.Location = new System.Drawing.Point(149, 85);
            this.deviceGaugeRound1.Name = "deviceGaugeRound1";
            this.deviceGaugeRound1.NeedleColor = System.Drawing.Color.Red;
            this.deviceGaugeRound1.NeedleLength = 90;
            this.deviceGaugeRound1.NeedleStroke = true;
            this.deviceGaugeRound1.ShowDigits = true;
            this.deviceGaugeRound1.Size = new System.Drawing.Size(192, 89);
            this.deviceGaugeRound1.TabIndex = 147;
            this.deviceGaugeRound1.Text = "Detector";
            this.deviceGaugeRound1.TextColor = System.Drawing.Color.LawnGreen;
            this.deviceGaugeRound1.Value = 900F;
            // 
            // UserControlEnuciator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.deviceLabelHtTmout);
            this.Controls.Add(this.deviceLabelBPTmout);
            this.Controls.Add(this.devicePictureBoxHtEnabled);
            this.Controls.Add(this.devicePictureBoxBPEnabled);
            this.Controls.Add(this.deviceLabelBPText);
            this.Controls.Add(this.deviceLabelHTText);
            this.Controls.Add(this.deviceLabelEstDays);
            this.Controls.Add(this.deviceLabelTapeRemaining);
            this.Controls.Add(this.deviceLabelTapeUsed);
            this.Controls.Add(this.deviceLabel10);
            this.Controls.Add(this.deviceLabel8);
            this.Controls.Add(this.deviceLabel6);
            this.Controls.Add(this.deviceLabelLongZero2Vl);
            this.Controls.Add(this.deviceLabelLongZero2Text);
            this.Controls.Add(this.deviceLabelLongZero1Vl);
            this.Controls.Add(this.deviceLabelLongZero1Text);
            this.Controls.Add(this.deviceTimer32);
            this.Controls.Add(this.deviceTimer31);
            this.Controls.Add(this.deviceTimer30);
            this.Controls.Add(this.deviceTimer29);
            this.Controls.Add(this.deviceTimer28);
            this.Controls.Add(this.deviceTimer27);
            this.Controls.Add(this.deviceTimer26);
            this.Controls.Add(this.deviceTimer25);
            this.Controls.Add(this.deviceTimer24);
            this.Controls.Add(this.deviceTimer23);
            this.Controls.Add(this.deviceTimer22);
            this.Controls.Add(this.deviceTimer21);
            this.Controls.Add(this.deviceTimer20);
            this.Controls.Add(this.deviceTimer19);
            this.Controls.Add(this.deviceTimer18);
            this.Controls.Add(this.deviceTimer17);
            this.Controls.Add(this.deviceTimer16);
            this.Controls.Add(this.deviceTimer15);
            this.Controls.Add(this.deviceTimer14);
            this.Controls.Add(this.deviceTimer13);
            this.Controls.Add(this.deviceTimer12);
            this.Controls.Add(this.deviceTimer11);
            this.Controls.Add(this.deviceTimer10);
            this.Controls.Add(this.deviceTimer9);
            this.Controls.Add(this.deviceTimer8);
            this.Controls.Add(this.deviceTimer7);
            this.Controls.Add(this.deviceTimer6);
            this.Controls.Add(this.deviceTimer5);
            this.Controls.Add(this.deviceTimer4);
            this.Controls.Add(this.deviceTimer3);
            this.Controls.Add(this.deviceTimer2);
            this.Controls.Add(this.deviceTimer1);
            this.Controls.Add(this.deviceAlarmLamp32);
            this.Controls.Add(this.deviceAlarmLamp31);
            this.Controls.Add(this.deviceAlarmLamp30);
            this.Controls.Add(this.deviceAlarmLamp29);
            this.Controls.Add(this.deviceAlarmLamp28);
            this.Controls.Add(this.deviceAlarmLamp27);
            this.Controls.Add(this.deviceAlarmLamp26);
            this.Controls.Add(this.deviceAlarmLamp25);
            this.Controls.Add(this.deviceAlarmLamp24);
            this.Controls.Add(this.deviceAlarmLamp23);
            this.Controls.Add(this.deviceAlarmLamp22);
            this.Controls.Add(this.deviceAlarmLamp21);
            this.Controls.Add(this.deviceAlarmLamp20);
            this.Controls.Add(this.deviceAlarmLamp19);
            this.Controls.Add(this.deviceAlarmLamp18);
            this.Controls.Add(this.deviceAlarmLamp17);
            this.Controls.Add(this.deviceAlarmLamp16);
            this.Controls.Add(this.deviceAlarmLamp15);
            this.Controls.Add(this.deviceAlarmLamp14);
            this.Controls.Add(this.deviceAlarmLamp13);
            this.Controls.Add(this.deviceAlarmLamp12);
            this.Controls.Add(this.deviceAlarmLamp11);
            this.Controls.Add(this.deviceAlarmLamp10);
            this.Controls.Add(this.deviceAlarmLamp9);
            this.Controls.Add(this.deviceAlarmLamp8);
            this.Controls.Add(this.deviceAlarmLamp7);
            this.Controls.Add(this.deviceAlarmLamp6);
            this.Controls.Add(this.deviceAlarmLamp5);
            this.Controls.Add(this.deviceAlarmLamp4);
            this.Controls.Add(this.deviceAlarmLamp3);
            this.Controls.Add(this.deviceAlarmLamp2);
            this.Controls.Add(this.deviceAlarmLamp1);
            this.Controls.Add(this.deviceLabelRRA2Vl2);
            this.Controls.Add(this.deviceLabelRRA1Vl2);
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
            this.Controls.Add(this.deviceGaugeRound1);
            this.Name = "UserControlEnuciator";
            this.Size = new System.Drawing.Size(737, 558);
            this.ResumeLayout(false);

        }

        #endregion

        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelRRA2Vl2;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelRRA1Vl2;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound deviceGaugeRound2;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd2Tm;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart2Tm;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd2Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart2Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelZero2Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelRRA2Vl1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd2Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart2Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelZero2Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelRRA2Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelMode2;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelMode1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd1Tm;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd1Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart1Tm;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart1Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelZero1Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelRRA1Vl1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEnd1Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelStart1Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelZero1Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelRRA1Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceGaugeRound deviceGaugeRound1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer32;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer31;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer30;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer29;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer28;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer27;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer26;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer25;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer24;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer23;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer22;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer21;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer20;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer19;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer18;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer17;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer16;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer15;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer14;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer13;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer12;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer11;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer10;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer9;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer8;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer7;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer6;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer5;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer4;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer3;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer2;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp32;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp31;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp30;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp29;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp28;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp27;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp26;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp25;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp24;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp23;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp22;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp21;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp20;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp19;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp18;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp17;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp16;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp15;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp14;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp13;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp12;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp11;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp10;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp9;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp8;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp7;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp6;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp5;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp4;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp3;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp2;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceAlarmLamp deviceAlarmLamp1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelLongZero2Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelLongZero2Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelLongZero1Vl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelLongZero1Text;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabel10;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabel8;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabel6;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEstDays;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelTapeRemaining;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelTapeUsed;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox devicePictureBoxHtEnabled;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox devicePictureBoxBPEnabled;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelBPText;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelHTText;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelBPTmout;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelHtTmout;
    }
}
