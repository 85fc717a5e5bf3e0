using System;
using System.IO;

using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace TestComms
{
    /// <summary>
    /// A bench request and, once OSIApplicationLayer has run it, the raw reply. Values are
    /// little-endian as Serialization writes them, and the Read methods take their offset in bits
    /// from the start of the reply.
    /// </summary>
    public class CommStream : MemoryStream
    {
        Action<CommStream> callback;
        CommResponseCode responseCode = CommResponseCode.Unknown;

        public CommStream(Action<CommStream> callback)
        {
            this.callback = callback;
        }

        internal Action<CommStream> Callback { get { return callback; } }

        public CommResponseCode ResponseCode
        {
            get { return responseCode; }
            internal set { responseCode = value; }
        }

        public void Write(byte value) { Serialization.Write(value, this); }
        public void Write(ushort value) { Serialization.Write(value, this); }
        public void Write(float value) { Serialization.Write(value, this); }

        public byte ReadByte(int bitOffset)
        {
            Position = bitOffset / 8;
            return Serialization.ReadByte(this);
        }

        public ushort ReadUInt16(int bitOffset)
        {
            Position = bitOffset / 8;
            return Serialization.ReadUInt16(this);
        }

        public float ReadSingle(int bitOffset)
        {
            Position = bitOffset / 8;
            return Serialization.ReadSingle(this);
        }
    }
}
