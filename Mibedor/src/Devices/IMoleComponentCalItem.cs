using System;
using System.Drawing.Design;

namespace Mibedor.Devices
{
    /// <summary>
    /// Calibration item common properties shared by all splits and systems.
    /// </summary>
    public interface IMoleComponentCalItem : IDeviceObject
    {
        #region IMoleComponentCalItem

        /// <summary>
        /// Index into the pivot component list that this calibration item applies to.
        /// </summary>
        [ObjectID(170)] byte PivotID { get; set; }

        /// <summary>
        /// Zero-based sensor that measures this component.
        /// </summary>
        [ObjectID(536)] byte SensorIndex { get; set; }

        /// <summary>
        /// Shares object ID 374 with Sensor on the PD calibration item, so both map to the same
        /// device field.
        /// </summary>
        [ObjectID(374)] edbSensorClass SensorClass { get; set; }

        [ObjectID(495)] edbCalGasEntryUnits CalGasUnits { get; set; }

        [ObjectID(310)] float ReportRange { get; set; }

        [ObjectID(118)] float Span { get; set; }

        /// <summary>
        /// Factor and B are double while their deviations are float, so precision differs between a
        /// value and its tolerance.
        /// </summary>
        [ObjectID(120)] double Factor { get; set; }

        [ObjectID(121)] float FactorDeviation { get; set; }

        [ObjectID(122)] double B { get; set; }

        [ObjectID(123)] float BDeviation { get; set; }

        /// <summary>
        /// When true, the response factor is held fixed rather than updated by calibration.
        /// </summary>
        [ObjectID(129)] bool ResponseFactorFixed { get; set; }

        #endregion

        /// <summary>
        /// Table index for local storage.
        /// </summary>
        byte CalibrationTableIndex { get; set; }

    } //interface IMoleComponentCalItem

} //namespace Mibedor.Devices
