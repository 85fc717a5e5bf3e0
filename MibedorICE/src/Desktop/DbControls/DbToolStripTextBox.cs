/*
 * Two tool-strip controls that each hold an object ID, and optionally an enum type, and show a
 * tooltip built by dbObjectLibrary._getToolTip from the ID, the enum type and the current
 * application. SetEnumID and OnLanguageChange rebuild the tooltip straight away. The combo box
 * also refills its items with that enum's localized names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mibedor.ICE.HostComms;
using Mibedor.ICE.HostComms.Interfaces;
using Mibedor.ICE.HostComms.TransactionTypes;
using Mibedor.ICE.Types;
using Mibedor.Types;
using Mibedor.ICE.Desktop.Forms;

namespace Mibedor.ICE.Desktop.DbControls {
  //.....................................................
  //.................................... DbToolStripTextBox
  //.....................................................
  class DbToolStripTextBox : ToolStripTextBox, IObjectDatabaseCompliant {
    //============= text fields
    private int id = -1;
    private Type eTyp = null;
    private IDeviceApplication iApp = null;

    //============= public methods
    public int ObjectID {
      get { return id; }
      set {
        // Setting a plain ID drops any enum type set earlier. The tooltip is rebuilt here only in
        // design mode; at run time it waits for SetEnumID or OnLanguageChange.
        id = value;
        eTyp = null;
        if(this.DesignMode) _updateText();
      }
    }
    public void SetEnumID(Type eType, int value) {
      id = value; eTyp = eType;
      // Unlike the ObjectID setter, this refreshes at once, even before OnLanguageChange has
      // supplied an application.
      _updateText();
    }
    public void OnLanguageChange(IDeviceApplication pIApp) {
      iApp = pIApp;
      _updateText();
    }
    private void _updateText() {
      this.ToolTipText = dbObjectLibrary._getToolTip(id, eTyp, iApp);
    }
  } // end ToolStripTextBox

  //.....................................................
  //.................................... ToolStripComboBox
  //.....................................................
  class DbToolStripComboBox : ToolStripComboBox, IObjectDatabaseCompliant {
    //============= fields
    private int id = -1;
    private Type eTyp = null;
    private IDeviceApplication iApp = null;

    //============= public methods
    public int ObjectID {
      get { return id; }
      set {
        id = value;
        eTyp = null;
        if(this.DesignMode) _updateText();
      }
    }
    public void SetEnumID(Type eType, int value) {
      id = value; eTyp = eType;
      _updateText();
    }
    public void OnLanguageChange(IDeviceApplication pIApp) {
      iApp = pIApp;
      _updateText();
    }
    private void _updateText() {
      if(eTyp != null) {
        // A selection of -1 (nothing chosen) is treated as 0 so that it can be restored after the
        // refill.
        int idx = (this.SelectedIndex < 0) ? 0 : this.SelectedIndex;
        this.Items.Clear();
        string[] names = Language.EnumGetValues(eTyp, iApp);
        this.Items.AddRange(names);
        // Keeps the previous position when the new name list is long enough. For example, index 5
        // stays 5 if at least 6 names come back; otherwise the selection falls back to 0.
        this.SelectedIndex = (idx < this.Items.Count) ? idx : 0;
      }
      this.ToolTipText = dbObjectLibrary._getToolTip(id, eTyp, iApp);
    }
  } // end ToolStripComboBox
} // end namespace
