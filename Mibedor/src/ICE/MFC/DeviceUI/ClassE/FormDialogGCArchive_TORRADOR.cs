/*
 * Reads archived chart headers from a device over chained asynchronous link reads and lists them
 * in two list views, one for the calibration group (top) and one for the standard group (below
 * it), then either hands a chosen chart to a caller or downloads its data. When the form is shown,
 * getIndexes reads an index block, and onRxIndexes starts a header job on each ChartCollection and
 * issues its first read. onRxHeader then keeps reading, one header per reply, until that
 * collection is complete, and publishes the result. Each list view's Tag holds its collection and
 * each item's Tag holds its header, which is how the selection handlers find the record base and
 * the header. Without a callback, onRxAnalysis chains reads of sample chunks and then analysis
 * chunks, and finishes with CreatePackage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Utilities;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
  internal class FormDialogGCArchive_TORRADOR : Form
  {
    const uint recordSz = 0x15000;
    const uint recordDataOffset = 0x14C00;
    const uint ofsNVRAM_Indexes = 0x50;

    const uint stdRecordMax = 0x604;
    /// <summary>
    /// Passed as the header count when the calibration job starts in onRxIndexes.
    /// </summary>
    const uint calRecordMax = 20;

    /// <summary>
    /// Base addresses given to StartCollection for a chart from the calibration list and the
    /// standard list, respectively.
    /// </summary>
    const uint CAL_RECORD_BASE = 0x000000;
    const uint STD_RECORD_BASE = 0x1A4000;

    /// <summary>
    /// Built with true (calibration) and false (standard) as the second argument; onRxHeader uses
    /// IsCalGroup to pick the list view to fill.
    /// </summary>
    ChartCollection calHdrs;
    ChartCollection stdHdrs;

    private IDeviceApplication iApp = null;
    private System.Windows.Forms.ListView listViewCal;
    private System.Windows.Forms.ColumnHeader columnHeader6;
    private System.Windows.Forms.ColumnHeader columnHeader7;
    private System.Windows.Forms.ColumnHeader columnHeader8;
    private System.Windows.Forms.ColumnHeader columnHeader9;
    private System.Windows.Forms.ColumnHeader columnHeader10;
    private System.Windows.Forms.ProgressBar progressBar1;
    private System.Windows.Forms.ListView listViewStd;

    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.ColumnHeader columnHeader4;
    private System.Windows.Forms.ColumnHeader columnHeader5;
    /// <summary>
    /// Filled by onRxIndexes from a 24-byte reply (12 values of 2 bytes each); only elements 0 and
    /// 1 are consumed here, as start indexes for the standard and calibration jobs.
    /// </summary>
    ushort[] currentIndexs = new ushort[12];

    public delegate void OnUserSeclected(ArchivedChartInformation hdr);
    /// <summary>
    /// When set, choosing a chart passes its header here and closes the dialog instead of
    /// downloading the chart's data.
    /// </summary>
    OnUserSeclected callbackSelect = null;
    private Button button_load;

    public FormDialogGCArchive_TORRADOR()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Builds both collections, so the form can read from the device once it is shown; with no
    /// callback, a chosen chart is downloaded here.
    /// </summary>
    public FormDialogGCArchive_TORRADOR(IDeviceApplication pIApp)
    {
      iApp = pIApp;
      calHdrs = new ChartCollection(iApp, true);
      stdHdrs = new ChartCollection(iApp, false);
      InitializeComponent();
    }

    public FormDialogGCArchive_TORRADOR(IDeviceApplication pIApp, OnUserSeclected callback)
    {
      iApp = pIApp;
      callbackSelect = callback;

      calHdrs = new ChartCollection(iApp, true);
      stdHdrs = new ChartCollection(iApp, false);
      InitializeComponent();

      // Runs after InitializeComponent, so these settings apply over the designer's values;
      // Sorting None keeps items in the order _publish added them until a column is clicked.
      listViewStd.Sorting = SortOrder.None;
      listViewStd.View = System.Windows.Forms.View.Details;
      listViewStd.LabelEdit = true;

      listViewCal.Sorting = SortOrder.None;
      listViewCal.View = System.Windows.Forms.View.Details;
      listViewCal.LabelEdit = true;
    }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      // A form built with the parameterless constructor has no application link and no
      // collections, so nothing is read.
      if (iApp != null) getIndexes();
    }

    private void toolStripButtonLoad_Click(object sender, EventArgs e)
    {
      getIndexes();
    }

    void getIndexes()
    {
      uint address = iApp.CreateKey(ofsNVRAM_Indexes, ofsNVRAM_Indexes);
      // Asks for 2 * 12 = 24 bytes; the reply arrives asynchronously in onRxIndexes.
      CommAPI.Read(iApp.Link, "Indexes", address, (ushort)(2 * currentIndexs.Length), onRxIndexes);
    }

    /// <summary>
    /// On a failed reply nothing is started and both lists stay as they were.
    /// </summary>
    private void onRxIndexes(CommResponseCode code, System.IO.Stream stream, object asyncObj)
    {
      if (code == CommResponseCode.Success)
      {
        for (int i = 0; i < currentIndexs.Length; i++)
          currentIndexs[i] = Serialization.ReadUInt16(stream);

        stdHdrs.StartJob(currentIndexs[0], 100);

        calHdrs.StartJob(currentIndexs[1], (int)calRecordMax);

        uint address;
        ushort length;
        // The calibration and standard chains run side by side; each read carries its own
        // collection as async state, so onRxHeader knows which one to advance.
        address = calHdrs.NextHeader(out length);
        CommAPI.Read(iApp.Link, null, address, length, onRxHeader, calHdrs);
        address = stdHdrs.NextHeader(out length);
        CommAPI.Read(iApp.Link, null, address, length, onRxHeader, stdHdrs);
      }
    }

    /// <summary>
    /// Each successful reply is decoded into its collection; until the collection reports
    /// IsComplete, the next header is requested. A failed reply ends that chain and leaves its list
    /// unchanged.
    /// </summary>
    private void onRxHeader(CommResponseCode code, System.IO.Stream stream, object asyncObj)
    {
      if (code == CommResponseCode.Success)
      {
        uint address;
        ushort length;
        ChartCollection collection = asyncObj as ChartCollection;
        collection.Decode(stream);
        if (!collection.IsComplete)
        {
          address = collection.NextHeader(out length);
          CommAPI.Read(iApp.Link, null, address, length, onRxHeader, collection);
        }
        else
        {
          var lv = collection.IsCalGroup ? listViewCal : listViewStd;
          // Stored so the selection handlers can tell which record base applies to the chosen
          // item.
          lv.Tag = collection;
          _publish(lv, collection.Headers);
        }
      }
    }

    /// <summary>
    /// Rebuilds the list inside BeginUpdate/EndUpdate and adds only headers that report IsValid.
    /// The stream number is shown 1-based, so StreamID 0 is listed as "1".
    /// </summary>
    private static void _publish(ListView lv, List<ArchivedChartInformation> headers)
    {
      lv.BeginUpdate();
      lv.Items.Clear();

      foreach (ArchivedChartInformation item in headers)
      {
        if (item.IsValid)
        {
          var si = new ListViewItem((item.StreamID + 1).ToString());
          si.SubItems.Add(item.StreamName);
          si.SubItems.Add(item.AnalysisType);
          si.SubItems.Add(item.Date);
          si.SubItems.Add(item.Time);
          si.Tag = item;
          lv.Items.Add(si);
        }
      }
      lv.EndUpdate();
    }

    private void buttonRetest_Click(object sender, EventArgs e)
    {
    }

    private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      uint address;
      ushort length;

      // Shared by both list views; the header's StartCollection is called with its group's base
      // before it is either handed over or read from, because NextSampleChunk follows that start.
      ListView lv = sender as ListView;
      if (lv != null && lv.SelectedItems.Count > 0)
      {
        foreach (ListViewItem si in lv.SelectedItems)
        {
          if ((si != null) && (si.Tag is ArchivedChartInformation))
          {
            ChartCollection collection = lv.Tag as ChartCollection;
            ArchivedChartInformation hdr = si.Tag as ArchivedChartInformation;

            // Preset the base address
            uint baseAddr = collection.IsCalGroup ? CAL_RECORD_BASE : STD_RECORD_BASE;
            hdr.StartCollection(baseAddr);
            // Process
            if (callbackSelect != null)
            {
              callbackSelect(hdr);
              Close();
            }
            else
            {
              address = hdr.NextSampleChunk(out length);
              CommAPI.Read(iApp.Link, null, address, length, onRxAnalysis, hdr);
            }
          }
        }
      }
    }

    /// <summary>
    /// Runs one download as a two-phase chain. Sample chunks are read until NextSampleChunk returns
    /// length 0, then analysis chunks until NextAnalyisChunk returns length 0, and finally
    /// CreatePackage assembles the result. A failed reply ends the chain without a package.
    /// </summary>
    private void onRxAnalysis(CommResponseCode code, System.IO.Stream stream, object asyncObj)
    {
      if (code == CommResponseCode.Success)
      {
        uint address;
        ushort length;
        ArchivedChartInformation hdr = asyncObj as ArchivedChartInformation;

        if (!hdr.IsSampleJobDone)
        {
          hdr.UpdateSampleData(stream);
          address = hdr.NextSampleChunk(out length);
          if (length > 0)
          {
            CommAPI.Read(iApp.Link, null, address, length, onRxAnalysis, hdr);
            return;
          }
          // If the chart has no analysis chunks at all, the package is built straight from the
          // sample data.
          address = hdr.NextAnalyisChunk(out length);
          if (length > 0)
            CommAPI.Read(iApp.Link, null, address, length, onRxAnalysis, hdr);
          else
            hdr.CreatePackage();
          return;
        }

        if (!hdr.IsAnalysisJobDone)
        {
          hdr.UpdateAnlaysisData(stream);
          address = hdr.NextAnalyisChunk(out length);
          if (length > 0)
          {
            CommAPI.Read(iApp.Link, null, address, length, onRxAnalysis, hdr);
            return;
          }
          hdr.CreatePackage();
        }
      }
    }

    private void button_load_Click(object sender, EventArgs e)
    {
      // A selection in the calibration list takes priority; otherwise the standard list is used.
      // listViews_Click normally keeps only one list selected, so Load works the same way as a
      // double-click on that list.
      ListView lv = listViewStd;
      ListView.SelectedListViewItemCollection selectedItems = listViewStd.SelectedItems;

      if( listViewCal.SelectedItems.Count > 0)
      {
        lv = listViewCal;
        selectedItems = listViewCal.SelectedItems;
      }
      else
      {
        lv = listViewStd;
        selectedItems = listViewStd.SelectedItems;
      }

      if (lv != null && selectedItems.Count > 0)
      {
        uint address;
        ushort length;
        foreach (ListViewItem si in lv.SelectedItems)
        {
          if ((si != null) && (si.Tag is ArchivedChartInformation))
          {
            ChartCollection collection = lv.Tag as ChartCollection;
            ArchivedChartInformation hdr = si.Tag as ArchivedChartInformation;

            // Preset the base address
            uint baseAddr = collection.IsCalGroup ? CAL_RECORD_BASE : STD_RECORD_BASE;
            hdr.StartCollection(baseAddr);
            // Process
            if (callbackSelect != null)
            {
              callbackSelect(hdr);
              Close();
            }
            else
            {
              address = hdr.NextSampleChunk(out length);
              CommAPI.Read(iApp.Link, null, address, length, onRxAnalysis, hdr);
            }
          }
        }
      }
    }

    /// <summary>
    /// Clears the other list's selection so that only one group is selected at a time.
    /// </summary>
    private void listViews_Click(object sender, EventArgs e)
    {
      ListView listView = sender as ListView;
      if(listView == listViewCal)
      {
        listViewStd.SelectedItems.Clear();
      }
      else
      {
        listViewCal.SelectedItems.Clear();
      }
    }

    /// <summary>
    /// Toggles the sort direction on each header click; from None or Descending it goes to
    /// Ascending. Assigning a new comparer makes the list re-sort at once.
    /// </summary>
    private void listViewCal_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      ListView lv = sender as ListView;
      if (lv.Sorting == System.Windows.Forms.SortOrder.Ascending)
      {
        lv.Sorting = System.Windows.Forms.SortOrder.Descending;
      }
      else
      {
        lv.Sorting = System.Windows.Forms.SortOrder.Ascending;
      }
      lv.ListViewItemSorter = new ListViewItemComparer(e.Column, lv.Sorting);
    }

    private void listViewStd_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      ListView lv = sender as ListView;
      if (lv.Sorting == System.Windows.Forms.SortOrder.Ascending)
      {
        lv.Sorting = System.Windows.Forms.SortOrder.Descending;
      }
      else
      {
        lv.Sorting = System.Windows.Forms.SortOrder.Ascending;
      }
      listViewStd.ListViewItemSorter = new ListViewItemComparer(e.Column, lv.Sorting);
    }

    /// <summary>
    /// Sorts the "Stream #", "Stream Name" and "Type" columns as text, so a stream number of "10"
    /// sorts before "2". The "Date" and "Time" columns are compared as parsed dates.
    /// </summary>
    private class ListViewItemComparer : System.Collections.IComparer
    {
      private int col;

      private System.Windows.Forms.SortOrder order;

      public ListViewItemComparer()
      {
        col = 0;
        order = SortOrder.Ascending;
      }

      /// <summary>
      /// order keeps its default value, SortOrder.None, which Compare treats like Ascending,
      /// because only Descending reverses the result.
      /// </summary>
      public ListViewItemComparer(int column)
      {
        col = column;
      }

      public ListViewItemComparer(int column, SortOrder _order)
      {
        col = column;
        order = _order;
      }

      /// <summary>
      /// For Descending, the ascending result is negated; for example, a comparison result of -1
      /// becomes 1.
      /// </summary>
      public int Compare(object x, object y)
      {
        int returnVal;

        if (col == 0)
        {
          returnVal = string.Compare(((ListViewItem)x).SubItems[col].Text,
                                              ((ListViewItem)y).SubItems[col].Text);

          if (order == System.Windows.Forms.SortOrder.Descending)
          {
            returnVal *= -1;
          }

          return returnVal;
        }
        else if( col == 1 || col == 2 )
        {
          returnVal = string.Compare(((ListViewItem)x).SubItems[col].Text,
                                              ((ListViewItem)y).SubItems[col].Text);

          if (order == System.Windows.Forms.SortOrder.Descending)
          {
            returnVal *= -1;
          }

          return returnVal;
        }
        else if(col == 3 || col == 4) // Date Time
        {
          // A Date or Time cell that cannot be parsed falls back to a text comparison.
          try
          {
            // DateTime.Parse follows the current culture, so how a cell parses depends on the
            // machine's regional settings.
            DateTime cx = DateTime.Parse(((ListViewItem)x).SubItems[col].Text);
            DateTime cy = DateTime.Parse(((ListViewItem)y).SubItems[col].Text);
            returnVal = DateTime.Compare(cx, cy);

            if (order == System.Windows.Forms.SortOrder.Descending)
            {
              returnVal *= -1;
            }
            return returnVal;
          }
          catch (Exception)
          {
            returnVal = string.Compare(((ListViewItem)x).SubItems[col].Text,
                                              ((ListViewItem)y).SubItems[col].Text);
            return order == System.Windows.Forms.SortOrder.Descending ? -returnVal : returnVal;
          }
        }
        else
        {
          try
          {
            DateTime cx = DateTime.Parse(((ListViewItem)x).SubItems[col].Text);
            DateTime cy = DateTime.Parse(((ListViewItem)y).SubItems[col].Text);
            returnVal = DateTime.Compare(cx, cy);
          }
          catch (Exception)
          {
            returnVal = string.Compare(((ListViewItem)x).SubItems[col].Text,
                                              ((ListViewItem)y).SubItems[col].Text);
            throw;
          }
          return string.Compare(((ListViewItem)x).SubItems[col].Text,
                                              ((ListViewItem)y).SubItems[col].Text);
        }
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.listViewCal = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.listViewStd = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.button_load = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewCal
            // 
            this.listViewCal.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewCal.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10});
            this.listViewCal.Dock = System.Windows.Forms.DockStyle.Top;
            this.listViewCal.FullRowSelect = true;
            this.listViewCal.HideSelection = false;
            this.listViewCal.Location = new System.Drawing.Point(0, 0);
            this.listViewCal.Name = "listViewCal";
            this.listViewCal.Size = new System.Drawing.Size(696, 171);
            this.listViewCal.TabIndex = 5;
            this.listViewCal.UseCompatibleStateImageBehavior = false;
            this.listViewCal.View = System.Windows.Forms.View.Details;
            this.listViewCal.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCal_ColumnClick);
            this.listViewCal.Click += new System.EventHandler(this.listViews_Click);
            this.listViewCal.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Stream #";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Stream Name";
            this.columnHeader7.Width = 150;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Type";
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Date";
            this.columnHeader9.Width = 200;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Time";
            this.columnHeader10.Width = 100;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(0, 433);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(696, 50);
            this.progressBar1.TabIndex = 6;
            // 
            // listViewStd
            // 
            this.listViewStd.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewStd.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.listViewStd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewStd.FullRowSelect = true;
            this.listViewStd.HideSelection = false;
            this.listViewStd.Location = new System.Drawing.Point(0, 171);
            this.listViewStd.Name = "listViewStd";
            this.listViewStd.Size = new System.Drawing.Size(696, 262);
            this.listViewStd.TabIndex = 7;
            this.listViewStd.UseCompatibleStateImageBehavior = false;
            this.listViewStd.View = System.Windows.Forms.View.Details;
            this.listViewStd.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewStd_ColumnClick);
            this.listViewStd.Click += new System.EventHandler(this.listViews_Click);
            this.listViewStd.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Stream #";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Stream Name";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Type";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Date";
            this.columnHeader4.Width = 200;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Time";
            this.columnHeader5.Width = 100;
            // 
            // button_load
            // 
            this.button_load.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_load.BackColor = System.Drawing.SystemColors.Control;
            this.button_load.Location = new System.Drawing.Point(549, 439);
            this.button_load.Name = "button_load";
            this.button_load.Size = new System.Drawing.Size(97, 34);
            this.button_load.TabIndex = 8;
            this.button_load.Text = "Load";
            this.button_load.UseVisualStyleBackColor = false;
            this.button_load.Click += new System.EventHandler(this.button_load_Click);
            // 
            // FormDialogGCArchive_TORRADOR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(696, 483);
            this.Controls.Add(this.button_load);
            this.Controls.Add(this.listViewStd);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.listViewCal);
            this.Name = "FormDialogGCArchive_TORRADOR";
            this.Text = "FormDialogGCArchive_TORRADOR";
            this.ResumeLayout(false);

    }

    #endregion
  }
}
