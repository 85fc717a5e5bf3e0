namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
	partial class FormIOSettings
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
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.userControlRevEBoardLayout1 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlBoardLayoutRevE();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.userControlSystemInputs1 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.UserControlSystemInputs();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.userControlSystemOutputs1 = new Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations.UserControlSystemOutputs();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(865, 556);
			this.tabControl1.TabIndex = 2;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.DimGray;
			this.tabPage1.Controls.Add(this.userControlRevEBoardLayout1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(857, 530);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Layout";
			// 
			// userControlRevEBoardLayout1
			// 
			this.userControlRevEBoardLayout1.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources._1e_1024x768;
			this.userControlRevEBoardLayout1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.userControlRevEBoardLayout1.Location = new System.Drawing.Point(6, 6);
			this.userControlRevEBoardLayout1.Name = "userControlRevEBoardLayout1";
			this.userControlRevEBoardLayout1.Size = new System.Drawing.Size(652, 489);
			this.userControlRevEBoardLayout1.TabIndex = 0;
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.DimGray;
			this.tabPage2.Controls.Add(this.userControlSystemInputs1);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(857, 530);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Inputs";
			// 
			// userControlSystemInputs1
			// 
			this.userControlSystemInputs1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.userControlSystemInputs1.Location = new System.Drawing.Point(3, 3);
			this.userControlSystemInputs1.Name = "userControlSystemInputs1";
			this.userControlSystemInputs1.Parameters = "";
			this.userControlSystemInputs1.Size = new System.Drawing.Size(851, 524);
			this.userControlSystemInputs1.TabIndex = 0;
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.Color.DimGray;
			this.tabPage3.Controls.Add(this.userControlSystemOutputs1);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(857, 530);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Outputs";
			// 
			// userControlSystemOutputs1
			// 
			this.userControlSystemOutputs1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.userControlSystemOutputs1.Location = new System.Drawing.Point(3, 3);
			this.userControlSystemOutputs1.Name = "userControlSystemOutputs1";
			this.userControlSystemOutputs1.Parameters = "";
			this.userControlSystemOutputs1.Size = new System.Drawing.Size(851, 524);
			this.userControlSystemOutputs1.TabIndex = 0;
			// 
			// FormIOSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.tabControl1);
			this.Name = "FormIOSettings";
			this.Size = new System.Drawing.Size(865, 556);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        #endregion

    }
}
