/*
 * Fills a combo box with the localized names of an enum type and converts between the shown text
 * and enum values through Language. SetEnum, SetEnumID and OnLanguageChange store the enum type or
 * the application, then rebuild the list, keeping the selected position where it still fits.
 * SelectObject and GetSelectedObject convert with the same type and application. Hovering shows a
 * tooltip that dbObjectLibrary builds from the object ID and enum type.
 */
using System;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Properties;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.Decorations
{
  internal class DbComboBox : ComboBox, IObjectDatabaseCompliant
  {
    private int iD = -1;
    private Type eTyp = null;
    private IDeviceApplication iApp = null;

    public int ObjectID
    {
      get { return iD;}
      // Clearing eTyp makes _updateText do nothing, even when called here in design mode, until
      // SetEnum or SetEnumID supplies a type again.
      set { iD = value;
            eTyp = null;
            if ( DesignMode )
              _updateText();
          }
    }

     public void SetEnum( System.Type eType )
    {
      eTyp = eType;
      _updateText();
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

    public void SelectObject( object value )
    {
      // The value becomes its localized string, which is looked up with FindString; if no item
      // matches, the current selection stays unchanged.
      string str = Language.EnumGetValue( eTyp, value, iApp );
      int index = FindString( str );
      if ( index >= 0 )
        SelectedIndex = index;
    }

    public object GetSelectedObject()
    {
      // Converts the displayed Text, not SelectedIndex, back into an enum value.
      return Language.EnumStringToObject( eTyp, Text, iApp );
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
      if ( eTyp != null )
      {
        string[] newValues = Language.EnumGetValues( eTyp, iApp );
        // The list is rebuilt only when the strings differ, so an unchanged language leaves the
        // items and the selection alone.
        if ( _isMismatch( this, newValues ) )
        {
          // Example: with index 3 selected, a new list of 5 keeps index 3, while a list of 2 falls
          // back to 0; no selection (-1) becomes 0.
          int selectedIndex = ( SelectedIndex < 0 ) ? 0 : SelectedIndex;
          Items.Clear();
          Items.AddRange( newValues );
          SelectedIndex = ( selectedIndex < Items.Count ) ? selectedIndex : 0;
        }
      }
    }

    /// <summary>
    /// Reports a mismatch when the counts differ or any item's string differs at the same position.
    /// </summary>
    private static bool _isMismatch( DbComboBox cb, string[] values )
    {
      if ( values.Length != cb.Items.Count )
        return true;
      for ( int i = 0 ; i < values.Length ; i++ )
        if ( values[i] != cb.Items[i].ToString() )
          return true;
      return false;
    }
  }
}
