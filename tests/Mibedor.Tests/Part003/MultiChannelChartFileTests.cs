using System.IO;
using System.Linq;
using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC.Charting;
using Xunit;

namespace Mibedor.Tests.Part003
{
	public class MultiChannelChartFileTests
	{
		/// <summary>
		/// A recorded cycle saved as a multi-channel chart file loads back with its channel, its
		/// cycle and its samples.
		/// </summary>
		[Fact]
		public void RecordedCycleSavesAndLoads()
		{
			IDeviceApplication iApp = Service.CreateApplication(Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE));
			iApp.EndAppUpdate();
			MultiChannelChartRecorder recorder = new MultiChannelChartRecorder(iApp);
			MultiChannelChartRecorder.IADCRecord[] records = new MultiChannelChartRecorder.IADCRecord[5];
			for (int n = 0; n < records.Length; n++)
				records[n] = new MultiChannelChartRecorder.ADCRecord();
			recorder.AddCycle(new AnalysisReportGroup(iApp, iApp[SectionCode.Result_Analysis]), records);

			string fName = Path.GetTempFileName();
			try
			{
				Assert.True(recorder.SaveAs(fName));
				MultiChannelChartRecorder loaded = new MultiChannelChartRecorder(fName, iApp, null, null);

				Assert.Equal(1, loaded.ChannelCount);
				Assert.Equal(1, loaded[0].CycleCount);
				Assert.Equal(5, loaded.SampleCount);
			}
			finally
			{
				File.Delete(fName);
			}
		}

		/// <summary>
		/// A cycle comment longer than the 255 characters the file keeps is saved cut to 255, and
		/// the cycle still loads back with its samples.
		/// </summary>
		[Fact]
		public void LongCommentSavesAndLoads()
		{
			IDeviceApplication iApp = Service.CreateApplication(Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE));
			iApp.EndAppUpdate();
			MultiChannelChartRecorder recorder = new MultiChannelChartRecorder(iApp);
			MultiChannelChartRecorder.IADCRecord[] records = new MultiChannelChartRecorder.IADCRecord[5];
			for (int n = 0; n < records.Length; n++)
				records[n] = new MultiChannelChartRecorder.ADCRecord();
			recorder.AddCycle(new AnalysisReportGroup(iApp, iApp[SectionCode.Result_Analysis]), records);
			string comment = new string('c', 300);
			recorder[0][0].Comment = new string[] { comment };

			string fName = Path.GetTempFileName();
			try
			{
				Assert.True(recorder.SaveAs(fName));
				MultiChannelChartRecorder loaded = new MultiChannelChartRecorder(fName, iApp, null, null);

				Assert.Equal(1, loaded[0].CycleCount);
				Assert.Equal(5, loaded.SampleCount);
				Assert.Equal(comment.Substring(0, 255), loaded[0][0].Comment[0]);
			}
			finally
			{
				File.Delete(fName);
			}
		}

		/// <summary>
		/// A strip chart cycle with a comment longer than 255 characters is written cut to 255,
		/// and reads back with its comment and its report to the end of what was written.
		/// </summary>
		[Fact]
		public void StripChartCycleWithALongCommentReadsBack()
		{
			IDeviceApplication iApp = Service.CreateApplication(Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE));
			iApp.EndAppUpdate();
			StripChartI strip = new StripChartI(new MemoryStream(new byte[4]), iApp, false);
			StripChartI.Cycle cycle = strip.NewCycle();
			string comment = new string('c', 300);
			cycle.Comment = new string[] { comment };

			MemoryStream stream = new MemoryStream();
			cycle.Write(stream);
			stream.Position = 0;
			StripChartI.Cycle read = new StripChartI.Cycle(strip, 0, stream, 4);

			Assert.Equal(comment.Substring(0, 255), read.Comment[0]);
			Assert.Equal(stream.Length, stream.Position);
		}
	}
}
