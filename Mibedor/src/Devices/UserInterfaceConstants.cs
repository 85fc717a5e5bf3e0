/*
 * Holds one ulong constant, BTU_ID, inside a sealed class.
 */
using System;

namespace Mibedor.Devices {
    #region Enum

    public sealed class UserInterfaceConstants {
        #region Accessors

        public const ulong BTU_ID = 0x4899_F3FB_248F;

        #endregion Accessors
    }

    #endregion Enum
}
