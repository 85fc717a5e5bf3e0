/*
 * Lists a unit category's named options in a combo box with the stored choice selected, and saves
 * a valid selection back, returning whether it was saved.
 */
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Drawing
{
    class Preferences
    {
        public static void Populate(ComboBox cb, Units.Category cat)
        {
            cb.BeginUpdate();
            cb.Items.Clear();
            string[] items = Units.GetNamedOptions(cat);
            cb.Items.AddRange (items);
            // A stored option outside the list's range makes this assignment throw.
            cb.SelectedIndex = BaseUserPreferences.GetOption(cat);
            cb.EndUpdate();
        }

        public static bool Update(ComboBox cb, Units.Category cat)
        {
            bool retVal = false;
            if (cb.SelectedIndex >= 0)
            {
                string[] options = Units.GetNamedOptions(cat);
                // With three options only indexes 0 to 2 pass; -1, meaning nothing is selected, is
                // already rejected above.
                if (cb.SelectedIndex < options.Length)
                    retVal = BaseUserPreferences.SetOption (cat ,  cb.SelectedIndex);
            }
            return retVal;
        }
    }
    
}
