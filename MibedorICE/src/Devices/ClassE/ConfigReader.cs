/*
 * Reads a device's whole configuration into the application object through a chain of asynchronous
 * callbacks. Execute reads customer info and serial number, and _onAppDiscovery then reads the
 * table of section counts. _onReceiveCounts turns those counts into a list of read tasks, and
 * _onCfgReturned loads each returned stream into its section. iApp and _callback are the state
 * shared along the chain, and completion or failure is reported through _callback, where null
 * message strings mean success.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Mibedor.ICE.Types;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassE
{
	internal class ConfigReader
	{
		/// <summary>
		/// Message number passed to Language.Name for the error title; 308 supplies the error text
		/// in each failure callback below.
		/// </summary>
		internal const int _msgErrTitle = 307;
		// messages: 308 not found, not responding; 309 try again message

		private IDeviceApplication iApp;
		/// <summary>
		/// Stored by Execute and called later by the response handlers with (app, message, title).
		/// </summary>
		private OnConfigActionComplete _callback;

		public ConfigReader(IDeviceApplication pIApp)
		{
			this.iApp = pIApp;
		}

		public void Execute(OnConfigActionComplete callback)
		{
			this._callback = callback;

			CommAPI.Execute(this.iApp.Link, ConfigReader._devIdRead, null, this._onAppDiscovery);
		}

		private void _onAppDiscovery(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
		{
			// On failure this step still passes iApp to the callback, while the later failure
			// paths pass null.
			if (code == CommAPI.ResponseCode.Success) {
				try {
					// list[0] and list[1] follow the order of _devIdRead: customer info first,
					// then the 10-byte device ID, read as the serial number.
					this.iApp.CustomerData.ReadCustomer(list[0].Stream);
					this.iApp.CustomerData.ReadSN(list[1].Stream);

					// First get the section counts
					CommAPI.Read(this.iApp.Link, "Scanning Config.",
						DeviceCore.CreateKey(OSAccessCode.Device_Section_Counts, 0), 44, this._onReceiveCounts);
				} catch (Exception err) {
					// A failed parse or request is posted here, and the stored callback is not
					// called from this path.
					Program.PostException(err, true);
				}
			} else {
				// The device is on-line, but no response to an IOT3 command? Tell user to try again.
				this._callback(this.iApp, Language.Name(308, iApp), Language.Name(_msgErrTitle, this.iApp));
			}

		}

		private void _onReceiveCounts(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
		{
			if (code == CommAPI.ResponseCode.Success) {
				List<CommAPI.IOTask> togo = new List<CommAPI.IOTask>();
				// The 22 section counts map to access codes 10 to 31, two bytes each, so the
				// counts read is 44 bytes.
				const int SectCountsCnt = 22;
				for (int i = 0; i < SectCountsCnt; ++i) {
					OSAccessCode code2 = (OSAccessCode)(i + 10);
					ushort count = Serialization.ReadUInt16(stream);
					// Codes with no section in the application are skipped, but their two bytes
					// are still consumed so the later counts stay aligned.
					IDeviceSection sec = this.iApp[(uint)code2];
					if (sec != null) {
						ushort byteSz = sec.AccessSize(count);
						// A section whose count gives zero bytes gets no task at all.
						if (byteSz > 0) {
							togo.Add(new CommAPI.IOTask(sec.ToString(), sec.BaseKey, sec.AccessSize(count), sec.NativeCode));
						}
					}
				}

				// Configuration sections that are not yet listed are read whole.
				IDeviceSection[] appSecList = this.iApp.ToArray();
				// Configuration sections whose code already has a task are skipped; the rest are
				// read whole, sized from BitSize, e.g. 100 bits >> 3 gives 12 bytes, dropping the
				// last 4 bits.
				foreach (IDeviceSection cfgSec in appSecList) {
					if (cfgSec.Classification == SectionClass.Configuration) {
						int idx = 0;
						for (; idx < togo.Count; ++idx) {
							if (togo[idx].Code == cfgSec.NativeCode) {
								break;
							}
						}
						if (idx >= togo.Count) {
							togo.Add(new CommAPI.IOTask(cfgSec.ToString(), cfgSec.BaseKey, (ushort)(cfgSec.BitSize >> 3), cfgSec.NativeCode));
						}
					}
				}

				if (togo.Count > 0) {
					CommAPI.Execute(this.iApp.Link, togo, null, this._onCfgReturned);
				} else {
					// Nothing to read is reported as success.
					this._callback(this.iApp, null, null);
				}
			} else {
				this._callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitle, this.iApp));
			}
		}

		private void _onCfgReturned(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
		{
			if (code == CommAPI.ResponseCode.Success) {
				// All section reads are bracketed by BeginAppUpdate and EndAppUpdate.
				this.iApp.BeginAppUpdate();
				for (int i = 0; i < list.Length; ++i) {
					OSAccessCode code2 = (OSAccessCode)list[i].Code;
					// The section is found through a variable attribute built from the returned
					// task code at offset 0, so each returned code must match a section of iApp.
					Types.Interfaces.IVariableAttribute att = this.iApp.CreateVariableAttribute((uint)code2, 0, edbDataTypeCode.Invalid);
					IDeviceSection sec = this.iApp[att];
					sec.Read(list[i].Stream);
				}
				this.iApp.EndAppUpdate();
				// The read succeeded, so callback with null string params.
				this._callback(this.iApp, null, null);
			} else {
				this._callback(null, Language.Name(308, iApp), Language.Name(_msgErrTitle, this.iApp));
			}
		}

		// List of IOTasks to be passed to CommAPI.Execute
		private static CommAPI.IOTask[] _devIdRead = new CommAPI.IOTask[] {
			new CommAPI.IOTask("Reading Customer", DeviceCore.CreateKey(OSAccessCode.Device_Customer_Info, 0), 0x200, 2),
			new CommAPI.IOTask("Reading Device ID", DeviceCore.CreateKey(OSAccessCode.HW_On_Board_CalCode, 0), 10, 3) };
	}
}
