/*
 * Edits the PD application parameters through text boxes and a check box, and shows a grid loaded
 * from a calibration table's array. OnContentChanged with a null object fills the controls from
 * the setup section, and OnContentCommit writes them back, using fixed fallbacks for numbers that
 * fail to parse. Tape length is shown and entered in a different unit from the one stored,
 * converted with reciprocal factors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations
{
    internal class UserControlPDCalTable : DeskContent
    {
        IDeviceApplication  iApp = null;

        private DbLabel     dbLabel1;
        private DbTextBox   dbTextBox1;
        private DbTextBox   dbTextBox2;
        private DbLabel     dbLabel2;
        private DbTextBox   dbTextBox3;
        private DbLabel     dbLabel3;
        private DbTextBox   dbTextBox4;
        private DbLabel     dbLabel4;
        private DbTextBox   dbTextBox5;
        private DbLabel     dbLabel5;
        private DbCheckBox  dbCheckBox1;
        private SectionGrid sectionGrid1;
        private DbTextBox   dbTextBox6;
        private DbLabel     dbLabel6;
        private IContainer  components = null;

        public UserControlPDCalTable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The application is taken from the table; with the parameterless constructor iApp stays
        /// null, so loading and committing parameters are skipped.
        /// </summary>
        public UserControlPDCalTable(IHybridSensorMoleComponentCalTable table)
        {
            iApp = table.App;
            InitializeComponent();

            sectionGrid1.OnContentLoad(table.Array);
        }

        #region Content Notifications
        /// <summary>
        /// Only a null object triggers reloading the parameter fields; the base handler runs in
        /// every case.
        /// </summary>
        public override void OnContentChanged(IDeviceObject pIObj)
        {
            if (pIObj == null)
            {
                if (iApp != null)
                {
                    IParametersPD pd = iApp[SectionCode.Setup_Application] as IParametersPD;
                    dbTextBox1.Text = pd.LongTapeRunTime;
                    dbTextBox2.Text = pd.MinAnalysisTime;
                    dbTextBox6.Text = pd.MaxAnalysisTime;
                    // The two factors are reciprocal: a stored 91440 shows as "300.00", and
                    // committing 300 multiplies by 304.8 to give 91440 again.
                    float f = pd.StdTapeLength * 0.0032808399f;
                    dbTextBox3.Text = f.ToString("F2");
                    dbTextBox4.Text = pd.DeltaStart.ToString();
                    dbTextBox5.Text = pd.MinMvForTape.ToString();

                    dbCheckBox1.Checked = pd.InhibitStreamReset;
                }
            }
            base.OnContentChanged(pIObj);
        }

        public override void OnContentCommit()
        {
            if (iApp != null)
            {
                IParametersPD pd = iApp[SectionCode.Setup_Application] as IParametersPD;
                pd.LongTapeRunTime = dbTextBox1.Text;
                pd.MinAnalysisTime = dbTextBox2.Text;
                pd.MaxAnalysisTime = dbTextBox6.Text;
                float f;
                // Unparsable entries fall back to 300 for tape length (stored as 91440), 100 for
                // DeltaStart and 600 for MinMvForTape. Convert.ToInt32 rounds to the nearest
                // integer.
                if (!float.TryParse(dbTextBox3.Text, out f)) f = 300;
                float t = f * 304.8f;
                pd.StdTapeLength = Convert.ToInt32(t);

                if (!float.TryParse(dbTextBox4.Text, out f)) f = 100;
                pd.DeltaStart = f;

                if (!float.TryParse(dbTextBox5.Text, out f)) f = 600;
                pd.MinMvForTape = f;

                pd.InhibitStreamReset = dbCheckBox1.Checked;
            }
            base.OnContentCommit();
        }

        /// <summary>
        /// Forwards the language change to each direct child that implements
        /// IObjectDatabaseCompliant, passing the stored application.
        /// </summary>
        public override void OnLanguageChange()
        {
            foreach (Control c in Controls)
                if (c is IObjectDatabaseCompliant)
                    ((IObjectDatabaseCompliant)c).OnLanguageChange(iApp);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.dbLabel1 = new DbLabel();
            this.dbTextBox1 = new DbTextBox();
            this.dbTextBox2 = new DbTextBox();
            this.dbLabel2 = new DbLabel();
            this.dbTextBox3 = new DbTextBox();
            this.dbLabel3 = new DbLabel();
            this.dbTextBox4 = new DbTextBox();
            this.dbLabel4 = new DbLabel();
            this.dbTextBox5 = new DbTextBox();
            this.dbLabel5 = new DbLabel();
            this.dbCheckBox1 = new DbCheckBox();
            this.sectionGrid1 = new SectionGrid();
            this.dbTextBox6 = new DbTextBox();
            this.dbLabel6 = new DbLabel();
            this.SuspendLayout();
            //
            // dbLabel1
            //
            this.dbLabel1.Location = new Point(0, 0);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = 197;
            this.dbLabel1.Size = new Size(240, 20);
            this.dbLabel1.TabIndex = 0;
            this.dbLabel1.Text = "Design";
            this.dbLabel1.TextAlign = ContentAlignment.MiddleRight;
            //
            // dbTextBox1
            //
            this.dbTextBox1.Location = new Point(247, 0);
            this.dbTextBox1.Name = "dbTextBox1";
            this.dbTextBox1.ObjectID = 197;
            this.dbTextBox1.Size = new Size(98, 20);
            this.dbTextBox1.TabIndex = 1;
            //
            // dbTextBox2
            //
            this.dbTextBox2.Location = new Point(247, 23);
            this.dbTextBox2.Name = "dbTextBox2";
            this.dbTextBox2.ObjectID = 198;
            this.dbTextBox2.Size = new Size(98, 20);
            this.dbTextBox2.TabIndex = 3;
            //
            // dbLabel2
            //
            this.dbLabel2.Location = new Point(0, 23);
            this.dbLabel2.Name = "dbLabel2";
            this.dbLabel2.ObjectID = 198;
            this.dbLabel2.Size = new Size(240, 20);
            this.dbLabel2.TabIndex = 2;
            this.dbLabel2.Text = "Design";
            this.dbLabel2.TextAlign = ContentAlignment.MiddleRight;
            //
            // dbTextBox3
            //
            this.dbTextBox3.Location = new Point(247, 69);
            this.dbTextBox3.Name = "dbTextBox3";
            this.dbTextBox3.ObjectID = 200;
            this.dbTextBox3.Size = new Size(98, 20);
            this.dbTextBox3.TabIndex = 5;
            //
            // dbLabel3
            //
            this.dbLabel3.Location = new Point(0, 69);
            this.dbLabel3.Name = "dbLabel3";
            this.dbLabel3.ObjectID = 200;
            this.dbLabel3.Size = new Size(240, 20);
            this.dbLabel3.TabIndex = 4;
            this.dbLabel3.Text = "Design";
            this.dbLabel3.TextAlign = ContentAlignment.MiddleRight;
            //
            // dbTextBox4
            //
            this.dbTextBox4.Location = new Point(247, 92);
            this.dbTextBox4.Name = "dbTextBox4";
            this.dbTextBox4.ObjectID = 201;
            this.dbTextBox4.Size = new Size(98, 20);
            this.dbTextBox4.TabIndex = 7;
            //
            // dbLabel4
            //
            this.dbLabel4.Location = new Point(0, 92);
            this.dbLabel4.Name = "dbLabel4";
            this.dbLabel4.ObjectID = 201;
            this.dbLabel4.Size = new Size(240, 20);
            this.dbLabel4.TabIndex = 6;
            this.dbLabel4.Text = "Design";
            this.dbLabel4.TextAlign = ContentAlignment.MiddleRight;
            //
            // dbTextBox5
            //
            this.dbTextBox5.Location = new Point(247, 115);
            this.dbTextBox5.Name = "dbTextBox5";
            this.dbTextBox5.ObjectID = 365;
            this.dbTextBox5.Size = new Size(98, 20);
            this.dbTextBox5.TabIndex = 9;
            //
            // dbLabel5
            //
            this.dbLabel5.Location = new Point(0, 115);
            this.dbLabel5.Name = "dbLabel5";
            this.dbLabel5.ObjectID = 365;
            this.dbLabel5.Size = new Size(240, 20);
            this.dbLabel5.TabIndex = 8;
            this.dbLabel5.Text = "Design";
            this.dbLabel5.TextAlign = ContentAlignment.MiddleRight;
            //
            // dbCheckBox1
            //
            this.dbCheckBox1.Location = new Point(3, 136);
            this.dbCheckBox1.Name = "dbCheckBox1";
            this.dbCheckBox1.ObjectID = 494;
            this.dbCheckBox1.RightToLeft = RightToLeft.Yes;
            this.dbCheckBox1.Size = new Size(256, 24);
            this.dbCheckBox1.TabIndex = 10;
            this.dbCheckBox1.Text = "Design";
            this.dbCheckBox1.UseVisualStyleBackColor = true;
            //
            // sectionGrid1
            //
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.sectionGrid1.BorderStyle = BorderStyle.Fixed3D;
            this.sectionGrid1.Location = new Point(0, 157);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new Size(691, 486);
            this.sectionGrid1.TabIndex = 11;
            //
            // dbTextBox6
            //
            this.dbTextBox6.Location = new Point(247, 46);
            this.dbTextBox6.Name = "dbTextBox6";
            this.dbTextBox6.ObjectID = 203;
            this.dbTextBox6.Size = new Size(98, 20);
            this.dbTextBox6.TabIndex = 13;
            //
            // dbLabel6
            //
            this.dbLabel6.Location = new Point(0, 46);
            this.dbLabel6.Name = "dbLabel6";
            this.dbLabel6.ObjectID = 203;
            this.dbLabel6.Size = new Size(240, 20);
            this.dbLabel6.TabIndex = 12;
            this.dbLabel6.Text = "Design";
            this.dbLabel6.TextAlign = ContentAlignment.MiddleRight;
            //
            // UserControlPDCalTable
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dbTextBox6);
            this.Controls.Add(this.dbLabel6);
            this.Controls.Add(this.sectionGrid1);
            this.Controls.Add(this.dbCheckBox1);
            this.Controls.Add(this.dbTextBox5);
            this.Controls.Add(this.dbLabel5);
            this.Controls.Add(this.dbTextBox4);
            this.Controls.Add(this.dbLabel4);
            this.Controls.Add(this.dbTextBox3);
            this.Controls.Add(this.dbLabel3);
            this.Controls.Add(this.dbTextBox2);
            this.Controls.Add(this.dbLabel2);
            this.Controls.Add(this.dbTextBox1);
            this.Controls.Add(this.dbLabel1);
            this.Name = "UserControlPDCalTable";
            this.Size = new Size(695, 646);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
