/*
 * Maps two device configuration sections onto typed objects. The calibration part keeps one flat
 * list of mole-component calibration records in the section. It regroups them, per calibration
 * table, into seven sub-tables, one per sensor class. Each record stamps its table index and
 * sensor class into its padding before it is written. A Table can also rebuild itself from another
 * table, copying items and re-resolving their pivot references. The timed-event part reads an
 * event count, the table headers and one flat record list, splits that list into per-table lists
 * on Read, and flattens them again in the same order on Write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF
{
	internal partial class HybridX
	{
		/*****************************************************************************/
		/********************************* CALIBRATIONS ******************************/
		/*****************************************************************************/
		private partial class MoleComponentCalibrations : DeviceSection, IHybridMoleComponentCalTables
		{
			private partial class TableCP : DeviceObject, IHybridSensorMoleComponentCalTable
			{
				private partial class ComponentCP : DeviceObject, IMoleComponentCalItemStd
				{
					/// <summary>
					/// Always reports false, and assignments are discarded, so the flag cannot be
					/// turned on for these records.
					/// </summary>
					[Browsable(false)]
					public bool ResponseFactorFixed
					{
						get
						{
							return false;
						}
						set
						{
						}
					}

					/// <summary>
					/// K and the four exponent properties read and write their device fields
					/// directly, with no conversion.
					/// </summary>
					[ObjectID(91)]
					public float K
					{
						get { return k.Value; }
						set { k.Value = value; }
					}
					[ObjectID(92)]
					public float expA
					{
						get { return a.Value; }
						set { a.Value = value; }
					}
					[ObjectID(93)]
					public float expB
					{
						get { return b.Value; }
						set { b.Value = value; }
					}
					[ObjectID(94)]
					public float expC
					{
						get { return c.Value; }
						set { c.Value = value; }
					}
					[ObjectID(95)]
					public float expD
					{
						get { return d.Value; }
						set { d.Value = value; }
					}
					[ObjectID(487)]
					public UInt32 SkipCount
					{
						get
						{
							return skipCount15Hz.Value;
						}
						set
						{
							skipCount15Hz.Value = value;
						}
					}
					[ObjectID(712)]
					public float MVOffset
					{
						get
						{
							return mvOffset.Value;
						}
						set
						{
							mvOffset.Value = value;
						}
					}
					/// <summary>
					/// The table index lives in the last byte of the padding block, and Write puts
					/// the sensor class in the byte before it, so the padding must be at least two
					/// bytes long.
					/// </summary>
					public byte CalibrationTableIndex
					{
						get { return padding[padding.Length - 1]; }
						set { padding[padding.Length - 1] = value; }
					}

					/// <summary>
					/// Builds a fresh record. The layout size in bytes (BitSize shifted right by 3,
					/// i.e. divided by 8) must equal RecordSz or construction throws. Routing is
					/// then cleared and span defaults to 1.
					/// </summary>
					public ComponentCP(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
					{
						if ((base.BitSize >> 3) != RecordSz) throw new Exception("Bad sizing");
						routing.Invalidate();
						calibrationStdSpan.Value = 1;
					}
					/// <summary>
					/// Builds a record from its serialized form under object ID 245. The same size
					/// check and routing reset run before the fields are read from the stream.
					/// </summary>
					public ComponentCP(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, 245, ofs, idx, null)
					{
						if ((base.BitSize >> 3) != RecordSz) throw new Exception("Bad sizing");
						routing.Invalidate();
						base.Read(stream);
					}
					public override string ObjectName
					{
						get
						{
							return MoleComponentCalibrations._getNaming(this);
						}
					}

					/// <summary>
					/// Before serializing, stamps the sensor class into the second-to-last padding
					/// byte. It also recomputes the conversion factor as 1.0 converted from the
					/// entry units to mole fraction, so both derived values match the current
					/// settings. The children are then written in array order.
					/// </summary>
					public override void Write(Stream stream)
					{
						padding.Value[padding.Value.Length - 2] = (byte)SensorClass;
						mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1.0f, edbCalGasEntryUnits.MoleFraction);
						for (int f = 0; f < children.Length; f++) children[f].Write(stream);
					}
					/// <summary>
					/// Shows the pivot description for this record's pivot ID, which is also the
					/// name getPivotIndex matches against when records are translated between
					/// tables.
					/// </summary>
					public override string ToString()
					{
						return base.App.GetPivotDesc(pivotTableID.Value);
					}
				}
			}
			/// <summary>
			/// Sensor sub-table for CO2 calibration records. Its analysis settings are constants
			/// (normalize on, zero ticks, "0:00") and their setters do nothing.
			/// </summary>
			private class TableNDIR : DeviceObject, IHybridSensorMoleComponentCalTable
			{
				private class ComponentNDIR : DeviceObject, IMoleComponentCalItemStd
				{
					/// <summary>
					/// Pivot ID and sensor index are exposed for dictionary-driven editing. The
					/// sensor index is held by the routing field, not by a plain byte.
					/// </summary>
					[DictionaryEntry(10)]
					public byte PivotID
					{
						get { return pivotTableID.Value; }
						set { pivotTableID.Value = value; }
					}
					private DTChannel_Routing routing;
					[DictionaryEntry(8)]
					public byte SensorIndex
					{
						get { return routing.SelectedSensorIndex; }
						set { routing.SelectedSensorIndex = value; }
					}
					/// <summary>
					/// The class is fixed to CO2 for every record of this table, and the setter
					/// ignores its value. Write stamps this value into the padding.
					/// </summary>
					[Browsable(false)]
					public edbSensorClass SensorClass { get { return edbSensorClass.CO2; } set {  } }

					[ObjectID(495)]
					private DTEnum<edbCalGasEntryUnits> inputUnits;
					public edbCalGasEntryUnits CalGasUnits
					{
						get { return inputUnits.Value; }
						set { inputUnits.Value = value; }
					}
					/// <summary>
					/// Has no ObjectID. Write derives it from the entry units, so it is never
					/// edited directly.
					/// </summary>
					private DTSingle mfConversionFactor;
					[ObjectID(170)]
					[CrossReference(SectionCode.Setup_Pivot_Table)]
					private DTByte pivotTableID;
					[ObjectID(310)]
					private DTSingle fullScale;
					[Browsable(false)]
					public float ReportRange
					{
						get { return fullScale.Value; }
						set { fullScale.Value = value; }
					}
					[ObjectID(118)]
					private DTSingle calibrationStdSpan;
					public float Span
					{
						get
						{
							return calibrationStdSpan.Value;
						}
						set
						{
							calibrationStdSpan.Value = value;
						}
					}
					[ObjectID(119)]
					private DTSingle calibrationStdZero;
					[ObjectID(121)]
					private DTSingle responseFactorDevLimit;
					[Browsable(false)]
					public double Factor
					{
						get { return responseFactor.Value; }
						set { responseFactor.Value = (float)value; }
					}

					public float FactorDeviation
					{
						get
						{
							return responseFactorDevLimit.Value;
						}
						set
						{
							responseFactorDevLimit.Value = value;
						}
					}
					[ObjectID(123)]
					private DTSingle responseOffsetDevLimit;
					[ObjectID(124)]
					private DTSingle lowCutoff;
					[ObjectID(511)]
					private DTTimestamp tsUpdateRF;

					public float Cutoff
					{
						get
						{
							return lowCutoff.Value;
						}
						set
						{
							lowCutoff.Value = value;
						}
					}
					[ObjectID(120)]
					private DTDouble responseFactor;
					[Browsable(false)]
					public bool ResponseFactorFixed
					{
						get
						{
							return false;
						}
						set
						{
						}
					}

					[ObjectID(512)]
					private DTTimestamp tsUpdateRO;
					[ObjectID(122)]
					private DTDouble responseOffset;

					public double B
					{
						get
						{
							return responseOffset.Value;
						}
						set
						{
							responseOffset.Value = (float)value;
						}
					}
					public float BDeviation
					{
						get
						{
							return responseOffsetDevLimit.Value;
						}
						set
						{
							responseOffsetDevLimit.Value = value;
						}
					}
					/// <summary>
					/// Trailing padding whose last two bytes carry the sensor class and the table
					/// index.
					/// </summary>
					[FieldSize(1, (36 * 1))]
					private DTBytes padding;
					public byte CalibrationTableIndex
					{
						get { return padding[padding.Length - 1]; }
						set { padding[padding.Length - 1] = value; }
					}

					public ComponentNDIR(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
					{
						if ((base.BitSize >> 3) != RecordSz) throw new Exception("Bad sizing");
						routing.Invalidate();
						calibrationStdSpan.Value = 1;
					}
					public ComponentNDIR(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, 245, ofs, idx, null)
					{
						if ((base.BitSize >> 3) != RecordSz) throw new Exception("Bad sizing");
						routing.Invalidate();
						base.Read(stream);
					}
					public override string ObjectName
					{
						get
						{
							return MoleComponentCalibrations._getNaming(this);
						}
					}

					public override void Write(Stream stream)
					{
						padding.Value[padding.Value.Length - 2] = (byte)SensorClass;
						mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1.0f, edbCalGasEntryUnits.MoleFraction);
						for (int f = 0; f < children.Length; f++) children[f].Write(stream);
					}
					public override string ToString()
					{
						return base.App.GetPivotDesc(pivotTableID.Value);
					}
				}
				/// <summary>
				/// Records routed to this table by class; the hybrid Table adds to and clears it
				/// through Array.
				/// </summary>
				[ObjectID(766)]
				[DeviceArray(typeof(ComponentNDIR), 150, true, true, true)]
				private DTArray<IMoleComponentCalItem> items;
				public edbStandardDiscreteState Normalize
				{
					get { return edbStandardDiscreteState.On; }
					set { }
				}
				public ushort AnalysisTicks
				{
					get { return 0; }
					set { }
				}
				public string AnalysisTime
				{
					get { return "0:00"; }
					set { }
				}
				// IMoleComponentCalTable
				public IMoleComponentCalItem this[int index]
				{
					get
					{
						return items[index];
					}
				}
				public int Length
				{
					get
					{
						return items.Count;
					}
				}
				public TDeviceArray<IMoleComponentCalItem> Array
				{
					get
					{
						return items;
					}
				}
				/// <summary>
				/// Reads one record at the next free slot, with both offset and index taken from
				/// the current count, tags it with the table index, then appends it. The index is
				/// cast to byte, so for example 257 becomes 1.
				/// </summary>
				public void AddFromStream(Stream stream, int calTableIndex)
				{

					var item = new ComponentNDIR(items, _offset(items.Count), items.Count, stream);
					item.CalibrationTableIndex = (byte)calTableIndex;
					items.AddItem(item);
				}
				// IHybridMoleComponentCalTable
				public edbSensorClass SensorClass
				{
					get { return edbSensorClass.CO2; }
				}
				public TableNDIR(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
				public override string ObjectName
				{
					get { return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.CO2, App)); }
				}
			}

			/// <summary>
			/// Same layout and behavior as the CO2 table, but for O2 records, with its own array
			/// object ID 767.
			/// </summary>
			private class TableEC : DeviceObject, IHybridSensorMoleComponentCalTable
			{
				private class ComponentEC : DeviceObject, IMoleComponentCalItemStd
				{
					[DictionaryEntry(10)]
					public byte PivotID
					{
						get { return pivotTableID.Value; }
						set { pivotTableID.Value = value; }
					}
					private DTChannel_Routing routing;
					[DictionaryEntry(8)]
					public byte SensorIndex
					{
						get { return routing.SelectedSensorIndex; }
						set { routing.SelectedSensorIndex = value; }
					}
					/// <summary>
					/// Fixed to O2 for every record in this table; the setter ignores its value.
					/// </summary>
					[Browsable(false)]
					public edbSensorClass SensorClass { get { return edbSensorClass.O2; } set { } }

					[ObjectID(495)]
					private DTEnum<edbCalGasEntryUnits> inputUnits;
					public edbCalGasEntryUnits CalGasUnits
					{
						get { return inputUnits.Value; }
						set { inputUnits.Value = value; }
					}
					private DTSingle mfConversionFactor;
					[ObjectID(170)]
					[CrossReference(SectionCode.Setup_Pivot_Table)]
					private DTByte pivotTableID;
					[ObjectID(310)]
					private DTSingle fullScale;
					[Browsable(false)]
					public float ReportRange
					{
						get { return fullScale.Value; }
						set { fullScale.Value = value; }
					}
					[ObjectID(118)]
					private DTSingle calibrationStdSpan;
					public float Span
					{
						get
						{
							return calibrationStdSpan.Value;
						}
						set
						{
							calibrationStdSpan.Value = value;
						}
					}
					[ObjectID(119)]
					private DTSingle calibrationStdZero;
					[ObjectID(121)]
					private DTSingle responseFactorDevLimit;
					public double Factor
					{
						get { return responseFactor.Value; }
						set { responseFactor.Value = (float)value; }
					}
					public float FactorDeviation
					{
						get
						{
							return responseFactorDevLimit.Value;
						}
						set
						{
							responseFactorDevLimit.Value = value;
						}
					}
					[ObjectID(123)]
					private DTSingle responseOffsetDevLimit;
					[ObjectID(124)]
					private DTSingle lowCutoff;
					[ObjectID(511)]
					private DTTimestamp tsUpdateRF;
					public float Cutoff
					{
						get
						{
							return lowCutoff.Value;
						}
						set
						{
							lowCutoff.Value = value;
						}
					}
					[ObjectID(120)]
					private DTDouble responseFactor;
					[Browsable(false)]
					public bool ResponseFactorFixed
					{
						get
						{
							return false;
						}
						set
						{
						}
					}

					[ObjectID(512)]
					private DTTimestamp tsUpdateRO;
					[ObjectID(122)]
					private DTDouble responseOffset;
					public double B
					{
						get
						{
							return responseOffset.Value;
						}
						set
						{
							responseOffset.Value = (float)value;
						}
					}
					public float BDeviation
					{
						get
						{
							return responseOffsetDevLimit.Value;
						}
						set
						{
							responseOffsetDevLimit.Value = value;
						}
					}
					[FieldSize(1, (36 * 1))]
					private DTBytes padding;
					public byte CalibrationTableIndex
					{
						get { return padding[padding.Length - 1]; }
						set { padding[padding.Length - 1] = value; }
					}

					public ComponentEC(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
					{
						if ((base.BitSize >> 3) != RecordSz) throw new Exception("Bad sizing");
						routing.Invalidate();
						calibrationStdSpan.Value = 1;
					}
					public ComponentEC(IDeviceObject pIObj, uint ofs, int idx, Stream stream) : base(pIObj, 245, ofs, idx, null)
					{
						if ((base.BitSize >> 3) != RecordSz) throw new Exception("Bad sizing");
						routing.Invalidate();
						base.Read(stream);
					}
					public override string ObjectName
					{
						get
						{
							return MoleComponentCalibrations._getNaming(this);
						}
					}

					public override void Write(Stream stream)
					{
						padding.Value[padding.Value.Length - 2] = (byte)SensorClass;
						mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1.0f, edbCalGasEntryUnits.MoleFraction);
						for (int f = 0; f < children.Length; f++) children[f].Write(stream);
					}
					public override string ToString()
					{
						return base.App.GetPivotDesc(pivotTableID.Value);
					}
				}
				[ObjectID(767)]
				[DeviceArray(typeof(ComponentEC), 150, true, true, true)]
				private DTArray<IMoleComponentCalItem> items;
				public edbStandardDiscreteState Normalize
				{
					get { return edbStandardDiscreteState.On; }
					set { }
				}
				public ushort AnalysisTicks
				{
					get { return 0; }
					set { }
				}
				public string AnalysisTime
				{
					get { return "0:00"; }
					set { }
				}

				// IMoleComponentCalTable
				public IMoleComponentCalItem this[int index]
				{
					get
					{
						return items[index];
					}
				}
				public int Length
				{
					get
					{
						return items.Count;
					}
				}
				public TDeviceArray<IMoleComponentCalItem> Array
				{
					get
					{
						return items;
					}
				}
				/// <summary>
				/// Reads, tags and appends one record in the same way as the CO2 table's
				/// AddFromStream.
				/// </summary>
				public void AddFromStream(Stream stream, int calTableIndex)
				{
					var item = new ComponentEC(items, _offset(items.Count), items.Count, stream);
					item.CalibrationTableIndex = (byte)calTableIndex;
					items.AddItem(item);
				}
				// IHybridMoleComponentCalTable
				public edbSensorClass SensorClass
				{
					get
					{
						return edbSensorClass.O2;
					}
				}
				public TableEC(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }

				public override string ObjectName
				{
					get
					{
						return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.O2, App));
					}
				}

			}
			/// <summary>
			/// Public view of one calibration table. It holds the seven per-class sub-tables and
			/// sends each record to the one matching its sensor class. Array returns null because
			/// records live only in the sub-tables.
			/// </summary>
			public class Table : DeviceObject, IHybridMoleComponentCalTable
			{
				private IHybridSensorMoleComponentCalTable[] sensorTables;
				// IMoleComponentCalTable - overloads
				public edbStandardDiscreteState Normalize
				{
					get
					{
						return edbStandardDiscreteState.On;
					}
					set { }
				}
				public ushort AnalysisTicks
				{
					get
					{
						return 0;
					}
					set { }
				}
				public string AnalysisTime
				{
					get
					{
						return "0";
					}
					set { }
				}
				public TDeviceArray<IMoleComponentCalItem> Array
				{
					get
					{
						return null;
					}
				}
				// IHybridMoleComponentCalTable
				public IHybridSensorMoleComponentCalTable this[edbSensorClass cls]
				{
					// Maps a sensor class to its fixed slot, and this order must match init. Any
					// class not listed here yields null.
					get
					{
						switch(cls)
						{
							case edbSensorClass.Standard: return sensorTables[0];
							case edbSensorClass.Application: return sensorTables[1];
							case edbSensorClass.TCD: return sensorTables[2];
							case edbSensorClass.H2S: return sensorTables[3];
							case edbSensorClass.H2O: return sensorTables[4];
							case edbSensorClass.CO2: return sensorTables[5];
							case edbSensorClass.O2: return sensorTables[6];
						}
						return null;
					}
				}
				public IHybridSensorMoleComponentCalTable[] Tables
				{
					get { return sensorTables; }
				}
				/// <summary>
				/// Uses the numeric value of cls as the slot directly instead of the switch above,
				/// ignoring values of 7 or more. The record is tagged with this table's Ordinal.
				/// </summary>
				public void AddFromStream(Stream stream, edbSensorClass cls)
				{
					if((byte)cls < sensorTables.Length) sensorTables[(byte)cls].AddFromStream(stream, Ordinal);
				}
				/// <summary>
				/// Takes every record in the section's flat list whose table index equals this
				/// table's Ordinal and adds it to the sub-table for its class. Each such record's
				/// class must be one of the seven, since an unlisted class gets a null sub-table
				/// from the indexer.
				/// </summary>
				public Table(MoleComponentCalibrations iSecTbls, int objId, uint ofs, int idx, FieldInfo fi) : base(iSecTbls, objId, ofs, idx, fi)
				{
					init();

					DTArray<IMoleComponentCalItem> list = iSecTbls.items;
					for (int f = 0; f < list.Count; f++)
					{
						var item = list[f];
						if (item.CalibrationTableIndex == Ordinal)
						{
							var tbl = this[item.SensorClass];
							tbl.Array.AddItem(item);
						}
					}
				}
				/// <summary>
				/// Builds a table from the given list without filtering by table index; every item
				/// goes to the sub-table for its class.
				/// </summary>
				public Table(IDeviceObject iObj, int objId, uint ofs, int idx, List<IMoleComponentCalItem> list) : base(iObj, objId, ofs, idx, null)
				{
					init();
					foreach (var call in list)
					{
						var tbl = this[call.SensorClass];
						tbl.Array.AddItem(call);
					}
				}
				/// <summary>
				/// Creates the seven sub-tables with object ID 369 at offset 0 and ordinals 0 to 6.
				/// Slot order must agree with the class switch in the indexer.
				/// </summary>
				private void init()
				{
					sensorTables = new IHybridSensorMoleComponentCalTable[7];
					sensorTables[0] = new TableStd(owner, 369, 0, 0, null);
					sensorTables[1] = new TableApp(owner, 369, 0, 1, null);
					sensorTables[2] = new TableTCD(owner, 369, 0, 2, null);
					sensorTables[3] = new TablePD(owner, 369, 0, 3, null);
					sensorTables[4] = new TableCP(owner, 369, 0, 4, null);
					sensorTables[5] = new TableNDIR(owner, 369, 0, 5, null);
					sensorTables[6] = new TableEC(owner, 369, 0, 6, null);
				}
				/// <summary>
				/// Lists only the sub-tables that hold records, so empty sensor classes are left
				/// out.
				/// </summary>
				public override IDeviceObject[] GetActiveChildren()
				{
					List<IDeviceObject> array = new List<IDeviceObject>();
					foreach (IHybridSensorMoleComponentCalTable tbl in sensorTables)
						if (tbl.Array.Count > 0) array.Add(tbl);
					return array.ToArray();
				}
				/// <summary>
				/// Replaces this table's contents with copies of another table's records. Nothing
				/// happens when obj is this table or is not a calibration table. All sub-tables are
				/// cleared first, inside a BeginAppUpdate/EndAppUpdate pair.
				/// </summary>
				public override void Translate(object obj)
				{
					if (obj is IMoleComponentCalTable && obj != this)
					{
						App.BeginAppUpdate();
						IPivotTable iSecPivots = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
						foreach (IHybridSensorMoleComponentCalTable imod in sensorTables) imod.Array.Clear();
						// A hybrid table is used directly, and from a collection the table at this
						// Ordinal is taken if there is one. When none is found, iSrc stays null
						// and obj is handled as a flat table in the branch below.
						IHybridMoleComponentCalTable iSrc = null;
						if (obj is IHybridMoleComponentCalTable)
							iSrc = obj as IHybridMoleComponentCalTable;
						else if (obj is IHybridMoleComponentCalTables)
						{
							IHybridMoleComponentCalTables iTbls = obj as IHybridMoleComponentCalTables;
							if (iTbls.TablesCount > Ordinal)
								iSrc = iTbls.Tables[Ordinal] as IHybridMoleComponentCalTable;
						}
						if (iSrc != null)
						{
							// Copies class by class: each new item is added to the target
							// sub-table and filled from the source item. Its pivot ID is then
							// remapped to an entry in this application's pivot section.
							foreach (IHybridSensorMoleComponentCalTable imod2 in sensorTables)
							{
								IHybridSensorMoleComponentCalTable isrcMod = iSrc[imod2.SensorClass];
								if (isrcMod != null && isrcMod.Array.Count > 0)
								{
									for (int i = 0; i < isrcMod.Array.Count; i++)
									{
										var iCal = imod2.Array.Add() as IMoleComponentCalItem;
										iCal.Translate(isrcMod.Array[i]);
										iCal.PivotID = getPivotIndex(iSecPivots, isrcMod.Array[i]);
									}
								}
							}
						}
						else if (obj is IMoleComponentCalTable)
						{
							// A flat source is filtered by table index. Records whose class has no
							// sub-table, or whose added entry is not a calibration item, are
							// skipped.
							IMoleComponentCalTable vTbl = obj as IMoleComponentCalTable;
							for (int i = 0; vTbl.Array != null && i < vTbl.Array.Count; i++)
							{
								var srcItem = vTbl.Array[i];
								if (srcItem.CalibrationTableIndex == Ordinal)
								{
									var iVMod = this[srcItem.SensorClass];
									if (iVMod != null)
									{
										var iCal = iVMod.Array.Add() as IMoleComponentCalItem;
										if (iCal != null)
										{
											iCal.Translate(srcItem);
											iCal.PivotID = getPivotIndex(iSecPivots, srcItem);
										}
									}
								}
							}
						}
						App.EndAppUpdate();
					}
				}
				/// <summary>
				/// Finds this application's pivot entry for a source item in three passes. It tries
				/// an exact name match first, then the first name that starts with the source name,
				/// then the entry with the same component ID as the item's pivot in its own
				/// application. It returns 0xff when nothing matches. Example: with target names
				/// "CO2 low" and "CO2" and source "CO2", the first pass returns 1 even though entry
				/// 0 also starts with "CO2".
				/// </summary>
				private byte getPivotIndex(IPivotTable iSecPvt, IMoleComponentCalItem iItem)
				{
					string new_name = iItem.ToString();
					for (int i = 0; i < iSecPvt.Properties.Count; i++)
						if (iSecPvt.Properties[i].Name == new_name)
							return (byte)i;
					for (int i = 0; i < iSecPvt.Properties.Count; i++)
						if (iSecPvt.Properties[i].Name.StartsWith(new_name))
							return (byte)i;
					IPivotTable iPvt = iItem.App[SectionCode.Setup_Pivot_Table] as IPivotTable;
					if (iItem.PivotID < iPvt.Properties.Count)
					{
						IPivotItem iSrc = iPvt.Properties[iItem.PivotID];
						for (int i = 0; i < iSecPvt.Properties.Count; i++)
							if (iSecPvt.Properties[i].CmpID == iSrc.CmpID)
								return (byte)i;
					}
					return 0xff;
				}
			}
		}
		/*****************************************************************************/
		/******************************* TIMED EVENTS ********************************/
		/*****************************************************************************/
		private partial class TimedEvents : DeviceSection, ITimedEventTables
		{
			/// <summary>
			/// Total section size in bytes; it equals AccessSize(200), that is 244 + 200 × 8 =
			/// 1844.
			/// </summary>
			internal const int Sz = 1844;
			/// <summary>
			/// One timed event: a code and a sensor index packed into bit fields, a data byte, a
			/// routing channel and a tick time. Sz gives 8 bytes per record.
			/// </summary>
			public class Record : DeviceObject, ITimedEvent
			{
				internal const int Sz = 8;
				private DTChannel_Routing routing;
				/// <summary>
				/// Channel cached by XRef; it stays null until XRef runs.
				/// </summary>
				private object ch = null;
				/// <summary>
				/// Class cached by the SensorIndex setter; it stays Unused until an in-range index
				/// is set.
				/// </summary>
				private edbSensorClass sCls = edbSensorClass.Unused;
				[BitField(4, 4)]
				private DTBitFields<byte> code;//(4,4)
				private DTByte data;
				[DictionaryEntry(0)]
				public byte Code { get { return (byte)code[0]; } set { code[0] = value; } }
				[DictionaryEntry(13)]
				[ObjectID(913)]
				public int ChannelIndex
				{
					get { return routing.HashCode; }
					set
					{
						routing.HashCode = value;
					}
				}
				[DictionaryEntry(8)]
				public int SensorIndex
				{
					get { return (int)code[1]; }
					// Stores the index, then looks the sensor up in the IO channel section to
					// refresh the cached class. An index at or past the sensor count leaves the
					// previous class in place.
					set
					{
						code[1] = (uint)value;
						var iSec = App[SectionCode.Setup_IOChannels] as IAcanthaIOCards;
						if (value < iSec.Sensors.Count) sCls = iSec.Sensors[value].SensorClass;
					}
				}
				[DictionaryEntry(12)]
				[ObjectID(904)]
				public byte Data { get { return data.Value; } set { data.Value = value; } }
				/// <summary>
				/// uint.MaxValue marks an unset time, which Ticks reports as -1. Any negative value
				/// stores that marker, so setting -5 reads back as -1.
				/// </summary>
				private DTAnalysisTicks1000 ticks;
				[ObjectID(249)]
				[Browsable(false)]
				public int Ticks
				{
					get
					{
						if (ticks.Value == uint.MaxValue) return -1;
						return (int)ticks.Value;
					}
					set
					{
						if (value < 0) ticks.Value = uint.MaxValue;
						else ticks.Value = (uint)value;
					}
				}
				[ObjectID(249)]
				public string TicksText
				{
					get
					{
						if (ticks.Value == uint.MaxValue) return "----";
						return ticks.ToString();
					}
					set { ticks.Translate(value); }
				}
				/// <summary>
				/// Only times below 65535 count as valid, so both the unset marker and any time
				/// from 65535 upward are invalid.
				/// </summary>
				public bool IsValid { get { return ticks.Value < UInt16.MaxValue; } }

				/// <summary>
				/// Set by the constructors, true unless the protected constructor's pIsFiltered
				/// says otherwise, and copied by Translate.
				/// </summary>
				private bool isFiltered;
				public bool IsFiltered { get { return isFiltered; } }

				public edbSensorClass SensorClass { get { return sCls; } }

				/// <summary>
				/// Every constructor resets the fields through Invalidate. The protected copies
				/// take parent, object ID, offset and ordinal from rec, but none of its field
				/// values.
				/// </summary>
				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { Invalidate(); isFiltered = true; }
				protected Record(Record rec) : base(rec.Parent, rec.ObjectID, rec.ByteOffset, rec.Ordinal, null) { Invalidate(); isFiltered = true; }
				protected Record(Record rec, bool pIsFiltered) : base(rec.Parent, rec.ObjectID, rec.ByteOffset, rec.Ordinal, null) { Invalidate(); isFiltered = pIsFiltered; }

				/// <summary>
				/// Resolves the routing to its selected channel and caches it. ChannelRef returns
				/// the value from the last call, or null if XRef never ran or the channel is not a
				/// ChannelCfg.
				/// </summary>
				public void XRef()
				{
					ch = routing.SelectedChannel;
				}
				public ChannelCfg ChannelRef { get { return ch as ChannelCfg; } }

				/// <summary>
				/// Looks the event code up in dictionary 0. A known code gives "name @ time"; an
				/// unknown one gives the fallback text Language.Name(244) with no time.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						var dict = App.PublishDictionary(0);
						int idx = dict.GetItemIndex(Code);
						if (idx >= 0)
						{
							string name = dict.Text(idx);
							return string.Format("{0} @ {1}", name, ticks.ToString());
						}
						return Language.Name(244);
					}
				}
				public override string Text
				{
					get
					{
						var dict = App.PublishDictionary(0);
						int idx = dict.GetItemIndex(Code);
						return (idx >= 0 ? dict.Text(idx) : Language.Name(244));
					}
				}
				/// <summary>
				/// Resets routing, sets the code to 0x3f, the sensor index to 0 and the time to
				/// unset. Data, the cached class and the filter flag are left as they were.
				/// </summary>
				public override void Invalidate()
				{
					routing.Invalidate();
					code[0] = 0x3f;
					code[1] = 0;
					ticks.Value = uint.MaxValue;
				}
				/// <summary>
				/// Null clears the record, another Record is copied field by field, and any other
				/// object is ignored. SensorIndex is set through its property so the cached class
				/// is refreshed. The later copy of the whole code value then overwrites both bit
				/// fields.
				/// </summary>
				public override void Translate(object obj)
				{
					if (obj == null) Invalidate();
					else if (obj is Record)
					{
						var record = (Record)obj;
						routing.Translate(record.routing);
						SensorIndex = record.SensorIndex;
						code.Value = record.code.Value;
						data.Value = record.data.Value;
						ticks.Value = record.ticks.Value;
						isFiltered = record.isFiltered;
					}
				}
				/// <summary>
				/// ChannelIndex and Data are editable only when the timed-event depot has channels
				/// or options for this code; otherwise they are read-only. Names are matched with
				/// Contains, so any property whose name includes those words is affected.
				/// </summary>
				public override PropertyState GetPropertyState(PropertyInfo property)
				{
					if (property.Name.Contains("ChannelIndex")) return (HybridX.TimedEventDepot.GetChannels(code[0]) != null ? PropertyState.Ok : PropertyState.ReadOnly);
					else if (property.Name.Contains("Data")) return (HybridX.TimedEventDepot.GetOptions(code[0]) != null ? PropertyState.Ok : PropertyState.ReadOnly);
					return PropertyState.Ok;
				}
				public override void Validate()
				{
					base.Validate();
				}
				/// <summary>
				/// Unlike ObjectName, names the code through the edbTimedEventsX enum text rather
				/// than dictionary 0.
				/// </summary>
				public override string ToString()
				{
					string txt = Language.EnumGetValue(typeof(HybridX.edbTimedEventsX), Code, App);
					return string.Format("{0} @ {1}", txt, ticks.ToString());
				}
			}
			/// <summary>
			/// Per-table header of three 32-bit values, 3 × 4 = 12 bytes, matching Sz. ItemCount is
			/// the number of flat events that belong to the table.
			/// </summary>
			public class TableData : DeviceObject
			{
				public const int Sz = 12;
				private DTUInt32 analysisTime;
				private DTUInt32 cycleTime;
				private DTUInt32 itemCount;
				public string AnalysisTime
				{
					get { return analysisTime.Text; }
					set { analysisTime.Translate(value); }
				}
				public string CycleTime
				{
					get { return cycleTime.Text; }
					set { cycleTime.Translate(value); }
				}
				public uint ItemCount
				{
					get { return itemCount.Value; }
					set { itemCount.Value = value; }
				}
				public TableData(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) { }
			}
			public partial class Table : DeviceObject, ITimedEventTableX
			{
				[ObjectID(371)]
				[DeviceArray(typeof(Record), 200, false, true, true)]
				private DTArray<ITimedEvent> items;
				/// <summary>
				/// Reorders this table's events in place with TimedEventComparer.
				/// </summary>
				public void SortByTime()
				{
					items.Sort(new Mibedor.Devices.Utilities.LogicalLayout.TimedEventComparer());
				}
				public TDeviceArray<ITimedEvent> Events
				{
					get
					{
						return items;
					}
				}
				/// <summary>
				/// The analysis and cycle times are kept in the header record returned by
				/// getTableData, not in the table object itself.
				/// </summary>
				public string AnalysisTime
				{
					get { return getTableData().AnalysisTime; }
					set { getTableData().AnalysisTime = value; }
				}
				public string CycleTime
				{
					get { return getTableData().CycleTime; }
					set { getTableData().CycleTime = value; }
				}
			}

			/// <summary>
			/// Serialized fields in order: the total event count, the table headers, then the flat
			/// event list. The tables array is marked NonDeviceInfo and is rebuilt from those
			/// three.
			/// </summary>
			private DTInt32 eventCount;
			[DeviceArray(typeof(TableData), 20, false, false, false)]
			private DTArray<TableData> tableCounts;
			[ObjectID(371)]
			[DeviceArray(typeof(Record), 200, false, true, true)]
			private DTArray<ITimedEvent> events;
			[ObjectID(371)]
			[NonDeviceInfo]
			[DeviceArray(typeof(Table), 20, false, true, true)]
			private DTArray<ITimedEventTable> tables;
			public TDeviceArray<ITimedEvent> Events
			{
				get
				{
					return events;
				}
			}
			public TDeviceArray<ITimedEventTable> Tables
			{
				get
				{
					return tables;
				}
			}
			/// <summary>
			/// Makes a detached table with object ID -1 and ordinal -1; it is not added to Tables.
			/// </summary>
			public ITimedEventTable GenerateCompatible(IDeviceObject iObj)
			{
				return new Table(iObj, -1, 0, -1, null);
			}
			public DTArray<TableData> TableInfo
			{
				get
				{
					return tableCounts;
				}
			}
			public void SortByTime()
			{

			}
			public TimedEvents(IDeviceApplication pIApp) : base(pIApp, 232, SectionCode.Setup_Events_Analysis, 0x19, 0) { }
			/// <summary>
			/// The count is read first so that events can be sized to eventCount before its records
			/// are read.
			/// </summary>
			public override void Read(Stream stream)
			{
				eventCount.Read(stream);
				tableCounts.Read(stream);
				events.Count = eventCount.Value;
				events.Read(stream);
				// system tables
				tables.Wipe();
				// Events were read as one flat list; each table takes the next ItemCount of them
				// starting at lci, so tables are rebuilt in tableCounts order; a table whose
				// count is zero consumes nothing and is created only if a later table has events,
				// so each table keeps its header slot.
				int lci = 0;
				// Worked case: counts 3, 0, 2 followed by zeros give last = 2. Table 0 takes
				// events 0–2, table 1 takes none, table 2 takes events 3–4, and no tables are
				// created after index 2.
				int last = -1;
				for (int i = 0; i < tableCounts.Length; i++)
					if (tableCounts[i].ItemCount > 0) last = i;
				for (int i = 0; i <= last; i++)
					{
						var iMod = new Table(tables, 371, 0, i, null);
						lci = iMod.ConsumeItems(tableCounts[i].ItemCount, lci, events);
						tables.AddItem(iMod);
					}
			}
			/// <summary>
			/// Rebuilds the flat list and the headers from the tables, then writes the count,
			/// headers and events in the order Read expects.
			/// </summary>
			public override void Write(Stream stream)
			{
				App.BeginUpdate();
				// wipe all the table eventCounts
				eventCount.Value = 0;
				for (int i = 0; i < tableCounts.Length; i++)
					tableCounts[i].ItemCount = 0;
				events.Clear();
				// count the events in use
				int tbls = Math.Min(20, tables.Count);
				// Only the first 20 tables are counted, and each entry must be this Table type for
				// the cast. Example: tables holding 3 and 2 events give five flat events, counts
				// 3, 2, 0, …, and eventCount 5.
				for (int i = 0; i < tbls; i++)
				{
					var tbl = (Table)tables[i];
					for (int ii = 0; ii < tbl.Events.Count; ii++)
					{
						var item = (Record)tbl.Events[ii];
						events.AddItem(item);
					}
					tableCounts[i].ItemCount = (uint)tbl.Events.Count;
				}
				eventCount.Value = events.Count;
				eventCount.Write(stream);
				tableCounts.Write(stream);
				events.Write(stream);
				App.CancelUpdates();
			}
			/// <summary>
			/// Refreshes channel links only on a full cross-reference (null) or when the source is
			/// the IO channel section. The depot is refreshed before the tables.
			/// </summary>
			public override void XRef(IDeviceObject pIObj)
			{
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_IOChannels)
				{
					HybridX.TimedEventDepot.XRef(App);
					for (int i = 0; i < tables.Count; i++) ((Table)tables[i]).XRef();
				}
			}
			/// <summary>
			/// The 244 fixed bytes are the 4-byte event count plus 20 headers of 12 bytes (4 +
			/// 240), and each record adds 8. So 200 records give 1844, equal to Sz.
			/// </summary>
			public override ushort AccessSize(int recordCount)
			{
				return (ushort)(244 + (recordCount * 8));
			}
		}
	}
}
