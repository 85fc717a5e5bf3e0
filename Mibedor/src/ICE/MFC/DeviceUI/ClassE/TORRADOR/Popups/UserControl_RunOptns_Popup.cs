/*
 * Shows a run-options popup for one product stream and turns the user's button choice into a run
 * command on the main form. The constructor relabels the two run buttons and the title for
 * calibration, reference or other stream types. button1 starts a single or calibration run, and
 * button2 starts a continuous run. Both check the halt state and the interlock feature state
 * before calling ExecuteRunCommand. For calibration, a secondary message box reports its choice
 * back through callback_calMode into userSelect and UserSel_Purge. When purge is chosen, runPurge
 * forces selected discrete outputs On, and a one-minute timer later returns them to Auto and
 * starts the run.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.UserForms.Decorations;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    // RUN OPTIONS
    internal class UserControl_RunOptns_Popup : BasePopup
    {
        /// <summary>
        /// Position of the stream in the streams list. runPurge uses it to look up the stream, and
        /// every ExecuteRunCommand call targets it.
        /// </summary>
        private int streamIndex;
        private MainFormGC mainForm = null;
        private ICoreResultsE iSecCoreResults = null;
        private ICoreResultsE dat = null;
        /// <summary>
        /// Starts as Cancel, so a calibration click does nothing unless callback_calMode has set
        /// another value before the field is read.
        /// </summary>
        private LocalEnums.LocalEnums.calPopupRunOptions userSelect = LocalEnums.LocalEnums.calPopupRunOptions.Cancel;
        /// <summary>
        /// Set by callback_calMode and cleared by button1_Click at the end of each click.
        /// </summary>
        private bool UserSel_Purge = false;
        /// <summary>
        /// Drives the purge delay. runPurge assigns a new instance each time, and
        /// PurgeTimer_Elapsed stops it through this field.
        /// </summary>
        private System.Timers.Timer purgeTimer = new System.Timers.Timer();
        private UserControlControl ctrlForm;
        private edbProductStreamType StrType;

        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.ComponentModel.IContainer components = null;

        public UserControl_RunOptns_Popup(int _streamIndex, edbProductStreamType _strType, MainFormGC pForm, UserControlControl _ctrlForm)
        {
            // Must run first, because the designer sets default button texts and a default title
            // that the type-specific texts below then overwrite.
            InitializeComponent();

            mainForm = pForm;

            ctrlForm = _ctrlForm;

            // So that I do not have to cast to ICoreResults everytime. ICoreResults is a superset of ICoreResultsE
            iSecCoreResults = mainForm.IApp[SectionCode.Results_Core_System] as ICoreResultsE;

            // To avoid creating an instance everytime.
            dat = iSecCoreResults;

            streamIndex = _streamIndex;
            StrType = _strType;

            // Changing button name and text
            if (StrType == edbProductStreamType.Calibration)
            {
                // Calibration streams: button1 opens the calibration choice dialog, while button2
                // still runs the stream continuously as an unknown.
                this.button1.Text = "Run Calibration";
                this.button2.Text = "Run as Cont. Unknown";
                this.label_TopBarTitle.Text = "Calibration Options";
            }
            else if (StrType == edbProductStreamType.Reference)
            {
                // Reference streams get calibration-style labels, but button1_Click treats them
                // like any non-calibration stream and issues a plain single run.
                this.button1.Text = "Run Validation";
                this.button2.Text = "Run as Cont. Unknown";
                this.label_TopBarTitle.Text = "Validation Options";
            }
            else
            {
                // Every other stream type keeps the plain run-once and continuous labels.
                this.button1.Text = "Run Once";
                this.button2.Text = "Run Cont.";
                this.label_TopBarTitle.Text = "Stream Options";
            }

            
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Callback for the User Entry.
        /// </summary>
        /// <param name="userSelection">ENUM entry listing the explicit chioce the user made.</param>
        /// <param name="optChecked">For when the user does something other than cancel which engages the Cal.</param>
        private void callback_calMode(LocalEnums.LocalEnums.calPopupRunOptions userSelection, bool optChecked)
        {
            // Both values are stored for button1_Click, which reads them after the dialog instead
            // of taking a return value.
            userSelect = userSelection;
            UserSel_Purge = optChecked;
        }

        /// <summary>
        /// Run Once Button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Only calibration streams go through the dialog and purge path; every other type,
            // including reference, takes the plain single-run branch below.
            if (StrType == edbProductStreamType.Calibration)
            {
                CalModeSelectionDelegate callbackFunc = new CalModeSelectionDelegate(callback_calMode);
                UserControl_CustomMssgBox calModePopup = new UserControl_CustomMssgBox(mainForm, callbackFunc);

                // userSelect is read right after this call, so it holds only what callback_calMode
                // set by then; if nothing was set it stays Cancel and no command is issued.
                Misc.CenterDialog(calModePopup);

                // Called from RunOptions Calibration Button. So streamIndex correspond to selection index from streams drop list
                if (userSelect == LocalEnums.LocalEnums.calPopupRunOptions.Normal)
                {
                    // Normal calibration while halted: if the interlock state is Display, resuming
                    // from here is refused. Otherwise the user must confirm leaving halt before
                    // the run or purge starts.
                    if (dat.HaltCommanded)
                    {
                        if (ctrlForm.InterlockFeatureState != UserControlControl.InterlockFeatState.Display)
                        {
                            if (MessageBox.Show(this, "This will take the analyzer out of halt mode", "Auto Sequence...Are you sure?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                if (this.UserSel_Purge)
                                {
                                    this.runPurge(LocalEnums.LocalEnums.RunType.Single);
                                }
                                else
                                {
                                    mainForm.ExecuteRunCommand(streamIndex, LocalEnums.LocalEnums.RunType.Single);
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(@"The gas chromatograph (GC) was halted using the device's interface, and due to safety features, it can only be resumed from the same GC device interface, not through the desktop application.", "Error");
                        }

                    }
                    else
                    {
                        // Not halted, so the run starts without a confirmation prompt, purging
                        // first if the user asked for it.
                        if (this.UserSel_Purge)
                        {
                            this.runPurge(LocalEnums.LocalEnums.RunType.Single);
                        }
                        else
                        {
                            mainForm.ExecuteRunCommand(streamIndex, LocalEnums.LocalEnums.RunType.Single);
                        }
                    }
                }
                else if (userSelect == LocalEnums.LocalEnums.calPopupRunOptions.Forced)
                {
                    // Forced calibration reverses the Normal rule: it is allowed only while
                    // halted, and it proceeds without a confirmation prompt.
                    if (dat.HaltCommanded)
                    {
                        if (ctrlForm.InterlockFeatureState != UserControlControl.InterlockFeatState.Display)
                        {
                            if (this.UserSel_Purge)
                            {
                                this.runPurge(LocalEnums.LocalEnums.RunType.ForceCal);
                            }
                            else
                            {
                                mainForm.ExecuteRunCommand(streamIndex, LocalEnums.LocalEnums.RunType.ForceCal);
                            }
                        }
                        else
                        {
                            MessageBox.Show(@"The gas chromatograph (GC) was halted using the device's interface, and due to safety features, it can only be resumed from the same GC device interface, not through the desktop application.", "Error");
                        }
                    }
                    else
                    {
                        MessageBox.Show("The analyzer must be halted first in order to call a force cal", "Warning");
                    }

                }
                else if (userSelect == LocalEnums.LocalEnums.calPopupRunOptions.Cancel)
                {
                    // User canceled.
                }
            }
            else
            {
                // Same halt and interlock rule as the Normal calibration case, but no purge option
                // is offered.
                if (dat.HaltCommanded)
                {
                    if (ctrlForm.InterlockFeatureState != UserControlControl.InterlockFeatState.Display)
                    {
                        if (MessageBox.Show(this, "This will take the analyzer out of halt mode", "Auto Sequence...Are you sure?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            mainForm.ExecuteRunCommand(streamIndex, LocalEnums.LocalEnums.RunType.Single);
                        }
                    }
                    else
                    {
                        MessageBox.Show(@"The gas chromatograph (GC) was halted using the device's interface, and due to safety features, it can only be resumed from the same GC device interface, not through the desktop application.", "Error");
                    }
                }
                else
                {
                    mainForm.ExecuteRunCommand(streamIndex, LocalEnums.LocalEnums.RunType.Single);
                }
            }

            // Cleared before closing so a purge choice cannot carry into a later click; runPurge
            // has already read it by this point.
            this.UserSel_Purge = false;
            this.Close();
        }

        /// <summary>
        /// Run Continuous button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            // This is the RunOptions form. Called from RunOptions RunCont button. So streamIndex correspond to selection index from streams drop list
            if (dat.HaltCommanded)
            {
                // Same halt and interlock rule as button1_Click, but the run type is Continuous
                // and no purge is offered.
                if (ctrlForm.InterlockFeatureState != UserControlControl.InterlockFeatState.Display)
                {
                    if (MessageBox.Show(this, "This will take the analyzer out of halt mode", "Auto Sequence...Are you sure?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        mainForm.ExecuteRunCommand(streamIndex, LocalEnums.LocalEnums.RunType.Continuous);
                    }
                }
                else
                {
                    MessageBox.Show(@"The gas chromatograph (GC) was halted using the device's interface, and due to safety features, it can only be resumed from the same GC device interface, not through the desktop application.", "Error");
                }
            }
            else
            {
                mainForm.ExecuteRunCommand(streamIndex, LocalEnums.LocalEnums.RunType.Continuous);
            }

            this.Close();
        }

        // Takes int a list the overlapping discrete outs required for streams and cals and activates them at the indcated interval.
        // Then after that interval is reached, the overlap is deactivated and the intended stream or cal is called to be run.
        private void runPurge(LocalEnums.LocalEnums.RunType runType)
        {
            // The flag is checked again, so calling this method with UserSel_Purge false changes
            // no outputs and starts no timer.
            if (this.UserSel_Purge)
            {
                // Gather which discrete outs need to toggled on and off.
                IDiscreteOuts disOut = this.mainForm.IApp[SectionCode.Setup_Discrete_Output] as IDiscreteOuts;
                IProductStreams prodStream = this.mainForm.IApp[SectionCode.Setup_Streams] as IProductStreams;
                // streamIndex must be a valid index into prodStream.Array.
                IProductStream prodStreamInstance = prodStream.Array[streamIndex];
                System.Collections.Generic.List<IDiscreteOut> purgeOutputs = new System.Collections.Generic.List<IDiscreteOut>();

                // Only the lowest four bits of CtrlSweep are read, and bit i selects discrete
                // output i. For example, CtrlSweep 5 (binary 0101) picks outputs 0 and 2, shifting
                // right after each test; any higher bits are ignored.
                UInt64 sweepBits = prodStreamInstance.CtrlSweep;
                for (int i = 0; i < 4; i++)
                {
                    if ((sweepBits & 0x0001) != 0)
                    {
                        IDiscreteOut discreteOut = disOut.DiscreteOutputs[i];
                        // An output is kept only if its Ordinal equals its position in
                        // DiscreteOutputs. Mismatched entries are skipped, so the purge list can
                        // be shorter than the number of set bits.
                        if (discreteOut.Ordinal == i)
                        {
                            purgeOutputs.Add(discreteOut);
                        }
                    }
                    sweepBits >>= 1;
                }

                // Set all the discrete outs needed to 1 discrete out purge.
                for (int i = 0; i < purgeOutputs.Count; i++)
                {
                    // Forces each selected output On for the purge. PurgeTimer_Elapsed puts them back
                    // to Auto, not to whatever mode they had before.
                    this.mainForm.IApp.OverrideDiscreteOutput((uint)purgeOutputs[i].Ordinal, edbDOControlMode.On);
                }

                // Wait 60s after the overlap starts before running the intended sample.
                purgeTimer = new System.Timers.Timer();
                // Runs on a thread-pool thread, since no SynchronizingObject is set. The lambda
                // captures runType and purgeOutputs, so the outputs switched to Auto later are exactly
                // the ones switched On here.
                purgeTimer.Elapsed += (sender, e) => PurgeTimer_Elapsed(sender, e, runType, purgeOutputs);
                // The interval is set before enabling, so the first tick comes after the full
                // minute. AutoReset keeps its default, which is why PurgeTimer_Elapsed stops the
                // timer on its first tick.
                purgeTimer.Interval = 60 * 1000;               // 60,000 milliseconds --> 1 minute
                purgeTimer.Enabled = true;
            } 
        }

        // The purge discrete outs have now been on for a minute. Therefore set back 
        // the discrete outs to Auto mode before calling ExecuteRunCommand to actually run the selected product stream.
        private void PurgeTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e, 
                                    LocalEnums.LocalEnums.RunType runType, System.Collections.Generic.List<IDiscreteOut> purgeOutputs)
        {
            // Stopped first so the auto-resetting timer does not tick again a minute later and
            // repeat both the output reset and the run.
            this.purgeTimer.Enabled = false;

            // Set all the discrete outs needed back to Auto mode.
            for (int i = 0; i < purgeOutputs.Count; i++)
            {
                // Each output goes back to Auto whatever mode it had before the purge.
                this.mainForm.IApp.OverrideDiscreteOutput((uint)purgeOutputs[i].Ordinal, edbDOControlMode.Auto);
            }

            // Shoot for the executeRun now that the overlap is over.
            this.mainForm.ExecuteRunCommand(streamIndex, runType);
        }

        /// <summary>
        /// Disposes the designer components container, if any, and then lets BasePopup release the
        /// rest.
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
        /// Designer layout. It puts the two run buttons in an anchored, auto-scrolling panel and
        /// anchors Cancel at the bottom right. It hides the inherited close, maximize and minimize
        /// buttons and places them at negative x.
        /// </summary>
        private void InitializeComponent()
        {
            this.button_Cancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.Panel_TopBar.SuspendLayout();
            this.Panel_MainContent.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_TopBarTitle
            // 
            this.label_TopBarTitle.Size = new System.Drawing.Size(126, 24);
            this.label_TopBarTitle.Text = "Run Options";
            // 
            // Panel_TopBar
            // 
            this.Panel_TopBar.Size = new System.Drawing.Size(466, 47);
            // 
            // Panel_MainContent
            // 
            this.Panel_MainContent.Controls.Add(this.panel1);
            this.Panel_MainContent.Controls.Add(this.button_Cancel);
            this.Panel_MainContent.Size = new System.Drawing.Size(466, 223);
            // 
            // Button_closeButton
            // 
            this.Button_closeButton.FlatAppearance.BorderSize = 0;
            this.Button_closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_closeButton.Location = new System.Drawing.Point(-1138, 21);
            this.Button_closeButton.Visible = false;
            // 
            // Button_Maximize
            // 
            this.Button_Maximize.FlatAppearance.BorderSize = 0;
            this.Button_Maximize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Maximize.Location = new System.Drawing.Point(-1166, 21);
            this.Button_Maximize.Visible = false;
            // 
            // Button_Minimize
            // 
            this.Button_Minimize.FlatAppearance.BorderSize = 0;
            this.Button_Minimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.Button_Minimize.Location = new System.Drawing.Point(-1196, 21);
            this.Button_Minimize.Visible = false;
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Cancel.BackColor = System.Drawing.Color.FromArgb(68, 114, 196);
            this.button_Cancel.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.button_Cancel.Location = new System.Drawing.Point(354, 175);
            this.button_Cancel.Margin = new System.Windows.Forms.Padding(2);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(100, 36);
            this.button_Cancel.TabIndex = 3;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = false;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Location = new System.Drawing.Point(83, 33);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(295, 138);
            this.panel1.TabIndex = 4;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(158, 47);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(103, 52);
            this.button2.TabIndex = 1;
            this.button2.Text = "Run Cont.";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(40, 47);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(103, 52);
            this.button1.TabIndex = 0;
            this.button1.Text = "Run Once";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // UserControl_RunOptns_Popup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 264);
            this.Name = "UserControl_RunOptns_Popup";
            this.Panel_TopBar.ResumeLayout(false);
            this.Panel_TopBar.PerformLayout();
            this.Panel_MainContent.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
