/*
 * Builds a V2 device file by hand and checks that ApplicationSerialization reads it back into an
 * equal application. The file holds the V2 marker, the operating system id and the discovery
 * reference. Then, for each configuration section, it holds the section's name, an int with the
 * stream position after the section, and the section image.
 */
using System.IO;
using System.Linq;
using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;
using Xunit;

namespace Mibedor.Tests.DeviceModel
{
	using Service = Mibedor.Devices.Hardware.Service;
	using Parameters = Mibedor.Devices.Hardware.ClassF.HybridX.Parameters;

	public class DeviceFileTests
	{
		private static readonly System.Guid V2_ID = new System.Guid("BE7EE451-9BA2-44d0-8F1F-051B705A851E");

		/// <summary>
		/// A legacy V2 device file (records named by section, legacy names included, each with
		/// its absolute end offset) loads as the same product with the same section images.
		/// </summary>
		[Fact]
		public void LegacyV2DeviceFileLoads()
		{
			IDeviceApplication iApp = Service.CreateApplication(Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassF));
			iApp.EndAppUpdate();
			((Parameters)iApp[SectionCode.Setup_Application]).RolloverHour = 7;

			MemoryStream file = new MemoryStream();
			Serialization.Write(V2_ID, file);
			Serialization.Write(iApp.OperatingSystemUID, file);
			iApp.DiscoveryInfo.SaveFileReference(file);
			foreach (IDeviceSection iSec in iApp.ToArray().Where(s => s.Classification == SectionClass.Configuration))
			{
				// Setup_Application is written under its legacy name "Application_Parameters"; the
				// load must map it back for RolloverHour to survive.
				Serialization.Write(iSec.SectionID == SectionCode.Setup_Application ? "Application_Parameters" : iSec.SectionID.ToString(), file);
				long spos = file.Position;
				// A zero placeholder: once the section is written, its absolute end position is
				// written over it. The stream then returns to the end for the next record.
				Serialization.Write(0, file);
				iSec.Write(file);
				long pos = file.Position;
				file.Seek(spos, SeekOrigin.Begin);
				Serialization.Write((int)pos, file);
				file.Seek(pos, SeekOrigin.Begin);
			}

			file.Seek(0, SeekOrigin.Begin);
			IDeviceApplication loaded = ApplicationSerialization.DeviceFromStream(file);

			Assert.Equal(iApp.DiscoveryInfo.ToString(), loaded.DiscoveryInfo.ToString());
			loaded.EndAppUpdate();
			Assert.Equal(7, ((Parameters)loaded[SectionCode.Setup_Application]).RolloverHour);
			foreach (IDeviceSection iSec in iApp.ToArray().Where(s => s.Classification == SectionClass.Configuration))
			{
				MemoryStream a = new MemoryStream(), b = new MemoryStream();
				iSec.Write(a);
				loaded[iSec.SectionID].Write(b);
				Assert.Equal(a.ToArray(), b.ToArray());
			}
		}
	}
}
