/*
 * Computes natural-gas properties for a 30-slot component pivot. Per-component constants are
 * loaded from GasDataSet tables into RecordData objects, and Calculate turns a mole-fraction
 * vector plus standard temperature, base temperature and base pressure into mixture results stored
 * in a StreamData. The static tables, the StreamData arrays and Calculate's loops are indexed by
 * pivot position in ComponentDefaults order, and Calculate reads fixed slots directly: 2 is carbon
 * dioxide, 5 water, 9 oxygen and 29 sulfur dioxide. ProcessA and Process instead push
 * per-component constants from a GasDataSet into a component dictionary or into a device
 * application's physical-properties section; Process builds Hexane's row as a blend of C6 to C10
 * values. Finalize fills a parameter object with the same base-condition air compressibility,
 * molar volume and water heat terms that Calculate works out for itself.
 */
using System;
using System.Data;

using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Calculations
{
	/// <summary>
	/// Summary description for AGA5.
	/// </summary>
	public sealed class AGA5
	{
		// Calculation Basis
		public enum edbCalcBase : int
		{
			/// <summary>
			/// ISO_6976 selects the ISO6976 GasDataSet base in ProcessA and Process; both other
			/// values fall back to GPA2145.
			/// </summary>
			AGA5_Imperial		= 0,
			AGA5_Metric			= 1,
			ISO_6976			= 2
		}


		#region Conversion constants

		/// <summary>
		/// Sets the size of every component loop, of GetTable's result and of MAX_COMPONENTS. The
		/// StreamData arrays, gas_liquid and hcRatio are each written with 30 entries to match, so
		/// changing this means resizing all of them.
		/// </summary>
		private const int CMPID_Max		= 30; // Max component ID		
		private const float ft3_2_m3		= 0.028316846f;
		private const float lbm_2_kg		= 0.45359236f;
		private const float BTU_IT_2_joules	= 1055.0559f;
		private const float psi_2_kPa		= 6.8947573f;
		private const float BTU_IT_ft3_2_MJ_m3	= 0.037258945f;
		private const float foot_2_meter	= 0.3048f;
		/// <summary>
		/// Used as the gas constant in Finalize and Calculate, multiplied by the base temperature
		/// in kelvin in the molar-volume and compressibility terms.
		/// </summary>
		private const float rgas		= 8.314472f; 
		/// <summary>
		/// cpi1 and cpi2 scale the second and third heat-capacity coefficients in Calculate; cpi1
		/// also turns percentages back into fractions there, so 50 percent times 0.01 gives 0.5.
		/// </summary>
		private const float cpi1		= 0.01f;
		private const float cpi2		= 0.00001f;

		#endregion

		#region AGA5 Component Properties (ISO6976)

		/// <summary>
		/// Loaded once by the static initializer, before any RecordData is built. RecordData reads
		/// row ordinal column by column from each table, so every table needs at least 30 rows in
		/// pivot order and as many columns as the constructor reads.
		/// </summary>
		private static DataTable	// set up the tables at load time
			tMolarMassGPA	= GasDataSet.GetTable( GasDataSet.TableID.MolarMassGPA2145 ),
			tMolarMassISO	= GasDataSet.GetTable( GasDataSet.TableID.MolarMassISO6976 ),
			tEnthalpies		= GasDataSet.GetTable( GasDataSet.TableID.Enthalpies ),
			tStoichiometrics	= GasDataSet.GetTable( GasDataSet.TableID.Stoichiometrics ),
			tHeatGas		= GasDataSet.GetTable( GasDataSet.TableID.HeatGas ),
			t2ndVirial		= GasDataSet.GetTable( GasDataSet.TableID._2ndVirialCoeff ),
			tCriticals		= GasDataSet.GetTable( GasDataSet.TableID.Criticals );

		// ISO6976 Component Order
		static public AGA5.ComponentBasics[]  ComponentDefaults	= new AGA5.ComponentBasics[]
		{
			new AGA5.ComponentBasics( "C1"  , "Methane"   , edbGlobalComponentID.Methane ),
			new AGA5.ComponentBasics( "N2"  , "Nitrogen"   , edbGlobalComponentID.Nitrogen ),
			new AGA5.ComponentBasics( "CO2" , "Carbon Dioxide"   , edbGlobalComponentID.CarbonDioxide ),
			new AGA5.ComponentBasics( "C2"  , "Ethane"   , edbGlobalComponentID.Ethane ),
			new AGA5.ComponentBasics( "C3"  , "Propane"   , edbGlobalComponentID.Propane ),
			new AGA5.ComponentBasics( "H2O" , "Water"   , edbGlobalComponentID.Water ),
			new AGA5.ComponentBasics( "H2S" , "Hydrogen Sulfide"   , edbGlobalComponentID.HydrogenSulfide ),
			new AGA5.ComponentBasics( "H"  , "Hydrogen"   , edbGlobalComponentID.Hydrogen ),
			new AGA5.ComponentBasics( "CO" , "Carbon Monoxide"   , edbGlobalComponentID.CarbonMonoxide ),
			new AGA5.ComponentBasics( "O2" , "Oxygen"   , edbGlobalComponentID.Oxygen ),
			new AGA5.ComponentBasics( "iC4" , "I-Butane"   , edbGlobalComponentID.Isobutane ),
			new AGA5.ComponentBasics( "nC4" , "N-Butane"   , edbGlobalComponentID.NormalButane ),
			new AGA5.ComponentBasics( "iC5" , "I-Pentane"   , edbGlobalComponentID.Isopentane ),
			new AGA5.ComponentBasics( "nC5" , "N-Pentane"   , edbGlobalComponentID.NormalPentane ),
			new AGA5.ComponentBasics( "C6"  , "Hexane"   , edbGlobalComponentID.Hexane ),
			new AGA5.ComponentBasics( "C7"  , "Heptane"   , edbGlobalComponentID.Heptane ),
			new AGA5.ComponentBasics( "C8"  , "Octane"   , edbGlobalComponentID.Octane ),
			new AGA5.ComponentBasics( "C9"  , "Nonane"   , edbGlobalComponentID.Nonane ),
			new AGA5.ComponentBasics( "C10" , "Decane"   , edbGlobalComponentID.Decane ),
			new AGA5.ComponentBasics( "He" , "Helium"   , edbGlobalComponentID.Helium ),
			new AGA5.ComponentBasics( "Ar" , "Argon"   , edbGlobalComponentID.Argon ),
			new AGA5.ComponentBasics( "neoC5" , "2 2 Dimethylpropane"   , edbGlobalComponentID._2_2_DimethylPropane ),
			new AGA5.ComponentBasics( "IsoC6" , "2 Methylpentane"   , edbGlobalComponentID._2_MethylPentane ),
			new AGA5.ComponentBasics( "C6H14" , "3 Methylpentane"   , edbGlobalComponentID._3_MethylPentane ),
			new AGA5.ComponentBasics( "neoC6" , "2 2 Dimethylbutane"   , edbGlobalComponentID._2_2_DimethylButane ),
			new AGA5.ComponentBasics( "(CH3)2CHCH(CH3)2" , "2 3 Dimethylbutane"   , edbGlobalComponentID._2_3_DimethylButane ),
			new AGA5.ComponentBasics( "C2H4"  , "Ethylene"   , edbGlobalComponentID.Ethylene ),
			new AGA5.ComponentBasics( "C3H6" , "Propylene"   , edbGlobalComponentID.Propylene ),
			new AGA5.ComponentBasics( "CH4O" , "Methyl Alcohol"   , edbGlobalComponentID.MethylAlcohol ),
			new AGA5.ComponentBasics( "SO2" , "Sulfur Dioxide"   , edbGlobalComponentID.SulfurDioxide )
		};

		// NGC ACTS Part VI
		static float[] gas_liquid = new float[]
		{	59.138f,
			91.128f,
			58.746f,
			37.488f,
			36.391f,
			175.62f,
			74.16f,
			111.3f,
			89.684f,
			112.95f,
			30.637f,
			31.801f,
			27.414f,
			27.658f,
			24.38f,
			21.73f,
			19.57f,
			17.816f,
			16.334f,
			98.693f,
			112.5f,
			26.105f,
			24.153f,
			24.567f,
			24.012f,
			24.451f,
			64.081f,
			39.293f,
			78.592f,
			68.901f
		};

		/// <summary>
		/// Column 0 is the H/C ratio used by the CARB MON; column 1 is the coefficient summed
		/// into hCl for the linear MON. Rows follow ComponentDefaults order.
		/// </summary>
		static float[,] hcRatio = new float[,]
		{
			{	4.0000f,	137.78f		},
			{	0.0000f,	26.994f		},
			{	0.0000f,	181.233f	},
			{	3.0000f,	29.948f		},
			{	2.6667f,	-18.193f	},
			{	0.0000f,	0.0000f		},
			{	4.0708f,	0.0000f		},
			{	0.0000f,	0.0000f		},
			{	0.0000f,	0.0000f		},
			{	0.0000f,	0.0000f		},
			{	2.5000f,	-167.062f	},
			{	2.5000f,	-167.062f	},
			{	2.4000f,	0.0000f		},
			{	2.4000f,	0.0000f		},
			{	2.3333f,	0.0000f		},
			{	2.2857f,	0.0000f		},
			{	2.2500f,	0.0000f		},
			{	2.2222f,	0.0000f		},
			{	2.2000f,	0.0000f		},
			{	0.0000f,	0.0000f		},
			{	0.0000f,	0.0000f		},
			{	2.4000f,	0.0000f		},
			{	2.3333f,	0.0000f		},
			{	2.3333f,	0.0000f		},
			{	2.3333f,	0.0000f		},
			{	2.3333f,	0.0000f		},
			{	2.0000f,	0.0000f		},
			{	2.0000f,	0.0000f		},
			{	4.0000f,	0.0000f		},
			{	0.0000f,	0.0000f		}
		};

		#endregion

		#region Public Records

		/// <summary>
		/// Exposes CMPID_Max, which is the number of records GetTable builds and the number of
		/// pivot slots Calculate iterates over.
		/// </summary>
		public static int MAX_COMPONENTS
		{
			get
			{
				return CMPID_Max;
			}
		}

		#endregion

		#region Inner Structures

		/// <summary>
		/// Holds the name, description and global ID of one pivot slot. RecordData looks up its
		/// ComponentDefaults entry by ordinal to answer Name, Description, ObjectName, ObjectPath
		/// and Text.
		/// </summary>
		public struct ComponentBasics
		{
			public string				Name;
			public string				Desc;
			public edbGlobalComponentID	CmpID;

			public ComponentBasics( string name, string desc, edbGlobalComponentID id )
			{
				Name	= name;
				Desc	= desc;
				CmpID	= id;
			}
		}

		/// <summary>
		/// Read-only snapshot of one component's constants, built from the static tables by pivot
		/// ordinal. Calculate receives an array of these through IMoleComponentAGA5 and reads the
		/// enthalpy, molar masses and the stoichiometric, heat-capacity and second-virial
		/// coefficients. Every IMoleComponentAGA5 setter has an empty body, so assignments are
		/// discarded.
		/// </summary>
		public class RecordData : IMoleComponentAGA5
		{
			#region Local Members

			int				ordinal;
			edbGlobalComponentID		cmpID;
			string				desc;
			/// <summary>
			/// criticalT, criticalP and k come from the three columns of the criticals table. a and
			/// b are never assigned after their zero initializers, so A and B always read 0.
			/// </summary>
			double				criticalT,criticalP,k;
			double				a = 0.0, b = 0.0;
			float				molarMassGPA, molarMassISO, enthalpy;
			/// <summary>
			/// The array lengths match the column counts the constructor reads (4, 3 and 4), and
			/// Calculate indexes the arrays only within those bounds.
			/// </summary>
			float[]				stoichiometrics = new float[4];
			float[]				heatGas = new float[3];
			float[]				__2ndVirialCoefficients = new float[4];

			#endregion

			#region Construction

			/// <summary>
			/// pOrdinal is both the table row and the pivot slot. It is cast straight to
			/// edbGlobalComponentID, which takes the enum's numeric values to equal the
			/// ComponentDefaults positions. An ordinal beyond a table's row count throws from the
			/// Rows indexer.
			/// </summary>
			public RecordData( int pOrdinal )
			{
				ordinal			= pOrdinal;
				cmpID			= (edbGlobalComponentID)pOrdinal;

				// Convert.ToSingle throws on a DBNull or non-numeric cell, so every cell read here
				// must hold a number.
				molarMassGPA	= System.Convert.ToSingle( AGA5.tMolarMassGPA.Rows[ordinal][ 0 ] );
				molarMassISO	= System.Convert.ToSingle( AGA5.tMolarMassISO.Rows[ordinal][ 0 ] );
				enthalpy		= System.Convert.ToSingle( AGA5.tEnthalpies.Rows[ordinal][ 0 ] );

				stoichiometrics[ 0 ]	= System.Convert.ToSingle( AGA5.tStoichiometrics.Rows[ordinal][ 0 ] );
				stoichiometrics[ 1 ]	= System.Convert.ToSingle( AGA5.tStoichiometrics.Rows[ordinal][ 1 ] );
				stoichiometrics[ 2 ]	= System.Convert.ToSingle( AGA5.tStoichiometrics.Rows[ordinal][ 2 ] );
				stoichiometrics[ 3 ]	= System.Convert.ToSingle( AGA5.tStoichiometrics.Rows[ordinal][ 3 ] );

				heatGas[ 0 ]	= System.Convert.ToSingle( AGA5.tHeatGas.Rows[ordinal][ 0 ] );
				heatGas[ 1 ]	= System.Convert.ToSingle( AGA5.tHeatGas.Rows[ordinal][ 1 ] );
				heatGas[ 2 ]	= System.Convert.ToSingle( AGA5.tHeatGas.Rows[ordinal][ 2 ] );

				__2ndVirialCoefficients[ 0 ]	= System.Convert.ToSingle( AGA5.t2ndVirial.Rows[ordinal][ 0 ] );
				__2ndVirialCoefficients[ 1 ]	= System.Convert.ToSingle( AGA5.t2ndVirial.Rows[ordinal][ 1 ] );
				__2ndVirialCoefficients[ 2 ]	= System.Convert.ToSingle( AGA5.t2ndVirial.Rows[ordinal][ 2 ] );
				__2ndVirialCoefficients[ 3 ]	= System.Convert.ToSingle( AGA5.t2ndVirial.Rows[ordinal][ 3 ] );

				// The critical values are kept as doubles, unlike the float columns above.
				criticalT	= System.Convert.ToDouble( AGA5.tCriticals.Rows[ordinal][ 0 ] );
				criticalP	= System.Convert.ToDouble( AGA5.tCriticals.Rows[ordinal][ 1 ] );
				k			= System.Convert.ToDouble( AGA5.tCriticals.Rows[ordinal][ 2 ] );
			}

			#endregion

			#region Interface IMoleComponentAGA5

			// Dummy Records
			public string		Name					{ get{ return AGA5.ComponentDefaults[ordinal].Name;} set{} }
			/// <summary>
			/// Name and Description index ComponentDefaults by ordinal, so they work only for
			/// ordinals below its 30 entries.
			/// </summary>
			public string		Description				{ get{ return AGA5.ComponentDefaults[ordinal].Desc;} set{} }
			public edbGlobalComponentID	CmpID			{ get{ return cmpID; } set{} }
			public edbPivotCalTableType	CalibrationTable	{ get{ return edbPivotCalTableType.AllTables; } set{} }
			public double			CriticalT		{ get{ return criticalT;} set{} }
			public double			CriticalP		{ get{ return criticalP;} set{} }
			public double			A			{ get{ return a;} set{} }
			public double			B			{ get{ return b;} set{} }
			public double			K			{ get{ return k;} set{} }
			public float			MolarMassGPA		{ get{ return molarMassGPA; } set{} }
			public float			MolarMassISO		{ get{ return molarMassISO; } set{} }
			public float			Enthalpy		{ get{ return enthalpy; } set{} }

			/// <summary>
			/// This and the two array properties below return the record's own arrays, not copies,
			/// so a caller that writes into one changes what later calculations on this record see.
			/// </summary>
			public float[] Stoichiometrics
			{
				get{ return stoichiometrics; }
			}

			public float[] HeatGas
			{
				get{ return heatGas; }
			}

			public float[] _2ndVirialCoefficients
			{
				get{ return __2ndVirialCoefficients; }
			}

			/// <summary>
			/// User1 and User2 always read 0 and ignore writes.
			/// </summary>
			public float	User1
			{
				get{ return 0; }
				set{}
			}

			public float	User2
			{
				get{ return 0; }
				set{}
			}

			#endregion

			#region Interface IDeviceObject

			// * Very Important:
			// * This class is an intermediate datastructure.
			// * Some simple properties aren't implemented & others are defaulted bc they're not needed here.

			public IDeviceApplication App
			{
				// App, Section and Parent return null, so code that walks up from this object
				// finds no owner.
				get{ return null;	}
			}

			public IDeviceSection Section
			{
				get{ return null; }
			}
			
			public IDeviceObject Parent
			{
				get{ return null; }
			}

			public DeviceContext Context
			{
				get{ return DeviceContext.Hybrid;	}
			}
	
			public string ObjectName
			{
				get{ return AGA5.ComponentDefaults[ordinal].Name;	}
			}
				
			public string ObjectPath
			{
				get{ return AGA5.ComponentDefaults[ordinal].Desc;	}
			}

			public edbDataTypeCode DataType
			{
				get{ return edbDataTypeCode.Complex;	}
			}

			public int ObjectID
			{
				get{ return 233;	}
			}
			
			public int Ordinal
			{
				get{ return ordinal; }
			}
			public uint ByteOffset
			{
				get{ return 0;	}
			}

			public bool Visible
			{
				get{ return true; }
			}

			public bool IsArray	// NOTE: don't view these members independently...
			{
				get{ return false; }
			}

			public bool RepresentedByChildren
			{
				get{ return false; }
			}

			public bool IsResult
			{
				get{ return true; }
			}

			public string Text
			{
				get{ return AGA5.ComponentDefaults[ordinal].Name;	}
			}

			public int BitSize
			{
				get{ return 0; }
			}
			
			public bool IsDirty
			{
				get{ return false; }
			}
			
			public IDeviceObject[] Children
			{
				get{return null;}
			}
			
			/// <summary>
			/// MoveTo, the update, validate, stream and translate methods and Invalidate all have
			/// empty bodies, so the record keeps whatever the constructor loaded.
			/// </summary>
			public void MoveTo( int index, uint offset )
			{
			}

			public void MoveTo( uint offset )
			{
			}

			public bool IsGroup
			{
				get{ return false; }
			}

			public System.Reflection.PropertyInfo GetProperty( object obj )
			{
				return null;
			}

			public void BeginUpdate()
			{
			}

			public void EndUpdate()
			{
			}

			public void CancelUpdate()
			{
			}

			public void Validate()
			{
			}

			public void Read( System.IO.Stream stream )
			{
			}

			public void Write( System.IO.Stream stream )
			{
			}

			public void Update()
			{
			}

			public void Translate( object obj )
			{
			}

			public bool HasAttribute( Type t )
			{
				return false;
			}

			public object GetAttribute( Type type )
			{
				return null;
			}

			public IDeviceObject[] GetActiveChildren( )
			{
				return null;
			}

			public PropertyState GetPropertyState ( System.Reflection.PropertyInfo property )
			{
				return PropertyState.Ok;
			}

			public bool GetColumnVisibility ( System.Reflection.PropertyInfo property )
			{
				return true;
			}

			/// <summary>
			/// Clone returns null rather than a copy; a duplicate has to be built as a new
			/// RecordData from the same ordinal.
			/// </summary>
			public IDeviceObject Clone( IDeviceObject parent, uint offset, int index )
			{
				return null;
			}
			
			public void Invalidate()
			{
			}

			#endregion
		}	// class RecordData
		
		/// <summary>
		/// Maps one source pivot slot to a list of target slots, each of which receives a fixed
		/// fraction of the source value.
		/// </summary>
		public class ComponentSplit
		{
			public int	SourcePivotIndex;
			public System.Collections.Generic.List< Split >	Splits = new System.Collections.Generic.List< Split >();

			public ComponentSplit( edbGlobalComponentID cmpID )
			{
				SourcePivotIndex	= ( int ) cmpID;
			}

			public struct Split
			{
				public int	TargetPivotIndex;
				public float	Fraction;

				public Split ( edbGlobalComponentID target, float frac )
				{
					TargetPivotIndex	= ( int ) target;
					Fraction			= frac;
				}

				/// <summary>
				/// Overwrites dst at the target slot rather than adding to it. For example, src 0.1
				/// with Fraction 0.4 stores 0.04 and replaces what was there. dst must be longer
				/// than TargetPivotIndex.
				/// </summary>
				public void	CalculateFraction( float src, float[] dst )
				{
					dst[ TargetPivotIndex ]	= src * Fraction;
				}
			}
		}

		/// <summary>
		/// Holds one stream's inputs and every result Calculate writes. The s-prefixed members are
		/// per-component terms at base conditions; the d-prefixed ones are mixture totals or
		/// per-component shares.
		/// </summary>
		public class StreamData
		{
			#region	Declarations

			// Sample Info
			public float	tUnnormalized;

			// Calcs
			public float	sZAirAtPbTb;
			public float	sIdealGasMolarVolumeAtPbTb;
			public float	sDeltaHforLiquidWater;
			public float	sHeatOfVaporizationOfWater;

			// BigK Indexed by pivot index
			public float[]	unnormalized = new float[ 30 ];
			/// <summary>
			/// Calculate fills this with the unnormalized values rescaled so the entries sum to
			/// 100.
			/// </summary>
			public float[]	normalized = new float[ 30 ];

			public float[]	dLvPrct = new float[ 30 ];	// GasLiquid
			public float[]	dWtPrct = new float[ 30 ];
			public float[]	dRelDens = new float[ 30 ];	// Compr

			public float[]	sZBase = new float[ 30 ];
			public float[]	sGPM = new float[ 30 ];
			public float[]	sHVG = new float[ 30 ];
			public float[]	sHVN = new float[ 30 ];

			// Derivations [0] == GPA, [1] == ISO6976
			public float	dZFactor;
			public float	dGPM;
			public float	dGrossHV;
			public float	dNetHV;

			public float[]	dMolarMass = new float[2];
			public float[]	dIdealGasRelativeDensity = new float[2];
			public float[]	dRealGasRelativeDensity = new float[2];

			public float	dZAtPbTb;
			public float	dGrossHVAtPbTb;
			public float	dNetHVAtPbTb;
			public float	dGrossBTUAtPbTb;
			public float	dNetBTUAtPbTb;

			/// <summary>
			/// Both entries of dWobbeHV and of dWobbeBTU divide the same gross value, so they
			/// differ only through the density index they use.
			/// </summary>
			public float[]	dWobbeHV = new float[2];
			public float[]	dWobbeBTU = new float[2];
			public float	dMON1_LinearMethod;
			public float	dMON1MethaneNumber;
			public float	dMON2_CARB_Method;
			public float	dMON2MethaneNumber;
			// for liquid reserves calcs
			public float	dGpm;
			#endregion

			#region Constructor
			public StreamData( )
			{

			}
			#endregion
		}
		#endregion
		#region Methods
		#region Public
		/// <summary>
		/// Make a table of component objects with general info (cmp data);
		/// </summary>
		/// <returns></returns>
public static RecordData[] GetTable( )
{
	// Builds 30 records with ordinals 0 to 29, each loading its own table row. The result is the
	// pvt array Calculate expects, ordered by pivot slot.
	RecordData[] RD = new RecordData[ CMPID_Max ];

	for ( int i = 0; i < CMPID_Max; i++ )
		RD[ i ]	= new RecordData( i );

	return RD;
}
		#endregion
		#region Internal

		/// <summary>
		/// Creates a GasDataSet from the dictionary's standard temperature, base temperature and
		/// pressure and stores it as the table's calculator. It then writes eight constants into
		/// each entry between App.BeginUpdate and EndUpdate. Entries whose CmpID is None are
		/// skipped and keep their old values. Every other entry must be an
		/// IMoleComponentDictionaryItem or the explicit cast throws. Always returns true.
		/// </summary>
		internal static bool ProcessA( IMoleComponentDictionary pTbl )
		{
			GasDataSet.StandardsBase eBase = ( pTbl.BaseType == edbCalcBase.ISO_6976 )
				? GasDataSet.StandardsBase.ISO6976
				: GasDataSet.StandardsBase.GPA2145;
			GasDataSet gs			= new GasDataSet( pTbl.StandardTemp
				, pTbl.BaseTemp, pTbl.BasePress, eBase );
			pTbl.GasCalculator		= gs;
			pTbl.App.BeginUpdate();
			int Count				= pTbl.Properties.Count;

			for ( int x = 0 ; x < Count ; x ++ )
			{
				edbGlobalComponentID cmpID	= pTbl.Properties[ x ].CmpID;
				if ( cmpID == edbGlobalComponentID.None )
					continue;
	
				IMoleComponentDictionaryItem rec
					= (IMoleComponentDictionaryItem)pTbl.Properties[ x ];

				// object model
				rec.MolarMass				= gs.GetValue( edbGlobalConstantType.MolarMass, cmpID );
				rec.IdealGrossHV			= gs.GetValue( edbGlobalConstantType.IdealGrossHV, cmpID );
				rec.IdealNetHV				= gs.GetValue( edbGlobalConstantType.IdealNetHV, cmpID );
				rec.ZFactor					= gs.GetValue( edbGlobalConstantType.ZFactor, cmpID );
				rec.GPM						= gs.GetValue( edbGlobalConstantType.GPM, cmpID );
				rec.GrossBTU				= gs.GetValue( edbGlobalConstantType.GrossBTU, cmpID );
				rec.NetBTU					= gs.GetValue( edbGlobalConstantType.NetBTU, cmpID );
				rec.IdealGasRelativeDensity	= gs.GetValue( edbGlobalConstantType.IdealGasRelativeDensity, cmpID );
			}

			pTbl.App.EndUpdate( pTbl );

			return true;
		}

		/// <summary>
		/// Fills param with the base-condition terms that Calculate derives at its start;
		/// temperatures arrive in Celsius and are shifted to kelvin. Example: BaseTemperature 15
		/// gives tb 288.15 and f of about -0.01037, so with BasePressure 100, ZAirAtPbTb is 1 -
		/// 1.037/2395.8, about 0.99957.
		/// </summary>
		internal static void Finalize( IParametersAGA5 param )
		{
			float	tb		= param.BaseTemperature + 273.15f,
				ts		= param.StandardTemperature + 273.15f,
				f		= -0.1257f + 0.000591f * tb - 0.000000662f * ( tb * tb );

			param.ZAirAtPbTb					= 1 + f * param.BasePressure / ( rgas * tb );
			param.IdealMolarVolAtPbTb = rgas * ( tb / param.BasePressure );
			// Proportional to ts minus tb, so equal standard and base temperatures give zero.
			param.DeltaHforLiquidWater			= -75.29f * ( ts - tb );
			
			// Two linear pieces meet at 288.15. At exactly 288.15 the second branch gives 44.433,
			// and the first would give 45.074 - 15*0.0427333, also about 44.433, so the switch is
			// continuous. At 273.15 the result is 45.074.
			if ( tb < 288.15f )
				param.HeatOfVaporizationOfWater	= 45.074f + ( tb - 273.15f ) * ( -0.0427333f );
			else
				param.HeatOfVaporizationOfWater	= 44.433f + ( tb - 288.15f ) * ( -0.0417f ); 
		}
		
		/// <summary>
		/// Writes per-component constants for a device application's pivot table into its
		/// physical-properties section, one Constants slot per pivot row. It returns true without
		/// writing anything when either section is missing. It returns false when one of the five
		/// forced properties can be neither found nor created, and true after iProps.Update
		/// otherwise.
		/// </summary>
		internal static bool Process( IDeviceApplication iApp, float Ts, float Tb, float Pb, DTSingles ComponentSplit, edbCalcBase cBase )
		{	
			// 1. gasdataset base
			GasDataSet.StandardsBase eBase = ( cBase == edbCalcBase.ISO_6976 )
				? GasDataSet.StandardsBase.ISO6976
				: GasDataSet.StandardsBase.GPA2145;
			GasDataSet gs	= new GasDataSet( Ts, Tb, Pb, eBase );

			// 2. gasdataset interface
			IPivotTable iPvt				= iApp[SectionCode.Setup_Pivot_Table ] as IPivotTable;
			IPhysicalProperties iProps	= iApp[SectionCode.Setup_Properties ] as IPhysicalProperties;

			if ( iPvt != null && iProps != null ){
				int Count				= iPvt.Properties.Count;
				// The first five lookups are forced, so a missing property is created. GrossBTU,
				// NetBTU and the relative density are filled only when the section already has
				// them, because _setConstant and _setSplitFraction skip a null property.
				IPhysicalProperty iMwghs	= _findConstants( edbGlobalConstantType.MolarMass, iProps, true );
				IPhysicalProperty iIghs	= _findConstants( edbGlobalConstantType.IdealGrossHV, iProps, true );
				IPhysicalProperty iInhs	= _findConstants( edbGlobalConstantType.IdealNetHV, iProps, true );
				IPhysicalProperty iZs		= _findConstants( edbGlobalConstantType.ZFactor, iProps, true );
				IPhysicalProperty iGPMs	= _findConstants( edbGlobalConstantType.GPM, iProps, true );
				IPhysicalProperty iGBTUs	= _findConstants( edbGlobalConstantType.GrossBTU, iProps, false );
				IPhysicalProperty iNBTUs	= _findConstants( edbGlobalConstantType.NetBTU, iProps, false );
				IPhysicalProperty iRds	= _findConstants( edbGlobalConstantType.IdealGasRelativeDensity, iProps, false );

				if ( iMwghs == null || iIghs == null || iInhs == null || iZs == null || iGPMs == null )
					return false;

				// x is both the pivot row and the Constants index, so each property's Constants
				// must have at least Count entries.
				for ( int x = 0 ; x < Count ; x ++ ){
					edbGlobalComponentID cmpID	= iPvt.Properties[ x ].CmpID;
					if ( cmpID == edbGlobalComponentID.None )
						continue;
					// Hexane's slot receives a blend of the C6 to C10 values, weighted by
					// ComponentSplit entries 0 to 4.
					if ( cmpID == edbGlobalComponentID.Hexane ){		// this is a composite component!!
						_setSplitFraction( gs, iMwghs, x, ComponentSplit );
						_setSplitFraction( gs, iIghs, x, ComponentSplit );
						_setSplitFraction( gs, iInhs, x, ComponentSplit );
						_setSplitFraction( gs, iZs, x, ComponentSplit );
						_setSplitFraction( gs, iGPMs, x, ComponentSplit );
						_setSplitFraction( gs, iGBTUs, x, ComponentSplit );
						_setSplitFraction( gs, iNBTUs, x, ComponentSplit );
						_setSplitFraction( gs, iRds, x, ComponentSplit );
					}
					else{									// these are all global-defined components
						_setConstant( gs, iMwghs, x, cmpID );
						_setConstant( gs, iIghs, x, cmpID );
						_setConstant( gs, iInhs, x, cmpID );
						_setConstant( gs, iZs, x, cmpID );
						_setConstant( gs, iGPMs, x, cmpID );
						_setConstant( gs, iGBTUs, x, cmpID );
						_setConstant( gs, iNBTUs, x, cmpID );
						_setConstant( gs, iRds, x, cmpID );
					}
				}
				iProps.Update( );
			}
			return true;
		}
		#endregion
		#region Private

		/// <summary>
		/// Stores the GasDataSet value for this property's constant type and component at index i;
		/// a null property is skipped.
		/// </summary>
		private static void _setConstant( GasDataSet gs, IPhysicalProperty c, int i, edbGlobalComponentID cid )
		{
			if ( c != null )
				c.Constants[ i ] = gs.GetValue( c.ConstType, cid );
		}

		/// <summary>
		/// Weights the C6, C7, C8, C9 and C10 values by splits 0 to 4 and stores the sum at i. For
		/// example, splits 0.5, 0.3, 0.2, 0, 0 give 0.5*C6 + 0.3*C7 + 0.2*C8. Weights that do not
		/// sum to 1 scale the result accordingly.
		/// </summary>
		private static void _setSplitFraction( GasDataSet gs, IPhysicalProperty c, int i, DTSingles splits )
		{
			if ( c != null ){
				float fC6	= gs.GetValue( c.ConstType, edbGlobalComponentID.Hexane );
				float fC7	= gs.GetValue( c.ConstType, edbGlobalComponentID.Heptane );
				float fC8	= gs.GetValue( c.ConstType, edbGlobalComponentID.Octane );
				float fC9	= gs.GetValue( c.ConstType, edbGlobalComponentID.Nonane );
				float fC10	= gs.GetValue( c.ConstType, edbGlobalComponentID.Decane );
				float hxParam	= fC6 * splits[ 0 ] + fC7 * splits[ 1 ] + fC8 * splits[ 2 ] + fC9 * splits[ 3 ] + fC10 * splits[ 4 ];
				c.Constants[ i ]= hxParam;
			}
		}

		/// <summary>
		/// Returns the first non-null property of the requested type, so any later duplicates are
		/// ignored. With force set, a missing property is appended and named from the enum name via
		/// Serialization.ToCaption. If Add yields something that is not an IPhysicalProperty, the
		/// as-cast gives null and that null is returned.
		/// </summary>
		private static IPhysicalProperty _findConstants( edbGlobalConstantType typ, IPhysicalProperties iSec, bool force )
		{
			for ( int i = 0 ; i < iSec.Properties.Count ; i ++ )
				if ( iSec.Properties[ i ] != null )
					if ( iSec.Properties[ i ].ConstType == typ )
						return iSec.Properties[ i ];

			if ( force ){
				IPhysicalProperty iRet	=  iSec.Properties.Add() as IPhysicalProperty;
				if ( iRet != null )
				{
					string id	= Serialization.ToCaption( typ.ToString( ) ); 

					iRet.Name = id;
					iRet.Description = id;
					iRet.ConstType = typ;
				}
				return iRet;
			}
			else
				return null;
		
		}

		#endregion


		/// <summary>
		/// Set the output data for a stream.
		/// The RecordData contains the component data related to the current AGA5 settings
		/// The input is a stream of component data, wrapped in a StreamData object
		/// StreamData encapsulates arrays for each of the outputs (see structure),
		/// unnormalized and normalized is the member stream data.	
		/// This is the final product of this table. No results tables are maintained,
		/// however the effects of the tables that turn unnormalized into normalized,
		/// as well as from the calibration table used are embodied in this table.
		/// </summary>
		/// <param name="pvt"></param>
		/// <param name="strData"></param>
		/// <param name="moleFracs">Mole fractions by pivot index, already split and normalized by the caller</param>
		public static void Calculate ( IMoleComponentAGA5[] pvt, StreamData strData, float[] moleFracs
			, float Ts, float Tb, float Pb )
		{
			// The fractions come in already split (ComponentSplitter.Split), so they are taken as
			// the unnormalized percentages as they stand, with no second split.
			ComponentSplit[]	splits		= null;
			bool		normalized	= false;
			// Fractions become percentages, so 0.85 becomes 85. The loop stops at the shorter of
			// the 30 slots and moleFracs, so slots past moleFracs.Length keep whatever strData
			// already held.
			for ( int m = 0 ; m < CMPID_Max && m < moleFracs.Length ; m ++ )
				strData.unnormalized[ m ]	= moleFracs[ m ] * 100f;
			int			i;
			float		sDH1, sDH2, tau,tau2,tau3;
			float		hCO2, hH2O;
			float		partial,f,Tbk,Tbsq,Tb3;
			float[]		dTsq = new float[ CMPID_Max ];
			float		tRHV,tIHV;
			float		Hto, Hho, Hlw, Th, Pools;
			float[,]	cmbustRecs = new float[ CMPID_Max, 4 ];
			float 		Hso;
			bool		Hno;
			// Setup
			Th			= Ts + 273.15f;
			Tbk			= Tb + 273.15f;
			Tbsq		= Tbk * Tbk;
			Tb3			= Tbsq * Tbk;
			Pools		= Pb / 101.325f;

			// optimized fixed component pivot index
			hCO2			= pvt[ 2 ].Enthalpy;
			hH2O			= pvt[ 5 ].Enthalpy; 

			// Calculation: compressibility effects
			f = -0.1257f + 0.000591f * Tbk - 0.000000662f * ( Tbk * Tbk );
			strData.sZAirAtPbTb		= 1 + f * Pb / ( rgas * Tbk );
			strData.sIdealGasMolarVolumeAtPbTb		= rgas * ( Tbk / Pb );
			strData.sDeltaHforLiquidWater			= -75.29f * ( Th - Tbk );
			if ( Tbk < 288.15f )
				strData.sHeatOfVaporizationOfWater	= 45.074f + ( Tbk - 273.15f ) * ( -0.0427333f );
			else
				strData.sHeatOfVaporizationOfWater	= 44.433f + ( Tbk - 288.15f ) * ( -0.0417f ); 

			// For each component, sZBase is the square root of the absolute value of B*Pb/(R*T),
			// where B is a cubic in kelvin temperature built from the four second-virial
			// coefficients. sGPM is 1000/gas_liquid[i] scaled by Pools. Example: gas_liquid 59.138
			// with Pb 101.325 gives about 16.91; a zero entry leaves sGPM at 0.
			for ( i = 0 ; i < CMPID_Max ; i ++ )
			{
				partial	= pvt[ i ]._2ndVirialCoefficients[ 0 ] + pvt[ i ]._2ndVirialCoefficients[ 1 ] * Tbk
					+ pvt[ i ]._2ndVirialCoefficients[ 2 ] * Tbsq + pvt[ i ]._2ndVirialCoefficients[ 3 ] * Tb3;
				strData.sZBase[ i ]			= (float)Math.Pow(Math.Abs( partial * Pb / ( rgas * Tbk ) ),(double)0.5);
				partial	= gas_liquid[ i ];
				if ( partial != 0 )
					partial	= 1 / partial;
				strData.sGPM[ i ]				= partial * 1000 * Pools;
			}

			// These are the terms from integrating a heat capacity a + bT + cT^2 between the two
			// temperatures: tau goes with a, the halved difference of squares with b, and a third
			// of the difference of cubes with c.
			tau			= Tbk - Th;
			tau2		= ( Tb * Tb - Ts * Ts ) / 2;
			tau3		= ( Tb * Tb * Tb - Ts * Ts * Ts ) / 3;

			// calculation: total heat of combustion
			for ( i = 0 ; i < CMPID_Max ; i ++ )
			{
				sDH1		= ( pvt[ i ].HeatGas[ 0 ] * rgas ) * tau;
				sDH2		= ( pvt[ i ].HeatGas[ 1 ] * cpi1 * rgas ) * tau2;
				f			= ( pvt[ i ].HeatGas[ 2 ] * cpi2 * rgas ) * tau3;
				dTsq[ i ]	= sDH1 + sDH2 + f;
			}

			// total heat of combustion
			Hto		= dTsq[ 9 ];// Combustion given CO2 O2 H2O variables
			Hho		= dTsq[ 5 ];
			Hlw		= dTsq[ 2 ];
			Hso		= dTsq[ 29 ];
			// cmbustRecs[i,2] and [i,3] both start from minus the component's own dTsq. To that
			// they add stoichiometric coefficient 0 times the oxygen term, coefficient 2 times the
			// carbon dioxide term and coefficient 3 times the sulfur dioxide term. They differ
			// only in the water term: [i,2] uses sDeltaHforLiquidWater and [i,3] uses water's
			// dTsq.
			for ( i=0 ; i < CMPID_Max ; i ++ )
			{
				// args
				float aHG	= pvt[ i ].HeatGas[ 0 ];
				float bHG	= pvt[ i ].HeatGas[ 1 ];
				float cHG	= pvt[ i ].HeatGas[ 2 ];
				float CO2	= pvt[ i ].Stoichiometrics[ 0 ] * Hto;
				float H2O	= pvt[ i ].Stoichiometrics[ 1 ] * strData.sDeltaHforLiquidWater;
				float H2Oh	= pvt[ i ].Stoichiometrics[ 1 ] * Hho;
				float Hto2	= pvt[ i ].Stoichiometrics[ 2 ] * Hlw;
				float Hso2	= pvt[ i ].Stoichiometrics[ 3 ] * Hso;
				cmbustRecs[ i, 3 ]	= -dTsq[ i ] + CO2 + H2Oh + Hto2 + Hso2;
				cmbustRecs[ i, 2 ]	= -dTsq[ i ] + CO2 + H2O + Hto2 + Hso2;
				cmbustRecs[ i, 1 ]	= rgas * ( aHG + bHG*cpi1*Tb + cHG*cpi2*Tb );
				cmbustRecs[ i, 0 ]	= rgas * ( aHG + bHG*cpi1*25 + cHG*cpi2*625 );
			}

			// calculation: component specific heating values
			for ( i=0 ; i < CMPID_Max ; i ++ )
			{
				// Slots 1, 2, 19 and 20 (nitrogen, carbon dioxide, helium and argon in
				// ComponentDefaults order) are forced to a heating value of zero.
				Hno	= ( i == 1 || i == 2 || i == 19 || i == 20 );

				// The names stand as written: o2 holds stoichiometric coefficient 2 and is
				// multiplied by the carbon dioxide enthalpy, while co2 holds coefficient 1 and is
				// multiplied by the water enthalpy.
				float o2	= pvt[ i ].Stoichiometrics[ 2 ];
				float co2	= pvt[ i ].Stoichiometrics[ 1 ];
				float cmp	= pvt[ i ].Enthalpy;

				// sDH1 lowers the water enthalpy by 44.016 per unit of coefficient 1 and feeds the
				// gross value sHVG. sDH2 uses the water enthalpy unchanged and feeds the net value
				// sHVN. Both are taken as magnitudes.
				sDH1		= Math.Abs( o2 * hCO2  +  co2 * ( hH2O - 44.016f ) - cmp );
				sDH2		= Math.Abs( o2 * hCO2  +  co2 * hH2O - cmp );
				// Slot 6 (hydrogen sulfide) also adds the magnitude of its coefficient 3 times the
				// enthalpy of slot 29 (sulfur dioxide) to both values.
				if ( i == 6 ){
					float H2s	= Math.Abs( pvt[ 6 ].Stoichiometrics[ 3 ] * pvt[ 29 ].Enthalpy );
					sDH1 += H2s;
					sDH2 += H2s;
				}

				// The combustion corrections are scaled by 1E-3 before being subtracted;
				// cmbustRecs column 2 pairs with the gross value and column 3 with the net value.
				tRHV		= sDH1 - 1E-3f * cmbustRecs[ i , 2 ] ;
				tIHV		= sDH2 - 1E-3f * cmbustRecs[ i , 3 ] ;
				if ( Hno ) 
					tIHV = tRHV = 0;

				// Dividing by the ideal molar volume at base conditions turns per-mole values into
				// per-volume ones. A zero Pb makes that volume infinite and these values zero.
				strData.sHVG[ i ]		= tRHV / strData.sIdealGasMolarVolumeAtPbTb;
				strData.sHVN[ i ]		= tIHV / strData.sIdealGasMolarVolumeAtPbTb;
			}

			// BigK calculation
			strData.tUnnormalized	= 0;
			for ( int x = 0 ; x < strData.unnormalized.Length ; x ++ )
				strData.tUnnormalized	+= strData.unnormalized[ x ];
			
			f		= strData.tUnnormalized != 0
				? 100.0f / strData.tUnnormalized
				: 0;
			for ( int y = 0 ; y < strData.normalized.Length ; y ++ )
				strData.normalized[ y ] = strData.unnormalized[ y ] * f;

			// begin refigure table... here for immediate update from unnormalized or normalized
			// put all the values in the right index, if it's changed by the rest of things
			float [] sample		= new float[ CMPID_Max ];
			for ( i = 0 ; i < sample.Length ; i ++ )
				sample[ i ] = ( normalized
					? strData.normalized[ i ]
					: strData.unnormalized[ i ] ) * cpi1;

			if ( splits != null )
			{
				// refigure partial fraction splits for components, including the 7th
				for ( int j = 0 ; j < splits.Length ; j ++ ){
					i = splits[ j ].SourcePivotIndex;
					float srcFraction = ( normalized
						? strData.normalized[ i ]
						: strData.unnormalized[ i ] ) * cpi1;
					for ( int k = 0 ; k < splits[ j ].Splits.Count ; k ++ )
						splits[ j ].Splits[ k ].CalculateFraction( srcFraction, sample );
				}
			}
			// end refigure

			float lCalL	= 0, hCl = 0 ;

			// final calcs. All quantities normalized here...
			strData.dZFactor	= 0;
			strData.dGPM		= 0;
			strData.dMolarMass[ 0 ]		= 0;
			strData.dMolarMass[ 1 ]		= 0;
			strData.dGrossHV	= 0;
			strData.dNetHV		= 0;
			
			// Philosophical: all totals, constant or otherwise, add or divide in the loop,
			// in order that sample normalizations persist.
			for ( i = 0 ; i < CMPID_Max ; i ++ )
			{
				partial = sample[ i ];
				lCalL	+= hcRatio[ i, 0 ] * partial;		// for cv and mon methods
				hCl		+= hcRatio[ i, 1 ] * partial;		// for mon methods
				strData.dGPM			+= strData.sGPM[ i ] * partial;
				strData.dZFactor		+= strData.sZBase[ i ] * partial;
				strData.dMolarMass[ 0 ]		+= pvt[ i ].MolarMassGPA * partial;
				strData.dMolarMass[ 1 ]		+= pvt[ i ].MolarMassISO * partial;
				strData.dGrossHV		+= strData.sHVG[ i ] * partial;
				strData.dNetHV			+= strData.sHVN[ i ] * partial;
			}

			// dZFactor is a weighted sum of square roots, so the mixture compressibility is 1
			// minus its square, and Pools is then reused as 1/Z. Example: a single component with
			// sZBase 0.05 and fraction 1 gives Z 0.9975 and Pools of about 1.0025.
			strData.dZAtPbTb		= 1f - strData.dZFactor * strData.dZFactor;
			Pools		= 1 / strData.dZAtPbTb;
			// The real-gas heating values, the BTU forms, the real densities and dGpm all use this
			// new Pools, so these lines must stay after the compressibility is computed.
			strData.dGrossHVAtPbTb		= strData.dGrossHV * Pools;
			strData.dNetHVAtPbTb		= strData.dNetHV * Pools;
			strData.dGrossBTUAtPbTb		= strData.dGrossHVAtPbTb * 26.839191f;
			strData.dNetBTUAtPbTb		= strData.dNetHVAtPbTb * 26.839191f;
			// Ideal relative density is the molar mass over a fixed divisor. The real-gas form
			// multiplies it by sZAirAtPbTb and divides by the mixture Z.
			strData.dIdealGasRelativeDensity[ 0 ]	= strData.dMolarMass[ 0 ] / 28.9625f;
			strData.dIdealGasRelativeDensity[ 1 ]	= strData.dMolarMass[ 1 ] / 28.9625f;
			strData.dRealGasRelativeDensity[ 0 ]	= strData.dIdealGasRelativeDensity[ 0 ] * ( strData.sZAirAtPbTb * Pools );
			strData.dRealGasRelativeDensity[ 1 ]	= strData.dIdealGasRelativeDensity[ 1 ] * ( strData.sZAirAtPbTb * Pools );
			// An all-zero sample makes the density 0, and float division then gives NaN or
			// infinity rather than an exception.
			strData.dWobbeHV[ 0 ]		= strData.dGrossHVAtPbTb / (float)Math.Sqrt(strData.dRealGasRelativeDensity[ 0 ]);
			strData.dWobbeHV[ 1 ]		= strData.dGrossHVAtPbTb / (float)Math.Sqrt(strData.dRealGasRelativeDensity[ 1 ]);
			strData.dWobbeBTU[ 0 ]	= strData.dGrossBTUAtPbTb / (float)Math.Sqrt(strData.dRealGasRelativeDensity[ 0 ]);
			strData.dWobbeBTU[ 1 ]	= strData.dGrossBTUAtPbTb / (float)Math.Sqrt(strData.dRealGasRelativeDensity[ 1 ]);
			// The linear result is hCl itself, and both methane numbers apply the same line,
			// 1.624x - 119.1, to their method's result. For example, hCl 140 gives 227.36 - 119.1
			// = 108.26.
			strData.dMON1_LinearMethod			= hCl;
			strData.dMON1MethaneNumber		= hCl * 1.624f - 119.1f ;
			// This is a cubic in the mole-weighted hcRatio column-0 sum, lCalL.
			strData.dMON2_CARB_Method		= -406.14f + 508.04f * lCalL - 173.55f * lCalL * lCalL + 20.17f * lCalL * lCalL * lCalL;
			strData.dMON2MethaneNumber		= 1.624f * strData.dMON2_CARB_Method - 119.1f;
			strData.dGpm						= strData.dGPM * Pools;

			// Fill Component-level results
			for ( i = 0 ; i < CMPID_Max ; i ++ ){
				partial						= ( normalized
					? strData.normalized[ i ]
					: strData.unnormalized[ i ] ) * cpi1;
				// dRelDens is each slot's fraction times its GPA molar mass over the same divisor
				// as the mixture density, giving its share of that density.
				strData.dRelDens[ i ]				= pvt[ i ].MolarMassGPA * partial / 28.9625f;
			}

			for ( i = 0 ; i < CMPID_Max ; i ++ ){
				partial						= ( normalized
					? strData.normalized[ i ]
					: strData.unnormalized[ i ] ) * cpi1;
				// Weight percent divides by the GPA mixture molar mass, so the shares sum to 100
				// for a non-empty sample; an empty sample gives 0/0, which is NaN.
				strData.dWtPrct[ i ]				= partial * pvt[ i ].MolarMassGPA / strData.dMolarMass[ 0 ] * 100f;
			}

			// Lv Percents
			tIHV		= 0;
			// Liquid-volume shares divide each fraction by its gas_liquid entry and are then
			// rescaled to sum to 100; tIHV serves first as the running total and then as the
			// scale. Example: raw shares 1.2 and 0.3 total 1.5, giving 80 and 20. A zero total
			// leaves every share at 0.
			for ( i = 0 ; i < CMPID_Max ; i ++ ){
				partial						= ( normalized
					? strData.normalized[ i ]
					: strData.unnormalized[ i ] ) * cpi1;
				partial						= partial / gas_liquid[ i ]; /*mol/liq*/
				strData.dLvPrct[ i ]				= partial * 100f;
				tIHV							+= strData.dLvPrct[ i ];
			}

			if ( tIHV > 0 ){
				tIHV	= 100 / tIHV;
				for ( i = 0 ; i < CMPID_Max ; i ++ )
					strData.dLvPrct[ i ] *= tIHV ;
			}
		}

		/// <summary>
		/// Returns one slot's weighted contribution to the mixture sum chosen by code, matching the
		/// terms summed in Calculate. Codes 0 and 1 use hcRatio columns 0 and 1, 2 and 3 the GPM
		/// and Z terms, 4 and 5 the GPA and ISO molar masses, and 6 and 7 the gross and net heating
		/// values; any other code gives 0.
		/// </summary>
		private static float _getContribution( int code, int cmpIndex, IMoleComponentAGA5[] pvt, StreamData strData, float mFrac ) 
		{
			float r = 0;
			switch ( code ){
				case 0:	// dLinearMethod 			:
					return hcRatio[ cmpIndex, 0 ] * mFrac;
				case 1:	//dMon2CarbMethod,
					return hcRatio[ cmpIndex, 1 ] * mFrac;
				case 2:	//dGPM,
					return strData.sGPM[ cmpIndex ] * mFrac;
				case 3:	//dZBase,
					return strData.sZBase[ cmpIndex ] * mFrac;
				case 4:	//dMolarMassGPA,
					return pvt[ cmpIndex ].MolarMassGPA * mFrac;
				case 5:	//dMolarMassISO,
					return pvt[ cmpIndex ].MolarMassISO * mFrac;
				case 6:	//dHVGross,
					return strData.sHVG[ cmpIndex ] * mFrac;
				case 7:	//dHVNet
					return strData.sHVN[ cmpIndex ] * mFrac;
			}

			return r;
		}
		#endregion
	}
}
