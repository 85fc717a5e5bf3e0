/*
 * Drives a settings page for device user access: it shows the current access level and password
 * configuration in two combo boxes, enables or hides the password buttons to match, and sends
 * requests to change level, configuration or passwords through dg.UserAccess. The constructor
 * fills the combos from UserAccess and subscribes to change events. Combo selections go through
 * the handle_* and changePassConfig paths, which either apply a change directly or open a
 * UC_PasswordEntry or UC_PasswordConfig dialog whose delegate callback finishes the work. The
 * shared isLoading flag stops the code's own SelectedIndex writes from starting those paths again.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.Desktop;

using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;


namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    internal partial class UserControl_UserAccess : GCUserControl
    {
        /// <summary>
        /// While true, the two SelectedValueChanged handlers return without acting. It is raised
        /// around every SelectedIndex assignment this class makes itself, so only user picks start
        /// a change.
        /// </summary>
        private bool isLoading = false;

        /// <summary>
        /// Parameterless constructor: it only builds the controls, and leaves dg unassigned.
        /// </summary>
        public UserControl_UserAccess()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Working constructor: loads both combos and the button states from pForm.UserAccess, then
        /// wires events and hover effects. isLoading stays true for the whole body.
        /// </summary>
        public UserControl_UserAccess(MainFormGC pForm)
        {
            isLoading = true;
            InitializeComponent();
            // Only this constructor assigns dg. Every handler below reads level and configuration
            // through dg.UserAccess.
            dg = pForm;
            #region Password Enabled

            // The checkbox is for display only. Its Checked value is copied from UserAccess below
            // and after a reset, and its CheckedChanged handler does nothing.
            checkBox_PasswordEnabled.Enabled = false;
            #endregion
            
            //Populate Access Level Combo Box
             #region 
                comboBox_AccessLvl.Items.Clear();
                // Items are added in the enum's numeric order, because selections are converted
                // with (AccessLevel)SelectedIndex and (int)accessLvl. Reordering these items would
                // map the picks to the wrong levels.
                comboBox_AccessLvl.Items.Add("Operator");
                comboBox_AccessLvl.Items.Add("Technician");
                comboBox_AccessLvl.Items.Add("Factory");

                LocalEnums.LocalEnums.AccessLevel accessLvl = pForm.UserAccess.GetUserAccessLevel();

                // With NoAccess, no item is selected and the change handler is never attached, so
                // this combo cannot start a level change for that session.
                if (accessLvl != LocalEnums.LocalEnums.AccessLevel.NoAccess)
                {
                    comboBox_AccessLvl.SelectedIndex = (int)accessLvl;
                    // The handler is attached after SelectedIndex is set, so the initial selection
                    // does not raise it.
                    comboBox_AccessLvl.SelectedValueChanged += ComboBox_AccessLvl_SelectedValueChanged;
                }
            #endregion
             #region Populate Pass Config Combo Box

                comboBox_PassSettings.Items.Clear();
                // Index 0, 1 and 2 must match the PasswordConfiguration values Passwordless,
                // SinglePoint and MultiLevel, because of the casts in ChangePassSetting and
                // refreshPassConfigCb.
                comboBox_PassSettings.Items.Add("No Passwords");
                comboBox_PassSettings.Items.Add("1 Password");
                comboBox_PassSettings.Items.Add("Multiple Passwords");

                LocalEnums.LocalEnums.PasswordConfiguration passwordConfiguration = pForm.UserAccess.GetUserPasswordConfig();

                comboBox_PassSettings.SelectedIndex = (int)passwordConfiguration;

                comboBox_PassSettings.SelectedValueChanged += ComboBox_PassSettings_SelectedValueChanged;         
            #endregion
            // Both change events lead to updateUserAccess, so the buttons follow level or
            // configuration changes made by the dialogs. The call between the two subscriptions
            // sets the first button state.
            TORRADOR_Callbacks.AccessLvlChangedEvent += TORRADOR_Callbacks_AccessLvlChangedEvent;
                updateUserAccess();
            TORRADOR_Callbacks.PassConfigChangedEvent += TORRADOR_Callbacks_PassConfigChangedEvent;
            //Hook up custom button hover effects
            Populate.Button_HookUpHoverEffect(this.button_SetOperatorPass);
            Populate.Button_HookUpHoverEffect(this.button_SetTechPass);
            Populate.Button_HookUpHoverEffect(this.button_ResetPassConfig);
            Populate.Button_HookUpHoverEffect(this.button_SetFactoryPass);

            // Setting Checked here raises CheckedChanged, but that handler is empty.
            checkBox_PasswordEnabled.Checked = pForm.UserAccess.IsPasswordEnabled; 

            // From here on, SelectedValueChanged events count as user actions.
            isLoading = false;
        }

        /// <summary>
        /// The event argument is ignored. updateUserAccess reads both values from UserAccess again.
        /// </summary>
        private void TORRADOR_Callbacks_PassConfigChangedEvent(LocalEnums.LocalEnums.PasswordConfiguration configType)
        {
            updateUserAccess();
        }

        /// <summary>
        /// Same as the configuration handler: the level passed in is ignored, and the buttons are
        /// rebuilt from UserAccess.
        /// </summary>
        private void TORRADOR_Callbacks_AccessLvlChangedEvent(LocalEnums.LocalEnums.AccessLevel accessLevel)
        {
            updateUserAccess();
        }

        /// <summary>
        /// Runs after the password check opened by handlePassConfigChange, for a change that is not
        /// between SinglePoint and MultiLevel, for example MultiLevel to Passwordless. A failed
        /// check, or Cancel in the confirm box, leaves the configuration unchanged.
        /// </summary>
        private void changePassConfig_Callback(string passText, bool isSucess)
        {
            if (isSucess)
            {
                DialogResult dr = MessageBox.Show("Are you sure you want to make this change?", "Are you sure?", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                   
                    // The target is read from the combo when the callback runs, not captured
                    // earlier. The combo must still show the wanted entry at that moment.
                    // SetPasswordConfiguration receives null in place of a password list.
                    LocalEnums.LocalEnums.PasswordConfiguration confType =
                    (LocalEnums.LocalEnums.PasswordConfiguration)comboBox_PassSettings.SelectedIndex;
                    bool isSet = dg.UserAccess.SetPasswordConfiguration(confType, null);

                   
                }
            }
        }

        /// <summary>
        /// Receives the choice and passwords from UC_PasswordConfig, applies them, and reports the
        /// result.
        /// </summary>
        private void passwordConfig_Callback(LocalEnums.LocalEnums.PasswordConfiguration config, string pass1Txt,
            string pass2Txt)
        {
            setPasswordConfiguration(config, pass1Txt, pass2Txt);

            // Success is judged by reading the configuration back from UserAccess. The return
            // value of the set call is not used.
            if (dg.UserAccess.GetUserPasswordConfig() == config)
                MessageBox.Show("You have sucsussfully changed your password configuration.", "Success");
            else
                MessageBox.Show("Your password configuration could not be changed.", "Error");
            
        }

        /// <summary>
        /// Last step of the two-dialog password change. A message appears only on success, and a
        /// failure shows nothing here.
        /// </summary>
        private void setPassword_Callback(string passwordText, bool isSucess)
        {
            if (isSucess)
            {
                MessageBox.Show("You have sucessfully changed your password.", "Password Changed");
            }
        }

        /// <summary>
        /// Called after a level-raising password check. It resyncs the level combo whether or not
        /// the check passed, so a failed check puts back the old level.
        /// </summary>
        private void checkPassword_Callback(string passwordText, bool isSucess)
        {
            refreshAccessLevelCb();

        }

        /// <summary>
        /// Second step of the Technician password change: after the auth dialog succeeds, a
        /// PasswordSet dialog for the same level opens with setPassword_Callback. The Operator and
        /// Factory versions below differ only in the level passed.
        /// </summary>
        private void checkChgPassAuthTech_Callback(string passwordText, bool isSucess)
        {
            if (isSucess)
            {
                SetPasswordDelegate spDel = new SetPasswordDelegate(setPassword_Callback);
                UC_PasswordEntry uc_PassEntry = new UC_PasswordEntry(dg, spDel, LocalEnums.LocalEnums.PasswordAction.PasswordSet, LocalEnums.LocalEnums.AccessLevel.Technician);
                Misc.CenterDialog(uc_PassEntry);

            }
        }

        private void checkChgPassAuthOpr_Callback(string passwordText, bool isSucess)
        {
            if (isSucess)
            {
                SetPasswordDelegate spDel = new SetPasswordDelegate(setPassword_Callback);
                UC_PasswordEntry uc_PassEntry = new UC_PasswordEntry(dg, spDel, LocalEnums.LocalEnums.PasswordAction.PasswordSet, LocalEnums.LocalEnums.AccessLevel.Operator);
                Misc.CenterDialog(uc_PassEntry);

            }
        }

        private void checkChgPassAuthFac_Callback(string passwordText, bool isSucess)
        {
            if (isSucess)
            {
                SetPasswordDelegate spDel = new SetPasswordDelegate(setPassword_Callback);
                UC_PasswordEntry uc_PassEntry = new UC_PasswordEntry(dg, spDel, LocalEnums.LocalEnums.PasswordAction.PasswordSet, LocalEnums.LocalEnums.AccessLevel.Factory);
                Misc.CenterDialog(uc_PassEntry);

            }
        }

        /// <summary>
        /// Sets Visible, Enabled and, in some cases, the Text of the four action buttons for each
        /// (access level, password configuration) pair. Each branch sets its buttons' properties
        /// again, so the result does not depend on the previous state.
        /// </summary>
        private void updateUserAccess()
        {
            LocalEnums.LocalEnums.AccessLevel accessLevel = dg.UserAccess.GetUserAccessLevel();
            LocalEnums.LocalEnums.PasswordConfiguration passwordConfiguration = dg.UserAccess.GetUserPasswordConfig();

            // A pair with no matching branch, such as a configuration value outside the three
            // listed, leaves the buttons as they were.
            switch (accessLevel)
            {
                case LocalEnums.LocalEnums.AccessLevel.Operator:
                    if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel)
                    {
                        button_ResetPassConfig.Enabled = false;

                        button_SetOperatorPass.Visible = true;
                        button_SetOperatorPass.Enabled = true;

                        // The Technician button's text is set again in each branch where it shows,
                        // because the Factory and Special SinglePoint branches change it to "Set
                        // Password".
                        button_SetTechPass.Text = "Set Technician Password";
                        button_SetTechPass.Enabled = false; 
                        button_SetTechPass.Visible = true; 

                        button_SetFactoryPass.Enabled = false;
                        button_SetFactoryPass.Visible = false;

                        button_ResetPassConfig.Visible = false;
                    } else if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint)
                    {
                        // Operator with SinglePoint: every action button is hidden and disabled.
                        button_ResetPassConfig.Enabled = false;

                        button_SetOperatorPass.Visible = false;
                        button_SetOperatorPass.Enabled = false;

                        button_SetTechPass.Enabled = false; button_SetTechPass.Visible = false;

                        button_SetFactoryPass.Enabled = false;
                        button_SetFactoryPass.Visible = false;

                        button_ResetPassConfig.Visible = false;

                    }
                    else if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.Passwordless)
                    {
                        button_ResetPassConfig.Enabled = false;

                        // In Passwordless branches the Operator button is hidden, so its Enabled
                        // value has no visible effect.
                        button_SetOperatorPass.Visible = false;
                        button_SetOperatorPass.Enabled = true;

                        button_SetTechPass.Visible = false; button_SetTechPass.Enabled = false;

                        button_SetFactoryPass.Enabled = false;
                        button_SetFactoryPass.Visible = false;

                        button_ResetPassConfig.Visible = false;
                    }
                    break;
                // Technician can set the Operator and Technician passwords under MultiLevel and
                // SinglePoint. The Factory and reset buttons stay hidden for this level.
                case LocalEnums.LocalEnums.AccessLevel.Technician:
                    if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel)
                    {
                        button_ResetPassConfig.Enabled = false; 
                        
                        button_SetOperatorPass.Visible = true;
                        button_SetOperatorPass.Enabled = true;

                        button_SetTechPass.Text = "Set Technician Password";
                        button_SetTechPass.Enabled = true; button_SetTechPass.Visible = true; 

                        button_SetFactoryPass.Enabled = false; 
                        button_SetFactoryPass.Visible = false;


                        button_ResetPassConfig.Visible = false;

                    } else if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint)
                    {
                        button_ResetPassConfig.Enabled = false; 
                        
                        // Technician with SinglePoint: the Operator button shows here, and its
                        // click handler switches the configuration to MultiLevel instead of
                        // setting a password.
                        button_SetOperatorPass.Visible = true;
                        button_SetOperatorPass.Enabled = true;

                        button_SetTechPass.Text = "Set Technician Password";
                        button_SetTechPass.Enabled = true; button_SetTechPass.Visible = true;
            

                        button_SetFactoryPass.Enabled = false; button_SetFactoryPass.Visible = false;  

                        button_ResetPassConfig.Visible = false;
                    } else if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.Passwordless)
                    {
                       
                        button_ResetPassConfig.Enabled = false;

                        button_SetOperatorPass.Visible = false;
                        button_SetOperatorPass.Enabled = true;

                        button_SetTechPass.Visible = false; button_SetTechPass.Enabled = false;

                        button_SetFactoryPass.Enabled = false; 
                        button_SetFactoryPass.Visible = false;

                        button_ResetPassConfig.Visible = false;
                    }
                    break;
                // Factory shows the Factory and Reset buttons enabled under all three
                // configurations. This matches the Factory-or-higher check in
                // button_ResetPassConfig_Click.
                case LocalEnums.LocalEnums.AccessLevel.Factory:
                    if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel)
                    {
                        button_ResetPassConfig.Enabled = true; 
                        
                        button_SetOperatorPass.Visible = true;
                        button_SetOperatorPass.Enabled = true;

                        button_SetTechPass.Text = "Set Technician Password";
                        button_SetTechPass.Enabled = true; 
                        button_SetTechPass.Visible = true;
  
              

                        button_SetFactoryPass.Enabled = true; 
                        button_SetFactoryPass.Visible = true;


                        button_ResetPassConfig.Visible = true;
                    } else if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint)
                    {
                        button_ResetPassConfig.Enabled = true;

                        button_SetOperatorPass.Visible = false;
                        button_SetOperatorPass.Enabled = false;

                        // With SinglePoint, the Technician button is relabelled as the single
                        // password button, but its click still runs the Technician auth and set
                        // flow.
                        button_SetTechPass.Text = "Set Password";
                        button_SetTechPass.Enabled = true; 
                        button_SetTechPass.Visible = true;
                        

                        button_SetFactoryPass.Enabled = true; 
                        button_SetFactoryPass.Visible = true; 

                        button_ResetPassConfig.Visible = true;
                    }
                    else if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.Passwordless)
                    {
                       
                        button_SetOperatorPass.Visible = false;
                        button_SetOperatorPass.Enabled = true;

                        button_SetTechPass.Visible = false; 
                        button_SetTechPass.Enabled = false;

                        button_SetFactoryPass.Enabled = true;
                        button_SetFactoryPass.Visible = true;

                        button_ResetPassConfig.Enabled = true; 
                        button_ResetPassConfig.Visible = true;
                    }
                    break;
                // Special matches Factory, except that with SinglePoint the hidden Operator button
                // is left enabled.
                case LocalEnums.LocalEnums.AccessLevel.Special:
                    if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel)
                    {
                        button_ResetPassConfig.Enabled = true;

                        button_SetOperatorPass.Visible = true;
                        button_SetOperatorPass.Enabled = true;

                        button_SetTechPass.Text = "Set Technician Password";
                        button_SetTechPass.Enabled = true; button_SetTechPass.Visible = true;


                        button_SetFactoryPass.Enabled = true; button_SetFactoryPass.Visible = true;

                        button_ResetPassConfig.Visible = true;
                    }
                    else if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint)
                    {
                        button_ResetPassConfig.Enabled = true;

                        button_SetOperatorPass.Visible = false;
                        button_SetOperatorPass.Enabled = true;

                        button_SetTechPass.Text = "Set Password";
                        button_SetTechPass.Enabled = true; button_SetTechPass.Visible = true;
      

                        button_SetFactoryPass.Enabled = true; button_SetFactoryPass.Visible = true;

                        button_ResetPassConfig.Visible = true;
                    }
                    else if (passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.Passwordless)
                    {
                    
                        button_ResetPassConfig.Enabled = false;

                        button_SetOperatorPass.Visible = false;
                        button_SetOperatorPass.Enabled = true;

                        button_SetTechPass.Visible = false; button_SetTechPass.Enabled = false;

                        button_SetFactoryPass.Enabled = true;
                        button_SetFactoryPass.Visible = true;

                        button_ResetPassConfig.Visible = true;
                        button_ResetPassConfig.Enabled = true;

                    }
                    break; ;
                // NoAccess hides the Operator, Factory and Reset buttons. The Technician button is
                // only disabled, and keeps whatever Visible value it had before.
                case LocalEnums.LocalEnums.AccessLevel.NoAccess:

                    button_ResetPassConfig.Enabled = false;

                    button_SetOperatorPass.Visible = false;
                    button_SetOperatorPass.Enabled = false;

                    button_SetTechPass.Enabled = false;

                    button_SetFactoryPass.Enabled = false; button_SetFactoryPass.Visible = false;


                    button_SetOperatorPass.Visible = false;

                    button_ResetPassConfig.Visible = false;
                    break;


            }
        }

        //Refresh Comboboxes to refect the SDK

        private void refreshAccessLevelCb()
        {
            // Puts the level combo back to the level UserAccess reports, with isLoading raised so
            // the selection change does not start another level request.
            isLoading = true;
            LocalEnums.LocalEnums.AccessLevel accessLevel = dg.UserAccess.GetUserAccessLevel();
            // The enum value is used directly as the index. NoAccess, or a level with no matching
            // item, would give an index outside the three items, so this assumes a level that has
            // one.
            comboBox_AccessLvl.SelectedIndex = (int)accessLevel;
            isLoading = false;
        }

        private void refreshPassConfigCb()
        {
            // Same resync for the configuration combo, also under isLoading.
            isLoading = true;
            LocalEnums.LocalEnums.PasswordConfiguration passwordConfiguration = dg.UserAccess.GetUserPasswordConfig();

            comboBox_PassSettings.SelectedIndex = (int) passwordConfiguration;
            isLoading = false;
        }


        #region ComboBox_SelectedValueChanged

        /// <summary>
        /// The user-pick entry for configuration changes. Programmatic selections are filtered out
        /// by isLoading.
        /// </summary>
        private void ComboBox_PassSettings_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                ComboBox cb = sender as ComboBox;
                ChangePassSetting(cb);
            }
        }

        private void ChangePassSetting(System.Windows.Forms.ComboBox cb)
        {
            LocalEnums.LocalEnums.PasswordConfiguration pc = dg.UserAccess.GetUserPasswordConfig();
            // Converts the index to the enum: index 2, "Multiple Passwords", becomes the
            // MultiLevel value.
            LocalEnums.LocalEnums.PasswordConfiguration desPc = (LocalEnums.LocalEnums.PasswordConfiguration)cb.SelectedIndex;

            changePassConfig(pc, desPc);
        }

        /// <summary>
        /// Overload used by button_SetOperatorPass_Click to ask for a specific configuration
        /// without going through the combo.
        /// </summary>
        private void ChangePassSetting(LocalEnums.LocalEnums.PasswordConfiguration desiredConfig)
        {
            LocalEnums.LocalEnums.PasswordConfiguration pc = dg.UserAccess.GetUserPasswordConfig();
           
            changePassConfig(pc, desiredConfig);
        }

        /// <summary>
        /// Chooses the change flow from the current configuration pc, then always resyncs the
        /// combo. Whatever the dialogs do later reaches the buttons through the change events.
        /// </summary>
        private void changePassConfig(LocalEnums.LocalEnums.PasswordConfiguration pc, LocalEnums.LocalEnums.PasswordConfiguration desPc)
        {
            switch (pc)
            {
                case LocalEnums.LocalEnums.PasswordConfiguration.Passwordless:
                    // Starting from Passwordless, a change goes to the configuration dialog only
                    // if a different value was picked. Picking the same entry just resyncs.
                    if (pc != desPc) handlePassConfigChg_Passwordless(LocalEnums.LocalEnums.PasswordConfiguration.Passwordless, desPc);

                    refreshPassConfigCb();
                    break;
                case LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint:
                    // From SinglePoint or MultiLevel the handler runs even when desPc equals pc.
                    // The password check then leads to changePassConfig_Callback.
                    handlePassConfigChange(LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint, desPc);

                    refreshPassConfigCb();
                    break;
                case LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel:
                    handlePassConfigChange(LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel, desPc);

                    refreshPassConfigCb();
                    break;
            }
        }

        /// <summary>
        /// Starts a level change. The flow depends on the current password configuration, and the
        /// combo is resynced afterward so it shows the actual level.
        /// </summary>
        private void ComboBox_AccessLvl_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                ComboBox cb = sender as ComboBox;
                // Same index-to-enum rule as the configuration combo: index 1, "Technician",
                // becomes AccessLevel.Technician.
                LocalEnums.LocalEnums.AccessLevel desiredLvl = (LocalEnums.LocalEnums.AccessLevel) cb.SelectedIndex;
                LocalEnums.LocalEnums.AccessLevel accessLvl = dg.UserAccess.GetUserAccessLevel();
                LocalEnums.LocalEnums.PasswordConfiguration passwordConfiguration = dg.UserAccess.GetUserPasswordConfig();

                switch (passwordConfiguration)
                {
                    case LocalEnums.LocalEnums.PasswordConfiguration.Passwordless:
                        this.handle_Passwordless(accessLvl, desiredLvl);
                        // Resyncs right after the handler returns. Any level change applied later
                        // by a dialog callback shows up through checkPassword_Callback and the
                        // change events.
                        refreshAccessLevelCb( );
                        break;
                    case LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint:
                        this.handle_SinglePoint(accessLvl, desiredLvl);
                        refreshAccessLevelCb( );
                        break;
                    case LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel:
                        this.handle_MultiPoint(accessLvl, desiredLvl);
                        refreshAccessLevelCb( );
                        break;
                 
                }
            }
        }
        #endregion


        #region ButtonClicks


        /// <summary>
        /// Under Technician with SinglePoint, this button asks for a switch to MultiLevel.
        /// Otherwise it starts the Operator password change with an auth dialog.
        /// </summary>
        private void button_SetOperatorPass_Click(object sender, EventArgs e)
        {
            LocalEnums.LocalEnums.AccessLevel accessLvl = dg.UserAccess.GetUserAccessLevel();
            LocalEnums.LocalEnums.PasswordConfiguration passwordConfiguration = dg.UserAccess.GetUserPasswordConfig();

                // Only this pair changes the button's meaning. Factory and Special with
                // SinglePoint hide this button in updateUserAccess.
                if ((accessLvl == LocalEnums.LocalEnums.AccessLevel.Technician) &&
                    passwordConfiguration == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint)
                {
                    ChangePassSetting(LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel);
                }
                else
                {
                    // Step one of two: PasswordAuth for Operator. checkChgPassAuthOpr_Callback
                    // opens the PasswordSet dialog if auth succeeds.
                    SetPasswordDelegate spDel = new SetPasswordDelegate(checkChgPassAuthOpr_Callback);
                    UC_PasswordEntry uc_PassEntry = new UC_PasswordEntry(dg, spDel, LocalEnums.LocalEnums.PasswordAction.PasswordAuth, LocalEnums.LocalEnums.AccessLevel.Operator);
                    Misc.CenterDialog(uc_PassEntry);
                    
                }
               

           
        }

        /// <summary>
        /// Two-step change for the Technician password: an auth dialog first, then a set dialog
        /// opened by checkChgPassAuthTech_Callback.
        /// </summary>
        private void button_SetTechPass_Click(object sender, EventArgs e)
        {
            SetPasswordDelegate spDel = new SetPasswordDelegate(checkChgPassAuthTech_Callback);
            UC_PasswordEntry uc_PassEntry = new UC_PasswordEntry(dg, spDel, LocalEnums.LocalEnums.PasswordAction.PasswordAuth, LocalEnums.LocalEnums.AccessLevel.Technician);
            Misc.CenterDialog(uc_PassEntry);
        }

        /// <summary>
        /// Two-step change for the Factory password, in the same pattern with Factory as the level.
        /// </summary>
        private void button_SetFactoryPass_Click(object sender, EventArgs e)
        {
            SetPasswordDelegate spDel = new SetPasswordDelegate(checkChgPassAuthFac_Callback);
            UC_PasswordEntry uc_PassEntry = new UC_PasswordEntry(dg, spDel, LocalEnums.LocalEnums.PasswordAction.PasswordAuth, LocalEnums.LocalEnums.AccessLevel.Factory);
            Misc.CenterDialog(uc_PassEntry);
        }

        /// <summary>
        /// Resets all passwords and the configuration, then disconnects. It runs only at Factory
        /// level or higher, using the enum's numeric order, and only after the user confirms.
        /// </summary>
        private void button_ResetPassConfig_Click(object sender, EventArgs e)
        {
            LocalEnums.LocalEnums.AccessLevel accessLvl = dg.UserAccess.GetUserAccessLevel();
            if (accessLvl >= LocalEnums.LocalEnums.AccessLevel.Factory)
            {
                DialogResult dr = MessageBox.Show(
               "You are about to initiate the 'Reset Password Configuration' action. This will have the following effects:" +


              "\r\n\r\n1. Your Operator, Technician, and Factory-level passwords will all be reset." +


               "\r\n\n2. The password configuration will be reset to an 'unconfigured' state." +

               "\r\n\nAfter this action, the next time you connect to this device, you will be required to set up a new password configuration before you can proceed." +

               "\r\n\r\nPlease note: If you select 'OK', this application will immediately disconnect from the device after performing the reset." +

               "\r\n\r\nAre you sure you want to continue with resetting the password configuration?", "Do you want to Proceed?", MessageBoxButtons.OKCancel);

                if (dr == DialogResult.OK)
                {
                    // After the reset, the checkbox is updated from UserAccess and both combos are
                    // resynced before the disconnect call.
                    dg.UserAccess.ResetPasswordConfiguration();
                    checkBox_PasswordEnabled.Checked = dg.UserAccess.IsPasswordEnabled;

                    MessageBox.Show("Your device's password configuration has been reset. The application will now disconnect.", "Success");

                    this.refreshAccessLevelCb();
                    this.refreshPassConfigCb();

                    // Disconnecting is the final step. The confirm message warns the user about it
                    // beforehand.
                    dg.disconnectFromDevice();
                   
                }
            }
        }

        #endregion


        private void checkBox_PasswordEnabled_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles a configuration change when the current one is SinglePoint or MultiLevel. It
        /// requires Technician level or higher, then asks for the current level's password before
        /// anything changes.
        /// </summary>
        private void handlePassConfigChange(LocalEnums.LocalEnums.PasswordConfiguration currConfig, LocalEnums.LocalEnums.PasswordConfiguration desiredConfig)
        {

           
            LocalEnums.LocalEnums.AccessLevel accessLvl = dg.UserAccess.GetUserAccessLevel();
            if (accessLvl >= LocalEnums.LocalEnums.AccessLevel.Technician)
            {
                // Switching between SinglePoint and MultiLevel needs new passwords, so it goes on
                // to UC_PasswordConfig. Any other target, such as Passwordless or the current
                // value, goes to the confirm-and-set path in changePassConfig_Callback.
                if ((currConfig == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint &&
                 desiredConfig == LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel) ||
                ((currConfig == LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel &&
                  desiredConfig == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint)))

                {
                    SetPasswordDelegate spDel = new SetPasswordDelegate(changePassConfigAdditionalConfig);
                    UC_PasswordEntry uc_PassEntry = new UC_PasswordEntry(dg, spDel, LocalEnums.LocalEnums.PasswordAction.PasswordEntry, accessLvl);
                    Misc.CenterDialog(uc_PassEntry);


                }
                else
                {
                    SetPasswordDelegate spDel = new SetPasswordDelegate(changePassConfig_Callback);
                    // The dialog checks the password for the user's current level, not the level
                    // the new configuration would need.
                    UC_PasswordEntry uc_PassEntry = new UC_PasswordEntry(dg, spDel, LocalEnums.LocalEnums.PasswordAction.PasswordEntry, accessLvl);
                    Misc.CenterDialog(uc_PassEntry);
                }
                
            } else
            {
                MessageBox.Show("Your access level is too low to preform this action");
            }
        }

        /// <summary>
        /// After the password check, works out the other of the two password configurations again
        /// from UserAccess, rather than from the combo. It then opens UC_PasswordConfig, whose
        /// result goes to passwordConfig_Callback.
        /// </summary>
        private void changePassConfigAdditionalConfig(string passText, bool isSucess)
        {
            if (isSucess)
            {
                PassConfigDelegate setPc = new PassConfigDelegate(passwordConfig_Callback);
                // SinglePoint becomes MultiLevel. Any other current value, in practice MultiLevel,
                // becomes SinglePoint.
                LocalEnums.LocalEnums.PasswordConfiguration targetConfig =
                    dg.UserAccess.GetUserPasswordConfig() == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint
                        ? LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel
                        : LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint;
                UC_PasswordConfig uc_changePassConfig = new UC_PasswordConfig(dg, setPc,
                    targetConfig, LocalEnums.LocalEnums.PasswordConfigAction.ChangeConfig);
                Misc.CenterDialog(uc_changePassConfig);
            }
        }


        /// <summary>
        /// Leaving Passwordless opens the configuration dialog straight away, with no password
        /// prompt, unlike handlePassConfigChange.
        /// </summary>
        private void handlePassConfigChg_Passwordless(LocalEnums.LocalEnums.PasswordConfiguration currConfig, LocalEnums.LocalEnums.PasswordConfiguration desiredConfig)
        {
            // Acts only when currConfig is the enum's zero value and desiredConfig is not. The
            // only caller passes Passwordless and has already checked pc != desPc.
            if (currConfig == 0 && (desiredConfig != 0)) {

                PassConfigDelegate setPc = new PassConfigDelegate(passwordConfig_Callback);
                UC_PasswordConfig uc_changePassConfig = new UC_PasswordConfig(dg, setPc,
                    desiredConfig, LocalEnums.LocalEnums.PasswordConfigAction.ChangeConfig);
                Misc.CenterDialog(uc_changePassConfig);


            }

        }

        /// <summary>
        /// Builds the password array that SetPasswordConfiguration expects for each configuration.
        /// </summary>
        private void setPasswordConfiguration(LocalEnums.LocalEnums.PasswordConfiguration config, string pass1Txt, string pass2Txt)
        {
            if (config == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint)
            {
                    // SinglePoint sends one entry, taken from pass2Txt, and pass1Txt is ignored.
                    string[] pass2 = { pass2Txt };
                    dg.UserAccess.SetPasswordConfiguration(config, pass2);
                
            } else if (config == LocalEnums.LocalEnums.PasswordConfiguration.MultiLevel)
            {
                // MultiLevel sends both passwords, in the order pass1Txt then pass2Txt.
                string[] pass1 = { pass1Txt, pass2Txt };
                dg.UserAccess.SetPasswordConfiguration(config, pass1);
         
            }
            else
            {
                // Any other configuration, in practice Passwordless, sends a one-element array
                // whose only element is null.
                String[] pass1 = new string[1];
                dg.UserAccess.SetPasswordConfiguration(config, pass1);
            }
        }

  
      

       //*********************************************** Force Popups For Password Configurations ************************************/

       private void handle_Passwordless(LocalEnums.LocalEnums.AccessLevel currLvl, LocalEnums.LocalEnums.AccessLevel desiredLvl)
       {

                // In Passwordless mode, only Factory and Special need a password.
                // checkPassword_Callback then resyncs the combo, whether or not the check passed.
                if (desiredLvl == LocalEnums.LocalEnums.AccessLevel.Factory || desiredLvl == LocalEnums.LocalEnums.AccessLevel.Special)
                {

                        SetPasswordDelegate spDel = new SetPasswordDelegate(checkPassword_Callback);
                        UC_PasswordEntry uc_PassEntry = new UC_PasswordEntry(dg, spDel, LocalEnums.LocalEnums.PasswordAction.PasswordEntry, desiredLvl);
                        Misc.CenterDialog(uc_PassEntry);
                    
                }
                else
                {
                    // Lower levels apply at once, but moving down needs a confirmation, compared
                    // by enum order. For example, Technician to Operator asks first, and Operator
                    // to Technician does not.
                    if (desiredLvl < currLvl) {
                        DialogResult dr = MessageBox.Show("Are you sure you want to make this change? You may be limited in what you can do at this access level.", "Are you sure?", MessageBoxButtons.OKCancel);
                        if (dr == DialogResult.OK)
                        {
                            dg.UserAccess.SetUserAccessLevel(desiredLvl);
                        }
                    } else {
                        dg.UserAccess.SetUserAccessLevel(desiredLvl);
                    }
                    
                }
                
   

        }

       /// <summary>
       /// With SinglePoint, Operator is always reachable without a password. Technician is
       /// reachable without one only as a move down or to the same level, and every other move asks
       /// for the password.
       /// </summary>
       private void handle_SinglePoint(LocalEnums.LocalEnums.AccessLevel currLvl,
             LocalEnums.LocalEnums.AccessLevel desiredLvl)
       {

            LocalEnums.LocalEnums.PasswordConfiguration passwordConfiguration = dg.UserAccess.GetUserPasswordConfig();

            // Example: current Factory, desired Technician passes this test and gets a confirm
            // box. Current Operator, desired Technician fails it and opens the password dialog for
            // Technician.
            if (desiredLvl == LocalEnums.LocalEnums.AccessLevel.Operator ||
                (desiredLvl == LocalEnums.LocalEnums.AccessLevel.Technician && (desiredLvl <= currLvl)))
            {
                if (desiredLvl < currLvl)
                {
                    DialogResult dr = MessageBox.Show("Are you sure you want to make this change? You may be limited in what you can do at this access level.", "Are you sure?", MessageBoxButtons.OKCancel);
                    if (dr == DialogResult.OK)
                    {
                        dg.UserAccess.SetUserAccessLevel(desiredLvl);
                    }
                }
                else
                {
                    dg.UserAccess.SetUserAccessLevel(desiredLvl);
                }
            }
            else
            {
                SetPasswordDelegate spDel = new SetPasswordDelegate(checkPassword_Callback);
                UC_PasswordEntry uc_PassEntry = new UC_PasswordEntry(dg, spDel, LocalEnums.LocalEnums.PasswordAction.PasswordEntry, desiredLvl);
                Misc.CenterDialog(uc_PassEntry);

            }

       }

       /// <summary>
       /// With MultiLevel, any move to the same or a lower level needs only a confirmation, and any
       /// move up needs the target level's password.
       /// </summary>
       private void handle_MultiPoint(LocalEnums.LocalEnums.AccessLevel currLvl,
            LocalEnums.LocalEnums.AccessLevel desiredLvl)
       {
            // Picking the current level again also counts as a move down here, so it shows the
            // confirm box.
            if (desiredLvl <= currLvl)
            {
                DialogResult dr = MessageBox.Show("Are you sure you want to make this change? You may be limited in what you can do at this access level.", "Are you sure?", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    dg.UserAccess.SetUserAccessLevel(desiredLvl);
                }
                // This resyncs the combo here as well. The caller refreshes again right after.
                refreshAccessLevelCb();
            }
            else
            {
                SetPasswordDelegate spDel = new SetPasswordDelegate(checkPassword_Callback);
                UC_PasswordEntry uc_PassEntry = new UC_PasswordEntry(dg, spDel, LocalEnums.LocalEnums.PasswordAction.PasswordEntry, desiredLvl);
                Misc.CenterDialog(uc_PassEntry);

            }

       }

      

    }
}
