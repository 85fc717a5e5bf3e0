/*
 * Reads a device's configuration into the application through chained asynchronous handlers, and
 * each one starts only when the previous one completes. Execute stores the callback and requests
 * the customer record and the on-board code. _onAppDiscovery loads those into CustomerData and
 * requests the section counts. _onReceiveCounts turns the counts into sized read tasks, and
 * _onCfgReturned loads each returned stream into its section. Whichever handler ends the chain
 * reports through the stored callback.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Collections.Generic;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassC
{
    //b. read all IDeviceSections.Classification == SectionClass.Configuration 
    //c. call callback on completion
    internal class ConfigReader
    {
        /// <summary>
        /// Language.Name key for the failure title handed to the callback; the failure message uses
        /// key 308.
        /// </summary>
        internal const int _msgErrTitle = 307;

        private IDeviceApplication iApp;
        /// <summary>
        /// Set by Execute before any request goes out, since every handler reports through it.
        /// </summary>
        private OnConfigActionComplete _callback;
        
        public ConfigReader(IDeviceApplication pIApp) { iApp = pIApp; }

        public void Execute(OnConfigActionComplete callback)
        {
            _callback = callback;
            XPlatformInterconnect.Execute(iApp.Link, _devIdRead, null, _onAppDiscovery);
        }

        /// <summary>
        /// list[0] is the customer stream and list[1] the on-board code, following the order of
        /// _devIdRead; this failure branch passes the application, while the later failure branches
        /// pass null.
        /// </summary>
        private void _onAppDiscovery(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                try
                {
                    // reset application customer and sn
                    iApp.CustomerData.ReadCustomer(list[0].Stream);
                    // The 44-byte counts read must start only after customer and SN are reloaded,
                    // so the count request is issued from inside this handler.
                    iApp.CustomerData.ReadSN(list[1].Stream);

                    // Read Counts follwed by Configuration
                    XPlatformInterconnect.Read(iApp.Link, "Scanning Config.", 
                        DeviceCore.CreateKey(OSAccessCode.Device_Section_Counts, 0),
                        (ushort)44, _onReceiveCounts);
                }
                catch (Exception e)
                {
                    // On an exception here the read is aborted and the callback gets the
                    // application with no error text.
                    XPlatformInterconnect.PostException(e, true);
                    _callback(iApp, null, null);
                }
            }
            else
                _callback(iApp, Language.Name(308, iApp), Language.Name(_msgErrTitle, iApp));
        }

        /// <summary>
        /// The counts stream holds 22 UInt16 values, one per setup section code from
        /// Device_AnalogInput_Setup (10) to Device_Modbus_Registers (31).
        /// </summary>
        private void _onReceiveCounts(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                List<CommIOTask> tasks = new List<CommIOTask>();
                // The count is read before the null check, so each pass consumes one UInt16 and
                // the i-th value stays aligned with code Device_AnalogInput_Setup + i.
                for (int i = 0; i < 22; i++)
                {
                    try
                    {
                        OSAccessCode cd = (OSAccessCode)(i + (int)OSAccessCode.Device_AnalogInput_Setup);
                        IVariableAttribute iAttr = iApp.CreateVariableAttribute((uint)cd, 0,
                            edbDataTypeCode.Invalid);

                        ushort cnt = Serialization.ReadUInt16(stream);
                        IDeviceSection iSec = iApp[iAttr];
                        if (iSec != null)
                        {
                            // The user archive setup section is read with at least 6 entries: a
                            // reported count of 2 becomes 6, while 9 stays 9.
                            if (iSec.SectionID == SectionCode.Setup_Archives_User)
                                if (cnt < 6)
                                    cnt = 6;
                            // AccessSize turns an entry count into bytes; a size of 0 or less
                            // queues nothing for this section.
                            int size = iSec.AccessSize(cnt);
                            if (size > 0)
                            {
                                tasks.Add(
                                    new CommIOTask(iSec.ToString(), iSec.BaseKey, iSec.AccessSize(cnt), iSec.NativeCode));
                                //added new code for the SIM (for the serial numner) 
                                //there are 341 point but I am only interested in the first one so I did not want to make a new section for it.
                                if (iSec.SectionID == SectionCode.Setup_Calibration_Tables)
                                {
                                    // The calibration archive section is queued as well, sized
                                    // with the same cnt; iSec now refers to that archive section.
                                    IVariableAttribute jAttr = iApp.CreateVariableAttribute((uint)OSAccessCode.Device_Calibration_Archive,
                                        0, edbDataTypeCode.Invalid);
                                    iSec = iApp[jAttr];
                                    if (iSec != null)
                                    {
                                        tasks.Add(
                                            new CommIOTask(iSec.ToString(), iSec.BaseKey, iSec.AccessSize(cnt), iSec.NativeCode));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ee)
                    {
                        // Any exception ends the loop at once: no tasks run, and the callback gets
                        // the application with no error text.
                        XPlatformInterconnect.PostException(ee, true);
                        _callback(iApp, null, null);
                        return;
                    }
                }

                // Every Configuration section whose NativeCode is not already queued is added with
                // BitSize >> 3 bytes, so a 320-bit section reads 40 bytes.
                IDeviceSection[] list = iApp.ToArray();
                foreach (IDeviceSection iSec in list)
                {
                    if (iSec.Classification == SectionClass.Configuration)
                    {
                        int i;
                        for (i = 0; i < tasks.Count; i++)
                            if (tasks[i].Code == iSec.NativeCode)
                                break;
                        if (i >= tasks.Count)
                            tasks.Add(new CommIOTask(iSec.ToString(), iSec.BaseKey,
                                (ushort)(iSec.BitSize >> 3), iSec.NativeCode));
                    }
                }
                // With no tasks, the callback reports success without another device request.
                if (tasks.Count > 0)
                    XPlatformInterconnect.Execute(iApp.Link, tasks, null, _onCfgReturned);
                else
                    _callback(iApp, null, null);
            }
            else
                _callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitle, iApp));
        }


        /// <summary>
        /// The callback runs only after all streams are loaded and EndAppUpdate has been called; a
        /// failed read gives a null application.
        /// </summary>
        private void _onCfgReturned(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                iApp.BeginAppUpdate();
                for (int i = 0; i < list.Length; i++)
                {
                    OSAccessCode cd = (OSAccessCode)list[i].Code;
                    IVariableAttribute iAttr = iApp.CreateVariableAttribute((uint)cd, 0, edbDataTypeCode.Invalid);
                    IDeviceSection iSec = iApp[iAttr];
                    iSec.Read(list[i].Stream);

                    // The as cast leaves DeviceCalibration null if the archive section does not
                    // implement IMoleComponentCalTables.
                    if ( iSec.SectionID == SectionCode.Archive_Calibration_Tables)
                        iApp.DeviceCalibration = iSec as IMoleComponentCalTables;
                }
                iApp.EndAppUpdate();
                _callback(iApp, null, null);
            }
            else
                _callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitle, iApp));
        }

        
        /// <summary>
        /// Array order fixes list[0] as the 512-byte customer read and list[1] as the 10-byte
        /// on-board code read.
        /// </summary>
        private static CommIOTask[] _devIdRead = {
				new CommIOTask("Reading Customer", DeviceCore.CreateKey(OSAccessCode.Device_Customer_Info, 0), (ushort)512, 2u),
				new CommIOTask("Reading Device ID", DeviceCore.CreateKey(OSAccessCode.HW_On_Board_CalCode, 0), (ushort)10, 3u)
			};
    }
}
