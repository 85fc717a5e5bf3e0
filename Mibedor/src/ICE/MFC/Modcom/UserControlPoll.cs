using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Modcom.ModcommAPI
{
  /// <summary>
  /// Page of one Modbus poll, as the Hyperterm window names it.
  /// </summary>
  internal class UserControlPoll : UserControl
  {
  }
}
