namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    partial class UserControlArchives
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.button_RecsToLoad = new System.Windows.Forms.Button();
            this.textBox_RecNumToLoad = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.checkBox_AllRecsLoaded = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel_optionsBar = new System.Windows.Forms.Panel();
            this.panelTableContainer = new System.Windows.Forms.Panel();
            this.buttonPopout = new System.Windows.Forms.Button();
            this.labelArchivesTitle = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.panel_optionsBar);
            this.panel1.Controls.Add(this.panelTableContainer);
            this.panel1.Controls.Add(this.buttonPopout);
            this.panel1.Controls.Add(this.labelArchivesTitle);
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(711, 514);
            this.panel1.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.button_RecsToLoad);
            this.panel3.Controls.Add(this.textBox_RecNumToLoad);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Location = new System.Drawing.Point(275, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(234, 41);
            this.panel3.TabIndex = 2;
            // 
            // button_RecsToLoad
            // 
            this.button_RecsToLoad.Location = new System.Drawing.Point(152, 10);
            this.button_RecsToLoad.Name = "button_RecsToLoad";
            this.button_RecsToLoad.Size = new System.Drawing.Size(61, 23);
            this.button_RecsToLoad.TabIndex = 2;
            this.button_RecsToLoad.Text = "Apply";
            this.button_RecsToLoad.UseVisualStyleBackColor = true;
            this.button_RecsToLoad.Click += new System.EventHandler(this.button_RecsToLoad_Click);
            // 
            // textBox_RecNumToLoad
            // 
            this.textBox_RecNumToLoad.Location = new System.Drawing.Point(102, 12);
            this.textBox_RecNumToLoad.Name = "textBox_RecNumToLoad";
            this.textBox_RecNumToLoad.Size = new System.Drawing.Size(44, 20);
            this.textBox_RecNumToLoad.TabIndex = 1;
            this.textBox_RecNumToLoad.TextChanged += new System.EventHandler(this.textBox_RecNumToLoad_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label2.Location = new System.Drawing.Point(3, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Records To Load:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.checkBox_AllRecsLoaded);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(128, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(141, 41);
            this.panel2.TabIndex = 0;
            // 
            // checkBox_AllRecsLoaded
            // 
            this.checkBox_AllRecsLoaded.AutoSize = true;
            this.checkBox_AllRecsLoaded.Enabled = false;
            this.checkBox_AllRecsLoaded.Location = new System.Drawing.Point(112, 15);
            this.checkBox_AllRecsLoaded.Name = "checkBox_AllRecsLoaded";
            this.checkBox_AllRecsLoaded.Size = new System.Drawing.Size(15, 14);
            this.checkBox_AllRecsLoaded.TabIndex = 1;
            this.checkBox_AllRecsLoaded.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label1.Location = new System.Drawing.Point(3, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "All Records Loaded:";
            // 
            // panel_optionsBar
            // 
            this.panel_optionsBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_optionsBar.Location = new System.Drawing.Point(4, 49);
            this.panel_optionsBar.Margin = new System.Windows.Forms.Padding(2);
            this.panel_optionsBar.Name = "panel_optionsBar";
            this.panel_optionsBar.Size = new System.Drawing.Size(704, 52);
            this.panel_optionsBar.TabIndex = 0;
            // 
            // panelTableContainer
            // 
            this.panelTableContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTableContainer.Location = new System.Drawing.Point(2, 106);
            this.panelTableContainer.Margin = new System.Windows.Forms.Padding(2);
            this.panelTableContainer.Name = "panelTableContainer";
            this.panelTableContainer.Size = new System.Drawing.Size(709, 409);
            this.panelTableContainer.TabIndex = 4;
            // 
            // buttonPopout
            // 
            this.buttonPopout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPopout.BackColor = System.Drawing.Color.Transparent;
            this.buttonPopout.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.popoutIcon;
            this.buttonPopout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonPopout.FlatAppearance.BorderSize = 0;
            this.buttonPopout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPopout.Location = new System.Drawing.Point(627, 9);
            this.buttonPopout.Margin = new System.Windows.Forms.Padding(2);
            this.buttonPopout.Name = "buttonPopout";
            this.buttonPopout.Size = new System.Drawing.Size(32, 32);
            this.buttonPopout.TabIndex = 3;
            this.buttonPopout.UseVisualStyleBackColor = false;
            this.buttonPopout.Click += new System.EventHandler(this.buttonPopout_Click);
            // 
            // labelArchivesTitle
            // 
            this.labelArchivesTitle.AutoSize = true;
            this.labelArchivesTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelArchivesTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArchivesTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.labelArchivesTitle.Location = new System.Drawing.Point(13, 12);
            this.labelArchivesTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelArchivesTitle.Name = "labelArchivesTitle";
            this.labelArchivesTitle.Size = new System.Drawing.Size(50, 14);
            this.labelArchivesTitle.TabIndex = 2;
            this.labelArchivesTitle.Text = "Archives";
            // 
            // UserControlArchives
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UserControlArchives";
            this.Size = new System.Drawing.Size(713, 517);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelArchivesTitle;
        private System.Windows.Forms.Button buttonPopout;
        private System.Windows.Forms.Panel panelTableContainer;
        private System.Windows.Forms.Panel panel_optionsBar;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox checkBox_AllRecsLoaded;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox textBox_RecNumToLoad;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button_RecsToLoad;



    }
}
