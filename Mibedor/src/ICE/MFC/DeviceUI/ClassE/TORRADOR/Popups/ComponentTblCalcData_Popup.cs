using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
    /// <summary>
    /// Shows the calculation data the pivot table holds for each component of a component table
    /// (molar mass, relative density, heating values): one row per record of the table.
    /// </summary>
    internal class ComponentTblCalcData_Popup : BasePopup
    {
        private DataGridView dataGridView_CalcData;

        public ComponentTblCalcData_Popup(MainFormGC mainForm, List<IGCPseudoRecord> records)
        {
            this.dataGridView_CalcData = new DataGridView();
            this.Panel_MainContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_CalcData)).BeginInit();
            this.SuspendLayout();

            this.label_TopBarTitle.Text = "Component Calculation Data";
            this.Text = "Component Calculation Data";

            this.dataGridView_CalcData.AllowUserToAddRows = false;
            this.dataGridView_CalcData.AllowUserToDeleteRows = false;
            this.dataGridView_CalcData.ReadOnly = true;
            this.dataGridView_CalcData.RowHeadersVisible = false;
            this.dataGridView_CalcData.BackgroundColor = Color.White;
            this.dataGridView_CalcData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_CalcData.Dock = DockStyle.Fill;
            this.dataGridView_CalcData.Name = "dataGridView_CalcData";
            this.dataGridView_CalcData.Columns.Add("Component", "Component");
            this.dataGridView_CalcData.Columns.Add("MolarMass", "Molar Mass");
            this.dataGridView_CalcData.Columns.Add("RelDensGas", "Rel. Density (gas)");
            this.dataGridView_CalcData.Columns.Add("GrossDryBTU", "Gross Dry BTU");
            this.dataGridView_CalcData.Columns.Add("NetDryBTU", "Net Dry BTU");
            this.dataGridView_CalcData.Columns.Add("Gal_1000scf", "Gal/1000 scf");

            IPivotTable componentTable = mainForm.IApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
            foreach (IGCPseudoRecord record in records)
            {
                IMoleComponentCalItemTCD item = record.TargetObject as IMoleComponentCalItemTCD;
                if (item == null || componentTable == null) continue;
                IPivotItemFlex flex = componentTable.Properties[item.PivotID] as IPivotItemFlex;
                if (flex == null) continue;
                this.dataGridView_CalcData.Rows.Add(mainForm.IApp.GetPivotDesc(item.PivotID),
                    flex.MolarMass.ToString("0.0000"), flex.RelDensGas.ToString("0.00000"),
                    flex.GrossDryBTU.ToString("0.0"), flex.NetDryBTU.ToString("0.0"), flex.Gal_1000scf.ToString("0.0000"));
            }

            this.Panel_MainContent.Controls.Add(this.dataGridView_CalcData);
            this.ClientSize = new Size(760, this.Panel_TopBar.Height + 400);
            this.Panel_MainContent.Size = new Size(760, 400);
            this.Name = "ComponentTblCalcData_Popup";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_CalcData)).EndInit();
            this.Panel_MainContent.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
