/*
 * Edits the global settings held in BaseUserPreferences in a Windows Forms dialog. These cover
 * units, the time-tick format, login, upload and diagnostics flags, the calculation suite and
 * chart options. OnLoad copies the stored values into the controls while isLoading is set, so the
 * change handlers ignore those programmatic updates. Chart controls and the calculation combo
 * write their setting at once, and chart changes go through UpdateChart to the optional basket so
 * open charts redraw live. Units, time format and the three flags are read only when OK is
 * clicked, and that handler picks DialogResult from didChange.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.MFC.UserForms.Drawing;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.UserForms.Dialogs
{
	internal class DialogUserPreferences : Form
	{
		private Label label1;
		private ComboBox comboBox1;
		private Button buttonOK;
		private ComboBox comboBox2;
		private Label label2;
		private DbGroupBox dbGroupBox1;
		private RadioButton radioButton_ss_ss;
		private RadioButton radioButton_mm_ss_ss;
		private RadioButton radioButton_hh_mm_ss_ss;
		private RadioButton radioButton_ss;
		private RadioButton radioButton_mm_ss;
		private RadioButton radioButton_hh_mm_ss;
		private CheckBox checkBoxPassword;
		private CheckBox checkBoxCalTableUpload;
		private GroupBox groupBox1;
		private Label labelChartBackColor;
		private Button buttonChartBackColor;
		private NumericUpDown numericUpDownYAxisTicks;
		private NumericUpDown numericUpDownXAxisTicks;
		private Label label4;
		private Label label3;
		private Label labelChartGridColor;
		private Button buttonChartGridColor;
		private CheckBox checkBoxFloatCursorText;
		private NumericUpDown numericUpDownYDefault;
		private TextBox textBox1;
		private CheckBox checkBoxGridEnable;
		private ComboBox comboBoxLayoutType;
		private NumericUpDown numericUpDownTraceSpace;
		private Label label5;
		private CheckBox checkBoxShowDiagnostics;
		private Label label6;
		private ComboBox comboBoxCalculations;

		/// <summary>
		/// True only inside OnLoad, so ValueChanged and CheckedChanged events raised by assigning
		/// stored values do not write back or notify the basket.
		/// </summary>
		private bool isLoading = false;
		/// <summary>
		/// Set by UpdateChart for any live chart edit and by buttonOK_Click for committed
		/// differences; it decides whether the dialog returns OK or Cancel.
		/// </summary>
		private bool didChange = false;
        /// <summary>
        /// Stays null with the parameterless constructor; chart edits are then still stored and
        /// counted, but no redraw notice is sent.
        /// </summary>
        private BasketDevice basket = null;

		private IContainer components = null;

		public DialogUserPreferences()
		{
			InitializeComponent();
			// Label texts are set after InitializeComponent because it assigns placeholder text to
			// these labels.
			label1.Text = Units.Category.Temperature.ToString();
			label2.Text = Units.Category.Pressure.ToString();
			label6.Text = Language.Name(910);
		}

		public DialogUserPreferences(BasketDevice pBasket)
		{
			basket = pBasket;
			InitializeComponent();
			label1.Text = Units.Category.Temperature.ToString();
			label2.Text = Units.Category.Pressure.ToString();
			label6.Text = Language.Name(910);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			isLoading = true;

			// Items are added in this fixed order so that list index equals the AnalysisLayoutMode
			// value cast in OnLoad and in comboBoxLayoutType_SelectedIndexChanged.
			comboBoxLayoutType.Items.Clear();
			comboBoxLayoutType.Items.Add("Single Frame (1 Analysis at a time)");
			comboBoxLayoutType.Items.Add("Multi-Frame (All in a line sequence)");
			comboBoxLayoutType.Items.Add("Stacked (All stacked vertically)");
			comboBoxLayoutType.Items.Add("3D Space (3D stacking on the Z axis)");

			Preferences.Populate(comboBox1, Units.Category.Temperature);
			Preferences.Populate(comboBox2, Units.Category.Pressure);

			// Time display format
			switch (BaseUserPreferences.TicksFormat)
			{
				case BaseUserPreferences.TicksDisplayFormat.ss_ss:
					radioButton_ss_ss.Checked = true;
					break;
				case BaseUserPreferences.TicksDisplayFormat.mm_ss_ss:
					radioButton_mm_ss_ss.Checked = true;
					break;
                case BaseUserPreferences.TicksDisplayFormat.hh_mm_ss_ss:
					radioButton_hh_mm_ss_ss.Checked = true;
					break;
				case BaseUserPreferences.TicksDisplayFormat.ss:
					radioButton_ss.Checked = true;
					break;
				case BaseUserPreferences.TicksDisplayFormat.mm_ss:
					radioButton_mm_ss.Checked = true;
					break;
				// Covers hh_mm_ss and any value not listed above.
				default:
					radioButton_hh_mm_ss.Checked = true;
					break;
			}

			checkBoxPassword.Checked = BaseUserPreferences.UsePassword;
			checkBoxCalTableUpload.Checked = BaseUserPreferences.CalTableUpload;
			checkBoxShowDiagnostics.Checked = BaseUserPreferences.ShowDiagnostics;

			labelChartBackColor.BackColor = Color.FromArgb(BaseUserPreferences.ChartBackGroundColor.Argb);
			labelChartGridColor.BackColor = Color.FromArgb(BaseUserPreferences.ChartGridColor.Argb);
			checkBoxGridEnable.Checked = BaseUserPreferences.ChartGridEnable;
			numericUpDownXAxisTicks.Value = Convert.ToDecimal(BaseUserPreferences.ChartXGradMarks);
			numericUpDownYAxisTicks.Value = Convert.ToDecimal(BaseUserPreferences.ChartYGradMarks);
			numericUpDownYDefault.Value = Convert.ToDecimal(BaseUserPreferences.ChartYDefault);

			// Setting NumericUpDown.Value outside Minimum..Maximum throws, so the stored spacing
			// is clamped first and the clamped value is saved back; with the designer range
			// 0..500, a stored 750 becomes 500.
			decimal dVal = Convert.ToDecimal(BaseUserPreferences.ChartTraceSpacing);
			if (dVal < numericUpDownTraceSpace.Minimum)
				BaseUserPreferences.ChartTraceSpacing = Convert.ToSingle(numericUpDownTraceSpace.Minimum);
			else if (dVal > numericUpDownTraceSpace.Maximum)
				BaseUserPreferences.ChartTraceSpacing = Convert.ToSingle(numericUpDownTraceSpace.Maximum);
			numericUpDownTraceSpace.Value = Convert.ToDecimal(BaseUserPreferences.ChartTraceSpacing);

			// The same guard for the layout list: any mode outside 0..3 (four items) is reset to
			// InlineSingle before it is used as SelectedIndex, e.g. a stored 7 becomes
			// InlineSingle.
			Int32 iVal = (Int32)BaseUserPreferences.ChartLayoutMode;
			if (iVal < 0)
				BaseUserPreferences.ChartLayoutMode = BaseUserPreferences.AnalysisLayoutMode.InlineSingle;
			else if (iVal >= comboBoxLayoutType.Items.Count)
				BaseUserPreferences.ChartLayoutMode = BaseUserPreferences.AnalysisLayoutMode.InlineSingle;
			comboBoxLayoutType.SelectedIndex = (Int32)BaseUserPreferences.ChartLayoutMode;

			checkBoxFloatCursorText.Checked = BaseUserPreferences.ChartFloatCursorText;

			// Cleared before the calculations index is assigned, so if that index changes, its
			// SelectedIndexChanged handler runs, stores the same suite and calls
			// basket.OnLanguageChange.
			isLoading = false;

			// The grid colour picker and swatch are shown only while the grid is enabled.
			buttonChartGridColor.Visible = BaseUserPreferences.ChartGridEnable;
			labelChartGridColor.Visible = BaseUserPreferences.ChartGridEnable;

			comboBoxCalculations.SelectedIndex = (Int32)BaseUserPreferences.CalculationsToUse;
		}

		/// <summary>
		/// Commits the non-chart settings, writing each one only when it differs from the stored
		/// value. Preferences.Update reports whether a unit selection changed. Assigning
		/// DialogResult then closes the modal form, and this button is the only close path because
		/// ControlBox is off.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (Preferences.Update(comboBox1, Units.Category.Temperature))
				didChange = true;
			if (Preferences.Update(comboBox2, Units.Category.Pressure))
				didChange = true;

			// Falls back to hh_mm_ss when no radio button is checked, matching the default branch
			// in OnLoad.
			BaseUserPreferences.TicksDisplayFormat tFormat = BaseUserPreferences.TicksDisplayFormat.hh_mm_ss;
			if (radioButton_hh_mm_ss_ss.Checked)
				tFormat = BaseUserPreferences.TicksDisplayFormat.hh_mm_ss_ss;
			else if (radioButton_mm_ss_ss.Checked)
				tFormat = BaseUserPreferences.TicksDisplayFormat.mm_ss_ss;
			else if (radioButton_ss_ss.Checked)
				tFormat = BaseUserPreferences.TicksDisplayFormat.ss_ss;
			else if (radioButton_mm_ss.Checked)
				tFormat = BaseUserPreferences.TicksDisplayFormat.mm_ss;
			else if (radioButton_ss.Checked)
				tFormat = BaseUserPreferences.TicksDisplayFormat.ss;

			if (tFormat != BaseUserPreferences.TicksFormat)
			{
				BaseUserPreferences.TicksFormat = tFormat;
				didChange = true;
			}

			if (checkBoxPassword.Checked != BaseUserPreferences.UsePassword)
			{
				BaseUserPreferences.UsePassword = checkBoxPassword.Checked;
				didChange = true;
			}
			if (checkBoxCalTableUpload.Checked != BaseUserPreferences.CalTableUpload)
			{
				BaseUserPreferences.CalTableUpload = checkBoxCalTableUpload.Checked;
				didChange = true;
			}
			if (checkBoxShowDiagnostics.Checked != BaseUserPreferences.ShowDiagnostics)
			{
				BaseUserPreferences.ShowDiagnostics = checkBoxShowDiagnostics.Checked;
				didChange = true;
			}

			// didChange may already be true from chart edits earlier in the session, so OK is
			// returned even if nothing differs at this point.
			if (didChange)
			{
				DialogResult = DialogResult.OK;
				
			}
			else
				DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Opens a ColorDialog seeded with the stored colour. On OK it stores the chosen ARGB,
		/// repaints the swatch label and notifies the chart. Cancelling leaves everything
		/// untouched.
		/// </summary>
		private void buttonChartBackColor_Click(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				ColorDialog colorDlg = new ColorDialog();

				colorDlg.Color = Color.FromArgb(BaseUserPreferences.ChartBackGroundColor.Argb);
				if (colorDlg.ShowDialog(this) == DialogResult.OK)
				{
					BaseUserPreferences.ChartBackGroundColor.Argb = colorDlg.Color.ToArgb();
					labelChartBackColor.BackColor = Color.FromArgb(BaseUserPreferences.ChartBackGroundColor.Argb);
					UpdateChart(DeskContent.ChartChangeType.BkColor);
				}
			}
		}

		private void buttonChartGridColor_Click(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				ColorDialog colorDlg = new ColorDialog();

				colorDlg.Color = Color.FromArgb(BaseUserPreferences.ChartGridColor.Argb);
				if (colorDlg.ShowDialog(this) == DialogResult.OK)
				{
					BaseUserPreferences.ChartGridColor.Argb = colorDlg.Color.ToArgb();
					labelChartGridColor.BackColor = Color.FromArgb(BaseUserPreferences.ChartGridColor.Argb);
					UpdateChart(DeskContent.ChartChangeType.GridColor);
				}
			}
		}

		/// <summary>
		/// Stores the flag immediately and shows or hides the grid colour controls to match.
		/// </summary>
		private void checkBoxGridEnable_CheckedChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				BaseUserPreferences.ChartGridEnable = checkBoxGridEnable.Checked;
				buttonChartGridColor.Visible = BaseUserPreferences.ChartGridEnable;
				labelChartGridColor.Visible = BaseUserPreferences.ChartGridEnable;
				UpdateChart(DeskContent.ChartChangeType.General);
			}
		}

		private void numericUpDownXAxisTicks_ValueChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				// The decimal spinner value is stored as a float tick count, limited to 2..50 by
				// the designer settings.
				BaseUserPreferences.ChartXGradMarks = Convert.ToSingle(numericUpDownXAxisTicks.Value);
				UpdateChart(DeskContent.ChartChangeType.AxisTicks);
			}
		}

		private void numericUpDownYAxisTicks_ValueChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				BaseUserPreferences.ChartYGradMarks = Convert.ToSingle(numericUpDownYAxisTicks.Value);
				UpdateChart(DeskContent.ChartChangeType.AxisTicks);
			}
		}

		private void numericUpDownYDefault_ValueChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				// Range 0..5000 with one decimal place; the read-only text box beside it labels 0
				// as disabling the default.
				BaseUserPreferences.ChartYDefault = Convert.ToSingle(numericUpDownYDefault.Value);
				UpdateChart(DeskContent.ChartChangeType.YScaling);
			}
		}

		private void checkBoxFloatCursorText_CheckedChanged(object sender, EventArgs e)
		{
			if(!isLoading)
			{
				BaseUserPreferences.ChartFloatCursorText = checkBoxFloatCursorText.Checked;
				UpdateChart(DeskContent.ChartChangeType.General);
			}
		}

		private void comboBoxLayoutType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				// Relies on the item order set in OnLoad; the chart is notified only when the mode
				// actually differs.
				BaseUserPreferences.AnalysisLayoutMode newLayout = (BaseUserPreferences.AnalysisLayoutMode)comboBoxLayoutType.SelectedIndex;
				if(newLayout != BaseUserPreferences.ChartLayoutMode)
				{
					BaseUserPreferences.ChartLayoutMode = newLayout;
					UpdateChart(DeskContent.ChartChangeType.Layout);
				}
			}
		}

		private void numericUpDownTraceSpace_ValueChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				BaseUserPreferences.ChartTraceSpacing = Convert.ToSingle(numericUpDownTraceSpace.Value);
				UpdateChart(DeskContent.ChartChangeType.TraceSpacing);
			}
		}

		/// <summary>
		/// Marks the session as changed even when no basket is attached, then forwards the change
		/// kind so the basket can redraw only what is affected.
		/// </summary>
		private void UpdateChart(DeskContent.ChartChangeType cType)
		{
			didChange = true;
			if (!isLoading && basket != null)
				basket.OnChartingChanged(cType);
		}

		/// <summary>
		/// Only warns the user; the flag itself is saved by buttonOK_Click.
		/// </summary>
		private void checkBoxShowDiagnostics_CheckedChanged(object sender, EventArgs e)
		{
			if (!isLoading)
				System.Windows.Forms.MessageBox.Show("Must close and reload current configuration for this change to take effect", "Notice", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void comboBoxCalculations_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!isLoading)
			{
				// Indexes 0, 1 and 2 map to the items All, GPA and ISO in that order; the suite is
				// saved at once and the basket is asked to refresh its text.
				BaseUserPreferences.CalculationsToUse = (BaseUserPreferences.CalculationSuite)comboBoxCalculations.SelectedIndex;
				if (basket != null)
					basket.OnLanguageChange();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Releases designer-owned components before the base form disposes its controls.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the controls and wires the event handlers used above. It also sets
		/// the spinner ranges that OnLoad relies on: trace spacing 0..500, ticks 2..50 and Y
		/// default 0..5000. BeginInit/EndInit brackets each spinner so its range and value are
		/// applied together.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DialogUserPreferences));
			this.label1 = new Label();
			this.comboBox1 = new ComboBox();
			this.buttonOK = new Button();
			this.comboBox2 = new ComboBox();
			this.label2 = new Label();
			this.checkBoxPassword = new CheckBox();
			this.checkBoxCalTableUpload = new CheckBox();
			this.groupBox1 = new GroupBox();
			this.numericUpDownTraceSpace = new NumericUpDown();
			this.label5 = new Label();
			this.comboBoxLayoutType = new ComboBox();
			this.checkBoxGridEnable = new CheckBox();
			this.textBox1 = new TextBox();
			this.numericUpDownYDefault = new NumericUpDown();
			this.checkBoxFloatCursorText = new CheckBox();
			this.numericUpDownYAxisTicks = new NumericUpDown();
			this.numericUpDownXAxisTicks = new NumericUpDown();
			this.label4 = new Label();
			this.label3 = new Label();
			this.labelChartGridColor = new Label();
			this.buttonChartGridColor = new Button();
			this.labelChartBackColor = new Label();
			this.buttonChartBackColor = new Button();
			this.dbGroupBox1 = new DbGroupBox();
			this.radioButton_ss = new RadioButton();
			this.radioButton_mm_ss = new RadioButton();
			this.radioButton_hh_mm_ss = new RadioButton();
			this.radioButton_ss_ss = new RadioButton();
			this.radioButton_mm_ss_ss = new RadioButton();
			this.radioButton_hh_mm_ss_ss = new RadioButton();
			this.checkBoxShowDiagnostics = new CheckBox();
			this.label6 = new Label();
			this.comboBoxCalculations = new ComboBox();
			this.groupBox1.SuspendLayout();
			((ISupportInitialize)(this.numericUpDownTraceSpace)).BeginInit();
			((ISupportInitialize)(this.numericUpDownYDefault)).BeginInit();
			((ISupportInitialize)(this.numericUpDownYAxisTicks)).BeginInit();
			((ISupportInitialize)(this.numericUpDownXAxisTicks)).BeginInit();
			this.dbGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BorderStyle = BorderStyle.FixedSingle;
			this.label1.Location = new Point(8, 7);
			this.label1.Name = "label1";
			this.label1.Size = new Size(125, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			// 
			// comboBox1
			// 
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new Point(157, 6);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new Size(178, 21);
			this.comboBox1.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new Point(134, 490);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// comboBox2
			// 
			this.comboBox2.FormattingEnabled = true;
			this.comboBox2.Location = new Point(157, 28);
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new Size(178, 21);
			this.comboBox2.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.BorderStyle = BorderStyle.FixedSingle;
			this.label2.Location = new Point(8, 30);
			this.label2.Name = "label2";
			this.label2.Size = new Size(125, 19);
			this.label2.TabIndex = 4;
			this.label2.Text = "label2";
			// 
			// checkBoxPassword
			// 
			this.checkBoxPassword.AutoSize = true;
			this.checkBoxPassword.Location = new Point(8, 241);
			this.checkBoxPassword.Name = "checkBoxPassword";
			this.checkBoxPassword.Size = new Size(137, 17);
			this.checkBoxPassword.TabIndex = 7;
			this.checkBoxPassword.Text = "Enable Login Password";
			this.checkBoxPassword.UseVisualStyleBackColor = true;
			// 
			// checkBoxCalTableUpload
			// 
			this.checkBoxCalTableUpload.AutoSize = true;
			this.checkBoxCalTableUpload.Location = new Point(8, 264);
			this.checkBoxCalTableUpload.Name = "checkBoxCalTableUpload";
			this.checkBoxCalTableUpload.Size = new Size(166, 17);
			this.checkBoxCalTableUpload.TabIndex = 8;
			this.checkBoxCalTableUpload.Text = "Cal. Table Upload with Config";
			this.checkBoxCalTableUpload.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = Color.Silver;
			this.groupBox1.Controls.Add(this.numericUpDownTraceSpace);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.comboBoxLayoutType);
			this.groupBox1.Controls.Add(this.checkBoxGridEnable);
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Controls.Add(this.numericUpDownYDefault);
			this.groupBox1.Controls.Add(this.checkBoxFloatCursorText);
			this.groupBox1.Controls.Add(this.numericUpDownYAxisTicks);
			this.groupBox1.Controls.Add(this.numericUpDownXAxisTicks);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.labelChartGridColor);
			this.groupBox1.Controls.Add(this.buttonChartGridColor);
			this.groupBox1.Controls.Add(this.labelChartBackColor);
			this.groupBox1.Controls.Add(this.buttonChartBackColor);
			this.groupBox1.Location = new Point(14, 315);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(321, 169);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Chart Options";
			// 
			// numericUpDownTraceSpace
			// 
			this.numericUpDownTraceSpace.Location = new Point(6, 43);
			this.numericUpDownTraceSpace.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
			this.numericUpDownTraceSpace.Name = "numericUpDownTraceSpace";
			this.numericUpDownTraceSpace.Size = new Size(62, 20);
			this.numericUpDownTraceSpace.TabIndex = 22;
			this.numericUpDownTraceSpace.ValueChanged += new EventHandler(this.numericUpDownTraceSpace_ValueChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(69, 46);
			this.label5.Name = "label5";
			this.label5.Size = new Size(77, 13);
			this.label5.TabIndex = 21;
			this.label5.Text = "Trace Spacing";
			// 
			// comboBoxLayoutType
			// 
			this.comboBoxLayoutType.Cursor = Cursors.Default;
			this.comboBoxLayoutType.FormattingEnabled = true;
			this.comboBoxLayoutType.Location = new Point(6, 89);
			this.comboBoxLayoutType.Name = "comboBoxLayoutType";
			this.comboBoxLayoutType.Size = new Size(311, 21);
			this.comboBoxLayoutType.TabIndex = 20;
			this.comboBoxLayoutType.SelectedIndexChanged += new EventHandler(this.comboBoxLayoutType_SelectedIndexChanged);
			// 
			// checkBoxGridEnable
			// 
			this.checkBoxGridEnable.AutoSize = true;
			this.checkBoxGridEnable.Location = new Point(6, 116);
			this.checkBoxGridEnable.Name = "checkBoxGridEnable";
			this.checkBoxGridEnable.Size = new Size(81, 17);
			this.checkBoxGridEnable.TabIndex = 19;
			this.checkBoxGridEnable.Text = "Enable Grid";
			this.checkBoxGridEnable.UseVisualStyleBackColor = true;
			this.checkBoxGridEnable.CheckedChanged += new EventHandler(this.checkBoxGridEnable_CheckedChanged);
			// 
			// textBox1
			// 
			this.textBox1.BackColor = Color.Silver;
			this.textBox1.Location = new Point(213, 39);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new Size(104, 36);
			this.textBox1.TabIndex = 18;
			this.textBox1.Text = "Y Axis Scale Default (0 to disable)";
			// 
			// numericUpDownYDefault
			// 
			this.numericUpDownYDefault.DecimalPlaces = 1;
			this.numericUpDownYDefault.Location = new Point(149, 45);
			this.numericUpDownYDefault.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
			this.numericUpDownYDefault.Name = "numericUpDownYDefault";
			this.numericUpDownYDefault.Size = new Size(62, 20);
			this.numericUpDownYDefault.TabIndex = 17;
			this.numericUpDownYDefault.Value = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericUpDownYDefault.ValueChanged += new EventHandler(this.numericUpDownYDefault_ValueChanged);
			// 
			// checkBoxFloatCursorText
			// 
			this.checkBoxFloatCursorText.AutoSize = true;
			this.checkBoxFloatCursorText.Location = new Point(6, 69);
			this.checkBoxFloatCursorText.Name = "checkBoxFloatCursorText";
			this.checkBoxFloatCursorText.Size = new Size(106, 17);
			this.checkBoxFloatCursorText.TabIndex = 14;
			this.checkBoxFloatCursorText.Text = "Float Cursor Text";
			this.checkBoxFloatCursorText.UseVisualStyleBackColor = true;
			this.checkBoxFloatCursorText.CheckedChanged += new EventHandler(this.checkBoxFloatCursorText_CheckedChanged);
			// 
			// numericUpDownYAxisTicks
			// 
			this.numericUpDownYAxisTicks.Location = new Point(149, 17);
			this.numericUpDownYAxisTicks.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.numericUpDownYAxisTicks.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
			this.numericUpDownYAxisTicks.Name = "numericUpDownYAxisTicks";
			this.numericUpDownYAxisTicks.Size = new Size(62, 20);
			this.numericUpDownYAxisTicks.TabIndex = 11;
			this.numericUpDownYAxisTicks.Value = new decimal(new int[] { 2, 0, 0, 0 });
			this.numericUpDownYAxisTicks.ValueChanged += new EventHandler(this.numericUpDownYAxisTicks_ValueChanged);
			// 
			// numericUpDownXAxisTicks
			// 
			this.numericUpDownXAxisTicks.Location = new Point(6, 17);
			this.numericUpDownXAxisTicks.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
			this.numericUpDownXAxisTicks.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
			this.numericUpDownXAxisTicks.Name = "numericUpDownXAxisTicks";
			this.numericUpDownXAxisTicks.Size = new Size(62, 20);
			this.numericUpDownXAxisTicks.TabIndex = 5;
			this.numericUpDownXAxisTicks.Value = new decimal(new int[] { 2, 0, 0, 0 });
			this.numericUpDownXAxisTicks.ValueChanged += new EventHandler(this.numericUpDownXAxisTicks_ValueChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(213, 21);
			this.label4.Name = "label4";
			this.label4.Size = new Size(65, 13);
			this.label4.TabIndex = 10;
			this.label4.Text = "Y Axis Ticks";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(69, 20);
			this.label3.Name = "label3";
			this.label3.Size = new Size(65, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "X Axis Ticks";
			// 
			// labelChartGridColor
			// 
			this.labelChartGridColor.BackColor = Color.White;
			this.labelChartGridColor.Location = new Point(241, 141);
			this.labelChartGridColor.Name = "labelChartGridColor";
			this.labelChartGridColor.Size = new Size(19, 19);
			this.labelChartGridColor.TabIndex = 3;
			// 
			// buttonChartGridColor
			// 
			this.buttonChartGridColor.BackgroundImage = Properties.Resources.edit;
			this.buttonChartGridColor.BackgroundImageLayout = ImageLayout.Zoom;
			this.buttonChartGridColor.Location = new Point(139, 139);
			this.buttonChartGridColor.Name = "buttonChartGridColor";
			this.buttonChartGridColor.Size = new Size(101, 23);
			this.buttonChartGridColor.TabIndex = 2;
			this.buttonChartGridColor.Text = "Grid";
			this.buttonChartGridColor.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.buttonChartGridColor.UseVisualStyleBackColor = true;
			this.buttonChartGridColor.Click += new EventHandler(this.buttonChartGridColor_Click);
			// 
			// labelChartBackColor
			// 
			this.labelChartBackColor.BackColor = Color.Black;
			this.labelChartBackColor.Location = new Point(108, 141);
			this.labelChartBackColor.Name = "labelChartBackColor";
			this.labelChartBackColor.Size = new Size(19, 19);
			this.labelChartBackColor.TabIndex = 1;
			// 
			// buttonChartBackColor
			// 
			this.buttonChartBackColor.BackgroundImage = Properties.Resources.edit;
			this.buttonChartBackColor.BackgroundImageLayout = ImageLayout.Zoom;
			this.buttonChartBackColor.Location = new Point(6, 139);
			this.buttonChartBackColor.Name = "buttonChartBackColor";
			this.buttonChartBackColor.Size = new Size(101, 23);
			this.buttonChartBackColor.TabIndex = 0;
			this.buttonChartBackColor.Text = "Background";
			this.buttonChartBackColor.TextImageRelation = TextImageRelation.TextBeforeImage;
			this.buttonChartBackColor.UseVisualStyleBackColor = true;
			this.buttonChartBackColor.Click += new EventHandler(this.buttonChartBackColor_Click);
			// 
			// dbGroupBox1
			// 
			this.dbGroupBox1.Controls.Add(this.radioButton_ss);
			this.dbGroupBox1.Controls.Add(this.radioButton_mm_ss);
			this.dbGroupBox1.Controls.Add(this.radioButton_hh_mm_ss);
			this.dbGroupBox1.Controls.Add(this.radioButton_ss_ss);
			this.dbGroupBox1.Controls.Add(this.radioButton_mm_ss_ss);
			this.dbGroupBox1.Controls.Add(this.radioButton_hh_mm_ss_ss);
			this.dbGroupBox1.Location = new Point(8, 78);
			this.dbGroupBox1.Name = "dbGroupBox1";
			this.dbGroupBox1.ObjectID = 372;
			this.dbGroupBox1.Size = new Size(327, 157);
			this.dbGroupBox1.TabIndex = 6;
			this.dbGroupBox1.TabStop = false;
			this.dbGroupBox1.Text = "Design";
			// 
			// radioButton_ss
			// 
			this.radioButton_ss.AutoSize = true;
			this.radioButton_ss.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.radioButton_ss.Location = new Point(6, 86);
			this.radioButton_ss.Name = "radioButton_ss";
			this.radioButton_ss.Size = new Size(37, 17);
			this.radioButton_ss.TabIndex = 5;
			this.radioButton_ss.TabStop = true;
			this.radioButton_ss.Text = "ss";
			this.radioButton_ss.UseVisualStyleBackColor = true;
			// 
			// radioButton_mm_ss
			// 
			this.radioButton_mm_ss.AutoSize = true;
			this.radioButton_mm_ss.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.radioButton_mm_ss.Location = new Point(6, 108);
			this.radioButton_mm_ss.Name = "radioButton_mm_ss";
			this.radioButton_mm_ss.Size = new Size(67, 17);
			this.radioButton_mm_ss.TabIndex = 4;
			this.radioButton_mm_ss.TabStop = true;
			this.radioButton_mm_ss.Text = "mm : ss";
			this.radioButton_mm_ss.UseVisualStyleBackColor = true;
			// 
			// radioButton_hh_mm_ss
			// 
			this.radioButton_hh_mm_ss.AutoSize = true;
			this.radioButton_hh_mm_ss.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.radioButton_hh_mm_ss.Location = new Point(6, 130);
			this.radioButton_hh_mm_ss.Name = "radioButton_hh_mm_ss";
			this.radioButton_hh_mm_ss.Size = new Size(93, 17);
			this.radioButton_hh_mm_ss.TabIndex = 3;
			this.radioButton_hh_mm_ss.TabStop = true;
			this.radioButton_hh_mm_ss.Text = "hh : mm : ss";
			this.radioButton_hh_mm_ss.UseVisualStyleBackColor = true;
			// 
			// radioButton_ss_ss
			// 
			this.radioButton_ss_ss.AutoSize = true;
			this.radioButton_ss_ss.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.radioButton_ss_ss.Location = new Point(6, 19);
			this.radioButton_ss_ss.Name = "radioButton_ss_ss";
			this.radioButton_ss_ss.Size = new Size(53, 17);
			this.radioButton_ss_ss.TabIndex = 2;
			this.radioButton_ss_ss.TabStop = true;
			this.radioButton_ss_ss.Text = "ss.ss";
			this.radioButton_ss_ss.UseVisualStyleBackColor = true;
			// 
			// radioButton_mm_ss_ss
			// 
			this.radioButton_mm_ss_ss.AutoSize = true;
			this.radioButton_mm_ss_ss.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.radioButton_mm_ss_ss.Location = new Point(6, 41);
			this.radioButton_mm_ss_ss.Name = "radioButton_mm_ss_ss";
			this.radioButton_mm_ss_ss.Size = new Size(83, 17);
			this.radioButton_mm_ss_ss.TabIndex = 1;
			this.radioButton_mm_ss_ss.TabStop = true;
			this.radioButton_mm_ss_ss.Text = "mm : ss.ss";
			this.radioButton_mm_ss_ss.UseVisualStyleBackColor = true;
			// 
			// radioButton_hh_mm_ss_ss
			// 
			this.radioButton_hh_mm_ss_ss.AutoSize = true;
			this.radioButton_hh_mm_ss_ss.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.radioButton_hh_mm_ss_ss.Location = new Point(6, 63);
			this.radioButton_hh_mm_ss_ss.Name = "radioButton_hh_mm_ss_ss";
			this.radioButton_hh_mm_ss_ss.Size = new Size(109, 17);
			this.radioButton_hh_mm_ss_ss.TabIndex = 0;
			this.radioButton_hh_mm_ss_ss.TabStop = true;
			this.radioButton_hh_mm_ss_ss.Text = "hh : mm : ss.ss";
			this.radioButton_hh_mm_ss_ss.UseVisualStyleBackColor = true;
			// 
			// checkBoxShowDiagnostics
			// 
			this.checkBoxShowDiagnostics.AutoSize = true;
			this.checkBoxShowDiagnostics.Location = new Point(8, 287);
			this.checkBoxShowDiagnostics.Name = "checkBoxShowDiagnostics";
			this.checkBoxShowDiagnostics.Size = new Size(111, 17);
			this.checkBoxShowDiagnostics.TabIndex = 10;
			this.checkBoxShowDiagnostics.Text = "Show Diagnostics";
			this.checkBoxShowDiagnostics.UseVisualStyleBackColor = true;
			this.checkBoxShowDiagnostics.CheckedChanged += new EventHandler(this.checkBoxShowDiagnostics_CheckedChanged);
			// 
			// label6
			// 
			this.label6.BorderStyle = BorderStyle.FixedSingle;
			this.label6.Location = new Point(8, 53);
			this.label6.Name = "label6";
			this.label6.Size = new Size(125, 19);
			this.label6.TabIndex = 11;
			this.label6.Text = "label6";
			// 
			// comboBoxCalculations
			// 
			this.comboBoxCalculations.FormattingEnabled = true;
			this.comboBoxCalculations.Items.AddRange(new object[] { "All", "GPA", "ISO" });
			this.comboBoxCalculations.Location = new Point(157, 51);
			this.comboBoxCalculations.Name = "comboBoxCalculations";
			this.comboBoxCalculations.Size = new Size(178, 21);
			this.comboBoxCalculations.TabIndex = 12;
			this.comboBoxCalculations.SelectedIndexChanged += new EventHandler(this.comboBoxCalculations_SelectedIndexChanged);
			// 
			// DialogUserPreferences
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(350, 522);
			this.ControlBox = false;
			this.Controls.Add(this.comboBoxCalculations);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.checkBoxShowDiagnostics);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.checkBoxCalTableUpload);
			this.Controls.Add(this.checkBoxPassword);
			this.Controls.Add(this.dbGroupBox1);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DialogUserPreferences";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Preferences";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((ISupportInitialize)(this.numericUpDownTraceSpace)).EndInit();
			((ISupportInitialize)(this.numericUpDownYDefault)).EndInit();
			((ISupportInitialize)(this.numericUpDownYAxisTicks)).EndInit();
			((ISupportInitialize)(this.numericUpDownXAxisTicks)).EndInit();
			this.dbGroupBox1.ResumeLayout(false);
			this.dbGroupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
