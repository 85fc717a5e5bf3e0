/*
 * Provides report viewer panels: a base panel that reads its report type from a Report attribute
 * at construction, and a calibration variant that asks the device for calibration results. Results
 * arrive through RxAnalysisData. Each result is wrapped with its calibration table and timed
 * events, the groups are sorted newest first, and they are handed to the device app's
 * FormatReport. The resulting document is set through Document, which updates the view and the
 * toolbar. Report files hold the type as an Int32 followed by the document's stream, and a file
 * loads only in a viewer of the matching type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using System.Management;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.UserForms.Reports
{
    /// <summary>
    /// Base viewer panel. The report type comes from the Report attribute on the concrete subclass
    /// and decides which device reads and which report files this panel accepts.
    /// </summary>
    class FormReportBase : DeskContent
    {
        /// <summary>
        /// Form-feed character. Sections are split the same way as pages.
        /// </summary>
        public const string PageSeparator = "\x000C";
        public const string SectionSeparator = PageSeparator;

        private const string _nullSpacer = "NULL LINE";
        protected System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButtonFileOpen;
        private System.Windows.Forms.ToolStripButton toolStripButtonFileSave;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrintPreview;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripButton toolStripButtonClipboard;
        private System.Windows.Forms.ToolStripButton toolStripButtonReadDevice;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxCount;
        private System.Windows.Forms.Panel panel1;
        private UserControlScrollableReportView myReportView1;
        private System.Windows.Forms.Label labelLogo;
        /// <summary>
        /// Holds the document this panel generated. Reports opened from a file go only into the
        /// view, so doc and the view's value can differ.
        /// </summary>
        private ReportDocument doc = null;
        /// <summary>
        /// Set once by discoverType. It decides whether reading does anything, whether the
        /// calibration controls show, and which files load.
        /// </summary>
        private ReportDocumentType docType = ReportDocumentType.Invalid;
        private System.ComponentModel.IContainer components = null;

        public FormReportBase() : base()
        {
            InitializeComponent();
            // Must run before UpdateButtons, which reads docType to decide whether the table
            // selector and count box are shown.
            discoverType();
            UpdateButtons();
        }

        public override void OnContentLoad()
        {
            base.OnContentLoad();

            // populate cal tables from the device ... if it is present
            IMoleComponentCalTables calTable = DeviceApp[SectionCode.Archive_Calibration_Tables] as IMoleComponentCalTables;
            // Without a calibration tables section the combo keeps its designer items.
            if (calTable != null)
            {
                // Replaces the designer placeholders with one item per device table, numbered from
                // 1.
                this.toolStripComboBox1.Items.Clear();
                // Example: three device tables give "Table #1", "Table #2" and "Table #3", and
                // index 0 is selected. With zero tables the combo ends up empty and nothing is
                // selected.
                for (int i = 0; i < calTable.Tables.Count; i++ )
                    this.toolStripComboBox1.Items.Add(string.Format("Table #{0}",i+1));

                if (this.toolStripComboBox1.Items.Count > 0)
                    this.toolStripComboBox1.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// No-op in the base. Subclasses override it.
        /// </summary>
        public virtual void RefreshData()
        {
            return;
        }

        public ReportDocument Document
        {
            get { return doc; }
            set
            {
                doc = value;
                // A null value clears doc, which hides Save, but the view keeps showing the
                // previous report.
                if (value != null)
                    myReportView1.Value = value;

                // The panel is refreshed and the buttons updated on every set, including a null
                // one.
                panel1.Refresh();
                UpdateButtons();
            }
        }

        public virtual void RxAnalysisData(IAnalysisResults results)
        {
            // Null or empty results leave the current document as it is.
            if (results != null && results.Array.Count > 0)
            {
                List<AnalysisReportGroup> list = new List<AnalysisReportGroup>();

                for (int i = 0; i < results.Array.Count; i++)
                {
                    IAnalysisResult ar = results.Array[i];
                    IMoleComponentCalTable calTable = results.App.GetCalibrationInfo(ar.CalibrationTableID); // retrieves the ccals as of when the report was created
                    // Timed events are looked up by the same CalibrationTableID as the calibration
                    // info for that result.
                    ITimedEventTable events = results.App.GetTimedEvents(ar.CalibrationTableID);

                    list.Add(new AnalysisReportGroup(results.App, ar, calTable, events));
                }

                // Sorting is skipped for a single group, since there is nothing to order.
                if (list.Count > 1)
                    list.Sort(new AnalysisReportGroupComparer());

                // The title starts from the device's WordReplaceDevice text, and Generate formats
                // the sorted groups.
                Generate(_generateTitle(DeviceApp.WordReplaceDevice), list);
            }
        }

		/// <summary>
		/// Both interfaces route to _compare. The non-generic one casts with as, so an argument
		/// that is not a group reaches _compare as null.
		/// </summary>
		private class AnalysisReportGroupComparer : IComparer<AnalysisReportGroup>,System.Collections.IComparer
		{
			public int Compare(AnalysisReportGroup x, AnalysisReportGroup y)
			{
                return _compare(x, y);
			}

            public int Compare(object x, object y)
            {
                return _compare(x as AnalysisReportGroup, y as AnalysisReportGroup);
            }

            /// <summary>
            /// Orders newest first by EndedAt. When end times tie, a final calibration result goes
            /// ahead of the other one, which is checked only when y is an ICalibrationResult.
            /// </summary>
            private static int _compare(AnalysisReportGroup x, AnalysisReportGroup y)
            {
                // We are sorting descending ... hence the "y.CompareTo(x)" instead of "x.CompareTo(y)"
                int ret = y.Results.EndedAt.CompareTo(x.Results.EndedAt);
                // Example: if x ended earlier than y, y.CompareTo(x) is positive, so y sorts
                // before x.
                if (ret == 0)
                {
                    if (y.Results is ICalibrationResult)
                    {
                        if (((ICalibrationResult)y.Results).IsFinal)
                            return 1;
                        if (((ICalibrationResult)x.Results).IsFinal)
                            return -1;
                    }
                }
                return ret;
            }
		}

        /// <summary>
        /// The App of the first group formats the whole list. A null or empty list leaves Document
        /// unchanged.
        /// </summary>
        public virtual void Generate(string title, List<AnalysisReportGroup> list)
        {
            if (list != null && list.Count > 0)
                Document = list[0].Results.App.FormatReport(docType, title, list);
        }

        /// <summary>
        /// Showing the count box makes the read button call the two-argument ReadDevice. The next
        /// UpdateButtons sets it back to hidden unless docType is Calibration.
        /// </summary>
        public void SetCountFieldVisible()
        {
            this.toolStripTextBoxCount.Visible = true;
        }

        private void discoverType()
        {
            docType = ReportDocumentType.Invalid;
            // Inherited attributes are included, so a subclass of a Report-attributed class takes
            // that type too.
            object[] objs = this.GetType().GetCustomAttributes(true);
            for (int i = 0; i < objs.Length; i++)
                if (objs[i] is ReportAttribute)
                {
                    // Only the first code of the first Report attribute is used. Without the
                    // attribute docType stays Invalid, and the read button then does nothing.
                    docType = ((ReportAttribute)objs[i]).Codes[0];
                    return;
                }
        }

        private void UpdateButtons()
        {
            toolStripButtonFileOpen.Enabled = true;
            // Save writes doc, so it is shown only while doc is set.
            toolStripButtonFileSave.Visible = doc != null;

            // Clipboard, preview and logo all depend on the view having a format.
            bool visible = myReportView1.Format != null;
            toolStripButtonClipboard.Visible = visible;
            toolStripButtonPrint.Visible = false;
            toolStripButtonPrintPreview.Visible = visible;
            toolStripComboBox1.Visible = docType == ReportDocumentType.Calibration;
            toolStripTextBoxCount.Visible = docType == ReportDocumentType.Calibration;

            Bitmap logo = visible ? myReportView1.Format.TitleBlock : null;
            if (logo == null)
                labelLogo.Visible = false;
            else
            {
                // The top-left pixel is used as the label background so the logo's edge blends in.
                Color transparent = logo.GetPixel(0, 0);
                labelLogo.BackColor = transparent;
                labelLogo.Image = logo;
                labelLogo.Height = logo.Height;
                labelLogo.Visible = true;
                labelLogo.Invalidate();
            }
        }

        private void toolStripButtonFileOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = Services.FileSystem.GetOpenFileDialog(Services.FileSystem.DirectoryOfType.ReportData);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ReportDocument rep = _loadFromFile(dlg.FileName);
                if (rep != null)
                {
                    // The folder is remembered only after a successful load.
                    Services.FileSystem.SetDirectory(dlg.FileName, Services.FileSystem.DirectoryOfType.ReportData);
                    // A loaded file goes straight into the view. doc is left unchanged, so Save
                    // still writes the last generated report.
                    myReportView1.Value = rep;
                    UpdateButtons();
                }
            }
        }

        private void toolStripButtonFileSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = Services.FileSystem.GetSaveFileDialog(Services.FileSystem.DirectoryOfType.ReportData);
            if (dlg.ShowDialog() == DialogResult.OK)
                {
                // _saveToFile writes nothing when doc is null, but the folder is still remembered.
                _saveToFile(dlg.FileName);

                Services.FileSystem.SetDirectory(dlg.FileName, Services.FileSystem.DirectoryOfType.ReportData);
            }
        }

        private void toolStripButtonPrintPreview_Click(object sender, EventArgs e)
        {
            // The caption built from the docType name is passed as both of the first two arguments
            // of PrintedReportDocument.
            string description = Serialization.ToCaption(docType.ToString());
            PrintPreviewDialog dlg = new PrintPreviewDialog();
            Point p = PointToScreen(Location);
            dlg.SetDesktopBounds(p.X, p.Y, Width, Height);
            // Previews the view's value, which may be a report opened from a file rather than doc.
            dlg.Document = new Printing.PrintedReportDocument(description,description,myReportView1.Value);
            dlg.ShowDialog(this);
        }

        private void toolStripButtonPrint_Click(object sender, EventArgs e)
        {
        }

        private void toolStripButtonToCSV_Click(object sender, EventArgs e)
        {
            // The clipboard copy needs both a report and its Info.
            if (myReportView1.Value != null &&
                myReportView1.Value.Info != null)
                Services.Reporting.ToClipboard(myReportView1.Value);
        }

        /// <summary>
        /// Base does nothing. Calibration viewers override this to fetch count results from a
        /// table.
        /// </summary>
        public virtual void ReadDevice(int calTableID, int count)
        {
            return;
        }

        public virtual void ReadDevice()
        {
            return;
        }

        private void toolStripButtonReadDevice_Click(object sender, EventArgs e)
        {
            if (docType != ReportDocumentType.Invalid)
            {
                // The count box is visible for calibration viewers or after SetCountFieldVisible,
                // and that decides which overload runs.
                if (!this.toolStripTextBoxCount.Visible)
                    ReadDevice();
                else
                {
                    // The zero-based combo index is passed as the table ID. The count falls back
                    // to 10 when the text is not an integer. Zero or negative numbers are passed
                    // on unchanged.
                    int calTableID = this.toolStripComboBox1.SelectedIndex;
                    int i;
                    if (!int.TryParse(toolStripTextBoxCount.Text, out i))
                        i = 10;

                    ReadDevice(calTableID,i);
                }
            }
        }

        /// <summary>
        /// _generateTitle
        /// 
        /// This builds the title by which to place on The analysis report(s).
        /// </summary>
        /// <param name="prepend"></param>
        /// <returns></returns>
		internal string _generateTitle(string prepend)
		{
            string description = string.Empty;
			string customer = string.Empty;
			
            if (DeviceApp != null)
                return string.Format("From {0} {1}[{2}] - {3}", new object[] { prepend, DeviceApp.CustomerData.Name, DeviceApp.CustomerData.SerialNumber, prepend });

            return string.Format("From {0}",prepend);
		}

		private void _saveToFile(string fName)
        {
            if (doc != null &&
                !string.IsNullOrEmpty(fName))
            {
                // FileMode.Create replaces any existing file at that path.
                using (BinaryWriter writer = new BinaryWriter(new FileStream(fName, FileMode.Create)))
                {
                    // File layout is an Int32 report type followed by the document's own stream.
                    // _loadFromFile reads them in the same order.
                    writer.Write((int)docType);
                    doc.Stream(writer);
                    writer.Close();
                }
            }
        }

        private ReportDocument _loadFromFile(string fName)
        {
            ReportDocument doc = null;
            if (!string.IsNullOrEmpty(fName) &&
                System.IO.File.Exists(fName))
            {
                // FileShare.ReadWrite lets the file be opened while another process still has it
                // open for reading or writing.
                using (BinaryReader reader = new BinaryReader(new FileStream(fName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    try
                    {
                        int attemptedDocType = reader.ReadInt32();
                        // A file saved by a viewer of another type is rejected with a message, and
                        // null is returned.
                        if (attemptedDocType != (int)docType)
                           _showIncorrectFileFormat((ReportDocumentType)attemptedDocType);
                        else
                            doc = new ReportDocument(reader);
                    }
                    catch (Exception ex)
                    {
                        // Any failure while reading is posted and null is returned, so the shown
                        // report stays unchanged.
                        Program.PostException(ex, true);
                        doc = null;
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }
            return doc;
        }

        private void _showIncorrectFileFormat(ReportDocumentType attempted)
        {
            string message = string.Format("This viewer is for {0} reports, the file type uses the viewer for {1} reports,please use the appropriate viewer", docType, attempted);
            MessageBox.Show(message, "Report Viewer Mismatch", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonFileOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFileSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrintPreview = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClipboard = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReadDevice = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripTextBoxCount = new System.Windows.Forms.ToolStripTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.myReportView1 = new UserControlScrollableReportView();
            this.labelLogo = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFileOpen,
            this.toolStripButtonFileSave,
            this.toolStripButtonPrintPreview,
            this.toolStripButtonPrint,
            this.toolStripButtonClipboard,
            this.toolStripButtonReadDevice,
            this.toolStripComboBox1,
            this.toolStripTextBoxCount});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.toolStrip1.Size = new System.Drawing.Size(743, 38);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonFileOpen
            // 
            this.toolStripButtonFileOpen.Image = Properties.Resources.fileopen;
            this.toolStripButtonFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFileOpen.Name = "toolStripButtonFileOpen";
            this.toolStripButtonFileOpen.Size = new System.Drawing.Size(52, 35);
            this.toolStripButtonFileOpen.Text = "  Open  ";
            this.toolStripButtonFileOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonFileOpen.ToolTipText = "Open Report File";
            this.toolStripButtonFileOpen.Click += new System.EventHandler(this.toolStripButtonFileOpen_Click);
            // 
            // toolStripButtonFileSave
            // 
            this.toolStripButtonFileSave.Image = Properties.Resources.filesave;
            this.toolStripButtonFileSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFileSave.Name = "toolStripButtonFileSave";
            this.toolStripButtonFileSave.Size = new System.Drawing.Size(47, 35);
            this.toolStripButtonFileSave.Text = "  Save  ";
            this.toolStripButtonFileSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonFileSave.ToolTipText = "Save Current Report data";
            this.toolStripButtonFileSave.Click += new System.EventHandler(this.toolStripButtonFileSave_Click);
            // 
            // toolStripButtonPrintPreview
            // 
            this.toolStripButtonPrintPreview.Image = Properties.Resources.device_printer_preview;
            this.toolStripButtonPrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrintPreview.Name = "toolStripButtonPrintPreview";
            this.toolStripButtonPrintPreview.Size = new System.Drawing.Size(80, 35);
            this.toolStripButtonPrintPreview.Text = "Print Preview";
            this.toolStripButtonPrintPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonPrintPreview.ToolTipText = "Preview printed document";
            this.toolStripButtonPrintPreview.Click += new System.EventHandler(this.toolStripButtonPrintPreview_Click);
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.Image = Properties.Resources.device_printer;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(48, 35);
            this.toolStripButtonPrint.Text = "  Print  ";
            this.toolStripButtonPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonPrint.ToolTipText = "Print current repot document";
            this.toolStripButtonPrint.Click += new System.EventHandler(this.toolStripButtonPrint_Click);
            // 
            // toolStripButtonClipboard
            // 
            this.toolStripButtonClipboard.Image = Properties.Resources.xls;
            this.toolStripButtonClipboard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClipboard.Name = "toolStripButtonClipboard";
            this.toolStripButtonClipboard.Size = new System.Drawing.Size(63, 35);
            this.toolStripButtonClipboard.Text = "Clipboard";
            this.toolStripButtonClipboard.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonClipboard.Click += new System.EventHandler(this.toolStripButtonToCSV_Click);
            // 
            // toolStripButtonReadDevice
            // 
            this.toolStripButtonReadDevice.Image = Properties.Resources.gotopage;
            this.toolStripButtonReadDevice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonReadDevice.Name = "toolStripButtonReadDevice";
            this.toolStripButtonReadDevice.Size = new System.Drawing.Size(87, 35);
            this.toolStripButtonReadDevice.Text = "From Analyzer";
            this.toolStripButtonReadDevice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonReadDevice.Click += new System.EventHandler(this.toolStripButtonReadDevice_Click);
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.Items.AddRange(new object[] {
            "Cal. Table #1",
            "Cal. Table #2"});
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(121, 38);
            this.toolStripComboBox1.Text = "Cal. Table #1";
            this.toolStripComboBox1.Visible = false;
            // 
            // toolStripTextBoxCount
            // 
            this.toolStripTextBoxCount.Name = "toolStripTextBoxCount";
            this.toolStripTextBoxCount.Size = new System.Drawing.Size(50, 38);
            this.toolStripTextBoxCount.Text = "10";
            this.toolStripTextBoxCount.Visible = false;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.myReportView1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 89);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(743, 1040);
            this.panel1.TabIndex = 5;
            // 
            // myReportView1
            // 
            this.myReportView1.AutoScroll = true;
            this.myReportView1.BackColor = System.Drawing.Color.White;
            this.myReportView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myReportView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.myReportView1.Location = new System.Drawing.Point(0, 0);
            this.myReportView1.Margin = new System.Windows.Forms.Padding(4);
            this.myReportView1.Name = "myReportView1";
            this.myReportView1.Size = new System.Drawing.Size(743, 1040);
            this.myReportView1.TabIndex = 4;
            this.myReportView1.Value = null;
            // 
            // labelLogo
            // 
            this.labelLogo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLogo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLogo.Location = new System.Drawing.Point(0, 38);
            this.labelLogo.Name = "labelLogo";
            this.labelLogo.Size = new System.Drawing.Size(743, 51);
            this.labelLogo.TabIndex = 6;
            // 
            // FormReportBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelLogo);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormReportBase";
            this.Size = new System.Drawing.Size(743, 1129);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// This attribute sets docType to Calibration, which shows the table selector and count box and
    /// makes the two-argument ReadDevice the one that gets called.
    /// </summary>
    [Report(ReportDocumentType.Calibration)]
    class FormReportCalibration : FormReportBase
    {
        /// <summary>
        /// Separate from the base class's field of the same name. It is also never assigned, so
        /// this Dispose releases nothing extra.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FormReportCalibration() : base()
        {
            InitializeComponent();
            // Set after the designer code runs, so it overrides any BackColor set there.
            BackColor = System.Drawing.SystemColors.Control;
        }

        public override string ToString()
        {
            // The caption comes from the language table, with DeviceApp passed to the lookup.
            return Language.Name(251,DeviceApp);
        }
        

        public override void ReadDevice(int calTableID,int count)
        {
            // Without a DeviceApp the request is dropped silently.
            if (DeviceApp != null)
                DeviceApp.RetrieveCalibrationResults(RxAnalysisData,count,calTableID);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormReportCalibration
            // 
            this.Name = "FormReportCalibration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
