/*
 * Defines how the hybrid device's per-sensor mole-component calibration tables are laid out and
 * serialized. There is one table class for each sensor class (TCD, H2S, H2O), plus the NDIR table
 * and the App table's component. Each table holds an items array of fixed-layout component
 * records, and records can be appended from a stream through AddFromStream. Each component's Read
 * fills its child fields in order from the stream, skipping the first child. Write first
 * recomputes the derived fields and then emits every child in order, so the byte layout follows
 * the order of the child objects.
 */
namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Reflection;
    using System.ComponentModel;
    using Mibedor.ICE.Types;
    using Mibedor.ICE.Types.Classes;
    using Mibedor.ICE.Types.Interfaces;

    #endregion
	internal partial class Hybrid
	{
        private partial class MolecularCalibrations : DeviceSection, IHybridMoleComponentCalTables
		{
			private partial class TableApp : DeviceObject, IHybridMoleComponentCalTable
			{
				private partial class ComponentApp : DeviceObject, IMoleComponentCalItemStd
                {
                    #region DeviceObject Members

                    /// <summary>
                    /// Before writing the record, sets two derived fields, then serializes all
                    /// children, including the first child that Read skips in the other component
                    /// classes.
                    /// </summary>
                    public override void Write(Stream stream)
                    {
                        // The input channel is forced to 255 on every write, so any SensorIndex
                        // value set earlier is replaced in the written record.
                        inputChannelId.Value = 255;
                        // The conversion factor is derived again from the current entry units by
                        // converting 1.0 into mole-fraction units, so it always matches
                        // CalGasUnits at write time.
                        this.mfConversionFactor.Value = Mibedor.ICE.Services.Units.ConvertEntryUnits(inputUnits.Value, 1.0f, edbCalGasEntryUnits.MoleFraction);
                        for (int i = 0; i < children.Length; i++) // fills the given object with it's data
                            children[i].Write(stream);
                    }

                    /// <summary>
                    /// Delegates the display text to the shared component-naming helper.
                    /// </summary>
                    public override string ToString()
                    {
                        return _getCmpName(this);
                    }


                    #endregion
                }
			}

			/// <summary>
			/// Calibration table for TCD-class components. The table-level normalization and
			/// analysis-time values are constants, and their setters discard assignments.
			/// </summary>
			private class TableTCD : DeviceObject, IHybridMoleComponentCalTable
			{
				/// <summary>
				/// The attribute gives ComponentTCD as the element type with a count argument of
				/// 64. The indexer, Length and Array all expose this same instance.
				/// </summary>
				[ObjectID(229)]
				[DeviceArray(typeof(ComponentTCD), 64, true, true, true)]
				private DTArray<IMoleComponentCalItem> items;

				/// <summary>
				/// These three members always report fixed values: normalization On, zero ticks and
				/// "0:00". Assignments are silently ignored.
				/// </summary>
				public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.On; } set { return; } }
				public UInt16 AnalysisTicks { get { return 0; } set { return; } }
				public string AnalysisTime { get { return "0:00"; } set { return; } }

				/// <summary>
				/// Indexing goes straight to the underlying array, so an index outside 0..Length-1
				/// is handled by whatever the array does.
				/// </summary>
				public IMoleComponentCalItem this[int index] { get { return items[index]; } }
				public int Length { get { return items.Count; } }
				public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }
                public edbSensorClass SensorClass { get { return edbSensorClass.TCD; } }

                /// <summary>
                /// Appends a component read from the stream at the end of the table. With 3
                /// existing items, the new one gets index 3 and offset _offset(3). Because Count is
                /// read before AddItem, the index and offset agree.
                /// </summary>
                public void AddFromStream(Stream stream)
                {
                    items.AddItem(new ComponentTCD(items, _offset(items.Count), items.Count, stream));
                }


				public TableTCD(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}

				/// <summary>
				/// The table name is the localized text of the TCD sensor class, so it does not
				/// depend on the table's contents.
				/// </summary>
				public override string ObjectName
				{
					get
					{
						return String.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.TCD, App));
					}
				}

				/// <summary>
				/// One fixed-layout TCD calibration record. The serialized size and layout come
				/// from the child field order, ending with a 36-byte padding block.
				/// </summary>
				private class ComponentTCD : DeviceObject, IMoleComponentCalItemTCD
				{
					/// <summary>
					/// Carries no ObjectID. The constructors set it to TCD, and SensorClass reports
					/// TCD regardless of its stored value.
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
					/// Derived rather than user-set: Write overwrites it from the entry units
					/// before serializing.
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
					private DTInt32 lowCutoff;
					[ObjectID(511)]
					private DTUInt32 tsUpdateRF;
					[ObjectID(120)]
					private DTSingle responseFactor;
					[ObjectID(512)]
					private DTUInt32 tsUpdateRO;
					[ObjectID(122)]
					private DTSingle responseOffset;
					[ObjectID(513)]
					private DTUInt32 tsUpdateRT;
					[ObjectID(125)]
					private DTAnalysisTicks retentionTime;
					[ObjectID(126)]
					private DTAnalysisTicks retentionTimeDevLimit;
					[ObjectID(130)]
					private DTEnum<edbAnalyticalMethod> analysisMethod;
					[ObjectID(131)]
					private DTEnum<edbRetentionTimeUpdate> retentionTimeUpdate;
					[ObjectID(132)]
					private DTEnum<edbBaselineMethod> baselineMethod;
					private DTBoolean rfFixed;
					/// <summary>
					/// Trailing fill bytes, sized 1 by 36 as given by FieldSize, that keep the
					/// record at its fixed length.
					/// </summary>
					[FieldSize(1, 36)]
					private DTBytes padding;

					#region IMoleComponentCalItem Members

					[DictionaryEntry(7)]
					public byte SensorIndex { get { return inputChannelId.Value; } set { inputChannelId.Value = value; } }
					[CrossReference(SectionCode.Setup_Pivot_Table)]
					public byte PivotID { get { return pivotTableID.Value; } set { pivotTableID.Value = value; } }
					/// <summary>
					/// Hidden from property grids. It always returns TCD, and the setter does
					/// nothing.
					/// </summary>
					[Browsable(false)]
					public edbSensorClass SensorClass { get { return edbSensorClass.TCD; } set { return; } }
					public edbCalGasEntryUnits CalGasUnits { get { return inputUnits.Value; } set { inputUnits.Value = value; } }
					public float Span { get { return calibrationStdSpan.Value; } set { calibrationStdSpan.Value = value; } }
					[ObjectID(120, DeviceContext.GasChromatograph)]
					public float Factor { get { return responseFactor.Value; } set { responseFactor.Value = value; } }
					[ObjectID(121, DeviceContext.GasChromatograph)]
					public float FactorDeviation { get { return responseFactorDevLimit.Value; } set { responseFactorDevLimit.Value = value; } }
					[ObjectID(122, DeviceContext.GasChromatograph)]
					public float B { get { return responseOffset.Value; } set { responseOffset.Value = value; } }
					[ObjectID(123, DeviceContext.GasChromatograph)]
					public float BDeviation { get { return responseOffsetDevLimit.Value; } set { responseOffsetDevLimit.Value = value; } }
					public int Cutoff { get { return lowCutoff.Value; } set { lowCutoff.Value = value; } }
					/// <summary>
					/// The string form goes through the analysis-ticks type's ToString and
					/// Translate. RetentionTicks exposes the same stored value as raw ticks.
					/// </summary>
					public string RetentionTime { get { return retentionTime.ToString(); } set { retentionTime.Translate(value); } }
					public string RetentionTimeDeviation { get { return retentionTimeDevLimit.ToString(); } set { retentionTimeDevLimit.Translate(value); } }
					public edbAnalyticalMethod AnalysisMethod { get { return analysisMethod.Value; } set { analysisMethod.Value = value; } }
					public edbRetentionTimeUpdate RetentionTimeUpdateMethod { get { return retentionTimeUpdate.Value; } set { retentionTimeUpdate.Value = value; } }
					public edbBaselineMethod BaselineRemovalMethod { get { return baselineMethod.Value; } set { baselineMethod.Value = value; } }
					/// <summary>
					/// Raw tick view of the same field as RetentionTime, so setting either one
					/// changes both.
					/// </summary>
					[Browsable(false)]
					public ushort RetentionTicks { get { return retentionTime.Value; } set { retentionTime.Value = value; } }
					[Browsable(false)]
					public ushort RetentionTicksDeviation { get { return retentionTimeDevLimit.Value; } set { retentionTimeDevLimit.Value = value; } }
					[Browsable(false)]
					public float FullScale { get { return fullScale.Value; } set { fullScale.Value = value; } }
					public bool ResponseFactorFixed { get { return rfFixed.Value; } set { rfFixed.Value = value; } }

					#endregion

					#region DeviceObject Members

					/// <summary>
					/// Layout constructor used when the record is built as an array element. It
					/// only fixes the sensor class after base initialization.
					/// </summary>
					public ComponentTCD(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{
						sensorClass.Value = edbSensorClass.TCD;
					}

					/// <summary>
					/// Stream constructor used by AddFromStream. It passes object id 245 and no
					/// field info, sets the sensor class, and then reads the record. The sensor
					/// class must be set before Read because Read starts at the second child.
					/// </summary>
					public ComponentTCD(IDeviceObject pIObj, UInt32 ofs, int idx, Stream stream)
						: base(pIObj, 245, ofs, idx, null)
					{
						sensorClass.Value = edbSensorClass.TCD;
						Read(stream);
					}

					public override string ObjectName
					{
						get { return _getNaming(this); }
					}

					/// <summary>
					/// Starts at index 1, so the child at index 0 keeps the value it already had
					/// and no stream bytes are consumed for it.
					/// </summary>
					public override void Read(Stream stream)
					{
						for (int i = 1; i < children.Length; i++)
							children[i].Read(stream);
					}

					/// <summary>
					/// Refreshes the mole-fraction conversion factor from the entry units, then
					/// writes every child from index 0. Unlike Read, this includes the first child.
					/// </summary>
					public override void Write(Stream stream)
					{
						this.mfConversionFactor.Value = Mibedor.ICE.Services.Units.ConvertEntryUnits(inputUnits.Value, 1.0f, edbCalGasEntryUnits.MoleFraction);
						for (int i = 0; i < children.Length; i++)
							children[i].Write(stream);
					}

					public override string ToString()
					{
						return _getCmpName(this);
					}

					#endregion
				}
			}

			/// <summary>
			/// Calibration table for H2S-class components. Apart from the element type and sensor
			/// class, it is built the same way as TableTCD.
			/// </summary>
			private class TablePD : DeviceObject, IHybridMoleComponentCalTable
			{
				[ObjectID(229)]
				[DeviceArray(typeof(ComponentPD), 64, true, true, true)]
				private DTArray<IMoleComponentCalItem> items;

				public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.On; } set { return; } }
				public UInt16 AnalysisTicks { get { return 0; } set { return; } }
				public string AnalysisTime { get { return "0:00"; } set { return; } }

				public IMoleComponentCalItem this[int index] { get { return items[index]; } }
				public int Length { get { return items.Count; } }
				public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }
                /// <summary>
                /// Reports H2S as this table's sensor class.
                /// </summary>
                public edbSensorClass SensorClass { get { return edbSensorClass.H2S; } }

                public void AddFromStream(Stream stream)
                {
                    items.AddItem(new ComponentPD(items, _offset(items.Count), items.Count, stream));
                }


				public TablePD(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}

				/// <summary>
				/// Defers entirely to the base implementation.
				/// </summary>
				public override IDeviceObject[] GetActiveChildren()
				{
					return base.GetActiveChildren();
				}

				public override string ObjectName
				{
					get
					{
						// The table name is the localized H2S sensor-class text.
						return String.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.H2S, App));
					}
				}

				/// <summary>
				/// H2S calibration record. Unlike the TCD record, it stores a five-value
				/// coefficient block and has no retention-time or method fields, so its padding is
				/// 28 bytes.
				/// </summary>
				private class ComponentPD : DeviceObject, IMoleComponentCalItemPD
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
					/// <summary>
					/// Stored here as a single-precision float, whereas the TCD record stores its
					/// cutoff as a 32-bit integer.
					/// </summary>
					[ObjectID(124)]
					private DTSingle lowCutoff;
					[ObjectID(511)]
					private DTUInt32 tsUpdateRF;
					[ObjectID(120)]
					private DTSingle responseFactor;
					[ObjectID(512)]
					private DTUInt32 tsUpdateRO;
					[ObjectID(122)]
					private DTSingle responseOffset;
					/// <summary>
					/// A coefficient block of five 4-byte floats, as given by FieldSize, that Write
					/// fills with fixed values.
					/// </summary>
					[FieldSize(4, 5)]
					private DTSingles rra1;
					[FieldSize(1, 28)]
					private DTBytes padding;

					#region IMoleComponentCalItem Members

					[DictionaryEntry(7)]
					public byte SensorIndex { get { return inputChannelId.Value; } set { inputChannelId.Value = value; } }
					[CrossReference(SectionCode.Setup_Pivot_Table)]
					public byte PivotID { get { return pivotTableID.Value; } set { pivotTableID.Value = value; } }
					[Browsable(false)]
					public edbSensorClass SensorClass { get { return edbSensorClass.H2S; } set { return; } }
					public edbCalGasEntryUnits CalGasUnits { get { return inputUnits.Value; } set { inputUnits.Value = value; } }
					public float Span { get { return calibrationStdSpan.Value; } set { calibrationStdSpan.Value = value; } }
					public float Factor { get { return responseFactor.Value; } set { responseFactor.Value = value; } }
					public float FactorDeviation { get { return responseFactorDevLimit.Value; } set { responseFactorDevLimit.Value = value; } }
					public float B { get { return responseOffset.Value; } set { responseOffset.Value = value; } }
					public float BDeviation { get { return responseOffsetDevLimit.Value; } set { responseOffsetDevLimit.Value = value; } }
					public float LowCutoff { get { return lowCutoff.Value; } set { lowCutoff.Value = value; } }
					public float FullScale { get { return fullScale.Value; } set { fullScale.Value = value; } }
					[Browsable(false)]
					public float[] Coefficients { get { return rra1.ToArray(); } set { rra1.Translate(value); } }
					[Browsable(false)]
					public bool ResponseFactorFixed { get { return false; } set { return; } }
					[Browsable(false)]
					public edbSensorSelection Sensor { get { return edbSensorSelection.Unused; } set { return; } }

					#endregion

					#region DeviceObject Members

					public ComponentPD(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{
						sensorClass.Value = edbSensorClass.H2S;
					}

					public ComponentPD(IDeviceObject pIObj, UInt32 ofs, int idx, Stream stream)
						: base(pIObj, 245, ofs, idx, null)
					{
						sensorClass.Value = edbSensorClass.H2S;
						// The sensor class is set before Read, which starts at the second child.
						Read(stream);
					}

					public override string ObjectName
					{
						get { return _getNaming(this); }
					}

					public override void Read(Stream stream)
					{
						for (int i = 1; i < children.Length; i++)
							children[i].Read(stream);
					}

					/// <summary>
					/// Sets the five coefficients to fixed constants, derives the conversion factor
					/// from the entry units, then writes all children in order.
					/// </summary>
					public override void Write(Stream stream)
					{
						rra1[0] = -0.79977804f;
						rra1[1] = 0.8084155f;
						rra1[2] = -0.29807138f;
						rra1[3] = 0.04906984f;
						rra1[4] = -0.0030145093f;
						this.mfConversionFactor.Value = Mibedor.ICE.Services.Units.ConvertEntryUnits(inputUnits.Value, 1.0f, edbCalGasEntryUnits.MoleFraction);
						for (int i = 0; i < children.Length; i++)
							children[i].Write(stream);
					}

					public override string ToString()
					{
						return _getCmpName(this);
					}

					#endregion
				}
			}

			/// <summary>
			/// Calibration table for H2O-class components. It follows the same pattern as the TCD
			/// and H2S tables.
			/// </summary>
			private class TableCP : DeviceObject, IHybridMoleComponentCalTable
			{
				[ObjectID(229)]
				[DeviceArray(typeof(ComponentCP), 64, true, true, true)]
				private DTArray<IMoleComponentCalItem> items;

				public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.On; } set { return; } }
				public UInt16 AnalysisTicks { get { return 0; } set { return; } }
				public string AnalysisTime { get { return "0:00"; } set { return; } }

				public IMoleComponentCalItem this[int index] { get { return items[index]; } }
				public int Length { get { return items.Count; } }
				public TDeviceArray<IMoleComponentCalItem> Array { get { return items; } }
                /// <summary>
                /// Reports H2O as this table's sensor class.
                /// </summary>
                public edbSensorClass SensorClass { get { return edbSensorClass.H2O; } }

                public void AddFromStream(Stream stream)
                {
                    items.AddItem(new ComponentCP(items, _offset(items.Count), items.Count, stream));
                }


				public TableCP(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}

				public override string ObjectName
				{
					get
					{
						// The table name is the localized H2O sensor-class text.
						return String.Format("{0}", Language.EnumGetValue(typeof(edbSensorClass), edbSensorClass.H2O, App));
					}
				}

				/// <summary>
				/// H2O calibration record. After the common fields it stores five extra floats, a
				/// skip count and a millivolt offset, ending with 20 bytes of padding.
				/// </summary>
				private class ComponentCP : DeviceObject, IMoleComponentCalItemStd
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
					private DTSingle responseFactor;
					[ObjectID(512)]
					private DTUInt32 tsUpdateRO;
					[ObjectID(122)]
					private DTSingle responseOffset;
					/// <summary>
					/// These fields carry no ObjectID themselves. The ObjectID attributes sit on
					/// the K and exp properties that wrap them.
					/// </summary>
					private DTSingle k;
					private DTSingle a;
					private DTSingle b;
					private DTSingle c;
					private DTSingle d;
					/// <summary>
					/// Exposed through SkipCount, whose attribute carries ObjectID 487.
					/// </summary>
					private DTUInt32 skipCount15Hz;
					/// <summary>
					/// The same ObjectID, 712, appears on both this field and the MVOffset property
					/// that wraps it.
					/// </summary>
					[ObjectID(712)]
					private DTSingle mvOffset;
					[FieldSize(1, 20)]
					private DTBytes padding;

					#region IMoleComponentCalItem Members

					[DictionaryEntry(7)]
					public byte SensorIndex { get { return inputChannelId.Value; } set { inputChannelId.Value = value; } }
					[CrossReference(SectionCode.Setup_Pivot_Table)]
					public byte PivotID { get { return pivotTableID.Value; } set { pivotTableID.Value = value; } }
					[Browsable(false)]
					public edbSensorClass SensorClass { get { return edbSensorClass.H2O; } set { return; } }
					public edbCalGasEntryUnits CalGasUnits { get { return inputUnits.Value; } set { inputUnits.Value = value; } }
					public float Span { get { return calibrationStdSpan.Value; } set { calibrationStdSpan.Value = value; } }
					public float Factor { get { return responseFactor.Value; } set { responseFactor.Value = value; } }
					public float FactorDeviation { get { return responseFactorDevLimit.Value; } set { responseFactorDevLimit.Value = value; } }
					public float B { get { return responseOffset.Value; } set { responseOffset.Value = value; } }
					public float BDeviation { get { return responseOffsetDevLimit.Value; } set { responseOffsetDevLimit.Value = value; } }
					public float Cutoff { get { return lowCutoff.Value; } set { lowCutoff.Value = value; } }
					[Browsable(false)]
					public float FullScale { get { return fullScale.Value; } set { fullScale.Value = value; } }
					/// <summary>
					/// Always reports false and ignores assignments, so the stored response-factor
					/// flag of the TCD record has no counterpart here.
					/// </summary>
					[Browsable(false)]
					public bool ResponseFactorFixed { get { return false; } set { return; } }

					#endregion

					/// <summary>
					/// Plain read-write wrappers over the stored floats. Nothing here derives or
					/// checks their values.
					/// </summary>
					[ObjectID(91)]
					public float K { get { return k.Value; } set { k.Value = value; } }
					[ObjectID(92)]
					public float expA { get { return a.Value; } set { a.Value = value; } }
					[ObjectID(93)]
					public float expB { get { return b.Value; } set { b.Value = value; } }
					[ObjectID(94)]
					public float expC { get { return c.Value; } set { c.Value = value; } }
					[ObjectID(95)]
					public float expD { get { return d.Value; } set { d.Value = value; } }
					[ObjectID(487)]
					public uint SkipCount { get { return skipCount15Hz.Value; } set { skipCount15Hz.Value = value; } }
					[ObjectID(712)]
					public float MVOffset { get { return mvOffset.Value; } set { mvOffset.Value = value; } }

					#region DeviceObject Members

					public ComponentCP(IDeviceObject pIObj, int objId, UInt32 ofs, int idx, FieldInfo fi)
						: base(pIObj, objId, ofs, idx, fi)
					{
						sensorClass.Value = edbSensorClass.H2O;
					}

					public ComponentCP(IDeviceObject pIObj, UInt32 ofs, int idx, Stream stream)
						: base(pIObj, 245, ofs, idx, null)
					{
						sensorClass.Value = edbSensorClass.H2O;
						// As in the other stream constructors, the sensor class is fixed first
						// because Read does not fill child 0.
						Read(stream);
					}

					public override string ObjectName
					{
						get { return _getNaming(this); }
					}

					public override void Read(Stream stream)
					{
						// Leaves the child at index 0 untouched and reads the remaining children
						// in field order.
						for (int i = 1; i < children.Length; i++)
							children[i].Read(stream);
					}

					public override void Write(Stream stream)
					{
						// Only the conversion factor is derived here. All other children are
						// written exactly as they are held.
						this.mfConversionFactor.Value = Mibedor.ICE.Services.Units.ConvertEntryUnits(inputUnits.Value, 1.0f, edbCalGasEntryUnits.MoleFraction);
						for (int i = 0; i < children.Length; i++)
							children[i].Write(stream);
					}

					public override string ToString()
					{
						return _getCmpName(this);
					}

					#endregion
				}
			}
	
			private partial class TableNDIR : DeviceObject, IHybridMoleComponentCalTable
			{
				/// <summary>
				/// Uses ComponentNDIR as the element type with the same count argument of 64 as the
				/// other tables.
				/// </summary>
				[ObjectID(229)]
				[DeviceArray(typeof(ComponentNDIR), 64, true, true, true)]
				private DTArray<IMoleComponentCalItem> items;

				/// <summary>
				/// Fixed table-level values, as in the other tables: normalization On and zero
				/// analysis time, with setters that ignore assignments.
				/// </summary>
				public edbStandardDiscreteState Normalize { get { return edbStandardDiscreteState.On; } set { return; } }
				public UInt16 AnalysisTicks { get { return 0; } set { return; } }
				public string AnalysisTime { get { return "0:00"; } set { return; } }

				/// <summary>
				/// Reads index into and count the items array directly.
				/// </summary>
				public IMoleComponentCalItem this[int index] { get { return items[index]; } }
				public int Length { get { return items.Count; } }
            }
        }
	}
}
