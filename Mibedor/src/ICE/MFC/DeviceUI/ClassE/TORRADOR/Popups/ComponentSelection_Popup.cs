/*
 * Shows a popup that edits the list of component slots stored in the pivot table section of the
 * main form's application object. On construction it wraps each pivot item in a
 * PseudoRecordCompSelect row, which is a label plus a drop-down of MonEmulation.Names, and lays
 * the rows into a TableLayoutPanel while advancing the main form's progress value. Add and Delete
 * append or remove the last pivot item together with its row, so pList and the pivot table's
 * Properties stay in the same order, and both refresh Populate.AllComponents. Each row's drop-down
 * writes the chosen name index into its item's TableIndex and refuses an index held by another
 * row. Apply closes the popup and raises the component selection callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using System.Windows.Forms.DataVisualization.Charting;
using Mibedor.Devices;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.Devices.Calculations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    public class ComponentSelection_Popup : BasePopup
    {

        /// <summary>
        /// Cast of the form passed to the constructor; it is null when that form is not a
        /// MainFormGC, and the constructor dereferences it straight away.
        /// </summary>
        private MainFormGC MainForm = null;
        private TableLayoutPanel table = null;
        /// <summary>
        /// Names shown in every row's drop-down. A row's TableIndex is a position in this array, so
        /// it must lie between 0 and Length - 1 for a row to refresh.
        /// </summary>
        private string[] componentOptionsArray = MonEmulation.Names;
        /// <summary>
        /// Pivot table section cached at construction; the Add, Delete and drop-down handlers all
        /// read and rewrite its Properties.
        /// </summary>
        private IPivotTable isecPivotTable;
        /// <summary>
        /// Positions in the pivot table's Properties that the parent table is using; Delete refuses
        /// to remove the last item while it is one of them.
        /// </summary>
        private List<int> currCompIndexes_ParentForm;
        private bool isLoading = false;
        private UserControlComponentTable parentForm = null;
        private ComboBox cb_Selected = null;
        private Label label_Selected = null;
        /// <summary>
        /// Rows kept in the same order as the pivot table's Properties. Add and Delete rely on the
        /// last row belonging to the last item.
        /// </summary>
        private List<IGCPseudoRecord> pList = new List<IGCPseudoRecord>();

        #region Custom Class
        /// <summary>
        /// One popup row bound to one pivot item: a numbered label and a drop-down whose selected
        /// position is the item's TableIndex.
        /// </summary>
        class PseudoRecordCompSelect : GCPseudoRecord
        {
            private ComponentSelection_Popup parentWin;
            private ComboBox cb_Component;
            private Label label_Component;
            /// <summary>
            /// The bound pivot item; it is null when the object given to the constructor is not an
            /// IPivotItemFlex.
            /// </summary>
            public IPivotItemFlex iItem;

            /// <summary>
            /// Set while the row builds or refreshes its controls, so that selection changes made
            /// by code skip the duplicate check in cbComponent_SelectedIndexChanged.
            /// </summary>
            private bool isLoading = false;

            /// <summary>
            /// The controls are built here with their options filled, but no selection is made
            /// until Update runs.
            /// </summary>
            public PseudoRecordCompSelect(ComponentSelection_Popup pWin, object pItem) : base(pItem)
            {
                parentWin = pWin;
                iItem = pItem as IPivotItemFlex;
                _createFields(this);
            }

            public override void Update()
            {
                base.Update();
                _update(this);
            }

            private static void _update(PseudoRecordCompSelect rec)
            {
                rec.isLoading = true;

                // The label shows the ordinal counted from one, e.g. Ordinal 0 gives "Comp Opt 1".
                rec.label_Component.Text = String.Format("Comp Opt {0}", rec.iItem.Ordinal + 1);
                // Clearing before refilling keeps one copy of each name; without it, each Update
                // would append the list again.
                rec.cb_Component.Items.Clear();
                rec.getCbComponentOptions(rec.cb_Component);
                // Items[TableIndex] throws ArgumentOutOfRangeException when TableIndex is negative
                // or not below the number of names.
                rec.cb_Component.SelectedItem = rec.cb_Component.Items[rec.iItem.TableIndex];

                rec.isLoading = false;
            }
            /// <summary>
            /// Builds the label and the drop-down and hands both to the record through addControl.
            /// The label is passed with DockStyle.None, and the drop-down uses the overload without
            /// a dock style.
            /// </summary>
            private static void _createFields(PseudoRecordCompSelect rec)
            {
                rec.isLoading = true;

                rec.label_Component = new Label();
                rec.label_Component.Dock = DockStyle.None;
                rec.label_Component.Name = "label_Component";
                rec.label_Component.BackColor = Color.LightBlue;
                rec.label_Component.Margin = new Padding(5, 5, 5, 5);
                rec.label_Component.Height = 18;
                rec.label_Component.Text = String.Empty;
                rec.label_Component.TextAlign = ContentAlignment.MiddleCenter;
                rec.addControl(rec.label_Component, DockStyle.None);

                rec.cb_Component = new ComboBox();
                rec.cb_Component.DropDownStyle = ComboBoxStyle.DropDownList;
                rec.cb_Component.Dock = DockStyle.Fill;
                rec.cb_Component.FormattingEnabled = true;
                rec.cb_Component.Location = new System.Drawing.Point(103, 38);
                rec.cb_Component.Name = "cb_Component";
                rec.cb_Component.BackColor = ColorTranslator.FromHtml("#cfd5ea");
                rec.cb_Component.FlatStyle = FlatStyle.Popup;
                rec.cb_Component.Size = new System.Drawing.Size(64, 21);
                // Fills the options but sets no selection; _update selects the item's TableIndex.
                rec.getCbComponentOptions(rec.cb_Component);
                rec.cb_Component.SelectedIndexChanged += rec.cbComponent_SelectedIndexChanged;
                rec.cb_Component.Click += rec.cb_Component_Click;
                rec.cb_Component.MouseWheel += new MouseEventHandler(Populate.Control_MouseWheel);
                rec.addControl(rec.cb_Component);

                rec.isLoading = false;
            }

            /// <summary>
            /// Adds the names in array order, so each item's position in the drop-down equals its
            /// array index, which is the value stored in TableIndex.
            /// </summary>
            private void getCbComponentOptions(ComboBox cb)
            {
                for (int i = 0; i < parentWin.componentOptionsArray.Length; i++)
                {
                    string a = parentWin.componentOptionsArray[i];
                    cb.Items.Add(a);
                }
            }

            private void cb_Component_Click(object sender, EventArgs e)
            {
            }

            /// <summary>
            /// Checks the new position against every row's TableIndex. Example: rows hold 0, 1 and
            /// 2; picking 1 in the row that holds 0 reverts it to 0 and shows the error, while
            /// picking 3 stores 3.
            /// </summary>
            private void cbComponent_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (!isLoading)
                {
                    // Raised before any revert, so assigning cb.SelectedIndex below does not run
                    // this check again.
                    isLoading = true;

                    ComboBox cb = sender as ComboBox;
                    if (cb != null)
                    {
                        bool compAlreadyInUse = false;
                        for (int i = 0; i < parentWin.pList.Count; i++)
                        {
                            GCPseudoRecord pR = parentWin.pList[i] as GCPseudoRecord;
                            // The cast assumes every entry in pList is a PseudoRecordCompSelect,
                            // which holds for the entries added by init and buttonAdd_OnClick.
                            if ((pR as PseudoRecordCompSelect).iItem.TableIndex == cb.SelectedIndex)
                            {
                                compAlreadyInUse = true;
                                break;
                            }
                        }
                        if (!compAlreadyInUse)
                        {
                            this.iItem.TableIndex = cb.SelectedIndex;
                        }
                        else
                        {
                            cb.SelectedIndex = this.iItem.TableIndex;
                            MessageBox.Show("This component is already in the list of components", "Error");
                        }
                    }

                    isLoading = false;
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent has to run first so that panel1 and label_TopBarTitle exist before
        /// the title is set and init adds the table.
        /// </summary>
        public ComponentSelection_Popup(object _form, System.Windows.Forms.Form mainForm, List<int> _compIndexes, string popupTitle)
        {
            InitializeComponent();

            this.MainForm = mainForm as MainFormGC;

            parentForm = _form as UserControlComponentTable;
            currCompIndexes_ParentForm = _compIndexes;
            label_TopBarTitle.Text = popupTitle;

            // This throws NullReferenceException if mainForm was not a MainFormGC.
            isecPivotTable = MainForm.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
            init();
        }

        /// <summary>
        /// Builds a two-column table that fills panel1 and creates one row record for each pivot
        /// item, in Properties order.
        /// </summary>
        private void init()
        {
            IPivotTable itable = MainForm.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;

            table = new TableLayoutPanel();
            panel1.Controls.Add(table);

            table.Dock = DockStyle.Fill;
            table.AutoScroll = true;
            
            table.ColumnCount = 2;

            // Progress value passed through MainForm.ProgressUpdate, which returns the next value.
            // It advances once per record created here and once per row added in updateTable.
            float prog = 0;

            for (int i = 0; i < itable.Properties.Count; i++)
            {
                IPivotItemFlex item = itable.Properties[i] as IPivotItemFlex;
                PseudoRecordCompSelect pseudoRecord = new PseudoRecordCompSelect(this, item);
                pList.Add(pseudoRecord);
                prog = MainForm.ProgressUpdate(prog);
            }

            prog = updateTable(pList, table, prog);
        }
        #endregion

        #region Update Table
        /// <summary>
        /// Places record i at row i + 1, counting from one, then sets RowCount to count + 2; e.g. 3
        /// records fill rows 1 to 3 and RowCount becomes 5. An empty list leaves RowCount unchanged
        /// and returns val as given.
        /// </summary>
        private float updateTable(List<IGCPseudoRecord> iList, TableLayoutPanel tPanel, float val)
        {
            if(iList.Count > 0)
            {
                for (int i = 0; i < iList.Count; i++)
                {
                    iList[i].AddRecordToTable(i + 1, tPanel);
                    val = MainForm.ProgressUpdate(val);
                }
                tPanel.RowCount = iList.Count + 2;
            }
            return val;
        }
        #endregion

        #region Create Label & Combobox
        /// <summary>
        /// Builds a light blue label with centred text and a 5-pixel margin on each side.
        /// </summary>
        private Label createLabel(string text)
        {
            Label l = new Label();
            l.BackColor = System.Drawing.Color.LightBlue;
            l.Text = text;
            l.Margin = new Padding(5, 5, 5, 5);
            l.TextAlign = ContentAlignment.MiddleCenter;
            return l;
        }
        /// <summary>
        /// The popup's isLoading stays raised while the handler is attached and the first selection
        /// is set, so Cb_SelectedIndexChanged ignores that selection. A negative index leaves
        /// nothing selected.
        /// </summary>
        private Combobox_ExtraTags createCombobox(string[] options, int index)
        {
            isLoading = true;

            Combobox_ExtraTags cb = new Combobox_ExtraTags();
            cb.Items.AddRange(options);
            cb.SelectedIndexChanged += this.Cb_SelectedIndexChanged;
            if (index >= 0)
            {
                cb.SelectedIndex = index;
            }
            else
            {
                cb.SelectedIndex = -1;
            }
            cb.MouseWheel += new MouseEventHandler(Populate.Control_MouseWheel);

            isLoading = false;
            return cb;
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Handles a Combobox_ExtraTags in one of two ways. When both Tag, an old TableIndex, and
        /// Tag2, a position, are set, it replaces that entry's index. Otherwise it appends a new
        /// pivot item for the chosen index if no item uses it yet.
        /// </summary>
        private void Cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                Combobox_ExtraTags cb = sender as Combobox_ExtraTags;
                int cbIndex = cb.SelectedIndex;
                if (cb.SelectedIndex != -1)
                {
                    if (cb.Tag != null
                        && cb.Tag2 != null
                        && cb.SelectedIndex != -1)
                    {
                        // Collects the TableIndex for every position and swaps in the new index
                        // where the position equals Tag2 and the index equals Tag. Example:
                        // indexes [4, 7, 2], Tag 7, Tag2 1, selection 5 gives [4, 5, 2], and Tag
                        // becomes 5.
                        List<int> indexList = new List<int>();
                        int tagNum = (int)cb.Tag;
                        for (int i = 0; i < isecPivotTable.Properties.Count; i++)
                        {
                            IPivotItemFlex pItem = isecPivotTable.Properties[i] as IPivotItemFlex;
                            if (tagNum == pItem.TableIndex
                                && (int)cb.Tag2 == i)
                            {
                                indexList.Add(cbIndex);
                                cb.Tag = cbIndex;
                            }
                            else
                            {
                                indexList.Add(pItem.TableIndex);
                            }
                        }
                        // Properties is rebuilt in the same order with Add, and each new item is
                        // assigned only its TableIndex from indexList.
                        isecPivotTable.Properties.Clear();
                        for (int i = 0; i < indexList.Count; i++)
                        {
                            IPivotItemFlex pItem = isecPivotTable.Properties.Add() as IPivotItemFlex;
                            pItem.TableIndex = indexList[i];
                        }
                    }
                    else
                    {
                        // Setting SelectedIndex to -1 on a clash raises this handler again, but
                        // the check for -1 above stops it there.
                        bool alreadyUsed = false;
                        for (int i = 0; i < isecPivotTable.Properties.Count; i++)
                        {
                            IPivotItemFlex pItem = isecPivotTable.Properties[i] as IPivotItemFlex;
                            if (pItem.TableIndex == cbIndex)
                            {
                                alreadyUsed = true;
                            }
                        }
                        if (!alreadyUsed)
                        {
                            IPivotItemFlex pItem = isecPivotTable.Properties.Add() as IPivotItemFlex;
                            pItem.TableIndex = cbIndex;
                            Populate.AllComponents = isecPivotTable.Properties.ToArray();
                        }
                        else
                        {
                            cb.SelectedIndex = -1;
                            MessageBox.Show("This component has already been selected");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The callback is raised last, after Close and the forced repaint and message pumping, so
        /// listeners act once the popup is gone.
        /// </summary>
        private void button_Close_Click(object sender, EventArgs e)
        {
            this.SuspendLayout();
            Close();
            this.Hide();
            this.Update();
            this.Refresh();
            Application.DoEvents();
            this.ResumeLayout();
            TORRADOR_Callbacks.RaiseComponentSelectionEvent();
        }
        /// <summary>
        /// Removes only the last item, and returns without doing anything when Properties is empty.
        /// </summary>
        private void buttonDelete_OnClick(object sender, EventArgs e)
        {
            if (isecPivotTable.Properties.Count == 0)
                return;
            IPivotItemFlex lastItem = isecPivotTable.Properties[isecPivotTable.Properties.Count - 1] as IPivotItemFlex;
            bool lastItemIsInUse = false;
            // Each stored index has to be a valid position in Properties, or the indexer throws.
            // An item in use blocks the removal.
            for (int i = 0; i < currCompIndexes_ParentForm.Count; i++)
            {
                int index = currCompIndexes_ParentForm[i];
                IPivotItemFlex cItem = isecPivotTable.Properties[index] as IPivotItemFlex;
                if (lastItem.Equals(cItem))
                {
                    lastItemIsInUse = true;
                    break;
                }
            }
            if (!lastItemIsInUse)
            {
                // The row, its pList entry and the pivot item are removed together, which keeps
                // the three lists aligned. This happens only while cb_Selected and label_Selected
                // are both null.
                if (cb_Selected == null
                    && label_Selected == null)
                {
                    IGCPseudoRecord pRecord = pList[pList.Count - 1];
                    pRecord.RemoveRecord(table);
                    pList.RemoveAt(pList.Count - 1);
                    isecPivotTable.Properties.RemoveAt(isecPivotTable.Properties.Count - 1);
                }
                // Refreshed even when the null check above skipped the removal.
                Populate.AllComponents = isecPivotTable.Properties.ToArray();
            }
            else
            {
                MessageBox.Show("That component is still being used by the table");
            }
        }
        /// <summary>
        /// Reads the last item before any count check, so an empty Properties makes this indexing
        /// throw.
        /// </summary>
        private void buttonAdd_OnClick(object sender, EventArgs e)
        {
            IPivotItemFlex lastItem = isecPivotTable.Properties[isecPivotTable.Properties.Count - 1] as IPivotItemFlex;

            // At most 21 items are allowed; a click at 21 shows the warning instead.
            if (isecPivotTable.Properties.Count < 21)
            {
                int newItemTI = -1;
                // First fit: picks the lowest name index that no item uses, e.g. with 0, 1 and 3
                // in use it picks 2. If every index is taken, newItemTI stays -1.
                for (int i = 0; i < componentOptionsArray.Length; i++)
                {
                    bool currentTIIsUsed = false;
                    for (int j = 0; j < isecPivotTable.Properties.Count; j++)
                    {
                        IPivotItemFlex cItem = isecPivotTable.Properties[j] as IPivotItemFlex;
                        if (cItem.TableIndex == i)
                        {
                            currentTIIsUsed = true;
                            break;
                        }
                    }
                    if (!currentTIIsUsed)
                    {
                        newItemTI = i;
                        break;
                    }
                }

                table.SuspendLayout();

                IPivotItemFlex item = isecPivotTable.Properties.Add() as IPivotItemFlex;
                item.TableIndex = newItemTI;

                PseudoRecordCompSelect pseudoRecord = new PseudoRecordCompSelect(this, item);
                pList.Add(pseudoRecord);
                // The row position equals the new count, which matches updateTable's rows counted
                // from one; e.g. the fourth item goes to row 4.
                pseudoRecord.AddRecordToTable(isecPivotTable.Properties.Count, table);

                table.ResumeLayout();
                // Pumps pending messages so the new row is laid out and painted before
                // Populate.AllComponents is rebuilt.
                Application.DoEvents();

                Populate.AllComponents = isecPivotTable.Properties.ToArray();
            }
            else
            {
                MessageBox.Show("You have reached the maximum amount of components.", "Warning");
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// panel1 hosts the TableLayoutPanel created in init. Add, Delete and Apply (button_Close)
        /// are wired to their click handlers in InitializeComponent.
        /// </summary>
        private Panel panel1;
        private Button button_Close;
        private Button button_Add;
        private Button button_Delete;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_Add = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.button_Delete = new System.Windows.Forms.Button();
            this.Panel_TopBar.SuspendLayout();
            this.Panel_MainContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_MainContent
            // 
            this.Panel_MainContent.Controls.Add(this.button_Delete);
            this.Panel_MainContent.Controls.Add(this.button_Close);
            this.Panel_MainContent.Controls.Add(this.button_Add);
            this.Panel_MainContent.Controls.Add(this.panel1);
            // 
            // Button_closeButton
            // 
            this.Button_closeButton.FlatAppearance.BorderSize = 0;
            this.Button_closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.Visible = false;
            // 
            // Button_Maximize
            // 
            this.Button_Maximize.FlatAppearance.BorderSize = 0;
            this.Button_Maximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.Visible = false;
            // 
            // Button_Minimize
            // 
            this.Button_Minimize.FlatAppearance.BorderSize = 0;
            this.Button_Minimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Location = new System.Drawing.Point(39, 39);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(612, 325);
            this.panel1.TabIndex = 5;
            // 
            // button_Add
            // 
            this.button_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Add.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.button_Add.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.button_Add.Location = new System.Drawing.Point(10, 389);
            this.button_Add.Margin = new System.Windows.Forms.Padding(2);
            this.button_Add.Name = "button_Add";
            this.button_Add.Size = new System.Drawing.Size(100, 36);
            this.button_Add.TabIndex = 6;
            this.button_Add.Text = "Add";
            this.button_Add.UseVisualStyleBackColor = false;
            this.button_Add.Click += new System.EventHandler(this.buttonAdd_OnClick);
            // 
            // button_Close
            // 
            this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.button_Close.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.button_Close.Location = new System.Drawing.Point(576, 389);
            this.button_Close.Margin = new System.Windows.Forms.Padding(2);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(100, 36);
            this.button_Close.TabIndex = 7;
            this.button_Close.Text = "Apply";
            this.button_Close.UseVisualStyleBackColor = false;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // button_Delete
            // 
            this.button_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Delete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.button_Delete.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.button_Delete.Location = new System.Drawing.Point(124, 389);
            this.button_Delete.Margin = new System.Windows.Forms.Padding(2);
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.Size = new System.Drawing.Size(100, 36);
            this.button_Delete.TabIndex = 8;
            this.button_Delete.Text = "Delete";
            this.button_Delete.UseVisualStyleBackColor = false;
            this.button_Delete.Click += new System.EventHandler(this.buttonDelete_OnClick);
            // 
            // ComponentSelection_Popup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(688, 478);
            this.Name = "ComponentSelection_Popup";
            this.Panel_TopBar.ResumeLayout(false);
            this.Panel_TopBar.PerformLayout();
            this.Panel_MainContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
