namespace Mibedor.Devices
{
    /// <summary>
    /// Pairs an ordinal with a name; both are fixed by the constructor and only readable
    /// afterwards.
    /// </summary>
    class IOBlockData
    {
        public string Name { get { return name; } }
        public int Ordinal { get { return ordinal; } }

        public IOBlockData(int pOrdinal, string pName)
        {
            ordinal = pOrdinal;
            name = pName;
        }

        private int ordinal;
        private string name;
    }
}
