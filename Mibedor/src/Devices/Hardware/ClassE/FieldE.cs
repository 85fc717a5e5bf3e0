namespace Mibedor.Devices.E
{
    /// <summary>
    /// Language table indexes of the analysis sequence headings of the ClassE screens.
    /// </summary>
    internal static class FieldE
    {
        /// <summary>"Primary Channel", the id of the first analysis in the core results.</summary>
        public const int AnalysisCurrentCycle = 579;
        /// <summary>"Secondary Channel", the id of the second analysis in the core results.</summary>
        public const int AnalysisNextCycle = 580;
        /// <summary>"Analysis Sequence", the queue of analyses waiting to run.</summary>
        public const int QueueCurrent = 535;
    }
}
