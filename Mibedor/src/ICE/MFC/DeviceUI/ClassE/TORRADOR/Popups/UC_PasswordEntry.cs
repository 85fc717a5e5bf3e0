/*
 * A popup collects a password and, depending on the PasswordAction passed to its constructor,
 * either stores a new password for an access level, checks the entry against the main form's
 * UserAccess, or offers a passwordless login. The three constructors set the title, whether the
 * confirm field shows, the passwordless button and the prompt. The Enter button and the Enter key
 * in the password box both run submit, which reports the outcome through the SetPasswordDelegate
 * as a value plus a success flag and closes the popup on success. Cancel closes it without calling
 * the delegate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    internal class UC_PasswordEntry : BasePopup
    {
        /// <summary>
        /// Supplies UserAccess for every check and store, and disconnectFromDevice for Cancel. It
        /// is dereferenced without a null check, and showPasswordlessEntryBtn already uses it
        /// during construction.
        /// </summary>
        private MainFormGC mainForm = null;
        /// <summary>
        /// Called as (value, success). Success passes the entered text, or null in
        /// OfflinePassEntry. Failure passes an empty string, or null in OfflinePassEntry.
        /// </summary>
        private SetPasswordDelegate passwordDelegate;
        private LocalEnums.LocalEnums.PasswordAction passwordAction;
        /// <summary>
        /// Only the second constructor assigns this. Popups built with the other constructors keep
        /// the enum's default value, which still feeds setUserMessage and the PasswordSet branch of
        /// submit.
        /// </summary>
        private LocalEnums.LocalEnums.AccessLevel desiredLevel;
        /// <summary>
        /// Set only by the second constructor. In PasswordAuth mode, submit does nothing unless
        /// this is true.
        /// </summary>
        private bool usingDesiredAccess = false;

        private Mibedor.Devices.Hardware.Password offlinePasswordInfo = null;

        private System.Windows.Forms.TextBox textBox_ConfPass;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.Windows.Forms.Label label_ConfPass;
        private System.Windows.Forms.Label label_Password;
        private System.Windows.Forms.Button button_Apply;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label_UserMsg;
        private System.Windows.Forms.Button button_NoPassword;
        private System.ComponentModel.IContainer components = null;

        public UC_PasswordEntry(MainFormGC _mainForm, SetPasswordDelegate _callback, LocalEnums.LocalEnums.PasswordAction _passwordAction)
        {
            InitializeComponent();
            this.mainForm = _mainForm;

            // Only the password box is hooked, so pressing Enter in the confirm box does not
            // submit.
            this.textBox_Password.KeyDown += UC_PasswordEntry_KeyDown;

            this.label_UserMsg.Text = string.Empty;
            this.label_TopBarTitle.Text = "Set Password";
            passwordDelegate = _callback;
            passwordAction = _passwordAction;

            // These single-entry modes need no confirmation, so the confirm field is hidden.
            // PasswordSet keeps it visible for the match check in submit.
            if(this.passwordAction == LocalEnums.LocalEnums.PasswordAction.PasswordEntry ||
                this.passwordAction == LocalEnums.LocalEnums.PasswordAction.LogIn ||
                this.passwordAction == LocalEnums.LocalEnums.PasswordAction.PasswordAuth)
            {
                label_TopBarTitle.Text = "Authorization";
                if(passwordAction == LocalEnums.LocalEnums.PasswordAction.LogIn)
                    label_TopBarTitle.Text = "User Log In";

                this.textBox_ConfPass.Visible = false;
                this.label_ConfPass.Visible = false;
            }
            else if( this.passwordAction == LocalEnums.LocalEnums.PasswordAction.OfflinePassEntry ) {
                this.label_TopBarTitle.Text = "Authorization";
                this.textBox_ConfPass.Visible = false;
                this.label_ConfPass.Visible = false;
            }

            // Must run after passwordAction is assigned, because showPasswordlessEntryBtn reads
            // that field.
            this.button_NoPassword.Visible = showPasswordlessEntryBtn();
            // The prompt is built here while desiredLevel still holds its default value.
            setUserMessage();

            this.textBox_Password.PasswordChar = '●';
            this.textBox_ConfPass.PasswordChar = '●';
        }

        /// <summary>
        /// Records a target access level. setUserMessage can then name the level, and submit checks
        /// against it.
        /// </summary>
        public UC_PasswordEntry(MainFormGC _mainForm, SetPasswordDelegate _callback, LocalEnums.LocalEnums.PasswordAction _passwordAction, LocalEnums.LocalEnums.AccessLevel _desiredLvl)
        {
            InitializeComponent();
            this.mainForm = _mainForm;

            this.textBox_Password.KeyDown += UC_PasswordEntry_KeyDown;

            this.label_UserMsg.Text = string.Empty;
            this.desiredLevel = _desiredLvl;
            usingDesiredAccess = true;
            
            this.label_TopBarTitle.Text = "Set Password";
            passwordDelegate = _callback;
            passwordAction = _passwordAction;

            

            // This constructor has no OfflinePassEntry branch, so in that mode the confirm field
            // stays visible here.
            if (this.passwordAction == LocalEnums.LocalEnums.PasswordAction.PasswordEntry ||
                this.passwordAction == LocalEnums.LocalEnums.PasswordAction.LogIn ||
                this.passwordAction == LocalEnums.LocalEnums.PasswordAction.PasswordAuth)
            {
                label_TopBarTitle.Text = "Authorization";
                if (passwordAction == LocalEnums.LocalEnums.PasswordAction.LogIn)
                    label_TopBarTitle.Text = "User Log In";

                this.textBox_ConfPass.Visible = false;
                this.label_ConfPass.Visible = false;
            }

            this.button_NoPassword.Visible = showPasswordlessEntryBtn();
            setUserMessage();

            this.textBox_Password.PasswordChar = '●';
            this.textBox_ConfPass.PasswordChar = '●';
        }

        /// <summary>
        /// Always hides the confirm field whatever the action is. It writes a fixed prompt instead
        /// of calling setUserMessage.
        /// </summary>
        public UC_PasswordEntry(MainFormGC _mainForm, SetPasswordDelegate _callback, LocalEnums.LocalEnums.PasswordAction _passwordAction, Mibedor.Devices.Hardware.Password password)
        {
            InitializeComponent();
            this.mainForm = _mainForm;

            this.textBox_Password.KeyDown += UC_PasswordEntry_KeyDown;

            this.label_UserMsg.Text = string.Empty;
            this.label_TopBarTitle.Text = "User Access";
            passwordDelegate = _callback;
            passwordAction = _passwordAction;
            this.offlinePasswordInfo = password;

            textBox_ConfPass.Visible = false;
            label_ConfPass.Visible = false;
            this.label_UserMsg.ForeColor = Color.Black;
            this.label_UserMsg.Text = "● Please Enter Password";

            this.button_NoPassword.Visible = showPasswordlessEntryBtn();

            this.textBox_Password.PasswordChar = '●';
            this.textBox_ConfPass.PasswordChar = '●';
        }

        #region Custom Methods
        /// <summary>
        /// Returns true only for LogIn when the configuration is SinglePoint. OfflinePassEntry
        /// returns false before UserAccess is queried.
        /// </summary>
        private bool showPasswordlessEntryBtn()
        {
            if (this.passwordAction != LocalEnums.LocalEnums.PasswordAction.OfflinePassEntry)
            {
                LocalEnums.LocalEnums.PasswordConfiguration userProtect = mainForm.UserAccess.GetUserPasswordConfig();

                //If, the user protection is set to: Single Point and the
                //menu item protection level, is set to user...then show the btn.
                if (userProtect == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint && passwordAction == LocalEnums.LocalEnums.PasswordAction.LogIn)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the prompt from the action and desiredLevel. For example, PasswordAuth with
        /// Technician gives "● Please Enter Technician Password or Higher".
        /// </summary>
        private void setUserMessage()
        {
            string FinalPrompt = string.Empty;
            FinalPrompt = "Password";

            // LogIn keeps the default "Password" prompt regardless of level.
            if (passwordAction == LocalEnums.LocalEnums.PasswordAction.LogIn)
            {
                FinalPrompt = "Password";
            }
            else if (passwordAction == LocalEnums.LocalEnums.PasswordAction.PasswordAuth)
            {
                if (desiredLevel == LocalEnums.LocalEnums.AccessLevel.Operator)
                   FinalPrompt = "Operator Password or Higher";
                else if (desiredLevel == LocalEnums.LocalEnums.AccessLevel.Technician)
                   FinalPrompt = "Technician Password or Higher";
                else if (desiredLevel == LocalEnums.LocalEnums.AccessLevel.Factory)
                   FinalPrompt = "Factory Password or Higher";
            }
            else if (passwordAction == LocalEnums.LocalEnums.PasswordAction.PasswordSet)
            {
                FinalPrompt = "New Password";
            }
            else
            {
                // This branch covers PasswordEntry, OfflinePassEntry and any other action. If
                // desiredLevel matches none of the three levels, the prompt stays "Password".
                if (desiredLevel == LocalEnums.LocalEnums.AccessLevel.Operator)
                    FinalPrompt = "Operator Password";
                else if (desiredLevel == LocalEnums.LocalEnums.AccessLevel.Technician)
                    FinalPrompt = "Technician Password";
                else if (desiredLevel == LocalEnums.LocalEnums.AccessLevel.Factory)
                    FinalPrompt = "Factory Password";
            }

            this.label_UserMsg.ForeColor = Color.Black;
            this.label_UserMsg.Text = "● Please Enter " + FinalPrompt;
        }
        #endregion

        #region Events
        private void button_Apply_Click(object sender, EventArgs e)
        {
            submit();
        }

        /// <summary>
        /// Each branch closes the dialog only on its own success path. PasswordSet stays open
        /// when the fields are empty or differ.
        /// </summary>
        private void submit()
        {

            // A password is stored only when it is non-empty and both fields match. Otherwise the
            // user is warned and the dialog stays open.
            if (this.passwordAction == LocalEnums.LocalEnums.PasswordAction.PasswordSet)
            {
                string pass = string.Empty;

                if (!string.IsNullOrEmpty(textBox_Password.Text) && this.textBox_Password.Text == this.textBox_ConfPass.Text)
                {
                    pass = textBox_Password.Text;

                    // The target level chooses which setter receives the password.
                    if (this.desiredLevel == LocalEnums.LocalEnums.AccessLevel.Operator)
                    {
                        this.mainForm.UserAccess.SetOperatorPassword(pass);
                    }
                    else if (this.desiredLevel == LocalEnums.LocalEnums.AccessLevel.Technician)
                    {
                        this.mainForm.UserAccess.SetTechnicianPassword(pass);
                    }
                    else if (this.desiredLevel == LocalEnums.LocalEnums.AccessLevel.Factory)
                    {
                        this.mainForm.UserAccess.SetFactoryPassword(pass);
                    }
                    else
                    {
                        // After this box, control still continues to the callback below with
                        // success true.
                        MessageBox.Show("Error", "Error");
                    }
                }
                else
                {
                    this.label_UserMsg.ForeColor = Color.Red;
                    this.label_UserMsg.Text = "● Invalid Password";
                    return;
                }
                
                // The caller receives the stored password before the popup closes.
                passwordDelegate.Invoke(pass, true);
                Close();
               
            }
            else if (this.passwordAction == LocalEnums.LocalEnums.PasswordAction.PasswordAuth)
            {
                // Without a desired level, this branch returns with no callback and leaves the
                // popup open.
                if (usingDesiredAccess == true)
                {
                    // Unlike the other branches, there is no empty-text guard here, so an empty
                    // entry is still passed to CheckPassAuthorization.
                    if (this.mainForm.UserAccess.CheckPassAuthorization(textBox_Password.Text, desiredLevel))
                    {
                        Close();
                        passwordDelegate.Invoke(textBox_Password.Text, true);

                    }
                    else
                    {
                        // Each failed attempt notifies the caller and leaves the popup open for
                        // another try.
                        passwordDelegate.Invoke(string.Empty, false);
                        this.label_UserMsg.ForeColor = Color.Red;
                        this.label_UserMsg.Text = "● Invalid Password";
                    }
                }
            }
            else if (this.passwordAction == LocalEnums.LocalEnums.PasswordAction.OfflinePassEntry) {
                bool authorized = false;
                // Empty input skips the check, so authorized stays false and the failure callback
                // runs.
                if (!string.IsNullOrEmpty(textBox_Password.Text))
                {
                    // Offline entry always requires Technician level authorization.
                    authorized = this.mainForm.UserAccess.CheckPassAuthorization(textBox_Password.Text, LocalEnums.LocalEnums.AccessLevel.Technician);
                }

                if (authorized)
                {
                    // CheckPassword runs only after authorization succeeds, and its return value
                    // is not used.
                    this.mainForm.UserAccess.CheckPassword(textBox_Password.Text);
                    passwordDelegate.Invoke(null, true);
                    Close();
                }
                else {
                    // Unlike the other modes, failure here does not change the message label.
                    passwordDelegate.Invoke(null, false);
                }
                
            }

            else
            {
                // This branch covers LogIn, PasswordEntry and any other action not handled above.
                string pass = string.Empty;

                // Empty input does nothing: no callback and no message change.
                if (!string.IsNullOrEmpty(textBox_Password.Text))
                {
                    bool valid = false;
                    // The level-specific overload is used only when the second constructor
                    // supplied a level.
                    if (usingDesiredAccess == false)
                    {
                        valid = this.mainForm.UserAccess.CheckPassword(textBox_Password.Text);
                    }
                    else
                    {
                        valid = this.mainForm.UserAccess.CheckPassword(textBox_Password.Text, desiredLevel);
                    }

                    if (valid)
                    {
                        passwordDelegate.Invoke(textBox_Password.Text, true);
                        Close();
                    }
                    else
                    {
                        passwordDelegate.Invoke(string.Empty, false);
                        this.label_UserMsg.ForeColor = Color.Red;
                        this.label_UserMsg.Text = "● Invalid Password";
                    }
                }
            }          
        }

        /// <summary>
        /// Runs when the passwordless button is clicked.
        /// </summary>
        private void button_NoPassword_Click(object sender, EventArgs e)
        {
            bool validPasswordlessLogin = false;
            // The configuration is read again at click time rather than trusting the button's
            // visibility.
            LocalEnums.LocalEnums.PasswordConfiguration userProtect = mainForm.UserAccess.GetUserPasswordConfig();
            
            if (passwordAction == LocalEnums.LocalEnums.PasswordAction.LogIn && userProtect == LocalEnums.LocalEnums.PasswordConfiguration.SinglePoint)
            {
                //Try the passwordless login here. Will set the access level here.
                //No need to pass it to the MainForm to determine Access Level
                validPasswordlessLogin = this.mainForm.UserAccess.PasswordlessEntry();

                if (validPasswordlessLogin)
                {
                    // Passes whatever is in the password box, which may be empty, as the value.
                    passwordDelegate.Invoke(this.textBox_Password.Text, true);
                    Close();
                }
            }
        }

        /// <summary>
        /// Cancel disconnects from the device in LogIn and OfflinePassEntry modes. In every mode it
        /// closes without invoking the delegate.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (this.passwordAction == LocalEnums.LocalEnums.PasswordAction.LogIn) {
                this.mainForm.disconnectFromDevice();
            }
            else if (this.passwordAction == LocalEnums.LocalEnums.PasswordAction.OfflinePassEntry){
                this.mainForm.disconnectFromDevice();
            }
            else {
            }
            
            this.Close();
        }

        private void textBox_Password_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Attached only to textBox_Password in each constructor. Enter there behaves like the
        /// Enter button.
        /// </summary>
        private void UC_PasswordEntry_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                submit();
            }
        }
        #endregion

        #region Designer
        /// <summary>
        /// Disposes the designer's component container, then lets BasePopup dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panel_TopBar, Panel_MainContent and the window buttons come from BasePopup. The
        /// minimize, maximize and close buttons are hidden and moved off the visible area, so
        /// Cancel is the way out. Layout is suspended while controls are added and resumed at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Password = new System.Windows.Forms.Label();
            this.label_ConfPass = new System.Windows.Forms.Label();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.textBox_ConfPass = new System.Windows.Forms.TextBox();
            this.button_Apply = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label_UserMsg = new System.Windows.Forms.Label();
            this.button_NoPassword = new System.Windows.Forms.Button();
            this.Panel_TopBar.SuspendLayout();
            this.Panel_MainContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel_TopBar
            // 
            this.Panel_TopBar.Size = new System.Drawing.Size(400, 47);
            // 
            // Panel_MainContent
            // 
            this.Panel_MainContent.Controls.Add(this.button_NoPassword);
            this.Panel_MainContent.Controls.Add(this.label_UserMsg);
            this.Panel_MainContent.Controls.Add(this.button1);
            this.Panel_MainContent.Controls.Add(this.button_Apply);
            this.Panel_MainContent.Controls.Add(this.textBox_ConfPass);
            this.Panel_MainContent.Controls.Add(this.textBox_Password);
            this.Panel_MainContent.Controls.Add(this.label_ConfPass);
            this.Panel_MainContent.Controls.Add(this.label_Password);
            this.Panel_MainContent.Size = new System.Drawing.Size(400, 208);
            // 
            // Button_closeButton
            // 
            this.Button_closeButton.FlatAppearance.BorderSize = 0;
            this.Button_closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.Location = new System.Drawing.Point(-1392, 11);
            this.Button_closeButton.Visible = false;
            // 
            // Button_Maximize
            // 
            this.Button_Maximize.FlatAppearance.BorderSize = 0;
            this.Button_Maximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.Location = new System.Drawing.Point(-1433, 11);
            this.Button_Maximize.Visible = false;
            // 
            // Button_Minimize
            // 
            this.Button_Minimize.FlatAppearance.BorderSize = 0;
            this.Button_Minimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.Location = new System.Drawing.Point(-1152, 7);
            this.Button_Minimize.Visible = false;
            // 
            // label_Password
            // 
            this.label_Password.AutoSize = true;
            this.label_Password.Location = new System.Drawing.Point(66, 64);
            this.label_Password.Name = "label_Password";
            this.label_Password.Size = new System.Drawing.Size(56, 13);
            this.label_Password.TabIndex = 0;
            this.label_Password.Text = "Password:";
            // 
            // label_ConfPass
            // 
            this.label_ConfPass.AutoSize = true;
            this.label_ConfPass.Location = new System.Drawing.Point(68, 98);
            this.label_ConfPass.Name = "label_ConfPass";
            this.label_ConfPass.Size = new System.Drawing.Size(84, 13);
            this.label_ConfPass.TabIndex = 1;
            this.label_ConfPass.Text = "Conf. Password:";
            // 
            // textBox_Password
            // 
            this.textBox_Password.Location = new System.Drawing.Point(213, 61);
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.Size = new System.Drawing.Size(108, 20);
            this.textBox_Password.TabIndex = 2;
            this.textBox_Password.TextChanged += new System.EventHandler(this.textBox_Password_TextChanged);
            // 
            // textBox_ConfPass
            // 
            this.textBox_ConfPass.Location = new System.Drawing.Point(213, 98);
            this.textBox_ConfPass.Name = "textBox_ConfPass";
            this.textBox_ConfPass.Size = new System.Drawing.Size(108, 20);
            this.textBox_ConfPass.TabIndex = 3;
            // 
            // button_Apply
            // 
            this.button_Apply.Location = new System.Drawing.Point(203, 166);
            this.button_Apply.Name = "button_Apply";
            this.button_Apply.Size = new System.Drawing.Size(84, 29);
            this.button_Apply.TabIndex = 4;
            this.button_Apply.Text = "Enter";
            this.button_Apply.UseVisualStyleBackColor = true;
            this.button_Apply.Click += new System.EventHandler(this.button_Apply_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(293, 166);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(82, 29);
            this.button1.TabIndex = 5;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label_UserMsg
            // 
            this.label_UserMsg.AutoSize = true;
            this.label_UserMsg.Location = new System.Drawing.Point(68, 134);
            this.label_UserMsg.Name = "label_UserMsg";
            this.label_UserMsg.Size = new System.Drawing.Size(22, 13);
            this.label_UserMsg.TabIndex = 6;
            this.label_UserMsg.Text = "NA";
            // 
            // button_NoPassword
            // 
            this.button_NoPassword.Location = new System.Drawing.Point(83, 166);
            this.button_NoPassword.Name = "button_NoPassword";
            this.button_NoPassword.Size = new System.Drawing.Size(114, 29);
            this.button_NoPassword.TabIndex = 7;
            this.button_NoPassword.Text = "Passwordless Login";
            this.button_NoPassword.UseVisualStyleBackColor = true;
            this.button_NoPassword.Click += new System.EventHandler(this.button_NoPassword_Click);
            // 
            // UC_PasswordEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 249);
            this.Name = "UC_PasswordEntry";
            this.Panel_TopBar.ResumeLayout(false);
            this.Panel_TopBar.PerformLayout();
            this.Panel_MainContent.ResumeLayout(false);
            this.Panel_MainContent.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
