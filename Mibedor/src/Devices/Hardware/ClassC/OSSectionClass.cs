/*
 * Names the ClassC section kinds; implicit values run Undefined=0 to UserReport=9.
 */
namespace Mibedor.Devices.Hardware.ClassC 
{
	public enum OSSectionClass 
	{
		Undefined,
		Executable,
		Control,
		Results,
		Configuration,
		ValueGenerator,
		ValueReport,
		General,
		IO,
		UserReport
	}
}
