/*
 * Tool strip combo box that lists the localized names of an enum type and sets its tooltip from
 * dbObjectLibrary. Each call to SetEnumID or OnLanguageChange clears and refills the items without
 * comparing them first. The selected position is kept if it still fits, otherwise the first item
 * is selected.
 */
using System;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Properties;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.Decorations
{
  internal class DbToolStripComboBox : ToolStripComboBox, IObjectDatabaseCompliant
  {
    private int iD = -1;
    private Type eTyp = null;
    private IDeviceApplication iApp = null;

    public int ObjectID
    {
      get { return iD;}
      set { iD = value;
            eTyp = null;
            if ( DesignMode )
              _updateText();
          }
    }

    public void SetEnumID( System.Type eType, int value )
    {
      iD = value;
      eTyp = eType;
      _updateText();
    }

    public void OnLanguageChange( IDeviceApplication pIApp )
    {
      iApp = pIApp;
      _updateText();
    }

    private void _updateText()
    {
      if ( eTyp != null )
      {
        int selectedIndex = ( this.SelectedIndex < 0 ) ? 0 : this.SelectedIndex;

        Items.Clear();
        string[] values = Language.EnumGetValues( eTyp, iApp );
        Items.AddRange( values );
        this.SelectedIndex = ( selectedIndex < this.Items.Count ) ? selectedIndex : 0;
      }
      // The tooltip is set even without an enum type, so an object ID alone yields a tooltip.
      ToolTipText = dbObjectLibrary._getToolTip( iD, eTyp, iApp );
    }
  }
}
