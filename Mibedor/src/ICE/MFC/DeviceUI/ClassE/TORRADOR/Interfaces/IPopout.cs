/*
 * A GC user control that can also hide its popout option, adding one method to IGCUserControl.
 */
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;

using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.GCSServices;
using Mibedor.ICE.MFC.Desktop;


namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Interfaces
{
	interface IPopout : IGCUserControl
	{
		void hidePopoutOption();
	}
}
