namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    partial class UC_PasswordConfigInform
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UC_PasswordConfigInform));
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.button_Continue = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.Panel_TopBar.SuspendLayout();
            this.Panel_MainContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_TopBar
            // 
            this.Panel_TopBar.Size = new System.Drawing.Size(921, 72);
            // 
            // Panel_MainContent
            // 
            this.Panel_MainContent.Controls.Add(this.button_Cancel);
            this.Panel_MainContent.Controls.Add(this.button_Continue);
            this.Panel_MainContent.Controls.Add(this.richTextBox1);
            this.Panel_MainContent.Size = new System.Drawing.Size(920, 462);
            // 
            // Button_closeButton
            // 
            this.Button_closeButton.FlatAppearance.BorderSize = 0;
            this.Button_closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.Location = new System.Drawing.Point(855, 21);
            this.Button_closeButton.Visible = false;
            // 
            // Button_Maximize
            // 
            this.Button_Maximize.FlatAppearance.BorderSize = 0;
            this.Button_Maximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.Location = new System.Drawing.Point(808, 21);
            this.Button_Maximize.Visible = false;
            // 
            // Button_Minimize
            // 
            this.Button_Minimize.FlatAppearance.BorderSize = 0;
            this.Button_Minimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.Location = new System.Drawing.Point(760, 21);
            this.Button_Minimize.Visible = false;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.Location = new System.Drawing.Point(36, 63);
            this.richTextBox1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(848, 340);
            this.richTextBox1.TabIndex = 1;
            this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            // 
            // button_Continue
            // 
            this.button_Continue.Location = new System.Drawing.Point(427, 365);
            this.button_Continue.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.button_Continue.Name = "button_Continue";
            this.button_Continue.Size = new System.Drawing.Size(190, 60);
            this.button_Continue.TabIndex = 2;
            this.button_Continue.Text = "Continue";
            this.button_Continue.UseVisualStyleBackColor = true;
            this.button_Continue.Click += new System.EventHandler(this.button_Continue_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Location = new System.Drawing.Point(668, 365);
            this.button_Cancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(190, 60);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // UC_PasswordConfigInform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(921, 526);
            this.Margin = new System.Windows.Forms.Padding(4, 6, 4, 6);
            this.MinimumSize = new System.Drawing.Size(600, 308);
            this.Name = "UC_PasswordConfigInform";
            this.Panel_TopBar.ResumeLayout(false);
            this.Panel_TopBar.PerformLayout();
            this.Panel_MainContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_Continue;
    }
}
