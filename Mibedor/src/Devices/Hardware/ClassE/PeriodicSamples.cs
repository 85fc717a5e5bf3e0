/*
 * Describes a section of up to 64 periodic sample records of 10 bytes each, pairing a variable
 * with a trigger-and-interval event and a clearing event. Each record takes its display name and
 * object path from its variable when one is set.
 */
using System;
using System.Reflection;

using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Utilities;
using static Mibedor.Devices.Utilities.LogicalLayout;

namespace Mibedor.Devices.Hardware.ClassE
{
    internal partial class Hybrid
    {
		// class PeriodicSamples
        private class PeriodicSamples : DeviceSection, IPeriodSamples
        {
			/// <summary>
			/// Image size for all 64 records, 4 + 64 × 10 = 644, the same as AccessSize(64).
			/// </summary>
			internal const int Sz = 644;

            [DeviceArray(typeof(Record), 64, true, true, true)]
            [InheritLvlUp]
            [ObjectID(226)]
            [AddByKeyOnly]
            DTArray<IPeriodSample> items;

            public TDeviceArray<IPeriodSample> Array { get { return items; } }

			public PeriodicSamples(IDeviceApplication pIApp)
				: base(pIApp, 226, SectionCode.Setup_Periodic_Sampling, 20, 0)
            {}

            /// <summary>
            /// Returns AccessSize as a function of record count (ClassD II 2012)
            /// </summary>
            /// <param name="recordCount"></param>
            /// <returns></returns>
            public override ushort AccessSize(int recordCount)
            {
                // Four header bytes plus 10 bytes per sample record.
                return (ushort)(4 + 10 * (recordCount));
            }

			// Record
			private class Record : DeviceObject, IPeriodSample
			{
				internal const int Sz = 10;

				/// <summary>
				/// Ten bytes per record in all: a variable, a trigger with interval, a clearing
				/// trigger and one spare byte.
				/// </summary>
				DTVariableAttribute va;
				DeviceEvents.TrapAndInterval trigger;
				DeviceEvents.TrapOnly clear;
                DTByte spare;

				/// <summary>
				/// Setters translate into the existing fields instead of reassigning them, so the
				/// record keeps its own objects.
				/// </summary>
				public IVariableAttribute Variable { get { return va; } set { va.Translate(value); } }
				public DeviceEvents.TrapAndInterval WaitFor { get { return trigger; } set { trigger.Translate(value); } }
                public DeviceEvents.TrapOnly ClearOn { get { return clear; } set { clear.Translate(value); } }

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, FieldInfo fi)
					: base(pIObj, objId, ofs, idx, fi)
                {}

                public override string ObjectName
				{
					get
					{
						// A sample is named and pathed after its variable when one is set.
						if (va != null)
							return va.ObjectName;
						else
							return string.Format("{0} #{1}", Language.Name((int)Language.dictionary.Periodic_Sampling_Periodic_Sample, App), Ordinal+1);
					}
				}

                public override string ObjectPath
                {
                    get
                    {
                        // The path is the section name, the path separator and the variable's own
                        // path.
                        if (va != null) return string.Format("{0}{1}{2}", this.Section.ObjectName, DeviceObject.PathSeparator, 
                            va.ObjectPath);
                        else return base.ObjectPath;
                    }
                }

                public override string ToString()
				{
					return ObjectName;
				}

			}
		}
	}
}
