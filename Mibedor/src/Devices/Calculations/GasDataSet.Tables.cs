using System;
using System.Linq;
using System.Data;

namespace Mibedor.Devices.Calculations
{
	/// <summary> Uses the GPA2145_2003 standard for algorithmic constants</summary>
	public partial class GasDataSet
	{
		/// <summary> Mole-Hydrogen Ratios for MON 2 calculations </summary>
		private static float[] hcRatio = new float[] {
			4, 0, 0,
			3, 2.6667f, 0, 4.0708f, 0, 0, 0,
			2.5f, 2.5f, 2.4f, 2.4f,
			2.3333f, 2.2857f,
			2.25f, 2.2222f,
			2.2f,
			0, 0,
			/*NGL 5C to 10C*/2.4f, 2.3333f, 2.3333f, 2.3333f, 2.3333f, 2f, 2f,
			4, 0
		};

		/// <summary> Gas-Liquid conversion ratios </summary>
		private static float[] gas_liquid = new float[] { 
			59.138f, 91.128f, 58.746f, 
			37.488f, 36.391f, 175.62f, 74.16f, 0, 0, 112.95f,
			30.637f, 31.801f, 27.414f, 27.658f, 24.38f, 21.73f, 19.57f, 17.816f, 16.334f, 98.693f,
			0, 0, 0, 0, 0, 0, 0,
			39.293f, 0, 0
		};

		/// <summary>
		/// Scale factors that undo the "b * 100" and "c * 100,000" column scaling of the
		/// heat-capacity table.
		/// </summary>
		private static float cpi1 = (float)Math.Pow( 10, -2 );
		private static float cpi2 = (float)Math.Pow( 10, -5 );

		/// <summary>
		/// Row order must match the edbGlobalComponentID values because rows are read by ID.
		/// Changing the order silently shifts every lookup.
		/// </summary>
		private static DataTable _createMolarMassGPA2145()
		{
			DataTable t = new DataTable( "Molar Mass GPA2145" );

			t.Columns.Add( new DataColumn( "kg/kg-mol", typeof( float ) ) );

			t.Rows.Add( new Object[] { 16.0425f } );		//	Methane (CH4)
			t.Rows.Add( new Object[] { 28.0134f } );		//	Nitrogen (N2)
			t.Rows.Add( new Object[] { 44.0095f } );		//	Carbon Dioxide (CO2)
			t.Rows.Add( new Object[] { 30.0690f } );		//	Ethane (C2H6)
			t.Rows.Add( new Object[] { 44.0956f } );		//	Propane (C3H8)
			t.Rows.Add( new Object[] { 18.0153f } );		//	Water (H2O)
			t.Rows.Add( new Object[] { 34.0809f } );		//	Hydrogen Sulfide (H2S)
			t.Rows.Add( new Object[] { 2.01588f } );		//	Hydrogen (H2)
			t.Rows.Add( new Object[] { 28.0101f } );		//	Carbon Monoxide (CO)
			t.Rows.Add( new Object[] { 31.9988f } );		//	Oxygen (O2)
			t.Rows.Add( new Object[] { 58.1222f } );		//	n-Butane (C4H10)
			t.Rows.Add( new Object[] { 58.1222f } );		//	Isobutane
			t.Rows.Add( new Object[] { 72.1488f } );		//	n- Pentane (C5H12)
			t.Rows.Add( new Object[] { 72.1488f } );		//	Isopentane
			t.Rows.Add( new Object[] { 86.1754f } );		//	neo- Pentane
			t.Rows.Add( new Object[] { 100.2019f } );		//	Hexane (C6H14)
			t.Rows.Add( new Object[] { 114.2285f } );		//	Heptane (C7H16)
			t.Rows.Add( new Object[] { 128.2551f } );		//	Octane (C8H18)
			t.Rows.Add( new Object[] { 142.2817f } );		//	Nonane (C9H20)
			t.Rows.Add( new Object[] { 4.0026f } );			//	Helium (He)
			t.Rows.Add( new Object[] { 39.948f } );			//	Argon (Ar)

			//	NEW - Ordinary GPA2145 does not address these.

			t.Rows.Add( new Object[] { 72.14878f } );		//	Hexanes
			t.Rows.Add( new Object[] { 86.17636f } );		//	Heptanes
			t.Rows.Add( new Object[] { 86.17636f } );		//	Octanes
			t.Rows.Add( new Object[] { 86.17636f } );		//	Nonanes
			t.Rows.Add( new Object[] { 86.17636f } );		//	Decanes+

			t.Rows.Add( new Object[] { 28.0532f } );		//	Air
			t.Rows.Add( new Object[] { 42.0797f } );		//	cyclo-Propane (C3H6)
			t.Rows.Add( new Object[] { 32.04186f } );		//	Methanol (CH3OH)
			t.Rows.Add( new Object[] { 64.0638f } );		//	Sulfur Dioxide

			return t;
		}

		private static DataTable _createMolarMassAGA5()
		{
			DataTable t = new DataTable( "Molar Mass AGA5" );

			t.Columns.Add( new DataColumn( "kg/kg-mol", typeof( float ) ) );

			t.Rows.Add( new Object[] { 16.04246f } );//	Methane (CH4)
			t.Rows.Add( new Object[] { 28.0134f } );//	Nitrogen (N2)
			t.Rows.Add( new Object[] { 44.0095f } );//	Carbon Dioxide (CO2)
			t.Rows.Add( new Object[] { 30.06904f } );//	Ethane (C2H6)
			t.Rows.Add( new Object[] { 44.09562f } );//	Propane (C3H8)
			t.Rows.Add( new Object[] { 18.01528f } );//	Water (H2O)
			t.Rows.Add( new Object[] { 34.08088f } );//	Hydrogen Sulfide (H2S)
			t.Rows.Add( new Object[] { 2.01588f } );//	Hydrogen (H2)
			t.Rows.Add( new Object[] { 28.0101f } );//	Carbon Monoxide (CO)
			t.Rows.Add( new Object[] { 31.9988f } );//	Oxygen (O2)
			t.Rows.Add( new Object[] { 58.1222f } );//	n-Butane (C4H10)
			t.Rows.Add( new Object[] { 58.1222f } );//	Isobutane
			t.Rows.Add( new Object[] { 72.14878f } );//	n- Pentane (C5H12)
			t.Rows.Add( new Object[] { 72.14878f } );//	Isopentane
			t.Rows.Add( new Object[] { 86.17536f } );//	neo- Pentane
			t.Rows.Add( new Object[] { 100.20194f } );//	Hexane (C6H14)
			t.Rows.Add( new Object[] { 114.22852f } );//	Heptane (C7H16)
			t.Rows.Add( new Object[] { 128.2551f } );//	Octane (C8H18)
			t.Rows.Add( new Object[] { 142.28168f } );//	Nonane (C9H20)
			t.Rows.Add( new Object[] { 4.0026f } );//	Helium (He)
			t.Rows.Add( new Object[] { 39.948f } );//	Argon (Ar)

			//	NEW - Ordinary GPA2145 does not address these.

			t.Rows.Add( new Object[] { 72.14878f } );  	//	Hexanes
			t.Rows.Add( new Object[] { 86.17636f } );  	//	Heptanes
			t.Rows.Add( new Object[] { 86.17636f } );  	//	Octanes
			t.Rows.Add( new Object[] { 86.17636f } );  	//	Nonanes
			t.Rows.Add( new Object[] { 86.17636f } );  	//	Decanes+

			t.Rows.Add( new Object[] { 28.05316f } );	//	Air
			t.Rows.Add( new Object[] { 42.07974f } );	//	cyclo-Propane (C3H6)
			t.Rows.Add( new Object[] { 32.04186f } );	//	Methanol (CH3OH)
			t.Rows.Add( new Object[] { 64.0638f } );	//	Sulfur Dioxide

			return t;
		}

		/// <summary> (June 2016) From revision ISO6976 2016 (1995-10-15) </summary>
		private static DataTable _createMolarMassISO6976_2016()
		{
			DataTable t = new DataTable( "Molar Mass ISO6976" );

			t.Columns.Add( new DataColumn( "kg/kg-mol", typeof( float ) ) );

			t.Rows.Add( new Object[] { 16.04246f } );
			t.Rows.Add( new Object[] { 28.0134f } );
			t.Rows.Add( new Object[] { 44.0095f } );
			t.Rows.Add( new Object[] { 30.06904f } );
			t.Rows.Add( new Object[] { 44.097f } );
			t.Rows.Add( new Object[] { 18.01528f } );
			t.Rows.Add( new Object[] { 34.08088f } );
			t.Rows.Add( new Object[] { 2.01588f } );
			t.Rows.Add( new Object[] { 28.0101f } );
			t.Rows.Add( new Object[] { 31.9988f } );
			t.Rows.Add( new Object[] { 58.1222f } );
			t.Rows.Add( new Object[] { 58.1222f } );
			t.Rows.Add( new Object[] { 72.14878f } );
			t.Rows.Add( new Object[] { 72.14878f } );
			t.Rows.Add( new Object[] { 86.17536f } );
			t.Rows.Add( new Object[] { 100.20194f } );
			t.Rows.Add( new Object[] { 114.22852f } );
			t.Rows.Add( new Object[] { 128.2551f } );
			t.Rows.Add( new Object[] { 142.28168f } );

			/* From ISO6976 - January 2016 - CORRECTED VAL */
			t.Rows.Add( new Object[] { 4.002602f } );//Helium
			t.Rows.Add( new Object[] { 39.948f } );


			t.Rows.Add( new Object[] { 72.14878f } );
			t.Rows.Add( new Object[] { 86.17536f } );
			t.Rows.Add( new Object[] { 86.17536f } );
			t.Rows.Add( new Object[] { 86.17536f } );
			t.Rows.Add( new Object[] { 86.17536f } );
			t.Rows.Add( new Object[] { 28.05316f } );
			t.Rows.Add( new Object[] { 42.07974f } );
			t.Rows.Add( new Object[] { 32.04186f } );
			t.Rows.Add( new Object[] { 64.0638f } );

			return t;
		}

		/// <summary> GPA 2172, ISO9989 and ISO6976 standards </summary>
		private static DataTable _createAtomicWeights()
		{
			DataTable t = new DataTable( "Atomic Weight" );
			t.Columns.Add( new DataColumn( "Weight", typeof( float ) ) );

			// Hydrogen 
			t.Rows.Add( new Object[] { 1.00794f } );
			// Helium (He)
			t.Rows.Add( new Object[] { 4.0026f } );
			// Carbon       (C)
			t.Rows.Add( new Object[] { 12.0107f } );
			// Nitrogen     (N)
			t.Rows.Add( new Object[] { 14.0067f } );
			// Oxygen       (O)
			t.Rows.Add( new Object[] { 15.9994f } );
			// Sulfur       (S)
			t.Rows.Add( new Object[] { 32.065f } );
			// Argon        (Ar)
			t.Rows.Add( new Object[] { 39.948f } );

			return t;
		}

		/// <summary> Need to specify any pure gas argument. This does not matter EXCEPT that order is matched against other tables. </summary>
		private static DataTable _createEnthalpies()
		{
			DataTable t = new DataTable( "Enthalpies of Formation at 298.15 kelvins" );
			t.Columns.Add( new DataColumn( "kJ/mole", typeof( float ) ) );

			t.Rows.Add( new Object[] { -74.54f } );//	Methane (CH4)
			t.Rows.Add( new Object[] { 0f } );	//	Nitrogen (N2)
			t.Rows.Add( new Object[] { -393.51f } );//	Carbon Dioxide (CO2)
			t.Rows.Add( new Object[] { -83.82f } );//	Ethane (C2H6)
			t.Rows.Add( new Object[] { -104.68f } );//	Propane (C3H8)
			t.Rows.Add( new Object[] { -241.814f } );//	Water (H2O)
			t.Rows.Add( new Object[] { -20.63f } );//	Hydrogen Sulfide (H2S)
			t.Rows.Add( new Object[] { 0f } );	//	Hydrogen (H2)
			t.Rows.Add( new Object[] { -110.53f } );//	Carbon Monoxide (CO)
			t.Rows.Add( new Object[] { 0f } );	//	Oxygen (O2)
			t.Rows.Add( new Object[] { -134.99f } );//	n-Butane (C4H10)
			t.Rows.Add( new Object[] { -125.79f } );//	Isobutane
			t.Rows.Add( new Object[] { -153.7f } );//	n- Pentane (C5H12)
			t.Rows.Add( new Object[] { -146.76f } );//	Isopentane
			t.Rows.Add( new Object[] { -166.92f } );//	neo- Pentane
			t.Rows.Add( new Object[] { -187.78f } );//	Hexane (C6H14)
			t.Rows.Add( new Object[] { -208.75f } );//	Heptane (C7H16)
			t.Rows.Add( new Object[] { -228.74f } );//	Octane (C8H18)
			t.Rows.Add( new Object[] { -249.46f } );//	Nonane (C9H20)
			t.Rows.Add( new Object[] { 0f } );	//	Helium (He)
			t.Rows.Add( new Object[] { 0f } );	//	Argon (Ar)

			//	NEW - Ordinary GPA2145 does not address these.

			t.Rows.Add( new Object[] { -167.9f } );  //	Hexanes
			t.Rows.Add( new Object[] { -174.3f } );  //	Heptanes
			t.Rows.Add( new Object[] { -172f } );     //	Octanes
			t.Rows.Add( new Object[] { -185.6f } );  //	Nonanes
			t.Rows.Add( new Object[] { -177.8f } );  //	Decanes+

			t.Rows.Add( new Object[] { 52.47f } );    //	cyclo-Propane (C3H6)
			t.Rows.Add( new Object[] { 20.41f } );    //	Methanol (CH3OH)
			// In this table Air comes before Sulfur Dioxide, but in other tables the order is
			// reversed, so rows for the same ID can differ between tables.
			t.Rows.Add( new Object[] { (float)-201 } );    //	Air
			t.Rows.Add( new Object[] { (float)-296.81 } );    //	Sulfur Dioxide

			return t;
		}

		private static DataTable _createStoichiometrics()
		{
			/// <summary>
			/// Use of -1 for stoichs changed from '7' to O2 consumed 3.5; June 2016.
			/// 
			/// NIST cotains no such table. However it does contain the same table post text formulas.
			///	only ISO and pre-1990s table contain the formula, not values, of this table, but
			///	the conversion is correct.
			///	
			///	NIST SRD-STI - Formula Wizard, August 2010. 
			///	http://webbook.nist.gov/chemi/formula.html
			/// </summary>

			DataTable t = new DataTable( "Stoichiometric Coefficients" );
			// The O2 column is negative, meaning moles consumed per mole of fuel. Water, CO2 and
			// SO2 are moles produced.
			t.Columns.Add( new DataColumn( "Oxygen", typeof( float ) ) );
			t.Columns.Add( new DataColumn( "Water", typeof( float ) ) );
			t.Columns.Add( new DataColumn( "Carbon Dioxide", typeof( float ) ) );
			t.Columns.Add( new DataColumn( "Sulfur Dioxide", typeof( float ) ) );

			//	Also, this relationship:
			//
			//	GPA2172 Appendix B has nitrogen Sij of -0.5
			//	ISO6976 Nitrogen Sij is zero; both list oxygen consumed as 0.5 not 0.5x

			// Methane
			t.Rows.Add( new Object[] {  -2f,   2f,  1f,   0f } );
			// Nitrogen
			t.Rows.Add( new Object[] {   0f,   0f,  0f,   0f } );
			// Carbon Dioxide
			t.Rows.Add( new Object[] {   0f,   0f,  0f,   0f } );
			// Ethane
			t.Rows.Add( new Object[] {-3.5f,   3f,  2f,   0f } );
			// Propane
			t.Rows.Add( new Object[] {  -5f,   4f,  3f,   0f } );
			// Water
			t.Rows.Add( new Object[] {   0f,   0f,  0f,   0f } );
			// Hydrogen Sulfide
			t.Rows.Add( new Object[] {-1.5f,   1f,  0f,   1f } );
			// Hydrogen
			t.Rows.Add( new Object[] {-0.5f,   1f,  0f,   0f } );
			// Carbon Monoxide
			t.Rows.Add( new Object[] {-0.5f,   0f,  1f,   0f } );
			// Oxygen
			t.Rows.Add( new Object[] {   0f,   0f,  0f,   0f } );
			// n-Butane
			t.Rows.Add( new Object[] {-6.5f,   5f,  4f,   0f } );
			// Isobutane
			t.Rows.Add( new Object[] {-6.5f,   5f,  4f,   0f } );
			// n-Pentane
			t.Rows.Add( new Object[] {  -8f,   6f,  5f,   0f } );
			// Isopentane
			t.Rows.Add( new Object[] {  -8f,   6f,  5f,   0f } );
			// neo-Pentane
			t.Rows.Add( new Object[] {-9.5f,   7f,  6f,   0f } );
			// Hexane
			t.Rows.Add( new Object[] { -11f,   8f,  7f,   0f } );
			// Heptane
			t.Rows.Add( new Object[] {-12.5f,  9f,  8f,   0f } );
			// Octane
			t.Rows.Add( new Object[] {  -14f, 10f,  9f,   0f } );
			// Nonane
			t.Rows.Add( new Object[] {-15.5f, 11f,  10f,  0f } );
			// Helium
			t.Rows.Add( new Object[] {   0f,   0f,  0f,   0f } );
			// Argon
			t.Rows.Add( new Object[] {   0f,   0f,  0f,   0f } );
			// Hexanes
			t.Rows.Add( new Object[] {  -8f,   6f, 5f,   0f } );
			// Heptanes
			t.Rows.Add( new Object[] {-9.5f,   7f, 6f,   0f } );
			// Octanes
			t.Rows.Add( new Object[] {-9.5f,   7f, 6f,   0f } );
			// Nonanes
			t.Rows.Add( new Object[] {-9.5f,   7f, 6f,   0f } );
			// Decanes
			t.Rows.Add( new Object[] {-9.5f,   7f, 6f,   0f } );
			// cyclo-Propane
			t.Rows.Add( new Object[] {  -3f,    2f, 2f,   0f } );
			// Methanol         (CH3OH)
			t.Rows.Add( new Object[] {  -4.5f,  3f, 3f,   0f } );
			// Sulfur Dioxide   (SO2)
			t.Rows.Add( new Object[] {  -1.5f,  2f, 1f,   0f } );

			//	Unknown, newer standard has this to be zero; this is an 'air' argument in some archived standards
			// Air
			t.Rows.Add( new Object[] {   0f,   0f,  0f,   0f } );

			return t;
		}

		/// <summary> NIST listing of Heat Capacity of Gasses </summary>
		private static DataTable _createHeatGasConsts()
		{
			DataTable t = new DataTable( 
				"Equation Constants for the Ideal Gas Heat Capacity Correlation"
			);

			t.Columns.Add( new DataColumn( "a", typeof( float ) ) );
			t.Columns.Add( new DataColumn( "b * 100", typeof( float ) ) );
			t.Columns.Add( new DataColumn( "c * 100,000", typeof( float ) ) );

			//	Methane (CH4)
			t.Rows.Add( new Object[] { 4.1941266f, 0.35829458f, 1.7683614f } );
			//	Nitrogen (N2)
			t.Rows.Add( new Object[] { 3.5018866f, 0.0030159f, 0.05114154f } );
			//	Carbon Dioxide (CO2)
			t.Rows.Add( new Object[] { 4.3258f, 0.5775789f, -0.5086236f } );
			//	Ethane (C2H6)
			t.Rows.Add( new Object[] { 5.9588284f, 1.3666173f, 1.720157f } );
			//	Propane (C3H8)
			t.Rows.Add( new Object[] { 8.243081f, 2.2646108f, 1.7833036f } );
			//	Water (H2O)
			t.Rows.Add( new Object[] { 4.0280004f, 0.03961628f, 0.2742103f } );
			//	Hydrogen Sulfide (H2S)
			t.Rows.Add( new Object[] { 4.070779f, 0.11492711f, 0.44823056f } );
			//	Hydrogen (H2)
			t.Rows.Add( new Object[] { 3.4414504f, 0.12605524f, -0.807542f } );
			//	Carbon Monoxide (CO)
			t.Rows.Add( new Object[] { 3.5025978f, 0.00582673f, 0.08532127f } );
			//	Oxygen (O2)
			t.Rows.Add( new Object[] { 3.5204294f, 0.04298729f, 0.30912462f } );
			//	n-Butane (C4H10)
			t.Rows.Add( new Object[] { 10.816997f, 3.1772296f, 1.8766994f } );
			//	Isobutane
			t.Rows.Add( new Object[] { 11.098833f, 2.9157567f, 2.6782236f } );
			//	n- Pentane (C5H12)
			t.Rows.Add( new Object[] { 13.265907f, 4.143874f, -0.44459766f } );
			//	Isopentane
			t.Rows.Add( new Object[] { 13.538312f, 3.4918866f, 4.110403f } );
			//	neo- Pentane
			t.Rows.Add( new Object[] { 16.074514f, 4.179653f, 4.8274097f } );
			//	Hexane (C6H14)
			t.Rows.Add( new Object[] { 18.599209f, 4.932797f, 5.4926515f } );
			//	Heptane (C7H16)
			t.Rows.Add( new Object[] { 21.12653f, 5.6814895f, 6.08924f } );
			//	Octane (C8H18)
			t.Rows.Add( new Object[] { 23.636314f, 6.5464044f, 5.453736f } );
			//	Nonane (C9H20)
			t.Rows.Add( new Object[] { 26.169575f, 7.274436f, 6.167071f } );
			//	Helium (He)
			t.Rows.Add( new Object[] { 2.5f, 0f, 0f } );
			//	Argon (Ar)
			t.Rows.Add( new Object[] { 2.5f, 0f, 0f } );

			//	NEW - Ordinary GPA2145 does not address these.

			t.Rows.Add( new Object[] { 13.398744f, 4.6778607f, -4.059373f } );  	//	Hexanes
			t.Rows.Add( new Object[] { 15.84472f, 5.0803547f, -0.77281153f } );	//	Heptanes
			t.Rows.Add( new Object[] { 15.611551f, 5.057766f, -1.3116714f } );  	//	Octanes
			t.Rows.Add( new Object[] { 15.802824f, 4.987056f, -0.5639525f } );	//	Nonanes
			t.Rows.Add( new Object[] { 15.40967f, 5.501515f, -3.3122194f } );		//	Decanes+

			t.Rows.Add( new Object[] { 4.878297f, 1.0614347f, 1.650549f } );		//	cyclo-Propane (C3H6)
			t.Rows.Add( new Object[] { 7.272943f, 1.8208854f, 1.2021714f } );		//	Methanol (CH3OH)
			t.Rows.Add( new Object[] { 5.117791f, 0.65306437f, 2.1588056f } );	//	Sulfur Dioxide
			t.Rows.Add( new Object[] { 4.6867423f, 0.4323964f, 0.03957661f } );	//	Air

			return t;
		}

		/// <summary> GPA 2172, 2nd VIRIAL CONSTANTS </summary>
		private static DataTable _create2ndVirals()
		{
			//	ISO8813

			DataTable t = new DataTable( "Equation Constants for the 2nd Virial Coefficient" );
			t.Columns.Add( new DataColumn( "a", typeof( float ) ) );
			t.Columns.Add( new DataColumn( "b", typeof( float ) ) );
			t.Columns.Add( new DataColumn( "c", typeof( float ) ) );
			t.Columns.Add( new DataColumn( "d", typeof( float ) ) );

			//	Methane (CH4)
			t.Rows.Add( new Object[] { -0.490078f, 0.0032827957f, -0.000008208189f, 0.000000007472853f } );
			//	Nitrogen (N2)
			t.Rows.Add( new Object[] { -0.2241326f, 0.001590904f, -0.0000039248102f, 0.0000000035385528f } );
			//	Carbon Dioxide (CO2)
			t.Rows.Add( new Object[] { -1.7276675f, 0.012802364f, -0.000034908986f, 0.00000003361099523f } );
			//	Ethane (C2H6)
			t.Rows.Add( new Object[] { -1.934048f, 0.013321546f, -0.00003464209f, 0.0000000323242223f } );
			//	Propane (C3H8)
			t.Rows.Add( new Object[] { -5.0978894f, 0.03735789f, -0.00010116519f, 0.0000000966648f } );
			//	Water (H2O)
			t.Rows.Add( new Object[] { -201.4933f, 1.9037358f, -0.006086916f, 0.0000065553463f } );
			//	Hydrogen Sulfide (H2S)
			t.Rows.Add( new Object[] { -2.543429f, 0.018914053f, -0.000051814626f, 0.00000004997293f } );
			//	Hydrogen (H2)
			t.Rows.Add( new Object[] { -0.011171849f, 0.00019131752f, -0.0000004822378f, 0.00000000043539747f } );
			//	Carbon Monoxide (CO)
			t.Rows.Add( new Object[] { -0.2502166f, 0.0017351496f, -0.0000042345564f, 0.0000000037893033f } );
			//	Oxygen (O2)
			t.Rows.Add( new Object[] { -0.2566317f, 0.0017508016f, -0.000004329567f, 0.0000000039105457f } );
			//	n-Butane (C4H10)
			t.Rows.Add( new Object[] { -8.992136f, 0.06723104f, -0.00018444002f, 0.00000017780978f } );
			//	Isobutane
			t.Rows.Add( new Object[] { -11.40354f, 0.08690592f, -0.00024090495f, 0.0000002337427f } );
			//	n- Pentane (C5H12)
			t.Rows.Add( new Object[] { -20.23424f, 0.15888141f, -0.00044835286f, 0.00000043972858f } );
			//	Isopentane
			t.Rows.Add( new Object[] { -23.425657f, 0.18505146f, -0.0005239624f, 0.00000051509375f } );
			//	neo- Pentane
			t.Rows.Add( new Object[] { -44.762737f, 0.35888645f, -0.0010218399f, 0.0000010068068f } );
			//	Hexane (C6H14)
			t.Rows.Add( new Object[] { -71.893814f, 0.58010143f, -0.0016564016f, 0.0000016343582f } );
			//	Heptane (C7H16)
			t.Rows.Add( new Object[] { -105.83461f, 0.8570467f, -0.002450565f, 0.0000024195804f } );
			//	Octane (C8H18)
			t.Rows.Add( new Object[] { -145.73558f, 1.1834122f, -0.0033886759f, 0.000003348762f } );
			//	Nonane (C9H20)
			t.Rows.Add( new Object[] { -217.70439f, 1.7745515f, -0.005088461f, 0.0000050313874f } );
			//	Helium (He)
			t.Rows.Add( new Object[] { 0.013159012f, -0.0000058312853f, -0.0000000030516594f, 0.000000000009377906f } );
			//	Argon (Ar)
			t.Rows.Add( new Object[] { -0.2462338f, 0.0016762761f, -0.0000041422322f, 0.0000000037396815f } );

			//	NEW - Ordinary GPA2145 does not address these.

			t.Rows.Add( new Object[] { -14.91042f, 0.11569245f, -0.00032491426f, 0.0000003180317f } );	//	Hexanes
			t.Rows.Add( new Object[] { -37.54305f, 0.29965353f, -0.00085185404f, 0.0000008387428f } );	//	Heptanes
			t.Rows.Add( new Object[] { -83.25668f, 0.7344797f, -0.0022414415f, 0.0000023287791f } );	//	Octanes
			t.Rows.Add( new Object[] { -59.87508f, 0.5220709f, -0.0015832311f, 0.0000016384537f } );	//	Nonanes
			t.Rows.Add( new Object[] { -72.55011f, 0.6373183f, -0.0019406824f, 0.0000020136122f } );	//	Decanes+
			t.Rows.Add( new Object[] { -1.5539888f, 0.010959607f, -0.000029117055f, 0.000000027718654f } );	//	cyclo-Propane (C3H6)
			t.Rows.Add( new Object[] { -4.5381794f, 0.033392377f, -0.00009091650f, 0.00000008737631f } );	//	Methanol (CH3OH)
			t.Rows.Add( new Object[] { -337.86365f, 3.19574f, -0.010203849f, 0.000010958442f } );		//	Sulfur Dioxide

			//	GPA2172 has zero entries, on page 29; is not even part of main table, part of supplement (air).

			//	Older AGA version, pre-9
			t.Rows.Add( new Object[] { 0f, 0f, 0f, 0f } );

			return t;
		}

		/// <summary> NIST Scramlet13 - Constants </summary>
		private static DataTable _createCriticals()
		{
			DataTable t = new DataTable( "Crtitical Factors" );
			t.Columns.Add( new DataColumn( "Critical T (kelvins)", typeof( float ) ) );
			t.Columns.Add( new DataColumn( "Critical P (MPs)", typeof( float ) ) );
			t.Columns.Add( new DataColumn( "Accentric", typeof( float ) ) );

			// Methane (CH4)
			t.Rows.Add( new Object[] { 190.6f,4.6017556f,0.008f });
			// Nitrogen (N2)
			t.Rows.Add( new Object[] { 126.2f,3.3955686f,0.04f   });
			// Carbon Dioxide (CO2)
			t.Rows.Add( new Object[] { 304.2f,7.379027f ,0.225f  });
			// Ethane (C2H6)
			t.Rows.Add( new Object[] { 305.4f,4.8855643f,0.098f  });
			// Propane (C3H8)
			t.Rows.Add( new Object[] { 369.8f,4.246995f ,0.152f  });
			// Water (H2O)
			t.Rows.Add( new Object[] { 647.3f,22.055992f,0.344f  });
			// Hydrogen Sulfide (H2S)
			t.Rows.Add( new Object[] { 373.2f,8.939974f,0.1f     });
			// Hydrogen (H2)
			t.Rows.Add( new Object[] { 33.2f,1.2974113f ,-0.22f  });
			// Carbon Monoxide (CO)
			t.Rows.Add( new Object[] { 132.9f,3.4969287f ,0.049f  });
			// Oxygen (O2)
			t.Rows.Add( new Object[] { 154.6f,5.0477405f,0.021f  });
			// n-Butane (C4H10)
			t.Rows.Add( new Object[] { 408.1f,3.6489692f,0.176f  });
			// Isobutane
			t.Rows.Add( new Object[] { 425.2f,3.8010097f,0.193f  });
			// n-Pentane (C5H12)
			t.Rows.Add( new Object[] { 460.4f, 3.3854327f,0.227f });
			// Isopentane
			t.Rows.Add( new Object[] { 469.6f,3.3752964f,0.251f  });
			// neo-Pentane
			t.Rows.Add( new Object[] { 507.4f,2.9698553f,0.296f  });
			// Hexane (C6H14)
			t.Rows.Add( new Object[] { 540.2f,2.7367268f,0.351f  });
			// Heptane (C7H16)
			t.Rows.Add( new Object[] { 568.8f,2.4833262f,0.394f  });
			// Octane (C8H18)
			t.Rows.Add( new Object[] { 594.6f,2.3110137f,0.444f });
			// Nonane (C9H20)
			t.Rows.Add( new Object[] { 617.6f,2.1082933f,0.490f });
			// Helium
			t.Rows.Add( new Object[] { 5.2f,0.22299257f,-0.387f });
			// Argon
			t.Rows.Add( new Object[] { 150.8f,4.875428f ,-0.004f });

			//	NEW - Ordinary GPA2145 does not address these. From ISO6976

			t.Rows.Add( new Object[] { 433.8f,3.202984f	 ,0.197f });// Hexanes   
			t.Rows.Add( new Object[] { 497.5f,3.0103996f ,0.279f });// Heptanes  
			t.Rows.Add( new Object[] { 504.4f,3.1218958f ,0.275f });// Octanes   
			t.Rows.Add( new Object[] { 488.7f,3.0813518f ,0.231f });// Nonanes   
			t.Rows.Add( new Object[] { 499.9f,3.132032f	 ,0.247f });// Decanes+  
			t.Rows.Add( new Object[] { 282.4f,5.037605f	 ,0.085f });// cyclo-Propane (C3H6)
			t.Rows.Add( new Object[] { 365.0f,4.6220274f ,0.148f });// Methanol (CH3OH)
			t.Rows.Add( new Object[] { 512.6f,8.098684f	 ,0.559f });// Sulfur Dioxide
			t.Rows.Add( new Object[] { 430.8f,7.885828f	 ,0.251f });// Air

			return t;
		}

		#region Complex calculations

		private static DataTable _calculateEnthapyChange(
			DataTable[] tables, float Tb, float Ts, float DHW
		)
		{
			//	Temp diff at Pb, Tb
			float _tDiff = ( Tb - Ts );

			float Tb_C = Tb - 273.15f;
			float Ts_C = Ts - 273.15f;

			float _td2 = ( Tb_C * Tb_C - Ts_C * Ts_C ) / (float)2.0;
			float _td3 = ( Tb_C * Tb_C * Tb_C - Ts_C * Ts_C * Ts_C ) / (float)3.0;

			DataTable table = new DataTable( "Enthalpy Changes" );
			table.Columns.Add( new DataColumn( "Cp at 298.15 K", typeof( float ) ) );
			table.Columns.Add( new DataColumn( "Cp at Tb", typeof( float ) ) );
			table.Columns.Add( new DataColumn( "dH (GHV)", typeof( float ) ) );
			table.Columns.Add( new DataColumn( "dH (LHV)", typeof( float ) ) );

			int numOfComp = _getComponentCount();

			float[] sensibleDeltaH = new float[numOfComp];

			for ( int ii = 0; ii < numOfComp; ii++ )
			{
				float a = _getValue( tables, tHGConst, ii, 0 );
				float b = _getValue( tables, tHGConst, ii, 1 );
				float c = _getValue( tables, tHGConst, ii, 2 );

				//	RGAS*(a+b*TB+c*TB^2) ...

				float inner1 = a * rgas * _tDiff;
				float inner2 = b * cpi1 * rgas * _td2;
				float inner3 = c * cpi2 * rgas * _td3;
				sensibleDeltaH[ii] = inner1 + inner2 + inner3;
			}

			// Takes the product enthalpy changes by ID, so the rows must already cover Water, CO2,
			// O2 and SO2.
			float h2O = sensibleDeltaH[(int)edbGlobalComponentID.Water];
			float co2 = sensibleDeltaH[(int)edbGlobalComponentID.CarbonDioxide];
			float o2 = sensibleDeltaH[(int)edbGlobalComponentID.Oxygen];
			float so2 = sensibleDeltaH[(int)edbGlobalComponentID.SulfurDioxide];

			#region Calculate

			int _count = _getComponentCount();

			for ( int ii = 0; ii < _count; ii++ )
			{
				//	Stoichs
				float o2_ = _getValue( tables, tStoich, ii, 0 );
				float h2O_ = _getValue( tables, tStoich, ii, 1 );
				float co2_ = _getValue( tables, tStoich, ii, 2 );
				float so2_ = _getValue( tables, tStoich, ii, 3 );

				//	Gas constants
				float a_ = _getValue( tables, tHGConst, ii, 0 );
				float b_ = _getValue( tables, tHGConst, ii, 1 );
				float c_ = _getValue( tables, tHGConst, ii, 2 );

				//	Products weighted by their stoichiometric coefficients
				float TO_O2_ = (float)( o2_ * o2 );
				// The DHW term replaces the sensible-heat term for water with the liquid-water
				// enthalpy. Only_O2 uses the vapor term instead.
				float TO_H2O_DHW_ = h2O_ * DHW;
				float TO_H2O_ = (float)( h2O_ * h2O );
				float TO_CO2_ = (float)( co2_ * co2 );
				float TO_SO2_ = (float)( so2_ * so2 );

				//	(-Component DH) + (O2) + (Exerienced DH)
				float TO_WO_O2_ = (float)( -sensibleDeltaH[ii] + TO_O2_ + TO_H2O_DHW_ + TO_CO2_ + TO_SO2_ );
				float only_O2 = (float)( -sensibleDeltaH[ii] + TO_O2_ + TO_H2O_ + TO_CO2_ + TO_SO2_ );

				//	To be added to GHV and LHV
				float _dha = rgas * ( a_ + b_ * cpi1 * 25 + c_ * cpi2 * ( 25 * 25 ) );
				float _dh = rgas * ( a_ + b_ * cpi1 * Tb_C + c_ * cpi2 * ( Tb_C * Tb_C ) );

				table.Rows.Add(new Object[] {
					_dha,
					_dh,
					TO_WO_O2_,
					only_O2 }
				);
			}
			#endregion

			return table;
		}

		private static DataTable _calculateSummations( DataTable[] tables, float Tb, float Pb )
		{
			/// <summary>
			///	Calculation: z = [ B1y1 + B2y2 + B3y^2 + ... [ B10y10 + B11y11 ]^2] [Pb / RTb]
			/// </summary>

			//	Temperature calculations
			float inner_Tbsqr = (float)( Tb * Tb );
			float inner_Tbcbr = (float)( Tb * Tb * Tb );

			DataTable table = new DataTable( "Summation Factors" );
			table.Columns.Add( new DataColumn( "B", typeof( float ) ) );
			table.Columns.Add( new DataColumn( "s", typeof( float ) ) );

			int _count = _getComponentCount();

			for ( int ii = 0; ii < _count; ii++ )
			{
				float col0 = _getValue( tables, t2ndV, ii, 0 );
				float col1 = _getValue( tables, t2ndV, ii, 1 ) * Tb;
				float col2 = _getValue( tables, t2ndV, ii, 2 ) * inner_Tbsqr;
				float col3 = _getValue( tables, t2ndV, ii, 3 ) * inner_Tbcbr;

				float b = (float)( col0 + col1 + col2 + col3 );
				// The absolute value avoids a negative root, so the sign of B is lost. The factor
				// is sqrt(|B|·Pb/(R·Tb)).
				float s = (float)Math.Pow( Math.Abs( b * Pb / ( rgas * Tb ) ), 0.5 );

				table.Rows.Add(new Object[] { b, s } );
			}

			return table;
		}

		private static DataTable _calculateIdeals( DataTable[] tables, float molarVolume )
		{
			//	COMGHVstd =	0.014184* comdh + 0.015268*comdhc
			//		-0.003763*com25H2O + 0.00075*com25(91)H2O	
			//		Calculated! 1 is 32.074 is sulfur
			//	comghv(j)=	COMGHVstd - WTA(1)*comgas(j)*0.003763 +	WTA(32)*comgas(j)*0.00075
			//	COMNHVstd=	0.014184*comdh
			//	comnhv(j)=	COMNHVstd - WTA(1)*comgas(j)*0.003763 +	WTA(32)*comgas(j)*0.00075

			DataTable table = new DataTable( "Ideal Gas Factors" );
			//	Std
			table.Columns.Add( new DataColumn( "Gross HV at 298.15 K", typeof( float ) ) );
			table.Columns.Add( new DataColumn( "Net HV at 298.15 K", typeof( float ) ) );

			//	Pb, Tb
			table.Columns.Add( new DataColumn( "Gross HV at Tb", typeof( float ) ) );
			table.Columns.Add( new DataColumn( "Net HV at Tb", typeof( float ) ) );

			//	Divided by molar mass
			table.Columns.Add( new DataColumn( "Gross HV at Tb (MJ/kg)", typeof( float ) ) );
			table.Columns.Add( new DataColumn( "Net HV at Tb (MJ/kg)", typeof( float ) ) );

			//	Divided by molar volume
			table.Columns.Add( new DataColumn( "Gross HV at Tb (MJ/m3)", typeof( float ) ) );
			table.Columns.Add( new DataColumn( "Net HV at Tb (MJ/m3)", typeof( float ) ) );

			int _count = _getComponentCount();

			//	Needed to get all the enthalpies for tb
			float co2 = _getValue( tables, tEnthap, edbGlobalComponentID.CarbonDioxide, 0 );
			float h2O = _getValue( tables, tEnthap, edbGlobalComponentID.Water, 0 );

			for ( int ii = 0; ii < _count; ii++ )
			{
				// Fixed row indexes 1, 2, 19 and 20 are nitrogen, CO2, helium and argon. Their
				// heating values are forced to 0, which depends on that row order.
				bool skip = ( ii == 1 || ii == 2 || ii == 19 || ii == 20 );

				//	Calc. enthalpies, an arbitrary and semi-pointless operation that's as old as the hills, but 
				//	Now needs simulating.

				/// <summary>
				///	Dim TO_MODTGHV
				///	TO_MODTGHV = System.Math.abs((TO_DHT + TO_DHC) * dGt1 + TO_DHW * DHW - TO_DHP + offset)
				///	</summary>

				float modified_TO_WO_CO = (float)Math.Abs(
					_getValue( tables, tStoich, ii, 2 ) * co2 + 
					_getValue( tables, tStoich, ii, 1 ) * ( h2O - 44.016 ) - 
					_getValue( tables, tEnthap, ii, 0 )
				);

				float modified_TO_WT_CO = (float)Math.Abs(
					_getValue( tables, tStoich, ii, 2 ) * co2 + 
					_getValue( tables, tStoich, ii, 1 ) * h2O - 
					_getValue( tables, tEnthap, ii, 0 )
				);

				/// <summary>
				///	 Special case for H2S, because of the 'Net HV' enigma.
				///	This is an ISO standard thing and not entirely sure that it's used at all
				///	in North America because only high-dollar smart machines would compute these values.
				/// </summary>

				if ( ii == (int)edbGlobalComponentID.HydrogenSulfide )
				{
					float _H2S_Fh = _getValue( tables, tStoich, edbGlobalComponentID.HydrogenSulfide, 3 );
					float _SO2 = _getValue( tables, tEnthap, edbGlobalComponentID.SulfurDioxide, 0 );

					// For H2S this adds the SO2 formation enthalpy times its SO2 stoichiometric
					// factor, which is 1.
					float inner = (float)Math.Abs( _H2S_Fh * _SO2 );
					modified_TO_WO_CO += inner;
					modified_TO_WT_CO += inner;
				}

				//	Collect the differences (components are the same):
				float div1 = _getValue( tables, tEnthChng, ii, 2 );
				// The enthalpy-change values are in J/mol, so 0.001 converts them to kJ before
				// subtracting.
				float TO_MODTGHV = modified_TO_WO_CO - 0.001f * div1;

				//	Ideal Gas
				float div2 = _getValue( tables, tEnthChng, ii, 3 );
				float TO_MODTNHV = modified_TO_WT_CO - 0.001f * div2;

				//	If ccomponent has no heat of reaction
				if ( skip )
					TO_MODTGHV = TO_MODTNHV = 0;

				float TO_MODMGHV = TO_MODTGHV / _getValue( tables, tMolar, ii, 0 );
				float TO_MODMNHV = TO_MODTNHV / _getValue( tables, tMolar, ii, 0 );

				// Dividing kJ/mol by molar volume, whose units follow rgas·K/kPa, gives MJ/m3.
				// These are the columns 6 and 7 read by Execute.
				float Mod_GHV = (float)( TO_MODTGHV / molarVolume );
				float Mod_NHV = (float)( TO_MODTNHV / molarVolume );

				table.Rows.Add(new Object[] 
				{
					modified_TO_WO_CO,
					modified_TO_WT_CO,
					TO_MODTGHV,
					TO_MODTNHV,
					TO_MODMGHV,
					TO_MODMNHV,
					Mod_GHV,
					Mod_NHV
				});
			}

			return table;
		}

		#endregion
	}
}
