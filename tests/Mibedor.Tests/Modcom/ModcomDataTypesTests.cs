/*
 * Checks Modcom's DataTypes: a device list survives a round trip through a file, and
 * DataTypes.Stream writes and reads 16- and 32-bit integers, floats and coils in a byte buffer
 * whose word order depends on the protocol. Polls number their registers as Modbus aliases counted
 * up from FirstRegister, with a 32-bit register taking two aliases. Each register's Parse reads
 * the reply from the point its predecessors reach. The Slice helper copies a window of the
 * stream's buffer so that byte layouts can be compared.
 */
using System.Collections.Generic;
using System.IO;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Modcom;
using Xunit;

namespace Mibedor.Tests.Modcom
{
    /// <summary>
    /// Modcom keeps Modbus device lists in a file and decodes register values from a reply buffer
    /// by protocol, register order and type.
    /// </summary>
    public class ModcomDataTypesTests
    {
        /// <summary>
        /// A device list saved to a file opens again with its settings, polls and register types.
        /// </summary>
        [Fact]
        public void DeviceListSavedToFileOpensAgain()
        {
            DataTypes.Device dev = new DataTypes.Device();
            dev.Description = "Flow computer";
            dev.Protocol = edbProtocolType.Modicon32;
            dev.Address = 7;
            dev.Baud = 19200;
            dev.Parity = DataTypes.ParityOption.Even;
            dev.StopBits2 = true;
            DataTypes.Poll poll = dev.Add();
            poll.Name = "Totals";
            poll.FirstRegister = 40001;
            poll.CountRegisters = 3;
            poll[1].RegisterDataType = edbDataTypeCode.Float;

            // GetTempFileName creates the file, and the finally block deletes it even when an
            // assertion fails.
            string path = Path.GetTempFileName();
            try
            {
                DataTypes.FileSave(path, new List<DataTypes.Device> { dev });
                List<DataTypes.Device> list = DataTypes.FileOpen(path);

                DataTypes.Device read = Assert.Single(list);
                Assert.Equal("Flow computer", read.Description);
                Assert.Equal(edbProtocolType.Modicon32, read.Protocol);
                Assert.Equal(7, read.Address);
                Assert.Equal(19200u, read.Baud);
                Assert.Equal(DataTypes.ParityOption.Even, read.Parity);
                Assert.True(read.StopBits2);
                DataTypes.Poll p = Assert.Single(read.Array);
                Assert.Equal("Totals", p.Name);
                Assert.Equal(40001, p.FirstRegister);
                Assert.Equal(3, p.Count);
                // Counting from 40001, p[0] is 40001 and the Float p[1] spans 40002 and 40003.
                Assert.Equal(edbDataTypeCode.Float, p[1].RegisterDataType);
                // A 32-bit register takes two Modicon aliases.
                Assert.Equal(40004, (int)p[2].Alias);
            }
            finally { File.Delete(path); }
        }

        /// <summary>
        /// Each 32-bit write appends four bytes, so the three values sit at bytes 0, 4 and 8.
        /// </summary>
        [Fact]
        public void ModiconSendsTheLowWordFirstEnronAndFlippedTheHighWord()
        {
            DataTypes.Stream s = new DataTypes.Stream();
            s.Write(edbProtocolType.Modicon32, false, 0x11223344u);
            s.Write(edbProtocolType.Enron, false, 0x11223344u);
            s.Write(edbProtocolType.Modicon32, true, 0x11223344u);

            // Modicon32 sends 0x11223344 as 33 44 11 22, low word first with each word high byte
            // first; Enron, and Modicon32 with the flag set, both send 11 22 33 44.
            Assert.Equal(new byte[] { 0x33, 0x44, 0x11, 0x22, 0x11, 0x22, 0x33, 0x44, 0x11, 0x22, 0x33, 0x44 },
                         Slice(s.Buffer, 0, 12));
            // Read offsets are in bits, so 0, 32 and 64 are bytes 0, 4 and 8; each read passes the
            // same protocol and flag that wrote the value.
            Assert.Equal(0x11223344u, s.ReadUInt32(edbProtocolType.Modicon32, 0, false));
            Assert.Equal(0x11223344u, s.ReadUInt32(edbProtocolType.Enron, 32, false));
            Assert.Equal(0x11223344u, s.ReadUInt32(edbProtocolType.Modicon32, 64, true));
        }

        [Fact]
        public void SignedFloatAndSixteenBitValuesKeepTheirBits()
        {
            DataTypes.Stream s = new DataTypes.Stream();
            // The 16-bit write takes no protocol and puts the high byte first, so -2 becomes FF
            // FE.
            s.Write((short)-2);
            s.Write(edbProtocolType.Modicon32, false, -1);
            s.Write(edbProtocolType.Modicon32, false, 1.5f);

            Assert.Equal(new byte[] { 0xFF, 0xFE }, Slice(s.Buffer, 0, 2));
            Assert.Equal(-2, s.ReadInt16(0));
            // The unsigned read of the same two bytes gives 0xFFFE, 65534, so the bits are kept
            // and only their reading changes.
            Assert.Equal(0xFFFE, s.ReadUInt16(0));
            // -1 starts after the two bytes of the short, at bit 16, and the float four bytes
            // later, at bit 48.
            Assert.Equal(-1, s.ReadInt32(edbProtocolType.Modicon32, 16, false));
            Assert.Equal(1.5f, s.ReadSingle(edbProtocolType.Modicon32, 48, false));
        }

        [Fact]
        public void CoilsAreBitsCountedFromTheLowBitOfEachByte()
        {
            DataTypes.Stream s = new DataTypes.Stream();
            // 0x08 in byte 3 sets that byte's bit 3, which is coil 3 * 8 + 3 = 27; its neighbours
            // 26 and 28 stay off.
            s[3] = 0x08;

            Assert.True(s.ReadCoil(27));
            Assert.False(s.ReadCoil(26));
            Assert.False(s.ReadCoil(28));
        }

        /// <summary>
        /// Register values start at byte 3 of the reply; each register is read where the ones
        /// before it end.
        /// </summary>
        [Fact]
        public void RegistersAreParsedInOrderFromByteThree()
        {
            DataTypes.Device dev = new DataTypes.Device();
            dev.Protocol = edbProtocolType.Modicon16;
            DataTypes.Poll poll = dev.Add();
            poll.FirstRegister = 40001;
            poll.CountRegisters = 2;
            poll[0].RegisterDataType = edbDataTypeCode.Int16;
            poll[1].RegisterDataType = edbDataTypeCode.UInt16;

            DataTypes.Stream reply = new DataTypes.Stream();
            // Bytes 0 to 2 of a Modbus reply hold the address, the function code and the byte
            // count, so register values begin at byte 3.
            reply.Seek(3, SeekOrigin.Begin);
            reply.Write((short)-300);
            reply.Write((ushort)65000);

            // The Int16 is read from bytes 3-4 and the UInt16 from bytes 5-6; the second
            // register's text is its alias, 40001 + 1.
            Assert.Equal((short)-300, poll[0].Parse(reply));
            Assert.Equal((ushort)65000, poll[1].Parse(reply));
            Assert.Equal("40002", poll[1].ToString());
        }

        /// <summary>
        /// A register of another type put into a poll through its indexer moves the registers
        /// after it, so each is still read where its own value starts.
        /// </summary>
        [Fact]
        public void RegisterAssignedThroughThePollMovesTheRegistersAfterIt()
        {
            DataTypes.Device dev = new DataTypes.Device();
            dev.Protocol = edbProtocolType.Modicon32;
            DataTypes.Poll poll = dev.Add();
            poll.FirstRegister = 40001;
            poll.CountRegisters = 2;
            poll[0].RegisterDataType = edbDataTypeCode.UInt16;
            poll[1].RegisterDataType = edbDataTypeCode.UInt16;
            DataTypes.Poll other = dev.Add();
            other.FirstRegister = 40001;
            other[0].RegisterDataType = edbDataTypeCode.Float;

            // Putting other's Float register into slot 0 makes that slot span two aliases, so
            // poll[1] moves from 40002 to 40003 and its value moves from byte 5 to byte 7.
            poll[0] = other[0];

            DataTypes.Stream reply = new DataTypes.Stream();
            reply.Seek(3, SeekOrigin.Begin);
            reply.Write(edbProtocolType.Modicon32, false, 1.5f);
            reply.Write((ushort)65000);

            Assert.Equal(1.5f, poll[0].Parse(reply));
            Assert.Equal((ushort)65000, poll[1].Parse(reply));
            Assert.Equal("40003", poll[1].ToString());
        }

        /// <summary>
        /// Copies count bytes from start into a new array; Array.Copy throws if the window runs
        /// past the end of the buffer.
        /// </summary>
        private static byte[] Slice(byte[] buf, int start, int count)
        {
            byte[] ret = new byte[count];
            System.Array.Copy(buf, start, ret, 0, count);
            return ret;
        }
    }
}
