/*
 * Declares a frequency input, with sensor class, name and zero/span pairs for both the input and
 * output sides, and a section that holds such inputs in a TDeviceArray. The scaling values are
 * settable floats, and the conversion methods work between raw and scaled values.
 */
using System;

namespace Mibedor.Devices
{
    public interface IFrequencyIn : IDeviceObject
    {
        #region ISystemInputFrequency Members
        [ObjectID(482)]
        edbSensorClass SensorClass
        {
            get;
            set;
        }

        [ObjectID(1)]
        String Name
        {
            get; set;
        }

        [ObjectID(2)]
        float InputZero
        {
            get; set;
        }

        [ObjectID(3)]
        float InputSpan
        {
            get; set;
        }

        [ObjectID(4)]
        float OutputZero
        {
            get; set;
        }
        [ObjectID(5)]
        float OutputSpan
        {
            get; set;
        }

        /// <summary>
        /// Both ConvertRaw overloads, one for an int reading and one for a float reading, return
        /// float. RevertEU goes the other way, from float to int.
        /// </summary>
        float ConvertRaw(int value);
        float ConvertRaw(float value);
        int RevertEU(float value);
        #endregion
    }
    public interface IFrequencyIns : IDeviceSection, IDeviceObject
    {
        #region ISystemInputFrequencies Members
        [ObjectID(220)]
        TDeviceArray<IFrequencyIn> FrequencyInputs
        {
            get;
        }
        #endregion

    }
}
