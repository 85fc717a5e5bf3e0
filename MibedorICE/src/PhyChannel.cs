/*
 * Stores a channel's name with its direction, source and classifier enums as public fields, all
 * set together by the one constructor.
 */
using System.Net.Sockets;
using System.Windows.Forms;

namespace Mibedor.ICE
{
    #region Side B Inputs Outputs

    class PhyChannel
    {
        public PhyChannel(string name, edbDataDirection dir, edbDataSource src, edbDataClassifier cls)
        {
            Name  = name;
            Dir   = dir;
            Src   = src;
            Cls   = cls;
        }

        public string          Name;
        public edbDataDirection Dir;
        public edbDataSource    Src;
        public edbDataClassifier Cls;
    }
    #endregion Side B Inputs Outputs

}
