using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Mibedor.Devices
{
    /// <summary>
    /// GC product stream configuration.
    /// </summary>
    public interface IProductStream : IDeviceObject
    {
        /// <summary>
        /// Name of stream.
        /// </summary>
        [ObjectID(178)]
        string Name { get; set; }

        /// <summary>
        /// Sample system purge time.
        /// </summary>
        [ObjectID(179)]
        string PurgeTime { get; set; }

        /// <summary>
        /// Analysis kind on this stream.
        /// </summary>
        [ObjectID(181)]
        edbProductStreamType StrType { get; set; }

        /// <summary>
        /// Sequence timing specification.
        /// </summary>
        [ObjectID(182)]
        [CrossReference(SectionCode.Setup_Discrete_Output)]
        ulong CtrlSweep { get; set; }

        /// <summary>
        /// Action to take when analysis has been performed.
        /// </summary>
        [ObjectID(183)]
        [CrossReference(SectionCode.Setup_Discrete_Output)]
        ulong CtrlTelem { get; set; }

        /// <summary>
        /// Event id vector to run analysis and count of ON states.
        /// </summary>
        [ObjectID(185)]
        DeviceEvents.TrapAndRuncount[] WaitFor { get; set; }

        /// <summary>
        /// The number of valid runs validRunCount.
        /// </summary>
        [ObjectID(186)]
        byte ValidRunCount { get; set; }


        #region Cal Base
        /// <summary>
        /// Temperature per Standard conditions
        /// </summary>
        [ObjectID(269, Units.Category.Temperature, (byte)0)]
        float TemperatureStd { get; set; }

        /// <summary>
        /// Temperature per Base conditions
        /// </summary>
        [ObjectID(270, Units.Category.Temperature, (byte)0)]
        float TemperatureBase { get; set; }

        /// <summary>
        /// Pressure per Base conditions
        /// </summary>
        [ObjectID(271, Units.Category.Pressure, (byte)4)]
        float PressureBase { get; set; }
        #endregion


        /// <summary>
        /// Normalize flag state.
        /// </summary>
        [ObjectID(510)]
        bool Normalize { get; set; }

    } //interface IProductStream

} //namespace Mibedor.Devices
