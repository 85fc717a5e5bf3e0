/*
 * Defines two ID constants for column names: a base at 0x40000000 and a last value 50 above it.
 */
namespace Mibedor.Devices {
    public sealed class ObjectID_Constants {
        private const int specialIDBase = 0x40000000;
        #region Accessors
        public const int ColumnNameBase = specialIDBase;
        public const int ColumnNameLast = specialIDBase + 50;
        #endregion Accessors

    }
}
