/*
 * Holds integer ID constants for a column-name range from 0x40000000 to 50 above it.
 */
namespace Mibedor.ICE
{
    public sealed class ObjectID_Constants
    {
        const int specialIDBase = 0x40000000;

        public const int ColumnNameBase = specialIDBase;
        public const int ColumnNameLast = specialIDBase + 50;

    }
}
