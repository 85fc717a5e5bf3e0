/*
 * Gives WinForms labels, text boxes, group boxes, check boxes, radio buttons and buttons a caption
 * and a hover tooltip looked up in the language database, keyed either by a plain object ID or by
 * an enumeration type plus value. Each control keeps an id, an optional enum type and the last
 * IDeviceApplication it was given. Setting ObjectID clears the enum type, SetEnumID sets both, and
 * OnLanguageChange stores the application and refreshes the text. Every lookup goes through
 * dbObjectLibrary, which picks the Language call from whether an enum type is set and whether the
 * id is negative. The group box also passes a language change down through the controls it
 * contains.
 */
using System;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.Decorations
{
    #region Database Source objects
    // Controls whose text and tooltips are taken out of the language database
    // based on an object ID or an enumeration value instead of a string.
    internal class dbObjectLibrary
    {
        /// <summary>
        /// Picks one of three lookups. With no enum type, dbId is an object ID for Language.Name.
        /// With an enum type and dbId of 0 or more, it fetches the text of that enum value. With an
        /// enum type and a negative dbId, it fetches the enum's title. A null result falls back to
        /// defText, so a caller passing its current Text keeps that text when the database has no
        /// entry.
        /// </summary>
        internal static string _getName(int dbId, Type enumType, IDeviceApplication iApp, string defText)
        {
            string myTitle = null;
            if (enumType == null) myTitle = Language.Name(dbId, iApp);
            else if (dbId >= 0) myTitle = Language.EnumGetValue(enumType, dbId, iApp);
            else myTitle = Language.EnumGetTitle(enumType, iApp);
            return myTitle != null ? myTitle : defText;
        }
        /// <summary>
        /// Makes the same three-way choice as _getName, but for descriptions, and has no default
        /// value: whatever the Language call returns becomes the tooltip text.
        /// </summary>
        internal static string _getToolTip(int dbId, Type enumType, IDeviceApplication iApp)
        {
            if (enumType == null) return Language.Desc(dbId, iApp);
            else if (dbId >= 0) return Language.EnumGetValueToolTip(enumType, dbId, iApp);
            else return Language.EnumGetTitleToolTip(enumType, iApp);
        }
    }
    /// <summary>
    /// Label whose caption and tooltip come from dbObjectLibrary; it holds the state each lookup
    /// needs between calls.
    /// </summary>
    internal class DbLabel : Label, IObjectDatabaseCompliant
    {
        /// <summary>
        /// Starts at -1. With no enum type it is an object ID; with an enum type set, a negative
        /// value selects the enum's title instead of one of its values.
        /// </summary>
        private int id = -1;
        private Type eTyp = null;
        /// <summary>
        /// The application from the last OnLanguageChange; it is null until then and is passed
        /// unchanged to every lookup.
        /// </summary>
        private IDeviceApplication iApp = null;
        public int ObjectID
        {
            get { return id; }
            // Assigning a plain object ID drops any enum type, so later lookups treat id as an
            // object ID. The text is refreshed here only in the designer; at runtime it waits for
            // OnLanguageChange or OnPaint.
            set
            {
                id = value;
                if (eTyp != null) eTyp = null;
                if (this.DesignMode) _updateText();
            }
        }
        /// <summary>
        /// Switches to enum mode and refreshes at once, using whatever application the last
        /// OnLanguageChange stored, or null if there has been none.
        /// </summary>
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
            // The tooltip is looked up again on every hover, so it follows the current language
            // without being cached.
            MFC.UserForms.Decorations.Misc.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MFC.UserForms.Decorations.Misc.HideToolTip(this);
        }
        private void _updateText()
        {
            // The current Text is the fallback, so a missing database entry leaves the caption as
            // it is.
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // At runtime, a caption still equal to "Design" is resolved on the next paint, which
            // covers labels whose text was never refreshed by a call to OnLanguageChange.
            if (!this.DesignMode)
                if (this.Text == "Design")
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
            base.OnPaint(e);
        }
    }
    /// <summary>
    /// Text box with the same id, enum and application bookkeeping and the same hover tooltip as
    /// DbLabel.
    /// </summary>
    internal class DbTextBox : TextBox, IObjectDatabaseCompliant
    {
        private int id = -1;
        private Type eTyp = null;
        private IDeviceApplication iApp = null;
        public int ObjectID
        {
            get { return id; }
            set
            {
                id = value;
                if (eTyp != null) eTyp = null;
                if (this.DesignMode) _updateText();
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
            MFC.UserForms.Decorations.Misc.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MFC.UserForms.Decorations.Misc.HideToolTip(this);
        }
        private void _updateText()
        {
        }
    }
    /// <summary>
    /// Group box that resolves its own caption like DbLabel and also hands language changes to the
    /// controls inside it.
    /// </summary>
    internal class DbGroupBox : GroupBox, IObjectDatabaseCompliant
    {
        private int id = -1;
        private Type eTyp = null;
        private IDeviceApplication iApp = null;
        public int ObjectID
        {
            get { return id; }
            set
            {
                id = value;
                if (eTyp != null) eTyp = null;
                if (this.DesignMode) _updateText();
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
            // After refreshing its own caption, walks the direct children so that captions inside
            // the group change language along with it.
            foreach (Control c in this.Controls)
                _doLanguageChange(c, pIApp);
        }
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            MFC.UserForms.Decorations.Misc.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MFC.UserForms.Decorations.Misc.HideToolTip(this);
        }
        private void _updateText()
        {
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }
        /// <summary>
        /// Calls OnLanguageChange on ctrl when it implements IObjectDatabaseCompliant, then
        /// recurses through its children, so controls inside nested panels in the group are reached
        /// too. A null ctrl is skipped.
        /// </summary>
        private void _doLanguageChange(Control ctrl, IDeviceApplication pIApp)
        {
            if (ctrl != null)
            {
                if (ctrl is IObjectDatabaseCompliant) ((IObjectDatabaseCompliant)ctrl).OnLanguageChange(pIApp);
                foreach (Control c in ctrl.Controls)
                {
                    if (c is IObjectDatabaseCompliant) ((IObjectDatabaseCompliant)c).OnLanguageChange(pIApp);
                    _doLanguageChange(c, pIApp);
                }
            }
        }
    }
    /// <summary>
    /// Check box with the same database caption, enum handling and tooltip behaviour as DbLabel.
    /// </summary>
    internal class DbCheckBox : CheckBox, IObjectDatabaseCompliant
    {
        private int id = -1;
        private Type eTyp = null;
        private IDeviceApplication iApp = null;
        public int ObjectID
        {
            get { return id; }
            set
            {
                id = value;
                if (eTyp != null) eTyp = null;
                if (this.DesignMode) _updateText();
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
            MFC.UserForms.Decorations.Misc.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MFC.UserForms.Decorations.Misc.HideToolTip(this);
        }
        private void _updateText()
        {
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }
    }
    /// <summary>
    /// Radio button with the same database caption, enum handling and tooltip behaviour as DbLabel.
    /// </summary>
    internal class DbRadioButton : RadioButton, IObjectDatabaseCompliant
    {
        private int id = -1;
        private Type eTyp = null;
        private IDeviceApplication iApp = null;
        public int ObjectID
        {
            get { return id; }
            set
            {
                id = value;
                if (eTyp != null) eTyp = null;
                if (this.DesignMode) _updateText();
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
            MFC.UserForms.Decorations.Misc.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MFC.UserForms.Decorations.Misc.HideToolTip(this);
        }
        private void _updateText()
        {
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }
    }
    /// <summary>
    /// Button with the same database caption, enum handling and tooltip behaviour as DbLabel.
    /// </summary>
    internal class DbButton : Button, IObjectDatabaseCompliant
    {
        private int id = -1;
        private Type eTyp = null;
        private IDeviceApplication iApp = null;
        public int ObjectID
        {
            get { return id; }
            set
            {
                id = value;
                if (eTyp != null) eTyp = null;
                if (this.DesignMode) _updateText();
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
            MFC.UserForms.Decorations.Misc.ShowToolTip(dbObjectLibrary._getToolTip(id, eTyp, iApp), this);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MFC.UserForms.Decorations.Misc.HideToolTip(this);
        }
        private void _updateText()
        {
            this.Text = dbObjectLibrary._getName(id, eTyp, iApp, this.Text);
        }
    }
    #endregion
}
