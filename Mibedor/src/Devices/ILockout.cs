namespace Mibedor.Devices
{
    /// <summary>
    /// Device data structure that defines an interlock.
    /// </summary>
    /// <remarks>Lockout interlocks the action of one channel when alarm condition in another channel is set.</remarks>
    public interface ILockout : IDeviceObject
    {
        /// <summary>
        /// Index of the stream whose channel is interlocked by this entry.
        /// </summary>
        [ObjectID(427)] byte StreamIndex { get; set; }

        /// <summary>
        /// Variable whose value is compared against LockoutSetpoint using LockoutMode.
        /// </summary>
        [ObjectID(428)] IVariableAttribute LockoutKey { get; set; }

        [ObjectID(429)] float LockoutSetpoint { get; set; }

        [ObjectID(430)] edbAlarmSenseMode LockoutMode { get; set; }

        /// <summary>
        /// Variable whose value is compared against UnlockSetpoint using UnlockMode to release the
        /// interlock.
        /// </summary>
        [ObjectID(431)] IVariableAttribute UnlockKey { get; set; }

        [ObjectID(432)] float UnlockSetpoint { get; set; }

        [ObjectID(433)] edbAlarmSenseMode UnlockMode { get; set; }

    } //interface ILockout

} //namespace Mibedor.Devices
