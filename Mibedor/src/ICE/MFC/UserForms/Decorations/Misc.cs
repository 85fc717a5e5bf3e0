using System.Windows.Forms;

namespace Mibedor.ICE.MFC.UserForms.Decorations
{
    /// <summary>
    /// Opens dialogs and windows centred over the window that opens them.
    /// </summary>
    internal static partial class Misc
    {
        /// <summary>Shows the form modally, centred over the active window.</summary>
        public static DialogResult CenterDialog(Form form)
        {
            Form owner = Form.ActiveForm;
            form.StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            return owner != null ? form.ShowDialog(owner) : form.ShowDialog();
        }

        /// <summary>Shows the form modeless, centred over the active window.</summary>
        public static void CenterWindow(Form form)
        {
            CenterWindow(Form.ActiveForm, form);
        }

        public static void CenterWindow(Form owner, Form form)
        {
            if (owner != null)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new System.Drawing.Point(owner.Left + (owner.Width - form.Width) / 2,
                                                         owner.Top + (owner.Height - form.Height) / 2);
                form.Show(owner);
            }
            else
            {
                form.StartPosition = FormStartPosition.CenterScreen;
                form.Show();
            }
        }
    }
}
