/*
 * Declares a root section: a device object with a section code, classification, native code and
 * base key, plus record-count sizing, load completion and cross-reference members.
 */
namespace Mibedor.Devices
{
	/// <summary>
    /// Root sections
    /// </summary>
    public interface IDeviceSection : IDeviceObject
	{
		SectionCode SectionID { get; }
		SectionClass Classification { get; }
		uint NativeCode { get; }
		uint BaseKey { get; }

		ushort AccessSize(int recordCount);
		void OnLoadComplete();

		void XRef(IDeviceObject pIObj);
        void RefreshNames();

	}

}
