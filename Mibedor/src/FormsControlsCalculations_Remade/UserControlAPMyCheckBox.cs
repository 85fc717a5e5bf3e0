/*
 * A CheckBox that widens its margin to 1 pixel on every side while it holds focus and returns it
 * to 0 on leave, shifting its layout spacing.
 */
using System;
using System.Windows.Forms;
using FormsControlCalculation2._0;

namespace FormsControlsCalculations_Remade
{
    class UserControlAPMyCheckBox : CheckBox
    {
        protected override void OnEnter(EventArgs e)
        {
            Margin = new Padding(1);
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            Margin = new Padding(0);
            base.OnLeave(e);          
        }
    }
}
