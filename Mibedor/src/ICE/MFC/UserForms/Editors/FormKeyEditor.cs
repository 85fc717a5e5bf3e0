/*
 * Builds a user-key permission editor with one tab per device context. OnLoad scans every
 * DeviceContext and SectionCode against all device applications and gathers, per context, the
 * configuration-class sections any of its applications expose. Each non-empty context becomes a
 * ContextPermissionGroup with a tab control built on it. groups and pages are filled in the same
 * loop, so index c of one matches index c of the other. After a file is picked, Load copies
 * permissions, password and both editor flags from BaseUserOptions into the groups and controls,
 * and Save and Save As pick a file name through a dialog.
 */
using Mibedor.Devices;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    /// <summary>
    /// Edits the permissions of a user key file, with one tab per device context that has
    /// configuration sections.
    /// </summary>
    internal class FormKeyEditor : UserControl
    {
        private TabControl tabControl1;
        private Panel panel1;
        private CheckBox checkBoxKeys;
        private CheckBox checkBoxLanguage;
        private Panel panel2;
        private Button buttonSave;
        private Label label1;
        private Button buttonLoadFile;
        private Button buttonSaveAs;
        private TextBox textBoxPw;
        private Label label2;
        /// <summary>
        /// Stays null until Load or Save As picks a file; buttonSave uses its emptiness to decide
        /// whether to prompt.
        /// </summary>
        private string fileName = null;
        /// <summary>
        /// Holds one entry per context that has at least one configuration section, in the order
        /// Enum.GetValues returns the DeviceContext values.
        /// </summary>
        private List<ContextPermissionGroup> groups = new List<ContextPermissionGroup>();
        /// <summary>
        /// Holds the tab controls, appended in the same loop as groups so that pages[c] shows
        /// groups[c].
        /// </summary>
        private List<Decorations.UserControlContextOptions> pages = new List<Decorations.UserControlContextOptions>();
        private System.ComponentModel.IContainer components = null;

        public FormKeyEditor()
        {
            InitializeComponent();

            // Non-superusers cannot see or tick these, so they start cleared.
            if (!BaseUserOptions.IsSuperUser)
            {
                checkBoxKeys.Checked = false;
                checkBoxLanguage.Checked = false;
                checkBoxKeys.Visible = false;
                checkBoxLanguage.Visible = false;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Array devContexts = Enum.GetValues(typeof(DeviceContext));
            Array sectionCodes = Enum.GetValues(typeof(SectionCode));

            // The applications are fetched once and then rescanned for every context, so the work
            // is contexts × applications × section codes.
            IDeviceApplication[] apps = Mibedor.Devices.Hardware.Service.GetAllApplications();
            // On a one-dimensional Array, GetLength(0) is its element count.
            for (int c = 0; c < devContexts.GetLength(0); c++)
            {
                DeviceContext devContext = (DeviceContext)devContexts.GetValue(c);
                List<SectionOption> sections = new List<SectionOption>();
                foreach (IDeviceApplication app in apps)
                {
                    if (app.Context == devContext)
                    {
                        for (int s = 0; s < sectionCodes.GetLength(0); s++)
                        {
                            SectionCode section = (SectionCode)sectionCodes.GetValue(s);
                            // Only configuration-class sections can be given permissions here.
                            if (DeviceSection.GetSectionClass(section) == SectionClass.Configuration)
                            {
                                // The application's indexer returns null for a section it does not
                                // have.
                                if (app[section] != null)
                                {
                                    // Skip if we've already added it
                                    bool contains = false;
                                    // One context can hold several applications that expose the
                                    // same section, so sections are merged per context and each
                                    // code is listed once.
                                    for (int i = 0; i < sections.Count; i++)
                                        if (sections[i].Section == section)
                                        {
                                            contains = true;
                                            break;
                                        }
                                    // For example, if two applications in one context both return
                                    // a value for section X, the first adds X and the second finds
                                    // it and sets contains, so X is listed once.
                                    if (!contains)
                                        sections.Add(new SectionOption(section));
                                }
                            }
                        }
                    }
                }

                // A context with no configuration sections gets no group and therefore no tab.
                if (sections.Count > 0)
                    groups.Add(new ContextPermissionGroup(devContext, sections.ToArray()));
            }

            foreach (ContextPermissionGroup group in groups)
            {
                // The tab title is the enum name of the context.
                TabPage page = new TabPage(group.DevContext.ToString());
                // The control gets the group instance itself; buttonLoadFile_Click later changes
                // Permit values in that group and then calls Parse on this control to redraw.
                Decorations.UserControlContextOptions options = new Decorations.UserControlContextOptions(group);
                options.Dock = DockStyle.Fill;
                options.Location = new System.Drawing.Point(0, 0);
                // Every tab's control gets this same Name, so the code reaches each one through
                // pages, not by name.
                options.Name = "userControlContextOptions1";
                options.Size = new System.Drawing.Size(642, 455);
                options.TabIndex = 0;
                page.Controls.Add(options);

                tabControl1.TabPages.Add(page);
                pages.Add(options);
            }
        }

        private void buttonLoadFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.CheckFileExists = true;
            // The format yields "Key Files (*key)|*key|All files (*.*)|*.*", so the first filter
            // matches any name ending in "key".
            dialog.Filter = string.Format("{0} (*{1})|*{1}|All files (*.*)|*.*", "Key Files", "key");
            dialog.FilterIndex = 1;
            dialog.RestoreDirectory = false;
            dialog.AddExtension = true;

            // On cancel nothing changes, including fileName and the label.
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                fileName = dialog.FileName;
                // Only the name part is shown; for example, "keys\op.key" shows as "op.key".
                label1.Text = System.IO.Path.GetFileName(fileName);

                // Every option's Permit is overwritten with the value BaseUserOptions reports for
                // its context and section, and then the tab redraws from it.
                for (int c = 0; c < groups.Count; c++)
                {
                    ContextPermissionGroup group = groups[c];
                    for (int s = 0; s < group.Options.Length; s++)
                        group.Options[s].Permit = BaseUserOptions.GetPermission(group.DevContext, group.Options[s].Section);
                    // pages[c] must belong to groups[c]. OnLoad adds tabs in the same order as
                    // groups, and this index pairing depends on that order.
                    pages[c].Parse();
                }

                // An empty password leaves the box blank, which the label reads as "no password".
                if(!string.IsNullOrEmpty(BaseUserOptions.Password))
                    textBoxPw.Text = BaseUserOptions.Password;
                else
                    textBoxPw.Text = null;

                // These are set even for non-superusers, whose boxes the constructor hides.
                checkBoxLanguage.Checked = BaseUserOptions.CanEditLanguageDB;
                checkBoxKeys.Checked = BaseUserOptions.CanEditUserKeys;
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Only when no file has been chosen yet does Save fall back to Save As.
            if (string.IsNullOrEmpty(fileName))
                buttonSaveAs_Click(sender, e);
        }

        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            // The dialog opens only when doCollect returns true.
            if (doCollect())
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "Key Files (*.key)|*.key";
                dialog.FilterIndex = 1;
                dialog.RestoreDirectory = false;
                dialog.AddExtension = true;
                // On cancel, fileName keeps its previous value.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The chosen file becomes the current one, so a later Save no longer prompts.
                    fileName = dialog.FileName;
                    label1.Text = System.IO.Path.GetFileName(fileName);
                }
            }
        }

        private bool doCollect()
        {
            return true;
        }

        /// <summary>
        /// Child controls are disposed by base.Dispose; components is disposed only when it has
        /// been assigned.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Windows Forms docks children in reverse order of adding. panel2, added last, docks to
        /// the top first at y 0, panel1 docks below it at y 22, and tabControl1 fills the rest from
        /// y 45.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.panel1 = new Panel();
            this.checkBoxKeys = new CheckBox();
            this.checkBoxLanguage = new CheckBox();
            this.panel2 = new Panel();
            this.buttonLoadFile = new Button();
            this.label1 = new Label();
            this.buttonSaveAs = new Button();
            this.buttonSave = new Button();
            this.label2 = new Label();
            this.textBoxPw = new TextBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 45);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(650, 465);
            this.tabControl1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.textBoxPw);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.checkBoxKeys);
            this.panel1.Controls.Add(this.checkBoxLanguage);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 22);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(650, 23);
            this.panel1.TabIndex = 1;
            // 
            // checkBoxKeys
            // 
            this.checkBoxKeys.AutoSize = true;
            this.checkBoxKeys.Dock = DockStyle.Left;
            this.checkBoxKeys.Location = new System.Drawing.Point(104, 0);
            this.checkBoxKeys.Name = "checkBoxKeys";
            this.checkBoxKeys.Size = new System.Drawing.Size(99, 23);
            this.checkBoxKeys.TabIndex = 1;
            this.checkBoxKeys.Text = "User Key Editor";
            this.checkBoxKeys.UseVisualStyleBackColor = true;
            // 
            // checkBoxLanguage
            // 
            this.checkBoxLanguage.AutoSize = true;
            this.checkBoxLanguage.Dock = DockStyle.Left;
            this.checkBoxLanguage.Location = new System.Drawing.Point(0, 0);
            this.checkBoxLanguage.Name = "checkBoxLanguage";
            this.checkBoxLanguage.Size = new System.Drawing.Size(104, 23);
            this.checkBoxLanguage.TabIndex = 0;
            this.checkBoxLanguage.Text = "Language Editor";
            this.checkBoxLanguage.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonSave);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.buttonLoadFile);
            this.panel2.Controls.Add(this.buttonSaveAs);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(650, 22);
            this.panel2.TabIndex = 2;
            // 
            // buttonLoadFile
            // 
            this.buttonLoadFile.Dock = DockStyle.Left;
            this.buttonLoadFile.Location = new System.Drawing.Point(0, 0);
            this.buttonLoadFile.Name = "buttonLoadFile";
            this.buttonLoadFile.Size = new System.Drawing.Size(75, 22);
            this.buttonLoadFile.TabIndex = 0;
            this.buttonLoadFile.Text = "Load...";
            this.buttonLoadFile.UseVisualStyleBackColor = true;
            this.buttonLoadFile.Click += new EventHandler(this.buttonLoadFile_Click);
            // 
            // label1
            // 
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(75, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(500, 22);
            this.label1.TabIndex = 1;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonSaveAs
            // 
            this.buttonSaveAs.Dock = DockStyle.Right;
            this.buttonSaveAs.Location = new System.Drawing.Point(575, 0);
            this.buttonSaveAs.Name = "buttonSaveAs";
            this.buttonSaveAs.Size = new System.Drawing.Size(75, 22);
            this.buttonSaveAs.TabIndex = 2;
            this.buttonSaveAs.Text = "Save As...";
            this.buttonSaveAs.UseVisualStyleBackColor = true;
            this.buttonSaveAs.Click += new EventHandler(this.buttonSaveAs_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Dock = DockStyle.Right;
            this.buttonSave.Location = new System.Drawing.Point(500, 0);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 22);
            this.buttonSave.TabIndex = 3;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // label2
            // 
            this.label2.Dock = DockStyle.Left;
            this.label2.Location = new System.Drawing.Point(203, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(190, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "User Password (None to disable)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxPw
            // 
            this.textBoxPw.Dock = DockStyle.Fill;
            this.textBoxPw.Location = new System.Drawing.Point(393, 0);
            this.textBoxPw.Name = "textBoxPw";
            this.textBoxPw.Size = new System.Drawing.Size(257, 20);
            this.textBoxPw.TabIndex = 3;
            // 
            // FormKeyEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "FormKeyEditor";
            this.Size = new System.Drawing.Size(650, 510);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
