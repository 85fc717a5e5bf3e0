/*
 * Pushes an application's configuration to its device in a callback chain. Execute reads the
 * device identity, and _onAppDiscovery checks it against the application before anything is
 * written. If they match, it sends a reset value, then one write task per configuration section,
 * with the calibration-setup section sent only when the user preference allows it. _onCfgWritten
 * then writes a manifest of keys, lengths and CRC32s under the force-flash key, and
 * _onWriteComplete reports the outcome. The chain shares the reusable stream, the pending task
 * list and the caller's callback, so one instance should run one Execute at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF {
    internal class ConfigWriter {
        /// <summary>
        /// A single read task for 48 bytes of application identification: a GUID followed by a
        /// 32-character title, as parsed in _onAppDiscovery.
        /// </summary>
        private static CommIOTask[] _devIdRead = new CommIOTask[] { 
            new CommIOTask(
                "Reading Device ID", 
                ApplicationX.CreateKey(OSAccessCode.Application_Identification, 0),
                48, 0
            )
        };
        private IDeviceApplication iApp;
        private OnConfigActionComplete _callback;
        private MemoryStream stream = new MemoryStream();
        /// <summary>
        /// Holds the section write tasks between _onAppDiscovery and _onCfgWritten, which lists
        /// them in the manifest and then clears the field.
        /// </summary>
        private List<CommIOTask> togo = null;

        public ConfigWriter(IDeviceApplication pIApp) { iApp = pIApp; }
                   
        public void Execute(OnConfigActionComplete callback) {
            _callback = callback;
            XPlatformInterconnect.Execute(
                iApp.Link, _devIdRead, null, _onAppDiscovery
            );
        }
                
        private void _onAppDiscovery(
            CommResponseCode code, 
            CommStreamInfo[] list, 
            object asyncObj
        ) {
            if (code == CommResponseCode.Success) {
                Guid guidID = Serialization.ReadGuid(list[0].Stream);
                char[] title = Serialization.ReadChars(list[0].Stream, 32);
                Discovery d = new Discovery(list[0].Link, guidID, title);
                // A different application on the device ends the chain here with an error
                // callback, so no section is written.
                if (!iApp.DiscoveryInfo.Equals(d)) // diff app exists
                    _callback(null, Language.Desc(500), Language.Name(501, iApp));
                else {
                    // The shared stream is emptied before reuse so earlier bytes are not sent with
                    // the reset value.
                    stream.SetLength(0);
                    
                    uint key = ApplicationX.CreateKey(OSAccessCode.OS_Id, 0);
                    Serialization.Write(19513365u, stream);
                    XPlatformInterconnect.Write(iApp.Link, "Resetting IAP", key, stream, null);

                    // Calibration setup is added only when the user preference is on. Every other
                    // section is added only when its native code counts as configuration, and the
                    // rest are skipped.
                    togo = new List<CommIOTask>();
                    IDeviceSection[] list2 = iApp.ToArray();
                    foreach (IDeviceSection iSec in list2) {
                        if (iSec.NativeCode == (uint)OSAccessCode.Device_Calibration_Setup) {
                            if (BaseUserPreferences.CalTableUpload)
                                togo.Add(_buildTask(iSec));
                        }
                        else if (Constants.IsConfiguration(
                                    (OSAccessCode)iSec.NativeCode))
                            togo.Add(_buildTask(iSec));
                    }

                    XPlatformInterconnect.Execute(
                        iApp.Link, togo, null, _onCfgWritten
                    );
                }
            }
            else _callback(
                null, Language.Name(308, iApp), Language.Name(309, iApp)
            );
        }
        
        private void _onCfgWritten(
            CommResponseCode code, 
            CommStreamInfo[] list, 
            object asyncObj
        ) {
            if (code == CommResponseCode.Success) {
                // Counts the tasks that will appear in the manifest, skipping calibration setup.
                // It is written as one byte after the leading value.
                byte count = 0;
                foreach (CommIOTask iTask in togo) {
                    if (iTask.Code != (uint)OSAccessCode.Device_Calibration_Setup) count++;
                }
                
                stream.SetLength(0);
                Serialization.Write(19513365u, stream);
                Serialization.Write(count, stream);
                
                foreach (CommIOTask iTask in togo) {
                    if (iTask.Code != (uint)OSAccessCode.Device_Calibration_Setup) {
                        // Each task stream is rewound so the CRC pass starts at its first byte,
                        // whatever position the earlier write left it at.
                        iTask.Stream.Seek(0, SeekOrigin.Begin);
                        // Configuration Key
                        Serialization.Write((byte)iTask.Code, stream);
                        // Length
                        Serialization.Write((ushort)iTask.Stream.Length, stream);
                        // CRC32
                        uint crc = Serialization.CRC32OnBuffer(
                            iTask.Stream, iTask.Length
                        );
                        Serialization.Write(crc, stream);
                    }
                }
                
                // The manifest goes under the force-flash key. Each entry is the low byte of the
                // task code, the stream length cut to 16 bits and the CRC32, for example key,
                // length, CRC = 3 + 2 + 4 = 7 bytes.
                uint key = ApplicationX.CreateKey(
                    OSAccessCode.OS_Force_Flash, 0
                );
                XPlatformInterconnect.Write(
                    iApp.Link, "Resetting Parameters", key, stream, 
                    _onWriteComplete
                );
            }
            else _callback(
                null, Language.Name(308, iApp), Language.Name(309, iApp)
            );
            // This runs on both branches, so the task list is released even after a failure
            // callback.
            togo = null;
        }
        
        private void _onWriteComplete(
            CommResponseCode code, Stream stream, object asyncObj
        ) {
            // The callback gets the application only on success. An ErrorFunction reply and every
            // other failure each get their own pair of text messages.
            switch(code) {
                case CommResponseCode.Success : _callback(iApp, null, null); break;
                case CommResponseCode.ErrorFunction : _callback(null, Language.Desc(501, iApp), Language.Name(501, iApp)); break;
                default : _callback(null, Language.Name(308, iApp), Language.Name(309, iApp)); break;
            }
        }

        /// <summary>
        /// Serializes the section into a fresh stream and keys the task by the section's base key.
        /// It passes the section's native code so the calibration-setup task can be told apart
        /// later.
        /// </summary>
        private static CommIOTask _buildTask(IDeviceSection iSec) {
            MemoryStream sectionStream = new MemoryStream();
            iSec.Write(sectionStream);
            CommIOTask task = new CommIOTask(
                iSec.ToString(), iSec.BaseKey, sectionStream, iSec.NativeCode
            );
            return task;
        }
    }
}
