using System;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    /// <summary>
    /// SAPHIRE MX peak definition table
    /// </summary>
    /// <remarks>
    /// Table of Retention Times, Low, Middle and High Ranges 
    /// (falling in/out limits of the Component's compound peaks.)
    /// </remarks>
    internal class UserControlCalTablePD : Desktop.DeskContent
    {
        #region Non-GUI Members

        /// <summary>
        /// Set only by the normal-mode constructor; in designer mode it stays null and
        /// OnLanguageChange passes null on to the child controls.
        /// </summary>
        IDeviceApplication iApp = null;

        #endregion
        #region GUI Members

        private Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid sectionGrid1;
        private System.ComponentModel.IContainer components = null;

        #endregion
        #region Constructor/Dispose

        /// <summary>
        /// Designer Mode
        /// </summary>
        public UserControlCalTablePD()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Normal Mode
        /// </summary>
        public UserControlCalTablePD(IHybridSensorMoleComponentCalTable table)
        {
            // Reading table.App needs a non-null table, so the normal-mode constructor cannot take
            // null.
            iApp = table.App;
            InitializeComponent();
            // Must follow InitializeComponent, which is where sectionGrid1 is created.
            sectionGrid1.OnContentLoad(table.Array);
        }

        #endregion

        public override void OnContentChanged(Mibedor.Devices.IDeviceObject pIObj)
        {
            if (pIObj == null)
            {
                if (iApp != null)
                {
                }
            }

            base.OnContentChanged(pIObj);
        }

        public override void OnContentCommit()
        {
            if (iApp != null)
            {
            }

            base.OnContentCommit();
        }
        
        public override void OnLanguageChange()
        {
            // Only direct children are visited; a control nested deeper gets the language change
            // only if its parent passes it on.
            foreach (Control c in Controls)
                if (c is Mibedor.ICE.MFC.Decorations.IObjectDatabaseCompliant)
                    ((Mibedor.ICE.MFC.Decorations.IObjectDatabaseCompliant)c).OnLanguageChange(iApp);
        }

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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.sectionGrid1 = new Mibedor.ICE.MFC.Decorations.Geometrics.SectionGrid();
            this.SuspendLayout();
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 0);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(695, 646);
            this.sectionGrid1.TabIndex = 11;
            // 
            // UserControlCalTablePD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sectionGrid1);
            this.Name = "UserControlCalTablePD";
            this.Size = new System.Drawing.Size(695, 646);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
