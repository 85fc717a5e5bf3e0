/*
 * Each test builds one window or dialog, finds its controls by type with the recursive walk below,
 * sets them as a user would, presses a button and then checks the object or process-wide setting
 * the window wrote. The serial timing and the last Modcom file are process-wide, so those tests
 * put the old values back in a finally block. The Hyperterm tests listen on loopback port 502 and
 * read the bytes the page sends. Tests that need a configuration get one from _createGC.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Calculations;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Popups;
using Mibedor.ICE.MFC.DeviceUI.ClassF.ADS131M08Demo;
using Mibedor.ICE.MFC.Hyperterm;
using Mibedor.ICE.MFC.Modcom;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Calculations;
using Mibedor.ICE.MFC.UserForms.Dialogs;
using Mibedor.ICE.MFC.UserForms.Tests;
using Xunit;

namespace Mibedor.Tests.Pages
{
    /// <summary>
    /// Popups and tool windows of the two main windows, on a configuration created for a product
    /// the GC window loads.
    /// </summary>
    [Collection("WinForms")]
    public class PopupsAndToolsTests
    {
        /// <summary>
        /// Walks depth first, yielding each parent before its children in Controls order, and
        /// matches subclasses of T too; tests index the result (boxes[0], boxes[1]), so they depend
        /// on that order.
        /// </summary>
        private static IEnumerable<T> _all<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in _all<T>(c)) yield return t;
            }
        }

        /// <summary>
        /// Takes the first class E product with major version 7 or above and option code "GPA";
        /// First throws if the product list has none. EndAppUpdate is called before the application
        /// is returned, so callers only ever see it after that call.
        /// </summary>
        private static IDeviceApplication _createGC()
        {
            Service.Initialize();
            IDeviceApplication app = Service.CreateApplication(Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 7 && d.ApplicationOptionCode == "GPA"));
            app.EndAppUpdate();
            return app;
        }

        /// <summary>
        /// A page popped out of the main window is hosted in its own window; closing that window
        /// takes it off the main window's list of popouts.
        /// </summary>
        [Fact]
        public void PoppedOutPageLeavesThePopoutListWhenClosed()
        {
            using (MainFormGC form = new MainFormGC())
            {
                form.Show();
                GCUserControl page = new GCUserControl(form, "Page");
                form.addWindow(page);
                // The pop-out handler is non-public, so it is invoked by reflection; DoEvents lets
                // the new host window come up before the checks.
                typeof(GCUserControl).GetMethod("window_popout", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null);
                Application.DoEvents();

                // IsType needs the host to be exactly BasePopup, not a subclass.
                BasePopup host = Assert.IsType<BasePopup>(page.FindForm());
                Assert.Contains(page, form.returnListOfOpenPopouts());
                host.Close();
                // Pumping messages after Close lets the close handlers take the page off the
                // popout list before it is checked.
                Application.DoEvents();
                Assert.DoesNotContain(page, form.returnListOfOpenPopouts());
                form.Close();
            }
        }

        [Fact]
        public void AddConnectionAddsAUserRecord()
        {
            // The length of 1 asserted below relies on this list holding no records before the
            // dialog adds one.
            DiscoveryTelegrams discoveries = new DiscoveryTelegrams(null, null);
            using (FormNetDeviceCreate dlg = new FormNetDeviceCreate(discoveries))
            {
                dlg.Show();
                // Name first, then address, as the walk finds the boxes.
                List<TextBox> boxes = _all<TextBox>(dlg).ToList();
                boxes[0].Text = "Analyzer 1";
                boxes[1].Text = "127.0.0.1";
                _all<Button>(dlg).First(b => b.Text == "OK").PerformClick();
                Assert.True(dlg.DidChange);
            }
            Assert.Equal(1, discoveries.Length);
            Assert.Equal(DiscoveryTelegrams.Record.Origin.User, discoveries[0].CreatedBy);
            Assert.Equal("127.0.0.1", discoveries[0].AssignedIPAddress);
            Assert.Equal("Analyzer 1", discoveries[0].DeviceName);
        }

        [Fact]
        public void EditConnectionWritesTheRecord()
        {
            DiscoveryTelegrams.Record rec = new DiscoveryTelegrams.Record(DiscoveryTelegrams.Record.Origin.User);
            rec.AssignedIPAddress = "127.0.0.1";
            rec.IPMask = "255.0.0.0";
            rec.Gateway = "127.0.0.1";
            using (FormNetDeviceConfig dlg = new FormNetDeviceConfig(rec))
            {
                dlg.Show();
                List<TextBox> boxes = _all<TextBox>(dlg).ToList();
                // Box 1 shows the record's address; box 0 is the name and box 2 the mask, as the
                // assertions after OK show.
                Assert.Equal("127.0.0.1", boxes[1].Text);
                boxes[0].Text = "Bench";
                boxes[2].Text = "255.255.255.0";
                _all<Button>(dlg).First(b => b.Text == "OK").PerformClick();
            }
            Assert.Equal("Bench", rec.DeviceName);
            Assert.Equal("255.255.255.0", rec.IPMask);
        }

        [Fact]
        public void AboutBoxShowsTheProgramVersion()
        {
            // The about box must hold exactly one label, or Single throws.
            using (AboutBox about = new AboutBox())
                Assert.Contains(typeof(MainFormGC).Assembly.GetName().Version.ToString(), _all<Label>(about).Single().Text);
        }

        [Fact]
        public void SerialTimingIsAppliedOnOK()
        {
            // These timings are static, so values set here would reach every later test unless
            // they are restored.
            uint timeOut = LayerSession.ByteArrivalTimeOut, gap = LayerSession.ByteArrivalGap;
            try
            {
                using (DialogSerialTiming dlg = new DialogSerialTiming())
                {
                    dlg.Show();
                    List<NumericUpDown> numbers = _all<NumericUpDown>(dlg).ToList();
                    // The first number is the byte arrival timeout and the second the gap, as the
                    // assertions show.
                    numbers[0].Value = 250;
                    numbers[1].Value = 30;
                    _all<Button>(dlg).First(b => b.Text == "OK").PerformClick();
                }
                Assert.Equal(250u, LayerSession.ByteArrivalTimeOut);
                Assert.Equal(30u, LayerSession.ByteArrivalGap);
            }
            finally
            {
                LayerSession.ByteArrivalTimeOut = timeOut;
                LayerSession.ByteArrivalGap = gap;
            }
        }

        [Fact]
        public void CustomerInfoShowsTheStoredCustomer()
        {
            IDeviceApplication app = _createGC();
            // The dialog is never shown, so its boxes must already be filled from the application
            // when it is constructed.
            app.CustomerData.Name = "Plant 7";
            app.CustomerData.Desc = "Inlet GC";
            using (DialogCustomerInfo dlg = new DialogCustomerInfo(app))
            {
                List<TextBox> boxes = _all<TextBox>(dlg).ToList();
                Assert.Equal("Plant 7", boxes[0].Text);
                Assert.Equal("Inlet GC", boxes[1].Text);
            }
        }

        [Fact]
        public void TestWindowListsTheApplicationSections()
        {
            IDeviceApplication app = _createGC();
            using (TestForm3 test = new TestForm3(app))
                Assert.Equal(app.ToArray().Count(s => s != null), _all<ListBox>(test).Single().Items.Count);
        }

        /// <summary>Pure methane: the GPA 2145 gross dry heating value is about 1010 BTU/scf.</summary>
        [Fact]
        public void GpaPageCalculatesMethane()
        {
            using (FormGPAEmerson page = new FormGPAEmerson())
            using (Form host = new Form())
            {
                host.Controls.Add(page);
                host.Show();
                DataGridView grid = _all<DataGridView>(page).Single();
                // The grid row is taken to be the compound's index in the GPA 2145 table, found by
                // its global id rather than a fixed position.
                int methane = Enumerable.Range(0, GPA2145_16.CompoundCount).First(i => GPA2145_16.GetCompoundFPS(i).GlobalID == edbGlobalComponentID.Methane);
                grid.Rows[methane].Cells[1].Value = "100";
                _all<Button>(page).First(b => b.Text == "Calculate").PerformClick();
                // IsType both checks and casts what the property grid shows after Calculate.
                GPA2145_16.StreamDataX.Finals finals = Assert.IsType<GPA2145_16.StreamDataX.Finals>(_all<PropertyGrid>(page).Single().SelectedObject);
                // A range of 1000 to 1020 accepts a result of about 1010.
                Assert.InRange(finals.GrossDryBtu, 1000f, 1020f);
            }
        }

        [Fact]
        public void ModcomPageOpensTheLastFile()
        {
            // A unique temporary name keeps runs from reading each other's files.
            string path = Path.Combine(Path.GetTempPath(), "modcom-" + Guid.NewGuid().ToString("N") + ".mdc");
            DataTypes.Device dev = new DataTypes.Device { Description = "Flow computer" };
            DataTypes.FileSave(path, new List<DataTypes.Device> { dev });
            // LastFileName is static; the page opens that file as it is constructed, so it is set
            // first and restored afterwards.
            string previous = DataTypes.LastFileName;
            DataTypes.LastFileName = path;
            try
            {
                using (FormModcom page = new FormModcom())
                {
                    TreeView tree = _all<TreeView>(page).Single();
                    Assert.Equal("Flow computer", tree.Nodes[0].Text);
                    // The device node has one child for each item the device counts.
                    Assert.Equal(dev.Count, tree.Nodes[0].Nodes.Count);
                }
            }
            finally
            {
                DataTypes.LastFileName = previous;
                File.Delete(path);
            }
        }

        /// <summary>
        /// The Hyperterm page on a network port: Start connects to the port's analyzer on the
        /// Modbus TCP port, and a character typed in the terminal is sent there.
        /// </summary>
        [Fact]
        public void HypertermStartOnANetworkPortConnectsAndSends()
        {
            // The listener must be running before Start is clicked so the page's connect finds it;
            // if port 502 is in use or cannot be bound, Start throws here.
            TcpListener analyzer = new TcpListener(IPAddress.Loopback, 502);
            analyzer.Start();
            try
            {
                DiscoveryTelegrams.Record rec = new DiscoveryTelegrams.Record(DiscoveryTelegrams.Record.Origin.User);
                rec.AssignedIPAddress = "127.0.0.1";
                Mibedor.Tests.DeviceCore.ArchiveRingHost posted = new Mibedor.Tests.DeviceCore.ArchiveRingHost();
                // The host is kept so the test can check afterwards that nothing was posted to it.
                XPlatformInterconnect.Initialize(posted);
                using (UserControlHyperterm page = new UserControlHyperterm())
                using (Form host = new Form())
                {
                    host.Controls.Add(page);
                    host.Show();
                    Mibedor.Tests.UI.Reflect.Field<RadioButton>(page, "radioButtonNetwork").Checked = true;
                    ToolStripComboBox ports = Mibedor.Tests.UI.Reflect.Field<ToolStripComboBox>(page, "toolStripComboBoxSerialOptions");
                    // The item's Tag carries an Ethernet port description built from the record,
                    // and that is what Start connects with.
                    ports.Items.Add(new ToolStripMenuItem(rec.ToString()) { Tag = new PortDescription(rec.ToString(), PortType.Ethernet, rec) });
                    ports.SelectedIndex = 0;
                    Mibedor.Tests.UI.Reflect.Field<ToolStripButton>(page, "toolStripButtonStartPoll").PerformClick();

                    // Pending right after the click shows the connection attempt was made during
                    // the click itself.
                    Assert.True(analyzer.Pending());
                    using (TcpClient peer = analyzer.AcceptTcpClient())
                    {
                        // With a receive timeout, ReadByte fails after 5 seconds instead of
                        // blocking the test run.
                        peer.ReceiveTimeout = 5000;
                        // Changing the terminal's text is what sends the typed character.
                        Mibedor.Tests.UI.Reflect.Field<TextBox>(page, "textBox1").Text = "A";
                        Assert.Equal('A', peer.GetStream().ReadByte());
                    }
                    Assert.Empty(posted.Posted);
                }
            }
            finally
            {
                analyzer.Stop();
            }
        }

        /// <summary>
        /// The Hyperterm page on a network port: Backspace in the terminal sends nothing, so after
        /// typing A, B, Backspace, C the analyzer gets A, B, C.
        /// </summary>
        [Fact]
        public void HypertermBackspaceSendsNothing()
        {
            TcpListener analyzer = new TcpListener(IPAddress.Loopback, 502);
            analyzer.Start();
            try
            {
                DiscoveryTelegrams.Record rec = new DiscoveryTelegrams.Record(DiscoveryTelegrams.Record.Origin.User);
                rec.AssignedIPAddress = "127.0.0.1";
                XPlatformInterconnect.Initialize(new Mibedor.Tests.DeviceCore.ArchiveRingHost());
                using (UserControlHyperterm page = new UserControlHyperterm())
                using (Form host = new Form())
                {
                    host.Controls.Add(page);
                    host.Show();
                    Mibedor.Tests.UI.Reflect.Field<RadioButton>(page, "radioButtonNetwork").Checked = true;
                    ToolStripComboBox ports = Mibedor.Tests.UI.Reflect.Field<ToolStripComboBox>(page, "toolStripComboBoxSerialOptions");
                    ports.Items.Add(new ToolStripMenuItem(rec.ToString()) { Tag = new PortDescription(rec.ToString(), PortType.Ethernet, rec) });
                    ports.SelectedIndex = 0;
                    Mibedor.Tests.UI.Reflect.Field<ToolStripButton>(page, "toolStripButtonStartPoll").PerformClick();

                    using (TcpClient peer = analyzer.AcceptTcpClient())
                    {
                        peer.ReceiveTimeout = 5000;
                        TextBox terminal = Mibedor.Tests.UI.Reflect.Field<TextBox>(page, "textBox1");
                        // Each assignment stands for one keystroke: "A" types A, "AB" types B, the
                        // step back to "A" is a Backspace, and "AC" types C. So the socket should
                        // carry A, B, C and nothing for the Backspace.
                        foreach (string text in new[] { "A", "AB", "A", "AC" })
                            terminal.Text = text;
                        Stream rx = peer.GetStream();
                        // Exactly three bytes are read; a fourth one sent for the Backspace would
                        // shift the string and fail the check.
                        Assert.Equal("ABC", new string(new[] { (char)rx.ReadByte(), (char)rx.ReadByte(), (char)rx.ReadByte() }));
                    }
                }
            }
            finally
            {
                analyzer.Stop();
            }
        }

        /// <summary>
        /// The Hyperterm page's network link option shows the address box in place of the serial
        /// settings.
        /// </summary>
        [Fact]
        public void HypertermNetworkLinkShowsTheAddressBox()
        {
            using (UserControlHyperterm page = new UserControlHyperterm())
            using (Form host = new Form())
            {
                host.Controls.Add(page);
                // The host must be shown, since a control only reports Visible true while its
                // parents are visible.
                host.Show();
                Mibedor.Tests.UI.Reflect.Field<RadioButton>(page, "radioButtonNetwork").Checked = true;
                Assert.True(Mibedor.Tests.UI.Reflect.Field<TextBox>(page, "textBoxURL").Visible);
                Assert.False(Mibedor.Tests.UI.Reflect.Field<GroupBox>(page, "groupBoxSerialSettings").Visible);
            }
        }

        [Fact]
        public void LogoIsPackedEightPixelsAByteLeftmostHigh()
        {
            using (Bitmap bmp = new Bitmap(10, 1))
            {
                // Pixels 0–3 and 8 are black. Packed eight to a byte with the leftmost pixel in
                // the high bit, that gives 1111 0000 = 0xF0, then pixel 8 alone in the high bit of
                // the padded second byte, 0x80.
                for (int x = 0; x < 10; x++) bmp.SetPixel(x, 0, x < 4 || x == 8 ? Color.Black : Color.White);
                string c = EmbeddedLogoGenerator.Generate(bmp, "1 logo");
                // The width line's name is built from "1 logo" with the space turned into an
                // underscore.
                Assert.Contains("logo_1_logo_width = 10;", c);
                Assert.Contains("0xF0,0x80,", c);
            }
        }

        [Fact]
        public void AdcDemoConvertsTwosComplementCodes()
        {
            // The codes are 24-bit two's complement scaled by 1.2 / (2^23 × gain): 0x7FFFFF is the
            // largest positive code, 0x800000 is −2^23 and gives −1.2, and 0xFFFFFF is −1, which
            // with gain 4 gives −1.2 / 2^23 / 4. The last argument is the number of decimal places
            // compared.
            Assert.Equal(1.2 * 0x7FFFFF / 8388608.0, ADS131M08Demo.ToVolts(0x7FFFFF, 1), 9);
            Assert.Equal(-1.2, ADS131M08Demo.ToVolts(0x800000, 1), 9);
            Assert.Equal(-1.2 / 8388608.0 / 4, ADS131M08Demo.ToVolts(0xFFFFFF, 4), 12);
        }
    }
}
