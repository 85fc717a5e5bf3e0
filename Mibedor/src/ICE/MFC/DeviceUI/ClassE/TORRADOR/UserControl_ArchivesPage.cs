/*
 * Builds one tab per device archive that holds data, plus an alarm tab, and runs the toolbar
 * actions against whichever archive tab is selected. The constructor wires input handlers and
 * device callbacks, then calls init, which asks createTabPage to build each tab using the record
 * count that parseRecords reads from the text box. The device callbacks only set flags. OnShowing
 * later reads requestReloadNeeded and may rebuild every tab through init. The load, abort, export,
 * autofit and trend buttons act only when the selected tab is a CustomControl_ArchivesTabPage, so
 * tabs of any other type are ignored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;


namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    internal partial class UserControl_ArchivesPage : GCUserControl, TORRADOR.Interfaces.IPopout
    {
       
        /// <summary>
        /// Screen position given to the speech box when the tutorial message is shown.
        /// </summary>
        private Point pt = new Point();
        CustomControls.CustomControl_SpeechBox sb = new CustomControls.CustomControl_SpeechBox{ messageNum =2};
        /// <summary>
        /// Starting value for the record-count text box, which both createTabPage and the load
        /// button read.
        /// </summary>
        int defaultRecsLoaded = 20;
        /// <summary>
        /// Starts false and is set to true by init when at least one archive other than "Oven
        /// Diags" has data, so the tutorial bubble only appears when such an archive exists.
        /// </summary>
        bool canShowUserTutorialMsgs = false;
        private bool haveArchChanged = false;
        /// <summary>
        /// Set by the write-complete callback and cleared by OnShowing whichever answer the user
        /// gives, so the reload prompt appears once after each completed write.
        /// </summary>
        private bool requestReloadNeeded = false;
        public UserControl_ArchivesPage()
        {
            InitializeComponent();
        }

        public UserControl_ArchivesPage(MainFormGC pForm, string pName)
        {
            InitializeComponent();
            dg = pForm;
            this.Name = pName;
            // The record-count box gets its click and key-press behaviour from shared Populate
            // handlers, which parseRecords relies on to receive a number.
            textBox_NumOfRecsToLoad.Click += new EventHandler(Populate.SelectContent_OnClick);
            checkBox_TimeFiler.CheckedChanged += new EventHandler(CheckBox_TimeFiler_CheckedChanged);
            textBox_NumOfRecsToLoad.KeyPress += new KeyPressEventHandler(Populate.CtlLetterVal_OnKeyDown);
            textBox_NumOfRecsToLoad.Text = defaultRecsLoaded.ToString();
            // These are static events, so the handlers fire for device writes and archive changes
            // no matter which page is currently visible.
            Callbacks.TORRADOR_Callbacks.WriteCompleteEvent+=new Callbacks.TORRADOR_Callbacks.WriteCompleteDelegate(TORRADOR_Callbacks_WriteCompleteEvent);
            Callbacks.TORRADOR_Callbacks.ArchivesChngdEvent+= new Callbacks.TORRADOR_Callbacks.ArchivesChngdDelegate(TORRADOR_Callbacks_ArchivesChngdEvent);
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(button_CopyToExcelIcon, "Send To Excel Worksheet");
            toolTip.SetToolTip(button_AutofitIcon, "Autofit");
            toolTip.SetToolTip(button_ReadRefreshIcon, "Load Records");
            
            Populate.Button_HookUpHoverEffect(button_Abort);
            Populate.Button_HookUpHoverEffect(button1);
            // init has to run before the tutorial check below, because it is the only code that
            // can set canShowUserTutorialMsgs to true.
            init();
            tabControl1.SelectedIndexChanged += new EventHandler(TabControl1_SelectedIndexChanged);

            // The bubble needs both the user preference and an archive with data. It is placed at
            // (100, 70) and brought to the front so it draws above the tab control.
            if (BaseUserPreferences.showMessage2 && canShowUserTutorialMsgs)
            {
                sb.Message = "Click on the headers to show trend data!";
                this.Controls.Add(sb);
                sb.BringToFront();
                pt = new Point(100, 70);
                sb.Location = pt;
                
            }
        }

        /// <summary>
        /// When a write has finished since the last showing, asks before rebuilding. A Yes resets
        /// the count to 20 and rebuilds every tab, which discards the records already loaded. A No
        /// only clears the flag.
        /// </summary>
        public override bool OnShowing()
        {
            if (requestReloadNeeded)
            {
                DialogResult answer = MessageBox.Show("Changes have been made to the archives. If you choose to reload them, please be aware that any current records on your device will be unloaded. Would you like to proceed with reloading the archives?", "Relooad Archives?", MessageBoxButtons.YesNo);
                if (answer == System.Windows.Forms.DialogResult.Yes)
                {
                    textBox_NumOfRecsToLoad.Text = "20";
                    init();
                    requestReloadNeeded = false;
                }
                else
                {
                    requestReloadNeeded = false;
                }
            }
            return base.OnShowing();
        }

        void TORRADOR_Callbacks_ArchivesChngdEvent()
        {
            haveArchChanged = true;
        }
        
        /// <summary>
        /// Any completed write sets the reload flag, whatever the value of isSucess.
        /// </summary>
        void TORRADOR_Callbacks_WriteCompleteEvent(bool isSucess)
        {
            requestReloadNeeded = true;
        }

        /// <summary>
        /// Clears all tabs first, so repeated calls replace the tab set and do not add to it.
        /// Archive tabs are added in array order, and the alarm tab is added last when
        /// GetAlarmFormat returns a value.
        /// </summary>
        private void init()
        {
            IUserArchives iApp = dg.IApp[SectionCode.Setup_Archives_User] as IUserArchives;
            IDeviceObject[] torrador_orven = iApp != null ? iApp.Array.GetActiveChildren() : null;
            tabControl1.TabPages.Clear();
            IUserArchive iAlarm = dg.IApp.GetAlarmFormat();
            if (iApp != null)
            {
                for (int i = 0; i < iApp.Array.Count; i++)
                {
                    // For example, an archive with ConsumedArea 0 gets no tab, while one with
                    // ConsumedArea 128 gets one.
                    if (iApp.Array[i].ConsumedArea <= 0) // if the archie is not consumed at all that means no messages have ever been written to it. therfore we don't need to create a tab for it.
                        continue;

                    IUserArchive iArchive;
                        iArchive = iApp.Array[i];
                        // Both branches build the same kind of tab. The only difference is that
                        // non-"Oven Diags" archives enable the tutorial message.
                        if (iApp.Array[i].Name == "Oven Diags")
                        {
                            ListView listView1 = new ListView();
                            listView1.Name = iArchive.Name ?? "";
                            createTabPage(iArchive, listView1, false, false);


                        }
                        else
                        {
                            canShowUserTutorialMsgs = true;
                            ListView listView2 = new ListView();
                            listView2.Name = iArchive.Name ?? "";
                            createTabPage(iArchive, listView2, false, false);
                        }
                }
                
            }
            if(iAlarm != null)
            {
                 ListView listView3 = new ListView();
                            listView3.Name = iAlarm.Name ?? "";
                            // The last argument, true, marks this page as the alarm tab, while
                            // archive tabs pass false.
                            createTabPage(iAlarm, listView3, false, true);
            }
        }

        /// <summary>
        /// Reads the record count again on every call, so a count typed between rebuilds applies to
        /// all new tabs. A count that is not valid reaches the page constructor as -1. The list
        /// view is added inside the new page, docked to fill it, and set to Details view so columns
        /// and headers are shown.
        /// </summary>
        private CustomControls.CustomControl_ArchivesTabPage createTabPage(IUserArchive iArchive, ListView listView, bool includeIndex, bool alms)
        {
            CustomControls.CustomControl_ArchivesTabPage customControl_ArchivesTabPage = null;

            int recs = parseRecords(textBox_NumOfRecsToLoad.Text);
            if (recs != -1)
            {
                customControl_ArchivesTabPage = new CustomControls.CustomControl_ArchivesTabPage(iArchive, listView, false, alms, recs, dg);
            }
            else
            {
                customControl_ArchivesTabPage = new CustomControls.CustomControl_ArchivesTabPage(iArchive, listView, false, alms, -1, dg);
            }


            if (customControl_ArchivesTabPage != null)
            {

                tabControl1.TabPages.Add(customControl_ArchivesTabPage);
                customControl_ArchivesTabPage.Controls.Add(listView);
                listView.Dock = DockStyle.Fill;
                listView.ForeColor = Color.Black;
                listView.View = System.Windows.Forms.View.Details;
            }

            return customControl_ArchivesTabPage;
        }

        /// <summary>
        /// Accepts only positive integers. For example, "15" gives 15, while "0", "-3", "abc" and
        /// an empty string all give -1.
        /// </summary>
        private int parseRecords(string text)
        {
            int recs;
            if (int.TryParse(text, out recs) && recs > 0)
            {
                return recs;
            }
            else
                return -1;
        }
        
        #region IPopout Members

        public void hidePopoutOption()
        {
        }

        #endregion

        /// <summary>
        /// Stops the read running on the selected archive tab. If the selected tab is not an
        /// archive page, nothing happens.
        /// </summary>
        private void button_Abort_Click(object sender, EventArgs e)
        {
            TabPage selectedPage = tabControl1.SelectedTab;
            CustomControls.CustomControl_ArchivesTabPage cctab = selectedPage as CustomControls.CustomControl_ArchivesTabPage;
            if (cctab != null)
            {
                cctab.abortCurrentRead();
            }
        }

        /// <summary>
        /// Shows an error box instead of exporting when the selected tab is not an archive page,
        /// for example when there are no tabs at all.
        /// </summary>
        private void button_CopyToExcelIcon_Click(object sender, EventArgs e)
        {
            TabPage selectedPage = tabControl1.SelectedTab;
            CustomControls.CustomControl_ArchivesTabPage cctab = selectedPage as CustomControls.CustomControl_ArchivesTabPage;
            if (cctab != null)
            {
                cctab.SendToExcel();
            }
            else
            {
                MessageBox.Show("Nothing to Send to excel", "Error");
            }

        }

        private void button_PrintArchiveIcon_Click(object sender, EventArgs e)
        {
            
        }

        private void button_AutofitIcon_Click(object sender, EventArgs e)
        {

            TabPage selectedPage = tabControl1.SelectedTab;
            CustomControls.CustomControl_ArchivesTabPage cctab = selectedPage as CustomControls.CustomControl_ArchivesTabPage;
            if (cctab != null)
            {
                cctab.AutoSizeColumnsForTabPage();
            }

        }

        /// <summary>
        /// Without the time filter, the selected tab reads the typed number of records. With the
        /// filter, it also passes the From and To dates, but only if both pickers are enabled. A
        /// record count that is not valid, or no archive tab selected, makes the click do nothing.
        /// </summary>
        private void button_ReadRefreshIcon_Click(object sender, EventArgs e)
        {
           TabPage selectedPage = tabControl1.SelectedTab;
           CustomControls.CustomControl_ArchivesTabPage cctab = selectedPage as CustomControls.CustomControl_ArchivesTabPage;
            
            if(!checkBox_TimeFiler.Checked)
            {
                int num = parseRecords(textBox_NumOfRecsToLoad.Text);
                if (num != -1 && cctab != null)
                {
                    cctab.ReadRecsForTabPage(num);
                }
            }
            else
            {
                if (dateTimePicker_From.Enabled && dateTimePicker_To.Enabled)
                {
                    int recs = parseRecords(textBox_NumOfRecsToLoad.Text);
                    if (recs != -1 && cctab != null)
                    {
                        cctab.ReadRecsForTabPage(recs, dateTimePicker_From.Value, dateTimePicker_To.Value);
                    }
                }

            }
            
        }

        /// <summary>
        /// Turns the selected tab's list view into one PlotObject per data column and opens the
        /// trend popup with them. Column 0 holds each row's first-column text and is used as the
        /// x-axis label, not plotted. At least 10 rows are required.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            List<float> xaxisList = new List<float>();
            List<string> headers = new List<string>();
          
            CustomControls.CustomControl_ArchivesTabPage cctab = tabControl1.SelectedTab as CustomControls.CustomControl_ArchivesTabPage;
            if (cctab == null)
                return;
            IUserArchive ia = cctab.IUserArch;
            List<PlotObject> pList = new List<PlotObject>();

            int listViewItemCounter = 0;

            if (cctab.listView.Items.Count >= 10)
            {                
                foreach (ListViewItem listItem in cctab.listView.Items)
                {
                    int col = 0;
                    foreach (ListViewItem.ListViewSubItem subItem in listItem.SubItems)
                    {

                        // Only the first row creates plot objects. Each later row appends its
                        // values to the objects that already exist.
                        if (listViewItemCounter == 0)
                        {
                            string name = "Plot Group" + col;
                            PlotObject po = null;
                            //notes:
                            //first row are the headers.
                            //first column is the entry number record
                            string plotName = listItem.Text;
                            if (col == 0)
                            {
                               
                            }
                            else
                            {
                                po = new PlotObject();
                                // Column col of the list view is paired with archive variable col
                                // - 1, because column 0 has no matching variable.
                                var variableAttr = ia.Array[col - 1];
                                name = variableAttr.ObjectName ?? "";
                                po.AddXAxisName(plotName);
                                po.AddPlot(subItem.Text);
                                // Repeated variable names get a numeric suffix starting at 2. For
                                // example, with "Temp" already taken the new plot is named
                                // "Temp2", and a third one becomes "Temp3".
                                if (pList.Any(s => s.Name == name))
                                {
                                    string newName;
                                    int numCounter = 2;
                                    do
                                    {
                                        newName = string.Format("{0}{1}", name, numCounter++);
                                    }
                                    while (pList.Any(s => s.Name == newName));
                                    po.Name = newName;
                                }
                                else
                                {
                                    po.Name = name;
                                }
                            }

                            if (po != null)
                            {
                                // Ordinal records the plot's position in pList, which is column -
                                // 1, the index that later rows use to find it.
                                po.Ordinal = pList.Count;
                                pList.Add(po);
                            }

                        }
                      else
                        {
                              if (col == 0)
                            {
                               
                            }
                            else
                            {
                                try
                                {
                                    // pList[col - 1] finds the plot created for this column in the
                                    // first row. The catch block rethrows, so any error here
                                    // reaches the caller unchanged.
                                    pList[col - 1].AddPlot(subItem.Text);
                                    pList[col -1].AddXAxisName(listItem.Text);
                                }
                                catch (Exception)
                                {
                                    
                                    throw;
                                }
                            
                            }
                            
                        }

                        col++;



                    }
                    listViewItemCounter++;

                }

                    // The popup gets the archive and the filled plot list, and is then passed to
                    // CenterDialog.
                    Popups.UC_TrendArchData_Multiple_Popup tdapp = new Popups.UC_TrendArchData_Multiple_Popup(dg, ia, pList);
                    UserForms.Decorations.Misc.CenterDialog(tdapp);
                
            }
            else
            {
                MessageBox.Show("You need a minimum of 10 records to show the trend data.", "Error - Not Enough Records");
            }
            
            
        }

        private void TabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Keeps the enabled state of both date pickers equal to the checkbox. The load button
        /// checks that state before using the dates.
        /// </summary>
        private void CheckBox_TimeFiler_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_TimeFiler.Checked)
            {
                dateTimePicker_From.Enabled = true;
                dateTimePicker_To.Enabled = true;
            }
            else
            {
                dateTimePicker_From.Enabled = false;
                dateTimePicker_To.Enabled = false;
            }
           
        }

       

       

      
    }
    

}
