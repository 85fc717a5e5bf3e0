/*
 * Shows a picture and keeps a localized name from dbObjectLibrary as its Text. It also shows a
 * tooltip for its object ID on hover. Setting ObjectID, SetEnumID and OnLanguageChange each
 * recompute the name, and the Text setter ignores assignments, so only _updateText changes the
 * text.
 */
using System;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Properties;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.Decorations
{
  internal class DbPictureBox : System.Windows.Forms.PictureBox, IObjectDatabaseCompliant
  {
    private int iD = -1;
    private Type eTyp = null;
    private IDeviceApplication iApp = null;
    private string text = null;

    public int ObjectID
    {
      get { return iD;}
      set { iD = value;
            // This setter clears the enum type and refreshes in every mode, unlike the combo
            // boxes, which refresh here only in design mode.
            eTyp = null;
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

    public override string Text
    {
      get { return text;  }
      set {  }
    }

    protected override void OnMouseHover( EventArgs e )
    {
      base.OnMouseHover( e );
      string toolTip = dbObjectLibrary._getToolTip( iD, eTyp, iApp );
      Misc.ShowToolTip( toolTip, this );
    }

    protected override void OnMouseLeave( EventArgs e )
    {
      base.OnMouseLeave( e );
      Misc.HideToolTip( this );
    }

    private void _updateText()
    {
      // The previous name, read through the Text getter, is passed as the last argument to
      // _getName.
      text = dbObjectLibrary._getName( iD, eTyp, iApp, Text );
    }
  }
}
