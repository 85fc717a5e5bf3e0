/*
 * Drives a dialog that loads an Intel Hex image and programs it into a device over a link, in
 * seven phases. Choosing a file parses and validates it locally (phase 0) and enables Start, and
 * Start runs phases 1 to 7 in order. Each phase method is a small state machine keyed by
 * currentPhaseStep: it sets the next step and issues one asynchronous CommAPI read or write. The
 * completion callback then stores the reply in rxStream and calls _dispatchPhase to resume.
 * programDataIndex and txStream are shared across phases as the flash cursor and the request
 * buffer.
 */
#define OSX2
#define APPLICATION
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.UserForms;
using Mibedor.ICE.UserForms.Dialogs;

#pragma warning disable 1591

namespace Mibedor.ICE.Devices.ClassE
{
	internal class HexWriter
	{
		/// <summary>
		/// Address limits within the memory image: the application area starts at 0x10000, and the
		/// default configuration block spans 0x8000 through 0xFFFF, which is 32768 bytes.
		/// </summary>
		private const int
			minAppAddress = 0x00010000,
			minCfgAddress = 0x00008000,
			maxCfgAddress = 0x0000FFFF;
		// --------------------------------------------------------------------------
		IDeviceLink iLink;
		DialogHexBurner dlg;
		Form parent;
		TextBox textBox;
		Discovery fileDiscovery;
		Discovery deviceDiscovery;
		IDeviceLink fileKernel;
		IDeviceLink deviceKernel;
		/// <summary>
		/// Reply from the last successful callback; _onEraseComplete sets it to null on failure,
		/// and the halt phase reads that as no answer yet.
		/// </summary>
		MemoryStream rxStream;
		/// <summary>
		/// Bytes sent per flash write, so a 32768-byte region takes 128 writes.
		/// </summary>
		const int scoopLength = 0x100;
		/// <summary>
		/// Size of the kernel section, taken from the start of the image.
		/// </summary>
		const int osPgmSize = 0x8000;

		/// <summary>
		/// Labels indexed by phase number: entry 0 is shown during file validation, and entries 1
		/// to 7 match the cases in _dispatchPhase.
		/// </summary>
		private static string[] phases =
		{
			"Validate Hex File",
            "Verify Device",
            "Enter Program Mode",
			"Verify Kernel",
            "Write Hex File",
            "Verify Hex File",
            "Write Base Config.",
            "Restart Device"
        };

		/// <summary>
		/// Adds a path box and a browse button to the dialog's file panel; the button's handler
		/// fills the box and loads the chosen file.
		/// </summary>
		void initializeControls(Panel panel)
		{
			// init parent form fields
			textBox = new TextBox();
			textBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			textBox.Location = new System.Drawing.Point(1, 1);
			textBox.Name = "textBox1";
			textBox.Size = new System.Drawing.Size(580, 20);
			textBox.TabIndex = 0;
			Button button = new Button();
			button.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			button.Location = new System.Drawing.Point(598, 1);
			button.Name = "button1";
			button.Size = new System.Drawing.Size(37, 20);
			button.TabIndex = 1;
			button.Text = "...";
			button.UseVisualStyleBackColor = true;
			button.Click += new EventHandler(button_Click);

			panel.Controls.Add(textBox);
			panel.Controls.Add(button);
		}

		/// <summary>
		/// Memory image of the hex file, set only after validation passes; _startCycle does nothing
		/// while it is null.
		/// </summary>
		byte[] programmingData = null;
		/// <summary>
		/// currentPhase selects the phase method, and currentPhaseStep selects the step it resumes
		/// at when the next callback calls _dispatchPhase.
		/// </summary>
		int
			currentPhase = 0,
			currentPhaseStep = 0;
		/// <summary>
		/// Request buffer reused by every write; each request truncates it first, and the write
		/// retry path uses its length to rewind the cursor.
		/// </summary>
		MemoryStream txStream = new MemoryStream();
		/// <summary>
		/// Cursor into programmingData shared by the kernel, application, verify and config phases;
		/// each phase sets it before use.
		/// </summary>
		int programDataIndex = 0;

		/// <summary>
		/// Wires the dialog's Start action to _startCycle, loads the phase labels and adds the file
		/// picker controls.
		/// </summary>
		public HexWriter(IDeviceLink link, DialogHexBurner pDlg, Form pParent)
		{
			iLink = link;
			dlg = pDlg;
			parent = pParent;
			dlg.RegisterStart(_startCycle);
			dlg.InitializePhases(phases);
			initializeControls(dlg.GetFileLoadingPanel());
			Misc.CenterWindow(dlg);
		}

		/// <summary>
		/// Start stays disabled unless the chosen file parses and validates. The dialog drops
		/// TopMost while the picker is open so the picker is not covered by it, and regains TopMost
		/// afterward.
		/// </summary>
		private void button_Click(object sender, EventArgs e)
		{
			dlg.StartEnabled = false;
			OpenFileDialog fileDialog = new OpenFileDialog();
			fileDialog.Filter = string.Format("{0} (*{1})|*{1}|All files (*.*)|*.*",
				"Intel Hex", "hex");
			fileDialog.FilterIndex = 1;
			fileDialog.RestoreDirectory = true;
			fileDialog.AddExtension = true; // automatically add extension if the user doesn't enter one
			fileDialog.CheckFileExists = true; // file must exist
			dlg.TopMost = false;
			if (fileDialog.ShowDialog(parent) == DialogResult.OK)
			{
				textBox.Text = fileDialog.FileName;
				_parseRecords(IntelHexFile.GetRecords(fileDialog.FileName));
			}
			dlg.TopMost = true;
		}

		/// <summary>
		/// Clears any earlier image first, so a failed load leaves nothing to program.
		/// </summary>
		private void _parseRecords(List<IntelHexFile.Record> records)
		{
			this.programmingData = null;
			if (records != null)
			{
				for (int i = 0; i < records.Count; ++i)
				{
					// Records whose data address is above 0x30000 are dropped; decrementing i
					// after RemoveAt keeps the following record from being skipped.
					if (records[i].dataAddress > 0x00030000)
					{
						records.RemoveAt(i--);
					}
				}
				byte[] data;
				if (records.Count > 0)
				{
					data = IntelHexFile.CreateMemoryImage(records);
					if (_validateHexFile(data))
					{
						this.programmingData = data;
						dlg.StartEnabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Passes only if the image holds a kernel version string the service recognizes and its
		/// discovery data classifies as ClassE. Each failure aborts phase 0 with a message and
		/// returns false.
		/// </summary>
		private bool _validateHexFile(byte[] image)
		{
			// first verify that this kernel will run
			dlg.StartPhase(0, 0, "Checking OS Version compatibility");
			string kernelDescription = IntelHexFile.FindString(image, @"Mibedor ARM OSX1 Version ", 12);
			if (kernelDescription == null)
			{
				dlg.AbortCycle(0, "OS Version not found in hex file");
				return false;
			}

			fileKernel = Service.TryGetDeviceLink(kernelDescription);
			if (fileKernel == null)
			{
				dlg.AbortCycle(0, "OS Version in hex file is not supported");
				return false;
			}

			dlg.DisplayQuietMessage("Checking Application Type");

			fileDiscovery = _getDiscoveryFromHex(fileKernel, image);
			DeviceClass deviceClass = Service.GetDeviceClassification(fileDiscovery);
			if (deviceClass != DeviceClass.ClassE)
			{
				string message = string.Format("Local computer does not contain support for hex file.  Contact vendor to get support for this application");
				dlg.AbortCycle(0, message);
				return false;
			}
			dlg.StopPhase(0, 100f, false, string.Format("Found - {0} <{1}>", fileDiscovery.ApplicationTitle, fileDiscovery.ApplicationRevision));

			dlg.DisplayQuietMessage("Application Verified");
			return true;
		}

		private Discovery _getDiscoveryFromHex(IDeviceLink iLink, byte[] image)
		{
			// The 32-bit value at 0x10028, which is 0x28 bytes into the application area, is the
			// offset handed to Discovery.
			int vsnOffset = (int)Serialization.ReadUInt32(image, minAppAddress + 0x28);
			Discovery discovery = new Discovery(iLink, image, vsnOffset);
			return discovery;
		}

		/// <summary>
		/// Resets progress to phase 1 and runs the device phases; phase 0 already ran when the file
		/// was loaded.
		/// </summary>
		private void _startCycle()
		{
			if (programmingData != null)
			{
				dlg.ResetCycle(1);
				dlg.BeginCycle();
				_setNewPhase(1);
			}
		}

		private void _setNewPhase(int phaseIndex)
		{
			currentPhase = phaseIndex;
			currentPhaseStep = 0;
			_dispatchPhase();
		}

		/// <summary>
		/// Re-entered from each completion callback; a phase number outside 1 to 7 matches no case
		/// and nothing further happens.
		/// </summary>
		private void _dispatchPhase()
		{
			switch (currentPhase)
			{
				case 1:
					_phaseVerifyRemote(currentPhaseStep);
					break;

				case 2:
					_phaseEnterProgramMode(currentPhaseStep);
					break;

				case 3:
					_phaseReflashKernel(currentPhaseStep);
					break;

				case 4:
					_phaseWriteHexFile(currentPhaseStep);
					break;

				case 5:
					_phaseVerifyHexFile(currentPhaseStep);
					break;

				case 6:
					_phaseWriteConfig(currentPhaseStep);
					break;

				case 7:
					_phaseRestartDevice(currentPhaseStep);
					break;
			}
        }
        
        /// <summary>
        /// Reads the device's kernel string and maps it to a link, then reads and parses the
        /// application identity. Each read's reply is in rxStream before the next step runs.
        /// </summary>
        private void _phaseVerifyRemote(int step)
		{ 
			switch (step)
			{
				case 0:
					dlg.StartPhase(currentPhase, 4, "Compatibility Verification");
					currentPhaseStep = 1;
					// request OS ID
					uint objectID = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
					CommAPI.Read(iLink, "Validating OS", objectID, 64, _onReadComplete);
					break;

				case 1:
					dlg.UpdatePhase(currentPhase, 1);
					currentPhaseStep = 2;
					rxStream.Seek(0, SeekOrigin.Begin);
					deviceKernel = Service.TryGetDeviceLink(Misc.StreamToString(rxStream));
					if (deviceKernel == null)
					{
						_abortCycle("Device has invalid Kernel for this class");
						break;
					}
					// request Application ID
					objectID = DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0);
					CommAPI.Read(iLink, "Validating Application", objectID, 48, _onReadComplete);
					break;

				case 2:
					dlg.UpdatePhase(currentPhase, 2);
					currentPhaseStep = 3;
					// The 48-byte reply is parsed as a Guid followed by 32 characters.
					Guid guid = Serialization.ReadGuid(rxStream);
					char[] nameBytes = Serialization.ReadChars(rxStream, 32);
					deviceDiscovery = new Discovery(DeviceClass.ClassE, guid, nameBytes);

					dlg.StopPhase(currentPhase, 100f, false, "Firmware verified");
					_setNewPhase(2);
					break;

				default:
					_abortCycleOnBadStep();
					break;
			}
		}

		/// <summary>
		/// Step 0 sends a halt command with a single retry. Every callback after that goes to the
		/// default branch: a non-null rxStream means the device answered and the phase ends;
		/// otherwise the kernel id is polled again.
		/// </summary>
		private void _phaseEnterProgramMode(int step)
		{
			switch (step)
			{
				case 0:
					dlg.StartPhase(currentPhase, 10, "Halting device");
					currentPhaseStep = 1;
					// write IAP program request for device instead of device ID
					uint objectID = DeviceCore.CreateKey(OSAccessCode.OS_App_Control, 0);
					this.txStream.SetLength(0);
					Serialization.Write((uint)IAP_CRC_Base.Halt_Device, this.txStream);
					CommAPI.SetSingleRetry();
					CommAPI.Write(iLink, "Halting Program", objectID, txStream, _onEraseComplete);
					break;

				default:
					if (rxStream != null)
					{
						dlg.StopPhase(currentPhase, 100f, false, "Device Halted");
						_setNewPhase(++currentPhase);
						break;
					}
					// The step counts up from 1 as polls repeat, and a failed reply arriving with
					// the step above 10 aborts the cycle, which allows ten polls after the halt.
					if (currentPhaseStep > 10)
					{
						_abortCycle("Device did not enter program mode");
						break;
					}
					++currentPhaseStep;
					dlg.UpdatePhase(currentPhase, currentPhaseStep);
					// request OS ID
					objectID = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
					CommAPI.Read(iLink, null, objectID, 64, _onEraseComplete);
					break;
			}
		}
		/// <summary>
		/// Update the Kernel if it is older than the one indicated in the hex file
		/// </summary>
		private void _phaseReflashKernel(int step)
		{
			uint objectID;
			switch (step)
			{
				case 0:
					// The progress maximum equals osPgmSize, because UpdatePhase is passed
					// programDataIndex directly.
					dlg.StartPhase(currentPhase, 32768, "Updating Kernel");
					// compare OSX2 versions of local kernel with that downloaded
					if (fileKernel.Compare(deviceKernel) > 0 || dlg.ForcedKernel)
					{
						currentPhaseStep = 1;
						programDataIndex = 0;
						// reset device to go into update mode
						objectID = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
						this.txStream.SetLength(0);
						Serialization.Write((uint)IAP_CRC_Base.Reset_IAP, this.txStream);
						CommAPI.Write(iLink, "Resetting IAP", objectID, txStream, _onEraseComplete);
					}
					else
					{
						dlg.StopPhase(currentPhase, 100f, false, string.Format("Found - {0}", deviceKernel.TextFromSource));
						_setNewPhase(++currentPhase);
					}
					break;

				case 1:
					// have 32Kb available, program for X bytes at a time
					int length;
					// Image bytes 0 to 0x7FFF go in 256-byte chunks to flash key offsets 0x8000 to
					// 0xFFFF. These chunk writes complete through _onReadComplete, so a failed
					// chunk aborts the cycle instead of retrying.
					length = Math.Min(scoopLength, osPgmSize - programDataIndex);
					if (length > 0)
					{
						this.txStream.SetLength(0);
						objectID = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)programDataIndex + osPgmSize);
						this.txStream.Write(programmingData, programDataIndex, length);
						CommAPI.Write(iLink, null, objectID, txStream, _onReadComplete);
						programDataIndex += length;
						float percent = (float)programDataIndex / osPgmSize * 100;
						dlg.UpdatePhase(currentPhase, programDataIndex);
					}
					else
					{
						currentPhaseStep = 2;
						// send the reflash request to the device
						objectID = DeviceCore.CreateKey(OSAccessCode.Device_Section_Counts, 0);
						this.txStream.SetLength(0);
						Serialization.Write((uint)IAP_CRC_Base.Reflash_Device, this.txStream);
						// The reflash command carries a CRC32 of the same 32768 bytes that were
						// just sent.
						uint crc = Serialization.CRC32OnBuffer(programmingData, 0, osPgmSize);
						Serialization.Write(crc, txStream);
						CommAPI.Write(iLink, "Restarting Device", objectID, txStream, _onEraseComplete);
					}
					break;

				case 2:
					dlg.StopPhase(currentPhase, 100f, false, string.Format("Kernel Reflashed to {0}", fileKernel.TextFromSource));
					_setNewPhase(++currentPhase);
					break;

				default:
					_abortCycleOnBadStep();
					break;
			}
		}

		private void _phaseWriteHexFile(int step)
		{
			uint objectID;
			int length;
			switch (step)
			{
				case 0:
					// The first 4 bytes of the application area are skipped here and written only
					// in the restart phase, after verification.
					programDataIndex = minAppAddress + 4;
					length = programmingData.Length - programDataIndex;
					dlg.StartPhase(currentPhase, length, "Programming Device");
					currentPhaseStep = 1;
					_phaseWriteHexFile(1);
					break;

				case 1:
					length = Math.Min(scoopLength, programmingData.Length - programDataIndex);
					if (length > 0)
					{
						txStream.SetLength(0);
						objectID = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)programDataIndex);
						txStream.Write(programmingData, programDataIndex, length);
						// A failed write does not advance: _onWriteComplete waits 500 ms and
						// re-runs this step, moving programDataIndex back so the failed chunk is
						// resent.
						CommAPI.Write(iLink, null, objectID, txStream, _onWriteComplete);
						programDataIndex += length;
						// Progress counts from 0x10000, so after the first 256-byte chunk the
						// cursor is 0x10104 and the value shown is 0x104.
						int updateValue = programDataIndex - minAppAddress;
						dlg.UpdatePhase(currentPhase, updateValue);
					}
					else
					{
						dlg.StopPhase(currentPhase, 100f, false, "Device Programming Complete");
						_setNewPhase(++currentPhase);
					}
					break;

				default:
					_abortCycleOnBadStep();
					break;
			}
		}

		private void _phaseVerifyHexFile(int step)
		{
			// Length of the image from 0x10000 to its end; the CRC key sent to the device encodes
			// this length.
			int remainingLength = programmingData.Length - minAppAddress;
			switch (step)
			{
				case 0:
					dlg.StartPhase(currentPhase, 0, null);
					currentPhaseStep = 1;
					uint objectID = Constants.CreateCRCKey(CRCRemoteCommand.AppTxtArea, (uint)remainingLength);
					CommAPI.SetSingleRetry();
					CommAPI.Read(iLink, "CRC Check", objectID, 4, _onReadComplete);
					break;

				case 1:
					// Copies the application area so its first 4 bytes can be masked without
					// changing programmingData; the device has not yet received those bytes.
					byte[] scratch = new byte[remainingLength];
					programDataIndex = minAppAddress;
					for (int i = 0; i < scratch.Length; i++)
						scratch[i] = programmingData[programDataIndex++];
					for (int i = 0; i < 4; ++i)
						scratch[i] = 0xFF;      // use the mask for the failure/booted bits
					uint crcLocal = Serialization.CRC32OnBuffer(scratch, 0, scratch.Length);
					// The 4-byte reply requested in step 0 holds the device's CRC.
					uint crcRemote = Serialization.ReadUInt32(rxStream);
					if (crcRemote != crcLocal)
					{
						_abortCycle("Downloaded code is not identical to the hex file, please retry");
						break;
					}
					dlg.StopPhase(currentPhase, 100f, false, "Device File Verified");
					_setNewPhase(++currentPhase);
					break;

				default:
					_abortCycleOnBadStep();
					break;
			}
		}

		/// <summary>
		/// Resets the IAP, sends the block from 0x8000 to 0xFFFF in 256-byte chunks, then sends a
		/// force-flash command carrying a CRC32 of that block. Chunk failures retry through
		/// _onWriteComplete, and the final command completes through _onParamResetComplete.
		/// </summary>
		private void _phaseWriteConfig(int step)
		{
			uint objectID;
			int length;
			switch (step)
			{
				case 0:
					dlg.StartPhase(currentPhase, maxCfgAddress - minCfgAddress + 1, "Loading Default Config.");
					currentPhaseStep = 1;
					programDataIndex = minCfgAddress;
					// reset device to go into update mode (including full IAP ID)
					this.txStream.SetLength(0);
					objectID = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
					Serialization.Write((uint)IAP_CRC_Base.Reset_IAP, this.txStream);
					CommAPI.Write(iLink, "Resetting IAP", objectID, txStream, _onEraseComplete);
					break;

				case 1:
					// only program during the same scoop cycle
					length = Math.Min(scoopLength, maxCfgAddress + 1 - programDataIndex);
					if (length > 0)
					{
						txStream.SetLength(0);
						objectID = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)programDataIndex);
						txStream.Write(programmingData, programDataIndex, length);
						CommAPI.Write(iLink, null, objectID, txStream, _onWriteComplete);
						programDataIndex += length;
						int updateValue = programDataIndex - minCfgAddress;
						dlg.UpdatePhase(currentPhase, updateValue);
					}
					else
					{
						currentPhaseStep = 2;
						// prepare device to start new program of configuration block
						txStream.SetLength(0);
						// Command layout: the reset code, bytes 1 and 9, the block start 0x8000 as
						// a 16-bit value, then the CRC.
						Serialization.Write((uint)IAP_CRC_Base.Reset_IAP, this.txStream);
						Serialization.Write((byte)1, this.txStream);
						Serialization.Write((byte)9, this.txStream); // OS_Nonvolatile
						Serialization.Write((ushort)minCfgAddress, this.txStream);
						uint crc = Serialization.CRC32OnBuffer(programmingData, minCfgAddress, maxCfgAddress - minCfgAddress + 1);
						Serialization.Write(crc, txStream);
						objectID = DeviceCore.CreateKey(OSAccessCode.OS_Force_Flash, 0);
						CommAPI.SetSingleRetry();
						CommAPI.Write(iLink, "Resetting Parameters", objectID, txStream, _onParamResetComplete);
					}
					break;

				case 2:
					dlg.StopPhase(currentPhase, 100f, false, "Default Config. Loaded");
					_setNewPhase(++currentPhase);
					break;

				default:
					_abortCycleOnBadStep();
					break;
			}
		}

		/// <summary>
		/// Writes the 4 bytes held back from the application area to 0x10000; once that write
		/// succeeds the cycle ends as a success.
		/// </summary>
		private void _phaseRestartDevice(int step)
		{
			switch (step)
			{
				case 0:
					dlg.StartPhase(currentPhase, 0, "Starting Device");
					currentPhaseStep = 1;
					txStream.SetLength(0);
					uint objectID = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, minAppAddress);
					txStream.Write(programmingData, minAppAddress, 4);
					CommAPI.Write(iLink, "Starting Device", objectID, txStream, _onReadComplete);
					break;

				case 1:
					dlg.StopPhase(currentPhase, 100f, false, "Device Restarted");
					dlg.EndCycle("Programming Device Successful");
					break;

				default:
					_abortCycleOnBadStep();
					break;
			}
		}

		private void _abortCycleOnBadStep()
		{
			_abortCycle("Program error on bad sub-phase");
		}

		/// <summary>
		/// Marks the current phase as failed, then ends the cycle with no success text.
		/// </summary>
		private void _abortCycle(string text)
		{
			dlg.AbortCycle(currentPhase, text);
			dlg.EndCycle(null);
		}

		/// <summary>
		/// Any failure aborts the cycle; success stores the reply and resumes the current step.
		/// </summary>
		private void _onReadComplete(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
		{
			if (code == CommAPI.ResponseCode.Success)
			{
				rxStream = stream;
				_dispatchPhase();
			}
			else
				_abortCycle("Communications Error");
		}

		private void _onWriteComplete(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
		{
			if (code == CommAPI.ResponseCode.Success)
			{
				rxStream = stream;
				_dispatchPhase();
			}
			else
			{
				// Write failures do not abort: after a 500 ms pause the current step is dispatched
				// again, from the block still held in txStream.
				Thread.Sleep(500);
				// Subtracts the length of the chunk still held in txStream, so a 256-byte chunk
				// moves the cursor back by 0x100.
				programDataIndex -= (int)txStream.Length;
				_dispatchPhase();
			}
		}

		/// <summary>
		/// Completion of the force-flash command: success moves the config phase on to step 2, an
		/// ErrorFunction reply aborts with the text Language.Name returns for 501, and any other
		/// code aborts as a communications error.
		/// </summary>
		private void _onParamResetComplete(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
		{
			switch (code)
			{
				case CommAPI.ResponseCode.Success:
					_dispatchPhase();
					break;

				case CommAPI.ResponseCode.ErrorFunction:
					_abortCycle(Language.Name(501));
					break;

				default:
					_abortCycle("Communications Error");
					break;
			}
			
		}
		/// <summary>
		/// Invoked when the device is requested to enter into boot loader mode
		/// </summary>
		private void _onEraseComplete(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
		{
			if (code == CommAPI.ResponseCode.Success)
			{
				rxStream = stream;
				_dispatchPhase();
			}
			else
			{
				// Failure does not end the cycle: rxStream is cleared so the next step sees no
				// reply, and the pause spaces out the next attempt.
				Thread.Sleep(500);
				rxStream = null;
				_dispatchPhase();
			}
		}

		/// <summary>
		/// A non-empty message aborts the cycle with that message; otherwise the current step
		/// resumes.
		/// </summary>
		private void _onConfigActionComplete(IDeviceApplication iSvc, string message, string caption)
		{
			if (!string.IsNullOrEmpty(message))
				_abortCycle(message);
			else
				_dispatchPhase();
		}
	}
}
