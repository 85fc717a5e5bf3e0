/*
 * Reads a device's identity and configuration sections over its link through a chain of
 * asynchronous handlers. Execute stores the completion callback and starts a two-task read.
 * _onAppDiscovery loads customer and serial data, then requests the section-count table.
 * _onReceiveCounts turns the counts into one read task per section, and _onCfgReturned loads each
 * returned stream into its section. The stored callback receives the application on success, or
 * localized message and title strings on failure.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Mibedor.ICE;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassD
{
    internal class ConfigReader
    {
        /// <summary>
        /// Message index used as the title of each failure this reader reports.
        /// </summary>
        internal const int _msgErrTitle = 307;

        private IDeviceApplication iApp;
        private OnConfigActionComplete _callback;

        public ConfigReader(IDeviceApplication pIApp)
        {
            iApp = pIApp;
        }
        public void Execute(OnConfigActionComplete callback)
        {
            _callback = callback;

            CommAPI.Execute(iApp.Link, _devIdRead, null, _onAppDiscovery);
        }
        void _onAppDiscovery(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success)
            {
                try
                {
                    // Streams come back in _devIdRead order, so index 0 is the 512-byte customer
                    // block and index 1 the 10-byte calibration-code read used for the serial
                    // number.
                    iApp.CustomerData.ReadCustomer(list[0].Stream);
                    iApp.CustomerData.ReadSN(list[1].Stream);

                    // 44 bytes are requested for the section counts, and the loop below reads 22
                    // UInt16 values from that stream.
                    CommAPI.Read(iApp.Link, "Scanning Config.", DeviceCore.CreateKey(OSAccessCode.Device_Section_Counts,0), 
                        (UInt16)44, _onReceiveCounts);
                }
                catch (Exception ex) { Program.PostException(ex, true); }
            }
            else
            {
                _callback(iApp, Language.Name(308, iApp), Language.Name(_msgErrTitle, iApp));
            }
        }
        void _onReceiveCounts(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success)
            {
                List<CommAPI.IOTask> devTasks = new List<CommAPI.IOTask>();

                // Entry ix of the count table belongs to access code ix + 10, so the 22 entries
                // cover codes 10 through 31; codes with no section in the application are skipped.
                for (int ix = 0; ix < 22; ix++)
                {
                    OSAccessCode code2 = (OSAccessCode)(ix + 10);
                    UInt16 temp = Serialization.ReadUInt16(stream);
                    IDeviceSection iSec = iApp[(UInt32)code2];
                    if (iSec != null)
                    {
                        // AccessSize turns the device-reported count into the read length; a zero
                        // result leaves the section out of the batch.
                        UInt16 realSize = iSec.AccessSize(temp);
                        if (realSize > 0)
                            devTasks.Add(new CommAPI.IOTask(iSec.ToString(), iSec.BaseKey, iSec.AccessSize(temp), (UInt32)iSec.NativeCode));
                    }
                }
                // Configuration sections not already queued from the count table are still read,
                // sized from their bit width; the NativeCode search keeps a section from being
                // queued twice.
                IDeviceSection[] list = iApp.ToArray();
                foreach (IDeviceSection iSec in list)
                {
                    if (iSec.Classification == SectionClass.Configuration)
                    {
                        int ix = 0;
                        for (; ix < devTasks.Count; ix++)
                            if (devTasks[ix].Code == iSec.NativeCode)
                                break;
                        if (ix >= devTasks.Count)
                            devTasks.Add(new CommAPI.IOTask(iSec.ToString(), iSec.BaseKey, (ushort)(iSec.BitSize >> 3), (UInt32)iSec.NativeCode));
                    }
                }

                // With nothing to read, the chain finishes at once as a success.
                if (devTasks.Count > 0)
                    CommAPI.Execute(iApp.Link, devTasks, null, _onCfgReturned);
                else
                    _callback(iApp, null, null);
            }
            else
            {
                _callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitle, iApp));
            }
        }
        void _onCfgReturned(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
        {
            if (code == CommAPI.ResponseCode.Success)
            {
                iApp.BeginAppUpdate();
                for (int ix = 0; ix < list.Length; ix++)
                {
                    // Each returned Code is a section's access code, wrapped in a variable
                    // attribute to look up the section that reads the stream.
                    OSAccessCode code2 = (OSAccessCode)(int)list[ix].Code;
                    IVariableAttribute mtOut = iApp.CreateVariableAttribute((uint)code2, 0, edbDataTypeCode.Invalid);
                    IDeviceSection iSec = iApp[mtOut];
                    iSec.Read(list[ix].Stream);
                }
                iApp.EndAppUpdate();
                _callback(iApp, null, null);
            }
            else
            {
                _callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitle, iApp));
            }
        }
        static CommAPI.IOTask[] _devIdRead =
          new CommAPI.IOTask[] {
            new CommAPI.IOTask("Reading Customer", DeviceCore.CreateKey(OSAccessCode.Device_Customer_Info, 0), (UInt16)512, 2u),
            new CommAPI.IOTask("Reading Device ID", DeviceCore.CreateKey(OSAccessCode.HW_On_Board_CalCode, 0), (UInt16)10, 3u)};
    }
}
