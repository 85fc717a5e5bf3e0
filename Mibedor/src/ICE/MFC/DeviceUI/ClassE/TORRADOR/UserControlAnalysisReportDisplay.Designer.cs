using System.Drawing;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware.ClassE;
using static Mibedor.Devices.ReportFormatting;
using Mibedor.Devices.Utilities;

using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Printing;
using Mibedor.ICE.MFC.Services;
using static Mibedor.ICE.MFC.Services.DrawingTools;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    class UserControlAnalysisReportDisplay : GCUserControl
    {
        private static System.Guid fileID = new System.Guid("3E4267E3-34AF-4BC1-9680-8284D337720C");

        public EntireReport ReportProp;
        private object calcTotValue;
        private ProgressBar progressBarJobCompletion;
        private Bitmap bitmap;
        private System.Windows.Forms.Panel panelMainContent;
        private System.Windows.Forms.Panel panel_TopBar;
        private System.Windows.Forms.Button button_CopyIntoExcel;
        private System.Windows.Forms.Button button_Print;
        private System.Windows.Forms.Panel panelTableDisplay;
        private System.Windows.Forms.Label labelAnalysisReportTitle;
        private System.Windows.Forms.Button button_SaveAnalysisReport;
        private PrintDocument printDocument1;
        private PrintDialog printDialog1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_LoadRecs;
        private System.Windows.Forms.TextBox textBox_NumberOfRecsToLoad;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button button_LoadSavedFile;
        private MainFormGC mainWin = null;
        public IAnalysisResults iAnalysisResults = null;
        private int numOfRecsToLoad = 5;
        private Mibedor.Devices.ReportDocument rptDoc = null;

        private ReportCreationInfo creationInfo = null;
        private ComboBox comboBox_StreamFilter;
        private System.ComponentModel.IContainer components = null;



        private class StreamDisplayObj
        {
            public string Name { get; set; }
            public object Tag { get; set; }
            public IProductStream streamObject = null;
            public StreamDisplayObj(IProductStream stream)
            {
                Name = stream.Name;
                Tag = stream;
                streamObject = stream;
            }
            public override string ToString()
            {
                return Name;
            }
        }


        public UserControlAnalysisReportDisplay()
        {
            InitializeComponent();
        }

        public UserControlAnalysisReportDisplay(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
            this.InitializeComponent();
            this.Name = pName;
            this.mainWin = pForm;
            dg = pForm;

            ToolTip toolTipEx = new ToolTip();
            toolTipEx.SetToolTip(this.button_CopyIntoExcel, "Send To Excel Worksheet");
            toolTipEx.SetToolTip(this.button_Print, "Print");
            toolTipEx.SetToolTip(this.button_SaveAnalysisReport, "Save");
            toolTipEx.SetToolTip(this.button_LoadRecs, "Load From Analizer");
            toolTipEx.SetToolTip(this.button_LoadSavedFile, "Load From File");

            Populate.Button_HookUpHoverEffect(button_LoadRecs);
            textBox_NumberOfRecsToLoad.Text = numOfRecsToLoad.ToString();
            dg.ProgressMax = numOfRecsToLoad;

            IProductStreams productStreams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
            comboBox_StreamFilter.Items.Clear();
            comboBox_StreamFilter.Items.Add("No Filter");
            for (int n=0; n < productStreams.Array.Count; n++)
            {
                IProductStream productStream = productStreams.Array[n];
                if (productStream != null)
                {
                    StreamDisplayObj sdo = new StreamDisplayObj(productStream);
                    comboBox_StreamFilter.Items.Add(sdo);
                }
            }
            comboBox_StreamFilter.SelectedIndex = 0;
            comboBox_StreamFilter.SelectedIndexChanged += ComboBox_StreamFilter_SelectedIndexChanged;

            // Initiate TORRADOR data collection 
            this.initializeCollectionProcedure();
        }

        private void ComboBox_StreamFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cbx = sender as ComboBox;
            StreamDisplayObj sdo = cbx.SelectedItem as StreamDisplayObj;
            panelTableDisplay.Controls.Clear();
            if (this.ReportProp != null)
                this.setUpTables();
        }


        private void initializeCollectionProcedure()
        {
            IAnalysisResults iResults = dg.IApp.CreateResultsCollection(SectionCode.Result_Analysis, numOfRecsToLoad);
            ArchiveRepeatReader reader = new ArchiveRepeatReader(dg.IApp, (Mibedor.Devices.Hardware.ClassE.DeviceCore.ArchiveID)3, iResults);
            CommAPI.Read(dg.IApp.Link, "Archive Index", reader.InitKey, reader.InitSize, this.callbackProcArchiveIndex, reader);

        }

        private void callbackProcArchiveIndex(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;

                reader.ParseInitResponse(stream);

                this.getNextAnalysisFromDevice(reader);
            }
        }

        private void getNextAnalysisFromDevice(ArchiveRepeatReader reader)
        {
            string resourceName = string.Format("Reading {0}", reader.CollectedCount + 1);
            UInt32 key = reader.GetNextKeyAndParameters(reader.CollectedCount);

            CommAPI.Read(dg.IApp.Link, resourceName, key, (ushort)reader.ArchiveRecordSize, this.procReceiveData, reader, reader.Stream);
        }

        private void procReceiveData(CommResponseCode code, Stream stream, object asyncObj)
        {
            bool doEnd = false;
            ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
            if (code == CommResponseCode.Success)
            {
                IAnalysisResults results = reader.AsyncObject as IAnalysisResults;

                IAnalysisResult result = results.Array.Add() as IAnalysisResult;

                stream.Seek(0, SeekOrigin.Begin);
                result.Read(stream);

                reader.CollectedCount++;
                reader.FailCount = 0;

                IProductStreams productStreams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
                if (reader.CollectedCount < numOfRecsToLoad)
                {
                    this.getNextAnalysisFromDevice(reader);
                    dg.ProgressUpdate(reader.CollectedCount);
                }
                else
                {
                    doEnd = true;
                }
            }
            else
            {
                reader.FailCount++;
                if (reader.FailCount < 2)
                {
                    this.getNextAnalysisFromDevice(reader);
                }
                else
                {
                    doEnd = true;
                }
            }

            if (doEnd)
            {
                iAnalysisResults = reader.AsyncObject as IAnalysisResults;
                if (iAnalysisResults.Array.Count > 0)
                {
                    this.ReportProp = ReportFormatting.CreateReportObject(iAnalysisResults, (Mibedor.Devices.Drawing.IPalette)new Palette(this.CreateGraphics(), this.Font, this.ForeColor));
                    this.creationInfo = new ReportCreationInfo(this, this.ReportProp);
                    this.setUpTables();
                    dg.ProgressMax = 0;
                }

            }
        }


        private class ReportCreationInfo
        {
            public long TimeOfReport;
            public EntireReport Report;
            public bool IsFromAnalyzer;



            public ReportCreationInfo(UserControlAnalysisReportDisplay pOwner, object obj)
            {
                this.TimeOfReport = DateTime.Now.Ticks;
                this.IsFromAnalyzer = true;
            }

            public ReportCreationInfo(UserControlAnalysisReportDisplay pOwner, object obj, long dt)
            {
                this.TimeOfReport = dt;
                this.IsFromAnalyzer = false;
            }

        }

        private Label createLabel(string text)
        {
            Label labelHeader = new System.Windows.Forms.Label()
            {
                Text = text,
                BackColor = System.Drawing.ColorTranslator.FromHtml("#e9ebf5"),
                ForeColor = System.Drawing.Color.Black,
                TextAlign = ContentAlignment.MiddleCenter
            };
            return labelHeader;
        }
        private Label createHeaderLabel(string text)
        {
            System.Windows.Forms.Label labelHeader = new System.Windows.Forms.Label()
            {
                Text = text ?? "",
                BackColor = System.Drawing.ColorTranslator.FromHtml("#4472c4"),
                ForeColor = System.Drawing.Color.White,
                Font = new System.Drawing.Font(this.Font, FontStyle.Bold),
                TextAlign = ContentAlignment.MiddleCenter
            };
            return labelHeader;
        }

        TableLayoutPanel createTableLayoutPanel()
        {
            TableLayoutPanel tLayoutPanel = new TableLayoutPanel()
            {
                Dock = DockStyle.Top,
                CellBorderStyle = TableLayoutPanelCellBorderStyle.Inset,
                Height = 200,
                Width = 700,
                ColumnCount = 0,
                RowCount = 1,
            };
            return tLayoutPanel;
        }

        private string getDate()
        {
            DateTime _dateTime = DateTime.Now;
            string froDate = _dateTime.ToString("MM/dd/yyyy");
            return froDate;
        }


        private void setUpTables()
        {
            UserControlReportViewer ucrv = createRvLayout();

            List<AnalysisReportGroup> arg;
            if (comboBox_StreamFilter.SelectedIndex > 0)
            {
                StreamDisplayObj sdo = comboBox_StreamFilter.SelectedItem as StreamDisplayObj;
                if (sdo != null)
                {
                    ucrv.Value = ReportProp.BuildAnalysisForTORRADOR(sdo.streamObject.Ordinal);
                    if (ucrv.Value == null) MessageBox.Show("No cycles for the selected stream.", "Error");
                }
            }
            else
            {
                ucrv.Value = ReportProp.BuildAnalysisForTORRADOR();
            }

            rptDoc = ucrv.Value;

            panelTableDisplay.Controls.Add(ucrv);
            panelTableDisplay.AutoScroll = false;
            arg = ReportProp.GetAllResults();
        }
        private UserControlReportViewer createRvLayout()
        {
            UserControlReportViewer userControlReportViewer1 = new UserControlReportViewer();
            userControlReportViewer1.AutoScroll = true;
            userControlReportViewer1.VerticalScroll.Maximum = 0;
            userControlReportViewer1.VerticalScroll.Enabled = false;
            userControlReportViewer1.VerticalScroll.Visible = false;
            userControlReportViewer1.Dock = DockStyle.Fill;
            userControlReportViewer1.Height = 1000;
            return userControlReportViewer1;
        }

        private void button_CopyIntoExcel_Click(object sender, System.EventArgs e)
        {
            if (rptDoc != null)
            {
                Populate.SendReportToExcel(rptDoc);
            }
        }

        private void button_LoadRecs_Click(object sender, EventArgs e)
        {
            panelTableDisplay.Controls.Clear();
            int amt = -1;
            if (!int.TryParse(textBox_NumberOfRecsToLoad.Text, out amt)) amt = -1;
            if (amt > -1 && amt <= 1000)
            {
                numOfRecsToLoad = amt;
                dg.ProgressMax = numOfRecsToLoad;
                dg.ProgressVal = 0;
                initializeCollectionProcedure();
            }
        }

        private void button_SaveAnalysisReport_Click(object sender, EventArgs e)
        {
            if (this.ReportProp != null)
            {
                System.Collections.Generic.List<Mibedor.Devices.AnalysisReportGroup> resultRows = this.ReportProp.GetAllResults();
                if (resultRows.Count > 0)
                {
                    System.Windows.Forms.SaveFileDialog savefileDialogReport = FileSystem.GetSaveFileDialog(FileSystem.DirectoryOfType.RawDataReport);
                    DateTime reportCreation = DateTime.FromBinary(this.creationInfo.TimeOfReport);
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    Mibedor.Devices.edbDeviceMonth deviceMonth = (Mibedor.Devices.edbDeviceMonth)((byte)(reportCreation.Month - 1));
                    savefileDialogReport.FileName = string.Format("{0} on {1} {2}, {3} at {4:00} {5:00} {6:00} {7} ",
                                                                   _getBestHeader(resultRows[0].IApp.CustomerData),
                                                                                        deviceMonth.ToString(),
                                                                                        reportCreation.Day,
                                                                                        reportCreation.Year,
                                                                                        EntireReport._convertHour24to12(reportCreation.Hour),
                                                                                        reportCreation.Minute,
                                                                                        reportCreation.Second,
                                                                                        reportCreation.Hour < 12 ? "AM" : "PM");
                    if (savefileDialogReport.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        FileSystem.SetDirectory(savefileDialogReport.FileName, FileSystem.DirectoryOfType.RawDataReport);
                        using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(new System.IO.FileStream(savefileDialogReport.FileName,
                                                                                             System.IO.FileMode.OpenOrCreate)))
                        {
                            writer.BaseStream.SetLength(0);
                            writer.Write(fileID.ToByteArray());
                            writer.Write(this.creationInfo.TimeOfReport);
                            IDeviceApplication app = resultRows[0].IApp;
                            ApplicationSerialization.DeviceToStream(writer.BaseStream, app);
                            app.CustomerData.Write(writer.BaseStream);

                            writer.Write(resultRows.Count);
                            foreach (AnalysisReportGroup row in resultRows)
                                row.Write(writer.BaseStream);
                            writer.Close();
                        }
                    }
                }
            }
        }

        private void button_LoadSavedFile_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openfileDialogReport = FileSystem.GetOpenFileDialog(FileSystem.DirectoryOfType.RawDataReport);

            openfileDialogReport.CheckFileExists = true;
            if (openfileDialogReport.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FileSystem.SetDirectory(openfileDialogReport.FileName, FileSystem.DirectoryOfType.RawDataReport);
                this.loadSavedFile(openfileDialogReport.FileName);
            }
        }

        private static string _getBestHeader(Mibedor.Devices.Hardware.Customer cust)
        {
            string descValue = cust.Desc;
            if (string.IsNullOrEmpty(descValue))
                descValue = EntireReport.FormatSerialNumber(cust);
            else
                descValue = descValue.Replace('\r', ' ').Replace('\n', ' ');
            return descValue;
        }

        private void button_Print_Click(object sender, EventArgs e)
        {
            Panel panelIC = new Panel();
            this.Controls.Add(panelIC);

            Graphics graph = panelIC.CreateGraphics();
            Size size = this.ClientSize;
            bitmap = new Bitmap(size.Width, size.Height, graph);

            graph = Graphics.FromImage(bitmap);
            Point point = this.PointToScreen(panelIC.Location);

            graph.CopyFromScreen(point.X, point.Y, 0, 0, size);

            printDialog1.Document = new PrintedReportDocument("Analysis Report", "Analysis Report", rptDoc);
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                printDialog1.Document.Print();
            }
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(bitmap, 0, 0);
        }
        private void loadSavedFile(string fileName)
        {
            long ticks = 0;
            List<Mibedor.Devices.AnalysisReportGroup> groupList = new List<Mibedor.Devices.AnalysisReportGroup>();
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(new System.IO.FileStream(fileName,
                                                                                                        System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite)))
            {
                System.Guid idCheck = new System.Guid(Serialization.ReadBytes(reader.BaseStream, 16));
                if (idCheck.Equals(fileID))
                {
                    ticks = reader.ReadInt64();
                    IDeviceApplication iApp = ApplicationSerialization.DeviceFromStream(reader.BaseStream);
                    iApp.CustomerData.Read(reader.BaseStream);
                    IDeviceObject iObj = iApp[SectionCode.Result_Analysis];
                    int count = reader.ReadInt32();
                    this.loadProgressInitialize(count + 1);
                    for (int n = 0; n < count; n++)
                    {
                        Mibedor.Devices.AnalysisReportGroup result = new Mibedor.Devices.AnalysisReportGroup(iObj);
                        result.Read(reader.BaseStream);
                        groupList.Add(result);
                        this.loadProgressUpdate(String.Format("Analysis {0} of {1}", n + 1, count), n+1);
                    }
                }
                reader.Close();
            }

            

            if (groupList.Count > 0)
            {
                ReportProp = Mibedor.Devices.ReportFormatting.CreateReportObject(groupList, (Mibedor.Devices.Drawing.IPalette)new Palette(this.CreateGraphics(), this.Font, this.ForeColor));
                this.creationInfo = new ReportCreationInfo(this, this.ReportProp, ticks);
                panelTableDisplay.Controls.Clear();
                UserControlReportViewer ucrv = createRvLayout();
                ucrv.Value = ReportProp.BuildAnalysisForTORRADOR();
                rptDoc = ucrv.Value;
                panelTableDisplay.Controls.Add(ucrv);
                panelTableDisplay.AutoScroll = false;
            }
        }

        private void loadProgressUpdate(string updateText, int cycleIndex)
        {
        }

        private void loadProgressInitialize(int cycleCount)
        {
        }

        #region Visual Studio Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            panelMainContent = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            comboBox_StreamFilter = new System.Windows.Forms.ComboBox();
            label15 = new System.Windows.Forms.Label();
            button_LoadRecs = new System.Windows.Forms.Button();
            textBox_NumberOfRecsToLoad = new System.Windows.Forms.TextBox();
            panel_TopBar = new System.Windows.Forms.Panel();
            button_LoadSavedFile = new System.Windows.Forms.Button();
            button_CopyIntoExcel = new System.Windows.Forms.Button();
            button_Print = new System.Windows.Forms.Button();
            button_SaveAnalysisReport = new System.Windows.Forms.Button();
            panelTableDisplay = new System.Windows.Forms.Panel();
            labelAnalysisReportTitle = new System.Windows.Forms.Label();
            printDocument1 = new System.Drawing.Printing.PrintDocument();
            printDialog1 = new System.Windows.Forms.PrintDialog();
            panelMainContent.SuspendLayout();
            panel1.SuspendLayout();
            panel_TopBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMainContent
            // 
            panelMainContent.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panelMainContent.BackColor = System.Drawing.Color.White;
            panelMainContent.Controls.Add(panel1);
            panelMainContent.Controls.Add(panel_TopBar);
            panelMainContent.Controls.Add(panelTableDisplay);
            panelMainContent.Controls.Add(labelAnalysisReportTitle);
            panelMainContent.Location = new System.Drawing.Point(2, 2);
            panelMainContent.Margin = new System.Windows.Forms.Padding(2);
            panelMainContent.Name = "panelMainContent";
            panelMainContent.Size = new System.Drawing.Size(809, 578);
            panelMainContent.TabIndex = 1;
            // 
            // panel1
            // 
            panel1.Controls.Add(comboBox_StreamFilter);
            panel1.Controls.Add(label15);
            panel1.Controls.Add(button_LoadRecs);
            panel1.Controls.Add(textBox_NumberOfRecsToLoad);
            panel1.Location = new System.Drawing.Point(226, 1);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(411, 34);
            panel1.TabIndex = 12;

            // comboBox_StreamFilter
            comboBox_StreamFilter.FormattingEnabled = true;
            comboBox_StreamFilter.Location = new System.Drawing.Point(258, 5);
            comboBox_StreamFilter.Name = "comboBox_StreamFilter";
            comboBox_StreamFilter.Size = new System.Drawing.Size(135, 21);
            comboBox_StreamFilter.TabIndex = 14;

            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label15.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            label15.Location = new System.Drawing.Point(23, 8);
            label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(58, 15);
            label15.TabIndex = 13;
            label15.Text = "# of Recs";
            // 
            // button_LoadRecs
            // 
            button_LoadRecs.BackgroundImage = Properties.Resources.ButtonAverages_TORRADOR;
            button_LoadRecs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            button_LoadRecs.FlatAppearance.BorderSize = 0;
            button_LoadRecs.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button_LoadRecs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button_LoadRecs.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            button_LoadRecs.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            button_LoadRecs.Location = new System.Drawing.Point(139, 1);
            button_LoadRecs.Name = "button_LoadRecs";
            button_LoadRecs.Size = new System.Drawing.Size(97, 28);
            button_LoadRecs.TabIndex = 11;
            button_LoadRecs.TabStop = false;
            button_LoadRecs.Text = "Load ";
            button_LoadRecs.UseVisualStyleBackColor = true;
            button_LoadRecs.Click += button_LoadRecs_Click;
            // 
            // textBox_NumberOfRecsToLoad
            // 
            textBox_NumberOfRecsToLoad.Location = new System.Drawing.Point(86, 5);
            textBox_NumberOfRecsToLoad.Name = "textBox_NumberOfRecsToLoad";
            textBox_NumberOfRecsToLoad.Size = new System.Drawing.Size(47, 20);
            textBox_NumberOfRecsToLoad.TabIndex = 10;
            // 
            // panel_TopBar
            // 
            panel_TopBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panel_TopBar.Controls.Add(button_LoadSavedFile);
            panel_TopBar.Controls.Add(button_CopyIntoExcel);
            panel_TopBar.Controls.Add(button_Print);
            panel_TopBar.Controls.Add(button_SaveAnalysisReport);
            panel_TopBar.Location = new System.Drawing.Point(2, 42);
            panel_TopBar.Margin = new System.Windows.Forms.Padding(2);
            panel_TopBar.Name = "panel_TopBar";
            panel_TopBar.Size = new System.Drawing.Size(806, 58);
            panel_TopBar.TabIndex = 0;
            // 
            // button_LoadSavedFile
            // 
            button_LoadSavedFile.BackgroundImage = Properties.Resources.DownloadFromFile_TORRADOR_100;
            button_LoadSavedFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            button_LoadSavedFile.FlatAppearance.BorderSize = 0;
            button_LoadSavedFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button_LoadSavedFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button_LoadSavedFile.Location = new System.Drawing.Point(144, 11);
            button_LoadSavedFile.Margin = new System.Windows.Forms.Padding(2);
            button_LoadSavedFile.Name = "button_LoadSavedFile";
            button_LoadSavedFile.Size = new System.Drawing.Size(38, 37);
            button_LoadSavedFile.TabIndex = 9;
            button_LoadSavedFile.UseVisualStyleBackColor = true;
            button_LoadSavedFile.Click += button_LoadSavedFile_Click;
            // 
            // button_CopyIntoExcel
            // 
            button_CopyIntoExcel.BackgroundImage = Properties.Resources.NewPage_TORRADOR_Blue;
            button_CopyIntoExcel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            button_CopyIntoExcel.FlatAppearance.BorderSize = 0;
            button_CopyIntoExcel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button_CopyIntoExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button_CopyIntoExcel.Location = new System.Drawing.Point(60, 11);
            button_CopyIntoExcel.Margin = new System.Windows.Forms.Padding(2);
            button_CopyIntoExcel.Name = "button_CopyIntoExcel";
            button_CopyIntoExcel.Size = new System.Drawing.Size(38, 37);
            button_CopyIntoExcel.TabIndex = 8;
            button_CopyIntoExcel.UseVisualStyleBackColor = true;
            button_CopyIntoExcel.Click += button_CopyIntoExcel_Click;
            // 
            // button_Print
            // 
            button_Print.BackgroundImage = Properties.Resources.Print_TORRADOR_Blue;
            button_Print.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            button_Print.FlatAppearance.BorderSize = 0;
            button_Print.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button_Print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button_Print.Location = new System.Drawing.Point(18, 11);
            button_Print.Margin = new System.Windows.Forms.Padding(2);
            button_Print.Name = "button_Print";
            button_Print.Size = new System.Drawing.Size(38, 37);
            button_Print.TabIndex = 2;
            button_Print.UseVisualStyleBackColor = true;
            button_Print.Click += button_Print_Click;
            // 
            // button_SaveAnalysisReport
            // 
            button_SaveAnalysisReport.BackgroundImage = Properties.Resources.Save_TORRADOR_Blue;
            button_SaveAnalysisReport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            button_SaveAnalysisReport.FlatAppearance.BorderSize = 0;
            button_SaveAnalysisReport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button_SaveAnalysisReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button_SaveAnalysisReport.Location = new System.Drawing.Point(102, 11);
            button_SaveAnalysisReport.Margin = new System.Windows.Forms.Padding(2);
            button_SaveAnalysisReport.Name = "button_SaveAnalysisReport";
            button_SaveAnalysisReport.Size = new System.Drawing.Size(38, 37);
            button_SaveAnalysisReport.TabIndex = 0;
            button_SaveAnalysisReport.UseVisualStyleBackColor = true;
            button_SaveAnalysisReport.Click += button_SaveAnalysisReport_Click;
            // 
            // panelTableDisplay
            // 
            panelTableDisplay.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            panelTableDisplay.AutoScroll = true;
            panelTableDisplay.Location = new System.Drawing.Point(30, 104);
            panelTableDisplay.Margin = new System.Windows.Forms.Padding(2);
            panelTableDisplay.Name = "panelTableDisplay";
            panelTableDisplay.Size = new System.Drawing.Size(777, 472);
            panelTableDisplay.TabIndex = 4;
            // 
            // labelAnalysisReportTitle
            // 
            labelAnalysisReportTitle.AutoSize = true;
            labelAnalysisReportTitle.BackColor = System.Drawing.Color.Transparent;
            labelAnalysisReportTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelAnalysisReportTitle.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            labelAnalysisReportTitle.Location = new System.Drawing.Point(2, 5);
            labelAnalysisReportTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            labelAnalysisReportTitle.Name = "labelAnalysisReportTitle";
            labelAnalysisReportTitle.Size = new System.Drawing.Size(85, 14);
            labelAnalysisReportTitle.TabIndex = 3;
            labelAnalysisReportTitle.Text = "Analysis Report";
            // 
            // printDocument1
            // 
            printDocument1.PrintPage += printDocument1_PrintPage;
            // 
            // printDialog1
            // 
            printDialog1.Document = printDocument1;
            printDialog1.UseEXDialog = true;
            // 
            // UserControlAnalysisReportDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(panelMainContent);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UserControlAnalysisReportDisplay";
            this.Size = new System.Drawing.Size(814, 581);
            panelMainContent.ResumeLayout(false);
            panelMainContent.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel_TopBar.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}
