/*
 * Lays out and filters per-stream result records for a GPA/AGA8-type device section, where all
 * calculated values live in one DTGPACalcs block. XRef keeps the record count in step with the
 * stream setup and pushes pivot-table descriptions into the component and fraction names. Each
 * record asks its stream, through IHybridProductStream, for a component bit mask. Bit j selects
 * component j, or fraction j in the liquid-volume and weight lists. Calculated values come from
 * the DTGPACalcs block, which is given the stream.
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
		private partial class ProductStreamGPA_AGA8Results21 : DeviceSection, IProductStreamResults
		{
			// Constructor
			public ProductStreamGPA_AGA8Results21(IDeviceApplication pIApp)
				: base(pIApp, 239, SectionCode.Results_Stream, 67, 0)
			{ }

			// IProductStreamResults
			public IDeviceArray Array { get { return items; } }

			// XRef implementation
			public override void XRef(IDeviceObject pIObj)
			{
				// A null object refreshes both the item count and the component names. Otherwise
				// the section ID of the changed object decides which of the two runs.
				bool updateItems, updateComponents;
				if (pIObj != null)
				{
					updateItems = (pIObj.Section.SectionID == SectionCode.Setup_Streams);
					updateComponents = (pIObj.Section.SectionID == SectionCode.Setup_Pivot_Table);
				}
				else
					updateItems = updateComponents = true;

				if (updateItems)
				{
					IProductStreams pIStreams = App[SectionCode.Setup_Streams] as IProductStreams;
					items.Count = pIStreams.Array.Count;
				}

				if (updateComponents)
				{
					IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
					// Renames all 10 absolute slots, not just the counted ones, so records that
					// come into use later already carry current names.
					for (var j = 0; j < 10; ++j)
					{
						var re = items.GetAbsItem(j);
						re.UpdateComponentNames(pivotTable);
					}
				}
			}

			/// <summary>
			/// Records are 684 bytes, so 10 records give the section's 6840.
			/// </summary>
			public override ushort AccessSize(int recordCount) { return (ushort)(recordCount * Record.Sz); }

			public new partial class Record : DeviceObject, IHybridStreamResults
			{
				public Record(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{ }

				// DeviceObject Implementation
				public override string ObjectName
				{
					get
					{
						// Falls back to a localized label with a 1-based index when the stream has
						// no name. For example, Ordinal 2 gives "#3".
						var pIDevice = App.GetStream(Ordinal);
						var nName = pIDevice != null ? pIDevice.Name : null;

						if (String.IsNullOrEmpty(nName))
						{
							nName = $"{Language.Name(327, App)} #{Ordinal + 1}";
						}

						return nName;
					}
				}

				// DeviceObject Implementation
				public override IDeviceObject[] GetActiveChildren()
				{
					// Order of the result: timestamp, component total, the selected components,
					// the calculated values, then the H2S values when a stepper is present.
					var available = new List<IDeviceObject>();

					available.Add(nTimestamp);
					available.Add(componentTotal);
					available.AddRange(GetActiveComponents().ToArray());

					var hybridStream = App.GetStream(Ordinal) as IHybridProductStream;
					// The stream is passed even when the cast failed. In that case it is null.
					available.AddRange(data.GetActiveChildren(hybridStream));

					var appIO = App[SectionCode.Setup_IOChannels] as IApplicationIO;
					if (appIO.HasStepper)
					{
						available.Add(h2sRRA1);
						available.Add(h2sRRA2);
					}

					return available.ToArray();
				}

				// IHybridStreamResult implementation
				public List<IDeviceObject> GetActiveComponents()
				{
					var available = new List<IDeviceObject>();
					var hybridStream = App.GetStream(Ordinal) as IHybridProductStream;

					// Without a hybrid stream, no components are selected and the list is empty.
					if (hybridStream == null)
						return available;
					var componentFlags = hybridStream.ComponentFlags;
					IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
					int pivotTableCount = Math.Min(pivotTable.Properties.Count, Hybrid.MAX_CMP_PIVOTS_AGA8);
					// Bit j selects components[j]. For example, flags 0b1001 return components 0
					// and 3. The loop covers MAX_CMP_PIVOTS_AGA8 bits whatever the pivot table
					// size.
					for (int j = 0; j < Hybrid.MAX_CMP_PIVOTS_AGA8; j++)
					{
						if ((componentFlags & 1) != 0)
							available.Add(this.components[j]);

						componentFlags >>= 1;
					}

					return available;
				}

				// IHybridStreamResult implementation
				public List<IDeviceObject> GetActiveLVComponents()
				{
					var hybridStream = App.GetStream(Ordinal) as IHybridProductStream;
					IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
					// Unlike GetActiveComponents, this call limits the scan to the smaller of the
					// pivot table size and MAX_CMP_PIVOTS_AGA8.
					int pivotTableCount = Math.Min(pivotTable.Properties.Count, Hybrid.MAX_CMP_PIVOTS_AGA8);
					return data.GetActiveLVComponents(hybridStream, pivotTableCount);
				}

				// IHybridStreamResult implementation
				public List<IDeviceObject> GetActiveWtComponents()
				{
					var hybridStream = App.GetStream(Ordinal) as IHybridProductStream;
					IPivotTable pivotTable = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
					int pivotTableCount = Math.Min(pivotTable.Properties.Count, Hybrid.MAX_CMP_PIVOTS_AGA8);
					return data.GetActiveWTComponents(hybridStream, pivotTableCount);
				}

				// IHybridStreamResult implementation
				public List<IDeviceObject> GetActiveCalculations()
				{
					var hybridStream = App.GetStream(Ordinal) as IHybridProductStream;
					return data.GetActiveCalculations(hybridStream);
				}

				/// <summary>
				/// Uses each pivot entry's Description, not its Name, for the component labels.
				/// Null entries keep their old name.
				/// </summary>
				public void UpdateComponentNames(IPivotTable iPivotTable)
				{
					// Stops at whichever is smaller, so a short pivot table leaves the higher
					// slots unnamed. For example, 5 pivot entries rename slots 0–4.
					var minCount = Math.Min(Hybrid.MAX_CMP_PIVOTS_AGA8, iPivotTable.Properties.Count);
					for (var j = 0; j < minCount; ++j)
					{
						var iPivotItem = iPivotTable.Properties[j];
						if (iPivotItem != null)
							components[j].SetName(iPivotItem.Description);
					}

					data.UpdateComponentNames(iPivotTable);
				}

				public override string ToString() { return this.ObjectName; }

				internal const int Sz = 684;

				/// <summary>
				/// Twenty-one slots per record.
				/// </summary>
				[ObjectID(623)]
				[DeviceArray(21, false, false, false)]
				private DTArray<DTRawComponent> rawData;
				[ObjectID(624)]
				private DTTimestamp nTimestamp;
				[ObjectID(298)]
				private DTSingle componentTotal;
				[ObjectID(560)]
				[DeviceArray(21, CountSerializationType.None, false, false)]
				private DTArray<DTSingle> components;
				[ObjectID(643)]
				private DTGPACalcs data;
				[ObjectID(383, DeviceContext.H2S)]
				private DTSingle h2sRRA1;
				[ObjectID(384, DeviceContext.H2S)]
				private DTSingle h2sRRA2;

				/// <summary>
				/// A 16-byte raw reading whose name comes from the pivot table entry at its
				/// ordinal.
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
					internal DTByte splitMapID;
					internal DTByte calTableID;
					internal DTByte analysisID;

					internal DTSingle rawValue;
					[ObjectID(623)]
					internal DTSingle calValue;
					internal DTSingle molFrac;
				}

				private partial class DTGPACalcs : DeviceObject
				{
					public DTGPACalcs(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
										: base(pIObj, objId, ofs, idx, fi)
					{ }

					/// <summary>
					/// Gives fraction j in the liquid-volume list and fraction j in the weight list
					/// the same pivot description, up to the same limit that the record uses.
					/// </summary>
					public void UpdateComponentNames(IPivotTable iPivotTable)
					{
						var minCount = Math.Min(Hybrid.MAX_CMP_PIVOTS_AGA8, iPivotTable.Properties.Count);
						for (var j = 0; j < minCount; ++j)
						{
							var iPivotItem = iPivotTable.Properties[j];
							if (iPivotItem != null)
							{
								dLVFrac[j].SetName(iPivotItem.Description);
								dWTFrac[j].SetName(iPivotItem.Description);
							}
						}
					}

					public List<IDeviceObject> GetActiveLVComponents(IHybridProductStream rec, int pivotTableCount)
					{
						var available = new List<IDeviceObject>();

						if (rec != null)
						{
							uint componentFlags = rec.ComponentFlags;
							// Bits at or above pivotTableCount are ignored. With 5 pivot entries
							// and flags 0b100101, only fractions 0 and 2 are returned.
							for (int j = 0; j < pivotTableCount; j++)
							{
								if ((componentFlags & 1) != 0)
									available.Add(dLVFrac[j]);

								componentFlags >>= 1;
							}
						}

						return available;
					}

					public List<IDeviceObject> GetActiveWTComponents(IHybridProductStream rec, int pivotTableCount)
					{
						var available = new List<IDeviceObject>();

						// Same rule as the liquid-volume list, applied to the weight fractions.
						if (rec != null)
						{
							uint componentFlags = rec.ComponentFlags;
							for (int j = 0; j < pivotTableCount; j++)
							{
								if ((componentFlags & 1) != 0)
									available.Add(dWTFrac[j]);

								componentFlags >>= 1;
							}
						}

						return available;
					}

					/// <summary>
					/// Twenty singles (80 bytes) plus two 21-element single arrays (168 bytes) give
					/// 248.
					/// </summary>
					internal const int Sz = 248;

					[ObjectID(488)]
					private DTSingle molarMassGPA;
					[ObjectID(286)]
					private DTSingle zFactor;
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
					[ObjectID(644)]
					[DeviceArray(21, CountSerializationType.None, false, false)]
					private DTArray<DTSingle> dLVFrac;
					[ObjectID(645)]
					[DeviceArray(21, CountSerializationType.None, false, false)]
					private DTArray<DTSingle> dWTFrac;
				}
			}

			/// <summary>
			/// Ten fixed slots. XRef sets how many are in use from the stream setup.
			/// </summary>
			[ObjectID(239)]
			[DeviceArray(10, false, true, false)]
			[InheritLvlUp]
			private DTArray<Record> items;

			internal const int Sz = 6840;
		}
	}
}
