/*
 * A text box that keeps IsInEditMode true while it has focus and selects all of its text when it
 * gains focus. On a double-click it moves the caret to the end of the text and raises the shared
 * TORRADOR double-click callback.
 */
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.CustomControls
{
    public class CustomTextBox : System.Windows.Forms.TextBox
    {
        /// <summary>
        /// Public so other code can check whether the user is currently typing in this box.
        /// </summary>
        public bool IsInEditMode = false;
        private System.ComponentModel.Container components = null;

        public CustomTextBox()
		{
            InitializeComponent();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // This runs after the base handler, so the caret ends up after the last character,
            // with nothing selected, before the callback fires.
            this.Select(this.Text.Length, 0);
            TORRADOR_Callbacks.Raise_TbDoubleClicEvent();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // The flag is set before the base call, so GotFocus subscribers already see edit mode.
            IsInEditMode = true;

            //textbox highlight code
            this.SelectAll();

            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            IsInEditMode = false;

            base.OnLostFocus(e);
        }

        protected override void OnEnter(EventArgs e)
        {

            base.OnEnter(e);
        }

        protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			
		}
	}
}
