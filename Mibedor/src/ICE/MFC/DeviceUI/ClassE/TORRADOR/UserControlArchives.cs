/*
 * Shows a grid of archive buttons, one per active stream and period, while a background chain
 * reads analysis records from the device in batches and builds the report those buttons open. The
 * chain runs through callbacks: initializeCollectionProcedure reads the archive index,
 * callbackProcArchiveIndex starts per-record reads, and procReceiveData keeps requesting records
 * until the batch target is reached or two reads in a row fail. It then builds the report, and
 * LoadNextBatch raises the target or ends the collection. The Apply handler shares ReportProp,
 * NumOfRecsCurrLoaded, the cancellation token and collectionPrcedRunning with this chain: it
 * cancels, waits for the flag to clear, resets them and starts again. Checkbox updates from pool
 * threads go through the synchronization context captured in the constructor.
 */
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using static Mibedor.Devices.DeviceEvents;
using Mibedor.Devices.Drawing;
using Mibedor.Devices.Hardware.ClassE;
using static Mibedor.Devices.Hardware.ClassE.DeviceCore;
using static Mibedor.Devices.ReportFormatting;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Interfaces;
using static Mibedor.ICE.MFC.Services.DrawingTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Reflection;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using PdfiumViewer;
using Mibedor.ICE.MFC.Properties;
using Application = System.Windows.Forms.Application;
using Color = System.Drawing.Color;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    partial class UserControlArchives : GCUserControl, IPopout
    {
        /// <summary>Columns of the archive buttons table, one per archive period.</summary>
        private enum Columns { Analysis, Hour, Day, Week, Month }

        /// <summary>
        /// Holds every button createButton makes, in creation order.
        /// </summary>
        List<ArchiveButton> archiveButtonList = new List<ArchiveButton>();
        /// <summary>
        /// Record count the current batch reads up to; procReceiveData compares
        /// reader.CollectedCount against it. It starts at 10, LoadNextBatch raises it, and Apply
        /// sets it back to 10.
        /// </summary>
        private int NumOfRecsCurrLoaded = 10;
        /// <summary>
        /// Total records wanted. localInit shows it in the text box, and Apply replaces it with a
        /// validated entry of 10 or more.
        /// </summary>
        private int TotRecsToLoad = 250;
        /// <summary>
        /// Step by which LoadNextBatch raises the batch target when the total allows a full step.
        /// </summary>
        private int recsToLoadAtTime = 10;
        /// <summary>
        /// Set to the reader's results collection when the first report is built; later batches
        /// rebuild the report from this same collection, so each rebuild covers every record read
        /// so far.
        /// </summary>
        IAnalysisResults iAnalysisResults;
        /// <summary>
        /// Stays null until the first batch yields at least one record, and clicks on archive
        /// buttons do nothing while it is null. Apply sets it back to null so the restarted chain
        /// takes the first-batch path again.
        /// </summary>
        EntireReport ReportProp;
        /// <summary>
        /// Only procReceiveData checks it, so a cancel takes effect when the next record reply
        /// arrives. Apply cancels this source and then replaces it once the chain has stopped.
        /// </summary>
        private CancellationTokenSource LoadingRecsCancelationToken = new CancellationTokenSource();
        /// <summary>
        /// True from the start of a collection until a cancelled reply, a failed index read, a
        /// first batch with no record or the final batch ends it. Apply polls this before starting
        /// over.
        /// </summary>
        private bool collectionPrcedRunning = false;
        /// <summary>
        /// Set when collection finishes and cleared on Apply; each new display window receives its
        /// value at the time of the click.
        /// </summary>
        private bool allRecsLoaded = false;
        /// <summary>
        /// Only the two-argument constructor sets it; the Send calls below need it to refer to the
        /// UI thread.
        /// </summary>
        readonly SynchronizationContext synchronizationContext;

        #region Constructor
        /// <summary>
        /// Builds the controls only, without dg, the synchronization context, buttons or
        /// collection.
        /// </summary>
        public UserControlArchives()
        {
            InitializeComponent();
        }

        public UserControlArchives(MainFormGC pForm, String pName)
        {
            InitializeComponent();
            // Captured first, on the constructing UI thread, before any background work can need
            // to marshal back to it.
            synchronizationContext = SynchronizationContext.Current;
            Name = pName;
            dg = pForm;

            localInit();
            // Collection starts on a pool thread, so the index read is issued while the
            // constructor goes on to the progress animation and the buttons.
            Task.Run(() => {
                Thread thread = Thread.CurrentThread;
                initializeCollectionProcedure();
            });
            // Blocks the constructor for about 2.5 seconds, so the buttons are created only
            // afterwards.
            showProgressGraphic();
            createArchiveButtons();
        }

        #endregion Constructor




        private void localInit()
        {
            textBox_RecNumToLoad.Text = TotRecsToLoad.ToString();
        }

        /// <summary>
        /// Sweeps the progress bar from 0 to 99 in 100 steps of 25 ms, about 2.5 seconds, on a
        /// timer rather than on records read. DoEvents lets pending UI messages run between steps.
        /// </summary>
        private void showProgressGraphic()
        {
            int i = 0;
            dg.ProgressMin = 0;
            dg.ProgressMax = 100;
            dg.ProgressVal = 0;

            for(int x = 0; x < 100; x++)
            {
                dg.ProgressUpdate(i);
                Thread.Sleep(25);
                i++;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Sizes the table with 10 columns and one row per stream in the array, active or not,
        /// because buttons are placed on the row of a stream's ordinal rather than its position
        /// among active streams.
        /// </summary>
        private TableLayoutPanel createTable()
        {
            IProductStreams productStreams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;

            IDeviceObject[] devArray = productStreams.Array.GetActiveChildren();
            int streamCount = productStreams.Array.Count;

            TableLayoutPanel table = new TableLayoutPanel();
            table.ColumnCount = 10;
            table.RowCount = streamCount;
            panelTableContainer.Controls.Add(table);
            table.Dock = DockStyle.Fill;
            table.AutoScroll = true;

            return table;
        }

        private void createArchiveButtons()
        {
            TableLayoutPanel table = createTable();
            populateArchiveButtons(table);
        }

        private void populateArchiveButtons(TableLayoutPanel table)
        {
            // Fills columns 0, 1, 2 and 4 (Analysis, Hour, Day, Month); column 3 stays empty.
            IProductStreams productStreams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;

            IDeviceObject[] devArray = productStreams.Array.GetActiveChildren();
            // Only the active streams get buttons, each on the row of its stream number (its
            // ordinal), which is also the stream index the button's Tag carries.
            int streamCount = devArray.Length;

            for (int i = 0; i < streamCount; i++)
            {
                createButton(table, (int)Columns.Analysis, devArray[i].Ordinal, devArray[i].ObjectName + " Analysis");
            }
            for (int i = 0; i < streamCount; i++)
            {
                createButton(table, (int)Columns.Hour, devArray[i].Ordinal, devArray[i].ObjectName + " " + Environment.NewLine + "Hourly Averages");
            }
            for (int i = 0; i < streamCount; i++)
            {
                createButton(table, (int)Columns.Day, devArray[i].Ordinal, devArray[i].ObjectName + " " + Environment.NewLine + "Daily Averages");
            }
            for (int i = 0; i < streamCount; i++)
            {
                createButton(table, (int)Columns.Month, devArray[i].Ordinal, devArray[i].ObjectName + " " + Environment.NewLine + "Monthly Averages");
            }

        }

        /// <summary>
        /// The row is the stream's ordinal: it becomes the button's Tag, used on click to look up
        /// stream statistics, and its Stream text. Ordinal 0 gives "Stream 1".
        /// </summary>
        private void createButton(TableLayoutPanel table, int col, int row, String text)
        {
            ArchiveButton button1 = new ArchiveButton();
            button1.Text = text;

            button1.BackgroundImage = Resources.ButtonAverages_TORRADOR;
            button1.FlatStyle = FlatStyle.Flat;
            button1.FlatAppearance.BorderSize = 0;
            button1.BackgroundImageLayout = ImageLayout.Stretch;
            button1.FlatAppearance.MouseOverBackColor = Color.Transparent;

            button1.Height = 60;
            button1.Width = 140;

            button1.Tag = row;

            table.Controls.Add(button1, col, row);

            button1.MouseEnter += new EventHandler(buttonArchive_MouseEnter);
            button1.MouseLeave += new EventHandler(buttonArchive_MouseLeave);

            button1.Click += new System.EventHandler(buttonArchive_OnClick);

            button1.Stream = ("Stream " + (row + 1));

            // The column decides the period, so a button's period follows from the enum column it
            // was placed in.
            switch (col)
            {
                case (int)Columns.Analysis:
                    button1.Time = UserControlArchivesDisplay.Period.NA;
                    break;

                case (int)Columns.Hour:
                    button1.Time = UserControlArchivesDisplay.Period.Hourly;
                    break;

                case (int)Columns.Day:
                    button1.Time = UserControlArchivesDisplay.Period.Daily;
                    break;

                case (int)Columns.Week:
                    button1.Time = UserControlArchivesDisplay.Period.Weekly;
                    break;

                case (int)Columns.Month:
                    button1.Time = UserControlArchivesDisplay.Period.Monthly;
                    break;

                default:
                    break;
            }

            archiveButtonList.Add(button1);
        }

        /// <summary>
        /// Matches when the average's variable refers to an object in the Results_Stream section
        /// whose enclosing stream object prints as the button's Stream text. Array levels above the
        /// object are skipped; with no array, the grandparent is used. A null reference object
        /// gives false.
        /// </summary>
        private bool streamMatch(ArchiveButton button, IPeriodSample average)
        {
            IDeviceObject streamParent = average.Variable.ReferenceObject;

            if (streamParent != null)
            {
                if (streamParent.Section.SectionID == SectionCode.Results_Stream)
                {
                    IDeviceObject streamGrandparent = streamParent.Parent;

                    if (streamGrandparent.IsArray)
                    {
                        while (streamGrandparent.IsArray)
                            streamGrandparent = streamGrandparent.Parent;

                        if (streamGrandparent.ToString() == button.Stream)
                            return true;
                    }
                    else 
                    {
                        streamGrandparent = streamGrandparent.Parent;
                        if (streamGrandparent.ToString() == button.Stream)
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Matches by the type of the clearing schedule: hour, day, day-of-week and day-of-month
        /// schedules pair with Hourly, Daily, Weekly and Monthly. An event index of 255, or any
        /// other schedule type, gives false.
        /// </summary>
        private bool timeMatch(ArchiveButton button, IPeriodSample average)
        {
            if (average.ClearOn.EventIndex != 255)
            {
                object obj = average.ClearOn.EventFlagGenerator.MorphedObject;

                System.Type type = obj.GetType();
                PropertyInfo[] properties = type.GetProperties();
                string name = properties[1].Name;

                if (average.ClearOn.EventFlagGenerator.MorphedObject is WrapperScheduleHour)
                {
                    if (button.Time == UserControlArchivesDisplay.Period.Hourly)
                        return true;
                }
                else if (average.ClearOn.EventFlagGenerator.MorphedObject is WrapperScheduleDay)
                {
                    if (button.Time == UserControlArchivesDisplay.Period.Daily)
                        return true;
                }
                else if (average.ClearOn.EventFlagGenerator.MorphedObject is WrapperScheduleDOW)
                {
                    if (button.Time == UserControlArchivesDisplay.Period.Weekly)
                        return true;
                }
                else if (average.ClearOn.EventFlagGenerator.MorphedObject is WrapperScheduleDOM)
                {
                    if (button.Time == UserControlArchivesDisplay.Period.Monthly)
                        return true;
                }
            }

            return false;
        }

        private void buttonArchive_OnClick(object sender, EventArgs e)
        {
            ArchiveButton clickedButton = sender as ArchiveButton;

            IPeriodSamples periodSamples = dg.IApp[SectionCode.Setup_Periodic_Sampling]
                as IPeriodSamples;

            foreach (Mibedor.Devices.IDeviceObject deviceObj in periodSamples.Array.Children)
            {
                IPeriodSample average = deviceObj as IPeriodSample;

                if (streamMatch(clickedButton, average) && timeMatch(clickedButton, average))
                {
                }
            }

            // With no report yet, because the first batch hasn't finished or held no records, the
            // click does nothing.
            if (ReportProp != null)
            {
                // The Tag holds the stream ordinal set in createButton; -1 means the report has no
                // statistics for that stream.
                int res = Populate.getStreamStatsIndex((int)clickedButton.Tag, ReportProp);

                if (res != -1) // Check to see if there are records
                {
                    if (!dg.showWindow(typeof(UserControlArchivesDisplay)))
                    {
                    }
                    // The display gets the report and allRecsLoaded as they stand at the click;
                    // later reports are raised through UpdateTableEventClass rather than passed
                    // here.
                    dg.addWindow(new UserControlArchivesDisplay(dg, (int)clickedButton.Tag, clickedButton.Time, ReportProp, allRecsLoaded, synchronizationContext));
                }
                else
                {
                    MessageBox.Show("There is currently no data to show for this stream");
                }
            }
            else
            {
            }
        }

        private void buttonArchive_MouseEnter(object sender, System.EventArgs e)
        {
            Button ThisButton = sender as Button;
            ThisButton.BackgroundImage = Resources.buttonArchivesEmpty_Selected;
        }

        private void buttonArchive_MouseLeave(object sender, System.EventArgs e)
        {
            Button ThisButton = sender as Button;
            // Restores the image createButton set, undoing the hover image.
            ThisButton.BackgroundImage = Resources.ButtonAverages_TORRADOR;
        }

        

        public void hidePopoutOption()
        {
        }

        private void buttonPopout_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The parse, wait and restart run on a pool thread, so the UI keeps responding while the
        /// old chain winds down.
        /// </summary>
        private async void button_RecsToLoad_Click(object sender, EventArgs e)
        {
            // The entry is read here on the UI thread, which owns the text box.
            string entry = textBox_RecNumToLoad.Text;
            await Task.Run(() =>
            {
                int val = -1; //Initialized to -1 as the Parse will make this be 0 if the parse function goes wrong

                // Entries below 10 are refused, so every restart begins with a full first batch of
                // 10.
                if (Int32.TryParse(entry, out val) && val >= 10)
                {
                    // Stops the running chain at its next reply. TotRecsToLoad is set right after,
                    // so a chain still running may already use the new total.
                    LoadingRecsCancelationToken.Cancel(true);
                    TotRecsToLoad = val;

                    // procReceiveData clears the flag when it sees the cancel; if collection had
                    // already ended, the flag is already false and this passes at once.
                    while (collectionPrcedRunning)
                        Thread.Sleep(1000);

                    if (collectionPrcedRunning == false)
                    {
                        // A fresh source is needed because a cancelled one stays cancelled and
                        // would stop the new chain at its first reply.
                        this.LoadingRecsCancelationToken = new CancellationTokenSource();
                        ReportProp = null;
                        NumOfRecsCurrLoaded = 10;
                        initializeCollectionProcedure();
                        updateAllRecsLoaded_CB_OnMainThread(false);
                    }
                }
                else
                {
                    // A value of 1 to 9 gets the minimum message; 0, negatives and text that isn't
                    // a number get "Invalid Entry".
                    if(val > 0 && val < 10) //0 > is there to cover bad values
                    {
                        MessageBox.Show("The number of records to load must be 10 or more");
                    }
                    else
                    {
                        MessageBox.Show("Invalid Entry");
                    }
                }
            });
        }

        private void textBox_RecNumToLoad_TextChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// This is the driver that begins a chain of analysis collect calls, via a recursive
        /// call pattern to progressively collect the a number of collectable analysis.
        /// </summary>
        private void initializeCollectionProcedure()
        {
            // Raised before the index read is issued, so Apply waits for this chain from its very
            // start.
            collectionPrcedRunning = true;
            // The collection is sized for the full total, and every batch appends to it.
            IAnalysisResults analysisResults = dg.IApp.CreateResultsCollection(SectionCode.Result_Analysis, TotRecsToLoad);
            ArchiveRepeatReader reader = new ArchiveRepeatReader(dg.IApp, (ArchiveID)(byte)ArchiveID.Analysis, analysisResults);
            // The reader travels as the async object, so callbackProcArchiveIndex gets it back to
            // parse the index and start record reads.
            CommAPI.Read(dg.IApp.Link, "Archive Index", reader.InitKey, reader.InitSize, new CommOnReceiveData(callbackProcArchiveIndex), reader);
        }

        private async void callbackProcArchiveIndex(CommResponseCode code, Stream stream, object asyncObj)
        {
            await Task.Run(() =>
            {
                // Only a successful index read starts the record chain; a failed one ends the
                // collection.
                if (code == CommResponseCode.Success)
                {
                    ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;
                    reader.ParseInitResponse(stream);
                    getNextAnalysisFromDevice(reader);
                }
                else
                    collectionPrcedRunning = false;
            });
        }

        private void getNextAnalysisFromDevice(ArchiveRepeatReader reader)
        {
            // Counts from 1 for the user: with 3 records collected the title reads "Reading 4".
            string titleMessage = String.Format("Reading {0}", (reader.CollectedCount + 1));
            // The key is chosen by how many records are already collected, so each read asks for
            // the next record.
            uint key = reader.GetNextKeyAndParameters(reader.CollectedCount);
            // Each reply comes to procReceiveData with the reader, which carries the count and
            // fail state between calls.
            CommAPI.Read(dg.IApp.Link, titleMessage,
                key, (ushort)reader.ArchiveRecordSize,
                new CommOnReceiveData(procReceiveData), reader, reader.Stream);
        }

        private async void procReceiveData(CommResponseCode code, Stream stream, object asyncObj)
        {
            await Task.Run(() =>
            {
                // When the app link is gone or Apply has cancelled, nothing more is requested and
                // the running flag clears, which is what Apply waits for.
                if (dg.IApp != null && !LoadingRecsCancelationToken.IsCancellationRequested)
                {
                    bool bResult = false;
                    ArchiveRepeatReader reader = asyncObj as ArchiveRepeatReader;

                    if (code == CommResponseCode.Success)
                    {
                        IAnalysisResults iAnalysisResults = reader.AsyncObject as IAnalysisResults;
                        IAnalysisResult iAnalysisResult = iAnalysisResults.Array.Add() as IAnalysisResult;
                        // The stream is rewound before parsing so the record is read from its
                        // first byte.
                        stream.Seek(0, SeekOrigin.Begin);
                        iAnalysisResult.Read(stream);
                        reader.CollectedCount++;
                        // Only consecutive failures count, so any success starts the retry
                        // allowance over.
                        reader.FailCount = 0;

                        IProductStreams productStreams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;

                        // With a target of 10, the tenth record brings CollectedCount to 10, which
                        // stops the chain and ends the batch.
                        if (reader.CollectedCount < NumOfRecsCurrLoaded)
                            this.getNextAnalysisFromDevice(reader);
                        else //Enough analysis records are collected
                            bResult = true;
                    }
                    else
                    {
                        reader.FailCount++;
                        // One failed read is retried; a second in a row ends the batch, and
                        // LoadNextBatch then sees FailCount of 2 and finishes the collection.
                        if (reader.FailCount < 2U)
                            this.getNextAnalysisFromDevice(reader);
                        else
                            bResult = true;
                    }

                    // First batch: a report is built only if at least one record arrived. With
                    // none, nothing further is requested and the collection ends.
                    if (bResult == true && ReportProp == null)
                    {
                        iAnalysisResults = reader.AsyncObject as IAnalysisResults;
                        if (iAnalysisResults.Array.Count > 0)
                        {
                            IPalette iPalette = new Palette(this.CreateGraphics(), this.Font, this.ForeColor);
                            ReportProp = ReportFormatting.CreateReportObject(iAnalysisResults, iPalette);
                            LoadNextBatch(reader);
                        }
                        else
                            collectionPrcedRunning = false;
                    }
                    else if (bResult == true && ReportProp != null)
                    {
                        // Later batches rebuild the whole report from all records so far, then
                        // tell open displays through the event before asking for more.
                        IPalette iPalette = new Palette(this.CreateGraphics(), this.Font, this.ForeColor);
                        ReportProp = ReportFormatting.CreateReportObject(iAnalysisResults, iPalette);
                        UpdateTableEventClass.RaiseUpdateTblEvent(ReportProp);
                        LoadNextBatch(reader);
                    }
                }
                else
                {
                    collectionPrcedRunning = false;
                }
            });
        }

        private void LoadNextBatch(ArchiveRepeatReader reader)
        {
            // The batch target grows by 10 or by whatever remains. With a total of 25, the targets
            // are 10, 20, then 25, since 20 + 10 > 25 adds 5. When the report holds the total, or
            // the batch ended on failed reads (the archive holds no more), collection finishes.
            if (ReportProp.Count < TotRecsToLoad && reader.FailCount < 2)
            {
                int remaining = 0;
                if (ReportProp.Count + recsToLoadAtTime > TotRecsToLoad)
                {
                    remaining = TotRecsToLoad - ReportProp.Count;

                    NumOfRecsCurrLoaded += remaining;

                    getNextAnalysisFromDevice(reader);
                }
                else
                {
                    NumOfRecsCurrLoaded += recsToLoadAtTime;

                    getNextAnalysisFromDevice(reader);
                }
            }
            else
            {
                // Finishing sets the flag, updates the checkbox on the UI thread and notifies
                // displays before clearing collectionPrcedRunning, so Apply's wait ends only after
                // this is done.
                MessageBox.Show("All Records loaded");
                allRecsLoaded = true;

                updateAllRecsLoaded_CB_OnMainThread();
                UpdateTableEventClass.UpdateAllRecsLoadedDisplay_RaiseEvent();

                collectionPrcedRunning = false;
            }
        }

        /// <summary>
        /// Send blocks the calling pool thread until the UI thread has run the delegate, so the
        /// checkbox and flag agree before collection is marked finished.
        /// </summary>
        private void updateAllRecsLoaded_CB_OnMainThread()
        {
            synchronizationContext.Send(
                new SendOrPostCallback(
                    delegate(Object o) 
                    {
                        checkBox_AllRecsLoaded.Checked = true;
                        allRecsLoaded = true;
                    }), null);

            
        }

        /// <summary>
        /// Apply calls this with false after restarting, so the checkbox and flag clear together on
        /// the UI thread.
        /// </summary>
        private void updateAllRecsLoaded_CB_OnMainThread(bool OnOff)
        {
            synchronizationContext.Send(
                new SendOrPostCallback(
                    delegate (Object o)
                    {
                        checkBox_AllRecsLoaded.Checked = OnOff;
                        allRecsLoaded = OnOff;
                    }), null);


        }

        /// <summary>
        /// Blocks the caller, polling once a second, until collection is no longer running.
        /// </summary>
        private void callbackSubscribingMethod()
        {
            while (collectionPrcedRunning)
                Thread.Sleep(1000);
        }
    }
}
