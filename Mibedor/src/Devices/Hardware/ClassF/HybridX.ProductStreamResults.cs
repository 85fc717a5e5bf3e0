/*
 * Holds the computed results for each product stream as a fixed block of record slots. The number
 * of active slots follows the stream setup section. XRef copies that section's stream count into
 * the result array, and each record names itself after the matching stream.
 */
using System;
using System.Linq;
namespace Mibedor.Devices.Hardware.ClassF
{
	partial class HybridX
	{
		partial class ProductStreamResults : DeviceSection
		{
			/// <summary>
			/// Aka <c>sizeof(computeResults_t)</c>
			/// </summary>
			public const int Sz = 16680; 

			/// <summary>
			/// The 10 here times Record.Sz (1668) equals the section Sz of 16680.
			/// </summary>
			[ObjectID(239), DeviceArray(10, false, true, false), InheritLvlUp]
			private DTArray<Record> items;

			public ProductStreamResults(IDeviceApplication pIApp) : 
				base(pIApp, 239, SectionCode.Results_Stream, 37, 0)
			{
			}

			public override void XRef(IDeviceObject pIObj)
			{
				// A null object or a change in the stream setup section resyncs the count; changes
				// in any other section are ignored.
				if(pIObj == null || pIObj.Section.SectionID == SectionCode.Setup_Streams)
				{
					var ps = App[SectionCode.Setup_Streams] as IProductStreams;
					items.Count = ps.Array.Count;
				}
			}
			public partial class Record : DeviceObject
			{
				public const int Sz = 1668;
					[ObjectID(623), DeviceArray(50, false, false, false)]
					private DTArray<DTRawComponent> rawData; //from streams
					[ObjectID(624)]
					private DTTimestamp nTimestamp;
					[ObjectID(298)]
					private DTSingle componentTotal;
					[ObjectID(560), DeviceArray(50, CountSerializationType.None, false, false)]
					private DTArray<DTSingle> components;//ByHybridX calculations
					[ObjectID(643)]
					private DTGPAResults gpaResults;
					[ObjectID(874)]
					private DTISOResults primary;
					[ObjectID(875)]
					private DTISOResults secondary;
					[ObjectID(644), DeviceArray(50, CountSerializationType.None, false, false)]
					private DTArray<DTSingle> dLVFrac;
					[ObjectID(645), DeviceArray(50, CountSerializationType.None, false, false)]
					private DTArray<DTSingle> dWTFrac;
					[ObjectID(383)]
					private DTSingle h2sRRA;

				public Record(IDeviceObject pIObj, int objId, uint ofs, int idx, System.Reflection.FieldInfo fi) :
					base(pIObj, objId, ofs, idx, fi)
				{
				}

				public override string ObjectName
				{
					get
					{
						IProductStream iPS = App.GetStream(Ordinal);
						string nm = iPS != null ? iPS.Name : null;
						// Falls back to a localized label and a one-based number, so stream
						// ordinal 0 with no name becomes "<label> #1".
						return !string.IsNullOrEmpty(nm) ? 
							nm : string.Format("{0} #{1}", Language.Name(327, App), Ordinal + 1);
					}
				}
			}

		}
	}
}
