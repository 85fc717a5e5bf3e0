/*
 * Periodic sample results are stored as fixed 44-byte records, each read and written through a
 * typed view picked from the data type of the matching sampling setup entry. XRef attaches either
 * an analog view, a discrete view or no view, and Read, Write and GetActiveChildren then pass
 * through to that view or fall back to a raw byte buffer. Every view is built on the record's own
 * parent, object ID, byte offset and ordinal, so it covers the same bytes as the record it
 * replaces. Display names come from the Setup_Periodic_Sampling section, looked up by the record's
 * ordinal.
 */
using System;
using System.IO;

namespace Mibedor.Devices.Hardware.ClassE
{
   partial class Hybrid
   {
      private partial class PeriodicSampleResults : DeviceSection
      {
         public override IDeviceObject[] GetActiveChildren() {
            return base.GetActiveChildren();
         }

         /// <summary>
         /// One result slot whose contents change shape with the configured variable's type. XRef
         /// must be given the setup entry for the same ordinal, or the view will not match the
         /// stored bytes.
         /// </summary>
         private class Record : DeviceObject, IDeviceMorph
         {
            internal const int Sz = 44;

            //  highest data type code that is tracked as a discrete value
            private const uint MAX_DISCRETE_TYPE_CODE = 7;

            /// <summary>
            /// The raw buffer is the same 44 bytes as the record, so a slot with no typed view
            /// still takes up its full place in the stream.
            /// </summary>
            [FieldSize(1, 44)]
            private DTBytes buffer;

            /// <summary>
            /// A single-element holder for the current view. The array itself is null until XRef
            /// runs, and a null element means the raw buffer is in use.
            /// </summary>
            public IDeviceObject[] objs = null;

            public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}

            /// <summary>
            /// Gives the analog or discrete view, or null both before XRef and for types that have
            /// no view.
            /// </summary>
            public object MorphedObject {
               get { return objs != null ? objs[0] : null; }
            }

            public override string ObjectName {
               get
               {
                  IPeriodSamples samples = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                  // The record's ordinal doubles as an index into the sampling setup list, so
                  // results and setup entries must stay in the same order.
                  return Ordinal < samples.Array.Count ? samples.Array[Ordinal].ObjectName : Language.Name(244);
               }
            }

            public override string ObjectPath {
               get
               {
                  IPeriodSamples samples = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                  return samples.Array[Ordinal].ObjectPath;
               }
            }

            /// <summary>
            /// XRef must have run first, because objs is null until it does.
            /// </summary>
            public override void Read(Stream stream) {
               if (objs[0] != null)
                  objs[0].Read(stream); else
                  buffer.Read(stream);
            }

            public override void Write(Stream stream) {
               if (objs[0] != null)
                  objs[0].Write(stream); else
                  buffer.Write(stream);
            }

            public override IDeviceObject[] GetActiveChildren() {
               // Only a typed view has children; raw-byte records and records not yet
               // cross-referenced give null.
               return objs != null && objs[0] != null ? objs[0].GetActiveChildren() : null;
            }

            /// <summary>
            /// Calling this again after the setup changes swaps the view only when the kind
            /// changes, for example discrete to analog, and keeps it otherwise.
            /// </summary>
            public void XRef(IPeriodSample config) {
               if (objs == null) objs = new IDeviceObject[1];

               // The data type comes from the setup entry's variable attribute, resolved through
               // that entry's application rather than this record's.
               edbDataTypeCode dataType = config.App.GetDataType(config.Variable.Attribute);
               // Type codes up to 7 are discrete. Complex and Invalid have no typed view, so raw
               // bytes are used. All other types are analog.
               if ((uint)dataType <= MAX_DISCRETE_TYPE_CODE) {
                  // The existing view is kept when it is already the right kind, so its data
                  // survives.
                  if (objs[0] == null || !(objs[0] is RecordDiscrete))
                     objs[0] = new RecordDiscrete(Parent, ObjectID, ByteOffset, Ordinal, null);
               } else if (dataType == edbDataTypeCode.Complex || dataType == edbDataTypeCode.Invalid) {
                  // Dropping the view here sends later Read and Write calls to the raw buffer, and
                  // any values held by the previous view are no longer reachable through this
                  // record.
                  objs[0] = null;
               } else {
                  if (objs[0] == null || !(objs[0] is RecordAnalog))
                     objs[0] = new RecordAnalog(Parent, ObjectID, ByteOffset, Ordinal, null);
               }
            }

            public override string ToString() {
               return ObjectName;
            }

            /// <summary>
            /// Analog view holding the latest, lowest and highest values, each with its timestamp,
            /// plus an accumulated total and a sample count from which Average is derived.
            /// </summary>
            private class RecordAnalog : DeviceObject, IPeriodAnalogR
            {
               [ObjectID(13)]
               private DTSingle currentValue;
               [ObjectID(305)]
               private DTTimestamp currentTs;
               [ObjectID(14)]
               private DTSingle minimumValue;
               [ObjectID(15)]
               private DTTimestamp minimumTs;
               [ObjectID(16)]
               private DTSingle maximumValue;
               [ObjectID(17)]
               private DTTimestamp maximumTs;
               [ExtendedField(false, new object[] { 20, edbDataTypeCode.Average, 18, edbDataTypeCode.Accum })]
               private DTDecimal accum;
               [ObjectID(19)]
               private DTUInt64 sampleCount;

               public RecordAnalog(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}

               public float Current {
                  get { return currentValue.Value; }
               }

               public string CurrentTS {
                  get { return currentTs.ToString(); }
               }

               public float Minimum {
                  get { return minimumValue.Value; }
               }

               public string MinimumTS {
                  get { return minimumTs.ToString(); }
               }

               public float Maximum {
                  get { return maximumValue.Value; }
               }

               public string MaximumTS {
                  get { return maximumTs.ToString(); }
               }

               public decimal Accum {
                  get { return accum.Value; }
               }

               public ulong SampleCount {
                  get { return sampleCount.Value; }
               }

               /// <summary>
               /// Average divides the accumulated total by the sample count; for example, a total
               /// of 12.5 over 5 samples gives 2.5.
               /// </summary>
               public decimal Average {
                  // 0 while the sample count is zero.
                  get { return sampleCount.Value == 0 ? 0m : decimal.Divide(accum.Value, Convert.ToDecimal(sampleCount)); }
               }

               public override string ObjectName {
                  get
                  {
                     IPeriodSamples samples = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                     // Ordinals past the configured samples fall back to a generic name.
                     return Ordinal < samples.Array.Count ? samples.Array[Ordinal].ObjectName : Language.Name(244);
                  }
               }

               public override string ToString() {
                  return ObjectName;
               }
            } // RecordAnalog

            /// <summary>
            /// Discrete view holding the latest value and timestamps for the latest, off and on
            /// events, plus a transition count and separate tick counters for elapsed, off and on
            /// time.
            /// </summary>
            private class RecordDiscrete : DeviceObject, IPeriodDiscreteR
            {
               [ObjectID(13)]
               private DTSingle currentValue;
               [ObjectID(519)]
               private DTTimestamp currentTs;
               [ObjectID(520)]
               private DTTimestamp offTS;
               [ObjectID(521)]
               private DTTimestamp onTS;
               [ObjectID(522)]
               private DTUInt32 transitionCount;
               [ObjectID(523)]
               private DT10HzTimer elapsedTicks;
               [ObjectID(524)]
               private DT10HzTimer offTicks;
               [ObjectID(525)]
               private DT10HzTimer onTicks;

               public RecordDiscrete(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) : base(pIObj, objId, ofs, idx, fi) {}

               public float Current {
                  get { return currentValue.Value; }
               }

               public string CurrentTS {
                  get { return currentTs.ToString(); }
               }

               public string OffTS {
                  get { return offTS.ToString(); }
               }

               public string OnTS {
                  get { return onTS.ToString(); }
               }

               public uint TransitionCount {
                  get { return transitionCount.Value; }
               }

               public ulong ElapsedTicks {
                  get { return elapsedTicks.Value; }
               }

               public ulong OffTicks {
                  get { return offTicks.Value; }
               }

               public ulong OnTicks {
                  get { return onTicks.Value; }
               }

               public override string ObjectName {
                  get
                  {
                     IPeriodSamples samples = App[SectionCode.Setup_Periodic_Sampling] as IPeriodSamples;
                     // Same ordinal lookup and fallback name as the analog view, so both views of
                     // one slot show the same name.
                     return Ordinal < samples.Array.Count ? samples.Array[Ordinal].ObjectName : Language.Name(244);
                  }
               }

               public override string ToString() {
                  return ObjectName;
               }
            } // RecordDiscrete
         } // Record
      } // PeriodicSampleResults
   } // Hybrid
}
