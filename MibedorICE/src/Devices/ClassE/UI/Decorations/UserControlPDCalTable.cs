/*
 * Edits the application's PD parameters through labelled text boxes and a check box, above a grid
 * loaded with a calibration table's array. Values are copied from the parameters section into the
 * controls when content changes with no object, and written back on commit, with the standard tape
 * length converted between millimetres in storage and feet on screen. Only the constructor that
 * takes a table sets the application; without it, loading and committing leave the parameters
 * untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Desktop.DbControls;
using Mibedor.ICE.Desktop.Geometrics;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Devices.Abstract.Desktop;
using Mibedor.ICE.Devices.Abstract.UI.Decoration;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.UserForms;
using Mibedor.ICE.UserForms.Setup;

namespace Mibedor.ICE.Devices.ClassE.UI.Decorations
{
    #region Symbol: UserControlPDCalTable  - PD Process Backwards!
    [SymbolAttribute("D128869C-77ED-418B-93CE-7B88E2BEDF3F")]
    internal class UserControlPDCalTable : DeskContent
    {
        private DbLabel dbLabel1;
        private DbTextBox dbTextBox1;
        private DbTextBox dbTextBox2;
        private DbLabel dbLabel2;
        private DbTextBox dbTextBox3;
        private DbLabel dbLabel3;
        private DbTextBox dbTextBox4;
        private DbLabel dbLabel4;
        private DbTextBox dbTextBox5;
        private DbLabel dbLabel5;
        private DbCheckBox dbCheckBox1;
        private SectionGrid sectionGrid1;
        private DbTextBox dbTextBox6;
        private DbLabel dbLabel6;
        //
        private IDeviceApplication iApp = null;
        //
        private System.ComponentModel.IContainer components = null;
        #region Constructors
        public UserControlPDCalTable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The application is taken from the table before the designer builds the controls, and the
        /// grid is filled from the table's array afterwards.
        /// </summary>
        public UserControlPDCalTable(IHybridMoleComponentCalTable table)
        {
            iApp = table.App;
            //
            InitializeComponent();
            sectionGrid1.OnContentLoad(table.Array);
        }
        #endregion

        #region Registered
        #region IDeviceContentE_NE
        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // Fields are refreshed from the parameters only when no object is passed; any call is
            // still forwarded to the base class.
            if (pIObj == null)
            {
                if (iApp != null)
                {
                    IParametersPD ac = iApp[SectionCode.Setup_Application] as IParametersPD;
                    dbTextBox1.Text = ac.LongTapeRunTime;
                    dbTextBox2.Text = ac.MinAnalysisTime;
					dbTextBox6.Text = ac.MaxAnalysisTime;
                    // Example: a stored length of 91440 mm shows as 300.00 ft.
                    float ft = ac.StdTapeLength * 0.0032808399f;                      // 4/12/2020 mm -> ft, this should not be the manner in which the DB handles this value
                    dbTextBox3.Text = ft.ToString("F2");
                    dbTextBox4.Text = ac.DeltaStart.ToString();
                    dbTextBox5.Text = ac.MinMvForTape.ToString();
                    dbCheckBox1.Checked = ac.InhibitStreamReset;
                }
            }
            //
            base.OnContentChanged(pIObj);
        }
        #endregion

        #region IDeviceContentE_NE

        public override void OnContentCommit()
        {
            if (iApp != null)
            {
                IParametersPD ac = iApp[SectionCode.Setup_Application] as IParametersPD;
                // The time fields are stored as the raw text from their boxes, without any
                // parsing.
                ac.LongTapeRunTime = dbTextBox1.Text;
                ac.MinAnalysisTime = dbTextBox2.Text;
				ac.MaxAnalysisTime = dbTextBox6.Text;
                float ft;
                // Text that does not parse as a float in the current culture falls back to 300 ft,
                // which is stored as 91440 mm after the conversion below.
                if (!float.TryParse(dbTextBox3.Text, out ft))                                       // 4/12/2020 ft -> mm, this should not be the manner in which the DB handles this value
                    ft = 300;
                float mm = ft * 304.8f;
                // Convert.ToInt32 rounds to the nearest whole millimetre; for example 1.5 ft gives
                // 457.2 and is stored as 457.
                ac.StdTapeLength = Convert.ToInt32(mm);
                float value;
                // Unparsable text falls back to 100 for DeltaStart and to 600 for MinMvForTape.
                if (!float.TryParse(dbTextBox4.Text, out value))
                    value = 100;
                ac.DeltaStart = value;
                if (!float.TryParse(dbTextBox5.Text, out value))
                    value = 600;
                ac.MinMvForTape = value;
                ac.InhibitStreamReset = dbCheckBox1.Checked;
            }
            //
            base.OnContentCommit();
        }
        #endregion

        #region IDeviceContentE_NE
        public override void OnLanguageChange()
        {
            // Only direct children are visited, and each database-aware control receives the
            // stored application, which is null for an instance built without a table.
            foreach (Control ct in this.Controls)
                if (ct is IObjectDatabaseCompliant)
                    ((IObjectDatabaseCompliant)ct).OnLanguageChange(iApp);
        }
        #endregion
        #endregion

        #region Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: each label and text box pair shares one ObjectID and one row, with the
        /// box at y 46 placed between the second and third rows by position.
        /// </summary>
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
            this.dbTextBox6 = new global::Mibedor.ICE.Desktop.DbControls.DbTextBox();
            this.dbLabel6 = new global::Mibedor.ICE.Desktop.DbControls.DbLabel();
            this.SuspendLayout();
            // 
            // dbLabel1
            // 
            this.dbLabel1.Location = new System.Drawing.Point(0, 0);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = ((uint)(197u));
            this.dbLabel1.Size = new System.Drawing.Size(240, 20);
            this.dbLabel1.TabIndex = 0;
            this.dbLabel1.Text = "Design";
            this.dbLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dbTextBox1
            // 
            this.dbTextBox1.Location = new System.Drawing.Point(247, 0);
            this.dbTextBox1.Name = "dbTextBox1";
            this.dbTextBox1.ObjectID = ((uint)(197u));
            this.dbTextBox1.Size = new System.Drawing.Size(98, 20);
            this.dbTextBox1.TabIndex = 1;
            // 
            // dbTextBox2
            // 
            this.dbTextBox2.Location = new System.Drawing.Point(247, 23);
            this.dbTextBox2.Name = "dbTextBox2";
            this.dbTextBox2.ObjectID = ((uint)(198u));
            this.dbTextBox2.Size = new System.Drawing.Size(98, 20);
            this.dbTextBox2.TabIndex = 3;
            // 
            // dbLabel2
            // 
            this.dbLabel2.Location = new System.Drawing.Point(0, 23);
            this.dbLabel2.Name = "dbLabel2";
            this.dbLabel2.ObjectID = ((uint)(198u));
            this.dbLabel2.Size = new System.Drawing.Size(240, 20);
            this.dbLabel2.TabIndex = 2;
            this.dbLabel2.Text = "Design";
            this.dbLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dbTextBox3
            // 
            this.dbTextBox3.Location = new System.Drawing.Point(247, 69);
            this.dbTextBox3.Name = "dbTextBox3";
            this.dbTextBox3.ObjectID = ((uint)(200u));
            this.dbTextBox3.Size = new System.Drawing.Size(98, 20);
            this.dbTextBox3.TabIndex = 5;
            // 
            // dbLabel3
            // 
            this.dbLabel3.Location = new System.Drawing.Point(0, 69);
            this.dbLabel3.Name = "dbLabel3";
            this.dbLabel3.ObjectID = ((uint)(200u));
            this.dbLabel3.Size = new System.Drawing.Size(240, 20);
            this.dbLabel3.TabIndex = 4;
            this.dbLabel3.Text = "Design";
            this.dbLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dbTextBox4
            // 
            this.dbTextBox4.Location = new System.Drawing.Point(247, 92);
            this.dbTextBox4.Name = "dbTextBox4";
            this.dbTextBox4.ObjectID = ((uint)(201u));
            this.dbTextBox4.Size = new System.Drawing.Size(98, 20);
            this.dbTextBox4.TabIndex = 7;
            // 
            // dbLabel4
            // 
            this.dbLabel4.Location = new System.Drawing.Point(0, 92);
            this.dbLabel4.Name = "dbLabel4";
            this.dbLabel4.ObjectID = ((uint)(201u));
            this.dbLabel4.Size = new System.Drawing.Size(240, 20);
            this.dbLabel4.TabIndex = 6;
            this.dbLabel4.Text = "Design";
            this.dbLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dbTextBox5
            // 
            this.dbTextBox5.Location = new System.Drawing.Point(247, 115);
            this.dbTextBox5.Name = "dbTextBox5";
            this.dbTextBox5.ObjectID = ((uint)(365u));
            this.dbTextBox5.Size = new System.Drawing.Size(98, 20);
            this.dbTextBox5.TabIndex = 9;
            // 
            // dbLabel5
            // 
            this.dbLabel5.Location = new System.Drawing.Point(0, 115);
            this.dbLabel5.Name = "dbLabel5";
            this.dbLabel5.ObjectID = ((uint)(365u));
            this.dbLabel5.Size = new System.Drawing.Size(240, 20);
            this.dbLabel5.TabIndex = 8;
            this.dbLabel5.Text = "Design";
            this.dbLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dbCheckBox1
            // 
            this.dbCheckBox1.Location = new System.Drawing.Point(3, 136);
            this.dbCheckBox1.Name = "dbCheckBox1";
            this.dbCheckBox1.ObjectID = ((uint)(494u));
            this.dbCheckBox1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.dbCheckBox1.Size = new System.Drawing.Size(256, 24);
            this.dbCheckBox1.TabIndex = 10;
            this.dbCheckBox1.Text = "Design";
            this.dbCheckBox1.UseVisualStyleBackColor = true;
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 157);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(691, 486);
            this.sectionGrid1.TabIndex = 11;
            // 
            // dbTextBox6
            // 
            this.dbTextBox6.Location = new System.Drawing.Point(247, 46);
            this.dbTextBox6.Name = "dbTextBox6";
            this.dbTextBox6.ObjectID = ((uint)(203u));
            this.dbTextBox6.Size = new System.Drawing.Size(98, 20);
            this.dbTextBox6.TabIndex = 13;
            // 
            // dbLabel6
            // 
            this.dbLabel6.Location = new System.Drawing.Point(0, 46);
            this.dbLabel6.Name = "dbLabel6";
            this.dbLabel6.ObjectID = ((uint)(203u));
            this.dbLabel6.Size = new System.Drawing.Size(240, 20);
            this.dbLabel6.TabIndex = 12;
            this.dbLabel6.Text = "Design";
            this.dbLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // UserControlPDCalTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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
            this.Size = new System.Drawing.Size(695, 646);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    #endregion
}
