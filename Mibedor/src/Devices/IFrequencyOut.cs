/*
 * Declares a frequency output, with tracking mode, name, zero/span scaling, a source variable
 * attribute and a PWMFrequency, and a section that holds such outputs in a TDeviceArray.
 */
using System;

namespace Mibedor.Devices
{
    public interface IFrequencyOut : IDeviceObject
    {
        #region ISystemOutputFrequency Members
        [ObjectID(6)]
        edbAOTrackMode Mode
        {
            get; set;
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


        #endregion

        [ObjectID(0)]
        IVariableAttribute Va
        {
            get; set;
        }

        [ObjectID(557)]
        float PWMFrequency
        {
            get; set;
        }
        /// <summary>
        /// For a target frequency, returns a float and also yields PRS0, PRS1 and Period through
        /// out parameters. These three match the arguments of
        /// IDeviceApplication.SetFrequencyOutput, so its results can be passed straight on.
        /// </summary>
        float CalculateParameters(out byte PRS0, out byte PRS1, out ushort Period, float targetFrequency);

    }
    public interface IFrequencyOuts : IDeviceSection, IDeviceObject
    {
        [ObjectID(221)]
        TDeviceArray<IFrequencyOut> FrequencyOutputs
        {
            get;
        }
    }
}
