/*
 * Shows a WinForms popup where the user picks a 24-hour hour and minute, or ticks a box that
 * forces 00:00. The constructor builds the controls, sets the picker to show only HH:mm at
 * midnight, then ticks the default box and wires its handler. Ok copies the picker value out;
 * Cancel and the close button set IsCancel. The properties hold the result once Close returns
 * control to the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    /// <summary>
    /// Popup for the averaging start time. Callers read InputValue, InputValue_Hour and
    /// InputValue_Minute after it closes; IsCancel is true when it was dismissed.
    /// </summary>
    public class AveragesStartTimePopout : BasePopup
    {
        private Panel Panel_ButtonPanel;
        private Button Button_Cancel;
        private Button Button_Ok;
        private CheckBox checkBox_DefaultTime;
        private Label label2;
        private Label label3;
        private DateTimePicker dateTimePicker_StartTime;
        private PictureBox pictureBox1;

        public int InputValue_Hour { get; set; }
        public int InputValue_Minute { get; set; }
        public DateTime InputValue { get; set; }
        /// <summary>
        /// Only Cancel and the close button set this to true, and nothing resets it, so a reused
        /// instance still reads as cancelled after a later Ok.
        /// </summary>
        public bool IsCancel { get; set; } = false;
        
        public AveragesStartTimePopout()
        {
            InitializeComponent();

            label_TopBarTitle.Text = "Set Start Time";

            // The picker is set to 00:00 here, before the box is ticked. The box's handler is not
            // yet subscribed at that point, so this step is what makes the picker match the ticked
            // default.
            setDateTimePicker();
            setDefaultTimeCheckBox();
        }

        private void checkBox_DefaultTime_OnCheckChanged(object sender, EventArgs e)
        {
            if(checkBox_DefaultTime.Checked)
            {
                dateTimePicker_StartTime.Enabled = false;
                // The default is midnight. The date part is fixed, and Ok copies only Hour and
                // Minute into the separate properties.
                dateTimePicker_StartTime.Value = new DateTime(2020, 1, 1, 0, 0, 0);
            }
            else
            {
                // Unticking keeps whatever the picker holds, which is 00:00 if the box was ticked,
                // until the user edits it.
                dateTimePicker_StartTime.Enabled = true;
            }
        }

        private void setDefaultTimeCheckBox()
        {
            checkBox_DefaultTime.Checked = true;
            dateTimePicker_StartTime.Enabled = false;
            // Subscribed only after Checked is set, so the initial check does not run the handler.
            // That is why the picker is disabled directly just above.
            checkBox_DefaultTime.CheckedChanged += new EventHandler(checkBox_DefaultTime_OnCheckChanged);
        }

        private void setDateTimePicker()
        {
            // Show only time
            dateTimePicker_StartTime.Format = DateTimePickerFormat.Custom;
            // HH is the 24-hour field, so choosing 2 PM shows 14:00 and Ok gives InputValue_Hour
            // 14.
            dateTimePicker_StartTime.CustomFormat = "HH:mm";
            // Spin buttons replace the drop-down calendar, so only the shown hour and minute
            // fields can be edited.
            dateTimePicker_StartTime.ShowUpDown = true;
            dateTimePicker_StartTime.Value = new DateTime(2020, 1, 1, 0, 0, 0);
        }

        private void Button_Ok_Click(object sender, EventArgs e)
        {            
            // With the box checked, the picker still holds 00:00, so Ok returns midnight.
            DateTime value = dateTimePicker_StartTime.Value;

            InputValue = value;
            InputValue_Hour = value.Hour;
            InputValue_Minute = value.Minute;
            // The properties are set before Close so the caller sees them when the popup returns.
            // IsCancel stays false on this path.
            Close();
        }
        private void Button_Cancel_Click(object sender, EventArgs e)
        {
            IsCancel = true;
            // Cancel sets InputValue to 1/1/0001 and leaves the hour and minute properties
            // unchanged.
            DateTime value = new DateTime(1, 1, 1);
            InputValue = value;
            Close();
        }

        public override void CloseButton_Click(object sender, EventArgs e)
        {
            // Unlike Cancel, this leaves InputValue as it was; only IsCancel marks the dismissal.
            IsCancel = true;
            Close();
        }

        #region Generated Code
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
            // The base class then disposes its own panels and buttons.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Panel_ButtonPanel = new System.Windows.Forms.Panel();
            this.Button_Cancel = new System.Windows.Forms.Button();
            this.Button_Ok = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBox_DefaultTime = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePicker_StartTime = new System.Windows.Forms.DateTimePicker();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.Panel_TopBar.SuspendLayout();
            this.Panel_MainContent.SuspendLayout();
            this.Panel_ButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Panel_TopBar
            // 
            this.Panel_TopBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Panel_TopBar.Dock = System.Windows.Forms.DockStyle.None;
            this.Panel_TopBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Panel_TopBar.Padding = new System.Windows.Forms.Padding(11, 0, 0, 38);
            this.Panel_TopBar.Size = new System.Drawing.Size(594, 58);
            // 
            // Panel_MainContent
            // 
            this.Panel_MainContent.BackColor = System.Drawing.Color.White;
            this.Panel_MainContent.Controls.Add(this.pictureBox1);
            this.Panel_MainContent.Controls.Add(this.dateTimePicker_StartTime);
            this.Panel_MainContent.Controls.Add(this.label3);
            this.Panel_MainContent.Controls.Add(this.checkBox_DefaultTime);
            this.Panel_MainContent.Controls.Add(this.label2);
            this.Panel_MainContent.Controls.Add(this.Panel_ButtonPanel);
            this.Panel_MainContent.Location = new System.Drawing.Point(0, 52);
            this.Panel_MainContent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Panel_MainContent.Size = new System.Drawing.Size(594, 308);
            // 
            // Button_closeButton
            // 
            this.Button_closeButton.FlatAppearance.BorderSize = 0;
            this.Button_closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.Location = new System.Drawing.Point(528, 26);
            this.Button_closeButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            // 
            // Button_Maximize
            // 
            this.Button_Maximize.FlatAppearance.BorderSize = 0;
            this.Button_Maximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.Location = new System.Drawing.Point(795, 26);
            // 
            // Button_Minimize
            // 
            this.Button_Minimize.FlatAppearance.BorderSize = 0;
            this.Button_Minimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.Location = new System.Drawing.Point(755, 26);
            // 
            // Panel_ButtonPanel
            // 
            this.Panel_ButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Panel_ButtonPanel.Controls.Add(this.Button_Cancel);
            this.Panel_ButtonPanel.Controls.Add(this.Button_Ok);
            this.Panel_ButtonPanel.Location = new System.Drawing.Point(3, 239);
            this.Panel_ButtonPanel.Name = "Panel_ButtonPanel";
            this.Panel_ButtonPanel.Size = new System.Drawing.Size(594, 59);
            this.Panel_ButtonPanel.TabIndex = 0;
            // 
            // Button_Cancel
            // 
            this.Button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Cancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.Button_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Cancel.ForeColor = System.Drawing.Color.White;
            this.Button_Cancel.Location = new System.Drawing.Point(408, 3);
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.Size = new System.Drawing.Size(145, 43);
            this.Button_Cancel.TabIndex = 1;
            this.Button_Cancel.Text = "Cancel";
            this.Button_Cancel.UseVisualStyleBackColor = false;
            this.Button_Cancel.Click += new System.EventHandler(this.Button_Cancel_Click);
            // 
            // Button_Ok
            // 
            this.Button_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_Ok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.Button_Ok.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Button_Ok.ForeColor = System.Drawing.Color.White;
            this.Button_Ok.Location = new System.Drawing.Point(248, 3);
            this.Button_Ok.Name = "Button_Ok";
            this.Button_Ok.Size = new System.Drawing.Size(129, 43);
            this.Button_Ok.TabIndex = 0;
            this.Button_Ok.Text = "Ok";
            this.Button_Ok.UseVisualStyleBackColor = false;
            this.Button_Ok.Click += new System.EventHandler(this.Button_Ok_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(76, 106);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(175, 24);
            this.label2.TabIndex = 3;
            this.label2.Text = "Use Default Time:";
            // 
            // checkBox_DefaultTime
            // 
            this.checkBox_DefaultTime.Location = new System.Drawing.Point(289, 110);
            this.checkBox_DefaultTime.Name = "checkBox_DefaultTime";
            this.checkBox_DefaultTime.Size = new System.Drawing.Size(18, 17);
            this.checkBox_DefaultTime.TabIndex = 0;
            this.checkBox_DefaultTime.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(76, 166);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 24);
            this.label3.TabIndex = 4;
            this.label3.Text = "Start Time:";
            // 
            // dateTimePicker_StartTime
            // 
            this.dateTimePicker_StartTime.Location = new System.Drawing.Point(289, 166);
            this.dateTimePicker_StartTime.Name = "dateTimePicker_StartTime";
            this.dateTimePicker_StartTime.Size = new System.Drawing.Size(200, 22);
            this.dateTimePicker_StartTime.TabIndex = 5;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources._24hrIcon;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Location = new System.Drawing.Point(500, 154);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(52, 42);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // AveragesStartTimePopout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.ClientSize = new System.Drawing.Size(596, 363);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "AveragesStartTimePopout";
            this.Panel_TopBar.ResumeLayout(false);
            this.Panel_TopBar.PerformLayout();
            this.Panel_MainContent.ResumeLayout(false);
            this.Panel_MainContent.PerformLayout();
            this.Panel_ButtonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
