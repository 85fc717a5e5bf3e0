/*
 * A TableLayoutPanel subclass whose empty constructor adds nothing, so it acts exactly like the
 * base panel.
 */
using System.Windows.Forms;
using FormsControlsCalculations_Remade;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;


namespace FormsControlCalculation2._0
{
    class UserControlAPMyLayoutTableContainer : TableLayoutPanel
    {
        public UserControlAPMyLayoutTableContainer()
        {

        }
    }
}
