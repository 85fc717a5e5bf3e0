/*
 * Holds two fixed tables of physical properties for 30 compounds, one in FPS and one in SI units,
 * and computes gas-stream properties from a mole-fraction mix. Each Compound row stores a float
 * array in ValueField order. Its enum indexer shifts positions on shortened rows so the same field
 * names work on both tables, while its integer indexer reads raw positions. Calculate picks a
 * table by unit system and zeroes the water slot of the caller's mole fractions to get dry
 * fractions. It then sums heating value and relative density and, only when the dry gross total is
 * positive, applies the AGA8 compressibility and pressure and temperature ratios to fill a
 * StreamData with per-component and total results. Row position is the component index throughout:
 * the id-based getters cast the id to int, and Calculate hard-codes slots such as 5 for water.
 */
using System;

namespace Mibedor.ICE.Calculations
{

	// ===========================================================
	/// <summary>
	///   Defines values that contain special properties of a compound.
	///
	///  -   Reference		
	///		GPA2145-03, First Printing 2003.
	///		Table of Physical Properties of Hydrocarbons and Other Compounds of Interest to the Natural Gas Industry
	/// </summary>
	// ===========================================================
	internal sealed class GPA2145_16
	{

		/// <summary>
		/// Number of compound rows and the size of fs and every StreamData per-component array;
		/// both tables hold exactly 30 rows, and the loops in Calculate run over indices 0 to 29 of
		/// fs, the table and the result arrays.
		/// </summary>
		const int CMPID_Max = 30;

		/// <summary>
		/// Display names in ValueField order, one per enum member (40), so titles[(int)field] names
		/// that field; some names repeat, for example the two Vapor Pressure entries, which belong
		/// to VaporPressure60 and VaporPressure100.
		/// </summary>
		static string[] titles = new string[] { 
			"Molar Mass",
			"Boiling Temp.",
			"Triple Point Temp.",
			"Vapor Pressure",
			"Vapor Pressure",
			"Critical Temperature",
			"Critical Pressure",
			"Critical Density",
			"Acentric Factor",
			"Liquid Density Relative",
			"Liquid Density API Gravity",
			"Liquid Density Absolute",
			"Liquid Density Temp. Coeff. of density",
			"Ideal Gas Density Relative",
			"Ideal Gas Density Volume",
			"Ideal Gas Density",
			"Volume Liquid",
			"Volume Gas/Gallon liq.",
			"Volume Ratio ideal gas/liq.",
			"Summation Factor (Z=1-P*b^2)",
			"Summation Factor (Z=1-p/p0*b^2)",
			"Compressibility Factor",
			"Gross HV Fuel as Liquid",
			"Gross HV Fuel as Liquid",
			"Gross HV Fuel as Ideal gas",
			"Gross HV Fuel as Ideal gas",
			"Gross HV Fuel as Ideal gas",
			"Net HV Fuel as Liquid",
			"Net HV Fuel as Ideal gas",
			"Air Vol./Ideal gas Vol. Ratio",
			"Heat of Vaporization",
			"Specific Heat Cp ideal gas",
			"Specific Heat Cy ideal gas",
			"Specific Heat C\uF073 sat. liquid",
			"Specific Heat k=Cp/Cv",
			"Refractive Index",
			"Flammability Lower Limit",
			"Flammability Upper Limit",
			"Octane Number Motor Method D-357",
			"Octane Number Research Method D-908" };

		/// <summary>
		/// Hands out the same array instance, so a caller that writes into it changes what GetTitle
		/// returns.
		/// </summary>
		public static string [] Titles { get { return titles; } }

		
		/// <summary>
		/// Indexes by the enum ordinal, for example GetTitle(ValueField.CriticalPressure) reads
		/// slot 6 and returns Critical Pressure.
		/// </summary>
		public static string GetTitle ( ValueField vf ) { return titles [ ( int ) vf ]; }

		/// <summary>
		/// Equals the number of ValueField members (40), which matches the FPS column layout; SI
		/// rows can be shorter, so this is not an SI row length.
		/// </summary>
		public static int ColumnCount { get { return titles.Length ; } }

		/// <summary>
		/// Chooses which compound table Calculate reads; Calculate also copies it into
		/// StreamData.units so results carry their unit system.
		/// </summary>
		public enum UnitSystem { FPS, SI } ;

		/// <summary>
		/// Fixed multiplier applied, together with the inverse AGA8 Z, to the summed ideal relative
		/// density to give the real gas relative density in Calculate.
		/// </summary>
		const float zAir = 0.99959f;


		/// <summary>
		/// Ordinals are column positions in the FPS value arrays, and the Compound indexer maps them
		/// onto the SI arrays. Reordering or inserting a member shifts every lookup and both tables.
		/// </summary>
		public enum ValueField
		{
			MolarMass,
			BoilingTemp,    // Deg F or Deg C
			TriplePointTemp, // Deg F or Deg C
			/// <summary>
			/// Calculate reads the 100 member of this pair, not the 60 one, for reidVaporPressure.
			/// </summary>
			VaporPressure60, //	psia or Kpa		
			VaporPressure100, //	psia or Kpa		
			CriticalTemperature, // Deg F or Deg C
			CriticalPressure, // psia or KPa
			CriticalDensity, // Cm3/Gm
			AcentricFactor,
			DensOfLiquid_RelativeDens,
			DensOfLiquid_APIGravity,
			DensOfLiquid_Absolute, // Gm/Cm3
			DensOfLiquid_TempCoeffOfDensity, // Gm/Cm3/DegF or K
			DensOfGas_RelativeDens,
			DensOfGas_Volume, // (dry) Cm3/gm
			DensOfGas_Density,
			/// <summary>
			/// Read by raw position in Calculate as the per-component liquid volume that becomes
			/// the liquid volume percent.
			/// </summary>
			Volume_Gal_Mole,
			/// <summary>
			/// Divisor in every GPM term of Calculate; a zero value in a row means that row gets no
			/// GPM.
			/// </summary>
			Volume_ft3_Gallon,
			Volume_IdealRatio, // ratio ideal gas/ liquid
			SummationFactor_1,
			SummationFactor_2,
			Compressibility,
			GrossHV_AsLiquid_btu_lbm,
			GrossHV_AsLiquid_btu_gal,
			GrossHV_AsGas_btu_lbm,
			/// <summary>
			/// The gross volumetric heating value that Calculate sums for each component through
			/// the enum indexer.
			/// </summary>
			GrossHV_AsGas_btu_ft3,
			GrossHV_AsGas_btu_gal,
			NetHv_AsLiquid_btu_lbm,
			/// <summary>
			/// Net counterpart read next to GrossHV_AsGas_btu_ft3 in both summing loops of
			/// Calculate.
			/// </summary>
			NetHv_AsGas_btu_ft3,
			VolumeAir,
			HeatOfVaporization, // J/g,
			SpecificHeat_Cp_ideal_gas,
			SpecificHeat_Cy_ideal_gas,
			SpecificHeat_Co_sat_liquid,
			SpecificHeat_Ratio,
			Refractive, // sodium D line manner
			FlammabilityLimit_lower, // Lowest % fuel at which combustion will occur
			FlammabilityLimit_upper, // Highest % fuel at which combustion will occur
			OctaneNumber_MotorMethod_D357,
			OctaneNumber_ResearchMethod_D908 ,
		};

		/// <summary>
		/// FPS rows in the fixed order that serves as the component index everywhere: methane 0,
		/// nitrogen 1, CO2 2, ethane 3, propane 4, water 5, H2S 6, hydrogen 7, CO 8, oxygen 9, the
		/// butanes 10 and 11, the pentanes 12 and 13, hexane through decane 14 to 18, helium 19,
		/// argon 20, the C5 and C6 isomers 21 to 25, then ethylene, propylene, methanol and SO2 up
		/// to 29.
		/// </summary>
		static Compound[] compoundsFPS = new Compound[] {
			// methane
			new Compound ( edbGlobalComponentID.Methane, "CH4", new float[] { 16.0425f, -258.66f, -296.42f, 495.62f, 5000.0f, -116.66f, 667.1f, 10.154f, 0.0114f, 0.300f, 340.0f, 2.5f, 0.0f, 0.5539f, 23.6549f, 42.27f, 6.417f, 59.138f, 442.38f, 0.0116f, 0.04438f, 0.0f, 0.0f, 0.0f, 23892.0f, 1010.0f, 59729.0f, 0.0f, 909.4f, 9.552f, 219.6f, 0.5266f, 0.4028f, 0.0f, 1.3073f, 1.00042f, 5.0f, 15.0f, 0.0f, 0.0f } ),
			// nitrogen
			new Compound (edbGlobalComponentID.Nitrogen, "N2", new float[] { 28.0134f, -320.43f, -346.0f, 0.0f, 0.0f, -232.53f, 492.5f, 19.559f, 0.0372f, 0.80687f, 43.868f, 6.7271f, 0.0f, 0.9672f, 13.5465f, 73.82f, 4.1643f, 91.128f, 681.69f, 0.00442f, 0.01696f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 85.63f, 0.2483f, 0.1774f, 0.0f, 1.3996f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f  } ),
			// Carbon Dioxide CO2
			new Compound (edbGlobalComponentID.CarbonDioxide, "CO2", new float[] { 44.0095f, -109.24f, -69.81f, 747.8f, 0.0f, 87.76f, 1070.0f, 29.191f, 0.2239f, 0.81716f, 41.66f, 6.8129f, -0.00801f, 1.5195f, 8.6227f, 115.97f, 6.4598f, 58.746f, 439.45f, 0.0195f, 0.0748f, 0.5764f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 246.5f, 0.1992f, 0.1541f, 0.6857f, 1.2929f, 1.22624f, 0.0f, 0.0f, 0.0f, 0.0f  } ),
			// Ethane C2H
			new Compound (edbGlobalComponentID.Ethane, "C2H6", new float[] { 30.069f, -127.44f, -297.01f, 0.0f, 800.0f, 89.91f, 706.7f, 12.871f, 0.0995f, 0.35628f, 265.66f, 2.9704f, -0.00733f, 1.0382f, 12.6204f, 79.24f, 10.123f, 37.488f, 280.43f, 0.0238f, 0.0913f, 0.5788f, 22185.0f, 65897.0f, 22334.0f, 1769.7f, 66340.0f, 20281.0f, 1619.0f, 16.715f, 210.4f, 0.4079f, 0.3418f, 0.9664f, 1.1932f, 1.00072f, 2.9f, 13.0f, 0.05f, 1.6f   } ),
			// Propane C3H
			new Compound (edbGlobalComponentID.Propane, "C3H8", new float[] { 44.0956f, -43.8f, -305.72f, 107.71f, 188.62f, 206.13f, 616.6f, 13.764f, 0.1521f, 0.50719f, 147.49f, 4.2285f, -0.00167f, 1.5225f, 8.6059f, 116.2f, 10.428f, 36.391f, 272.22f, 0.0347f, 0.1329f, 0.8499f, 21491.0f, 90875.0f, 21654.0f, 2516.1f, 91563.0f, 19760.0f, 2315.0f, 23.879f, 183.0f, 0.3873f, 0.3423f, 0.6183f, 1.1316f, 1.00103f, 2.0f, 9.5f, 97.1f, 1.8f   } ),
			// Water H2O
			new Compound (edbGlobalComponentID.Water, "H2O", new float[] { 18.0153f, 211.95f, 32.018f, 0.2564f, 0.9505f, 705.11f, 3200.1f, 20.102f, 0.3443f, 1.0f, 10.0f, 8.3372f, -0.00009f, 0.62202f, 21.0645f, 47.473f, 2.1608f, 175.62f, 1313.7f, 0.0651f, 0.2496f, 0.9989f, 0.0f, 0.0f, 1059.8f, 50.31f, 8835.4f, 0.0f, 0.0f, 0.0f, 970.12f, 0.44478f, 0.33455f, 1.0003f, 1.3295f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f   } ),
			// H2S
			new Compound (edbGlobalComponentID.HydrogenSulfide, "H2S", new float[] { 34.0809f, -76.54f, -121.81f, 230.4f, 395.0f, 211.91f, 1305.3f, 21.68f, 0.1005f, 0.79886f, 45.628f, 6.6602f, -0.00171f, 1.1767f, 11.1348f, 89.81f, 5.1171f, 74.16f, 554.76f, 0.0239f, 0.0917f, 0.846f, 6892.4f, 45905f, 7094f, 637.1f, 47248.0f, 6332.0f, 586.79f, 7.164f, 234.9f, 0.2383f, 0.18f, 0.5088f, 1.3236f, 1.33416f, 4.3f, 45.5f, 0.0f, 0.0f } ),
			// Hydrogen H2
			new Compound (edbGlobalComponentID.Hydrogen, "H2", new float[] { 2.0159f, -423.01f, -434.55f, 0.0f, 0.0f, -400.01f, 188.0f, 1.952f, -0.2187f, 0.070918f, 1863.8f, 0.59126f, 0.0f, 0.0696f, 188.247f, 5.31f, 3.4095f, 111.3f, 832.6f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 61022.0f, 324.2f, 36080.0f, 0.0f, 273.9f, 2.388f, 192.9f, 3.4076f, 2.4225f, 0.0f, 1.4067f, 1.36215f, 4.0f, 74.2f, 0.0f, 0.0f   } ),
			// Carbon Monoxide CO
			new Compound (edbGlobalComponentID.CarbonMonoxide, "CO", new float[] { 28.0101f, -312.72f, -336.98f, 0.0f, 0.0f, -220.52f, 506.8f, 18.972f, 0.0497f, 0.79399f, 46.714f, 6.6197f, 0.0f, 0.9671f, 13.5481f, 73.81f, 4.2313f, 89.684f, 670.88f, 0.0056f, 0.0216f, 0.0f, 0.0f, 0.0f, 4342.0f, 320.5f, 28745.0f, 0.0f, 320.5f, 2.388f, 92.3f, 0.2484f, 0.1775f, 0.0f, 1.3994f, 0.0f, 12.5f, 74.2f, 0.0f, 0.0f   } ),
			// Oxygen O2
			new Compound (edbGlobalComponentID.Oxygen, "O2", new float[] { 31.9988f, -297.33f, -361.82f, 0.0f, 0.0f, -181.43f, 731.4f, 27.228f, 0.0222f, 1.1423f, -7.63f, 9.5238f, 0.0f, 1.1048f, 11.8593f, 84.322f, 3.3599f, 112.95f, 844.89f, 0.0072f, 0.02752f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 91.6f, 0.2189f, 0.1569f, 0.0f, 1.3956f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, } ),
			// Iso-butane C4H10
			new Compound (edbGlobalComponentID.Isobutane, "C4H10", new float[] { 58.1222f, 10.85f, -254.96f, 38.225f, 72.644f, 274.39f, 526.3f, 14.078f, 0.1835f, 0.56283f, 119.91f, 4.6925f, -0.00121f, 2.0068f, 6.529f, 153.16f, 12.386f, 30.637f, 229.18f, 0.0441f, 0.169f, 0.9188f, 21081.0f, 98924.0f, 21232.0f, 3251.9f, 99630.0f, 19440.0f, 3000.0f, 31.043f, 157.0f, 0.3866f, 0.3525f, 0.5641f, 1.0969f, 1.00123f, 1.8f, 8.5f, 97.6f, 0.1f   } ),
			// normal Butane C4H10
			new Compound (edbGlobalComponentID.NormalButane, "C4H10", new float[] { 58.1222f, 31.12f, -216.85f, 26.027f, 51.567f, 305.56f, 550.6f, 14.078f, 0.2008f, 0.5842f, 110.71f, 4.8706f, -0.00108f, 2.0068f, 6.529f, 153.16f, 11.933f, 31.801f, 237.89f, 0.047f, 0.1801f, 0.9386f, 21137.0f, 102950.0f, 21300.0f, 3262.3f, 103740.0f, 19495.0f, 3011.0f, 31.043f, 165.8f, 0.3949f, 0.3608f, 0.5692f, 1.0947f, 1.00133f, 1.5f, 9.0f, 89.6f, 93.8f    } ),
			// Iso-pentane C5H12
			new Compound (edbGlobalComponentID.Isopentane, "C5H12", new float[] { 72.1488f, 82.09f, -256.9f, 9.417f, 20.474f, 368.96f, 489.9f, 14.733f, 0.2274f, 0.62514f, 94.848f, 5.212f, -0.00089f, 2.4911f, 5.2597f, 190.12f, 13.843f, 27.414f, 205.07f, 0.0576f, 0.2206f, 0.9677f, 20891.0f, 108880.0f, 21044.0f, 4000.9f, 109680.0f, 19303.0f, 3699.0f, 38.206f, 147.6f, 0.3828f, 0.3553f, 0.5311f, 1.0775f, 1.35639f, 1.3f, 8.0f, 90.3f, 92.3f  } ),
			// normal Pentane C5H12
			new Compound (edbGlobalComponentID.NormalPentane, "C5H12", new float[] { 72.1488f, 96.91f, -201.42f, 6.888f, 15.576f, 385.79f, 488.8f, 14.483f, 0.2515f, 0.63071f, 92.85f, 5.2584f, -0.00086f, 2.4911f, 5.2597f, 190.12f, 13.721f, 27.658f, 206.89f, 0.0606f, 0.2323f, 0.974f, 20923.0f, 110020.0f, 21085.0f, 4008.7f, 110870.0f, 19335.0f, 3707.0f, 38.206f, 153.7f, 0.3879f, 0.3603f, 0.5427f, 1.0764f, 1.35981f, 1.4f, 8.3f, 62.6f, 61.7f, } ),
			// Hexane C6H14
			new Compound (edbGlobalComponentID.Hexane, "C6H14", new float[] { 86.1754f, 155.68f, -139.58f, 1.914f, 4.961f, 453.8f, 436.9f, 14.557f, 0.2986f, 0.66406f, 81.582f, 5.5364f, -0.00076f, 2.9754f, 4.4036f, 227.09f, 15.565f, 24.38f, 182.38f, 0.0776f, 0.2973f, 0.9884f, 20783.0f, 115060.0f, 20943.0f, 4755.9f, 115950.0f, 19233.0f, 4404.0f, 45.37f, 144.0f, 0.3857f, 0.3626f, 0.5285f, 1.0635f, 1.37673f, 1.1f, 7.7f, 26.0f, 24.8f } ),
			// Heptane C7H16	
			new Compound (edbGlobalComponentID.Heptane, "C7H16", new float[] { 100.2019f, 209.08f, -131.08f, 0.5413f, 1.619f, 512.56f, 396.8f, 14.483f, 0.3494f, 0.68823f, 74.101f, 5.7379f, -0.00068f, 3.4597f, 3.7872f, 264.05f, 17.463f, 21.73f, 162.56f, 0.0951f, 0.3646f, 0.9951f, 20680.0f, 118660.0f, 20839.0f, 5502.6f, 119570.0f, 19155.0f, 5100.0f, 52.534f, 136.2f, 0.3841f, 0.3643f, 0.5268f, 1.0544f, 1.38995f, 1.0f, 7.0f, 0.0f, 0.0f   } ),
			// Octane C8H18
			new Compound (edbGlobalComponentID.Octane, "C8H18", new float[] { 114.2285f, 258.12f, -70.2f, 0.1546f, 0.5349f, 564.22f, 360.7f, 14.664f, 0.3971f, 0.70655f, 68.768f, 5.8907f, -0.00063f, 3.944f, 3.3221f, 301.01f, 19.391f, 19.57f, 146.39f, 0.1128f, 0.4326f, 0.998f, 20601.0f, 121350.0f, 20760.0f, 6249.0f, 122290.0f, 19096.0f, 5796.0f, 59.697f, 129.9f, 0.3829f, 0.3655f, 0.524f, 1.0476f, 1.3996f, 0.8f, 6.5f, 0.0f, 0.0f   } ),
			// Nonane C9H20
			new Compound (edbGlobalComponentID.Nonane, "C9H20", new float[] { 128.2551f, 303.37f, -64.21f, 0.04535f, 0.1809f, 610.52f, 330.8f, 14.492f, 0.4433f, 0.72224f, 64.418f, 6.0215f, -0.00061f, 4.4283f, 2.9588f, 337.97f, 21.3f, 17.816f, 133.28f, 0.1307f, 0.5009f, 0.9992f, 20543.0f, 123700.0f, 20701.0f, 6996.3f, 124650.0f, 19054.0f, 6493.0f, 66.861f, 124.1f, 0.382f, 0.3665f, 0.5192f, 1.0423f, 1.40719f, 0.7f, 5.6f, 0.0f, 0.0f   } ),
			// Decane C10H22
			new Compound (edbGlobalComponentID.Decane, "C10H22", new float[] { 142.2817f, 345.42f, -21.37f, 0.01335f, 0.06148f, 652.19f, 305.0f, 14.567f, 0.4884f, 0.73458f, 61.127f, 6.1244f, -0.00059f, 4.9126f, 2.6671f, 374.93f, 23.232f, 16.334f, 122.19f, 0.1556f, 0.5967f, 0.9997f, 20494.0f, 125510.0f, 20651.0f, 7742.9f, 126480.0f, 19018.0f, 7190.0f, 74.025f, 118.8f, 0.3813f, 0.3673f, 0.5155f, 1.038f, 1.41384f, 0.7f, 5.4f, 0.0f, 0.0f   } ),
			// Helium He
			new Compound (edbGlobalComponentID.Helium, "He", new float[] { 4.0026f, -452.07f, -455.75f, 0.0f, 0.0f, -450.32f, 33.115f, 4.3437f, -0.3836f, 0.12479f, 1002.4f, 1.0404f, 0.0f, 0.1382f, 94.809f, 10.55f, 3.8471f, 98.641f, 737.88f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 8.841f, 1.2404f, 0.7442f, 0.0f, 1.6667f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f    } ),
			// Argon Ar
			new Compound (edbGlobalComponentID.Argon, "Ar", new float[] { 39.948f, -185.848f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f   } ),
			// neo Pentane C5H12
			new Compound (edbGlobalComponentID._2_2_DimethylPropane , "C5H12", new float[] {	72.1488f, 49.11f, 2.21f, 18.19f, 36.71f, 321.06f,463.5f, 14.728f, 0.1961f, 0.5953f, 106.2f, 4.9631f, -0.00101f, 2.4911f, 5.2597f, 190.12f, 14.537f, 26.105f, 195.28f, 0.0519f, 0.199f, 0.9482f, 20823.0f, 103346f, 20959.0f, 3984.8f, 104022.0f, 19235.0f, 3683.0f, 38.206f, 135.7f, 0.3886f, 0.361f, 0.5374f, 1.0762f, 0.0f, 1.3f, 7.5f, 80.2f, 85.5f, }),
			// 2 Methylpentane C6H14
			new Compound (edbGlobalComponentID._2_MethylPentane , "C6H14", new float[] { 86.1754f, 140.38f, -244.39f, 2.729f, 6.772f, 436.19f, 440.9f, 14.606f, 0.2797f, 0.65786f, 83.591f, 5.4847f, -0.00077f, 2.9754f, 4.4036f, 227.09f, 15.712f, 24.153f, 180.67f, 0.0729f, 0.2795f, 0.9853f, 20753.0f, 113826.0f, 20906.0f, 4747.4f, 114662.0f, 19202.0f, 4395.0f, 45.37f, 138.9f, 0.3833f, 0.3603f, 0.5232f, 1.064f, 1.37402f, 1.2f, 7.0f, 73.5f, 73.4f  } ),
			// 3 Methyl Pentane C6H14
			new Compound (edbGlobalComponentID._3_MethylPentane , "C6H14", new float[] { 86.1754f, 145.85f, -261.2f, 2.439f, 6.103f, 448.54f, 453.0f, 14.591f, 0.2719f, 0.66914f, 79.965f, 5.5787f, -0.00075f, 2.9754f, 4.4036f, 227.09f, 15.447f, 24.567f, 183.77f, 0.0711f, 0.2724f, 0.9877f, 20906.0f, 116627.0f, 20919.0f, 4750.4f, 116700.0f, 19355.0f, 4398.0f, 45.37f, 139.9f, 0.3774f, 0.3544f, 0.5189f, 1.065f, 1.37894f, 1.2f, 7.7f, 74.3f, 74.5f   } ),
			// 2,2 Dimethylbutane C6H14
			new Compound (edbGlobalComponentID._2_2_DimethylButane , "C6H14", new float[] { 86.1754f, 121.49f, -146.12f, 4.236f, 9.86f, 420.7f, 449.9f, 14.74f, 0.2323f, 0.65403f, 84.851f, 5.4528f, -0.00077f, 2.9754f, 4.4036f, 227.09f, 15.804f, 24.012f, 179.62f, 0.061f, 0.2339f, 0.9842f, 20845.0f, 113663.0f, 20857.0f, 4736.3f, 113729.0f, 19294.0f, 4384.0f, 45.37f, 131.5f, 0.3812f, 0.3581f, 0.5148f, 1.0643f, 1.37141f, 1.2f, 7.0f, 93.4f, 91.8f  } ),
			// 2,3 Dimethylbutane C6H14
			new Compound (edbGlobalComponentID._2_3_DimethylButane , "C6H14", new float[] { 86.1754f, 136.34f, -198.54f, 3.057f, 7.41f, 440.62f, 454.4f, 14.938f, 0.2464f, 0.66599f, 80.966f, 5.5525f, -0.00073f, 2.9754f, 4.4036f, 227.09f, 15.52f, 24.451f, 182.91f, 0.0672f, 0.2575f, 0.9862f, 20883.0f, 115952.0f, 20896.0f, 4745.1f, 116023.0f, 19332.0f, 4393.0f, 45.37f, 135.6f, 0.3747f, 0.3516f, 0.5132f, 1.0655f, 1.37732f, 1.2f, 7.0f, 94.3f, 0.3f   } ),
			// Ethylene C2H4
			new Compound (edbGlobalComponentID.Ethylene, "C2H4", new float[] { 28.0532f, -154.79f, -272.49f, 0.0f, 0.0f, 48.56f, 731.3f, 13.374f, 0.0866f, 0.5682f, 117.53f, 4.7372f, 0.0f, 0.9686f, 13.5273f, 73.92f, 5.9219f, 64.081f, 479.36f, 0.0207f, 0.0795f, 0.0f, 0.0f, 0.0f, 21640.0f, 1599.7f, 102515.0f, 0.0f, 1499.0f, 14.327f, 207.4f, 0.3573f, 0.2865f, 0.0f, 1.2471f, 0.0f, 2.9f, 32.0f, 75.6f, 0.03f   } ),
			// Propylene C3H6
			new Compound (edbGlobalComponentID.Propylene, "C3H6", new float[] { 42.0797f, -53.72f, -301.35f, 131.3f, 227.3f, 195.91f, 660.6f, 14.335f, 0.1461f, 0.5226f, 139.26f, 4.3571f, -0.0018f, 1.4529f, 9.0182f, 110.89f, 9.6578f, 39.293f, 293.93f, 0.0327f, 0.1254f, 0.8345f, 20875.0f, 90954.0f, 21040.0f, 2333.0f, 91672.0f, 19514.0f, 2182.0f, 21.491f, 188.7f, 0.3572f, 0.3101f, 0.6036f, 1.1519f, 1.31616f, 2.1f, 11.1f, 84.9f, 0.2f   } ),
			// Methyl Alcohol CH4O
			new Compound (edbGlobalComponentID.MethylAlcohol, "CH4O", new float[] { 32.0419f, 148.07f, -143.57f, 1.481f, 4.641f, 464.41f, 1191.6f, 17.573f, 0.5625f, 0.79595f, 46.275f, 6.636f, -0.00065f, 1.1063f, 11.8433f, 84.44f, 4.8285f, 78.592f, 587.91f, 0.0764f, 0.293f, 0.9803f, 9749.0f, 64694.0f, 10265.0f, 866.7f, 68117.0f, 8557.0f, 766.1f, 7.164f, 473.4f, 0.3238f, 0.2618f, 0.5921f, 1.2367f, 1.33038f, 5.5f, 44.0f, 0.0f, 0.0f   } ),
			// Sulfur Dioxide SO2
			new Compound (edbGlobalComponentID.SulfurDioxide, "SO2", new float[] { 64.0638f, 13.97f, -103.81f, 41.01f, 85.53f, 315.48f, 1143.5f, 32.775f, 0.2557f, 1.3952f, -30.081f, 11.632f, -0.00109f, 2.212f, 5.9235f, 168.82f, 5.5077f, 68.901f, 515.41f, 0.0361f, 0.1383f, 0.9426f, 2153.0f, 25039.0f, 1992.0f, -336.3f, 23169.0f, 2153.0f, -336.3f, 0.0f, 167.3f, 0.1474f, 0.1164f, 0.3295f, 1.2664f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f   } )
		};

		/// <summary>
		/// SI rows in the same compound order as the FPS table, so an index means the same compound
		/// in both. Row lengths differ: a row of 39 values or fewer is read through the enum
		/// indexer with shifted positions, a longer row is read at the FPS positions, and argon is
		/// an all-zero row of 39.
		/// </summary>
		static Compound [] compoundsSI = new Compound [] {
			// methane
			new Compound ( edbGlobalComponentID.Methane, "CH4", new float[] { 16.0425f, 111.67f, 90.69f, 3375.5f, 35000.0f, 190.56f, 4599.0f, 162.66f, 0.0114f, 0.300000f, 340.00000f, 300.0f, .0f, 0.5539f, 1.4739f, 0.67848f, 53.475f, 442.17f, 0.00442f, 0.04453f, 0.0f, 0.0f, 0.0f, 55.575f, 37.706f, 0.0f, 33.950f, 9.552f, 510.8f, 2.2036f, 1.6853f, 0.0f, 1.3075f, 1.00042f, 5.0f, 15.0f, 0.0f, 0.0f, 0.0f } ),
			// nitrogen
			new Compound (edbGlobalComponentID.Nitrogen, "N2", new float[] { 28.0134f, 77.355f, 63.151f, 0.0f, 0.0f, 126.19f, 3396.0f, 313.30f, 0.0372f, 0.8068f, 43.88400f, 806.10f, .0f, 0.9672f, 0.8441f, 1.1848f, 34.753f, 680.40f, 0.00170f, 0.01712f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 199.2f, 1.0395f, 0.7427f, 0.0f, 1.3996f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f  } ),
			// Carbon Dioxide CO2
			new Compound (edbGlobalComponentID.CarbonDioxide, "CO2", new float[] { 44.0095f, 194.69f, 216.59f, 5087.0f, 0.0f, 304.1f, 7377.0f, 467.6f, 0.2239f, 0.821950f, 40.65200f, 821.20f, -0.01392f, 1.5195f, 0.5373f, 1.8613f, 53.59f, 441.20f, 0.00745f, 0.07500f, 0.5814f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 573.3f, 0.8334f, 0.6445f, 2.8376f, 1.2931f, 1.22994f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f  } ),
			// Ethane C2H
			new Compound (edbGlobalComponentID.Ethane, "C2H6", new float[] { 30.069f, 184.57f, 90.37f, 0.0f, 5500.0f, 305.32f, 4872.2f, 206.18f, 0.0995f, 0.358170f, 263.56000f, 357.85f, -0.01277f, 1.0382f, 0.7864f, 1.2717f, 84.027f, 281.40f, 0.00910f, 0.09160f, 0.5834f, 51.6040f, 18467.0f, 51.951f, 66.066f, 47.172f, 60.430f, 16.715f, 489.4f, 1.7054f, 1.4289f, 4.005f, 1.1935f, 1.00072f, 2.9f, 13.0f, 0.05f, 1.6f, 0.0f  } ),
			// Propane C3H
			new Compound (edbGlobalComponentID.Propane, "C3H8", new float[] { 44.0956f, 231.04f, 85.53f, 731.51f, 1369.4f, 369.89f, 4251.2f, 220.48f, 0.1521f, 0.507960f, 147.07000f, 507.50f, -0.00299f, 1.5225f, 0.5362f, 1.8649f, 86.888f, 272.13f, 0.01320f, 0.13330f, 0.8514f, 49.9900f, 25370.0f, 50.369f, 93.934f, 45.961f, 86.420f, 23.879f, 425.6f, 1.6191f, 1.4305f, 2.584f, 1.1318f, 1.00103f, 2.0f, 9.5f, 97.1f, 1.8f, 0.0f  } ),
			// Water H2O
			new Compound (edbGlobalComponentID.Water, "H2O", new float[] { 18.0153f, 373.12f, 273.16f, 1.7058f, 7.3849f, 647.1f, 22064.0f, 322.00f, 0.3443f, 1.000000f, 10.00000f, 999.102f, -0.00015f, 0.62202f, 1.3125f, 0.76191f, 18.031f, 1311.3f, 0.02495f, 0.25110f, 0.9989f, 0.0f, 0.0f, 2.4662f, 1.879f, 0.0f, 0.0f, 0.0f, 2256.5f, 1.862f, 1.4005f, 4.1888f, 1.3295f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f  } ),
			// H2S
			new Compound (edbGlobalComponentID.HydrogenSulfide, "H2S", new float[] { 34.0809f, 212.85f, 187.7f, 1565.0f, 2863.0f, 373.1f, 9000.0f, 347.28f, 0.1005f, 0.800100f, 45.35300f, 799.40f, -0.00306f, 1.1767f, 0.6938f, 1.4414f, 42.63f, 554.60f, 0.00913f, 0.09200f, 0.8475f, 16.0310f, 12815.0f, 16.501f, 23.784f, 14.727f, 21.905f, 7.164f, 546.4f, 0.9976f, 0.7536f, 2.1277f, 1.3237f, 1.33424f, 4.3f, 45.5f, 0.0f, 0.0f, 0.0f  } ),
			// Hydrogen H2
			new Compound (edbGlobalComponentID.Hydrogen, "H2", new float[] { 2.0159f, 20.37f, 13.96f, 0.0f, 0.0f, 33.15f, 1296.4f, 31.26f, -0.2187f, 0.0709120f, 1863.9000f, 70.848f, .0f, 0.0696f, 11.7293f, 0.0853f, 28.45f, 831.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 141.950f, 12.102f, 0.0f, 10.223f, 2.388f, 448.7f, 14.2647f, 10.1402f, 0.0f, 1.4067f, 1.36272f, 4.0f, 74.2f, 0.0f, 0.0f, 0.0f  } ),
			// Carbon Monoxide CO
			new Compound (edbGlobalComponentID.CarbonMonoxide, "CO", new float[] { 28.0101f, 81.64f, 68.16f, 0.0f, 0.0f, 132.86f, 3494.0f, 303.91f, 0.0497f, 0.793930f, 46.72700f, 793.21f, 0.0f, 0.9671f, 0.8442f, 1.1846f, 35.31f, 669.600f, 0.00216f, 0.02170f, 0.0f, 0.0f, 0.0f, 10.1000f, 11.965f, 0.0f, 11.9650f, 2.388f, 214.7f, 1.0400f, 0.7432f, 0.0f, 1.3994f, 0.0f, 12.5f, 74.2f, 0.0f, 0.0f, 0.0f  } ),
			// Oxygen O2
			new Compound (edbGlobalComponentID.Oxygen, "O2", new float[] { 31.9988f, 90.188f, 54.361f, 0.0f, 0.0f, 154.58f, 5043.0f, 436.14f, 0.0222f, 1.1422f, -7.62f, 1141.2f, 0.0f, 1.1048f, 0.7389f, 1.3533f, 28.04f, 843.30f, 0.00275f, 0.02764f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 213.1f, 0.9166f, 0.6568f, 0.0f, 1.3956f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f  } ),
			// Iso-butane C4H10
			new Compound (edbGlobalComponentID.Isobutane, "C4H10", new float[] { 58.1222f, 261.40f, 113.73f, 258.99f, 531.21f, 407.81f, 3629.0f, 225.50f, 0.183500f, 0.563460f, 119.63000f, 562.95f, -0.00217f, 2.0068f, 0.4068f, 2.4581f, 103.25f, 229.020f, 0.01680f, 0.16950f, 0.9198f, 49.0380f, 27606.0f, 49.388f, 121.40f, 45.216f, 112.00f, 31.043f, 365.10f, 1.6162f, 1.4731f, 2.3586f, 1.0971f, 1.00123f, 1.8f, 8.5f, 97.6f, 0.1f, 0.0f  } ),
			// normal Butane C4H10
			new Compound (edbGlobalComponentID.NormalButane, "C4H10", new float[] { 58.1222f, 272.66f, 134.90f, 176.15f, 378.49f, 425.13f, 3796.0f, 228.00f, 0.200800f, 0.584780f, 110.47000f, 584.25f, -0.00194f, 2.0068f, 0.4068f, 2.4581f, 99.482f, 237.680f, 0.01790f, 0.18070f, 0.9394f, 49.1660f, 28725.0f, 49.546f, 121.79f, 45.345f, 112.40f, 31.043f, 385.70f, 1.6511f, 1.5080f, 2.3805f, 1.0949f, 1.00133f, 1.5f, 9.0f, 89.6f, 93.8f, 0.0f  } ),
			// Iso-pentane C5H12
			new Compound (edbGlobalComponentID.Isopentane, "C5H12", new float[] { 72.1488f, 300.98f, 112.65f, 63.570f, 151.51f, 460.35f, 3378.0f, 236.00f, 0.2274f, 0.625640f, 94.66800f, 625.08f, -0.00160f, 2.4911f, 0.3277f, 3.0514f, 115.42f, 204.85f, 0.02200f, 0.22140f, 0.9682f, 48.5930f, 30375.0f, 48.950f, 149.36f, 44.898f, 138.10f, 38.206f, 343.30f, 1.6003f, 1.4851f, 2.2208f, 1.0776f, 1.35669f, 1.3f, 8.0f, 90.3f, 92.3f, 0.0f  } ),
			// normal Pentane C5H12
			new Compound (edbGlobalComponentID.NormalPentane, "C5H12", new float[] { 72.1488f, 309.21f, 143.47f, 46.450f, 115.67f, 469.70f, 3370.0f, 232.00f, 0.2515f, 0.631190f, 92.68000f, 630.62f, -0.00154f, 2.4911f, 0.3277f, 3.0514f, 114.41f, 206.670f, 0.02320f, 0.23300f, 0.9744f, 48.6680f, 30691.0f, 49.045f, 149.65f, 44.974f, 138.40f, 38.206f, 357.60f, 1.6216f, 1.5064f, 2.2698f, 1.0765f, 1.36010f, 1.4f, 8.3f, 62.6f, 61.7f, 0.0f  } ),
			// Hexane C6H14
			new Compound (edbGlobalComponentID.Hexane, "C6H14", new float[] { 86.1754f, 341.86f, 177.83f, 12.86f, 37.292f, 507.50f, 3012.0f, 233.18f, 0.2986f, 0.664520f, 81.43600f, 663.92f, -0.00137f, 2.9754f, 0.2744f, 3.6446f, 129.80f, 182.170f, 0.02960f, 0.29840f, 0.9886f, 48.3420f, 32095.0f, 48.715f, 177.55f, 44.735f, 164.39f, 45.370f, 334.90f, 1.6125f, 1.5160f, 2.2104f, 1.0636f, 1.37698f, 1.1f, 7.7f, 26.0f, 24.8f, 0.0f  } ),
			// Heptane C7H16
			new Compound (edbGlobalComponentID.Heptane, "C7H16", new float[] { 100.2019f, 371.53f, 182.55f, 3.622f, 12.326f, 540.13f, 2736.0f, 232.00f, 0.3494f, 0.688640f, 73.97700f, 688.02f, -0.00122f, 3.4597f, 0.2360f, 4.2378f, 145.64f, 162.350f, 0.03640f, 0.36600f, 0.9952f, 48.1030f, 33096.0f, 48.474f, 205.42f, 44.555f, 190.39f, 52.534f, 316.90f, 1.6057f, 1.5227f, 2.2038f, 1.0545f, 1.39024f, 1.0f, 7.0f, 0.0f, 0.0f, 0.0f   } ),
			// Octane C8H18
			new Compound (edbGlobalComponentID.Octane, "C8H18", new float[] { 114.2285f, 398.77f, 216.37f, 1.030f, 4.1263f, 568.83f, 2487.0f, 234.90f, 0.3971f, 0.706930f, 68.66100f, 706.30f, -0.00114f, 3.9440f, 0.2070f, 4.8310f, 161.73f, 146.200f, 0.04310f, 0.43430f, 0.9981f, 47.9190f, 33845.0f, 48.290f, 233.29f, 44.418f, 216.38f, 59.697f, 302.20f, 1.6008f, 1.5280f, 2.1918f, 1.0476f, 1.39987f, 0.8f, 6.5f, 0.0f, 0.0f, 0.0f  } ),
			// Nonane C9H20
			new Compound (edbGlobalComponentID.Nonane, "C9H20", new float[] { 128.2551f, 423.91f, 219.70f, 0.3010f, 1.4140f, 594.60f, 2281.0f, 232.14f, 0.4433f, 0.722620f, 64.31500f, 721.97f, -0.00109f, 4.4283f, 0.1844f, 5.4242f, 177.650f, 133.100f, 0.05000f, 0.50280f, 0.9992f, 47.7840f, 34498.0f, 48.152f, 261.19f, 44.320f, 242.40f, 66.861f, 288.60f, 1.5967f, 1.5319f, 2.1719f, 1.0423f, 1.40742f, 0.7f, 5.6f, 0.0f, 0.0f, 0.0f  } ),
			// Decane C10H22
			new Compound (edbGlobalComponentID.Decane, "C10H22", new float[] { 142.2817f, 447.27f, 243.50f, 0.08827f, 0.4867f, 617.70f, 2103.0f, 233.34f, 0.4884f, 0.734960f, 61.02700f, 734.30f, -0.00106f, 4.9126f, 0.1662f, 6.0174f, 193.770f, 122.030f, 0.05950f, 0.59910f, 0.9997f, 47.6710f, 35004.0f, 48.037f, 289.06f, 44.236f, 268.39f, 74.025f, 276.40f, 1.5938f, 1.5354f, 2.1562f, 1.0381f, 1.41409f, 0.7f, 5.4f, 0.0f, 0.0f, 0.0f    } ),
			// Helium He
			new Compound (edbGlobalComponentID.Helium, "He", new float[] { 4.0026f, 4.22380f, 2.17680f, 0.0f, 0.0f, 5.19530f, 228.32f, 69.58f, -0.3836f, 0.124780f, 1002.5000f, 124.67f, .0f, 0.1382f, 5.9074f, 0.16928f, 32.106f, 736.470f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 20.564f, 5.1932f, 3.1159f, 0.0f, 1.6667f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f   } ),
			// Argon Ar
			new Compound (edbGlobalComponentID.Argon, "Ar", new float [ 39 ] ),
			// neo Pentane C5H12
			new Compound (edbGlobalComponentID._2_2_DimethylPropane , "C5H12", new float[] {	72.14880f, 282.65f, 256.60f, 123.00f, 269.90f, 433.74f, 3196.0f, 235.93f, 0.1961f, 0.595850f, 105.98000f, 595.31f, -0.00182f, 2.4911f, 0.3277f, 3.0514f, 121.20f, 195.100f, 0.01980f, 0.19960f, 0.9489f, 48.4350f, 28834.0f, 48.753f, 148.76f, 44.741f, 137.49f, 38.206f, 315.70f, 1.6239f, 1.5086f, 2.2469f, 1.0764f, 0.0f, 1.3f, 7.5f, 80.2f, 85.5f, 0.0f  }),
			// 2 Methylpentane C6H14
			new Compound (edbGlobalComponentID._2_MethylPentane , "C6H14", new float[] { 86.17540f, 333.36f, 119.60f, 18.350f, 50.71f, 497.70f, 3040.0f, 233.97f, 0.2797f, 0.658310f, 83.44400f, 657.72f, -0.00138f, 2.9754f, 0.2744f, 3.6446f, 131.00f, 180.500f, 0.02790f, 0.28050f, 0.9855f, 48.2740f, 31750.0f, 48.629f, 177.23f, 44.665f, 164.08f, 45.370f, 323.10f, 1.6021f, 1.5056f, 2.1879f, 1.0641f, 1.37434f, 1.2f, 7.0f, 73.5f, 73.4f, 0.0f  } ),
			// 3 Methyl Pentane C6H14
			new Compound (edbGlobalComponentID._3_MethylPentane , "C6H14", new float[] { 86.17540f, 336.40f, 110.26f, 16.400f, 45.74f, 504.56f, 3123.1f, 233.73f, 0.2719f, 0.669590f, 79.82300f, 668.99f, -0.00135f, 2.9754f, 0.2744f, 3.6446f, 128.80f, 183.600f, 0.02710f, 0.27290f, 0.9879f, 48.6280f, 32532.0f, 48.659f, 177.34f, 45.019f, 164.19f, 45.370f, 325.30f, 1.5774f, 1.4809f, 2.1701f, 1.0652f, 1.37924f, 1.2f, 7.7f, 74.3f, 74.5f, 0.0f  } ),
			// 2,2 Dimethylbutane C6H14
			new Compound (edbGlobalComponentID._2_2_DimethylButane , "C6H14", new float[] { 86.17540f, 322.870f, 174.2f, 28.54f, 73.42f, 489.09f, 3101.8f, 236.12f, 0.2323f, 0.654500f, 84.69600f, 653.91f, -0.00139f, 2.9754f, 0.2744f, 3.6446f, 131.80f, 179.400f, 0.02330f, 0.23450f, 0.9845f, 48.4870f, 31706.0f, 48.515f, 176.82f, 44.878f, 163.66f, 45.370f, 305.80f, 1.5931f, 1.4967f, 2.1529f, 1.0645f, 1.37172f, 1.2f, 7.0f, 93.4f, 91.8f, 0.0f   } ),
			// 2,3 Dimethylbutane C6H14
			new Compound (edbGlobalComponentID._2_3_DimethylButane , "C6H14", new float[] { 86.17540f, 331.12f, 145.07f, 20.57f, 55.37f, 500.16f, 3132.8f, 239.28f, 0.2464f, 0.666420f, 80.82900f, 665.82f, -0.00131f, 2.9754f, 0.2744f, 3.6446f, 129.40f, 182.700f, 0.02560f, 0.25800f, 0.9865f, 48.576f, 32343.0f, 48.606f, 177.15f, 44.967f, 163.99f, 45.370f, 315.40f, 1.5659f, 1.4694f, 2.1462f, 1.0657f, 1.37762f, 1.2f, 7.0f, 94.3f, 0.30f, 0.0f  } ),
			// Ethylene C2H4
			new Compound (edbGlobalComponentID.Ethylene, "C2H4", new float[] { 28.0532f, 169.38f, 103.99f, 0.0f, 0.0f, 282.35f, 5042.0f, 214.24f, 0.0866f, 0.568150f, 117.55000f, 567.64f, .0f, 0.9686f, 0.8429f, 1.1864f, 49.420f, 478.400f, 0.00790f, 0.07980f, 0.0f, 0.0f, 0.0f, 50.337f, 59.721f, 0.0f, 55.960f, 14.327f, 482.4f, 1.4941f, 1.1977f, 0.0f, 1.2475f, 0.0f, 2.9f, 32.0f, 75.6f, 0.03f, 0.0f  } ),
			// Propylene C3H6
			new Compound (edbGlobalComponentID.Propylene, "C3H6", new float[] { 42.0797f, 225.53f, 87.95f, 892.0f, 1648.5f, 364.21f, 4555.0f, 229.63f, 0.1461f, 0.523460f, 138.82000f, 522.99f, -0.00321f, 1.4529f, 0.5619f, 1.7797f, 80.46f, 293.900f, 0.01250f, 0.12580f, 0.8362f, 48.5570f, 25395.0f, 48.941f, 87.097f, 45.39f, 81.46f, 21.491f, 439.0f, 1.4937f, 1.2961f, 2.5227f, 1.1525f, 1.31657f, 2.1f, 11.1f, 84.9f, 0.20f, 0.0f  } ),
			// Methyl Alcohol CH4O
			new Compound (edbGlobalComponentID.MethylAlcohol, "CH4O", new float[] { 32.0419f, 337.63f, 175.61f, 9.899f, 35.52f, 513.38f, 8215.9f, 281.49f, 0.5625f, 0.796400f, 46.17500f, 795.68f, -0.00118f, 1.1063f, 0.7379f, 1.3551f, 40.27f, 587.200f, 0.02930f, 0.29500f, 0.9805f, 22.6770f, 18044.0f, 23.878f, 32.358f, 19.904f, 28.599f, 7.164f, 1101.0f, 1.3547f, 1.0952f, 2.4761f, 1.2369f, 1.33060f, 5.5f, 44.0f, 0.0f, 0.0f, 0.0f   } ),
			// Sulfur Dioxide SO2
			new Compound (edbGlobalComponentID.SulfurDioxide, "SO2", new float[] { 64.0638f, 263.13f, 197.70f, 277.10f, 630.60f, 430.64f, 7884.0f, 525.00f, 0.2557f, 1.396600f, -30.18300f, 1395.3f, -0.00196f, 2.2120f, 0.3691f, 2.7094f, 45.91f, 515.000f, 0.01380f, 0.13880f, 0.9433f, -5.0074f, -6986.9f, -4.633f, -12.553f, -5.0074f, -12.553f, 0.0f, 389.10f, 0.6167f, 0.4869f, 1.3792f, 1.2665f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f  } )
		};





		/// <summary>
		///   Returns the number of compounds.
		/// </summary>
		public static int CompoundCount { get { return compoundsFPS.Length ; } }

		/// <summary>
		///   Returns the compound at the specified index.
		/// </summary>
		public static Compound GetCompoundFPS ( int index ) { return compoundsFPS [ index ] ; }

		/// <summary>
		///   Returns the compound corresponding to a global component ID.
		/// </summary>
		public static Compound GetCompoundFPS ( edbGlobalComponentID index ) { return compoundsFPS [ ( int ) index ] ; }

		/// <summary>
		/// Raw position lookup: field is the stored array slot with no SI remapping, which for a
		/// full-length FPS row equals the ValueField ordinal.
		/// </summary>
		public static float GetCompoundValueFPS ( int index , int field ) { return compoundsFPS [ index ] [ field ] ; }

		/// <summary>
		/// Goes through the Compound enum indexer, so the field is found by name even on a
		/// shortened row.
		/// </summary>
		public static float GetCompoundValueFPS ( edbGlobalComponentID index , ValueField field ) { return compoundsFPS [ ( int ) index ] [ field ] ; }

		/// <summary>
		/// Casts the id to a row position, then reads the raw slot like the int and int overload.
		/// </summary>
		public static float GetCompoundValueFPS ( edbGlobalComponentID index , int field ) { return compoundsFPS [ ( int ) index ] [ field ] ; }

		/// <summary>
		///   Returns the compound at the specified index.
		/// </summary>
		public static Compound GetCompoundSI ( int index ) { return compoundsSI [ index ] ; }

		/// <summary>
		///   Returns the compound corresponding to a global component ID.
		/// </summary>
		public static Compound GetCompoundSI ( edbGlobalComponentID index ) { return compoundsSI [ ( int ) index ] ; }

		/// <summary>
		/// Raw SI slot: a ValueField ordinal past Volume_ft3_Gallon cast to int lands on another
		/// field of a shortened row, for example slot 25 of the SI methane row is 0.0, while the
		/// enum overload returns 37.706.
		/// </summary>
		public static float GetCompoundValueSI ( int index , int field ) { return compoundsSI [ index ] [ field ] ; }

		/// <summary>
		/// Enum lookup with the per-row shift: GrossHV_AsGas_btu_ft3 (ordinal 25) on the SI methane
		/// row reads slot 24, which holds 37.706.
		/// </summary>
		public static float GetCompoundValueSI ( edbGlobalComponentID index , ValueField field ) { return compoundsSI [ ( int ) index ] [ field ] ; }

		/// <summary>
		/// Casts the id to a row position and reads the raw slot with no remapping.
		/// </summary>
		public static float GetCompoundValueSI ( edbGlobalComponentID index , int field ) { return compoundsSI [ ( int ) index ] [ field ] ; }

		/// <summary>
		/// Maps a base pressure in psi to a factor by exact float equality: 14.65f gives 0.9825 and
		/// 15.025f gives 0.9829, while every other input, including the listed 14.696 and 14.73
		/// cases, gives 0.9826, so a value such as 14.6501f falls to the default.
		/// </summary>
		public static float Get1_Xw ( float basePressurePsi )
		{
			if ( basePressurePsi == 14.65f )
				return 0.9825f ;
			else if ( basePressurePsi == 14.696 )
				return 0.9826f ;
			else if ( basePressurePsi == 14.73 )
				return 0.9826f ;
			else if ( basePressurePsi == 15.025f )
				return 0.9829f ;
			else
				return 0.9826f ;

		}

		/// <summary>
		/// Returns 1 / (1 − P·b²/14.696), with P the base pressure in psi and b the summed
		/// summation factor. Example: b = 0.05 and P = 14.696 give 1 / (1 − 0.0025) ≈ 1.0025; P·b²
		/// equal to 14.696 divides by zero.
		/// </summary>
		public static float ZBase ( float sumZFactor , float basePressurePsi ) { return ( float ) ( 1.0 / ( 1.0 - basePressurePsi * Math.Pow ( sumZFactor , 2.0 ) / 14.696 ) ) ; }

		/// <summary>
		/// Divides a heating value by the square root of the real relative density: 1010 / √0.5539
		/// ≈ 1357.1. A zero density yields infinity and a negative one NaN, as nothing checks the
		/// input.
		/// </summary>
		public static float Wobbe ( float btu , float realRelDensGas ) { return ( float ) ( btu / Math.Pow ( realRelDensGas , 0.5 ) ) ; }

		/// <summary>
		/// Fills data for one stream from moleFracs, indexed by table row with water at 5; tCStream
		/// is in °C, and KPaStream and KPaTable are in kPa. The caller's moleFracs is written: slot
		/// 5 is zeroed for the dry pass and restored only inside the wet branch, so it stays zero
		/// when no heating value is found.
		/// </summary>
		public static void Calculate ( StreamData data , float [] moleFracs , ComponentSplitter [] splitters , float KPaStream , float tCStream , float KPaTable , UnitSystem uSys , bool normalized )
		{
			UInt64 i ;
			// Sums of the unscaled liquid volumes and mass contributions; they set the factors
			// that later rescale lvPrcts and wtPrcts to percentages.
			float sumLVPrcts = 0.0f , sumWTPrcts = 0.0f ;
			float molFrc , totWater ;
			float cmpEmpirical ;
			// Totals are cleared because later code adds into them. Fields assigned only inside
			// the positive-heating-value branch, such as zFactor, wobbe and the gpm bands, are not
			// cleared and keep an earlier call's values when that branch is skipped.
			data.totMolarMass = 0.0f ;
			data.totRealGasRelativeDensitiy = 0.0f ;
			data.totRealLiquidRelativeDensity = 0.0f ;
			data.totLiquidDensity = 0.0f ;
			data.totGrossBtu = 0.0f ;
			data.totNetBtu = 0.0f ;
			data.totGpm = 0.0f ;
			data.reidVaporPressure = 0.0f ;

			// -------------------------------------------------
			data.realLiquidRelativeDensity = 0.0f ;
			// This and the line above are accumulated with += in the liquid loop, so they must
			// start at zero.
			data.liquidDensity = 0.0f ;

			// local variables
			float xw ;
			// Saturation factor chosen from the stream pressure, not the table pressure; it turns
			// the dry heating values into the saturated ones.
			float satFactor = _calcXw ( KPaStream ) ;
			float xHFactor ;
			float presRatio ;
			float tempRatio ;
			float zCalc ;
			// Working fraction buffer, one slot per table row; every sum below reads fractions
			// from here rather than from moleFracs.
			float [] fs = new float [ CMPID_Max ] ;
			Compound [] cmps ;

			data.units = uSys ;

			// All table lookups go through cmps, so FPS and SI results share one code path; SI
			// rows are remapped only where a ValueField rather than an int is passed to the
			// indexer.
			cmps = uSys == UnitSystem.FPS ? compoundsFPS : compoundsSI ;

			// Base pressure as a multiple of 14.696 psi, using kPa × 0.145038 = psi: 101.325 kPa
			// gives 1.0, and 103.59 kPa gives about 1.0223.
			presRatio = KPaTable * 0.145038f / 14.696f ;

			// 60 F (519.67 R), the table base, over the absolute stream temperature in Rankine. For
			// example, 15.556 C is 60 F, and 519.67 / 519.67 gives 1.0.
			tempRatio = ( 60.0f + 459.67f ) / ( tCStream * 1.8f + 32.0f + 459.67f ) ;

			// Stream pressure as a multiple of 14.696 psi: 200 kPa is 29.008 psi, giving about
			// 1.974.
			xw = KPaStream * 0.145038f / 14.696f ;

			// Combined stream pressure and temperature ratio applied to every total below; 200 kPa
			// at 15.556 °C gives about 1.974 × 1.0 = 1.974.
			xHFactor = xw * tempRatio ;

			// tempRatio now holds the base-pressure ratio; in the first loop it scales each
			// component's stored heating value, while the totals stay unscaled until zFactor and
			// xHFactor are applied.
			tempRatio = presRatio ;

			// Keeps the water fraction so the wet branch can put it back; slot 5 is the water row
			// in both tables.
			totWater = moleFracs [ 5 ] ;

			// Zeroing water before the conversion makes fs, and so the first loop's totals, dry.
			moleFracs [ 5 ] = 0.0f ;

			// Rebuilds fs from moleFracs with the normalized flag; the wet branch calls it again
			// after water is restored.
			ComponentSplitter.ConvertFracs ( fs , moleFracs , normalized ) ;

			// Per-component pass over the dry fractions that accumulates heating values and ideal
			// relative density, storing each contribution and its total.
			for ( i = 0 ; i < CMPID_Max ; i++ )
			{
				// M 	mole %,
				molFrc = fs [ i ] ;

				// Uses the enum indexer, so on a shortened SI row the gross value is found at its
				// shifted slot; methane in FPS at fraction 1.0 contributes 1010.
				cmpEmpirical = molFrc * cmps [ i ] [ ValueField.GrossHV_AsGas_btu_ft3 ] ;

				// Stored per component after scaling by the base-pressure ratio, for example 1010
				// × 1.0223 ≈ 1032.5 at 103.59 kPa, while the total in the next step stays
				// unscaled.
				data.grossBtus [ i ] = cmpEmpirical * tempRatio ;

				// Btu/Mole of gas at stream temp
				data.totGrossBtu = data.totGrossBtu + cmpEmpirical ;

				// Same pattern for the net volumetric heating value; methane in FPS gives 909.4
				// per unit fraction.
				cmpEmpirical = molFrc * cmps [ i ] [ ValueField.NetHv_AsGas_btu_ft3 ] ;

				data.netBtus [ i ] = cmpEmpirical * tempRatio ;

				// Btu/Mole of gas at stream temp
				data.totNetBtu = data.totNetBtu + cmpEmpirical ;

				// The int cast reads slot 13 directly; the enum indexer applies no shift at this
				// position, so both lookups return the same value on every row.
				cmpEmpirical = molFrc * cmps [ i ] [ ( int ) ValueField.DensOfGas_RelativeDens ] ;

				data.realGasRelativeDensities [ i ] = cmpEmpirical ;

				// Ideal relative density of the mix, later corrected by zAir and the
				// compressibility.
				data.totRealGasRelativeDensitiy = data.totRealGasRelativeDensitiy + data.realGasRelativeDensities [ i ] ;
			}

			// Everything else runs only when the dry gross total is positive; a stream of
			// zero-heating-value rows only, such as nitrogen and CO2, leaves all later fields
			// untouched.
			if ( data.totGrossBtu > 0.0 )
			{
				// ==================================================================
				// Stream Property Calculations
				// ==================================================================

				zCalc = AGA8_2003.CalculateZ ( tCStream , KPaStream , fs ) ;
				// Stores the inverse of the AGA8 Z computed for the dry fractions at stream
				// conditions; Z = 0.998 gives 1.002.
				data.zFactor = 1.0f / zCalc ;
				// For pure methane in FPS with zFactor 1.002: 0.5539 × 0.99959 × 1.002 ≈ 0.5548.
				data.realGasRelativeDensity = data.totRealGasRelativeDensitiy * zAir * data.zFactor ;

				// Pure methane with zFactor 1.002 and the stream at 60 °F and 14.696 psi: 1010 ×
				// 1.002 × 1.0 ≈ 1012.0.
				data.grossDryBtu = data.totGrossBtu * data.zFactor * xHFactor ; // Btu/CuFT of dry air at base conditions
				

				// Dry to saturated by the pressure-chosen factor: 1012.0 × 0.9826 ≈ 994.4.
				data.grossSatBtu = data.grossDryBtu * satFactor ;

				// Net values follow the same chain as gross: the dry total times the inverse Z and
				// xHFactor, then the saturation factor.
				data.netDryBtu = data.totNetBtu * data.zFactor * xHFactor ;

				data.netSatBtu = data.netDryBtu * satFactor ;

				// Uses the dry gross value: 1012.0 / √0.5548 ≈ 1358.7.
				data.wobbe = data.grossDryBtu / ( float ) Math.Sqrt ( data.realGasRelativeDensity ) ;

				// Relative density times the fixed factor 76.4976; 0.5548 gives about 42.44.
				data.gasDensity = data.realGasRelativeDensity * 76.4976f ;
				

				// With no water the actual values equal the dry ones.
				if ( totWater == 0.0 )
				{
					data.grossActualBtu = data.grossDryBtu ;

					data.netActualBtu = data.netDryBtu ;
				}
				else
				{

					// Sums over the wet fractions, where the water row contributes through its own
					// heating value columns.
					float grossH20 = 0.0f , netH20 = 0.0f ;

					// Puts water back into the caller's array so the second conversion includes
					// it; from here fs holds wet fractions, which the GPM and liquid loops below
					// also read.
					moleFracs [ 5 ] = totWater ;

					ComponentSplitter.ConvertFracs ( fs , moleFracs , normalized ) ;

					// Recalculate callout items after normalizing to 100%
					zCalc = AGA8_2003.CalculateZ ( tCStream , KPaStream , fs ) ;

					// Re-sums both heating values with the same enum lookups as the first loop but
					// stores no per-component values.
					for ( i = 0 ; i < CMPID_Max ; i++ )
					{
						molFrc = fs [ i ] ;
						grossH20 += molFrc * cmps [ i ] [ ValueField.GrossHV_AsGas_btu_ft3 ] ;
						netH20 += molFrc * cmps [ i ] [ ValueField.NetHv_AsGas_btu_ft3 ] ;
					}
										
					// Scales by data.zFactor, which this branch does not reassign and so still
					// holds the dry-pass value, and by xHFactor.
					data.grossActualBtu = grossH20 * data.zFactor * xHFactor ;

					data.netActualBtu = netH20 * data.zFactor * xHFactor ;
				}

				// Component loop for GPM, liquid volume, mass and vapor pressure; fs holds wet
				// fractions when water was present and dry ones otherwise.
				for ( i = 0 ; i < CMPID_Max ; i++ )
				{
					molFrc = fs [ i ] ;

					// Rows 0, 1 and 2, and any row with a zero ft3-per-gallon value, get no GPM,
					// the latter avoiding a division by zero. Other rows get fraction × 1000 /
					// volume × xHFactor, for example propane in FPS at 0.05 with xHFactor 1: 0.05
					// × 1000 / 36.391 ≈ 1.374.
					float volGallon = cmps [ i ] [ ( int ) ValueField.Volume_ft3_Gallon ] ;

					// GPM and Liquid % by volume
					if ( volGallon == 0.0 )
						data.gpms [ i ] = 0.0f ;
					else if ( i == 0 )  // Methane
						data.gpms [ i ] = 0.0f ;
					else if ( i == 2 )  // Carbon Dioxide
						data.gpms [ i ] = 0.0f ;
					else if ( i == 1 )  // Nitrogen
						data.gpms [ i ] = 0.0f ;
					else
						data.gpms [ i ] = molFrc * 1000.0f * ( 1.0f / cmps [ i ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

					// Includes water's GPM when fs holds wet fractions, since the water row has a
					// non-zero ft3-per-gallon value (175.62 in FPS).
					data.totGpm += data.gpms [ i ] ;

					// Unscaled liquid volume contribution, fraction × the gallons-per-mole column,
					// rescaled to percent in the next loop.
					data.lvPrcts [ i ] = molFrc * cmps [ i ] [ ( int ) ValueField.Volume_Gal_Mole ] ;

					sumLVPrcts += data.lvPrcts [ i ] ;

					// Molecular Weight and Weight % by Mole
					data.wtPrcts [ i ] = molFrc * cmps [ i ] [ ( int ) ValueField.MolarMass ] ;

					// molar weight unmodified
					data.molarMasses [ i ] = data.wtPrcts [ i ] ;

					// Mole-weighted molar mass of the mix, which becomes totMolarMass; pure
					// methane at fraction 1.0 gives 16.0425.
					sumWTPrcts += data.wtPrcts [ i ] ;

					// Mole-weighted sum of the VaporPressure100 column; methane alone in FPS gives
					// 5000.
					data.reidVaporPressure += molFrc * cmps [ i ] [ ( int ) ValueField.VaporPressure100 ];
				}

				data.gpm = data.totGpm ;

				data.totMolarMass = sumWTPrcts ;
												
				// presRatio is reused as the factor that rescales liquid volumes to percent: a sum
				// of 6.5 gives 100 / 6.5 ≈ 15.385, and a zero sum gives 1, leaving the values
				// unchanged.
				if ( sumLVPrcts != 0.0f )
					presRatio = 1.0f / sumLVPrcts * 100.0f ;
				else
					presRatio = 1.0f ;

				// tempRatio likewise rescales the mass contributions: pure methane gives 100 /
				// 16.0425 ≈ 6.233, turning 16.0425 into 100 percent.
				if ( sumWTPrcts != 0.0f )
					tempRatio = 1.0f / sumWTPrcts * 100.0f ;
				else
					tempRatio = 1.0f ;

				// Liquids and containments recalculate
				for ( i = 0 ; i < CMPID_Max ; i++ )
				{
					// After this step lvPrcts sums to 100 whenever sumLVPrcts was non-zero.
					data.lvPrcts [ i ] *= presRatio ;

					// Liquid relative density weighted by volume percent: pure propane at 100
					// percent gives 100 × 0.01 × 0.50719 = 0.50719 in FPS.
					data.realLiquidRelativeDensities [ i ] = data.lvPrcts [ i ] * 0.01f * cmps [ (int)i ] [ (int) ValueField.DensOfLiquid_RelativeDens ];

					data.realLiquidRelativeDensity += data.realLiquidRelativeDensities [ i ] ;
					
					// Same weighting applied to the absolute liquid density column, slot 11.
					data.liquidDensities [ i ] = data.lvPrcts [ i ] * 0.01f * cmps [ i ] [ ( int ) ValueField.DensOfLiquid_Absolute ] ;

					data.liquidDensity += data.liquidDensities [ i ] ;

					// wtPrcts now sums to 100, while molarMasses keeps the unscaled values.
					data.wtPrcts [ i ] *= tempRatio ;
				}

				// GPM bands are cumulative: C6+ sums rows 14 to 18 (hexane through decane), and
				// each smaller band starts from the next larger one and adds its own rows. These
				// terms use the same formula as gpms but without the zero-volume check, and rows
				// 21 to 25 belong to no band.
				data.gpmC6_Plus = fs [ 14 ] * 1000.0f * ( 1.0f / cmps [ 14 ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

				data.gpmC6_Plus += fs [ 15 ] * 1000.0f * ( 1.0f / cmps [ 15 ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

				data.gpmC6_Plus += fs [ 16 ] * 1000.0f * ( 1.0f / cmps [ 16 ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

				data.gpmC6_Plus += fs [ 17 ] * 1000.0f * ( 1.0f / cmps [ 17 ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

				data.gpmC6_Plus += fs [ 18 ] * 1000.0f * ( 1.0f / cmps [ 18 ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

				// C5+ adds the two pentane rows, 12 and 13.
				data.gpmC5_Plus = data.gpmC6_Plus;

				data.gpmC5_Plus += fs [ 12 ] * 1000.0f * ( 1.0f / cmps [ 12 ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

				data.gpmC5_Plus += fs [ 13 ] * 1000.0f * ( 1.0f / cmps [ 13 ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

				// C4+ adds isobutane and normal butane, rows 10 and 11.
				data.gpmC4_Plus = data.gpmC5_Plus;

				data.gpmC4_Plus += fs [ 10 ] * 1000.0f * ( 1.0f / cmps [ 10 ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

				data.gpmC4_Plus += fs [ 11 ] * 1000.0f * ( 1.0f / cmps [ 11 ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

				// C3+ adds propane, row 4.
				data.gpmC3_Plus = data.gpmC4_Plus ;

				data.gpmC3_Plus += fs [ 4 ] * 1000.0f * ( 1.0f / cmps [ 4 ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

				// C2+ adds ethane, row 3; with non-negative terms the bands satisfy C2+ ≥ C3+ ≥
				// C4+ ≥ C5+ ≥ C6+.
				data.gpmC2_Plus = data.gpmC3_Plus ;

				data.gpmC2_Plus += fs [ 3 ] * 1000.0f * ( 1.0f / cmps [ 3 ] [ ( int ) ValueField.Volume_ft3_Gallon ] ) * xHFactor ;

			} // data.grossBTU != 0

		} // Calculated

		/// <summary>
		/// Picks the saturation factor from the stream pressure converted to psi: above 15.0 gives
		/// 0.9829, from 14.67 up gives 0.9826, and lower gives 0.9825. For example, 101.325 kPa is
		/// 14.696 psi and gives 0.9826, while 101.0 kPa is about 14.649 psi and gives 0.9825.
		/// </summary>
		private static float _calcXw ( float pressKpa )
		{
			float calcPressPSIG = pressKpa * 0.145038f ;

			if ( calcPressPSIG > 15.0 )
				return 0.9829f ;
			else if ( calcPressPSIG >= 14.7f )
				return 0.9826f ;
			else if ( calcPressPSIG >= 14.67f )
				return 0.9826f ;
			else
				return 0.9825f ;
		}

		/// <summary>
		/// One compound row holding its global id, formula text and the property array passed in;
		/// the array is kept by reference, not copied, and both indexers read it directly.
		/// </summary>
		public class Compound
		{
			edbGlobalComponentID id ;
			string formula ;
			float [] values ;

			public Compound ( edbGlobalComponentID pId , string pFormula , float [] pValues )
			{
				this.id = pId ;
				this.formula = pFormula ;
				this.values = pValues ;
			}

			public edbGlobalComponentID GlobalID { get { return this.id ; } }

			public string Formula { get { return this.formula ; } }

			/// <summary>
			/// The shorter SI rows have no ft3-per-gallon and no BTU-per-gallon column, so there each
			/// later field reads one place earlier per gap, and those two fields read the column that
			/// follows them.
			/// </summary>
			public float this [ GPA2145_16.ValueField fID ] { get { return this.values [ ( int ) fID - ( this.values.Length > ( int ) ValueField.OctaneNumber_ResearchMethod_D908 ? 0 : fID > ValueField.GrossHV_AsGas_btu_gal ? 2 : fID > ValueField.Volume_ft3_Gallon ? 1 : 0 ) ] ; } }

			/// <summary>
			/// Raw slot access with no remapping, used by Calculate only for fields at or before
			/// Volume_ft3_Gallon, where the enum indexer applies no shift either.
			/// </summary>
			public float this [ int index ] { get { return this.values [ index ] ; } }
		}


		/// <summary>
		/// Result holder that Calculate writes, with per-component arrays sized to CMPID_Max and
		/// indexed by table row. The caller owns it and may reuse it, so the arrays are overwritten
		/// on each full calculation, while scalars set only in the positive-heating-value branch
		/// persist when that branch is skipped.
		/// </summary>
		public class StreamData
		{
			/// <summary>
			/// Unscaled mole-weighted molar mass per component; wtPrcts starts from the same
			/// numbers and is then rescaled to percent.
			/// </summary>
			public float [] molarMasses = new float [ CMPID_Max ] ;

			public float totMolarMass ;
			/// <summary>
			/// Dry ideal relative density sum, before the zAir and inverse-Z correction.
			/// </summary>
			public float totRealGasRelativeDensitiy ;
			public float totRealLiquidRelativeDensity ;
			public float totLiquidDensity ;
			/// <summary>
			/// Dry mole-weighted volumetric heating value totals, gross here and net below, before
			/// zFactor and xHFactor are applied.
			/// </summary>
			public float totGrossBtu ;
			public float totNetBtu ;
			/// <summary>
			/// Sum of the per-component GPM, also copied to gpm.
			/// </summary>
			public float totGpm ;
			/// <summary>
			/// Mole-weighted sum of the VaporPressure100 column.
			/// </summary>
			public float reidVaporPressure ;

			/// <summary>
			/// Inverse of the AGA8 Z from the dry pass, used for the dry, saturated and actual
			/// heating values alike.
			/// </summary>
			public float zFactor ;

			/// <summary>
			/// Dry, saturated and actual gross values, with actual equal to dry when there is no
			/// water; the net set below follows the same rules.
			/// </summary>
			public float grossDryBtu ;
			public float grossSatBtu ;
			public float grossActualBtu ;
			public float netDryBtu ;
			public float netSatBtu ;
			public float netActualBtu ;
			/// <summary>
			/// Cumulative GPM bands, each including every heavier band after it.
			/// </summary>
			public float gpmC2_Plus ;
			public float gpmC3_Plus ;
			public float gpmC4_Plus ;
			public float gpmC5_Plus ;
			public float gpmC6_Plus ;
			public float wobbe ;

			/// <summary>
			/// Per-component ideal relative density from the dry fractions.
			/// </summary>
			public float [] realGasRelativeDensities = new float [ CMPID_Max ] ;

			public float realGasRelativeDensity ;
			/// <summary>
			/// realGasRelativeDensity × 76.4976.
			/// </summary>
			public float gasDensity ;

			/// <summary>
			/// Per-component liquid relative density weighted by volume percent, summed into
			/// realLiquidRelativeDensity.
			/// </summary>
			public float [] realLiquidRelativeDensities = new float [ CMPID_Max ] ;

			public float realLiquidRelativeDensity ;

			/// <summary>
			/// Per-component absolute liquid density weighted by volume percent, summed into
			/// liquidDensity.
			/// </summary>
			public float [] liquidDensities = new float [ CMPID_Max ] ;

			public float liquidDensity ;

			public float gpm ;

			/// <summary>
			/// Per-component heating values scaled by the base-pressure ratio, unlike the totals.
			/// </summary>
			public float [] grossBtus = new float [ CMPID_Max ] ;
			public float [] netBtus = new float [ CMPID_Max ] ;
			/// <summary>
			/// Per-component GPM, set to zero for rows 0 to 2 and for rows with no ft3-per-gallon
			/// value.
			/// </summary>
			public float [] gpms = new float [ CMPID_Max ] ;
			/// <summary>
			/// Liquid volume and mass percentages, each summing to 100 after rescaling when their
			/// raw sums are non-zero.
			/// </summary>
			public float [] lvPrcts = new float [ CMPID_Max ] ;
			public float [] wtPrcts = new float [ CMPID_Max ] ;

			/// <summary>
			/// Unit system of the table the values were read from.
			/// </summary>
			public UnitSystem units ;
		}
	}
}
