/*
 * A TableLayoutPanel subclass whose empty constructor adds no behaviour of its own.
 */
using System.Windows.Forms;

using FormsControlsCalculations_Remade;

namespace FormsControlCalculation2._0
{
    internal class UserControlAPMyLayoutTableContainer : TableLayoutPanel
    {
        public UserControlAPMyLayoutTableContainer()
        {
        }
    }
}
