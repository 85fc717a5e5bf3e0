/*
 * Edits the device's monitored event list through a grid whose rows mirror iEvents.Array in order.
 * _fill rebuilds every row from the array and decides which buttons may act. Cell edits write
 * straight into the matching event. Add and Delete change the array and then call _fill again, so
 * rows and indexes line up. isLoading is set during each rebuild so the grid's change events don't
 * write back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    /// <summary>
    /// System Events Builder: the device's list of monitored events (Setup_Monitored_Events), one
    /// row per event with its classification and index; events are added, edited and deleted in
    /// place. Closing tells the pages through TORRADOR_Callbacks so they redraw their lists.
    /// </summary>
    internal class UserControl_SystemEvent_Popup : BasePopup
    {
        /// <summary>
        /// Null when the application has no monitored events section; the grid then stays empty and
        /// both buttons are off.
        /// </summary>
        private IMonitoredEvents iEvents;
        private DataGridView dataGridView_Events;
        private Button button_Add;
        private Button button_Delete;
        /// <summary>
        /// True only while _fill runs; CellValueChanged ignores changes made then.
        /// </summary>
        private bool isLoading = false;

        public UserControl_SystemEvent_Popup(Control owner, MainFormGC mainForm, string title)
        {
            iEvents = mainForm.IApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;

            this.dataGridView_Events = new DataGridView();
            this.button_Add = new Button();
            this.button_Delete = new Button();
            this.Panel_MainContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Events)).BeginInit();
            this.SuspendLayout();

            this.label_TopBarTitle.Text = title;
            this.Text = title;

            DataGridViewComboBoxColumn colEvent = new DataGridViewComboBoxColumn();
            colEvent.Name = "Event";
            colEvent.HeaderText = "Event";
            // ValueType and DataSource are the enum values, so a cell holds an edbClassification,
            // which CellValueChanged checks for before writing.
            colEvent.ValueType = typeof(DeviceEvents.edbClassification);
            colEvent.DataSource = Enum.GetValues(typeof(DeviceEvents.edbClassification));
            DataGridViewTextBoxColumn colIndex = new DataGridViewTextBoxColumn();
            colIndex.Name = "IndexOf";
            colIndex.HeaderText = "Index";
            // Typed as byte to match IndexOf; the cell's text is parsed again in CellValueChanged.
            colIndex.ValueType = typeof(byte);

            // Rows come and go only through the buttons, so every grid row has an event behind it.
            this.dataGridView_Events.AllowUserToAddRows = false;
            this.dataGridView_Events.AllowUserToDeleteRows = false;
            this.dataGridView_Events.BackgroundColor = Color.White;
            this.dataGridView_Events.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Events.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_Events.MultiSelect = false;
            this.dataGridView_Events.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView_Events.Location = new Point(10, 10);
            this.dataGridView_Events.Size = new Size(480, 300);
            this.dataGridView_Events.Name = "dataGridView_Events";
            this.dataGridView_Events.Columns.Add(colEvent);
            this.dataGridView_Events.Columns.Add(colIndex);
            this.dataGridView_Events.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView_Events_CellValueChanged);
            // Values the grid can't convert or show are dropped here instead of raising the grid's
            // default error dialog.
            this.dataGridView_Events.DataError += delegate (object sender, DataGridViewDataErrorEventArgs e) { e.Cancel = true; };

            this.button_Add.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button_Add.Location = new Point(10, 320);
            this.button_Add.Size = new Size(100, 32);
            this.button_Add.Name = "button_Add";
            this.button_Add.Text = "Add";
            this.button_Add.Click += new EventHandler(this.button_Add_Click);

            this.button_Delete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button_Delete.Location = new Point(120, 320);
            this.button_Delete.Size = new Size(100, 32);
            this.button_Delete.Name = "button_Delete";
            this.button_Delete.Text = "Delete";
            this.button_Delete.Click += new EventHandler(this.button_Delete_Click);

            this.Panel_MainContent.Controls.Add(this.dataGridView_Events);
            this.Panel_MainContent.Controls.Add(this.button_Add);
            this.Panel_MainContent.Controls.Add(this.button_Delete);
            this.ClientSize = new Size(500, this.Panel_TopBar.Height + 362);
            this.Panel_MainContent.Size = new Size(500, 362);
            this.Name = "UserControl_SystemEvent_Popup";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Events)).EndInit();
            this.Panel_MainContent.ResumeLayout(false);
            this.ResumeLayout(false);

            // Runs after EndInit and ResumeLayout, so the columns exist when rows are added.
            _fill();
        }

        private void _fill()
        {
            isLoading = true;
            // Rows are rebuilt from scratch. Row n shows iEvents.Array[n], which CellValueChanged
            // and Delete depend on.
            this.dataGridView_Events.Rows.Clear();
            if (iEvents != null)
            {
                for (int i = 0; i < iEvents.Array.Count; i++)
                {
                    ISystemEvent iEvt = iEvents.Array[i];
                    this.dataGridView_Events.Rows.Add(iEvt.Event, iEvt.IndexOf);
                }
                // Add needs an array that allows adds and still has room, with Count below Length.
                // For example, Length 10 holding 10 events turns Add off.
                this.button_Add.Enabled = iEvents.Array.CanAddItem && iEvents.Array.Count < iEvents.Array.Length;
                // Delete needs at least one event and an array that allows removal.
                this.button_Delete.Enabled = iEvents.Array.CanRemoveItem && iEvents.Array.Count > 0;
            }
            else
            {
                this.button_Add.Enabled = false;
                this.button_Delete.Enabled = false;
            }
            isLoading = false;
        }

        private void dataGridView_Events_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips rebuilds, a missing section, header cells (row -1) and any row beyond the
            // array.
            if (isLoading || iEvents == null || e.RowIndex < 0 || e.RowIndex >= iEvents.Array.Count) return;
            ISystemEvent iEvt = iEvents.Array[e.RowIndex];
            object value = this.dataGridView_Events.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (e.ColumnIndex == 0 && value is DeviceEvents.edbClassification)
                iEvt.Event = (DeviceEvents.edbClassification)value;
            else if (e.ColumnIndex == 1 && value != null)
            {
                byte b;
                // Text outside 0 to 255, such as "300" or "-1", fails TryParse and leaves IndexOf
                // as it was.
                if (byte.TryParse(value.ToString(), out b)) iEvt.IndexOf = b;
            }
        }

        private void button_Add_Click(object sender, EventArgs e)
        {
            // Reachable only while the button is enabled, which _fill allows only for a section
            // that can grow.
            iEvents.Array.Add();
            _fill();
        }

        private void button_Delete_Click(object sender, EventArgs e)
        {
            if (this.dataGridView_Events.CurrentRow == null) return;
            // The current row's index is the event's array index, because _fill adds rows in array
            // order.
            iEvents.Array.RemoveAt(this.dataGridView_Events.CurrentRow.Index);
            // The refill realigns the rows after the removal shifts later events down by one.
            _fill();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Base close handling runs first, then the pages are told so they can redraw their
            // lists.
            base.OnFormClosed(e);
            TORRADOR_Callbacks.Raise_SystmEventsPopupCloseEvent();
        }
    }
}
