/*
 * Byte ids of the device archives: six fixed archives 0 to 5, then twenty user archives 6 to 25;
 * User and User1 share 6.
 */
namespace Mibedor.Devices.Hardware.ClassF
{
	public enum ArchiveID : byte
	{
		Alarms = 0,
		Blackbox = 1,
		Calibration = 2,
		Analysis = 3,
		UserChange = 4,
		UserNote = 5,
		User = 6,
		User1 = 6,
		User2 = 7,
		User3 = 8,
		User4 = 9,
		User5 = 10,
		User6 = 11,
		User7 = 12,
		User8 = 13,
		User9 = 14,
		User10 = 15,
		User11 = 16,
		User12 = 17,
		User13 = 18,
		User14 = 19,
		User15 = 20,
		User16 = 21,
		User17 = 22,
		User18 = 23,
		User19 = 24,
		User20 = 25
	};
}
