/*
 * Models per-sensor mole-component calibration tables for a hybrid device's calibration section,
 * with one table per sensor class (TCD, H2S, H2O, CO2 and O2). Each table holds a DTArray of
 * component records with their own field layout, and most component properties pass straight
 * through to a typed DT field. A table grows through AddFromStream, which builds a component from
 * the stream at the offset for the current item count, stamps the calibration table index into the
 * last padding byte, and appends it. Component Read fills children from index 1 onward, and the
 * Write overrides refresh mfConversionFactor from the entry units before writing every child.
 * Several members return fixed values and ignore writes.
 */
namespace Mibedor.Devices.Hardware.ClassE
{
	internal partial class Hybrid
	{
		private partial class ComponentCalibrations2 : DeviceSection, IHybridMoleComponentCalTables, IMoleComponentCalTables, IDeviceSection, IDeviceObject, IMoleComponentCalTable
		{
			private partial class TableTCD : DeviceObject, IHybridSensorMoleComponentCalTable, IMoleComponentCalTable, IDeviceObject
			{
				private partial class ComponentTCD : DeviceObject, IMoleComponentCalItemTCD, IMoleComponentCalItem, IDeviceObject
				{
					/// <summary>
					/// Exposes the cutoff as an int over lowCutoff, reading and writing its Value
					/// directly without conversion.
					/// </summary>
					public int Cutoff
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
					/// <summary>
					/// Always reports false, and the setter discards its value, so a caller cannot
					/// mark this component's response factor as fixed.
					/// </summary>
					[System.ComponentModel.Browsable(false)]
					public bool ResponseFactorFixed
					{
						get => false;
						set
						{
						}
					}
					/// <summary>
					/// Text view of retentionTime. The getter formats it with ToString, and the
					/// setter parses text through Translate. RetentionTicks reaches the same field
					/// as a raw ushort, so a change made through either property shows in the
					/// other.
					/// </summary>
					public string RetentionTime
					{
						get
						{
							return retentionTime.ToString();
						}
						set
						{
							retentionTime.Translate(value);
						}
					}
					/// <summary>
					/// Text view of retentionTimeDevLimit, paired with RetentionTicksDeviation in
					/// the same way that RetentionTime is paired with RetentionTicks.
					/// </summary>
					public string RetentionTimeDeviation
					{
						get
						{
							return retentionTimeDevLimit.ToString();
						}
						set
						{
							retentionTimeDevLimit.Translate(value);
						}
					}
					/// <summary>
					/// Returns the DTEnum object itself rather than its value. There is no setter,
					/// so callers change the method by assigning to the returned object's Value.
					/// </summary>
					public DTEnum<edbAnalyticalMethod> AnalysisMethod
					{
						get => analysisMethod;
					}
					public DTEnum<edbRetentionTimeUpdate> RetentionTimeUpdateMethod
					{
						get => retentionTimeUpdate;
					}
					public DTEnum<edbBaselineMethod> BaselineRemovalMethod
					{
						get => baselineMethod;
					}
					/// <summary>
					/// Raw tick count of retentionTime. It is hidden from property grids because
					/// RetentionTime shows the same field as text.
					/// </summary>
					[System.ComponentModel.Browsable(false)]
					public ushort RetentionTicks
					{
						get
						{
							return retentionTime.Value;
						}
						set
						{
							retentionTime.Value = value;
						}
					}
					[System.ComponentModel.Browsable(false)]
					public ushort RetentionTicksDeviation
					{
						get
						{
							return retentionTimeDevLimit.Value;
						}
						set
						{
							retentionTimeDevLimit.Value = value;
						}
					}
					/// <summary>
					/// Report range backed by fullScale, hidden from property grids for this
					/// component type.
					/// </summary>
					[System.ComponentModel.Browsable(false)]
					public float ReportRange
					{
						get
						{
							return fullScale.Value;
						}
						set
						{
							fullScale.Value = value;
						}
					}
					/// <summary>
					/// Stores the calibration table index in the last byte of the padding field
					/// rather than in a field of its own. For a padding array of length 20, it
					/// reads and writes element 19.
					/// </summary>
					public byte CalibrationTableIndex
					{
						get
						{
							return padding.Value[padding.Value.Length - 1];
						}
						set
						{
							padding.Value[padding.Value.Length - 1] = value;
						}
					}
					/// <summary>
					/// Direct byte pass-through to pseudoPivot.
					/// </summary>
					public byte PseudoPivotIndex
					{
						get
						{
							return pseudoPivot.Value;
						}
						set
						{
							pseudoPivot.Value = value;
						}
					}
					/// <summary>
					/// Used when the component is created from a field definition. It sets the
					/// sensor class to TCD, the input channel to 255, the calibration span to 1 and
					/// the baseline removal method to Slope, which gives a new entry usable
					/// starting values.
					/// </summary>
					public ComponentTCD(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{
						sensorClass.Value = edbSensorClass.TCD;
						inputChannelId.Value = 255;
						calibrationStdSpan.Value = 1f;
						BaselineRemovalMethod.Value = edbBaselineMethod.Slope;
					}
					/// <summary>
					/// Used by AddFromStream. It passes object id 245 and no FieldInfo, sets only
					/// the sensor class, and leaves all other values to Read. Unlike the other
					/// constructor, it does not apply the 255 channel, unit span or Slope defaults.
					/// </summary>
					public ComponentTCD(IDeviceObject pIObj, uint ofs, int idx, System.IO.Stream stream)
						: base(pIObj, 245, ofs, idx, (System.Reflection.FieldInfo)null)
					{
						sensorClass.Value = edbSensorClass.TCD;
						Read(stream);
					}
					/// <summary>
					/// The display name is built by the shared naming helper of the enclosing
					/// calibration section.
					/// </summary>
					public override string ObjectName => Hybrid.ComponentCalibrations2._getNaming(this);
					/// <summary>
					/// Reading starts at child 1, so the first child keeps the value it held before
					/// the call. Write emits every child from index 0, which means one read and one
					/// write do not cover the same number of children.
					/// </summary>
					public override void Read(System.IO.Stream stream)
					{
						for (int i = 1; i < children.Length; i++)
						{
							children[i].Read(stream);
						}
					}
					public override void Write(System.IO.Stream stream)
					{
						// Recomputes the conversion factor from the current entry units before
						// serializing, so it always matches inputUnits even if the units changed
						// after the last read. It converts the value 1 from those units into mole
						// fraction.
						mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1f, edbCalGasEntryUnits.MoleFraction);
						for (int i = 0; i < children.Length; i++)
						{
							children[i].Write(stream);
						}
					}
					/// <summary>
					/// Returns the pivot name for this component's pivot id. The other component
					/// types use the pivot description instead.
					/// </summary>
					public override string ToString()
					{
						return App.GetPivotName(pivotTableID.Value);
					}
				}
			}
			/// <summary>
			/// Calibration table for the H2S sensor class. Its items are ComponentPD records.
			/// </summary>
			private class TablePD : DeviceObject, IHybridSensorMoleComponentCalTable, IMoleComponentCalTable, IDeviceObject
			{
				/// <summary>
				/// Attributes declare ComponentPD as the element type, with 64 as the array
				/// argument. The indexer, Length and Array all expose this one collection.
				/// </summary>
				[ObjectID(764)]
				[DeviceArray(typeof(Hybrid.ComponentCalibrations2.TablePD.ComponentPD), 64, true, true, true)]
				private DTArray<IMoleComponentCalItem> items;
				/// <summary>
				/// Always reports normalization On, and the setter ignores the assigned value.
				/// </summary>
				public edbStandardDiscreteState Normalize
				{
					get
					{
						return edbStandardDiscreteState.On;
					}
					set
					{
					}
				}
				/// <summary>
				/// Analysis timing does not apply to this table. It always reads as 0 ticks and
				/// "0:00", and the setters discard their values.
				/// </summary>
				public ushort AnalysisTicks
				{
					get
					{
						return 0;
					}
					set
					{
					}
				}
				public string AnalysisTime
				{
					get
					{
						return "0:00";
					}
					set
					{
					}
				}
				/// <summary>
				/// Read-only indexed access to items. Out-of-range handling is left to the DTArray
				/// indexer.
				/// </summary>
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
				/// <summary>
				/// Returns the live items array, so changes made through it affect this table
				/// directly.
				/// </summary>
				public TDeviceArray<IMoleComponentCalItem> Array
				{
					get
					{
						return items;
					}
				}
				/// <summary>
				/// Fixed at H2S, regardless of the sensor class stored in any component.
				/// </summary>
				public edbSensorClass SensorClass
				{
					get
					{
						return edbSensorClass.H2S;
					}
				}
				/// <summary>
				/// Both the offset and the new item's index come from items.Count before the item
				/// is added. With 3 items, for example, the component is read at _offset(3) with
				/// index 3 and becomes item 3. Calling AddItem first would shift both values.
				/// </summary>
				public void AddFromStream(System.IO.Stream stream, int calTableIndex)
				{
					Hybrid.ComponentCalibrations2.TablePD.ComponentPD componentPD = new Hybrid.ComponentCalibrations2.TablePD.ComponentPD(items, Hybrid.ComponentCalibrations2._offset(items.Count), items.Count, stream);
					// The index is stamped after construction because the constructor's Read may
					// already have filled the last padding byte from the stream, and this
					// assignment overwrites it.
					componentPD.CalibrationTableIndex = (byte)calTableIndex;
					items.AddItem(componentPD);
				}
				public TablePD(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}
				/// <summary>
				/// Adds no filtering and returns whatever the base implementation reports as
				/// active.
				/// </summary>
				public override IDeviceObject[] GetActiveChildren()
				{
					return base.GetActiveChildren();
				}
				/// <summary>
				/// Uses the localized display text of the H2S sensor class as the table name.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), (object)edbSensorClass.H2S, App));
					}
				}
				/// <summary>
				/// H2S component record. Its layout places a five-entry coefficient block and a
				/// padding block after the shared calibration fields.
				/// </summary>
				private class ComponentPD : DeviceObject, IMoleComponentCalItemPD, IMoleComponentCalItem, IDeviceObject
				{
					/// <summary>
					/// This field has no ObjectID, unlike most fields here. It is set only by the
					/// constructors.
					/// </summary>
					private DTEnum<edbSensorClass> sensorClass;
					[ObjectID(486)]
					private DTByte inputChannelId;
					[ObjectID(495)]
					private DTEnum<edbCalGasEntryUnits> inputUnits;
					[ObjectID(170)]
					[CrossReference(SectionCode.Setup_Pivot_Table)]
					private DTByte pivotTableID;
					/// <summary>
					/// Not exposed through any property. Write derives it from inputUnits.
					/// </summary>
					private DTSingle mfConversionFactor;
					[ObjectID(310)]
					private DTSingle fullScale;
					[ObjectID(118)]
					private DTSingle calibrationStdSpan;
					[ObjectID(119)]
					private DTSingle calibrationStdZero;
					[ObjectID(121)]
					private DTSingle responseFactorDevLimit;
					[ObjectID(123)]
					private DTSingle responseOffsetDevLimit;
					[ObjectID(124)]
					private DTSingle lowCutoff;
					[ObjectID(511)]
					private DTUInt32 tsUpdateRF;
					[ObjectID(120)]
					private DTDouble responseFactor;
					[ObjectID(512)]
					private DTUInt32 tsUpdateRO;
					[ObjectID(122)]
					private DTDouble responseOffset;
					/// <summary>
					/// Backing store for Coefficients, declared with FieldSize(4, 5). Write assigns
					/// its entries 0 through 4.
					/// </summary>
					[FieldSize(4, 5)]
					private DTSingles rra1;
					/// <summary>
					/// Trailing bytes whose last element holds CalibrationTableIndex.
					/// </summary>
					[FieldSize(1, 20)]
					private DTBytes padding;
					[DictionaryEntryAttribute(7)]
					public byte SensorIndex
					{
						get
						{
							return inputChannelId.Value;
						}
						set
						{
							inputChannelId.Value = value;
						}
					}
					[DictionaryEntryAttribute(10)]
					public byte PivotID
					{
						get
						{
							return pivotTableID.Value;
						}
						set
						{
							pivotTableID.Value = value;
						}
					}
					/// <summary>
					/// Always reports H2S, and the setter is ignored, so the class cannot be
					/// changed through this interface.
					/// </summary>
					[System.ComponentModel.Browsable(false)]
					public edbSensorClass SensorClass
					{
						get
						{
							return edbSensorClass.H2S;
						}
						set
						{
						}
					}
					public edbCalGasEntryUnits CalGasUnits
					{
						get
						{
							return inputUnits.Value;
						}
						set
						{
							inputUnits.Value = value;
						}
					}
					public float Span
					{
						get => calibrationStdSpan.Value;
						set => calibrationStdSpan.Value = value;
					}
					/// <summary>
					/// The getter returns the stored double unchanged. The setter first narrows the
					/// value to float precision, so storing 0.1 reads back as about
					/// 0.100000001490116.
					/// </summary>
					public double Factor
					{
						get => responseFactor.Value;
						set => responseFactor.Value = (float)value;
					}
					public float FactorDeviation
					{
						get => responseFactorDevLimit.Value;
						set => responseFactorDevLimit.Value = value;
					}
					/// <summary>
					/// Response offset, stored with the same float narrowing as Factor.
					/// </summary>
					public double B
					{
						get => responseOffset.Value;
						set => responseOffset.Value = (float)value;
					}
					public float BDeviation
					{
						get => responseOffsetDevLimit.Value;
						set => responseOffsetDevLimit.Value = value;
					}
					/// <summary>
					/// Cutoff and LowCutoff are two names for the same lowCutoff field.
					/// </summary>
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
					[System.ComponentModel.Browsable(false)]
					public bool ResponseFactorFixed
					{
						get => false;
						set
						{
						}
					}
					public float LowCutoff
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
					public float ReportRange
					{
						get
						{
							return fullScale.Value;
						}
						set
						{
							fullScale.Value = value;
						}
					}
					/// <summary>
					/// The getter returns a new array built from rra1, so editing the returned
					/// array does not change the record. Setting goes through Translate. Write
					/// later overwrites all five entries.
					/// </summary>
					[System.ComponentModel.Browsable(false)]
					public float[] Coefficients
					{
						get
						{
							return rra1.ToArray();
						}
						set
						{
							rra1.Translate(value);
						}
					}
					/// <summary>
					/// Always reports Unused, and assignments are dropped.
					/// </summary>
					[System.ComponentModel.Browsable(false)]
					public edbSensorSelection Sensor
					{
						get
						{
							return edbSensorSelection.Unused;
						}
						set
						{
						}
					}
					/// <summary>
					/// Same last-padding-byte storage as the other component types. Here the byte
					/// is the final element of the padding block declared with FieldSize(1, 20).
					/// </summary>
					public byte CalibrationTableIndex
					{
						get
						{
							return padding.Value[padding.Value.Length - 1];
						}
						set
						{
							padding.Value[padding.Value.Length - 1] = value;
						}
					}
					/// <summary>
					/// Field-definition constructor. It sets the H2S class, an input channel of 255
					/// and a unit span, but sets no baseline method, unlike ComponentTCD.
					/// </summary>
					public ComponentPD(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{
						sensorClass.Value = edbSensorClass.H2S;
						inputChannelId.Value = 255;
						calibrationStdSpan.Value = 1f;
					}
					/// <summary>
					/// Stream constructor. It uses object id 245 with no FieldInfo, sets only the
					/// class, and leaves the other values to Read.
					/// </summary>
					public ComponentPD(IDeviceObject pIObj, uint ofs, int idx, System.IO.Stream stream)
						: base(pIObj, 245, ofs, idx, (System.Reflection.FieldInfo)null)
					{
						sensorClass.Value = edbSensorClass.H2S;
						Read(stream);
					}
					public override string ObjectName => Hybrid.ComponentCalibrations2._getNaming(this);
					/// <summary>
					/// Skips child 0, like the other component Read methods.
					/// </summary>
					public override void Read(System.IO.Stream stream)
					{
						for (int i = 1; i < children.Length; i++)
						{
							children[i].Read(stream);
						}
					}
					public override void Write(System.IO.Stream stream)
					{
						// Before every write, the five rra1 entries are replaced with these fixed
						// values, so whatever Coefficients was set to never reaches the stream.
						rra1[0] = -0.79977804f;
						rra1[1] = 0.8084155f;
						rra1[2] = -0.29807138f;
						rra1[3] = 0.04906984f;
						rra1[4] = -0.0030145093f;
						// Refreshes the mole-fraction conversion factor from the current units, as
						// in the other Write overrides.
						mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1f, edbCalGasEntryUnits.MoleFraction);
						for (int i = 0; i < children.Length; i++)
						{
							children[i].Write(stream);
						}
					}
					/// <summary>
					/// Returns the pivot description for pivotTableID.
					/// </summary>
					public override string ToString()
					{
						return App.GetPivotDesc(pivotTableID.Value);
					}
				}
			}
			/// <summary>
			/// Calibration table for the H2O sensor class, holding ComponentCP records. It follows
			/// the same pattern as TablePD, with constant Normalize and timing members.
			/// </summary>
			private class TableCP : DeviceObject, IHybridSensorMoleComponentCalTable, IMoleComponentCalTable, IDeviceObject
			{
				[ObjectID(765)]
				[DeviceArray(typeof(Hybrid.ComponentCalibrations2.TableCP.ComponentCP), 64, true, true, true)]
				private DTArray<IMoleComponentCalItem> items;
				public edbStandardDiscreteState Normalize
				{
					get
					{
						return edbStandardDiscreteState.On;
					}
					set
					{
					}
				}
				public ushort AnalysisTicks
				{
					get
					{
						return 0;
					}
					set
					{
					}
				}
				public string AnalysisTime
				{
					get
					{
						return "0:00";
					}
					set
					{
					}
				}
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
				public edbSensorClass SensorClass
				{
					get
					{
						return edbSensorClass.H2O;
					}
				}
				/// <summary>
				/// Reads the new item at _offset(items.Count) with index items.Count, stamps the
				/// table index, and then appends. Count must be read before AddItem.
				/// </summary>
				public void AddFromStream(System.IO.Stream stream, int calTableIndex)
				{
					Hybrid.ComponentCalibrations2.TableCP.ComponentCP componentCP = new Hybrid.ComponentCalibrations2.TableCP.ComponentCP(items, Hybrid.ComponentCalibrations2._offset(items.Count), items.Count, stream);
					componentCP.CalibrationTableIndex = (byte)calTableIndex;
					items.AddItem(componentCP);
				}
				public TableCP(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}
				public override string ObjectName
				{
					get
					{
						return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), (object)edbSensorClass.H2O, App));
					}
				}
				/// <summary>
				/// H2O component record. Beyond the shared fields, it carries K and four exponent
				/// terms, a skip count and a millivolt offset, followed by a 12-byte padding block.
				/// </summary>
				private class ComponentCP : DeviceObject, IMoleComponentCalItemStd, IMoleComponentCalItem, IDeviceObject
				{
					private DTEnum<edbSensorClass> sensorClass;
					[ObjectID(486)]
					private DTByte inputChannelId;
					[ObjectID(495)]
					private DTEnum<edbCalGasEntryUnits> inputUnits;
					[ObjectID(170)]
					[CrossReference(SectionCode.Setup_Pivot_Table)]
					private DTByte pivotTableID;
					private DTSingle mfConversionFactor;
					[ObjectID(310)]
					private DTSingle fullScale;
					[ObjectID(118)]
					private DTSingle calibrationStdSpan;
					[ObjectID(119)]
					private DTSingle calibrationStdZero;
					[ObjectID(121)]
					private DTSingle responseFactorDevLimit;
					[ObjectID(123)]
					private DTSingle responseOffsetDevLimit;
					[ObjectID(124)]
					private DTSingle lowCutoff;
					[ObjectID(511)]
					private DTUInt32 tsUpdateRF;
					[ObjectID(120)]
					private DTDouble responseFactor;
					[ObjectID(512)]
					private DTUInt32 tsUpdateRO;
					[ObjectID(122)]
					private DTDouble responseOffset;
					/// <summary>
					/// These fields have no ObjectID of their own. The K and expA to expD
					/// properties carry ObjectIDs 91 to 95 instead.
					/// </summary>
					private DTSingle k;
					private DTSingle a;
					private DTSingle b;
					private DTSingle c;
					private DTSingle d;
					/// <summary>
					/// Exposed as SkipCount, which carries ObjectID 487.
					/// </summary>
					private DTUInt32 skipCount15Hz;
					[ObjectID(712)]
					private DTSingle mvOffset;
					/// <summary>
					/// Its last element holds CalibrationTableIndex.
					/// </summary>
					[FieldSize(1, 12)]
					private DTBytes padding;
					[DictionaryEntryAttribute(7)]
					public byte SensorIndex
					{
						get
						{
							return inputChannelId.Value;
						}
						set
						{
							inputChannelId.Value = value;
						}
					}
					[DictionaryEntryAttribute(10)]
					public byte PivotID
					{
						get
						{
							return pivotTableID.Value;
						}
						set
						{
							pivotTableID.Value = value;
						}
					}
					[System.ComponentModel.Browsable(false)]
					public edbSensorClass SensorClass
					{
						get
						{
							return edbSensorClass.H2O;
						}
						set
						{
						}
					}
					public edbCalGasEntryUnits CalGasUnits
					{
						get
						{
							return inputUnits.Value;
						}
						set
						{
							inputUnits.Value = value;
						}
					}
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
					public double Factor
					{
						get => responseFactor.Value;
						set => responseFactor.Value = (float)value;
					}
					public float FactorDeviation
					{
						get => responseFactorDevLimit.Value;
						set => responseFactorDevLimit.Value = value;
					}
					public double B
					{
						get => responseOffset.Value;
						set => responseOffset.Value = (float)value;
					}
					public float BDeviation
					{
						get => responseOffsetDevLimit.Value;
						set => responseOffsetDevLimit.Value = value;
					}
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
					[System.ComponentModel.Browsable(false)]
					public float ReportRange
					{
						get
						{
							return fullScale.Value;
						}
						set
						{
							fullScale.Value = value;
						}
					}
					[System.ComponentModel.Browsable(false)]
					public bool ResponseFactorFixed
					{
						get => false;
						set
						{
						}
					}
					/// <summary>
					/// Direct pass-through to k. The ObjectID attribute sits on the property, not
					/// the field.
					/// </summary>
					[ObjectID(91)]
					public float K
					{
						get
						{
							return k.Value;
						}
						set
						{
							k.Value = value;
						}
					}
					[ObjectID(92)]
					public float expA
					{
						get
						{
							return a.Value;
						}
						set
						{
							a.Value = value;
						}
					}
					[ObjectID(93)]
					public float expB
					{
						get
						{
							return b.Value;
						}
						set
						{
							b.Value = value;
						}
					}
					[ObjectID(94)]
					public float expC
					{
						get
						{
							return c.Value;
						}
						set
						{
							c.Value = value;
						}
					}
					[ObjectID(95)]
					public float expD
					{
						get
						{
							return d.Value;
						}
						set
						{
							d.Value = value;
						}
					}
					/// <summary>
					/// Unsigned pass-through to skipCount15Hz, with no range check.
					/// </summary>
					[ObjectID(487)]
					public uint SkipCount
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
					/// <summary>
					/// The field and the property both carry ObjectID 712.
					/// </summary>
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
					/// Uses the last byte of this type's padding, which is element 11 for a padding
					/// array of length 12.
					/// </summary>
					public byte CalibrationTableIndex
					{
						get
						{
							return padding.Value[padding.Value.Length - 1];
						}
						set
						{
							padding.Value[padding.Value.Length - 1] = value;
						}
					}
					public ComponentCP(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{
						sensorClass.Value = edbSensorClass.H2O;
						inputChannelId.Value = 255;
						calibrationStdSpan.Value = 1f;
					}
					/// <summary>
					/// Stream constructor. It sets the H2O class before Read fills children from
					/// index 1.
					/// </summary>
					public ComponentCP(IDeviceObject pIObj, uint ofs, int idx, System.IO.Stream stream)
						: base(pIObj, 245, ofs, idx, (System.Reflection.FieldInfo)null)
					{
						sensorClass.Value = edbSensorClass.H2O;
						Read(stream);
					}
					public override string ObjectName => Hybrid.ComponentCalibrations2._getNaming(this);
					public override void Read(System.IO.Stream stream)
					{
						for (int i = 1; i < children.Length; i++)
						{
							children[i].Read(stream);
						}
					}
					/// <summary>
					/// Derives mfConversionFactor from inputUnits, then writes all children
					/// starting at index 0.
					/// </summary>
					public override void Write(System.IO.Stream stream)
					{
						mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1f, edbCalGasEntryUnits.MoleFraction);
						for (int i = 0; i < children.Length; i++)
						{
							children[i].Write(stream);
						}
					}
					public override string ToString()
					{
						return App.GetPivotDesc(pivotTableID.Value);
					}
				}
			}
			/// <summary>
			/// Calibration table for the CO2 sensor class, holding ComponentNDIR records. It
			/// follows the same constant-member pattern as the other tables.
			/// </summary>
			private class TableNDIR : DeviceObject, IHybridSensorMoleComponentCalTable, IMoleComponentCalTable, IDeviceObject
			{
				[ObjectID(766)]
				[DeviceArray(typeof(Hybrid.ComponentCalibrations2.TableNDIR.ComponentNDIR), 64, true, true, true)]
				private DTArray<IMoleComponentCalItem> items;
				public edbStandardDiscreteState Normalize
				{
					get
					{
						return edbStandardDiscreteState.On;
					}
					set
					{
					}
				}
				public ushort AnalysisTicks
				{
					get
					{
						return 0;
					}
					set
					{
					}
				}
				public string AnalysisTime
				{
					get
					{
						return "0:00";
					}
					set
					{
					}
				}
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
				public edbSensorClass SensorClass
				{
					get
					{
						return edbSensorClass.CO2;
					}
				}
				/// <summary>
				/// New NDIR items are placed by the current count, so adding them is not
				/// order-independent. Each call appends exactly one item.
				/// </summary>
				public void AddFromStream(System.IO.Stream stream, int calTableIndex)
				{
					Hybrid.ComponentCalibrations2.TableNDIR.ComponentNDIR componentNDIR = new Hybrid.ComponentCalibrations2.TableNDIR.ComponentNDIR(items, Hybrid.ComponentCalibrations2._offset(items.Count), items.Count, stream);
					componentNDIR.CalibrationTableIndex = (byte)calTableIndex;
					items.AddItem(componentNDIR);
				}
				public TableNDIR(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}
				public override string ObjectName
				{
					get
					{
						return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), (object)edbSensorClass.CO2, App));
					}
				}
				/// <summary>
				/// CO2 component record with the shared calibration fields followed by a 40-byte
				/// padding block.
				/// </summary>
				private class ComponentNDIR : DeviceObject, IMoleComponentCalItemStd, IMoleComponentCalItem, IDeviceObject
				{
					private DTEnum<edbSensorClass> sensorClass;
					[ObjectID(486)]
					private DTByte inputChannelId;
					[ObjectID(495)]
					private DTEnum<edbCalGasEntryUnits> inputUnits;
					[ObjectID(170)]
					[CrossReference(SectionCode.Setup_Pivot_Table)]
					private DTByte pivotTableID;
					private DTSingle mfConversionFactor;
					[ObjectID(310)]
					private DTSingle fullScale;
					[ObjectID(118)]
					private DTSingle calibrationStdSpan;
					[ObjectID(119)]
					private DTSingle calibrationStdZero;
					[ObjectID(121)]
					private DTSingle responseFactorDevLimit;
					[ObjectID(123)]
					private DTSingle responseOffsetDevLimit;
					[ObjectID(124)]
					private DTSingle lowCutoff;
					[ObjectID(511)]
					private DTUInt32 tsUpdateRF;
					[ObjectID(120)]
					private DTDouble responseFactor;
					[ObjectID(512)]
					private DTUInt32 tsUpdateRO;
					[ObjectID(122)]
					private DTDouble responseOffset;
					/// <summary>
					/// Declared with FieldSize(1, 40). The last element doubles as
					/// CalibrationTableIndex.
					/// </summary>
					[FieldSize(1, 40)]
					private DTBytes padding;
					[DictionaryEntryAttribute(7)]
					public byte SensorIndex
					{
						get
						{
							return inputChannelId.Value;
						}
						set
						{
							inputChannelId.Value = value;
						}
					}
					[DictionaryEntryAttribute(10)]
					public byte PivotID
					{
						get
						{
							return pivotTableID.Value;
						}
						set
						{
							pivotTableID.Value = value;
						}
					}
					[System.ComponentModel.Browsable(false)]
					public edbSensorClass SensorClass
					{
						get
						{
							return edbSensorClass.CO2;
						}
						set
						{
						}
					}
					public edbCalGasEntryUnits CalGasUnits
					{
						get
						{
							return inputUnits.Value;
						}
						set
						{
							inputUnits.Value = value;
						}
					}
					[System.ComponentModel.Browsable(false)]
					public float ReportRange
					{
						get
						{
							return fullScale.Value;
						}
						set
						{
							fullScale.Value = value;
						}
					}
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
					/// <summary>
					/// Hidden from property grids for this type, but it still narrows values to
					/// float on assignment.
					/// </summary>
					[System.ComponentModel.Browsable(false)]
					public double Factor
					{
						get => responseFactor.Value;
						set => responseFactor.Value = (float)value;
					}
					public float FactorDeviation
					{
						get => responseFactorDevLimit.Value;
						set => responseFactorDevLimit.Value = value;
					}
					public double B
					{
						get => responseOffset.Value;
						set => responseOffset.Value = (float)value;
					}
					public float BDeviation
					{
						get => responseOffsetDevLimit.Value;
						set => responseOffsetDevLimit.Value = value;
					}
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
					[System.ComponentModel.Browsable(false)]
					public bool ResponseFactorFixed
					{
						get => false;
						set
						{
						}
					}
					/// <summary>
					/// For a padding array of length 40, it reads and writes element 39.
					/// </summary>
					public byte CalibrationTableIndex
					{
						get
						{
							return padding.Value[padding.Value.Length - 1];
						}
						set
						{
							padding.Value[padding.Value.Length - 1] = value;
						}
					}
					public ComponentNDIR(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{
						sensorClass.Value = edbSensorClass.CO2;
						inputChannelId.Value = 255;
						calibrationStdSpan.Value = 1f;
					}
					/// <summary>
					/// Stream constructor with object id 245. Only the CO2 class is set before
					/// Read.
					/// </summary>
					public ComponentNDIR(IDeviceObject pIObj, uint ofs, int idx, System.IO.Stream stream)
						: base(pIObj, 245, ofs, idx, (System.Reflection.FieldInfo)null)
					{
						sensorClass.Value = edbSensorClass.CO2;
						Read(stream);
					}
					public override string ObjectName => Hybrid.ComponentCalibrations2._getNaming(this);
					public override void Read(System.IO.Stream stream)
					{
						for (int i = 1; i < children.Length; i++)
						{
							children[i].Read(stream);
						}
					}
					public override void Write(System.IO.Stream stream)
					{
						mfConversionFactor.Value = Units.ConvertEntryUnits(inputUnits.Value, 1f, edbCalGasEntryUnits.MoleFraction);
						for (int i = 0; i < children.Length; i++)
						{
							children[i].Write(stream);
						}
					}
					public override string ToString()
					{
						return App.GetPivotDesc(pivotTableID.Value);
					}
				}
			}
			private partial class TableEC : DeviceObject, IHybridSensorMoleComponentCalTable, IMoleComponentCalTable, IDeviceObject
			{
				/// <summary>
				/// Item collection of the O2 table, with ComponentEC as the declared element type.
				/// </summary>
				[ObjectID(767)]
				[DeviceArray(typeof(Hybrid.ComponentCalibrations2.TableEC.ComponentEC), 64, true, true, true)]
				private DTArray<IMoleComponentCalItem> items;
				public edbStandardDiscreteState Normalize
				{
					get
					{
						return edbStandardDiscreteState.On;
					}
					set
					{
					}
				}
				public ushort AnalysisTicks
				{
					get
					{
						return 0;
					}
					set
					{
					}
				}
				public string AnalysisTime
				{
					get
					{
						return "0:00";
					}
					set
					{
					}
				}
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
				public edbSensorClass SensorClass
				{
					get
					{
						return edbSensorClass.O2;
					}
				}
				/// <summary>
				/// Same append sequence as the other tables. The index is stamped after Read, so it
				/// wins over the byte read from the stream.
				/// </summary>
				public void AddFromStream(System.IO.Stream stream, int calTableIndex)
				{
					Hybrid.ComponentCalibrations2.TableEC.ComponentEC componentEC = new Hybrid.ComponentCalibrations2.TableEC.ComponentEC(items, Hybrid.ComponentCalibrations2._offset(items.Count), items.Count, stream);
					componentEC.CalibrationTableIndex = (byte)calTableIndex;
					items.AddItem(componentEC);
				}
				public TableEC(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}
				public override string ObjectName
				{
					get
					{
						return string.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), (object)edbSensorClass.O2, App));
					}
				}
				private partial class ComponentEC : DeviceObject, IMoleComponentCalItemStd, IMoleComponentCalItem, IDeviceObject
				{
					/// <summary>
					/// Set only by the constructors, to O2.
					/// </summary>
					private DTEnum<edbSensorClass> sensorClass;
					[ObjectID(486)]
					private DTByte inputChannelId;
					[ObjectID(495)]
					private DTEnum<edbCalGasEntryUnits> inputUnits;
					[ObjectID(170)]
					[CrossReference(SectionCode.Setup_Pivot_Table)]
					private DTByte pivotTableID;
					private DTSingle mfConversionFactor;
					[ObjectID(310)]
					private DTSingle fullScale;
					[ObjectID(118)]
					private DTSingle calibrationStdSpan;
					[ObjectID(119)]
					private DTSingle calibrationStdZero;
					[ObjectID(121)]
					private DTSingle responseFactorDevLimit;
					[ObjectID(123)]
					private DTSingle responseOffsetDevLimit;
					[ObjectID(124)]
					private DTSingle lowCutoff;
					[ObjectID(511)]
					private DTUInt32 tsUpdateRF;
					[ObjectID(120)]
					private DTDouble responseFactor;
					[ObjectID(512)]
					private DTUInt32 tsUpdateRO;
					[ObjectID(122)]
					private DTDouble responseOffset;
					/// <summary>
					/// Declared with FieldSize(1, 48). The final byte holds CalibrationTableIndex.
					/// </summary>
					[FieldSize(1, 48)]
					private DTBytes padding;
					[DictionaryEntryAttribute(7)]
					public byte SensorIndex
					{
						get
						{
							return inputChannelId.Value;
						}
						set
						{
							inputChannelId.Value = value;
						}
					}
					[DictionaryEntryAttribute(10)]
					public byte PivotID
					{
						get
						{
							return pivotTableID.Value;
						}
						set
						{
							pivotTableID.Value = value;
						}
					}
					[System.ComponentModel.Browsable(false)]
					public edbSensorClass SensorClass
					{
						get
						{
							return edbSensorClass.O2;
						}
						set
						{
						}
					}
					public edbCalGasEntryUnits CalGasUnits
					{
						get
						{
							return inputUnits.Value;
						}
						set
						{
							inputUnits.Value = value;
						}
					}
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
					[System.ComponentModel.Browsable(false)]
					public float ReportRange
					{
						get
						{
							return fullScale.Value;
						}
						set
						{
							fullScale.Value = value;
						}
					}
					/// <summary>
					/// For a padding array of length 48, it reads and writes element 47.
					/// </summary>
					public byte CalibrationTableIndex
					{
						get
						{
							return padding.Value[padding.Value.Length - 1];
						}
						set
						{
							padding.Value[padding.Value.Length - 1] = value;
						}
					}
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
					public double Factor
					{
						get => responseFactor.Value;
						set => responseFactor.Value = (float)value;
					}
					public float FactorDeviation
					{
						get => responseFactorDevLimit.Value;
						set => responseFactorDevLimit.Value = value;
					}
					public double B
					{
						get => responseOffset.Value;
						set => responseOffset.Value = (float)value;
					}
					public float BDeviation
					{
						get => responseOffsetDevLimit.Value;
						set => responseOffsetDevLimit.Value = value;
					}
					[System.ComponentModel.Browsable(false)]
					public bool ResponseFactorFixed
					{
						get => false;
						set
						{
						}
					}
					/// <summary>
					/// Field-definition constructor. It sets the O2 class, input channel 255 and
					/// span 1.
					/// </summary>
					public ComponentEC(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{
						sensorClass.Value = edbSensorClass.O2;
						inputChannelId.Value = 255;
						calibrationStdSpan.Value = 1f;
					}
					/// <summary>
					/// Stream constructor. It sets the O2 class and then reads children from index
					/// 1.
					/// </summary>
					public ComponentEC(IDeviceObject pIObj, uint ofs, int idx, System.IO.Stream stream)
						: base(pIObj, 245, ofs, idx, (System.Reflection.FieldInfo)null)
					{
						sensorClass.Value = edbSensorClass.O2;
						Read(stream);
					}
					public override string ObjectName => Hybrid.ComponentCalibrations2._getNaming(this);
					/// <summary>
					/// Like the other component types, it skips child 0 when reading, so that child
					/// keeps its prior value.
					/// </summary>
					public override void Read(System.IO.Stream stream)
					{
						for (int i = 1; i < children.Length; i++)
						{
							children[i].Read(stream);
						}
					}
				}
			}
		}
	}
}
