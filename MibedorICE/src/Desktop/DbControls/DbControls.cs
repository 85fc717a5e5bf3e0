/*
 * WinForms controls whose caption and hover tooltip come from the language database rather than
 * from designer strings. Each control holds an object id, an optional enum type and the device
 * application. The application is null until OnLanguageChange supplies it. Captions and tooltips
 * are resolved through dbObjectLibrary._getName and _getToolTip, which choose between a database
 * object name, an enum value name and an enum title. The combo boxes build their item lists from
 * the same lookups. DbVariableDrop also accepts device objects dragged from a tree and paints the
 * bound variable's object path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


using Mibedor.ICE;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Services;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Classes.DeviceEvents;
using Mibedor.ICE.Types.System;


namespace Mibedor.ICE.Desktop.DbControls
{
    // Common functionality:
    // _getName : gets a name for a database object or enum
    // _getToolTip : gets a tooltip for a database object or enum

    class dbObjectLibrary
    {
        /// <summary>
        /// Picks the lookup from its inputs. With no enum type, dbId is a database object id. With
        /// an enum type, a non-negative dbId selects one enum value and a negative one asks for the
        /// enum's title. For example, (3, enum type E) gives the localized name of E's value 3,
        /// while (-1, E) gives E's title.
        /// </summary>
        internal static string _getName(int dbId, Type enumType, IDeviceApplication iApp, string defText)
        {
            string text = null;

            if (enumType == null)
                text = Language.Name(dbId, iApp);
            else if (dbId >= 0)
                text = Language.EnumGetValue(enumType, dbId, iApp);
            else
                text = Language.EnumGetTitle(enumType, iApp);


            // A null lookup falls back to defText, which the controls pass as their current Text,
            // so a missing entry leaves the caption as it was instead of blanking it.
            return (text != null) ? text : defText;
        }

        /// <summary>
        /// Same three-way choice as _getName, but it returns the description text and has no
        /// default, so callers get whatever the lookup returns.
        /// </summary>
        internal static string _getToolTip(int dbId, Type enumType, IDeviceApplication iApp)
        {
            if (enumType == null)
                return Language.Desc(dbId, iApp);
            else if (dbId >= 0)
                return Language.EnumGetValueToolTip(enumType, dbId, iApp);
            else
                return Language.EnumGetTitleToolTip(enumType, iApp);
        }
    }

    // Displays a Label that is associated with a database object
    class DbLabel : Label, IObjectDatabaseCompliant
    {
        /// <summary>
        /// Starts as id -1 with no enum type; both change through ObjectID or SetEnumID, and iApp
        /// stays null until OnLanguageChange.
        /// </summary>
        int id = -1;
        Type eTyp = null;
        IDeviceApplication iApp = null;

        public int ObjectID
        {
            get { return id; }

            // Assigning ObjectID puts the control in database-object mode by clearing any enum
            // type. The caption is refreshed here only in the designer; at run time it waits for
            // OnLanguageChange or SetEnumID.
            set
            {
                id = value;
                eTyp = null;
                if (this.DesignMode)
                    _updateText();
            }
        }

        /// <summary>
        /// Puts the control in enum mode: value is an enum member's integer, or negative to show
        /// the enum's title, and the caption is refreshed at once.
        /// </summary>
        public void SetEnumID(Type eType, int value)
        {
            id = value;
            eTyp = eType;
            _updateText();
        }

        /// <summary>
        /// Stores the application used by every later lookup and re-resolves the caption, so
        /// calling it again after a language switch relabels the control.
        /// </summary>
        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateText();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            // The tooltip is looked up on every hover, so it follows the current id, enum type and
            // application without any caching.
            UserOptions.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Hides the tooltip shown by OnMouseHover for this control.
            UserOptions.HideToolTip(this);
        }

        private void _updateText()
        {
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // At run time, a caption still equal to the literal placeholder "Design" is resolved
            // just before painting, so the placeholder is replaced even if no earlier update did
            // it.
            if (!this.DesignMode && this.Text == "Design")  // Hack for 32757 - we see problems appear that have been present for long in the editor, but not clear how they arise.
                this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);

            base.OnPaint(e);
        }
    }

    // Displays a TextBox that is associated with a database object
    class DbTextBox : TextBox, IObjectDatabaseCompliant
    {
        int id = -1;
        Type eTyp = null;
        IDeviceApplication iApp = null;

        public int ObjectID
        {
            get { return id; }

            set
            {
                id = value;
                eTyp = null;
                if (this.DesignMode)
                    _updateText();
            }
        }

        public void SetEnumID(Type eType, int value)
        {
            id = value;
            eTyp = eType;
            _updateText();
        }

        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateText();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            UserOptions.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UserOptions.HideToolTip(this);
        }

        /// <summary>
        /// Leaves Text as it is, so ObjectID, SetEnumID and language changes never overwrite the
        /// box's contents; the lookups only feed the hover tooltip.
        /// </summary>
        private void _updateText()
        {
        }
    }

    // Displays a GroupBox that is associated with a database object
    class DbGroupBox : GroupBox, IObjectDatabaseCompliant
    {
        /// <summary>
        /// Same pattern as DbLabel: ObjectID alone refreshes the caption only in the designer,
        /// while SetEnumID and OnLanguageChange refresh it immediately.
        /// </summary>
        int id = -1;
        Type eTyp = null;
        IDeviceApplication iApp = null;

        public int ObjectID
        {
            get { return id; }

            set
            {
                id = value;
                eTyp = null;
                if (this.DesignMode)
                    _updateText();
            }
        }

        public void SetEnumID(Type eType, int value)
        {
            id = value;
            eTyp = eType;
            _updateText();
        }

        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateText();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            UserOptions.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UserOptions.HideToolTip(this);
        }

        private void _updateText()
        {
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }
    }

    // Displays a CheckBox that is associated with a database object
    class DbCheckBox : CheckBox, IObjectDatabaseCompliant
    {
        /// <summary>
        /// Same id, enum and application state as DbLabel; the lookup replaces the check box's
        /// caption, not its checked state.
        /// </summary>
        int id = -1;
        Type eTyp = null;
        IDeviceApplication iApp = null;

        public int ObjectID
        {
            get { return id; }

            set
            {
                id = value;
                eTyp = null;
                if (this.DesignMode)
                    _updateText();
            }
        }

        public void SetEnumID(Type eType, int value)
        {
            id = value;
            eTyp = eType;
            _updateText();
        }

        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateText();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            UserOptions.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UserOptions.HideToolTip(this);
        }

        private void _updateText()
        {
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }
    }

    // Displays a RadioButton that is associated with a database object
    class DbRadioButton : RadioButton, IObjectDatabaseCompliant
    {
        /// <summary>
        /// Same state and refresh rules as DbLabel, applied to the radio button's caption.
        /// </summary>
        int id = -1;
        Type eTyp = null;
        IDeviceApplication iApp = null;

        public int ObjectID
        {
            get { return id; }

            set
            {
                id = value;
                eTyp = null;
                if (this.DesignMode)
                    _updateText();
            }
        }

        public void SetEnumID(Type eType, int value)
        {
            id = value;
            eTyp = eType;
            _updateText();
        }

        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateText();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            UserOptions.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UserOptions.HideToolTip(this);
        }

        private void _updateText()
        {
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }
    }

    // Displays a Button that is associated with a database object
    class DbButton : Button, IObjectDatabaseCompliant
    {
        /// <summary>
        /// Same state and refresh rules as DbLabel, applied to the button's caption.
        /// </summary>
        int id = -1;
        Type eTyp = null;
        IDeviceApplication iApp = null;

        public int ObjectID
        {
            get { return id; }

            set
            {
                id = value;
                eTyp = null;
                if (this.DesignMode)
                    _updateText();
            }
        }

        public void SetEnumID(Type eType, int value)
        {
            id = value;
            eTyp = eType;
            _updateText();
        }

        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateText();
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            UserOptions.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UserOptions.HideToolTip(this);
        }

        private void _updateText()
        {
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }
    }

    // Displays a Combobox specifically for trap-only events
    class DbComboBoxEventTrapOnly : ComboBox, IObjectDatabaseCompliant
    {
        /// <summary>
        /// id, eTyp and iApp feed the hover tooltip; the item list comes from the application's
        /// monitored events instead of from the enum lookups.
        /// </summary>
        int id = -1;
        Type eTyp = null;
        IDeviceApplication iApp = null;
        /// <summary>
        /// Last value passed to SelectObject. GetSelectedObject overwrites only its EventIndex, so
        /// its other members are whatever SelectObject last stored.
        /// </summary>
        TrapOnly myItem;

        /// <summary>
        /// Runs parallel to Items: options[i] holds the event index behind the text at Items[i].
        /// _updateText rebuilds both together.
        /// </summary>
        Option[] options = null;

        public int ObjectID
        {
            get { return id; }

            set
            {
                id = value; // no enum associated with combo-box itemizations
                if (this.DesignMode)
                    _updateText();
            }
        }

        public void SetEnumID(Type eType, int value)
        {
            id = value;
            eTyp = eType;
            _updateText();
        }

        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateText();
        }

        /// <summary>
        /// Selects the item whose event index matches value.EventIndex. If the list has not been
        /// built yet, which requires OnLanguageChange with an application, only myItem is stored.
        /// </summary>
        public void SelectObject(TrapOnly value)
        {
            myItem = value;

            if (options != null && this.Items.Count > 0)
            {
                int i = -1;
                for (int ix = 0; ix < options.Length; ix++)
                    if (myItem.EventIndex == options[ix].EventIndex)
                    {
                        i = ix;
                        break;
                    }

                // For example, with options carrying event indexes 1, 4 and 9, EventIndex 4
                // selects item 1, and EventIndex 6 matches nothing and selects item 0.
                this.SelectedIndex = (i < 0) ? 0 : i;
            }
        }

        public TrapOnly GetSelectedObject()
        {
            // EventIndex is reset to 255 first, so 255 is what callers receive when the list is
            // empty or nothing is selected.
            myItem.EventIndex = 255;

            if (options != null && this.Items.Count > 0)
                if (this.SelectedIndex >= 0)
                    myItem.EventIndex = options[this.SelectedIndex].EventIndex;

            return myItem;
        }

        /// <summary>
        /// Only events classified as DEV_TTNETWORK, DEV_DEVICE or DEV_CONFIG are offered; every
        /// other classification is left out of the list.
        /// </summary>
        static bool _isValidEvent(edbClassification evt)
        {
            switch (evt)
            {
                case edbClassification.DEV_TTNETWORK:
                case edbClassification.DEV_DEVICE:
                case edbClassification.DEV_CONFIG:
                    return true;

                default:
                    return false;
            }
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            UserOptions.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UserOptions.HideToolTip(this);
        }

        private void _updateText()
        {
            // Nothing is built before an application is supplied, so the combo stays empty until
            // OnLanguageChange.
            if (iApp == null)
                return;

            // Remembers the current choice by event index rather than by position, so it can be
            // found again after the list is rebuilt and filtered; -1 means there was no valid
            // selection.
            int prevIx = (options != null && this.SelectedIndex >= 0 && this.SelectedIndex < options.Length) ? options[this.SelectedIndex].EventIndex : -1;
            List<Option> oText = new List<Option>();
            IMonitoredEvents iev = iApp[SectionCode.Setup_Events_System] as IMonitoredEvents;
            // Each kept option stores ix, the event's position in the full monitored list. For
            // example, if events 0 and 2 qualify and event 1 does not, the combo shows two items
            // carrying indexes 0 and 2.
            for (int ix = 0; ix < iev.MonitoredEvents.Count; ix++)
                if (_isValidEvent(iev.MonitoredEvents[ix].Event))
                    oText.Add(new Option(iev.MonitoredEvents[ix].ToString(), (byte)ix));

            this.options = oText.ToArray();

            // Build a new list of items from scratch
            this.BeginUpdate();

            // BeginUpdate suspends redrawing while the items are cleared and re-added, and
            // EndUpdate repaints once at the end.
            Items.Clear();
            for (int ix = 0; ix < options.Length; ix++)
                this.Items.Add(options[ix].Name);

            // If the remembered event is no longer offered, no item is selected, because clearing
            // Items has already dropped the selection.
            for (int ix = 0; ix < options.Length; ix++)
                if (options[ix].EventIndex == prevIx)
                {
                    this.SelectedIndex = ix;
                    break;
                }

            this.EndUpdate();
        }

        /// <summary>
        /// Pairs the displayed text with its event index; ToString returns Name so the value prints
        /// as its text.
        /// </summary>
        private struct Option
        {
            public string Name;
            public byte EventIndex;

            public Option(string name, byte eIndex)
            {
                Name = name;
                EventIndex = eIndex;
            }

            public override string ToString()
            {
                return Name;
            }
        }
    }

    // Displays a ComboBox that is associated with a database object
    class DbComboBox : ComboBox, IObjectDatabaseCompliant
    {
        int id = -1;
        Type eTyp = null;
        IDeviceApplication iApp = null;

        public int ObjectID
        {
            get { return id; }

            set
            {
                id = value;
                eTyp = null;
                if (this.DesignMode)
                    _updateText();
            }
        }

        /// <summary>
        /// Changes only the enum type, keeping id, and rebuilds the items from that enum's
        /// localized values.
        /// </summary>
        public void SetEnum(Type eType)
        {
            eTyp = eType;
            _updateText();
        }

        public void SetEnumID(Type eType, int value)
        {
            id = value;
            eTyp = eType;
            _updateText();
        }

        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateText();
        }

        /// <summary>
        /// Translates an enum value to its localized string and selects the first item that
        /// FindString matches, which is a case-insensitive prefix search. If nothing matches, the
        /// previous selection stays.
        /// </summary>
        public void SelectObject(object value)
        {
            string val = Language.EnumGetValue(eTyp, value, iApp);
            int ix = this.FindString(val);

            if (ix >= 0)
                this.SelectedIndex = ix;
        }

        public object GetSelectedObject()
        {
            // Maps the displayed text back to an enum value through the language tables, so the
            // result depends on Text matching one of the localized strings.
            return Language.EnumStringToObject(eTyp, this.Text, iApp);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            UserOptions.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UserOptions.HideToolTip(this);
        }

        private void _updateText()
        {
            // With no enum type, the items are left untouched.
            if (eTyp != null)
            {
                string[] vals = Language.EnumGetValues(eTyp, iApp);

                // The list is replaced only when the localized values differ from the current
                // items, so refreshes with unchanged text keep the selection as it is.
                if (_isMismatch(this, vals))
                {
                    // Retain Selected Index if at all possible
                    int ix = (this.SelectedIndex < 0) ? 0 : this.SelectedIndex;
                    this.Items.Clear();
                    this.Items.AddRange(vals);
                    // Keeps the selection by position. For example, index 3 survives a relabel of
                    // a five-value enum, but if the new list has only 2 items, item 0 is selected
                    // instead.
                    this.SelectedIndex = (ix < this.Items.Count) ? ix : 0;
                }
            }
        }

        /// <summary>
        /// Compares the counts first, then each item's text in order; any difference, including a
        /// reordering, counts as a mismatch.
        /// </summary>
        private static bool _isMismatch(DbComboBox cb, string[] values)
        {
            if (values.Length != cb.Items.Count)
            return true;

            for (int i = 0; i < values.Length; i++)
                if (values[i] != cb.Items[i].ToString())
                    return true;

            return false;
        }
    }

    // Displays a PictureBox that is associated with a database object
    class DbPictureBox : PictureBox, IObjectDatabaseCompliant
    {
        int id = -1;
        Type eTyp = null;
        IDeviceApplication iApp = null;
        /// <summary>
        /// Backing store for the overridden Text; the base control's own Text is never set.
        /// </summary>
        string text = null;

        public int ObjectID
        {
            get { return id; }

            set
            {
                id = value;
                eTyp = null;
                // Unlike the other controls here, the name is resolved on every ObjectID
                // assignment, not only in the designer.
                _updateText();
            }
        }

        public void SetEnumID(Type eType, int value)
        {
            id = value;
            eTyp = eType;
            _updateText();
        }

        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateText();
        }

        /// <summary>
        /// Text reads the cached name and ignores assignments, so neither the designer nor callers
        /// can change it; only _updateText does.
        /// </summary>
        public override string Text
        {
            get { return text; }

            set { }
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            UserOptions.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UserOptions.HideToolTip(this);
        }

        private void _updateText()
        {
            // this.Text returns the cached name, so a failed lookup keeps the previous name;
            // before the first successful lookup that default is null.
            text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }
    }

    // Displays a Variable Attribute Drop-Value Window
    class DbVariableDrop : Label, IObjectDatabaseCompliant
    {
        int id = -1;
        Type eTyp = null;
        IDeviceApplication iApp = null;

        /// <summary>
        /// The variable attribute this control shows and edits; while it is null, drops are
        /// refused, the context menu is not offered and the watermark is painted.
        /// </summary>
        Mibedor.ICE.Types.Interfaces.IVariableAttribute iVar = null;
        /// <summary>
        /// Italic copy of the control's font, used for the placeholder caption when no variable
        /// path is shown.
        /// </summary>
        Font fWatermark;
        /// <summary>
        /// Cached, width-trimmed object path. Null makes _getVarText rebuild it, so every change to
        /// the variable resets it before invalidating.
        /// </summary>
        string iVarText = null;
        /// <summary>
        /// Screen position of the last right-click; it is used again to place the fixed-value
        /// dialog where the menu appeared.
        /// </summary>
        Point screenPoint;


        public Mibedor.ICE.Types.Interfaces.IVariableAttribute VariableAttr
        {
            get { return iVar; }
            set { iVar = value; }
        }

        //----------------------------------------------


        public int ObjectID
        {
            get { return id; }

            set
            {
                id = value;
                eTyp = null;
                if (this.DesignMode)
                    _updateText();
            }
        }

        public void SetEnumID(Type eType, int value)
        {
            id = value;
            eTyp = eType;
            _updateText();
        }

        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateText();
        }

        public DbVariableDrop()
        {
            // The watermark font is derived from the font the control has at construction time.
            fWatermark = new Font(this.Font, FontStyle.Italic);
            // Required for the drag-and-drop overrides below to receive any events.
            this.AllowDrop = true;
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if (iVar != null && iVar.IsValid)
            {
                string desc = dbObjectLibrary._getToolTip(id, eTyp, iApp);
                // With a valid variable, the tooltip is the description followed by the full
                // object path after a carriage return, even when the painted path is trimmed.
                string text = string.Format("{0}\r{1}", desc, iVar.ObjectPath);

                UserOptions.ShowToolTip(text, this);
            }
            else
                UserOptions.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            UserOptions.HideToolTip(this);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The menu is offered only on a right-click and only once a variable is attached; its
            // two captions are looked up in the language database by id.
            if (iVar != null && e.Button == MouseButtons.Right)
            {
                ToolStripMenuItem setFixed = new ToolStripMenuItem(Language.Name(514, iApp));
                ToolStripMenuItem clearFixed = new ToolStripMenuItem(Language.Name(515, iApp));

                setFixed.Click += new EventHandler(_setFixedValue);
                clearFixed.Click += new EventHandler(_clearVa);

                ContextMenuStrip msg = new ContextMenuStrip();
                msg.Items.AddRange(new ToolStripItem[] { setFixed, clearFixed });

                screenPoint = this.PointToScreen(e.Location);
                msg.Show(screenPoint);
            }
        }

        /// <summary>
        /// The cached path is refreshed here as well, so the watermark decision below sees the
        /// current variable state before OnPaint runs.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            _getVarText(pevent.Graphics, this);

            // If no VA, place watermark text instead.
            if (iVarText == null)
                _placeText(pevent.Graphics, this, this.Text, fWatermark, SystemBrushes.GrayText);
        }

        /// <summary>
        /// base.OnPaint is not called, so the Label's Text is never drawn by the base class. The
        /// caption appears only as the watermark from OnPaintBackground, and the variable path is
        /// drawn here in ForeColor; in the designer, nothing is drawn here.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!this.DesignMode)
            {
                _getVarText(e.Graphics, this);
                if (iVarText != null)
                {
                    using (SolidBrush br = new SolidBrush(this.ForeColor))
                    {
                        _placeText(e.Graphics, this, iVarText, this.Font, br);
                    }
                }
            }
        }

        /// <summary>
        /// Enter and over both recompute the allowed effect, so the cursor keeps showing whether
        /// the dragged data is acceptable.
        /// </summary>
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            _handleDragEvent(drgevent);
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            _handleDragEvent(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            _handleDropEvent(drgevent);
        }

        /// <summary>
        /// Positions text in the client area from TextAlign. Centred axes split the free space,
        /// while right and bottom alignment leave a 2-pixel margin. For example, a 40-pixel string
        /// in a 100-pixel-wide control gets x = 30 when centred and x = 58 when right-aligned.
        /// </summary>
        static void _placeText(Graphics gr, DbVariableDrop ctrl, string text, Font font, Brush brush)
        {
            float x = 0, y = 0;
            SizeF sz = gr.MeasureString(text, font);

            switch (ctrl.TextAlign)
            {
                case ContentAlignment.BottomCenter:
                    y = ctrl.ClientRectangle.Height - (sz.Height + 2);
                    x = ctrl.ClientRectangle.Width / 2 - (sz.Width / 2);
                    break;
                case ContentAlignment.MiddleCenter:
                    y = ctrl.ClientRectangle.Height / 2 - (sz.Height / 2);
                    x = ctrl.ClientRectangle.Width / 2 - (sz.Width / 2);
                    break;
                case ContentAlignment.TopCenter:
                    y = 0;
                    x = ctrl.ClientRectangle.Width / 2 - (sz.Width / 2);
                    break;
                case ContentAlignment.BottomLeft:
                    y = ctrl.ClientRectangle.Height - (sz.Height + 2);
                    x = 0;
                    break;
                case ContentAlignment.MiddleLeft:
                    y = ctrl.ClientRectangle.Height / 2 - (sz.Height / 2);
                    x = 0;
                    break;
                case ContentAlignment.TopLeft:
                    y = 0;
                    x = 0;
                    break;
                case ContentAlignment.BottomRight:
                    y = ctrl.ClientRectangle.Height - (sz.Height + 2);
                    x = ctrl.ClientRectangle.Width - (sz.Width + 2);
                    break;
                case ContentAlignment.MiddleRight:
                    y = ctrl.ClientRectangle.Height / 2 - (sz.Height / 2);
                    x = ctrl.ClientRectangle.Width - (sz.Width + 2);
                    break;
                case ContentAlignment.TopRight:
                    y = 0;
                    x = ctrl.ClientRectangle.Width - (sz.Width + 2);
                    break;
            }

            gr.DrawString(text, font, brush, x, y);
        }

        /// <summary>
        /// Does work only while iVarText is null and the variable is valid; otherwise the cache
        /// stays as it is.
        /// </summary>
        static void _getVarText(Graphics gr, DbVariableDrop ctrl)
        {
            // Update variable text, if necessary.
            if (ctrl.iVarText == null)
            {
                if (ctrl.iVar != null && ctrl.iVar.IsValid)
                {
                    float width = ctrl.ClientRectangle.Width;
                    string text = ctrl.iVar.ObjectPath;
                    SizeF tSize = gr.MeasureString(text, ctrl.Font);

                    // Drops leading path segments, each up to and including the separator, until
                    // the text fits the client width. A three-segment path first loses its first
                    // segment, then its second; if the last segment alone is still too wide, it is
                    // kept whole.
                    while (text.Length > 0 && tSize.Width > width)
                    {
                        int ix = text.IndexOf(DeviceObject.PathSeparator);
                        if (ix >= 0)
                        {
                            text = text.Substring(ix + 1);
                            tSize = gr.MeasureString(text, ctrl.Font);
                        }
                        else
                            // Full text is the final text
                            break;
                    }

                    ctrl.iVarText = text;
                }
            }
        }

        private void _updateText()
        {
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }

        /// <summary>
        /// Accepts only a TreeNode payload whose Tag is a device object; any exception while
        /// reading the data is reported and counts as not droppable.
        /// </summary>
        static bool _canDrop(DragEventArgs e)
        {
            try
            {
                TreeNode tn = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                if (tn == null || !(tn.Tag is IDeviceObject))
                    return false;
            }

            catch (Exception ex)
            {
                Program.PostException(ex, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copy or move is allowed only while a variable is attached and the payload passes
        /// _canDrop.
        /// </summary>
        internal void _handleDragEvent(DragEventArgs e)
        {
            if (iVar != null && _canDrop(e))
            {
                e.Effect = DragDropEffects.Copy | DragDropEffects.Move;
            }
            else
                e.Effect = DragDropEffects.None;
        }

        internal void _handleDropEvent(DragEventArgs e)
        {
            if (iVar != null && _canDrop(e))
            {
                TreeNode mynode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                // Only leaf nodes are applied; a node with children passes the drag check but is
                // ignored at drop time.
                if (mynode.Nodes.Count == 0)
                {
                    // Translate binds the variable to the dropped device object. Clearing iVarText
                    // and invalidating makes the next paint measure the new path.
                    iVar.Translate(mynode.Tag as IDeviceObject);
                    iVarText = null;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Invalidates the variable itself, then clears the cached path so the next paint
        /// recomputes what to show.
        /// </summary>
        private void _clearVa(object sender, EventArgs e)
        {
            if (iVar != null)
            {
                iVar.Invalidate();
                iVarText = null;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Opens the fixed-value dialog modally at the right-click location, passing it this
        /// control and the variable.
        /// </summary>
        private void _setFixedValue(object sender, EventArgs e)
        {
            if (iVar != null)
            {
                Mibedor.ICE.UserForms.Dialogs.DialogVaFixedEntry d = new Mibedor.ICE.UserForms.Dialogs.DialogVaFixedEntry(this, iVar);
                d.Location = screenPoint;
                d.ShowDialog();
            }
        }
    }

    // Displays a ToolStripLabel that is associated with a database object
    class DbToolStripLabel : ToolStripLabel, IObjectDatabaseCompliant
    {
        int id = -1;
        Type eTyp = null;
        IDeviceApplication iApp = null;

        public int ObjectID
        {
            get { return id; }

            set
            {
                id = value;
                eTyp = null;
                if (this.DesignMode)
                    _updateText();
            }
        }

        public void SetEnumID(Type eType, int value)
        {
            id = value;
            eTyp = eType;
            _updateText();
        }

        public void OnLanguageChange(IDeviceApplication pIApp)
        {
            iApp = pIApp;
            _updateText();
        }

        /// <summary>
        /// ToolStripLabel is not a Control and has no hover override here, so the tooltip is stored
        /// in ToolTipText together with the caption and changes only when the caption is updated.
        /// </summary>
        private void _updateText()
        {
            this.Text		= dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
            this.ToolTipText= dbObjectLibrary._getToolTip(id, eTyp, iApp);
        }
    }
}
