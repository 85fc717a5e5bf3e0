/*
 * Pairs a grid of monitored events with a description label and a property grid. Selecting a cell
 * calls _updatePropertyInfo with its row, which stores the row, shows the event's text in the
 * label and puts its MorphedObject into the property grid. Editing a property runs the same update
 * again for the stored row. isUpdate marks the selection-driven update so that the
 * property-changed handler skips it.
 */
using System.Windows.Forms;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    [Section(SectionCode.Setup_Monitored_Events )] 
    internal class FormSystemEvent : Desktop.DeskContent
    {
        private Splitter splitter1;
        private Label labelDesc;
        private PropertyGrid propertyGrid1;
        private MFC.Decorations.Geometrics.SectionGrid sectionGrid1;
        /// <summary>
        /// The value -1 means no row is selected yet. Negative rows leave the label and property
        /// grid unchanged.
        /// </summary>
        private int selRow = -1;
        /// <summary>
        /// This flag is set while a selection change repopulates the property grid, so a
        /// value-changed event raised meanwhile does not reload the row again.
        /// </summary>
        private bool isUpdate = false;
        private System.ComponentModel.IContainer components = null;

        public FormSystemEvent()
        {
            InitializeComponent();
            sectionGrid1.SelectedCellChanged += sectionGrid1_CellChanged;
        }

        /// <summary>
        /// Both constructors must hook SelectedCellChanged, or selecting a row would not fill the
        /// property grid.
        /// </summary>
        public FormSystemEvent( Desktop.BasketDevice basket) : base(basket)
        {
            InitializeComponent();
            sectionGrid1.SelectedCellChanged += sectionGrid1_CellChanged;
            
        }

        public override void OnContentLoad()
        {
            IMonitoredEvents pBase = DeviceApp [SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
            sectionGrid1.OnContentLoad( pBase.Array);
            base.OnContentLoad();
        }

        private void sectionGrid1_CellChanged(object sender, int row, int col)
        {
            isUpdate = true;
            _updatePropertyInfo(row);
            isUpdate = false;
        }

        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // After the user edits a value, the selected row is re-read so the label text reflects
            // the change.
            if (!isUpdate) 
                _updatePropertyInfo( selRow);
        }

        private void _updatePropertyInfo(int row)
        {
            // The row is stored before the sign check, so a negative row is remembered too, and a
            // later property edit calls back in with it and changes nothing.
            selRow = row;
            if (selRow >= 0)
            {
                IMonitoredEvents pBase = DeviceApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;
                // If the row is past the end of the event list or the section has no App, the
                // label and property grid are cleared.
                if (pBase != null && row < pBase.Array.Count && pBase.App != null)
                {
                    // Example: with 3 events, row 2 shows the third event, while row 3 fails the
                    // Count check and clears both controls.
                    ISystemEvent obj = pBase.Array[row];
                    labelDesc.Text = obj.ToString();
                    // The property grid edits MorphedObject rather than the event itself, while
                    // the label shows the event's ToString text.
                    propertyGrid1.SelectedObject = obj.MorphedObject;
                }
                else 
                {
                    labelDesc.Text = null;
                    propertyGrid1.SelectedObject = null; 
                }

            }
            
        }

        public override string ToString()
        {
            // Returns the text that Language.Name gives for a fixed index and the current
            // DeviceApp.
            return Language.Name(222, DeviceApp);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// sectionGrid1 is added last, so it docks left first. splitter1 (left by default) sits
        /// beside it, labelDesc spans the top of the remaining area and propertyGrid1 fills below
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitter1 = new Splitter();
            this.labelDesc = new Label();
            this.propertyGrid1 = new PropertyGrid();
            this.sectionGrid1 = new MFC.Decorations.Geometrics.SectionGrid();
            this.SuspendLayout();
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(368, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 514);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // labelDesc
            // 
            this.labelDesc.BorderStyle = BorderStyle.Fixed3D;
            this.labelDesc.Dock = DockStyle.Top;
            this.labelDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDesc.Location = new System.Drawing.Point(371, 0);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(352, 23);
            this.labelDesc.TabIndex = 2;
            this.labelDesc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(371, 23);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = PropertySort.NoSort;
            this.propertyGrid1.Size = new System.Drawing.Size(352, 491);
            this.propertyGrid1.TabIndex = 3;
            this.propertyGrid1.ToolbarVisible = false;
            this.propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = DockStyle.Left;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 0);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(368, 514);
            this.sectionGrid1.TabIndex = 4;
            // 
            // FormSystemEvent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.labelDesc);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.sectionGrid1);
            this.Name = "FormSystemEvent";
            this.Size = new System.Drawing.Size(723, 514);
            this.ResumeLayout(false);
        }
    }
}
