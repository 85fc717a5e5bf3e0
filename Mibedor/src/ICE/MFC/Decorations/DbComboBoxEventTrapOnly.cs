/*
 * Lets the user pick one of the application's monitored events classified as Trap, Alarm or
 * EClass, and edits the EventIndex of a TrapOnly value. Each entry keeps its position in the
 * monitored events array. SelectObject stores the TrapOnly and selects the entry with the same
 * index. GetSelectedObject writes the chosen index back into the stored value. _updateText
 * rebuilds the entries once an application is set and re-applies the stored value, so the
 * selection survives a language change.
 */
using System;

using Mibedor.ICE.MFC.Properties;
using Mibedor.ICE.MFC.UserForms.Decorations;

using Mibedor.Devices;
using static Mibedor.Devices.DeviceEvents;

namespace Mibedor.ICE.MFC.Decorations
{
  internal class DbComboBoxEventTrapOnly : System.Windows.Forms.ComboBox, IObjectDatabaseCompliant
  {
    /// <summary>
    /// Pairs a display name with that event's position in the monitored events array; ToString
    /// returns the name.
    /// </summary>
    private struct Option
    {
      public string Name;
      public byte EventIndex;

      public Option( string name, byte eIndex )
      {
        Name = name;
        EventIndex = eIndex;
      }

      public override string ToString()
      {
        return Name;
      }
    }

    private int iD = -1;
    private Type eTyp = null;
    private IDeviceApplication iApp = null;
    /// <summary>
    /// Holds the value passed to SelectObject; itemStored tells _updateText whether there is one to
    /// re-apply.
    /// </summary>
    private TrapOnly myItem;
    private bool itemStored = false;

    private Option[] options = null;

    public int ObjectID
    {
      get { return iD;}
      // This setter keeps eTyp. The design-mode refresh still returns early while no application
      // is set.
      set { iD = value;
            if ( DesignMode )
               _updateText();
          }
    }

    public void SetEnumID( Type eType, int value )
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

    public void SelectObject( TrapOnly value )
    {
      myItem = value;
      itemStored = true;
      // Before the list is built the value is only stored; _updateText calls SelectObject again
      // after filling the items.
      if ( ( options != null ) && ( Items.Count > 0 ) )
      {
        int index = -1;

        for ( int i = 0; i < options.Length ; i++ )
          if ( myItem.EventIndex == options[i].EventIndex )
          {
            index = i;
            break;
          }

        // Example: entries with EventIndex 0, 2 and 5; a stored index of 5 selects position 2, and
        // a stored index of 3 matches nothing and selects position 0.
        SelectedIndex = ( index < 0 ) ? 0 : index;
      }
    }

    public TrapOnly GetSelectedObject()
    {
      // 255 is returned in the stored value when the list is empty or nothing is selected.
      myItem.EventIndex = 255;
      if ( ( options != null ) && ( Items.Count > 0 ) )
        if ( SelectedIndex >= 0 )
          myItem.EventIndex = options[SelectedIndex].EventIndex;
      return myItem;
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

    /// <summary>
    /// Only these three classifications are offered in the list.
    /// </summary>
    private static bool _isValidEvent( edbClassification evt )
    {
      switch ( evt )
      {
        case edbClassification.Trap:
        case edbClassification.Alarm:
        case edbClassification.EClass:
          return true;
      }
      return false;
    }

    private void _updateText()
    {
      // Without an application nothing is built, and options keeps its previous contents.
      if ( iApp == null )
        return;
      System.Collections.Generic.List<Option> options = new System.Collections.Generic.List<Option>();
      IMonitoredEvents events = iApp[SectionCode.Setup_Monitored_Events] as IMonitoredEvents;

      // i is the position in the full array, so skipped events leave gaps. Example: Trap, another
      // kind, then Alarm give entries with EventIndex 0 and 2 at list positions 0 and 1. This is
      // why selection maps through options rather than using SelectedIndex directly.
      for ( int i = 0 ; i < events.Array.Count ; i++)
        if ( _isValidEvent( events.Array[i].Event ) )
          options.Add( new Option( events.Array[i].ToString(), (byte) i ) );

      this.options = options.ToArray();

      // BeginUpdate and EndUpdate suppress repainting while the items are replaced.
      this.BeginUpdate();
      this.Items.Clear();
      for ( int i = 0 ; i < this.options.Length ; i++ )
        this.Items.Add( this.options[i].Name );
      this.EndUpdate();
      if ( itemStored )
        SelectObject( myItem );
    }
  }
}
