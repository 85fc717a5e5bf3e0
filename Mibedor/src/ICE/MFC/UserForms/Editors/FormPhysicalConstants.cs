/*
 * A desk content page filled by a single section grid that displays the device's physical
 * properties. OnContentLoad looks up the setup properties section, hands its property list to the
 * grid, and then lets the base class finish loading.
 */
using System.Windows.Forms;
using Mibedor.ICE.MFC.UserForms.Attributes;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    [Section(SectionCode.Setup_Properties )]
    class FormPhysicalConstants : Desktop.DeskContent
    {
        private MFC.Decorations.Geometrics.SectionGrid sectionGrid1;
        private System.ComponentModel.IContainer components = null;

        public FormPhysicalConstants()
        {
            InitializeComponent();
       }


        public override void OnContentLoad()
        {
            IPhysicalProperties pBase = DeviceApp[SectionCode.Setup_Properties] as IPhysicalProperties;
            sectionGrid1.OnContentLoad(pBase.Properties);
            base.OnContentLoad();
        }


        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // Only a null object is passed on to the grid; any other changed object is ignored
            // here.
            if (pIObj == null)
                sectionGrid1.OnContentChanged(pIObj);
        }

        public override string ToString()
        {
            return Language.Name(233, DeviceApp);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.sectionGrid1 = new MFC.Decorations.Geometrics.SectionGrid();
            this.SuspendLayout();
            // 
            // sectionGrid1
            // 
            this.sectionGrid1.AllowDrop = true;
            this.sectionGrid1.BorderStyle = BorderStyle.Fixed3D;
            this.sectionGrid1.Dock = DockStyle.Fill;
            this.sectionGrid1.Location = new System.Drawing.Point(0, 0);
            this.sectionGrid1.Name = "sectionGrid1";
            this.sectionGrid1.Size = new System.Drawing.Size(619, 489);
            this.sectionGrid1.TabIndex = 0;
            // 
            // FormPhysicalConstants
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Controls.Add(this.sectionGrid1);
            this.Name = "FormPhysicalConstants";
            this.Size = new System.Drawing.Size(619, 489);
            this.ResumeLayout(false);
        }
     }
}
