/*
 * Maps the core runtime results section onto a sequence of typed device fields, each tagged with
 * an object ID and, for arrays, an element count and the setup section it refers to. Field order
 * and sizes set the layout, so they must stay in step with Sz. The Stats1–Stats3 getters expose
 * the first three analysis blocks to callers.
 */
namespace Mibedor.Devices.Hardware.ClassF
{
	partial class HybridX
	{
		partial class CoreResults : DeviceSection, ICoreResultsF
		{
			/// <summary>
			/// Field sizes laid out below must add up to this 1556-byte total, so any field change
			/// means updating it.
			/// </summary>
			internal const int Sz = 0x614; // 1556

			/// <summary>
			/// There are four analysis statistics blocks, but only the first three have public
			/// getters below.
			/// </summary>
			[ObjectID(914)]
			DTVMachine analysisStats1;
			[ObjectID(915)]
			DTVMachine analysisStats2;
			[ObjectID(916)]
			DTVMachine analysisStats3;
			[ObjectID(917)]
			DTVMachine analysisStats4;

			[ObjectID(62)]
			DTUInt32 timestamp;
			[ObjectID(72)]
			DTSingle boardTempC;
			[ObjectID(71)]
			DTSingle boardTempF;
			[ObjectID(925)]
			DTSingle vReference;
			[ObjectID(926)]
			DTSingle vBattery;
			[ObjectID(424)]
			DTByte bypassFlags;
			[ObjectID(425)]
			DTByte haltFlags;
			/// <summary>
			/// Two spare bytes keep lockoutFlags on a 4-byte boundary after the two flag bytes.
			/// </summary>
			DTUInt16 spare;
			[ObjectID(426)]
			DTUInt32 lockoutFlags;
			[ObjectID(114)]
			DTUInt32 haltExitTmout1kHz;
			[ObjectID(116)]
			DTUInt32 bypassExitTmoutk1Hz;

			/// <summary>
			/// Holds 64 alarm statistics entries, tied to the alarm setup section.
			/// </summary>
			[ObjectID(225)]
			[DeviceArray(typeof(DTAlarmStats), 64, false, false, false)]
			[CrossReference(SectionCode.Setup_Alarms)]
			DTArray<IAlarmResultX> alarmStats;

			/// <summary>
			/// FieldSize gives element size and count, so 4 × 70 yields 280 bytes of gate values.
			/// </summary>
			[ObjectID(526)]
			[FieldSize(4, 70)]
			[CrossReference(SectionCode.Setup_Logic_Diagrams)]
			DTSingles gates;

			[DeviceArray(typeof(DTStreamQueueItem), 20, false, false, false)]
			DTArray<IStreamQueueItem> analysisQueue;
			[FieldSize(1, 20)]
			DTBytes analysisCmds;
			/// <summary>
			/// Each of these is stored as a 64-bit bit set.
			/// </summary>
			[ObjectID(66)]
			DTBits<ulong> discreteIns;
			[ObjectID(67)]
			DTBits<ulong> discreteOuts;
			/// <summary>
			/// Each of these holds 32 four-byte values, taking 128 bytes.
			/// </summary>
			[ObjectID(75)]
			[FieldSize(4, 32)]
			[CrossReference(SectionCode.Setup_Analog_Input)]
			DTSingles analogIns;
			[ObjectID(76)]
			[FieldSize(4, 32)]
			[CrossReference(SectionCode.Setup_Analog_Output)]
			DTSingles analogOuts;
			[ObjectID(77)]
			[FieldSize(4, 16)]
			[CrossReference(SectionCode.Setup_Frequency_Input)]
			DTSingles frequencyIns;
			[ObjectID(78)]
			[FieldSize(4, 16)]
			[CrossReference(SectionCode.Setup_Frequency_Output)]
			DTSingles frequencyOuts;

			[ObjectID(442)]
			[DeviceArray(typeof(DTMasterPollStatus), 12, CountSerializationType.None, false, false)]
			DTArray<IMasterPollStats> pollStats;

			/// <summary>
			/// A 256-byte raw block closes the layout.
			/// </summary>
			[FieldSize(1, 256)]
			DTBytes datablob;

			/// <summary>
			/// Each getter returns its DTVMachine field typed as IAnalysisRuntimeX.
			/// </summary>
			public IAnalysisRuntimeX Stats1 
			{
				get { return analysisStats1; }
			}

			public IAnalysisRuntimeX Stats2
			{
				get { return analysisStats2; }
			}

			public IAnalysisRuntimeX Stats3
			{
				get { return analysisStats3; }
			}
		}
	};
}
