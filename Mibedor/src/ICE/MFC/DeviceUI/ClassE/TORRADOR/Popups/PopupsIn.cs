/*
 * Callback with the chosen calibration popup run option and its checked flag.
 */
using System.Windows.Forms;
using Mibedor.Devices;

using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.GCSServices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups
{
	public delegate void CalModeSelectionDelegate(LocalEnums.LocalEnums.calPopupRunOptions userSelection, bool optChecked);
}
