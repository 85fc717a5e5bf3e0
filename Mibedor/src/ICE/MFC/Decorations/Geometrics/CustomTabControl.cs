/*
 * Runs a tab strip in which each page is a child control paired with a Button in panel1, and the
 * button's Tag holds its page. A button's index in panel1.Controls is the tab index, and selIndex
 * records the selected one. AddPage docks the page to fill, appends its button and selects it,
 * while RemovePage drops the button, shifts or re-picks the selection, then detaches and disposes
 * the page. The context-menu handlers find the right-clicked tab by hit-testing the menu's
 * location against the buttons. SetMainForm must be called before a BasketDevice page is removed,
 * because removal uses mainForm.
 */
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Services;
using System;
using System.Windows.Forms;
using System.Drawing;
using Mibedor.ICE.MFC.Properties;
using System.Drawing.Printing;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
	internal partial class CustomTabControl : UserControl
	{
        private MainFormICE mainForm;
        public CustomTabControl()
		{
			this.InitializeComponent();
		}

        public void SetMainForm(MainFormICE pMainForm)
        {
            this.mainForm = pMainForm;
        }

        public void Clear()
        {
            this.panel1.Controls.Clear();
            // Keeps the tab strip panel; selection resets to none.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
                if (this.Controls[i] != this.panel1)
                    this.Controls.RemoveAt(i);
            this.selIndex = -1;
        }

        public int TabCount
        {
            get
            {
                return this.panel1.Controls.Count;
            }
        }

        /// <summary>
        /// ClientRectangle is in the button's own coordinates, so its origin is 0,0 and not the
        /// button's position in the strip.
        /// </summary>
        public Rectangle GetTabRect(int index)
        {
            return this.panel1.Controls[index].ClientRectangle;
        }

        /// <summary>
        /// Index into panel1.Controls of the selected tab button; -1 means no selection.
        /// </summary>
        private int selIndex = -1;

        public Control SelectedTab
        {
            get
            {
                // The page is read from the selected button's Tag, giving null when no tab is
                // selected.
                return (this.selIndex >= 0 && this.selIndex < this.panel1.Controls.Count) ? this.panel1.Controls[this.selIndex].Tag as Control : null;
            }
        }

        public int SelectedIndex
        {
            get
            {
                return this.selIndex;
            }
            set
            {
                // Out-of-range values, -1 included, are ignored and leave selIndex unchanged.
                if ((value >= 0) && (value < this.panel1.Controls.Count))
                {
                    Button b = this.panel1.Controls[value] as Button;
                    Control c = b.Tag as Control;
                    if (!c.Visible)
                        c.Show();
                    // Every page is docked Fill over the same area, so bringing one to the front
                    // of the z-order is what makes it the page that shows.
                    c.BringToFront();
                    this.selIndex = value;
                    // With three tabs and value 1, button 1 turns white with black text and
                    // buttons 0 and 2 turn dim gray with white text.
                    for (int i = 0; i < this.panel1.Controls.Count; i++)
                    {
                        b = this.panel1.Controls[i] as Button;
                        if (i == this.selIndex)
                        {
                            b.BackColor = Color.White;
                            b.ForeColor = Color.Black;
                        }
                        else
                        {
                            b.BackColor = Color.DimGray;
                            b.ForeColor = Color.White;
                        }
                    }
                }
            }
        }

        public void AddPage(Control ctrl, string text)
		{
			// A null control or an empty title adds nothing.
			if (ctrl != null && !string.IsNullOrEmpty(text))
			{
				ctrl.Name = text;
                ctrl.Dock = DockStyle.Fill;

				this.Controls.Add(ctrl);

                Button b = _createButton(ctrl, text);
				b.Click += new EventHandler(this.Button_Click);
                b.ContextMenuStrip = this.tabContextMenuStrip;
				// The count before the add equals the new button's index in panel1.
				b.TabIndex = this.panel1.Controls.Count;
				
				this.panel1.Controls.Add(b);

				// A new page always becomes the selected one.
				this.SelectedIndex = this.panel1.Controls.Count - 1;
			}
		}

		private void Button_Click(object sender, EventArgs e)
		{
			// Maps the clicked button back to its index, which selects and shows that page.
			for (int i = 0; i < this.panel1.Controls.Count; i++)
				if (this.panel1.Controls[i] == sender)
				{
					SelectedIndex = i;

					return;
				}
		}

		public void RemovePage(Control ctrl)
		{
			if (ctrl != null)
			{
                Button button = null;
				// The page is found by reference through each button's Tag.
				foreach (Control c in this.panel1.Controls)
					if (c.Tag == ctrl)
					{
                        button = c as Button;
						break;
					}

				if (button != null)
				{
					int idx = this.panel1.Controls.GetChildIndex(button);
					this.panel1.Controls.Remove(button);
					// Keeps selIndex on the same page after the shift. With tabs 0 to 3 and tab 2
					// selected, removing tab 0 gives 1. Removing selected tab 3 gives Min(3, 2) =
					// 2. With no tabs left, Min gives -1, the setter ignores it, and the selection
					// stays at -1.
					if (idx < this.selIndex)
						this.selIndex--;
					else if (idx == this.selIndex)
					{
						this.selIndex = -1;
						this.SelectedIndex = Math.Min(idx, this.panel1.Controls.Count - 1);
					}
	
					// Any exception from detaching, shutdown or Dispose is discarded, and the
					// steps after the failing one are skipped.
					try
					{
						this.Controls.Remove(ctrl);
                        ctrl.Hide();

                        // A BasketDevice page clears the main form's title, shuts down and closes
                        // the port before it is disposed.
                        if (ctrl is BasketDevice)
                        {
                            this.mainForm.ShowTitle(null);
                            (ctrl as BasketDevice).OnShutdown();
                            CommAPI.PortClose();
                        }

						ctrl.Dispose();
					}
					catch
					{
					}
				}

                // Runs for any BasketDevice passed in, even one that had no tab button.
                if (ctrl is BasketDevice)
                    MainFormServices.SetLoadedBasket(null);
			}
		}

        // --- Helpers ------------------------------------------

        private static Button _createButton(Control ctrl, string text)
        {
            Button b = new Button();
            b.BackColor = Color.White;
            b.Dock = DockStyle.Left;
            b.FlatAppearance.BorderColor = Color.Black;
            b.FlatAppearance.BorderSize = 0;
            b.FlatAppearance.MouseDownBackColor = Color.Green;
            b.FlatAppearance.MouseOverBackColor = Color.Wheat;
            b.FlatStyle = FlatStyle.Flat;
            b.ForeColor = Color.Black;
            b.Location = new Point(0, 0);
            b.Margin = new Padding(0);
            b.Name = text;
            b.Size = new Size(75, 27);
            b.TabIndex = 0;
            b.Text = text;
            b.UseVisualStyleBackColor = false;
            // Tag ties the button to its page. AutoSize lets the width grow past 75 to fit the
            // title.
            b.Tag = ctrl;
            b.AutoSize = true;
            return b;
        }

        private void tabToolStripMenuItemClose_Click(object sender, EventArgs e)
        {
            // The menu's screen position is turned into panel1 coordinates and hit-tested. This
            // relies on the menu's top-left corner lying over the tab that was right-clicked.
            Button b = getTabButton(this.panel1.PointToClient(this.tabContextMenuStrip.Bounds.Location));
            if (b != null && b.Tag != null)
                RemovePage(b.Tag as Control);
        }

        private void tabToolStripMenuItemCloseAllButThis_Click(object sender, EventArgs e)
        {
            // Acts only when the right-clicked tab holds a BasketDevice.
            BasketDevice bd = getTabPage(this.panel1.PointToClient(this.tabContextMenuStrip.Bounds.Location));
            if (bd != null)
            {
                // Runs backwards so each removal shifts only indices already visited.
                for (int i = this.panel1.Controls.Count - 1; i >= 0; i--)
                    if (i < this.panel1.Controls.Count && bd != this.panel1.Controls[i].Tag)
                        RemovePage(this.panel1.Controls[i].Tag as Control);
            }
        }

        private void tabToolStripMenuItemPrintPreview_Click(object sender, EventArgs e)
        {
            BasketDevice bd = _getTabPage();
            if (bd != null)
            {
                PrintDocument doc = bd.Publish();
                if (doc != null)
                {
                    Point pt = this.PointToScreen(this.Location);
                    PrintPreviewDialog dlg = new PrintPreviewDialog();
                    dlg.Document = doc;
                    // The preview takes this control's width and height and is shown modeless,
                    // with this control as owner.
                    dlg.SetDesktopBounds(pt.X, pt.Y, this.Width, this.Height);
                    dlg.Show(this);
                }
            }
        }

        private BasketDevice _getTabPage()
        {
            return getTabPage(this.panel1.PointToClient(this.tabContextMenuStrip.Bounds.Location));
        }

        private BasketDevice getTabPage(Point pt)
        {
            Button b = getTabButton(pt);
            // Tabs whose page is not a BasketDevice give null.
            if (b != null && b.Tag is BasketDevice)
                return b.Tag as BasketDevice;
            return null;
        }

        private Button getTabButton(Point pt)
        {
            // Button Bounds are in panel1 coordinates, which is why callers convert the point
            // first. The first hit wins, and a point outside every button gives null.
            for (int i = 0; i < this.panel1.Controls.Count; i++)
                if (this.panel1.Controls[i].Bounds.Contains(pt))
                    return this.panel1.Controls[i] as Button;
            return null;
        }

        private void tabToolStripMenuItemSave_Click(object sender, EventArgs e)
        {
            _saveDeviceInfo(_getTabPage());
        }

        private void _saveDeviceInfo(BasketDevice page)
        {

            if (page != null)
            {
                // A page without a file name goes through Save As. Otherwise its contents are
                // committed and written to its existing file.
                if (!page.HasFileName)
                    _saveDeviceInfoAs(page);
                else
                {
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

                // FileSystem picks the file in the DeviceFiles directory. Only after a successful
                // write does the page take LastFileName and refresh its marquee, so after a failed
                // write it still has no name.
                if (FileSystem.Write(FileSystem.DirectoryOfType.DeviceFiles, page.App))
                {
                    page.FileName = FileSystem.LastFileName;
                    page.SetMarqueeText();
                }
            }
        }
    }
}
