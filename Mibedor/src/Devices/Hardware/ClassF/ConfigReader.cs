/*
 * Loads a device's configuration through a chain of asynchronous reads, each started from the
 * callback of the one before it. The chain first reads the customer, serial-number and fingerprint
 * streams as one batch. It then reads the IO card scan, the IO card counts and the per-section
 * item counts. The sizes found on the way fill the shared tasks list, which is then run as one
 * batch and read into the application's sections, and cards are created from the stored scan.
 * Execute must start each run: it clears tasks and stores the callback, which receives the
 * application and two null strings on success, or error texts when a step does not report success.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassF
{
    internal class ConfigReader
    {
        /// <summary>
        /// Language id of the title text passed to the callback on every failure path.
        /// </summary>
        internal const int _msgErrTitleId = 307;
        /// <summary>
        /// Set by a cast with "as", so the application passed to the constructor must implement
        /// IDeviceApplicationX or every later step dereferences null.
        /// </summary>
        private IDeviceApplicationX iApp;
        /// <summary>
        /// Stored by Execute and called when the chain finishes or a step reports a non-success
        /// code. Steps that throw post the exception instead and do not call it.
        /// </summary>
        private OnConfigActionComplete _callback;
        /// <summary>
        /// Filled by the IO-count and section-count steps, then run as one batch in
        /// _onReceiveCounts; cleared at the start of each Execute.
        /// </summary>
        private List<CommIOTask> tasks = new List<CommIOTask>();

        /// <summary>
        /// Scan result kept between steps so _onCfgReturned can create cards from it after the
        /// section data is loaded.
        /// </summary>
        private HybridX.IOCARDInfo cardInfo = null;
        /// <summary>
        /// Results come back in this array order, and _onAppDiscovery reads them by position:
        /// customer at 0, serial number at 1, fingerprint at 2.
        /// </summary>
        static CommIOTask[] _devIdRead = new CommIOTask[]
        {
            new CommIOTask("Reading Customer",ApplicationX.CreateKey(OSAccessCode.Device_Customer_Info,0u), (ushort)512, (uint)XPlatformInterconnect.edbCommProps.CustomerInfo)
            ,new CommIOTask("Reading Device ID", ApplicationX.CreateKey(OSAccessCode.HW_On_Board_CalCode,0u), (ushort)10, (uint)XPlatformInterconnect.edbCommProps.SerialNumber)
            ,new CommIOTask("Reading Device ID", ApplicationX.CreateKey(OSAccessCode.Fingerprint,0u), (ushort)144, (uint)XPlatformInterconnect.edbCommProps.FingerPrint)
        };

        public ConfigReader(IDeviceApplication pIApp)
        {
            iApp = pIApp as IDeviceApplicationX;
        }

        public void Execute(OnConfigActionComplete callback)
        {
            tasks.Clear();
            _callback = callback;
            XPlatformInterconnect.Execute(iApp.Link, _devIdRead, null, _onAppDiscovery);
        }
        private void _onAppDiscovery(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                try
                {
                    // The stream indexes must match the order of _devIdRead; reordering that array
                    // without changing these lines feeds the wrong data to each reader.
                    iApp.CustomerData.ReadCustomer(list[0].Stream);
                    iApp.CustomerData.ReadSN(list[1].Stream);
                    ((ApplicationX)iApp).UpdateFingerpring(list[2].Stream);
                    ushort iSize = 1088;
                    // Next step of the chain: a fixed-size read whose result goes to
                    // _onReceiveIOCardScanData.
                    XPlatformInterconnect.Read(iApp.Link, "Scanning Cards", iApp.CreateKey(0x0059, 0x00), iSize, _onReceiveIOCardScanData);
                }
                catch (Exception exc)
                {
                    // An exception ends the chain here; the callback is not called.
                    XPlatformInterconnect.PostException(exc, true);
                }
                return;
            }
            _callback(iApp, Language.Name(308, iApp), Language.Name(_msgErrTitleId, iApp));
        }

        private void _onReceiveIOCardScanData(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                try
                {
                    // Stored for _onCfgReturned, which builds cards from its Items once the
                    // section data is in.
                    cardInfo = new HybridX.IOCARDInfo(stream);
                    XPlatformInterconnect.Read(iApp.Link, "Scanning IO", ApplicationX.CreateKey(OSAccessCode.Device_IO_Counts, 0), 40, _onReceiveIOCardCounts);
                }
                catch (Exception exc)
                {
                    XPlatformInterconnect.PostException(exc, true);
                }
                return;
            }
            _callback(iApp, Language.Name(308, iApp), Language.Name(_msgErrTitleId, iApp));
        }

        private void _onReceiveIOCardCounts(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                // If the IO channels section is missing or of another type, no task is queued for
                // it, but the chain still goes on to the section counts.
                IAcanthaIOCards iSec = iApp[SectionCode.Setup_IOChannels] as IAcanthaIOCards;
                if (iSec != null)
                {
                    // The stream holds an Int32 item count followed by 16 card-type bytes, and the
                    // section's read size comes from both.
                    int itemCount = Serialization.ReadInt32(stream);
                    byte[] cardTypes = new byte[16];
                    Serialization.ReadBytes(stream, cardTypes);
                    UInt16 iSize = iSec.AccessSize(itemCount, cardTypes);
                    tasks.Add(new CommIOTask(iSec.ToString(), iSec.BaseKey, iSize, iSec.NativeCode));
                }
                XPlatformInterconnect.Read(iApp.Link, "Scanning Config.", ApplicationX.CreateKey(OSAccessCode.Device_Section_Counts, 0), 46, _onReceiveCounts);
                return;
            }
            _callback(iApp, Language.Name(308, iApp), Language.Name(_msgErrTitleId, iApp));
        }
        private void _onReceiveCounts(CommResponseCode code, Stream stream, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                // The application setup section is always queued, sized with an item count of 0,
                // before the per-section counts are read.
                IDeviceSection iSec = iApp[SectionCode.Setup_Application];
                tasks.Add(new CommIOTask(iSec.ToString(), iSec.BaseKey, iSec.AccessSize(0), iSec.NativeCode));
                // The stream holds 23 UInt16 counts in order, one for each access code from 10 to
                // 32: loop 0 gives code 10 and loop 22 gives code 32. The count is read before the
                // section lookup, so the stream stays aligned even when a code has no section.
                for (int loop = 0; loop < 23; loop++)
                {
                    OSAccessCode code1 = (OSAccessCode)loop + 10;
                    UInt16 itemCount = Serialization.ReadUInt16(stream);
                    IDeviceSection iSec1 = iApp[(uint)code1];
                    // IO channels are skipped here because their task was already sized from the
                    // card counts in the previous step.
                    if (iSec1 != null && iSec1.SectionID != SectionCode.Setup_IOChannels)
                    {
                        UInt16 iSize = iSec1.AccessSize(itemCount);
                        // Sections whose computed size is 0 get no read task.
                        if (iSize > 0)
                            tasks.Add(new CommIOTask(iSec1.ToString(), iSec1.BaseKey, iSec1.AccessSize(itemCount), iSec1.NativeCode));
                    }
                }
                if (tasks.Count > 0)
                    XPlatformInterconnect.Execute(iApp.Link, tasks, null, _onCfgReturned);
                else
                    _callback(iApp, null, null);
                return;
            }
            // In this failure path the application argument passed to the callback is null.
            _callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitleId, iApp));
        }
        private void _onCfgReturned(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
        {
            if (code == CommResponseCode.Success)
            {
                // All section reads and card additions happen between BeginAppUpdate and
                // EndAppUpdate.
                iApp.BeginAppUpdate();
                for (int loop = 0; loop < list.Length; loop++)
                {
                    // Each returned stream carries the access code of its section, and a variable
                    // attribute built from that code looks the section up again.
                    OSAccessCode code1 = (OSAccessCode)list[loop].Code;
                    IVariableAttribute attr = iApp.CreateVariableAttribute((uint)code1, 0u, edbDataTypeCode.Invalid);
                    IDeviceSection iSec = iApp[attr];
                    iSec.Read(list[loop].Stream);
                    // The calibration tables section is also published as the application's
                    // DeviceCalibration.
                    if (iSec.SectionID == SectionCode.Archive_Calibration_Tables)
                        iApp.DeviceCalibration = iSec as IMoleComponentCalTables;
                }
                IAcanthaIOCards iCards = iApp[SectionCode.Setup_IOChannels] as IAcanthaIOCards;
                // Cards are created from the scan only when the scan found items and no card is
                // configured yet, so loaded card settings are kept.
                if (iCards != null && cardInfo.Items.Length > 0 && iCards.Array.Count == 0)
                {
                    for (int loop = 0; loop < cardInfo.Items.Length; loop++)
                    {
                        // A Retrofit or H2SModule entry is followed by two entries for its
                        // detectors, and loop += 2 steps over them. For example, scan items
                        // [Retrofit, valid, invalid] give one Retrofit card with only Detector1
                        // enabled, and the loop goes on at index 3. Other types advance by one.
                        switch (cardInfo.Items[loop].type)
                        {
                            case edbCardType.Retrofit:
                                IAcanthaIOCardRetrofitH2S iRetro = iCards.AddCard(edbCardType.Retrofit) as IAcanthaIOCardRetrofitH2S;
                                if (cardInfo.Items[loop + 1].isValid)
                                    iRetro.H2SCard.Detector1Enable = true;
                                if (cardInfo.Items[loop + 2].isValid)
                                    iRetro.H2SCard.Detector2Enable = true;
                                loop += 2;
                                break;
                            case edbCardType.H2SModule:
                                IAcanthaIOCardH2SModule iH2S = iCards.AddCard(edbCardType.H2SModule) as IAcanthaIOCardH2SModule;
                                if (cardInfo.Items[loop + 1].isValid)
                                    iH2S.Detector1Enable = true;
                                if (cardInfo.Items[loop + 2].isValid)
                                    iH2S.Detector2Enable = true;
                                loop += 2;
                                break;
                        }
                    }
                }
                iApp.EndAppUpdate();
                _callback(iApp, null, null);
                return;
            }
            _callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitleId, iApp));
        }


    }
}
