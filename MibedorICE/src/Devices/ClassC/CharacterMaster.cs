/*
 * Declares a sealed internal class whose single static member, Process, accepts the device
 * application interface and contains no statements.
 */
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.UserForms.Interfaces;
using Mibedor.ICE.Types.Attributes;
using Mibedor.ICE.UserForms.Controls;
using Mibedor.ICE.Types.Enumerations;

namespace Mibedor.ICE.Devices.ClassC
{
  internal sealed class CharacterMaster
  {
    #region Static Methods
    internal static void Process(IDeviceApplication iApp)
    {
    }
    #endregion
  }
}
