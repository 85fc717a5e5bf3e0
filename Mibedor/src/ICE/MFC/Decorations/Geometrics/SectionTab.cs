/*
 * Keeps one tab per item of an IDeviceArray, plus a trailing empty tab that acts as an "Add New"
 * button when the array allows adding. A tab with no child controls is treated as that add tab
 * throughout. OnContentLoad reconciles the tab count with the array, asking the registered
 * callback to build each missing page. Mouse clicks delete an item (right end of an item tab), add
 * one (the empty tab) or select a tab (right button). isSuspended blocks click handling while tabs
 * are being rebuilt or removed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using Mibedor.Devices;

namespace Mibedor.ICE.MFC.Decorations.Geometrics
{
    /// <summary>
    /// Summary description for SectionTab.
    /// </summary>
    /// 
    internal class SectionTab : TabControl
    {
        /// <summary>
        /// The callback is expected to add the page for itemIndex to tCtrl itself; a null return
        /// means the page could not be made.
        /// </summary>
        public delegate Control OnGetViewer(TabControl tCtrl, int itemIndex, IDeviceArray pIArray);

        private IDeviceArray iArray = null;
        private OnGetViewer getViewCallback = null;

        private bool isSuspended = false;
        private bool isAddLocal = false;

        //========================================================  

        public SectionTab()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
            // Owner drawing hands every tab to OnDrawItem.
            Padding = new Point(18, 0);
        }

        //========================================================  
        //  module initialization methods
        //
        public void RegisterHandler(OnGetViewer getCallback)
        {
            getViewCallback = getCallback;
        }

        /// <summary>
        /// A null array clears all tabs; without a registered callback a non-null array changes
        /// nothing.
        /// </summary>
        public void OnContentLoad(IDeviceArray pIArray)
        {
            iArray = pIArray;

            if (iArray == null) TabPages.Clear();
            else if (getViewCallback != null)
            {
                // Example: 3 items with CanAddItem expect 4 tabs.
                int expTabCount = iArray.Count;

                if (iArray.CanAddItem) expTabCount++;       // include a tab for 'Add New' function

                // Tabs are rebuilt only when the count differs, so same-count content changes
                // leave the tabs as they are.
                if (TabCount != expTabCount)
                {
                    isSuspended = true;
                    this.SuspendLayout();

                    if(TabCount > 0)           // before cleanup, remove virtual 'Add New' tab, if it is present
                        if (TabPages[TabCount - 1].Controls.Count == 0) TabPages.RemoveAt(TabCount - 1);

                    // Remembers whether any item tabs existed, to choose the selection afterwards.
                    int wasTabCount = TabCount;

                    while (TabCount > iArray.Count) // remove excess tabs, if the array was shrunk
                        TabPages.RemoveAt(TabCount - 1);

                    // The loop advances only as the callback adds pages; it stops at the first
                    // failed page.
                    while (TabCount < iArray.Count)   // load pages in proper order at end of tab stack 
                    {
                        if (!_doGetPage(TabCount)) break;
                    }

                    // With no earlier tabs the first is selected, otherwise the last: going from 2
                    // to 3 items selects index 2.
                    if (TabPages.Count < 1) SelectedIndex = -1;
                    else if (wasTabCount == 0) SelectedIndex = 0;
                    else SelectedIndex = TabCount - 1;

                    // The add tab is appended after the selection is set, so this method never
                    // selects it.
                    if (iArray.CanAddItem) TabPages.Add(string.Empty); // create and set virtual 'Add New' tab                    

                    this.ResumeLayout();
                    isSuspended = false;
                }
            }
        }

        //========================================================  
        //  main control method overrides
        //
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Clicks are ignored while tabs are being changed or when no array is loaded.
            if ((isSuspended == false) && (iArray != null))
            {
                int tabClick = getTabFromMousePosition(e.Location);

                if (tabClick >= 0)
                {

                    if (e.Button == MouseButtons.Left)
                    {
                        if (TabPages[tabClick].Controls.Count > 0)  // do delete
                        {
                            Rectangle r = GetTabRect(tabClick);
                            // The delete area is a square at the tab's right end: a tab spanning 0
                            // to 100 with height 20 deletes on clicks at x of 80 or more.
                            int l = r.Right - r.Height;

                            if (e.X >= l)
                            {
                                // The array item is removed before the page, so if removal throws,
                                // the tab stays; EndUpdate runs in finally either way.
                                iArray.App.BeginUpdate();
                                isSuspended = true;

                                try
                                {
                                    iArray.RemoveAt(tabClick);
                                    TabPages.RemoveAt(tabClick);
                                }
                                catch (Exception xcp)
                                {
                                    Program.PostException(xcp, true);
                                }
                                finally
                                {
                                    isSuspended = false;
                                    iArray.App.EndUpdate(iArray);
                                }
                            }
                        }
                        else if ((iArray.CanAddItem) && (getViewCallback != null)) // do add
                        {
                            iArray.App.BeginUpdate();
                            isAddLocal = true;

                            try
                            {
                                // No tab is created here; new pages come only from OnContentLoad
                                // through the callback.
                                iArray.Add();
                            }
                            catch (Exception xcp)
                            {
                                Program.PostException(xcp, true);
                            }
                            finally
                            {
                                iArray.App.EndUpdate(iArray);
                                iArray.Update();
                                isAddLocal = false;
                            }
                        }
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        // Right-click selects item tabs only, never the add tab.
                        if (TabPages[tabClick].Controls.Count > 0)
                        {
                            SelectedIndex = tabClick;
                        }
                    }
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            if (e.Index < TabPages.Count)
            {
                // Passes true for the empty add tab so it is drawn differently from item tabs.
                if (TabPages[e.Index].Controls.Count == 0)
                    MediaControl.OnDrawTabItem(e, this, true);
                else
                    MediaControl.OnDrawTabItem(e, this, false);
            }
        }

		//========================================================  

        private bool _doGetPage(int pageIndex)
        {
            // Requires a registered callback; OnContentLoad checks for one before calling this.
            Control pControl = getViewCallback(this, pageIndex, iArray);

            return (pControl != null);
        }

		/// <summary>
		/// Walks the control tree depth-first, passing iArray.App to each language-aware control;
		/// iArray must be set.
		/// </summary>
		private void updateLanguage( Control ctrl )
		{
			if( ctrl is IObjectDatabaseCompliant )
				((IObjectDatabaseCompliant)ctrl).OnLanguageChange(iArray.App);

			foreach( Control child in ctrl.Controls )
				updateLanguage(child);
		}

        /// <summary>
        /// Linear hit test over the tab rectangles; -1 when the point is on no tab.
        /// </summary>
        private int getTabFromMousePosition(Point location)
        {
            for (int i = 0; i < TabCount; i++)
                if (GetTabRect(i).Contains(location)) return i;
            return -1;
        }

    } // end of class SectionTab
}
