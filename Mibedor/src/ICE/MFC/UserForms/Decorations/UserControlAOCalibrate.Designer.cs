namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    partial class UserControlAOCalibrate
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

        private void InitializeComponent()
        {
            this.buttonCapture1 = new System.Windows.Forms.Button();
            this.labelRawFrac1 = new System.Windows.Forms.Label();
            this.labelEUFrac1 = new System.Windows.Forms.Label();
            this.numericUpDownInSim = new System.Windows.Forms.NumericUpDown();
            this.dbLabelInSim = new global::Mibedor.ICE.MFC.Decorations.DbLabel();
            this.numericUpDownOutZero = new System.Windows.Forms.NumericUpDown();
            this.dbLabelInSpan = new global::Mibedor.ICE.MFC.Decorations.DbLabel();
            this.numericUpDownInSpan = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownInZero = new System.Windows.Forms.NumericUpDown();
            this.dbLabelInZero = new global::Mibedor.ICE.MFC.Decorations.DbLabel();
            this.dbLabelOutSpan = new global::Mibedor.ICE.MFC.Decorations.DbLabel();
            this.numericUpDownOutSpan = new System.Windows.Forms.NumericUpDown();
            this.dbLabelOutZero = new global::Mibedor.ICE.MFC.Decorations.DbLabel();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInSim)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOutZero)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInSpan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInZero)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOutSpan)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCapture1
            // 
            this.buttonCapture1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonCapture1.Location = new System.Drawing.Point(0, 141);
            this.buttonCapture1.Name = "buttonCapture1";
            this.buttonCapture1.Size = new System.Drawing.Size(151, 23);
            this.buttonCapture1.TabIndex = 18;
            this.buttonCapture1.Text = "Capture Settings";
            this.buttonCapture1.UseVisualStyleBackColor = true;
            this.buttonCapture1.Click += new System.EventHandler(this.buttonCapture1_Click);
            // 
            // labelRawFrac1
            // 
            this.labelRawFrac1.Location = new System.Drawing.Point(60, 122);
            this.labelRawFrac1.Name = "labelRawFrac1";
            this.labelRawFrac1.Size = new System.Drawing.Size(28, 18);
            this.labelRawFrac1.TabIndex = 17;
            this.labelRawFrac1.Text = "0.0";
            this.labelRawFrac1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelEUFrac1
            // 
            this.labelEUFrac1.Location = new System.Drawing.Point(115, 60);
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
            this.numericUpDownInSim.Location = new System.Drawing.Point(35, 60);
            this.numericUpDownInSim.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDownInSim.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.numericUpDownInSim.Name = "numericUpDownInSim";
            this.numericUpDownInSim.Size = new System.Drawing.Size(71, 20);
            this.numericUpDownInSim.TabIndex = 10;
            // 
            // dbLabelInSim
            // 
            this.dbLabelInSim.Location = new System.Drawing.Point(37, 44);
            this.dbLabelInSim.Name = "dbLabelInSim";
            this.dbLabelInSim.ObjectID = 556;
            this.dbLabelInSim.Size = new System.Drawing.Size(65, 14);
            this.dbLabelInSim.TabIndex = 11;
            this.dbLabelInSim.Text = "Design";
            // 
            // numericUpDownOutZero
            // 
            this.numericUpDownOutZero.DecimalPlaces = 4;
            this.numericUpDownOutZero.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownOutZero.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.numericUpDownOutZero.Location = new System.Drawing.Point(1, 99);
            this.numericUpDownOutZero.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownOutZero.Name = "numericUpDownOutZero";
            this.numericUpDownOutZero.Size = new System.Drawing.Size(71, 20);
            this.numericUpDownOutZero.TabIndex = 12;
            // 
            // dbLabelInSpan
            // 
            this.dbLabelInSpan.Location = new System.Drawing.Point(81, 4);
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
            this.numericUpDownInSpan.Location = new System.Drawing.Point(78, 20);
            this.numericUpDownInSpan.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDownInSpan.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.numericUpDownInSpan.Name = "numericUpDownInSpan";
            this.numericUpDownInSpan.Size = new System.Drawing.Size(71, 20);
            this.numericUpDownInSpan.TabIndex = 21;
            // 
            // numericUpDownInZero
            // 
            this.numericUpDownInZero.DecimalPlaces = 3;
            this.numericUpDownInZero.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownInZero.Location = new System.Drawing.Point(1, 20);
            this.numericUpDownInZero.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numericUpDownInZero.Minimum = new decimal(new int[] {
            10000000,
            0,
            0,
            -2147483648});
            this.numericUpDownInZero.Name = "numericUpDownInZero";
            this.numericUpDownInZero.Size = new System.Drawing.Size(71, 20);
            this.numericUpDownInZero.TabIndex = 19;
            // 
            // dbLabelInZero
            // 
            this.dbLabelInZero.Location = new System.Drawing.Point(4, 4);
            this.dbLabelInZero.Name = "dbLabelInZero";
            this.dbLabelInZero.ObjectID = 2;
            this.dbLabelInZero.Size = new System.Drawing.Size(65, 14);
            this.dbLabelInZero.TabIndex = 20;
            this.dbLabelInZero.Text = "Design";
            this.dbLabelInZero.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dbLabelOutSpan
            // 
            this.dbLabelOutSpan.Location = new System.Drawing.Point(82, 82);
            this.dbLabelOutSpan.Name = "dbLabelOutSpan";
            this.dbLabelOutSpan.ObjectID = 5;
            this.dbLabelOutSpan.Size = new System.Drawing.Size(65, 14);
            this.dbLabelOutSpan.TabIndex = 15;
            this.dbLabelOutSpan.Text = "Design";
            this.dbLabelOutSpan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numericUpDownOutSpan
            // 
            this.numericUpDownOutSpan.DecimalPlaces = 4;
            this.numericUpDownOutSpan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numericUpDownOutSpan.Increment = new decimal(new int[] {
            1,
            0,
            0,
            262144});
            this.numericUpDownOutSpan.Location = new System.Drawing.Point(78, 99);
            this.numericUpDownOutSpan.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownOutSpan.Name = "numericUpDownOutSpan";
            this.numericUpDownOutSpan.Size = new System.Drawing.Size(71, 20);
            this.numericUpDownOutSpan.TabIndex = 14;
            // 
            // dbLabelOutZero
            // 
            this.dbLabelOutZero.Location = new System.Drawing.Point(4, 82);
            this.dbLabelOutZero.Name = "dbLabelOutZero";
            this.dbLabelOutZero.ObjectID = 4;
            this.dbLabelOutZero.Size = new System.Drawing.Size(65, 14);
            this.dbLabelOutZero.TabIndex = 13;
            this.dbLabelOutZero.Text = "Design";
            this.dbLabelOutZero.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UserControlAOCalibrate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
            this.Name = "UserControlAOCalibrate";
            this.Size = new System.Drawing.Size(151, 164);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInSim)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOutZero)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInSpan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInZero)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOutSpan)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonCapture1;
        private System.Windows.Forms.Label labelRawFrac1;
        private System.Windows.Forms.Label labelEUFrac1;
        private System.Windows.Forms.NumericUpDown numericUpDownInSim;
        private global::Mibedor.ICE.MFC.Decorations.DbLabel dbLabelInSim;
        private System.Windows.Forms.NumericUpDown numericUpDownOutZero;
        private global::Mibedor.ICE.MFC.Decorations.DbLabel dbLabelInSpan;
        private System.Windows.Forms.NumericUpDown numericUpDownInSpan;
        private System.Windows.Forms.NumericUpDown numericUpDownInZero;
        private global::Mibedor.ICE.MFC.Decorations.DbLabel dbLabelInZero;
        private global::Mibedor.ICE.MFC.Decorations.DbLabel dbLabelOutSpan;
        private System.Windows.Forms.NumericUpDown numericUpDownOutSpan;
        private global::Mibedor.ICE.MFC.Decorations.DbLabel dbLabelOutZero;
    }
}
