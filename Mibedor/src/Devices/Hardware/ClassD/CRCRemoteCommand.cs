/*
 * Names four areas for a CRC remote command, valued 0 through 3.
 */
namespace Mibedor.Devices.Hardware.ClassD 
{
	enum CRCRemoteCommand 
	{
		OSCodeArea,
		AppVarArea, 
		AppVarShadowArea,
		AppTxtArea
	}
}
