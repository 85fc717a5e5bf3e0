using System;
using System.Windows.Forms;
using Mibedor.Devices.Communications;
using Record = Mibedor.Devices.Communications.DiscoveryTelegrams.Record;

namespace Mibedor.ICE.MFC.Services
{
    /// <summary>
    /// The network devices known to the program: those found by a network scan and those the user
    /// entered, kept in the two network list files between runs.
    /// </summary>
    internal static partial class NetDiscovery
    {
        public delegate void ScanNetComplete();

        private static DiscoveryTelegrams discoveries = null;

        /// <summary>Loads both network lists; a missing file gives an empty list.</summary>
        public static void Initialize()
        {
            discoveries = new DiscoveryTelegrams(FileSystem.OpenStream(FileSystem.ScanNetworkListFilePath),
                                                 FileSystem.OpenStream(FileSystem.UserNetworkListFilePath));
        }

        /// <summary>Writes both network lists back to their files.</summary>
        public static void Shutdown()
        {
            if (discoveries != null)
                discoveries.Save(FileSystem.GetStream(FileSystem.ScanNetworkListFilePath),
                                 FileSystem.GetStream(FileSystem.UserNetworkListFilePath));
        }

        public static DiscoveryTelegrams GetDiscoveries()
        {
            return discoveries;
        }

        /// <summary>
        /// Forgets the scanned devices (the user's entries stay) and removes their menu items,
        /// whether an item holds the record itself or a port description of it.
        /// </summary>
        public static void ClearList(ToolStripItemCollection items)
        {
            if (discoveries != null)
                discoveries.Clear();

            for (int i = items.Count - 1; i >= 0; i--)
            {
                object tag = items[i].Tag;
                if (tag is PortDescription) tag = ((PortDescription)tag).Tag;
                if (tag is Record && ((Record)tag).CreatedBy != Record.Origin.User)
                    items.RemoveAt(i);
            }
        }

        /// <summary>
        /// Rebuilds one item per known device (Tag = its Record), each with an Edit and a Delete
        /// entry; items of other kinds in the collection are kept.
        /// </summary>
        public static void PopulateList(ToolStripItemCollection items, EventHandler edit, EventHandler delete)
        {
            for (int i = items.Count - 1; i >= 0; i--)
                if (items[i].Tag is Record)
                    items.RemoveAt(i);

            if (discoveries == null) return;

            for (int i = 0; i < discoveries.Length; i++)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(discoveries[i].ToString());
                item.Tag = discoveries[i];
                item.DropDownItems.Add(new ToolStripMenuItem("Edit", null, edit));
                item.DropDownItems.Add(new ToolStripMenuItem("Delete", null, delete));
                items.Add(item);
            }
        }
    }
}
