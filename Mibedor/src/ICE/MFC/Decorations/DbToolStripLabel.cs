/*
 * Tool strip label whose text and tooltip come from dbObjectLibrary for its object ID and optional
 * enum type. Both are recomputed on SetEnumID and on each language change.
 */
using System;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Properties;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.Decorations
{
  internal class DbToolStripLabel : ToolStripLabel, IObjectDatabaseCompliant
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
      // The current text is passed to _getName as its last argument.
      Text = dbObjectLibrary._getName( iD, eTyp, iApp, Text );
      ToolTipText = dbObjectLibrary._getToolTip( iD, eTyp, iApp );
    }
  }
}
