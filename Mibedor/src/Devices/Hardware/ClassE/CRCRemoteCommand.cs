/*
 * Areas for a CRC check; Constants.CreateCRCKey shifts this value to bit 22.
 */
namespace Mibedor.Devices.Hardware.ClassE
{
	public enum CRCRemoteCommand
	{
		OSCodeArea,		
		AppVarArea, 
		AppVarShadowArea,
		AppTxtArea
	}
}
