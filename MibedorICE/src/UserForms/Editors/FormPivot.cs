/*
 * An editor page for the pivot-table setup section. When its content loads, it fetches the
 * device's pivot-table section and hands that section's item collection to an anchored
 * SectionGrid, which does the display and editing. The caption comes from language entry 229 for
 * the current device.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Mibedor.ICE.Resources;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Templates;
using Mibedor.ICE.Desktop.Geometrics;
using Mibedor.ICE.UserForms.Attributes;
using Mibedor.ICE.Utility;
using Mibedor.ICE.Desktop;


namespace Mibedor.ICE.UserForms.Editors
{
	/// <summary>
    /// EBI Pivot Data Builder (Page of Editor)
	/// </summary>
	[Section(SectionCode.Setup_Pivot_Table)]
	class FormPivot : DeskContent
	{
        SectionGrid sectionGrid1;
        private System.ComponentModel.IContainer components = null;

		public FormPivot()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        #region Device Content Overides ====================================================

        /// <summary>
        /// Handle the OnContentLoad event.
        /// </summary>
        public override void OnContentLoad()
        {
            // The section is looked up by its code and cast to IPivotTable; only its PivotItems
            // collection goes to the grid.
            IPivotTable iPivot = this.DeviceApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
            sectionGrid1.OnContentLoad(iPivot.PivotItems);
        }

        /// <summary>
        /// Give this Document Device User and Type Name for the Caption String
        /// </summary>
        /// <returns>String version</returns>
        public override string ToString()
        {
            return Language.Name(229, this.DeviceApp);
        }

        #endregion

#region Windows Form Designer generated code ======================================

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is never assigned in this class, so only the base class disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout: the grid is anchored on all four sides at a 3 by 30 offset rather than
        /// docked, so it grows with the page.
        /// </summary>
        private void InitializeComponent()
        {
            this.sectionGrid1 = new Mibedor.ICE.Desktop.Geometrics.SectionGrid();
            this.SuspendLayout();
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.Location = new System.Drawing.Point(3, 30);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(554, 490);
            this.sectionGrid1.TabIndex = 2;
            // 
            // FormPivot
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.sectionGrid1);
            this.Name = "FormPivot";
            this.Size = new System.Drawing.Size(562, 526);
            this.ResumeLayout(false);

        }
#endregion
    }
}
