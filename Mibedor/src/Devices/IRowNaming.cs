using System.Collections.Generic;

namespace Mibedor.Devices
{
    /// <summary>
    /// Represents values that can specifiy column-dependent names based on List index.
    /// </summary>
    public interface IRowNaming
    {
        /// <summary>
        /// Retrieve the string description for the specified List index.
        /// </summary>
        /// <param name="index">row index; (column is static).</param>
        /// <returns>Text description appropriate to the row index.</returns>
        string GetRowName(int index);
    } //interface IRowNaming

} //namespace Mibedor.Devices
