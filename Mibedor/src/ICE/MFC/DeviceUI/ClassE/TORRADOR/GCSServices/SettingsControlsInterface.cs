/*
 * A provider decides, per access level and main form, whether a component shows and is enabled;
 * ComponentType lists abort and override buttons.
 */
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums;
using Mibedor.ICE.MFC.Desktop;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.GCSServices
{
	public enum ComponentType {AbortButton,OverrideButton};
	
	interface IComponentVisibilityProvider
	{
		bool IsComponentVisible(LocalEnums.LocalEnums.AccessLevel al, MainFormGC _mainForm);
		bool IsComponentEnabled(LocalEnums.LocalEnums.AccessLevel al, MainFormGC _mainForm);
	}
}
