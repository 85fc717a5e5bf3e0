/*
 * Holds up to 64 periodic sampling result records of 44 bytes each and shapes each record to match
 * its sampling configuration. The section's XRef sizes the array to the Setup_Periodic_Sampling
 * list and passes each configuration to the record at the same index. That record picks an analog
 * layout, a discrete layout or none, based on the data type of the sampled variable. The chosen
 * layout then reads, writes and lists the children for the record; with none chosen, the raw
 * 44-byte buffer is read and written instead.
 */
using System;
using System.Linq;
using System.Reflection;
using System.IO;

namespace Mibedor.Devices.Hardware.ClassF
{
	partial class HybridX
	{
		//------------------------------------------------------------------------------
		class PeriodicResults : DeviceSection
		{
			private class Record : DeviceObject, IDeviceMorph
			{
				class RecordAnalog : DeviceObject, IPeriodAnalogR
				{
					[ObjectID(13)]
					DTSingle currentValue;
					[ObjectID(305)]
					DTTimestamp currentTs;
					[ObjectID(14)]
					DTSingle minimumValue;
					[ObjectID(15)]
					DTTimestamp minimumTs;
					[ObjectID(16)]
					DTSingle maximumValue;
					[ObjectID(17)]
					DTTimestamp maximumTs;
					[ExtendedField(false, 20, edbDataTypeCode.Average, 18, edbDataTypeCode.Accum)]
					DTDecimal accum;
					[ObjectID(19)]
					DTUInt64 sampleCount;

					public float Current { get { return currentValue.Value; } }
					public string CurrentTS { get { return currentTs.ToString(); } }
					public float Minimum { get { return minimumValue.Value; } }
					public string MinimumTS { get { return minimumTs.ToString(); } }
					public float Maximum { get { return maximumValue.Value; } }
					public string MaximumTS { get { return maximumTs.ToString(); } }
					public decimal Accum { get { return accum.Value; } }
					public UInt64 SampleCount { get { return sampleCount.Value; } }
					/// <summary>
					/// Average is accumulated total divided by sample count, or 0 while the count is zero.
					/// </summary>
					public decimal Average { get { return sampleCount.Value == 0 ? 0m : decimal.Divide(accum.Value, Convert.ToDecimal(sampleCount)); } }

					public RecordAnalog(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
					{
					}

					public override string ObjectName
					{
						get
						{
							IPeriodSamples ip = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
							// Falls back to the name for id 244 when the sample list is too short
							// for this Ordinal; record 5 with only 3 configured samples gets the
							// fallback.
							return Ordinal < ip.Array.Count ? ip.Array[Ordinal].ObjectName : Language.Name(244); 
						}
					}
					public override string ToString()
					{
						return ObjectName;
					}
				}

				/// <summary>
				/// Discrete layout used for Boolean and enum variables, holding a transition count,
				/// DT10HzTimer tick counters and on, off and current timestamps.
				/// </summary>
				class RecordDiscrete : DeviceObject, IPeriodDiscreteR
				{
					[ObjectID(13)]
					DTSingle currentValue;

					[ObjectID(519)]
					DTTimestamp currentTs;

					[ObjectID(520)]
					DTTimestamp offTS;

					[ObjectID(521)]
					DTTimestamp onTS;
					[ObjectID(522)]
					DTUInt32 transitionCount;
					[ObjectID(523)]
					DT10HzTimer elapsedTicks;
					[ObjectID(524)]
					DT10HzTimer offTicks;
					[ObjectID(525)]
					DT10HzTimer	onTicks;

					public float Current { get { return currentValue.Value; } }
					public string CurrentTS { get { return currentTs.ToString(); } }
					public string OffTS { get { return offTS.ToString(); } }
					public string OnTS { get { return onTS.ToString(); } }
					public UInt32 TransitionCount { get { return transitionCount.Value; } }
					public UInt64 ElapsedTicks { get { return elapsedTicks.Value; } }
					public UInt64 OffTicks { get { return offTicks.Value; } }
					public UInt64 OnTicks { get { return onTicks.Value; } }

					public RecordDiscrete(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
					{
					}
					public override string ObjectName
					{
						get
						{
							IPeriodSamples ip = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
							return Ordinal < ip.Array.Count ? ip.Array[Ordinal].ObjectName : Language.Name(244);
						}
					}
					public override string ToString()
					{
						return ObjectName;
					}
				}

				/// <summary>
				/// Record size in bytes; PeriodicResults.Sz and AccessSize also use 44, so all
				/// three must agree.
				/// </summary>
				internal const int Sz = 44;
				[FieldSize(1, 44)]
				DTBytes buffer;

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi) : base(pIObj, objId, ofs, idx, fi)
				{
				}

				/// <summary>
				/// The chosen layout, or null before the first XRef or when the data type has no
				/// layout.
				/// </summary>
				public object MorphedObject { get { return objs != null ? objs[0] : null; }}

				//only use the first item
				public IDeviceObject[] objs = null;

				public override string ObjectName
				{
					get
					{
						IPeriodSamples ip = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
						return ip.Array[Ordinal].ObjectName;
					}
				}

				public override string ObjectPath
				{
					get
					{
						IPeriodSamples ip = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
						return ip.Array[Ordinal].ObjectPath;
					}
				}

				public override void Read(Stream stream)
				{
					// A null slot reads into the raw 44-byte buffer instead of a typed layout.
					if (objs[0] != null)
						objs[0].Read(stream);
					else
						buffer.Read(stream);
				}

				public override void Write(Stream stream)
				{
					if (objs[0] != null)
						objs[0].Write(stream);
					else
						buffer.Write(stream);
				}

				public override IDeviceObject[] GetActiveChildren()
				{
					// Returns null rather than an empty array when no layout has been chosen.
					return objs != null && objs[0] != null ? objs[0].GetActiveChildren() : null;
				}
				public void XRef(IPeriodSample config)
				{
					// Only the first slot of objs is ever used.
					if (objs == null) objs = new IDeviceObject[1];
					switch (config.App.GetDataType(config.Variable.Attribute))
					{
						case edbDataTypeCode.Boolean: 
						case edbDataTypeCode.Enum: 
						case edbDataTypeCode.Enum32: 
							// An existing discrete layout is kept on a repeated XRef, while any
							// other layout is replaced with a new one.
							if (objs[0] == null || !(objs[0] is RecordDiscrete))
							{
								// Built on the record's own Parent, ObjectID, ByteOffset and
								// Ordinal, so it addresses the same bytes as the record.
								objs[0] = new RecordDiscrete(Parent, ObjectID, ByteOffset, Ordinal, null);
							}
							break;

						case edbDataTypeCode.Complex:
						case edbDataTypeCode.Invalid:
							// Complex and Invalid types get no layout, so Read and Write fall back
							// to the raw buffer.
							objs[0] = null;
							break;
						default:
							if (objs[0] == null || !(objs[0] is RecordAnalog))
							{
								objs[0] = new RecordAnalog(Parent, ObjectID, ByteOffset, Ordinal, null);
							}
							break;
					}
				}
				public override string ToString()
				{
					return ObjectName;
				}
			};

			/// <summary>
			/// 64 records of 44 bytes, 2816 bytes in all.
			/// </summary>
			internal const int Sz = 64 * 44;
			[ObjectID(237)]
			[DeviceArray(typeof(Record), 64, false, true, false)]
			[InheritLvlUp]
			[CrossReference(SectionCode.Setup_Periodic_Sampling)]
			DTArray<Record> items;

			public PeriodicResults(IDeviceApplication pIApp) : base(pIApp, 237, SectionCode.Results_Periodic_Sampling, 0x042, 0)
			{
			}
			public override void XRef(IDeviceObject pIObj)
			{
				// Runs on a null trigger or on a change coming from the sampling setup section;
				// changes from any other section are ignored.
				if (pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Periodic_Sampling)
				{
					IPeriodSamples ps = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;

					// With no sampling section the count drops to 0 and the loop does nothing.
					items.Count = ps != null  ? ps.Array.Count : 0;
					for (int i = 0; i < items.Count; i++)
						items[i].XRef(ps.Array[i]);
				}
			}
			public override ushort AccessSize(int recordCount)
			{
				// Bytes needed for a partial access; 3 records give 132.
				return (ushort)(recordCount * 44);
			}

			public override IDeviceObject[] GetActiveChildren()
			{
				return base.GetActiveChildren();
			}
		}
	}
}
