/*
 * Edits the name of one IO card. A label and a text box docked in a top panel write the typed name
 * back into the card and mirror it into the parent control's caption. The card comes from the
 * constructor or the IOCard setter. OnLoad and the setter both run OnContentLoad, which copies the
 * card's name into the text box. OnLoad also re-docks the name panel, applies the panel colours to
 * the direct children and sets the parent caption. Derived controls override the virtual content
 * and language hooks to add their own fields.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;


using Mibedor.Devices;
using Mibedor.ICE.MFC.Services;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations
{
    
    internal partial class UserControlIOCard : UserControl
    {
        protected string defaultName;
        protected IAcanthaIOCard iCard = null;
        /// <summary>
        /// Raised while OnContentLoad fills the text box, so dbTextBoxCardName_TextChanged does not
        /// write the same name straight back into the card.
        /// </summary>
        protected bool de = false;

        public UserControlIOCard()
        {
            InitializeComponent();
        }
        public UserControlIOCard(IAcanthaIOCard pICard)
        {
            iCard = pICard;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.SuspendLayout();
            // Removing and re-adding moves the panel to the end of Controls, and WinForms docks
            // the last control in the collection first, so the top-docked name panel claims the
            // top edge ahead of controls added by derived classes.
            Controls.Remove(panelCardName);
            Controls.Add(panelCardName);
            this.ResumeLayout();

            foreach (Control c in Controls)
            { 
                c.ForeColor = DrawingTools.PanelTextBrush.Color;
                c.BackColor = DrawingTools.PanelAreaBrush.Color;
            }
            setParentText();
            OnContentLoad();
        }

     
        public bool CardNameVisble
        {
            get
            {
                return panelCardName.Visible;
            }
            set
            {
                panelCardName.Visible = value;
            }

        }

        #region Properties
        public IAcanthaIOCard IOCard
        {
            get { return iCard; }
            set
            {
                iCard = value;
                OnContentLoad();
            } 
        }
        /// <summary>
        /// Reads through iCard, so a card must be set first.
        /// </summary>
        public string IOCardName
        {
            get { return iCard.Name; } 
        }

        public edbCardType IOCardType
        {
            get { return iCard.CardType; }
        }
        #endregion

        #region Events & Methods
        public virtual void OnContentLoad()
        {
            if (iCard != null)
            {
                de = true;
                dbTextBoxCardName.Text = iCard.Name;
                de = false;
            }
        }

        public virtual void OnContentChanged(IDeviceObject pIObj)
        { 
        }

        public virtual void OnContentCommit()
        {
        }

        public virtual void OnLanguageChange()
        {
            if (iCard != null)
            {
                // Children that know the object database get the card's application; nested card
                // editors recurse with their own card.
                foreach (Control c in Controls)
                    if (c is MFC.Decorations.IObjectDatabaseCompliant)
                        (c as MFC.Decorations.IObjectDatabaseCompliant).OnLanguageChange(iCard.App);
                    else if (c is UserControlIOCard)
                        ((UserControlIOCard)c).OnLanguageChange();
            }
        }

        protected void dbTextBoxCardName_TextChanged(object sender, EventArgs e)
        {
            if (iCard != null && !de)
            { 
                TextBox tb = sender as TextBox;
                iCard.Name = tb.Text;
                setParentText();
            }

        }
        /// <summary>
        /// Parent is used without a check, so this requires a card and a parent container; an empty
        /// card name shows DefaultName instead, e.g. "" gives the card's default name as the
        /// caption.
        /// </summary>
        private void setParentText()
        {
            if (iCard != null)
            {
                var s = iCard.Name;
                Parent.Text = string.IsNullOrEmpty(s) ? iCard.DefaultName : s;
            }
        }
        #endregion

    }

 
}
