/*
 * Defines the hybrid device's setup sections for component calibration tables, fractional
 * redistributions and product streams, and moves each between in-memory objects and a byte stream.
 * Per-sensor calibration tables hold fixed-layout component records: a CO2 table filled from a
 * stream and an O2 table backed by a device array. A third table builds its list from an
 * analysis's table indexes instead of from the stream. The redistribution section serializes
 * groups as consecutive slices of one flat record array. Read splits that array into groups after
 * the base read, and Write flattens the groups back before the base write. Product stream records
 * carry per-stream settings with defaults, and their static values are recalculated against the
 * pivot-table section during cross-referencing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.ComponentModel.Design.Serialization;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Calculations.AGA5;
using Mibedor.ICE.SpecialTypes;
using Mibedor.ICE.Services;
using Mibedor.ICE.Devices.ClassE.Molecular;
using Mibedor.ICE.General.Comms;

namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	partial class Hybrid
	{
		private partial class MolecularCalibrations : DeviceSection, IHybridMoleComponentCalTables
		{
				#region Tables
				private partial class TableNDIR : DeviceObject, IHybridMoleComponentCalTable
				{
						#region Components
						/// <summary>
						/// One CO2 calibration entry; its sensor class is fixed to CO2 by both
						/// constructors and by the SensorClass property.
						/// </summary>
						private class ComponentNDIR : DeviceObject, IMoleComponentCalItemStd
						{
								#region Identification
								/// <summary>
								/// Has no ObjectID and no public accessor; only the constructors
								/// assign it.
								/// </summary>
								private DTEnum<edbSensorClass> sensorClass;
						
								[ObjectID(486), DictionaryEntry(7)]
								private DTByte inputChannelId;
								public byte SensorIndex { get { return inputChannelId.Value; } set { inputChannelId.Value = value; } }

								[ObjectID(495)]
								private DTEnum<edbCalGasEntryUnits> inputUnits;
								public edbCalGasEntryUnits CalGasUnits { get { return inputUnits.Value; } set { inputUnits.Value = value; } }

								#region Object Linking
								[ObjectID(170), CrossReference(SectionCode.Setup_Pivot_Table)]
								private DTByte pivotTableID;

								[CrossReference(SectionCode.Setup_Pivot_Table)]
								public byte PivotID { get { return pivotTableID.Value; } set { pivotTableID.Value = value; } }
								#endregion
								#endregion

								/// <summary>
								/// Returns the constant CO2 whatever the sensorClass field holds,
								/// and the setter drops any assigned value.
								/// </summary>
								[Browsable(false)]
								public edbSensorClass SensorClass { get { return edbSensorClass.CO2; } set { } }

								#region Factors
								#region Primary
								/// <summary>
								/// Has no ObjectID or accessor; Write recomputes it from inputUnits
								/// before every serialization, so a change to CalGasUnits takes
								/// effect on the next write.
								/// </summary>
								private DTSingle mfConversionFactor;

								[ObjectID(310)]
								private DTSingle fullScale;
						
								[ObjectID(118)]
								private DTSingle calibrationStdSpan;
								public float Span { get { return calibrationStdSpan.Value; } set { calibrationStdSpan.Value = value; } }
						
								[ObjectID(119)]
								private DTSingle calibrationStdZero;
								#endregion
								#region Product
								[ObjectID(121)]
								private DTSingle responseFactorDevLimit;
								public float FactorDeviation { get { return responseFactorDevLimit.Value; } set { responseFactorDevLimit.Value = value; } }

								[ObjectID(123)]
								private DTSingle responseOffsetDevLimit;
								public float BDeviation { get { return responseOffsetDevLimit.Value; } set { responseOffsetDevLimit.Value = value; } }
						
								[ObjectID(124)]
								private DTSingle lowCutoff;
								public float Cutoff { get { return lowCutoff.Value; } set { lowCutoff.Value = value; } }

								[ObjectID(511)]
								private DTUInt32 tsUpdateRF;

								[ObjectID(120)]
								private DTSingle responseFactor;
								public float Factor { get { return responseFactor.Value; } set { responseFactor.Value = value; } }

								[ObjectID(512)]
								private DTUInt32 tsUpdateRO;

								[ObjectID(122)]
								private DTSingle responseOffset;
								public float B { get { return responseOffset.Value; } set { responseOffset.Value = value; } }
						
								/// <summary>
								/// Reserves 48 one-byte elements at the end of the record layout.
								/// </summary>
								[FieldSize(1, 48)]
								private DTBytes padding;
								#endregion

								#region Interface Implementations
								[Browsable(false)]
								public float FullScale { get { return fullScale.Value; } set { fullScale.Value = value; } }
								/// <summary>
								/// Always reports false and ignores writes, so callers can never
								/// mark this response factor as fixed.
								/// </summary>
								[Browsable(false)]
								public bool ResponseFactorFixed { get { return false; } set { } }
								#endregion
								#endregion

								#region Constructors
								public ComponentNDIR(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
										: base(pIObj, objId, ofs, idx, fi) { sensorClass.Value = edbSensorClass.CO2; }

						/// <summary>
						/// Builds an entry straight from a stream with object id 245 and no
						/// FieldInfo, then reads it at once, so the stream must be positioned at
						/// the start of this entry's data.
						/// </summary>
						public ComponentNDIR(IDeviceObject pIObj, uint ofs, int idx, Stream stream)
										: base(pIObj, 245, ofs, idx, null)
								{
										sensorClass.Value = edbSensorClass.CO2;
										Read(stream);
								}
						#endregion

						#region DeviceObject Implementations
						public override string ObjectName { get { return _getNaming(this); } }
						public override void Read(Stream stream)
								{
										// For Hybrids, every component is an XDR, hence only value of the first entry is relevant.
										// Skipping the first entry avoids overwriting the value with zero on every read.

										for (int a = 1; a < children.Length; a += 1) children[a].Read(stream);
						}
						/// <summary>
						/// Unlike Read, this writes every child, including the first, after
						/// refreshing mfConversionFactor as the conversion of one unit of the entry
						/// units into mole fraction.
						/// </summary>
						public override void Write(Stream stream)
								{
										mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1,
												edbCalGasEntryUnits.MoleFraction);
										for (int a = 0; a < children.Length; a += 1) children[a].Write(stream);
						}
						#endregion
						/// <summary>
						/// Delegates to the shared component-name helper, so the display text comes
						/// from _getCmpName rather than from ObjectName.
						/// </summary>
						public override string ToString()
								{
										return _getCmpName(this);
								}
				}
						#endregion
						#region Declarations

						/// <summary>
						/// Exposes the underlying device array itself, so changes made through it
						/// change the table directly.
						/// </summary>
						public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }

						#endregion

						#region Singleton Implementations
						public edbSensorClass SensorClass { get { return edbSensorClass.CO2; } }
						/// <summary>
						/// Appends a new entry whose index equals the current count and whose
						/// offset comes from _offset for that count. For example, with two entries
						/// present, the new one gets index 2 and offset _offset(2).
						/// </summary>
						public void AddFromStream(Stream stream)
						{
								items.AddItem(new ComponentNDIR(items, _offset(items.Count), items.Count, stream));
						}
						#endregion

						#region Constructors
						public TableNDIR(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
								: base(pIObj, objId, ofs, idx, fi) { }
				#endregion

				#region DeviceObject Implementations
				/// <summary>
				/// Displays the localized name of the CO2 sensor class rather than any per-table
				/// text.
				/// </summary>
				public override string ObjectName { get { return string.Format("{0}",
						Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.CO2, App)); } }
				#endregion
		}
				/// <summary>
				/// Laid out like the CO2 table, but for the O2 sensor class, with its entries held
				/// in a declared device array.
				/// </summary>
				private class TableEC : DeviceObject, IHybridMoleComponentCalTable
				{
						#region Components
						/// <summary>
						/// Field-for-field the same layout as ComponentNDIR; only the sensor class
						/// differs, set to O2 by both constructors and the property.
						/// </summary>
						private class ComponentEC : DeviceObject, IMoleComponentCalItemStd
						{
								#region Identification
								private DTEnum<edbSensorClass> sensorClass;
						
								[ObjectID(486), DictionaryEntry(7)]
								private DTByte inputChannelId;
								public byte SensorIndex { get { return inputChannelId.Value; } set { inputChannelId.Value = value; } }

								[ObjectID(495)]
								private DTEnum<edbCalGasEntryUnits> inputUnits;
								public edbCalGasEntryUnits CalGasUnits { get { return inputUnits.Value; } set { inputUnits.Value = value; } }

								#region Object Linking
								[ObjectID(170), CrossReference(SectionCode.Setup_Pivot_Table)]
								private DTByte pivotTableID;

								[CrossReference(SectionCode.Setup_Pivot_Table)]
								public byte PivotID { get { return pivotTableID.Value; } set { pivotTableID.Value = value; } }
								#endregion
								#endregion

								[Browsable(false)]
								public edbSensorClass SensorClass { get { return edbSensorClass.O2; } set { } }

								#region Factors
								#region Primary
								private DTSingle mfConversionFactor;

								[ObjectID(310)]
								private DTSingle fullScale;
						
								[ObjectID(118)]
								private DTSingle calibrationStdSpan;
								public float Span { get { return calibrationStdSpan.Value; } set { calibrationStdSpan.Value = value; } }
						
								[ObjectID(119)]
								private DTSingle calibrationStdZero;
								#endregion
								#region Product
								[ObjectID(121)]
								private DTSingle responseFactorDevLimit;
								public float FactorDeviation { get { return responseFactorDevLimit.Value; } set { responseFactorDevLimit.Value = value; } }

								[ObjectID(123)]
								private DTSingle responseOffsetDevLimit;
								public float BDeviation { get { return responseOffsetDevLimit.Value; } set { responseOffsetDevLimit.Value = value; } }
						
								[ObjectID(124)]
								private DTSingle lowCutoff;
								public float Cutoff { get { return lowCutoff.Value; } set { lowCutoff.Value = value; } }

								[ObjectID(511)]
								private DTUInt32 tsUpdateRF;

								[ObjectID(120)]
								private DTSingle responseFactor;
								public float Factor { get { return responseFactor.Value; } set { responseFactor.Value = value; } }

								[ObjectID(512)]
								private DTUInt32 tsUpdateRO;

								[ObjectID(122)]
								private DTSingle responseOffset;
								public float B { get { return responseOffset.Value; } set { responseOffset.Value = value; } }
						
								[FieldSize(1, 48)]
								private DTBytes padding;
								#endregion

								#region Interface Implementations
								[Browsable(false)]
								public float FullScale { get { return fullScale.Value; } set { fullScale.Value = value; } }
								[Browsable(false)]
								public bool ResponseFactorFixed { get { return false; } set { } }
								#endregion
								#endregion

								#region Constructors
								public ComponentEC(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
										: base(pIObj, objId, ofs, idx, fi) { sensorClass.Value = edbSensorClass.O2; }

						/// <summary>
						/// As with the CO2 entry, this takes object id 245 and no FieldInfo and
						/// reads the stream immediately.
						/// </summary>
						public ComponentEC(IDeviceObject pIObj, uint ofs, int idx, Stream stream)
										: base(pIObj, 245, ofs, idx, null)
								{
										sensorClass.Value = edbSensorClass.O2;
										Read(stream);
								}
						#endregion

						#region DeviceObject Implementations
						public override string ObjectName { get { return _getNaming(this); } }
						public override void Read(Stream stream)
								{
										// For Hybrids, every component is an XDR, hence only value of the first entry is relevant.
										// Skipping the first entry avoids overwriting the value with zero on every read.

										for (int a = 1; a < children.Length; a += 1) children[a].Read(stream);
						}
						/// <summary>
						/// Recomputes mfConversionFactor from the current entry units before
						/// writing all children, including the first one that Read skips.
						/// </summary>
						public override void Write(Stream stream)
								{
										mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1,
												edbCalGasEntryUnits.MoleFraction);
										for (int a = 0; a < children.Length; a += 1) children[a].Write(stream);
						}
						#endregion
						public override string ToString()
								{
										return _getCmpName(this);
								}
				}
						#endregion
						#region Declarations

						/// <summary>
						/// Holds up to 64 O2 entries, typed ComponentEC and enabled for both
						/// receive and transmit.
						/// </summary>
						[ObjectID(229)]
						[DeviceArray(typeof(ComponentEC), 64, /*RX*/true, /*TX*/true, true)]
						private DTArray<IMoleComponentCalItem> items;

						#endregion

						#region IHybridAnalysis Implementations
						/// <summary>
						/// These analysis members return constants (normalization on, zero ticks,
						/// "0:00") and ignore writes.
						/// </summary>
						public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.On; } set { } }
				public ushort AnalysisTicks { get { return 0; } set { } }
				public string AnalysisTime { get { return "0:00"; } set { } }
				#endregion
						#region Singleton Implementations
						/// <summary>
						/// Indexer and Length delegate to the device array, so index bounds follow
						/// its Count.
						/// </summary>
						public IMoleComponentCalItem this[int index] { get { return items[index]; } }
										public int Length { get { return items.Count; } }
										public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }
						public edbSensorClass SensorClass { get { return edbSensorClass.O2; } }
						public void AddFromStream(Stream stream)
						{
								// Same append rule as the CO2 table: the index is the current
								// count and the offset is _offset(count).
								items.AddItem(new ComponentEC(items, _offset(items.Count), items.Count, stream));
						}
						#endregion

						#region Constructors
						public TableEC(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
								: base(pIObj, objId, ofs, idx, fi) { }
				#endregion

				#region DeviceObject Implementations
				/// <summary>
				/// Displays the localized name of the O2 sensor class.
				/// </summary>
				public override string ObjectName { get { return string.Format("{0}",
						Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.O2, App)); } }
				#endregion
		}
				/// <summary>
				/// A read-only view that collects calibration entries chosen by an analysis, rather
				/// than records read from the device.
				/// </summary>
				private class Table : DeviceObject, IHybridMoleComponentCalTable
				{
						#region Declarations

						/// <summary>
						/// Marked as non-device info so it is kept out of the serialized layout; it
						/// is the analysis that supplies the timing values and the table indexes.
						/// </summary>
						[NonDeviceInfo]
						private IHybridAnalysis iAna;
						#endregion

						#region IHybridForS4500 Implementations
						/// <summary>
						/// Always reports normalization on and ignores writes.
						/// </summary>
						public edbStandardDiscreteState Normalize
				{
						get { return edbStandardDiscreteState.On; }
						set { }
				}
				public ushort AnalysisTicks
				{
						// Reads the analysis value on every access, so it tracks later changes,
						// unlike the entry list.
						get { return iAna.AnalysisTimeValue; }
						set { }
				}
				public string AnalysisTime
				{
						get { return iAna.AnalysisTime; }
						set { }
				}
				#endregion
						#region Singleton Implementations
						/// <summary>
						/// Filled only once, in the constructor; later changes to the analysis's
						/// calibration items are not reflected.
						/// </summary>
						private List<IMoleComponentCalItem> items = new List<IMoleComponentCalItem>();
						public IMoleComponentCalItem this[int index] { get { return items[index]; } }
										public int Length { get { return items.Count; } }
										/// <summary>
										/// Returns null because no device array backs this view, so
										/// callers must use the indexer and Length instead.
										/// </summary>
										public TDeviceArray<IMoleComponentCalItem> Array { get { return null; } }
										public edbSensorClass SensorClass { get { return edbSensorClass.O2; } }
						/// <summary>
						/// Does nothing, because entries come from the analysis and not from a
						/// stream.
						/// </summary>
						public void AddFromStream(Stream stream) {  }
						#endregion

						#region Constructors
						public Table(MolecularCalibrations iSecTbls, IHybridAnalysis pIObj, int objId, uint ofs, int idx, FieldInfo fi) 
								: base(pIObj, objId, ofs, idx, fi)
								{
										iAna= pIObj;
										// Count is read once into a. Each item's TableIndex picks
										// an entry from the owning section, in the analysis's
										// order. For example, indexes 3, 0 give a list of section
										// items 3 and 0, in that order.
										for (int a= iAna.CalibrationTableItems.Count, b= 0; b<a; b+= 1)
										{
												int c= iAna.CalibrationTableItems[b].TableIndex;
												items.Add(iSecTbls.items[c]);
										}
								}
						#endregion
				}
				#endregion
		}

		[InhibitEditorPage]
		private class FractionalRedistributions : DeviceSection, IFractionalDistributions
		{
				/// <summary>
				/// Caps the section at 12 groups and 24 shared records; Sz is the fixed access size
				/// that AccessSize returns.
				/// </summary>
				internal const int MAX_FRAC_RECORDS= 24, MAX_FRAC_GROUPS= 12, Sz= 244;
				#region Records and Groups
				/* Singleton record list - groups contain some or none
				 */
				[DeviceArray(typeof(Group), MAX_FRAC_GROUPS, CountSerializationType.CountAll, true, true)]
				private DTArray<IFractionalDistributionGroup> groups;
				/// <summary>
				/// Exposes the groups array itself, so edits through it are what Write later
				/// flattens.
				/// </summary>
				public DTArray<IFractionalDistributionGroup> Array { get { return groups; } }
				/// <summary>
				/// The flat record list as it appears on the device; each group owns a consecutive
				/// run of it.
				/// </summary>
				[DeviceArray(MAX_FRAC_RECORDS, CountSerializationType.None,/*INR*/false, false)]
				private DTArray<Group.Record> records;

				/// <summary>
				/// A group's serialized part is only its first index and its count, 4 bytes in all;
				/// its records are rebuilt from the flat list after a read.
				/// </summary>
				private class Group : DeviceObject, IFractionalDistributionGroup
				{
						internal const int Sz= 4;
						#region Information
						/// <summary>
						/// first is the index of the group's first record in the flat list, and
						/// count is how many records follow from there.
						/// </summary>
						private DTUInt16 first, count;

						/// <summary>
						/// Kept out of the device layout and filled by ConsumeRecords; during
						/// editing it is the authoritative list, and Publish writes it back.
						/// </summary>
						[NonDeviceInfo]
						[AddByKeyOnly]
						[DeviceArray(typeof(Record), MAX_FRAC_RECORDS, false, true, true)]
						private DTArray<IFractionalDistributionRecord> array;
						public DTArray<IFractionalDistributionRecord> Array { get { return array; } }

						// By making the IFractionalDistributionGroup class a subclass of a DeviceObject, I am inhibiting the 
						//	 edit-by-click object page editor, which doesn't support the ui functionality I want...
						public Group (IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) 
								: base(pIObj, objId, ofs, idx, fi)
								{
								}
						/// <summary>
						/// Shows the localized section name with a one-based number, so ordinal 0
						/// displays as "#1".
						/// </summary>
						public override string ObjectName
						{
								get { return string.Format("{0} #{1}", Language.Name(605), Ordinal+1); }
						}
						#endregion
						
						#region Translation
						/// <summary>
						/// Clears the group and then takes count.Value records from recs, starting
						/// at the given index. It returns the index just past them, so the caller
						/// can pass that to the next group. The stored first is overwritten with
						/// this running index rather than being used for the lookup.
						/// </summary>
						public ushort ConsumeRecords
								(DTArray<Record> recs, ushort first)
						{
								array.Wipe();
								this.first.Value= first;
								for (int a= 0; a<count.Value; a+= 1) array.AddItem(recs[first++]);
								return first;
						}
						/// <summary>
						/// Sets first to the running index and count to the number of records in
						/// the group, then copies each record's values into the flat slots from
						/// first onward. It returns first plus that count, the start of the next
						/// group.
						/// </summary>
						public ushort Publish
								(DTArray<Record> recs, ushort first)
						{
								this.first.Value= first;
								count.Value= (ushort)array.Count;
								for (int a= 0; a<array.Count; a+= 1) recs[first+a].Translate(array[a]);
								return (ushort)(first+array.Count);
						}
						#endregion
						public override string ToString() { return ObjectName; }

						/// <summary>
						/// One flat redistribution entry of 8 bytes: a variable attribute, a
						/// component id and a spare byte.
						/// </summary>
						internal class Record : DeviceObject, IFractionalDistributionRecord
						{
								internal const int Sz= 8;
								private DTVariableAttribute va;

								private DTEnum<edbGlobalComponentID> cmpID;

								private DTByte spare;
				#region IFractionalDistributionRecord Implementation
								/// <summary>
								/// The setter copies values into the existing va through Translate
								/// instead of replacing the object.
								/// </summary>
								public IVariableAttribute Va { get { return va; } set { va.Translate(value); } }
								public edbGlobalComponentID ComponentID { get { return cmpID.Value; } set { cmpID.Translate(value); } }
				#endregion
								public Record (IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) 
										: base(pIObj, objId, ofs, idx, fi) { }

								/// <summary>
								/// Copies the attribute and component id from any
								/// IFractionalDistributionRecord; any other object, including null,
								/// leaves the record unchanged.
								/// </summary>
								public override void Translate(object obj)
								{
										if (obj is IFractionalDistributionRecord)
										{
												IFractionalDistributionRecord val= obj as IFractionalDistributionRecord;
												va.Translate(val.Va);
												cmpID.Value= val.ComponentID;
										}
								}
								public override string ToString() { return ObjectName; }
						}
				}
				/// <summary>
				/// Registers the section under name id 605 with the redistribution section code.
				/// </summary>
				public FractionalRedistributions (IDeviceApplication pIApp)
						: base(pIApp, 605, SectionCode.Setup_Redistributions, 39, 0)
				{
				}
				#endregion

				/// <summary>
				/// Ignores recordCount, because the section always has the same fixed size, Sz.
				/// </summary>
				public override ushort AccessSize(int recordCount) { return Sz; }

				/// <summary>
				/// The base read must run first so that each group's count and the flat records are
				/// loaded. The groups then claim consecutive runs of records in order. For example,
				/// counts 3, 0, 2 give records 0–2, none and 3–4, with first values 0, 3 and 3.
				/// </summary>
				public override void Read(Stream stream)
				{
						base.Read(stream);

						ushort first= 0;
						// Walks groups.Length entries through GetAbsItem, so it visits array slots
						// by position rather than stopping at Count.
						for (int a= 0; a<groups.Length; a+= 1)
						{
								Group cur= (groups.GetAbsItem(a) as Group);
								first= cur.ConsumeRecords(records, first);
						}
				}
				/// <summary>
				/// Flattens the groups first so that base.Write serializes current records and
				/// current first/count values. Reversing the order would write the previous layout.
				/// </summary>
				public override void Write(Stream stream)
				{
						ushort first= 0;
						// Only the first groups.Count groups are published, each packed directly
						// after the previous one with no gaps.
						for (int a= 0; a<groups.Count; a+= 1)
						{
								Group cur= (groups.GetAbsItem(a) as Group);
								first= cur.Publish(records, first);
						}
						base.Write(stream);
				}
		}

		/* Molecular Product Streams with static statistics calculations
		 */
		private partial class ProductStreams : DeviceSection, IProductStreams
		{
				/// <summary>
				/// Equals the product-stream AccessSize for all 10 records: 4 + 10 × 576 = 5764.
				/// </summary>
				internal const int Sz= 5764;

				#region Declarations
				public partial class Record : DeviceObject, IHybridProductStream
				{
						/// <summary>
						/// The fixed size of one product stream record on the device, used by
						/// AccessSize.
						/// </summary>
						internal const int Sz= 576;
						#region Identification
						[FieldSize(2, 20)]
						private DTANSIString name;

						[StringLength(20)]
						public string Name { get { return name.Value; } set { name.Value= value; } }

						private DTUInt64 ctrlSweep;

						private DTUInt16TimerSeconds purgeSeconds;

						private DTEnum<edbProductStreamType> streamType;

						private DTByte validRunCount;

						private DTUInt32 componentFlags;
						#endregion
	
						#region Control Methods
						private DTUInt32 calculationFlags;

						[ObjectID(269)]		
						private DTSingle tempStandardDegC;

						[ObjectID(270)]
						private DTSingle tempBaseDegC;

						[ObjectID(271)]
						private DTSingle presBaseKPa;

						private DTSingle presHCDPKPa;

						private DTEnum<edbCalcBase> aga5Method;

						[FieldSize(1, 1)]
						private DTBytes spare1;

						private DTBoolean normalize;

						[FieldSize(1, 1)]
						private DTBytes spare2;
					
						[ObjectID(606)]
						private DTSingle sZAirAtPbTb;

						[ObjectID(607)]
						private DTSingle sIdealGasMolarVolumeAtPbTb;

						[ObjectID(608)]
						private DTSingle sDeltaHforLiquidWater;

						[ObjectID(609)]
						private DTSingle sHeatOfVaporizationOfWater;

						/// <summary>
						/// Each of these four blocks holds 30 single-precision values, 120 bytes
						/// each.
						/// </summary>
						[FieldSize(sizeof(Single), 30)]
						private DTSingles sZBase;
					
						[FieldSize(sizeof(Single), 30)]
						private DTSingles sGPM;
					
						[FieldSize(sizeof(Single), 30)]
						private DTSingles sHVG;
					
						[FieldSize(sizeof(Single), 30)]
						private DTSingles sHVN;

						public edbProductStreamType StrType { get { return streamType.Value; } set { streamType.Value= value; } }
						/// <summary>
						/// Exposed as text: the getter returns the timer's Text and the setter
						/// parses through Translate, rather than as raw seconds.
						/// </summary>
						public string PurgeTime { get { return purgeSeconds.Text; } set { purgeSeconds.Translate(value); } }
						public ulong CtrlSweep { get { return ctrlSweep.Value; } set { ctrlSweep.Value= value; } }

						[Browsable(false)]
						public ulong CtrlTelem { get { return 0; } set { } }

						[Browsable(false)]
						public DeviceEvents.TrapAndRuncount[] WaitFor { get { return null; } set { } }
					
						public byte ValidRunCount { get { return validRunCount.Value; } set { validRunCount.Value= value; } }

						[DictionaryEntry(1)]
						public uint ComponentFlags { get { return componentFlags.Value; } set { componentFlags.Value= value; } }
						public bool Normalize { get { return normalize.Value; } set { normalize.Value= value; } }
						public float TemperatureStd { get { return tempStandardDegC.Value; } set { tempStandardDegC.Value= value; } }
						public float TemperatureBase { get { return tempBaseDegC.Value; } set { tempBaseDegC.Value= value; } }
						public float PressureBase { get { return presBaseKPa.Value; } set { presBaseKPa.Value= value; } }

						[ObjectID(284)]
						public float HCDPPressure { get { return presHCDPKPa.Value; } set { presHCDPKPa.Value= value; } }

						[Browsable(false)]
						public edbCalcBase AGA5CalcMethod { get { return aga5Method.Value; } set { aga5Method.Value= value; } }

						[DictionaryEntry(5)]
						public uint CalculationFlags { get { return calculationFlags.Value; } set { calculationFlags.Value= value; } }
						#endregion
	
						#region Constructors
						/// <summary>
						/// Sets the new-record defaults inside App.BeginUpdate and
						/// App.CancelUpdates. The defaults are normalization on, a base pressure of
						/// 101.325 kPa (one standard atmosphere), a base temperature of 15 °C and a
						/// standard temperature of 25 °C.
						/// </summary>
						public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
								: base(pIObj, objId, ofs, idx, fi)
						{
								App.BeginUpdate();
								normalize.Value= true;
								presBaseKPa.Value= 101.325F;
								tempBaseDegC.Value= 15.0F;
								tempStandardDegC.Value= 25.0F;
								App.CancelUpdates();
						}
						#endregion

						#region IDeviceObject Implementations
						/// <summary>
						/// Uses the stream's own name when it is set, and otherwise the localized
						/// word with a one-based number, such as "#1" for ordinal 0.
						/// </summary>
						public override string ObjectName
								{
										get
										{
												string val= name.Value;
												return string.IsNullOrEmpty(val)
														? string.Format("{0} #{1}", Language.Name(547), Ordinal+1)
														: val;
										}
								}

				/// <summary>
				/// Any property whose name contains "ValidRunCount" is read-only on calibration
				/// streams and hidden on every other stream type; all other properties are
				/// editable.
				/// </summary>
				public override PropertyState GetPropertyState(PropertyInfo property)
				{
						return property.Name.Contains("ValidRunCount") 
								? streamType.Value==edbProductStreamType.Calibration ? PropertyState.ReadOnly : PropertyState.Hidden
								: PropertyState.Ok;
				}
						/// <summary>
						/// A zero HCDP pressure is replaced with 101.325 kPa before the write, and
						/// the replacement stays in the object afterwards.
						/// </summary>
						public override void Write(Stream stream)
								{
										if (presHCDPKPa.Value == 0) presHCDPKPa.Value = 101.325F;
										base.Write(stream);
								}
						#endregion
				}
				#endregion

				#region Static Parameterization Calulations
				/// <summary>
				/// Passes the pivot-table section to each stream's CalculateStatics, so these
				/// static values are recomputed whenever cross-referencing runs.
				/// </summary>
				public override void XRef(IDeviceObject pIObj)
				{
						MolecularPivots defMC= App[SectionCode.Setup_Pivot_Table] as MolecularPivots;
						for (int a= 0; a<items.Count; a+= 1)
						{
								Record cur= (items[a] as Record);
								cur.CalculateStatics(defMC);
						}
				}
				#endregion

				/// <summary>
				/// Holds up to 10 stream records, enabled for both receive and transmit.
				/// </summary>
				[ObjectID(234), DeviceArray(typeof(Record), 10, /*RX*/true, /*TX*/true, /*UBt*/true), InheritLvlUp]
				private DTArray<IProductStream> items;
				public TDeviceArray<IProductStream> Array { get { return items; } }

				public ProductStreams (IDeviceApplication pIApp)
						: base(pIApp, 234, SectionCode.Setup_Streams, 27, 0)
				{
				}
				/// <summary>
				/// 4 bytes plus 576 per record. For example, 3 records give 4 + 1728 = 1732 bytes.
				/// </summary>
				public override ushort AccessSize(int recordCount){ return (ushort)(sizeof(uint)+(recordCount*Record.Sz)); }
		}
	}
}
