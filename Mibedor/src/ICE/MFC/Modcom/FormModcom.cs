/*
 * Edits a list of Modbus devices as a tree of device, poll and register nodes beside a property
 * grid. Each node's Tag holds its data object, so selecting a node puts that object in the grid,
 * and a grid edit renames the selected node from the object's ToString. Toolbar actions change the
 * devices list and then rebuild the whole tree with _fill. Opening and saving go through DataTypes
 * and remember the last used file name, which the constructor also loads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Modcom
{
    /// <summary>
    /// Modcom page: the list of Modbus devices, each with its polls and their registers, opened
    /// from and saved to a Modcom file (DataTypes.FileOpen/FileSave). The selected item is edited
    /// in the property grid.
    /// </summary>
    internal class FormModcom : UserControl
    {
        /// <summary>
        /// This is the source for every rebuild, and both the constructor and _open replace it
        /// whole.
        /// </summary>
        private List<DataTypes.Device> devices = new List<DataTypes.Device>();
        private TreeView treeViewDevices;
        private PropertyGrid propertyGridItem;

        public FormModcom()
        {
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add("Open...", null, (s, e) => _open());
            toolStrip.Items.Add("Save As...", null, (s, e) => _save());
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add("Add Device", null, (s, e) => { devices.Add(new DataTypes.Device()); _fill(); });
            toolStrip.Items.Add("Add Poll", null, (s, e) => _addPoll());
            toolStrip.Items.Add("Remove", null, (s, e) => _remove());

            treeViewDevices = new TreeView();
            treeViewDevices.Dock = DockStyle.Left;
            treeViewDevices.Width = 260;
            treeViewDevices.HideSelection = false;
            // _fill gives every node a Tag, so the grid always shows a device, poll or register.
            treeViewDevices.AfterSelect += (s, e) => propertyGridItem.SelectedObject = e.Node.Tag;

            propertyGridItem = new PropertyGrid();
            propertyGridItem.Dock = DockStyle.Fill;
            // Only the selected node's text is refreshed; its parent keeps its old text until the
            // next _fill.
            propertyGridItem.PropertyValueChanged += (s, e) => { if (treeViewDevices.SelectedNode != null) treeViewDevices.SelectedNode.Text = treeViewDevices.SelectedNode.Tag.ToString(); };

            // Controls are added in this order so the tool strip docks at the top first, the tree
            // takes the left side below it, and the grid fills the rest.
            Controls.Add(propertyGridItem);
            Controls.Add(treeViewDevices);
            Controls.Add(toolStrip);

            devices = DataTypes.FileOpen(DataTypes.LastFileName);
            _fill();
        }

        private void _fill()
        {
            // The tree is rebuilt from scratch with redrawing suspended, so the current selection
            // is lost.
            treeViewDevices.BeginUpdate();
            treeViewDevices.Nodes.Clear();
            foreach (DataTypes.Device dev in devices)
            {
                TreeNode devNode = treeViewDevices.Nodes.Add(dev.Description);
                devNode.Tag = dev;
                foreach (DataTypes.Poll poll in dev.Array)
                {
                    TreeNode pollNode = devNode.Nodes.Add(poll.ToString());
                    pollNode.Tag = poll;
                    foreach (DataTypes.Register reg in poll.Array)
                        pollNode.Nodes.Add(reg.ToString()).Tag = reg;
                }
            }
            treeViewDevices.ExpandAll();
            treeViewDevices.EndUpdate();
        }

        private DataTypes.Device _selectedDevice()
        {
            TreeNode node = treeViewDevices.SelectedNode;
            while (node != null && !(node.Tag is DataTypes.Device)) node = node.Parent;
            return node != null ? node.Tag as DataTypes.Device : null;
        }

        private void _addPoll()
        {
            DataTypes.Device dev = _selectedDevice();
            if (dev != null)
            {
                // The Add Poll button works from any node under a device, not just the device node
                // itself.
                dev.Add();
                _fill();
            }
        }

        private void _remove()
        {
            TreeNode node = treeViewDevices.SelectedNode;
            if (node == null) return;
            // With a register node selected, neither branch matches, so only the tree is rebuilt.
            if (node.Tag is DataTypes.Device) devices.Remove(node.Tag as DataTypes.Device);
            else if (node.Tag is DataTypes.Poll)
            {
                // In _fill, a poll node's parent is always its device node.
                DataTypes.Device dev = node.Parent.Tag as DataTypes.Device;
                dev.RemoveAt(dev.Array.IndexOf(node.Tag as DataTypes.Poll));
            }
            _fill();
        }

        private void _open()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // The dialog starts at the last file name, and cancelling leaves the devices
                // unchanged.
                dlg.FileName = DataTypes.LastFileName;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    devices = DataTypes.FileOpen(dlg.FileName);
                    // The name is stored only after an open succeeds, so later dialogs and the
                    // next constructor start from it.
                    DataTypes.LastFileName = dlg.FileName;
                    _fill();
                }
            }
        }

        private void _save()
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.FileName = DataTypes.LastFileName;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    DataTypes.FileSave(dlg.FileName, devices);
                    DataTypes.LastFileName = dlg.FileName;
                }
            }
        }
    }
}
