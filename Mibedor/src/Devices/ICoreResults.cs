/*
 * Declares a read-only snapshot of an analyzer's live state. ICoreResults holds the common fields,
 * and ICoreResultsE, ICoreResultsF and ICoreResultsPD each extend it for a different results
 * layout. ICoreResultsPD_9_8 adds to the PD layout and ICoreResultsPD_UF adds to that in turn, so
 * each level carries every member of the level below it. Apart from GetStreamState and the three
 * E-variant members that take an IAnalysisRuntime, every member is a getter.
 */
using System;

namespace Mibedor.Devices
{
    public interface ICoreResults : IDeviceObject
    {
        #region ISystemResultObject Members

        IIOResult[] AIs { get; }

        IIOResult[] AOs { get; }

        uint Alarms { get; }

        float BoardTemp { get; }

        byte[] CommandCodes { get; }

        Byte CurrentCalTbl { get; }

        Byte CurrentStream { get; }

        Byte CurrentStreamEventType { get; }

        Byte CurrentStreamRunCount { get; }

        Byte CurrentStreamRunTotal { get; }



        uint Dis { get; }

        uint Dos { get; }

        DTAnalysisTicks15 TotalTicks { get; }

        DTAnalysisTicks15 Elapsed { get; }

        uint Events { get; }

        IIOResult[] FIs { get; }

        IIOResult[] FOs { get; }

        /// <summary>
        /// This is the only method in the base contract: state for one stream is looked up by
        /// stream ID rather than exposed as an array.
        /// </summary>
        edbProductStreamState GetStreamState(int streamID);

        bool HaltCommanded { get; }

        bool Halted { get; }

        bool IsCalActive { get; }

        bool IsPurgingNext { get; }

        uint Latched { get; }

        ushort PurgeTimeRemaining { get; }

        byte PurgingStream { get; }

        byte State { get; }

        TDeviceArray<IStreamQueueItem> StreamQueue { get; }

        uint Timestamp { get; }
        #endregion
    }

    /// <summary>
    /// AnalysisStateDesc, AnalysisNameText and IsPurging each take an IAnalysisRuntime, such as
    /// AnalysisRuntime1 or AnalysisRuntime2, and return that runtime's state text, name text or
    /// purge flag.
    /// </summary>
    public interface ICoreResultsE : ICoreResults, IDeviceObject
    {
        IAnalysisRuntime AnalysisRuntime1 { get; }

        IAnalysisRuntime AnalysisRuntime2 { get; }

        string AnalysisStateDesc(IAnalysisRuntime pAna);

        string AnalysisNameText(IAnalysisRuntime pAna);


        byte BypassFlags { get; }

        /// <summary>
        /// Timeouts are text in this variant, while ICoreResultsPD exposes BypassTmout and
        /// HaltTmout as ushort and ICoreResultsF exposes BypassTimeout and HaltTimeout as uint.
        /// </summary>
        string BypassTmout { get; }

        byte HaltFlags { get; }

        string HaltTmout { get; }

        bool IsPurging(IAnalysisRuntime pAna);



        TDeviceArray<IMasterPollStats> PollStats { get; }

        DTArray<DTUInt16TimerSeconds> AlarmTimers { get; }

        ushort Lockouts { get; }



        DTBytes Datablob { get; }


        float TapeUsed { get; }

        float TapeRemaining { get; }

        float DaysLeft { get; }

        DTAnalysisTicks15 TapeAnalysisTime { get; }

        ITapeStats TapeStats1 { get; }

        ITapeStats TapeStats2 { get; }



    }

    /// <summary>
    /// Timestamp, Alarms and StreamQueue are redeclared here and hide the ICoreResults members of
    /// the same name. Through an ICoreResultsF reference, Alarms is therefore a DTArray of alarm
    /// results rather than the base uint. An implementing class must still supply the base members,
    /// for example by explicit implementation.
    /// </summary>
    public interface ICoreResultsF : ICoreResults, IDeviceObject
    {
        IAnalysisRuntimeX Stats1 { get; }

        IAnalysisRuntimeX Stats2 { get; }

        IAnalysisRuntimeX Stats3 { get; }

        IAnalysisRuntimeX Stats4 { get; }

        uint Timestamp { get; }

        float BoardTempF { get; }

        float VReference { get; }

        float VBattery { get; }



        bool Bypass { get; }

        uint BypassTimeout { get; }

        bool Halt { get; }

        uint HaltTimeout { get; }



        /// <summary>
        /// Raw I/O comes as DTSingles and DTBits&lt;ulong&gt; collections here, in addition to the
        /// IIOResult arrays and uint words inherited from ICoreResults.
        /// </summary>
        DTSingles AnalogIns { get; }

        DTSingles AnalogOuts { get; }

        DTSingles FrequencyIns { get; }

        DTSingles FrequencyOuts { get; }

        DTBits<ulong> DiscreteIns { get; }

        DTBits<ulong> DiscreteOuts { get; }



        DTArray<IAlarmResultX> Alarms { get; }

        TDeviceArray<IStreamQueueItem> StreamQueue { get; }

        TDeviceArray<IMasterPollStats> PollStats { get; }



        uint Lockouts { get; }

        DTBytes Datablob { get; }
    }

    /// <summary>
    /// BypassFlags and HaltFlags are uint here but byte in ICoreResultsE. The tape figures here
    /// carry ObjectID tags, unlike their counterparts in ICoreResultsE.
    /// </summary>
    public interface ICoreResultsPD : ICoreResults, IDeviceObject
    {
        IAnalysisResultItemPD[] Items { get; }

        ushort BypassTmout { get; }

        ushort HaltTmout { get; }

        uint BypassFlags { get; }

        uint HaltFlags { get; }



        DTArray<DTUInt16TimerSeconds> AlarmTimers { get; }



        [ObjectID(382)]
        float LongTapeRunZero { get; }



        [ObjectID(339)]
        float TapeUsed { get; }

        [ObjectID(340)]
        float TapeRemaining { get; }

        [ObjectID(341)]
        float EstDaysRemaining { get; }
    }

    public interface ICoreResultsPD_9_8 : ICoreResultsPD, ICoreResults, IDeviceObject
    {
        ushort ConsecutiveFails { get; }

        string AI1Code { get; }

        string AI2Code { get; }
    }

    public interface ICoreResultsPD_UF : ICoreResultsPD_9_8, ICoreResultsPD, ICoreResults, IDeviceObject
    {
        DTArray<DTUInt16TimerSeconds> BurstTimerTicks { get; }

        DTArray<IResultPumpOff> PumpOffTimerTicks { get; }
    }
}
