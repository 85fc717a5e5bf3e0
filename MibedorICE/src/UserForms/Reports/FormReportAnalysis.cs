/*
 * A report page that asks the device application for all analysis records, handing them to the
 * RxAnalysisData callback. Apart from that request and its display name, the designer part only
 * sets up the component container and font scaling.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Mibedor.ICE.Desktop;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;

using Mibedor.ICE.Consoles;
using Mibedor.ICE.UserForms.Decorations;
using Mibedor.ICE.UserForms.Attributes;

namespace Mibedor.ICE.UserForms.Reports
{
    class FormReportAnalysis : FormReportBase
    {
        private System.ComponentModel.IContainer components = null;

        public FormReportAnalysis()
        {
            InitializeComponent();
        }

        public override string ToString()
        {
            return Language.Name(0xFA, DeviceApp);
        }

        public override void ReadDevice()
        {
            // Nothing is requested while no device application is attached.
            if (DeviceApp != null)
                DeviceApp.RetrieveAllAnalysis(new OnRecieveAnalysisReportInfo(this.RxAnalysisData), 0);
        }

        #region Component Designer generated code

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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
