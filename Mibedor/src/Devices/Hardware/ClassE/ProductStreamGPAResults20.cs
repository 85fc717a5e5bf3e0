/*
 * Describes how one result record per product stream is laid out for a GPA-type device section,
 * and decides which of a record's result values to expose. The section resizes its record array
 * when the stream setup changes. Each record looks up its stream's setup record and reads two bit
 * masks from it: ComponentFlags picks which of the 20 component slots are shown, and
 * CalculationFlags picks the calculated values. The calculated values are split between the
 * record's own fields and two nested DTGPACalcs blocks. Those blocks share the same
 * CalculationFlags word but use a different set of bit positions.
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
		/// <summary>
		/// Holds the result records for all streams in one array. Its size is tied to the stream
		/// setup by XRef.
		/// </summary>
		private class ProductStreamGPAResults20 : DeviceSection, IProductStreamResults
		{
			public ProductStreamGPAResults20(IDeviceApplication pIApp)
				: base(pIApp, 239, SectionCode.Results_Stream, 67, 0)
			{ }

			/// <summary>
			/// Exposes the same DTArray that XRef resizes, so callers see the current stream count.
			/// </summary>
			public IDeviceArray Array { get { return items; } }

			/// <summary>
			/// A null object forces a resync. So does a change in the Setup_Streams section.
			/// Changes in other sections leave the record count as it is.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams)
				{
					IProductStreams pIStreams = App[SectionCode.Setup_Streams] as IProductStreams;
					// If the streams section is missing or not an IProductStreams, the current
					// count is kept.
					if (pIStreams != null)
						items.Count = pIStreams.Array.Count;
				}
			}

			/// <summary>
			/// Multiplies the record count by the 708-byte record size: 10 records give 7080, which
			/// matches the section Sz. The ushort cast keeps only the low 16 bits, so any product
			/// above 65535 is truncated.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return (ushort)(recordCount * Record.Sz); }

			public new class Record : DeviceObject
			{
				public Record(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{ }

				public override string ObjectName
				{
					get
					{
						var pIDevice = App.GetStream(Ordinal);
						var nName = pIDevice != null ? pIDevice.Name : null;

						// A null or empty stream name falls back to a localized label plus a
						// 1-based index, so the stream with Ordinal 0 is shown with "#1".
						if (String.IsNullOrEmpty(nName))
						{
							nName = $"{Language.Name(327, App)} #{Ordinal + 1}";
						}

						return nName;
					}
				}

				/// <summary>
				/// Builds the displayed child list in a fixed order: raw components, component
				/// total, normalized components, the uGPA and nGPA groups, the flag-selected record
				/// values, and finally the H2S values. If the stream record is not a
				/// ProductStreamGPA.Record, the result is an empty array.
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

						// When the mask is zero, the raw, total and normalized entries are omitted
						// entirely rather than shown as empty groups.
						if (componentFlags != 0)
						{
							var rawDataList = new List<IDeviceObject>();
							var normalizedList = new List<IDeviceObject>();

							// Bit j of the mask selects component slot j. For example, mask 0b101
							// selects slots 0 and 2. This loop also fills dVFitems and dMFitems,
							// which the calcFlags loop below uses for bits 20 and 21.
							for (int j = 0; j < 20; j++)
							{
								if ((componentFlags & 1) != 0)
								{
									var pivotItem = pivot.Properties[j] as IPivotItemGPA;
									// A selected slot is skipped when its pivot entry is not an
									// IPivotItemGPA. Its normalized and fraction items then keep
									// whatever name they had before.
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
						// A group is added only when at least one of its calculations is selected,
						// so empty calculation groups never appear.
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

						// Reads the same calcFlags from bit 0 again, because the DTGPACalcs calls
						// received a copy of the value. Only bits 8–13, 15, 18 and 20–22 are
						// handled here. The other bits belong to the DTGPACalcs blocks. For
						// example, calcFlags 0x100 (bit 8) adds only gpm here.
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
									// If componentFlags was zero, dVFitems is empty, so this group
									// is added with no items.
									case 20: available.Add(new DTComponentGroup(this, dVolFrac, -1, dVFitems)); break;
									case 21: available.Add(new DTComponentGroup(this, dMassFrac, -1, dMFitems)); break;
									case 22: available.Add(dHcdp); break;
								}
							}
							calcFlags >>= 1;
						}

						appIO = App[SectionCode.Setup_IOChannels] as IApplicationIO;
						// The two H2S values are added whenever the I/O setup reports a stepper,
						// whatever the flag bits say.
						if (appIO.HasStepper)
						{
							available.Add(h2sRRA1);
							available.Add(h2sRRA2);
						}
					}

					return available.ToArray();
				}

				public override string ToString() { return this.ObjectName; }

				/// <summary>
				/// Ten records of this size make up the 7080-byte section.
				/// </summary>
				internal const int Sz = 708;

				/// <summary>
				/// Twenty slots, matching the 20 bits tested by the component loop.
				/// </summary>
				[ObjectID(623)]
				[DeviceArray(20, false, false, false)]
				private DTArray<DTRawComponent> rawData;
				[ObjectID(643)]
				private DTGPACalcs uGPA;

				[ObjectID(560)]
				[DeviceArray(20, CountSerializationType.None, false, false)]
				private DTArray<DTSingle> normalized;
				[ObjectID(624)]
				private DTTimestamp nTimestamp;
				[ObjectID(298)]
				private DTSingle componentTotal;
				[ObjectID(631)]
				private DTGPACalcs nGPA;

				[ObjectID(726)]
				private DTSingle gpm;
				[ObjectID(727)]
				private DTSingle galSCF_C2_Plus;
				[ObjectID(728)]
				private DTSingle galSCF_C3_Plus;
				[ObjectID(729)]
				private DTSingle galSCF_C4_Plus;
				[ObjectID(730)]
				private DTSingle galSCF_C5_Plus;
				[ObjectID(731)]
				private DTSingle galSCF_C6_Plus;

				[ObjectID(733)]
				private DTSingle realRelativeDensityLiquid;
				[ObjectID(735)]
				private DTSingle liqiudDensity;
				[ObjectID(628)]
				[DeviceArray(20, CountSerializationType.None, false, false)]
				private DTArray<DTSingle> dVolFrac;
				[ObjectID(629)]
				[DeviceArray(20, CountSerializationType.None, false, false)]
				private DTArray<DTSingle> dMassFrac;
				[ObjectID(297)]
				private DTSingle dHcdp;
				[ObjectID(383)]
				private DTSingle h2sRRA1;
				[ObjectID(384)]
				private DTSingle h2sRRA2;

				/// <summary>
				/// One 16-byte raw reading per component slot: four byte fields followed by three
				/// singles.
				/// </summary>
				private class DTRawComponent : DeviceObject
				{
					public DTRawComponent(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
								: base(pIObj, objId, ofs, idx, fi)
					{ }

					/// <summary>
					/// Named from the pivot table entry at the same ordinal, so slot j takes the
					/// name of pivot property j.
					/// </summary>
					public override string ObjectName
					{
						get
						{
							IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
							return pivotTable.Properties[Ordinal].Name;
						}
					}

					/// <summary>
					/// 4 bytes plus 3 singles × 4 bytes = 16.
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
				/// Holds the gas-property values selected by calcFlags bits 0–7, 14, 16, 17 and 19.
				/// </summary>
				private class DTGPACalcs : DeviceObject
				{
					public DTGPACalcs(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
										: base(pIObj, objId, ofs, idx, fi)
					{ }

					/// <summary>
					/// Shifts its own copy of the mask one bit per pass. Bit j adds the value
					/// mapped to case j, and bits with no case are ignored. Bit 19 is reached only
					/// if MAX_CMP_PIVOTS_AGA8 is greater than 19.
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
					/// 12 singles × 4 bytes = 48.
					/// </summary>
					internal const int Sz = 48;
				}
			}

			/// <summary>
			/// Fixed at 10 slots; XRef sets the used count from the stream setup.
			/// </summary>
			[ObjectID(239)]
			[DeviceArray(10, false, true, false)]
			[InheritLvlUp]
			private DTArray<Record> items;

			internal const int Sz = 7080;
		}
	}
}
