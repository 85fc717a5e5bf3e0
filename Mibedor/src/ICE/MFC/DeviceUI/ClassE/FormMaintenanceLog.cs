/*
 * Lets a user write a short text note to a connected device and read stored notes back into a
 * scrollable report. Sending serializes a UserNote into a memory stream and writes it under the
 * key built from 74 and 0. callbackNoteSent then reports the outcome and, on success, starts a
 * read-back. Reading is a chain: the read button resets noteList and calls nextNote, which
 * requests one slot. callbackOnNoteRxed adds each valid note and calls nextNote again until the
 * count is reached or a read ends early, and then _buildReport turns the list into report lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.UserForms;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
    [Report(ReportDocumentType.MaintenanceLog)]
    class FormMaintenanceLog : DeskContent
    {
        /// <summary>
        /// Caps how many slots one read may request; larger entries are lowered to this value and
        /// written back into the count box.
        /// </summary>
        const int maxRecords = 64;

        /// <summary>
        /// Holds the report last built by _buildReport or set through Document.
        /// </summary>
        ReportDocument rDoc = null;
        /// <summary>
        /// Notes gathered by the current read chain. Its Count is both the progress and the next
        /// slot index, so it must start empty for each read.
        /// </summary>
        List<UserNote> noteList = new List<UserNote>();
        /// <summary>
        /// Target count for the read chain. Int32.TryParse sets it to 0 when the text does not
        /// parse, even though no read then starts.
        /// </summary>
        int numberNotesToCollect;

        ToolStrip toolStrip1;
        ToolStripButton toolStripButtonClearNote;
        ToolStripSeparator toolStripSeparator1;
        ToolStripButton toolStripButtonCommitNote;
        Splitter splitter1;
        ToolStrip toolStrip2;
        ToolStripLabel toolStripLabel1;
        ToolStripTextBox toolStripTextBoxRecordCount;
        ToolStripSeparator toolStripSeparator2;
        ToolStripButton toolStripButtonReadNotes;
        Panel panel1;
        TextBox textBox1;
        UserControlScrollableReportView myReportView1;
        ToolStripSeparator toolStripSeparator3;
        ToolStripLabel toolStripLabelCommStats;
        private System.ComponentModel.IContainer components = null;

        public FormMaintenanceLog()
        {
            InitializeComponent();

            myReportView1.BackColor = Color.White;
        }

        /// <summary>
        /// The setter replaces the shown report and repaints the panel.
        /// </summary>
        public ReportDocument Document
        {
            get { return rDoc; }
            set {
                rDoc = value;
                // A null value clears rDoc but leaves the last report on display.
                if( value != null ) myReportView1.Value = value;
                panel1.Refresh();
            }
        }

       private void toolStripButtonClearNote_Click(object sender, EventArgs e)
        {
            textBox1.Text = null;
        }





        /// <summary>
        /// The note always carries user ID 0 and the current time. The outcome of the write arrives
        /// later in callbackNoteSent.
        /// </summary>
        private void toolStripButtonCommitNote_Click(object sender, EventArgs e)
        {
            // TextLength counts every char, spaces included, so "1234567" is accepted and "123456"
            // shows the message box.
            if (textBox1.TextLength >= 7)
            {
                UserNote uN = new UserNote(0, textBox1.Text);
                System.IO.MemoryStream mS = new System.IO.MemoryStream();
                uN.Write(mS);
                uint id = DeviceApp.CreateKey(74, 0);
                CommAPI.Write(DeviceApp.Link, null, id, mS, callbackNoteSent);
            }
            else
                MessageBox.Show("Not enough characters in message. Must be 7 or more to write to the device.", "Invalid Log Format", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }





        private void toolStripButtonReadNotes_Click(object sender, EventArgs e)
        {
            // Text that does not parse does nothing. Zero or a negative count builds no report, so
            // the previous one stays on screen.
            if (Int32.TryParse(toolStripTextBoxRecordCount.Text, out numberNotesToCollect))
            {
                if (numberNotesToCollect > maxRecords)
                {
                    toolStripTextBoxRecordCount.Text = maxRecords.ToString();
                    numberNotesToCollect = maxRecords;
                }

                // Clearing here restarts slot numbering at 0. Stale notes would shift the indices
                // and inflate the progress count.
                noteList.Clear();
                nextNote();
            }
        }

        /// <summary>
        /// Codes not listed here leave the status label as it was.
        /// </summary>
        private void callbackNoteSent(CommResponseCode code, System.IO.Stream stream, object asyncObj)
        {
            switch (code)
            {
                case CommResponseCode.ErrorFunction:
                    toolStripLabelCommStats.Text = "Alert: Device Rejected Message";
                    break;

                case CommResponseCode.InvalidObject:
                case CommResponseCode.InvalidPort:
                    toolStripLabelCommStats.Text = "Alert: Communications port failed";
                    break;

                case CommResponseCode.NoResponse:
                    toolStripLabelCommStats.Text = "Alert: No Response from device";
                    break;

                case CommResponseCode.Success:
                    textBox1.Text = null;
                    toolStripLabelCommStats.Text = null;
                    // Reads back again with the current count so the new note shows up in the
                    // report.
                    toolStripButtonReadNotes_Click(null, null);
                    break;
            }
        }

        private void nextNote()
        {
            if (noteList.Count < numberNotesToCollect)
            {
                // The slot index is the count already collected. Each callback starts the next
                // read, so only one request is outstanding at a time.
                uint key = DeviceApp.CreateKey(74, (uint)noteList.Count);
                // Shows a 1-based position: with 2 notes collected of 5, this reads "Reading 3 of
                // 5".
                String status = String.Format("Reading {0} of {1}", noteList.Count + 1, numberNotesToCollect);
                // Requests 256 bytes, the same size as UserNote's record.
                CommAPI.Read( DeviceApp.Link, status, key, 256, callbackOnNoteRxed);
            }
            else
                _buildReport();
        }

        /// <summary>
        /// Any non-success code ends the chain, and the report is built from the notes collected so
        /// far.
        /// </summary>
        private void callbackOnNoteRxed(CommResponseCode code, System.IO.Stream stream, object asyncObj)
        {
            if (CommResponseCode.Success == code)
            {
                // Parses the received stream as one fixed-layout record.
                UserNote userNote = new UserNote(stream);
                // A timestamp outside 2016–2049 is taken as the end of the stored log: reading
                // stops and the report is built from the notes gathered so far.
                if (userNote.Timestamp.Year > 2015 && userNote.Timestamp.Year < 2050)
                {
                    noteList.Add(userNote);
                    nextNote();
                }
                else _buildReport();
            }
            else
              _buildReport();
        }

        /// <summary>
        /// Each note adds an "&lt;areabreak&gt;" marker, a date line, an optional user line and its
        /// text. Two notes from user 0 give six lines.
        /// </summary>
        void _buildReport()
        {
            // With no notes, the report already on screen is left unchanged.
            if (noteList.Count > 0)
            {
                rDoc = new ReportDocument();
                rDoc.Info = new List<string>();
                foreach (UserNote userNote in noteList)
                {
                    rDoc.Info.Add("<areabreak>");
                    rDoc.Info.Add(String.Format("Date: {0} {1}", userNote.Timestamp.ToLongDateString(), userNote.Timestamp.ToLongTimeString()));
                    // User 0 is left out; notes sent from this screen always use 0.
                    if( userNote.UserID != 0)rDoc.Info.Add(String.Format("User: {0}", userNote.UserID));
                    rDoc.Info.Add(userNote.Text);
                }
                myReportView1.Value = rDoc;
                panel1.Refresh();
            }
        }


        #region private class

        /// <summary>
        /// Zero point for the timestamps in both Write and Read.
        /// </summary>
        static DateTime baseTime = new DateTime(2000,1,1);

        /// <summary>
        /// One log record: a uint32 of seconds since baseTime, a uint32 user ID, then the text
        /// area, in that order for both Write and Read.
        /// </summary>
        private class UserNote
        {
            /// <summary>
            /// Each record is 256 bytes: timestamp and user ID, then 248 bytes of text.
            /// </summary>
            private const int recordSz  = 256;
            /// <summary>
            /// The 8 bytes are the two 4-byte fields written before the text.
            /// </summary>
            private const int overHead  = 8;
            /// <summary>
            /// With the values above, 256 − 8 leaves 248 bytes for text.
            /// </summary>
            private const int packetSz  = recordSz - overHead;
            public DateTime Timestamp;
            public UInt32 UserID;
            public String Text;

            public UserNote(UInt32 id, String text)
            {
                this.Timestamp = DateTime.Now;
                this.UserID = id;
                this.Text = text;
            }

            public UserNote(System.IO.Stream stream)
            {
                Read(stream);
            }

            public void Write(System.IO.Stream stream)
            {
                // Stores whole seconds since baseTime; ticks are 100 ns, so dividing by 10,000,000
                // drops sub-second parts. For 2020-01-01 00:00:00 this is 7305 days × 86400 =
                // 631,152,000. Convert.ToUInt32 throws for times before baseTime.
                UInt32 thisTime = Convert.ToUInt32( (Timestamp.Ticks - baseTime.Ticks) / 10000000);
                Serialization.Write( thisTime, stream);
                Serialization.Write(UserID, stream);

                // Keeps at most packetSz / 2 = 124 chars; a 200-char note is cut to its first 124.
                // A null Text throws here.
                char[] chars = Text.ToCharArray(0, Math.Min(Text.Length, packetSz / 2));
                Serialization.WriteANSI(chars, stream);

                // Pads the text area to packetSz, counting two bytes per char: 10 chars count as
                // 20 bytes, so 228 zeros follow. Text of 124 chars or more gets no padding.
                for (int i = chars.Length * 2; i < packetSz; i++)
                    stream.WriteByte(0);
            }

            public void Read(System.IO.Stream stream)
            {
                // Fields are read back in the same order Write emits them, so the two methods must
                // change together.
                UInt32 timeStampS = Serialization.ReadUInt32(stream);
                // The L suffix keeps the multiplication in long; in uint it would overflow past
                // about 429 seconds.
                Timestamp = new DateTime(timeStampS * 10000000L + baseTime.Ticks);
                UserID = Serialization.ReadUInt32(stream);

                // A buffer of 124 chars matches the most that Write can store.
                char[] chars = new char[packetSz / 2];
                Serialization.ReadANSI(stream, chars);

                int sz;
                // Finds the first NUL, which marks where the padding written by Write begins.
                for (sz = 0; sz < chars.Length; sz++)
                    if (chars[sz] == 0)
                        break;

                // Text ends at the first NUL or after 124 chars.
                Text = new string(chars, 0, sz);
            }
        }
        #endregion

        /// <summary>
        /// Releases designer-created components before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The controls are added so that docking, which works from the last
        /// control added, stacks toolStrip1, the note box, the splitter and toolStrip2 from the
        /// top. panel1 fills the rest, and the count box starts at "5".
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMaintenanceLog));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonClearNote = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCommitNote = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelCommStats = new System.Windows.Forms.ToolStripLabel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxRecordCount = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonReadNotes = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.myReportView1 = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlScrollableReportView();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBox1.Location = new System.Drawing.Point(0, 25);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(581, 72);
            this.textBox1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonClearNote,
            this.toolStripSeparator1,
            this.toolStripButtonCommitNote,
            this.toolStripSeparator3,
            this.toolStripLabelCommStats});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(581, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonClearNote
            // 
            this.toolStripButtonClearNote.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonClearNote.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonClearNote.Image")));
            this.toolStripButtonClearNote.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClearNote.Name = "toolStripButtonClearNote";
            this.toolStripButtonClearNote.Size = new System.Drawing.Size(67, 22);
            this.toolStripButtonClearNote.Text = "Clear Note";
            this.toolStripButtonClearNote.ToolTipText = "Remove all text from the note";
            this.toolStripButtonClearNote.Click += new System.EventHandler(this.toolStripButtonClearNote_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCommitNote
            // 
            this.toolStripButtonCommitNote.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonCommitNote.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCommitNote.Image")));
            this.toolStripButtonCommitNote.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCommitNote.Name = "toolStripButtonCommitNote";
            this.toolStripButtonCommitNote.Size = new System.Drawing.Size(91, 22);
            this.toolStripButtonCommitNote.Text = "Send To Device";
            this.toolStripButtonCommitNote.ToolTipText = "Write Current Note to device";
            this.toolStripButtonCommitNote.Click += new System.EventHandler(this.toolStripButtonCommitNote_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabelCommStats
            // 
            this.toolStripLabelCommStats.Name = "toolStripLabelCommStats";
            this.toolStripLabelCommStats.Size = new System.Drawing.Size(0, 22);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 97);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(581, 3);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripTextBoxRecordCount,
            this.toolStripSeparator2,
            this.toolStripButtonReadNotes});
            this.toolStrip2.Location = new System.Drawing.Point(0, 100);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(581, 25);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(85, 22);
            this.toolStripLabel1.Text = "Number to get";
            // 
            // toolStripTextBoxRecordCount
            // 
            this.toolStripTextBoxRecordCount.AutoSize = false;
            this.toolStripTextBoxRecordCount.Name = "toolStripTextBoxRecordCount";
            this.toolStripTextBoxRecordCount.Size = new System.Drawing.Size(40, 25);
            this.toolStripTextBoxRecordCount.Text = "5";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonReadNotes
            // 
            this.toolStripButtonReadNotes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonReadNotes.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonReadNotes.Image")));
            this.toolStripButtonReadNotes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonReadNotes.Name = "toolStripButtonReadNotes";
            this.toolStripButtonReadNotes.Size = new System.Drawing.Size(87, 22);
            this.toolStripButtonReadNotes.Text = "From Analyzer";
            this.toolStripButtonReadNotes.Click += new System.EventHandler(this.toolStripButtonReadNotes_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.myReportView1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 125);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(581, 360);
            this.panel1.TabIndex = 4;
            // 
            // myReportView1
            // 
            this.myReportView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myReportView1.Location = new System.Drawing.Point(0, 0);
            this.myReportView1.Name = "myReportView1";
            this.myReportView1.Size = new System.Drawing.Size(581, 360);
            this.myReportView1.TabIndex = 0;
            this.myReportView1.Value = null;
            // 
            // FormMaintenanceLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FormMaintenanceLog";
            this.Size = new System.Drawing.Size(581, 485);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
