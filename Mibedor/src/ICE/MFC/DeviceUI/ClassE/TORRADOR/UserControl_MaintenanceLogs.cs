/*
 * Reads short maintenance notes from a device, shows them as a scrollable report, and writes new
 * notes back. Each note is one fixed-size record, encoded and decoded by the nested UserNote
 * class. A load is a chain of calls: nextNote requests the note whose index equals the number
 * already held. callbackOnNoteRxed decodes it, checks its year, stores it and calls nextNote
 * again. The chain ends when the requested count is reached, when a read fails or when a timestamp
 * is out of range; _buildReport then turns the list into report lines. noteList and
 * numberNotesToCollect carry the state from one callback to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using EIMFU = Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using EDU = Mibedor.Devices.Utilities;
using EDC = Mibedor.Devices.Communications;
using System.IO;
using EIMFDU = Mibedor.ICE.MFC.DeviceUI;
using EIMFUF = Mibedor.ICE.MFC.UserForms;
using System.Resources;
using EIMFD = Mibedor.ICE.MFC.DeviceUI;
using EIMFU_UC = Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.UserForms.Decorations;
using EIMFP = Mibedor.ICE.MFC.Properties;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    class UserControl_MaintenanceLogs : EIMFU.GCUserControl
    {
        /// <summary>
        /// Upper limit of 64 notes per load, applied both to the default count and to the count
        /// typed by the user.
        /// </summary>
        private const int maxRecords = 0x40;

        #region User Note Class
        /// <summary>
        /// One note is a 256-byte record: 8 bytes for two uint fields, seconds since 2000-01-01 and
        /// user ID, followed by 248 bytes of text.
        /// </summary>
        private class UserNote
        {
            /// <summary>
            /// Epoch for stored timestamps. A stored value of 0 reads back as 2000-01-01 00:00,
            /// which the year check in callbackOnNoteRxed rejects.
            /// </summary>
            private static DateTime baseTime = new DateTime(2000, 1, 1);
            private const int recordSz = 256;
            private const int overHead = 2 * sizeof(uint);
            /// <summary>
            /// packetSz counts bytes, while the text is limited to packetSz / sizeof(char) = 248 /
            /// 2 = 124 characters.
            /// </summary>
            private const int packetSz = recordSz - overHead;
            public DateTime Timestamp;
            public UInt32 UserID;
            public string Text;

            public UserNote(UInt32 id, string text)
            {
                // Local time is used. Write keeps only whole seconds, so any fraction of a second
                // is lost.
                this.Timestamp = DateTime.Now;
                this.UserID = id;
                this.Text = text;
            }

            public UserNote(Stream stream)
            {
                // Fills all three fields from the stream through Read, so the stream must be
                // positioned at the start of a record.
                Read(stream);
            }

            public void Write(Stream stream)
            {
                // Whole seconds since 2000-01-01. For example, 2000-01-02 00:00 gives 86400. A
                // time before 2000 is negative here, and Convert.ToUInt32 throws
                // OverflowException.
                UInt32 dt = Convert.ToUInt32((Timestamp.Ticks - baseTime.Ticks) / TimeSpan.TicksPerSecond);
                // Fields are written as timestamp, then user ID, then text. Read consumes them in
                // this same order.
                EDU.Serialization.Write(dt, stream);
                EDU.Serialization.Write(UserID, stream);
                // Text longer than 124 characters is cut to its first 124 characters.
                char[] ary = Text.ToCharArray(0, Math.Min(Text.Length, packetSz / sizeof(char)));
                EDU.Serialization.WriteANSI(ary, stream);
                // Pads with zero bytes, counting from two bytes per character up to 248. For
                // example, 10 characters start at 20 and add 228 zeros. At 124 characters or more,
                // nothing is added.
                for (int i = ary.Length * sizeof(char); i < packetSz; i++) stream.WriteByte((byte)0);
            }

            public void Read(Stream stream)
            {
                UInt32 dt = EDU.Serialization.ReadUInt32(stream);
                // The uint is promoted to long before multiplying, so the tick count cannot
                // overflow.
                Timestamp = new DateTime(dt * TimeSpan.TicksPerSecond + baseTime.Ticks);
                UserID = EDU.Serialization.ReadUInt32(stream);
                // Buffer of 124 characters. The text ends at the first NUL, or uses all 124 if
                // there is none.
                char[] ary = new char[packetSz / sizeof(char)];
                EDU.Serialization.ReadANSI(stream, ary);
                int i = 0;
                for (; i < ary.Length; i++)
                {
                    if (ary[i] == (char)0) break;
                }
                // A NUL at position 0 yields an empty string.
                this.Text = new string(ary, 0, i);
            }
        }
        #endregion

        #region Controls and Variables
        /// <summary>
        /// Number of notes requested per load. It starts at 20, button_Read_Click overwrites it
        /// from the text box, and nextNote compares it with noteList.Count.
        /// </summary>
        int numberNotesToCollect = 20;
        private Label label3;
        private Panel panel__TopContent;
        private Panel panel_MainContent;
        private Panel panel1;
        private EIMFU_UC.UserControlScrollableReportView userControlScrollableReportView_MaintLogsDisplay;
        private Button button_Read;
        private Panel panel_NewLogCreation;
        private Button button_ClearNote;
        private Button button_SendToDevice;
        private TextBox textBox_LogsToLooad;
        private TextBox textBox1;
        private Label label_LogsToLoad;
        private Label label_CommStats;
        /// <summary>
        /// Notes received in the current load, in index order. It is emptied at the start of each
        /// load, so indices restart at 0.
        /// </summary>
        private List<UserNote> noteList = new List<UserNote>();
        /// <summary>
        /// Report shown last. Each build replaces it with a new document instead of appending to
        /// it.
        /// </summary>
        private Mibedor.Devices.ReportDocument rDoc = null;
        #endregion

        #region Constructors
        //**************** Constructors **************************//

        /// <summary>
        /// Blank constructor for user control scrolling window reports
        /// </summary>
        public UserControl_MaintenanceLogs()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Standard interface constructor
        /// </summary>
        /// <param name="mForm"></param>
        /// <param name="pName"></param>
        public UserControl_MaintenanceLogs(Mibedor.ICE.MFC.Desktop.MainFormGC mForm, string pName)
        {
            InitializeComponent();
            dg = mForm;
            this.Name = pName;
            Populate.Button_HookUpHoverEffect(button_Read);
            Populate.Button_HookUpHoverEffect(button_ClearNote);
            Populate.Button_HookUpHoverEffect(button_SendToDevice);
            userControlScrollableReportView_MaintLogsDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            // Shows the default count, so a later Load click reads the same number of notes.
            textBox_LogsToLooad.Text = numberNotesToCollect.ToString();
            // Starts reading right away, so dg has to be assigned first, as the line above does.
            initialLogsLoad();
        }

        #endregion

        #region Methods and CallBacks

        
        /// <summary>
        /// First load, run from the constructor. It works like button_Read_Click but keeps the
        /// count already held in numberNotesToCollect instead of parsing the text box.
        /// </summary>
        private void initialLogsLoad()
        {
            // Caps the default count before the first read.
            if (numberNotesToCollect > maxRecords)
            {
                textBox_LogsToLooad.Text = maxRecords.ToString();
                numberNotesToCollect = maxRecords;
            }
            noteList.Clear();
            // Reads are chained. Each successful callback asks for the next index, so only one
            // read is outstanding at a time.
            nextNote();
        }

        /// <summary>
        /// Each note adds four lines, or three when its ID is 0: an area break marker, a date line,
        /// an optional user line and the note text.
        /// </summary>
        private void _buildReport()
        {
            // With no notes collected, the previously shown report stays unchanged.
            if (noteList.Count > 0)
            {
                // Reset Logs
                rDoc = new Mibedor.Devices.ReportDocument();
                rDoc.Info = new List<string>();
                foreach (UserNote note in noteList)
                {
                    rDoc.Info.Add("<areabreak>");
                    rDoc.Info.Add(string.Format("Date: {0} {1}", note.Timestamp.ToLongDateString(), note.Timestamp.ToLongTimeString()));
                    // An ID of 0 is left out. Notes sent from this screen always carry ID 0.
                    if (note.UserID != 0) rDoc.Info.Add(string.Format("User: {0}", note.UserID));
                    rDoc.Info.Add(note.Text);
                }
                // Assigning Value passes the new document to the report view.
                userControlScrollableReportView_MaintLogsDisplay.Value = rDoc;
                // Repaints panel1, the panel that hosts the report view.
                panel1.Refresh();
            }
        }

        /// <summary>
        /// Response codes not listed here leave the status label as it was.
        /// </summary>
        private void callbackNoteSent(EDC.CommResponseCode code, Stream stream, object asyncObj)
        {
            switch (code)
            {
                case Mibedor.Devices.Communications.CommResponseCode.ErrorFunction:
                    label_CommStats.Text = "Device Rejected Message";
                    break;
                case Mibedor.Devices.Communications.CommResponseCode.InvalidObject:
                case Mibedor.Devices.Communications.CommResponseCode.InvalidPort:
                    label_CommStats.Text = "Communications port failed";
                    break;
                case Mibedor.Devices.Communications.CommResponseCode.NoResponse:
                    label_CommStats.Text = "No Response from device";
                    break;
                // Clears the typed note and reloads the full list, using the count currently in
                // the text box.
                case Mibedor.Devices.Communications.CommResponseCode.Success:
                    {
                        // erase text
                        textBox1.Text = null;
                        // Let user know all is good
                        label_CommStats.Text = null;
                        // Reload all notes
                        button_Read_Click(null, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs once per requested note. Each response is followed by exactly one of two calls:
        /// nextNote continues the chain, or _buildReport ends it.
        /// </summary>
        private void callbackOnNoteRxed(EDC.CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == EDC.CommResponseCode.Success)
            {
                // The stream holds the 256 bytes requested by nextNote.
                UserNote note = new UserNote(stream);
                // A timestamp outside 2016 to 2049 ends the chain. The read stops there and only
                // earlier notes are shown. A failed read also ends the chain and shows what was
                // collected.
                if(note.Timestamp.Year > 2015 && note.Timestamp.Year < 2050)
                {
                    noteList.Add(note);
                    nextNote();
                }
                else _buildReport();
            }
            else _buildReport();
        }
        /// <summary>
        /// Also called with null arguments from callbackNoteSent to reload the list after a note
        /// has been sent.
        /// </summary>
        private void button_Read_Click(object sender, EventArgs e)
        {
            // Non-numeric input makes TryParse set the count to 0, so nothing is read and the
            // report stays as it was.
            if (Int32.TryParse(textBox_LogsToLooad.Text, out numberNotesToCollect))
            {
                if (numberNotesToCollect > maxRecords)
                {
                    // The capped value is written back, so the box shows what will actually be
                    // read. For example, 100 becomes 64.
                    textBox_LogsToLooad.Text = maxRecords.ToString();
                    numberNotesToCollect = maxRecords;
                }
                // For an input of 0 or a negative number, the list is cleared, nextNote reads
                // nothing and calls _buildReport at once. The old report stays, because
                // _buildReport skips an empty list.
                noteList.Clear();
                nextNote();
            }
        }

        private void button_ClearNote_Click(object sender, EventArgs e)
        {
            textBox1.Text = null;
        }

        private void button_SendToDevice_Click(object sender, EventArgs e)
        {
            // Notes shorter than 7 characters are never sent.
            if (textBox1.TextLength >= 7)
            {
                UserNote note = new UserNote(0, textBox1.Text);
                // The record is built in memory first and then passed to CommAPI.Write.
                MemoryStream str = new MemoryStream();
                note.Write(str);
                // Writes use the same key group as reads, with index 0.
                UInt32 key = dg.IApp.CreateKey(74, 0);
                // callbackNoteSent reports the result in label_CommStats and, on success, starts a
                // fresh load.
                CommAPI.Write(dg.IApp.Link, null, key, str, callbackNoteSent);
            }
            else MessageBox.Show("Not enough characters in message. Must be 7 or more to write to the device.", "Invalid Log Format", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Requests one more note, or builds the report once numberNotesToCollect notes are held.
        /// </summary>
        private void nextNote()
        {
            if (noteList.Count < numberNotesToCollect)
            {
                // The index equals the number of notes already held, so notes are requested in
                // order 0, 1, 2 and so on.
                uint key = dg.IApp.CreateKey(74, (uint)noteList.Count);
                // Progress text. For example, with 3 notes held and 20 requested it reads "Reading
                // 4 of 20".
                string text = string.Format("Reading {0} of {1}", noteList.Count + 1, numberNotesToCollect);
                // Read note from device
                CommAPI.Read(dg.IApp.Link, text, key, 256, callbackOnNoteRxed);
            }
            else _buildReport();
        }

        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer components, then lets the base class release the control and its
        /// children.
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
        /// Lays out a top panel with the title, the count box, the Load button and the status
        /// label; panel1 with the report view docked to fill it; and a bottom panel with the note
        /// box and its two buttons. The click handlers for the three buttons are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this.panel__TopContent = new System.Windows.Forms.Panel();
            this.label_CommStats = new System.Windows.Forms.Label();
            this.textBox_LogsToLooad = new System.Windows.Forms.TextBox();
            this.label_LogsToLoad = new System.Windows.Forms.Label();
            this.button_Read = new System.Windows.Forms.Button();
            this.panel_MainContent = new System.Windows.Forms.Panel();
            this.panel_NewLogCreation = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button_ClearNote = new System.Windows.Forms.Button();
            this.button_SendToDevice = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.userControlScrollableReportView_MaintLogsDisplay = new Mibedor.ICE.MFC.UserForms.Decorations.UserControlScrollableReportView();
            this.panel__TopContent.SuspendLayout();
            this.panel_MainContent.SuspendLayout();
            this.panel_NewLogCreation.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label3.Location = new System.Drawing.Point(15, 23);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(99, 14);
            this.label3.TabIndex = 31;
            this.label3.Text = "Maintenance Logs";
            // 
            // panel__TopContent
            // 
            this.panel__TopContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel__TopContent.Controls.Add(this.label_CommStats);
            this.panel__TopContent.Controls.Add(this.textBox_LogsToLooad);
            this.panel__TopContent.Controls.Add(this.label_LogsToLoad);
            this.panel__TopContent.Controls.Add(this.button_Read);
            this.panel__TopContent.Controls.Add(this.label3);
            this.panel__TopContent.Location = new System.Drawing.Point(3, 3);
            this.panel__TopContent.Name = "panel__TopContent";
            this.panel__TopContent.Size = new System.Drawing.Size(705, 103);
            this.panel__TopContent.TabIndex = 32;
            // 
            // label_CommStats
            // 
            this.label_CommStats.AutoSize = true;
            this.label_CommStats.BackColor = System.Drawing.Color.Transparent;
            this.label_CommStats.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_CommStats.ForeColor = System.Drawing.Color.Red;
            this.label_CommStats.Location = new System.Drawing.Point(286, 67);
            this.label_CommStats.Name = "label_CommStats";
            this.label_CommStats.Size = new System.Drawing.Size(0, 15);
            this.label_CommStats.TabIndex = 35;
            // 
            // textBox_LogsToLooad
            // 
            this.textBox_LogsToLooad.Location = new System.Drawing.Point(89, 64);
            this.textBox_LogsToLooad.Name = "textBox_LogsToLooad";
            this.textBox_LogsToLooad.Size = new System.Drawing.Size(50, 20);
            this.textBox_LogsToLooad.TabIndex = 34;
            // 
            // label_LogsToLoad
            // 
            this.label_LogsToLoad.AutoSize = true;
            this.label_LogsToLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_LogsToLoad.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label_LogsToLoad.Location = new System.Drawing.Point(12, 71);
            this.label_LogsToLoad.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_LogsToLoad.Name = "label_LogsToLoad";
            this.label_LogsToLoad.Size = new System.Drawing.Size(72, 13);
            this.label_LogsToLoad.TabIndex = 33;
            this.label_LogsToLoad.Text = "Logs to Load:";
            // 
            // button_Read
            // 
            this.button_Read.BackColor = System.Drawing.Color.White;
            this.button_Read.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
            this.button_Read.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_Read.FlatAppearance.BorderSize = 0;
            this.button_Read.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Read.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Read.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.button_Read.Location = new System.Drawing.Point(162, 59);
            this.button_Read.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.button_Read.Name = "button_Read";
            this.button_Read.Size = new System.Drawing.Size(101, 29);
            this.button_Read.TabIndex = 32;
            this.button_Read.TabStop = false;
            this.button_Read.Text = "Load";
            this.button_Read.UseVisualStyleBackColor = false;
            this.button_Read.Click += new System.EventHandler(this.button_Read_Click);
            // 
            // panel_MainContent
            // 
            this.panel_MainContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_MainContent.Controls.Add(this.panel_NewLogCreation);
            this.panel_MainContent.Location = new System.Drawing.Point(6, 109);
            this.panel_MainContent.Name = "panel_MainContent";
            this.panel_MainContent.Size = new System.Drawing.Size(702, 483);
            this.panel_MainContent.TabIndex = 33;
            // 
            // panel_NewLogCreation
            // 
            this.panel_NewLogCreation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_NewLogCreation.BackColor = System.Drawing.Color.White;
            this.panel_NewLogCreation.Controls.Add(this.textBox1);
            this.panel_NewLogCreation.Controls.Add(this.button_ClearNote);
            this.panel_NewLogCreation.Controls.Add(this.button_SendToDevice);
            this.panel_NewLogCreation.Location = new System.Drawing.Point(3, 382);
            this.panel_NewLogCreation.Name = "panel_NewLogCreation";
            this.panel_NewLogCreation.Size = new System.Drawing.Size(696, 98);
            this.panel_NewLogCreation.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(9, 41);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(671, 54);
            this.textBox1.TabIndex = 35;
            // 
            // button_ClearNote
            // 
            this.button_ClearNote.BackColor = System.Drawing.Color.White;
            this.button_ClearNote.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
            this.button_ClearNote.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_ClearNote.FlatAppearance.BorderSize = 0;
            this.button_ClearNote.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_ClearNote.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_ClearNote.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.button_ClearNote.Location = new System.Drawing.Point(9, 9);
            this.button_ClearNote.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.button_ClearNote.Name = "button_ClearNote";
            this.button_ClearNote.Size = new System.Drawing.Size(101, 29);
            this.button_ClearNote.TabIndex = 34;
            this.button_ClearNote.TabStop = false;
            this.button_ClearNote.Text = "Clear Note";
            this.button_ClearNote.UseVisualStyleBackColor = false;
            this.button_ClearNote.Click += new System.EventHandler(this.button_ClearNote_Click);
            // 
            // button_SendToDevice
            // 
            this.button_SendToDevice.BackColor = System.Drawing.Color.White;
            this.button_SendToDevice.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
            this.button_SendToDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_SendToDevice.FlatAppearance.BorderSize = 0;
            this.button_SendToDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SendToDevice.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_SendToDevice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.button_SendToDevice.Location = new System.Drawing.Point(120, 9);
            this.button_SendToDevice.Margin = new System.Windows.Forms.Padding(20, 0, 20, 0);
            this.button_SendToDevice.Name = "button_SendToDevice";
            this.button_SendToDevice.Size = new System.Drawing.Size(101, 29);
            this.button_SendToDevice.TabIndex = 33;
            this.button_SendToDevice.TabStop = false;
            this.button_SendToDevice.Text = "Send To Device";
            this.button_SendToDevice.UseVisualStyleBackColor = false;
            this.button_SendToDevice.Click += new System.EventHandler(this.button_SendToDevice_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.userControlScrollableReportView_MaintLogsDisplay);
            this.panel1.Location = new System.Drawing.Point(9, 112);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(696, 373);
            this.panel1.TabIndex = 0;
            // 
            // userControlScrollableReportView_MaintLogsDisplay
            // 
            this.userControlScrollableReportView_MaintLogsDisplay.BackColor = System.Drawing.Color.White;
            this.userControlScrollableReportView_MaintLogsDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlScrollableReportView_MaintLogsDisplay.Location = new System.Drawing.Point(0, 0);
            this.userControlScrollableReportView_MaintLogsDisplay.Name = "userControlScrollableReportView_MaintLogsDisplay";
            this.userControlScrollableReportView_MaintLogsDisplay.Size = new System.Drawing.Size(696, 373);
            this.userControlScrollableReportView_MaintLogsDisplay.TabIndex = 0;
            this.userControlScrollableReportView_MaintLogsDisplay.Value = null;
            // 
            // UserControl_MaintenanceLogs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel_MainContent);
            this.Controls.Add(this.panel__TopContent);
            this.Name = "UserControl_MaintenanceLogs";
            this.Size = new System.Drawing.Size(711, 595);
            this.panel__TopContent.ResumeLayout(false);
            this.panel__TopContent.PerformLayout();
            this.panel_MainContent.ResumeLayout(false);
            this.panel_NewLogCreation.ResumeLayout(false);
            this.panel_NewLogCreation.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
