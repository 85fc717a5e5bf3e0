/*
 * A desk content page that shows the device's statistics array in a section grid and, before it is
 * shown, switches the variable database panel to its tree view.
 */
using System;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.UserForms.Commands;
using Mibedor.ICE.MFC.UserForms.Attributes;

namespace Mibedor.ICE.MFC.UserForms.Editors
{
    [Section(SectionCode.Setup_Statistics)] 
    partial class FormStatistics : Desktop.DeskContent
    {
        private MFC.Decorations.Geometrics.SectionGrid sectionGrid1;

        public FormStatistics()
        {
            InitializeComponent();
        }

        public override void OnContentLoad()
        {
            IStatistics pBase = DeviceApp[SectionCode.Setup_Statistics ] as IStatistics;
            // The as cast yields null when the section is missing or is not IStatistics, and then
            // the grid keeps its previous content.
            if (pBase != null)
                sectionGrid1.OnContentLoad( pBase.Array);
        }

        public override void OnPrepareShow()
        {
            SetVariableDatabaseVisible(Desktop.DatabaseDisplayStyle.Tree);
        }

        public override string ToString()
        {
            return Language.Name(226, DeviceApp);
        }
    }

}
