using Mibedor.Devices;
using System.Drawing;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Desktop
{
    /// <summary>
    /// Bottom pane of a basket device: the archive key (locator and attribute) of the variable
    /// selected in the tree, the value an archive or event setup stores to point at it.
    /// </summary>
    class BasketDeviceArchiveKeys : Control
    {
        BasketDevice mdiParent;
        TextBox textKeys;

        public BasketDeviceArchiveKeys(BasketDevice parent)
        {
            mdiParent = parent;
            textKeys = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, BackColor = Color.MidnightBlue, ForeColor = Color.White };
            Height = 48;
            Controls.Add(textKeys);
        }

        // shows the key of the selected variable; a section or nothing shows no key
        public void OnContentChanged(IDeviceObject pIObj)
        {
            if (pIObj == null || pIObj is IDeviceSection)
                textKeys.Text = string.Empty;
            else
            {
                DTVariableAttribute key = new DTVariableAttribute(pIObj.Section, -1, 0, -1, pIObj);
                textKeys.Text = string.Format("{0}\r\nLocator 0x{1:X8}  Attribute 0x{2:X4}", pIObj.ObjectPath, key.Locator, key.Attribute);
            }
        }
    }
}
