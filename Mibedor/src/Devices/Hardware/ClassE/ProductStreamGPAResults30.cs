/*
 * Implements the behaviour of the stream result records for a GPA-type section, for a layout whose
 * component loop is bounded by MAX_CMP_PIVOTS. Each record reads the component and calculation bit
 * masks from its stream's setup record. It turns those masks into an ordered list of visible
 * result values. Calculation bits 0–7, 14, 16, 17 and 19 are resolved by two nested DTGPACalcs
 * blocks, and the remaining bits are resolved by the record itself. Component slots are named from
 * the pivot table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Mibedor.Devices.Hardware.ClassE;

namespace Mibedor.Devices.Hardware.ClassE
{
	using static Hybrid;

	partial class Hybrid
	{
		private partial class ProductStreamGPAResults30 : DeviceSection, IProductStreamResults
		{
			public new partial class Record : DeviceObject
			{
				/// <summary>
				/// Produces an ordered list: raw components, total, normalized components, uGPA,
				/// nGPA, the flag-selected record values, then the H2S values. If the stream record
				/// is not a ProductStreamGPA.Record, the result is empty.
				/// </summary>
				public override IDeviceObject[] GetActiveChildren()
				{
					var available = new List<IDeviceObject>();

					var rec = App.GetStream(Ordinal) as ProductStreamGPA.Record;
					if (rec != null)
					{
						IPivotTable pivot = App[SectionCode.Setup_Pivot_Table] as IPivotTable;

						uint componentFlags = rec.ComponentFlags;
						uint calcFlags = rec.CalculationFlags;

						var dVFitems = new List<IDeviceObject>();
						var dMFitems = new List<IDeviceObject>();

						IDeviceObject[] children;
						IApplicationIO appIO;

						// With no component bits set, the three component entries are left out
						// entirely.
						if (componentFlags != 0)
						{
							var rawDataList = new List<IDeviceObject>();
							var normalizedList = new List<IDeviceObject>();

							// Bit j of componentFlags selects slot j, so slot indexes run up to
							// MAX_CMP_PIVOTS − 1. This loop also fills the lists used later for
							// calcFlags bits 20 and 21.
							for (int j = 0; j < MAX_CMP_PIVOTS; j++)
							{
								if ((componentFlags & 1) != 0)
								{
									var pivotItem = pivot.Properties[j] as IPivotItemGPA;
									// Only pivot entries that are IPivotItemGPA contribute. A
									// selected bit on any other kind of pivot entry adds nothing.
									if (pivotItem != null)
									{
										rawDataList.Add(rawData[j]);
										normalized[j].SetName(pivotItem.ObjectName);
										normalizedList.Add(normalized[j]);
										dVolFrac[j].SetName(pivotItem.ObjectName);
										dVFitems.Add(dVolFrac[j]);
										dMassFrac[j].SetName(pivotItem.ObjectName);
										dMFitems.Add(dMassFrac[j]);
									}
								}
								componentFlags >>= 1;
							}

							// Raw Components
							available.Add(new DTComponentGroup(this, rawData, -1, rawDataList));

							// Component Total
							available.Add(componentTotal);

							// Normalized Components
							available.Add(new DTComponentGroup(this, normalized, -1, normalizedList));
						}

						// UGPA calculations
						children = uGPA.GetActiveChildren(calcFlags);
						// Skips the group when no bit in calcFlags selects one of its values.
						if (children != null && children.Length != 0)
						{
							available.Add(new DTComponentGroup(this, uGPA, -1, children));
						}

						// NGPA Calculations
						children = nGPA.GetActiveChildren(calcFlags);
						if (children != null && children.Length != 0)
						{
							available.Add(new DTComponentGroup(this, nGPA, -1, children));
						}

						// Restarts at bit 0 of calcFlags, because the DTGPACalcs calls shifted
						// only their own copies. For example, calcFlags with bits 8 and 22 set
						// adds gpm and dHcdp here.
						for (int j = 0; j < MAX_DISPLAY_ITEMS; j++)
						{
							if ((calcFlags & 1) != 0)
							{
								switch (j)
								{
									case 8: available.Add(gpm); break;
									case 9: available.Add(galSCF_C2_Plus); break;
									case 10: available.Add(galSCF_C3_Plus); break;
									case 11: available.Add(galSCF_C4_Plus); break;
									case 12: available.Add(galSCF_C5_Plus); break;
									case 13: available.Add(galSCF_C6_Plus); break;
									case 15: available.Add(realRelativeDensityLiquid); break;
									case 18: available.Add(liqiudDensity); break;
									// This group is empty when componentFlags was zero, because
									// the lists are filled only in the component loop.
									case 20: available.Add(new DTComponentGroup(this, dVolFrac, -1, dVFitems)); break;
									case 21: available.Add(new DTComponentGroup(this, dMassFrac, -1, dMFitems)); break;
									case 22: available.Add(dHcdp); break;
								}
							}
							calcFlags >>= 1;
						}

						appIO = App[SectionCode.Setup_IOChannels] as IApplicationIO;
						// The H2S values depend only on the stepper setting, not on either mask.
						if (appIO.HasStepper)
						{
							available.Add(h2sRRA1);
							available.Add(h2sRRA2);
						}
					}

					return available.ToArray();
				}

				public override string ToString()
				{
					return this.ObjectName;
				}

				/// <summary>
				/// One 16-byte raw reading per component slot, named after the pivot table entry at
				/// its ordinal.
				/// </summary>
				private class DTRawComponent : DeviceObject
				{
					public DTRawComponent(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
								: base(pIObj, objId, ofs, idx, fi)
					{ }

					public override string ObjectName
					{
						get
						{
							IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
							return pivotTable.Properties[Ordinal].Name;
						}
					}

					/// <summary>
					/// Four byte fields plus three 4-byte singles give 16.
					/// </summary>
					internal const int Sz = 16;

					internal DTByte sensorClassAndID;
					internal DTByte pivotTableID;
					internal DTByte calTableID;
					internal DTByte analysisID;

					internal DTSingle rawValue;
					[ObjectID(623)]
					internal DTSingle calValue;
					internal DTSingle molFrac;
				}

				/// <summary>
				/// Holds the twelve gas-property values that are selected by calcFlags bits 0–7,
				/// 14, 16, 17 and 19.
				/// </summary>
				private class DTGPACalcs : DeviceObject
				{
					public DTGPACalcs(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
										: base(pIObj, objId, ofs, idx, fi)
					{ }

					/// <summary>
					/// Tests the low bit, then shifts, once per pass. Bits without a case, such as
					/// 8–13, are ignored here because the record's own loop handles them.
					/// </summary>
					public IDeviceObject[] GetActiveChildren(uint calcItems)
					{
						var available = new List<IDeviceObject>();

						for (int j = 0; j < MAX_CMP_PIVOTS_AGA8; j++)
						{
							if ((calcItems & 1) != 0)
							{
								switch (j)
								{
									case 0: available.Add(molarMassGPA); break;
									case 1: available.Add(zAtPbTb); break;
									case 2: available.Add(grossDryBTUAtPbTb); break;
									case 3: available.Add(grossSaturatedBTUAtPbTb); break;
									case 4: available.Add(grossActualBTUAtPbTb); break;
									case 5: available.Add(netDryBTUAtPbTb); break;
									case 6: available.Add(netSaturatedBTUAtPbTb); break;
									case 7: available.Add(netActualBTUAtPbTb); break;
									case 14: available.Add(realRelativeDensityGas); break;
									case 16: available.Add(wobbe); break;
									case 17: available.Add(gasDensity); break;
									case 19: available.Add(reidVaporPressure); break;
								}
							}
							calcItems >>= 1;
						}

						return available.ToArray();
					}

					[ObjectID(488)]
					private DTSingle molarMassGPA;
					[ObjectID(286)]
					private DTSingle zAtPbTb;
					[ObjectID(720)]
					private DTSingle grossDryBTUAtPbTb;
					[ObjectID(721)]
					private DTSingle grossSaturatedBTUAtPbTb;
					[ObjectID(722)]
					private DTSingle grossActualBTUAtPbTb;
					[ObjectID(723)]
					private DTSingle netDryBTUAtPbTb;
					[ObjectID(724)]
					private DTSingle netSaturatedBTUAtPbTb;
					[ObjectID(725)]
					private DTSingle netActualBTUAtPbTb;
					[ObjectID(732)]
					private DTSingle realRelativeDensityGas;
					[ObjectID(291)]
					private DTSingle wobbe;
					[ObjectID(734)]
					private DTSingle gasDensity;
					[ObjectID(736)]
					private DTSingle reidVaporPressure;

					/// <summary>
					/// Twelve 4-byte singles give 48.
					/// </summary>
					internal const int Sz = 48;
				}
			}
		}
	}
}
