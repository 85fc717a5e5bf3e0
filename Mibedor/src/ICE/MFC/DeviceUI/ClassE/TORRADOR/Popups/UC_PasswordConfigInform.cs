/*
 * Shows a fixed explanatory text and reports the user's choice back to the caller. The constructor
 * stores the callback; Continue passes true and Cancel passes false, each before the popup closes.
 */
using System;
using System.Windows.Forms;


using Mibedor.ICE;

using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.UserForms;
using Mibedor.ICE.MFC.UserForms.Popups;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    partial class UC_PasswordConfigInform : BasePopup
    {
        /// <summary>
        /// Set once by the constructor and invoked by both buttons, so it must be given before
        /// either button is clicked.
        /// </summary>
        PassConfigContinueDel callback = null;
        MainFormGC mainform = null;

        public UC_PasswordConfigInform(MainFormGC _mainForm, PassConfigContinueDel _callback)
        {
            InitializeComponent();
            this.mainform = _mainForm;

            callback = _callback;

            this.label_TopBarTitle.Text = "Setup Password Configuration";
        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void button_Continue_Click(object sender, EventArgs e)
        {
            // Hiding first keeps the popup off screen while the callback runs, before Close is
            // reached.
            this.Visible = false;
            callback.Invoke(true);
            this.Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            callback.Invoke(false);
            this.Close();
        }
    }
}
