/*
 * Builds a tab control out of a UserControl. Each page is a child control docked to fill this
 * control. Each page is paired with a flat button docked left inside panel1, and that button's Tag
 * holds the page. AddPage creates the pair and selects it; SelectedIndex shows the page, brings it
 * to the front and recolours every button. One context menu is shared by all buttons, and its
 * handlers find the right-clicked tab by hit-testing the menu's position against panel1, then
 * save, close, close the others or print-preview that tab.
 */
namespace Mibedor.ICE.Desktop.Geometrics
{
    using System.Drawing;
    using System.Drawing.Printing;
    using System;
    using System.Windows.Forms;
    using Mibedor.ICE.Services;

    public class CustomTabControl : UserControl
    {
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ContextMenuStrip tabContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tabToolStripMenuItemSave;
        private System.Windows.Forms.ToolStripMenuItem tabToolStripMenuItemClose;
        private System.Windows.Forms.ToolStripMenuItem tabToolStripMenuItemCloseAllButThis;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tabToolStripMenuItemPrintPreview;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Position in panel1.Controls of the selected button, or -1 for none. Removals leave it
        /// unchanged, so SelectedTab checks it against the current count before using it.
        /// </summary>
        int selIndex = -1;
        public CustomTabControl()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            // The constructor leaves the two designer buttons in panel1, and they have no Tag, so
            // this call also removes them. Pages removed in the loop below are taken out of
            // Controls but not disposed.
            panel1.Controls.Clear();
            // This keeps the tab strip panel and removes every other child.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
                if (this.Controls[i] != panel1)
                    this.Controls.RemoveAt(i);

            // Resetting to -1 makes SelectedTab return null until a page is selected again.
            selIndex = -1;
        }

        public int TabCount
        {
            get 
            {
                return panel1.Controls.Count; 
            }
        }

        public Rectangle GetTabRect(int index)
        {
            // ClientRectangle is in the button's own coordinates, so its origin is always (0,0),
            // not the tab's position within the strip.
            return panel1.Controls[index].ClientRectangle;
        }

        public Control SelectedTab
        {
            get
            {
                // The button's Tag is the page control, so this returns the page and not the
                // button.
                return selIndex >= 0 && selIndex < panel1.Controls.Count ? panel1.Controls[selIndex].Tag as Control : null;
            }
        }

        public int SelectedIndex
        {
            get
            {
                return selIndex;
            }
            set
            {
                // Out-of-range values are ignored, leaving selIndex and the colours as they were.
                if (value >= 0 && value < panel1.Controls.Count)
                {
                    Button b = panel1.Controls[value] as Button;
                    Control ctrl = b.Tag as Control;
                    if (!ctrl.Visible)
                        ctrl.Show();
                    // Every page is docked Fill in the same parent, so only the control at the
                    // front of the z-order is seen.
                    ctrl.BringToFront();
                    
                    selIndex = value;

                    // Each pass repaints every button, so exactly one in-range button ends up
                    // white on black.
                    for (int i = 0; i < panel1.Controls.Count; i++)
                    {
                        b = panel1.Controls[i] as Button;
                        if (i == selIndex)
                        {
                            b.BackColor = System.Drawing.Color.White;
                            b.ForeColor = System.Drawing.Color.Black;
                        }
                        else
                        {
                            b.BackColor = System.Drawing.Color.DimGray;
                            b.ForeColor = System.Drawing.Color.White;
                        }
                    }
                }
            }
        }

        public void AddPage(Control ctrl, string text)
        {
            // A null control or empty text adds nothing. The same text may be used for several
            // pages, since names are not checked.
            if (ctrl != null && !string.IsNullOrEmpty(text))
            {
                ctrl.Name = text;
                ctrl.Dock = DockStyle.Fill;
                this.Controls.Add(ctrl);

                Button b = _createButton(ctrl, text);
                b.Click += new EventHandler(this.Button_Click);
                b.ContextMenuStrip = tabContextMenuStrip;
                // The count taken before the Add, so the first button added to an empty strip gets
                // TabIndex 0.
                b.TabIndex = panel1.Controls.Count;
                panel1.Controls.Add(b);

                // Example: with two tabs present, the new button lands at index 2 and becomes the
                // selection.
                SelectedIndex = panel1.Controls.Count - 1;
            }
        }

        private void Button_Click(object sender, EventArgs e)
        {
            // Buttons are matched by reference to find the clicked one's index.
            for (int i=0; i < panel1.Controls.Count; i++)
                if (panel1.Controls[i] == sender)
                {
                    SelectedIndex = i;
                    return;
                }
        }

        /// <summary>
        /// Only the first button whose Tag is ctrl is removed. The page control itself stays in
        /// this.Controls.
        /// </summary>
        public void RemovePage(Control ctrl)
        {
            Button b = null;
            foreach (Control c in panel1.Controls)
                if (c.Tag == ctrl)
                {
                    b = c as Button;
                    break;
                }

            if (b != null)
                panel1.Controls.Remove(b);
        }

        public void RemovePageAt(int index)
        {
            // Removes just the button at that index. The page it points to is left to the caller.
            if (index >= 0 && index < panel1.Controls.Count)
                panel1.Controls.RemoveAt(index);
        }

        private static Button _createButton(Control ctrl, string text)
        {
            Button btn = new System.Windows.Forms.Button();
            btn.BackColor = System.Drawing.Color.White;
            btn.Dock = DockStyle.Left;
            btn.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            btn.FlatAppearance.BorderSize = 0;
            btn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Green;
            btn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Wheat;
            btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btn.ForeColor = System.Drawing.Color.Black;
            btn.Location = new System.Drawing.Point(0, 0);
            btn.Margin = new System.Windows.Forms.Padding(0);
            btn.Name = text;
            btn.Size = new System.Drawing.Size(75, 27);
            btn.TabIndex = 0;
            btn.Text = text;
            btn.UseVisualStyleBackColor = false;
            btn.Tag = ctrl;
            // AutoSize lets the 75x27 starting size grow to fit longer text.
            btn.AutoSize = true;
            return btn;
        }

        private void tabToolStripMenuItemClose_Click(object sender, EventArgs e)
        {
           // The menu's bounds are in screen coordinates, so its top-left corner is converted to
           // panel1 client coordinates and hit-tested against the buttons.
           Button b = getTabButton(panel1.PointToClient(tabContextMenuStrip.Bounds.Location));
           if (b != null && b.Tag != null)
           {
               RemovePage(b.Tag as Control);
               // A BasketDevice page receives OnShutdown before it is disposed; any other control
               // is hidden and then disposed.
               if (b.Tag is BasketDevice)
                   _closeDeviceWindow(b.Tag as BasketDevice);
               else
                   _closeDeviceWindow(b.Tag as Control);
            }
        }

        private void tabToolStripMenuItemCloseAllButThis_Click(object sender, EventArgs e)
        {
            // Only works when the right-clicked tab holds a BasketDevice; for any other tab
            // nothing is closed.
            BasketDevice page = getTabPage(panel1.PointToClient(tabContextMenuStrip.Bounds.Location));
            if (page != null)
            {
                for (int i = 0; i < panel1.Controls.Count; i++)
                {
                    if (page != panel1.Controls[i].Tag)
                    {
                        try
                        {
                            Control ctrl = panel1.Controls[i].Tag as Control;
                            if (ctrl != null)
                                ctrl.Hide();

                            RemovePageAt(i);

                            if (ctrl != null)
                                ctrl.Dispose();
                            // Steps back because RemovePageAt shifted the later buttons down.
                            // Example: with A, B, C and B kept, A is removed at i=0 and i returns
                            // to 0, B is skipped, then C, now at index 1, is removed.
                            i--;
                        }
                        catch (Exception x)
                        {
                            // A failure on one tab is reported and the loop moves on to the next
                            // tab.
                            Program.PostException(x, true);
                        }
                    }
                }
            }
        }

        private void tabToolStripMenuItemPrintPreview_Click(object sender, EventArgs e)
        {
            BasketDevice page = _getTabPage();
            if (page != null)
            {
                // Publish may return null, and then no preview opens.
                PrintDocument prtDoc = page.Publish();
                if (prtDoc != null)
                {
                    Point pt = this.PointToScreen(this.Location);
                    PrintPreviewDialog ppd = new PrintPreviewDialog();
                    ppd.Document = prtDoc;
                    ppd.SetDesktopBounds(pt.X, pt.Y, Width, Height);
                    // Shown modeless with this control as owner, sized to match the control.
                    ppd.Show(this);
                }
            }
        }

        private BasketDevice _getTabPage()
        {
            return getTabPage(panel1.PointToClient(tabContextMenuStrip.Bounds.Location));
        }

        private BasketDevice getTabPage(Point pt)
        {
            Button b = getTabButton(pt);
            if (b != null && b.Tag is BasketDevice)
                return b.Tag as BasketDevice;

            return null;
        }

        private Button getTabButton(Point pt)
        {
            for (int i = 0; i < panel1.Controls.Count; i++)
                if (panel1.Controls[i].Bounds.Contains(pt))
                    return panel1.Controls[i] as Button;

            return null;
        }

        private void tabToolStripMenuItemSave_Click(object sender, EventArgs e)
        {
            _saveDeviceInfo(_getTabPage());
        }

        private void _closeDeviceWindow(BasketDevice page)
        {
            if (page != null)
            {
                page.OnShutdown();
                page.Dispose();
            }
        }

        private void _closeDeviceWindow(Control page)
        {
            if (page != null)
            {
                page.Hide();
                page.Dispose();
            }
        }

        private void _saveDeviceInfo(BasketDevice page)
        {
            if (page != null)
            {
                // A page without a file name is routed to the save-as path.
                if (!page.HasFileName)
                    _saveDeviceInfoAs(page);
                else
                {
                    // The page's contents are committed first so that page.App holds them when it
                    // is written.
                    page.ContentsCommit();
                    FileSystem.Write(page.FileName, page.App);
                }
            }
        }

        private void _saveDeviceInfoAs(BasketDevice page)
        {
            if (page != null)
            {
                page.ContentsCommit();
                // Only on a successful write does the page take FileSystem.LastFileName and
                // refresh its marquee text.
                if (FileSystem.Write(FileSystem.DirectoryOfType.DeviceFiles, page.App))
                {
                    page.FileName = FileSystem.LastFileName;
                    page.SetMarqueeText();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates panel1, docked at the top and 27 pixels high, with two placeholder buttons. Also
        /// creates the context menu whose Save, Close, Close All But This and Print Preview items
        /// are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.tabContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tabToolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tabToolStripMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tabToolStripMenuItemCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tabToolStripMenuItemPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.tabContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(817, 27);
            this.panel1.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.DimGray;
            this.button2.Dock = System.Windows.Forms.DockStyle.Left;
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.button2.FlatAppearance.BorderSize = 3;
            this.button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Maroon;
            this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.OrangeRed;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Location = new System.Drawing.Point(75, 0);
            this.button2.Margin = new System.Windows.Forms.Padding(0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 27);
            this.button2.TabIndex = 1;
            this.button2.Text = "tabPage2";
            this.button2.UseVisualStyleBackColor = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.Dock = System.Windows.Forms.DockStyle.Left;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.button1.FlatAppearance.BorderSize = 3;
            this.button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Maroon;
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.OrangeRed;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Margin = new System.Windows.Forms.Padding(0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 27);
            this.button1.TabIndex = 0;
            this.button1.Text = "tabPage1";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // tabContextMenuStrip
            // 
            this.tabContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabToolStripMenuItemSave,
            this.tabToolStripMenuItemClose,
            this.tabToolStripMenuItemCloseAllButThis,
            this.toolStripSeparator2,
            this.tabToolStripMenuItemPrintPreview});
            this.tabContextMenuStrip.Name = "tabContextMenuStrip";
            this.tabContextMenuStrip.Size = new System.Drawing.Size(167, 120);
            // 
            // tabToolStripMenuItemSave
            // 
            this.tabToolStripMenuItemSave.Image = global::Mibedor.ICE.Properties.Resources.filesave;
            this.tabToolStripMenuItemSave.Name = "tabToolStripMenuItemSave";
            this.tabToolStripMenuItemSave.Size = new System.Drawing.Size(166, 22);
            this.tabToolStripMenuItemSave.Text = "Save";
            this.tabToolStripMenuItemSave.Click += new System.EventHandler(this.tabToolStripMenuItemSave_Click);
            // 
            // tabToolStripMenuItemClose
            // 
            this.tabToolStripMenuItemClose.Image = global::Mibedor.ICE.Properties.Resources.fileclose;
            this.tabToolStripMenuItemClose.Name = "tabToolStripMenuItemClose";
            this.tabToolStripMenuItemClose.Size = new System.Drawing.Size(166, 22);
            this.tabToolStripMenuItemClose.Text = "Close";
            this.tabToolStripMenuItemClose.Click += new System.EventHandler(this.tabToolStripMenuItemClose_Click);
            // 
            // tabToolStripMenuItemCloseAllButThis
            // 
            this.tabToolStripMenuItemCloseAllButThis.Name = "tabToolStripMenuItemCloseAllButThis";
            this.tabToolStripMenuItemCloseAllButThis.Size = new System.Drawing.Size(166, 22);
            this.tabToolStripMenuItemCloseAllButThis.Text = "Close All But This";
            this.tabToolStripMenuItemCloseAllButThis.Click += new System.EventHandler(this.tabToolStripMenuItemCloseAllButThis_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(163, 6);
            // 
            // tabToolStripMenuItemPrintPreview
            // 
            this.tabToolStripMenuItemPrintPreview.Image = global::Mibedor.ICE.Properties.Resources.device_printer_preview;
            this.tabToolStripMenuItemPrintPreview.Name = "tabToolStripMenuItemPrintPreview";
            this.tabToolStripMenuItemPrintPreview.Size = new System.Drawing.Size(166, 22);
            this.tabToolStripMenuItemPrintPreview.Text = "Print Preview...";
            this.tabToolStripMenuItemPrintPreview.Click += new System.EventHandler(this.tabToolStripMenuItemPrintPreview_Click);
            // 
            // CustomTabControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel1);
            this.Name = "CustomTabControl";
            this.Size = new System.Drawing.Size(817, 487);
            this.panel1.ResumeLayout(false);
            this.tabContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
