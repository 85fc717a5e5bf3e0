/*
 * Hosts a report viewer that builds, shows, saves and loads reports of one document type, taken
 * from the Report attribute on the concrete subclass. Device analysis results come in through
 * RxAnalysisData, are paired with their calibration table and timed events, sorted with the latest
 * EndedAt first, and passed to Generate, which has the app format a ReportDocument and assigns it
 * to Document. Setting Document pushes it into the report view and calls UpdateButtons, which
 * resets toolbar visibility and the logo strip from the view's current format. Saved files begin
 * with the document type as an int, and loading rejects files whose type differs from this
 * viewer's.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Services;
using Mibedor.ICE.Services.Reporting;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.UserForms.Attributes;
using Mibedor.ICE.UserForms.Decorations;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.UserForms.Reports
{
	/// <remarks> This exists because there are differences between the main report form
	/// and the dialog read from device </remarks>
	internal class FormReportBase : DeskContent
	{
		public const string PageSeparator = null;

		public const string SectionSeparator = "";

		/// <summary>This is a private string of the text row to ignore</summary>
		private const string _nullSpacer = "NULL LINE";

		/// <summary>
		/// Set only through the Document setter, and this is what Save writes, whatever the view is
		/// showing after Open.
		/// </summary>
		private ReportDocument doc = null;

		/// <summary>
		/// Set once by discoverType and left as Invalid when no Report attribute is found, in which
		/// case the read-device button does nothing.
		/// </summary>
		private ReportDocumentType docType = ReportDocumentType.Invalid;

		#region Things that belong to teh UI

		#region  - Public -

		public FormReportBase()
		{
			InitializeComponent();

			// Must run before UpdateButtons, because the table selector and count box are shown
			// only when docType is Calibration.
			discoverType();

			UpdateButtons();
		}

		public override void OnContentLoad()
		{
			base.OnContentLoad();

			// Replaces the designer's placeholder entries with one entry per archived calibration
			// table; for example, 3 tables give "Table #1" to "Table #3" with the first selected.
			if (DeviceApp[SectionCode.Archive_Calibration_Tables]
				is IMoleComponentCalTable source)
			{
				toolStripComboBox1.Items.Clear();
				for (int i = 0; i < source.Array.Count; i++)
				{
					toolStripComboBox1.Items.Add($"Table #{i + 1}");
				}

				if (toolStripComboBox1.Items.Count > 0)
					toolStripComboBox1.SelectedIndex = 0;
			}
		}

		public virtual void RefreshData()
		{
		}

		public ReportDocument Document
		{
			get
			{
				return doc;
			}
			set
			{
				doc = value;
				// A null value leaves the view showing its previous report, but the buttons are
				// still refreshed, so Save hides.
				if (value != null)
				{
					myReportView1.Value = value;
				}
				panel1.Refresh();

				this.UpdateButtons();
			}
		}
		
		public virtual void RxAnalysisData(IAnalysisResults results)
		{
			// Null or empty results leave the current document unchanged.
			if ((results != null) && (results.Array.Count > 0))
			{
				var arGroups = new System.Collections.Generic.List<AnalysisReportGroup>();

				for (int i = 0; i < results.Array.Count; i++)
				{
					IAnalysisResult ar = results.Array[i];

					// Each result is looked up by its own CalibrationTableID, so groups in one
					// report can refer to different tables.
					IMoleComponentCalTable ct =
						results.App.GetCalibrationInfo(ar.CalibrationTableID);

					ITimedEventTable tet = results.App.GetTimedEvents(ar.CalibrationTableID);

					arGroups.Add(new AnalysisReportGroup(results.App, ar, ct, tet));
				}

				if (arGroups.Count > 1)
					arGroups.Sort(new AnalysisReportGroupComparer());

				Generate(_generateTitle(DeviceApp.WordReplaceDevice),
					arGroups);
			}
		}

		private class AnalysisReportGroupComparer : System.Collections.Generic.IComparer<AnalysisReportGroup>, System.Collections.IComparer
		{
			#region IComparer Members

			public int Compare(AnalysisReportGroup x, AnalysisReportGroup y)
			{
				return _compare(x, y);
			}

			public int Compare(object x, object y)
			{
				return _compare(x as AnalysisReportGroup, y as AnalysisReportGroup);
			}

			private static int _compare(AnalysisReportGroup x, AnalysisReportGroup y)
			{
				// The arguments are reversed in this comparison, so the group that ended later
				// sorts first.
				int value = y.Results.EndedAt.CompareTo(x.Results.EndedAt);
				if (value == 0)
				{
					// if they are calibrations, and one is final, it has to be 1st
					if (y.Results is ICalibrationResult)
					{
						if (((ICalibrationResult)y.Results).IsFinal)
						{
							return 1;
						}
						else if (((ICalibrationResult)x.Results).IsFinal)
						{
							return -1;
						}
					}
				}
				return value;
			}

			#endregion IComparer Members
		}

		public virtual void Generate(string title,
			System.Collections.Generic.List<AnalysisReportGroup> list)
		{
			// The first group's App formats the whole list, and a null or empty list leaves
			// Document unchanged.
			if ((list != null) && (list.Count > 0))
				Document = list[0].Results.App.FormatReport(docType, title, list);
		}

		public void SetCountFieldVisible()
		{
			toolStripTextBoxCount.Visible = true;
		}

		#endregion  - Public -

		#region - Protected -

		#endregion - Protected -

		#region - Private -

		private void discoverType()
		{
			docType = ReportDocumentType.Invalid;

			// Inherited attributes are included, and the first code of the first ReportAttribute
			// found wins; for example, FormReportCalibration yields Calibration.
			object[] xs = this.GetType().GetCustomAttributes(true);
			for (int i = 0; i < xs.Length; i++)
			{
				if (xs[i] is ReportAttribute)
				{
					docType = ((ReportAttribute)xs[i]).Codes[0];
					break;
				}
			}
		}

		private void UpdateButtons()
		{
			toolStripButtonFileOpen.Enabled = true;
			// Open is always enabled, Save needs a generated doc, and Clipboard and Print Preview
			// need a format in the view. Print stays hidden.
			toolStripButtonFileSave.Visible = doc != null;

			bool reportExists = myReportView1.Format != null;

			toolStripButtonClipboard.Visible = reportExists;
			toolStripButtonPrint.Visible = false;
			toolStripButtonPrintPreview.Visible = reportExists;

			toolStripComboBox1.Visible = docType == ReportDocumentType.Calibration;
			toolStripTextBoxCount.Visible = docType == ReportDocumentType.Calibration;

			Bitmap b = reportExists ? myReportView1.Format.TitleBlock : null;

			if (b == null)
			{
				labelLogo.Visible = false;
			}
			else
			{
				// The title block's top-left pixel becomes the label background, so the band
				// around the image matches its edge color.
				Color color = b.GetPixel(0, 0);

				labelLogo.BackColor = color;
				labelLogo.Image = b;
				labelLogo.Height = b.Height;
				labelLogo.Visible = true;
				labelLogo.Invalidate();
			}
		}

		private void toolStripButtonFileOpen_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd =
				FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.ReportData);
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				ReportDocument report = _loadFromFile(ofd.FileName);

				// A loaded report goes only into the view, and the directory is remembered only
				// when the load succeeds.
				if (report != null)
				{
					FileSystem.SetDirectory(ofd.FileName, FileSystem.DirectoryOfType.ReportData);
					myReportView1.Value = report;
					this.UpdateButtons();
				}
			}
		}

		private void toolStripButtonFileSave_Click(object sender, EventArgs e)
		{
			SaveFileDialog sfd =
				FileSystem.GetSaveFileDialog(FileSystem.DirectoryOfType.ReportData);
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				_saveToFile(sfd.FileName);

				FileSystem.SetDirectory(sfd.FileName, FileSystem.DirectoryOfType.ReportData);
			}
		}

		private void toolStripButtonPrintPreview_Click(object sender, EventArgs e)
		{
			string name = Serialization.ToCaption(docType.ToString());

			var ppd = new PrintPreviewDialog();
			// The preview dialog is given this control's width and height.
			Point location = this.PointToScreen(this.Location);
			ppd.SetDesktopBounds(location.X,
				location.Y,
				this.Width,
				this.Height);

			ppd.Document = new PrintedReport(name, myReportView1.Format);

			ppd.ShowDialog(this);
		}

		private void toolStripButtonPrint_Click(object sender, EventArgs e)
		{
		}

		private void toolStripButtonClipboard_Click(object sender, EventArgs e)
		{
			if (myReportView1.Value != null && myReportView1.Value.Info != null)
			{
				Clipboard.Clear();

				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (string s in myReportView1.Value.Info)
				{
					// Empty lines and lines starting with '<' still add a newline, so ["A", "<b>",
					// "B"] copies as "A\n\nB\n".
					if (!string.IsNullOrEmpty(s) && s[0] != '<')
						sb.Append(s);
					sb.Append("\n");
				}

				Clipboard.SetData(DataFormats.Text, sb.ToString());
			}
		}

		public virtual void ReadDevice(int calTableID, int count)
		{
		}

		public virtual void ReadDevice()
		{
		}

		private void toolStripButtonReadDevice_Click(object sender, EventArgs e)
		{
			if (docType != ReportDocumentType.Invalid)
			{
				// The count box is visible for calibration viewers or after SetCountFieldVisible.
				// Non-numeric text falls back to 10, and the index is -1 when no table is
				// selected.
				if (toolStripTextBoxCount.Visible)
				{
					int tableIndex = toolStripComboBox1.SelectedIndex;
					int count;
					if (!int.TryParse(toolStripTextBoxCount.Text, out count))
					{
						count = 10;
					}
					ReadDevice(tableIndex, count);
				}
				else
				{
					ReadDevice();
				}
			}
		}

		#region - File handling routines -

		internal string _generateTitle(string prepend)
		{
			if(DeviceApp != null)
			{
				// The prefix appears twice: with prefix "X" this gives "From X info[serial] - X".
				return string.Format("From {0} {1}[{2}] - {3}",
                    prepend,
                    DeviceApp.CustomerData.CustomerInfo,
					DeviceApp.CustomerData.SerialNumber,
					prepend);
			}
			else
				return string.Format("From {0}", prepend);
		}

		private void _saveToFile(string fName)
		{
			if (doc != null && !string.IsNullOrEmpty(fName))
			{
				using (BinaryWriter w =
					new BinaryWriter(new FileStream(fName, FileMode.Create)))
				{
					// The layout is the type code as an Int32 followed by the document's own
					// stream, which is what _loadFromFile reads back.
					w.Write((int)docType);
					doc.Stream(w);
					w.Close();
				}
			}
		}

		private ReportDocument _loadFromFile(string fName)
		{
			ReportDocument doc = null;
			if (!string.IsNullOrEmpty(fName) && File.Exists(fName))
			{
				using (BinaryReader r =
					new BinaryReader(new FileStream(fName, FileMode.Open)))
				{
					try
					{
						int i = r.ReadInt32();
						// On a type mismatch the user gets a message and null is returned. Any
						// read exception is posted and also yields null.
						if (i == (int)docType)
							doc = new ReportDocument(r);
						else
							_showIncorrectFileFormat((ReportDocumentType)i);
					}
					catch (Exception ex)
					{
						Program.PostException(ex, true);
						doc = null;
					}
					finally
					{
						r.Close();
					}
				}
			}
			return doc;
		}

		private void _showIncorrectFileFormat(ReportDocumentType attempted)
		{
			string msg = string.Format("This viewer is for {0} reports, the file type uses the " +
				"viewer for {1} reports,please use the appropriate viewer", docType, attempted);

			MessageBox.Show(msg, "Report Viewer Mismatch",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		#endregion Handle File Save and Open

		#endregion - Private -

		#endregion Things that belong to teh UI

		#region Windows Forms UI

		protected ToolStrip toolStrip1;
		private ToolStripButton toolStripButtonFileOpen;
		private ToolStripButton toolStripButtonFileSave;
		private ToolStripButton toolStripButtonPrintPreview;
		private ToolStripButton toolStripButtonPrint;
		private ToolStripButton toolStripButtonClipboard;
		private ToolStripButton toolStripButtonReadDevice;
		private ToolStripComboBox toolStripComboBox1;
		private ToolStripTextBox toolStripTextBoxCount;
		private Panel panel1;
		private MyReportView myReportView1;
		private Label labelLogo;

		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.toolStrip1 = new ToolStrip();
			this.toolStripButtonFileOpen = new ToolStripButton();
			this.toolStripButtonFileSave = new ToolStripButton();
			this.toolStripButtonPrintPreview = new ToolStripButton();
			this.toolStripButtonPrint = new ToolStripButton();
			this.toolStripButtonClipboard = new ToolStripButton();
			this.toolStripButtonReadDevice = new ToolStripButton();
			this.toolStripComboBox1 = new ToolStripComboBox();
			this.toolStripTextBoxCount = new ToolStripTextBox();
			this.panel1 = new Panel();
			this.myReportView1 = new MyReportView();
			this.labelLogo = new Label();
			this.toolStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
				this.toolStripButtonFileOpen,
				this.toolStripButtonFileSave,
				this.toolStripButtonPrintPreview,
				this.toolStripButtonPrint,
				this.toolStripButtonClipboard,
				this.toolStripButtonReadDevice,
				this.toolStripComboBox1,
				this.toolStripTextBoxCount});
			this.toolStrip1.Location = new Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Padding = new Padding(0, 0, 2, 0);
			this.toolStrip1.Size = new Size(743, 38);
			this.toolStrip1.TabIndex = 2;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripButtonFileOpen
			// 
			this.toolStripButtonFileOpen.Image = Properties.Resources.fileopen;
			this.toolStripButtonFileOpen.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonFileOpen.Name = "toolStripButtonFileOpen";
			this.toolStripButtonFileOpen.Size = new Size(52, 35);
			this.toolStripButtonFileOpen.Text = "  Open  ";
			this.toolStripButtonFileOpen.TextImageRelation = TextImageRelation.ImageAboveText;
			this.toolStripButtonFileOpen.ToolTipText = "Open Report File";
			this.toolStripButtonFileOpen.Click += new EventHandler(this.toolStripButtonFileOpen_Click);
			// 
			// toolStripButtonFileSave
			// 
			this.toolStripButtonFileSave.Image = Properties.Resources.filesave;
			this.toolStripButtonFileSave.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonFileSave.Name = "toolStripButtonFileSave";
			this.toolStripButtonFileSave.Size = new Size(47, 35);
			this.toolStripButtonFileSave.Text = "  Save  ";
			this.toolStripButtonFileSave.TextImageRelation = TextImageRelation.ImageAboveText;
			this.toolStripButtonFileSave.ToolTipText = "Save Current Report data";
			this.toolStripButtonFileSave.Click += new EventHandler(this.toolStripButtonFileSave_Click);
			// 
			// toolStripButtonPrintPreview
			// 
			this.toolStripButtonPrintPreview.Image = Properties.Resources.device_printer_preview;
			this.toolStripButtonPrintPreview.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonPrintPreview.Name = "toolStripButtonPrintPreview";
			this.toolStripButtonPrintPreview.Size = new Size(80, 35);
			this.toolStripButtonPrintPreview.Text = "Print Preview";
			this.toolStripButtonPrintPreview.TextImageRelation = TextImageRelation.ImageAboveText;
			this.toolStripButtonPrintPreview.ToolTipText = "Preview printed document";
			this.toolStripButtonPrintPreview.Click += new EventHandler(this.toolStripButtonPrintPreview_Click);
			// 
			// toolStripButtonPrint
			// 
			this.toolStripButtonPrint.Image = Properties.Resources.device_printer;
			this.toolStripButtonPrint.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonPrint.Name = "toolStripButtonPrint";
			this.toolStripButtonPrint.Size = new Size(48, 35);
			this.toolStripButtonPrint.Text = "  Print  ";
			this.toolStripButtonPrint.TextImageRelation = TextImageRelation.ImageAboveText;
			this.toolStripButtonPrint.ToolTipText = "Print current repot document";
			this.toolStripButtonPrint.Click += new EventHandler(this.toolStripButtonPrint_Click);
			// 
			// toolStripButtonClipboard
			// 
			this.toolStripButtonClipboard.Image = Properties.Resources.xls;
			this.toolStripButtonClipboard.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonClipboard.Name = "toolStripButtonClipboard";
			this.toolStripButtonClipboard.Size = new Size(63, 35);
			this.toolStripButtonClipboard.Text = "Clipboard";
			this.toolStripButtonClipboard.TextImageRelation = TextImageRelation.ImageAboveText;
			this.toolStripButtonClipboard.Click += new EventHandler(this.toolStripButtonClipboard_Click);
			// 
			// toolStripButtonReadDevice
			// 
			this.toolStripButtonReadDevice.Image = Properties.Resources.gotopage;
			this.toolStripButtonReadDevice.ImageTransparentColor = Color.Magenta;
			this.toolStripButtonReadDevice.Name = "toolStripButtonReadDevice";
			this.toolStripButtonReadDevice.Size = new Size(87, 35);
			this.toolStripButtonReadDevice.Text = "From Analyzer";
			this.toolStripButtonReadDevice.TextImageRelation = TextImageRelation.ImageAboveText;
			this.toolStripButtonReadDevice.Click += new EventHandler(this.toolStripButtonReadDevice_Click);
			// 
			// toolStripComboBox1
			// 
			this.toolStripComboBox1.Items.AddRange(new object[] {
				"Cal. Table #1",
				"Cal. Table #2"});
			this.toolStripComboBox1.Name = "toolStripComboBox1";
			this.toolStripComboBox1.Size = new Size(121, 38);
			this.toolStripComboBox1.Text = "Cal. Table #1";
			this.toolStripComboBox1.Visible = false;
			// 
			// toolStripTextBoxCount
			// 
			this.toolStripTextBoxCount.Name = "toolStripTextBoxCount";
			this.toolStripTextBoxCount.Size = new Size(50, 38);
			this.toolStripTextBoxCount.Text = "10";
			this.toolStripTextBoxCount.Visible = false;
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.myReportView1);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(0, 89);
			this.panel1.Margin = new Padding(4);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(743, 1040);
			this.panel1.TabIndex = 5;
			// 
			// myReportView1
			// 
			this.myReportView1.AutoScroll = true;
			this.myReportView1.BackColor = Color.White;
			this.myReportView1.Dock = DockStyle.Fill;
			this.myReportView1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.myReportView1.Location = new Point(0, 0);
			this.myReportView1.Margin = new Padding(4);
			this.myReportView1.Name = "myReportView1";
			this.myReportView1.Size = new Size(743, 1040);
			this.myReportView1.TabIndex = 4;
			this.myReportView1.Value = null;
			// 
			// labelLogo
			// 
			this.labelLogo.BorderStyle = BorderStyle.Fixed3D;
			this.labelLogo.Dock = DockStyle.Top;
			this.labelLogo.ImageAlign = ContentAlignment.MiddleLeft;
			this.labelLogo.Location = new Point(0, 38);
			this.labelLogo.Name = "labelLogo";
			this.labelLogo.Size = new Size(743, 51);
			this.labelLogo.TabIndex = 6;
			// 
			// FormReportBase
			// 
			this.AutoScaleDimensions = new SizeF(9F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoScrollMargin = new Size(5, 5);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.labelLogo);
			this.Controls.Add(this.toolStrip1);
			this.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.Margin = new Padding(4);
			this.Name = "FormReportBase";
			this.Size = new Size(743, 1129);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
