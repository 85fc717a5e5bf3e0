/*
 * A CheckBox that sets a one-pixel margin on every side while it holds focus and returns it to
 * zero when focus leaves, so the focused box shifts slightly in its layout.
 */
using System;
using System.Windows.Forms;

namespace FormsControlsCalculations_Remade
{
    internal class UserControlAPMyCheckBox : CheckBox
    {

        protected override void OnEnter(EventArgs e)
        {
            this.Margin = new System.Windows.Forms.Padding(1);
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            this.Margin = new System.Windows.Forms.Padding(0);
            base.OnLeave(e);
        }
    }
}
