/*
 * Shows the device's menu as a tile list view and opens a viewer for the entry the user picks, or
 * for one named by text or by section code. Items are loaded and refreshed through ViewSystem
 * against the parent BasketDevice, and each item's Tag is the key handed to openWindow. openWindow
 * is the shared path: it asks ViewSystem for the viewer matching a Tag, marks that tile with the
 * single state image and clears the mark on the other tiles. SetSplitter has to be called before
 * MenuWindowWidth is read.
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Desktop
{
    class BasketDeviceMenu : Control
    {
        const int defaultImageIndex = 2;
        /// <summary>
        /// Parent device; its App feeds menu loading, and the device itself goes to ViewSystem when
        /// the menu is checked and when viewers are loaded.
        /// </summary>
        BasketDevice mdiParent = null;
        IContainer components;
        ListView listView1;
        ImageList images = null;
        Splitter mySplitter = null;
       
        #region ------------ DESIGNER RELATED PRIVATE METHODS -----------
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            images = new ImageList(this.components);
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            this.listView1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(0, 0);
            this.listView1.TabIndex = 0;
            listView1.TileSize = new Size(250, 20);
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.Tile;
            this.listView1.StateImageList = images;
            this.listView1.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(listView1_ItemSelectionChanged);
            this.listView1.Scrollable = false;
            Bitmap bmp = new Bitmap(Properties.Resources.PREVIEW);
            bmp.MakeTransparent(bmp.GetPixel(bmp.Width - 2, 1));
            images.Images.Add(bmp);  
            this.Controls.Add(listView1);
            this.Dock = DockStyle.Fill;// not when overlay
            this.Name = "Menu";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// WinForms raises this on deselection as well as on selection, so any selection change on
        /// a tagged item reopens its viewer and resets the marks; untagged items are ignored.
        /// </summary>
        void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.Item.Tag != null)
                this.openWindow(e.Item.Tag);
        }

        public void SetSplitter(Splitter splitter, int pCalWd)
        {
            mySplitter = splitter;
        }

        public int CalWindowWidth
        {
            get { return 0; }
        }

        public int MenuWindowWidth
        {
            // Reads the stored splitter, so this throws NullReferenceException until SetSplitter
            // has supplied one.
            get { return mySplitter.Location.X; }
        }

        #endregion
        #region ------------ CONSTRUCTOR -------------------------------
        public BasketDeviceMenu( BasketDevice mdiContainer )
        {
            mdiParent = mdiContainer;
            Name = Text = "Menu";
            // InitializeComponent sets Name to the same value again, builds the list view and
            // fills its state image list.
            InitializeComponent();
            this.listView1.Items.Clear();
        }
        #endregion
        #region ------------ PUBLIC METHODS ----------------------------
        public void OnContentLoad()
        {
            ViewSystem.LoadMenu(listView1, mdiParent.App);
        }

        // updates the systems like data view, devices etc.
        public void OnContentChanged( object pIObj )
        {
            ViewSystem.CheckMenu(listView1, mdiParent);

        }

        public void OnLanguageChange()
        {
            ViewSystem.LoadMenu(listView1, mdiParent.App);
        }

        public void SetToolTipState( bool state )
        {
            this.listView1.ShowItemToolTips = state;
        }

        /// <summary>
        /// Returns one single-entry list per top-level item holding that item's Name, in list
        /// order; with no items the outer list is empty.
        /// </summary>
        public List<List<string>> PublishMenu()
        {
            // return value
            List<List<string>> sendList = new List<List<string>>();
            
            // load first level
            foreach (ListViewItem item in this.listView1.Items)
            {
                List<string> entry = new List<string>();
                entry.Add(item.Name);
                sendList.Add(entry);
            }
            return sendList;
        }

        /// <summary>
        /// A text that equals an item's Name, or the Name of any of its subitems, opens that
        /// top-level item's Tag. The first match in list order wins, and null is returned when
        /// nothing matches.
        /// </summary>
        public Control ShowWindow( string text )
        {
            // first check current level
            foreach (ListViewItem itemTemp in listView1.Items)
            {
                if (text == itemTemp.Name)
                {
                    return this.openWindow(itemTemp.Tag);
                }
                // then check next level
                else
                {
                    foreach (ListViewItem.ListViewSubItem itemChk in itemTemp.SubItems)
                        // deeper in menu name match
                    if (text == itemChk.Name)
                    {
                        return this.openWindow(itemTemp.Tag);
                    }
                }
            }
            // not found
            return null;
        }

        public Control ShowWindow( SectionCode code )
        {
            return this.openWindow(code);
        }

        #endregion
        #region ------------ PRIVATE METHODS ---------------------------
        /// <summary>
        /// Compares obj with every item's Tag using Equals. On a match the viewer comes from
        /// ViewSystem.LoadViewer and the item gets state image 0, the preview bitmap added in
        /// InitializeComponent; every other item gets -1, meaning no image. If several items share
        /// the tag, the last viewer loaded is returned. With no match all marks are cleared and
        /// null is returned; a null obj returns null and leaves the marks untouched.
        /// </summary>
        private Control openWindow(object obj)
        {
            DeskContent retCtrl = null;
            if (obj != null)
            {
                // first pass, NOT opening passed window
                foreach (ListViewItem itemTemp in listView1.Items)
                {
                    if (itemTemp != null && itemTemp.Tag != null)
                    {
                        if (itemTemp.Tag.Equals(obj))
                        {
                            retCtrl = ViewSystem.LoadViewer(mdiParent, obj);
                            itemTemp.StateImageIndex = 0;
                        }
                        else 
                            itemTemp.StateImageIndex = -1; 
                    }
                    else if(itemTemp!=null)
                    itemTemp.StateImageIndex = -1;
                }
            }
            return retCtrl;
        }
        #endregion
    }
}
