namespace Mibedor.Devices
{
    /// <summary>
    /// Time event table refinement for inital timeing, section name IAutosamp or IEventTime.
    /// </summary>
    /// <remarks>
    /// Left to GC40 and app FP only
    /// </remarks>
    public interface ITimedEventTableX : ITimedEventTable
    {
        /// <summary>
        /// Sequence duration.
        /// </summary>
        [ObjectID(918)]
        string AnalysisTime { get; set; }

        /// <summary>
        /// Orchestrator duration.
        /// </summary>
        [ObjectID(49)] string CycleTime { get; set; }

    } //interface ITimedEventTableX

} //namespace Mibedor.Devices
