/*
 * Declares one hybrid analysis entry: its name, lock and unlock conditions, wait-for traps, and
 * runtime overrides for calibration tables, timed events, target stream, output words and prepurge
 * cycle time. The lock and the unlock each pair a value and a setpoint, both IVariableAttribute,
 * with an edbSetpointEvaluation.
 */
using System;

namespace Mibedor.Devices
{
    /// <summary>
    /// The interface itself carries ObjectID 504, the same tag as the array that holds it in
    /// IHybridAnalyses.
    /// </summary>
    [ObjectID(504)]
    public interface IHybridAnalysis : IDeviceObject
    {
        #region src-ui compatibility
        #region Name
        [ObjectID(549)]
        String Name { get; set; }
        #endregion

        #region Lock
        /// <summary>
        /// Filter value for the target state
        /// </summary>
        [ObjectID(428)]
        IVariableAttribute LockValue { get; set; }

        /// <summary>
        /// The tags do not follow declaration order. The two evaluations are 429 and 430, while the
        /// lock setpoint is 431 and the unlock value and setpoint are 432 and 433.
        /// </summary>
        [ObjectID(429)]
        edbSetpointEvaluation LockEval { get; set; }
        
        /// <summary>
        /// Target state to which the task should advance
        /// </summary>
        [ObjectID(431)]
        IVariableAttribute LockSetpoint { get; set; }
        #endregion

        #region Unlock
        /// <summary>
        /// Filter value for the exit state
        /// </summary>
        [ObjectID(432)]        
        IVariableAttribute UnlockValue { get; set; }

        [ObjectID(430)]
        edbSetpointEvaluation UnlockEval { get; set; }
        
        /// <summary>
        /// Exit state which should be waiting for depending on the parameters above.
        /// </summary>
        [ObjectID(433)]
        IVariableAttribute UnlockSetpoint { get; set; }
        #endregion

        #region Default Pipe Target
        /// <summary>
        /// WaitFor is a plain array of DeviceEvents.TrapAndRuncount and is replaced as a whole
        /// through its setter, unlike the TDeviceArray members.
        /// </summary>
        [ObjectID(185)]
        DeviceEvents.TrapAndRuncount[] WaitFor { get; set; }
        #endregion        
        #endregion

        #region Runtime
        #region Calibration Overrides

        /// <summary>
        /// CalibrationTableItems has no setter, so callers work with the array it returns. The
        /// settable VirtualCalibrationTableIndex is a separate Int32.
        /// </summary>
        [ObjectID(550)]
        TDeviceArray <IHybridCalTableIndex> CalibrationTableItems { get; }

        [ObjectID(251)]
        Int32 VirtualCalibrationTableIndex { get; set; }
        #endregion

        #region Timed Event Table Overrides
        
        [ObjectID(232)]
        byte TimedEventTableIndex { get; set; }

        #endregion

        #region Product Stream Overrides

        [ObjectID(189)]
        byte TargetStream { get; set; }

        /// <summary>
        /// ForceAbort is the only override in this region without an ObjectID tag.
        /// </summary>
        bool ForceAbort { get; set; }

        #endregion

        #region High Low Discretes ISystemProductStream

        [ObjectID(505)]
        edbAnalysisChannel Channel { get; set; }

        [ObjectID(182)]
        UInt64 PurgeOutputs { get; set; }

        [ObjectID(183)] 
        UInt64 TelemOutputs { get;set; }

        #endregion

        #region Prepurge
        /// <summary>
        /// CycleTime is settable text. The ushort CycleTicks that follows has no setter and no
        /// ObjectID tag.
        /// </summary>
        [ObjectID(193)]
        String CycleTime { get; set; }

        /// <summary>
        /// Internal calculation
        /// </summary>
        ushort CycleTicks { get; }
        #endregion

        #endregion
    }
}
