using System.IO.Ports;
using Mibedor.ICE.MFC.Communications.IO;
using Xunit;

namespace Mibedor.Tests.Communications
{
    /// <summary>
    /// Serial.Setup turns a listed port name and "baud,parity,data,stop" into the SerialPort the
    /// serial and Bluetooth managers open.
    /// </summary>
    public class SerialPortNameTests
    {
        /// <summary>
        /// Every name the machine lists (on Linux /dev/tty*) is set up under that same name.
        /// </summary>
        [Fact]
        public void PortNamesTheMachineListsAreSetUp()
        {
            foreach (string name in SerialPort.GetPortNames())
            {
                SerialPort port = Serial.Setup(null, name, "115200,N,8,1");
                Assert.NotNull(port);
                Assert.Equal(name, port.PortName);
                Assert.Equal(115200, port.BaudRate);
            }
        }

        [Theory]
        [InlineData("Bluetooth (COM12)", "COM12")]
        [InlineData("/dev/ttyACM1 (Mibedor Device)", "/dev/ttyACM1")]
        public void PortNameIsTakenFromTheListedText(string listed, string expected)
        {
            SerialPort port = Serial.Setup(null, listed, "9600,E,7,2");

            Assert.Equal(expected, port.PortName);
            Assert.Equal(9600, port.BaudRate);
            Assert.Equal(Parity.Even, port.Parity);
            Assert.Equal(7, port.DataBits);
            Assert.Equal(StopBits.Two, port.StopBits);
        }

        [Fact]
        public void EmptyOptionsLeaveThePortAsItWas()
        {
            SerialPort old = new SerialPort("COM1");

            Assert.Same(old, Serial.Setup(old, "/dev/ttyS0", ""));
            Assert.Null(Serial.Setup(null, "/dev/ttyS0", null));
        }
    }
}
