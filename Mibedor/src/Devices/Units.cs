/*
 * Holds fixed tables of measurement units, one array of records per category, and converts values
 * between units of the same category. Each record pairs a display label with two factors whose
 * product gives the unit's size in the category's base unit, whose factors are usually both 1. A
 * conversion multiplies by the source unit's factors and divides by the target's. Every method
 * that takes a Category reaches its table through GetList, and categories with no table fall back
 * to a one-row list. Temperature ignores the factors and uses hard-coded offset formulas inside
 * Convert, while gas concentration entry units are converted separately through mole percent.
 */
using System;
using System.Collections.Generic;

namespace Mibedor.Devices {
	/// <summary>
	/// Class to provide common collections of unit codes, labels, and conversion operations
	/// between the units in each list.
	/// </summary>
	public sealed class Units {
		#region member variables (private/protected)
		/// <summary>
		/// Values to be defined for a specific unit (English or SI).
		/// </summary>
		private struct Record
		{
			/// <summary>
			/// Label returned by GetName and GetNamedOptions; labels need not be unique, since the
			/// Roman numeral table repeats several of them.
			/// </summary>
			public string Name;
			/// <summary>
			/// First of the two factors; outside Temperature, Convert multiplies by it going into
			/// the base unit and divides by it coming out. Only its product with Multiplier matters
			/// there, so a row may put its magnitude in either field.
			/// </summary>
			public double Scaler;
			/// <summary>
			/// Second factor; GetFactor returns Scaler times Multiplier, e.g. Kilowatt-hours gives
			/// 1000 × 3600 = 3,600,000 joules.
			/// </summary>
			public double Multiplier;
			/// <summary>
			/// Read only through IsMetric; it is set by hand on each row and is not derived from
			/// the factors.
			/// </summary>
			public bool IsMetric;

			/// <summary>
			/// Argument order is name, scaler, multiplier, metric flag, matching every table row
			/// below.
			/// </summary>
			public Record( string pName, double pScale, double pMult, bool pMetric )
			{
				this.Name = pName;
				this.Scaler = pScale;
				this.Multiplier = pMult;
				this.IsMetric = pMetric;
			}

		}

		/// <summary>
		/// Categories of units labels/conversions provided.
		/// </summary>		
		public enum Category : byte
		{		
			/// <summary>
			/// (None)
			/// </summary>
			None = 0,

			/// <summary>
			/// Flat geometry
			/// </summary>
			Area = 1,

			/// <summary>
			/// Force
			/// </summary>
			Weight = 2,

			/// <summary>
			/// Dimension
			/// </summary>
			Length = 3,

			/// <summary>
			/// Work/heat
			/// </summary>
			Energy = 4,

			/// <summary>
			/// Thermal
			/// </summary>
			Temperature = 5,

			/// <summary>
			/// Motion
			/// </summary>
			Velocity = 6,

			/// <summary>
			/// 3-d geometry
			/// </summary>
			Volume = 7,

			/// <summary>
			/// up/down force
			/// </summary>
			Pressure = 8,

			/// <summary>
			/// Selects the acceleration table, whose base unit is meters per second squared.
			/// </summary>
			Acceleration = 9,

			/// <summary>
			/// inertial force
			/// </summary>
			Mass = 10,

			/// <summary>
			/// runtime
			/// </summary>
			Time = 11,
			
			/// <summary>
			/// Energy flux
			/// </summary>
			Power = 12,				

			/// <summary>
			/// Selects the magnetic strength table, whose base unit is the gauss.
			/// </summary>
			Magnetic = 13,

			/// <summary>
			/// Magnetism concentration
			/// </summary>
			MagneticFlux = 14,

			/// <summary>
			/// Rotational geometry
			/// </summary>
			Angles = 15,

			/// <summary>
			/// Rotational motion
			/// </summary>
			AngularVelocity = 16,

			/// <summary>
			/// Rotational force
			/// </summary>
			AngularAcceleration = 17,

			/// <summary>
			/// Dispersive velocity
			/// </summary>
			FlowRate = 18,

			/// <summary>
			/// Dispersive volume
			/// </summary>
			Concentration = 19,

			/// <summary>
			/// Even 3-D flat-surface volume
			/// </summary>
			Sphere = 20,

			/// <summary>
			/// Rotational pressure
			/// </summary>
			Torque = 21,

			/// <summary>
			/// Light
			/// </summary>
			Brightness = 22,

			/// <summary>
			/// Lumens
			/// </summary>
			Illumination = 23,

			/// <summary>
			/// Magnitude variations
			/// </summary>
			EngineeringPrefix = 24,

			/// <summary>
			/// Value variations
			/// </summary>
			RomanNumerals	= 25,

			/// <summary>
			/// Stress dimension
			/// </summary>
			Depth = 26			
		} //end: Category 

		/// <summary>
		/// Options of the Pressure category, by their position in its record list.
		/// </summary>
		public enum Pressure : byte
		{
			/// <summary>
			/// Values are row indices into the pressure table, so (byte)Pressure.psi can be passed
			/// as an option byte; the enum and the table order must stay aligned.
			/// </summary>
			psi = 3,
			/// <summary>
			/// Converting psi (row 3) to kPa (row 4): 14.7 × 0.068045961 ≈ 1.00028 atmospheres,
			/// then ÷ 0.0098692 ≈ 101.35.
			/// </summary>
			kPa = 4,
		}

		/// <summary>
		/// Options of the Temperature category, by their position in its record list.
		/// </summary>
		public enum CelciusTemperature : byte
		{
			/// <summary>
			/// Row indices into the temperature table; Convert's Temperature branch also hard-codes
			/// these positions, so the enum, the table order and the switch cases must agree.
			/// </summary>
			Celcius = 0,
			/// <summary>
			/// Converting 212 from Fahrenheit (1) to Celcius (0) subtracts 32 and multiplies by
			/// 5/9, giving 100; the target switch has no case for 0, so the value stays in Celsius.
			/// </summary>
			Fahrenheit = 1,
		}

		#endregion member variables

		/// <summary>
		/// Retrieves the indicated list of units.
		/// </summary>
		/// <param name="cat">The unit category of labels and their respective conversion ratios needed.</param>
		/// <returns>List of conversion/display records</returns>
		private static Record[] GetList(Category cat)
		{
			// Returns the shared static array itself, not a copy, and the methods here only read
			// from it.
			switch(cat)
			{
				case Category.Area:
					return area;

				case Category.Weight:
					return weight;

				case Category.Length:
					return length;

				// Depth reuses the length table, so its option bytes mean the same units as
				// Length's.
				case Category.Depth:
					return length;

				case Category.Energy:
					return energy;

				case Category.Temperature:
					return temperature;

				case Category.Velocity:
					return velocity;

				case Category.Volume:
					return volume;

				case Category.Pressure:
					return pressure;

				case Category.Acceleration:
					return acceleration;

				case Category.Mass:
					return mass;

				case Category.Time:
					return time;

				case Category.Power:
					return power;

				case Category.Magnetic:
					return magnetic;

				case Category.MagneticFlux:
					return magneticFlux;

				case Category.Angles:
					return angles;

				case Category.AngularVelocity:
					return angularVelocity;

				case Category.AngularAcceleration:
					return angularAcceleration;

				case Category.FlowRate:
					return flowRate;

				case Category.Concentration:
					return concentration;

				case Category.Sphere:
					return sphere;

				case Category.Torque:
					return torque;

				case Category.Brightness:
					return brightness;

				case Category.Illumination:
					return illumination;

				case Category.EngineeringPrefix:
					return engPrefix;

				case Category.RomanNumerals:
					return roman;

				// None and any value without a case, including casts outside the enum, get the
				// one-row fallback, so lookups still return a usable record.
				default:
					return none;
			} //end: switch
		} //end: GetList*

		/// <summary>
		/// Returns names (labels) of the indicated unit category.
		/// </summary>
		/// <param name="category">The unit category of labels needed.</param>
		/// <returns>Array of labels</returns>
		public static String[] GetNamedOptions( Category category )
		{
			// Builds a new label array parallel to the table, so index i of the result is the
			// option byte the other methods expect for that label.
			Record[] list = GetList( category );
			String[] names = new String[ list.Length ];

			for(int i=0; i < names.Length; i++) {
			    names[i] = list[i].Name;
            }


			return names;
		} //end: GetNamedOptions*

		/// <summary>
		/// Returns the selected unit label.
		/// </summary>
		/// <param name="category">Category of label desired</param>
		/// <param name="option">The specific label desired</param>
		/// <returns>Text of unit</returns>
		public static String GetName( Category category, byte option )
		{
			Record[] list = GetList( category );
			// An out-of-range option yields an empty string instead of throwing.
			return (option < list.Length) ? list[option].Name : String.Empty;
		} //end: GetName*

		/// <summary>
		/// Retrieves the additive scaler to use in computing units.
		/// </summary>
		/// <param name="category">Category of conversion desired</param>
		/// <param name="option">The specific unit desired</param>
		/// <returns>Additive constant</returns>
		public static double GetScaler( Category category, byte option )
		{
			Record[] list = GetList( category );
			// An out-of-range option returns 1, a neutral factor, so a caller multiplying by it
			// leaves its value unchanged.
			return (option < list.Length) ? list[option].Scaler : 1;
		} //end: GetScaler*

		/// <summary>
		/// Retrieves the multiplier to use in computing units.
		/// </summary>
		/// <param name="category">Category of conversion desired</param>
		/// <param name="option">The specific unit desired</param>
		/// <returns>Multiplier constant</returns>
		public static double GetMultiplier( Category category, byte option )
		{
			Record[] list = GetList( category );
			// Same out-of-range fallback of 1 as GetScaler.
			return (option < list.Length) ? list[option].Multiplier : 1;
		} //end: GetMultiplier*

		/// <summary>
		/// Returns the comprehensive conversion ratio to use in units calculations.
		/// </summary>
		/// <param name="category">Category of conversion desired</param>
		/// <param name="option">The specific unit desired</param>
		/// <returns>Conversion coefficient</returns>
		public static double GetFactor( Category category, byte option )
		{
			Record[] list = GetList( category );
			// The product is the unit's size in the base unit, e.g. Feet in Length is 1 × 0.3048.
			// Convert never reads these factors for Temperature, so that category's products play
			// no part in temperature conversion.
			return (option < list.Length) ? (list[option].Multiplier * list[option].Scaler) : 1;
		} //end: GetFactor*

		/// <summary>
		/// Returns whether or not the specified unit is SI.
		/// </summary>
		/// <param name="category">Category of conversion verification desired</param>
		/// <param name="option">The specific unit desired</param>
		/// <returns>Standard compliance, true for metric/SI unit, false for Imperial/Engish unit</returns>
		public static bool IsMetric( Category category, byte option )
		{
			Record[] list = GetList( category );
			// Unknown options report false.
			return (option < list.Length) ? list[option].IsMetric : false;
		} //end: IsMetric*

		/// <summary>
		/// Converts a value from one unit to another.
		/// </summary>
		/// <param name="category">Category of conversion desired</param>
		/// <param name="from">Option index of initial unit label to convert to base-unit</param>
		/// <param name="to">Option index of final unit label to convert from base-unit</param>
		/// <param name="value">Input value to use in conversion</param>
		/// <returns>resulting numeric value</returns>
		public static double Convert( Category category, byte from, byte to, double value )
		{
			// Starts from the input, so every skipped case returns the value unchanged.
			double translated = value;
			Record[] list = GetList( category );

			// Table length as a byte so it compares directly with the byte indices; every table
			// here has fewer than 256 rows.
			byte max = ( byte ) list.Length;
			// Converts only when both indices exist and differ; otherwise the input comes back as
			// given. The non-short-circuit & evaluates all three tests, which has no side effects
			// here.
			if((from < max) & (to < max) & ( from != to ))
			{
				// Temperature scales have different zero points, so a single ratio cannot convert
				// them. The value is first brought to Celsius, then taken out to the target, and
				// the row factors are not read.
				if(category == Category.Temperature)
				{
					// Source 0 (Centigrade) has no case because the value is already in Celsius.
					switch(from)
					{
						case 1:		// Fahrenheit aka English
							translated -= 32.0;
							translated *= 0.5555555555555556;
							break;

						case 2:		// Kelvin aka SI
							translated -= 273.15;
							break;

						// Removing 459.67 turns Rankine into Fahrenheit, then the Fahrenheit steps
						// follow: 671.67 becomes 212, then 180, then 100.
						case 3:		// Rankin aka... um... English
							translated -= 459.67;
							translated -= 32.0;
							translated *= 0.5555555555555556;
							break;
					} //end: convert "from"

					// Target 0 has no case, so the Celsius value is returned; e.g. 100 Celsius to
					// Kelvin (2) yields 373.15.
					switch(to)
					{
						case 1:		// Fahrenheit aka English
							translated = (translated * 1.8) + 32.0;
							break;

						case 2:		// Kelvin aka SI
							translated += 273.15;
							break;

						// Goes through Fahrenheit and then adds 459.67, so 100 Celsius gives 212
						// and then 671.67.
						case 3:		// Rankin aka... um... English
							translated = (translated * 1.8) + 32.0;
							translated += 459.67;
							break;
					} //end: convert "to"
				}
				else
				{
					// Multiplying by both source factors gives the value in the base unit, and
					// dividing by the target's factors brings it out. Example in Length: 10 Feet
					// (row 5, 0.3048) to Inches (row 3, 0.0254) is 10 × 0.3048 = 3.048, then ÷
					// 0.0254 = 120.
					translated *= list[from].Scaler;
					translated *= list[from].Multiplier;

					// No non-temperature row has a zero factor, so these divisions stay finite;
					// the Centigrade row's zero scaler is never reached because Temperature takes
					// the branch above.
					translated /= list[to].Multiplier;
					translated /= list[to].Scaler;
				}
			}
			return translated;
		} //end: Convert

		/// <summary>
		/// Temporary measure to convert between pEDDM CalGas and ICE CalGas values.
		/// </summary>
		/// <param name="srcUnits">Units of the given value</param>
		/// <param name="value">Value to convert</param>
		/// <param name="dstUnits">Units to convert the value to</param>
		/// <returns>Converted value</returns>
		public static float ConvertEntryUnits( edbCalGasEntryUnits srcUnits, float value, edbCalGasEntryUnits dstUnits )
		{
			// Holds the value as mole percent between the two switches; a source unit with no case
			// leaves it at 0.
			double translated = 0;

			switch( srcUnits )
			{
				// Mole percent is the intermediate form, so it passes straight through.
				case edbCalGasEntryUnits.MolePercent:
					translated = value;
					break;

				case edbCalGasEntryUnits.MoleFraction:
					translated = value * 100.0;
					break;

				case edbCalGasEntryUnits.PPM:
					// One part per million is 0.0001 percent, so 500 PPM becomes 0.05.
					translated = ( value / 1000000.0 ) * 100;
					break;

				case edbCalGasEntryUnits.PPB:
					translated = ( value / 1000000000.0 ) * 100;
					break;

				case edbCalGasEntryUnits.LbMMScf:
					// Uses the factor 21.4 per million; the LbMMScf target divides by the same
					// 21.4, so a round trip returns the input up to float rounding.
					translated = ( value * 21.4 ) / 1000000 * 100;
					break;
			}
			// Each target case first divides by 100 to get a mole fraction and scales from there;
			// continuing the example, 0.05 percent gives 0.0005 as MoleFraction and 500,000 as
			// PPB.
			switch( dstUnits )
			{
				case edbCalGasEntryUnits.MoleFraction:
					return ( ( float ) ( translated / 100 ) );

				case edbCalGasEntryUnits.PPM:
					return ( ( float ) ( ( translated / 100 ) * 1000000 ) );

				case edbCalGasEntryUnits.PPB:
					return ( ( float ) ( ( translated / 100 ) * 1000000000 ) );

				case edbCalGasEntryUnits.LbMMScf:
					return ( ( float ) ( ( translated / 100 ) * 1000000 / 21.4 ) );
			}

			// MolePercent, and any target without a case, returns the intermediate percent value
			// narrowed to float.
			return ( ( float ) translated );
		}
		
		#region Records
		#region Area( 0x01 )
		/// <summary>
		/// Base unit is square meters; Acres is 1 × 4047, and Hectares is 4047 × 2.471 ≈ 10,000.
		/// </summary>
		private static Record[] area = new Record[] {
			new Record("Square meters",1,1,true),
			new Record("Ares",1,100,true),
			new Record("Acres",1,4047,false),
			new Record("Centares",1,1.0,true),
			new Record("Square centimeters",0.0001,1,true),
			new Record("Square feet",1,0.0929,false),
			new Record("Square kilometers",1000000,1,true),
			new Record("Square miles",1,2590000,false),
			new Record("Square yards",1,0.8361,false),
			new Record("Hectares",4047,2.471,true),
			new Record("Circular mils",0.0001,0.000005067,false),
			new Record("Square inches",0.0001,6.452,false),
			new Record("Square millimeters",0.0001,0.01,true),
			new Record("Square mils",0.0001,0.000006452,false),
			new Record("Square Chains (gunters)",4047,0.1,false)
		};
		#endregion Area

		#region Weight( 0x02 )
		/// <summary>
		/// Base unit is grams; Kilograms is 1000 × 1 and Pounds is 1 × 453.59, so 2 pounds converts
		/// to 907.18 grams. Force rows such as Dynes and Newtons are expressed in grams here too.
		/// </summary>
		private static Record[] weight = new Record[] {
			new Record("Grams",1,1,true),
			new Record("Kilograms",1000,1,true),
			new Record("Pounds",1,453.59,false),
			new Record("Dynes",1,0.00102,true),
			new Record("Tons (long)",1000,1016,false),
			new Record("Tons (short)",1000,907.18,false),
			new Record("Tons (metric)",1000,1000,true),
			new Record("Ounces",  1, 28.349,false),
			new Record("Poundals",1,14.1,false),
			new Record("Slugs",1000,14.59,false),
			new Record("Ounces (troy)",1, 31.103,false),
			new Record("Drams",1,1.7718,false),
			new Record("Grains (troy)",0.001, 64.799,false),
			new Record("Milligrams",0.001, 1,true),
			new Record("Ounces (avdp.)",1, 28.35270768358378,false),
			new Record("Pennyweights (troy)",1,1.555,false),
			new Record("Pounds (troy)",1, 373.24,false),
			new Record("Milliers",1000, 1000,true),
			new Record("Hectograms",1, 100,true),
			new Record("Hundredwgts(short)",1000,45.3592,false),
			new Record("Hundredwgts(long)",1000,50.8023,false),
			new Record("Micrograms",1, 0.000001,true),
			new Record("Daitons",1,1.65E-24,true),
			new Record("Decigrams",1, 0.1,true),
			new Record("Joules/cm.",1, 10200, true),
			new Record("Joules/meter",1, 102, true),
			new Record("Newtons",1, 102, true),
			new Record("Kilo-newtons",1000, 102, true),
			new Record("Dekagrams",1,10,true),
			new Record("Centigrams",1,0.01,true),
			new Record("Myriagrams",1000,10,true),
			new Record("Carats",0.001,200.0,false)
		};
		#endregion Weight

		#region Length( 0x03 )
		/// <summary>
		/// Base unit is meters, and Depth shares this table; option bytes follow this order, e.g. 0
		/// Meters, 3 Inches, 5 Feet. Miles is 1 × 1609.
		/// </summary>
		private static Record[] length = new Record[] {
			new Record("Meters",1,1,true),
			new Record("Centimeters",0.01,1,true),
			new Record("Millimeters",0.001,1,true),
			new Record("Inches",1.0,0.0254,false),
			new Record("Fathoms",1,1.8288,false),
			new Record("Feet",1,0.3048,false),
			new Record("Kilometers",1000,1,true),
			new Record("Nautical Miles",1.0,1852,false),
			new Record("Miles",1,1609,false),
			new Record("Yards",1,0.9144,false),
			new Record("Angstrom Unit",1.0,1.0E-010,false),
			new Record("Bolt (U.S. Cloth)",1,36.576,false),
			new Record("Chains (Gunters)",1,20.12,false),
			new Record("Decimeters",0.1,1.0,true),
			new Record("Dekameters",10,1,true),
			new Record("Furlongs",1,201.17,false),
			new Record("Hectometers",100,1,true),
			new Record("Light years",1000,9460910000000.0,true),
			new Record("Parsecs",1000,30840000000000.0,true),
			new Record("Mils",0.01,0.00254,true),
			new Record("Microns",1,0.000001,true),
			new Record("Ells",0.01,114.3,true),
			new Record("Pika ems",0.01,0.4233,true),
			new Record("Rods",201.17,0.025,false),
			new Record("Hands",0.01,10.16,false),
			new Record("Millimicrons",1,0.000000001,true),
			new Record("Pace",0.0254,30,false),
			new Record("Rods (surveyors''meas.)",0.9144,5.5,false),
			new Record("Rope",0.3048,20,false),
			new Record("Micromicrons",1,0.000000000001,true),
			new Record("Leagues (approx.)",1609,3.0,false),
			new Record("Links (engineers)",0.0254,12,false),
			new Record("Links (surveyors)",0.0254,7.92,false),
			new Record("Myriameters",1000,10,true),
			new Record("Nails",0.0254,2.25,false),
			new Record("Cables",0.3048,720,false)
		};
		#endregion Length

		#region Energy( 0x04 )
		/// <summary>
		/// Base unit is joules; Kilowatt-hours is 1000 × 3600, so 1 kilowatt-hour converted to Btus
		/// (1 × 1055) gives about 3412.
		/// </summary>
		private static Record[] energy = new Record[] {
			new Record("Joules",1.0,1.0,true),
			new Record("Ergs",1.0,0.0000001,true),
			new Record("Btus",1.0,1055,false),
			new Record("Kilogram-calories",1.0,4183,true),
			new Record("Gram-calories",0.001,4183,true),
			new Record("Watt-hours",1,3600,true),
			new Record("Kilowatt-hours",1000,3600,true),
			new Record("Horsepower-hours",1.0,2684000,false),
			new Record("Foot-pounds",1.0,1.356,false),
			new Record("Kilogram-meters",1,9.807,true),
			new Record("Gram-meters",0.001,9.807,true),
			new Record("Kilogram-centimeters",1000,0.00009807,true),
			new Record("Gram-centimeters",1,0.00009807,true),
			new Record("Kilojoules",1000,1,true),
			new Record("Dyne-centimeters",1,0.0000001,true)
		};
		#endregion Energy

		#region Temperature( 0x05 ) - Special Case
		//Note: Temperature conversions are relative, requiring special case conversions
		//	    See Convert function to handle this category word
		private static Record[] temperature = new Record[] {
			new Record("° Centigrade",0, 1.0, true),
			new Record("° Farenheit", 32, 1.8, false),
			new Record("° Kelvin", 273.15, 1.0, true),
			new Record("° Rankin", 491.67, 1.8, false)
		};
		#endregion Temperature

		#region Velocity( 0x06 )
		/// <summary>
		/// Base unit is meters per second; the per-time part can sit in either factor. Feet/second
		/// is 1 × 0.3048, so 10 feet per second becomes 3.048.
		/// </summary>
		private static Record[] velocity = new Record[] {
			new Record("Meters/second",1.0,1.0,true),
			new Record("Meters/minute",0.01/0.6,1.0,true),
			new Record("Meters/hour",0.01/360,1.0,true),
			new Record("Centimeters/second",0.01,1.0,true),
			new Record("Centimeters/minute",0.01,0.01/0.6,true),
			new Record("Centimeters/hour",0.01,0.01/360,true),
			new Record("Feet/second",1.0,0.3048,false),
			new Record("Feet/minute",0.01/0.6,0.3048,false),
			new Record("Feet/hour",0.01/360,0.3048,false),
			new Record("Kilomteres/second",1000,1.0,true),
			new Record("Kilomteres/minute",1000,0.01/0.6,true),
			new Record("Kilomteres/hour",1000,0.01/360,true),
			new Record("Knots",0.01,51.44,false),
			new Record("Nautical Mile/hour",0.01,51.44,false),
			new Record("Miles/second",1.0,1609.0,false),
			new Record("Miles/minute",0.01/0.6,1609.0,false),
			new Record("Miles/hour",0.01/360,1609.0,false)
		};
		#endregion Velocity

		#region Volume( 0x07 )		
		/// <summary>
		/// Base unit is cubic meters; Liters is 1 × 0.001, so 1 cubic meter converts to 1000
		/// liters, and Cubic feet is 1 × 0.0283168.
		/// </summary>
		private static Record[] volume = new Record[] {
			new Record("Cubic meters",1.0,1,true),
			new Record("Cubic yards",1,0.7646,false),
			new Record("Gallons (U.S.)",1,0.00378541178400000,false),
			new Record("Gallons (Imp.)",1.20095,0.00378541178400000,false),
			new Record("Liters",1.0,0.001,true),
			new Record("Barrels (U.S., Dry)",0.0000163870640000000,7056,false),
			new Record("Barrels (U.S., Liquid)",0.00378541178400000,31.5,false),
			new Record("Bushels",1,0.03524,false),
			new Record("Cubic centimeters",1.0,0.000001,true),
			new Record("Cubic feet",1.0,0.0283168465900000,false),
			new Record("Cubic Inches",1.0,0.0000163870640000000,false),
			new Record("Pints",1.0,0.000473176567000000,false),
			new Record("Pints (Dry)",0.001,0.55059,false),
			new Record("Quarts",1.0,0.000946353133000000,false),
			new Record("Quarts (Dry)",0.0000163870640000000,67.2,false),
			new Record("Bushels (Dry)",1.0,0.035236081747709654,false),
			new Record("Centiliters",0.001,0.01,true),
			new Record("Deciliters",0.001,0.1,true),
			new Record("Dekaliters",0.001,10,true),
			new Record("Hectoliters",0.001,100,true),
			new Record("Kiloliters",0.001,1000,true),
			new Record("Microliters",0.001,0.000001,true),
			new Record("Millileters",0.001,0.001,true),
			new Record("Ounces (Fluid)",0.001,0.029573532,false),
			new Record("Pecks (British)",0.001,9.0919,false),
			new Record("Pecks (U.S.)",0.001,8.8096,false),
			new Record("Steres",0.001,999.973,false),
			new Record("Minims (Imp.)",0.001,0.000059192,false),
			new Record("Minims (U.S.)",0.001,0.00006161152333,false),
			new Record("Bucket (Imp. Dry)",0.000001,18184.0,false),
			new Record("Gills (Imp.)",0.001,0.14207,false),
			new Record("Gills (U.S.)",0.001,0.118294114000000,false),
			new Record("Drams (U.S. Fluid)",0.001,0.003696691217,false),
			new Record("Hogsheads (Imp.)",0.0283168465900000,10.114,false),
			new Record("Hogsheads (U.S.)",0.0283168465900000,8.42184,false),
			new Record("Cord feet",0.0283168465900000,16,false),
			new Record("Acre-feet",0.0283168465900000,43560,false),
			new Record("Pounds of water",0.0283168465900000,0.01602,false),
			new Record("Cords",0.0283168465900000,128,false),
			new Record("Tablespoons",0.0000295735320000000,.5,false),
			new Record("Teaspoons",0.0000295735320000000,0.16666666666666666,false),
			new Record("Cups",0.0000295735320000000,8,false)
		};
		#endregion Volume

		#region Pressure( 0x08 )
		/// <summary>
		/// Base unit is atmospheres; rows 3 and 4 are the positions named by the Pressure enum.
		/// </summary>
		private static Record[] pressure = new Record[] {
			new Record("Atmospheres",1.0,1.0,true),
			new Record("Bars",1.0,0.9869232,true),
			new Record("Inches of water",1.0,0.0024558598,false),
			new Record("psi",1,0.068045961,false),
			new Record("kPa",1,0.0098692326671601,true),
			new Record("Millimeters of mercury",1.0 ,0.00131578583761000,true)
		};
		#endregion Pressure

		#region Acceleration( 0x09 )
		/// <summary>
		/// Base unit is meters per second squared; Feet/sec./sec. is 0.3048 of it.
		/// </summary>
		private static Record[] acceleration = new Record[] {
			new Record("Meters/sec./sec.",1.0,1.0,true),
			new Record("Centimeters/sec./sec.",1.0,0.01,true),
			new Record("Feet/sec./sec.",1.0,0.3048,true),
			new Record("Kilometers/hr./sec.",1.0,0.2778,true),
			new Record("Miles/hr./sec.",1.0,0.447,true)
		};
		#endregion Acceleration

		#region Mass( 0x0A )
		/// <summary>
		/// Base unit is the first row, pounds per cubic foot; Grams/cu. cm. is 62.43 of them.
		/// </summary>
		private static Record[] mass = new Record[] {
			new Record("Pounds/cu. ft.",1.0,1.0,false),
			new Record("Pounds/cu. in.",1,1728,true),
			new Record("Grams/cu. cm.",1.0,62.43,true),
			new Record("Grams/liter",1,.062427,true),
			new Record("Kilograms/cu. meter",1,.062427,true),
			new Record("Pounds/mil-foot",1,183284457.47800586,true)
		};
		#endregion Mass

		#region Time( 0x0B )
		/// <summary>
		/// Base unit is seconds; 2 hours to minutes is 2 × 3600 ÷ 60 = 120.
		/// </summary>
		private static Record[] time = new Record[] {
			new Record("Seconds",1.0,1.0,true),
			new Record("Minutes",1.0,60.0,true),
			new Record("Hours",1.0,3600.0,true),
			new Record("Days",1.0,86400.0,true),
			new Record("Weeks",1.0,604800.0,true),
			new Record("Years",1.0,31536000.0,true),
			new Record("Leap years",1.0,31622400.0,true),
			new Record("Milliseconds",0.001,1.0,true),
			new Record("System Ticks",1.0/15.0,15.0,false)
		};
		#endregion Time

		#region Power( 0x0C )
		/// <summary>
		/// Base unit is horsepower; Watts is 0.001341, so 1000 watts converts to 1.341, the same
		/// factor as one Kilowatts row.
		/// </summary>
		private static Record[] power = new Record[] {
			new Record("Horsepower",1.0,1.0,true),
			new Record("Horsepower (metric)",1.0,0.9863,true),
			new Record("Kilowatts",1.0,1.341,true),
			new Record("Watts",1.0,0.001341,true),
			new Record("Kilogram-calories/min.",1.0,0.09351,true),
			new Record("Btu/min.",1.0,0.02356,false),
			new Record("Btu/hr.",1.0,0.0003929,false),
			new Record("Foot-pounds/min.",1.0,0.0000303,false),
			new Record("Foot-pounds/sec.",1.0,0.001818,false),
			new Record("Gram-calories/sec.",0.0003929,14.286,true),
			new Record("Ergs/sec.",1.0,0.0000000001341,true),
			new Record("Dyne-cm./sec.",1.0,0.0000000001341,true),
			new Record("Hectowatts",0.001341,100,true),
			new Record("Myriawatts",1.341,10,true)
		};
		#endregion Power

		#region Magnetic Strength( 0x0D )
		/// <summary>
		/// Base unit is the gauss; Webers/sq. meter is 10,000 of them.
		/// </summary>
		private static Record[] magnetic = new Record[] {
			new Record("Gausses",1.0,1.0,true),
			new Record("Gilbert/cm.",1.0,1.0,true),
			new Record("Lines/sq. cm.",1.0,1.0,true),
			new Record("Lines/sq. in.",1.0,0.155,true),
			new Record("Webers/sq. in.",1.0,15500000.0,true),
			new Record("Webers/sq. meter",1.0,10000.0,true),
			new Record("Webers/sq. cm.",1.0,100000000.0,true),
			new Record("Ampere-turns/in.",1.0,0.495,true),
			new Record("Ampere-turns/cm.",0.495,2.54,true),
			new Record("Ampere-turns/meter",1.0,0.01257,true)
		};
		#endregion Magnetic

		#region Magnetic Flux( 0x0E )
		/// <summary>
		/// Base unit is the maxwell; Webers is 100,000,000 and Megalines 1,000,000, so one weber
		/// converts to 100 megalines.
		/// </summary>
		private static Record[] magneticFlux = new Record[] {
			new Record("Maxwells",1.0,1.0,true),
			new Record("Megalines",1.0,1000000.0,true),
			new Record("Webers",1,100000000,true),
			new Record("Kiloiines",1.0,1000.0,true)
		};
		#endregion Magnetic Flux

		#region Angular Measure( 0x0F )
		/// <summary>
		/// Base unit is degrees; 1 in Revolutions (360) converts to Radians (57.296) as about
		/// 6.283.
		/// </summary>
		private static Record[] angles = new Record[] {
			new Record("Degrees",1.0,1.0,true),
			new Record("Quadrants (angle)",1.0,90.0,true),
			new Record("Radians",1.0,57.296,true),
			new Record("Minutes (angles)",1.0,0.01667,true),
			new Record("Revolutions",1.0,360.0,true),
			new Record("Seconds (angle)",1.0,0.0002778,true),
			new Record("Minutes Square",57.296,3438.0,true),
			new Record("Grades",57.296,0.01571,true),
			new Record("Circumference",57.296,6.283,true)
		};
		#endregion Angles

		#region Angular Velocity( 0x10 )
		/// <summary>
		/// Base unit is degrees per second; Revolutions/minute is 6, so 60 in Revolutions/minute
		/// gives 360 degrees per second, or 1 in Revolutions/second.
		/// </summary>
		private static Record[] angularVelocity = new Record[] {
			new Record("Degrees/second",1.0,1.0,true),
			new Record("Revolutions/minute",1.0,6.0,true),
			new Record("Radians/second",1.0,57.296,true),
			new Record("Revolutions/second",1.0,360.0,true)
		};
		#endregion Angular Velocity

		#region Angular Acceleration( 0x11 )
		/// <summary>
		/// Base unit is radians per second squared.
		/// </summary>
		private static Record[] angularAcceleration = new Record[] {
			new Record("Radians/sec./sec.",1.0,1.0,true),
			new Record("Revs./min./min.",1.0,0.001745,true),
			new Record("Revs./sec./sec.",1.0,6.283,true)
		};
		#endregion Angular Acceleration

		#region Flow( 0x12 ) Flow/Concentration
		/// <summary>
		/// Base unit is liters per second. The time part sits in Scaler (1/60, 1/3600) and the
		/// volume part in Multiplier, so 60 liters per minute gives 1, and 1 cubic meter per hour
		/// gives about 0.278.
		/// </summary>
		private static Record[] flowRate = new Record[] {
			new Record("Liters/second",1.0,1.0,true),
			new Record("Liters/minute",1.0/60.0,1.0,true),
			new Record("Liters/hour",1.0/3600,1.0,true),
			new Record("Cubic feet/second",1.0,28.316843963150000,false),
			new Record("Cubic feet/minute",1.0/60.0,28.316843963150000,false),
			new Record("Cubic feet/hour",1.0/3600.0,28.316843963150000,false),
			new Record("Cubic yards/second",1.0,764.554857984,false),
			new Record("Cubic yards/minute",1.0/60.0,764.554857984,false),
			new Record("Cubic yards/hour",1.0/3600.0,764.554857984,false),
			new Record("Gallons/second (U.S.)",1.0,3.785411817791000,false),
			new Record("Gallons/minute (U.S.)",1.0/60.0,3.785411817791000,false),
			new Record("Gallons/hour (U.S.)",1.0/3600.0,3.785411817791000,false),
			new Record("Gallons/second (Imp.)",1.0,4.546090322576000,false),
			new Record("Gallons/minute (Imp.)",1.0/60.0,4.546090322576000,false),
			new Record("Gallons/hour (Imp.)",1.0/3600.0,4.546090322576000,false),
			new Record("Cubic cms./second",1.0,0.001,true),
			new Record("Cubic cms./minute",1.0/60.0,0.001,true),
			new Record("Cubic cms./hour",1.0/3600.0,0.001,true),
			new Record("Cubic meters/second",1.0,1000.0,true),
			new Record("Cubic meters/minute",1.0/60.0,1000.0,true),
			new Record("Cubic meters/hour",1.0/3600.0,1000.0,true),
			new Record("Pounds water/minute",0.472,0.016017940092904054,false),
			new Record("Miner's inches",0.472,1.5,false),
			new Record("Tons of water/day",0.06308,0.16643,false)
		};
		#endregion Flow Rate 

		#region Concentration( 0x13 )
		/// <summary>
		/// Base unit is parts per million; Milligrams/liter shares the factor 1, so converting
		/// between those two leaves the value unchanged.
		/// </summary>
		private static Record[] concentration = new Record[] {
			new Record("Parts/million",1.0,1.0,true),
			new Record("Grains/gallon (U.S.)",1.0,17.118,true),
			new Record("Grains/gallon (Imp.)",1.0,14.286,true),
			new Record("Milligrams/liter",1.0,1.0,true),
			new Record("Pounds/million Gal.(U.S.)",1.0,0.11983223487118033,true)
		};
		#endregion Concentration

		#region Sphere( 0x14 )
		/// <summary>
		/// Base unit is steradians; Spheres is about 12.566 of them and Hemispheres about 6.281.
		/// </summary>
		private static Record[] sphere = new Record[] {
			new Record("Steradians",1.0,1.0,true),
			new Record("Spheres",1.0,12.565971349585324,true),
			new Record("Square degrees",1.0,0.00030462,true),
			new Record("Hemispheres",1.0,6.281407035175879,true),
			new Record("Spherical right angles",1.0,1.5708451146716933,true)
		};
		#endregion Sphere

		#region Torque( 0x15 )
		/// <summary>
		/// Base unit is pound-feet; Feet-Pound has the same factors, so those two convert one to
		/// one, and Newton-Meters is 0.7375621.
		/// </summary>
		private static Record[] torque = new Record[] {
			new Record("Pound-Feet",1,1,false),
			new Record("Feet-Pound",1,1,false),
			new Record("Centimeter-dynes",1,0.00000007376,true),
			new Record("Centimeter-grams",1,0.00007233,true),
			new Record("Meter-kilograms",1,7.233,true),
			new Record("Newton-Meters",1,0.7375621,true),
			new Record("KiloNewton-Meters",1000,0.7375621,true)
		};
		#endregion Torque

		#region Brightness( 0x16 )
		/// <summary>
		/// Base unit is lamberts; Candle/sq. cm. is 3.146 of them.
		/// </summary>
		private static Record[] brightness = new Record[] {
			new Record("Lamberts",1,1,true),
			new Record("Candle/sq. cm.",1,3.146,true),
			new Record("Candle/sq. in.",1,0.487,true)
		};
		#endregion Lumens	

		#region Illumination( 0x17 )
		/// <summary>
		/// Base unit is the foot-candle; Lux is 0.0929, so 100 lux converts to 9.29 foot-candles.
		/// </summary>
		private static Record[] illumination = new Record[] {
			new Record("Foot-candle",1,1,true),
			new Record("Lux",1,0.0929,true),
			new Record("Lumen/sq. ft.",1,1,true),
			new Record("Lumen/sq. meter",1,0.09290226681531030000,true)
		};
		#endregion Illumination

		#region EngineeringPrefix (0x18)
			/// <summary>
			/// Convert divides by the target's factor. Converting 1 Kilo (1000) to One (1)
			/// therefore yields 1000, as the table is written.
			/// </summary>
			private static Record[] engPrefix = new Record[] {
				new Record("Yocto (Septillionth)",1E-24,1.0,true),
				new Record("Zepto (Sextillionth)",1E-21,1.0,true),
				new Record("Atto  (Quintillionth)",1E-18,1.0,true),
				new Record("Femto (Quadrillionth)",1E-15,1.0,true),
				new Record("Pico  (Trillionth)",1E-12,1.0,true),
				new Record("Nano  (Billionth)",.000000001,1.0,true),
				new Record("Micro (Millionth)",.000001,1.0,true),
				new Record("Milli (Thousandth)",.001 ,1.0,true),
				new Record("Centi (Hundredth)",.01,1.0,true),
				new Record("Deci (Tenth)",.1,1.0,true),
				new Record("One",1.0,1.0,true),
				new Record("Deka (Ten)",10,1.0,true),
				new Record("Hecto (Hundred)",100,1.0,true),
				new Record("Kilo (Thousand)",1000,1.0,true),
				new Record("Mega (Million)",1000000,1.0,true),
				new Record("Giga (Billion)",1000000000,1.0,true),
				new Record("Tera (Trillion)",1000000000000,1.0,true),
				new Record("Peta (Quadrillion)",1000000000000000,1.0,true),
				new Record("Exa\t(Quintillion)",1E+18,1.0,true),
				new Record("Zetta (Septillion)",1E+21,1.0,true),
				new Record("Yotta (Sextillion)",1E+24,1.0,true)
			};
		#endregion EngineeringPrefix

		#region RomanNumerals (0x19)
		/// <summary>
		/// Each row's Multiplier is its numeric value, so converting 5 from IV (row 3) to X (row 9)
		/// gives 5 × 4 ÷ 10 = 2. The labels V, X, L, C, D and M each appear twice, with the later
		/// rows standing for thousand-fold values, so a label alone does not identify a row.
		/// </summary>
		private static Record[] roman = new Record[] {
			new Record("I",1.0,1.0,false),
			new Record("II",1.0,2.0,false),
			new Record("III",1.0,3.0,false),
			new Record("IV",1.0,4.0,false),
			new Record("V",1.0,5.0,false),
			new Record("VI",1.0,6.0,false),
			new Record("VII",1.0,7.0,false),
			new Record("VIII",1.0,8.0,false),
			new Record("IX",1.0,9.0,false),
			new Record("X",1.0,10.0,false),
			new Record("XI",1.0,11.0,false),
			new Record("XIX",1.0,19.0,false),
			new Record("XX",1.0,20.0,false),
			new Record("XXX",1.0,30.0,false),
			new Record("XL",1.0,40.0,false),
			new Record("L",1.0,50.0,false),
			new Record("LX",1.0,60.0,false),
			new Record("XC",1.0,90.0,false),
			new Record("C",1.0,100.0,false),
			new Record("CC",1.0,200.0,false),
			new Record("CD",1.0,400.0,false),
			new Record("D",1.0,500.0,false),
			new Record("CM",1.0,900.0,false),
			new Record("M",1.0,1000.0,false),
			new Record("V",1.0,5000.0,false),
			new Record("X",1.0,10000.0,false),
			new Record("L",1.0,50000.0,false),
			new Record("C",1.0,100000.0,false),
			new Record("D",1.0,500000.0,false),
			new Record("M",1.0,1000000.0,false)
		};
		#endregion Roman Numerals

		/// <summary>
		/// Fallback list for categories without units
		/// </summary>
		private static Record[] none = new Record[] {
			new Record("None",1.0, 1.0, false)
		};
		#endregion Records
	} //end: Units*
} //end: Devices*
