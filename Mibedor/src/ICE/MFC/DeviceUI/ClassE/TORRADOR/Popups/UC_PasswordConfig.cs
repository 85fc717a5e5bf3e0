using System;
using System.Drawing;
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
    partial class UC_PasswordConfig : BasePopup
    {

        // Callback to provide value back to caller
        PassConfigDelegate callbackDel = null;
        private LocalEnums.LocalEnums.PasswordConfiguration selectedConfig = LocalEnums.LocalEnums.PasswordConfiguration.Passwordless;
        private LocalEnums.LocalEnums.PasswordConfigAction PasswordConfigAction = LocalEnums.LocalEnums.PasswordConfigAction.Unset;
        MainFormGC mainForm = null;


        /// <summary>
        /// Order matters: the combo is filled and its index set before the change handler is
        /// attached, so the initial selection raises no event and update is called directly
        /// instead. _del must not be null, because Apply invokes it without a check, and _mainForm
        /// is dereferenced on Cancel.
        /// </summary>
        public UC_PasswordConfig(MainFormGC _mainForm, PassConfigDelegate _del, LocalEnums.LocalEnums.PasswordConfiguration desiredConfig, LocalEnums.LocalEnums.PasswordConfigAction _configAction)
        {
            InitializeComponent();
            mainForm = _mainForm;
            this.PasswordConfigAction = _configAction;

            this.label_TopBarTitle.Text = "Password Setup";
            this.label_MessageDisplay.ForeColor = Color.Black;
            this.label_MessageDisplay.Text = String.Empty;

            // Setup the callback
            callbackDel = _del;

            // Set the ComboBox to what the Current Passwords should be
            setupComboboxOptions(desiredConfig);

            // Make you register a change
            comboBox_PassConfig.SelectedValueChanged += new EventHandler(ComboBox_PassConfig_SelectedValueChanged);

            // Change UI depending on current profile
            update((LocalEnums.LocalEnums.PasswordConfiguration)comboBox_PassConfig.SelectedIndex);

            // Mask the password fields
            setupTextHide();

            // Only the initial setup shows a prompt. For other actions the message label stays
            // empty until Apply reports an error.
            if (this.PasswordConfigAction == LocalEnums.LocalEnums.PasswordConfigAction.InitialConfig)
            {
                this.label_MessageDisplay.Text = "● Please select a password configuration type.";
            }
        }

        /// <summary>
        /// Used for the initial setup where the device will be setup with No Passwords.
        /// </summary>
        private void setupComboboxOptions()
        {
            this.comboBox_PassConfig.Items.Clear();
            this.comboBox_PassConfig.Items.Add("No Passwords");
            this.comboBox_PassConfig.Items.Add("1 Password");
            this.comboBox_PassConfig.Items.Add("Multiple Passwords");

            this.comboBox_PassConfig.SelectedIndex = 0;
        }

        /// <summary>
        /// Used to setup the combo box to a Password Configuration that currently exists on the device.
        /// This should be whatever the Profile is on the device.
        /// </summary>
        /// <param name="pc"></param>
        private void setupComboboxOptions(LocalEnums.LocalEnums.PasswordConfiguration pc)
        {
            // Items are cleared first so a repeated call does not duplicate them. Their order must
            // follow the enum, because the change handler casts SelectedIndex straight to
            // PasswordConfiguration.
            this.comboBox_PassConfig.Items.Clear();
            this.comboBox_PassConfig.Items.Add("No Passwords");
            this.comboBox_PassConfig.Items.Add("1 Password");
            this.comboBox_PassConfig.Items.Add("Multiple Passwords");

            switch (pc)
            {
                case LocalEnums.LocalEnums.PasswordConfiguration.Passwordless:
                    this.comboBox_PassConfig.SelectedIndex = 0;
                    break;

                case LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint:
                    this.comboBox_PassConfig.SelectedIndex = 1;
                    break;

                case LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel:
                    this.comboBox_PassConfig.SelectedIndex = 2;
                    break;

                // Any value without a case falls back to No Passwords.
                default:
                    this.comboBox_PassConfig.SelectedIndex = 0;
                    break;
            }
        }


        /// <summary>
        /// Secure the entry fields.
        /// </summary>
        private void setupTextHide()
        {
            // Masking is set here in code, not in the designer, so the designer file shows these
            // as plain text boxes.
            this.textBox_OperatorPass.PasswordChar = '●';
            this.textBox_TechPass.PasswordChar = '●';

            this.textBox_ConfOprPass.PasswordChar = '●';
            this.textBox_ConfTechPass.PasswordChar = '●';
        }

        /// <summary>
        /// Handle Password Configuration change.
        /// This change also changes the UI fields that are relevant for the new config type.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_PassConfig_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            LocalEnums.LocalEnums.PasswordConfiguration desPc = (LocalEnums.LocalEnums.PasswordConfiguration)cb.SelectedIndex;
            update(desPc);
        }

        /// <summary>
        /// Update the UI to match desired password config.
        /// </summary>
        /// <param name="desPc"></param>
        private void update(LocalEnums.LocalEnums.PasswordConfiguration desPc)
        {
            // A value with no case here changes nothing, leaving the fields and selectedConfig as
            // they were.
            switch (desPc)
            {
                case LocalEnums.LocalEnums.PasswordConfiguration.Passwordless:
                    handlePassConfigChg_Passwordless();
                    break;

                case LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint:
                    handlePassConfigChg_Single();
                    break;

                case LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel:
                    handlePassConfigChg_Multi();
                    break;
            }
        }

        /// <summary>
        /// Update UI for Password Config.
        /// -- No Password.
        /// </summary>
        private void handlePassConfigChg_Passwordless()
        {
            // All four entry fields are hidden, but any text already typed stays in the boxes.
            this.label_OperatorPass.Visible = false;
            this.textBox_OperatorPass.Visible = false;
            this.label_ConfOprPass.Visible = false;
            this.textBox_ConfOprPass.Visible = false;

            // The technician label text is reset in every mode so each mode leaves it the same.
            this.label_TechPass.Text = "Technician Password";
            this.label_TechPass.Visible = false;
            this.textBox_TechPass.Visible = false;
            this.label_ConfTechPass.Visible = false;
            this.textBox_ConfTechPass.Visible = false;

            // Apply reads this field, not the combo, so every handler must set it.
            selectedConfig = LocalEnums.LocalEnums.PasswordConfiguration.Passwordless;
        }

        /// <summary>
        /// Update UI for Password Config.
        /// -- Single Password.
        /// </summary>
        private void handlePassConfigChg_Single()
        {
            this.label_OperatorPass.Visible = false;
            this.textBox_OperatorPass.Visible = false;
            this.label_ConfOprPass.Visible = false;
            this.textBox_ConfOprPass.Visible = false;

            this.label_TechPass.Visible = true;
            this.textBox_TechPass.Visible = true;
            this.label_TechPass.Text = "Technician Password";
            this.label_ConfTechPass.Visible = true;
            this.textBox_ConfTechPass.Visible = true;

            selectedConfig = LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint;
        }

        /// <summary>
        /// Update UI for Password Config.
        /// -- Multiple Passwords.
        /// </summary>
        private void handlePassConfigChg_Multi()
        {
            this.label_OperatorPass.Visible = true;
            this.textBox_OperatorPass.Visible = true;
            this.label_ConfOprPass.Visible = true;
            this.textBox_ConfOprPass.Visible = true;

            this.label_TechPass.Text = "Technician Password";
            this.label_TechPass.Visible = true;
            this.textBox_TechPass.Visible = true;
            this.label_ConfTechPass.Visible = true;
            this.textBox_ConfTechPass.Visible = true;

            selectedConfig = LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel;
        }


        /// <summary>
        /// Take the values on the UI to update the profile.
        /// First check to make sure:
        ///     a) That the fields are validation.
        ///     b) The typed password matches the confirmed password.
        /// If so, provide this data back to the caller.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Apply_Click(object sender, EventArgs e)
        {
            // Both pairs must match before either length is checked, so a mismatch is reported
            // even when a length is also out of range.
            if (selectedConfig == LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel)
            {
                // String == is an ordinal, case-sensitive comparison with no trimming, so a
                // trailing space makes two entries differ.
                if (this.textBox_OperatorPass.Text == this.textBox_ConfOprPass.Text  &&
                    this.textBox_TechPass.Text == this.textBox_ConfTechPass.Text)
                {
                    // Check passwords for valid range.
                    if (checkValidPass(this.textBox_OperatorPass.Text) && checkValidPass(this.textBox_TechPass.Text))
                    {
                        // The callback runs before Close and receives the operator text, then the
                        // technician text. On any error the popup stays open so the entries can be
                        // corrected.
                        callbackDel.Invoke(selectedConfig, this.textBox_OperatorPass.Text, this.textBox_TechPass.Text);
                        this.Close();
                    }
                    else
                    {
                        this.label_MessageDisplay.ForeColor = Color.Red;
                        this.label_MessageDisplay.Text = "● Invalid Entry, password must be between 4-12 characters";
                    }
                }
                else
                {
                    this.label_MessageDisplay.ForeColor = Color.Red;
                    this.label_MessageDisplay.Text = "● The passwords you entered don't match";
                }
            }
            else if (selectedConfig == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint)
            {
                // Single mode checks only the technician pair. The operator boxes are hidden and
                // not validated.
                if (this.textBox_TechPass.Text == this.textBox_ConfTechPass.Text)
                {
                    // Check passwords for valid range.
                    if (checkValidPass(this.textBox_TechPass.Text))
                    {
                        callbackDel.Invoke(selectedConfig, this.textBox_OperatorPass.Text, this.textBox_TechPass.Text);
                        this.Close();
                    }
                    else
                    {
                        this.label_MessageDisplay.ForeColor = Color.Red;
                        this.label_MessageDisplay.Text = "● Invalid Entry, password must be between 4-12 characters";
                    }
                }
                else
                {
                    this.label_MessageDisplay.ForeColor = Color.Red;
                    this.label_MessageDisplay.Text = "● The passwords you entered don't match";
                }
            }
            else
            {
                // Else, there was no password, just pass up the configuration so that it can be changed back.
                callbackDel.Invoke(selectedConfig, null, null);
                this.Close();
            }
        }

        /// <summary>
        /// Cancel the operation. However, if the device logged in and then User cancell, 
        /// we must do a double check of the device and make sure the device gets logged out and Local MFC
        /// is cleaned up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Disconnects only when password info exists and protection is off. With no info, or
            // with protection on, the popup just closes. Cancel never invokes the callback, so the
            // caller receives no result.
            if (mainForm.IApp.DevicePasswordInfo != null)
            {
                if (mainForm.IApp.DevicePasswordInfo.IsPasswordProtectEnabled == false)
                {
                    mainForm.disconnectFromDevice();
                }
            }
            this.Close();
        }

        /// <summary>
        /// Check to see if Password is valid.
        /// </summary>
        /// <param name="passwordTxt"></param>
        /// <returns></returns>
        private bool checkValidPass(string passwordTxt)
        {
            // Accepts 4 to 12 characters inclusive, so "abc" (3) and any 13-character entry fail
            // while "abcd" and 12 characters pass. Length counts UTF-16 units, and whitespace
            // counts toward it.
            if (String.IsNullOrEmpty(passwordTxt) == false &&
                passwordTxt.Length >= 4 &&
                passwordTxt.Length < 13)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Display information about the different password configuration options.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxInfo_Click(object sender, EventArgs e)
        {
            string msg = String.Empty;

            msg =  "Password Configuration Options" + "\n\n\n" +
                   "Passwordless - This option means that no password is required to connect to the device." + "\n\n" +
                   "Single - Choosing this option means that you can access the device as an operator but technician privileges require a password. " + "\n\n" +
                   "Multiple - Choosing this option means that both operator and technician privileges require their password." + "\n\n";
            
            // Opens a separate message popup. The combo selection and the entries are left
            // untouched.
            UC_UserMessage uc = new UC_UserMessage(mainForm, msg, "Password Configuration Options");
            UserForms.Decorations.Misc.CenterDialog(uc);
        }

    }
}
