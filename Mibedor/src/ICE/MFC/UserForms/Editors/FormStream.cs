/*
 * Edits product streams and stream lockouts on one page, along with an equation-of-state choice
 * shown only when hybrid parameters exist. getParameters decides on each call whether they exist.
 * Load uses it to set the combo box and show its panel, and commit uses it to write the combo box
 * choice back after the base commit. The upper grid always takes the streams array, and the lower
 * grid takes the lockout array when that section exists.
 */
using System;
using System.Windows.Forms;
using Mibedor.ICE.MFC.UserForms.Attributes;
using static Mibedor.ICE.MFC.Services.DrawingTools;
using Mibedor.Devices;
using static Mibedor.Devices.Calculations.HCDP;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    /// <summary>
    /// One page edits both product streams and stream lockouts.
    /// </summary>
    [Section(new SectionCode[]{                 
                                SectionCode.Setup_Streams,
                                SectionCode.Setup_Stream_Lockout 
                              })
    ] 
    class FormStream : Desktop.DeskContent
    {
        private MFC.Decorations.Geometrics.SectionGrid sectionGrid1;
        private Splitter splitter1;
        private MFC.Decorations.Geometrics.SectionGrid sectionGrid2;
        private Panel panelHCDP;
        private ComboBox comboBoxEOS;
        private MFC.Decorations.DbLabel dbLabel1;
        private System.ComponentModel.IContainer components = null;

        public FormStream()
        {
            InitializeComponent();
            BackColor = IndexAreaBrush.Color;
            // The panel stays hidden until OnContentLoad finds hybrid parameters.
            panelHCDP.Visible = false;
            // The item order is part of the mapping. Index 0 is Peng_Robinson and index 1 is
            // Redlich_Kwong_Soave, both when loading and when committing.
            comboBoxEOS.Items.Add("Peng-Robinson");
            comboBoxEOS.Items.Add("Redlich-Kwong-Soave");
        }

        public override void OnContentLoad()
        {
            IParametersHybrid pH = getParameters();
            if (pH != null)
            {
                // Any method other than Peng_Robinson is shown as index 1.
                if (pH.EOS_Method == edbMethod.Peng_Robinson) comboBoxEOS.SelectedIndex = 0;
                else comboBoxEOS.SelectedIndex = 1;
                panelHCDP.Visible = true;
            }
            else panelHCDP.Visible = false;
            IProductStreams pBase = DeviceApp[SectionCode.Setup_Streams ] as IProductStreams;
            // The streams grid is loaded whether or not the hybrid panel is shown.
            sectionGrid1.OnContentLoad(pBase.Array);
             
            ILockouts pLO = DeviceApp[SectionCode.Setup_Stream_Lockout ] as ILockouts;
            // Devices without a lockout section get no lockout grid.
            if (pLO == null)
                sectionGrid2.Visible = false;
            else
            {
                sectionGrid2.OnContentLoad(pLO.Array);
                sectionGrid2.Visible = true;
            }

		}

        public override void OnContentCommit()
        {
            base.OnContentCommit();
            IParametersHybrid pH = getParameters();
            if (pH != null)
                pH.EOS_Method = (comboBoxEOS.SelectedIndex == 0) ? edbMethod.Peng_Robinson : edbMethod.Redlich_Kwong_Soave;
        }

        public override void OnUnitChange()
        {
            base.OnUnitChange();
            // A unit change refreshes only the streams grid. The lockout grid is left as it is.
            sectionGrid1.OnContentChanged(null);
        }

        public override string ToString()
        {
            return Language.Name(234, DeviceApp);
        }

        // Hybrid parameters exist only for ClassE devices whose option code contains "H". Null
        // hides the equation-of-state panel and skips its commit.
        private IParametersHybrid getParameters()
        {
            // The checks short-circuit in order, so a null or empty option code never reaches
            // Contains. Example: option code "AH" on a ClassE device returns the Setup_Application
            // section as IParametersHybrid, while the same code on any other class returns null.
            if (!string.IsNullOrEmpty(DeviceApp.DiscoveryInfo.ApplicationOptionCode))
                if (DeviceApp.DiscoveryInfo.ApplicationOptionCode.Contains("H"))
                    if (DeviceApp.Link.Class == DeviceClass.ClassE )
                        return DeviceApp[SectionCode.Setup_Application] as IParametersHybrid;
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Controls added last dock first. panelHCDP takes the top 26 pixels, sectionGrid1 stacks
        // under it and splitter1 under that, and sectionGrid2 fills the rest, so hiding panelHCDP
        // moves both grids up.
        private void InitializeComponent()
        {
            this.sectionGrid1 = new MFC.Decorations.Geometrics.SectionGrid();
            this.splitter1 = new Splitter();
            this.sectionGrid2 = new MFC.Decorations.Geometrics.SectionGrid();
            this.panelHCDP = new Panel();
            this.comboBoxEOS = new ComboBox();
            this.dbLabel1 = new MFC.Decorations.DbLabel();
            this.panelHCDP.SuspendLayout();
            this.SuspendLayout();
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = DockStyle.Top;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 26);
            this.sectionGrid1.Margin = new Padding(4);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(1151, 552);
            this.sectionGrid1.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.splitter1.BorderStyle = BorderStyle.Fixed3D;
            this.splitter1.Dock = DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, 578);
            this.splitter1.Margin = new Padding(4);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1151, 8);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // sectionGrid2
            // 
            this.sectionGrid2.AllowDrop = true;
            this.sectionGrid2.BorderStyle = BorderStyle.Fixed3D;
            this.sectionGrid2.Dock = DockStyle.Fill;
            this.sectionGrid2.Location = new System.Drawing.Point(0, 586);
            this.sectionGrid2.Margin = new Padding(4);
            this.sectionGrid2.Name = "sectionGrid2";
            this.sectionGrid2.Size = new System.Drawing.Size(1151, 326);
            this.sectionGrid2.TabIndex = 2;
            // 
            // panelHCDP
            // 
            this.panelHCDP.Controls.Add(this.comboBoxEOS);
            this.panelHCDP.Controls.Add(this.dbLabel1);
            this.panelHCDP.Dock = DockStyle.Top;
            this.panelHCDP.Location = new System.Drawing.Point(0, 0);
            this.panelHCDP.Margin = new Padding(4);
            this.panelHCDP.Name = "panelHCDP";
            this.panelHCDP.Size = new System.Drawing.Size(1151, 26);
            this.panelHCDP.TabIndex = 3;
            // 
            // comboBoxEOS
            // 
            this.comboBoxEOS.Dock = DockStyle.Left;
            this.comboBoxEOS.FormattingEnabled = true;
            this.comboBoxEOS.Location = new System.Drawing.Point(267, 0);
            this.comboBoxEOS.Margin = new Padding(4);
            this.comboBoxEOS.Name = "comboBoxEOS";
            this.comboBoxEOS.Size = new System.Drawing.Size(332, 24);
            this.comboBoxEOS.TabIndex = 1;
            // 
            // dbLabel1
            // 
            this.dbLabel1.BackColor = System.Drawing.Color.Black;
            this.dbLabel1.Dock = DockStyle.Left;
            this.dbLabel1.ForeColor = System.Drawing.Color.White;
            this.dbLabel1.Location = new System.Drawing.Point(0, 0);
            this.dbLabel1.Margin = new Padding(4, 0, 4, 0);
            this.dbLabel1.Name = "dbLabel1";
            this.dbLabel1.ObjectID = 285;
            this.dbLabel1.Padding = new Padding(0, 0, 7, 0);
            this.dbLabel1.Size = new System.Drawing.Size(267, 26);
            this.dbLabel1.TabIndex = 0;
            this.dbLabel1.Text = "Design";
            this.dbLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormStream
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.sectionGrid2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.sectionGrid1);
            this.Controls.Add(this.panelHCDP);
            this.Margin = new Padding(4);
            this.Name = "FormStream";
            this.Size = new System.Drawing.Size(1151, 912);
            this.panelHCDP.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
