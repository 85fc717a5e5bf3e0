/*
 * Shows the device's user archives and an alarm archive as tabs, each with a record viewer, and
 * reads records into the selected viewer when asked. OnContentChanged rebuilds the tab pages and
 * the viewers list together, so a selected tab index is also that tab's viewer index in the read
 * and abort handlers. A read builds an ArchiveReader over either an offset and count or a pair of
 * times. The reader is wired to the viewer's completion callback and reports through the shared
 * progress bar and status label. The two date pickers keep their order through a remembered window
 * width, and isLoading mutes their change handlers while the code sets them.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE.Consoles;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Desktop.DbControls;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.UserForms.Decorations;
using Mibedor.ICE.UserForms.Attributes;
using Mibedor.ICE.Types.Parameter;
using Mibedor.ICE.Desktop.Schematics;
using Mibedor.ICE.Charting;
using Mibedor.ICE.Desktop.Schematics.Items;

namespace Mibedor.ICE.UserForms.Reports
{
    [Section(SectionCode.Result_UserArchive)]
    class FormArchive : DeskContent
    {
        Button buttonRead;
        TabControl tabControl1;
        TabPage tabPage1;
        /// <summary>
        /// Kept in the same order as tabControl1's pages because createPage appends to both in one
        /// step.
        /// </summary>
        List<UserControlRecordView> viewers = new List<UserControlRecordView>();
        int userCount = 0;

        #region shock

        ProgressBar progressBar1;

        private Button buttonToggle3D;

        /// <summary>
        /// Width of the time window kept between the two pickers. It starts at 24 hours and is
        /// replaced whenever the user sets a pair that stays in order.
        /// </summary>
        TimeSpan timespan = new TimeSpan(24, 0, 0);

        private bool is3D = false;

        #endregion

        #region days

        private TabControl tabControlAccessType;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private DbTextBox dbTextBoxCount;
        private DbTextBox dbTextBoxOffset;
        private DbLabel dbLabel1;
        private DbLabel dbLabel2;
        private DbLabel dbLabel3;
        private DateTimePicker dateTimePicker2;
        private DateTimePicker dateTimePicker1;
        private DbLabel dbLabel4;
        private System.Windows.Forms.Label labelAccessInfo;
        private Button buttonAbort;
        /// <summary>
        /// True only inside setTimeSpan, so the ValueChanged handlers ignore the values that method
        /// assigns.
        /// </summary>
        bool isLoading = false;
        #endregion

        #region create controls
        public FormArchive()
        {
            InitializeComponent();
            this.labelAccessInfo.Text = null;

            // The first window ends now and starts timespan earlier. setTimeSpan puts the end into
            // dateTimePicker1 and the start into dateTimePicker2.
            DateTime end = DateTime.Now;
            DateTime start = new DateTime(end.Ticks - timespan.Ticks);
            this.setTimeSpan(start, end);

            // Removes the second access-type page that InitializeComponent adds, which leaves the
            // offset-and-count page.
            if (this.tabControlAccessType.TabPages.Count > 1)
                this.tabControlAccessType.TabPages.RemoveAt(1);
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // A null object or the user-archive setup section rebuilds every tab. Any other
            // section leaves the tabs as they are.
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Archives_User)
            {
                // Both collections are cleared together to keep positions aligned. This also
                // removes the placeholder page from InitializeComponent.
                tabControl1.TabPages.Clear();
                viewers.Clear();
                int count = 0;
                IUserArchives userArchives = DeviceApp[SectionCode.Setup_Archives_User] as IUserArchives;

                #region init archives

                if (userArchives != null)
                {
                    for (int i = 0; i < userArchives.UserArchives.Count; i++)
                    {
                        // Archives with no consumed area get no tab, so tab positions can differ
                        // from archive positions. For example, if only archives 0 and 2 are used,
                        // they land on tabs 0 and 1 but keep the names 0 and 2.
                        if (userArchives.UserArchives[i].ConsumedArea > 0)
                            createPage(i, userArchives.UserArchives[i], false);
                    }
                    userCount = userArchives.UserArchives.Count;
                }

                // The alarm page takes the index after all archives, counting the skipped ones, or
                // 0 when there are no archives.
                count = (userArchives != null) ? userArchives.UserArchives.Count : 0;

                #endregion

                IAlarms alarms = DeviceApp[SectionCode.Setup_Alarms] as IAlarms;

                if (alarms != null)
                {
                    IUserArchive alarmarchive = DeviceApp.GetAlarmFormat();
                    createPage(count, alarmarchive, true);
                    count++;
                }
            }
        }

        private UserControlRecordView createPage(int index, IUserArchive ia, bool alarms)
        {
            UserControlRecordView record = new UserControlRecordView();
            record.Dock = DockStyle.Fill;
            record.Location = new System.Drawing.Point(1, 1);
            record.Name = "userControlRecordView" + index.ToString();
            record.Size = new System.Drawing.Size(747, 359);
            // A negative index maps above 100 (for example, -2 gives 102). A non-negative index is
            // used as is.
            record.TabIndex = index >= 0 ? index : 100 - index;
            record.Value = ia;
            record.Initialize(ia.Array, false, alarms);

            TabPage page = new TabPage(ia.ObjectName);
            page.Controls.Add(record);
            page.Tag = ia;

            tabControl1.TabPages.Add(page);
            viewers.Add(record);
            return record;
        }

        #endregion

        private void buttonRead_Click(object sender, EventArgs e)
        {
            this.labelAccessInfo.Text = null;

            #region access mode
            // Guards against no selection and against the placeholder page that exists before the
            // first rebuild, which has no viewer.
            if (tabControl1.SelectedIndex < 0 || tabControl1.SelectedIndex >= viewers.Count) return;
            UserControlRecordView record = viewers[tabControl1.SelectedIndex];
            IUserArchive ia = record.Value;
            if (ia != null)
            {
                // Any access page other than the first reads by time, passing dateTimePicker1 and
                // then dateTimePicker2. The first page reads by offset and count.
                if (this.tabControlAccessType.SelectedIndex != 0)
                {
                    DateTime t0 = this.dateTimePicker1.Value;
                    DateTime t1 = this.dateTimePicker2.Value;

                    ArchiveReader reader = new ArchiveReader(ia,
                        new ArchiveReader.OnRecievedRecords(record.OnReceivedRecordsComplete),
                        t0, t1, this.progressBar1, this.labelAccessInfo);

                    record.InitializeForRead();
                    reader.Launch();
                }
                else
                {
                    // Text that won't parse becomes 0. A negative offset is raised to 0, but count
                    // is passed exactly as parsed, so "-5" stays -5.
                    int offset = _getUserValue(this.dbTextBoxOffset);
                    int count = _getUserValue(this.dbTextBoxCount);
                    if (offset < 0) offset = 0;

                    ArchiveReader reader = new ArchiveReader(ia,
                        new ArchiveReader.OnRecievedRecords(record.OnReceivedRecordsComplete),
                        offset, count, this.progressBar1, this.labelAccessInfo);

                    record.InitializeForRead();
                    reader.Launch();
                }
            }
            #endregion
        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex < 0 || tabControl1.SelectedIndex >= viewers.Count) return;
            UserControlRecordView record = viewers[tabControl1.SelectedIndex];
            record.AbortTask();
        }

        public override System.Drawing.Printing.PrintDocument GetPrintDocument()
        {
            return null;
        }

        /// <summary>
        /// Returns 0 for any text that int.TryParse rejects, such as an empty box or "12a".
        /// </summary>
        private static int _getUserValue(TextBox tb)
        {
            int r;
            if (!int.TryParse(tb.Text, out r)) r = 0;
            return r;
        }

        private void buttonToggle3D_Click(object sender, EventArgs e)
        {
            // One shared flag is flipped and copied to every viewer that exists at this moment.
            is3D = !is3D;
            foreach (UserControlRecordView ucRecordView in viewers)
                ucRecordView.Is3D = is3D;
        }

        public override void OnPrepareShow()
        {
            base.OnPrepareShow();
            foreach (UserControlRecordView recordView in viewers)
                if (recordView.Visible) recordView.PrepareShow();
        }

        public override string ToString()
        {
            return Language.Name(240, DeviceApp);
        }
        #region timing timing timing

        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
            // Ignore assignments made by setTimeSpan.
            if (isLoading) return;
            DateTime last = this.dateTimePicker2.Value;
            // dateTimePicker2 holds the start. If it stays before the end, its distance to the end
            // becomes the new timespan. Otherwise the end is pushed to start plus timespan. For
            // example, with 24 hours and an end of 10:00, moving the start to 12:00 sets the end
            // to 12:00 the next day.
            if (last.CompareTo(this.dateTimePicker1.Value) < 0)
            {
                this.timespan = new TimeSpan(this.dateTimePicker1.Value.Ticks - this.dateTimePicker2.Value.Ticks);
            }
            else
            {
                DateTime start = new DateTime(last.Ticks + this.timespan.Ticks);
                this.setTimeSpan(last, start);
            }
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (isLoading) return;
            DateTime first = this.dateTimePicker1.Value;
            // Mirror of the start case. An end after the start sets the new width, and an end at
            // or before the start pulls the start back to end minus timespan.
            if (first.CompareTo(this.dateTimePicker2.Value) > 0)
            {
                this.timespan = new TimeSpan(this.dateTimePicker1.Value.Ticks - this.dateTimePicker2.Value.Ticks);
            }
            else
            {
                DateTime last = new DateTime(first.Ticks - this.timespan.Ticks);
                this.setTimeSpan(last, first);
            }
        }

        /// <summary>
        /// The parameters cross over: first goes to dateTimePicker2 and last goes to
        /// dateTimePicker1. isLoading is cleared only after both assignments, so neither handler
        /// reacts to them.
        /// </summary>
        private void setTimeSpan(DateTime first, DateTime last)
        {
            this.isLoading = true;
            this.dateTimePicker1.Value = last;
            this.dateTimePicker2.Value = first;
            this.isLoading = false;
        }

        #endregion
        #region create stuff
        private System.ComponentModel.IContainer components = null;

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
        /// Offset and count boxes default to 0 and 20. Only dateTimePicker1 sets a MinDate, and
        /// both pickers share one custom display format.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonRead = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.buttonToggle3D = new System.Windows.Forms.Button();
            this.tabControlAccessType = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dbLabel2 = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.dbTextBoxCount = new Mibedor.ICE.Desktop.DbControls.DbTextBox();
            this.dbTextBoxOffset = new Mibedor.ICE.Desktop.DbControls.DbTextBox();
            this.dbLabel1 = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dbLabel4 = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.dbLabel3 = new Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.labelAccessInfo = new System.Windows.Forms.Label();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabControlAccessType.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRead
            // 
            this.buttonRead.Location = new System.Drawing.Point(0, 88);
            this.buttonRead.Name = "buttonRead";
            this.buttonRead.Size = new System.Drawing.Size(197, 23);
            this.buttonRead.TabIndex = 0;
            this.buttonRead.Text = "Read Archive Records";
            this.buttonRead.UseVisualStyleBackColor = true;
            this.buttonRead.Click += new System.EventHandler(this.buttonRead_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(1, 169);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(776, 436);
            this.tabControl1.TabIndex = 7;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(768, 407);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Archive #1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(3, 140);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(772, 23);
            this.progressBar1.TabIndex = 8;
            // 
            // buttonToggle3D
            // 
            this.buttonToggle3D.Location = new System.Drawing.Point(695, 88);
            this.buttonToggle3D.Name = "buttonToggle3D";
            this.buttonToggle3D.Size = new System.Drawing.Size(75, 23);
            this.buttonToggle3D.TabIndex = 9;
            this.buttonToggle3D.Text = "Toggle 3D";
            this.buttonToggle3D.UseVisualStyleBackColor = true;
            this.buttonToggle3D.Click += new System.EventHandler(this.buttonToggle3D_Click);
            // 
            // tabControlAccessType
            // 
            this.tabControlAccessType.Controls.Add(this.tabPage2);
            this.tabControlAccessType.Controls.Add(this.tabPage3);
            this.tabControlAccessType.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControlAccessType.Location = new System.Drawing.Point(0, 0);
            this.tabControlAccessType.Name = "tabControlAccessType";
            this.tabControlAccessType.SelectedIndex = 0;
            this.tabControlAccessType.Size = new System.Drawing.Size(775, 85);
            this.tabControlAccessType.TabIndex = 10;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dbLabel2);
            this.tabPage2.Controls.Add(this.dbTextBoxCount);
            this.tabPage2.Controls.Add(this.dbTextBoxOffset);
            this.tabPage2.Controls.Add(this.dbLabel1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(767, 59);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "By Index";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dbLabel2
            // 
            this.dbLabel2.AutoSize = true;
            this.dbLabel2.Location = new System.Drawing.Point(122, 35);
            this.dbLabel2.Name = "dbLabel2";
            this.dbLabel2.ObjectID = ((short)(572));
            this.dbLabel2.Size = new System.Drawing.Size(40, 13);
            this.dbLabel2.TabIndex = 8;
            this.dbLabel2.Text = "Design";
            // 
            // dbTextBoxCount
            // 
            this.dbTextBoxCount.Location = new System.Drawing.Point(5, 32);
            this.dbTextBoxCount.Name = "dbTextBoxCount";
            this.dbTextBoxCount.ObjectID = ((short)(-1));
            this.dbTextBoxCount.Size = new System.Drawing.Size(100, 20);
            this.dbTextBoxCount.TabIndex = 7;
            this.dbTextBoxCount.Text = "20";
            // 
            // dbTextBoxOffset
            // 
            this.dbTextBoxOffset.Location = new System.Drawing.Point(5, 6);
            this.dbTextBoxOffset.Name = "dbTextBoxOffset";
            this.dbTextBoxOffset.ObjectID = ((short)(-1));
            this.dbTextBoxOffset.Size = new System.Drawing.Size(100, 20);
            this.dbTextBoxOffset.TabIndex = 6;
            this.dbTextBoxOffset.Text = "0";
            // 
            // dbLabel1
            // 
            this.dbLabel1.AutoSize = true;
            this.dbLabel1.Location = new System.Drawing.Point(122, 9);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = ((short)(571));
            this.dbLabel1.Size = new System.Drawing.Size(40, 13);
            this.dbLabel1.TabIndex = 5;
            this.dbLabel1.Text = "Design";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dbLabel4);
            this.tabPage3.Controls.Add(this.dbLabel3);
            this.tabPage3.Controls.Add(this.dateTimePicker2);
            this.tabPage3.Controls.Add(this.dateTimePicker1);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(767, 59);
            this.tabPage3.TabIndex = 1;
            this.tabPage3.Text = "By Time/Date";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // dbLabel4
            // 
            this.dbLabel4.AutoSize = true;
            this.dbLabel4.Location = new System.Drawing.Point(244, 10);
            this.dbLabel4.Name = "dbLabel4";
            this.dbLabel4.ObjectID = ((short)(574));
            this.dbLabel4.Size = new System.Drawing.Size(40, 13);
            this.dbLabel4.TabIndex = 3;
            this.dbLabel4.Text = "Design";
            // 
            // dbLabel3
            // 
            this.dbLabel3.AutoSize = true;
            this.dbLabel3.Location = new System.Drawing.Point(244, 36);
            this.dbLabel3.Name = "dbLabel3";
            this.dbLabel3.ObjectID = ((short)(573));
            this.dbLabel3.Size = new System.Drawing.Size(40, 13);
            this.dbLabel3.TabIndex = 2;
            this.dbLabel3.Text = "Design";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "MMMM d, yyyy   hh:mm:ss tt";
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(6, 6);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(217, 20);
            this.dateTimePicker2.TabIndex = 1;
            this.dateTimePicker2.ValueChanged += new System.EventHandler(this.dateTimePicker2_ValueChanged);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "MMMM d, yyyy   hh:mm:ss tt";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(6, 32);
            this.dateTimePicker1.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(217, 20);
            this.dateTimePicker1.TabIndex = 0;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // labelAccessInfo
            // 
            this.labelAccessInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAccessInfo.Location = new System.Drawing.Point(7, 118);
            this.labelAccessInfo.Name = "labelAccessInfo";
            this.labelAccessInfo.Size = new System.Drawing.Size(766, 17);
            this.labelAccessInfo.TabIndex = 11;
            // 
            // buttonAbort
            // 
            this.buttonAbort.Location = new System.Drawing.Point(251, 88);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(197, 23);
            this.buttonAbort.TabIndex = 12;
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.UseVisualStyleBackColor = true;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // FormArchive
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Controls.Add(this.buttonAbort);
            this.Controls.Add(this.labelAccessInfo);
            this.Controls.Add(this.tabControlAccessType);
            this.Controls.Add(this.buttonToggle3D);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonRead);
            this.Name = "FormArchive";
            this.Size = new System.Drawing.Size(774, 610);
            this.tabControl1.ResumeLayout(false);
            this.tabControlAccessType.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }
}
