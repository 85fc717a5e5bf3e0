/*
 * Writes the application's configuration sections back to a device. Execute reads the device's
 * identification, and _onAppDiscovery compares it with iApp.DiscoveryInfo. On a match it sends an
 * OS_Id command, then one write task per configuration section. _onCfgWritten then sends an
 * OS_Force_Flash command, and its completion in _onWriteComplete reports the application to the
 * callback. A mismatch or a failed request ends the chain with a null application.
 */
using System;
using System.IO;

using System.Collections.Generic;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassC
{
    internal class ConfigWriter
    {
        private IDeviceApplication iApp;
        private OnConfigActionComplete _callback;
        /// <summary>
        /// Shared buffer for the two command writes; SetLength(0) clears it before each one.
        /// </summary>
        private MemoryStream stream = new MemoryStream();

        public ConfigWriter(IDeviceApplication pIApp) { iApp = pIApp; }

        public void Execute(OnConfigActionComplete callback)
        {
            _callback = callback;
            XPlatformInterconnect.Execute(iApp.Link, _devIdRead, null, _onAppDiscovery);
        }

        private void _onAppDiscovery(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                Guid guid = Serialization.ReadGuid(list[0].Stream);
                char[] name = Serialization.ReadChars(list[0].Stream, 32);
                Discovery di = new Discovery(list[0].Link, guid, name);
                // Any mismatch ends here, before anything is written.
                if (!iApp.DiscoveryInfo.Equals(di))
                    _callback(null, "Device Type does not support Configuration", Language.Name(307, iApp));
                else
                {
                    stream.SetLength(0);
                    uint key = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
                    Serialization.Write(19513365u, stream);
                    // Sent with no completion handler, so its result is not checked before the
                    // section writes are queued.
                    XPlatformInterconnect.Write(iApp.Link, "Resetting IAP", key, stream, null);

                    List<CommIOTask> tasks = new List<CommIOTask>();
                    IDeviceSection[] iList = iApp.ToArray();
                    foreach (IDeviceSection iSec in iList)
                    {
                        // Sections are chosen by Constants.IsConfiguration on NativeCode, not by
                        // Classification as in the reader; the calibration archive is added only
                        // when CalTableUpload is set.
                        if (Constants.IsConfiguration((OSAccessCode)iSec.NativeCode))
                        {
                            if (iSec.SectionID == SectionCode.Archive_Calibration_Tables)
                            {
                                if (BaseUserPreferences.CalTableUpload)
                                    tasks.Add(_buildTask(iSec));
                            }
                            else
                                tasks.Add(_buildTask(iSec));
                        }
                    }
                    // Runs even when no section qualified.
                    XPlatformInterconnect.Execute(iApp.Link, tasks, null, _onCfgWritten);
                }
            }
            else
                _callback(null, Language.Name(308, iApp), Language.Name(307, iApp));
        }

        private void _onCfgWritten(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                uint key = DeviceCore.CreateKey(OSAccessCode.OS_Force_Flash, 0);
                stream.SetLength(0);
                // Same constant as the OS_Id write, now sent to OS_Force_Flash once every section
                // write has succeeded.
                Serialization.Write(19513365u, stream);
                XPlatformInterconnect.Write(iApp.Link, "Resetting Parameters", key, stream, _onWriteComplete);
            }
            else
                _callback(null, Language.Name(308, iApp), Language.Name(307, iApp));
        }

        /// <summary>
        /// Ignores code, so a failed flash command still reports the application as done.
        /// </summary>
        private void _onWriteComplete(CommResponseCode code, Stream stream, object asyncObj)
        {
            _callback(iApp, null, null);
        }

        /// <summary>
        /// Each section is serialized into its own MemoryStream, apart from the shared command
        /// buffer.
        /// </summary>
        private static CommIOTask _buildTask(IDeviceSection iSec)
        {
            MemoryStream stream = new MemoryStream();
            iSec.Write(stream);
            CommIOTask task = new CommIOTask(iSec.ToString(), iSec.BaseKey, stream, iSec.NativeCode);
            return task;
        }


        private static CommIOTask[] _devIdRead = {
				new CommIOTask("Reading Device ID", DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0), (ushort)48,  0u),
			};
    }
}
