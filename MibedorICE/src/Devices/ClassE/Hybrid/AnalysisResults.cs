/*
 * Defines the hybrid device's analysis-results section, which holds an array of result records
 * whose count is set at construction from the number of captures. The nested ComponentEvent type
 * carries one timed event: a sensor channel, an event code and a tick value, along with a
 * description. Static helpers pack and unpack one byte that holds a sensor class in its upper
 * three bits and a sensor index in its lower five.
 */
namespace Mibedor.ICE.Devices.ClassE.Hybrid
{
	using System;
	
	using Types;
	using Types.Classes;
	using Types.Interfaces;
	
	partial class Hybrid
	{
		/*
		** Hybrid Analysis Results
		*/
		partial class AnalysisResults : DeviceSection, IAnalysisResults
		{
			partial class ComponentEvent : DeviceObject, ITimedEvent
			{
				#region Constructors =====================
				/// <summary>
				/// The base receives object ID -1, offset 0 and ordinal -1, so the event is not
				/// tied to a slot in the device layout. The channel is narrowed to a byte, so only
				/// values 0–255 survive intact.
				/// </summary>
				public ComponentEvent(IDeviceObject pIObj, int pChannel, byte pCode, ushort pTm, string desc)
					: base(pIObj, -1, 0, -1, null)
				{
					channel.Value = (byte)pChannel;
					code.Value = pCode;
					ticks.Value = pTm;
					description = desc;
				}
				#endregion Constructors ==================

				#region Internal Members =================
				internal const int Sz = 4;

				private string description;
				private DTByte channel;											// Sensor Index
				[ObjectID(248)]
				private DTByte code;                                            // Obj 248: Event Code
				[ObjectID(249)]
				private DTAnalysisTicks ticks;   								// Obj 249: Ticks
				#endregion Internal Members ==============
				
				#region ITimedEvent implementation
				public byte  Code { get { return code.Value; } set { code.Value = value; } }
				public string TicksText { get { return ticks.ToString(); } set { ticks.Translate(value); } }
				public int SensorIndex { get { return channel.Value; } set { channel.Value = (byte)value; } }
				public ushort Ticks { get { return ticks.Value; } set { ticks.Value = value; } }
				/// <summary>
				/// Only codes 1 through 96 count as valid; both 0 and anything from 97 up are
				/// rejected.
				/// </summary>
				public bool  IsValid { get { return code.Value > 0 && code.Value < 97; } }
				#endregion ITimedEvent implementation
			}

			#region Constructors =====================
			public AnalysisResults(IDeviceApplication pIApp, int numCapture)
				: base(pIApp, 241, SectionCode.Result_Analysis, 69, 0)
			{
				// The record count comes straight from the caller's capture count.
				items.Count = numCapture;
			}
			#endregion Constructors ==================
			#region Internal Members =================
			internal const int SzCmp = 40;
			internal const int Sz = 4;

			[ObjectID(241)]
			[DeviceArray(typeof(Record), 0, true, true, false)]
			private DTArray<IAnalysisResult> items;
			#endregion Internal Members ==============

			#region Static members ===================
			private static edbSensorClass _convertSensorClassAndIDToClass(byte sensorClassAndID)
			{
				// The upper three bits give the class index. For example, 0x65 (binary 0110 0101)
				// shifted right by 5 gives 3.
				byte chIdx = (byte)(sensorClassAndID >> 5);
				edbSensorClass chCls = edbSensorClass.Standard;
			
				// An index past the number of names in the enum falls back to Standard rather than
				// producing an undefined enum value.
				if (chIdx < Enum.GetNames(typeof(edbSensorClass)).Length)
					chCls = (edbSensorClass)chIdx;
			
				return chCls;
			}
			private static int _convertSensorClassAndIDToSensor(byte sensorClassAndID)
			{
				// The lower five bits give the sensor index, so 0x65 yields 5.
				return (sensorClassAndID & 0x1f);
			}
			/// <summary>
			/// This is the inverse of the two decoders above. Class 3 with index 5 gives (3
			/// &lt;&lt; 5) | 5 = 0x65, and an index above 31 loses its upper bits (37 becomes 5).
			/// </summary>
			private static byte _createSensorClassAndID(edbSensorClass sCls, int sIndex)
			{
				byte newValue = (byte)sCls;

				byte fixups = (byte)(sIndex & 0x1f);
				fixups |= (byte)(newValue << 5);

				return fixups;
			}
			/// <summary>
			/// The range is inclusive at both ends, and the tick is compared as a signed int.
			/// </summary>
			private static bool _isTimeMatch(uint tick, int min, int max)
			{
				return (int)tick >= min && (int)tick <= max;
			}
			#endregion Static members ================

			#region Section Overrides ================
			public override ushort AccessSize(int recordCount)
			{
				// Each record takes 816 bytes. The result is cast to ushort, so the product must
				// stay at or below 65535, which allows at most 80 records (80 × 816 = 65280).
				return (ushort)(recordCount * 816);
			}
			#endregion Section ==========
			#region IAnalysisResults implementation
			public ReportDocumentType ReportType { get { return ReportDocumentType.Analysis; } }
			public TDeviceArray<IAnalysisResult> Array { get { return items; } }
			public IAnalysisResult GenerateCompatible(IDeviceObject iObj)
			{
				return new Record(iObj, 241, 0, -1, null);
			}
			#endregion IAnalysisResults implementation
		}
	}
}
