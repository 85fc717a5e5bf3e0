/*
 * Edits the calibration of one frequency-output channel: input zero and span, output zero and
 * span, a simulated input and a PWM frequency. SetParameters fills the boxes from the channel
 * while the loading flag holds back sends. After that, any box change runs _sendValue. _sendValue
 * maps the simulated input through _euFrac and _rawFrac and pushes the raw output, plus timing
 * values computed from the frequency box, through App.SetFrequencyOutput. The capture button
 * writes the box values into the channel. OnContentChanged reloads the boxes from the same
 * channel.
 */
using System;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
	internal class UserControlFOCalibrate : Desktop.DeskContent
	{
		/// <summary>
		/// Null until SetParameters receives a channel. Every path that reaches the device checks
		/// it first, so a detached control only edits its own boxes.
		/// </summary>
		private IFrequencyOut channel;
		/// <summary>
		/// True only while SetParameters is filling the boxes.
		/// </summary>
		private bool loading = false;

		public UserControlFOCalibrate()
		{
			InitializeComponent();
			// The five calibration boxes share one handler. The frequency box has its own handler
			// because it also refreshes the actual-frequency label before sending.
			numericUpDownInSim.ValueChanged += new EventHandler(upDown_ValueChanged);
			numericUpDownOutSpan.ValueChanged += new EventHandler(upDown_ValueChanged);
			numericUpDownOutZero.ValueChanged += new EventHandler(upDown_ValueChanged);
			numericUpDownInSpan.ValueChanged += new EventHandler(upDown_ValueChanged);
			numericUpDownInZero.ValueChanged += new EventHandler(upDown_ValueChanged);
			numericUpDownFreq.ValueChanged += new EventHandler(numericUpDownFreq_ValueChanged);
		}

		/// <summary>
		/// Returns -1 when no channel is attached.
		/// </summary>
		public int ParameterOrdinal { get { return channel != null ? channel.Ordinal : -1; } }

		/// <summary>
		/// Populates the controls from the channel. With a null channel, only the stored reference
		/// changes and the controls keep their values.
		/// </summary>
		public void SetParameters(IFrequencyOut pChannel)
		{
			channel = pChannel;
			if (channel != null)
			{
				// While set, the shared ValueChanged handler does not send. Without it, each
				// _setValue below would push a half-loaded set of values to the device.
				loading = true;

				_setValue(numericUpDownOutZero, channel.OutputZero);
				_setValue(numericUpDownOutSpan, channel.OutputSpan);
				_setValue(numericUpDownInZero, channel.InputZero);
				_setValue(numericUpDownInSpan, channel.InputSpan);
				_setValue(numericUpDownFreq, channel.PWMFrequency);
				// Shows the channel's stored frequency, not a value recomputed by
				// CalculateParameters.
				labelActualFreq.Text = channel.PWMFrequency.ToString();

				loading = false;
			}
		}

		public override void OnContentChanged(IDeviceObject pIObj)
		{
			base.OnContentChanged(pIObj);
			// Reloads the controls from the same channel so they show its current values.
			SetParameters(channel);
		}

		public void SendValue()
		{
			// Sends the current box values even when loading is set.
			_sendValue(this);
		}

		private void upDown_ValueChanged(object sender, EventArgs e)
		{
			if (!loading)
				_sendValue(this);
		}

		private void buttonCapture1_Click(object sender, EventArgs e)
		{
			if (channel != null)
			{
				// The five channel writes and the readback sit between BeginUpdate and the closing
				// CancelUpdates and Update of the channel's section. Any new channel write belongs
				// inside this span.
				channel.App.BeginUpdate();
				channel.InputZero = Convert.ToSingle(numericUpDownInZero.Value);
				channel.InputSpan = Convert.ToSingle(numericUpDownInSpan.Value);
				channel.OutputZero = Convert.ToSingle(numericUpDownOutZero.Value);
				channel.OutputSpan = Convert.ToSingle(numericUpDownOutSpan.Value);
				channel.PWMFrequency = Convert.ToSingle(numericUpDownFreq.Value);
				// Shows the value read back from the channel after assignment, not the box value.
				labelActualFreq.Text = channel.PWMFrequency.ToString();

				channel.App.CancelUpdates();
				channel.App.Update(channel.Section);
			}
		}

		private void numericUpDownFreq_ValueChanged(object sender, EventArgs e)
		{
			if (channel != null)
			{
				byte ignore1, ignore2;
				ushort ignore3;
				float freq = Convert.ToSingle(numericUpDownFreq.Value);
				// Only the returned frequency is used, for display. The out values are discarded.
				float actual_freq = channel.CalculateParameters(out ignore1, out ignore2, out ignore3, freq);
				labelActualFreq.Text = actual_freq.ToString();

				_sendValue(this);
			}
		}

		/// <summary>
		/// Clamps into the control's range because assigning Value outside Minimum..Maximum throws.
		/// </summary>
		private static void _setValue(NumericUpDown ud, float value)
		{
			// A NaN or infinite float throws in this conversion before any clamping runs. Example:
			// the output-zero box has a maximum of 1, so a channel value of 1.5 is shown as 1.
			decimal d = Convert.ToDecimal(value);
			if (d < ud.Minimum)
				ud.Value = ud.Minimum;
			else
				if (d > ud.Maximum)
					ud.Value = ud.Maximum;
				else
					ud.Value = d;
		}

		/// <summary>
		/// Simulated input -&gt; fraction of the input range -&gt; raw output in the output range.
		/// The raw value goes to the device and both steps are shown.
		/// </summary>
		private static void _sendValue(UserControlFOCalibrate ctrl)
		{
			if (ctrl.channel != null)
			{
				float euin0 = Convert.ToSingle(ctrl.numericUpDownInZero.Value);
				float euin1 = Convert.ToSingle(ctrl.numericUpDownInSpan.Value);
				float euin = Convert.ToSingle(ctrl.numericUpDownInSim.Value);
				float euout = _euFrac(euin, euin0, euin1);
				float rawout0 = Convert.ToSingle(ctrl.numericUpDownOutZero.Value);
				float rawout1 = Convert.ToSingle(ctrl.numericUpDownOutSpan.Value);
				// Example: input zero 4, span 20 and simulated 24 give a fraction of 1.25. With
				// output zero 0.2 and span 1, that gives 1.2, which is clamped to 1.
				float rawout = _rawFrac(euout, rawout0, rawout1);
				byte intTime;
				byte intDiv;
				ushort highTime;
				// The timing values come from the frequency box on every send, so they follow the
				// box rather than the channel's stored frequency.
				ctrl.channel.CalculateParameters(out intTime, out intDiv, out highTime, Convert.ToSingle(ctrl.numericUpDownFreq.Value));
				ctrl.channel.App.SetFrequencyOutput((uint)ctrl.channel.Ordinal, rawout, intTime, intDiv, highTime);
				ctrl.labelEUFrac1.Text = DTSingle.Format(euout);
				ctrl.labelRawFrac1.Text = DTSingle.Format(rawout);
			}
		}

		/// <summary>
		/// No clamping, so the result can fall outside 0..1. Zero 4, span 20, value 12 gives 0.5.
		/// Equal zero and span give 0 instead of dividing by zero.
		/// </summary>
		private static float _euFrac(float euValue, float zero, float span)
		{
			float d = span - zero;
			float recip = d != 0 ? 1F / d : 0;
			float euFrac = (euValue - zero) * recip;
			return euFrac;
		}

		/// <summary>
		/// Zero 0.2, span 1, fraction 0.5 gives 0.6. Results are clamped to zero..span. If span is
		/// below zero, the second clamp wins and span is returned.
		/// </summary>
		private static float _rawFrac(float euFrac, float zero, float span)
		{
			float d = span - zero;
			float rawValue = d * euFrac + zero;
			if (rawValue < zero)
				rawValue = zero;
			if (rawValue > span)
				rawValue = span;
			return rawValue;
		}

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

		/// <summary>
		/// Runs before the constructor attaches the ValueChanged handlers, so the Value assignments
		/// here send nothing. The input boxes range over ±10,000,000 with 3 decimals. The output
		/// boxes range 0..1 in steps of 0.0001. The frequency box ranges 0.2..100,000,000 and
		/// starts at 1.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonCapture1 = new System.Windows.Forms.Button();
			this.labelRawFrac1 = new System.Windows.Forms.Label();
			this.labelEUFrac1 = new System.Windows.Forms.Label();
			this.numericUpDownInSim = new System.Windows.Forms.NumericUpDown();
			this.dbLabelInSim = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.numericUpDownOutZero = new System.Windows.Forms.NumericUpDown();
			this.dbLabelInSpan = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.numericUpDownInSpan = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownInZero = new System.Windows.Forms.NumericUpDown();
			this.dbLabelInZero = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.dbLabelOutSpan = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.numericUpDownOutSpan = new System.Windows.Forms.NumericUpDown();
			this.dbLabelOutZero = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.numericUpDownFreq = new System.Windows.Forms.NumericUpDown();
			this.dbLabel1 = new Mibedor.ICE.MFC.Decorations.DbLabel();
			this.labelActualFreq = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownInSim)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownOutZero)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownInSpan)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownInZero)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownOutSpan)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFreq)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonCapture1
			// 
			this.buttonCapture1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonCapture1.Location = new System.Drawing.Point(0, 184);
			this.buttonCapture1.Name = "buttonCapture1";
			this.buttonCapture1.Size = new System.Drawing.Size(153, 23);
			this.buttonCapture1.TabIndex = 18;
			this.buttonCapture1.Text = "Capture Settings";
			this.buttonCapture1.UseVisualStyleBackColor = true;
			this.buttonCapture1.Click += new System.EventHandler(this.buttonCapture1_Click);
			// 
			// labelRawFrac1
			// 
			this.labelRawFrac1.Location = new System.Drawing.Point(61, 122);
			this.labelRawFrac1.Name = "labelRawFrac1";
			this.labelRawFrac1.Size = new System.Drawing.Size(28, 18);
			this.labelRawFrac1.TabIndex = 17;
			this.labelRawFrac1.Text = "0.0";
			this.labelRawFrac1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelEUFrac1
			// 
			this.labelEUFrac1.Location = new System.Drawing.Point(116, 60);
			this.labelEUFrac1.Name = "labelEUFrac1";
			this.labelEUFrac1.Size = new System.Drawing.Size(34, 18);
			this.labelEUFrac1.TabIndex = 16;
			this.labelEUFrac1.Text = "0.0";
			this.labelEUFrac1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDownInSim
			// 
			this.numericUpDownInSim.DecimalPlaces = 3;
			this.numericUpDownInSim.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numericUpDownInSim.Location = new System.Drawing.Point(36, 60);
			this.numericUpDownInSim.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.numericUpDownInSim.Minimum = new decimal(new int[] { 10000000, 0, 0, -2147483648 });
			this.numericUpDownInSim.Name = "numericUpDownInSim";
			this.numericUpDownInSim.Size = new System.Drawing.Size(71, 20);
			this.numericUpDownInSim.TabIndex = 10;
			// 
			// dbLabelInSim
			// 
			this.dbLabelInSim.Location = new System.Drawing.Point(38, 44);
			this.dbLabelInSim.Name = "dbLabelInSim";
			this.dbLabelInSim.ObjectID = 556;
			this.dbLabelInSim.Size = new System.Drawing.Size(65, 14);
			this.dbLabelInSim.TabIndex = 11;
			this.dbLabelInSim.Text = "Design";
			this.dbLabelInSim.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// numericUpDownOutZero
			// 
			this.numericUpDownOutZero.DecimalPlaces = 3;
			this.numericUpDownOutZero.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numericUpDownOutZero.Increment = new decimal(new int[] { 1, 0, 0, 262144 });
			this.numericUpDownOutZero.Location = new System.Drawing.Point(2, 99);
			this.numericUpDownOutZero.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownOutZero.Name = "numericUpDownOutZero";
			this.numericUpDownOutZero.Size = new System.Drawing.Size(71, 20);
			this.numericUpDownOutZero.TabIndex = 12;
			// 
			// dbLabelInSpan
			// 
			this.dbLabelInSpan.Location = new System.Drawing.Point(82, 4);
			this.dbLabelInSpan.Name = "dbLabelInSpan";
			this.dbLabelInSpan.ObjectID = 3;
			this.dbLabelInSpan.Size = new System.Drawing.Size(65, 14);
			this.dbLabelInSpan.TabIndex = 22;
			this.dbLabelInSpan.Text = "Design";
			this.dbLabelInSpan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// numericUpDownInSpan
			// 
			this.numericUpDownInSpan.DecimalPlaces = 3;
			this.numericUpDownInSpan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numericUpDownInSpan.Location = new System.Drawing.Point(79, 20);
			this.numericUpDownInSpan.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.numericUpDownInSpan.Minimum = new decimal(new int[] { 10000000, 0, 0, -2147483648 });
			this.numericUpDownInSpan.Name = "numericUpDownInSpan";
			this.numericUpDownInSpan.Size = new System.Drawing.Size(71, 20);
			this.numericUpDownInSpan.TabIndex = 21;
			// 
			// numericUpDownInZero
			// 
			this.numericUpDownInZero.DecimalPlaces = 3;
			this.numericUpDownInZero.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numericUpDownInZero.Location = new System.Drawing.Point(2, 20);
			this.numericUpDownInZero.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
			this.numericUpDownInZero.Minimum = new decimal(new int[] { 10000000, 0, 0, -2147483648 });
			this.numericUpDownInZero.Name = "numericUpDownInZero";
			this.numericUpDownInZero.Size = new System.Drawing.Size(71, 20);
			this.numericUpDownInZero.TabIndex = 19;
			// 
			// dbLabelInZero
			// 
			this.dbLabelInZero.Location = new System.Drawing.Point(5, 4);
			this.dbLabelInZero.Name = "dbLabelInZero";
			this.dbLabelInZero.ObjectID = 2;
			this.dbLabelInZero.Size = new System.Drawing.Size(65, 14);
			this.dbLabelInZero.TabIndex = 20;
			this.dbLabelInZero.Text = "Design";
			this.dbLabelInZero.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dbLabelOutSpan
			// 
			this.dbLabelOutSpan.Location = new System.Drawing.Point(83, 82);
			this.dbLabelOutSpan.Name = "dbLabelOutSpan";
			this.dbLabelOutSpan.ObjectID = 5;
			this.dbLabelOutSpan.Size = new System.Drawing.Size(65, 14);
			this.dbLabelOutSpan.TabIndex = 15;
			this.dbLabelOutSpan.Text = "Design";
			this.dbLabelOutSpan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// numericUpDownOutSpan
			// 
			this.numericUpDownOutSpan.DecimalPlaces = 3;
			this.numericUpDownOutSpan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numericUpDownOutSpan.Increment = new decimal(new int[] { 1, 0, 0, 262144 });
			this.numericUpDownOutSpan.Location = new System.Drawing.Point(79, 99);
			this.numericUpDownOutSpan.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownOutSpan.Name = "numericUpDownOutSpan";
			this.numericUpDownOutSpan.Size = new System.Drawing.Size(71, 20);
			this.numericUpDownOutSpan.TabIndex = 14;
			// 
			// dbLabelOutZero
			// 
			this.dbLabelOutZero.Location = new System.Drawing.Point(5, 82);
			this.dbLabelOutZero.Name = "dbLabelOutZero";
			this.dbLabelOutZero.ObjectID = 4;
			this.dbLabelOutZero.Size = new System.Drawing.Size(65, 14);
			this.dbLabelOutZero.TabIndex = 13;
			this.dbLabelOutZero.Text = "Design";
			this.dbLabelOutZero.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// numericUpDownFreq
			// 
			this.numericUpDownFreq.DecimalPlaces = 2;
			this.numericUpDownFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numericUpDownFreq.Location = new System.Drawing.Point(2, 156);
			this.numericUpDownFreq.Maximum = new decimal(new int[] { 100000000, 0, 0, 0 });
			this.numericUpDownFreq.Minimum = new decimal(new int[] { 2, 0, 0, 65536 });
			this.numericUpDownFreq.Name = "numericUpDownFreq";
			this.numericUpDownFreq.Size = new System.Drawing.Size(148, 20);
			this.numericUpDownFreq.TabIndex = 23;
			this.numericUpDownFreq.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// dbLabel1
			// 
			this.dbLabel1.Location = new System.Drawing.Point(5, 139);
			this.dbLabel1.Name = "dbLabel1";
			this.dbLabel1.ObjectID = 557;
			this.dbLabel1.Size = new System.Drawing.Size(65, 14);
			this.dbLabel1.TabIndex = 24;
			this.dbLabel1.Text = "Design";
			this.dbLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelActualFreq
			// 
			this.labelActualFreq.Location = new System.Drawing.Point(82, 140);
			this.labelActualFreq.Name = "labelActualFreq";
			this.labelActualFreq.Size = new System.Drawing.Size(64, 14);
			this.labelActualFreq.TabIndex = 25;
			this.labelActualFreq.Text = "0";
			this.labelActualFreq.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UserControlFOCalibrate
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Controls.Add(this.labelActualFreq);
			this.Controls.Add(this.numericUpDownFreq);
			this.Controls.Add(this.dbLabel1);
			this.Controls.Add(this.dbLabelInSpan);
			this.Controls.Add(this.numericUpDownInSpan);
			this.Controls.Add(this.numericUpDownInZero);
			this.Controls.Add(this.dbLabelInZero);
			this.Controls.Add(this.buttonCapture1);
			this.Controls.Add(this.labelRawFrac1);
			this.Controls.Add(this.labelEUFrac1);
			this.Controls.Add(this.numericUpDownInSim);
			this.Controls.Add(this.dbLabelOutSpan);
			this.Controls.Add(this.dbLabelInSim);
			this.Controls.Add(this.numericUpDownOutSpan);
			this.Controls.Add(this.numericUpDownOutZero);
			this.Controls.Add(this.dbLabelOutZero);
			this.Name = "UserControlFOCalibrate";
			this.Size = new System.Drawing.Size(153, 207);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownInSim)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownOutZero)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownInSpan)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownInZero)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownOutSpan)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFreq)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button buttonCapture1;
		private System.Windows.Forms.Label labelRawFrac1;
		private System.Windows.Forms.Label labelEUFrac1;
		/// <summary>
		/// Never loaded from or written to the channel. It only feeds the simulated input to
		/// _sendValue.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numericUpDownInSim;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelInSim;
		private System.Windows.Forms.NumericUpDown numericUpDownOutZero;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelInSpan;
		private System.Windows.Forms.NumericUpDown numericUpDownInSpan;
		private System.Windows.Forms.NumericUpDown numericUpDownInZero;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelInZero;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelOutSpan;
		private System.Windows.Forms.NumericUpDown numericUpDownOutSpan;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabelOutZero;
		private System.Windows.Forms.NumericUpDown numericUpDownFreq;
		private Mibedor.ICE.MFC.Decorations.DbLabel dbLabel1;
		private System.Windows.Forms.Label labelActualFreq;
	}
}
