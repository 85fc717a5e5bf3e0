using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace Mibedor.Devices.Calculations
{
	/// <summary> Uses the GPA2145_2003 standard for algoritmic constants</summary>
	public partial class GasDataSet
	{
		private const int tMolar = 0;
		private const int tEnthap = 1;
		private const int tStoich = 2;
		private const int tHGConst = 3;
		private const int t2ndV = 4;
		private const int tAWght = 5;
		private const int tEnthChng = 6;
		private const int tSumm = 7;
		private const int tIdeal = 8;
		private const int tCrit = 9;

		private DataTable[] tables = null;

		private float tSstandard = 0;	//	Temperature for determining standard Enthalpy and Cp (in kelvins)
		private float tBase = 0;		//	Base temeprature for calculations in kelvins
		private float pBase = 0;		//	Base pressure for calculations in kPa
		private float totFrac = 0;		//	Summation of all molar fractions - given
		private float molarMass = 0;	//	Instantaneous molar mass - calculated
		private float grossHV = 0;		//	Gross Heating Volume - calculated
		private float netHV = 0;		//	Net Heating Volume - calculated
		private float zAtPbTb = 0;		//	Derived Z
		private float grossBTUAtPbTb = 0;   //	BTUs (Gross) at Pb, Tb
		private float netBTUAtPbTb = 0; 	//	BTUs (Net) at Pb, Tb
		private float wobbeNumber = 0;  //	Wobbe Number
		private float idealGasRelativeDensity = 0;  //	Ideal gas relative density
		private float realGasRelativeDensity = 0;   //	Real gas relative density
		private float mON1_LinearMethod = 0;  //	MON1 (linear method) number
		private float mON2_CARB_Method = 0;   //	MON2 (CARB method) number
		private float methaneNumberMon1 = 0;  //	Methane Number (via MON 1 method)
		private float methaneNumberMon2 = 0;  //	Methane Number (via MON 2 method)
		private float heatOfVaporizationOfWater = 0;  //	Heat of vaporization of water
		private float deltaHforLiquidWater = 0;       //	delta H of liquid water in kilojoules per mole
		private float idealGasMolarVolumeAtPbTb = 0;  //	Ideal Gas Molar Volume at Pb, Tb
		private float zofAirAtPbTb = 0;				  //	Compressibility (Z) of air at Pb, Tb
		private float gpm = 0;						//  Gallons per thousand at 14.695 psia

		// Constant

		/// <summary> Gas constant </summary>
		private const float rgas = 8.314472f;
		/// <summary> Molar mass of air for Specific Gravity </summary>
		private const float molarMassAir = 28.9625f;

		// Properties
        /// <summary> Base temperature </summary>
        [Description("Base Temperature (Degrees Kelvin)")]
        [DisplayName("Base Temperature")]
		public float BaseTemp { get { return tBase; } }

        /// <summary> Base pressure </summary>
        [Description("Base Pressure (kPa)")]
        [DisplayName("Base Pressure")]
        public float BasePres { get { return pBase; } }

        /// <summary> Mole fraction total </summary>
        [Description("Summation of all molar fractions")]
        [DisplayName("Total Molar Fraction")]
        public float TotalFrac { get { return totFrac; } }

        /// <summary> Compressibility factor (third) </summary>
        [Description("Compressibility Factor (Z) at Pb, Tb")]
        [DisplayName("Z")]
        public float Z { get { return zAtPbTb; } }

		/// <summary> Gas molar mass </summary>
		public float MolarMass { get { return molarMass; } }

        /// <summary> Gross HV (BTU per standard ft3) </summary>
        public float GrossHV { get { return grossHV; } }

        /// <summary> Net HV (BTU per standard ft3) </summary>
        public float NetHV { get { return netHV; } }

        /// <summary> BTUs (Gross) at Pb, Tb </summary>
        [Description("Gross BTU at Pb, Tb")]
        [DisplayName("Gross BTU")]
        public float GrossBTU { get { return grossBTUAtPbTb; } }

        /// <summary> BTUs (Net) at Pb, Tb </summary>
        [Description("Net BTU at Pb, Tb")]
        [DisplayName("Net BTU")]
        public float NetBTU { get { return netBTUAtPbTb; } }

        /// <summary> Wobbe Number </summary>
        [Description("Wobbe Number")]
        [DisplayName("Wobbe Index")]
        public float Wobbe { get { return wobbeNumber; } }

        /// <summary> Ideal gas relative density </summary>
        [Description("Ideal Gas Relative Density")]
        [DisplayName("Ideal Gas Rel. Dens.")]
        public float IdealGasDens { get { return idealGasRelativeDensity; } }

        /// <summary> Real gas relative density </summary>
        [Description("Real Gas Relative Density")]
        [DisplayName("Real Gas Rel. Dens.")]
        public float RealGasDens { get { return realGasRelativeDensity; } }

        /// <summary> MON 1 (linear method) </summary>
        [Description("MON 1 (Linear Method)")]
        [DisplayName("MON 1 (Linear Method)")]
        public float MON1 { get { return mON1_LinearMethod; } }

        /// <summary> MON 2 (CARB method </summary>
        [Description("MON 2 (CARB Method)")]
        [DisplayName("MON 2 (CARB Method)")]
        public float MON2 { get { return mON2_CARB_Method; } }

        /// <summary> Methane Number (via MON 1 linear method) </summary>
        [Description("Methane Number (via MON 1 method)")]
        [DisplayName("Methane Number MON 1")]
        public float MethaneMON1 { get { return methaneNumberMon1; } }

        /// <summary> Methane Number (via MON 2 CARB method) </summary>
        [Description("Methane Number (via MON 2 method)")]
        [DisplayName("Methane Number MON 2")]
        public float MethaneMON2 { get { return methaneNumberMon2; } }

        /// <summary> The universal gas constant (R) in J K-1 mol-1 at standard 0C and 1atm standard bases </summary>
        [Description("Gas Constant")]
        [DisplayName("Gas Constant")]
        public float GasConst { get { return rgas; } }

        /// <summary> Standard temperature in degrees Kelvin for enthalpies of formation and heat capacity </summary>
        [Description("Standard T for Hf and Cp")]
        [DisplayName("Standard T for Hf and Cp")]
        public float StandardT { get { return tSstandard; } }

        /// <summary> Heat of vaporization of water at base T </summary>
        [Description("Heat of Vaporization of Water")]
        [DisplayName("Heat of Vaporization of Water")]
        public float WaterVapHeat { get { return heatOfVaporizationOfWater; } }

        /// <summary> Liquid water delta H </summary>
        [Description("delta H for Liquid Water")]
        [DisplayName("Liquid Water delta H")]
        public float WaterDeltaH { get { return deltaHforLiquidWater; } }

        /// <summary> Ideal gas molar volume at Pb, Tb </summary>
        [Description("Ideal Gas Molar Volume at Pb, Tb")]
        [DisplayName("Ideal Gas Molar Volume")]
        public float IdealGasMolarVol { get { return idealGasMolarVolumeAtPbTb; } }

        /// <summary> Molar mass of air </summary>
        [Description("Molar Mass of Air")]
        [DisplayName("Molar Mass of Air")]
        public float AirMolarMass { get { return molarMassAir; } }

        /// <summary> Z at Pb, Tb for air </summary>
        [Description("Compressibility Factor (Z) of Air at Pb, Tb")]
        [DisplayName("Z of Air")]
        public float ZAir { get { return zofAirAtPbTb; } }

        /// <summary> Gallons per thousand at 14.695 psi (14.695 psia = 1.01353 bar) </summary>
        public float GPM { get { return gpm; } }

		/// <summary>
		/// Builds every reference and derived table once, so tempStd and degreesCelcius are Celsius
		/// and become kelvins here, and kPa is absolute. The std argument is not read; the
		/// molar-mass table is always the GPA2145 one.
		/// </summary>
		public GasDataSet(float tempStd, float degreesCelcius, float kPa, StandardsBase std)
		{
			tSstandard = tempStd + 273.15f;

			//	Base temperature (TB) shall be a calcuation basis value for entered settlement T.

			tBase = degreesCelcius + 273.15f;

			//	Base pressure (PB) shall be a calcuation basis value for absolute atmospheric P.

			pBase = kPa;

			#region Advanced calcs

			//	Ideal gas molar volume at Pb, Tb

			idealGasMolarVolumeAtPbTb = rgas * ( tBase / pBase );

			//	Compressibility (Z) of air at Pb, Tb

			float airVirial = -0.1257f + 0.000591f * tBase - 0.000000662f * ( tBase * tBase );
			// Virial air correction at base conditions. At tBase = 288.15 K the virial term is
			// about -0.00034 (units follow rgas with kPa), so at 101.325 kPa airZ comes to roughly
			// 0.99999.
			float airZ = 1f + airVirial * pBase / ( rgas * tBase );

			zofAirAtPbTb = airZ;

			//	Heat of vaporization of water at Tb

			if ( tBase < 288.15f )
				heatOfVaporizationOfWater = 45.074f + (tBase - 273.15f) * -0.0427333f;          // kJ/mol
			else
				heatOfVaporizationOfWater = 44.433f + (tBase - 288.15f) * -0.0417f;			// kJ/mol

			//	delta H of liquid water

			deltaHforLiquidWater = -75.29f * (tSstandard - tBase);

			#endregion Advanced calcs

			#region table Setup

			// Ten slots indexed by the t* constants. Order matters because the enthalpy-change
			// table reads the heat-capacity and stoichiometry tables, and the ideals table reads
			// the enthalpy-change table.
			tables = new DataTable[10];

			tables[tMolar] = _createMolarMassGPA2145();
			tables[tEnthap] = _createEnthalpies();
			tables[tStoich] = _createStoichiometrics();
			tables[tHGConst] = _createHeatGasConsts();
			tables[t2ndV] = _create2ndVirals();
			tables[tAWght] = _createAtomicWeights();

			//	for enthalpy calculations
			tables[tEnthChng] = _calculateEnthapyChange(
				tables, tBase, tSstandard, deltaHforLiquidWater
			);

			// Uses the 2nd virial table, so it must come after that table is built.
			tables[tSumm] = _calculateSummations( tables, tBase, pBase );

			// Must follow the enthalpy-change table, whose columns 2 and 3 feed the heating values
			// at Tb.
			tables[tIdeal] = _calculateIdeals( 
				tables, idealGasMolarVolumeAtPbTb
			);

			tables[tCrit] = _createCriticals();

			#endregion
		}

		public static DataTable GetCriticals()
		{
			return _createCriticals();
		}

		// Public methods
		public Result Execute( List<Param> list )
		{
			// Every total starts at zero. An empty list gives totZSums = 0, so Z = 1, and the
			// relative densities come out as 0.
			float totMoleFrac = 0f;
			float totMolarMass = 0f;
			float totGrossBTU = 0f;
			float totNetBTU = 0;
			float totGrossHV = 0;
			float totNetHV = 0;
			float totZSums = 0;
			float totGasLiquid = 0;

			#region Every corresponding item in list to each row in each table. set up data into return object

			// Holds one extra slot at the end for the mixture totals, so Components.Length is
			// always list.Count + 1.
			Result gasRes = new Result(list.Count + 1);
			for (int ii = 0; ii < list.Count; ii++)
			{
				// The component ID is used directly as a row index in every table. A duplicate ID
				// in the list is counted twice.
				int row = (int)list[ii].id;
				float molefrac = list[ii].moleFrac;

				gasRes.Components[ii].ID = list[ii].id;
				gasRes.Components[ii].MoleFrac = list[ii].moleFrac;

				// Any ID outside the table rows throws here, because this overload has no catch.
				gasRes.Components[ii].MolarMass =  _getValue(tMolar, row, 0) * molefrac;
				gasRes.Components[ii].GrossBTU = GetGrossBTU( list[ii].id ) * molefrac;
				gasRes.Components[ii].NetBTU = GetNetBTU( list[ii].id ) * molefrac;
				// Unlike MolarMass and BTU, the heating values are stored unweighted, as the
				// pure-component MJ/m3 values from columns 6 and 7.
				gasRes.Components[ii].GrossHV = _getValue( tIdeal, row, 6 );
				gasRes.Components[ii].NetHv = _getValue( tIdeal, row, 7 );

				gasRes.Components[ii].GPM = _calculateGPM( list[ii].id, this.pBase );

				totMoleFrac += molefrac;
				totMolarMass += (float)_getValue( tMolar, row, 0 ) * molefrac;
				totGrossBTU += GetGrossBTU( list[ii].id ) * molefrac;
				totNetBTU += GetNetBTU( list[ii].id ) * molefrac;
				// Sum of pure-component heating values weighted by mole fraction.
				totGrossHV += (float)_getValue( tIdeal, row, 6 ) * molefrac;
				totNetHV += (float)_getValue( tIdeal, row, 7 ) * molefrac;
				// Adds up the square-root summation factors sqrt(|B|Pb/RTb) weighted by mole
				// fraction. Z below is 1 minus the square of this sum.
				totZSums += (float)_getValue( tSumm, row, 1 ) * molefrac;
				// Adds the pure-component gallons per MCF weighted by mole fraction.
				totGasLiquid += (float)_calculateGPM( list[ii].id, this.pBase ) * molefrac;
			}

			// The extra slot sized in the constructor holds the totals. It is tagged with ID None.
			int last = gasRes.Components.Length - 1;

			gasRes.Components[last].ID = edbGlobalComponentID.None;
			gasRes.Components[last].MoleFrac = totMoleFrac;
			gasRes.Components[last].MolarMass = totMolarMass;
			gasRes.Components[last].GrossBTU = totGrossBTU;
			gasRes.Components[last].NetBTU = totNetBTU;
			gasRes.Components[last].GrossHV = totGrossHV;
			gasRes.Components[last].NetHv = totNetHV;
			gasRes.Components[last].GPM = totGasLiquid;

			#endregion

			//	Total fraction
			this.totFrac = totMoleFrac;

			//	Molar Mass (instantaneous)
			this.molarMass = totMolarMass;

			//	Gross HV
			this.grossHV =	totGrossHV;

			//	Net HV
			this.netHV = totNetHV;

			#region Z, BTU, RD, Wobbe, MON1, MN1, GPM, MON2, MN2

			//	Z
			gasRes.ZAtPbTb = this.zAtPbTb = 1 - totZSums * totZSums;

			//	Gross BTU (at Pb, Tb)
			gasRes.GrossBTUAtPbTb = this.grossBTUAtPbTb = totGrossBTU / this.zAtPbTb;

			//	Net BTU (at Pb, Tb)
			gasRes.NetBTUAtPbTb = this.netBTUAtPbTb = totNetBTU / this.zAtPbTb;

			//	Ideal gas relative density
			gasRes.IdealGasRelativeDensity = this.idealGasRelativeDensity = totMolarMass / molarMassAir;

			//	Real gas relative density
			gasRes.RealGasRelativeDensity = this.realGasRelativeDensity = this.idealGasRelativeDensity * ( this.zofAirAtPbTb / this.zAtPbTb );

			// Wobbe index, which is gross BTU at base conditions divided by the square root of the
			// real relative density. A density of zero gives infinity.
			gasRes.WobbeNumber = this.wobbeNumber = this.grossBTUAtPbTb / (float)Math.Pow(this.realGasRelativeDensity, 0.5f );

			// The linear method reads only the mole fractions of the listed hydrocarbons, CO2 and
			// N2. Any other component adds nothing.
			gasRes.MON1_LinearMethod = this.mON1_LinearMethod = _calcMON1(list);

			// Linear map from MON to methane number. For example, MON 140 gives 140 × 1.624 −
			// 119.1 = 108.26.
			gasRes.MethaneNumberMon1 = this.methaneNumberMon1 = this.mON1_LinearMethod * 1.624f - 119.1f;

			gasRes.MON2_CARB_Method = this.mON2_CARB_Method  = _calcMON2(list);

			gasRes.MethaneNumberMon2 = this.methaneNumberMon2 = 1.624f * this.mON2_CARB_Method - 119.1f;

			// The mixture liquid content is the weighted total corrected by Z.
			gasRes.GPM = this.gpm = ( totGasLiquid / this.zAtPbTb );

			#endregion
			
			return gasRes;	
		}

		/// <summary> .NET preferred method for accessing table values (except for the special case of criticals) </summary>
		public float GetValue( edbGlobalConstantType typ, edbGlobalComponentID id )
		{
			switch ( typ )
			{
				// Standard Molar Mass of a pure gas, which in no way denotes Netherlands defined uses
				case edbGlobalConstantType.MolarMass:
					// This overload catches a bad row or column, posts the exception, and returns
					// 0 instead of throwing.
					return _getValue( tMolar, id, 0 );

				// Unadjusted Heating values (HV)
				case edbGlobalConstantType.IdealGrossHV:
					return _getValue( tIdeal, id, 6 );
					
				case edbGlobalConstantType.IdealNetHV:
					return _getValue( tIdeal, id, 7 );
					
				// Z, if it's available			
				case edbGlobalConstantType.ZFactor:
					return _getValue( tSumm, id, 1 );
					
				// GPM, if available
				case edbGlobalConstantType.GPM:
					return (float)_calculateGPM( id, this.pBase );
					
				// BTUs
				case edbGlobalConstantType.GrossBTU:
					return this.GetGrossBTU( id );
					
				case edbGlobalConstantType.NetBTU:
					return this.GetNetBTU( id );
					
				// Relative Densities, ideal method.
				case edbGlobalConstantType.IdealGasRelativeDensity:
					return this.GetIdealRelativeDensity( id );
					
				// Constant types that have no case here return 0.
				default:
					return 0f;
			}
		}

		/// <summary> Gross BTU Calculation for a single pure-component gas</summary>
		public float GetGrossBTU( edbGlobalComponentID id )
		{
			float grossBTU = _getValue( tIdeal, id, 6 );
			// Converts the MJ/m3 value to BTU per standard ft3 by dividing by 0.037258945. For
			// example, 37.7 MJ/m3 becomes about 1011.8.
			grossBTU /= 0.037258945f;

			return (float)grossBTU;
		}

		/// <summary> Net BTU Calculation for a single pure-component gas</summary>
		public float GetNetBTU( edbGlobalComponentID id )
		{
			float netBTU = _getValue( tIdeal, id, 7 );
			netBTU /= 0.037258945f;

			return (float)netBTU;
		}
	
		/// <summary> Ideal gas relative density compared to Molar Mass air (simplified algorithm) </summary>
		public float GetIdealRelativeDensity( edbGlobalComponentID id )
		{
			float _molarMass = _getValue( tMolar, id, 0 );
			_molarMass /= molarMassAir;

			return (float)_molarMass;
		}

		/// <summary>
		/// Builds a fresh table on each call, with no base-condition data. The derived tables are
		/// not available here.
		/// </summary>
		public static DataTable GetTable( TableID tid )
		{
			switch (tid)
			{
				case TableID.MolarMassGPA2145:
					return _createMolarMassGPA2145();
				case TableID.MolarMassISO6976:
					return _createMolarMassISO6976_2016();
				case TableID.Enthalpies:
					return _createEnthalpies();
				case TableID.Stoichiometrics:
					return _createStoichiometrics();
				case TableID.HeatGas:
					return _createHeatGasConsts();
				case TableID._2ndVirialCoeff:
					return _create2ndVirals();
				case TableID.Criticals:
					return _createCriticals();
				default:
					return null;
			}
		}

		#region Helper functions

		private float _getValue( int tbl, edbGlobalComponentID id, int col )
		{
			try
			{
				return (float)tables[tbl].Rows[(int)id][col];
			}
			catch (Exception ex)
			{
				XPlatformInterconnect.PostException( ex, true );
				return 0;
			}
		}

		private float _getValue( int tbl, int row, int col )
		{
			return (float)tables[tbl].Rows[row][col];
		}

		private static float _getValue( DataTable[] tables, int tbl, edbGlobalComponentID id, int col )
		{
			return (float)tables[tbl].Rows[(int)id][col];
		}

		private static float _getValue( DataTable[] tables, int tbl, int row, int col )
		{
			return (float)tables[tbl].Rows[row][col];
		}

		private static int _getComponentCount()
		{
			// Last is none and will not be counted
			return (int)edbGlobalComponentID.None;
		}


		/// <summary> MON 1 </summary>
		private static float _calcMON1( List<Param> list )
		{
			float mon1 = 0;

			mon1 += _findCmpMoleFrac( list, edbGlobalComponentID.Methane ) * 137.78f;
			mon1 += _findCmpMoleFrac( list, edbGlobalComponentID.Ethane ) * 29.948f;
			mon1 += _findCmpMoleFrac( list, edbGlobalComponentID.Propane ) * (-18.193f );
			mon1 += _findCmpMoleFrac( list, edbGlobalComponentID.Isobutane ) * (-167.062f);
			mon1 += _findCmpMoleFrac( list, edbGlobalComponentID.NormalButane ) * (-167.062f);
			mon1 += _findCmpMoleFrac( list, edbGlobalComponentID.CarbonDioxide ) * 181.233f;
			mon1 += _findCmpMoleFrac( list, edbGlobalComponentID.Nitrogen ) * 26.994f;

			return mon1;
		}

		/// <summary> MON 2 </summary>
		private static float _calcMON2( List<Param> list )
		{
			float xIH = 0;
			for ( int ii = 0; ii < list.Count; ii++ )
				xIH += hcRatio[(int)list[ii].id] * list[ii].moleFrac;

			//	Function of xIH
			return -406.14f + 508.04f * xIH - 173.55f * ( xIH * xIH ) + 20.17f * ( xIH * xIH * xIH );
		}

		private static float _findCmpMoleFrac( List<Param> list, edbGlobalComponentID id )
		{
			for (int ii = 0; ii < list.Count;ii++ )
				if ( list[ii].id == id )
					return list[ii].moleFrac;

			return 0;
		}

		private static float _calculateGPM( edbGlobalComponentID id, float Pb )
		{
			// A negative ID such as None would index outside the array, so it returns 0 at this
			// point.
			if ((int)id < 0)
				return 0;

			float gLRatio = gas_liquid[(int)id];

			//	Manual says that if the value is not 0, then invert it. Unsure of why.
			if ( gLRatio != 0 )
				gLRatio = 1f / gLRatio;

			float galPerMCF = 1000f * gLRatio;

			// Base is in kPa
			float resultGPM = galPerMCF * ( Pb / 101.325f );

			return resultGPM;
		}

		private static float _calculateGPM( List<Param> list, float Pb )
		{
			float sum = 0;

			for (int ii = 0; ii < list.Count; ii++)
			{
				float gLRatio = gas_liquid[(int)list[ii].id];
				
				if ( gLRatio != 0 )
					gLRatio = 1f / gLRatio;

				//	Accumulate
				sum += list[ii].moleFrac * 1000f * gLRatio;
			}

			// Base is in kPa
			return sum * ( Pb / 101.325f );
		}


		#endregion
	}
}
