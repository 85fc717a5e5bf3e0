using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Decorations.Geometrics;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
    /// <summary>
    /// Calculations page: the grid of calculator blocks, and the settings of the selected block
    /// in a property grid. Edits go straight into the blocks.
    /// </summary>
    class UserControlCalcSelect : GCUserControl
    {
        private SectionGrid gridBlocks;
        private PropertyGrid propertyGridBlock;
        private Label labelBlock;
        private ICalculationModules modules;

        public UserControlCalcSelect(MainFormGC pForm, string pName)
            : base(pForm, pName)
        {
            gridBlocks = new SectionGrid();
            gridBlocks.Dock = DockStyle.Fill;
            labelBlock = new Label();
            labelBlock.Dock = DockStyle.Top;
            propertyGridBlock = new PropertyGrid();
            propertyGridBlock.Dock = DockStyle.Fill;
            Panel panelBlock = new Panel();
            panelBlock.Dock = DockStyle.Right;
            panelBlock.Width = 320;
            panelBlock.Controls.Add(propertyGridBlock);
            panelBlock.Controls.Add(labelBlock);
            Controls.Add(gridBlocks);
            Controls.Add(panelBlock);

            modules = dg.IApp[SectionCode.Setup_Calculator_Blocks] as ICalculationModules;
            if (modules != null)
            {
                gridBlocks.OnContentLoad(modules.Array);
                gridBlocks.SelectedCellChanged += gridBlocks_SelectedCellChanged;
                if (modules.Array.Count > 0) gridBlocks_SelectedCellChanged(gridBlocks, 0, 0);
            }
        }

        private void gridBlocks_SelectedCellChanged(object sender, int row, int col)
        {
            if (row >= 0 && row < modules.Array.Count)
            {
                labelBlock.Text = modules.Array[row].ToString();
                propertyGridBlock.SelectedObject = modules.Array[row].MorphedObject;
            }
        }

        public override void DoUpdate(IDeviceObject iObj)
        {
            gridBlocks.OnContentChanged(iObj);
        }

        public override bool DoCommit()
        {
            gridBlocks.OnContentCommit();
            return true;
        }

        public override bool ValidateBeforeLeaving()
        {
            return DoCommit();
        }
    }
}
