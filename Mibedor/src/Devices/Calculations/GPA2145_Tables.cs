/*
 * Holds column header texts for a table of component physical properties, such as critical
 * constants, densities, heating values, specific heats, flammability limits and octane numbers.
 * The headers come in two parallel sets. Constants with the colFPS_ prefix carry Fahrenheit, psia,
 * pound and gallon units, and those with the colSI__ prefix carry Kelvin, Celsius, kPa, kilogram
 * and cubic metre units. The numeric suffix pairs the two sets, so colFPS_n and colSI__n label the
 * same column n, from 0 to 41.
 */
using System;

namespace Mibedor.Devices.Calculations
{
    partial class GPA2145_Tables
    {
        /// <summary>
        /// Columns 0 to 2 identify the component and need no unit, so the FPS and SI headers are
        /// the same text.
        /// </summary>
        private const string colFPS_0 = "Name";
        private const string colSI__0 = "Name";
        private const string colFPS_1 = "Formula";
        private const string colSI__1 = "Formula";
        private const string colFPS_2 = "Molar Mass";
        private const string colSI__2 = "Molar Mass";
        /// <summary>
        /// The two sets also differ in reference conditions, not only in units: here 14.696 psia on
        /// the FPS side pairs with 101.325 kPa on the SI side.
        /// </summary>
        private const string colFPS_3 = "Boiling Temperature [14.696 psia] (°F)";
        private const string colSI__3 = "Boiling Temperature [101.325 kPa] (°K)";
        private const string colFPS_4 = "Triple Point Temperature (°F)";
        private const string colSI__4 = "Triple Point Temperature (°K)";
        /// <summary>
        /// Columns 5 and 6 both hold Reid vapor pressure at two temperatures. On the FPS side these
        /// are 60°F and 100°F, and on the SI side 15°C and 40°C.
        /// </summary>
        private const string colFPS_5 = "Reid Vapor Pressure [60°F] (psia)";
        private const string colSI__5 = "Reid Vapor Pressure [15°C] (kPa)";
        private const string colFPS_6 = "Reid Vapor Pressure [100°F] (psia)";
        private const string colSI__6 = "Reid Vapor Pressure[40°C] (kPa)";
        private const string colFPS_7 = "Critical Temperature (°F)";
        private const string colSI__7 = "Critical Temperature (°K)";
        private const string colFPS_8 = "Critical Pressure (psia)";
        private const string colSI__8 = "Critical Pressure (kPa)";
        private const string colFPS_9 = "Critical Density (lbm/ft3)";
        private const string colSI__9 = "Critical Density (kg/m3)";
        /// <summary>
        /// The acentric factor is dimensionless, so both headers match, as with the other unitless
        /// pairs at 10, 36, 40 and 41.
        /// </summary>
        private const string colFPS_10 = "Acentric Factor";
        private const string colSI__10 = "Acentric Factor";
        /// <summary>
        /// Columns 11 to 14 describe liquid density in four forms: relative, API gravity, absolute
        /// and a temperature coefficient. The FPS side uses the 60°F, 14.696 psia base, and the SI
        /// side uses the 15°C, 101.325 kPa base.
        /// </summary>
        private const string colFPS_11 = "Density of Liquid : Relative [60°F/60°F] [60°F, 14.696 psia]";
        private const string colSI__11 = "Density of Liquid : Relative [15°C/15°C] [15°C, 101.325 kPa]";
        private const string colFPS_12 = "Density of Liquid : API gravity [60°F, 14.696 psia]";
        private const string colSI__12 = "Density of Liquid : API gravity [15°C, 101.325 kPa]";
        private const string colFPS_13 = "Density of Liquid : Absolute [60°F, 14.696 psia] (lbm/gal)";
        private const string colSI__13 = "Density of Liquid : Absolute [15°C, 101.325 kPa] (kg/m3)";
        private const string colFPS_14 = "Density of Liquid : Temperature coefficient [60°F, Sat.] (1/°F)";
        private const string colSI__14 = "Density of Liquid : Temperature coefficient [15°C, Sat.] (1/°K)";
        /// <summary>
        /// Columns 15 to 17 give ideal-gas density as a relative value, a specific volume and a
        /// density. In the FPS header for column 17 the density is per 1000 ft3, not per ft3.
        /// </summary>
        private const string colFPS_15 = "Density of Ideal Gas : Relative [60°F, 14.696 psia]";
        private const string colSI__15 = "Density of Ideal Gas : Relative [15°C, 101.325 kPa]";
        private const string colFPS_16 = "Density of Ideal Gas : Volume [60°F, 14.696 psia] (ft3/lbm)";
        private const string colSI__16 = "Density of Ideal Gas : Volume [15°C, 101.325 kPa] (m3/kg)";
        private const string colFPS_17 = "Density of Ideal Gas : Density [60°F, 14.696 psia] (lbm/1000 ft3)";
        private const string colSI__17 = "Density of Ideal Gas : Density [15°C, 101.325 kPa] (kg/m3)";
        /// <summary>
        /// Liquid molar volume is in gal/lbmol on the FPS side and cm3/mol on the SI side, so a
        /// value cannot be moved from one set to the other without a unit change.
        /// </summary>
        private const string colFPS_18 = "Volume : Liquid [60°F, 14.696 psia] (gal/lbmol)";
        private const string colSI__18 = "Volume : Liquid [15°C, 101.325 kPa] (cm3/mol)";
        private const string colFPS_19 = "Volume : ft3 ideal gas/gallon liquid [60°F, 14.696 psia] (ft3/gal)";
        private const string colSI__19 = "";
        private const string colFPS_20 = "Volume : Ratio, ideal gas/liquid [60°F, 14.696 psia]";
        private const string colSI__20 = "Volume : Ratio, ideal gas/liquid [15°C, 101.325 kPa]";
        /// <summary>
        /// The header text itself states the relation Z=1-P*b2. With the pressure-ratio form in
        /// column 22, P is divided by the reference pressure P0 named in that header.
        /// </summary>
        private const string colFPS_21 = "Summation Factor : Z=1-P*b2 [60°F] (1/psia^0.5)";
        private const string colSI__21 = "Summation Factor : Z=1-P*b2 [15°C] (1/kPa^0.5)";
        private const string colFPS_22 = "Summation Factor : Z=1-P/P0*b2 [P0=14.696 psia 60°F]";
        private const string colSI__22 = "Summation Factor : Z=1-P/P0*b2 [P0=101.325 kPa 15°C]";
        private const string colFPS_23 = "Compressibility Factor [60°F]";
        private const string colSI__23 = "Compressibility Factor [15°C]";
        /// <summary>
        /// Columns 24 to 28 hold gross heating values, split by whether the fuel is liquid or ideal
        /// gas and by whether the basis is mass, liquid volume or gas volume.
        /// </summary>
        private const string colFPS_24 = "Gross Heating Value : Fuel as Liquid [60°F, ideal reaction] (BTU/lbm)";
        private const string colSI__24 = "Gross Heating Value : Fuel as Liquid [15°C, ideal reaction] (MJ/kg)";
        private const string colFPS_25 = "Gross Heating Value : Fuel as Liquid [60°F, ideal reaction] (BTU/gal)";
        private const string colSI__25 = "Gross Heating Value : Fuel as Liquid [15°C, ideal reaction] (MJ/m3)";
        private const string colFPS_26 = "Gross Heating Value : Fuel as Ideal gas [60°F, ideal reaction] (BTU/lbm)";
        private const string colSI__26 = "Gross Heating Value : Fuel as Ideal gas [15°C, ideal reaction] (MJ/kg)";
        private const string colFPS_27 = "Gross Heating Value : Fuel as Ideal gas [60°F, ideal reaction] (BTU/ft3)";
        private const string colSI__27 = "Gross Heating Value : Fuel as Ideal gas [15°C, ideal reaction] (MJ/m3)";
        private const string colFPS_28 = "Gross Heating Value : Fuel as Ideal gas [60°F, ideal reaction] (BTU/gal)";
        private const string colSI__28 = "";
        /// <summary>
        /// Columns 29 and 30 hold net heating values. The sets give one liquid mass-based column
        /// and one ideal-gas volume-based column.
        /// </summary>
        private const string colFPS_29 = "Net Heating Value : Fuel as Liquid [60°F, ideal reaction] (BTU/lbm)";
        private const string colSI__29 = "Net Heating Value : Fuel as Liquid [15°C, ideal reaction] (MJ/kg)";
        private const string colFPS_30 = "Net Heating Value : Fuel as Ideal gas [60°F, ideal reaction] (BTU/ft3)";
        private const string colSI__30 = "Net Heating Value : Fuel as Ideal gas [15°C, ideal reaction] (MJ/m3)";
        private const string colFPS_31 = "Volume of Air Required to Burn One Vol. of Ideal Gas";
        private const string colSI__31 = "Volume of Air Required to Burn One Vol.of Ideal Gas";
        /// <summary>
        /// The heat of vaporization is taken at 14.696 psia on the FPS side and at 101.325 kPa on
        /// the SI side.
        /// </summary>
        private const string colFPS_32 = "Heat of Vaporization [14.696 psia] (BTU/lbm)";
        private const string colSI__32 = "Heat of Vaporization [101.325 kPa] (kJ/kg)";
        private const string colFPS_33 = "Specific Heat : Cp, ideal gas [60°F] (BTU/(lbm °F)";
        private const string colSI__33 = "Specific Heat : Cp, ideal gas [15°C] (kJ/(kg °C)";
        private const string colFPS_34 = "Specific Heat : Cv, ideal gas [60°F] (BTU/(lbm °F)";
        private const string colSI__34 = "Specific Heat : Cv, ideal gas [15°C] (kJ/(kg °C)";
        private const string colFPS_35 = "Specific Heat : C0, sat. liquid [60°F] (BTU/(lbm °F)";
        private const string colSI__35 = "Specific Heat : C0, sat. liquid [15°C] (kJ/(kg °C))";
        private const string colFPS_36 = "Specific Heat : k=Cp/Cv [60°F]";
        private const string colSI__36 = "Specific Heat : k=Cp/Cv [15°C]";
        private const string colFPS_37 = "Refractive Index, nD [60°F]";
        private const string colSI__37 = "Refractive Index, nD [15°C]";
        /// <summary>
        /// The flammability limits use their own reference temperature: 100°F on the FPS side and
        /// 310°K on the SI side, not the 60°F or 15°C base used by most other columns.
        /// </summary>
        private const string colFPS_38 = "Flammability Limits : Lower [100°F, 14.696 psia] (volume % in air)";
        private const string colSI__38 = "Flammability Limits : Lower [310°K, 101.325kPa] (volume % in air)";
        private const string colFPS_39 = "Flammability Limits : Upper [100°F, 14.696 psia] (volume % in air)";
        private const string colSI__39 = "Flammability Limits : Upper [310°K, 101.325kPa] (volume % in air)";
        /// <summary>
        /// The octane number headers name the motor and research test methods and carry no unit, so
        /// the FPS and SI texts are the same.
        /// </summary>
        private const string colFPS_40 = "Octane Number : Motor Method D-357";
        private const string colSI__40 = "Octane Number : Motor Method D-357";
        private const string colFPS_41 = "Octane Number : Research Method D-908";
        private const string colSI__41 = "Octane Number : Research Method D-908";
    }
}
