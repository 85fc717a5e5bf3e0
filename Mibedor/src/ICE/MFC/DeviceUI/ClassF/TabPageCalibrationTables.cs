using System.Collections.Generic;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassF
{
    /// <summary>
    /// Page of one calibration table in FormCalibrationTables: one tab per sensor table of that
    /// calibration table, each holding the editor for its sensor (TCD compound table, or the peak
    /// table for the others). The page always holds controls, which tells it apart from the '+' page.
    /// </summary>
    internal class TabPageCalibrationTables : TabPage
    {
        private FormCalibrationTables owner;
        private int tableIndex;
        private TabControl tabControlSensors;
        private List<DeskContent> editors = new List<DeskContent>();

        public TabPageCalibrationTables(FormCalibrationTables owner, int tableIndex)
        {
            this.owner = owner;
            this.tableIndex = tableIndex;

            tabControlSensors = new TabControl();
            tabControlSensors.Dock = DockStyle.Fill;
            Controls.Add(tabControlSensors);
        }

        /// <summary>
        /// Null or a calibration-table object rebuilds the sensor tabs; any other object is passed
        /// on to the editors.
        /// </summary>
        public void OnContentChanged(IDeviceObject pIObj)
        {
            if (pIObj == null || pIObj is IHybridMoleComponentCalTables || pIObj is IHybridMoleComponentCalTable)
            {
                foreach (DeskContent editor in editors) owner.RemoveChild(editor);
                editors.Clear();
                tabControlSensors.TabPages.Clear();

                IHybridMoleComponentCalTables cal = owner.DeviceApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
                if (cal == null) return;
                for (edbSensorClass cls = edbSensorClass.Standard; cls < edbSensorClass.Unused; cls++)
                {
                    IHybridSensorMoleComponentCalTable table = cal.GetTable(tableIndex, cls);
                    if (table == null || table.Array == null) continue;

                    DeskContent editor = (cls == edbSensorClass.TCD) ? (DeskContent)new UserControlCalTableTCD(table) : new UserControlCalTablePD(table);
                    owner.AddChild(editor);
                    editor.Dock = DockStyle.Fill;
                    editors.Add(editor);

                    TabPage page = new TabPage(table.ObjectName);
                    page.Controls.Add(editor);
                    tabControlSensors.TabPages.Add(page);
                    editor.OnContentChanged(null);
                }
            }
            else foreach (DeskContent editor in editors) editor.OnContentChanged(pIObj);
        }

        public void OnPrepareShow()
        {
            int sel = tabControlSensors.SelectedIndex;
            if (sel >= 0 && sel < editors.Count) editors[sel].OnPrepareShow();
        }
    }
}
