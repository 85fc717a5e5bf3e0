namespace Mibedor.Devices.Calculations
{
	public partial class GasDataSet
	{
		public enum StandardsBase
		{
			/// <summary>
			/// Numbering starts at 0. ISO6976 is 1.
			/// </summary>
			GPA2145 = 0,
			ISO6976,
		}

		public enum TableID
		{
			/// <summary>
			/// These values select builders in GetTable. They are not the internal t* slot indexes.
			/// </summary>
			MolarMassGPA2145 = 0,
			MolarMassISO6976,
			Enthalpies,
			Stoichiometrics,
			HeatGas,
			_2ndVirialCoeff,
			Criticals,
		}

		/// <summary> Atomic components </summary>
		public enum AtomicComponents
		{
			/// <summary>
			/// The order matches the rows of the atomic weight table.
			/// </summary>
			Hydrogen = 0,
			Helium,
			Carbon,
			Nitrogen,
			Oxygen,
			Sulfur,
			Argon,
		}

		/// <summary> Parameter structure of each gas argument (component ID and mole fraction) </summary>
		public struct Param
		{
			/// <summary>
			/// Used as a row index into every table, so it must match the table row order.
			/// </summary>
			public edbGlobalComponentID id;
			public float moleFrac;

			public Param(edbGlobalComponentID cid, float mFrac) { id = cid; moleFrac = mFrac; }
		}

		public class Result
		{
			/// <summary> Component summaries </summary>
			public Component[] Components;

			/// <summary> Z at Pb, Tb </summary>
			public float ZAtPbTb;

			/// <summary> Gross BTU at Pb, Tb </summary>
			public float GrossBTUAtPbTb;

			/// <summary> Net BTU at Pb, Tb </summary>
			public float NetBTUAtPbTb;

			/// <summary> Ideal Gas Relative Density (ideal gas method, no Z factoring) </summary>
			public float IdealGasRelativeDensity;

			/// <summary> Real Gas Relative Density (real gas method, includes Z factoring) </summary>
			public float RealGasRelativeDensity;

			/// <summary> Wobbe Number </summary>
			public float WobbeNumber;

			/// <summary> MON1 via linear method </summary>
			public float MON1_LinearMethod;

			/// <summary> Methane Number via MON1 linear method </summary>
			public float MethaneNumberMon1;

			/// <summary> MON2 via CARB method </summary>
			public float MON2_CARB_Method;

			/// <summary> Methane Number via MON2 CARB method </summary>
			public float MethaneNumberMon2;

			/// <summary> GPM </summary>
			public float GPM;

			/// <summary>
			/// The caller passes count + 1 so there is room for a totals entry at the end.
			/// </summary>
			public Result(int count)
			{
				// The Component elements are structs, so every field starts at zero until it is
				// filled in.
				Components = new Component[count];
			}

			/// <summary> Indivdual gas component structure </summary>
			public struct Component
			{
				/// <summary> ID </summary>
				public edbGlobalComponentID ID;
				/// <summary> Molar fraction - given </summary>
				public float MoleFrac;
				/// <summary> Calculated molar mass </summary>
				public float MolarMass;
				/// <summary> Calculated gross BTUs </summary>
				public float GrossBTU;
				/// <summary> Calculated net BTUs </summary>
				public float NetBTU;
				/// <summary> Calculated gross heating value IDEAL </summary>
				public float GrossHV;
				/// <summary> Calculated net heating value IDEAL </summary>
				public float NetHv;
				/// <summary> Gallons per MCF at standard 14.696 psia base pressure </summary>
				public float GPM;
				/// <summary> Filler - dockconstUn </summary>
				public float Const1;
				/// <summary> Filler - relativedockconstDens </summary>
				public float Const2;
				/// <summary> Reserved </summary>
				public float Const3;
				/// <summary> Reserved </summary>
				public float Const4;
				/// <summary> Reserved </summary>
				public float Spare1;
			}
		}

	}
}
