/*
 * Edits a device's physical-property settings: the AGA5 base conditions and HCDP pressure and
 * method, read from the application section, and the property grid fed from the properties
 * section. OnContentChanged fills the controls from the device when called with null or for a
 * pivot table change. OnContentCommit parses the boxes and writes them back inside
 * BeginUpdate/EndUpdate. The button commits, reruns the AGA5 calculation and refreshes the grid.
 * Values are stored in Celsius and kPa. isImperial affects only how they are shown and parsed, and
 * isLoading keeps code-driven control changes from writing back to the device.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Mibedor.ICE;
using Mibedor.ICE.Database;
using Mibedor.ICE.Desktop;
using Mibedor.ICE.Services;
using Mibedor.ICE.Types;
using Mibedor.ICE.UserForms.Attributes;

namespace Mibedor.ICE.Devices.ClassC.GC
{
    [Section(SectionCode.Setup_Properties)]
    partial class FormEditProperties : DeskContent
    {
        /// <summary>
        /// Set only during a refresh, from the AGA5 calc base. Commit parses the boxes by this
        /// value, so it follows the last refresh, not the current combo selection.
        /// </summary>
        private bool isImperial = false;
        /// <summary>
        /// True while code fills controls. comboBoxAGA5_SelectedIndexChanged and OnContentChanged
        /// do nothing while it is set.
        /// </summary>
        private bool isLoading = false;

        public FormEditProperties()
        {
            this.InitializeComponent();
            // Filling the combos can raise SelectedIndexChanged, and the flag keeps that from
            // writing a BaseCalc to the device.
            isLoading = true;
            comboBoxAGA5.SetEnumID(typeof(Calculations.AGA5.edbCalcBase), -1);
            comboBoxHCDP.SetEnumID(typeof(Calculations.HCDP.edbMethod), -1);
            isLoading = false;
        }

        public override void OnContentLoad()
        {
            isLoading = true;
            Types.Interfaces.IPhysicalProperties prop = DeviceApp[SectionCode.Setup_Properties] as Types.Interfaces.IPhysicalProperties;

            // The grid is given the Properties collection of the properties section to display.
            sectionGrid1.OnContentLoad(prop.Properties);
            base.OnContentLoad();
            isLoading = false;
        }

        public override void OnContentChanged(Types.IDeviceObject pIObj)
        {
            // Changes to any other section are ignored. The isLoading check also stops a nested
            // refresh when setting SelectedIndex below raises events.
            if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table)
            {
                if (isLoading == false)
                {
                    isLoading = true;

                    try
                    {
                        Types.IDeviceSection sectionApp = DeviceApp[SectionCode.Setup_Application];
                        Types.Interfaces.IParametersAGA5 aga5 = null;
                        Types.Interfaces.IParametersHCDP hcdp = null;

                        if (sectionApp != null)
                        {
                            aga5 = sectionApp as Types.Interfaces.IParametersAGA5;
                            hcdp = sectionApp as Types.Interfaces.IParametersHCDP;
                        }

                        // Reset first, so a device without AGA5 parameters shows the HCDP pressure
                        // in kPa.
                        isImperial = false;

                        if (aga5 != null)
                        {
                            isImperial = aga5.BaseCalc == Calculations.AGA5.edbCalcBase.AGA5_Imperial;
                            // The combo index is treated as the enum's integer value, here and
                            // again at commit.
                            comboBoxAGA5.SelectedIndex = (int)aga5.BaseCalc;

                            label1.Text = _getTempDescription(Language.Name(269, DeviceApp), isImperial);
                            textBox1.Text = _getTempText(aga5.StandardTemperature, isImperial);
                            label2.Text = _getTempDescription(Language.Name(270, DeviceApp), isImperial);
                            textBox2.Text = _getTempText(aga5.BaseTemperature, isImperial);
                            label3.Text = _getPresDescription(Language.Name(271, DeviceApp), isImperial);
                            textBox3.Text = _getPresText(aga5.BasePressure, isImperial);

                            // Finalize runs before the derived values are read, so the four labels
                            // show values for the current base conditions.
                            Calculations.AGA5.Finalize(aga5);
                            labelZAir.Text = aga5.ZAirAtPbTb.ToString();
                            labelIdealMolar.Text = aga5.IdealMolarVolAtPbTb.ToString();
                            labelDeltaH.Text = aga5.DeltaHforLiquidWater.ToString();
                            labelHeatVap.Text = aga5.HeatOfVaporizationOfWater.ToString();

                            groupBoxAGA5.Visible = true;
                        }
                        else
                            groupBoxAGA5.Visible = false;

                        if (hcdp != null)
                        {
                            label10.Text = _getPresDescription(Language.Name(284, DeviceApp), isImperial);
                            textBox9.Text = _getPresText(hcdp.HCDPPress, isImperial);
                            comboBoxHCDP.SelectedIndex = (int)hcdp.HCDPMethod;

                            groupBoxHCDP.Visible = true;
                        }
                        else
                            groupBoxHCDP.Visible = false;

                        Types.Interfaces.IPhysicalProperties prop = DeviceApp[SectionCode.Setup_Properties] as Types.Interfaces.IPhysicalProperties;

                        // The grid is reloaded each refresh, so it matches the properties section
                        // after pivot table changes.
                        sectionGrid1.OnContentLoad(prop.Properties);
                    }
                    finally
                    {
                        // Cleared in finally; if a read threw and the flag stayed true, every
                        // later refresh and combo change would be skipped.
                        isLoading = false;
                    }
                }
            }
        }

        public override void OnContentCommit()
        {
            // EndUpdate is passed the application section, the one whose fields are written here.
            DeviceApp.BeginUpdate();
            Types.IDeviceSection device = DeviceApp[SectionCode.Setup_Application];
            Types.Interfaces.IParametersAGA5 aga5 = null;
            Types.Interfaces.IParametersHCDP hcdp = null;

            if (device != null)
            {    
                aga5 = device as Types.Interfaces.IParametersAGA5;
                hcdp = device as Types.Interfaces.IParametersHCDP;
            }

            if (aga5 != null)
            {
                // An empty selection (index -1) is cast straight to the enum as -1.
                aga5.BaseCalc = (Calculations.AGA5.edbCalcBase)comboBoxAGA5.SelectedIndex;

                // Text that fails to parse is stored as 0 in the stored unit after conversion (see
                // _revTempText).
                aga5.StandardTemperature = _revTempText(textBox1.Text, isImperial);
                aga5.BaseTemperature = _revTempText(textBox2.Text, isImperial);
                aga5.BasePressure = _revPresText(textBox3.Text, isImperial);
            }

            if (hcdp != null)
            {
                hcdp.HCDPPress = _revPresText(textBox9.Text, isImperial);
                hcdp.HCDPMethod = (Calculations.HCDP.edbMethod)comboBoxHCDP.SelectedIndex;

                // re-build sorted properties
                Types.Interfaces.IPivotTable pivot = DeviceApp[SectionCode.Setup_Pivot_Table] as Types.Interfaces.IPivotTable;

                // The list holds one entry per pivot item, in pivot order, each with its CmpID and
                // a value of 0, and is passed with the EOS constants and chosen method to
                // BuildSortedData.
                if (pivot != null)
                {
                    List<Calculations.GasDataSet.Param> data = new List<Calculations.GasDataSet.Param>();

                    for (int index = 0; index < pivot.PivotItems.Count; index++)
                    {
                        Calculations.GasDataSet.Param param = new Calculations.GasDataSet.Param(pivot.PivotItems[index].CmpID, 0f);

                        data.Add(param);
                    }

                    Calculations.HCDP.BuildSortedData(data, hcdp.EOSConsts, hcdp.HCDPMethod);
                }
            }

            DeviceApp.EndUpdate(device);
        }

        public override string ToString()
        {
            return Language.Name(233, DeviceApp);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Commit comes first so _calcAGA5 reads the values just typed from the record.
            OnContentCommit();
            Types.Interfaces.IParametersAGA5 aga5 = DeviceApp[SectionCode.Setup_Application] as Types.Interfaces.IParametersAGA5;

            if (aga5 != null)
            {
                DeviceApp.BeginUpdate();

                // On failure the message is shown and nothing else changes. On success Finalize
                // recomputes the derived values and the grid is refreshed.
                bool ok = _calcAGA5(aga5);

                if (ok == false)
                {
                    MessageBox.Show("Try assigning constants tables to selected types or delete some of the current tables", "Physical Properties Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    Calculations.AGA5.Finalize(aga5);

                    sectionGrid1.OnContentChanged(null);
                }

                DeviceApp.EndUpdate(aga5);
            }
        }

        private void comboBoxAGA5_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isLoading == false)
            {
                Types.IDeviceSection device = DeviceApp[SectionCode.Setup_Application];
                Types.Interfaces.IParametersAGA5 aga5 = null;

                if (device != null)
                {
                    aga5 = device as Types.Interfaces.IParametersAGA5;

                    if (aga5 != null)
                    {
                        // Writing only on a real change leaves the device untouched when the
                        // selection already matches.
                        if ((int)aga5.BaseCalc != comboBoxAGA5.SelectedIndex)
                            aga5.BaseCalc = (Calculations.AGA5.edbCalcBase)comboBoxAGA5.SelectedIndex;
                    }
                }
            }
        }

        private bool _calcAGA5(Types.Interfaces.IParametersAGA5 rec)
        {
            float standardTemperature = rec.StandardTemperature;
            float baseTemperature = rec.BaseTemperature;
            float basePress = rec.BasePressure;
            // Uses the combo selection rather than rec.BaseCalc. After the commit in button1_Click
            // the two agree.
            Calculations.AGA5.edbCalcBase baseCalc = (Calculations.AGA5.edbCalcBase)comboBoxAGA5.SelectedIndex;

            return Calculations.AGA5.Process(DeviceApp, standardTemperature, baseTemperature, basePress, rec.ComponentSplits, baseCalc);
        }

        #region Formatting functions

        private static string _getTempDescription(string desc, bool isImperial)
        {
            // Builds the label from the localized base text plus the unit letter, F when imperial
            // and C otherwise.
            return string.Format("{0} (◦{1})", desc, isImperial ? "F" : "C");
        }
        private static string _getTempText(float degreesC, bool isImperial)
        {
            // Shown with two decimals, and converted from Celsius only when imperial.
            return (isImperial ? Services.Units.Convert(Services.Units.Category.Temperature, (int)Services.Units.Temperature.C, (int)Services.Units.Temperature.F, degreesC) : degreesC).ToString("F2");
        }
        private static float _revTempText(string text, bool isImperial)
        {
            float ret;
            // An empty or malformed box becomes 0 before any conversion, so in imperial mode it is
            // stored as (0 - 32) * 5/9, about -17.78 C.
            if (!float.TryParse(text, out ret))
                ret = 0f;

            if (isImperial)
            {
                // Inverse of the display conversion, done inline: "59" gives (59 - 32) * 5/9 = 15
                // C.
                ret -= 32;
                ret *= 5.0f / 9.0f;
            }
            return ret;
        }

        private static string _getPresDescription(string desc, bool isImperial)
        {
            return string.Format("{0} ({1})", desc, isImperial ? "psi" : "kPa");
        }
        private static string _getPresText(float pressure, bool isImperial)
        {
            // Pressure is shown with three decimals, converted from kPa to psi only when imperial.
            return (isImperial ? Services.Units.Convert(Services.Units.Category.Pressure, (int)Services.Units.Pressure.kPa, (int)Services.Units.Pressure.psi, pressure) : pressure).ToString("F3");
        }
        private static float _revPresText(string text, bool isImperial)
        {
            float ret;
            // As with temperatures, unparsable text becomes 0, and 0 psi and 0 kPa both store 0.
            if (!float.TryParse(text, out ret))
                ret = 0f;

            // Imperial text is converted from psi back to kPa, the stored unit.
            return (float)(isImperial ? Services.Units.Convert(Services.Units.Category.Pressure, (int)Services.Units.Pressure.psi, (int)Services.Units.Pressure.kPa, ret) : ret);
        }
        #endregion
    }
}
