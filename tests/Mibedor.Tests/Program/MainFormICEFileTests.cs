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
    /// The device window's File menu through its own handlers. The tests begin behind the login
    /// the window asks for when it is shown: the window is loaded but not shown.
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
            // The window's close stops the services it started (CommAPI's threads among them).
            _call("OnFormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));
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
    }
}
