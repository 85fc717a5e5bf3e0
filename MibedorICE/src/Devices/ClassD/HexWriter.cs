/*
 * Lets the user pick an Intel hex file, checks that it holds a supported kernel and a Class D
 * application, then programs a device over a link in an asynchronous, multi-phase cycle. The
 * constructor registers _startCycle with the dialog and adds a file picker. Choosing a file runs
 * _parseRecords, which stores a validated memory image in programmingData and only then enables
 * Start. The cycle is a state machine: currentPhase and currentPhaseStep pick a handler through
 * _dispatchPhase. Each handler sets the next step before it issues a read or write, and the
 * completion callback stores the reply in rxStream and dispatches again. Phases 1 to 7 run in
 * order and share txStream, rxStream and programDataIndex; any failure goes through _abortCycle.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.UserForms.Dialogs;

namespace Mibedor.ICE.Devices.ClassD
  {
  ///<summary>Implements special hex file writer that employs specific key access.</summary>
  internal class HexWriter
#region "Creation"
    {
    /// <summary>
    /// Image offsets are used directly as flash addresses. Application code starts at 0x10000, and
    /// configuration fills 0x8000 through 0xFFFF, which is 32768 bytes.
    /// </summary>
    const int minAppAddress = 65536;
    const int minCfgAddress = 32768;
    const int maxCfgAddress = 65535;

    /// <summary>
    /// Link used for every read and write in the cycle, including the LCD messages.
    /// </summary>
    IDeviceLink iLink;
    DialogHexBurner dlg;
    Form parent;

    TextBox textBox;
    /// <summary>
    /// The file* values describe the chosen hex image and the device* values describe what the
    /// device reported in phase 1. Phases 3 and 6 compare the two kernels.
    /// </summary>
    Discovery fileDiscovery;
    Discovery deviceDiscovery;
    IDeviceLink fileKernel;
    IDeviceLink deviceKernel;
    /// <summary>
    /// Reply stream from the last completed transfer. _onEraseComplete sets it to null on failure,
    /// and phase 2 reads that null as "no answer yet".
    /// </summary>
    MemoryStream rxStream;

    /// <summary>
    /// Builds the path text box and the "..." browse button inside the dialog's file panel. The
    /// button's click opens the file picker.
    /// </summary>
    void initializeControls(Panel panel)
      {
      textBox = new TextBox();
      textBox.Anchor = (AnchorStyles)((int)AnchorStyles.Top | (int)AnchorStyles.Left | (int)AnchorStyles.Right);
      textBox.Location = new Point(1, 1);
      textBox.Name = "textBox1";
      textBox.Size = new Size(580, 20);
      textBox.TabIndex = 0;
      Button btn = new Button();
      btn.Anchor = (AnchorStyles)((int)AnchorStyles.Top | (int)AnchorStyles.Right);
      btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      btn.Location = new Point(598, 1);
      btn.Name = "button1";
      btn.Size = new Size(37, 20);
      btn.TabIndex = 1;
      btn.Text = "...";
      btn.UseVisualStyleBackColor = true;
      btn.Click += new EventHandler(button_Click);
      panel.Controls.Add(textBox);
      panel.Controls.Add(btn);
      }

    #endregion "Creation"

    #region "File open and parse"

    /// <summary>
    /// Each flash write carries at most 0xF6 = 246 bytes, which equals Service._maxPacketSize 256
    /// less 8 overhead and 2 checksum bytes. The kernel image is the first 0x6000 = 24576 bytes of
    /// the image.
    /// </summary>
    const int scoopLength = 0xF6;
    const int osPgmSize = 0x6000;

    /// <summary>
    /// Entry 0 is the file validation run when a file is chosen. Entries 1 to 7 match the cases in
    /// _dispatchPhase.
    /// </summary>
    static string[] phases = { 
      "Validate Hex File", 
      "Verify Device", 
      "Enter Program Mode",
      "Verify Kernel",
      "Write Hex File",
      "Verify Hex File", 
      "Checking Config.",
      "Restart Device"
      };

    /// <summary>
    /// Stays null until a file passes validation, and _startCycle does nothing while it is null.
    /// </summary>
    byte[] programmingData = null;

    int currentPhase = 0;
    int currentPhaseStep = 0;
    /// <summary>
    /// Reused for every outgoing payload, so each user calls SetLength(0) before writing into it.
    /// </summary>
    MemoryStream txStream = new MemoryStream();
    int programDataIndex = 0;
    /// <summary>
    /// Each LCD line has its own stream, separate from txStream. Building an LCD message right
    /// after a flash write therefore does not clear the write payload.
    /// </summary>
    MemoryStream lcdStream0 = new MemoryStream();    //  Optional line 0 message
    MemoryStream lcdStream2 = new MemoryStream();    //  process message line 2

    ///<summary>Create the default programmer with supporting UI</summary>
    ///<param name="link">device link to device for programming</param>
    ///<param name="pDlg">hex file loader dialog</param>
    ///<param name="pParent">parent window for file loader</param>
    public HexWriter(IDeviceLink link, DialogHexBurner pDlg, Form pParent)
      {
      iLink = link;
      dlg = pDlg;
      parent = pParent;
      // From here on, the dialog's Start action calls _startCycle.
      dlg.RegisterStart(_startCycle);
      dlg.InitializePhases(phases);

      Panel panel = dlg.GetFileLoadingPanel();
      initializeControls(panel);

      Misc.CenterWindow(dlg);
      }

    void button_Click(object sender, EventArgs e)
      {
      // Start is disabled before the picker opens. It is enabled again only when a newly chosen
      // file validates, and a cancelled pick leaves it disabled.
      dlg.StartEnabled = false;
      OpenFileDialog ofd = new OpenFileDialog();
      // The format gives "Intel Hex (*hex)|*hex|All files (*.*)|*.*", so the first filter matches
      // names ending in "hex".
      ofd.Filter = string.Format("{0} (*{1})|*{1}|All files (*.*)|*.*", "Intel Hex", "hex");
      ofd.FilterIndex = 1;
      ofd.RestoreDirectory = true;
      ofd.AddExtension = true;
      ofd.CheckFileExists = true;
      if(ofd.ShowDialog(parent) == DialogResult.OK)
        {
        textBox.Text = ofd.FileName;
        _parseRecords(IntelHexFile.GetRecords(ofd.FileName));
        }
      }

    //  filter data and limit range to app code 0x010000 (no LUT)
    void _parseRecords(List<IntelHexFile.Record> records)
      {
      // Cleared first so that a file failing any check leaves nothing to program.
      programmingData = null;
      if(records != null)
        {
        // Drops records whose address is above 0x030000. The i-- after RemoveAt makes sure the
        // record that shifted into slot i is also checked. For example, with records at 0x10000,
        // 0x40000 and 0x50000, removing index 1 moves 0x50000 into slot 1, which is tested next.
        for(int i = 0; i < records.Count; i++)
          {
          if(records[i].dataAddress > 0x030000)
            {
            records.RemoveAt(i);
            i--;
            }
          }
        if(records.Count > 0)
          {
          // The image keeps the kernel area at 0, configuration at 0x8000 and application code
          // from 0x10000, and later phases index it by those addresses.
          byte[] image = IntelHexFile.CreateMemoryImage(records);
          if(_validateHexFile(image))
            {
            programmingData = image;
            dlg.StartEnabled = true;
            }
          }
        }
      }

    bool _validateHexFile(byte[] image)
      {
      // Runs as dialog phase 0. Each failure aborts that phase and returns false, so
      // programmingData stays null.
      dlg.StartPhase(0, 0, "Checking OS Version compatibility");
      string kernel = IntelHexFile.FindString(image, Service.deviceKernelTextID, 12);
      if(kernel == null)
        {
        dlg.AbortCycle(0, "OS Version not found in hex file");
        return false;
        }
      // GetDeviceLink returns null unless the text contains Service.deviceKernelTextID.
      fileKernel = Service.GetDeviceLink(kernel);
      if(fileKernel == null)
        {
        dlg.AbortCycle(0, "OS Version in hex file is not supported");
        return false;
        }
      dlg.DisplayQuietMessage("Checking Application Type");
      fileDiscovery = _getDiscoveryFromHex(fileKernel, image);  //  get hex image (from file) discovery
      // The discovery built from the image must classify as ClassD, or the file is refused.
      if(Devices.Service.GetDeviceClassification(fileDiscovery) != DeviceClass.ClassD)
        {
        string text = string.Format("Local computer does not contain support for hex file." +
          "  Contact vendor to get support for this application");
        dlg.AbortCycle(0, text);
        return false;
        }
      dlg.StopPhase(0, 100.0f, false, string.Format("Found - {0} <{1}>", fileDiscovery.ApplicationTitle, fileDiscovery.ApplicationRevision));
      dlg.DisplayQuietMessage("Application Verified");
      return true;
      }

    Discovery _getDiscoveryFromHex(IDeviceLink iLink, byte[] image)
      {
      // The offset of the discovery data is read as a 32-bit value at image address 0x10028, which
      // is 0x10008 + 0x20.
      uint offset = Serialization.ReadUInt32(image, 0x10008 + 0x20);  //  read disc. offset from hex orged item.
      Discovery info = new Discovery(iLink, image, (int)offset);
      return info;
      }

    #endregion "File open and parse"

    #region "Cycle Management"

    void _startCycle()
      {
      // Phase 0 already ran when the file was chosen, so the cycle starts at phase 1.
      if(programmingData != null)
        {
        dlg.ResetCycle(1);   //  reset all phases
        dlg.BeginCycle();    //  start cycle
        _setNewPhase(1);     //  start 1st phase
        }
      }

    void _setNewPhase(int phaseIndex)
      {
      // The step is reset so that the new phase's handler enters at case 0.
      currentPhase = phaseIndex;
      currentPhaseStep = 0;
      _dispatchPhase();
      }

    /// <summary>
    /// Called when a phase starts and again from every transfer callback. A phase number outside 1
    /// to 7 does nothing, which is how the cycle comes to rest after phase 7.
    /// </summary>
    void _dispatchPhase()
      {
      switch(currentPhase)
        {
        case 1:                  //  assure current device and hex file have same 'family apps'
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
          _phaseCheckConfig(currentPhaseStep);
          break;

        case 7:
          _phaseRestartDevice(currentPhaseStep);
          break;
        }
      }

    /// <summary>
    /// Step 0 reads 64 bytes of OS text. Step 1 turns that text into deviceKernel and reads 48
    /// bytes of application identity. Step 2 builds deviceDiscovery from a GUID and 32 title
    /// characters, then moves to phase 2.
    /// </summary>
    void _phaseVerifyRemote(int step)
      {
      uint key;
      switch(step)
        {
        case 0:
          dlg.StartPhase(currentPhase, 4, "Compatibility Verification");
          // The step is advanced before the read so that _onReadComplete dispatches into the next
          // case.
          currentPhaseStep = 1;           //  action 2
          key = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
          CommAPI.Read(iLink, "Validating OS", key, 64, _onReadComplete);
          break;

        case 1:
          dlg.UpdatePhase(currentPhase, 1);
          currentPhaseStep = 2;           //  action 3
          // The reply is rewound before it is turned into text.
          rxStream.Seek(0, SeekOrigin.Begin);
          deviceKernel = Service.GetDeviceLink(Misc.StreamToString(rxStream));
          if(deviceKernel == null)
            {
            _abortCycle("Device has invalid Kernel for this class");
            return;
            }
          key = DeviceCore.CreateKey(OSAccessCode.Application_Identification, 0);
          CommAPI.Read(iLink, "Validating Application", key, 48, _onReadComplete);
          break;

        case 2:
          dlg.UpdatePhase(currentPhase, 2);
          currentPhaseStep = 3;
          Guid uid = Serialization.ReadGuid(rxStream);
          char[] title = Serialization.ReadChars(rxStream, 32);
          deviceDiscovery = new Discovery(DeviceClass.ClassD, uid, title);
          dlg.StopPhase(currentPhase, 100.0f, false, "Firmware verified");
          _setNewPhase(2);
          break;

        default:
          _abortCycleOnBadStep();
          break;
        }
      }

    /// <summary>
    /// Step 0 sends the halt word and waits on _onEraseComplete, which re-dispatches even on
    /// failure. Any later step advances to phase 3 once a reply arrives (rxStream not null).
    /// Otherwise, after a 2 s wait, it reads the OS id again.
    /// </summary>
    void _phaseEnterProgramMode(int step)
      {
      switch(step)
        {
        case 0:
          dlg.StartPhase(currentPhase, 10, "Halting device");
          currentPhaseStep = 1;           //  action 2
          uint key = DeviceCore.CreateKey(OSAccessCode.OS_App_Control, 0);
          txStream.SetLength(0);
          Serialization.Write(0x839402F2, txStream);    //  go to sleep device command
          CommAPI.Write(iLink, "Halting Program", key, txStream, _onEraseComplete);
          break;

        default:
          if(rxStream != null)
            {
            dlg.StopPhase(currentPhase, 100.0f, false, "Device Halted");
            _setNewPhase(++currentPhase);   //  start next phase
            }
          else if(currentPhaseStep > 10)
            {
            _abortCycle("Device did not enter program mode");
            }
          else
            {
            currentPhaseStep++;
            dlg.UpdatePhase(currentPhase, currentPhaseStep);
            key = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
            CommAPI.Read(iLink, null, key, 64, _onEraseComplete);
            }
          break;
        }
      }

    /// <summary>
    /// Step 0 either skips the phase or starts a kernel write. Step 1 sends the kernel in chunks
    /// and then the closing command with a CRC. Step 2 reports the new kernel and moves on.
    /// </summary>
    void _phaseReflashKernel(int step)
      {
      uint key;
      int scoopLen;

      switch(step)
        {
        case 0:
          dlg.StartPhase(currentPhase, osPgmSize, "Updating Kernel");
          // Compare returns 1 only for the same kernel name with a higher version. A lower, equal
          // or differently named kernel is written only when the dialog forces it.
          if((fileKernel.Compare(deviceKernel) > 0) || dlg.ForcedKernel)          //  never erase/program identical versions
            {
            _sendLCDMessage(" Kernel Update  ", 0); //  Display "KERNEL UPGRADE" message at line 0
            currentPhaseStep = 1;                   //  action 2
            programDataIndex = 0;
            key = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
            // txStream is cleared first so it carries only the reset command.
            txStream.SetLength(0);
            Serialization.Write(0x0129C015, txStream);    //  load reset code in kernel
            // _onEraseComplete re-dispatches whether or not this write succeeds, so step 1 starts
            // in both cases.
            CommAPI.Write(iLink, "Resetting IAP", key, txStream, _onEraseComplete);
            }
          else
            {
            dlg.StopPhase(currentPhase, 100.0f, false, string.Format("Found - {0}", deviceKernel.TextFromSource));
            _setNewPhase(++currentPhase);
            }
          break;

        case 1:
          // Image bytes 0 to 0x5FFF go to flash at their offset plus 0x8000. 24576 bytes split
          // into 99 chunks of 246 bytes and one of 222, which is 100 writes. Each write completes
          // through _onReadComplete with the step still at 1, and that sends the next chunk.
          scoopLen = Math.Min(scoopLength, osPgmSize - programDataIndex);
          if(scoopLen > 0)
            {
            txStream.SetLength(0);
            key = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)programDataIndex + 0x8000);
            txStream.Write(programmingData, programDataIndex, scoopLen);
            CommAPI.Write(iLink, null, key, txStream, _onReadComplete);
            programDataIndex += scoopLen;
            float percent = ((float)programDataIndex / (float)0x6000) * 100.0f;
            _sendLCDMessage(string.Format("      {0:F1}%   ", percent), 2);     //  process message line 2
            dlg.UpdatePhase(currentPhase, programDataIndex);
            }
          else
            {
            currentPhaseStep = 2;           //  action 3
            key = DeviceCore.CreateKey(OSAccessCode.Device_Section_Counts, 0);
            txStream.SetLength(0);
            Serialization.Write(0x21894721, txStream);  //  Send reset with BMS cmd
            // A CRC32 of the first osPgmSize image bytes follows the command word in the same
            // payload.
            uint crc = Serialization.CRC32OnBuffer(programmingData, 0, osPgmSize);
            Serialization.Write(crc, txStream);
            CommAPI.Write(iLink, "Restarting Device", key, txStream, _onEraseComplete);
            }
          break;

        case 2:
          dlg.StopPhase(currentPhase, 100.0f, false, string.Format("Kernel Reflashed to {0}", fileKernel.TextFromSource));
          _setNewPhase(++currentPhase);
          break;

        default:
          _abortCycleOnBadStep();
          break;
        }
      }

    void _phaseWriteHexFile(int step)
      {
      uint key;
      int scoopLen;

      switch(step)
        {
        case 0:
          _sendLCDMessage("  Program Mode  ", 0);      //  Display "PROGRAM MODE" on line 0
          // Writing starts 4 bytes past 0x10000. Those first 4 bytes are written last, in phase 7.
          programDataIndex = minAppAddress + 4;
          scoopLen = programmingData.Length - programDataIndex;
          dlg.StartPhase(currentPhase, scoopLen, "Programming Device");
          currentPhaseStep = 1;                         //  action 2
          // A direct call sends the first chunk at once, and later chunks are driven by the write
          // callbacks.
          _phaseWriteHexFile(1);                        //  start burning to memory
          break;

        case 1:
          // Chunks run until the end of the image. For example, an image 0x10004 + 500 bytes long
          // needs two writes of 246 bytes and one of 8.
          scoopLen = Math.Min(scoopLength, programmingData.Length - programDataIndex);
          if(scoopLen > 0)
            {
            txStream.SetLength(0);
            key = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)programDataIndex);
            txStream.Write(programmingData, programDataIndex, scoopLen);
            CommAPI.Write(iLink, null, key, txStream, _onReadComplete);
            programDataIndex += scoopLen;
            int lenth = programDataIndex - minAppAddress;
            float percent = ((float)lenth / (float)(programmingData.Length - minAppAddress)) * 100.0f;
            _sendLCDMessage(string.Format("      {0:F1}%   ", percent), 2);   //  process message line 2
            dlg.UpdatePhase(currentPhase, lenth);
            }
          else
            {
            dlg.StopPhase(currentPhase, 100.0f, false, "Device Programming Complete");
            _setNewPhase(++currentPhase);
            }
          break;

        default:
          _abortCycleOnBadStep();
          break;
        }
      }

    void _phaseVerifyHexFile(int step)
      {
      // Covers every image byte from 0x10000 to the end, and that length goes into the device CRC
      // request.
      int writeLength = programmingData.Length - minAppAddress;
      switch(step)
        {
        case 0:
          dlg.StartPhase(currentPhase, 0, null);
          currentPhaseStep = 1;           //  action 2
          _sendLCDMessage("    Verifying  ", 2);
          uint key = Constants.CreateCRCKey(CRCRemoteCommand.AppTxtArea, (uint)writeLength);
          CommAPI.Read(iLink, "CRC Check", key, 4, _onReadComplete);
          break;

        case 1:
          // A copy of the application area is taken and its first 4 bytes are set to 0xFF. The
          // local CRC then covers the same content as the device, where those bytes are written
          // only in phase 7.
          byte[] buffer = new byte[writeLength];
          programDataIndex = minAppAddress;        //  count app code start programming in hex file
          for(int i = 0; i < buffer.Length; i++)
            buffer[i] = programmingData[programDataIndex++];
          for(int i = 0; i < 4; i++)
            buffer[i] = 0xff;                      //  this location was not written to
          uint crc = Serialization.CRC32OnBuffer(buffer, 0, buffer.Length);
          // The 4-byte reply of the CRC read is the device's checksum. A mismatch aborts the
          // cycle.
          uint ipkCRC = Serialization.ReadUInt32(rxStream);
          if(ipkCRC != crc)
            {
            _abortCycle("Downloaded code is not identical to the hex file, please retry");
            }
          else
            {
            dlg.StopPhase(currentPhase, 100.0f, false, "Device File Verified");
            _setNewPhase(++currentPhase);
            }
          break;

        default:
          _abortCycleOnBadStep();
          break;
        }
      }

    //  if only the kernel was updated, we need to restart parms per the new kernel,
    //  if a new application was downloaded, we need to either clean the old parms
    //  or assure a new config. file was loaded
    void _phaseCheckConfig(int step)
      {
      // reset ends true only when the device and file configurations match and both kernels
      // compare equal. In that case the phase finishes without writing. After a kernel reflash the
      // two kernels differ, so the default configuration is loaded.
      bool reset;
      switch(step)
        {
        case 0:
          reset = true;
          if(!Discovery.IsConfigMatch(deviceDiscovery, fileDiscovery))
            reset = false;
          else if(fileKernel.Compare(deviceKernel) != 0)
            reset = false;
          if(reset)
            {
            dlg.StartPhase(currentPhase, 0, null);
            dlg.StopPhase(currentPhase, 100.0f, false, "Config. Matched on new application");
            _setNewPhase(++currentPhase);
            return;
            }
          // Image bytes 0x8000 to 0xFFFF are written to the same flash addresses. 32768 bytes
          // split into 133 chunks of 246 bytes and one of 50, which is 134 writes.
          dlg.StartPhase(currentPhase, 0x8000, "Loading Default Config.");
          currentPhaseStep = 1;           //  action 2
          programDataIndex = 0x8000;      //  index to start of cfg location
          _sendLCDMessage(".Loading Config. ", 2);
          txStream.SetLength(0);
          uint key = DeviceCore.CreateKey(OSAccessCode.OS_Id, 0);
          Serialization.Write(0x0129C015, txStream);
          // As in phase 3, _onEraseComplete lets step 1 run even if this write fails.
          CommAPI.Write(iLink, "Resetting IAP", key, txStream, _onEraseComplete);
          break;

        case 1:
          // Stops at 0x10000, so the last config byte at 0xFFFF is written too.
          int scoopLen = Math.Min(scoopLength, maxCfgAddress + 1 - programDataIndex);
          if(scoopLen > 0)
            {
            txStream.SetLength(0);
            key = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, (uint)programDataIndex);
            txStream.Write(programmingData, programDataIndex, scoopLen);
            CommAPI.Write(iLink, null, key, txStream, _onReadComplete);
            programDataIndex += scoopLen;
            // Progress is counted relative to config start, from 0 up to 0x8000.
            int offset = programDataIndex - minCfgAddress;
            dlg.UpdatePhase(currentPhase, offset);
            }
          else
            {
            currentPhaseStep = 2;           //  action 3
            // Unlike the IAP reset, this closing command completes through _onReadComplete, so a
            // failure here aborts the cycle.
            key = DeviceCore.CreateKey(OSAccessCode.OS_Timer, 0);
            txStream.SetLength(0);
            Serialization.Write(0x0129C015, txStream);
            CommAPI.Write(iLink, "Resetting Parameters", key, txStream, _onReadComplete);
            }
          break;

        case 2:
          dlg.StopPhase(currentPhase, 100.0f, false, "Default Config. Loaded");
          _setNewPhase(++currentPhase);
          break;

        default:
          _abortCycleOnBadStep();
          break;
        }
      }

    void _phaseRestartDevice(int step)
      {
      switch(step)
        {
        case 0:
          dlg.StartPhase(currentPhase, 0, "Starting Device");
          currentPhaseStep = 1;           //  action 2
          txStream.SetLength(0);
          // Writes the 4 bytes at 0x10000 that phases 4 and 5 left out, which completes the
          // application image on the device.
          uint key = DeviceCore.CreateKey(OSAccessCode.HW_In_Chip_Flash, minAppAddress);
          txStream.Write(programmingData, minAppAddress, 4); //  wake up isnstructions
          CommAPI.Write(iLink, "Starting Device", key, txStream, _onReadComplete);
          break;

        case 1:
          dlg.StopPhase(currentPhase, 100.0f, false, "Device Restarted");
          dlg.EndCycle("Programming Device Successful");
          break;

        default:
          _abortCycleOnBadStep();
          break;
        }
      }

    #endregion "Cycle Management"

    #region "Subroutines"

    void _abortCycleOnBadStep()
      {
      _abortCycle("Program error on bad sub-phase");
      }

    void _abortCycle(string text)
      {
      // The failure is marked on the phase that was running, and the cycle ends with no success
      // message.
      dlg.AbortCycle(currentPhase, text);
      dlg.EndCycle(null);
      }

    /// <summary>
    /// An offset of 0 uses lcdStream0, and any other value uses lcdStream2. The offset also goes
    /// into the key as a byte. No callback is given, so LCD write results do not affect the cycle.
    /// </summary>
    void _sendLCDMessage(string text, int offset)
      {
      MemoryStream stream = (offset == 0) ? lcdStream0 : lcdStream2;
      stream.SetLength(0);
      uint key = Constants.CreateLCDKey(LCDRemoteCommand.PutString, (byte)offset);
      Serialization.Write(text, stream);
      CommAPI.Write(iLink, null, key, stream, null);
      }

    #endregion "Subroutines"

    #region "Device Communications Callbacks"

    /// <summary>
    /// The completion used where a failed transfer must stop the cycle. On success the reply
    /// becomes rxStream and the current step runs.
    /// </summary>
    void _onReadComplete(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
      {
      if(code == CommAPI.ResponseCode.Success)
        {
        rxStream = stream;
        _dispatchPhase();
        }
      else
        _abortCycle("Communications Error");
      }

    /// <summary>
    /// The completion used where failure is tolerated. On failure it blocks the calling thread for
    /// 2 s, sets rxStream to null and still dispatches, leaving each step to decide what a null
    /// reply means.
    /// </summary>
    void _onEraseComplete(CommAPI.ResponseCode code, MemoryStream stream, object asyncObj)
      {
      if(code == CommAPI.ResponseCode.Success)
        {
        rxStream = stream;
        _dispatchPhase();
        }
      else
        {
        System.Threading.Thread.Sleep(2000);     //   2 sec wait
        rxStream = null;
        _dispatchPhase();
        }
      }

    void _onConfigActionComplete(IDeviceApplication iSvc, string message, string caption)
      {
      if(!string.IsNullOrEmpty(message))
        _abortCycle(message);
      else
        _dispatchPhase();
      }

    #endregion "Device Communications Callbacks"
    }
  }
