/*
 * Shows alarms for the app held in dg: an annunciator on a fixed first tab, fed by core data
 * updates, plus archive tab pages built from the app's alarm format. The two-argument constructor
 * sets dg, puts a default record count in the text box, registers the update listener, restyles
 * the annunciator and then calls InitAlarmLogs, which relies on that count. The toolbar buttons
 * act on whichever tab is selected. Export, autofit and abort act only on a tab titled "Alarm
 * Results", while loading works on any archive tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using Mibedor.ICE.MFC.Properties;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    internal class UserControl_AlarmLogs : GCUserControl
    {
        private Panel panel_TopContent;
        private Label label3;
        private Panel panel_MainContent;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private GCS_Enuciator gcS_Enuciator1;
        private Panel panel1;
        private Label label1;
        private TextBox textBox_NumOfRecsToLoad;
        private Button button_ReadRefreshIcon;
        private Button button_Abort;
        private Panel panel2;
        private Button button_CopyToExcelIcon;
        private Button button_AutofitIcon;
        private ToolTip MyToolTip;
        private Button button_AcknoledgeAll;

        public MainFormGC MainForm
        {
            get => dg;
            set => dg = value;
        }

        // Added variables for aborting a read
        bool abortTask = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Leaves dg unset, so OnShowing and the constructor-only setup need the two-argument
        /// constructor instead.
        /// </summary>
        public UserControl_AlarmLogs()
        {
            InitializeComponent();
        }

        public UserControl_AlarmLogs(MainFormGC mForm, string pName)
        {
            InitializeComponent();
            Name = pName;
            dg = mForm;
            // Must come before InitAlarmLogs, because createTabPage parses this box, and an
            // invalid count there means no archive tab is created.
            textBox_NumOfRecsToLoad.Text = "20";

            var results = dg.IApp[Devices.SectionCode.Results_Core_System] as Devices.ICoreResultsE;

            // Updates arrive as IDeviceSection objects and are passed on to the annunciator by
            // onRecieveAnalysisCodeDataUIpdate.
            dg.IApp.AddCoreDataListener(onRecieveAnalysisCodeDataUIpdate, null);

            MyToolTip.SetToolTip(button_CopyToExcelIcon, "Send To Excel Worksheet");
            MyToolTip.SetToolTip(button_AutofitIcon, "Autofit");
            MyToolTip.SetToolTip(button_ReadRefreshIcon, "Load Records");

            Populate.Button_HookUpHoverEffect(button_Abort);
            Populate.Button_HookUpHoverEffect(button_AcknoledgeAll);

            tabPage1.Text = "Active Alarms";

            var bkgrndBrush = new SolidBrush(Color.White);

            gcS_Enuciator1.backgroundBrush = bkgrndBrush;
            gcS_Enuciator1.BypassAndHaltBackColor = Color.White;
            gcS_Enuciator1.BypassAndHaltForeColor = Color.Black;
            gcS_Enuciator1.BypassAndHaltTimeout_BackColor = Color.White;
            gcS_Enuciator1.BypassAndHaltTimeout_ForeColor = Color.Black;
            gcS_Enuciator1.DeviceTimers_BackColor = Color.White;
            gcS_Enuciator1.DeviceTimers_ForeColor = Color.Black;
            gcS_Enuciator1.OnContentLoad(dg.IApp);
            gcS_Enuciator1.DeviceLabelHTText_ForeColor = Color.Black;
            gcS_Enuciator1.DeviceLabelHTText_BackColor = Color.White;
            gcS_Enuciator1.DeviceLabelBPText_BackColor = Color.White;
            gcS_Enuciator1.DeviceLabelBPText_ForeColor = Color.Black;
            // The string indexer returns null when no child has this name, so this line throws if
            // the annunciator lacks that control.
            gcS_Enuciator1.Controls["deviceLabelLongZero1Text"].Visible = false;

            gcS_Enuciator1.BackColor = Color.White;

            InitAlarmLogs();
        }


        /// <summary>
        /// Refreshes the annunciator from the app every time the control is shown, before the base
        /// class decides the return value.
        /// </summary>
        public override bool OnShowing()
        {
            gcS_Enuciator1.OnContentChanged(dg.IApp);
            return base.OnShowing();
        }

        private void onRecieveAnalysisCodeDataUIpdate(Devices.IDeviceSection iSec, object asyncObj)
        {
            // A section that is not ICoreResultsE becomes null here and is still handed to the
            // annunciator.
            var codeResultsE = iSec as Devices.ICoreResultsE;

            gcS_Enuciator1.OnReceiveAnalysisCoreDataUpdate(codeResultsE);
        }

        //Return the nnumber of records to retrieve
        private int parseRecords(String text)
        {
            // Parse Records
            int numOfRecsToRetrieve;
            // Returns -1 as a sentinel for input that is not a positive int. For example, "20"
            // gives 20, while "0", "-5", "abc", "" or a number beyond int range all give -1.
            if (int.TryParse(text, out numOfRecsToRetrieve) && numOfRecsToRetrieve > 0)
            {
                return (numOfRecsToRetrieve);
            }
            else
                return (-1);
        }

        private void InitAlarmLogs()
        {
            // Get Archive Code Format
            var ua = dg.IApp[Devices.SectionCode.Setup_Archives_User] as Devices.IUserArchives;

            var af = dg.IApp.GetAlarmFormat();

            // With no alarm format, only the Active Alarms tab exists and the archive buttons find
            // nothing to act on.
            if (af != null)
            {
                var af_LV = new ListView();
                // Falls back to an empty name when the format has none.
                af_LV.Name = af.Name ?? "";
                createTabPage(af, af_LV, false, true);
            }
        }

        private void createTabPage(Devices.IUserArchive iArchive, ListView listView, bool includeIndex, bool alms)
        {
            CustomControl_ArchivesTabPage cat = null;

            // Parse Records to retrieve
            int numRecs = parseRecords(textBox_NumOfRecsToLoad.Text);
            // An invalid count skips construction entirely, so no tab is added and the list view
            // goes unused.
            if (numRecs != -1)
            {
                // initial queries
                cat = new CustomControl_ArchivesTabPage(iArchive, listView, false, alms, numRecs, dg);
            }

            if (cat != null)
            {
                // Creat a tab page
                tabControl1.TabPages.Add(cat);
                // The list view is added to the new page and docked to fill it, in Details view,
                // so records show as columns.
                cat.Controls.Add(listView);

                listView.Dock = DockStyle.Fill;
                listView.ForeColor = Color.Black;
                listView.View = View.Details;
            }
        }

        private void label3_Click(object sender, EventArgs e)
        {
        }

        private void button_CopyToExcelIcon_Click(object sender, EventArgs e)
        {
            TabPage tp = tabControl1.SelectedTab;

            // The match is on the exact tab title, so Active Alarms and any other title are
            // ignored silently. The error box appears only for an "Alarm Results" tab that is not
            // an archive tab page.
            if (tp != null && tp.Text == "Alarm Results")
            {
                if (tp is CustomControl_ArchivesTabPage cat)
                {
                    cat.SendToExcel();
                }
                else
                    MessageBox.Show("Nothing to Send to excel", "Error");
            }
        }

        private void button_AutofitIcon_Click(object sender, EventArgs e)
        {
            TabPage tp = tabControl1.SelectedTab;

            if (tp != null && tp.Text == "Alarm Results")
            {
                if (tp is CustomControl_ArchivesTabPage cat)
                {
                    cat.AutoSizeColumnsForTabPage();
                }
            }
        }

        private void button_Abort_Click(object sender, EventArgs e)
        {
            TabPage tp = tabControl1.SelectedTab;

            if (tp != null && tp.Text == "Alarm Results")
            {
                if (tp is CustomControl_ArchivesTabPage cat)
                {
                    cat.abortCurrentRead();
                }
            }
        }

        private void button_ReadRefreshIcon_Click(object sender, EventArgs e)
        {
            TabPage tp = tabControl1.SelectedTab;
            // Unlike the other buttons, loading does not check the tab title, so any archive tab
            // page qualifies.
            CustomControl_ArchivesTabPage cat = tp as CustomControl_ArchivesTabPage;

            // Parse Records to retrieve
            int numRecs = parseRecords(textBox_NumOfRecsToLoad.Text);
            // A bad count or a non-archive tab makes the click do nothing, with no message.
            if (numRecs != -1 && cat != null)
            {
                cat.ReadRecsForTabPage(numRecs);
            }
        }

        private void button_AcknoledgeAll_Click(object sender, EventArgs e)
        {
            // This button starts hidden in InitializeComponent, so this handler runs only once
            // something makes it visible.
            this.gcS_Enuciator1.AcknowledgeAll();
            MessageBox.Show("All active alarms have been acknowledged. Upon restarting the application, the acknowledgments for these alarms will reset.", "Alarms Acknoledged");
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing it releases the tooltip too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a top panel with the title, record count box and buttons, and a main panel with
        /// the tab control. The first tab page of that control hosts the annunciator.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_TopContent = new Panel();
            this.panel2 = new Panel();
            this.button_AutofitIcon = new Button();
            this.button_CopyToExcelIcon = new Button();
            this.panel1 = new Panel();
            this.button_AcknoledgeAll = new Button();
            this.button_Abort = new Button();
            this.button_ReadRefreshIcon = new Button();
            this.textBox_NumOfRecsToLoad = new TextBox();
            this.label1 = new Label();
            this.label3 = new Label();
            this.panel_MainContent = new Panel();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.gcS_Enuciator1 = new GCS_Enuciator();
            this.MyToolTip = new ToolTip(this.components);
            this.panel_TopContent.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel_MainContent.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_TopContent
            // 
            this.panel_TopContent.BackColor = Color.White;
            this.panel_TopContent.Controls.Add(this.panel2);
            this.panel_TopContent.Controls.Add(this.panel1);
            this.panel_TopContent.Controls.Add(this.label3);
            this.panel_TopContent.Location = new Point(4, 5);
            this.panel_TopContent.Margin = new Padding(4, 5, 4, 5);
            this.panel_TopContent.Name = "panel_TopContent";
            this.panel_TopContent.Size = new Size(1149, 149);
            this.panel_TopContent.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.button_AutofitIcon);
            this.panel2.Controls.Add(this.button_CopyToExcelIcon);
            this.panel2.Location = new Point(30, 80);
            this.panel2.Margin = new Padding(4, 5, 4, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(138, 62);
            this.panel2.TabIndex = 33;
            // 
            // button_AutofitIcon
            // 
            this.button_AutofitIcon.BackgroundImage = Resources.Bestfit_TORRADOR_Blue;
            this.button_AutofitIcon.BackgroundImageLayout = ImageLayout.Stretch;
            this.button_AutofitIcon.FlatAppearance.BorderSize = 0;
            this.button_AutofitIcon.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.button_AutofitIcon.FlatStyle = FlatStyle.Flat;
            this.button_AutofitIcon.Location = new Point(78, -2);
            this.button_AutofitIcon.Name = "button_AutofitIcon";
            this.button_AutofitIcon.Size = new Size(57, 57);
            this.button_AutofitIcon.TabIndex = 14;
            this.button_AutofitIcon.UseVisualStyleBackColor = true;
            this.button_AutofitIcon.Click += new EventHandler(this.button_AutofitIcon_Click);
            // 
            // button_CopyToExcelIcon
            // 
            this.button_CopyToExcelIcon.BackgroundImage = Resources.NewPage_TORRADOR_Blue;
            this.button_CopyToExcelIcon.BackgroundImageLayout = ImageLayout.Stretch;
            this.button_CopyToExcelIcon.FlatAppearance.BorderSize = 0;
            this.button_CopyToExcelIcon.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.button_CopyToExcelIcon.FlatStyle = FlatStyle.Flat;
            this.button_CopyToExcelIcon.Location = new Point(3, 0);
            this.button_CopyToExcelIcon.Name = "button_CopyToExcelIcon";
            this.button_CopyToExcelIcon.Size = new Size(57, 57);
            this.button_CopyToExcelIcon.TabIndex = 13;
            this.button_CopyToExcelIcon.UseVisualStyleBackColor = true;
            this.button_CopyToExcelIcon.Click += new EventHandler(this.button_CopyToExcelIcon_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button_AcknoledgeAll);
            this.panel1.Controls.Add(this.button_Abort);
            this.panel1.Controls.Add(this.button_ReadRefreshIcon);
            this.panel1.Controls.Add(this.textBox_NumOfRecsToLoad);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new Point(284, 71);
            this.panel1.Margin = new Padding(4, 5, 4, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(672, 71);
            this.panel1.TabIndex = 32;
            // 
            // button_AcknoledgeAll
            // 
            this.button_AcknoledgeAll.BackgroundImage = Resources.ButtonAverages_TORRADOR;
            this.button_AcknoledgeAll.BackgroundImageLayout = ImageLayout.Stretch;
            this.button_AcknoledgeAll.FlatAppearance.BorderSize = 0;
            this.button_AcknoledgeAll.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.button_AcknoledgeAll.FlatStyle = FlatStyle.Flat;
            this.button_AcknoledgeAll.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button_AcknoledgeAll.ForeColor = Color.FromArgb(68, 114, 196);
            this.button_AcknoledgeAll.Location = new Point(466, 18);
            this.button_AcknoledgeAll.Margin = new Padding(4, 5, 4, 5);
            this.button_AcknoledgeAll.Name = "button_AcknoledgeAll";
            this.button_AcknoledgeAll.Size = new Size(144, 46);
            this.button_AcknoledgeAll.TabIndex = 19;
            this.button_AcknoledgeAll.TabStop = false;
            this.button_AcknoledgeAll.Text = "Acknoledge";
            this.button_AcknoledgeAll.UseVisualStyleBackColor = false;
            this.button_AcknoledgeAll.Visible = false;
            this.button_AcknoledgeAll.Click += new EventHandler(this.button_AcknoledgeAll_Click);
            // 
            // button_Abort
            // 
            this.button_Abort.BackgroundImage = Resources.ButtonAverages_TORRADOR;
            this.button_Abort.BackgroundImageLayout = ImageLayout.Stretch;
            this.button_Abort.FlatAppearance.BorderSize = 0;
            this.button_Abort.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.button_Abort.FlatStyle = FlatStyle.Flat;
            this.button_Abort.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.button_Abort.ForeColor = Color.FromArgb(68, 114, 196);
            this.button_Abort.Location = new Point(314, 18);
            this.button_Abort.Margin = new Padding(4, 5, 4, 5);
            this.button_Abort.Name = "button_Abort";
            this.button_Abort.Size = new Size(144, 46);
            this.button_Abort.TabIndex = 18;
            this.button_Abort.TabStop = false;
            this.button_Abort.Text = "Abort";
            this.button_Abort.UseVisualStyleBackColor = false;
            this.button_Abort.Click += new EventHandler(this.button_Abort_Click);
            // 
            // button_ReadRefreshIcon
            // 
            this.button_ReadRefreshIcon.BackgroundImage = Resources.ManifineGlass_TORRADOR_Blue;
            this.button_ReadRefreshIcon.BackgroundImageLayout = ImageLayout.Stretch;
            this.button_ReadRefreshIcon.FlatAppearance.BorderSize = 0;
            this.button_ReadRefreshIcon.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.button_ReadRefreshIcon.FlatStyle = FlatStyle.Flat;
            this.button_ReadRefreshIcon.Location = new Point(225, 18);
            this.button_ReadRefreshIcon.Name = "button_ReadRefreshIcon";
            this.button_ReadRefreshIcon.Size = new Size(42, 43);
            this.button_ReadRefreshIcon.TabIndex = 17;
            this.button_ReadRefreshIcon.UseVisualStyleBackColor = true;
            this.button_ReadRefreshIcon.Click += new EventHandler(this.button_ReadRefreshIcon_Click);
            // 
            // textBox_NumOfRecsToLoad
            // 
            this.textBox_NumOfRecsToLoad.Location = new Point(117, 26);
            this.textBox_NumOfRecsToLoad.Margin = new Padding(4, 5, 4, 5);
            this.textBox_NumOfRecsToLoad.Name = "textBox_NumOfRecsToLoad";
            this.textBox_NumOfRecsToLoad.Size = new Size(98, 26);
            this.textBox_NumOfRecsToLoad.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.FromArgb(68, 114, 196);
            this.label1.Location = new Point(4, 31);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(101, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Num of Recs";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = Color.FromArgb(68, 114, 196);
            this.label3.Location = new Point(20, 15);
            this.label3.Name = "label3";
            this.label3.Size = new Size(144, 29);
            this.label3.TabIndex = 31;
            this.label3.Text = "Alarms Log";
            this.label3.Click += new EventHandler(this.label3_Click);
            // 
            // panel_MainContent
            // 
            this.panel_MainContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel_MainContent.AutoScroll = true;
            this.panel_MainContent.BackColor = Color.White;
            this.panel_MainContent.Controls.Add(this.tabControl1);
            this.panel_MainContent.Location = new Point(4, 155);
            this.panel_MainContent.Margin = new Padding(4, 5, 4, 5);
            this.panel_MainContent.Name = "panel_MainContent";
            this.panel_MainContent.Size = new Size(1149, 808);
            this.panel_MainContent.TabIndex = 3;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new Point(4, 29);
            this.tabControl1.Margin = new Padding(4, 5, 4, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(1140, 774);
            this.tabControl1.TabIndex = 14;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gcS_Enuciator1);
            this.tabPage1.Location = new Point(4, 29);
            this.tabPage1.Margin = new Padding(4, 5, 4, 5);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(4, 5, 4, 5);
            this.tabPage1.Size = new Size(1132, 741);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gcS_Enuciator1
            // 
            this.gcS_Enuciator1.Location = new Point(4, 5);
            this.gcS_Enuciator1.Margin = new Padding(6, 8, 6, 8);
            this.gcS_Enuciator1.Name = "gcS_Enuciator1";
            this.gcS_Enuciator1.Size = new Size(1101, 883);
            this.gcS_Enuciator1.TabIndex = 14;
            // 
            // UserControl_AlarmLogs
            // 
            this.AutoScaleDimensions = new SizeF(9F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel_MainContent);
            this.Controls.Add(this.panel_TopContent);
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "UserControl_AlarmLogs";
            this.Size = new Size(1158, 968);
            this.panel_TopContent.ResumeLayout(false);
            this.panel_TopContent.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel_MainContent.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
