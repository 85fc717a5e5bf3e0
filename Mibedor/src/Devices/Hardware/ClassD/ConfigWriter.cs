/*
 * Writes the application's configuration back to a device, but only after confirming it is the
 * same device. Execute reads the identification block. _onAppDiscovery compares the parsed GUID
 * and serial with iApp.DiscoveryInfo and stops on a mismatch. On a match it writes a fixed word to
 * OS_Id, serializes every configuration section into the tasks kept in togo, and sends them.
 * _onCfgWritten then writes a summary of those tasks to OS_Force_Flash, and _onWriteComplete turns
 * the result into the callback. The field stream is cleared and reused for both writes.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;

namespace Mibedor.Devices.Hardware.ClassD
{
	internal class ConfigWriter
	{
		private IDeviceApplication iApp;
		private OnConfigActionComplete _callback;
		private MemoryStream stream = new MemoryStream();
		private List<CommIOTask> togo = null;

		public ConfigWriter(IDeviceApplication pIApp) { iApp = pIApp; }

		public void Execute(OnConfigActionComplete callback)
		{
			_callback = callback;
			XPlatformInterconnect.Execute(iApp.Link, _devIdRead, null, new CommOnCompleteJob(_onAppDiscovery));
		}

		private void _onAppDiscovery(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
		{
			if (code == CommResponseCode.Success)
			{
				Guid iGuid = Serialization.ReadGuid(list[0].Stream);
				// The 0x30-byte block is parsed as a GUID followed by 32 serial characters, the
				// same layout Service.OnDiscoveryRead uses.
				char[] sn = Serialization.ReadChars(list[0].Stream, 32);
				Discovery d = new Discovery(list[0].Link, iGuid, sn);
				if (!iApp.DiscoveryInfo.Equals(d))
				{ _callback(null, Language.Desc(500), Language.Name(501, iApp)); }
				else
				{
					stream.SetLength(0);
					uint key = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
					Serialization.Write(19513365u, stream);
					XPlatformInterconnect.Write(iApp.Link, "Resetting IAP", key, stream, null);

					togo = new List<CommIOTask>();
					IDeviceSection[] iSecs = iApp.ToArray();
					// togo is kept so that _onCfgWritten can summarize the same streams it sent.
					foreach (IDeviceSection iSec in iSecs) if (Constants.IsConfiguration((OSAccessCode)iSec.NativeCode)) togo.Add(_buildTask(iSec));
					XPlatformInterconnect.Execute(iApp.Link, togo, null, new CommOnCompleteJob(_onCfgWritten));
				}
			}
			else _callback(null, Language.Name(308, iApp), Language.Name(309, iApp));
		}

		private void _onCfgWritten(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
		{
			if (code == CommResponseCode.Success)
			{
				stream.SetLength(0);
				Serialization.Write(19513365u, stream);
				// The count written is togo.Count - 1: five tasks give 4. The loop below leaves
				// out tasks whose Code is 65.
				Serialization.Write((byte)(togo.Count - 1), stream);

				foreach (CommIOTask iTask in togo) if (iTask.Code != 65u)
					{
						// _buildTask leaves each stream positioned at its end, so it is rewound
						// before the CRC is taken from the start.
						iTask.Stream.Seek(0, SeekOrigin.Begin);
						// Each entry is the code as a byte, the length as a ushort, then the CRC32
						// as a uint.
						Serialization.Write((byte)iTask.Code, stream);
						Serialization.Write((ushort)iTask.Stream.Length, stream);
						uint crc = Serialization.CRC32OnBuffer(iTask.Stream, iTask.Length);
						Serialization.Write(crc, stream);
					}

				uint key = DeviceCore.CreateKey(OSAccessCode.OS_Force_Flash, 0);
				XPlatformInterconnect.Write(iApp.Link, "Resetting Parameters", key, stream, _onWriteComplete);
			}
			else _callback(null, Language.Name(308, iApp), Language.Name(309, iApp));
			// Runs on both success and failure, so the task list is dropped once this step ends.
			togo = null;
		}

		private void _onWriteComplete(CommResponseCode code, Stream stream, object asyncObj)
		{
			switch (code)
			{
				case CommResponseCode.Success: _callback(iApp, null, null); break;
				// ErrorFunction gets its own message pair; every other non-success code shares the
				// generic one.
				case CommResponseCode.ErrorFunction: _callback(null, Language.Desc(501, iApp), Language.Name(501, iApp)); break;
				default: _callback(null, Language.Name(308, iApp), Language.Name(309, iApp)); break;
			}
		}

		private static CommIOTask _buildTask(IDeviceSection iSec)
		{
			// Each section is written into its own MemoryStream, which then becomes the task's
			// payload.
			MemoryStream ms = new MemoryStream();
			iSec.Write(ms);
			return new CommIOTask(iSec.ToString(), iSec.BaseKey, ms, iSec.NativeCode);
		}

		private static CommIOTask[] _devIdRead = {
												new CommIOTask("Reading Device ID", DeviceCore.CreateKey(OSAccessCode.Application_Identification,0), 0x30, 0),
											};
	}
}
