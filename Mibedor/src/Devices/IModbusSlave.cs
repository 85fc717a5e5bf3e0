using System;
using System.Linq;

namespace Mibedor.Devices
{
    /// <summary>
    /// Transparent Modbus slave port on device.
    /// </summary>
    public interface IModbusSlave : IDeviceSection
    {
        /// <summary>
        /// Mode on the serial link, RTU or ASCII.
        /// </summary>
        [ObjectID(213)]
        edbProtocolType Protocol { get; set; }

        /// <summary>
        /// Physical port address on serial link.
        /// </summary>
        [ObjectID(212)]
        byte Address { get; set; }

        /// <summary>
        /// Get count of aliases in selected category.
        /// </summary>
        /// <param name="category">Modbus category: discrete input, discrete output, analog input, analog output.</param>
        /// <returns>Count of aliases configured in section.</returns>
        int GetCount(int category);

        /// <summary>
        /// Get address within category of alias in section array.
        /// </summary>
        /// <param name="absIndex">Absolute array index.</param>
        /// <returns>Address within category of indexed item.</returns>
        int GetAlias(int absIndex);

        /// <summary>
        /// Get address within category of alias in section array.
        /// </summary>
        /// <param name="category">Modbus category: discrete input, discrete output, analog input, analog output.</param>
        /// <param name="index">Relative index with category.</param>
        /// <returns>Address within category of indexed item.</returns>
        int GetAlias(int category, int index);

        /// <summary>
        /// Get variable by specified Modbus category and relative index..
        /// </summary>
        /// <param name="category">0=discrete-input, 1=discrete-output, 2=analog-input, 3=analog-output.</param>
        /// <param name="index">Database index within categroy</param>
        /// <returns>Data-addressable variable.</returns>
        IVariableAttribute this[int category, int index] { get; set; }

        /// <summary>
        /// Append variable to specified Modbus category.
        /// </summary>
        /// <param name="category">AR category: discrete input, discrete output, analog input, analog output.</param>
        /// <param name="index">Relative index with category.</param>
        /// <param name="key">Variable to insert; must be compatible with category.</param>
        /// <returns>Reference to inserted variable.</returns>
        IVariableAttribute Insert(int category, int index, IVariableAttribute key);

        /// <summary>
        /// Remove variable from specified Modbus category.
        /// </summary>
        /// <param name="category">AR category: discrete input, discrete output, analog input, analog output.</param>
        /// <param name="index">Relative index with category.</param>
        /// <returns>The removed item.</returns>
        IVariableAttribute RemoveAt(int category, int index);

        /// <summary>
        /// Swap two indexed items; category cannot be discrete input.
        /// </summary>
        /// <param name="category">AR category: discrete input, discrete output, analog input, analog output.</param>
        /// <param name="index1">First element to be swapped; relative index within category.</param>
        /// <param name="index2">Second element to be swapped; relative index within category.</param>
        /// <returns>returns true if elements are swapped.</returns>
        bool Swap(int category, int index1, int index2);

        /// <summary>
        /// Slave address array: adresses are contiguously indexed by category.
        /// </summary>
        [ObjectID(447)]
        TDeviceArray<IVariableAttribute> Array { get; }
    } //interface IModbusSlave

} //namespace Mibedor.Devices
