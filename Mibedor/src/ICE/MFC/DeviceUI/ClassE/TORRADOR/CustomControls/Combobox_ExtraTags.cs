using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls
{
    /// <summary>
    /// ComboBox with a second tag slot, so that two pieces of context can travel with the control.
    /// </summary>
    public class Combobox_ExtraTags : ComboBox
    {
        private Object _tag2;

        public Object Tag2
        {
            get { return _tag2; }
            set { _tag2 = value; }
        }

        /// <summary>
        /// Designer container that Dispose releases. It is created in InitializeComponent, so it is
        /// not null after construction.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// The constructor must call InitializeComponent so that components exists before Dispose
        /// runs.
        /// </summary>
        public Combobox_ExtraTags()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on explicit disposal, never from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call must run on every path so that the native ComboBox handle is released.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

    }
}
