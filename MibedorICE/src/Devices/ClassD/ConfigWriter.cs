/*
 * Writes an application's configuration sections to a device and then sends a checksum table, as a
 * chain of asynchronous handlers. _onAppDiscovery stops unless the device's identification matches
 * the application's discovery info, writes _software_check to OS_Id and queues every configuration
 * section. _onCfgWritten builds a table of section codes, lengths and CRC32 values for the
 * force-flash key. _onWriteComplete maps that reply onto the stored callback. The shared stream
 * and togo list carry data between stages.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Mibedor.ICE;
using Mibedor.ICE.Types;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassD
{
    internal class ConfigWriter
    {
        private IDeviceApplication iApp;
        private OnConfigActionComplete _callback;
        /// <summary>
        /// Reused for both outgoing writes; each stage empties it with SetLength(0) before
        /// serializing.
        /// </summary>
        MemoryStream stream = new MemoryStream();
        /// <summary>
        /// Filled by _onAppDiscovery, read by _onCfgWritten to build the table, then cleared on
        /// either outcome.
        /// </summary>
        List<CommAPI.IOTask> togo = null;

        static CommAPI.IOTask[] _devIdRead =
            new CommAPI.IOTask[] {
            new CommAPI.IOTask("Reading Device ID", DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0), (UInt16)48, 0u)};

        public ConfigWriter(IDeviceApplication pIApp) { iApp = pIApp;}
        public void Execute(OnConfigActionComplete callback)
        {
            _callback = callback;
            CommAPI.Execute(iApp.Link, _devIdRead, null, _onAppDiscovery);
        }
        void _onAppDiscovery(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success)
            {
                Guid guid = Serialization.ReadGuid(list[0].Stream);
                // The 48-byte reply holds a Guid followed by 32 characters; with the link they
                // form the identity compared against the application's own.
                char[] chars = Serialization.ReadChars(list[0].Stream, 32);
                Types.Classes.Discovery sInfo = new Types.Classes.Discovery(list[0].Link, guid, chars);
                if (!iApp.DiscoveryInfo.Equals(sInfo))
                {
                    _callback(null, Language.Desc(500), Language.Name(501, iApp));
                    return;
                }
                stream.SetLength(0);
                UInt32 code2 = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
                Serialization.Write(_software_check, stream);
                // No callback is passed, so the chain does not wait for this write before queuing
                // the section writes.
                CommAPI.Write(iApp.Link, "Resetting IAP", code2, stream, null);

                togo = new List<CommAPI.IOTask>();
                IDeviceSection[] list3 = iApp.ToArray();
                foreach (IDeviceSection iSec in list3)
                    if (Constants.IsConfiguration((OSAccessCode)(int)iSec.NativeCode))
                        togo.Add(_buildTask(iSec));

                CommAPI.Execute(iApp.Link, togo, null, _onCfgWritten);
            }
            else
            {
                _callback(null, Language.Name(308, iApp), Language.Name(309, iApp));
            }
        }
        void _onCfgWritten(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success)
            {
                stream.SetLength(0);
                Serialization.Write(_software_check, stream);
                // The count byte is togo.Count - 1, so five queued tasks give 4.
                Serialization.Write((byte)(togo.Count - 1), stream);
                foreach (CommAPI.IOTask task in togo)
                {
                    if (task.Code == 65u)
                        continue;
                    task.Stream.Seek(0, SeekOrigin.Begin);
                    // Each entry is a code byte, a UInt16 stream length and a CRC32 of the section
                    // data, taken after the stream is rewound to its start.
                    Serialization.Write((byte)task.Code, stream);
                    Serialization.Write((UInt16)task.Stream.Length, stream);
                    UInt32 crc = Serialization.CRC32OnBuffer(task.Stream, task.Length);
                    Serialization.Write(crc, stream);
                }
                UInt32 code2 = DeviceCore.CreateKey(OSAccessCode.OS_Force_Flash, 0);
                CommAPI.Write(iApp.Link, "Resetting Parameters", code2, stream, _onWriteComplete);
            }
            else
            {
                _callback(null, Language.Name(308, iApp), Language.Name(309, iApp));
            }
            togo = null;
        }
        void _onWriteComplete(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            // ErrorFunction gets its own message; every other failure, including codes without a
            // case, reports the 308/309 strings.
            switch (code)
            {
                case CommAPI.ResponseCode.ErrorFunction:
                    _callback(null, Language.Desc(501, iApp), Language.Name(501, iApp));
                    break;
                case CommAPI.ResponseCode.Success:
                    _callback(iApp, null, null);
                    break;
                case CommAPI.ResponseCode.Unknown:
                case CommAPI.ResponseCode.NoResponse:
                case CommAPI.ResponseCode.InvalidObject:
                case CommAPI.ResponseCode.InvalidPort:
                default:
                    _callback(null, Language.Name(308, iApp), Language.Name(309, iApp));
                    break;
            }
        }
        static UInt32 _software_check = 0x0129C015;

        /// <summary>
        /// Serializes a section into its own new stream so the same bytes are sent now and
        /// checksummed later in _onCfgWritten.
        /// </summary>
        static CommAPI.IOTask _buildTask(IDeviceSection iSec)
        {
            MemoryStream tempStream = new MemoryStream();
            iSec.Write(tempStream);
            CommAPI.IOTask task = new CommAPI.IOTask(iSec.ToString(), iSec.BaseKey, tempStream, iSec.NativeCode);
            return task;
        }
    }
}
