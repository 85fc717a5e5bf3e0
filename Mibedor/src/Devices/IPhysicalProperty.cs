using System.Drawing.Design;

namespace Mibedor.Devices
{
    /// <summary>
    /// A item of addressable constants.
    /// </summary>
    public interface IPhysicalProperty : IDeviceObject
    {
        /// <summary>
        /// Custom name for this table.
        /// </summary>
        [ObjectID(45)]
        string Name { get; set; }

        /// <summary>
        /// Custom description for this table.
        /// </summary>
        [ObjectID(46)]
        string Description { get; set; }

        /// <summary>
        /// Address link to standard calibration table.
        /// </summary>
        /// <remarks>
        /// Not simulated on IOpack converters.
        /// </remarks>
        [ObjectID(209)]
        edbPivotCalTableType PivotTable { get; set; }

        /// <summary>
        /// Code of data direction defines constants r/o or r/w.
        /// </summary>
        [ObjectID(268)]
        edbGlobalConstantType ConstType { get; set; }

        /// <summary>
        /// Gets or sets the constant values for this property.
        /// </summary>
        [ObjectID(47)]
        DTSingles Constants { get; }

    } //interface IPhysicalProperty

} //namespace Mibedor.Devices
