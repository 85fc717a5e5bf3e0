namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    partial class UserControlLogicDiagram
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
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Valve #1");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Valve #2");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Valve #3");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Valve #4");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Relay #1");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Relay #2");
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Relay #3");
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("Relay #4");
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setLeadCounttoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leadCounttoolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.modifyTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteGateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonDiags = new System.Windows.Forms.Button();
            this.textBoxEditValueInDiagnostics = new System.Windows.Forms.TextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.listViewOutputs = new System.Windows.Forms.ListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxEvents = new System.Windows.Forms.ComboBox();
            this.textBoxDiagramName = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setLeadCounttoolStripMenuItem,
            this.modifyTypeToolStripMenuItem,
            this.toolStripSeparator1,
            this.deleteGateToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(140, 76);
            // 
            // setLeadCounttoolStripMenuItem
            // 
            this.setLeadCounttoolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.leadCounttoolStripTextBox});
            this.setLeadCounttoolStripMenuItem.Name = "setLeadCounttoolStripMenuItem";
            this.setLeadCounttoolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.setLeadCounttoolStripMenuItem.Text = "Leads";
            this.setLeadCounttoolStripMenuItem.ToolTipText = "Set # of leads for the gate";
            // 
            // leadCounttoolStripTextBox
            // 
            this.leadCounttoolStripTextBox.Name = "leadCounttoolStripTextBox";
            this.leadCounttoolStripTextBox.Size = new System.Drawing.Size(100, 23);
            // 
            // modifyTypeToolStripMenuItem
            // 
            this.modifyTypeToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.edit;
            this.modifyTypeToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
            this.modifyTypeToolStripMenuItem.Name = "modifyTypeToolStripMenuItem";
            this.modifyTypeToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.modifyTypeToolStripMenuItem.Text = "Modify Type";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(136, 6);
            // 
            // deleteGateToolStripMenuItem
            // 
            this.deleteGateToolStripMenuItem.Image = global::Mibedor.ICE.MFC.Properties.Resources.button_cancel;
            this.deleteGateToolStripMenuItem.Name = "deleteGateToolStripMenuItem";
            this.deleteGateToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.deleteGateToolStripMenuItem.Text = "Delete Gate";
            // 
            // buttonDelete
            // 
            this.buttonDelete.BackColor = System.Drawing.Color.Black;
            this.buttonDelete.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.fileclose;
            this.buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonDelete.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonDelete.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDelete.Location = new System.Drawing.Point(844, 0);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(24, 23);
            this.buttonDelete.TabIndex = 1;
            this.buttonDelete.UseVisualStyleBackColor = false;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonDiags
            // 
            this.buttonDiags.BackColor = System.Drawing.Color.Black;
            this.buttonDiags.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.find;
            this.buttonDiags.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonDiags.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDiags.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonDiags.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonDiags.Location = new System.Drawing.Point(401, 0);
            this.buttonDiags.Name = "buttonDiags";
            this.buttonDiags.Size = new System.Drawing.Size(24, 23);
            this.buttonDiags.TabIndex = 2;
            this.buttonDiags.UseVisualStyleBackColor = false;
            this.buttonDiags.Click += new System.EventHandler(this.buttonDiags_Click);
            // 
            // textBoxEditValueInDiagnostics
            // 
            this.textBoxEditValueInDiagnostics.Location = new System.Drawing.Point(34, 114);
            this.textBoxEditValueInDiagnostics.Name = "textBoxEditValueInDiagnostics";
            this.textBoxEditValueInDiagnostics.Size = new System.Drawing.Size(100, 21);
            this.textBoxEditValueInDiagnostics.TabIndex = 3;
            this.textBoxEditValueInDiagnostics.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxEditValueInDiagnostics_KeyDown);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(739, 27);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 234);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // listViewOutputs
            // 
            this.listViewOutputs.BackColor = System.Drawing.Color.Black;
            this.listViewOutputs.CheckBoxes = true;
            this.listViewOutputs.Dock = System.Windows.Forms.DockStyle.Right;
            this.listViewOutputs.ForeColor = System.Drawing.Color.White;
            this.listViewOutputs.HideSelection = false;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            listViewItem7.StateImageIndex = 0;
            listViewItem8.StateImageIndex = 0;
            this.listViewOutputs.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8});
            this.listViewOutputs.Location = new System.Drawing.Point(742, 27);
            this.listViewOutputs.MultiSelect = false;
            this.listViewOutputs.Name = "listViewOutputs";
            this.listViewOutputs.ShowGroups = false;
            this.listViewOutputs.Size = new System.Drawing.Size(130, 234);
            this.listViewOutputs.TabIndex = 6;
            this.listViewOutputs.UseCompatibleStateImageBehavior = false;
            this.listViewOutputs.View = System.Windows.Forms.View.SmallIcon;
            this.listViewOutputs.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewOutputs_ItemChecked);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.buttonDiags);
            this.panel1.Controls.Add(this.comboBoxEvents);
            this.panel1.Controls.Add(this.textBoxDiagramName);
            this.panel1.Controls.Add(this.buttonDelete);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(872, 27);
            this.panel1.TabIndex = 7;
            // 
            // comboBoxEvents
            // 
            this.comboBoxEvents.Dock = System.Windows.Forms.DockStyle.Left;
            this.comboBoxEvents.FormattingEnabled = true;
            this.comboBoxEvents.Location = new System.Drawing.Point(221, 0);
            this.comboBoxEvents.Name = "comboBoxEvents";
            this.comboBoxEvents.Size = new System.Drawing.Size(180, 23);
            this.comboBoxEvents.TabIndex = 4;
            // 
            // textBoxDiagramName
            // 
            this.textBoxDiagramName.Dock = System.Windows.Forms.DockStyle.Left;
            this.textBoxDiagramName.Location = new System.Drawing.Point(0, 0);
            this.textBoxDiagramName.Name = "textBoxDiagramName";
            this.textBoxDiagramName.Size = new System.Drawing.Size(221, 21);
            this.textBoxDiagramName.TabIndex = 3;
            this.textBoxDiagramName.Text = "MMMMMMMMMMMMMMMMMMM";
            this.textBoxDiagramName.TextChanged += new System.EventHandler(this.textBoxDiagramName_TextChanged);
            // 
            // UserControlLogicDiagram
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.textBoxEditValueInDiagnostics);
            this.Controls.Add(this.listViewOutputs);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UserControlLogicDiagram";
            this.Size = new System.Drawing.Size(872, 261);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem setLeadCounttoolStripMenuItem;
        private System.Windows.Forms.ToolStripTextBox leadCounttoolStripTextBox;
        private System.Windows.Forms.ToolStripMenuItem modifyTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteGateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonDiags;
        private System.Windows.Forms.TextBox textBoxEditValueInDiagnostics;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ListView listViewOutputs;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxDiagramName;
        private System.Windows.Forms.ComboBox comboBoxEvents;
   }
}
