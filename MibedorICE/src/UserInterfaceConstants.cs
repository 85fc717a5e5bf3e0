using System.Windows.Forms;
using Mibedor.ICE;

namespace Mibedor.ICE
{
	/// <summary>
	/// Summary description for UserInterfaceConstants.
	/// </summary>
	public sealed class UserInterfaceConstants
	{
		/// <summary>
		/// Const value is compiled into callers; rebuild them after changing it.
		/// </summary>
		public const ulong BTU_ID= 79826060518543;
	}
}
