/*
 * Lets the user build custom mixtures of GPA2145 compounds, edit each mixture's constituents in
 * the grid, and see the mixture's computed properties in the list below. OnLoad fills the grid's
 * compound choices, the unit labels, the base-condition boxes and the recipe list, then selects
 * the first recipe. setSelected binds that recipe's Constituents to the grid and calls calculate.
 * calculate copies the combo text into the recipe name, runs the recipe's Calculate at the stored
 * base pressure and temperature, and presentResults rebuilds the list. The selected and isLoading
 * fields are shared by all handlers, and Update Database writes the tables to the
 * component-recipes file.
 */
#region Using directives

using Mibedor.Devices;
using Mibedor.Devices.Calculations;
using Mibedor.ICE.MFC.Services;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ComponentRecipe = Mibedor.Devices.Calculations.GPA2145_Tables.ComponentRecipe;
using TableUnits = Mibedor.Devices.Calculations.GPA2145_Tables.TableUnits;

#endregion Using directives

namespace Mibedor.ICE.MFC.UserForms.Calculations
{
    public partial class FormGPA2145_16 : UserControl
    {
        #region Fields

        /// <summary>
        /// Unit code in which pressureBase is kept. Values are converted to the user's preferred
        /// unit for display and back to this unit when entered.
        /// </summary>
        private const int baseUnitPress = (int)Units.Pressure.kPa;

        /// <summary>
        /// Unit code in which temperatureBase is kept, handled the same way as the pressure base.
        /// </summary>
        private const int baseUnitTemp = (int)Units.CelciusTemperature.Celcius;
        /// <summary>
        /// Recipe bound to the grid and shown in the results. When it is null the grid is unbound
        /// and the results list stays empty.
        /// </summary>
        private ComponentRecipe selected = null;
        /// <summary>
        /// True only while OnLoad runs. Selection and radio handlers return early so that filling
        /// the controls does not trigger recalculation.
        /// </summary>
        private bool isLoading = false;
        private TableUnits units = TableUnits.FPS;
        /// <summary>
        /// Stored in base units (Celsius and kPa) and passed unchanged to the recipe's Calculate.
        /// </summary>
        private float temperatureBase = 15.0F;
        private float pressureBase = 101.325F;
        #endregion Fields

        #region Constructors

        public FormGPA2145_16()
        {
            // The temperature row is hidden, so the user cannot type a base temperature and
            // calculations keep the stored 15.0.
            this.InitializeComponent();
            this.labelBaseTemperature.Visible = false;
            this.textBoxBaseTemperature.Visible = false;
            this.labelTemperatureUnits.Visible = false;
        }

        #endregion Constructors

        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            this.isLoading = true;
            base.OnLoad(e);

            // The grid's Name column is a combo column, so each name a bound row holds must appear
            // in these items or the grid raises DataError.
            this.nameDataGridViewComboBoxColumn.Items.AddRange(GPA2145_Tables.CompoundNames);
            this.labelPressureUnits.Text = BaseUserPreferences.UnitsText(Units.Category.Pressure);
            this.labelTemperatureUnits.Text = BaseUserPreferences.UnitsText(Units.Category.Temperature);

            // Shown with three decimals in the user's unit. For a user who prefers kPa this reads
            // "101.325".
            textBoxBasePressure.Text =
                BaseUserPreferences.ConvertToUser(Units.Category.Pressure, baseUnitPress, pressureBase).ToString("F3");

            textBoxBaseTemperature.Text =
                BaseUserPreferences.ConvertToUser(Units.Category.Temperature, baseUnitTemp, temperatureBase).ToString("F2");

            // Runs while isLoading is true, so the FPS handler returns without changing units.
            this.radioButtonFPS.Checked = true;

            this.refreshComboBoxNames();
            if (this.comboBoxRecipes.Items.Count > 0)
            {
                // The SelectedIndexChanged handler ignores this change during loading, so
                // setSelected is called explicitly on the next line.
                this.comboBoxRecipes.SelectedIndex = 0;
                this.setSelected(this.comboBoxRecipes.Items[0] as ComponentRecipe);
            }
            this.isLoading = false;
        }

        #endregion Protected Methods

        #region Private Methods

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void bindingSource1_AddingNew(object sender, AddingNewEventArgs e)
        {
        }

        /// <summary>
        /// Attaching an empty handler keeps binding errors from propagating.
        /// </summary>
        private void bindingSource1_DataError(object sender, BindingManagerDataErrorEventArgs e)
        {
            // intentionally left blank
        }

        private void bindingSource1_CurrentItemChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Having any DataError handler suppresses the grid's default error dialog for invalid cell
        /// input.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // intentionally left blank
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Every committed cell edit recomputes the mixture and refreshes the results list.
            this.calculate();
        }

        private void bindingSource1_CurrentChanged(object sender, EventArgs e)
        {
        }

        private void bindingSource1_ListChanged(object sender, ListChangedEventArgs e)
        {
        }

        private void buttonAddNew_Click(object sender, EventArgs e)
        {
            ComponentRecipe cmp = new ComponentRecipe();
            // Adding the recipe to CustomCompounds is what lets refreshComboBoxNames list it again
            // and the database save include it.
            GPA2145_Tables.CustomCompounds.Add(cmp);
            this.comboBoxRecipes.Items.Add(cmp);
            this.comboBoxRecipes.SelectedItem = cmp;
            this.setSelected(cmp);
        }

        private void buttonUpdateDb_Click(object sender, EventArgs e)
        {
            this.updateDatabase();
        }

        private void comboBoxRecipes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.isLoading) return;
            if (this.comboBoxRecipes.SelectedIndex < 0) return;
            this.setSelected(this.comboBoxRecipes.SelectedItem as ComponentRecipe);
        }

        private void comboBoxRecipes_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter commits the combo's edited text as the recipe name. The list is
            // rebuilt so the new name shows, and the recipe is reselected because clearing the
            // items drops the selection.
            if (e.KeyCode == Keys.Return)
            {
                if (this.selected != null)
                    this.selected.Name = comboBoxRecipes.Text;
                this.refreshComboBoxNames();
                this.comboBoxRecipes.SelectedItem = this.selected;
                this.presentResults();
                e.Handled = true;
                // Stops the Return key from being processed further by the combo box.
                e.SuppressKeyPress = true;
            }
        }

        private void radioButtonFPS_CheckedChanged(object sender, EventArgs e)
        {
            // Checking FPS during load, or when FPS is already active, leaves units unchanged.
            if (this.isLoading || this.units == TableUnits.FPS)
                return;
            this.units = TableUnits.FPS;
        }

        private void radioButtonSI_CheckedChanged(object sender, EventArgs e)
        {
            if (this.isLoading || this.units == TableUnits.SI)
                return;
        }

        private void textBoxBasePressure_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                float basePress;
                // Entered text is parsed with the current culture. Text that cannot be parsed is
                // ignored and the previous base value stays in use.
                if (float.TryParse(textBoxBasePressure.Text, out basePress))
                {
                    // Converts from the user's unit back to kPa before storing, so Calculate
                    // always receives the base unit.
                    pressureBase = (float)BaseUserPreferences.ConvertToBase(Units.Category.Pressure, baseUnitPress, basePress);
                    this.calculate();
                }
            }
        }

        private void textBoxBaseTemperature_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                float baseTemp;
                // Same parse, convert and recalculate path as the pressure box, but for the
                // temperature base.
                if (float.TryParse(textBoxBaseTemperature.Text, out baseTemp))
                {
                    temperatureBase = (float)BaseUserPreferences.ConvertToBase(Units.Category.Temperature, baseUnitTemp, baseTemp);
                    this.calculate();
                }
            }
        }

        private void refreshComboBoxNames()
        {
            // BeginUpdate/EndUpdate batch the reload into one repaint. Clearing the items leaves
            // no selection, so callers must reselect.
            this.comboBoxRecipes.BeginUpdate();
            this.comboBoxRecipes.Items.Clear();
            this.comboBoxRecipes.Items.AddRange(GPA2145_Tables.CustomCompounds.ToArray());
            this.comboBoxRecipes.EndUpdate();
        }

        /// <summary>
        /// Null is accepted: it unbinds the grid, and calculate then shows an empty results list.
        /// </summary>
        private void setSelected(ComponentRecipe rcp)
        {
            this.selected = rcp;
            if (this.selected != null)
                this.bindingSource1.DataSource = this.selected.Constituents;
            else
                this.bindingSource1.DataSource = null;
            // The binding source is reassigned to the grid after its DataSource changes, and
            // calculate follows so the results match the new rows.
            this.dataGridView1.DataSource = this.bindingSource1;
            this.dataGridView1.Refresh();
            this.calculate();
        }

        private void updateDatabase()
        {
            using (var stream = FileSystem.OpenStream(FileSystem.ComponentRecipes))
            {
                // Truncating before writing keeps a shorter save from leaving stale bytes from the
                // previous file at the end.
                stream.SetLength(0);
                stream.Seek(0, SeekOrigin.Begin);
                GPA2145_Tables.Save(stream);
                stream.Close();
            }
        }

        private void calculate()
        {
            if (this.selected != null)
            {
                // Whatever is currently typed in the combo becomes the recipe name on each
                // recalculation, not only when Enter is pressed.
                this.selected.Name = comboBoxRecipes.Text;
                this.selected.Calculate(pressureBase, temperatureBase);
            }
            this.presentResults();
        }

        private void presentResults()
        {
            // Rows are rebuilt from scratch on each call, and BeginUpdate/EndUpdate keep the list
            // from redrawing once per row.
            this.listView1.BeginUpdate();
            this.listView1.Items.Clear();
            if (this.selected != null)
            {
                ListViewItem item;
                // 1
                item = new ListViewItem("Compound Name");
                item.SubItems.Add(this.selected.Name);
                this.listView1.Items.Add(item);
                // 2
                item = new ListViewItem("Fraction Total");
                item.SubItems.Add(this.selected.ContentFraction.ToString("F5"));
                this.listView1.Items.Add(item);
                // 3
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 2));
                item.SubItems.Add(this.selected.MolarMass.ToString("F5"));
                this.listView1.Items.Add(item);
                // 6
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 6));
                item.SubItems.Add(this.selected.VaporPressure.ToString("F5"));
                this.listView1.Items.Add(item);
                // 9
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 9));
                item.SubItems.Add(this.selected.CriticalDensity.ToString("F5"));
                this.listView1.Items.Add(item);
                // 11
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 11));
                item.SubItems.Add(this.selected.LiqRelDensity.ToString("F5"));
                this.listView1.Items.Add(item);
                // 13
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 13));
                item.SubItems.Add(this.selected.LiqAbsDensity.ToString("F5"));
                this.listView1.Items.Add(item);
                // 15
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 15));
                item.SubItems.Add(this.selected.GasRelDensity.ToString("F5"));
                this.listView1.Items.Add(item);
                // 16
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 16));
                item.SubItems.Add(this.selected.GasVolDensity.ToString("F5"));
                this.listView1.Items.Add(item);
                // 17
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 17));
                item.SubItems.Add(this.selected.GasDensity.ToString("F5"));
                this.listView1.Items.Add(item);
                // 18
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 18));
                item.SubItems.Add(this.selected.LiqVolume1.ToString("F5"));
                this.listView1.Items.Add(item);
                // 19
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 19));
                item.SubItems.Add(this.selected.LiqVolume2.ToString("F5"));
                this.listView1.Items.Add(item);
                // 20
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 20));
                item.SubItems.Add(this.selected.LiqVolume3.ToString("F5"));
                this.listView1.Items.Add(item);
                // 27
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 27));
                item.SubItems.Add(this.selected.GrossHeating.ToString("F5"));
                this.listView1.Items.Add(item);
                // 30
                item = new ListViewItem(GPA2145_Tables.GetColumnText(TableUnits.FPS, 30));
                item.SubItems.Add(this.selected.NetHeating.ToString("F5"));
                this.listView1.Items.Add(item);
            }
            this.listView1.EndUpdate();
        }

        #endregion Private Methods
    }
};
