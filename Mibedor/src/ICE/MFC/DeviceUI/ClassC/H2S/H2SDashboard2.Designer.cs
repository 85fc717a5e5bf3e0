namespace Mibedor.ICE.MFC.DeviceUI.ClassC.H2S
{
    partial class H2SDashboard2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(H2SDashboard2));
            this.deviceLabelCh2OpStat = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelCh2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelCh1OpStat = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelCh1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelConsecFailures = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelConsecLbl = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelEstDays = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabel10 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelTapeRemaining = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabel8 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelTapeUsed = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabel6 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelLongTapeZero = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabel3 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.devicePictureBoxHtEnabled = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBoxBPEnabled = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBoxHtRemote = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBoxHtLocal = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBoxBPRemote = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBoxBPLocal = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.deviceLabel2 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabel1 = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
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
            this.devicePictureBoxBPScada = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.devicePictureBoxHTScada = new Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox(this.components);
            this.deviceLabelBPTmout = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.deviceLabelHtTmout = new Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel(this.components);
            this.SuspendLayout();
            // 
            // deviceLabelCh2OpStat
            // 
            this.deviceLabelCh2OpStat.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelCh2OpStat.BackgroundImage")));
            this.deviceLabelCh2OpStat.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelCh2OpStat.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelCh2OpStat.BorderWidth = 0;
            this.deviceLabelCh2OpStat.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelCh2OpStat.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelCh2OpStat.IsEnabled = true;
            this.deviceLabelCh2OpStat.Location = new System.Drawing.Point(293, 240);
            this.deviceLabelCh2OpStat.Name = "deviceLabelCh2OpStat";
            this.deviceLabelCh2OpStat.ObjectID = -1;
            this.deviceLabelCh2OpStat.Size = new System.Drawing.Size(100, 23);
            this.deviceLabelCh2OpStat.TabIndex = 156;
            this.deviceLabelCh2OpStat.Text = "Operational";
            this.deviceLabelCh2OpStat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelCh2
            // 
            this.deviceLabelCh2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelCh2.BackgroundImage")));
            this.deviceLabelCh2.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelCh2.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelCh2.BorderWidth = 0;
            this.deviceLabelCh2.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelCh2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelCh2.IsEnabled = true;
            this.deviceLabelCh2.Location = new System.Drawing.Point(127, 240);
            this.deviceLabelCh2.Name = "deviceLabelCh2";
            this.deviceLabelCh2.ObjectID = 586;
            this.deviceLabelCh2.Size = new System.Drawing.Size(160, 23);
            this.deviceLabelCh2.TabIndex = 155;
            this.deviceLabelCh2.Text = "Secondary Channel State";
            this.deviceLabelCh2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelCh1OpStat
            // 
            this.deviceLabelCh1OpStat.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelCh1OpStat.BackgroundImage")));
            this.deviceLabelCh1OpStat.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelCh1OpStat.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelCh1OpStat.BorderWidth = 0;
            this.deviceLabelCh1OpStat.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelCh1OpStat.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabelCh1OpStat.IsEnabled = true;
            this.deviceLabelCh1OpStat.Location = new System.Drawing.Point(293, 212);
            this.deviceLabelCh1OpStat.Name = "deviceLabelCh1OpStat";
            this.deviceLabelCh1OpStat.ObjectID = -1;
            this.deviceLabelCh1OpStat.Size = new System.Drawing.Size(100, 23);
            this.deviceLabelCh1OpStat.TabIndex = 154;
            this.deviceLabelCh1OpStat.Text = "Operational";
            this.deviceLabelCh1OpStat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelCh1
            // 
            this.deviceLabelCh1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelCh1.BackgroundImage")));
            this.deviceLabelCh1.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelCh1.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelCh1.BorderWidth = 0;
            this.deviceLabelCh1.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelCh1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelCh1.IsEnabled = true;
            this.deviceLabelCh1.Location = new System.Drawing.Point(127, 212);
            this.deviceLabelCh1.Name = "deviceLabelCh1";
            this.deviceLabelCh1.ObjectID = 586;
            this.deviceLabelCh1.Size = new System.Drawing.Size(160, 23);
            this.deviceLabelCh1.TabIndex = 153;
            this.deviceLabelCh1.Text = "Primary Channel State";
            this.deviceLabelCh1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelConsecFailures
            // 
            this.deviceLabelConsecFailures.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelConsecFailures.BackgroundImage")));
            this.deviceLabelConsecFailures.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelConsecFailures.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelConsecFailures.BorderWidth = 0;
            this.deviceLabelConsecFailures.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelConsecFailures.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelConsecFailures.IsEnabled = true;
            this.deviceLabelConsecFailures.Location = new System.Drawing.Point(293, 183);
            this.deviceLabelConsecFailures.Name = "deviceLabelConsecFailures";
            this.deviceLabelConsecFailures.ObjectID = -1;
            this.deviceLabelConsecFailures.Size = new System.Drawing.Size(100, 23);
            this.deviceLabelConsecFailures.TabIndex = 152;
            this.deviceLabelConsecFailures.Text = "0";
            this.deviceLabelConsecFailures.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelConsecLbl
            // 
            this.deviceLabelConsecLbl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelConsecLbl.BackgroundImage")));
            this.deviceLabelConsecLbl.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelConsecLbl.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelConsecLbl.BorderWidth = 0;
            this.deviceLabelConsecLbl.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelConsecLbl.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelConsecLbl.IsEnabled = true;
            this.deviceLabelConsecLbl.Location = new System.Drawing.Point(127, 183);
            this.deviceLabelConsecLbl.Name = "deviceLabelConsecLbl";
            this.deviceLabelConsecLbl.ObjectID = 585;
            this.deviceLabelConsecLbl.Size = new System.Drawing.Size(160, 23);
            this.deviceLabelConsecLbl.TabIndex = 151;
            this.deviceLabelConsecLbl.Text = "Consectutive Failures";
            this.deviceLabelConsecLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.deviceLabelEstDays.Location = new System.Drawing.Point(293, 155);
            this.deviceLabelEstDays.Name = "deviceLabelEstDays";
            this.deviceLabelEstDays.ObjectID = -1;
            this.deviceLabelEstDays.Size = new System.Drawing.Size(100, 23);
            this.deviceLabelEstDays.TabIndex = 150;
            this.deviceLabelEstDays.Text = "0.0";
            this.deviceLabelEstDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.deviceLabel10.Location = new System.Drawing.Point(127, 155);
            this.deviceLabel10.Name = "deviceLabel10";
            this.deviceLabel10.ObjectID = 341;
            this.deviceLabel10.Size = new System.Drawing.Size(160, 23);
            this.deviceLabel10.TabIndex = 149;
            this.deviceLabel10.Text = "Est. Time (Days)";
            this.deviceLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.deviceLabelTapeRemaining.Location = new System.Drawing.Point(293, 130);
            this.deviceLabelTapeRemaining.Name = "deviceLabelTapeRemaining";
            this.deviceLabelTapeRemaining.ObjectID = -1;
            this.deviceLabelTapeRemaining.Size = new System.Drawing.Size(100, 23);
            this.deviceLabelTapeRemaining.TabIndex = 148;
            this.deviceLabelTapeRemaining.Text = "0.0";
            this.deviceLabelTapeRemaining.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.deviceLabel8.Location = new System.Drawing.Point(127, 130);
            this.deviceLabel8.Name = "deviceLabel8";
            this.deviceLabel8.ObjectID = 340;
            this.deviceLabel8.Size = new System.Drawing.Size(160, 23);
            this.deviceLabel8.TabIndex = 147;
            this.deviceLabel8.Text = "Tape Remaining (Ft)";
            this.deviceLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.deviceLabelTapeUsed.Location = new System.Drawing.Point(293, 104);
            this.deviceLabelTapeUsed.Name = "deviceLabelTapeUsed";
            this.deviceLabelTapeUsed.ObjectID = -1;
            this.deviceLabelTapeUsed.Size = new System.Drawing.Size(100, 23);
            this.deviceLabelTapeUsed.TabIndex = 146;
            this.deviceLabelTapeUsed.Text = "0.0";
            this.deviceLabelTapeUsed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.deviceLabel6.Location = new System.Drawing.Point(127, 104);
            this.deviceLabel6.Name = "deviceLabel6";
            this.deviceLabel6.ObjectID = 339;
            this.deviceLabel6.Size = new System.Drawing.Size(160, 23);
            this.deviceLabel6.TabIndex = 145;
            this.deviceLabel6.Text = "Tape Used (Ft)";
            this.deviceLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabelLongTapeZero
            // 
            this.deviceLabelLongTapeZero.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelLongTapeZero.BackgroundImage")));
            this.deviceLabelLongTapeZero.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelLongTapeZero.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelLongTapeZero.BorderWidth = 0;
            this.deviceLabelLongTapeZero.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelLongTapeZero.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabelLongTapeZero.IsEnabled = true;
            this.deviceLabelLongTapeZero.Location = new System.Drawing.Point(293, 81);
            this.deviceLabelLongTapeZero.Name = "deviceLabelLongTapeZero";
            this.deviceLabelLongTapeZero.ObjectID = -1;
            this.deviceLabelLongTapeZero.Size = new System.Drawing.Size(100, 23);
            this.deviceLabelLongTapeZero.TabIndex = 144;
            this.deviceLabelLongTapeZero.Text = "0.0";
            this.deviceLabelLongTapeZero.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabel3
            // 
            this.deviceLabel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabel3.BackgroundImage")));
            this.deviceLabel3.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabel3.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabel3.BorderWidth = 0;
            this.deviceLabel3.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabel3.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.deviceLabel3.IsEnabled = true;
            this.deviceLabel3.Location = new System.Drawing.Point(127, 81);
            this.deviceLabel3.Name = "deviceLabel3";
            this.deviceLabel3.ObjectID = 382;
            this.deviceLabel3.Size = new System.Drawing.Size(160, 23);
            this.deviceLabel3.TabIndex = 143;
            this.deviceLabel3.Text = "Long Tape Run Zero";
            this.deviceLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.devicePictureBoxHtEnabled.Location = new System.Drawing.Point(127, 28);
            this.devicePictureBoxHtEnabled.Name = "devicePictureBoxHtEnabled";
            this.devicePictureBoxHtEnabled.ObjectID = -1;
            this.devicePictureBoxHtEnabled.OffImage = Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBoxHtEnabled.OnImage = Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBoxHtEnabled.Size = new System.Drawing.Size(57, 25);
            this.devicePictureBoxHtEnabled.TabIndex = 142;
            this.devicePictureBoxHtEnabled.Text = "Enabled";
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
            this.devicePictureBoxBPEnabled.Location = new System.Drawing.Point(127, 1);
            this.devicePictureBoxBPEnabled.Name = "devicePictureBoxBPEnabled";
            this.devicePictureBoxBPEnabled.ObjectID = -1;
            this.devicePictureBoxBPEnabled.OffImage = Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBoxBPEnabled.OnImage = Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBoxBPEnabled.Size = new System.Drawing.Size(57, 25);
            this.devicePictureBoxBPEnabled.TabIndex = 141;
            this.devicePictureBoxBPEnabled.Text = "Enabled";
            this.devicePictureBoxBPEnabled.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBoxHtRemote
            // 
            this.devicePictureBoxHtRemote.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBoxHtRemote.BackgroundImage")));
            this.devicePictureBoxHtRemote.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBoxHtRemote.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBoxHtRemote.BorderWidth = 0;
            this.devicePictureBoxHtRemote.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBoxHtRemote.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBoxHtRemote.ForeColor = System.Drawing.Color.White;
            this.devicePictureBoxHtRemote.IsEnabled = true;
            this.devicePictureBoxHtRemote.Location = new System.Drawing.Point(342, 28);
            this.devicePictureBoxHtRemote.Name = "devicePictureBoxHtRemote";
            this.devicePictureBoxHtRemote.ObjectID = -1;
            this.devicePictureBoxHtRemote.OffImage = Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBoxHtRemote.OnImage = Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBoxHtRemote.Size = new System.Drawing.Size(57, 25);
            this.devicePictureBoxHtRemote.TabIndex = 140;
            this.devicePictureBoxHtRemote.Text = "Remote";
            this.devicePictureBoxHtRemote.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBoxHtLocal
            // 
            this.devicePictureBoxHtLocal.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBoxHtLocal.BackgroundImage")));
            this.devicePictureBoxHtLocal.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBoxHtLocal.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBoxHtLocal.BorderWidth = 0;
            this.devicePictureBoxHtLocal.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBoxHtLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBoxHtLocal.ForeColor = System.Drawing.Color.White;
            this.devicePictureBoxHtLocal.IsEnabled = true;
            this.devicePictureBoxHtLocal.Location = new System.Drawing.Point(290, 28);
            this.devicePictureBoxHtLocal.Name = "devicePictureBoxHtLocal";
            this.devicePictureBoxHtLocal.ObjectID = -1;
            this.devicePictureBoxHtLocal.OffImage = Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBoxHtLocal.OnImage = Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBoxHtLocal.Size = new System.Drawing.Size(57, 25);
            this.devicePictureBoxHtLocal.TabIndex = 139;
            this.devicePictureBoxHtLocal.Text = "Local";
            this.devicePictureBoxHtLocal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBoxBPRemote
            // 
            this.devicePictureBoxBPRemote.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBoxBPRemote.BackgroundImage")));
            this.devicePictureBoxBPRemote.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBoxBPRemote.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBoxBPRemote.BorderWidth = 0;
            this.devicePictureBoxBPRemote.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBoxBPRemote.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBoxBPRemote.ForeColor = System.Drawing.Color.White;
            this.devicePictureBoxBPRemote.IsEnabled = true;
            this.devicePictureBoxBPRemote.Location = new System.Drawing.Point(342, 1);
            this.devicePictureBoxBPRemote.Name = "devicePictureBoxBPRemote";
            this.devicePictureBoxBPRemote.ObjectID = -1;
            this.devicePictureBoxBPRemote.OffImage = Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBoxBPRemote.OnImage = Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBoxBPRemote.Size = new System.Drawing.Size(57, 25);
            this.devicePictureBoxBPRemote.TabIndex = 137;
            this.devicePictureBoxBPRemote.Text = "Remote";
            this.devicePictureBoxBPRemote.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBoxBPLocal
            // 
            this.devicePictureBoxBPLocal.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBoxBPLocal.BackgroundImage")));
            this.devicePictureBoxBPLocal.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBoxBPLocal.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBoxBPLocal.BorderWidth = 0;
            this.devicePictureBoxBPLocal.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBoxBPLocal.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBoxBPLocal.ForeColor = System.Drawing.Color.White;
            this.devicePictureBoxBPLocal.IsEnabled = true;
            this.devicePictureBoxBPLocal.Location = new System.Drawing.Point(290, 1);
            this.devicePictureBoxBPLocal.Name = "devicePictureBoxBPLocal";
            this.devicePictureBoxBPLocal.ObjectID = -1;
            this.devicePictureBoxBPLocal.OffImage = Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBoxBPLocal.OnImage = Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBoxBPLocal.Size = new System.Drawing.Size(57, 25);
            this.devicePictureBoxBPLocal.TabIndex = 136;
            this.devicePictureBoxBPLocal.Text = "Local";
            this.devicePictureBoxBPLocal.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // deviceLabel2
            // 
            this.deviceLabel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabel2.BackgroundImage")));
            this.deviceLabel2.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabel2.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabel2.BorderWidth = 0;
            this.deviceLabel2.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabel2.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabel2.IsEnabled = true;
            this.deviceLabel2.Location = new System.Drawing.Point(179, 0);
            this.deviceLabel2.Name = "deviceLabel2";
            this.deviceLabel2.ObjectID = 479;
            this.deviceLabel2.Size = new System.Drawing.Size(44, 23);
            this.deviceLabel2.TabIndex = 101;
            this.deviceLabel2.Text = "Bypass";
            this.deviceLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceLabel1
            // 
            this.deviceLabel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabel1.BackgroundImage")));
            this.deviceLabel1.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabel1.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabel1.BorderWidth = 0;
            this.deviceLabel1.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabel1.ForeColor = System.Drawing.Color.LawnGreen;
            this.deviceLabel1.IsEnabled = true;
            this.deviceLabel1.Location = new System.Drawing.Point(179, 27);
            this.deviceLabel1.Name = "deviceLabel1";
            this.deviceLabel1.ObjectID = 478;
            this.deviceLabel1.Size = new System.Drawing.Size(38, 23);
            this.deviceLabel1.TabIndex = 99;
            this.deviceLabel1.Text = "Halt";
            this.deviceLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deviceTimer32
            // 
            this.deviceTimer32.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceTimer32.BackgroundImage")));
            this.deviceTimer32.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceTimer32.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceTimer32.BorderWidth = 0;
            this.deviceTimer32.ForeColor = System.Drawing.Color.Yellow;
            this.deviceTimer32.IsEnabled = true;
            this.deviceTimer32.Location = new System.Drawing.Point(63, 529);
            this.deviceTimer32.Name = "deviceTimer32";
            this.deviceTimer32.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer32.TabIndex = 98;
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
            this.deviceTimer31.Location = new System.Drawing.Point(63, 512);
            this.deviceTimer31.Name = "deviceTimer31";
            this.deviceTimer31.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer31.TabIndex = 97;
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
            this.deviceTimer30.Location = new System.Drawing.Point(63, 495);
            this.deviceTimer30.Name = "deviceTimer30";
            this.deviceTimer30.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer30.TabIndex = 96;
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
            this.deviceTimer29.Location = new System.Drawing.Point(63, 478);
            this.deviceTimer29.Name = "deviceTimer29";
            this.deviceTimer29.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer29.TabIndex = 95;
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
            this.deviceTimer28.Location = new System.Drawing.Point(63, 461);
            this.deviceTimer28.Name = "deviceTimer28";
            this.deviceTimer28.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer28.TabIndex = 94;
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
            this.deviceTimer27.Location = new System.Drawing.Point(63, 444);
            this.deviceTimer27.Name = "deviceTimer27";
            this.deviceTimer27.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer27.TabIndex = 93;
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
            this.deviceTimer26.Location = new System.Drawing.Point(63, 427);
            this.deviceTimer26.Name = "deviceTimer26";
            this.deviceTimer26.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer26.TabIndex = 92;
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
            this.deviceTimer25.Location = new System.Drawing.Point(63, 410);
            this.deviceTimer25.Name = "deviceTimer25";
            this.deviceTimer25.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer25.TabIndex = 91;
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
            this.deviceTimer24.Location = new System.Drawing.Point(63, 392);
            this.deviceTimer24.Name = "deviceTimer24";
            this.deviceTimer24.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer24.TabIndex = 90;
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
            this.deviceTimer23.Location = new System.Drawing.Point(63, 376);
            this.deviceTimer23.Name = "deviceTimer23";
            this.deviceTimer23.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer23.TabIndex = 89;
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
            this.deviceTimer22.Location = new System.Drawing.Point(63, 359);
            this.deviceTimer22.Name = "deviceTimer22";
            this.deviceTimer22.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer22.TabIndex = 88;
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
            this.deviceTimer21.Location = new System.Drawing.Point(63, 342);
            this.deviceTimer21.Name = "deviceTimer21";
            this.deviceTimer21.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer21.TabIndex = 87;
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
            this.deviceTimer20.Location = new System.Drawing.Point(63, 325);
            this.deviceTimer20.Name = "deviceTimer20";
            this.deviceTimer20.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer20.TabIndex = 86;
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
            this.deviceTimer19.Location = new System.Drawing.Point(63, 308);
            this.deviceTimer19.Name = "deviceTimer19";
            this.deviceTimer19.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer19.TabIndex = 85;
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
            this.deviceTimer18.Location = new System.Drawing.Point(63, 291);
            this.deviceTimer18.Name = "deviceTimer18";
            this.deviceTimer18.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer18.TabIndex = 84;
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
            this.deviceTimer17.Location = new System.Drawing.Point(63, 274);
            this.deviceTimer17.Name = "deviceTimer17";
            this.deviceTimer17.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer17.TabIndex = 83;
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
            this.deviceTimer16.Location = new System.Drawing.Point(63, 257);
            this.deviceTimer16.Name = "deviceTimer16";
            this.deviceTimer16.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer16.TabIndex = 82;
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
            this.deviceTimer15.Location = new System.Drawing.Point(63, 240);
            this.deviceTimer15.Name = "deviceTimer15";
            this.deviceTimer15.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer15.TabIndex = 81;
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
            this.deviceTimer14.Location = new System.Drawing.Point(63, 223);
            this.deviceTimer14.Name = "deviceTimer14";
            this.deviceTimer14.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer14.TabIndex = 80;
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
            this.deviceTimer13.Location = new System.Drawing.Point(63, 206);
            this.deviceTimer13.Name = "deviceTimer13";
            this.deviceTimer13.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer13.TabIndex = 79;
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
            this.deviceTimer12.Location = new System.Drawing.Point(63, 189);
            this.deviceTimer12.Name = "deviceTimer12";
            this.deviceTimer12.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer12.TabIndex = 78;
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
            this.deviceTimer11.Location = new System.Drawing.Point(63, 172);
            this.deviceTimer11.Name = "deviceTimer11";
            this.deviceTimer11.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer11.TabIndex = 77;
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
            this.deviceTimer10.Location = new System.Drawing.Point(63, 155);
            this.deviceTimer10.Name = "deviceTimer10";
            this.deviceTimer10.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer10.TabIndex = 76;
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
            this.deviceTimer9.Location = new System.Drawing.Point(63, 138);
            this.deviceTimer9.Name = "deviceTimer9";
            this.deviceTimer9.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer9.TabIndex = 75;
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
            this.deviceTimer8.Location = new System.Drawing.Point(63, 121);
            this.deviceTimer8.Name = "deviceTimer8";
            this.deviceTimer8.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer8.TabIndex = 74;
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
            this.deviceTimer7.Location = new System.Drawing.Point(63, 104);
            this.deviceTimer7.Name = "deviceTimer7";
            this.deviceTimer7.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer7.TabIndex = 73;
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
            this.deviceTimer6.Location = new System.Drawing.Point(63, 87);
            this.deviceTimer6.Name = "deviceTimer6";
            this.deviceTimer6.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer6.TabIndex = 72;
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
            this.deviceTimer5.Location = new System.Drawing.Point(63, 70);
            this.deviceTimer5.Name = "deviceTimer5";
            this.deviceTimer5.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer5.TabIndex = 71;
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
            this.deviceTimer4.Location = new System.Drawing.Point(63, 52);
            this.deviceTimer4.Name = "deviceTimer4";
            this.deviceTimer4.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer4.TabIndex = 70;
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
            this.deviceTimer3.Location = new System.Drawing.Point(63, 35);
            this.deviceTimer3.Name = "deviceTimer3";
            this.deviceTimer3.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer3.TabIndex = 69;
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
            this.deviceTimer2.Location = new System.Drawing.Point(63, 18);
            this.deviceTimer2.Name = "deviceTimer2";
            this.deviceTimer2.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer2.TabIndex = 68;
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
            this.deviceTimer1.Location = new System.Drawing.Point(63, 1);
            this.deviceTimer1.Name = "deviceTimer1";
            this.deviceTimer1.Size = new System.Drawing.Size(58, 18);
            this.deviceTimer1.TabIndex = 67;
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
            this.deviceAlarmLamp32.Location = new System.Drawing.Point(1, 529);
            this.deviceAlarmLamp32.Name = "deviceAlarmLamp32";
            this.deviceAlarmLamp32.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp32.TabIndex = 66;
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
            this.deviceAlarmLamp31.Location = new System.Drawing.Point(1, 512);
            this.deviceAlarmLamp31.Name = "deviceAlarmLamp31";
            this.deviceAlarmLamp31.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp31.TabIndex = 65;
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
            this.deviceAlarmLamp30.Location = new System.Drawing.Point(1, 495);
            this.deviceAlarmLamp30.Name = "deviceAlarmLamp30";
            this.deviceAlarmLamp30.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp30.TabIndex = 64;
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
            this.deviceAlarmLamp29.Location = new System.Drawing.Point(1, 478);
            this.deviceAlarmLamp29.Name = "deviceAlarmLamp29";
            this.deviceAlarmLamp29.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp29.TabIndex = 63;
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
            this.deviceAlarmLamp28.Location = new System.Drawing.Point(1, 461);
            this.deviceAlarmLamp28.Name = "deviceAlarmLamp28";
            this.deviceAlarmLamp28.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp28.TabIndex = 62;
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
            this.deviceAlarmLamp27.Location = new System.Drawing.Point(1, 444);
            this.deviceAlarmLamp27.Name = "deviceAlarmLamp27";
            this.deviceAlarmLamp27.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp27.TabIndex = 61;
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
            this.deviceAlarmLamp26.Location = new System.Drawing.Point(1, 427);
            this.deviceAlarmLamp26.Name = "deviceAlarmLamp26";
            this.deviceAlarmLamp26.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp26.TabIndex = 60;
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
            this.deviceAlarmLamp25.Location = new System.Drawing.Point(1, 410);
            this.deviceAlarmLamp25.Name = "deviceAlarmLamp25";
            this.deviceAlarmLamp25.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp25.TabIndex = 59;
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
            this.deviceAlarmLamp24.Location = new System.Drawing.Point(1, 393);
            this.deviceAlarmLamp24.Name = "deviceAlarmLamp24";
            this.deviceAlarmLamp24.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp24.TabIndex = 58;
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
            this.deviceAlarmLamp23.Location = new System.Drawing.Point(1, 376);
            this.deviceAlarmLamp23.Name = "deviceAlarmLamp23";
            this.deviceAlarmLamp23.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp23.TabIndex = 57;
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
            this.deviceAlarmLamp22.Location = new System.Drawing.Point(1, 359);
            this.deviceAlarmLamp22.Name = "deviceAlarmLamp22";
            this.deviceAlarmLamp22.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp22.TabIndex = 56;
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
            this.deviceAlarmLamp21.Location = new System.Drawing.Point(1, 342);
            this.deviceAlarmLamp21.Name = "deviceAlarmLamp21";
            this.deviceAlarmLamp21.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp21.TabIndex = 55;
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
            this.deviceAlarmLamp20.Location = new System.Drawing.Point(1, 325);
            this.deviceAlarmLamp20.Name = "deviceAlarmLamp20";
            this.deviceAlarmLamp20.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp20.TabIndex = 54;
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
            this.deviceAlarmLamp19.Location = new System.Drawing.Point(1, 308);
            this.deviceAlarmLamp19.Name = "deviceAlarmLamp19";
            this.deviceAlarmLamp19.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp19.TabIndex = 53;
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
            this.deviceAlarmLamp18.Location = new System.Drawing.Point(1, 291);
            this.deviceAlarmLamp18.Name = "deviceAlarmLamp18";
            this.deviceAlarmLamp18.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp18.TabIndex = 52;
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
            this.deviceAlarmLamp17.Location = new System.Drawing.Point(1, 274);
            this.deviceAlarmLamp17.Name = "deviceAlarmLamp17";
            this.deviceAlarmLamp17.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp17.TabIndex = 51;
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
            this.deviceAlarmLamp16.Location = new System.Drawing.Point(1, 257);
            this.deviceAlarmLamp16.Name = "deviceAlarmLamp16";
            this.deviceAlarmLamp16.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp16.TabIndex = 50;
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
            this.deviceAlarmLamp15.Location = new System.Drawing.Point(1, 240);
            this.deviceAlarmLamp15.Name = "deviceAlarmLamp15";
            this.deviceAlarmLamp15.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp15.TabIndex = 49;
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
            this.deviceAlarmLamp14.Location = new System.Drawing.Point(1, 223);
            this.deviceAlarmLamp14.Name = "deviceAlarmLamp14";
            this.deviceAlarmLamp14.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp14.TabIndex = 48;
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
            this.deviceAlarmLamp13.Location = new System.Drawing.Point(1, 206);
            this.deviceAlarmLamp13.Name = "deviceAlarmLamp13";
            this.deviceAlarmLamp13.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp13.TabIndex = 47;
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
            this.deviceAlarmLamp12.Location = new System.Drawing.Point(1, 189);
            this.deviceAlarmLamp12.Name = "deviceAlarmLamp12";
            this.deviceAlarmLamp12.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp12.TabIndex = 46;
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
            this.deviceAlarmLamp11.Location = new System.Drawing.Point(1, 172);
            this.deviceAlarmLamp11.Name = "deviceAlarmLamp11";
            this.deviceAlarmLamp11.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp11.TabIndex = 45;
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
            this.deviceAlarmLamp10.Location = new System.Drawing.Point(1, 155);
            this.deviceAlarmLamp10.Name = "deviceAlarmLamp10";
            this.deviceAlarmLamp10.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp10.TabIndex = 44;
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
            this.deviceAlarmLamp9.Location = new System.Drawing.Point(1, 138);
            this.deviceAlarmLamp9.Name = "deviceAlarmLamp9";
            this.deviceAlarmLamp9.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp9.TabIndex = 43;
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
            this.deviceAlarmLamp8.Location = new System.Drawing.Point(1, 121);
            this.deviceAlarmLamp8.Name = "deviceAlarmLamp8";
            this.deviceAlarmLamp8.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp8.TabIndex = 42;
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
            this.deviceAlarmLamp7.Location = new System.Drawing.Point(1, 104);
            this.deviceAlarmLamp7.Name = "deviceAlarmLamp7";
            this.deviceAlarmLamp7.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp7.TabIndex = 41;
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
            this.deviceAlarmLamp6.Location = new System.Drawing.Point(1, 87);
            this.deviceAlarmLamp6.Name = "deviceAlarmLamp6";
            this.deviceAlarmLamp6.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp6.TabIndex = 40;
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
            this.deviceAlarmLamp5.Location = new System.Drawing.Point(1, 70);
            this.deviceAlarmLamp5.Name = "deviceAlarmLamp5";
            this.deviceAlarmLamp5.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp5.TabIndex = 39;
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
            this.deviceAlarmLamp4.Location = new System.Drawing.Point(1, 53);
            this.deviceAlarmLamp4.Name = "deviceAlarmLamp4";
            this.deviceAlarmLamp4.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp4.TabIndex = 38;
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
            this.deviceAlarmLamp3.Location = new System.Drawing.Point(1, 36);
            this.deviceAlarmLamp3.Name = "deviceAlarmLamp3";
            this.deviceAlarmLamp3.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp3.TabIndex = 37;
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
            this.deviceAlarmLamp2.Location = new System.Drawing.Point(1, 19);
            this.deviceAlarmLamp2.Name = "deviceAlarmLamp2";
            this.deviceAlarmLamp2.Size = new System.Drawing.Size(58, 17);
            this.deviceAlarmLamp2.TabIndex = 36;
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
            this.deviceAlarmLamp1.Location = new System.Drawing.Point(1, 1);
            this.deviceAlarmLamp1.Name = "deviceAlarmLamp1";
            this.deviceAlarmLamp1.Size = new System.Drawing.Size(58, 18);
            this.deviceAlarmLamp1.TabIndex = 35;
            this.deviceAlarmLamp1.Text = "12345678";
            this.deviceAlarmLamp1.Value = false;
            // 
            // devicePictureBoxBPScada
            // 
            this.devicePictureBoxBPScada.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBoxBPScada.BackgroundImage")));
            this.devicePictureBoxBPScada.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBoxBPScada.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBoxBPScada.BorderWidth = 0;
            this.devicePictureBoxBPScada.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBoxBPScada.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBoxBPScada.ForeColor = System.Drawing.Color.White;
            this.devicePictureBoxBPScada.IsEnabled = true;
            this.devicePictureBoxBPScada.Location = new System.Drawing.Point(395, 1);
            this.devicePictureBoxBPScada.Name = "devicePictureBoxBPScada";
            this.devicePictureBoxBPScada.ObjectID = -1;
            this.devicePictureBoxBPScada.OffImage = Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBoxBPScada.OnImage = Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBoxBPScada.Size = new System.Drawing.Size(57, 25);
            this.devicePictureBoxBPScada.TabIndex = 157;
            this.devicePictureBoxBPScada.Text = "SCADA";
            this.devicePictureBoxBPScada.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // devicePictureBoxHTScada
            // 
            this.devicePictureBoxHTScada.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("devicePictureBoxHTScada.BackgroundImage")));
            this.devicePictureBoxHTScada.BorderColorInside = System.Drawing.Color.Empty;
            this.devicePictureBoxHTScada.BorderColorOutside = System.Drawing.Color.Empty;
            this.devicePictureBoxHTScada.BorderWidth = 0;
            this.devicePictureBoxHTScada.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.devicePictureBoxHTScada.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.devicePictureBoxHTScada.ForeColor = System.Drawing.Color.White;
            this.devicePictureBoxHTScada.IsEnabled = true;
            this.devicePictureBoxHTScada.Location = new System.Drawing.Point(395, 29);
            this.devicePictureBoxHTScada.Name = "devicePictureBoxHTScada";
            this.devicePictureBoxHTScada.ObjectID = -1;
            this.devicePictureBoxHTScada.OffImage = Mibedor.ICE.MFC.Properties.Resources.BlackLed;
            this.devicePictureBoxHTScada.OnImage = Mibedor.ICE.MFC.Properties.Resources.RedLed;
            this.devicePictureBoxHTScada.Size = new System.Drawing.Size(57, 25);
            this.devicePictureBoxHTScada.TabIndex = 158;
            this.devicePictureBoxHTScada.Text = "SCADA";
            this.devicePictureBoxHTScada.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // deviceLabelBPTmout
            // 
            this.deviceLabelBPTmout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelBPTmout.BackgroundImage")));
            this.deviceLabelBPTmout.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelBPTmout.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelBPTmout.BorderWidth = 0;
            this.deviceLabelBPTmout.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelBPTmout.ForeColor = System.Drawing.Color.Yellow;
            this.deviceLabelBPTmout.IsEnabled = true;
            this.deviceLabelBPTmout.Location = new System.Drawing.Point(228, 0);
            this.deviceLabelBPTmout.Name = "deviceLabelBPTmout";
            this.deviceLabelBPTmout.ObjectID = -1;
            this.deviceLabelBPTmout.Size = new System.Drawing.Size(58, 23);
            this.deviceLabelBPTmout.TabIndex = 159;
            this.deviceLabelBPTmout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deviceLabelHtTmout
            // 
            this.deviceLabelHtTmout.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("deviceLabelHtTmout.BackgroundImage")));
            this.deviceLabelHtTmout.BorderColorInside = System.Drawing.Color.Empty;
            this.deviceLabelHtTmout.BorderColorOutside = System.Drawing.Color.Empty;
            this.deviceLabelHtTmout.BorderWidth = 0;
            this.deviceLabelHtTmout.Context = Mibedor.Devices.DeviceContext.Hybrid;
            this.deviceLabelHtTmout.ForeColor = System.Drawing.Color.Yellow;
            this.deviceLabelHtTmout.IsEnabled = true;
            this.deviceLabelHtTmout.Location = new System.Drawing.Point(229, 27);
            this.deviceLabelHtTmout.Name = "deviceLabelHtTmout";
            this.deviceLabelHtTmout.ObjectID = -1;
            this.deviceLabelHtTmout.Size = new System.Drawing.Size(58, 23);
            this.deviceLabelHtTmout.TabIndex = 160;
            this.deviceLabelHtTmout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // H2SDashboard2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.deviceLabelHtTmout);
            this.Controls.Add(this.deviceLabelBPTmout);
            this.Controls.Add(this.devicePictureBoxHTScada);
            this.Controls.Add(this.devicePictureBoxBPScada);
            this.Controls.Add(this.deviceLabelCh2OpStat);
            this.Controls.Add(this.deviceLabelCh2);
            this.Controls.Add(this.deviceLabelCh1OpStat);
            this.Controls.Add(this.deviceLabelCh1);
            this.Controls.Add(this.deviceLabelConsecFailures);
            this.Controls.Add(this.deviceLabelConsecLbl);
            this.Controls.Add(this.deviceLabelEstDays);
            this.Controls.Add(this.deviceLabel10);
            this.Controls.Add(this.deviceLabelTapeRemaining);
            this.Controls.Add(this.deviceLabel8);
            this.Controls.Add(this.deviceLabelTapeUsed);
            this.Controls.Add(this.deviceLabel6);
            this.Controls.Add(this.deviceLabelLongTapeZero);
            this.Controls.Add(this.deviceLabel3);
            this.Controls.Add(this.devicePictureBoxHtEnabled);
            this.Controls.Add(this.devicePictureBoxBPEnabled);
            this.Controls.Add(this.devicePictureBoxHtRemote);
            this.Controls.Add(this.devicePictureBoxHtLocal);
            this.Controls.Add(this.devicePictureBoxBPRemote);
            this.Controls.Add(this.devicePictureBoxBPLocal);
            this.Controls.Add(this.deviceLabel2);
            this.Controls.Add(this.deviceLabel1);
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
            this.Name = "H2SDashboard2";
            this.Size = new System.Drawing.Size(897, 619);
            this.ResumeLayout(false);

        }

        #endregion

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
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer2;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer3;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer4;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer5;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer6;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer7;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer8;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer9;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer10;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer11;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer12;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer13;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer14;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer15;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer16;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer17;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer18;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer19;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer20;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer21;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer22;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer23;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer24;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer25;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer26;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer27;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer28;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer29;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer30;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer31;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceTimer deviceTimer32;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabel1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabel2;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox devicePictureBoxBPLocal;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox devicePictureBoxBPRemote;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox devicePictureBoxHtRemote;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox devicePictureBoxHtLocal;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox devicePictureBoxBPEnabled;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox devicePictureBoxHtEnabled;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabel3;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelLongTapeZero;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelTapeUsed;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabel6;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelTapeRemaining;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabel8;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelEstDays;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabel10;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelConsecFailures;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelConsecLbl;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelCh1OpStat;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelCh1;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelCh2OpStat;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelCh2;
        private System.Drawing.BufferedGraphics grafx;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox devicePictureBoxBPScada;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DevicePictureBox devicePictureBoxHTScada;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelBPTmout;
        private Mibedor.ICE.MFC.Decorations.Geometrics.DeviceLabel deviceLabelHtTmout;
    }
}
