using Mibedor.Devices;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Xunit;

namespace Mibedor.Tests.DeviceUI.ClassE
{
    /// <summary>
    /// The GC timed events table: each timed event output is one row whose check state picks the
    /// device's off or on code, and whose text tells which.
    /// </summary>
    public class TimedEventDiscreteTests
    {
        [Fact]
        public void OutputRowPicksTheDeviceCodeAndShowsItsState()
        {
            GCTimedEventDiscrete row = new GCTimedEventDiscrete("Relay 3", edbAnalysisEventCode.TimedEvent2Half1Low, edbAnalysisEventCode.TimedEvent2Half1High);

            Assert.True(row.IsMatch((byte)edbAnalysisEventCode.Relay_3_Off));
            Assert.True(row.IsMatch((byte)edbAnalysisEventCode.Relay_3_On));
            Assert.False(row.IsMatch((byte)edbAnalysisEventCode.Relay_4_On));

            row.State = false;
            Assert.Equal((byte)edbAnalysisEventCode.Relay_3_Off, row.Code);
            Assert.Equal("Off", row.GetCodeText(false));
            row.State = true;
            Assert.Equal((byte)edbAnalysisEventCode.Relay_3_On, row.Code);
            Assert.Equal("On", row.GetCodeText(true));
        }

        /// <summary>
        /// The last valve output and the sample shutoff row: the shutoff codes read Enable and
        /// Disable rather than On and Off.
        /// </summary>
        [Fact]
        public void ValveAndSampleShutoffRowsShowTheirTexts()
        {
            GCTimedEventDiscrete valve = new GCTimedEventDiscrete("Valve 4", edbAnalysisEventCode.TimedEvent6Half2Low, edbAnalysisEventCode.TimedEvent6Half2High);
            Assert.Equal("Off", valve.GetCodeText(false));
            Assert.Equal("On", valve.GetCodeText(true));
            Assert.True(valve.IsMatch((byte)edbAnalysisEventCode.Valve_4_On));

            GCTimedEventDiscrete shutoff = new GCTimedEventDiscrete("Sample Shutoff", edbAnalysisEventCode.TimedEventSampleShutoff, edbAnalysisEventCode.TimedEventSampleShutoffOff);
            Assert.Equal("Enable", shutoff.GetCodeText(false));
            Assert.Equal("Disable", shutoff.GetCodeText(true));
        }
    }
}
