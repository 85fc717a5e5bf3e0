/*
 * Shows the device's display setup section as an options panel on top and a grid filling the rest.
 * When the section is a graphic display, both panels load from it and follow its changes.
 * Otherwise the options panel is hidden, and the grid loads the section's items if it has any.
 * Commit writes the grid first and the options second, and leaving the page commits.
 */
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Display page: the analyzer display's options (timeouts, layout, top button) above the grid
    /// of its display items. Option edits are written back on commit; grid edits go straight in.
    /// </summary>
    class UserControl_DeviceDisplay : GCUserControl
    {
        private UserControlGraphicOptions graphicOptions;
        private SectionGrid gridItems;
        private IGraphicDisplay display;

        public UserControl_DeviceDisplay(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
            graphicOptions = new UserControlGraphicOptions();
            graphicOptions.Dock = DockStyle.Top;
            gridItems = new SectionGrid();
            gridItems.Dock = DockStyle.Fill;
            Controls.Add(gridItems);
            // The options panel is added last so WinForms docks it first, giving it the top edge
            // before the grid fills what remains.
            Controls.Add(graphicOptions);

            // The section may be neither type, in which case the options stay hidden and the grid
            // is never loaded.
            IDeviceSection section = dg.IApp[SectionCode.Setup_Display];
            display = section as IGraphicDisplay;
            if (display != null)
            {
                graphicOptions.OnContentLoad(display);
                gridItems.OnContentLoad(display.Array);
            }
            else
            {
                graphicOptions.Visible = false;
                IDisplayItems items = section as IDisplayItems;
                if (items != null) gridItems.OnContentLoad(items.Array);
            }
        }

        public override void DoUpdate(IDeviceObject iObj)
        {
            // The options refresh only from the graphic display, while the grid receives every
            // changed object.
            if (display != null) graphicOptions.OnContentChanged(display);
            gridItems.OnContentChanged(iObj);
        }

        public override bool DoCommit()
        {
            gridItems.OnContentCommit();
            if (display != null) graphicOptions.OnContentCommit(display);
            return true;
        }

        public override bool ValidateBeforeLeaving()
        {
            // DoCommit always returns true, so leaving is never blocked.
            return DoCommit();
        }
    }
}
