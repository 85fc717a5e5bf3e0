/*
 * Reads the most recent calibration records from the connected analyzer's archive, turns them into
 * a calibration report and shows it in a report viewer. The control can also print, save and
 * reload the report, and push final TCD response factors into an Excel macro workbook. Reading is
 * a chain of asynchronous callbacks: an archive index read starts it, then each received record
 * asks for the next. The chain stops when the requested count is reached, a record fails to parse,
 * or two reads in a row fail. The report is built only after that. The handlers share
 * iAnalysisResults, rptDoc, rv and the match flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;


using Mibedor.Devices; // this is due to having a dependency on DeviceService
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware.ClassE;
using static Mibedor.Devices.Hardware.ClassE.DeviceCore;
using static Mibedor.Devices.ReportFormatting;
using Application = System.Windows.Forms.Application;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Printing;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Report screen for calibration archives. The device-driven constructor starts loading
    /// immediately, and later loads run again from the Load button.
    /// </summary>
    class UserControlCalibrationReportDisplay : GCUserControl
    {
        #region Fields
        /// <summary>
        /// I needed this (public field) to save the report 
        /// </summary>
        public EntireReport ReportProp;
        /// <summary>
        /// Screenshot taken in button_Print_Click; printDocument1_PrintPage draws it at the page
        /// origin.
        /// </summary>
        private Bitmap bitmap;

        private Panel panelMainContent;
        private Panel panel_TopBar;
        private Button button_SendToExcel;
        private Button button_Print;
        private Button button_SaveConfigReport;
        private Panel panelTableDisplay;
        private Label labelCalReportTitle;
        private PrintDocument printDocument1;
        private PrintDialog printDialog1;
        private Panel panel1;
        private Label label15;
        private Button button_LoadRecs;
        private TextBox textBox_NumberOfRecsToLoad;
        private Button button_LoadReportFromFile;
        private Button button_TrendRFs;

        /// <summary>
        /// Null until the first device read finishes with at least one record. createExcelContent
        /// relies on it, so a report opened from a file alone cannot be trended.
        /// </summary>
        public IAnalysisResults iAnalysisResults = null;
        /// <summary>
        /// Target record count for a device read; it also sets the progress maximum. The Load
        /// button replaces it with a value from 0 to CalRecordLoadLimit.
        /// </summary>
        private int numOfRecsToLoad = 3;
        /// <summary>
        /// Only ever set to true, by checkCalStrmAgainstAppStrm. setUpTables shows the viewer only
        /// when it is true.
        /// </summary>
        private bool resultsMatchCalStream = false;
        /// <summary>
        /// Document behind the print, save, Send To Excel and Trend actions. It is null until a
        /// report is built or loaded.
        /// </summary>
        ReportDocument rptDoc = null;
        UserControlReportViewer rv = null;
        /// <summary>
        /// Inclusive upper bound on the count typed into the record box.
        /// </summary>
        private int CalRecordLoadLimit = 150;

        private System.ComponentModel.IContainer components = null;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Builds the controls only. No device read starts from this constructor.
        /// </summary>
        public UserControlCalibrationReportDisplay()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets up tooltips and the default count, then starts the archive read at once. Results
        /// arrive later through callbacks, not before the constructor returns.
        /// </summary>
        public UserControlCalibrationReportDisplay(MainFormGC pForm, string pName) : base(pForm, pName)
        {
            InitializeComponent();

            this.Name = pName;
            dg = pForm; //cast the main form to the current environment - this is from GCUserControl

            // add tool tips to the icons
            ToolTip tip = new ToolTip();
            tip.SetToolTip(button_SendToExcel, "Send To Excel Worksheet");
            tip.SetToolTip(button_Print, "Print");
            tip.SetToolTip(button_SaveConfigReport, "Save");
            tip.SetToolTip(button_LoadRecs, "Load From Analizer");
            tip.SetToolTip(button_LoadReportFromFile, "Load From File");
            tip.SetToolTip(button_TrendRFs, "Trend RF's in Excel");

            Populate.Button_HookUpHoverEffect(button_LoadRecs);
            textBox_NumberOfRecsToLoad.Text = numOfRecsToLoad.ToString();

            //initialize the progress control
            dg.ProgressMax = numOfRecsToLoad;

            initializeCollectionProcedure();
        }
        
        /// <summary>
        /// A fresh results collection and reader are made on every load, so an earlier run's
        /// records are not reused. procReceiveData reads the collection back through the reader's
        /// AsyncObject.
        /// </summary>
        private void initializeCollectionProcedure()
        {
            IAnalysisResults collection = dg.IApp.CreateResultsCollection(SectionCode.Results_Calibration, numOfRecsToLoad);
            ArchiveRepeatReader restore = new ArchiveRepeatReader(dg.IApp, ArchiveID.Calibration,collection);
            // The reader is passed as async state, so each callback in the chain receives the same
            // reader and its counters.
            CommAPI.Read(dg.IApp.Link, "Archive Index", restore.InitKey, restore.InitSize, new CommOnReceiveData(callbackProcArchiveIndex),restore);
        }

        /// <summary>
        /// Parses the archive index and requests the first record. If the index read fails, nothing
        /// more happens: no retry, and no report is built.
        /// </summary>
        private void callbackProcArchiveIndex(CommResponseCode code, Stream stream , object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                ArchiveRepeatReader restore = asyncObj as ArchiveRepeatReader;
                restore.ParseInitResponse(stream);
                getNextAnalysisFromDevice(restore);
            }
        }

        /// <summary>
        /// The collected count serves as the index of the next record. The label is one-based, so
        /// with CollectedCount 0 it reads "Reading 1".
        /// </summary>
        private void getNextAnalysisFromDevice(ArchiveRepeatReader reader)
        {
            string name = string.Format("Reading {0}", reader.CollectedCount + 1);
            uint key = reader.GetNextKeyAndParameters(reader.CollectedCount);
            CommAPI.Read(dg.IApp.Link, name, key, (ushort)reader.ArchiveRecordSize, new CommOnReceiveData(procReceiveData), reader, reader.Stream);
        }

        /// <summary>
        /// Drives the read loop. On success it appends a result slot, bumps the count and parses
        /// the record. A parse failure undoes both steps and stops. A failed read is retried once;
        /// a second consecutive failure stops. Example: with target 3, records 1 and 2 arrive, then
        /// record 3 fails twice, so the report shows 2 records.
        /// </summary>
        private void procReceiveData(CommResponseCode code, Stream stream, object asyncObj)
        {
            bool done = false;
            ArchiveRepeatReader restore = asyncObj as ArchiveRepeatReader;

            if (code == CommResponseCode.Success)
            {
                IAnalysisResults collection = restore.AsyncObject as IAnalysisResults;
                IAnalysisResult analysis = collection.Array.Add() as IAnalysisResult;
                restore.CollectedCount++;
                // Rewinds so analysis.Read parses the received record from its first byte.
                stream.Seek(0, SeekOrigin.Begin);
                try
                {
                    analysis.Read(stream);

                    checkCalStrmAgainstAppStrm(analysis);
                }
                catch (Exception)
                {
                    collection.Array.RemoveAt(collection.Array.Count - 1);
                    restore.CollectedCount--;
                    done = true;
                }
                // FailCount counts consecutive failed reads only, so any successful response
                // clears it, even one whose parse failed.
                restore.FailCount = 0;// = try count

                IProductStreams streams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;

                // With a target of 0, the first record is still read, because the index callback
                // always requests it. 1 < 0 then ends the loop with one record.
                if ((restore.CollectedCount < numOfRecsToLoad) & !done)
                {
                    getNextAnalysisFromDevice(restore);
                    dg.ProgressUpdate(restore.CollectedCount);
                }
                else done = true;
            }
            else
            {
                restore.FailCount++;
                if (restore.FailCount < 2) getNextAnalysisFromDevice(restore);
                else done = true;
            }
            if (done)
            {
                this.iAnalysisResults = restore.AsyncObject as IAnalysisResults;

                // With zero records, no report is built and the progress maximum is left as it
                // was.
                if(this.iAnalysisResults.Array.Count > 0)
                {
                    setUpTables();
                    dg.ProgressMax = 0;
                }
            }

        }

        /// <summary>
        /// In support of DTTS-123 - Calib Report - Improve the reporting of errors
        /// Pg 3 NewEng Jan 2019 (fka - IC210 Teams 7/29/18)
        /// </summary>
        /// <param name="iAnaResult"></param>
        private void checkCalStrmAgainstAppStrm(IAnalysisResult iAnaResult)
        {
            // Sets the match flag when this result's StreamID equals the Ordinal of any product
            // stream of type Calibration. Because it runs for every record, one matching record is
            // enough.
            List<IProductStream> calCandidates = new List<IProductStream>();
            IProductStreams pStreams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
            for (int i = 0; i < pStreams.Array.Count; i++)
            {
                IProductStream pStrm = pStreams.Array[i];
                if (pStrm.StrType == edbProductStreamType.Calibration)
                {
                    calCandidates.Add(pStrm);
                }
            }

            if (calCandidates.Count > 0)
            {
                for (int j = 0; j < calCandidates.Count; j++)
                {
                    IProductStream calStrm = calCandidates[j];

                    if (iAnaResult.StreamID == calStrm. Ordinal)
                    {
                        this.resultsMatchCalStream = true;
                    }
                }
            }
        }

        /// <summary>
        /// Formats the loaded calibration records into a report and shows it
        /// when the results come from a calibration stream
        /// </summary>
        private void setUpTables()
        {
            // A new viewer is made for each load. The previous one goes when the panel is cleared
            // by the Load button.
            rv = null;
            rv = createRvLayout();

            List<AnalysisReportGroup> pAnaGroups = createAnaRptGrpList(iAnalysisResults);
            ReportDocument doc = dg.IApp.FormatReport(ReportDocumentType.Calibration, "Testing", pAnaGroups);

            rv.Value = doc;
            rptDoc = rv.Value;

            // When no record matched a calibration stream, rptDoc is still set, so save, print and
            // Excel still have a document, but nothing is displayed.
            if (resultsMatchCalStream)
            {
                panelTableDisplay.Controls.Add(rv);
                panelTableDisplay.AutoScroll = false;
            }
        }

        /// <summary>
        /// Builds one report group per result. Each group gets the calibration table and the timed
        /// events looked up by that result's CalibrationTableID, and the groups are ordered newest
        /// first by AnalysisReportGroupComparer.
        /// </summary>
        private List<AnalysisReportGroup> createAnaRptGrpList(IAnalysisResults results)
        {
            List<AnalysisReportGroup> ret = new List<AnalysisReportGroup>();

            for (int i = 0; i < results.Array.Count; i++)
            {
                IAnalysisResult result = results.Array[i];
                IMoleComponentCalTable table = results.App.GetCalibrationInfo(result.CalibrationTableID);
                ITimedEventTable timedEvents = results.App.GetTimedEvents(result.CalibrationTableID);
                ret.Add(new AnalysisReportGroup(results.App, result, table, timedEvents));
            }
            if (ret.Count > 1) // sort by time, put final results first
            {
                ret.Sort(new AnalysisReportGroupComparer());
            }

            return ret;
        }
    
        /// <summary>
        /// The viewer fills its parent panel and hides its own vertical scrollbar. Callers also
        /// turn off the panel's AutoScroll after adding it.
        /// </summary>
        private UserControlReportViewer createRvLayout()
        {
            UserControlReportViewer rv = new UserControlReportViewer();
            rv.AutoScroll = true;
            rv.VerticalScroll.Maximum = 0;
            rv.VerticalScroll.Enabled = false;
            rv.VerticalScroll.Visible = false;
            rv.Dock = DockStyle.Fill;
            rv.Height = 1000;

            return rv;
        }

        /// <summary>
        /// Captures a screenshot of the control's client area into bitmap. It then prints a
        /// PrintedReportDocument built from rptDoc, which takes the place of printDocument1 on the
        /// dialog.
        /// </summary>
        private void button_Print_Click(object sender, EventArgs e)
        {
            Panel panel2 = new Panel();

            this.Controls.Add(panel2);


            Graphics g = panel2.CreateGraphics();
            Size formSize = this.ClientSize;

            //Initialize the bitmap - it will be the size
            //of the form.
            bitmap = new Bitmap(formSize.Width, formSize.Height, g);

            //now use the graphics class to take the screenshot
            //for the bitmap.
            g = Graphics.FromImage(bitmap);
            // panel2 has the default location (0,0), so loc is the control's top-left corner on
            // screen.
            Point loc = this.PointToScreen(panel2.Location);
            g.CopyFromScreen(loc.X, loc.Y, 0, 0, formSize);


            printDialog1.Document = new PrintedReportDocument("Calibration Report", "Calibration Report", rptDoc);
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                printDialog1.Document.Print();
            }
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(bitmap, 0, 0);
        }

        /// <summary>
        /// Clears the display before validating the count, so a rejected entry leaves the panel
        /// empty. Text that is not a number makes TryParse give 0, which passes the check. "200"
        /// shows the limit message. "-5" is rejected with no message.
        /// </summary>
        private void button_LoadRecs_Click(object sender, EventArgs e)
        {
            IHybridMoleComponentCalTables tables = dg.IApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;

            panelTableDisplay.Controls.Clear();

            int tryIt = -1;
            int.TryParse(textBox_NumberOfRecsToLoad.Text, out tryIt);
            if (tryIt>(-1)&&!(tryIt>CalRecordLoadLimit))
            {
                numOfRecsToLoad = tryIt;
                dg.ProgressMax = numOfRecsToLoad;
                dg.ProgressVal = 0;

                initializeCollectionProcedure();
                
            }
            else
            {
                if(tryIt>CalRecordLoadLimit)
                {
                    MessageBox.Show(String.Format("This application supports loading up to a maximum of {0} calibration report records at a time. Your current attempt surpasses this limit.", CalRecordLoadLimit),
                        "You Are Attempting To Load Too Many Records");
                }
            }
        }

        private void button_SendToExcel_Click(object sender, EventArgs e)
        {
            // Does nothing until a report has been built or loaded.
            if (rptDoc != null)
            {
                Populate.SendReportToExcel(rptDoc);
            }
        }

        private void button_SaveConfigReport_Click_1(object sender, EventArgs e)
        {
            SaveFileDialog fileDialog = FileSystem.GetSaveFileDialog(FileSystem.DirectoryOfType.ReportData);
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // The folder is remembered only after the dialog is confirmed, so the next save or
                // open dialog starts there.
                _saveToFile(fileDialog.FileName);
                FileSystem.SetDirectory(fileDialog.FileName, FileSystem.DirectoryOfType.ReportData);
            }
        }

        private void button_LoadReportFromFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.ReportData);
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                // Returns null when the file is missing, holds another report type or fails to
                // parse. In that case the current view stays unchanged.
                ReportDocument doc = _loadFromFile(fileDialog.FileName);
                if (doc != null)
                {
                    FileSystem.SetDirectory(fileDialog.FileName, FileSystem.DirectoryOfType.ReportData);
                    if(rv != null)
                    {
                        // The old viewer's value is cleared before it is replaced, so it no longer
                        // holds the previous document.
                        rv.Value = null;
                    }
                    rv = createRvLayout();
                    rv.Value = doc;
                    rptDoc = rv.Value;

                    panelTableDisplay.Controls.Clear();
                    panelTableDisplay.Controls.Add(rv);
                    panelTableDisplay.AutoScroll = false;
                    // Lets pending window messages, including the repaint of the new viewer, run
                    // before the handler returns.
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Builds tab-separated response-factor rows and puts them on the clipboard. It then opens
        /// the macro workbook from the application folder, pastes the rows at A1 and runs the trend
        /// macros. The null branch is reached only when no device read has completed.
        /// </summary>
        private void button_TrendRFs_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel.Application MacroApp;
            Microsoft.Office.Interop.Excel.Workbook wb;
            Microsoft.Office.Interop.Excel.Worksheet ws;

            IPivotTable pivots = dg.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;

            List<string> finalResultsReportEntries = createExcelContent();

            if(finalResultsReportEntries != null)
            {
                StringBuilder strB_Content = new StringBuilder();

                foreach (string item in finalResultsReportEntries)
                {
                    // Rows starting with '<' are left off the clipboard, as are null rows.
                    if(item != null && item[0] != '<')
                    {
                        strB_Content.Append(item);
                        strB_Content.Append("\n");
                    }
                }

                // The clipboard is cleared even when no rows qualify. The later paste then has no
                // text from this report.
                Clipboard.Clear();

                if (strB_Content.Length > 0)
                    Clipboard.SetData(DataFormats.Text, strB_Content.ToString());
                   
                if (rptDoc != null)
                {
                    string newMacroFileName = "RF_MacroVer2";
                    string xlmFilePath = AppDomain.CurrentDomain.BaseDirectory;
                    string combinedPath = Path.Combine(xlmFilePath, newMacroFileName);

                    MacroApp = new Microsoft.Office.Interop.Excel.Application();// requires reference to "Microsoft Excel 14.0 Object Library"
                    MacroApp.Visible = true;

                    try
                    {
                        // The third argument opens the workbook read-only. An open failure is
                        // shown and then rethrown, leaving the visible Excel instance open.
                        wb = MacroApp.Workbooks.Open(combinedPath, Type.Missing, true);
                    }
                    catch (Exception curE)
                    {
                        MessageBox.Show(curE.Message);
                        throw;
                    }

                    ws = (Microsoft.Office.Interop.Excel.Worksheet)wb.ActiveSheet;

                    pasteIntoExcel(ws);
                    runMacros(MacroApp, ws, wb);
                }
               
            }
            else
            {
                MessageBox.Show("There is no Final Report data to send to excel. Try running a calibration first.", "Error");
            }
        }

        /// <summary>
        /// Returns null only when no device read has filled iAnalysisResults. An empty list means
        /// no result was final. Each final result adds a header row, then one row per valid TCD
        /// item that passes filterComponentForExcel.
        /// </summary>
        private List<string> createExcelContent()
        {
            IPivotTable pivots = dg.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;

            List<String> ret = new List<String>();
            if (iAnalysisResults != null)
            {
                for (int i = 0; i < iAnalysisResults.Array.Count; i++)
                {
                    ICalibrationResult calResult = iAnalysisResults.Array[i] as ICalibrationResult;
                    if (calResult != null && calResult.IsFinal)
                    {
                        // need to make a list for gc water calibrations
                        // need to make a list of table header entries for tcd
                        List<ICalibrationResultItem> resBound = null;
                        List<ICalibrationResultItem> resTCD = null;

                        //get the unit's RF
                        // look through the results comps for Channel Class
                        for (int j = 0; j < calResult.Array.Length; j++)
                        {
                            ICalibrationResultItem calResArr = calResult.Array.GetAbsItem(j) as ICalibrationResultItem;
                            //skip invalid results
                            if (calResArr.IsValid)
                            {
                                // Only the TCD list feeds the rows below; items of other sensor
                                // classes are gathered separately.
                                if (calResArr.SensorClass == edbSensorClass.TCD)
                                {
                                    if (resTCD == null) resTCD = new List<ICalibrationResultItem>();
                                    resTCD.Add(calResArr);
                                }
                                else
                                {
                                    if (resBound == null) resBound = new List<ICalibrationResultItem>();
                                    resBound.Add(calResArr);
                                }
                            }
                        }



                        //all calibration data     
                        ret.Add("Name"+ "\t" + "Component" + "\t" + "Cal. Gas" + "\t"+"New RF" + "\t" + "Mol. Weight");
                        // The null test inside the loop condition covers a final result with no
                        // valid TCD items, which then adds only its header row.
                        for (int j = 0; resTCD != null && j < resTCD.Count; j++)
                        {
                            // actualy response results
                            // components count per unit is the same over all of the calibrations for each calresult

                            ICalibrationResultItem item = resTCD[j];

                            // Each row takes its pivot, new RF and cal standard from the j-th
                            // valid TCD item.
                            IPivotItemFlex pivit = pivots.Properties[resTCD[j].PivotID] as IPivotItemFlex;

                           if (filterComponentForExcel(pivit))
                           {
                                string newRF = resTCD[j].NewValue.ToString();
                                string name = pivit.CompAbriv;
                                string comp = "NA";
                                string weight = "0";
                                string calStd = item.CalStandard.ToString();

                                if (pivit != null)
                                {
                                    comp = pivit.Description;
                                    weight = pivit.MolarMass.ToString();
                                }

                                // Example row: "CH4<TAB>Methane<TAB>1000<TAB>1.23<TAB>16.04", that
                                // is abbreviation, description, cal standard, new RF and molar
                                // mass.
                                ret.Add(name + "\t" + comp + "\t" + calStd + "\t" + newRF + "\t" + weight);
                           }
                        }
                    }
                }
                return ret;
            }
            else
                return null;
        }
        
        /// <summary>
        /// Pastes the current clipboard text with A1 as the top-left cell, so the rows land as
        /// sheet rows and the tabs split them into columns.
        /// </summary>
        private void pasteIntoExcel(Microsoft.Office.Interop.Excel.Worksheet excelSheet)
        {
            IDataObject c = Clipboard.GetDataObject();
            string g = Clipboard.GetText();

            Microsoft.Office.Interop.Excel.Range r = ((Microsoft.Office.Interop.Excel.Worksheet)excelSheet).get_Range("A1", System.Type.Missing)
                as Microsoft.Office.Interop.Excel.Range;
            (excelSheet as Microsoft.Office.Interop.Excel.Worksheet).Paste(r, false);
        }

        private void runMacros(Microsoft.Office.Interop.Excel.Application MacroApp, Microsoft.Office.Interop.Excel.Worksheet excelSheet, Microsoft.Office.Interop.Excel.Workbook excel_WB)
        {
            excelSheet = (Microsoft.Office.Interop.Excel.Worksheet)excel_WB.ActiveSheet;

            try
            {
                // Any macro error is swallowed, so a missing or failing macro leaves the pasted
                // data in the sheet with no message.
                MacroApp.Run("RF_MacroVer6");
                MacroApp.Run("LabelPlots_Macro_ver1");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns true only when TableIndex is one of 42, 15, 26, 72, 10, 37, 51, 39 or 59. For
        /// example, 15 gives true and 16 gives false.
        /// </summary>
        private bool filterComponentForExcel(IPivotItemFlex flexItem)
        {
            if (!(flexItem.TableIndex != 42 && flexItem.TableIndex != 15 && flexItem.TableIndex != 26 && flexItem.TableIndex != 72 && flexItem.TableIndex != 10 &&
                flexItem.TableIndex != 37 && flexItem.TableIndex != 51 && flexItem.TableIndex != 39) || flexItem.TableIndex == 59)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// File layout: a 32-bit document type tag, followed by whatever rptDoc.Stream writes.
        /// FileMode.Create overwrites an existing file. Nothing is written when there is no report
        /// or no name.
        /// </summary>
        private void _saveToFile(string fName)
        {
            if (rptDoc != null && !string.IsNullOrEmpty(fName))
            {
                using (BinaryWriter writer = new BinaryWriter(new FileStream(fName, FileMode.Create)))
                {
                    writer.Write((int)ReportDocumentType.Calibration);
                    rptDoc.Stream(writer);
                    writer.Close();
                }
            }
        }

        private ReportDocument _loadFromFile(string fName)
        {
            ReportDocument doc = null;
            if (!string.IsNullOrEmpty(fName) && File.Exists(fName))
            {
                // FileShare.ReadWrite lets the file open even while another process has it open
                // for writing.
                using (BinaryReader reader = new BinaryReader(new FileStream(fName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    try
                    {
                        int typeVal = reader.ReadInt32();// This holds the file type indicator of the file type
                        // A wrong type tag shows a message and returns null without reading
                        // further.
                        if (typeVal != (int)ReportDocumentType.Calibration) _showIncorrectFileFormat((ReportDocumentType)typeVal);
                        else doc = new ReportDocument(reader);
                    }
                    catch (Exception ex)
                    {
                        // Parse errors are reported through Program.PostException and turn into a
                        // null result rather than propagating.
                        Program.PostException(ex, true);
                        // show error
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
            // Names both the report type this viewer handles and the one found in the file.
            string mess = string.Format("This viewer is for {0} reports, the file type uses the viewer for {1} reports,please use the appropriate viewer",
                ReportDocumentType.Calibration, attempted);
            MessageBox.Show(mess,
                                 "Report Viewer Mismatch", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMainContent = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.button_LoadRecs = new System.Windows.Forms.Button();
            this.textBox_NumberOfRecsToLoad = new System.Windows.Forms.TextBox();
            this.panel_TopBar = new System.Windows.Forms.Panel();
            this.button_TrendRFs = new System.Windows.Forms.Button();
            this.button_LoadReportFromFile = new System.Windows.Forms.Button();
            this.button_SendToExcel = new System.Windows.Forms.Button();
            this.button_Print = new System.Windows.Forms.Button();
            this.button_SaveConfigReport = new System.Windows.Forms.Button();
            this.panelTableDisplay = new System.Windows.Forms.Panel();
            this.labelCalReportTitle = new System.Windows.Forms.Label();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.panelMainContent.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel_TopBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMainContent
            // 
            this.panelMainContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMainContent.BackColor = System.Drawing.Color.White;
            this.panelMainContent.Controls.Add(this.panel1);
            this.panelMainContent.Controls.Add(this.panel_TopBar);
            this.panelMainContent.Controls.Add(this.panelTableDisplay);
            this.panelMainContent.Controls.Add(this.labelCalReportTitle);
            this.panelMainContent.Location = new System.Drawing.Point(2, 2);
            this.panelMainContent.Margin = new System.Windows.Forms.Padding(2);
            this.panelMainContent.Name = "panelMainContent";
            this.panelMainContent.Size = new System.Drawing.Size(863, 566);
            this.panelMainContent.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.button_LoadRecs);
            this.panel1.Controls.Add(this.textBox_NumberOfRecsToLoad);
            this.panel1.Location = new System.Drawing.Point(220, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(252, 34);
            this.panel1.TabIndex = 13;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.label15.Location = new System.Drawing.Point(23, 8);
            this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(58, 15);
            this.label15.TabIndex = 13;
            this.label15.Text = "# of Recs";
            // 
            // button_LoadRecs
            // 
            this.button_LoadRecs.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.ButtonAverages_TORRADOR;
            this.button_LoadRecs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_LoadRecs.FlatAppearance.BorderSize = 0;
            this.button_LoadRecs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_LoadRecs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_LoadRecs.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_LoadRecs.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.button_LoadRecs.Location = new System.Drawing.Point(139, 1);
            this.button_LoadRecs.Name = "button_LoadRecs";
            this.button_LoadRecs.Size = new System.Drawing.Size(93, 28);
            this.button_LoadRecs.TabIndex = 11;
            this.button_LoadRecs.Text = "Load ";
            this.button_LoadRecs.UseVisualStyleBackColor = true;
            this.button_LoadRecs.Click += new System.EventHandler(this.button_LoadRecs_Click);
            // 
            // textBox_NumberOfRecsToLoad
            // 
            this.textBox_NumberOfRecsToLoad.Location = new System.Drawing.Point(86, 5);
            this.textBox_NumberOfRecsToLoad.Name = "textBox_NumberOfRecsToLoad";
            this.textBox_NumberOfRecsToLoad.Size = new System.Drawing.Size(47, 20);
            this.textBox_NumberOfRecsToLoad.TabIndex = 10;
            // 
            // panel_TopBar
            // 
            this.panel_TopBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_TopBar.Controls.Add(this.button_TrendRFs);
            this.panel_TopBar.Controls.Add(this.button_LoadReportFromFile);
            this.panel_TopBar.Controls.Add(this.button_SendToExcel);
            this.panel_TopBar.Controls.Add(this.button_Print);
            this.panel_TopBar.Controls.Add(this.button_SaveConfigReport);
            this.panel_TopBar.Location = new System.Drawing.Point(2, 42);
            this.panel_TopBar.Margin = new System.Windows.Forms.Padding(2);
            this.panel_TopBar.Name = "panel_TopBar";
            this.panel_TopBar.Size = new System.Drawing.Size(861, 64);
            this.panel_TopBar.TabIndex = 0;
            // 
            // button_TrendRFs
            // 
            this.button_TrendRFs.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.Trend_TORRADOR_Blue_100;
            this.button_TrendRFs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_TrendRFs.FlatAppearance.BorderSize = 0;
            this.button_TrendRFs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_TrendRFs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_TrendRFs.Location = new System.Drawing.Point(188, 12);
            this.button_TrendRFs.Name = "button_TrendRFs";
            this.button_TrendRFs.Size = new System.Drawing.Size(38, 36);
            this.button_TrendRFs.TabIndex = 10;
            this.button_TrendRFs.UseVisualStyleBackColor = true;
            this.button_TrendRFs.Click += new System.EventHandler(this.button_TrendRFs_Click);
            // 
            // button_LoadReportFromFile
            // 
            this.button_LoadReportFromFile.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.DownloadFromFile_TORRADOR_100;
            this.button_LoadReportFromFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_LoadReportFromFile.FlatAppearance.BorderSize = 0;
            this.button_LoadReportFromFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_LoadReportFromFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_LoadReportFromFile.Location = new System.Drawing.Point(145, 11);
            this.button_LoadReportFromFile.Margin = new System.Windows.Forms.Padding(2);
            this.button_LoadReportFromFile.Name = "button_LoadReportFromFile";
            this.button_LoadReportFromFile.Size = new System.Drawing.Size(38, 37);
            this.button_LoadReportFromFile.TabIndex = 9;
            this.button_LoadReportFromFile.UseVisualStyleBackColor = true;
            this.button_LoadReportFromFile.Click += new System.EventHandler(this.button_LoadReportFromFile_Click);
            // 
            // button_SendToExcel
            // 
            this.button_SendToExcel.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.NewPage_TORRADOR_Blue;
            this.button_SendToExcel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_SendToExcel.FlatAppearance.BorderSize = 0;
            this.button_SendToExcel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_SendToExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SendToExcel.Location = new System.Drawing.Point(60, 11);
            this.button_SendToExcel.Margin = new System.Windows.Forms.Padding(2);
            this.button_SendToExcel.Name = "button_SendToExcel";
            this.button_SendToExcel.Size = new System.Drawing.Size(38, 37);
            this.button_SendToExcel.TabIndex = 8;
            this.button_SendToExcel.UseVisualStyleBackColor = true;
            this.button_SendToExcel.Click += new System.EventHandler(this.button_SendToExcel_Click);
            // 
            // button_Print
            // 
            this.button_Print.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.Print_TORRADOR_Blue;
            this.button_Print.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_Print.FlatAppearance.BorderSize = 0;
            this.button_Print.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_Print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Print.Location = new System.Drawing.Point(18, 11);
            this.button_Print.Margin = new System.Windows.Forms.Padding(2);
            this.button_Print.Name = "button_Print";
            this.button_Print.Size = new System.Drawing.Size(38, 37);
            this.button_Print.TabIndex = 2;
            this.button_Print.UseVisualStyleBackColor = true;
            this.button_Print.Click += new System.EventHandler(this.button_Print_Click);
            // 
            // button_SaveConfigReport
            // 
            this.button_SaveConfigReport.BackgroundImage = global::Mibedor.ICE.MFC.Properties.Resources.Save_TORRADOR_Blue;
            this.button_SaveConfigReport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_SaveConfigReport.FlatAppearance.BorderSize = 0;
            this.button_SaveConfigReport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_SaveConfigReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_SaveConfigReport.Location = new System.Drawing.Point(102, 11);
            this.button_SaveConfigReport.Margin = new System.Windows.Forms.Padding(2);
            this.button_SaveConfigReport.Name = "button_SaveConfigReport";
            this.button_SaveConfigReport.Size = new System.Drawing.Size(38, 37);
            this.button_SaveConfigReport.TabIndex = 0;
            this.button_SaveConfigReport.UseVisualStyleBackColor = true;
            this.button_SaveConfigReport.Click += new System.EventHandler(this.button_SaveConfigReport_Click_1);
            // 
            // panelTableDisplay
            // 
            this.panelTableDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTableDisplay.Location = new System.Drawing.Point(20, 110);
            this.panelTableDisplay.Margin = new System.Windows.Forms.Padding(2);
            this.panelTableDisplay.Name = "panelTableDisplay";
            this.panelTableDisplay.Size = new System.Drawing.Size(822, 431);
            this.panelTableDisplay.TabIndex = 4;
            // 
            // labelCalReportTitle
            // 
            this.labelCalReportTitle.AutoSize = true;
            this.labelCalReportTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelCalReportTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCalReportTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.labelCalReportTitle.Location = new System.Drawing.Point(2, 6);
            this.labelCalReportTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelCalReportTitle.Name = "labelCalReportTitle";
            this.labelCalReportTitle.Size = new System.Drawing.Size(150, 21);
            this.labelCalReportTitle.TabIndex = 3;
            this.labelCalReportTitle.Text = "Calibration Report";
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printDialog1
            // 
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.UseEXDialog = true;
            // 
            // UserControlCalibrationReportDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMainContent);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UserControlCalibrationReportDisplay";
            this.Size = new System.Drawing.Size(868, 569);
            this.panelMainContent.ResumeLayout(false);
            this.panelMainContent.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel_TopBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Ordering used by createAnaRptGrpList. Both the generic and the non-generic Compare route
        /// to the same rule.
        /// </summary>
        private class AnalysisReportGroupComparer : IComparer<AnalysisReportGroup>, System.Collections.IComparer
        {
            #region IComparer<AnalysisReportGroup> Members

            public int Compare(AnalysisReportGroup x, AnalysisReportGroup y)
            {
                return _compare(x, y);
            }

            #endregion

            #region IComparer Members

            public int Compare(object x, object y)
            {
                return _compare(x as AnalysisReportGroup, y as AnalysisReportGroup);
            }

            #endregion

            #region Variable Comparison
            /// <summary>
            /// Sorts the newest runs first; at equal times a final calibration result comes first.
            /// </summary>
            private static int _compare(AnalysisReportGroup x, AnalysisReportGroup y)
            {
                // y is compared against x, so later EndedAt values sort first. For example, 10:05
                // comes before 10:00.
                int ret = y.Results.EndedAt.CompareTo(x.Results.EndedAt);
                if (ret == 0)
                {
                    // when the runs are at the same time, put calibration runs first
                    if (y.Results is ICalibrationResult)
                    {
                        // For a time tie where y is final, 1 places y ahead of x. Otherwise, if x
                        // is final, -1 places x first.
                        if ((y.Results as ICalibrationResult).IsFinal) return 1;
                        if ((x.Results as ICalibrationResult).IsFinal) return -1;
                    }
                }
                return ret;
            }
            #endregion
        }
     }
}
