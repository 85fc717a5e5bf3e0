/*
 * Analog output editor: a SectionGrid docked to fill the control, with its caption taken from
 * Language.Name for the current DeviceApp. The class puts nothing into the grid itself.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Attributes;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    [Section(SectionCode.Setup_Analog_Output)]
    internal class FormAnalogOutput : DeskContent
    {
        private SectionGrid sectionGrid1;

        private System.ComponentModel.IContainer components = null;

        public FormAnalogOutput()
        {
            InitializeComponent();
        }

        public override string ToString()
        {
            return Language.Name(217, DeviceApp);
        }

        /// <summary>
        /// InitializeComponent here never assigns components, so the null check always skips it and
        /// only the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.sectionGrid1.Size = new System.Drawing.Size(823, 510);
            this.sectionGrid1.TabIndex = 0;
            // 
            // FormAnalogOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Controls.Add(this.sectionGrid1);
            this.Name = "FormAnalogOutput";
            this.Size = new System.Drawing.Size(823, 510);
            this.ResumeLayout(false);

        }
    }
}
