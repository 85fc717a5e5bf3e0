/*
 * Shows an analysis report whose content comes either from the connected device or from a chart
 * file. Both sources are turned into an EntireReport kept in myReport, and _buildReport renders
 * that object into Document. ReadDevice passes a callback to DeviceApp, and the callback builds
 * the report from the results. Opening a chart file creates a MultiChannelChartRecorder with two
 * progress callbacks, which drive the toolbar bar and label and call DoEvents so the UI repaints.
 * A language change rebuilds from the stored report.
 */
using System;
using System.Collections.Generic;
using Mibedor.ICE.Types.Analyzer;
using Mibedor.ICE.Device;
using System.Windows.Forms;
using System.Threading;
using Mibedor.ICE.UserForms.SharedDialogs;
using Mibedor.ICE.UserForms.Analyzer;
using Mibedor.ICE.Types;
using Mibedor.ICE.Services;
using Mibedor.ICE.UserForms.Attributes;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types.Interfaces;
using System.Drawing;
using System.ServiceProcess;
using Mibedor.ICE.Types.HardwareInterfaces;
using Mibedor.ICE.Properties;
using EntireReport = Mibedor.ICE.Utilities.AnalysisReportFormatting.EntireReport;

namespace Mibedor.ICE.UserForms.Reports
{
    [Report(ReportDocumentType.Analysis)]
    internal class FormReportAnalysisX : FormReportBase
    {
        private ToolStripButton toolStripButtonOpenOptions;
        private ToolStripButton toolStripButtonOpenFile;
        private ToolStripLabel toolStripUpdateUser;
        private ToolStripProgressBar toolStripProgressBar1;
        /// <summary>
        /// Most recent report object. It stays null until a device read or a chart load, so
        /// _buildReport does nothing before then.
        /// </summary>
        private EntireReport myReport;

        #region Designer
        private void InitializeComponent()
        {
            this.toolStripButtonOpenOptions = new ToolStripButton();
            this.toolStripButtonOpenFile = new ToolStripButton();
            this.toolStripUpdateUser = new ToolStripLabel();
            this.toolStripProgressBar1 = new ToolStripProgressBar();
            this.SuspendLayout();
            //
            // toolStrip1
            //
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonOpenOptions,
                this.toolStripButtonOpenFile,
                this.toolStripUpdateUser,
                this.toolStripProgressBar1});
            //
            // toolStripButtonOpenOptions
            //
            this.toolStripButtonOpenOptions.Image = Resources.edit;
            this.toolStripButtonOpenOptions.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonOpenOptions.TextImageRelation = TextImageRelation.ImageAboveText;
            this.toolStripButtonOpenOptions.Name = "toolStripButton4";
            this.toolStripButtonOpenOptions.Size = new Size(85, 22);
            this.toolStripButtonOpenOptions.Text = "Format Report";
            this.toolStripButtonOpenOptions.ToolTipText = "Show calibration table in report";
            this.toolStripButtonOpenOptions.Click += new EventHandler(this.toolStripButtonOpenOptions_Click);
            //
            // toolStripButtonOpenFile
            //
            this.toolStripButtonOpenFile.Image = Resources.fileopen;
            this.toolStripButtonOpenFile.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonOpenFile.Name = "toolStripButton5";
            this.toolStripButtonOpenFile.Size = new Size(85, 22);
            this.toolStripButtonOpenFile.Text = "Open Chart";
            this.toolStripButtonOpenFile.ToolTipText = "Extract analyisis data from a chart file";
            this.toolStripButtonOpenFile.Click += new EventHandler(this.toolStripButtonOpenFile_Click);
            //
            // toolStripUpdateUser
            //
            this.toolStripUpdateUser.Name = "toolStripUpdateUser";
            this.toolStripUpdateUser.AutoSize = true;
            this.toolStripUpdateUser.Text = String.Empty;
            this.toolStripUpdateUser.Size = new Size(85, 22);
            //
            // toolStripProgressBar1
            //
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.BackColor = Color.LawnGreen;
            this.toolStripProgressBar1.AutoSize = false;
            this.toolStripProgressBar1.Size = new Size(250, 14);
            this.toolStripProgressBar1.Visible = false;
            //
            // FormReportAnalysis
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "FormReportAnalysis";
            this.Size = new Size(766, 529);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Overrides from FormReportAnalysis
        #region Construction
        public FormReportAnalysisX()
        {
            InitializeComponent();

            SetCountFieldVisible();
        }
        #endregion
        #region Financial
        public override void OnContentLoad()
        {
            /* Not used in ICE */
        }
        /// <summary>
        /// calTableID is ignored here. Only count is passed on to the device request.
        /// </summary>
        public override void ReadDevice(int calTableID, int count)
        {
            DeviceApp.RetrieveAllAnalysis(new OnRecieveAnalysisReportInfo(onRecieveAnalysisReportInfo), count);
        }
        private void onRecieveAnalysisReportInfo(IAnalysisResults results)
        {
            this.myReport = AnalysisReportFormatting.CreateReportObject(results);
            _buildReport();
        }
        #endregion
        #region Toolbar

        /// <summary>
        /// The format dialog is given this form, and then only centred on screen.
        /// </summary>
        private void toolStripButtonOpenOptions_Click(object sender, EventArgs e)
        {
            FormToolboxReportFormat f = new FormToolboxReportFormat(this);
            Misc.CenterWindow(f);
        }
        private void toolStripButtonOpenFile_Click(object sender, EventArgs e)
        {
            var openFileDialog = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.ChartingFiles);
            openFileDialog.CheckFileExists = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileSystem.SetDirectory(openFileDialog.FileName, FileSystem.DirectoryOfType.ChartingFiles);

                // The recorder receives onLoaderInit and onLoaderUpdate, so the progress bar
                // tracks the file as it is read.
                var curve = new MultiChannelChartRecorder(openFileDialog.FileName, DeviceApp, onLoaderInit, onLoaderUpdate);

                // Wait a little so the user can see 100% on the status bar.
                for (int n = 0; n < 10; n++)
                {
                    toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
                    Application.DoEvents();
                    Thread.Sleep(10);
                }

                // An empty text clears the status label, and index 0 resets the bar before it is
                // hidden.
                onLoaderUpdate(String.Empty, 0);
                toolStripProgressBar1.Visible = false;

                // Only the first channel is reported. A file with no channels leaves the current
                // report unchanged.
                if (curve.ChannelCount > 0)
                    this.ShowChartReport(curve[0]);
            }
        }
        private void onLoaderInit(int cycleCount)
        {
            toolStripProgressBar1.Minimum = 0;
            // Cycle indexes are zero-based, so 50 cycles give a range of 0 to 49 and the last
            // index fills the bar. A count of zero or less gives a maximum of 0.
            toolStripProgressBar1.Maximum = cycleCount > 0 ? cycleCount - 1 : 0;
            toolStripProgressBar1.Value = 0;
            toolStripProgressBar1.Visible = true;
            Application.DoEvents();
        }
        private void onLoaderUpdate(string updateText, int cycleIndex)
        {
            // An index of -1 updates only the text. Any other index must lie between Minimum and
            // Maximum, or the WinForms progress bar throws.
            if (cycleIndex != -1)
                toolStripProgressBar1.Value = cycleIndex;

            toolStripUpdateUser.Text = updateText;
            Application.DoEvents();
        }
        #endregion

        #region CharView
        public void ShowChartReport(MultiChannelChartRecorder.Channel chart)
        {
            if (chart != null)
            {
                this.myReport = AnalysisReportFormatting.CreateReportObject(chart);
                _buildReport();
            }
        }
        #endregion
        #region Localization
        public override void OnLanguageChange()
        {
            _buildReport();
        }
        #endregion
        #region Admin
        /// <summary>
        /// Flips the state and shows the ok or cancel image to match. The caller must store the
        /// returned value.
        /// </summary>
        static bool _toggle(bool state, ToolStripButton button)
        {
            state = !state;
            button.Image = state ? Resources.button_ok : Resources.button_cancel;
            return state;
        }
        public override string ToString()
        {
            return Language.Name(250);
        }
        #endregion
        #endregion
        #region Other Methods
        private void _buildReport()
        {
            if (this.myReport != null)
            {
                // BuildAll runs again on every call, so text from a language change is picked up.
                Document = myReport.BuildAll();
                SetCountFieldVisible();
            }
        }
        #endregion
    }
}
