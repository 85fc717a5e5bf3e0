namespace Mibedor.ICE.MFC.UserForms.Calculations
{
    partial class FormGPA2145_16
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonDeleteCurrent = new System.Windows.Forms.Button();
            this.comboBoxRecipes = new System.Windows.Forms.ComboBox();
            this.buttonUpdateDb = new System.Windows.Forms.Button();
            this.buttonAddNew = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.nameDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.formulaDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ContentFraction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.molarMassDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.vaporPressureDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.criticalDensityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.liqRelDensityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.liqAbsDensityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gasRelDensityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gasVolDensityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gasDensityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.liqVolume1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.liqVolume2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.liqVolume3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grossHeatingDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.netHeatingDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.labelBasePressure = new System.Windows.Forms.Label();
            this.labelBaseTemperature = new System.Windows.Forms.Label();
            this.textBoxBasePressure = new System.Windows.Forms.TextBox();
            this.textBoxBaseTemperature = new System.Windows.Forms.TextBox();
            this.labelPressureUnits = new System.Windows.Forms.Label();
            this.labelTemperatureUnits = new System.Windows.Forms.Label();
            this.radioButtonFPS = new System.Windows.Forms.RadioButton();
            this.radioButtonSI = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.radioButtonSI);
            this.panel1.Controls.Add(this.radioButtonFPS);
            this.panel1.Controls.Add(this.labelTemperatureUnits);
            this.panel1.Controls.Add(this.labelPressureUnits);
            this.panel1.Controls.Add(this.textBoxBaseTemperature);
            this.panel1.Controls.Add(this.textBoxBasePressure);
            this.panel1.Controls.Add(this.labelBaseTemperature);
            this.panel1.Controls.Add(this.labelBasePressure);
            this.panel1.Controls.Add(this.buttonDeleteCurrent);
            this.panel1.Controls.Add(this.comboBoxRecipes);
            this.panel1.Controls.Add(this.buttonUpdateDb);
            this.panel1.Controls.Add(this.buttonAddNew);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.ForeColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1042, 79);
            this.panel1.TabIndex = 0;
            // 
            // buttonDeleteCurrent
            // 
            this.buttonDeleteCurrent.ForeColor = System.Drawing.Color.Black;
            this.buttonDeleteCurrent.Location = new System.Drawing.Point(108, 13);
            this.buttonDeleteCurrent.Name = "buttonDeleteCurrent";
            this.buttonDeleteCurrent.Size = new System.Drawing.Size(101, 23);
            this.buttonDeleteCurrent.TabIndex = 3;
            this.buttonDeleteCurrent.Text = "Delete Current";
            this.buttonDeleteCurrent.UseVisualStyleBackColor = true;
            // 
            // comboBoxRecipes
            // 
            this.comboBoxRecipes.FormattingEnabled = true;
            this.comboBoxRecipes.Location = new System.Drawing.Point(3, 42);
            this.comboBoxRecipes.Name = "comboBoxRecipes";
            this.comboBoxRecipes.Size = new System.Drawing.Size(206, 21);
            this.comboBoxRecipes.TabIndex = 2;
            this.comboBoxRecipes.SelectedIndexChanged += new System.EventHandler(this.comboBoxRecipes_SelectedIndexChanged);
            this.comboBoxRecipes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxRecipes_KeyDown);
            // 
            // buttonUpdateDb
            // 
            this.buttonUpdateDb.ForeColor = System.Drawing.Color.Black;
            this.buttonUpdateDb.Location = new System.Drawing.Point(251, 13);
            this.buttonUpdateDb.Name = "buttonUpdateDb";
            this.buttonUpdateDb.Size = new System.Drawing.Size(109, 23);
            this.buttonUpdateDb.TabIndex = 1;
            this.buttonUpdateDb.Text = "Update Database";
            this.buttonUpdateDb.UseVisualStyleBackColor = true;
            this.buttonUpdateDb.Click += new System.EventHandler(this.buttonUpdateDb_Click);
            // 
            // buttonAddNew
            // 
            this.buttonAddNew.ForeColor = System.Drawing.Color.Black;
            this.buttonAddNew.Location = new System.Drawing.Point(3, 13);
            this.buttonAddNew.Name = "buttonAddNew";
            this.buttonAddNew.Size = new System.Drawing.Size(89, 23);
            this.buttonAddNew.TabIndex = 0;
            this.buttonAddNew.Text = "Add New";
            this.buttonAddNew.UseVisualStyleBackColor = true;
            this.buttonAddNew.Click += new System.EventHandler(this.buttonAddNew_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewComboBoxColumn,
            this.formulaDataGridViewTextBoxColumn,
            this.ContentFraction,
            this.molarMassDataGridViewTextBoxColumn,
            this.vaporPressureDataGridViewTextBoxColumn,
            this.criticalDensityDataGridViewTextBoxColumn,
            this.liqRelDensityDataGridViewTextBoxColumn,
            this.liqAbsDensityDataGridViewTextBoxColumn,
            this.gasRelDensityDataGridViewTextBoxColumn,
            this.gasVolDensityDataGridViewTextBoxColumn,
            this.gasDensityDataGridViewTextBoxColumn,
            this.liqVolume1DataGridViewTextBoxColumn,
            this.liqVolume2DataGridViewTextBoxColumn,
            this.liqVolume3DataGridViewTextBoxColumn,
            this.grossHeatingDataGridViewTextBoxColumn,
            this.netHeatingDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.bindingSource1;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView1.Location = new System.Drawing.Point(0, 79);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(1042, 301);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            // 
            // nameDataGridViewComboBoxColumn
            // 
            this.nameDataGridViewComboBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewComboBoxColumn.HeaderText = "Name";
            this.nameDataGridViewComboBoxColumn.MaxDropDownItems = 25;
            this.nameDataGridViewComboBoxColumn.Name = "nameDataGridViewComboBoxColumn";
            this.nameDataGridViewComboBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.nameDataGridViewComboBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // formulaDataGridViewTextBoxColumn
            // 
            this.formulaDataGridViewTextBoxColumn.DataPropertyName = "Formula";
            this.formulaDataGridViewTextBoxColumn.HeaderText = "Formula";
            this.formulaDataGridViewTextBoxColumn.Name = "formulaDataGridViewTextBoxColumn";
            this.formulaDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // ContentFraction
            // 
            this.ContentFraction.DataPropertyName = "ContentFraction";
            this.ContentFraction.HeaderText = "Content Fraction";
            this.ContentFraction.Name = "ContentFraction";
            // 
            // molarMassDataGridViewTextBoxColumn
            // 
            this.molarMassDataGridViewTextBoxColumn.DataPropertyName = "MolarMass";
            this.molarMassDataGridViewTextBoxColumn.HeaderText = "MolarMass";
            this.molarMassDataGridViewTextBoxColumn.Name = "molarMassDataGridViewTextBoxColumn";
            // 
            // vaporPressureDataGridViewTextBoxColumn
            // 
            this.vaporPressureDataGridViewTextBoxColumn.DataPropertyName = "VaporPressure";
            this.vaporPressureDataGridViewTextBoxColumn.HeaderText = "VaporPressure";
            this.vaporPressureDataGridViewTextBoxColumn.Name = "vaporPressureDataGridViewTextBoxColumn";
            // 
            // criticalDensityDataGridViewTextBoxColumn
            // 
            this.criticalDensityDataGridViewTextBoxColumn.DataPropertyName = "CriticalDensity";
            this.criticalDensityDataGridViewTextBoxColumn.HeaderText = "CriticalDensity";
            this.criticalDensityDataGridViewTextBoxColumn.Name = "criticalDensityDataGridViewTextBoxColumn";
            // 
            // liqRelDensityDataGridViewTextBoxColumn
            // 
            this.liqRelDensityDataGridViewTextBoxColumn.DataPropertyName = "LiqRelDensity";
            this.liqRelDensityDataGridViewTextBoxColumn.HeaderText = "LiqRelDensity";
            this.liqRelDensityDataGridViewTextBoxColumn.Name = "liqRelDensityDataGridViewTextBoxColumn";
            // 
            // liqAbsDensityDataGridViewTextBoxColumn
            // 
            this.liqAbsDensityDataGridViewTextBoxColumn.DataPropertyName = "LiqAbsDensity";
            this.liqAbsDensityDataGridViewTextBoxColumn.HeaderText = "LiqAbsDensity";
            this.liqAbsDensityDataGridViewTextBoxColumn.Name = "liqAbsDensityDataGridViewTextBoxColumn";
            // 
            // gasRelDensityDataGridViewTextBoxColumn
            // 
            this.gasRelDensityDataGridViewTextBoxColumn.DataPropertyName = "GasRelDensity";
            this.gasRelDensityDataGridViewTextBoxColumn.HeaderText = "GasRelDensity";
            this.gasRelDensityDataGridViewTextBoxColumn.Name = "gasRelDensityDataGridViewTextBoxColumn";
            // 
            // gasVolDensityDataGridViewTextBoxColumn
            // 
            this.gasVolDensityDataGridViewTextBoxColumn.DataPropertyName = "GasVolDensity";
            this.gasVolDensityDataGridViewTextBoxColumn.HeaderText = "GasVolDensity";
            this.gasVolDensityDataGridViewTextBoxColumn.Name = "gasVolDensityDataGridViewTextBoxColumn";
            // 
            // gasDensityDataGridViewTextBoxColumn
            // 
            this.gasDensityDataGridViewTextBoxColumn.DataPropertyName = "GasDensity";
            this.gasDensityDataGridViewTextBoxColumn.HeaderText = "GasDensity";
            this.gasDensityDataGridViewTextBoxColumn.Name = "gasDensityDataGridViewTextBoxColumn";
            // 
            // liqVolume1DataGridViewTextBoxColumn
            // 
            this.liqVolume1DataGridViewTextBoxColumn.DataPropertyName = "LiqVolume1";
            this.liqVolume1DataGridViewTextBoxColumn.HeaderText = "LiqVolume1";
            this.liqVolume1DataGridViewTextBoxColumn.Name = "liqVolume1DataGridViewTextBoxColumn";
            // 
            // liqVolume2DataGridViewTextBoxColumn
            // 
            this.liqVolume2DataGridViewTextBoxColumn.DataPropertyName = "LiqVolume2";
            this.liqVolume2DataGridViewTextBoxColumn.HeaderText = "LiqVolume2";
            this.liqVolume2DataGridViewTextBoxColumn.Name = "liqVolume2DataGridViewTextBoxColumn";
            // 
            // liqVolume3DataGridViewTextBoxColumn
            // 
            this.liqVolume3DataGridViewTextBoxColumn.DataPropertyName = "LiqVolume3";
            this.liqVolume3DataGridViewTextBoxColumn.HeaderText = "LiqVolume3";
            this.liqVolume3DataGridViewTextBoxColumn.Name = "liqVolume3DataGridViewTextBoxColumn";
            // 
            // grossHeatingDataGridViewTextBoxColumn
            // 
            this.grossHeatingDataGridViewTextBoxColumn.DataPropertyName = "GrossHeating";
            this.grossHeatingDataGridViewTextBoxColumn.HeaderText = "GrossHeating";
            this.grossHeatingDataGridViewTextBoxColumn.Name = "grossHeatingDataGridViewTextBoxColumn";
            // 
            // netHeatingDataGridViewTextBoxColumn
            // 
            this.netHeatingDataGridViewTextBoxColumn.DataPropertyName = "NetHeating";
            this.netHeatingDataGridViewTextBoxColumn.HeaderText = "NetHeating";
            this.netHeatingDataGridViewTextBoxColumn.Name = "netHeatingDataGridViewTextBoxColumn";
            // 
            // bindingSource1
            // 
            this.bindingSource1.AllowNew = true;
            this.bindingSource1.DataSource = typeof(Mibedor.Devices.Calculations.GPA2145_Tables.ComponentRecipeConstituent);
            this.bindingSource1.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.bindingSource1_AddingNew);
            this.bindingSource1.DataError += new System.Windows.Forms.BindingManagerDataErrorEventHandler(this.bindingSource1_DataError);
            this.bindingSource1.CurrentChanged += new System.EventHandler(this.bindingSource1_CurrentChanged);
            this.bindingSource1.CurrentItemChanged += new System.EventHandler(this.bindingSource1_CurrentItemChanged);
            this.bindingSource1.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.bindingSource1_ListChanged);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 380);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1042, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 383);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(1042, 278);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Property";
            this.columnHeader1.Width = 400;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            this.columnHeader2.Width = 80;
            // 
            // labelBasePressure
            // 
            this.labelBasePressure.AutoSize = true;
            this.labelBasePressure.Location = new System.Drawing.Point(408, 18);
            this.labelBasePressure.Name = "labelBasePressure";
            this.labelBasePressure.Size = new System.Drawing.Size(75, 13);
            this.labelBasePressure.TabIndex = 4;
            this.labelBasePressure.Text = "Base Pressure";
            // 
            // labelBaseTemperature
            // 
            this.labelBaseTemperature.AutoSize = true;
            this.labelBaseTemperature.Location = new System.Drawing.Point(389, 44);
            this.labelBaseTemperature.Name = "labelBaseTemperature";
            this.labelBaseTemperature.Size = new System.Drawing.Size(94, 13);
            this.labelBaseTemperature.TabIndex = 5;
            this.labelBaseTemperature.Text = "Base Temperature";
            // 
            // textBoxBasePressure
            // 
            this.textBoxBasePressure.Location = new System.Drawing.Point(507, 15);
            this.textBoxBasePressure.Name = "textBoxBasePressure";
            this.textBoxBasePressure.Size = new System.Drawing.Size(100, 20);
            this.textBoxBasePressure.TabIndex = 6;
            this.textBoxBasePressure.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBasePressure_KeyDown);
            // 
            // textBoxBaseTemperature
            // 
            this.textBoxBaseTemperature.Location = new System.Drawing.Point(507, 41);
            this.textBoxBaseTemperature.Name = "textBoxBaseTemperature";
            this.textBoxBaseTemperature.Size = new System.Drawing.Size(100, 20);
            this.textBoxBaseTemperature.TabIndex = 7;
            this.textBoxBaseTemperature.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxBaseTemperature_KeyDown);
            // 
            // labelPressureUnits
            // 
            this.labelPressureUnits.AutoSize = true;
            this.labelPressureUnits.Location = new System.Drawing.Point(633, 18);
            this.labelPressureUnits.Name = "labelPressureUnits";
            this.labelPressureUnits.Size = new System.Drawing.Size(20, 13);
            this.labelPressureUnits.TabIndex = 8;
            this.labelPressureUnits.Text = "psi";
            // 
            // labelTemperatureUnits
            // 
            this.labelTemperatureUnits.AutoSize = true;
            this.labelTemperatureUnits.Location = new System.Drawing.Point(633, 44);
            this.labelTemperatureUnits.Name = "labelTemperatureUnits";
            this.labelTemperatureUnits.Size = new System.Drawing.Size(13, 13);
            this.labelTemperatureUnits.TabIndex = 9;
            this.labelTemperatureUnits.Text = "F";
            // 
            // radioButtonFPS
            // 
            this.radioButtonFPS.AutoSize = true;
            this.radioButtonFPS.Location = new System.Drawing.Point(712, 16);
            this.radioButtonFPS.Name = "radioButtonFPS";
            this.radioButtonFPS.Size = new System.Drawing.Size(163, 17);
            this.radioButtonFPS.TabIndex = 10;
            this.radioButtonFPS.TabStop = true;
            this.radioButtonFPS.Text = "Foot/Pounds/Seconds (FPS)";
            this.radioButtonFPS.UseVisualStyleBackColor = true;
            this.radioButtonFPS.CheckedChanged += new System.EventHandler(this.radioButtonFPS_CheckedChanged);
            // 
            // radioButtonSI
            // 
            this.radioButtonSI.AutoSize = true;
            this.radioButtonSI.Location = new System.Drawing.Point(712, 42);
            this.radioButtonSI.Name = "radioButtonSI";
            this.radioButtonSI.Size = new System.Drawing.Size(144, 17);
            this.radioButtonSI.TabIndex = 11;
            this.radioButtonSI.TabStop = true;
            this.radioButtonSI.Text = "Système international (SI)";
            this.radioButtonSI.UseVisualStyleBackColor = true;
            this.radioButtonSI.CheckedChanged += new System.EventHandler(this.radioButtonSI_CheckedChanged);
            // 
            // FormGPA2145_16
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.Name = "FormGPA2145_16";
            this.Size = new System.Drawing.Size(1042, 661);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.DataGridViewTextBoxColumn sumFactor1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sumFactor2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn compressibilityFactorDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.Button buttonAddNew;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.DataGridViewComboBoxColumn nameDataGridViewComboBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn formulaDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ContentFraction;
        private System.Windows.Forms.DataGridViewTextBoxColumn molarMassDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn vaporPressureDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn criticalDensityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn liqRelDensityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn liqAbsDensityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gasRelDensityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gasVolDensityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gasDensityDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn liqVolume1DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn liqVolume2DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn liqVolume3DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn grossHeatingDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn netHeatingDataGridViewTextBoxColumn;
        private System.Windows.Forms.Button buttonUpdateDb;
        private System.Windows.Forms.ComboBox comboBoxRecipes;
        private System.Windows.Forms.Button buttonDeleteCurrent;
        private System.Windows.Forms.RadioButton radioButtonSI;
        private System.Windows.Forms.RadioButton radioButtonFPS;
        private System.Windows.Forms.Label labelTemperatureUnits;
        private System.Windows.Forms.Label labelPressureUnits;
        private System.Windows.Forms.TextBox textBoxBaseTemperature;
        private System.Windows.Forms.TextBox textBoxBasePressure;
        private System.Windows.Forms.Label labelBaseTemperature;
        private System.Windows.Forms.Label labelBasePressure;
    }
}
