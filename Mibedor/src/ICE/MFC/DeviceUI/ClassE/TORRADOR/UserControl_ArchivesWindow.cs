/*
 * Builds a grid of buttons that open history pages for the device's user archives. The main
 * constructor stores the main form in dg, then createTable reads the stream section to size a
 * TableLayoutPanel, and populateArchiveButtons fills it with one row per active archive: one
 * button for the diagnostics store and ten for every other store that has records. Each button
 * carries its ListView, page type and archive in three tags, and the click handler reads them back
 * to ask the main form for a sub-page. The hover handlers only swap background images, and the
 * parameterless constructor builds the empty layout alone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Interfaces;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Properties;
using Mibedor.Devices;
using System.Linq;
using static Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.UserControlArchivesDisplay;
using ArchivePageType = Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.ArchivePageType;
using edbSchedule = Mibedor.Devices.DeviceEvents.edbSchedule;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Archive overview with one row of history-page buttons per data store that holds records.
    /// </summary>
    internal class UserControl_ArchivesWindow : GCUserControl, IPopout
    {
        private System.Windows.Forms.Panel panel_MasterPanel;
        private System.Windows.Forms.Label labelArchivesTitle;
        private System.Windows.Forms.Button buttonPopout;
        private System.Windows.Forms.Panel panel_optionsBar;
        /// <summary>
        /// Host for the button table, which createTable adds and docks to fill this panel.
        /// </summary>
        private System.Windows.Forms.Panel panelTableContainer;
        /// <summary>
        /// Holds every button created, including the single diagnostics button.
        /// </summary>
        private List<ArchiveButton> archiveButtonList = new List<ArchiveButton>();
        /// <summary>
        /// InitializeComponent never assigns this, so Dispose skips it unless other code sets it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds only the designer layout. Without a form there are no archives to read, so no
        /// buttons are made.
        /// </summary>
        public UserControl_ArchivesWindow()
        {
            InitializeComponent();
        }

   

        /// <summary>
        /// The body is empty, so a call leaves buttonPopout and the rest of the layout unchanged.
        /// </summary>
        public void hidePopoutOption()
        {
        }

        /// <summary>
        /// InitializeComponent runs first so that panelTableContainer exists when createTable adds
        /// the table to it.
        /// </summary>
        public UserControl_ArchivesWindow(MainFormGC pForm, String pName)
        {
            InitializeComponent();
            // dg must be set before createArchiveButtons, because building the table reads the
            // streams and archives through dg.IApp.
            dg = pForm;
         
            Name = pName;

            createArchiveButtons();
        }

        private void createArchiveButtons()
        {
            // The table must be in the container before buttons are added to it.
            TableLayoutPanel panel = createTable();
            populateArchiveButtons(panel);
        }

        /// <summary>
        /// Builds an empty table and attaches it, and returns it for the buttons to be placed into
        /// by cell.
        /// </summary>
        private TableLayoutPanel createTable()
        {
            // If this section is not an IProductStreams, the as cast gives null and the next line
            // throws.
            IProductStreams list = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
            IDeviceObject[] allProducts = list.Array.GetActiveChildren();

            int productCount = list.Array.Count;
        

            TableLayoutPanel table = new TableLayoutPanel();
            // Ten columns, one for each button an ordinary archive gets (columns 0 to 9).
            table.ColumnCount = 10;
            // The row count comes from the total stream count, not just the active ones. Rows are
            // indexed by archive position.
            table.RowCount = productCount;
            // Once added, Dock Fill stretches the table over the whole container, and AutoScroll
            // lets the content scroll when it does not fit.
            panelTableContainer.Controls.Add(table);
            table.Dock = DockStyle.Fill;
            table.AutoScroll = true;

            return table;
        }

        private void populateArchiveButtons(TableLayoutPanel table)
        {

            // Only active children are listed, so an inactive archive takes no index and no row.
            IUserArchives userArchives = dg.IApp[SectionCode.Setup_Archives_User] as IUserArchives;
            IDeviceObject[] allArchives = userArchives.Array.GetActiveChildren();

            IProductStreams productStreams = dg.IApp[SectionCode.Setup_Streams] as IProductStreams;
            IDeviceObject[] allProducts = productStreams.Array.GetActiveChildren();

            int productCount = productStreams.Array.Count;

            // The loop index is both the archive's position in the active list and the table row
            // its buttons go into.
            for (int index = 0; index < allArchives.Count(); index++)
            {
                // A child that is not an IUserArchive gives null here, and reading ConsumedArea
                // then throws.
                IUserArchive archive = allArchives[index] as IUserArchive;
                // Stores with no consumed area get no buttons, but their row index is still used,
                // so that table row stays empty.
                if (archive.ConsumedArea <= 0) continue;

                // The match is exact and case-sensitive, and this store's row gets just column 0,
                // leaving columns 1 to 9 empty.
                if (archive.Name == "Oven Diags")
                {
                    System.Windows.Forms.ListView listView1 = new System.Windows.Forms.ListView();
                    listView1.Name = archive.Name ?? "";
                    // The diagnostics store gets a single button in column 0, and its list carries
                    // no schedule Tag.
                    createButton(table, 0, index, archive.Name ?? "", listView1, ArchivePageType.OvenDiags, archive);
                    continue;
                }

                
                // An ordinary store gets ten buttons in a fixed column order: 0 analysis, 1 to 3
                // hourly, daily and monthly components, 4 to 6 hourly, daily and monthly primary
                // calculations, and 7 to 9 the same for secondary calculations.
                System.Windows.Forms.ListView list = new System.Windows.Forms.ListView();
                list.Name = archive.Name + " Analysis";
                // The list's Tag carries the schedule for the history page. Analysis data has no
                // hourly, daily or monthly schedule, so it is tagged Invalid.
                list.Tag = edbSchedule.Invalid;
                createButton(table, 0, index, archive.Name + " Analysis Data", list, ArchivePageType.AnalysisOnly, archive);


                System.Windows.Forms.ListView list2 = new System.Windows.Forms.ListView();
                list2.Name = archive.Name + " Hourly";
                list2.Tag = edbSchedule.Hourly;
                createButton(table, 1, index, archive.Name + " Hourly Components", list2, ArchivePageType.Components, archive);

                System.Windows.Forms.ListView list3 = new System.Windows.Forms.ListView();
                list3.Tag = edbSchedule.Daily;
                list3.Name = archive.Name + " Daily";
                createButton(table, 2, index, archive.Name + " Daily Components", list3, ArchivePageType.Components, archive);

                System.Windows.Forms.ListView list4 = new System.Windows.Forms.ListView();
                list4.Tag = edbSchedule.Monthly;
                list4.Name = archive.Name + " Monthly";
                createButton(table, 3, index, archive.Name + " Monthly Components", list4, ArchivePageType.Components, archive);

                System.Windows.Forms.ListView hour1 = new System.Windows.Forms.ListView();
                hour1.Name = archive.Name + " Calc(Hr)";
                hour1.Tag = edbSchedule.Hourly;
                createButton(table, 4, index, archive.Name + " Hourly Calculations(Pri)", hour1, ArchivePageType.Calculations_ISOPri, archive);

                System.Windows.Forms.ListView day1 = new System.Windows.Forms.ListView();
                day1.Name = archive.Name + " Calc(Dly)";
                day1.Tag = edbSchedule.Daily;
                createButton(table, 5, index, archive.Name + " Daily Calculations(Pri)", day1, ArchivePageType.Calculations_ISOPri, archive);

                System.Windows.Forms.ListView mth1 = new System.Windows.Forms.ListView();
                mth1.Name = archive.Name + " Calc(Mthy)";
                mth1.Tag = edbSchedule.Monthly;
                createButton(table, 6, index, archive.Name + " Monthly Calculations(Pri)", mth1, ArchivePageType.Calculations_ISOPri, archive);

                System.Windows.Forms.ListView hour2 = new System.Windows.Forms.ListView();
                // The primary and secondary lists share the same Name, so only the page type in
                // Tag2 tells the two pages apart.
                hour2.Name = archive.Name + " Calc(Hr)";
                hour2.Tag = edbSchedule.Hourly;
                createButton(table, 7, index, archive.Name + " Hourly Calculations(Sec)", hour2, ArchivePageType.Calculations_ISOSec, archive);

                System.Windows.Forms.ListView day2 = new System.Windows.Forms.ListView();
                day2.Name = archive.Name + " Calc(Dly)";
                day2.Tag = edbSchedule.Daily;
                createButton(table, 8, index, archive.Name + " Daily Calculations(Sec)", day2, ArchivePageType.Calculations_ISOSec, archive);

                System.Windows.Forms.ListView mth2 = new System.Windows.Forms.ListView();
                mth2.Name = archive.Name + " Calc(Mthy)";
                mth2.Tag = edbSchedule.Monthly;
                createButton(table, 9, index, archive.Name + " Monthly Calculations(Sec)", mth2, ArchivePageType.Calculations_ISOSec, archive);
            }   
        }

        /// <summary>
        /// The click handler reads tag as the ListView, tag2 as an ArchivePageType and tag3 as the
        /// IUserArchive, so callers must keep this order. A tag2 that is not an ArchivePageType
        /// throws when clicked.
        /// </summary>
        private void createButton(TableLayoutPanel table, int col, int row, String text, object tag, object tag2, object tag3)
        {
            // Example: archive "A" at index 0 in column 2 gives text "A Daily Components", Stream
            // "Stream 1" and Time Daily.
            ArchiveButton button1 = new ArchiveButton
            {
                Text = text,
            };

            // This is the resting image, and MouseLeave restores the same resource.
            button1.BackgroundImage = Resources.ButtonAverages_TORRADOR;
            button1.FlatStyle = FlatStyle.Flat;
            button1.FlatAppearance.BorderSize = 0;
            button1.BackgroundImageLayout = ImageLayout.Stretch;
            button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            button1.Height = 60;
            button1.Width = 140;

            button1.Tag = tag;
            button1.Tag2 = tag2;
            button1.Tag3 = tag3;

            // The button is placed in the given column and row, and row follows the archive's
            // index, not the order of the calls.
            table.Controls.Add(button1, col, row);
            button1.MouseEnter += new EventHandler(buttonArchive_MouseEnter);
            button1.MouseLeave += new EventHandler(buttonArchive_MouseLeave);
            button1.Click += new EventHandler(buttonArchive_OnClick);
            // The stream label follows the archive's position among active archives, so row 2
            // reads "Stream 3". Skipped archives still use up a number.
            button1.Stream = string.Format("Stream {0}", row + 1);

            // Time comes from the column position only, not from the list's schedule Tag. Buttons
            // in columns 5 to 9 keep ArchiveButton's default Time.
            switch (col)
            {
                case 0:
                    button1.Time = Period.NA;
                    break;
                case 1:
                    button1.Time = Period.Hourly;
                    break;
                case 2:
                    button1.Time = Period.Daily;
                    break;
                case 3:
                    button1.Time = Period.Weekly;
                    break;
                case 4:
                    button1.Time = Period.Monthly;
                    break;
            }

            // The list only keeps a reference to each button, and within this class it is only
            // added to.
            archiveButtonList.Add(button1);
        }

        /// <summary>
        /// Every button that uses this handler was wired in createButton, so sender is an
        /// ArchiveButton with all three tags set.
        /// </summary>
        private void buttonArchive_OnClick(object sender, EventArgs e)
        {
            // createButton always stores a ListView in Tag, so listView is not null for buttons
            // made there.
            ListView listView = ((ArchiveButton)sender).Tag as ListView;
            IUserArchive archive = ((ArchiveButton)sender).Tag3 as IUserArchive;

            // Routing to the diagnostics page depends on the ListView name alone, so that list's
            // Name must stay exactly equal to the archive name.
            if (listView.Name == "Oven Diags")
            {
                createArchivePage(archive, listView, ArchivePageType.OvenDiags);
            } else {
                // Each branch passes on the same page type it tested, so the chain only filters
                // the value: a Tag2 of OvenDiags on a list with another name matches no branch and
                // opens nothing.
                if ((ArchivePageType)((ArchiveButton)sender).Tag2 == ArchivePageType.Components)
                {
                    createArchivePage(archive, listView, ArchivePageType.Components);
                } else if ((ArchivePageType)((ArchiveButton)sender).Tag2 == ArchivePageType.Calculations_ISOPri)
                {
                    createArchivePage(archive, listView, ArchivePageType.Calculations_ISOPri);
                } else if ((ArchivePageType)((ArchiveButton)sender).Tag2 == ArchivePageType.Calculations_ISOSec)
                {
                    createArchivePage(archive, listView, ArchivePageType.Calculations_ISOSec);
                } else if ((ArchivePageType)((ArchiveButton)sender).Tag2 == ArchivePageType.AnalysisOnly)
                {
                    createArchivePage(archive, listView, ArchivePageType.AnalysisOnly);
                }
            }
        }

        /// <summary>
        /// The page is built from the clicked button's archive and list and the form in dg, so all
        /// of the page's data comes from the tags.
        /// </summary>
        private void createArchivePage(IUserArchive iArchive, ListView listView, ArchivePageType pageType)
        {
            UserControl_ArchivesWindowSubPg sub = new UserControl_ArchivesWindowSubPg();
            // The main form is asked to show the sub-page type before it is given the new
            // instance.
            dg.showWindow(typeof(UserControl_ArchivesWindowSubPg));
            // A new sub-page is built for each click with the archive, the list, the number 20,
            // the form and the page type, and then handed to the main form.
            dg.addWindow(new UserControl_ArchivesWindowSubPg(iArchive, listView, 20, dg, pageType));
            return;
        }

        /// <summary>
        /// Swaps in the selected image while the pointer is over the button, and MouseLeave
        /// reverses it.
        /// </summary>
        private void buttonArchive_MouseEnter(object sender, EventArgs e)
        {
            Button button = sender as Button;
            button.BackgroundImage = Resources.buttonArchivesEmpty_Selected;
        }

        private void buttonArchive_MouseLeave(object sender, EventArgs e)
        {
            Button button = sender as Button;
            // This must match the image set in createButton, or leaving a button would change its
            // resting look.
            button.BackgroundImage = Resources.ButtonAverages_TORRADOR;
        }

        private void panel_MasterPanel_Paint(object sender, PaintEventArgs e) {}

        /// <summary>
        /// components is disposed only when disposing is true, and the base call then disposes the
        /// child controls, including the table and its buttons.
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
        /// Builds the fixed layout, with a white master panel anchored on all sides that holds the
        /// title, the popout button at the top right, the options bar and the table container below
        /// it. Layout stays suspended while the children are set and is resumed at the end, so
        /// positions are worked out once.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel_MasterPanel = new System.Windows.Forms.Panel();
            this.labelArchivesTitle = new System.Windows.Forms.Label();
            this.buttonPopout = new System.Windows.Forms.Button();
            this.panel_optionsBar = new System.Windows.Forms.Panel();
            this.panelTableContainer = new System.Windows.Forms.Panel();
            this.panel_MasterPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_MasterPanel
            // 
            this.panel_MasterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_MasterPanel.BackColor = System.Drawing.Color.White;
            this.panel_MasterPanel.Controls.Add(this.panelTableContainer);
            this.panel_MasterPanel.Controls.Add(this.panel_optionsBar);
            this.panel_MasterPanel.Controls.Add(this.buttonPopout);
            this.panel_MasterPanel.Controls.Add(this.labelArchivesTitle);
            this.panel_MasterPanel.Location = new System.Drawing.Point(0, 0);
            this.panel_MasterPanel.Name = "panel_MasterPanel";
            this.panel_MasterPanel.Size = new System.Drawing.Size(709, 449);
            this.panel_MasterPanel.TabIndex = 1;
            this.panel_MasterPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_MasterPanel_Paint);
            // 
            // labelArchivesTitle
            // 
            this.labelArchivesTitle.AutoSize = true;
            this.labelArchivesTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelArchivesTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelArchivesTitle.ForeColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.labelArchivesTitle.Location = new System.Drawing.Point(26, 24);
            this.labelArchivesTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelArchivesTitle.Name = "labelArchivesTitle";
            this.labelArchivesTitle.Size = new System.Drawing.Size(77, 20);
            this.labelArchivesTitle.TabIndex = 3;
            this.labelArchivesTitle.Text = "Archives";
            // 
            // buttonPopout
            // 
            this.buttonPopout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPopout.BackColor = System.Drawing.Color.Transparent;
            this.buttonPopout.BackgroundImage = Resources.popoutIcon;
            this.buttonPopout.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonPopout.FlatAppearance.BorderSize = 0;
            this.buttonPopout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPopout.Location = new System.Drawing.Point(647, 19);
            this.buttonPopout.Margin = new System.Windows.Forms.Padding(2);
            this.buttonPopout.Name = "buttonPopout";
            this.buttonPopout.Size = new System.Drawing.Size(32, 32);
            this.buttonPopout.TabIndex = 4;
            this.buttonPopout.UseVisualStyleBackColor = false;
            // 
            // panel_optionsBar
            // 
            this.panel_optionsBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_optionsBar.Location = new System.Drawing.Point(3, 55);
            this.panel_optionsBar.Margin = new System.Windows.Forms.Padding(2);
            this.panel_optionsBar.Name = "panel_optionsBar";
            this.panel_optionsBar.Size = new System.Drawing.Size(704, 52);
            this.panel_optionsBar.TabIndex = 5;
            // 
            // panelTableContainer
            // 
            this.panelTableContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelTableContainer.Location = new System.Drawing.Point(3, 111);
            this.panelTableContainer.Margin = new System.Windows.Forms.Padding(2);
            this.panelTableContainer.Name = "panelTableContainer";
            this.panelTableContainer.Size = new System.Drawing.Size(704, 336);
            this.panelTableContainer.TabIndex = 6;
            // 
            // UserControl_ArchivesWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel_MasterPanel);
            this.Name = "UserControl_ArchivesWindow";
            this.Size = new System.Drawing.Size(709, 449);
            this.panel_MasterPanel.ResumeLayout(false);
            this.panel_MasterPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
