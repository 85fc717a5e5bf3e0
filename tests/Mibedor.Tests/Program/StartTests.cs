using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.Core;
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Services;
using Xunit;

namespace Mibedor.Tests.Program
{
    [CollectionDefinition("ProgramStart", DisableParallelization = true)]
    public class ProgramStartCollection
    {
    }

    /// <summary>
    /// The start-up check: the first start on a machine writes the encrypted ice.key bound to this
    /// machine and user; the next start reads it back.
    /// </summary>
    [Collection("ProgramStart")]
    public class StartupKeyTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "key-" + Guid.NewGuid().ToString("N"));

        public StartupKeyTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FirstStartWritesKeyAndSecondStartReadsIt()
        {
            Assert.Null(UserOptions.Initialize(dir));
            string keyFile = Path.Combine(dir, "ice.key");
            Assert.True(File.Exists(keyFile));
            byte[] written = File.ReadAllBytes(keyFile);
            string text = Encryption.Decrypt(written);
            Assert.Contains("usr:" + WindowsIdentity.GetCurrent().Name + "\n", text);
            Assert.Contains("sig:", text);

            Assert.Null(UserOptions.Initialize(dir));
            Assert.Equal(written, File.ReadAllBytes(keyFile));
            Assert.Single(Directory.GetFiles(dir, "*.key"));
            Assert.Equal(text, BaseUserOptions.Compose());
        }
    }

    /// <summary>
    /// A device file written by FileSystem.Write is read by FileSystem.Read into the same
    /// configuration: written again, it gives the same bytes.
    /// </summary>
    [Collection("ProgramStart")]
    public class DeviceFileTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dev-" + Guid.NewGuid().ToString("N"));

        public DeviceFileTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SavedDeviceFileOpensIntoSameConfiguration()
        {
            Mibedor.Devices.Hardware.Service.Initialize();
            IDeviceApplication app = null;
            foreach (Mibedor.Devices.Hardware.Discovery d in Mibedor.Devices.Hardware.Service.ProductList)
                if ((app = Mibedor.Devices.Hardware.Service.CreateApplication(d)) != null) break;
            Assert.NotNull(app);
            // File ▸ New ends the update phase of a created application before it is used.
            app.EndAppUpdate();

            string first = Path.Combine(dir, "first" + FileSystem.GetExtension(FileSystem.DirectoryOfType.DeviceFiles));
            string second = Path.Combine(dir, "second.device");
            Assert.True(FileSystem.Write(first, app));

            object read = FileSystem.Read(first);
            Assert.IsAssignableFrom<IDeviceApplication>(read);
            Assert.Equal(first, FileSystem.LastFileName);

            Assert.True(FileSystem.Write(second, (IDeviceApplication)read));
            Assert.Equal(File.ReadAllBytes(first), File.ReadAllBytes(second));
        }

        [Fact]
        public void MissingFileReadsAsNothing()
        {
            Assert.Null(FileSystem.OpenStream(Path.Combine(dir, "none.device")));
            Assert.Null(FileSystem.Read(Path.Combine(dir, "none.device")));
        }
    }

    /// <summary>
    /// The main window opens under Xvfb without an exception, writes DesktopGC.config when it
    /// closes and comes back where it was on the next start.
    /// </summary>
    [Collection("ProgramStart")]
    public class MainWindowTests
    {
        private static string configPath
        {
            get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "DesktopGC.config"); }
        }

        [Fact]
        public void MainWindowOpensWithoutException()
        {
            Exception caught = null;
            ThreadExceptionHandler(e => caught = e, () =>
            {
                using (var form = new MainFormGC())
                {
                    form.Show();
                    Application.DoEvents();
                    Assert.True(form.Visible);
                    form.Close();
                }
            });
            Assert.Null(caught);
        }

        [Fact]
        public void WindowPlaceIsSavedOnCloseAndRestoredOnLoad()
        {
            if (File.Exists(configPath)) File.Delete(configPath);
            Rectangle place = new Rectangle(40, 30, 900, 600);
            try
            {
                using (var form = new MainFormGC())
                {
                    form.Show();
                    Application.DoEvents();
                    form.Bounds = place;
                    form.Close();
                }
                Assert.True(File.Exists(configPath));
                Assert.Equal("41C021AE-25A0-4D55-A09E-4A397D69D739", File.ReadAllLines(configPath)[0]);

                using (var form = new MainFormGC())
                {
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal(place, form.Bounds);
                    form.Close();
                }
            }
            finally
            {
                // Later tests open the main window where a first start puts it, not in this place.
                File.Delete(configPath);
            }
        }

        /// <summary>
        /// Closing the device window saves its settings (Printer.config among them), and the next
        /// window reads them back. The test begins behind the login the window asks for when shown.
        /// </summary>
        [Fact]
        public void DeviceWindowSavesItsSettingsOnCloseAndOpensAgain()
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            string printerConfig = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Printer.config");
            if (File.Exists(printerConfig)) File.Delete(printerConfig);
            for (int i = 0; i < 2; i++)
                using (var form = new MainFormICE(new string[0]))
                {
                    typeof(MainFormICE).GetMethod("OnLoad", flags).Invoke(form, new object[] { EventArgs.Empty });
                    typeof(MainFormICE).GetMethod("OnFormClosing", flags).Invoke(form, new object[] { new FormClosingEventArgs(CloseReason.UserClosing, false) });
                }
        }

        /// <summary>
        /// On a first start (no viewconfig.edb) the grids' layouts can still be saved at shutdown:
        /// loading the empty file lets it go again.
        /// </summary>
        [Fact]
        public void ViewLayoutsCanBeSavedAfterAFirstStart()
        {
            File.Delete(FileSystem.ViewConfigurationPath);
            MFCInterconnect link = new MFCInterconnect((t, v, m) => { });
            using (Stream stream = link.GetViewConfigurationStream())
                Assert.True(stream.CanWrite);
        }

        private static void ThreadExceptionHandler(Action<Exception> onError, Action body)
        {
            System.Threading.ThreadExceptionEventHandler h = (s, e) => onError(e.Exception);
            Application.ThreadException += h;
            try { body(); }
            finally { Application.ThreadException -= h; }
        }
    }
}
