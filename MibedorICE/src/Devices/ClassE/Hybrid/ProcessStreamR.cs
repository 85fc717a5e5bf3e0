/*
 * Defines the stream-results section: an array of per-stream result records whose count XRef keeps
 * equal to the number of configured product streams. Each Record holds raw component data,
 * normalized values, volume and mass fractions, two GPA calculation blocks, a dew-point value and
 * two application values. GetActiveChildren reads the matching setup stream's component and
 * calculation bit masks and builds a display tree of only the enabled entries, named from the
 * pivot table. DTComponentGroup wraps such a list as one display node that reads and writes
 * nothing.
 */
namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	using System.Collections.Generic;
	using System;
	using System.IO;
	using System.Reflection;
	
	using Types;
	using Types.Classes;
	using Types.Interfaces;
	
	partial class Hybrid
	{
		partial class ProcessStreamR : DeviceSection
		{
			#region Constructors =====================
			public ProcessStreamR(IDeviceApplication pIApp)
				: base(pIApp, 239, SectionCode.Results_Stream, 67, 0)
			{ }
			
			/// <summary>
			/// Resizes on a null argument or on a change from the stream setup section; if that
			/// section cannot be found, the count is left as it is.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams)
				{
					IProductStreams streamList = App[SectionCode.Setup_Streams] as IProductStreams;

					if (streamList != null)
						items.Count = streamList.Array.Count;
				}
			}
			#endregion Constructors ==================
			#region Internal Members =================
			/// <summary>
			/// 10 records × Record.Sz 1012 = 10120 bytes.
			/// </summary>
			internal const int Sz = 10120;													// Obj 249: Section Byte Size

			[ObjectID(239)]
			[DeviceArray(10, false, true, false)]
			[InheritLvlUp]
			private DTArray<Record> items;
			#endregion Internal Members ==============

			#region Section Overrides ================
			public override ushort AccessSize(int recordCount)
			{
				// For example, 3 records need 3 × 1012 = 3036 bytes.
				return (ushort)(recordCount * Record.Sz);
			}
			#endregion Section ==========

			#region Child Definitions ================
			private partial class DTComponentGroup : DeviceObject
			{
				#region Constructors =====================
				/// <summary>
				/// The list overload copies its entries into an array; the array overload keeps the
				/// caller's array itself.
				/// </summary>
				public DTComponentGroup(IDeviceObject pIObj, int dbId, uint ofs, int idx, List<IDeviceObject> list)
					: base(pIObj, dbId, ofs, idx, null)
				{
					children = list.ToArray();
				}
				public DTComponentGroup(IDeviceObject pIObj, int dbId, uint ofs, int idx, IDeviceObject[] list)
					: base(pIObj, dbId, ofs, idx, null)
				{
					children = list;
				}
				#endregion Constructors ==================

				#region IDeviceObject Overrides ==========
				public override string Text
				{
					// Displays the number of grouped children rather than a value.
					get { return children.Length.ToString(); }
				}
				public override string ObjectName
				{
					get { return string.Format("{0} [{1}]", Language.Name(ObjectID), children.Length); }
				}
				public override edbDataTypeCode DataType
				{
					get { return edbDataTypeCode.Complex; }
				}
				public override int BitSize
				{
					get { return 8; }
				}
				public override void Validate()
				{ }
				/// <summary>
				/// Validate, Read, Write and Translate are empty, so a group adds nothing to the
				/// stream and accepts no input.
				/// </summary>
				public override void Read(Stream stream)
				{ }
				public override void Write(Stream stream)
				{ }
				public override void Translate(object obj)
				{ }
				public override IDeviceObject[] GetActiveChildren()
				{
					return children;
				}
				public override string ToString()
				{
					return ObjectName;
				}
				#endregion IDeviceObject Overrides =======
			}
			#endregion Child Definitions =============

			/// <summary>
			/// Hybrid Stream Record
			/// Class "E" Object: 251
			/// </summary>
			public class Record : DeviceObject
			{
				#region Constructors =====================
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{ }
				#endregion Constructors ==================
				#region Internal Members =================
				/// <summary>
				/// Per-stream byte size; the section size above is ten of these.
				/// </summary>
				internal const int Sz = 1012;

				/// <summary>
				/// rawData, normalized, dVolFrac and dMassFrac are each 30 long and are indexed by
				/// pivot position in GetActiveChildren.
				/// </summary>
				[ObjectID(623)]
				[DeviceArray(30, false, false, false)]
				private DTArray<DTRawComponent> rawData;
				[ObjectID(643)]															// Obj 643: gpaCalcsFlags
				private DTGPACalcs uGPA;
				[ObjectID(560)]
				[DeviceArray(30, CountSerializationType.None, false, false)]
				private DTArray<DTSingle> normalized;
				#region Shared Records
				[ObjectID(624)]
				private DTTimestamp nTimestamp;											// Obj 624: timeStamp
				[ObjectID(631)]															// Obj 631: gpaCalcsFlags
				private DTGPACalcs nGPA;
				#endregion
				#region Normalized
				[ObjectID(298)]															// Obj 298: componentFlags
				private DTSingle componentTotal;
				private DTSingle dUser1;
				private DTSingle dUser2;
				[ObjectID(628)]															// Obj 628: volumeFraction
				[DeviceArray(30, CountSerializationType.None, false, false)]
				private DTArray<DTSingle> dVolFrac;
				[ObjectID(629)]															// Obj 629: massFraction
				[DeviceArray(30, CountSerializationType.None, false, false)]
				private DTArray<DTSingle> dMassFrac;
				private DTSingle dMON1_LinearMethod;
				private DTSingle dMON1_methaneNumber;
				private DTSingle dMON2_CARB_Method;
				private DTSingle dMON2_methaneNumber;
				#endregion
				#region System Events
				[ObjectID(297)]															// Obj 297: calculationsFlags
				private DTSingle dHcdp;
				#endregion
				#region Applications
				[ObjectID(383)]															// Obj 383: h2sRRA1
				private DTSingle h2sRRA1;
				[ObjectID(384)]															// Obj 384: h2sRRA2
				private DTSingle h2sRRA2;
				#endregion
				#endregion Internal Members ==============
			
				#region Section Overrides ================
				public override string ObjectName
				{
					get
					{
						IProductStream s = App.GetStream(Ordinal);
						// Uses the setup stream's name when it exists and is non-empty, otherwise
						// a generic label with a 1-based ordinal.
						return !string.IsNullOrEmpty(s != null ? s.Name : null) ? (s != null ? s.Name : null) : string.Format("{0} #{1}", Language.Name(327, App), Ordinal + 1);
					}
				}
				/// <summary>
				/// Returns an empty array when no setup stream record matches this ordinal.
				/// </summary>
				public override IDeviceObject[] GetActiveChildren()
				{
					List<IDeviceObject> rList = new List<IDeviceObject>();
					ProductStreams.Record srec = App.GetStream(Ordinal) as ProductStreams.Record;
				
					if (srec != null)
					{
						IMoleComponentsHybrid pivSec = App[SectionCode.Setup_Pivot_Table] as IMoleComponentsHybrid;
						uint activeComponents = srec.ComponentFlags;
						uint activeCalcs = srec.CalculationFlags;
						List<IDeviceObject>
							volFracList = new List<IDeviceObject>(),
							massFracList = new List<IDeviceObject>();
						IDeviceObject[] childList;
					
						// With no component bits set, the component, total and normalized groups
						// are left out entirely, and the fraction lists stay empty.
						if (activeComponents != 0)
						{
							List<IDeviceObject>
								normList = new List<IDeviceObject>(),
								compList = new List<IDeviceObject>();

							// Bit i of the component mask selects pivot i. For example, a mask of
							// 0b101 picks pivots 0 and 2. A set bit is skipped when the pivot
							// table has no entry at that index.
							for (int i = 0; i < MAX_CMP_PIVOTS; i++, activeComponents >>= 1)
							{
								if ((activeComponents & 1) != 0)
								{
									IMoleComponentAGA5 pivItem = pivSec.Properties[i];
									if (pivItem != null)
									{
										compList.Add(rawData[i]);

										// The normalized, volume fraction and mass fraction
										// entries are renamed to the pivot component's name so
										// each row shows which component it belongs to.
										normalized[i].SetName(pivItem.ObjectName);
										normList.Add(normalized[i]);

										dVolFrac[i].SetName(pivItem.ObjectName);
										volFracList.Add(dVolFrac[i]);

										dMassFrac[i].SetName(pivItem.ObjectName);
										massFracList.Add(dMassFrac[i]);
									}
								}
							}

							rList.Add(new DTComponentGroup(this, 298, 0, -1, compList)); 
							rList.Add(componentTotal);
							rList.Add(new DTComponentGroup(this, 560, 0, -1, normList)); 
						}
						
						// Both GPA blocks filter on the same calculation mask, and each block is
						// added only when it yields at least one child. These calls must come
						// before the loop below, which shifts activeCalcs away.
						childList = uGPA.GetActiveChildren(activeCalcs);
						if (childList != null && childList.Length > 0)
							rList.Add(new DTComponentGroup(this, 643, 0, -1, childList));
						
						childList = nGPA.GetActiveChildren(activeCalcs);
						if (childList != null && childList.Length > 0)
							rList.Add(new DTComponentGroup(this, 631, 0, -1, childList));
						
						// Of the calculation bits, only 18, 19 and 20 matter here: they add the
						// volume fraction group, the mass fraction group and dHcdp. A fraction
						// group can be added empty when no component bits were set.
						for (int i = 0; i < MAX_DISPLAY_ITEMS; i++, activeCalcs >>= 1)
						{
							if ((activeCalcs & 1) != 0)
							{
								switch (i)
								{
									case 18:
										rList.Add(new DTComponentGroup(this, 628, 0, -1, volFracList));
										break;
									case 19:
										rList.Add(new DTComponentGroup(this, 629, 0, -1, massFracList));
										break;
	
									case 20:
										rList.Add(dHcdp);
										break;
	
									default:
										// Only skips the switch; the loop header still shifts the
										// mask for the next bit.
										continue;
								};
							}
						}
					
						IApplicationIO app = App[SectionCode.Setup_IOChannels] as IApplicationIO;
						// The two application values are shown only when the I/O setup reports a
						// stepper.
						if (app.HasStepper)
						{
							rList.Add(h2sRRA1);
							rList.Add(h2sRRA2);
						}
					}
				
					return rList.ToArray();
				}
				public override string ToString()
				{
					return ObjectName;
				}
				#endregion Section Overrides =============
				#region Child Definitions ================
				/// <summary>
				/// 16 bytes: four single-byte fields plus three 4-byte floats (4 + 12).
				/// </summary>
				private class DTRawComponent : DeviceObject
				{
					#region Constructors =====================
					public DTRawComponent(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi) { }
					#endregion Constructors ==================
					#region Internal Members =================
					internal const int Sz = 16;

					internal DTByte sensorClassAndID;					// Obj 877: Sensor Class + Channel
					internal DTByte pivotTableID;						// Obj 867: Pivot ID
					internal DTByte calTableID;							// Obj 868: Calibration ID
					internal DTByte analysisID;							// Obj 824: Analysis ID

					internal DTSingle rawValue;							// Obj 815: Raw Value
					[ObjectID(623)]
					internal DTSingle calValue;							// Obj 623: Calibrated Value
					internal DTSingle molFrac;							// Obj 14: Current Mole %
					#endregion Internal Members ==============

					#region IDeviceObject Overrides ==========
					public override string ObjectName
					{
						get
						{
							IMoleComponentsHybrid pivSec = App[SectionCode.Setup_Pivot_Table] as IMoleComponentsHybrid;
							// Named by its position in the pivot table, which matches the bit
							// index used to select it.
							return pivSec.Properties[Ordinal].Name;
						}
					}
					#endregion IDeviceObject Overrides =======
				}
				/// <summary>
				/// 16 four-byte floats make up the 64 bytes.
				/// </summary>
				private class DTGPACalcs : DeviceObject
				{
					#region Constructors =====================
					public DTGPACalcs(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi) { }
					#endregion Constructors ==================
					#region Internal Members =================
					internal const int Sz = 64;

					[ObjectID(632)]
					private DTSingle molarMassISO;										// Obj 632: Molar Mass Calculation Ideal
					[ObjectID(488)]
					private DTSingle molarMassGPA;										// Obj 488: Molar Mass Calculation Real
					[ObjectID(286)]
					private DTSingle zAtPbTb;											// Obj 286: Compressibility Factor,at Base Pressure & Base Temperature
					[ObjectID(289)]
					private DTSingle grossHVAtPbTb;										// Obj 289: Gross HV per Cubic Meter @ std.cond. (Dry)
					[ObjectID(290)]
					private DTSingle netHVAtPbTb;										// Obj 290: Net HV per Cubic Meter @ std.cond. (Dry)
					[ObjectID(612)]
					private DTSingle grossBTUAtPbTb;									// Obj 612: GrossBTU at base pressure and temperature (BPTP)
					[ObjectID(613)]
					private DTSingle netBTUAtPbTb;										// Obj 613: NetBTU at base pressure and temperature (BPTP)
					[ObjectID(614)]
					private DTSingle idealGasRelativeDensityGPA;						// Obj 614: Ideal gas relative density @ BPTP using GPA 2145 mole weights
					[ObjectID(615)]
					private DTSingle idealGasRelativeDensityISO;						// Obj 615: Ideal gas relative density @ BPTP using ISO mole weights
					[ObjectID(616)]
					private DTSingle realGasRelativeDensityGPA;							// Obj 616: Real gas relative density @ flow conditions using GPA 2145 mole weights
					[ObjectID(617)]
					private DTSingle realGasRelativeDensityISO;							// Obj 617: Real gas relative density @ flow conditions using ISO mole weights
					[ObjectID(618)]
					private DTSingle wobbeHVGPA;										// Obj 618: Wobbe index calculated with gross HV and real gas relative density using GPA weights
					[ObjectID(619)]
					private DTSingle wobbeHVISO;										// Obj 619: Wobbe index calculated with gross HV and real gas relative density using ISO weights
					[ObjectID(620)]
					private DTSingle wobbeBTUGPA;										// Obj 620: Wobbe index calculated with gross BTU and real gas relative density using GPA weights
					[ObjectID(621)]
					private DTSingle wobbeBTUISO;										// Obj 621: Wobbe index calculated with gross BTU and real gas relative density using ISO weights
					[ObjectID(296)]
					private DTSingle gpm;												// Obj 296: Gallons of liquid per MCF of gas based on GMAM
					#endregion Internal Members ==============

					/// <summary>
					/// Bits 4 through 17 each map to one field; every other bit is ignored, so the
					/// two molar mass values are never returned. For example, a mask of 0x30 (bits
					/// 4 and 5) yields zAtPbTb and grossHVAtPbTb.
					/// </summary>
					public IDeviceObject[] GetActiveChildren(uint calcItems)
					{
						List<IDeviceObject> rList = new List<IDeviceObject>();

						for (int i = 0; i < MAX_DISPLAY_ITEMS; i++, calcItems >>= 1)
						{
							if ((calcItems & 1) != 0)
							{
								switch (i)
								{
									case 4:	  rList.Add(zAtPbTb); break;
									case 5:	  rList.Add(grossHVAtPbTb); break;
									case 6:	  rList.Add(netHVAtPbTb); break;
									case 7:	  rList.Add(grossBTUAtPbTb); break;
									case 8:	  rList.Add(netBTUAtPbTb); break;
									case 9:	  rList.Add(idealGasRelativeDensityGPA); break;
									case 10:  rList.Add(idealGasRelativeDensityISO); break;
									case 11:  rList.Add(realGasRelativeDensityGPA); break;
									case 12:  rList.Add(realGasRelativeDensityISO); break;
									case 13:  rList.Add(wobbeHVGPA); break;
									case 14:  rList.Add(wobbeHVISO); break;
									case 15:  rList.Add(wobbeBTUGPA); break;
									case 16:  rList.Add(wobbeBTUISO); break;
									case 17:  rList.Add(gpm); break;

									default:
										continue;
								};
							}
						}

						return rList.ToArray();
					}
				}
				#endregion Child Definitions =============
			}
		}
	}
}
