/*
 * A device-setup content page for the application section's AGA5 base conditions and HCDP
 * settings, shown above a grid of physical properties. OnContentChanged fills the fields from the
 * application section and shows or hides each group according to which parameter interface that
 * section implements. Temperatures are shown in Fahrenheit and pressures through a unit conversion
 * when the AGA5 calc base is imperial. OnContentCommit reverses those conversions and writes the
 * values back inside a BeginUpdate/EndUpdate pair, and the update button commits before
 * recomputing AGA5 results. The isLoading flag keeps the combo box handler from writing to the
 * device while fields are filled by code.
 */
using System;
using System.Collections.Generic;
using Mibedor.Devices;
using Mibedor.Devices.Calculations;
using Mibedor.ICE.MFC.UserForms.Attributes;
using AGA5 = Mibedor.Devices.Calculations.AGA5;

namespace Mibedor.ICE.MFC.DeviceUI.ClassC.GC
{
    [Section(new SectionCode[] { SectionCode.Setup_Properties })]
    internal partial class FormEditProperties : Desktop.DeskContent
    {
        private System.Windows.Forms.GroupBox groupBoxAGA5;
        private Decorations.DbTextBox textBox1;
        private Decorations.DbButton button1;
        private Decorations.DbLabel label1;
        private Decorations.DbLabel label3;
        private Decorations.DbTextBox textBox3;
        private Decorations.DbTextBox textBox2;
        private Decorations.DbLabel label2;
        private Decorations.DbComboBox comboBoxAGA5;
        private Decorations.DbLabel label4;
        private Decorations.DbGroupBox groupBoxHCDP;
        private Decorations.DbLabel label11;
        private Decorations.DbComboBox comboBoxHCDP;
        private Decorations.DbTextBox textBox9;
        private Decorations.DbLabel label10;
        private System.Windows.Forms.Panel panel1;
        private Decorations.Geometrics.SectionGrid sectionGrid1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelHeatVap;
        private System.Windows.Forms.Label labelDeltaH;
        private System.Windows.Forms.Label labelIdealMolar;
        private System.Windows.Forms.Label labelZAir;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        // Set only in OnContentChanged from the stored calc base, and read by OnContentCommit to
        // undo the display conversion; before any content change it is false, so text is read back
        // as metric.
        private bool isImperial = false;
        // While true, comboBoxAGA5_SelectedIndexChanged does nothing and OnContentChanged skips
        // its refresh.
        private bool isLoading = false;

        public FormEditProperties()
        {
            InitializeComponent();
            // Filling the combo boxes can raise SelectedIndexChanged, so the flag is raised first
            // to keep that handler from writing to the device.
            isLoading = true;
            comboBoxAGA5.SetEnumID(typeof(AGA5.edbCalcBase), -1);
            comboBoxHCDP.SetEnumID(typeof(HCDP.edbMethod), -1);
            isLoading = false;
        }

        public override void OnContentLoad()
        {
            isLoading = true;
            IPhysicalProperties properties = DeviceApp[SectionCode.Setup_Properties] as IPhysicalProperties;
            sectionGrid1.OnContentLoad(properties.Properties);
            base.OnContentLoad();
            isLoading = false;
        }

        public override void OnContentChanged(IDeviceObject pIObj)
        {
            // A null object means refresh everything; a change in any section other than the pivot
            // table is ignored.
            if (pIObj != null && pIObj.Section.SectionID != SectionCode.Setup_Pivot_Table) return;

            if (!isLoading)
            {
                // Setting SelectedIndex below raises comboBoxAGA5_SelectedIndexChanged, which this
                // flag turns into a no-op; the finally block clears it even if a read throws.
                isLoading = true;
                try
                {
                    IDeviceSection rec = DeviceApp[SectionCode.Setup_Application];
                    IParametersAGA5 gaggle = null;
                    IParametersHCDP hcdp = null;
                    if (rec != null)
                    {
                        gaggle = rec as IParametersAGA5;
                        hcdp = rec as IParametersHCDP;
                    }
                    // Reset here so that, when the section has no AGA5 parameters, the HCDP
                    // pressure is shown unconverted.
                    isImperial = false;
                    if (gaggle != null)
                    {
                        isImperial = (gaggle.BaseCalc == AGA5.edbCalcBase.AGA5_Imperial);
                        // The enum value is used directly as the combo index, so the combo items
                        // must be in the enum's numeric order; OnContentCommit and the change
                        // handler cast back the same way.
                        comboBoxAGA5.SelectedIndex = (int)gaggle.BaseCalc;
                        label1.Text = _getTempDescription(Language.Name(269, DeviceApp), isImperial);
                        textBox1.Text = _getTempText(gaggle.StandardTemperature, isImperial);
                        label2.Text = _getTempDescription(Language.Name(270, DeviceApp), isImperial);
                        textBox2.Text = _getTempText(gaggle.BaseTemperature, isImperial);
                        label3.Text = _getPresDescription(Language.Name(271, DeviceApp), isImperial);
                        textBox3.Text = _getPresText(gaggle.BasePressure, isImperial);

                        // Finalize runs before the four derived values below are read into the
                        // labels.
                        AGA5.Finalize(gaggle);
                        labelZAir.Text = gaggle.ZAirAtPbTb.ToString();
                        labelIdealMolar.Text = gaggle.IdealMolarVolAtPbTb.ToString();
                        labelDeltaH.Text = gaggle.DeltaHforLiquidWater.ToString();
                        labelHeatVap.Text = gaggle.HeatOfVaporizationOfWater.ToString();
                        groupBoxAGA5.Visible = true;
                    }
                    else
                        groupBoxAGA5.Visible = false;

                    if (hcdp != null)
                    {
                        // HCDP pressure uses the unit choice taken from the AGA5 calc base just
                        // above.
                        label10.Text = _getPresDescription(Language.Name(284, DeviceApp), isImperial);
                        textBox9.Text = _getPresText(hcdp.HCDPPress, isImperial);
                        comboBoxHCDP.SelectedIndex = (int) hcdp.HCDPMethod;
                        groupBoxHCDP.Visible = true;
                    }
                    else
                        groupBoxHCDP.Visible = false;

                    IPhysicalProperties properties = DeviceApp[SectionCode.Setup_Properties] as IPhysicalProperties;
                    sectionGrid1.OnContentLoad(properties.Properties);
                }
                finally
                {
                    isLoading = false;
                }
            }
        }

        public override void OnContentCommit()
            {
                // Every write below sits inside this update pair, which is closed with the
                // application section.
                DeviceApp.BeginUpdate();
                IDeviceSection rec = DeviceApp[SectionCode.Setup_Application];
                IParametersAGA5 gaggle = null;
                IParametersHCDP hcdp = null;
                if (rec != null)
                {
                    gaggle = rec as IParametersAGA5;
                    hcdp = rec as IParametersHCDP;
                }
                if (gaggle != null)
                {
                    gaggle.BaseCalc = (AGA5.edbCalcBase) comboBoxAGA5.SelectedIndex;
                    gaggle.StandardTemperature = _revTempText(textBox1.Text, isImperial);
                    gaggle.BaseTemperature = _revTempText(textBox2.Text, isImperial);
                    gaggle.BasePressure = _revPresText(textBox3.Text, isImperial);
                }

                if (hcdp != null)
                {
                    // The pressure is converted back with the isImperial value from the last
                    // refresh, not from the current combo selection.
                    hcdp.HCDPPress = _revPresText(textBox9.Text, isImperial);
                    hcdp.HCDPMethod = (HCDP.edbMethod)comboBoxHCDP.SelectedIndex;

                    IPivotTable table = DeviceApp[SectionCode.Setup_Pivot_Table] as IPivotTable;
                    if (table != null)
                    {
                        // One entry per pivot table property, keyed by its component ID with a
                        // value of 0, is passed with the EOS constants and chosen method to
                        // rebuild the sorted HCDP data.
                        List<GasDataSet.Param> parameters = new List<GasDataSet.Param>();
                        for (int i = 0; i < table.Properties.Count; i++)
                        {
                            GasDataSet.Param cmp = new GasDataSet.Param(table.Properties[i].CmpID, 0f);
                            parameters.Add(cmp);
                        }
                        HCDP.BuildSortedData(parameters, hcdp.EOSConsts, hcdp.HCDPMethod);
                    }

                }
                DeviceApp.EndUpdate(rec);
            }



        public override string ToString()
        {
            return Language.Name(233, DeviceApp);
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // Committing first stores the typed values, so _calcAGA5 reads the same numbers the
            // user sees.
            OnContentCommit();

            IParametersAGA5 p = DeviceApp[SectionCode.Setup_Application] as IParametersAGA5;
            if (p != null)
            {
                // This second update pair follows the one closed inside OnContentCommit; EndUpdate
                // runs whether or not the calculation succeeds.
                DeviceApp.BeginUpdate();
                bool calcd = _calcAGA5(p);
                if (!calcd)
                {
                    System.Windows.Forms.MessageBox.Show("Try assigning constants tables to selected types or delete some of the current tables",
                        "Physical Properties Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
               {
                   // Only on success are the derived values finalized and the grid refreshed; on
                   // failure the user gets a message and the grid is left as it was.
                   AGA5.Finalize(p);
                   sectionGrid1.OnContentChanged(null);
               }
                DeviceApp.EndUpdate(p);
            }
        }

        private void comboBoxAGA5_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                IDeviceSection rec = DeviceApp[SectionCode.Setup_Application];
                IParametersAGA5 gaggle = null;
                if (rec != null)
                {
                    gaggle = rec as IParametersAGA5;
                    if (gaggle != null)
                    {
                        // Writes only when the selection differs from the stored value, so
                        // reselecting the same item changes nothing.
                        if ((int) gaggle.BaseCalc != comboBoxAGA5.SelectedIndex)
                            gaggle.BaseCalc = (AGA5.edbCalcBase) comboBoxAGA5.SelectedIndex;
                    }
                }
            }
        }

        private bool _calcAGA5(IParametersAGA5 rec)
        {
            float stdTemp = rec.StandardTemperature;
            float baseTemp = rec.BaseTemperature;
            float basePressure = rec.BasePressure;
            // The calc base comes from the combo box, while the temperatures and pressure come
            // from the record as stored by the preceding commit.
            AGA5.edbCalcBase baseCalc = (AGA5.edbCalcBase)comboBoxAGA5.SelectedIndex;
            return AGA5.Process(DeviceApp, stdTemp, baseTemp, basePressure, rec.ComponentSplits, baseCalc);
        }

        private static string _getTempDescription(string desc, bool isImperial)
        {
            return string.Format("{0} (◦{1})", desc, (isImperial ? "F" : "C"));
        }

        private static string _getTempText(float degreesC, bool isImperial)
        {
            // Imperial values pass through Units.Convert with codes 0 to 1; the result is shown
            // with two decimals, so 15 becomes "15.00".
            return (isImperial ? Units.Convert(Units.Category.Temperature, 0, 1, degreesC) : degreesC).ToString("F2");
        }

        private static float _revTempText(string text, bool isImperial)
        {
            // Text that does not parse becomes 0, which in imperial mode yields (0 - 32) * 5/9 =
            // about -17.78.
            float output;
            if (!float.TryParse(text, out output))
                output = 0.0f;
            if (isImperial)
            {
                // Fahrenheit back to Celsius: 60 gives (60 - 32) * 5/9 = about 15.56.
                output -= 32.0f;
                output = output * (5.0f/9.0f);
            }
            return output;
        }

        private static string _getPresDescription(string desc, bool isImperial)
        {
            return string.Format("{0} ({1})", desc, (isImperial ? "psi" : "kPa"));
        }

        private static string _getPresText(float pressure, bool isImperial)
        {
            // Imperial values pass through Units.Convert with codes 4 to 3; the result is shown
            // with three decimals.
            return (isImperial ? Units.Convert(Units.Category.Pressure, 4, 3, pressure) : pressure).ToString("F3");
        }

        private static float _revPresText(string text, bool isImperial)
        {
            float output;
            // Unparsable text becomes 0; in imperial mode it is then converted with codes 3 to 4,
            // the reverse of _getPresText.
            if (!float.TryParse(text, out output))
                output = 0.0f;

            return (float) (isImperial ? Units.Convert(Units.Category.Pressure, 3, 4, output) : output);
        }
    }
}
