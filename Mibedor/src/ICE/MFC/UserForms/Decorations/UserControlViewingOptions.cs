/*
 * A WinForms control edits one SerializationInfo's column layout and table-level settings in
 * place. OnLoad splits the columns into a shown list and a hidden list. Double-clicks and the
 * arrow pictures move columns between the lists, the up and down buttons reorder the shown list,
 * and the property grid edits the selected shown column. After each move, renumber rewrites every
 * column's Visible and Position from list order, and then BroadcastDatatableFormatChanged runs.
 * The isLoading flag stops change handlers from writing back while the controls are filled from
 * code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static Mibedor.Devices.DeviceDataTable;
using Mibedor.ICE.MFC.UserForms.Dialogs;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
  internal class UserControlViewingOptions : UserControl
  {
    /// <summary>
    /// Set only by the two-argument constructor. The title handler dereferences it, and that
    /// handler is guarded by serialInfo being non-null, which the parameterless constructor leaves
    /// null.
    /// </summary>
    private DialogViewingOptions parent;
    private Panel panel1;
    private ListBox listBoxView;
    private Label label1;
    private Splitter splitter1;
    private Panel panel2;
    private ListBox listBoxHide;
    private Label label2;
    private ToolStrip toolStrip1;
    private ToolStripButton toolStripButtonUp;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton toolStripButtonDn;
    private Label label3;
    private Panel panel3;
    private PictureBox pictureBox2;
    private PictureBox pictureBox1;
    private ToolStripComboBox toolStripComboBoxVisible;
    private ToolStripLabel toolStripLabel1;
    private ToolStripTextBox toolStripTextBox1;
    private ToolStrip toolStrip2;
    private ToolStripLabel toolStripLabel2;
    private ToolStripComboBox toolStripComboBox2;
    private Splitter splitter2;
    private Panel panel4;
    private PropertyGrid propertyGrid1;
    private Label labelColumnName;
    /// <summary>
    /// Its Columns are shared with both list boxes and the property grid, so changes there and in
    /// renumber reach this object directly.
    /// </summary>
    private SerializationInfo serialInfo = null;
    /// <summary>
    /// Raised while text or selections are set from code, so TextChanged and SelectedIndexChanged
    /// handlers skip write-back and broadcasts.
    /// </summary>
    private bool isLoading = false;
    private IContainer components = null;

    public UserControlViewingOptions()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only the fields are set here; the lists stay empty until OnLoad, so serialInfo can be
    /// replaced before the control is shown.
    /// </summary>
    public UserControlViewingOptions(DialogViewingOptions pParent, SerializationInfo pSi)
    {
      parent = pParent;
      serialInfo = pSi;
      InitializeComponent();
    }

    /// <summary>
    /// The same instance passed to the constructor, edited in place by this control.
    /// </summary>
    public SerializationInfo Value
    {
      get { return serialInfo; }
    }

    protected override void OnLoad(EventArgs e)
    {
      // The selection is set before isLoading is raised, so its handler runs. It only broadcasts
      // when the value differs from serialInfo.Visible, which it never does here.
      toolStripComboBoxVisible.SelectedIndex = (serialInfo != null && serialInfo.Visible) ? 1 : 0;
      isLoading = true;
      pictureBox1.Visible = false;
      pictureBox2.Visible = false;
      // Suspends repainting while every item is added, and both lists are resumed before
      // base.OnLoad.
      listBoxView.BeginUpdate();
      listBoxHide.BeginUpdate();
      listBoxView.Items.Clear();
      listBoxHide.Items.Clear();
      if (serialInfo != null)
      {
        label3.Text = serialInfo.Desc;
        toolStripTextBox1.Text = serialInfo.Title;
        // Shown columns go through the insertion sort into Position order, while hidden ones are
        // appended in the order of serialInfo.Columns.
        List<SerializationInfo.Column> list = new List<SerializationInfo.Column>();
        foreach (SerializationInfo.Column col in serialInfo.Columns)
        {
          if (col.Visible)
            addToViewingOptions(col, list);
          else
            listBoxHide.Items.Add(col);
        }
        foreach (SerializationInfo.Column col in list)
          listBoxView.Items.Add(col);
      }
      listBoxView.EndUpdate();
      listBoxHide.EndUpdate();
      base.OnLoad(e);
      // Cleared only after base.OnLoad, so handlers fired while the lists and title are filled do
      // not write back or broadcast.
      isLoading = false;
    }

    /// <summary>
    /// Insertion sort by Position. Equal positions keep source order because only a strictly
    /// greater Position is passed. For example, positions 3, 1, 2 come out as 1, 2, 3.
    /// </summary>
    private void addToViewingOptions(SerializationInfo.Column column, List<SerializationInfo.Column> list)
    {
      for (int i = 0; i < list.Count; ++i)
        if (column.Position < list[i].Position)
        {
          list.Insert(i, column);
          return;
        }
      list.Add(column);
    }

    /// <summary>
    /// A right click selects the item under the cursor, which also loads it into the property grid.
    /// </summary>
    private void listBoxView_MouseDown(object sender, MouseEventArgs e)
    {
      // Each item rectangle is tested in turn, and a click below the last item matches none and
      // leaves the selection unchanged.
      if (e.Button == MouseButtons.Right)
        for (int i = 0; i < listBoxView.Items.Count; ++i)
          if (listBoxView.GetItemRectangle(i).Contains(e.Location))
          {
            listBoxView.SelectedIndex = i;
            return;
          }
    }

    /// <summary>
    /// The column goes to the end of the hidden list. For example, with A, B, C shown and D hidden,
    /// double-clicking B gives A=0, C=1, D=2, B=3 once renumbered.
    /// </summary>
    private void listBoxView_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      SerializationInfo.Column col = removeSelected(sender as ListBox);
      if (col != null)
      {
        listBoxHide.Items.Add(col);
        doUpdate();
      }
    }

    /// <summary>
    /// The column is appended to the shown list, so it becomes the last visible column until moved
    /// up.
    /// </summary>
    private void listBoxHide_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      SerializationInfo.Column col = removeSelected(sender as ListBox);
      if (col != null)
      {
        listBoxView.Items.Add(col);
        doUpdate();
      }
    }

    /// <summary>
    /// Does what a double-click on the shown list does, but works on the current selection rather
    /// than the sender.
    /// </summary>
    private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
    {
      SerializationInfo.Column col = removeSelected(listBoxView);
      if (col != null)
      {
        listBoxHide.Items.Add(col);
        doUpdate();
      }
    }

    /// <summary>
    /// Does what a double-click on the hidden list does, and does nothing when the hidden list has
    /// no selection.
    /// </summary>
    private void pictureBox2_MouseClick(object sender, MouseEventArgs e)
    {
      SerializationInfo.Column col = removeSelected(listBoxHide);
      if (col != null)
      {
        listBoxView.Items.Add(col);
        doUpdate();
      }
    }

    /// <summary>
    /// Moving the top item reinserts it at index 0, and the lists are still renumbered and
    /// broadcast.
    /// </summary>
    private void toolStripButtonUp_Click(object sender, EventArgs e)
    {
      if (listBoxView.SelectedItem != null)
      {
        try
        {
          // Math.Max keeps the top item at index 0. SelectedIndex is read here, before RemoveAt
          // clears the selection.
          int newIndex = Math.Max(0, listBoxView.SelectedIndex - 1);
          object currentItem = listBoxView.SelectedItem;
          listBoxView.Items.RemoveAt(listBoxView.SelectedIndex);
          listBoxView.Items.Insert(newIndex, currentItem);
          listBoxView.SelectedIndex = newIndex;
          doUpdate();
        }
        catch
        {
        }
      }
    }

    private void toolStripButtonDn_Click(object sender, EventArgs e)
    {
      if (listBoxView.SelectedItem != null)
      {
        try
        {
          // For example, the item at index 1 of 4 is removed, leaving 3, and is then inserted at
          // index 2.
          int newIndex = listBoxView.SelectedIndex + 1;
          object currentItem = listBoxView.SelectedItem;
          listBoxView.Items.RemoveAt(listBoxView.SelectedIndex);
          // Once the item is removed, an index equal to the count means it was last, so it is
          // appended instead.
          if (newIndex >= listBoxView.Items.Count)
          {
            listBoxView.Items.Add(currentItem);
            listBoxView.SelectedIndex = listBoxView.Items.Count - 1;
          }
          else
          {
            listBoxView.Items.Insert(newIndex, currentItem);
            listBoxView.SelectedIndex = newIndex;
          }
          doUpdate();
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Only the arrow toward the other list is shown. Properties are editable only for shown
    /// columns.
    /// </summary>
    private void listBoxView_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (listBoxView.SelectedIndex >= 0)
      {
        pictureBox1.Visible = true;
        pictureBox2.Visible = false;
        // Every item in this list is a Column, so the cast does not yield null when an item is
        // selected.
        SerializationInfo.Column col = listBoxView.SelectedItem as SerializationInfo.Column;
        labelColumnName.Text = col.ToString();
        propertyGrid1.SelectedObject = col;
      }
    }

    private void listBoxHide_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (listBoxHide.SelectedIndex >= 0)
      {
        pictureBox1.Visible = false;
        pictureBox2.Visible = true;
        labelColumnName.Text = null;
        propertyGrid1.SelectedObject = null;
      }
    }

    private void textBox1_TextChanged(object sender, EventArgs e)
    {
      if (!isLoading && serialInfo != null)
      {
        // The title is written and the parent notified on every keystroke, not when editing ends.
        serialInfo.Title = toolStripTextBox1.Text;
        parent.OnTitleChanged(serialInfo);
        // An empty title is not left in the box. The box is refilled from serialInfo.Title as it
        // stands after OnTitleChanged, with isLoading raised so this handler does not run again.
        if (string.IsNullOrEmpty(toolStripTextBox1.Text))
        {
          isLoading = true;
          toolStripTextBox1.Text = serialInfo.Title;
          isLoading = false;
        }
      }
    }

    /// <summary>
    /// Renumbering must come first, so that listeners read Positions that match the lists.
    /// </summary>
    private void doUpdate()
    {
      renumber();
      MainFormServices.BroadcastDatatableFormatChanged(serialInfo);
    }

    /// <summary>
    /// Visible columns get 0..n-1 in list order, and hidden ones continue from n. For example, 3
    /// shown and 2 hidden give 0, 1, 2 and then 3, 4. This must run before the broadcast so
    /// receivers see the new order.
    /// </summary>
    private void renumber()
    {
      int i = 0;
      foreach (SerializationInfo.Column col in listBoxView.Items)
      {
        col.Visible = true;
        col.Position = i++;
      }
      foreach (SerializationInfo.Column col in listBoxHide.Items)
      {
        col.Visible = false;
        col.Position = i++;
      }
    }

    /// <summary>
    /// Returns null when nothing is selected, and callers then skip the move and the broadcast.
    /// </summary>
    private SerializationInfo.Column removeSelected(ListBox lb)
    {
      SerializationInfo.Column col = lb.SelectedItem as SerializationInfo.Column;
      if (col != null)
        lb.Items.Remove(col);
      return col;
    }

    /// <summary>
    /// Sets the visibility of the table as a whole, apart from the per-column Visible flags that
    /// renumber writes.
    /// </summary>
    private void toolStripComboBoxVisible_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!isLoading && serialInfo != null)
      {
        // Index 0 is "Hidden" and 1 is "Visible". A broadcast happens only on an actual change.
        bool newValue = toolStripComboBoxVisible.SelectedIndex > 0;
        if (newValue != serialInfo.Visible)
        {
          serialInfo.Visible = newValue;
          MainFormServices.BroadcastDatatableFormatChanged(serialInfo);
        }
      }
    }

    /// <summary>
    /// The grid has already written the value into the selected Column, so only the broadcast
    /// remains, and no renumber happens here.
    /// </summary>
    private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      MainFormServices.BroadcastDatatableFormatChanged(serialInfo);
    }

    /// <summary>
    /// Disposes the designer container when one exists, then lets the base class release the child
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. The description label and toolbar are docked at the top, followed from
    /// left to right by the shown list, the arrow column, the hidden list and the property grid,
    /// with splitters between them. It also wires every event handler used above.
    /// </summary>
    private void InitializeComponent()
    {
      panel1 = new Panel();
      listBoxView = new ListBox();
      label1 = new Label();
      toolStrip1 = new ToolStrip();
      toolStripButtonUp = new ToolStripButton();
      toolStripSeparator1 = new ToolStripSeparator();
      toolStripButtonDn = new ToolStripButton();
      splitter1 = new Splitter();
      panel2 = new Panel();
      listBoxHide = new ListBox();
      label2 = new Label();
      label3 = new Label();
      panel3 = new Panel();
      pictureBox2 = new PictureBox();
      pictureBox1 = new PictureBox();
      toolStripComboBoxVisible = new ToolStripComboBox();
      toolStripLabel1 = new ToolStripLabel();
      toolStripTextBox1 = new ToolStripTextBox();
      toolStrip2 = new ToolStrip();
      toolStripLabel2 = new ToolStripLabel();
      toolStripComboBox2 = new ToolStripComboBox();
      splitter2 = new Splitter();
      panel4 = new Panel();
      propertyGrid1 = new PropertyGrid();
      labelColumnName = new Label();
      panel1.SuspendLayout();
      toolStrip1.SuspendLayout();
      panel2.SuspendLayout();
      panel3.SuspendLayout();
      ((ISupportInitialize)pictureBox2).BeginInit();
      ((ISupportInitialize)pictureBox1).BeginInit();
      toolStrip2.SuspendLayout();
      panel4.SuspendLayout();
      SuspendLayout();
      // panel1
      panel1.Controls.Add(listBoxView);
      panel1.Controls.Add(label1);
      panel1.Controls.Add(toolStrip1);
      panel1.Dock = DockStyle.Left;
      panel1.Location = new Point(0, 48);
      panel1.Name = "panel1";
      panel1.Size = new Size(173, 378);
      panel1.TabIndex = 0;
      // listBoxView
      listBoxView.Dock = DockStyle.Fill;
      listBoxView.FormattingEnabled = true;
      listBoxView.Location = new Point(0, 23);
      listBoxView.Name = "listBoxView";
      listBoxView.Size = new Size(173, 304);
      listBoxView.TabIndex = 1;
      listBoxView.SelectedIndexChanged += new EventHandler(listBoxView_SelectedIndexChanged);
      listBoxView.MouseDoubleClick += new MouseEventHandler(listBoxView_MouseDoubleClick);
      listBoxView.MouseDown += new MouseEventHandler(listBoxView_MouseDown);
      // label1
      label1.Dock = DockStyle.Top;
      label1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
      label1.Location = new Point(0, 0);
      label1.Name = "label1";
      label1.Size = new Size(173, 23);
      label1.TabIndex = 0;
      label1.Text = "View";
      label1.TextAlign = ContentAlignment.MiddleCenter;
      // toolStrip1
      toolStrip1.Dock = DockStyle.Bottom;
      toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
      toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripButtonUp, toolStripSeparator1, toolStripButtonDn });
      toolStrip1.Location = new Point(0, 327);
      toolStrip1.Name = "toolStrip1";
      toolStrip1.Size = new Size(173, 51);
      toolStrip1.TabIndex = 2;
      toolStrip1.Text = "toolStrip1";
      // toolStripButtonUp
      toolStripButtonUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
      toolStripButtonUp.Image = Mibedor.ICE.MFC.Properties.Resources.gotopage2;
      toolStripButtonUp.ImageScaling = ToolStripItemImageScaling.None;
      toolStripButtonUp.ImageTransparentColor = Color.Magenta;
      toolStripButtonUp.Name = "toolStripButtonUp";
      toolStripButtonUp.Size = new Size(48, 48);
      toolStripButtonUp.Text = "toolStripButton1";
      toolStripButtonUp.Click += new EventHandler(toolStripButtonUp_Click);
      // toolStripSeparator1
      toolStripSeparator1.AutoSize = false;
      toolStripSeparator1.Name = "toolStripSeparator1";
      toolStripSeparator1.Size = new Size(45, 25);
      // toolStripButtonDn
      toolStripButtonDn.DisplayStyle = ToolStripItemDisplayStyle.Image;
      toolStripButtonDn.Image = Mibedor.ICE.MFC.Properties.Resources.gotopage;
      toolStripButtonDn.ImageScaling = ToolStripItemImageScaling.None;
      toolStripButtonDn.ImageTransparentColor = Color.Magenta;
      toolStripButtonDn.Name = "toolStripButtonDn";
      toolStripButtonDn.Size = new Size(48, 48);
      toolStripButtonDn.Text = "toolStripButton2";
      toolStripButtonDn.Click += new EventHandler(toolStripButtonDn_Click);
      // splitter1
      splitter1.Location = new Point(222, 48);
      splitter1.Name = "splitter1";
      splitter1.Size = new Size(3, 378);
      splitter1.TabIndex = 1;
      splitter1.TabStop = false;
      // panel2
      panel2.Controls.Add(listBoxHide);
      panel2.Controls.Add(label2);
      panel2.Dock = DockStyle.Left;
      panel2.Location = new Point(225, 48);
      panel2.Name = "panel2";
      panel2.Size = new Size(200, 378);
      panel2.TabIndex = 2;
      // listBoxHide
      listBoxHide.Dock = DockStyle.Fill;
      listBoxHide.FormattingEnabled = true;
      listBoxHide.Location = new Point(0, 23);
      listBoxHide.Name = "listBoxHide";
      listBoxHide.Size = new Size(200, 355);
      listBoxHide.TabIndex = 1;
      listBoxHide.SelectedIndexChanged += new EventHandler(listBoxHide_SelectedIndexChanged);
      listBoxHide.MouseDoubleClick += new MouseEventHandler(listBoxHide_MouseDoubleClick);
      // label2
      label2.Dock = DockStyle.Top;
      label2.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
      label2.Location = new Point(0, 0);
      label2.Name = "label2";
      label2.Size = new Size(200, 23);
      label2.TabIndex = 0;
      label2.Text = "Hide";
      label2.TextAlign = ContentAlignment.MiddleCenter;
      // label3
      label3.Dock = DockStyle.Top;
      label3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
      label3.Location = new Point(0, 0);
      label3.Name = "label3";
      label3.Size = new Size(642, 23);
      label3.TabIndex = 3;
      label3.TextAlign = ContentAlignment.MiddleLeft;
      // panel3
      panel3.Controls.Add(pictureBox2);
      panel3.Controls.Add(pictureBox1);
      panel3.Dock = DockStyle.Left;
      panel3.Location = new Point(173, 48);
      panel3.Name = "panel3";
      panel3.Size = new Size(49, 378);
      panel3.TabIndex = 6;
      // pictureBox2
      pictureBox2.Image = Mibedor.ICE.MFC.Properties.Resources.prev;
      pictureBox2.Location = new Point(6, 92);
      pictureBox2.Name = "pictureBox2";
      pictureBox2.Size = new Size(36, 35);
      pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
      pictureBox2.TabIndex = 1;
      pictureBox2.TabStop = false;
      pictureBox2.MouseClick += new MouseEventHandler(pictureBox2_MouseClick);
      // pictureBox1
      pictureBox1.Image = Mibedor.ICE.MFC.Properties.Resources.next;
      pictureBox1.Location = new Point(6, 23);
      pictureBox1.Name = "pictureBox1";
      pictureBox1.Size = new Size(36, 35);
      pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
      pictureBox1.TabIndex = 0;
      pictureBox1.TabStop = false;
      pictureBox1.MouseClick += new MouseEventHandler(pictureBox1_MouseClick);
      // toolStripComboBoxVisible
      toolStripComboBoxVisible.Items.AddRange(new object[] { "Hidden", "Visible" });
      toolStripComboBoxVisible.Name = "toolStripComboBoxVisible";
      toolStripComboBoxVisible.Size = new Size(80, 25);
      toolStripComboBoxVisible.Text = "Visible";
      toolStripComboBoxVisible.SelectedIndexChanged += new EventHandler(toolStripComboBoxVisible_SelectedIndexChanged);
      // toolStripLabel1
      toolStripLabel1.Name = "toolStripLabel1";
      toolStripLabel1.Size = new Size(29, 22);
      toolStripLabel1.Text = "Title";
      // toolStripTextBox1
      toolStripTextBox1.AutoSize = false;
      toolStripTextBox1.Name = "toolStripTextBox1";
      toolStripTextBox1.Size = new Size(200, 25);
      toolStripTextBox1.TextChanged += new EventHandler(textBox1_TextChanged);
      // toolStrip2
      toolStrip2.GripStyle = ToolStripGripStyle.Hidden;
      toolStrip2.Items.AddRange(new ToolStripItem[] { toolStripComboBoxVisible, toolStripLabel1, toolStripTextBox1, toolStripLabel2, toolStripComboBox2 });
      toolStrip2.Location = new Point(0, 23);
      toolStrip2.Name = "toolStrip2";
      toolStrip2.Size = new Size(642, 25);
      toolStrip2.TabIndex = 7;
      toolStrip2.Text = "toolStrip2";
      // toolStripLabel2
      toolStripLabel2.Name = "toolStripLabel2";
      toolStripLabel2.Size = new Size(43, 22);
      toolStripLabel2.Text = "Access";
      // toolStripComboBox2
      toolStripComboBox2.AutoSize = false;
      toolStripComboBox2.Items.AddRange(new object[] { "Level 1", "Level 2", "Level 3", "Level 4", "Level 5" });
      toolStripComboBox2.Name = "toolStripComboBox2";
      toolStripComboBox2.Size = new Size(75, 23);
      toolStripComboBox2.Text = "Level 1";
      // splitter2
      splitter2.Location = new Point(425, 48);
      splitter2.Name = "splitter2";
      splitter2.Size = new Size(3, 378);
      splitter2.TabIndex = 8;
      splitter2.TabStop = false;
      // panel4
      panel4.Controls.Add(propertyGrid1);
      panel4.Controls.Add(labelColumnName);
      panel4.Dock = DockStyle.Fill;
      panel4.Location = new Point(428, 48);
      panel4.Name = "panel4";
      panel4.Size = new Size(214, 378);
      panel4.TabIndex = 9;
      // propertyGrid1
      propertyGrid1.Dock = DockStyle.Fill;
      propertyGrid1.HelpVisible = false;
      propertyGrid1.Location = new Point(0, 23);
      propertyGrid1.Name = "propertyGrid1";
      propertyGrid1.PropertySort = PropertySort.Alphabetical;
      propertyGrid1.Size = new Size(214, 355);
      propertyGrid1.TabIndex = 1;
      propertyGrid1.ToolbarVisible = false;
      propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid1_PropertyValueChanged);
      // labelColumnName
      labelColumnName.Dock = DockStyle.Top;
      labelColumnName.Location = new Point(0, 0);
      labelColumnName.Name = "labelColumnName";
      labelColumnName.Size = new Size(214, 23);
      labelColumnName.TabIndex = 0;
      // UserControlViewingOptions
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(panel4);
      Controls.Add(splitter2);
      Controls.Add(panel2);
      Controls.Add(splitter1);
      Controls.Add(panel3);
      Controls.Add(panel1);
      Controls.Add(toolStrip2);
      Controls.Add(label3);
      Name = "UserControlViewingOptions";
      Size = new Size(642, 426);
      panel1.ResumeLayout(false);
      panel1.PerformLayout();
      toolStrip1.ResumeLayout(false);
      toolStrip1.PerformLayout();
      panel2.ResumeLayout(false);
      panel3.ResumeLayout(false);
      ((ISupportInitialize)pictureBox2).EndInit();
      ((ISupportInitialize)pictureBox1).EndInit();
      toolStrip2.ResumeLayout(false);
      toolStrip2.PerformLayout();
      panel4.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
