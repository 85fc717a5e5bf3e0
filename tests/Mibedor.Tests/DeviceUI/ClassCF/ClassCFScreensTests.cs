using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC.DeviceUI.ClassE;
using Mibedor.ICE.MFC.DeviceUI.ClassF.Decorations;
using Mibedor.ICE.MFC.UserForms.Dialogs;
using Xunit;

namespace Mibedor.Tests.DeviceUI.ClassCF
{
    /// <summary>
    /// ClassC/ClassF device screens on a loaded configuration, without a device: the firmware
    /// burn's file check and a ClassF I/O-card page editing its application.
    /// </summary>
    [Collection("WinForms")]
    public class ClassCFScreensTests
    {
        private static string writeHexFile(byte[] data)
        {
            // Intel hex: data records of 16 bytes from address 0, an extended address record at
            // each 64K, then the end record.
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

        private static T find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) return (T)c;
                T inner = find<T>(c);
                if (inner != null) return inner;
            }
            return null;
        }

        /// <summary>
        /// Firmware burn: a hex file without the kernel's version text is refused on the first
        /// phase and Start stays off.
        /// </summary>
        [Fact]
        public void FirmwareBurnRefusesAHexFileWithoutAnOsVersion()
        {
            string path = writeHexFile(Encoding.ASCII.GetBytes("no version text in this image, only data 0123456789"));
            DialogHexBurner dlg = new DialogHexBurner();
            try
            {
                HexBurner burner = new HexBurner(Service.GetLink(DeviceClass.ClassE), dlg);
                // The "..." button's file dialog hands the chosen file to _parseRecords.
                MethodInfo parse = typeof(HexBurner).GetMethod("_parseRecords", BindingFlags.NonPublic | BindingFlags.Instance);
                parse.Invoke(burner, new object[] { Mibedor.Devices.Utilities.IntelHexFile.GetRecords(path) });

                // Each phase is a row of the dialog's table: its name, its bar and its text.
                TableLayoutPanel phases = find<TableLayoutPanel>(dlg);
                Assert.Equal("Validate Hex File", phases.GetControlFromPosition(0, 0).Text);
                Assert.Equal("OS Version not found in hex file", phases.GetControlFromPosition(2, 0).Text);
                Assert.False(dlg.StartEnabled);
            }
            finally
            {
                dlg.Close();
                File.Delete(path);
            }
        }

        /// <summary>
        /// ClassF I/O cards: the H2S module page shows the card's detector switches, and
        /// switching detector 1 off reaches the card in the application.
        /// </summary>
        [Fact]
        public void H2SModuleCardPageShowsAndEditsTheCard()
        {
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassF);
            IDeviceApplication iApp = Service.CreateApplication(product);
            IAcanthaIOCards cards = iApp[SectionCode.Setup_IOChannels] as IAcanthaIOCards;
            IAcanthaIOCardH2SModule card = cards.AddCard(edbCardType.H2SModule) as IAcanthaIOCardH2SModule;
            card.Detector1Enable = true;
            card.Detector2Enable = false;

            using (Form host = new Form())
            {
                UserControlIOCardH2S page = new UserControlIOCardH2S(card);
                host.Controls.Add(page);
                host.Show();    // OnLoad fills the page from the card

                CheckBox s1 = page.Controls.Find("checkBoxEnableS1", true).OfType<CheckBox>().Single();
                CheckBox s2 = page.Controls.Find("checkBoxEnableS2", true).OfType<CheckBox>().Single();
                Assert.True(s1.Checked);
                Assert.False(s2.Checked);

                s1.Checked = false;
                Assert.False(card.Detector1Enable);
            }
        }
        /// <summary>
        /// ClassF I/O cards: committing the H2S module page keeps the card's name and writes the
        /// analog low tape switch back to the card.
        /// </summary>
        [Fact]
        public void H2SModuleCardPageCommitKeepsTheNameAndLowTape()
        {
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassF);
            IDeviceApplication iApp = Service.CreateApplication(product);
            IAcanthaIOCards cards = iApp[SectionCode.Setup_IOChannels] as IAcanthaIOCards;
            IAcanthaIOCardH2SModule card = cards.AddCard(edbCardType.H2SModule) as IAcanthaIOCardH2SModule;
            card.Name = "H2S North";
            card.LowTapeIsAnalog = false;

            using (Form host = new Form())
            {
                UserControlIOCardH2S page = new UserControlIOCardH2S(card);
                host.Controls.Add(page);
                host.Show();

                page.Controls.Find("dbCheckBoxAnalogLowTape", true).OfType<CheckBox>().Single().Checked = true;
                page.OnContentCommit();

                Assert.Equal("H2S North", card.Name);
                Assert.True(card.LowTapeIsAnalog);
            }
        }
        /// <summary>
        /// ClassF I/O cards: the retrofit card page shows the card's name in its card-name box.
        /// </summary>
        [Fact]
        public void RetrofitCardPageShowsTheCardName()
        {
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassF);
            IDeviceApplication iApp = Service.CreateApplication(product);
            IAcanthaIOCards cards = iApp[SectionCode.Setup_IOChannels] as IAcanthaIOCards;
            IAcanthaIOCardRetrofit card = cards.AddCard(edbCardType.Retrofit) as IAcanthaIOCardRetrofit;
            card.Name = "Retro East";

            using (Form host = new Form())
            {
                UserControlIOCardRetrofitOther page = new UserControlIOCardRetrofitOther(card);
                host.Controls.Add(page);
                host.Show();

                TextBox name = page.Controls.Find("dbTextBoxCardName", true).OfType<TextBox>().Single();
                Assert.Equal("Retro East", name.Text);
            }
        }
        /// <summary>
        /// ClassF dashboard: a port made application master after the H2S module page was built
        /// adds the Modbus master page, which stays among the pages.
        /// </summary>
        [Fact]
        public void DashboardShowsTheModbusPageOfAMasterPortSetLater()
        {
            Mibedor.Tests.UI.ViewSystemScreensTests.UseProgramTypes();
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassF);
            IDeviceApplication iApp = Service.CreateApplication(product);
            ((IAcanthaIOCards)iApp[SectionCode.Setup_IOChannels]).AddCard(edbCardType.H2SModule);
            iApp.EndAppUpdate();
            Mibedor.ICE.MFC.DeviceUI.ClassF.FormDashboard dash = new Mibedor.ICE.MFC.DeviceUI.ClassF.FormDashboard();
            dash.RegisterOwner(new Mibedor.ICE.MFC.Desktop.BasketDevice(iApp, "test", 150, 100, 100));
            dash.OnContentChanged(null);
            TabControl tabs = dash.Controls.Find("tabControl1", true).OfType<TabControl>().Single();
            Assert.Equal("H2S", tabs.TabPages[tabs.TabPages.Count - 1].Text);

            ((IAcanthaIOSerialPort)((ISerialPorts)iApp[SectionCode.Setup_Serial_Port]).Array[0]).PortUsage = edbPortUsage.Application;
            dash.OnContentChanged(null);

            Assert.Equal(new[] { "Annunciator Panel", "Analysis Sequence", "Modbus Master", "H2S" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
        }
        /// <summary>
        /// ClassF I/O cards: each card type is added with the record size the card table gives
        /// it, and the cards written with the configuration are read back in their order.
        /// </summary>
        [Fact]
        public void EveryCardTypeIsAddedAndTheCardsReadBack()
        {
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassF);
            IDeviceApplication iApp = Service.CreateApplication(product);
            IAcanthaIOCards cards = (IAcanthaIOCards)iApp[SectionCode.Setup_IOChannels];
            edbCardType[] types = { edbCardType.ValveDriver, edbCardType.TCDSensor, edbCardType.H2SSensor, edbCardType.Retrofit,
                                    edbCardType.OvenController, edbCardType.H2SModule, edbCardType.ADFIO };
            foreach (edbCardType t in types)
                Assert.NotNull(cards.AddCard(t));

            MemoryStream image = new MemoryStream();
            ((IDeviceSection)cards).Write(image);
            image.Seek(0, SeekOrigin.Begin);
            IAcanthaIOCards read = (IAcanthaIOCards)Service.CreateApplication(product)[SectionCode.Setup_IOChannels];
            ((IDeviceSection)read).Read(image);

            Assert.Equal(types, read.Array.Select(c => c.CardType).ToArray());
            Assert.Equal(image.Length, image.Position);
        }
        /// <summary>
        /// Firmware burn: a hex file with the kernel's version text and the configuration block of
        /// a known ClassE application passes the first phase, shows the application's revision and turns
        /// Start on.
        /// </summary>
        [Fact]
        public void FirmwareBurnAcceptsAHexFileOfAKnownApplication()
        {
            // The image: the kernel text low, the configuration address at 0x10028, and there the
            // application's id and revision text.
            byte[] image = new byte[0x10200];
            byte[] kernel = Encoding.ASCII.GetBytes("Mibedor ARM OSX1 Version 1.2.3\0");
            Array.Copy(kernel, 0, image, 0x100, kernel.Length);
            BitConverter.GetBytes(0x10100).CopyTo(image, 0x10028);
            new Guid("8B81FCEF-1058-4E64-B17F-630672697147").ToByteArray().CopyTo(image, 0x10100);
            Encoding.ASCII.GetBytes("Rev. 4.0.0").CopyTo(image, 0x10110);
            string path = writeHexFile(image);
            DialogHexBurner dlg = new DialogHexBurner();
            try
            {
                HexBurner burner = new HexBurner(Service.GetLink(DeviceClass.ClassE), dlg);
                MethodInfo parse = typeof(HexBurner).GetMethod("_parseRecords", BindingFlags.NonPublic | BindingFlags.Instance);
                parse.Invoke(burner, new object[] { Mibedor.Devices.Utilities.IntelHexFile.GetRecords(path) });

                TableLayoutPanel phases = find<TableLayoutPanel>(dlg);
                // The configuration block carries the id and revision (not the title).
                string found = phases.GetControlFromPosition(2, 0).Text;
                Assert.StartsWith("Found - ", found);
                Assert.EndsWith("<Rev. 4.0.0>", found);
                Assert.True(dlg.StartEnabled);
            }
            finally
            {
                dlg.Close();
                File.Delete(path);
            }
        }
    }
}
