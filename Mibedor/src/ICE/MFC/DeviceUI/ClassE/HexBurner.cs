/*
 * Programs a device from an Intel Hex file chosen in a dialog, and drives the dialog's progress
 * phases as it goes. Picking a file reads its records and builds a memory image, then runs phase 0
 * straight away to check the kernel text and application identity inside that image. Only an image
 * that passes is kept, and only then is Start enabled. Start runs phases 1 to 7 as a step machine:
 * each phase method sends one asynchronous request and sets currentPhaseStep, and the completion
 * callback stores the reply in rxStream and calls _dispatchPhase to re-enter the same phase at
 * that step. _setNewPhase moves to the next phase with its step reset to 0, and txStream is
 * cleared and reused for every outgoing request.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.Devices.Utilities;
using Mibedor.Devices;
using Mibedor.ICE.MFC.UserForms.Dialogs;
using Mibedor.ICE.MFC.UserForms.Decorations;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE
{
	internal class HexBurner
	{
		/// <summary>
		/// Link used for every device read and write in phases 1 to 7.
		/// </summary>
		IDeviceCommLink iLink;
		DialogHexBurner dlg;
		
		TextBox textBox;

		/// <summary>
		/// Image offsets double as device flash addresses: the application area starts at 0x10000,
		/// and the config area runs from 0x8000 through 0xFFFF.
		/// </summary>
		const int minAppAddress = 0x010000;
		const int minCfgAddress = 0x008000;
		const int maxCfgAddress = 0x00ffff;

		/// <summary>
		/// Places a path text box and a "..." browse button on the dialog's file panel; the
		/// button's click handler loads and validates the file.
		/// </summary>
		void initializeControls(Panel panel)
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBox.Location = new System.Drawing.Point(1, 1);
			this.textBox.Name = "textBox1";
			this.textBox.Size = new System.Drawing.Size(580, 20);
			this.textBox.TabIndex = 0;

			Button button = new Button();
			button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			button.Location = new System.Drawing.Point(598, 1);
			button.Name = "button1";
			button.Size = new System.Drawing.Size(37, 20);
			button.TabIndex = 1;
			button.Text = "...";
			button.UseVisualStyleBackColor = true;
			button.Click += new EventHandler(this.button_Click);

			panel.Controls.Add(this.textBox);
			panel.Controls.Add(button);
		}

		/// <summary>
		/// Registers _startCycle as the Start action and passes in the phase names before the file
		/// controls are added.
		/// </summary>
		public HexBurner(IDeviceCommLink link, DialogHexBurner pDlg)
		{
			iLink = link;
			dlg = pDlg;
			dlg.RegisterStart(_startCycle);
			dlg.InitializePhases(phases);
			
			// Initialize controls
			initializeControls(dlg.GetFileLoadingPanel());
			
			Misc.CenterWindow(dlg);
		}

		/// <summary>
		/// Memory image of the last file that passed validation, and null otherwise; _startCycle
		/// does nothing while it is null.
		/// </summary>
		byte[] programmingData = null;

		void button_Click(object sender, EventArgs e)
		{
			// Start stays disabled unless the newly chosen file validates, so a cancelled file
			// dialog also leaves it disabled.
			dlg.StartEnabled = false;

			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = string.Format("{0} (*{1})|*{1}|All files (*.*)|*.*", "Intel Hex", "hex");
			openFileDialog.FilterIndex = 1;
			openFileDialog.RestoreDirectory = true;
			openFileDialog.AddExtension = true;
			openFileDialog.CheckFileExists= true;

			// The dialog's TopMost is dropped while the file dialog is open and restored
			// afterwards.
			dlg.TopMost = false;

			if (openFileDialog.ShowDialog(dlg) == DialogResult.OK)
			{
				textBox.Text = openFileDialog.FileName;
				_parseRecords(IntelHexFile.GetRecords(openFileDialog.FileName));
			}

			dlg.TopMost = true;
		}

		void _parseRecords(List<IntelHexFile.Record> records)
		{
			// Cleared first, so a file that fails leaves nothing to program.
			programmingData = null;
			if (records != null)
			{
				// Don't include debug data
				for (int i = 0; i < records.Count; ++i)
					if (records[i].dataAddress > 0x030000)
					{
						// Stepping i back makes the record that shifted into slot i get checked
						// next; without it, each record after a removed one would be skipped.
						records.RemoveAt(i);
						--i;
					}

				// If every record lies above 0x030000, nothing is stored and Start stays disabled.
				if (records.Count > 0)
				{
					byte[] data = IntelHexFile.CreateMemoryImage(records);
					if (_validateHexFile(data))
					{
						programmingData = data;
						dlg.StartEnabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Kernel link identified from the image; phase 3 compares it with deviceKernel to decide
		/// whether to reflash.
		/// </summary>
		IDeviceCommLink fileKernel;

		/// <summary>
		/// Runs phase 0 against the image: it finds the kernel text, maps it to a supported link,
		/// then builds a Discovery from the image and requires a ClassE classification. Each
		/// failure aborts phase 0 with its own message and returns false.
		/// </summary>
		bool _validateHexFile(byte[] image)
		{
			dlg.StartPhase(0, 0, "Checking OS Version compatibility");

			// A null result here, or a null link from the service below, means the file cannot be
			// programmed.
			string kernel = IntelHexFile.FindString(image, "Mibedor ARM OSX1 Version ", 12);
			if (kernel == null)
			{
				dlg.AbortCycle(0, "OS Version not found in hex file");
				return false;
			}

			fileKernel = Mibedor.Devices.Hardware.ClassE.Service.TryGetDeviceLink(kernel);
			if (fileKernel == null)
			{
				dlg.AbortCycle(0, "OS Version in hex file is not supported");
				return false;
			}
			dlg.DisplayQuietMessage("Checking Application Type");
			// fileDiscovery supplies the class check and the title and revision shown when phase 0
			// finishes.
			fileDiscovery = _getDiscoveryFromHex(fileKernel, image);

			if (Mibedor.Devices.Hardware.Service.GetDeviceClassification(fileDiscovery) != DeviceClass.ClassE)
			{
				string t = string.Format("Local computer does not contain support for hex file.  Contact vendor to get support for this application");
				dlg.AbortCycle(0, t);
				return false;
			}
			
			string s = string.Format("Found - {0} <{1}>", fileDiscovery.ApplicationTitle, fileDiscovery.ApplicationRevision);
			dlg.StopPhase(0, 100, false, s);
			dlg.DisplayQuietMessage("Application Verified");

			return true;
		}

		Discovery fileDiscovery;
		Discovery Discovery;

		/// <summary>
		/// Reads the 32-bit value at image offset 0x10028, inside the application area, as the
		/// relative config address, and builds the Discovery from it together with the image.
		/// </summary>
		Discovery _getDiscoveryFromHex(IDeviceCommLink iLink, byte[] image)
		{
			int relativeConfigAddress = (int)Serialization.ReadUInt32(image, 0x10028);
			Discovery discovery = new Discovery(iLink, image, relativeConfigAddress);

			return discovery;
		}

		IDeviceCommLink deviceKernel;
		Stream rxStream;

		/// <summary>
		/// Every flash write carries at most 0x100 bytes, so the 0x8000-byte kernel or config area
		/// takes 128 writes.
		/// </summary>
		const int scoopLength = 0x100;
		const int osPgmSize = 0x008000;

		// -------------------------------------------------------------------------------------------
		//	Hex File Upload
		// -------------------------------------------------------------------------------------------

		static string[] phases =
		{
			"Validate Hex File",
			"Verify Device",
			"Enter Program Mode",
			"Verify Kernel",
			"Write Hex File",
			"Verify Hex File",
			"Write Base Config.",
			"Restart Device",
		};

		/// <summary>
		/// Set before each request, so that the callback's dispatch resumes the phase at the right
		/// step.
		/// </summary>
		int currentPhase = 0;
		int currentPhaseStep = 0;
		/// <summary>
		/// Shared buffer for every request; _onWriteComplete reads its length to rewind
		/// programDataIndex.
		/// </summary>
		Stream txStream = new MemoryStream();

		/// <summary>
		/// The cycle starts at phase 1 because phase 0 already ran when the file was loaded.
		/// </summary>
		void _startCycle()
		{
			if (programmingData != null)
			{
				dlg.ResetCycle(1);
				dlg.BeginCycle();
				_setNewPhase(1);
			}
		}

		void _setNewPhase(int phaseIndex)
		{
			currentPhase = phaseIndex;
			currentPhaseStep = 0;
			_dispatchPhase();
		}

		/// <summary>
		/// A phase outside 1 to 7 dispatches nothing.
		/// </summary>
		void _dispatchPhase()
		{
			switch (currentPhase)
			{
				case 1: _phaseVerifyRemote(currentPhaseStep); break;
				case 2: _phaseEnterProgramMode(currentPhaseStep); break;
				case 3: _phaseReflashKernel(currentPhaseStep); break;
				case 4: _phaseWriteHexFile(currentPhaseStep); break;
				case 5: _phaseVerifyHexFile(currentPhaseStep); break;
				case 6: _phaseWriteConfig(currentPhaseStep); break;
				case 7: _phaseRestartDevice(currentPhaseStep); break;
			}
		}

		/// <summary>
		/// Step 0 reads the device kernel id. Step 1 maps it to a link, aborting if that fails, and
		/// otherwise reads the application id. Step 2 parses a Guid and 32 chars into Discovery and
		/// moves on to phase 2.
		/// </summary>
		void _phaseVerifyRemote(int step)
		{
			switch (step)
			{
				case 0:
					dlg.StartPhase(currentPhase, 4, "Compatibility Verification");
					currentPhaseStep = 1;

					// Select Kernel version
					uint keyA = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);

					// Read current Kernel version
					CommAPI.Read(iLink, "Validating OS", keyA, 64, _onReadComplete);
					break;

				case 1:
					dlg.UpdatePhase(currentPhase, 1);
					currentPhaseStep = 2;
					// The reply is rewound before it is read as a string.
					rxStream.Seek(0, SeekOrigin.Begin);

					deviceKernel = Mibedor.Devices.Hardware.ClassE.Service.TryGetDeviceLink(Miscellaneous.StreamToString(rxStream));

					if (deviceKernel == null)
						_abortCycle("Device has invalid Kernel for this class");
					else
					{
						// Select Device Info
						uint keyAppInfo = DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0);
						CommAPI.Read(iLink, "Validating Application", keyAppInfo, 48, _onReadComplete);	
					}
					break;

				case 2:
					dlg.UpdatePhase(currentPhase, 2);
					currentPhaseStep = 3;

					Guid guid = Serialization.ReadGuid(rxStream);
					char[] andresses = Serialization.ReadChars(rxStream, 32);
					Discovery = new Discovery(DeviceClass.ClassE, guid, andresses);

					dlg.StopPhase(currentPhase, 100f, false, "Firmware verified");
					_setNewPhase(2);
					break;

				default:
					_abortCycleOnBadStep();
					break;
			}
		}

		/// <summary>
		/// Sends the halt command once with a single retry, then keeps polling the kernel id until
		/// a request succeeds. _onEraseComplete sets rxStream to null on failure, so a non-null
		/// rxStream means the last request got through.
		/// </summary>
		void _phaseEnterProgramMode(int step)
		{
			switch (step)
			{
				case 0:
					dlg.StartPhase(currentPhase, 10, "Halting device");
					currentPhaseStep = 1;

					// Select Application Reset
					uint keyA = DeviceCore.CreateKey(OSAccessCode.OS_App_Control, 0);
					txStream.SetLength(0);
					Serialization.Write(0x839402F2u, txStream);

					CommAPI.SetSingleRetry();
					CommAPI.Write(iLink, "Halting Program", keyA, txStream, _onEraseComplete);
					break;

				default:
					if (rxStream != null)
					{
						dlg.StopPhase(currentPhase, 100f, false, "Device Halted");
						_setNewPhase(++currentPhase);
					}
					else
					{
						// Example: the halt write fails at step 1, so the step becomes 2 and a
						// poll is sent; if every poll fails, step 11 is the first to exceed 10 and
						// abort, which allows at most ten polls.
						if (currentPhaseStep > 10)
							_abortCycle("Device did not enter program mode");
						else
						{
							currentPhaseStep++;
							dlg.UpdatePhase(currentPhase, currentPhaseStep);

							// Select Kernel version
							uint key0 = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);

							// Read current Kernel version
							CommAPI.Read(iLink, null, key0, 64, _onEraseComplete);
						}
					}
					break;
			}
		}

		// Kernel

		void _phaseReflashKernel(int step)
		{
			// Reflashes only when the image kernel compares greater than the device kernel, or
			// when the dialog forces it; otherwise the phase is skipped. After the IAP command it
			// writes image bytes 0 to 0x7FFF to flash at offset plus 0x8000, then sends the
			// section-count command with a CRC32 over those bytes.
			switch (step)
			{
				case 0:
					dlg.StartPhase(currentPhase, osPgmSize, "Updating Kernel");

					if ((fileKernel.Compare(deviceKernel)) > 0 || dlg.ForcedKernel)
					{
						currentPhaseStep = 1;
						programDataIndex = 0;

						// Select Kernel version
						uint key0 = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);

						// Set IAP Mode
						txStream.SetLength(0);
						Serialization.Write(0x0129C015u, txStream);

						// Send IAP Mode
						CommAPI.Write(iLink, "Resetting IAP", key0, txStream, _onEraseComplete);
					}
					else
					{
						dlg.StopPhase(currentPhase, 100f, false, string.Format("Found - {0}", deviceKernel.TextFromSource));
						_setNewPhase(++currentPhase);
					}
					break;

				// Verify reset IAP
				case 1:	
					// Example: with programDataIndex at 0x7F00, min(0x100, 0x100) sends the last
					// chunk and reaches 0x8000; the next call gets 0 and takes the else branch.
					int advFrame = Math.Min(scoopLength, osPgmSize - programDataIndex);
				
					if (advFrame > 0)
					{
						txStream.SetLength(0);
						uint key0 = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)(programDataIndex + minCfgAddress));
						txStream.Write(programmingData, programDataIndex, advFrame);
						// Kernel chunks complete through _onReadComplete, so a failed chunk aborts
						// the cycle instead of being retried.
						CommAPI.Write(iLink, null, key0, txStream, _onReadComplete);
						programDataIndex += advFrame;
					
						float percent = ((float)programDataIndex / osPgmSize) * 100f;
						dlg.UpdatePhase(currentPhase, programDataIndex);
					}

					else
					{
						// Restart Device
						currentPhaseStep = 2;

						uint keyBase = DeviceCore.CreateKey(OSAccessCode.Device_Section_Counts, 0);
						txStream.SetLength(0);
						// Set SC
						Serialization.Write(0x21894721u, txStream);

						// Send SC
						uint crc = Serialization.CRC32OnBuffer(programmingData, 0, osPgmSize);
						Serialization.Write(crc, txStream);

						CommAPI.Write(iLink, "Restarting Device", keyBase, txStream, _onEraseComplete);
					}
					break;

				// Reload Kernel
				case 2:
					dlg.StopPhase(currentPhase, 100f, false, string.Format("Kernel Reflashed to {0}", fileKernel.TextFromSource));
					_setNewPhase(++currentPhase);
					break;

				default:
					_abortCycleOnBadStep();
					break;
			}
		}

		/// <summary>
		/// Write cursor shared by phases 3, 4, 5 and 6; each phase sets its own starting value in
		/// step 0 or 1.
		/// </summary>
		int programDataIndex = 0;

		void _phaseWriteHexFile(int step)
		{
			switch (step)
			{
				case 0:
					// Writing starts 4 bytes past 0x10000; those first four bytes are written only
					// in phase 7, after verification.
					programDataIndex = minAppAddress + 4;
					// Example: a 0x20000-byte image gives 0xFFFC bytes, which is 256 writes with a
					// last one of 0xFC bytes.
					int advWrite = programmingData.Length - programDataIndex;

					dlg.StartPhase(currentPhase, advWrite, "Programming Device");
					currentPhaseStep = 1;
					_phaseWriteHexFile(1);
					break;

				// Verify reset IAP
				case 1:
					advWrite = Math.Min(scoopLength, programmingData.Length - programDataIndex);
				
					if (advWrite > 0)
					{
						txStream.SetLength(0);
						uint key0 = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)programDataIndex);
						txStream.Write(programmingData, programDataIndex, advWrite);
						CommAPI.Write(iLink, null, key0, txStream, _onWriteComplete);
						programDataIndex += advWrite;
					
						int adv = programDataIndex - minAppAddress;
						dlg.UpdatePhase(currentPhase, adv);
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

		/// <summary>
		/// Asks the device for a CRC over as many bytes as the image holds past 0x10000, and
		/// compares it with a CRC of the same range of the image.
		/// </summary>
		void _phaseVerifyHexFile(int step)
		{
			int expectedCRCLength = programmingData.Length - minAppAddress;

			switch (step)
			{
				case 0:
					// Initialize
					dlg.StartPhase(currentPhase, 0, null);

					currentPhaseStep = 1;

					uint key8 = Constants.CreateCRCKey(CRCRemoteCommand.AppTxtArea, (uint)expectedCRCLength);

					CommAPI.SetSingleRetry();
					CommAPI.Read(iLink, "CRC Check", key8, 4, _onReadComplete);
					break;

				case 1:
					byte[] buffer = new byte[expectedCRCLength];
					programDataIndex = minAppAddress;

					int x;

					for (x = 0; x < buffer.Length; x++)
						buffer[x] = programmingData[programDataIndex++];

					// The first four bytes are not written until phase 7, so the local copy holds
					// 0xFF in their place.
					for (x = 0; x < 4; x++)
						buffer[x] = 0xff;

					uint localCRC32 = Serialization.CRC32OnBuffer(buffer, 0, buffer.Length);
                    // Read from the reply to the CRC request sent in step 0.
                    uint deviceCRC32 = Serialization.ReadUInt32(rxStream);

					if (deviceCRC32 != localCRC32)
						_abortCycle("Downloaded code is not identical to the hex file, please retry");

					else
					{
						dlg.StopPhase(currentPhase, 100f, false, "Device File Verified");
						_setNewPhase(++currentPhase);
					}
					break;

				default:
					_abortCycleOnBadStep();
					break;
			}
		}

		/// <summary>
		/// After the IAP command, writes the image's config area, 0x8000 through 0xFFFF, back to
		/// flash in chunks, then sends a force-flash request that carries a CRC over those same
		/// 32768 bytes.
		/// </summary>
		void _phaseWriteConfig(int step)
		{
			switch (step)
			{
				case 0:
					dlg.StartPhase(currentPhase, osPgmSize, "Loading Default Config.");
					currentPhaseStep = 1;
					programDataIndex = minCfgAddress;
					txStream.SetLength(0);

				// Select Kernel version
				uint keyA = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);

					// Set IAP Mode
					Serialization.Write(0x0129C015u, txStream);

					// Send IAP Mode
					CommAPI.Write(iLink, "Resetting IAP", keyA, txStream, _onEraseComplete);
					break;

				// Verify reset IAP
				case 1:
					// Config writes run from minCfgAddress up to and including maxCfgAddress.
					int advWrite = Math.Min(scoopLength, maxCfgAddress + 1 - programDataIndex);
				
					// Example: at 0xFF00, maxCfgAddress + 1 - 0xFF00 = 0x100 sends the last chunk;
					// at 0x10000 the result is 0, and the force-flash request is sent.
					if (advWrite > 0)
					{
						txStream.SetLength(0);
						uint key0 = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)programDataIndex);
						txStream.Write(programmingData, programDataIndex, advWrite);
						CommAPI.Write(iLink, null, key0, txStream, _onWriteComplete);
						programDataIndex += advWrite;
					
						int adv = programDataIndex - minCfgAddress;
						dlg.UpdatePhase(currentPhase, adv);
					}

					else
					{
						// Restart Device
						currentPhaseStep = 2;

						// Write a new OSRC value
						txStream.SetLength(0);
						// Payload order: the same 0x0129C015 value, bytes 1 and 9, the length
						// 32768 (the config span 0x8000), then the CRC.
						Serialization.Write(0x0129C015u, txStream);
						Serialization.Write((byte)1, txStream);
						Serialization.Write((byte)9, txStream);
						Serialization.Write((ushort)32768, txStream);

						// Write CRC
						uint crc = Serialization.CRC32OnBuffer(programmingData, 32768, 32768);
						Serialization.Write(crc, txStream);

						// Select Force Flash
						uint key0 = DeviceCore.CreateKey(OSAccessCode.OS_Force_Flash, 0);

						CommAPI.SetSingleRetry();
						// An ErrorFunction reply aborts with language text 501, and any other
						// failure aborts with a communications error.
						CommAPI.Write(iLink, "Resetting Parameters", key0, txStream, _onParamResetComplete);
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
		/// Writes the four bytes at 0x10000 that phase 4 skipped, as the last flash write; the
		/// completion ends the cycle as a success.
		/// </summary>
		void _phaseRestartDevice(int step)
		{
			switch (step)
			{
				case 0:
					// Reset the device
					dlg.StartPhase(currentPhase, 0, "Starting Device");
					currentPhaseStep = 1;

					// Select Application Reset
					txStream.SetLength(0);
					uint key0 = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, minAppAddress);
					txStream.Write(programmingData, minAppAddress, 4);

					CommAPI.Write(iLink, "Starting Device", key0, txStream, _onReadComplete);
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

		void _abortCycleOnBadStep()
		{
			_abortCycle("Program error on bad sub-phase");
		}

		/// <summary>
		/// Marks the current phase as failed, then ends the cycle with no success message.
		/// </summary>
		void _abortCycle(string text)
		{
			dlg.AbortCycle(currentPhase, text);
			dlg.EndCycle(null);
		}

		// -------------------------------------------------------------------------------------------
		//	Supplemental Communications
		// -------------------------------------------------------------------------------------------

		void _onReadComplete(CommResponseCode code, Stream stream, object asyncObj)
		{
			// Any result other than Success aborts, so the requests that use this callback are
			// never retried.
			switch (code)
			{
				case CommResponseCode.Success:
					rxStream = stream;
					_dispatchPhase();
					break;

				default:
					_abortCycle("Communications Error");
					break;
			}
		}

		void _onWriteComplete(CommResponseCode code, Stream stream, object asyncObj)
		{
			// Used for the application and config chunk writes; a success stores the reply and
			// continues the step machine.
			switch (code)
			{
				case CommResponseCode.Success:
					rxStream = stream;
					_dispatchPhase();
					break;

				// A failed write is not aborted: after a 500 ms pause the same step is dispatched
				// again. programDataIndex was already advanced when the write was sent, so it is
				// moved back by the block length still held in txStream and the retry resends it.
				default:
					System.Threading.Thread.Sleep(500);
					programDataIndex -= (int)txStream.Length;
					_dispatchPhase();
					break;
			}
		}

		void _onParamResetComplete(CommResponseCode code, Stream stream, object asyncObj)
		{
			// A success resumes the step without storing the stream, so rxStream keeps its earlier
			// value.
			switch (code)
			{
				case CommResponseCode.Success:
					_dispatchPhase();
					break;

				case CommResponseCode.ErrorFunction:
					_abortCycle(Language.Name(501));
					break;

				default:
					_abortCycle("Communications Error");
					break;
			}
		}

		void _onEraseComplete(CommResponseCode code, Stream stream, object asyncObj)
		{
			// A failure does not abort: after 500 ms rxStream is set to null and the same step is
			// dispatched. Phase 2 checks for null to keep polling, while the IAP steps in phases 3
			// and 6 go on to step 1 either way.
			switch (code)
			{
				case CommResponseCode.Success:
					rxStream = stream;
					_dispatchPhase();
					break;

				default:
					System.Threading.Thread.Sleep(500);
					rxStream = null;
					_dispatchPhase();
					break;
			}
		}

		void _onConfigActionComplete(IDeviceApplication iSvc, string message, string caption)
		{
			// A non-empty message aborts the cycle with that text; an empty one resumes the
			// current step.
			if (!string.IsNullOrEmpty(message))
				_abortCycle(message);
			else
				_dispatchPhase();
		}
	}
}
