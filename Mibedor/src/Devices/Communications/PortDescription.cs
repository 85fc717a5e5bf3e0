/*
 * Holds a read-only port name, type and optional tag, created only inside the assembly, with
 * carriage returns and line feeds stripped from the name at construction so Name and ToString are
 * single-line.
 */
namespace Mibedor.Devices.Communications
{
    // a simple port description class
    public class PortDescription
    {
        private string name;
        private PortType pType;
        private object tag;

        public string Name
        {
            get { return name; }
        }

        public PortType PType
        {
            get { return pType; }
        }

        public object Tag
        {
            get { return tag; }
        }

        internal PortDescription(string pName, PortType pt)
        {
            // pName must not be null, because the filter reads its Length.
            name = _filterName(pName);
            pType = pt;
            tag = null;
        }

        internal PortDescription(string pName, PortType pt, object pTag)
        {
            name = _filterName(pName);
            pType = pt;
            tag = pTag;
        }

        public override string ToString()
        {
            // A name made only of line breaks, such as "\r\n", filters to "" and so shows as
            // "Port".
            if (!string.IsNullOrEmpty(name))
                return name;

            return "Port";
        }

        // inner method to get rid of odd names
        private static string _filterName(string name)
        {
            // Sized to the input length, since no more characters than that can survive; i counts
            // the kept ones.
            char[] newName = new char[name.Length];
            int i = 0;
            for (int k = 0; k < name.Length; k++)
            {
                if (name[k] != '\r' && name[k] != '\n')
                {
                    newName[i++] = name[k];
                }
            }

            // Only the first i slots are used, so "COM1\r\n" gives i = 4 and returns "COM1".
            return new string(newName, 0, i);
        }
    }
}
