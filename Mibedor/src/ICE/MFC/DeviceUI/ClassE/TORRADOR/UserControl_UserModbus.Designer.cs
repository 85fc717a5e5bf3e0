namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
	partial class UserControl_UserModbus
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
			this.button_VariableOptions = new System.Windows.Forms.Button();
			this.textBox_ModbusEntry1 = new System.Windows.Forms.TextBox();
			this.comboBox_ModbusOptions = new System.Windows.Forms.ComboBox();
			this.label_ModbusDisplay1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.labelArchivesTitle = new System.Windows.Forms.Label();
			this.panel_ModbusTableContainer = new System.Windows.Forms.Panel();
			this.button_DragAndDropIcon = new System.Windows.Forms.Button();
			this.panel_VarOptionsMenu = new System.Windows.Forms.Panel();
			this.panel_VarMenuTopBar = new System.Windows.Forms.Panel();
			this.button2 = new System.Windows.Forms.Button();
			this.button_HideVarMenu = new System.Windows.Forms.Button();
			this.label_VarOptions = new System.Windows.Forms.Label();
			this.treeView_DeviceDatabase = new System.Windows.Forms.TreeView();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.panel1.SuspendLayout();
			this.panel_ModbusTableContainer.SuspendLayout();
			this.panel_VarOptionsMenu.SuspendLayout();
			this.panel_VarMenuTopBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.button_VariableOptions);
			this.panel1.Controls.Add(this.textBox_ModbusEntry1);
			this.panel1.Controls.Add(this.comboBox_ModbusOptions);
			this.panel1.Controls.Add(this.label_ModbusDisplay1);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.labelArchivesTitle);
			this.panel1.Location = new System.Drawing.Point(9, 5);
			this.panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1462, 144);
			this.panel1.TabIndex = 0;
			// 
			// button_VariableOptions
			// 
			this.button_VariableOptions.BackColor = System.Drawing.Color.White;
			this.button_VariableOptions.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
			this.button_VariableOptions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.button_VariableOptions.FlatAppearance.BorderSize = 0;
			this.button_VariableOptions.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.button_VariableOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_VariableOptions.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button_VariableOptions.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
			this.button_VariableOptions.Location = new System.Drawing.Point(4, 92);
			this.button_VariableOptions.Margin = new System.Windows.Forms.Padding(30, 0, 30, 0);
			this.button_VariableOptions.Name = "button_VariableOptions";
			this.button_VariableOptions.Size = new System.Drawing.Size(152, 45);
			this.button_VariableOptions.TabIndex = 9;
			this.button_VariableOptions.TabStop = false;
			this.button_VariableOptions.Text = "Variable Opts";
			this.button_VariableOptions.UseVisualStyleBackColor = false;
			this.button_VariableOptions.Click += new System.EventHandler(this.button_VariableOptions_Click);
			// 
			// textBox_ModbusEntry1
			// 
			this.textBox_ModbusEntry1.Location = new System.Drawing.Point(174, 59);
			this.textBox_ModbusEntry1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.textBox_ModbusEntry1.Name = "textBox_ModbusEntry1";
			this.textBox_ModbusEntry1.Size = new System.Drawing.Size(180, 26);
			this.textBox_ModbusEntry1.TabIndex = 6;
			// 
			// comboBox_ModbusOptions
			// 
			this.comboBox_ModbusOptions.FormattingEnabled = true;
			this.comboBox_ModbusOptions.Location = new System.Drawing.Point(174, 100);
			this.comboBox_ModbusOptions.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.comboBox_ModbusOptions.Name = "comboBox_ModbusOptions";
			this.comboBox_ModbusOptions.Size = new System.Drawing.Size(180, 28);
			this.comboBox_ModbusOptions.TabIndex = 5;
			// 
			// label_ModbusDisplay1
			// 
			this.label_ModbusDisplay1.AutoSize = true;
			this.label_ModbusDisplay1.Location = new System.Drawing.Point(17, 59);
			this.label_ModbusDisplay1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label_ModbusDisplay1.Name = "label_ModbusDisplay1";
			this.label_ModbusDisplay1.Size = new System.Drawing.Size(51, 20);
			this.label_ModbusDisplay1.TabIndex = 4;
			this.label_ModbusDisplay1.Text = "label1";
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Location = new System.Drawing.Point(4, 143);
			this.panel2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(1454, 528);
			this.panel2.TabIndex = 1;
			// 
			// labelArchivesTitle
			// 
			this.labelArchivesTitle.AutoSize = true;
			this.labelArchivesTitle.BackColor = System.Drawing.Color.Transparent;
			this.labelArchivesTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelArchivesTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
			this.labelArchivesTitle.Location = new System.Drawing.Point(3, 15);
			this.labelArchivesTitle.Name = "labelArchivesTitle";
			this.labelArchivesTitle.Size = new System.Drawing.Size(166, 32);
			this.labelArchivesTitle.TabIndex = 3;
			this.labelArchivesTitle.Text = "User Modbus";
			// 
			// panel_ModbusTableContainer
			// 
			this.panel_ModbusTableContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel_ModbusTableContainer.Controls.Add(this.button_DragAndDropIcon);
			this.panel_ModbusTableContainer.Controls.Add(this.panel_VarOptionsMenu);
			this.panel_ModbusTableContainer.Controls.Add(this.treeView1);
			this.panel_ModbusTableContainer.Location = new System.Drawing.Point(9, 148);
			this.panel_ModbusTableContainer.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.panel_ModbusTableContainer.Name = "panel_ModbusTableContainer";
			this.panel_ModbusTableContainer.Size = new System.Drawing.Size(1468, 715);
			this.panel_ModbusTableContainer.TabIndex = 1;
			// 
			// button_DragAndDropIcon
			// 
			this.button_DragAndDropIcon.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.DragAndDropTest2;
			this.button_DragAndDropIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.button_DragAndDropIcon.FlatAppearance.BorderSize = 0;
			this.button_DragAndDropIcon.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.button_DragAndDropIcon.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.button_DragAndDropIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_DragAndDropIcon.Location = new System.Drawing.Point(32, 143);
			this.button_DragAndDropIcon.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.button_DragAndDropIcon.Name = "button_DragAndDropIcon";
			this.button_DragAndDropIcon.Size = new System.Drawing.Size(78, 62);
			this.button_DragAndDropIcon.TabIndex = 4;
			this.button_DragAndDropIcon.UseVisualStyleBackColor = true;
			// 
			// panel_VarOptionsMenu
			// 
			this.panel_VarOptionsMenu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel_VarOptionsMenu.BackColor = System.Drawing.Color.CornflowerBlue;
			this.panel_VarOptionsMenu.Controls.Add(this.panel_VarMenuTopBar);
			this.panel_VarOptionsMenu.Controls.Add(this.treeView_DeviceDatabase);
			this.panel_VarOptionsMenu.Location = new System.Drawing.Point(1083, 35);
			this.panel_VarOptionsMenu.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.panel_VarOptionsMenu.Name = "panel_VarOptionsMenu";
			this.panel_VarOptionsMenu.Size = new System.Drawing.Size(386, 632);
			this.panel_VarOptionsMenu.TabIndex = 3;
			// 
			// panel_VarMenuTopBar
			// 
			this.panel_VarMenuTopBar.BackColor = System.Drawing.Color.CornflowerBlue;
			this.panel_VarMenuTopBar.Controls.Add(this.button2);
			this.panel_VarMenuTopBar.Controls.Add(this.button_HideVarMenu);
			this.panel_VarMenuTopBar.Controls.Add(this.label_VarOptions);
			this.panel_VarMenuTopBar.Location = new System.Drawing.Point(0, 0);
			this.panel_VarMenuTopBar.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.panel_VarMenuTopBar.Name = "panel_VarMenuTopBar";
			this.panel_VarMenuTopBar.Size = new System.Drawing.Size(384, 62);
			this.panel_VarMenuTopBar.TabIndex = 10;
			// 
			// button2
			// 
			this.button2.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.Logo_Text_only__White;
			this.button2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.button2.FlatAppearance.BorderSize = 0;
			this.button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button2.Location = new System.Drawing.Point(18, 9);
			this.button2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(46, 43);
			this.button2.TabIndex = 8;
			this.button2.UseVisualStyleBackColor = true;
			// 
			// button_HideVarMenu
			// 
			this.button_HideVarMenu.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.HideSideMenu_White_100;
			this.button_HideVarMenu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.button_HideVarMenu.FlatAppearance.BorderSize = 0;
			this.button_HideVarMenu.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.button_HideVarMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button_HideVarMenu.Location = new System.Drawing.Point(336, 20);
			this.button_HideVarMenu.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.button_HideVarMenu.Name = "button_HideVarMenu";
			this.button_HideVarMenu.Size = new System.Drawing.Size(28, 31);
			this.button_HideVarMenu.TabIndex = 7;
			this.button_HideVarMenu.UseVisualStyleBackColor = true;
			this.button_HideVarMenu.Click += new System.EventHandler(this.button_HideVarMenu_Click);
			// 
			// label_VarOptions
			// 
			this.label_VarOptions.AutoSize = true;
			this.label_VarOptions.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label_VarOptions.ForeColor = System.Drawing.Color.White;
			this.label_VarOptions.Location = new System.Drawing.Point(111, 22);
			this.label_VarOptions.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label_VarOptions.Name = "label_VarOptions";
			this.label_VarOptions.Size = new System.Drawing.Size(168, 28);
			this.label_VarOptions.TabIndex = 6;
			this.label_VarOptions.Text = "Variable Options";
			// 
			// treeView_DeviceDatabase
			// 
			this.treeView_DeviceDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.treeView_DeviceDatabase.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.treeView_DeviceDatabase.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView_DeviceDatabase.Location = new System.Drawing.Point(0, 60);
			this.treeView_DeviceDatabase.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.treeView_DeviceDatabase.Name = "treeView_DeviceDatabase";
			this.treeView_DeviceDatabase.Size = new System.Drawing.Size(386, 592);
			this.treeView_DeviceDatabase.TabIndex = 0;
			// 
			// treeView1
			// 
			this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView1.Location = new System.Drawing.Point(118, 123);
			this.treeView1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(507, 468);
			this.treeView1.TabIndex = 0;
			// 
			// UserControl_UserModbus
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panel_ModbusTableContainer);
			this.Controls.Add(this.panel1);
			this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
			this.Margin = new System.Windows.Forms.Padding(6);
			this.Name = "UserControl_UserModbus";
			this.Size = new System.Drawing.Size(1478, 871);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel_ModbusTableContainer.ResumeLayout(false);
			this.panel_VarOptionsMenu.ResumeLayout(false);
			this.panel_VarMenuTopBar.ResumeLayout(false);
			this.panel_VarMenuTopBar.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelArchivesTitle;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel_ModbusTableContainer;
		private System.Windows.Forms.ComboBox comboBox_ModbusOptions;
        private System.Windows.Forms.Label label_ModbusDisplay1;
        private System.Windows.Forms.TextBox textBox_ModbusEntry1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.TreeView treeView_DeviceDatabase;
        private System.Windows.Forms.Panel panel_VarOptionsMenu;
        private System.Windows.Forms.Panel panel_VarMenuTopBar;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button_HideVarMenu;
        private System.Windows.Forms.Label label_VarOptions;
        private System.Windows.Forms.Button button_VariableOptions;
        private System.Windows.Forms.Button button_DragAndDropIcon;

	}
}
