using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    partial class UserControl_ChangeLog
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
            this.panel_MainContent = new System.Windows.Forms.Panel();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.panel_TopContent = new System.Windows.Forms.Panel();
            this.button_Refresh = new System.Windows.Forms.Button();
            this.button_Clear = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.panel_MainContent.SuspendLayout();
            this.panel_TopContent.SuspendLayout();
            this.SuspendLayout();

            this.panel_MainContent.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right);
            this.panel_MainContent.Controls.Add(this.listBox1);
            this.panel_MainContent.Location = new System.Drawing.Point(3, 137);
            this.panel_MainContent.Name = "panel_MainContent";
            this.panel_MainContent.Size = new System.Drawing.Size(826, 426);
            this.panel_MainContent.TabIndex = 0;

            this.listBox1.BackColor = System.Drawing.Color.White;
            this.listBox1.Dock = DockStyle.Fill;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(826, 426);
            this.listBox1.TabIndex = 0;

            this.panel_TopContent.Controls.Add(this.button_Refresh);
            this.panel_TopContent.Controls.Add(this.button_Clear);
            this.panel_TopContent.Controls.Add(this.label3);
            this.panel_TopContent.Location = new System.Drawing.Point(3, 3);
            this.panel_TopContent.Name = "panel_TopContent";
            this.panel_TopContent.Size = new System.Drawing.Size(826, 129);
            this.panel_TopContent.TabIndex = 1;

            this.button_Refresh.BackColor = System.Drawing.Color.White;
            this.button_Refresh.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
            this.button_Refresh.BackgroundImageLayout = ImageLayout.Stretch;
            this.button_Refresh.FlatAppearance.BorderSize = 0;
            this.button_Refresh.FlatStyle = FlatStyle.Flat;
            this.button_Refresh.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button_Refresh.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.button_Refresh.Location = new System.Drawing.Point(17, 86);
            this.button_Refresh.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.button_Refresh.Name = "button_Refresh";
            this.button_Refresh.Size = new System.Drawing.Size(101, 29);
            this.button_Refresh.TabIndex = 34;
            this.button_Refresh.TabStop = false;
            this.button_Refresh.Text = "Refresh";
            this.button_Refresh.UseVisualStyleBackColor = false;
            this.button_Refresh.Click += new System.EventHandler(this.button_Refresh_Click);

            this.button_Clear.BackColor = System.Drawing.Color.White;
            this.button_Clear.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
            this.button_Clear.BackgroundImageLayout = ImageLayout.Stretch;
            this.button_Clear.FlatAppearance.BorderSize = 0;
            this.button_Clear.FlatStyle = FlatStyle.Flat;
            this.button_Clear.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button_Clear.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.button_Clear.Location = new System.Drawing.Point(127, 86);
            this.button_Clear.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.button_Clear.Name = "button_Clear";
            this.button_Clear.Size = new System.Drawing.Size(101, 29);
            this.button_Clear.TabIndex = 33;
            this.button_Clear.TabStop = false;
            this.button_Clear.Text = "Clear";
            this.button_Clear.UseVisualStyleBackColor = false;
            this.button_Clear.Click += new System.EventHandler(this.button_Clear_Click);

            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.label3.Location = new System.Drawing.Point(16, 33);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 20);
            this.label3.TabIndex = 31;
            this.label3.Text = "Change Log";
 

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel_TopContent);
            this.Controls.Add(this.panel_MainContent);
            this.Name = "UserControl_ChangeLog";
            this.Size = new System.Drawing.Size(832, 566);
            this.panel_MainContent.ResumeLayout(false);
            this.panel_TopContent.ResumeLayout(false);
            this.panel_TopContent.PerformLayout();
            this.ResumeLayout(false);

            }



        #endregion
        private Panel panel_MainContent;
        private ListBox listBox1;
        private Panel panel_TopContent;
        private Label label3;
        private Button button_Refresh;
        private Button button_Clear;

    }
}
