/*
 * An editor page for the discrete-output setup section, made of a single fill-docked, drop-enabled
 * SectionGrid, with its caption taken from language entry 219 for the current device.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Mibedor.ICE.Resources;
using Mibedor.ICE.Components;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.UserForms.Attributes;
using Mibedor.ICE.Services;
using Mibedor.ICE.Desktop;

namespace Mibedor.ICE.UserForms.Editors
{
    [Section(SectionCode.Setup_Discrete_Output)]
    class FormEditDiscreteOutput : DeskContent
    {
        Mibedor.ICE.Desktop.Geometrics.SectionGrid sectionGrid1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The default constructor and the one that should be
        /// used with all new instances of this object.
        /// </summary>
        public FormEditDiscreteOutput()
        {
            // This call is required by the Windows Form Designer. :-)
            InitializeComponent();
        }

        #region Overidden Methods/Events ===================================================

        /// <summary>
        /// Give this Document Device User and Type Name for the Caption String
        /// </summary>
        /// <returns>String version</returns>
        public override string ToString()
        {
            return Language.Name(219, this.DeviceApp);
        }
        #endregion

        #region Windows Form Designer generated code ======================================

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent assigns components a new Container, so a disposing call releases
            // it before the base class cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a single grid docked to fill the page, with font-based scaling, sized
        /// to the page's 626 by 348 design size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sectionGrid1 = new Mibedor.ICE.Desktop.Geometrics.SectionGrid();
            this.SuspendLayout();
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 0);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(626, 348);
            this.sectionGrid1.TabIndex = 0;
            // 
            // FormEditDiscreteOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Controls.Add(this.sectionGrid1);
            this.Name = "FormEditDiscreteOutput";
            this.Size = new System.Drawing.Size(626, 348);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
