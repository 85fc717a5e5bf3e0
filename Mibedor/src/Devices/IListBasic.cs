namespace Mibedor.Devices
{
    /// <summary>
    /// Generic indexed list, that defines wrapper around .NET array.
    /// </summary>
    /// <remarks>A property use is to expose a selected array element in a list PropertyGrid.</remarks>
    public interface IListBasic<T>
    {
        /// <summary>
        /// Read element at specified index.
        /// </summary>
        T this[int index] { get; }

        /// <summary>
        /// Gets the length of the array.
        /// </summary>
        /// <value>Number of items in array.</value>
        int Length { get; }
    }
} //namespace Mibedor.Devices
