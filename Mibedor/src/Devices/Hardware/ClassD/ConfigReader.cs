/*
 * Reads a device's configuration through a chain of asynchronous callbacks. Execute stores the
 * callback and reads customer info and a calibration-code block. _onAppDiscovery loads both into
 * CustomerData, then reads a 44-byte block of section counts. _onReceiveCounts turns those counts,
 * plus every configuration section, into one batch of read tasks. _onCfgReturned loads each
 * returned stream into its section. Each step reports failure through the stored callback, so
 * Execute must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassD
{
	internal class ConfigReader
	{
		/// <summary>
		/// Language index used as the error title in every failure callback below.
		/// </summary>
		internal const int _msgErrTitle = 307;

		private IDeviceApplication iApp;
		private OnConfigActionComplete _callback;

		public ConfigReader(IDeviceApplication pIApp) { iApp = pIApp; }

		public void Execute(OnConfigActionComplete callback)
		{
			_callback = callback;
			// The two tasks in _devIdRead come back in order, which is why the next step indexes
			// list[0] and list[1].
			XPlatformInterconnect.Execute(iApp.Link, _devIdRead, null, new CommOnCompleteJob(_onAppDiscovery));
		}

		private void _onAppDiscovery(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
		{
			if (code == CommResponseCode.Success)
				try
				{
					iApp.CustomerData.ReadCustomer(list[0].Stream);
					iApp.CustomerData.ReadSN(list[1].Stream);
					// 44 bytes hold the 22 two-byte counts that _onReceiveCounts reads in
					// sequence.
					XPlatformInterconnect.Read(iApp.Link, "Scanning Config.", DeviceCore.CreateKey(OSAccessCode.Device_Section_Counts, 0), 44, _onReceiveCounts);
				}
				catch (Exception ex) { XPlatformInterconnect.PostException(ex, true); }
			else _callback(iApp, Language.Name(308, iApp), Language.Name(_msgErrTitle, iApp));
		}

		private void _onReceiveCounts(CommResponseCode code, Stream stream, object asyncObj)
		{
			if (code == CommResponseCode.Success)
			{
				List<CommIOTask> list = new List<CommIOTask>();
				// Count i belongs to access code i + 10: i = 0 gives code 10, and i = 21 gives
				// code 31.
				for (int i = 0; i < 22; i += 1)
				{
					OSAccessCode ac = (OSAccessCode)(i + 10);
					// The count is read before the null check, so the stream keeps its place even
					// when the application has no section for this code.
					ushort count = Serialization.ReadUInt16(stream);
					IDeviceSection iSec = iApp[(uint)ac];
					if (iSec != null)
					{
						// Sections whose AccessSize is 0 for this count are not read.
						ushort sz = iSec.AccessSize(count);
						if (sz > 0) list.Add(new CommIOTask(iSec.ToString(), iSec.BaseKey, iSec.AccessSize(count), iSec.NativeCode));
					}
				}

				IDeviceSection[] aSec = iApp.ToArray();
				foreach (IDeviceSection iSec in aSec) if (iSec.Classification == SectionClass.Configuration)
					{
						// Linear search so that a section already queued by its count is not added
						// twice.
						int j = 0; for (; j < list.Count; j += 1) if (list[j].Code == iSec.NativeCode) break;

						if (!(j < list.Count))
							list.Add(new CommIOTask(iSec.ToString(), iSec.BaseKey, (ushort)(iSec.BitSize >> 3), iSec.NativeCode));
					}

				// With nothing to read, the callback reports success at once.
				if (list.Count > 0) XPlatformInterconnect.Execute(iApp.Link, list, null, new CommOnCompleteJob(_onCfgReturned));
				else _callback(iApp, null, null);
			}
			else _callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitle, iApp));
		}

		private void _onCfgReturned(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
		{
			if (code == CommResponseCode.Success)
			{
				iApp.BeginAppUpdate();
				for (int j = 0; j < list.Length; j += 1)
				{
					// Each stream's Code is the NativeCode given to its task in _onReceiveCounts.
					// It is mapped back to the section through a variable attribute.
					OSAccessCode ac = (OSAccessCode)list[j].Code;
					IVariableAttribute va = iApp.CreateVariableAttribute((uint)ac, 0, edbDataTypeCode.Invalid);
					IDeviceSection iSec = iApp[va];
					iSec.Read(list[j].Stream);

					if (iSec.SectionID == SectionCode.Archive_Calibration_Tables)
						iApp.DeviceCalibration = iSec as IMoleComponentCalTables;
				}
				iApp.EndAppUpdate();

				_callback(iApp, null, null);
			}
			else _callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitle, iApp));
		}

		private static CommIOTask[] _devIdRead = {
												new CommIOTask("Reading Customer", DeviceCore.CreateKey(OSAccessCode.Device_Customer_Info,0), 512, 2),
												new CommIOTask("Reading Device ID", DeviceCore.CreateKey(OSAccessCode.HW_On_Board_CalCode, 0), 0x0A, 3)
											};
	}
}
