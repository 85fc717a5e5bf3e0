namespace Mibedor.Devices
{
    /// <summary>
    /// Miniature variable in Modbus master or slave read register buffer.
    /// </summary>
    /// <remarks>
    /// Was AR substructure.
    /// </remarks>
    public interface IRegisterAlias : IDeviceObject
    {
        /// <summary>
        /// A descriptive name.
        /// </summary>
        [ObjectID(448)]
        string Name { get; set; }

        /// <summary>
        /// Byte offset of this alias inside the poll data buffer; has no ObjectID, so it is not
        /// mapped to a device field.
        /// </summary>
        ushort BlobOffset { get; set; }

        /// <summary>
        /// Modbus addressable data type (code).
        /// </summary>
        [ObjectID(449)]
        edbDataTypeCode RegisterDataType { get; set; }

        /// <summary>
        /// Address number induced by data type.
        /// </summary>
        [ObjectID(450)]
        ushort Alias { get; }

        /// <summary>
        /// Protocol is redundant with containing structure in most cases.
        /// </summary>
        [ObjectID(213)]
        edbProtocolType Protocol { get; }

        /// <summary>
        /// Options for databyte order; modbus RTU or ASCII specific.
        /// </summary>
        [ObjectID(451)]
        string[] DataOptions { get; }

        /// <summary>
        /// Parse bytes into data element according to modbus map rules.
        /// </summary>
        /// <param name="blob">Data to be parsed into readlist item.</param>
        /// <returns>A reference to parsed byte string as correct type.</returns>
        object Parse(DTBytes blob);

        /// <summary>
        /// Result of the latest Parse; typed as object because its type depends on
        /// RegisterDataType.
        /// </summary>
        object Value { get; }

    } //interface IRegisterAlias

} //namespace Mibedor.Devices
