using System;
using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    /// <summary>
    /// Tool tips shown over controls while the user's information option is on, and the terminal
    /// images of the I/O board layouts.
    /// </summary>
    internal static partial class Misc
    {
        private static ToolTip ttLocal = null;
        private static Bitmap bitmapAnalogIO, bitmapDiscreteIO, bitmapFrequency;

        internal static void ShowToolTip(string text, Control ctrl)
        {
            ShowToolTip(text, ctrl.Text, ctrl, ctrl.ClientRectangle.X, ctrl.ClientRectangle.Y - 44);
        }

        internal static void ShowToolTip(IVariableAttribute key, Control ctrl, int X, int Y)
        {
            if (key != null) ShowToolTip(key.ObjectPath, key.ToString(), ctrl, X, Y);
        }

        internal static void ShowToolTip(string text, string title, Control ctrl, int X, int Y)
        {
            if (ttLocal == null)
            {
                ttLocal = new ToolTip();
                ttLocal.UseFading = true;
                ttLocal.UseAnimation = true;
                ttLocal.ToolTipIcon = ToolTipIcon.Info;
            }
            if (BaseUserOptions.InfoEnabled && !String.IsNullOrEmpty(text))
            {
                ttLocal.ToolTipTitle = title;
                ttLocal.Show(text, ctrl, X, Y, 15000);
            }
        }

        internal static void HideToolTip(Control ctrl)
        {
            if (ttLocal != null) ttLocal.Hide(ctrl);
        }

        /// <summary>
        /// Terminal images of the board layouts; the art is missing, so each is a blank
        /// placeholder.
        /// </summary>
        internal static Bitmap BitmapAnalogIO
        {
            get { return bitmapAnalogIO ?? (bitmapAnalogIO = new Bitmap(16, 16)); }
        }

        internal static Bitmap BitmapDiscreteIO
        {
            get { return bitmapDiscreteIO ?? (bitmapDiscreteIO = new Bitmap(16, 16)); }
        }

        internal static Bitmap BitmapFrequency
        {
            get { return bitmapFrequency ?? (bitmapFrequency = new Bitmap(16, 16)); }
        }
    }
}
