/*
 * Label that accepts a dropped tree node whose Tag is an IDeviceObject and binds that object to
 * the IVariableAttribute set through VariableAttr. While the attribute is valid, the control
 * paints its object path in ForeColor, dropping leading segments until it fits. Otherwise it
 * paints Text, the localized name from dbObjectLibrary, in italic gray as a watermark. A
 * right-click offers two menu items: one enters a fixed value through DialogVaFixedEntry, the
 * other clears the attribute. iVarText caches the shortened path, and each drop or clear resets it
 * to null and invalidates the control so the next paint recomputes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Properties;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.UserForms.Dialogs;

namespace Mibedor.ICE.MFC.Decorations
{
  internal class DbVariableDrop : Label, IObjectDatabaseCompliant
  {
    private int iD = -1;
    private Type eTyp = null;
    private IDeviceApplication iApp = null;
    private IVariableAttribute iVar = null;
    /// <summary>
    /// Cached, shortened path; null means it must be recomputed or that there is nothing to show.
    /// </summary>
    private string iVarText = null;
    /// <summary>
    /// Italic copy of the font at construction time, used only for the watermark.
    /// </summary>
    private Font fWatermark;
    /// <summary>
    /// Screen point where the context menu opened; it is reused to place the fixed-value dialog.
    /// </summary>
    private Point screenPoint;

    public IVariableAttribute VariableAttr
    {
      get { return iVar;  }
      // Assigning an attribute here neither resets iVarText nor repaints the control.
      set { iVar = value;  }
    }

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

    public DbVariableDrop() : base()
    {
      fWatermark = new System.Drawing.Font( Font, System.Drawing.FontStyle.Italic );
      // Without AllowDrop the drag handlers below would not be raised.
      AllowDrop = true;
    }

    protected override void OnMouseHover( EventArgs e )
    {
      base.OnMouseHover( e );
      if ( ( iVar != null ) && ( iVar.IsValid ) )
      {
        string toolTip = dbObjectLibrary._getToolTip( iD, eTyp, iApp );
        // The object path follows the usual tooltip, separated by a carriage return.
        string str = String.Format( "{0}\r{1}", toolTip, iVar.ObjectPath );
        Misc.ShowToolTip( str, this );
      }
      else
        Misc.ShowToolTip( dbObjectLibrary._getToolTip( iD, eTyp, iApp ), this );
    }

    protected override void OnMouseLeave( EventArgs e )
    {
      base.OnMouseLeave( e );
      Misc.HideToolTip( this );
    }

    protected override void OnMouseDown( MouseEventArgs e )
    {
      base.OnMouseDown( e );
      // A new menu is built on each right-click, and only while an attribute is set.
      if ( ( iVar != null ) && ( e.Button == MouseButtons.Right ) )
      {
        ToolStripMenuItem mnu_SetValue = new ToolStripMenuItem( Language.Name( 514, iApp ) );
        ToolStripMenuItem mnu_ClearVa = new ToolStripMenuItem( Language.Name( 515, iApp ) );
        mnu_SetValue.Click += new EventHandler( _setFixedValue );
        mnu_ClearVa.Click += new EventHandler( _clearVa );

        ContextMenuStrip strip = new ContextMenuStrip();
        strip.Items.AddRange( new ToolStripItem[] { mnu_SetValue, mnu_ClearVa } );
        screenPoint = PointToScreen( e.Location );
        strip.Show(screenPoint);
      }
    }

    protected override void OnPaintBackground( PaintEventArgs pevent )
    {
      base.OnPaintBackground( pevent );
      // Computes the cached path before deciding whether to draw the watermark, which is drawn
      // only when there is no path.
      _getVarText( pevent.Graphics, this );
      if ( iVarText == null )
        _placeText( pevent.Graphics, this, Text, fWatermark, SystemBrushes.GrayText );
    }

    protected override void OnPaint( PaintEventArgs e )
    {
      // base.OnPaint is not called, so Label's own text drawing is skipped and Text appears only
      // as the watermark.
      if ( !DesignMode )
      {
        _getVarText( e.Graphics, this );
        if ( iVarText != null )
        {
          using ( System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush( ForeColor ) )
          {
            _placeText( e.Graphics, this, iVarText, Font, brush );
          }
        }
      }
    }

    /// <summary>
    /// Positions text by TextAlign. Example: client width 100 and text width 40 give centered x =
    /// 50 - 20 = 30 and right-aligned x = 100 - 42 = 58. Bottom alignment uses y = height - (text
    /// height + 2). Width / 2 is integer division, so a width of 101 uses 50.
    /// </summary>
    private static void _placeText( Graphics gr, DbVariableDrop ctrl, string text, Font font, Brush brush )
    {
      float x = 0f;
      float y = 0f;
      SizeF siv = gr.MeasureString( text, font );
      switch ( ctrl.TextAlign )
      {
        case System.Drawing.ContentAlignment.BottomCenter:  y = ( ctrl.ClientRectangle.Height - ( siv.Height + 2f ) );
                                                            x = ctrl.ClientRectangle.Width / 2 - siv.Width / 2f; break;
        case System.Drawing.ContentAlignment.MiddleCenter:  y = ctrl.ClientRectangle.Height / 2 - siv.Height / 2f;
                                                            x = ctrl.ClientRectangle.Width / 2 - siv.Width / 2f; break;
        case System.Drawing.ContentAlignment.TopCenter:     y = 0f;
                                                            x = ctrl.ClientRectangle.Width / 2 - siv.Width / 2f; break;

        case System.Drawing.ContentAlignment.BottomLeft:    y = ( ctrl.ClientRectangle.Height - ( siv.Height + 2f ) );
                                                            x = 0f; break;
        case System.Drawing.ContentAlignment.MiddleLeft:    y = ctrl.ClientRectangle.Height / 2 - siv.Height / 2f;
                                                            x = 0f; break;
        case System.Drawing.ContentAlignment.TopLeft:       y = 0f;
                                                            x = 0f; break;

        case System.Drawing.ContentAlignment.BottomRight:   y = ( ctrl.ClientRectangle.Height - ( siv.Height + 2f ) );
                                                            x = ctrl.ClientRectangle.Width - ( siv.Width + 2f ); break;
        case System.Drawing.ContentAlignment.MiddleRight:   y = ctrl.ClientRectangle.Height / 2 - siv.Height / 2f;
                                                            x = ctrl.ClientRectangle.Width - ( siv.Width + 2f ); break;
        case System.Drawing.ContentAlignment.TopRight:      y = 0f;
                                                            x = ctrl.ClientRectangle.Width - ( siv.Width + 2f ); break;
      }

      gr.DrawString( text, font, brush, x, y );
    }

    private static void _getVarText( Graphics gr, DbVariableDrop ctrl)
    {
      // Runs only when nothing is cached, so the path is measured once per reset.
      if ( ctrl.iVarText == null )
      {
        if ( ( ctrl.iVar != null ) && ( ctrl.iVar.IsValid ) )
        {
          float cWidth = ctrl.ClientRectangle.Width;
          string path = ctrl.iVar.ObjectPath;
          SizeF siv = gr.MeasureString( path, ctrl.Font );

          // Removes everything up to and including the first separator while the path is too wide.
          // For example, Root, Unit, Var becomes Unit, Var and then Var. With no separator left,
          // the remaining path is kept even if it still overflows.
          while ( ( path.Length > 0 ) && ( siv.Width > cWidth ) )
          {
            int index = path.IndexOf( DeviceObject.PathSeparator );
            if ( index >= 0 )
            {
              path = path.Substring( index + 1 );
              siv = gr.MeasureString( path, ctrl.Font );
            }
            else
              break;
          }
          // An absent or invalid attribute leaves iVarText null, so the watermark is painted.
          ctrl.iVarText = path;
        }
      }
    }

    private void _updateText()
    {
      Text = dbObjectLibrary._getName( iD, eTyp, iApp, Text );
    }

    /// <summary>
    /// True only when the data holds a TreeNode whose Tag is an IDeviceObject. Exceptions are
    /// reported through Program.PostException, and false is returned.
    /// </summary>
    private static bool _canDrop( DragEventArgs e )
    {
      try
      {
        TreeNode tn = e.Data.GetData( typeof( TreeNode ) ) as TreeNode;
        if ( ( tn == null ) || !( tn.Tag is IDeviceObject ) )
          return false;
      }
      catch ( Exception ex )
      {
        Program.PostException( ex, true );
        return false;
      }
      return true;
    }

    internal void _handleDragEvent( DragEventArgs e )
    {
      if ( ( iVar != null ) && _canDrop( e ) )
      {
        e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
      }
      else
        e.Effect = DragDropEffects.None;
    }

    internal void _handleDropEvent( DragEventArgs e )
    {
      if ( ( iVar != null ) && _canDrop( e ) )
      {
        TreeNode node = e.Data.GetData( typeof( TreeNode ) ) as TreeNode;
        // Only leaf nodes are bound; dropping a node that has children changes nothing, even
        // though the drag showed it as allowed.
        if ( node.Nodes.Count == 0 )
        {
          iVar.Translate( node.Tag as IDeviceObject );
          // The cache is cleared so that the next paint measures the new path.
          iVarText = null;
          Invalidate();
        }
      }
    }

    protected override void OnDragOver( DragEventArgs drgevent )
    {
      base.OnDragOver( drgevent );
      _handleDragEvent( drgevent );
    }

    protected override void OnDragEnter( DragEventArgs drgevent )
    {
      base.OnDragEnter( drgevent );
      _handleDragEvent( drgevent );
    }

    protected override void OnDragDrop( DragEventArgs drgevent )
    {
      base.OnDragDrop( drgevent );
      _handleDropEvent( drgevent );
    }

    private void _clearVa( object sender, EventArgs e )
    {
      if ( iVar != null )
      {
        // Invalidates the attribute, then resets the cache and repaints so the watermark returns.
        iVar.Invalidate();
        iVarText = null;
        Invalidate();
      }
    }

    private void _setFixedValue( object sender, EventArgs e )
    {
      if ( iVar != null )
      {
        // The modal dialog opens where the context menu was shown.
        DialogVaFixedEntry dialog = new DialogVaFixedEntry( this, iVar );
        dialog.Location = screenPoint;
        dialog.ShowDialog();
      }
    }
  }
}
