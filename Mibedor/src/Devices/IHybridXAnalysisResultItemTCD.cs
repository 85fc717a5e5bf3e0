namespace Mibedor.Devices
{
    /// <summary>
    /// IResultItemTCD specific to TCD Hybrid device class. Adds additional data items for baseline processing.
    /// </summary>
    public interface IHybridXAnalysisResultItemTCD : IHybridXAnalysisResultItem
    {
        /// <summary>
        /// State of Stream data.
        /// </summary>
        new edbItemsStateTCD State
        {
            // Hides the base State so that TCD results expose the TCD-specific state enumeration;
            // callers holding only the base interface see the base State member.
            get;
            // Setter is part of the contract, so implementations must accept state changes from
            // callers, not only report them.
            set;
        }

        /// <summary>
        /// Time of start of signal.
        /// </summary>
        [ObjectID(171)] uint StartTm { get; set; }

        /// <summary>
        /// MV at start of signal.
        /// </summary>
        [ObjectID(172)] int StartVl { get; set; }

        /// <summary>
        /// Time of PK maximum.
        /// </summary>
        [ObjectID(125)] new uint MaxTm { get; set; }

        /// <summary>
        /// Raw PK height.
        /// </summary>
        [ObjectID(175)] string RawHeight { get; set; }

        /// <summary>
        /// Time of end of signal.
        /// </summary>
        [ObjectID(173)] uint StopTm { get; set; }

        /// <summary>
        /// MV at elution end of signal.
        /// </summary>
        [ObjectID(174)] int StopVl { get; set; }

        /// <summary>
        /// Raw PK area.
        /// </summary>
        [ObjectID(176)] ulong RawArea { get; set; }

        /// <summary>
        /// Height of PK in mV.
        /// </summary>
        /// <remarks>
        /// PK height is normalized by multiplying by: 4096 counts / Full Scale Voltage.
        /// </remarks>
        int BitHeight { get; set; }

        /// <summary>
        /// Raw PK area or height per user configuration.
        /// </summary>
        /// <param name="method">PK selection, area or height.</param>
        /// <param name="removal">Baseline selection, normal or straight line.</param>
        /// <returns>PK area if 'method' is 'Area'; PK height otherwise.</returns>
        ulong GetRawValue(edbAnalyticalMethod method, edbBaselineMethod removal);

    } //interface IHybridXAnalysisResultItemTCD

} //namespace Mibedor.Devices
