/*
 * Tool strip text box whose text is left to the user. Its tooltip is recomputed from
 * dbObjectLibrary on SetEnumID and on each language change.
 */
using System;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Properties;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.Decorations
{
  internal class DbToolStripTextBox : ToolStripTextBox, IObjectDatabaseCompliant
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
      ToolTipText = dbObjectLibrary._getToolTip( iD, eTyp, iApp );
    }
  }
}
