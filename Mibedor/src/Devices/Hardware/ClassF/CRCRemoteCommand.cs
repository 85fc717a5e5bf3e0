/*
 * Serializable CRC area codes, implicitly numbered 0 to 3 as in ClassE.
 */
using System;

namespace Mibedor.Devices.Hardware.ClassF
{
	[Serializable]
	public enum CRCRemoteCommand
	{
		OSCodeArea,		
		AppVarArea, 
		AppVarShadowArea,
		AppTxtArea
	}
}
