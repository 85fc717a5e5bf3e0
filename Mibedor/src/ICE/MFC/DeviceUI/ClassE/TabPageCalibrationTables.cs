using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
    /// <summary>
    /// Tab page of FormCalibrationTables for one calibration table: one inner tab per sensor table
    /// the table holds, each with its editor (TCD compounds, PD peak table and tape timing, or the
    /// generic grid). The editors are children of the owning form, so they follow its device.
    /// </summary>
    internal class TabPageCalibrationTables : TabPage
    {
        private static readonly edbSensorClass[] sensorClasses = new edbSensorClass[]
        {
            edbSensorClass.Standard, edbSensorClass.Application, edbSensorClass.TCD, edbSensorClass.H2S,
            edbSensorClass.H2O, edbSensorClass.CO2, edbSensorClass.O2
        };

        private FormCalibrationTables owner;
        private int tableIndex;
        private TabControl tabControlSensors;
        private List<DeskContent> editors = new List<DeskContent>();

        public TabPageCalibrationTables(FormCalibrationTables pOwner, int pTableIndex)
        {
            owner = pOwner;
            tableIndex = pTableIndex;

            tabControlSensors = new TabControl();
            tabControlSensors.Dock = DockStyle.Fill;
            tabControlSensors.Name = "tabControlSensors";
            tabControlSensors.SelectedIndexChanged += delegate (object sender, EventArgs e) { OnPrepareShow(); };
            this.Controls.Add(tabControlSensors);
        }

        /// <summary>
        /// A null object or a calibration-tables change rebuilds the editors from the device;
        /// any other change goes to the editors.
        /// </summary>
        public void OnContentChanged(IDeviceObject pIObj)
        {
            if (pIObj == null || pIObj is IHybridMoleComponentCalTables)
                _build();
            else
                foreach (DeskContent editor in editors) editor.OnContentChanged(pIObj);
        }

        public void OnPrepareShow()
        {
            int i = tabControlSensors.SelectedIndex;
            if (i >= 0 && i < editors.Count) editors[i].OnPrepareShow();
        }

        private void _build()
        {
            foreach (DeskContent editor in editors) owner.RemoveChild(editor);
            editors.Clear();
            tabControlSensors.TabPages.Clear();

            IHybridMoleComponentCalTables iTables = owner.DeviceApp != null
                ? owner.DeviceApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables : null;
            if (iTables == null) return;

            foreach (edbSensorClass sCls in sensorClasses)
            {
                IHybridSensorMoleComponentCalTable table = iTables.GetTable(tableIndex, sCls);
                if (table == null) continue;

                DeskContent editor;
                if (sCls == edbSensorClass.TCD) editor = new UserControlTCDCalTable(table);
                else if (sCls == edbSensorClass.H2S) editor = new UserControlPDCalTable(table);
                else editor = new UserControlCalTable(table);

                owner.AddChild(editor);
                editor.Dock = DockStyle.Fill;
                TabPage page = new TabPage(sCls.ToString());
                page.Controls.Add(editor);
                tabControlSensors.TabPages.Add(page);
                editors.Add(editor);
                editor.OnContentChanged(null);
            }
        }
    }
}
