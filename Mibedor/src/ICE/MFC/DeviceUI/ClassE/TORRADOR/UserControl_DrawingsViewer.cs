/*
 * Shows one PDF drawing from the application base directory in a Pdfium viewer placed under a
 * "Drawings" title label. The constructor that takes the main form keeps it in dg, names the
 * control, builds the file path and loads the document into the viewer. The parameterless
 * constructor only builds the layout. InitializeComponent has to run before the load, because it
 * creates the viewer that receives the document.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using EDC = Mibedor.Devices.Communications;
using EDU = Mibedor.Devices.Utilities;
using EIMFDU = Mibedor.ICE.MFC.DeviceUI;
using EIMFU = Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using EIU_UC = Mibedor.ICE.MFC.UserForms.Decorations;
using PdfiumViewer;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    class UserControl_DrawingsViewer : EIMFU.GCUserControl
    {
        private Label labelArchivesTitle;
        private PdfViewer pdfViewer1;

        string fileTestPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Test Drawing_PDF.pdf");
        string fileName = @"Test Drawing_PDF.pdf";
        string ProductionPath = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Set only by the constructor that takes the main form. It stays empty when the
        /// parameterless constructor is used.
        /// </summary>
        string path = string.Empty;

        /********************************************************/
        #region Constructors 
        public UserControl_DrawingsViewer()
        {
            // This constructor loads no document and leaves the viewer empty.
            InitializeComponent();
        }

        public UserControl_DrawingsViewer(Mibedor.ICE.MFC.Desktop.MainFormGC pForm, string pName)
        {
            InitializeComponent();
            dg = pForm;
            this.Name = pName;
            // The drawing is looked up in the application base directory, so the result does not
            // depend on the current working directory.
            path = System.IO.Path.Combine(ProductionPath, fileName);
            // A missing or unreadable file is shown in a message box and the exception is then
            // rethrown, so construction still fails and the caller has to handle it.
            try
            {
                var pdf = PdfDocument.Load(path);
                // The loaded document is handed to the viewer, which then displays its pages.
                pdfViewer1.Document = pdf;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // A bare throw keeps the original stack trace of the load failure.
                throw;
            }
        }


        #endregion
        /********************************************************/

        #region protected overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The viewer is anchored on all four sides, so it grows with the control and fills the
        /// area below the title, starting at y = 33.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelArchivesTitle = new System.Windows.Forms.Label();
            this.pdfViewer1 = new PdfiumViewer.PdfViewer();
            this.SuspendLayout();
            // 
            // labelArchivesTitle
            // 
            this.labelArchivesTitle.AutoSize = true;
            this.labelArchivesTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelArchivesTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArchivesTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.labelArchivesTitle.Location = new System.Drawing.Point(20, 0);
            this.labelArchivesTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelArchivesTitle.Name = "labelArchivesTitle";
            this.labelArchivesTitle.Size = new System.Drawing.Size(82, 21);
            this.labelArchivesTitle.TabIndex = 8;
            this.labelArchivesTitle.Text = "Drawings";
            // 
            // pdfViewer1
            // 
            this.pdfViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pdfViewer1.Location = new System.Drawing.Point(0, 33);
            this.pdfViewer1.Name = "pdfViewer1";
            this.pdfViewer1.Size = new System.Drawing.Size(859, 553);
            this.pdfViewer1.TabIndex = 9;
            // 
            // UserControl_DrawingsViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pdfViewer1);
            this.Controls.Add(this.labelArchivesTitle);
            this.Name = "UserControl_DrawingsViewer";
            this.Size = new System.Drawing.Size(859, 586);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
