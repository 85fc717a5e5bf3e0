/*
 * Holds one channel's name, direction, data source and channel type in public mutable fields that
 * the constructor sets.
 */
namespace Mibedor.Devices {
    internal class PhyChannel {
        public string Name;
        public edbDataDirection Dir;
        public edbDataSource Src;
        public edbChannelType Cls;
        public PhyChannel(string name, edbDataDirection dir, edbDataSource src, edbChannelType cls) {
            Name = name;
            Dir = dir;
            Src = src;
            Cls = cls;
        }
    }
}
