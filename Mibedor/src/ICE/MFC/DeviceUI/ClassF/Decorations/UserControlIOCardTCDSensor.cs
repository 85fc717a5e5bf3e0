/*
 * A WinForms editor for a TCD sensor I/O card, built on UserControlIOCard. It shows a card-name
 * box, three mux-setting combo boxes stacked in docked rows, and a grid of analog input channels.
 * OnContentLoad copies the card's name, mux settings and analog input channels into these
 * controls. OnContentCommit writes the name and mux settings back to the card and reloads the
 * grid. Both methods act only when the base's iCard is an IAcanthaIOCardTCDSensor.
 */
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE.MFC.Decorations;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations.Geometrics;


namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    internal class UserControlIOCardTCDSensor : UserControlIOCard
    {
        private Panel panel2;
        private DbComboBox dbComboBoxMux1;
        private DbLabel dbLabelMux1;
        private Panel panel3;
        private DbComboBox dbComboBoxMux2;
        private DbLabel dbLabelMux2;
        private Panel panel4;
        private DbComboBox dbComboBoxMux3;
        private DbLabel dbLabelMux3;
        public SectionGrid sectionGridAnalogInputs;
        private DbTextBox dbTextBoxCardName;

        private bool isLoading = false;

        public UserControlIOCardTCDSensor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The card goes to the base constructor; the load and commit methods read it back through
        /// iCard.
        /// </summary>
        public UserControlIOCardTCDSensor(IAcanthaIOCardTCDSensor pICard) : base(pICard)
        {
            InitializeComponent();
            // The enum lists are filled only in this constructor; the parameterless constructor
            // leaves the three mux boxes empty.
            dbComboBoxMux1.SetEnum(typeof(edbMuxSetting));
            dbComboBoxMux2.SetEnum(typeof(edbMuxSetting));
            dbComboBoxMux3.SetEnum(typeof(edbMuxSetting));
        }


        /// <summary>
        /// Each panel row is 21 pixels high, at y 0, 21 and 42, and the grid starts at 63. The
        /// SetChildIndex calls bring each control to the front in turn, which stacks the top-docked
        /// rows from panel2 downward. The name box accepts at most 18 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.dbTextBoxCardName = new ICE.MFC.Decorations.DbTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dbComboBoxMux1 = new ICE.MFC.Decorations.DbComboBox();
            this.dbLabelMux1 = new ICE.MFC.Decorations.DbLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dbComboBoxMux2 = new ICE.MFC.Decorations.DbComboBox();
            this.dbLabelMux2 = new ICE.MFC.Decorations.DbLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.dbComboBoxMux3 = new ICE.MFC.Decorations.DbComboBox();
            this.dbLabelMux3 = new ICE.MFC.Decorations.DbLabel();
            this.sectionGridAnalogInputs = new ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // dbTextBoxCardName
            // 
            this.dbTextBoxCardName.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbTextBoxCardName.Location = new System.Drawing.Point(90, 0);
            this.dbTextBoxCardName.MaxLength = 18;
            this.dbTextBoxCardName.Name = "dbTextBoxCardName";
            this.dbTextBoxCardName.ObjectID = -1;
            this.dbTextBoxCardName.Size = new System.Drawing.Size(226, 20);
            this.dbTextBoxCardName.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dbComboBoxMux1);
            this.panel2.Controls.Add(this.dbLabelMux1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(506, 21);
            this.panel2.TabIndex = 4;
            // 
            // dbComboBoxMux1
            // 
            this.dbComboBoxMux1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbComboBoxMux1.FormattingEnabled = true;
            this.dbComboBoxMux1.Location = new System.Drawing.Point(90, 0);
            this.dbComboBoxMux1.Name = "dbComboBoxMux1";
            this.dbComboBoxMux1.ObjectID = -1;
            this.dbComboBoxMux1.Size = new System.Drawing.Size(146, 21);
            this.dbComboBoxMux1.TabIndex = 1;
            // 
            // dbLabelMux1
            // 
            this.dbLabelMux1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelMux1.Location = new System.Drawing.Point(0, 0);
            this.dbLabelMux1.Name = "dbLabelMux1";
            this.dbLabelMux1.ObjectID = 888;
            this.dbLabelMux1.Size = new System.Drawing.Size(90, 21);
            this.dbLabelMux1.TabIndex = 0;
            this.dbLabelMux1.Text = "Design";
            this.dbLabelMux1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.dbComboBoxMux2);
            this.panel3.Controls.Add(this.dbLabelMux2);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 21);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(506, 21);
            this.panel3.TabIndex = 5;
            // 
            // dbComboBoxMux2
            // 
            this.dbComboBoxMux2.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbComboBoxMux2.FormattingEnabled = true;
            this.dbComboBoxMux2.Location = new System.Drawing.Point(90, 0);
            this.dbComboBoxMux2.Name = "dbComboBoxMux2";
            this.dbComboBoxMux2.ObjectID = -1;
            this.dbComboBoxMux2.Size = new System.Drawing.Size(146, 21);
            this.dbComboBoxMux2.TabIndex = 1;
            // 
            // dbLabelMux2
            // 
            this.dbLabelMux2.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelMux2.Location = new System.Drawing.Point(0, 0);
            this.dbLabelMux2.Name = "dbLabelMux2";
            this.dbLabelMux2.ObjectID = 889;
            this.dbLabelMux2.Size = new System.Drawing.Size(90, 21);
            this.dbLabelMux2.TabIndex = 0;
            this.dbLabelMux2.Text = "Design";
            this.dbLabelMux2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.dbComboBoxMux3);
            this.panel4.Controls.Add(this.dbLabelMux3);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 42);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(506, 21);
            this.panel4.TabIndex = 6;
            // 
            // dbComboBoxMux3
            // 
            this.dbComboBoxMux3.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbComboBoxMux3.FormattingEnabled = true;
            this.dbComboBoxMux3.Location = new System.Drawing.Point(90, 0);
            this.dbComboBoxMux3.Name = "dbComboBoxMux3";
            this.dbComboBoxMux3.ObjectID = -1;
            this.dbComboBoxMux3.Size = new System.Drawing.Size(146, 21);
            this.dbComboBoxMux3.TabIndex = 1;
            // 
            // dbLabelMux3
            // 
            this.dbLabelMux3.Dock = System.Windows.Forms.DockStyle.Left;
            this.dbLabelMux3.Location = new System.Drawing.Point(0, 0);
            this.dbLabelMux3.Name = "dbLabelMux3";
            this.dbLabelMux3.ObjectID = 890;
            this.dbLabelMux3.Size = new System.Drawing.Size(90, 21);
            this.dbLabelMux3.TabIndex = 0;
            this.dbLabelMux3.Text = "Design";
            this.dbLabelMux3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sectionGridAnalogInputs
            // 
            this.sectionGridAnalogInputs.AllowDrop = true;
            this.sectionGridAnalogInputs.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGridAnalogInputs.Dock = System.Windows.Forms.DockStyle.Top;
            this.sectionGridAnalogInputs.Location = new System.Drawing.Point(0, 63);
            this.sectionGridAnalogInputs.Name = "sectionGridAnalogInputs";
            this.sectionGridAnalogInputs.Size = new System.Drawing.Size(506, 120);
            this.sectionGridAnalogInputs.TabIndex = 7;
            // 
            // UserControlIOCardTCDSensor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.sectionGridAnalogInputs);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Name = "UserControlIOCardTCDSensor";
            this.Size = new System.Drawing.Size(506, 228);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.panel4, 0);
            this.Controls.SetChildIndex(this.sectionGridAnalogInputs, 0);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public override void OnContentLoad()
        {
            // A card of any other type leaves the controls untouched.
            if ((iCard is IAcanthaIOCardTCDSensor))
            {
                IAcanthaIOCardTCDSensor Card = iCard as IAcanthaIOCardTCDSensor;
                dbTextBoxCardName.Text = Card.Name;
                // Mux0 to Mux2 on the card map to the combo boxes numbered 1 to 3.
                dbComboBoxMux1.SelectObject(Card.Mux0);
                dbComboBoxMux2.SelectObject(Card.Mux1);
                dbComboBoxMux3.SelectObject(Card.Mux2);

                // Only channels that are both analog and inputs are passed to the grid.
                sectionGridAnalogInputs.OnContentLoad(Card.GetChannels(edbChannelType.Analog, edbDataDirection.Input));
            }
        }

        public override void OnContentCommit()
        {
            if ((iCard is IAcanthaIOCardTCDSensor))
            {
                IAcanthaIOCardTCDSensor Card = iCard as IAcanthaIOCardTCDSensor;
                Card.Name = dbTextBoxCardName.Text;
                // The selected index is cast straight to edbMuxSetting, so list order must match
                // the enum's underlying values starting at zero; with nothing selected the index
                // is -1 and is stored cast as-is.
                Card.Mux0 = (edbMuxSetting)dbComboBoxMux1.SelectedIndex;
                Card.Mux1 = (edbMuxSetting)dbComboBoxMux2.SelectedIndex;
                Card.Mux2 = (edbMuxSetting)dbComboBoxMux3.SelectedIndex;

                // Committing reloads the analog input grid from the card rather than writing grid
                // values back, so grid edits reach the card only through whatever the grid itself
                // does.
                sectionGridAnalogInputs.OnContentLoad(Card.GetChannels(edbChannelType.Analog, edbDataDirection.Input));
            }
        }
    }
}
