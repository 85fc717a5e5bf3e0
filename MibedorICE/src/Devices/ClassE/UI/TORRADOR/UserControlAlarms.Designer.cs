namespace Mibedor.ICE.Devices.ClassE.UI.TORRADOR
{
    partial class UserControlAlarms
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControlAlarms));
            this.panelAlarmLimits = new System.Windows.Forms.Panel();
            this.panelAlarmLimitsScroll = new System.Windows.Forms.Panel();
            this.tableLayoutAlarmLimits = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.toolStripAlarmLimits = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonAddLimit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelLimit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSortLimit = new System.Windows.Forms.ToolStripButton();
            this.panelDiscreteAlarms = new System.Windows.Forms.Panel();
            this.panelDiscreteAlarmsScroll = new System.Windows.Forms.Panel();
            this.tableLayoutAlarmDiscretes = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.toolStripAlarmDiscretes = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonAddDiscrete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelDiscrete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSortDiscrete = new System.Windows.Forms.ToolStripButton();
            this.panelAlarmLimits.SuspendLayout();
            this.panelAlarmLimitsScroll.SuspendLayout();
            this.tableLayoutAlarmLimits.SuspendLayout();
            this.toolStripAlarmLimits.SuspendLayout();
            this.panelDiscreteAlarms.SuspendLayout();
            this.panelDiscreteAlarmsScroll.SuspendLayout();
            this.tableLayoutAlarmDiscretes.SuspendLayout();
            this.toolStripAlarmDiscretes.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAlarmLimits
            // 
            this.panelAlarmLimits.BackColor = System.Drawing.Color.Black;
            this.panelAlarmLimits.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelAlarmLimits.Controls.Add(this.panelAlarmLimitsScroll);
            this.panelAlarmLimits.Controls.Add(this.toolStripAlarmLimits);
            this.panelAlarmLimits.Location = new System.Drawing.Point(3, 0);
            this.panelAlarmLimits.Name = "panelAlarmLimits";
            this.panelAlarmLimits.Size = new System.Drawing.Size(891, 261);
            this.panelAlarmLimits.TabIndex = 0;
            // 
            // panelAlarmLimitsScroll
            // 
            this.panelAlarmLimitsScroll.AutoScroll = true;
            this.panelAlarmLimitsScroll.Controls.Add(this.tableLayoutAlarmLimits);
            this.panelAlarmLimitsScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAlarmLimitsScroll.Location = new System.Drawing.Point(0, 37);
            this.panelAlarmLimitsScroll.Name = "panelAlarmLimitsScroll";
            this.panelAlarmLimitsScroll.Size = new System.Drawing.Size(887, 220);
            this.panelAlarmLimitsScroll.TabIndex = 3;
            // 
            // tableLayoutAlarmLimits
            // 
            this.tableLayoutAlarmLimits.ColumnCount = 9;
            this.tableLayoutAlarmLimits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 170F));
            this.tableLayoutAlarmLimits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutAlarmLimits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutAlarmLimits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutAlarmLimits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutAlarmLimits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutAlarmLimits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutAlarmLimits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutAlarmLimits.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 131F));
            this.tableLayoutAlarmLimits.Controls.Add(this.label1, 0, 0);
            this.tableLayoutAlarmLimits.Controls.Add(this.label2, 1, 0);
            this.tableLayoutAlarmLimits.Controls.Add(this.label4, 2, 0);
            this.tableLayoutAlarmLimits.Controls.Add(this.label5, 3, 0);
            this.tableLayoutAlarmLimits.Controls.Add(this.label6, 4, 0);
            this.tableLayoutAlarmLimits.Controls.Add(this.label9, 5, 0);
            this.tableLayoutAlarmLimits.Controls.Add(this.label10, 6, 0);
            this.tableLayoutAlarmLimits.Controls.Add(this.label11, 7, 0);
            this.tableLayoutAlarmLimits.Controls.Add(this.label12, 8, 0);
            this.tableLayoutAlarmLimits.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutAlarmLimits.Name = "tableLayoutAlarmLimits";
            this.tableLayoutAlarmLimits.RowCount = 34;
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmLimits.Size = new System.Drawing.Size(866, 1584);
            this.tableLayoutAlarmLimits.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.DarkGray;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(164, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Variable";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.DarkGray;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(173, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 24);
            this.label2.TabIndex = 1;
            this.label2.Text = "Stream";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.DarkGray;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(248, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(114, 24);
            this.label4.TabIndex = 3;
            this.label4.Text = "Component";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.DarkGray;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(368, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(94, 24);
            this.label5.TabIndex = 4;
            this.label5.Text = "Discrete Output";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.DarkGray;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(468, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(44, 24);
            this.label6.TabIndex = 5;
            this.label6.Text = "Type";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.DarkGray;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(518, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(84, 24);
            this.label9.TabIndex = 6;
            this.label9.Text = "Setpoint";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.DarkGray;
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(608, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(84, 24);
            this.label10.TabIndex = 7;
            this.label10.Text = "Deadband";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.DarkGray;
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Location = new System.Drawing.Point(698, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(34, 24);
            this.label11.TabIndex = 8;
            this.label11.Text = "Latch";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.DarkGray;
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(738, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(125, 24);
            this.label12.TabIndex = 9;
            this.label12.Text = "Message";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolStripAlarmLimits
            // 
            this.toolStripAlarmLimits.AutoSize = false;
            this.toolStripAlarmLimits.BackColor = System.Drawing.Color.Transparent;
            this.toolStripAlarmLimits.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripAlarmLimits.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripButtonAddLimit,
            this.toolStripButtonDelLimit,
            this.toolStripButtonSortLimit});
            this.toolStripAlarmLimits.Location = new System.Drawing.Point(0, 0);
            this.toolStripAlarmLimits.Name = "toolStripAlarmLimits";
            this.toolStripAlarmLimits.Size = new System.Drawing.Size(887, 37);
            this.toolStripAlarmLimits.TabIndex = 2;
            this.toolStripAlarmLimits.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel1.ForeColor = System.Drawing.Color.White;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(150, 34);
            this.toolStripLabel1.Text = "Limit Alarms";
            this.toolStripLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripButtonAddLimit
            // 
            this.toolStripButtonAddLimit.AutoSize = false;
            this.toolStripButtonAddLimit.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonAddLimit.BackgroundImage = global::Mibedor.ICE.Properties.Resources.button_image;
            this.toolStripButtonAddLimit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonAddLimit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddLimit.ForeColor = System.Drawing.Color.Black;
            this.toolStripButtonAddLimit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddLimit.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonAddLimit.Name = "toolStripButtonAddLimit";
            this.toolStripButtonAddLimit.Size = new System.Drawing.Size(80, 35);
            this.toolStripButtonAddLimit.Text = "  Add (+)  ";
            this.toolStripButtonAddLimit.Click += new System.EventHandler(this.toolStripButtonAddLimit_Click);
            // 
            // toolStripButtonDelLimit
            // 
            this.toolStripButtonDelLimit.AutoSize = false;
            this.toolStripButtonDelLimit.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonDelLimit.BackgroundImage = global::Mibedor.ICE.Properties.Resources.button_image;
            this.toolStripButtonDelLimit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonDelLimit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDelLimit.ForeColor = System.Drawing.Color.Black;
            this.toolStripButtonDelLimit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelLimit.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonDelLimit.Name = "toolStripButtonDelLimit";
            this.toolStripButtonDelLimit.Size = new System.Drawing.Size(80, 35);
            this.toolStripButtonDelLimit.Text = "  Delete (-)  ";
            this.toolStripButtonDelLimit.Click += new System.EventHandler(this.toolStripButtonDelLimit_Click);
            // 
            // toolStripButtonSortLimit
            // 
            this.toolStripButtonSortLimit.AutoSize = false;
            this.toolStripButtonSortLimit.BackgroundImage = global::Mibedor.ICE.Properties.Resources.button_image;
            this.toolStripButtonSortLimit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonSortLimit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSortLimit.Enabled = false;
            this.toolStripButtonSortLimit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSortLimit.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonSortLimit.Name = "toolStripButtonSortLimit";
            this.toolStripButtonSortLimit.Size = new System.Drawing.Size(80, 35);
            this.toolStripButtonSortLimit.Text = "Sort";
            this.toolStripButtonSortLimit.Click += new System.EventHandler(this.toolStripButtonSortLimit_Click);
            // 
            // panelDiscreteAlarms
            // 
            this.panelDiscreteAlarms.AutoScroll = true;
            this.panelDiscreteAlarms.BackColor = System.Drawing.Color.Black;
            this.panelDiscreteAlarms.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDiscreteAlarms.Controls.Add(this.panelDiscreteAlarmsScroll);
            this.panelDiscreteAlarms.Controls.Add(this.toolStripAlarmDiscretes);
            this.panelDiscreteAlarms.Location = new System.Drawing.Point(2, 267);
            this.panelDiscreteAlarms.Name = "panelDiscreteAlarms";
            this.panelDiscreteAlarms.Size = new System.Drawing.Size(568, 260);
            this.panelDiscreteAlarms.TabIndex = 1;
            // 
            // panelDiscreteAlarmsScroll
            // 
            this.panelDiscreteAlarmsScroll.AutoScroll = true;
            this.panelDiscreteAlarmsScroll.Controls.Add(this.tableLayoutAlarmDiscretes);
            this.panelDiscreteAlarmsScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDiscreteAlarmsScroll.Location = new System.Drawing.Point(0, 37);
            this.panelDiscreteAlarmsScroll.Name = "panelDiscreteAlarmsScroll";
            this.panelDiscreteAlarmsScroll.Size = new System.Drawing.Size(564, 219);
            this.panelDiscreteAlarmsScroll.TabIndex = 5;
            // 
            // tableLayoutAlarmDiscretes
            // 
            this.tableLayoutAlarmDiscretes.ColumnCount = 5;
            this.tableLayoutAlarmDiscretes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutAlarmDiscretes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutAlarmDiscretes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutAlarmDiscretes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutAlarmDiscretes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.tableLayoutAlarmDiscretes.Controls.Add(this.label3, 0, 0);
            this.tableLayoutAlarmDiscretes.Controls.Add(this.label7, 1, 0);
            this.tableLayoutAlarmDiscretes.Controls.Add(this.label8, 2, 0);
            this.tableLayoutAlarmDiscretes.Controls.Add(this.label13, 3, 0);
            this.tableLayoutAlarmDiscretes.Controls.Add(this.label14, 4, 0);
            this.tableLayoutAlarmDiscretes.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutAlarmDiscretes.Name = "tableLayoutAlarmDiscretes";
            this.tableLayoutAlarmDiscretes.RowCount = 34;
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutAlarmDiscretes.Size = new System.Drawing.Size(442, 1584);
            this.tableLayoutAlarmDiscretes.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.DarkGray;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 24);
            this.label3.TabIndex = 0;
            this.label3.Text = "Discrete Input";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.DarkGray;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(103, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(94, 24);
            this.label7.TabIndex = 1;
            this.label7.Text = "Discrete Output";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.DarkGray;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(203, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 24);
            this.label8.TabIndex = 3;
            this.label8.Text = "Type";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.DarkGray;
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(253, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(34, 24);
            this.label13.TabIndex = 4;
            this.label13.Text = "Latch";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.DarkGray;
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(293, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(167, 24);
            this.label14.TabIndex = 5;
            this.label14.Text = "Message";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolStripAlarmDiscretes
            // 
            this.toolStripAlarmDiscretes.AutoSize = false;
            this.toolStripAlarmDiscretes.BackColor = System.Drawing.Color.Black;
            this.toolStripAlarmDiscretes.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripAlarmDiscretes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.toolStripButtonAddDiscrete,
            this.toolStripButtonDelDiscrete,
            this.toolStripButtonSortDiscrete});
            this.toolStripAlarmDiscretes.Location = new System.Drawing.Point(0, 0);
            this.toolStripAlarmDiscretes.Name = "toolStripAlarmDiscretes";
            this.toolStripAlarmDiscretes.Size = new System.Drawing.Size(564, 37);
            this.toolStripAlarmDiscretes.TabIndex = 3;
            this.toolStripAlarmDiscretes.Text = "toolStrip2";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.AutoSize = false;
            this.toolStripLabel2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel2.ForeColor = System.Drawing.Color.White;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(150, 34);
            this.toolStripLabel2.Text = "Discrete Alarms";
            this.toolStripLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripButtonAddDiscrete
            // 
            this.toolStripButtonAddDiscrete.AutoSize = false;
            this.toolStripButtonAddDiscrete.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonAddDiscrete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddDiscrete.BackgroundImage")));
            this.toolStripButtonAddDiscrete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonAddDiscrete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonAddDiscrete.ForeColor = System.Drawing.Color.Black;
            this.toolStripButtonAddDiscrete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddDiscrete.Image")));
            this.toolStripButtonAddDiscrete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddDiscrete.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonAddDiscrete.Name = "toolStripButtonAddDiscrete";
            this.toolStripButtonAddDiscrete.Size = new System.Drawing.Size(80, 35);
            this.toolStripButtonAddDiscrete.Text = "Add (+)  ";
            this.toolStripButtonAddDiscrete.Click += new System.EventHandler(this.toolStripButtonAddDiscrete_Click);
            // 
            // toolStripButtonDelDiscrete
            // 
            this.toolStripButtonDelDiscrete.AutoSize = false;
            this.toolStripButtonDelDiscrete.BackColor = System.Drawing.Color.Transparent;
            this.toolStripButtonDelDiscrete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelDiscrete.BackgroundImage")));
            this.toolStripButtonDelDiscrete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonDelDiscrete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDelDiscrete.ForeColor = System.Drawing.Color.Black;
            this.toolStripButtonDelDiscrete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelDiscrete.Image")));
            this.toolStripButtonDelDiscrete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDelDiscrete.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonDelDiscrete.Name = "toolStripButtonDelDiscrete";
            this.toolStripButtonDelDiscrete.Size = new System.Drawing.Size(80, 35);
            this.toolStripButtonDelDiscrete.Text = "Delete (-)  ";
            this.toolStripButtonDelDiscrete.Click += new System.EventHandler(this.toolStripButtonDelDiscrete_Click);
            // 
            // toolStripButtonSortDiscrete
            // 
            this.toolStripButtonSortDiscrete.AutoSize = false;
            this.toolStripButtonSortDiscrete.BackgroundImage = global::Mibedor.ICE.Properties.Resources.button_image;
            this.toolStripButtonSortDiscrete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripButtonSortDiscrete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSortDiscrete.Enabled = false;
            this.toolStripButtonSortDiscrete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSortDiscrete.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.toolStripButtonSortDiscrete.Name = "toolStripButtonSortDiscrete";
            this.toolStripButtonSortDiscrete.Size = new System.Drawing.Size(80, 35);
            this.toolStripButtonSortDiscrete.Text = "Sort";
            this.toolStripButtonSortDiscrete.Click += new System.EventHandler(this.toolStripButtonSortDiscrete_Click);
            // 
            // UserControlAlarms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panelDiscreteAlarms);
            this.Controls.Add(this.panelAlarmLimits);
            this.Name = "UserControlAlarms";
            this.Size = new System.Drawing.Size(905, 540);
            this.panelAlarmLimits.ResumeLayout(false);
            this.panelAlarmLimitsScroll.ResumeLayout(false);
            this.tableLayoutAlarmLimits.ResumeLayout(false);
            this.toolStripAlarmLimits.ResumeLayout(false);
            this.toolStripAlarmLimits.PerformLayout();
            this.panelDiscreteAlarms.ResumeLayout(false);
            this.panelDiscreteAlarmsScroll.ResumeLayout(false);
            this.tableLayoutAlarmDiscretes.ResumeLayout(false);
            this.toolStripAlarmDiscretes.ResumeLayout(false);
            this.toolStripAlarmDiscretes.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelAlarmLimits;
        private System.Windows.Forms.ToolStrip toolStripAlarmLimits;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddLimit;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelLimit;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.Panel panelDiscreteAlarms;
        private System.Windows.Forms.ToolStrip toolStripAlarmDiscretes;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddDiscrete;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelDiscrete;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.Panel panelAlarmLimitsScroll;
        private System.Windows.Forms.TableLayoutPanel tableLayoutAlarmLimits;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panelDiscreteAlarmsScroll;
        private System.Windows.Forms.TableLayoutPanel tableLayoutAlarmDiscretes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ToolStripButton toolStripButtonSortLimit;
        private System.Windows.Forms.ToolStripButton toolStripButtonSortDiscrete;
    }
}
