/*
 * Reads a gas composition and the stream conditions from the screen, converts the percentages to
 * mole fractions and passes them to GPA2145_16 on Calculate. The results are shown in the property
 * grid on the right. The page keeps one StreamDataX between clicks, and each calculation writes
 * into it.
 */
using System;
using System.Windows.Forms;
using Mibedor.Devices.Calculations;

namespace Mibedor.ICE.MFC.UserForms.Calculations
{
    /// <summary>
    /// GPA calculations page: mole percent per GPA 2145 compound and the stream pressure and
    /// temperature; Calculate runs GPA2145_16 and shows its final values (heating values, relative
    /// density, Z, GPM, Wobbe).
    /// </summary>
    public class FormGPAEmerson : UserControl
    {
        /// <summary>Base pressure of the tabulated heating values, as the archive page uses it.</summary>
        private const float kPaTable = 101.5598f;

        private DataGridView gridComposition;
        private NumericUpDown numericKPa;
        private NumericUpDown numericTempC;
        private CheckBox checkBoxNormalize;
        private PropertyGrid propertyGridResults;
        /// <summary>
        /// Reused by every Calculate click; its FinalData is what the results grid shows.
        /// </summary>
        private GPA2145_16.StreamDataX data = new GPA2145_16.StreamDataX();

        public FormGPAEmerson()
        {
            gridComposition = new DataGridView();
            gridComposition.Dock = DockStyle.Fill;
            gridComposition.AllowUserToAddRows = false;
            gridComposition.AllowUserToDeleteRows = false;
            gridComposition.RowHeadersVisible = false;
            gridComposition.Columns.Add("Compound", "Compound");
            gridComposition.Columns.Add("MolePercent", "Mole %");
            gridComposition.Columns[0].ReadOnly = true;
            // One row per compound in library order, so row i lines up with moleFracs[i] when
            // calculating.
            for (int i = 0; i < GPA2145_16.CompoundCount; i++)
                gridComposition.Rows.Add(GPA2145_16.GetCompoundFPS(i).Formula, "0");

            FlowLayoutPanel panelConditions = new FlowLayoutPanel();
            panelConditions.Dock = DockStyle.Top;
            panelConditions.Height = 34;
            // Starts at 101.325 kPa and 15 °C; the page's GPA base pressure is the separate
            // kPaTable.
            numericKPa = new NumericUpDown { DecimalPlaces = 3, Maximum = 100000, Value = 101.325m, Width = 90 };
            numericTempC = new NumericUpDown { DecimalPlaces = 2, Minimum = -273, Maximum = 1000, Value = 15m, Width = 70 };
            checkBoxNormalize = new CheckBox { Text = "Normalize", Checked = true, AutoSize = true };
            Button buttonCalculate = new Button { Text = "Calculate", AutoSize = true };
            buttonCalculate.Click += buttonCalculate_Click;
            panelConditions.Controls.Add(new Label { Text = "Pressure kPa", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            panelConditions.Controls.Add(numericKPa);
            panelConditions.Controls.Add(new Label { Text = "Temperature °C", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            panelConditions.Controls.Add(numericTempC);
            panelConditions.Controls.Add(checkBoxNormalize);
            panelConditions.Controls.Add(buttonCalculate);

            propertyGridResults = new PropertyGrid();
            propertyGridResults.Dock = DockStyle.Right;
            propertyGridResults.Width = 320;
            propertyGridResults.ToolbarVisible = false;

            // Docking goes from the last-added control to the first: the top panel, then the
            // right-hand grid, and the composition grid fills what is left.
            Controls.Add(gridComposition);
            Controls.Add(propertyGridResults);
            Controls.Add(panelConditions);
        }

        private void buttonCalculate_Click(object sender, EventArgs e)
        {
            // Holds at least 30 entries; entries past CompoundCount stay 0.
            float[] moleFracs = new float[Math.Max(30, GPA2145_16.CompoundCount)];
            for (int i = 0; i < GPA2145_16.CompoundCount; i++)
            {
                float percent;
                // A blank or unparsable cell counts as 0 %; parsing uses the current culture. For
                // example, "85.5" becomes 0.855.
                if (!float.TryParse(Convert.ToString(gridComposition.Rows[i].Cells[1].Value), out percent)) percent = 0f;
                moleFracs[i] = percent / 100f;
            }
            // Pressure and temperature go in as entered, with kPaTable as the base, FPS units and
            // the Normalize box's state.
            GPA2145_16.StreamDataX.Calculate(data, moleFracs, (float)numericKPa.Value, (float)numericTempC.Value, kPaTable, GPA2145_16.UnitSystem.FPS, checkBoxNormalize.Checked);
            // Setting SelectedObject again makes the grid show the new results.
            propertyGridResults.SelectedObject = data.FinalData;
        }
    }
}
