using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    internal static partial class Misc
    {
        /// <summary>Client point of the parent at which the child shows centred over it.</summary>
        internal static Point CalculateCenter(Control parent, Control child)
        {
            return new Point((parent.ClientSize.Width - child.Width) / 2, (parent.ClientSize.Height - child.Height) / 2);
        }
    }
}
