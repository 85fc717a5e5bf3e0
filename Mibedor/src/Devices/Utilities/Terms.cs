namespace Mibedor.Devices.Utilities
{
    /// <summary>
    /// Indexes of common words in the language table, for Language.Name(int).
    /// </summary>
    internal static class Terms
    {
        public const int Continuous = 263;
    }
}
