using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing.Design;
#if WINDOWS
using System.Windows.Forms;
using System.Windows.Forms.Design;
#endif
using System.Diagnostics.CodeAnalysis;

using Mibedor.Devices;
using static Mibedor.Devices.Calculations.AGA5;
using static Mibedor.Devices.Calculations.GPA2145_16;



namespace Mibedor.Devices.Hardware.ClassE
{
    partial class Hybrid
    {
        private partial class ComponentCalibrations2 : DeviceSection, IHybridMoleComponentCalTables
        {
            private class Table : DeviceObject, IHybridMoleComponentCalTable
            {
				private IHybridSensorMoleComponentCalTable[] sensorTables;
				public edbStandardDiscreteState Normalize
				{
					get { return edbStandardDiscreteState.On; }
					set {}
				}
				public ushort AnalysisTicks
				{
					get { return 0; }
					set { }
				}
				public string AnalysisTime
				{
					get { return "0"; }
					set {}
				}
				public TDeviceArray<IMoleComponentCalItem> Array
				{
					get { return null;}
				}
				public IHybridSensorMoleComponentCalTable this[edbSensorClass cls]
				{
					get 
					{
						switch (cls)
						{
							case edbSensorClass.Standard:			return this.sensorTables[0];
							case edbSensorClass.Application:		return this.sensorTables[1];
							case edbSensorClass.TCD:				return this.sensorTables[2];
							case edbSensorClass.H2S:				return this.sensorTables[3];
							case edbSensorClass.H2O:				return this.sensorTables[4];
							case edbSensorClass.CO2:				return this.sensorTables[5];
							case edbSensorClass.O2:					return this.sensorTables[6];
						}

						return null;
					}
				}
				public IHybridSensorMoleComponentCalTable[] Tables
				{
					get { return this.sensorTables; }
				}

				public void AddFromStream(Stream stream, edbSensorClass cls)
				{
					IHybridSensorMoleComponentCalTable t = this[cls]; t.AddFromStream(stream,Ordinal);
				}
				public Table(ComponentCalibrations2 iSecTbls, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(iSecTbls, objId, ofs, idx, fi)
				{
					sensorTables = new IHybridSensorMoleComponentCalTable[7];
					sensorTables[0] = new TableStd(owner, 369, 0, 0, null);
					sensorTables[1] = new TableApp(owner, 369, 0, 1, null);
					sensorTables[2] = new TableTCD(owner, 369, 0, 2, null);
					sensorTables[3] = new TablePD(owner, 369, 0, 3, null);
					sensorTables[4] = new TableCP(owner, 369, 0, 4, null);
					sensorTables[5] = new TableNDIR(owner, 369, 0, 5, null);
					sensorTables[6] = new TableEC(owner, 369, 0, 6, null);

					// We will reconstruct these items under each sensor class array in the table object based on thier table index setting in the archtype class array
					for (int n = 0; n < iSecTbls.items.Count; n++)
					{
						IMoleComponentCalItem i = iSecTbls.items[n];
						if (i.CalibrationTableIndex == Ordinal) this[i.SensorClass].Array.AddItem(i);
					}
				}
				public override IDeviceObject[] GetActiveChildren()
				{
					List<IDeviceObject> c = new List<IDeviceObject>();
					foreach (IHybridSensorMoleComponentCalTable s in this.sensorTables) if (s.Array.Count > 0) c.Add(s);
					return c.ToArray();
				}
				public override void Translate(object obj)
				{
					if (obj is IMoleComponentCalTable && !object.ReferenceEquals(obj, this))
					{
						App.BeginAppUpdate();
						IPivotTable pvt = App[SectionCode.Setup_Pivot_Table] as IPivotTable;
						foreach (IHybridSensorMoleComponentCalTable t in this.sensorTables) t.Array.Clear();

						IHybridMoleComponentCalTable itbl = null;
						if (obj is IHybridMoleComponentCalTable) itbl = obj as IHybridMoleComponentCalTable;
						else if (obj is IHybridMoleComponentCalTables)
						{
							IHybridMoleComponentCalTables _tbls = obj as IHybridMoleComponentCalTables;
							if (_tbls.TablesCount > Ordinal) itbl = _tbls.Tables[Ordinal] as IHybridMoleComponentCalTable;
						}

                        if (itbl != null)
                        {
                            foreach (IHybridSensorMoleComponentCalTable t in this.sensorTables)
                            {
                                IHybridSensorMoleComponentCalTable i = itbl[t.SensorClass];
                                if (i != null && i.Array.Count > 0)
                                {
                                    for (int n = 0; n < i.Array.Count; n++)
                                    {
                                        IMoleComponentCalItem x = t.Array.Add() as IMoleComponentCalItem;
                                        x.Translate(i.Array[n]);
                                        x.PivotID = this.getPivotIndex(pvt, i.Array[n]);
                                    }
                                }
                            }
                        }
						else if (obj is IMoleComponentCalTable)
						{
							IMoleComponentCalTable t = obj as IMoleComponentCalTable;
                            for (int n = 0; n < t.Array.Count; n++)
                            {
                                IMoleComponentCalItem i = t.Array[n];
                                if (i.CalibrationTableIndex == Ordinal)
                                {
                                    IHybridSensorMoleComponentCalTable l = this[i.SensorClass];
                                    if (l != null)
                                    {
                                        IMoleComponentCalItem x = l.Array.Add() as IMoleComponentCalItem;
                                        if (x != null) 
                                        {
                                            x.Translate(i);
                                            x.PivotID = this.getPivotIndex(pvt, i);
                                        }
                                    }
                                }
                            }
						}
						App.EndAppUpdate();
					}
				}
				private byte getPivotIndex(IPivotTable iSecPvt, IMoleComponentCalItem iItem)
				{
					string name = iItem.ToString();

					for (int n = 0; n < iSecPvt.Properties.Count; n++) if (iSecPvt.Properties[n].Name == name) return (byte)n;
					for (int n = 0; n < iSecPvt.Properties.Count; n++) if (iSecPvt.Properties[n].Name.StartsWith(name)) return (byte)n;


					IPivotTable map = iItem.App[SectionCode.Setup_Pivot_Table] as IPivotTable;

					if (iItem.PivotID < map.Properties.Count)
					{
						IPivotItem i = map.Properties[iItem.PivotID];
						for (int n = 0; n < iSecPvt.Properties.Count; n++) if (iSecPvt.Properties[n].CmpID == i.CmpID)
							{
								return (byte)n;
							}
					}
					return byte.MaxValue;
				}
			}

			private partial class TableEC : DeviceObject, IHybridSensorMoleComponentCalTable
			{
                private partial class ComponentEC : DeviceObject, IMoleComponentCalItemStd
                {
					public override void Write(Stream stream)
					{
                        this.mfConversionFactor.Value = Units.ConvertEntryUnits(this.inputUnits.Value, 1.0f, edbCalGasEntryUnits.MoleFraction);
						for (int n = 0; n < this.children.Length; n++) this.children[n].Write(stream);
					}
					public override string ToString() { return App.GetPivotDesc(pivotTableID.Value); }
                }
            }
        }

		[InhibitEditorPage]
		private class FractionalRedistributions : DeviceSection, IFractionalDistributions
		{
			internal const int MAX_FRAC_RECORDS = 24;
			internal const int MAX_FRAC_GROUPS = 12;
			internal const int Sz = 244;
			internal class Record : DeviceObject, IFractionalDistributionRecord
			{
				internal const int Sz = 8;

				private DTVariableAttribute va;
				[ObjectID(170)]
				[CrossReference(SectionCode.Setup_Pivot_Table)]
				private DTByte pivotID;
				private DTByte spare;
				public IVariableAttribute Va { get { return this.va; } set { this.va.Translate(value); } }

				[DictionaryEntry(10)]
				public byte PivotID { get { return this.pivotID.Value; } set { this.pivotID.Translate(value); } }

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}
				public override void Translate(object obj)
				{
					if (obj is IFractionalDistributionRecord)
					{
						IFractionalDistributionRecord rcd = obj as IFractionalDistributionRecord;
						this.va.Translate(rcd.Va);
						this.pivotID.Value = rcd.PivotID;
					}
				}
				public override string ToString()
				{
					if (this.va.FType == VaFetchType.Object)
					{
						IDeviceObject io = this.va.ReferenceObject;
						return string.Format("{0}: {1}", this.pivotID.Text, io != null ? io.ObjectPath : " ");
					}
					else
						return string.Format("{0}: {1}", this.pivotID.Text, this.va.Text);
				}
			}

			private class Group : DeviceObject, IFractionalDistributionGroup
			{
				internal const int Sz = 4;

				private DTUInt16 first;
				private DTUInt16 count;
				[NonDeviceInfo]
				[DeviceArray(typeof(Record), MAX_FRAC_RECORDS, false, true, true)]
				[AddByKeyOnly]
				[ObjectID(604)]
				private DTArray<IFractionalDistributionRecord> array;
				public DTArray<IFractionalDistributionRecord> Array { get { return this.array; } }
				public Group(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
				{
				}
				public override string ObjectName
				{
					get
					{
						return string.Format("{0} #{1}", Language.Name(605), (Ordinal + 1));
					}
				}

				public override void Invalidate()
				{
					this.array.Wipe();
					this.first.Value = 0xFFFF;
					this.count.Value = 0;
				}
				public ushort ConsumeRecords(DTArray<Record> recs, ushort first)
				{
					this.array.Wipe();
					this.first.Value = first;
					int na = MAX_FRAC_RECORDS - this.first.Value;
					if (this.count.Value <= na)
					{
						for (int n = 0; n < this.count.Value; n++, first++) this.array.AddItem(recs[first]);
					}
					return first;
				}

				public ushort Publish(DTArray<Record> recs, ushort first)
				{
					this.first.Value = first;
					this.count.Value = (ushort)this.array.Count;
					for (int n = 0; n < this.array.Count; n++) recs[first + n].Translate(this.array[n]);
					return (ushort)(first + this.array.Count);
				}
				public override string ToString() { return this.ObjectName; }
			}

			[DeviceArray(typeof(Group), MAX_FRAC_GROUPS, CountSerializationType.CountAll, true, true)]
			[ObjectID(604)]
			private DTArray<IFractionalDistributionGroup> groups;
			[DeviceArray(MAX_FRAC_RECORDS, CountSerializationType.None, false, false)]
			private DTArray<Hybrid.FractionalRedistributions.Record> records;


			public DTArray<IFractionalDistributionGroup> Array { get { return this.groups; }}

			public FractionalRedistributions(IDeviceApplication pIApp) : base(pIApp, 605, SectionCode.Setup_Redistributions, 39u)
			{
			}
			public override ushort AccessSize(int recordCount)
			{
				return Sz;
			}

			public override void Read(Stream stream)
			{
				base.Read(stream);
				ushort first = 0;
				int n = 0;
				for (; n < this.groups.Count; n++)
				{
					Group g = this.groups.GetAbsItem(n) as Group;
					first = g.ConsumeRecords(this.records, first);
				}
				for (; n < this.groups.Length; n++) 
					this.groups.GetAbsItem(n).Invalidate();
			}
			public override void Write(Stream stream)
			{
				ushort first = 0;
				for (int n = 0; n < this.groups.Count; n++)
				{
					Group g = this.groups.GetAbsItem(n) as Group;
					first = g.Publish(this.records, first);
				}
				base.Write(stream);
			}
		}

        private class ProductStreamsAGA5 : DeviceSection, IProductStreams
        {
            internal const int Sz = 5764; // 4 + 10 * 576
            [ObjectID(234)]
            [DeviceArray(typeof(Record), MAX_STREAMS, true, true, true)]
            [InheritLvlUp]
            private DTArray<IProductStream> items;

            public TDeviceArray<IProductStream> Array { get { return this.items; } }

            public ProductStreamsAGA5(IDeviceApplication pIApp)
                : base(pIApp, 234, SectionCode.Setup_Streams, 27u)
            {
            }
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * Record.Sz);
            }


            public override void XRef(IDeviceObject pIObj)
            {
                Hybrid.ComponentProperties pivots = this.App[SectionCode.Setup_Pivot_Table] as Hybrid.ComponentProperties;

                for (int n = 0; n < this.items.Count; n++)
                {
                    Record rec = this.items[n] as Record;
                    rec.CalculateStatics(pivots);
                }
            }
            public class Record : DeviceObject, IHybridProductStream
            {
                internal const int Sz = 576;
                [FieldSize(2, 20)]
                private DTANSIString name;

                private DTUInt64 ctrlSweep;
                private DTUInt16TimerSeconds purgeSeconds;
                private DTEnum<edbProductStreamType> streamType;
                private DTByte validRunCount;
                private DTUInt32 componentFlags;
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

                [ObjectIDAttribute(606)]
                private DTSingle sZAirAtPbTb;
                [ObjectIDAttribute(607)]
                private DTSingle sIdealGasMolarVolumeAtPbTb;
                [ObjectIDAttribute(608)]
                private DTSingle sDeltaHforLiquidWater;
                [ObjectIDAttribute(609)]
                private DTSingle sHeatOfVaporizationOfWater;
                [FieldSize(4, 30)]
                private DTSingles sZBase;
                [FieldSize(4, 30)]
                private DTSingles sGPM;
                [FieldSize(4, 30)]
                private DTSingles sHVG;
                [FieldSize(4, 30)]
                private DTSingles sHVN;

                [StringLength(20)]
                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }
                public bool DisplayInArchives
                {
                    get { return false; }
                    set { }
                }

                public edbProductStreamType StrType
                {
                    get { return this.streamType.Value; }
                    set { this.streamType.Value = value; }
                }
                public string PurgeTime
                {
                    get { return this.purgeSeconds.Text; }
                    set { this.purgeSeconds.Translate(value); }
                }
                public ulong CtrlSweep
                {
                    get { return this.ctrlSweep.Value; }
                    set { this.ctrlSweep.Value = value; }
                }
                [System.ComponentModel.Browsable(false)]
                public ulong CtrlTelem
                {
                    get { return 0; }
                    set { }
                }
                [System.ComponentModel.Browsable(false)]
                public DeviceEvents.TrapAndRuncount[] WaitFor { get { return null; } set { } }
                public byte ValidRunCount { get { return this.validRunCount.Value; } set { this.validRunCount.Value = value; } }
                [DictionaryEntry(1)]
                public uint ComponentFlags { get { return this.componentFlags.Value; } set { this.componentFlags.Value = value; } }
                public bool Normalize { get { return this.normalize.Value; } set { this.normalize.Value = value; } }
                public float TemperatureStd
                {
                    get { return this.tempStandardDegC.Value; }
                    set
                    {
                        this.tempStandardDegC.Value = value;
                    }
                }
                public float TemperatureBase
                {
                    get { return this.tempBaseDegC.Value; }
                    set
                    {
                        this.tempBaseDegC.Value = value;
                    }
                }
                public float PressureBase
                {
                    get { return this.presBaseKPa.Value; }
                    set
                    {
                        this.presBaseKPa.Value = value;
                    }
                }
                [ObjectID(284, Units.Category.Pressure, (byte)4)]
                public float HCDPPressure
                {
                    get { return this.presHCDPKPa.Value; }
                    set
                    {
                        this.presHCDPKPa.Value = value;
                    }
                }
                [System.ComponentModel.Browsable(false)]
                public edbCalcBase AGA5CalcMethod { get { return this.aga5Method.Value; } set { this.aga5Method.Value = value; } }
                [DictionaryEntryAttribute(5)]
                public uint CalculationFlags { get { return this.calculationFlags.Value; } set { this.calculationFlags.Value = value; } }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    App.BeginUpdate();
                    this.normalize.Value = true;
                    this.presBaseKPa.Value = 101.325f;
                    this.tempBaseDegC.Value = 15.0f;
                    this.tempStandardDegC.Value = 25.0f;
                    App.CancelUpdates();
                }
                public override string ObjectName
                {
                    get
                    {
                        string nm = this.name.Value;
                        return string.IsNullOrEmpty(nm) ? string.Format("{0} #{1}", Language.Name(547), (Ordinal + 1)) : nm;
                    }
                }
                public override PropertyState GetPropertyState(System.Reflection.PropertyInfo property)
                {
                    if (property.Name.Contains("ValidRunCount"))
                        return this.streamType.Value == edbProductStreamType.Calibration ? PropertyState.Ok : PropertyState.ReadOnly;
                    return PropertyState.Ok;
                }
				public override void Write(Stream stream)
				{
					if (this.presHCDPKPa.Value == 0) this.presHCDPKPa.Value = 101.325f;
					base.Write(stream);
				}
                public override IDeviceObject[] GetActiveChildren()
                {
                    List<IDeviceObject> ai = new List<IDeviceObject>();
                    ai.Add(this.tempStandardDegC);
                    ai.Add(this.tempBaseDegC);
                    ai.Add(this.presBaseKPa);
                    uint c = this.CalculationFlags;
                    for (int n = 0; n < 4; n++)
                    {
                        if ((c & 1) != 0)
                        {
                            switch (n)
                            {
                                case 0: ai.Add(this.sZAirAtPbTb); break;
                                case 1: ai.Add(this.sIdealGasMolarVolumeAtPbTb); break;
                                case 2: ai.Add(this.sDeltaHforLiquidWater); break;
                                case 3: ai.Add(this.sHeatOfVaporizationOfWater); break;
                            }
                        }
                        c >>= 1;
                    }
                    if ((this.CalculationFlags & (1 << 20 )) != 0) ai.Add(this.presHCDPKPa);
                    return ai.ToArray();
                }

                public void CalculateStatics(Hybrid.ComponentProperties pivots)
                {
                    _calcStatics(this, pivots);
                }
                public override string ToString() { return this.ObjectName; }
                protected static void _calcStatics(Record rec, Hybrid.ComponentProperties pivots)
                {
                    const float R = 8.314472f;
                    float[] heatvap = { 0.0f, 4.1643f, 6.4598f, 10.123f, 10.428f, 2.1608f, 5.1171f, 3.4095f, 4.2313f, 3.3599f, 12.386f, 11.933f, 13.843f, 13.721f, 15.565f, 17.463f, 19.391f, 21.3f, 23.232f, 3.8471f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 5.9219f, 9.6578f, 4.8285f, 5.5077f };

                    int n;
                    float[] sensible = new float[MAX_CMP_PIVOTS];
                    float[] deltaHVG = new float[MAX_CMP_PIVOTS];
                    float[] deltaHVN = new float[MAX_CMP_PIVOTS];
                    float tempStd = rec.tempStandardDegC.Value;
                    float tempBase = rec.tempBaseDegC.Value;
                    float BasePress = rec.presBaseKPa.Value;
                    float TK_std = tempStd + 273.15f;
                    float TK_base = tempBase + 273.15f;
                    float TK_base2 = TK_base * TK_base;
                    float TK_base3 = TK_base * TK_base * TK_base;
                    float hCO2 = ((IMoleComponentAGA5)pivots.Properties[2]).Enthalpy;
                    float hH2O = ((IMoleComponentAGA5)pivots.Properties[5]).Enthalpy;
                    float tp = -0.1257f + 5.91e-4f * TK_base - 6.62e-7f * (TK_base * TK_base);
                    rec.sZAirAtPbTb.Value = 1.0f + tp * BasePress / (R * TK_base);
                    rec.sIdealGasMolarVolumeAtPbTb.Value = R * (TK_base / BasePress);
                    rec.sDeltaHforLiquidWater.Value = -75.29f * (TK_std - TK_base);

                    if (TK_base < 288.15f)
                        rec.sHeatOfVaporizationOfWater.Value = 45.074f + (TK_base - 273.15f) * (-0.0427333f);
                    else
                        rec.sHeatOfVaporizationOfWater.Value = 44.433f + (TK_base - 288.15f) * (-0.0417f);

                    for (n = 0; n < MAX_CMP_PIVOTS; n++)
                    {
                        IMoleComponentAGA5 cmp = pivots.Properties[n] as IMoleComponentAGA5;
                        float virial = cmp._2ndVirialCoefficients[0] + cmp._2ndVirialCoefficients[1] * TK_base + cmp._2ndVirialCoefficients[2] * TK_base2 + cmp._2ndVirialCoefficients[3] * TK_base3;
                        rec.sZBase[n] = (float)Math.Pow((double)Math.Abs(virial * BasePress / (R * TK_base)), 0.5);
                        rec.sGPM[n] = heatvap[n] / 379.3f * 1000.0f;
                    }

                    float dT = TK_base - TK_std;
                    float dT2 = (tempBase * tempBase - tempStd * tempStd) / 2.0f;
                    float dT3 = (tempBase * tempBase * tempBase - tempStd * tempStd * tempStd) / 3.0f;
                    for (n = 0; n < MAX_CMP_PIVOTS; n++)
                    {
                        IMoleComponentAGA5 cmp = pivots.Properties[n] as IMoleComponentAGA5;
                        sensible[n] = cmp.HeatGas[0] * R * dT + cmp.HeatGas[1] * 0.01f * R * dT2 + cmp.HeatGas[2] * 1e-5f * R * dT3;
                    }

                    float sensible9 = sensible[9];
                    float sensible5 = sensible[5];
                    float sensible2 = sensible[2];
                    float sensible29 = sensible[29];
                    for (n = 0; n < MAX_CMP_PIVOTS; n++)
                    {
                        IMoleComponentAGA5 cmp = pivots.Properties[n] as IMoleComponentAGA5;
                        float part0 = cmp.Stoichiometrics[0] * sensible9;
                        float part2 = cmp.Stoichiometrics[2] * sensible2;
                        float part3 = cmp.Stoichiometrics[3] * sensible29;
                        deltaHVN[n] = -sensible[n] + part0 + cmp.Stoichiometrics[1] * sensible5 + part2 + part3;
                        deltaHVG[n] = -sensible[n] + part0 + cmp.Stoichiometrics[1] * rec.sDeltaHforLiquidWater.Value + part2 + part3;
                    }

                    for (n = 0; n < MAX_CMP_PIVOTS; n++)
                    {
                        IMoleComponentAGA5 cmp = pivots.Properties[n] as IMoleComponentAGA5;
                        bool noHeatingValue = n == 1 || n == 2 || n == 19 || n == 20;
                        float nCO2 = cmp.Stoichiometrics[2];
                        float nH2O = cmp.Stoichiometrics[1];
                        float hGross = Math.Abs(nCO2 * hCO2 + nH2O * (hH2O - 44.016f) - cmp.Enthalpy);
                        float hNet = Math.Abs(nCO2 * hCO2 + nH2O * hH2O - cmp.Enthalpy);
                        if (n == 6)
                        {
                            float stoich = ((IMoleComponentAGA5)pivots.Properties[6]).Stoichiometrics[3];
                            float enthalpy = ((IMoleComponentAGA5)pivots.Properties[29]).Enthalpy;
                            float extra = Math.Abs(stoich * enthalpy);
                            hGross += extra;
                            hNet += extra;
                        }
                        float hvg = hGross - 0.001f * deltaHVG[n];
                        float hvn = hNet - 0.001f * deltaHVN[n];
                        if (noHeatingValue) hvg = hvn = 0.0f;

                        rec.sHVG[n] = hvg / rec.sIdealGasMolarVolumeAtPbTb.Value;
                        rec.sHVN[n] = hvn / rec.sIdealGasMolarVolumeAtPbTb.Value;
                    }
                }
            }
        }

        #region GPA
        private partial class ProductStreamGPA : DeviceSection, IProductStreams
        {
            internal const int Sz = 844; // 4 + 10 * 84
            [ObjectID(234)]
            [DeviceArray(typeof(Record), MAX_STREAMS, true, true, true)]
            [InheritLvlUp]
            private DTArray<IProductStream> items;

            public TDeviceArray<IProductStream> Array { get { return items; } }

            public ProductStreamGPA(IDeviceApplication pIApp)
                : base(pIApp, 234, SectionCode.Setup_Streams, 27u)
            {
            }
            public override ushort AccessSize(int recordCount)
            {
                return (ushort)(4 + recordCount * Record.Sz);
            }

            public override void XRef(IDeviceObject pIObj)
            {
                Hybrid.ComponentProperties pivots = this.App[SectionCode.Setup_Pivot_Table] as Hybrid.ComponentProperties;

                for (int n = 0; n < this.items.Count; n++)
                {
                    Record rec = this.items[n] as Record;
                    rec.CalculateStatics(pivots);
                }
            }
            public partial class Record : DeviceObject, IHybridProductStream
            {
                internal const int Sz = 84;
                [FieldSize(2, 19)]
                private DTANSIString name;

                [BitField(1)]
                private DTBitFields<ushort> miscFlags;

                private DTUInt64 ctrlSweep;
                private DTUInt16TimerSeconds purgeSeconds;
                private DTEnum<edbProductStreamType> streamType;
                private DTByte validRunCount;
                private DTUInt32 componentFlags;
                private DTUInt32 calculationFlags;

                private DTSingle tempStandardDegC;
                private DTSingle tempBaseDegC;

                [ObjectID(271)]
                private DTSingle presBaseKPa;
                private DTSingle presHCDPKPa;
                private DTEnum<UnitSystem> unitSystem;

                [FieldSize(1, 1)]
                private DTBytes spare1;

                private DTBoolean normalize;

                [FieldSize(1, 1)]
                private DTBytes spare2;

                private DTSingle Xw;

                [StringLength(20)]
                public string Name
                {
                    get { return this.name.Value; }
                    set { this.name.Value = value; }
                }
                public bool DisplayInArchives
                {
                    get { return this.miscFlags[0] != 0; }
                    set { this.miscFlags[0] = (value) ? 1u : 0u; }
                }

                public edbProductStreamType StrType
                {
                    get { return this.streamType.Value; }
                    set { this.streamType.Value = value; }
                }
                public string PurgeTime
                {
                    get { return this.purgeSeconds.Text; }
                    set { this.purgeSeconds.Translate(value); }
                }
                public ulong CtrlSweep
                {
                    get { return this.ctrlSweep.Value; }
                    set { this.ctrlSweep.Value = value; }
                }
                [System.ComponentModel.Browsable(false)]
                public ulong CtrlTelem
                {
                    get { return 0; }
                    set { }
                }
                [System.ComponentModel.Browsable(false)]
                public DeviceEvents.TrapAndRuncount[] WaitFor { get { return null; } set { } }
                public byte ValidRunCount { get { return this.validRunCount.Value; } set { this.validRunCount.Value = value; } }
                [DictionaryEntry(1)]
                public uint ComponentFlags { get { return this.componentFlags.Value; } set { this.componentFlags.Value = value; } }
                public bool Normalize { get { return this.normalize.Value; } set { this.normalize.Value = value; } }
                [System.ComponentModel.Browsable(false)]
                public float TemperatureStd
                {
                    get { return this.tempStandardDegC.Value; }
                    set
                    {
                        this.tempStandardDegC.Value = value;
                    }
                }
                public float TemperatureBase
                {
                    get { return this.tempBaseDegC.Value; }
                    set
                    {
                        this.tempBaseDegC.Value = value;
                    }
                }
                public float PressureBase
                {
                    get { return this.presBaseKPa.Value; }
                    set
                    {
                        this.presBaseKPa.Value = value;
                    }
                }
                [ObjectID(284, Units.Category.Pressure, (byte)4)]
                public float HCDPPressure
                {
                    get { return this.presHCDPKPa.Value; }
                    set
                    {
                        this.presHCDPKPa.Value = value;
                    }
                }
                [System.ComponentModel.Browsable(false)]
                public UnitSystem UnitSystem { get { return this.unitSystem.Value; } set { this.unitSystem.Value = value; } }
                [DictionaryEntryAttribute(5)]
                public uint CalculationFlags { get { return this.calculationFlags.Value; } set { this.calculationFlags.Value = value; } }

                public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi)
                    : base(pIObj, objId, ofs, idx, fi)
                {
                    App.BeginUpdate();
                    this.normalize.Value = true;
                    this.presBaseKPa.Value = 101.325f;
                    this.tempBaseDegC.Value = 15.0f;
                    this.tempStandardDegC.Value = 25.0f;
                    App.CancelUpdates();
                }
            }
        }
        #endregion
    }
}
