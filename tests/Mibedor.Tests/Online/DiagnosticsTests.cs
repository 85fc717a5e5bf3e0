using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Utilities;
using Mibedor.ICE.MFC.DeviceUI.ClassE;
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Decorations;
using Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations;
using Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations.Diagnostics;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.UserForms.Dialogs;
using Xunit;
using E = Mibedor.Devices.Hardware.ClassE.OSAccessCode;
using F = Mibedor.Devices.Hardware.ClassF.OSAccessCode;

namespace Mibedor.Tests.Online
{
    /// <summary>
    /// The device's Diagnostics page on an analyzer (the stand-in): diagnostic mode, outputs,
    /// motor and bypass, output calibration, the protocol analyzers and the register dump; the
    /// dashboard's Modbus master logger and the firmware burn.
    /// </summary>
    [Collection("WinForms")]
    public class DiagnosticsTests
    {
        private static byte[] _u16(ushort v) { MemoryStream s = new MemoryStream(); Serialization.Write(v, s); return s.ToArray(); }
        private static byte[] _u32(uint v) { MemoryStream s = new MemoryStream(); Serialization.Write(v, s); return s.ToArray(); }

        /// <summary>
        /// Class E: Enter Diagnostic Mode sends the mode's timeout, the output boxes set the
        /// device's discrete outputs and LEDs, motor run and damping and the bypass reach the
        /// device, and Exit Diagnostic Mode ends the mode.
        /// </summary>
        [Fact]
        public void DiagnosticModeDrivesOutputsMotorAndBypass()
        {
            // An H2S sensor on a flexed analog input: the board drives the tape motor.
            using (DiagnosticsSession s = new DiagnosticsSession(DeviceClass.ClassE, app =>
            {
                IApplicationIO io = (IApplicationIO)app[SectionCode.Setup_IOChannels];
                if (io[3].IOType != edbChannelType.Analog) io.ToggleIOType(3);
                ((IAnalogIns)app[SectionCode.Setup_Analog_Input]).AnalogInputs.GetAbsItem(3).SensorClass = edbSensorClass.H2S;
                app.EndAppUpdate();
                Assert.True(io.HasStepper);
            }))
            {
                FormDiagnostics page = s.OpenDiagnostics<FormDiagnostics>();
                Button cal = DiagnosticsSession.Field<Button>(page, "buttonCal");
                DbGroupBox dos = DiagnosticsSession.Field<DbGroupBox>(page, "dbGroupBoxDO");
                Assert.False(dos.Visible);

                cal.PerformClick();
                s.WaitForImage((uint)E.HW_On_Board_UID, 0, new byte[] { 10 });
                Assert.True(dos.Visible);
                Assert.Equal("Exit Diagnostic Mode", cal.Text);

                // Relay 1 (bit 9) and LED 1 (bit 0, sent from bit 13).
                DiagnosticsSession.Click(DiagnosticsSession.Field<CheckBox>(page, "checkBoxR1"));
                DiagnosticsSession.Click(DiagnosticsSession.Field<CheckBox>(page, "checkBoxL1"));
                s.WaitForImage((uint)E.HW_On_Board_DO, 0, _u32(0x200 | (1 << 13)));

                DbCheckBox motor = DiagnosticsSession.Field<DbCheckBox>(page, "dbCheckBoxMotorRun");
                Assert.True(motor.Visible);
                DiagnosticsSession.Click(motor);
                s.WaitForImage((uint)E.OS_Motor, 0x100000, new byte[] { 1 });
                DiagnosticsSession.Field<NumericUpDown>(page, "numericUpDownMotorDamp").Value = 1234;
                s.WaitForImage((uint)E.OS_Motor, 4, _u16(1234));

                DiagnosticsSession.Click(DiagnosticsSession.Field<DbCheckBox>(page, "dbCheckBoxBypass"));
                s.WaitForImage((uint)E.Device_Control, 4, new byte[] { 4 });

                cal.PerformClick();
                s.WaitForImage((uint)E.HW_On_Board_UID, 0, new byte[] { 0 });
                Assert.False(dos.Visible);
                Assert.Empty(s.ThreadExceptions);
            }
        }

        /// <summary>
        /// Class F: Enter Diagnostics Mode sends the mode's timeout and enables each H2S module's
        /// tab; the tab's averaging and PWM reach the module on its card address; Exit ends the mode.
        /// </summary>
        [Fact]
        public void ClassFDiagnosticModeAndH2SModuleSettings()
        {
            using (DiagnosticsSession s = new DiagnosticsSession(DeviceClass.ClassF, app =>
                ((IAcanthaIOCards)app[SectionCode.Setup_IOChannels]).AddCard(edbCardType.H2SModule)))
            {
                Mibedor.ICE.MFC.DeviceUI.ClassF.FormDiagnostics page = s.OpenDiagnostics<Mibedor.ICE.MFC.DeviceUI.ClassF.FormDiagnostics>();
                Button cal = DiagnosticsSession.Field<Button>(page, "buttonCal");
                UserControlDiagH2S h2s = DiagnosticsSession.Field<System.Collections.Generic.List<UserControlDiagH2S>>(page, "h2sDiags").Single();
                Assert.False(h2s.DiagnosticState);

                cal.PerformClick();
                s.WaitForImage((uint)F.HW_On_Board_UID, 0, new byte[] { 10 });
                Assert.True(h2s.DiagnosticState);

                IAcanthaIOCardH2SModule card = ((IAcanthaIOCards)s.App[SectionCode.Setup_IOChannels]).Array.OfType<IAcanthaIOCardH2SModule>().Single();
                DiagnosticsSession.Field<NumericUpDown>(h2s, "numericUpDownPWM").Value = 300;
                // Network key: command 15, thread 3, the card's address.
                s.WaitForImage((uint)F.IOCard_Access, 0x0F0000u | (3u << 5) | ((uint)card.CardAddress & 0x1F), new byte[] { 2, 0x2C, 0x01 });

                cal.PerformClick();
                s.WaitForImage((uint)F.HW_On_Board_UID, 0, new byte[] { 0 });
                Assert.False(h2s.DiagnosticState);
                Assert.Empty(s.ThreadExceptions);
            }
        }

        private static void _scale(Control cal, decimal inZero, decimal inSpan, decimal outZero, decimal outSpan, decimal sim)
        {
            DiagnosticsSession.Field<NumericUpDown>(cal, "numericUpDownInZero").Value = inZero;
            DiagnosticsSession.Field<NumericUpDown>(cal, "numericUpDownInSpan").Value = inSpan;
            DiagnosticsSession.Field<NumericUpDown>(cal, "numericUpDownOutZero").Value = outZero;
            DiagnosticsSession.Field<NumericUpDown>(cal, "numericUpDownOutSpan").Value = outSpan;
            DiagnosticsSession.Field<NumericUpDown>(cal, "numericUpDownInSim").Value = sim;
        }

        /// <summary>
        /// Class E: in diagnostic mode the analog and frequency output pages drive the output with
        /// the simulated value scaled from the input range to the output range (4-20 at 12 into
        /// 0.2-1 gives 0.6), the frequency output at the frequency in its box; Capture Settings
        /// keeps the scaling in the configuration, and writing the configuration puts it in the
        /// device.
        /// </summary>
        [Fact]
        public void OutputCalibrationDrivesTheOutputsAndCapturesTheScaling()
        {
            // The first flex pair as frequency output 1 (the other side being solenoid 1).
            using (DiagnosticsSession s = new DiagnosticsSession(DeviceClass.ClassE, app =>
            {
                IApplicationIO io = (IApplicationIO)app[SectionCode.Setup_IOChannels];
                if (io[25].IOType != edbChannelType.Analog) io.ToggleIOType(25);
                app.EndAppUpdate();
                Assert.NotEmpty(((IFrequencyOuts)app[SectionCode.Setup_Frequency_Output]).FrequencyOutputs);
            }))
            {
                FormDiagnostics page = s.OpenDiagnostics<FormDiagnostics>();
                DiagnosticsSession.Field<Button>(page, "buttonCal").PerformClick();
                s.WaitForImage((uint)E.HW_On_Board_UID, 0, new byte[] { 10 });

                IAnalogOut ao = ((IAnalogOuts)s.App[SectionCode.Setup_Analog_Output]).AnalogOutputs[0];
                UserControlAOCalibrate aoCal = (UserControlAOCalibrate)DiagnosticsSession.Field<TabControl>(page, "tabControlAOs").TabPages[0].Controls[0];
                _scale(aoCal, 4, 20, 0.2m, 1, 12);
                MemoryStream f = new MemoryStream();
                Serialization.Write(0.6f, f);
                s.WaitForImage((uint)E.HW_On_Board_AO, (uint)ao.Ordinal, f.ToArray());

                IFrequencyOut fo = ((IFrequencyOuts)s.App[SectionCode.Setup_Frequency_Output]).FrequencyOutputs[0];
                UserControlFOCalibrate foCal = (UserControlFOCalibrate)DiagnosticsSession.Field<TabControl>(page, "tabControlFOs").TabPages[0].Controls[0];
                Assert.Equal(fo.Ordinal, foCal.ParameterOrdinal);
                _scale(foCal, 4, 20, 0.2m, 1, 12);
                DiagnosticsSession.Field<NumericUpDown>(foCal, "numericUpDownFreq").Value = 1000;
                // High time of the period, the prescalers and the period: 1000 Hz from the 36 MHz
                // clock is prescalers 0 and 0 and 35999 ticks.
                s.WaitForImage((uint)E.HW_On_Board_FO, (uint)fo.Ordinal | 128, _u16((ushort)(0.6f * 35999)).Concat(new byte[] { 0, 0 }).Concat(_u16(35999)).ToArray());

                DiagnosticsSession.Click(DiagnosticsSession.Field<Button>(aoCal, "buttonCapture1"));
                Assert.Equal(4f, ao.InputZero);
                Assert.Equal(20f, ao.InputSpan);
                Assert.Equal(0.2f, ao.OutputZero);
                Assert.Equal(1f, ao.OutputSpan);

                string error = "no reply";
                bool written = false;
                s.App.ConfigWrite((a, msg, caption) => { error = msg; written = true; });
                s.PumpUntil(() => written);
                Assert.Null(error);
                IDeviceSection aos = s.App[SectionCode.Setup_Analog_Output];
                MemoryStream sec = new MemoryStream();
                aos.Write(sec);
                Assert.Equal(sec.ToArray(), s.Read(aos.NativeCode, aos.BaseKey & 0x1FFFFFF, (int)sec.Length));

                DiagnosticsSession.Field<Button>(page, "buttonCal").PerformClick();
                Assert.Empty(s.ThreadExceptions);
            }
        }
    
        /// <summary>
        /// The protocol analyzer of the second serial port: while its box is checked it polls the
        /// port's socket in the device (counters, last received and sent frames) and shows it.
        /// Class E's socket has a job id, device address and receive offset more than the others'.
        /// </summary>
        [Theory]
        [InlineData(DeviceClass.ClassE)]
        [InlineData(DeviceClass.ClassF)]
        public void ProtocolAnalyzerShowsTheSerialPortTraffic(DeviceClass cls)
        {
            using (DiagnosticsSession s = new DiagnosticsSession(cls))
            {
                byte[] rx = { 0x01, 0x03, 0x00, 0x10, 0x00, 0x02, 0xC5, 0xCE };
                byte[] tx = { 0x01, 0x03, 0x04, 0x41, 0x20, 0x00, 0x00, 0xEF, 0x2B };
                MemoryStream socket = new MemoryStream();
                foreach (uint count in new uint[] { 17, 2, 15 }) Serialization.Write(count, socket);
                socket.Write(cls == DeviceClass.ClassE ? new byte[] { 0, 1, 5, 1 } : new byte[] { 0, 1 }, 0, cls == DeviceClass.ClassE ? 4 : 2);
                ushort[] counts = cls == DeviceClass.ClassE ? new ushort[] { 8, 0, 9, 0 } : new ushort[] { 8, 9, 0 };
                foreach (ushort c in counts) Serialization.Write(c, socket);
                socket.Write(rx.Concat(new byte[272 - rx.Length]).ToArray(), 0, 272);
                socket.Write(tx.Concat(new byte[272 - tx.Length]).ToArray(), 0, 272);
                // The serial API area, one MiB a port.
                s.Write(107, 1u << 20, socket.ToArray());

                Control page, analyzer;
                string check, rxText, txText;
                if (cls == DeviceClass.ClassE)
                {
                    page = s.OpenDiagnostics<FormDiagnostics>();
                    analyzer = DiagnosticsSession.Field<UserControlProtocolAnalyzerX>(page, "userControlProtocolAnalyzerX2");
                    check = "dbCheckBoxPoll";
                    // The received frame's first 32 bytes, the sent frame's count.
                    rxText = "Rx:" + BitConverter.ToString(rx.Concat(new byte[32 - rx.Length]).ToArray()).Replace("-", "");
                    txText = "Tx:" + BitConverter.ToString(tx).Replace("-", "");
                }
                else
                {
                    page = s.OpenDiagnostics<Mibedor.ICE.MFC.DeviceUI.ClassF.FormDiagnostics>();
                    analyzer = DiagnosticsSession.Field<System.Collections.Generic.List<UserControlProtocolAnalyzer>>(page, "analyzers")[1];
                    check = "checkBoxPoll";
                    // Whole buffers.
                    rxText = "->" + BitConverter.ToString(rx.Concat(new byte[272 - rx.Length]).ToArray()).Replace("-", "");
                    txText = "<-" + BitConverter.ToString(tx.Concat(new byte[272 - tx.Length]).ToArray()).Replace("-", "");
                }

                CheckBox poll = DiagnosticsSession.Field<CheckBox>(analyzer, check);
                poll.Checked = true;
                Label rxCount = DiagnosticsSession.Field<Label>(analyzer, "labelRxMsgCount");
                s.PumpUntil(() => rxCount.Text == "17");
                Assert.Equal("2", DiagnosticsSession.Field<Label>(analyzer, "labelRxMsgOKCount").Text);
                Assert.Equal("15", DiagnosticsSession.Field<Label>(analyzer, "labelTxMsgCount").Text);
                Assert.Equal(rxText, DiagnosticsSession.Field<Label>(analyzer, "labelRx").Text);
                Assert.Equal(txText, DiagnosticsSession.Field<Label>(analyzer, "labelTx").Text);

                // The next poll shows the port's new counts.
                s.Write(107, 1u << 20, _u32(18));
                s.PumpUntil(() => rxCount.Text == "18");
                poll.Checked = false;
                Assert.Empty(s.ThreadExceptions);
            }
        }
    
        /// <summary>
        /// Class E: the register dump reads the device's 15 registers (60 bytes) and lists each as
        /// 8 hex digits.
        /// </summary>
        [Fact]
        public void RegisterDumpListsTheDeviceRegisters()
        {
            using (DiagnosticsSession s = new DiagnosticsSession(DeviceClass.ClassE))
            {
                uint[] regs = Enumerable.Range(0, 15).Select(i => 0x1A + (uint)i * 0x01010101u).ToArray();
                s.Write((uint)E.OS_Dump_Registers, 0, regs.SelectMany(_u32).ToArray());

                FormDiagnostics page = s.OpenDiagnostics<FormDiagnostics>();
                TextBox text = DiagnosticsSession.Field<TextBox>(page, "textBoxRegData");
                DiagnosticsSession.Field<Button>(page, "buttonScanRegs").PerformClick();
                s.PumpUntil(() => text.Lines.Length == 15);
                Assert.Equal("0000001A", text.Lines[0]);
                Assert.Equal(regs.Select(r => r.ToString("X8")).ToArray(), text.Lines);
                Assert.Empty(s.ThreadExceptions);
            }
        }
    
        /// <summary>An Intel hex file of the image: 16-byte data records, an extended address record at each 64K.</summary>
        private static string _writeHexFile(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            for (int ofs = 0; ofs < data.Length; ofs += 16)
            {
                if (ofs > 0 && (ofs & 0xFFFF) == 0)
                    sb.AppendFormat(":02000004{0:X4}{1:X2}\r\n", ofs >> 16, (-(6 + (ofs >> 24) + ((ofs >> 16) & 0xFF))) & 0xFF);
                int n = Math.Min(16, data.Length - ofs);
                int sum = n + ((ofs >> 8) & 0xFF) + (ofs & 0xFF);
                sb.AppendFormat(":{0:X2}{1:X4}00", n, ofs & 0xFFFF);
                for (int i = 0; i < n; i++) { sb.AppendFormat("{0:X2}", data[ofs + i]); sum += data[ofs + i]; }
                sb.AppendFormat("{0:X2}\r\n", (-sum) & 0xFF);
            }
            sb.Append(":00000001FF\r\n");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".hex");
            File.WriteAllText(path, sb.ToString());
            return path;
        }

        /// <summary>
        /// Class E firmware burn (Program Device): a hex file of the device's application with an
        /// older kernel goes through every phase (the kernel kept), the application and the base
        /// configuration land in the device's flash, and the device's CRC of the application
        /// matches the file's.
        /// </summary>
        [Fact]
        public void FirmwareBurnProgramsTheDeviceFlash()
        {
            using (DiagnosticsSession s = new DiagnosticsSession(DeviceClass.ClassE))
            {
                // The kernel text low, a base configuration, the configuration address at 0x10028
                // and there the application's id and revision, then application code.
                byte[] image = new byte[0x10300];
                new Random(7).NextBytes(image);
                byte[] kernel = Encoding.ASCII.GetBytes("Mibedor ARM OSX1 Version 1.0.0\0");
                Array.Copy(kernel, 0, image, 0x100, kernel.Length);
                BitConverter.GetBytes(0x10100).CopyTo(image, 0x10028);
                s.App.DiscoveryInfo.ApplicationUID.ToByteArray().CopyTo(image, 0x10100);
                byte[] rev = Encoding.ASCII.GetBytes(s.App.DiscoveryInfo.ApplicationRevision);
                Array.Clear(image, 0x10110, 32);
                Array.Copy(rev, 0, image, 0x10110, Math.Min(32, rev.Length));
                string path = _writeHexFile(image);
                DialogHexBurner dlg = null;
                try
                {
                    MainFormServices.ProgramDevice(s.Host, (a, msg) => { });
                    s.PumpUntil(() => (dlg = Application.OpenForms.OfType<DialogHexBurner>().FirstOrDefault()) != null);

                    // The "..." button's file dialog hands the chosen file to the burner.
                    object burner = DiagnosticsSession.Field<Action>(dlg, "startCallback").Target;
                    burner.GetType().GetMethod("_parseRecords", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(burner, new object[] { IntelHexFile.GetRecords(path) });
                    Assert.True(dlg.StartEnabled);

                    DiagnosticsSession.Field<Button>(dlg, "buttonStart").PerformClick();
                    Label message = DiagnosticsSession.Field<Label>(dlg, "labelMessage");
                    Button close = DiagnosticsSession.Field<Button>(dlg, "buttonClose");
                    TableLayoutPanel phases = DiagnosticsSession.Field<TableLayoutPanel>(dlg, "tablePhases");
                    // The queue paces its jobs (over 110 ms each) and the base configuration alone
                    // is 128 writes: the burn takes near 20 s, longer on a busy machine.
                    s.PumpUntil(() => close.Enabled && message.Text != string.Empty,
                        () => string.Join(" | ", phases.Controls.Cast<Control>().Select(c => c.Text).Where(t => t != string.Empty)), 120000);
                    Assert.Equal("Programming Device Successful", message.Text);

                    Assert.StartsWith("Found - ", phases.GetControlFromPosition(2, 3).Text);
                    Assert.Equal("Device File Verified", phases.GetControlFromPosition(2, 5).Text);
                    Assert.Equal(image.Skip(0x10000).ToArray(), s.Read((uint)E.HW_In_Chip_Flash, 0x10000, image.Length - 0x10000));
                    Assert.Equal(image.Skip(0x8000).Take(0x8000).ToArray(), s.Read((uint)E.HW_In_Chip_Flash, 0x8000, 0x8000));
                }
                finally
                {
                    dlg?.Close();
                    File.Delete(path);
                }
            }
        }

        /// <summary>
        /// Program Device when no analyzer answers on the open port: the caller is told "Device
        /// not found".
        /// </summary>
        [Fact]
        public void ProgramDeviceWithNoAnswerReportsDeviceNotFound()
        {
            using (DiagnosticsSession s = new DiagnosticsSession(DeviceClass.ClassE))
            {
                s.StandIn.Stop();
                string message = null;
                MainFormServices.ProgramDevice(s.Host, (a, msg) => message = msg);
                s.PumpUntil(() => message != null);
                Assert.Equal("Device not found", message);
            }
        }
    
        /// <summary>
        /// The dashboard's Modbus Master page: the logger writes a header of the poll's
        /// registers to a new CSV file, then one row per live update with the register values the
        /// device's results hold; Stop Logger ends it.
        /// </summary>
        [Theory]
        [InlineData(DeviceClass.ClassE)]
        [InlineData(DeviceClass.ClassF)]
        public void ModbusMasterLoggerWritesTheRegistersToCsv(DeviceClass cls)
        {
            using (DiagnosticsSession s = new DiagnosticsSession(cls, app =>
            {
                // The first serial port as the application's Modbus master (class F: the port's usage).
                ISerialPort port = ((ISerialPorts)app[SectionCode.Setup_Serial_Port]).Array[0];
                if (cls == DeviceClass.ClassE) port.IsAppMasterTx = true;
                else ((IAcanthaIOSerialPort)port).PortUsage = edbPortUsage.Application;
                IModbusRead poll = (IModbusRead)((IModbusMasterRead)app[SectionCode.Setup_Master_Polls]).Polls.Add();
                poll.Name = "Well 1";
                poll.Protocol = edbProtocolType.Modicon16;
                poll.FirstRegister = 40001;
                poll.CountRegisters = 2;
                poll.Array[0].Name = "Flow";
                poll.Array[1].Name = "Level";
                app.EndAppUpdate();
            }))
            {
                // The device's results: the two registers' values in the master blob.
                IDeviceSection core = s.App[SectionCode.Results_Core_System];
                IModbusRead poll = ((IModbusMasterRead)s.App[SectionCode.Setup_Master_Polls]).Polls[0];
                DTBytes blob = cls == DeviceClass.ClassE ? ((ICoreResultsE)core).Datablob : ((ICoreResultsF)core).Datablob;
                byte[] values = blob.Value;
                BitConverter.GetBytes((ushort)1234).CopyTo(values, poll.Array[0].BlobOffset);
                BitConverter.GetBytes((ushort)567).CopyTo(values, poll.Array[1].BlobOffset);
                blob.Value = values;
                MemoryStream results = new MemoryStream();
                core.Write(results);
                s.Write(core.NativeCode, core.BaseKey & 0x1FFFFFF, results.ToArray());

                Mibedor.ICE.MFC.Desktop.DeskContent board = (Mibedor.ICE.MFC.Desktop.DeskContent)s.Basket.ShowWindow(SectionCode.Results_Core_System);
                TabControl tabs = DiagnosticsSession.Field<TabControl>(board, "tabControl1");
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(t => t.Name == "tabPageModbus");
                Application.DoEvents();
                UserControl stats = (UserControl)tabs.SelectedTab.Controls[0];
                Func<bool> logging = () => (bool)stats.GetType().GetProperty("IsLogging").GetValue(stats);
                Action stop = () => stats.GetType().GetMethod("StopLogging").Invoke(stats, null);

                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
                try
                {
                    // The Start Logger button's file dialog hands the chosen name to the logger.
                    stats.GetType().GetMethod("startLogger", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(stats, new object[] { path });
                    Assert.True(logging());
                    // Two more live updates from the device (the dashboard's poll), then Stop Logger
                    // closes the file.
                    int updates = 0;
                    UICoreDevice.OnReceiveSharedData counter = (sec, o) => updates++;
                    s.App.AddCoreDataListener(counter, null);
                    s.PumpUntil(() => updates >= 2);
                    s.App.RemoveCoreDataListener(counter);
                    stop();
                    Assert.False(logging());

                    string[] lines = _lines(path);
                    Assert.True(lines.Length > 2, string.Join(" | ", lines.Concat(s.ThreadExceptions.Select(e => e.ToString()))));
                    Assert.Equal("Date,Flow (40001),Level (40002)", lines[0]);
                    Assert.EndsWith(",1234,567", lines[2]);
                }
                finally
                {
                    stop();
                    board.SetPollingState(false);
                    File.Delete(path);
                }
            }
        }

        /// <summary>The lines of a file another writer holds open.</summary>
        private static string[] _lines(string path)
        {
            if (!File.Exists(path)) return new string[0];
            using (FileStream f = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader r = new StreamReader(f))
                return r.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
