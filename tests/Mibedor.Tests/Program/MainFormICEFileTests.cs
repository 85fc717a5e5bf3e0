using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Services;
using Xunit;

namespace Mibedor.Tests.Program
{
    /// <summary>
    /// The device window's File menu through its own handlers, the file dialogs answered as a user
    /// answers them. The tests begin behind the login the window asks for when it is shown: the
    /// window is loaded but not shown.
    /// </summary>
    [Collection("ProgramStart")]
    public class MainFormICEFileTests : IDisposable
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ice-" + Guid.NewGuid().ToString("N"));
        private readonly MainFormICE form;

        public MainFormICEFileTests()
        {
            Directory.CreateDirectory(dir);
            Mibedor.Devices.Hardware.Service.Initialize();
            form = new MainFormICE(new string[0]);
            _call("OnLoad", EventArgs.Empty);
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(dir, true);
        }

        private object _call(string name, params object[] args)
        {
            return typeof(MainFormICE).GetMethods(Flags).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(form, args);
        }

        private void _click(string handler)
        {
            _call(handler, null, EventArgs.Empty);
        }

        private BasketDevice _page()
        {
            return (BasketDevice)_call("_getActiveWindow");
        }

        /// <summary>Runs a File menu handler whose file dialog is answered with this path.</summary>
        private void _clickWithFile(string handler, string path)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Controls.OfType<Button>().Any(b => b.Text == "Save" || b.Text == "Open"));
                if (dialog == null) return;
                timer.Stop();
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
            using (timer)
            {
                timer.Start();
                _click(handler);
            }
        }

        [Fact]
        public void NewSaveAsOpenAndCloseADeviceFile()
        {
            _click("fileMenuItemNew_Click");
            BasketDevice page = _page();
            Assert.Equal(DeviceClass.ClassE, page.App.DiscoveryInfo.DeviceLink.Class);
            Assert.False(page.HasFileName);

            string path = Path.Combine(dir, "saved" + FileSystem.GetExtension(FileSystem.DirectoryOfType.DeviceFiles));
            _clickWithFile("fileMenuItemSaveAs_Click", path);
            Assert.True(File.Exists(path));
            Assert.Equal(path, page.FileName);

            _click("fileMenuItemClose_Click");
            Assert.Null(_page());

            _clickWithFile("fileMenuItemOpen_Click", path);
            Assert.Equal(path, _page().FileName);
            Assert.True(_page().App.DiscoveryInfo.Equals(page.App.DiscoveryInfo));
        }

        /// <summary>
        /// Start with a device file: behind the login the window loads the files it was given; Save
        /// writes the page back to its own file.
        /// </summary>
        [Fact]
        public void GivenDeviceFileLoadsAndSavesToItsOwnFile()
        {
            IDeviceApplication app = Mibedor.Devices.Hardware.Service.CreateApplication(Mibedor.Devices.Hardware.Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassF));
            app.EndAppUpdate();
            string path = Path.Combine(dir, "given.device");
            Assert.True(FileSystem.Write(path, app));
            byte[] written = File.ReadAllBytes(path);

            _call("loadDevice", path);
            Assert.Equal(path, _page().FileName);
            Assert.True(_page().App.DiscoveryInfo.Equals(app.DiscoveryInfo));

            File.Delete(path);
            _click("fileMenuItemSave_Click");
            Assert.Equal(written, File.ReadAllBytes(path));
        }

        /// <summary>File ▸ Import merges the configuration of a chosen file into the open page.</summary>
        [Fact]
        public void ImportMergesAFileIntoTheOpenPage()
        {
            _click("fileMenuItemNew_Click");
            IDeviceApplication other = Mibedor.Devices.Hardware.Service.CreateApplication(_page().App.DiscoveryInfo);
            other.EndAppUpdate();
            IParametersHybrid parameters = (IParametersHybrid)other[SectionCode.Setup_Application];
            byte hour = (byte)((((IParametersHybrid)_page().App[SectionCode.Setup_Application]).RolloverHour + 5) % 24);
            parameters.RolloverHour = hour;
            string path = Path.Combine(dir, "other.device");
            Assert.True(FileSystem.Write(path, other));

            _clickWithFile("fileMenuItemImport_Click", path);
            Assert.Equal(hour, ((IParametersHybrid)_page().App[SectionCode.Setup_Application]).RolloverHour);
        }
    }
}
