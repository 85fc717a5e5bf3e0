/*
 * Programs a class C device from an Intel hex file through a progress dialog, as a phase and step
 * state machine driven by communication callbacks. Choosing a file parses and validates it as
 * phase 0, and Start is enabled only on success; Start then runs phases 1 to 7 in order. Every
 * request names _onReadComplete or _onEraseComplete, which store the reply in rxStream and call
 * _dispatchPhase, so currentPhase and currentPhaseStep must be set before each request goes out.
 * Flash data is sent in chunks of at most scoopLength bytes from programmingData, an image indexed
 * by address.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Attributes;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.UserForms.Dialogs;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Services;

namespace Mibedor.ICE.Devices.ClassC
{
  internal class HexWriter
  {
    #region Member Data

    // interface
    IDeviceLink iLink;
    /// <summary>
    /// Progress dialog that owns the Start button, shows each phase's progress and receives every
    /// abort and end of cycle.
    /// </summary>
    DialogHexBurner dlg;

    // visual controls
    Form parent;
    TextBox textBox;

    // device references
    Discovery fileDiscovery;
    /// <summary>
    /// Identity read from the device in phase 1; phase 6 compares it with fileDiscovery to decide
    /// whether existing configuration can be kept.
    /// </summary>
    Discovery deviceDiscovery;
    /// <summary>
    /// Kernel named by the hex file's OS version string; compared with deviceKernel in phase 3
    /// (reflash or not) and phase 6 (keep configuration or not).
    /// </summary>
    IDeviceLink fileKernel;
    IDeviceLink deviceKernel;

    // program state
    byte[] programmingData = null;
    /// <summary>
    /// Index into phases; 0 runs only at file selection, and 1 to 7 run during a cycle.
    /// </summary>
    int currentPhase = 0;
    /// <summary>
    /// Sub-step within the current phase, set before each request so the callback's dispatch
    /// resumes at the right step.
    /// </summary>
    int currentPhaseStep = 0;

    // streams
    MemoryStream rxStream;
    MemoryStream txStream = new MemoryStream();

    // current state
    int programDataIndex = 0;
    MemoryStream lcdStream0 = new MemoryStream();
    MemoryStream lcdStream2 = new MemoryStream();

    // constants
    const int scoopLength = 246;
    /// <summary>
    /// Image offset where the application starts; its first four bytes are held back until phase 7.
    /// </summary>
    const int minAppAddress = 0x10000;
    /// <summary>
    /// The configuration region runs from 0x8000 through 0xFFFF inclusive, 32768 bytes: 133 chunks
    /// of 246 plus one of 50.
    /// </summary>
    const int minCfgAddress = 0x8000;
    const int maxCfgAddress = 0xFFFF;
    /// <summary>
    /// Kernel length in bytes (24576), taken from image offset 0.
    /// </summary>
    const int osPgmSize = 0x6000;

    // list of phases
    static string[] phases = new string[]
    {
      "Validate Hex File",
      "Verify Device",
      "Enter Program Mode",
      "Verify Kernel",
      "Write Hex File",
      "Verify Hex File",
      "Checking Config.",
      "Restart Device",
    };

    #endregion
    /// <summary>
    /// Registers _startCycle as the dialog's Start action and builds the phase list and file
    /// controls; no device traffic happens before Start.
    /// </summary>
    public HexWriter(IDeviceLink link, DialogHexBurner pDlg, Form pParent)
    {
      iLink = link;
      dlg = pDlg;
      parent = pParent;

      #region Set up interface

      // hook up call back functions
      dlg.RegisterStart(_startCycle);

      // set up chart and format controls
      dlg.InitializePhases(phases);

      // customize control panel
      initializeControls(dlg.GetFileLoadingPanel());

      // center 
      Misc.CenterWindow(dlg);

      #endregion
    }

    #region Implementation Details

    void initializeControls(Panel panel)
    {
      #region File Controls

      textBox = new TextBox();

      textBox.Anchor = (AnchorStyles)((int)AnchorStyles.Top | (int)AnchorStyles.Left | (int)AnchorStyles.Right);
      textBox.Location = new System.Drawing.Point(1, 1);
      textBox.Name = "textBox1";
      textBox.Size = new System.Drawing.Size(580, 20);
      textBox.TabIndex = 0;
      
      Button button = new System.Windows.Forms.Button();
      button.Anchor = (AnchorStyles)((int)AnchorStyles.Top | (int)AnchorStyles.Right);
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

      #endregion

    }

    /// <summary>
    /// Start is disabled first and re-enabled only by a successful parse, so cancelling the file
    /// dialog or picking a rejected file leaves Start off.
    /// </summary>
    void button_Click(object sender, EventArgs e)
    {
      dlg.StartEnabled = false;
      OpenFileDialog fd = new OpenFileDialog();
      fd.Filter = string.Format("{0} (*{1})|*{1}|All files (*.*)|*.*", "Intel Hex", "hex");
      fd.FilterIndex = 1;
      fd.RestoreDirectory = true;
      fd.AddExtension = true;
      fd.CheckFileExists = true;

      if (fd.ShowDialog(parent) == DialogResult.OK)
      {
        textBox.Text = fd.FileName;
        _parseRecords(IntelHexFile.GetRecords(fd.FileName));
      }
    }

    /// <summary>
    /// programmingData is cleared first, so a null, fully filtered or invalid file leaves nothing
    /// to program and Start stays disabled.
    /// </summary>
    void _parseRecords(System.Collections.Generic.List<IntelHexFile.Record> records)
    {
      programmingData = null;
      if (records != null)
      {
        // CR48  - make sure above memory window
        for (int i = 0; i < records.Count; i++)
          if (records[i].dataAddress > 0x30000)
          {
            // Records addressed above 0x30000 are dropped; 0x30000 itself is kept.
            records.RemoveAt(i);
            // Steps back because RemoveAt shifts the next record into index i; without this, the
            // second of two consecutive out-of-range records would be skipped.
            i--;
          }

        // convert out of hex
        if (records.Count > 0)
        {
          // Later phases index this array directly by flash address, so programmingData[0x10000]
          // is the first application byte.
          byte[] image = IntelHexFile.CreateMemoryImage(records);
          if (_validateHexFile(image))
          {
            programmingData = image;
            dlg.StartEnabled = true;
          }
        }
      }
    }

    /// <summary>
    /// Phase 0: the hex file must carry an OS version string that resolves to a supported kernel of
    /// major version 2 or later, and discovery data that classifies as ClassC. Each failure aborts
    /// phase 0 and returns false.
    /// </summary>
    bool _validateHexFile(byte[] image)
    {
      #region Check for Kernel Version
      dlg.StartPhase(0, 0, "Checking OS Version compatibility");
      string str = IntelHexFile.FindString(image, "Mibedor ARM OS Version ", 12);
      if (str == null)
      {
        dlg.AbortCycle(0, "OS Version not found in hex file");
        return false;
      }
      fileKernel = Service.GetDeviceLink(str);
      if (fileKernel == null)
      {
        dlg.AbortCycle(0, "OS Version in hex file is not supported");
        return false;
      }
      if (fileKernel.Major < 2)
      {
        dlg.AbortCycle(0, string.Format("Version found - ({0}.{1}) Out of date for this feature", fileKernel.Major, fileKernel.Minor));
        return false;
      }
      #endregion

      #region Check for Discovery info (supported OS)
      dlg.DisplayQuietMessage("Checking Application Type");
      fileDiscovery = _getDiscoveryFromHex(fileKernel, image);
      if (Service.GetDeviceClassification(fileDiscovery) != DeviceClass.ClassC)
      {
        string message0 = string.Format("Local computer does not contain support for hex file.  Contact vendor to get support for this application");
        dlg.AbortCycle(0, message0);
        return false;
      }
      dlg.StopPhase(0, 100, false, string.Format("Found - {0} <{1}>", fileDiscovery.ApplicationTitle, fileDiscovery.ApplicationRevision));
      dlg.DisplayQuietMessage("Application Verified");
      #endregion

      return true;
    }

    /// <summary>
    /// The parameter iLink shadows the field and receives the file's kernel. If the four bytes at
    /// image offset 0x10028 read 0x11000, Discovery is built from the image at 0x11000.
    /// </summary>
    Discovery _getDiscoveryFromHex(IDeviceLink iLink, byte[] image)
    {
      int address = (int)Serialization.ReadUInt32(image, (int)(minAppAddress + 0x28));
      Discovery discovery = new Discovery(iLink, image, address);
      return discovery;
    }

    #region Phases

    /// <summary>
    /// Ignored while no validated image is loaded.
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

    /// <summary>
    /// Always restarts at step 0 and dispatches synchronously, so the new phase's first request is
    /// issued inside the current call.
    /// </summary>
    void _setNewPhase(int phaseIndex)
    {
      currentPhase = phaseIndex;
      currentPhaseStep = 0;
      _dispatchPhase();
    }

    /// <summary>
    /// Re-entered by every completion callback; phase 0 and values above 7 do nothing, so the
    /// machine stops after phase 7.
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
        case 6: _phaseCheckConfig(currentPhaseStep); break;
        case 7: _phaseRestartDevice(currentPhaseStep); break;
      }
    }

    /// <summary>
    /// Step 0 reads the OS id; step 1 resolves it to deviceKernel and reads the application
    /// identification; step 2 builds deviceDiscovery from that reply and moves on to phase 2.
    /// </summary>
    void _phaseVerifyRemote(int step)
    {
      switch (step)
      {
        #region this step gets and validates the remote device Kernel and type
        case 0:
          dlg.StartPhase(currentPhase, 4, "Compatibility Verification");
          currentPhaseStep = 1;

          uint vkey0 = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
          CommAPI.Read(iLink, "Validating OS", vkey0, 64, _onReadComplete);
          break;

        case 1:
          dlg.UpdatePhase(currentPhase, 1);
          currentPhaseStep = 2;
          rxStream.Seek(0, SeekOrigin.Begin);
          deviceKernel = Service.GetDeviceLink(Misc.StreamToString(rxStream));
          if (deviceKernel == null)
          {
            _abortCycle("Device has invalid Kernel for this class");
            break;
          }
          uint vkey1 = DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0);
          CommAPI.Read(iLink, "Validating Application", vkey1, 48, _onReadComplete);
          break;

        case 2:
          dlg.UpdatePhase(currentPhase, 2);
          currentPhaseStep = 3;
          Guid guid = Serialization.ReadGuid(rxStream);
          char[] title = Serialization.ReadChars(rxStream, 32);
          deviceDiscovery = new Discovery(DeviceClass.ClassC, guid, title);
          dlg.StopPhase(currentPhase, 100, false, "Firmware verified");
          _setNewPhase(2);
          break;
        #endregion
        default: _abortCycleOnBadStep(); break;
      }
    }

    /// <summary>
    /// Step 0 sends the halt command through _onEraseComplete, which clears rxStream on failure.
    /// The default branch ends the phase once a request succeeds; otherwise it re-reads the OS id.
    /// </summary>
    void _phaseEnterProgramMode(int step)
    {
      switch (step)
      {
        #region this step boots the device and flags to the kernel
        case 0:
          dlg.StartPhase(currentPhase, 10, "Halting device");
          currentPhaseStep = 1;

          uint vkey0 = DeviceCore.CreateKey(OSAccessCode.OS_App_Control, 0);
          txStream.SetLength(0);
          Serialization.Write(2207515378u, txStream);
          CommAPI.Write(iLink, "Halting Program", vkey0, txStream, _onEraseComplete);
          break;

        default:
          if (rxStream != null)
          {
            dlg.StopPhase(currentPhase, 100, false, "Device Halted");
            _setNewPhase(++currentPhase);
          }
          else
          {
            // Trace: the halt write is answered at step 1, and each failure adds 1, so reads go
            // out at steps 2 to 11. A failure seen at step 11 aborts, after about 22 seconds of
            // 2-second waits.
            if (currentPhaseStep > 10)
            {
              _abortCycle("Device did not enter program mode");
              break;
            }
            currentPhaseStep += 1;
            dlg.UpdatePhase(currentPhase, currentPhaseStep);
            uint vkey1 = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
            CommAPI.Read(iLink, null, vkey1, 64, _onEraseComplete);
          }
          break;
 
        #endregion
      }
    }

    /// <summary>
    /// Step 0 reflashes only if the file's kernel is newer or the user forced it; otherwise it
    /// skips the phase. Step 1 re-enters unchanged for each chunk, and step 2 closes the phase.
    /// </summary>
    void _phaseReflashKernel(int step)
    {
      switch (step)
      {
        #region this step reloads the kernel if required
        case 0:
          dlg.StartPhase(currentPhase, osPgmSize, "Updating Kernel");
          // CR34 - either over-writing kernel or its below
          if (fileKernel.Compare(deviceKernel) > 0 || dlg.ForcedKernel)
          {
            _sendLCDMessage(" Kernel Update  ", 0);
            currentPhaseStep = 1;
            programDataIndex = 0;

            // reset kernel back to boot
            uint vkey0 = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
            // txStream is truncated here, so only this value is sent.
            txStream.SetLength(0);
            Serialization.Write(19513365u, txStream);
            // Sent through _onEraseComplete, so a lost reply while the device resets waits 2
            // seconds and still proceeds to step 1.
            CommAPI.Write(iLink, "Resetting IAP", vkey0, txStream, _onEraseComplete);
            break;
          }
          else
          {
            dlg.StopPhase(currentPhase, 100, false, string.Format("Found - {0}", deviceKernel.TextFromSource));
            _setNewPhase(++currentPhase);
          }
          break;

        case 1: // download kernel
          // With programDataIndex at 24354, the last chunk is min(246, 222) = 222 bytes; at 24576
          // the length is 0 and the CRC branch runs.
          int riggedLength = Math.Min(scoopLength, osPgmSize - programDataIndex);
          if (riggedLength > 0)
          {
            txStream.SetLength(0);
            // Image offset n goes to flash address 0x8000 + n.
            uint vkey0 = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)(programDataIndex + minCfgAddress));
            txStream.Write(programmingData, programDataIndex, riggedLength);
            CommAPI.Write(iLink, null, vkey0, txStream, _onReadComplete);
            programDataIndex += riggedLength;

            // update display
            float percent = ((float)programDataIndex / (float)osPgmSize) * 100;
            // Fixed-width text; after the first chunk, 246 / 24576 * 100 shows as 1.0%.
            _sendLCDMessage(string.Format("      {0:F1}%   ", percent), 2);

            dlg.UpdatePhase(currentPhase, programDataIndex);
          }
          else // end - verify
          {
            currentPhaseStep = 2;
            // send CRC check
            txStream.SetLength(0);
            uint vkey2 = DeviceCore.CreateKey(OSAccessCode.Device_Section_Counts, 0);
            // A command word followed by the CRC32 of the 0x6000 kernel bytes; sent via
            // _onEraseComplete, so step 2 runs whether or not the device answers.
            Serialization.Write<uint>(562644769u, txStream);
            uint crc32 = Serialization.CRC32OnBuffer(programmingData, 0, osPgmSize);
            Serialization.Write(crc32, txStream);
            CommAPI.Write(iLink, "Restarting Device", vkey2, txStream, _onEraseComplete);
          }
          break;

        case 2: // restart device
          dlg.StopPhase(currentPhase, 100, false, string.Format("Kernel Reflashed to {0}", fileKernel.TextFromSource));
          _setNewPhase(++currentPhase);
          break;
        #endregion
        default: _abortCycleOnBadStep(); break;
      }
    }

    void _phaseWriteHexFile(int step)
    {
      switch (step)
      {
        #region this step reloads the hex file
        case 0:
          _sendLCDMessage("  Program Mode  ", 0);
          // Starts four bytes past the application start; those four are written last, in phase 7.
          programDataIndex = minAppAddress + 4;
          int totalBytes = programmingData.Length - programDataIndex;
          dlg.StartPhase(currentPhase, totalBytes, "Programming Device");
          currentPhaseStep = 1;
          _phaseWriteHexFile(1);
          break;

        case 1:  // download remainder of hex file
          // A 0x20000-byte image leaves 65532 bytes here, sent as 266 chunks of 246 plus one of
          // 96.
          int riggedLength = Math.Min(scoopLength, programmingData.Length - programDataIndex);
          if (riggedLength > 0)
          {
            txStream.SetLength(0);
            uint vkey0 = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)programDataIndex);
            txStream.Write(programmingData, programDataIndex, riggedLength);
            // Here addresses equal image offsets, unlike in the kernel download; a failed chunk
            // aborts the cycle through _onReadComplete.
            CommAPI.Write(iLink, null, vkey0, txStream, _onReadComplete);
            programDataIndex += riggedLength;

            // update display
            int progress = programDataIndex - (minAppAddress);
            float percent = ((float)progress / ((float)(programmingData.Length - (minAppAddress)))) * 100;
            _sendLCDMessage(string.Format("      {0:F1}%   ", percent), 2);

            dlg.UpdatePhase(currentPhase, progress);
          }
          else // write complete, got to next phase
          {
            dlg.StopPhase(currentPhase, 100, false, "Device Programming Complete");
            _setNewPhase(++currentPhase);
          }
          break;
        #endregion
        default: _abortCycleOnBadStep(); break;
      }

    }

    void _phaseVerifyHexFile(int step)
    {
      int totalLength = programmingData.Length - minAppAddress;
      switch (step)
      {
        #region this step obtains CRC from firmware
        case 0:
          dlg.StartPhase(currentPhase, 0, null);
          currentPhaseStep = 1;
          _sendLCDMessage("    Verifying  ", 2);
          // Asks the device for a 4-byte CRC over totalLength bytes of its application area.
          uint vkey0 = Constants.CreateCRCKey(CRCRemoteCommand.AppTxtArea, (uint)totalLength);
          CommAPI.Read(iLink, "CRC Check", vkey0, 4, _onReadComplete);
          break;

        case 1:
          byte[] copyBuffer = new byte[totalLength];
          programDataIndex = minAppAddress;
          for (int i = 0; i < copyBuffer.Length; i++)
            copyBuffer[i] = programmingData[programDataIndex++];
          // The start vector has not been sent yet, so the local CRC treats those four bytes as
          // 0xFF.
          copyBuffer[0] = copyBuffer[1] = copyBuffer[2] = copyBuffer[3] = 0xFF;
          uint crc = Serialization.CRC32OnBuffer(copyBuffer, 0, copyBuffer.Length);
          uint downCRC = Serialization.ReadUInt32(rxStream);
          if (downCRC != crc)
          {
            _abortCycle("Downloaded code is not identical to the hex file, please retry");
            return;
          }
          dlg.StopPhase(currentPhase, 100, false, "Device File Verified");
          _setNewPhase(++currentPhase);
          break;
        #endregion
        default: _abortCycleOnBadStep(); break;
      }
    }

    /// <summary>
    /// load true keeps the existing configuration and completes the phase at once; this needs
    /// matching configuration in both discovery records and identical kernels. Otherwise the steps
    /// reset to boot, write image bytes 0x8000 to 0xFFFF to the same addresses, then reset
    /// parameters.
    /// </summary>
    void _phaseCheckConfig(int step)
    {
      switch (step)
      {
        #region this step will load default configuration if kernel used
        case 0:
          bool load = true;

          // check if reverting back
          if (!Discovery.IsConfigMatch(deviceDiscovery, fileDiscovery))
            load = false;

          // check if kernel change required to use old configuration
          else if (fileKernel.Compare(deviceKernel) != 0)
            load = false;

          if (load)
          {
            dlg.StartPhase(currentPhase, 0, null);
            dlg.StopPhase(currentPhase, 100, false, "Config. Matched on new application");
            _setNewPhase(++currentPhase);
            break;
          }

          // optional step 2, reset configuration
          currentPhaseStep = 1;
          dlg.StartPhase(currentPhase, minCfgAddress, "Loading Default Config.");
          programDataIndex = minCfgAddress;
          _sendLCDMessage(".Loading Config. ", 2);

          // reset kernel back to boot
          txStream.SetLength(0);
          uint vkey0 = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
          Serialization.Write(19513365u, txStream);
          CommAPI.Write(iLink, "Resetting IAP", vkey0, txStream, _onEraseComplete);
          break;

        case 1: // copy out configuration section
          // Chunks run up to and including maxCfgAddress.
          int riggedLength = Math.Min(scoopLength, maxCfgAddress + 1 - programDataIndex);
          if (riggedLength > 0)
          {
            txStream.SetLength(0);
            uint vkey1 = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)programDataIndex);
            txStream.Write(programmingData, programDataIndex, riggedLength);
            CommAPI.Write(iLink, null, vkey1, txStream, _onReadComplete);
            programDataIndex += riggedLength;

            // update display
            int progress = programDataIndex - (minCfgAddress);
            dlg.UpdatePhase(currentPhase, progress);
          }
          else // write complete, got to next phase
          {
            currentPhaseStep = 2;
            // reset the calculations
            uint vkey2 = DeviceCore.CreateKey(OSAccessCode.OS_Force_Flash, 0);
            txStream.SetLength(0);
            Serialization.Write(19513365u, txStream);
            // Answered through _onReadComplete, so a failure here aborts instead of retrying.
            CommAPI.Write(iLink, "Resetting Parameters", vkey2, txStream, _onReadComplete);
          }
          break;

        case 2: // complete action
          dlg.StopPhase(currentPhase, 100, false, "Default Config. Loaded");
          _setNewPhase(++currentPhase);
          break;

        #endregion
        default: _abortCycleOnBadStep(); break;
      }
    }

    /// <summary>
    /// this method restarts the device
    /// </summary>
    /// <param name="step"></param>
    void _phaseRestartDevice(int step)
    {
      switch (step)
      {
        #region this phase resets the device
        // Writes the four bytes at 0x10000 that phase 4 skipped, only after the image is written
        // and its CRC has matched.
        case 0:
          dlg.StartPhase(currentPhase, 0, "Starting Device");
          currentPhaseStep = 1;

          // write start vector to the beginning
          txStream.SetLength(0);
          uint vkey0 = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)minAppAddress);
          txStream.Write(programmingData, minAppAddress, 4);
          CommAPI.Write(iLink, "Starting Device", vkey0, txStream, _onReadComplete);
          break;
        case 1:
          dlg.StopPhase(currentPhase, 100, false, "Device Restarted");
          dlg.EndCycle("Programming Device Successful");
          break;
        #endregion
        default: _abortCycleOnBadStep(); break;
      }
    }

    #endregion

    #region Utility Methods
    void _abortCycleOnBadStep()
    {
      _abortCycle("Program error on bad sub-phase");
    }

    void _abortCycle(string text)
    {
      dlg.AbortCycle(currentPhase, text);
      dlg.EndCycle(null);
    }

    /// <summary>
    /// Offset 0 uses lcdStream0 and any other offset uses lcdStream2. The write has no callback, so
    /// it never advances the state machine.
    /// </summary>
    void _sendLCDMessage(string text, int offset)
    {
      MemoryStream lcdStream = (offset == 0) ? lcdStream0 : lcdStream2;
      lcdStream.SetLength(0);
      uint lkey = Constants.CreateLCDKey(LCDRemoteCommand.PutString, (byte)offset);
      Serialization.Write(text, lcdStream);
      CommAPI.Write(iLink, null, lkey, lcdStream, null);
    }

    #endregion

    #region Message notification

    /// <summary>
    /// Used for reads and flash chunk writes: success stores the reply and re-dispatches, and any
    /// failure aborts the whole cycle.
    /// </summary>
    void _onReadComplete(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
    {
      if (code == CommAPI.ResponseCode.Success)
      {
        rxStream = stream;
        _dispatchPhase();
      }
      else _abortCycle("Communications Error");
    }

    /// <summary>
    /// Used around halts and resets. On failure it blocks the calling thread for 2 seconds, sets
    /// rxStream to null and still dispatches; only phase 2 checks for null.
    /// </summary>
    void _onEraseComplete(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
    {
      if (code == CommAPI.ResponseCode.Success)
      {
        rxStream = stream;
        _dispatchPhase();
      }
      else
      {
        System.Threading.Thread.Sleep(2000);
        rxStream = null;
        _dispatchPhase();
      }
    }

    /// <summary>
    /// A non-empty message aborts the cycle with that text; otherwise the current phase and step
    /// are dispatched again.
    /// </summary>
    void _onConfigActionComplete(IDeviceApplication iSvc, string message, string caption)
    {
      if (!string.IsNullOrEmpty(message))
        _abortCycle(message);
      else _dispatchPhase();
    }

    #endregion

    #endregion
  }
}
