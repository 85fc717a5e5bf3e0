/*
 * Writes the application's configuration to a device in asynchronous steps that share iApp,
 * _callback, the reusable stream and the togo task list. Execute reads the application identity,
 * and _onAppDiscovery checks it against iApp, sends a reset command and writes each configuration
 * section. _onCfgWritten then sends a summary of code, length and CRC32 per section to the
 * force-flash key. _onWriteComplete maps the final response code to the callback, with null
 * strings meaning success.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;

namespace Mibedor.ICE.Devices.ClassE
{
	internal class ConfigWriter
	{
		private IDeviceApplication iApp;
		private OnConfigActionComplete _callback;

		/// <summary>
		/// Reused for both command payloads; each builder clears it with SetLength(0) first.
		/// </summary>
		private MemoryStream stream = new MemoryStream();
		private static CommAPI.IOTask[] _devIdRead = new CommAPI.IOTask[] {
			new CommAPI.IOTask("Reading Device ID", DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0),
				48, 0)};

		/// <summary>
		/// Set in _onAppDiscovery and cleared once _onCfgWritten has built the summary, so it only
		/// lives between those two steps.
		/// </summary>
		private List<CommAPI.IOTask> togo = null;

		public ConfigWriter(IDeviceApplication pIApp)
		{
			this.iApp = pIApp;
		}

		public void Execute(OnConfigActionComplete callback)
		{
			this._callback = callback;
			CommAPI.Execute(this.iApp.Link, ConfigWriter._devIdRead, null, this._onAppDiscovery);
		}

		private void _onAppDiscovery(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
		{
			if (code == CommAPI.ResponseCode.Success) {
				// The 48-byte identity is read as a GUID followed by 32 characters, then compared
				// with the discovery info held by iApp.
				Guid guid = Serialization.ReadGuid(list[0].Stream);
				char[] name = Serialization.ReadChars(list[0].Stream, 32);
				Discovery discovery = new Discovery(list[0].Link, guid, name);

				if (!this.iApp.DiscoveryInfo.Equals(discovery)) {
					// A different application on the device stops the sequence before anything is
					// written.
					this._callback(null, Language.Desc(500), Language.Name(501, iApp));
					// There is no delayed callback, this.iApp has be be of the reset device.
					return;
				}

				// Reset the device and all of its parameters to defaults
				this.stream.SetLength(0);
				uint dUp = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
				Serialization.Write(0x0129C015u, this.stream);
				// Sent with no completion callback, so its result is not checked before the
				// section writes are queued.
				CommAPI.Write(this.iApp.Link, "Resetting IAP", dUp, this.stream, null);

				this.togo = new List<CommAPI.IOTask>();
				IDeviceSection[] appSecList = this.iApp.ToArray();
				foreach (IDeviceSection sec in appSecList) {
					// Sections are chosen by Constants.IsConfiguration on their native code, and
					// each is serialized now into its own stream by _buildTask.
					if (Constants.IsConfiguration((OSAccessCode)sec.NativeCode)) {
						this.togo.Add(ConfigWriter._buildTask(sec));
					}
				}

				CommAPI.Execute(this.iApp.Link, this.togo, null, this._onCfgWritten);
			} else {
				this._callback(null, Language.Name(308, this.iApp), Language.Name(309, this.iApp));
			}
		}

		private void _onCfgWritten(CommAPI.ResponseCode code, CommAPI.StreamInfo[] list, object asyncObj)
		{
			if (code == CommAPI.ResponseCode.Success) {
				// Scnd to the device again and guarantee that only these
				// parameters are updated.
				this.stream.SetLength(0);
				Serialization.Write(0x0129C015u, this.stream);
				// Summary layout: the same command word, an entry count byte, then per task one
				// code byte, a ushort stream length and a CRC32.
				Serialization.Write((byte)(this.togo.Count - 1), this.stream); // Don't count the device ID
				foreach (CommAPI.IOTask task in this.togo) {
					// Tasks with code 65 get no entry, matching the count byte that is one less
					// than togo.Count.
					if (task.Code != 65) { // Won't write it anyway
						// Rewind first because the section write already moved the task stream's
						// position, and the CRC reads from the start.
						task.Stream.Seek(0, SeekOrigin.Begin);
						Serialization.Write((byte)task.Code, this.stream);
						Serialization.Write((ushort)task.Stream.Length, this.stream);
						uint crc = Serialization.CRC32OnBuffer(task.Stream, (uint)task.Length);
						Serialization.Write(crc, this.stream);
					}
				}
				uint dUp = DeviceCore.CreateKey(OSAccessCode.OS_Force_Flash, 0);
				CommAPI.Write(this.iApp.Link, "Resetting Parameters", dUp, this.stream, this._onWriteComplete);
			} else {
				this._callback(null, Language.Name(308, this.iApp),
					Language.Name(309, this.iApp));
			}
			// Runs on both branches, so a later run must rebuild togo in _onAppDiscovery.
			this.togo = null;
		}

		private void _onWriteComplete(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
		{
			switch (code) {
				case CommAPI.ResponseCode.Success:
					// The write succeeded, so callback with null string params.
					this._callback(this.iApp, null, null);
					break;
				// A function error from the device gets message 501 instead of the generic 308/309
				// pair.
				case CommAPI.ResponseCode.ErrorFunction:
					this._callback(null, Language.Desc(501, this.iApp),
						Language.Name(501, this.iApp));
					break;
				default:
					this._callback(null, Language.Name(308, this.iApp),
						Language.Name(309, this.iApp));
					break;
			}
		}


		// This function creates CommAPI.IOTask classes from iApp sections.
		private static CommAPI.IOTask _buildTask(IDeviceSection iSec)
		{
			// The section writes itself into a fresh stream, which the task then carries as the
			// data to send.
			MemoryStream strm = new MemoryStream();
			iSec.Write(strm);
			CommAPI.IOTask task = new CommAPI.IOTask(iSec.ToString(), iSec.BaseKey, strm, iSec.NativeCode);

			return task;
		}
	}
}
