using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;
using Xunit;
using FormDialog = CustomInstaller.FormDialog;
using Installer1 = CustomInstaller.Installer1;

namespace Mibedor.Tests.CustomInstaller
{
    [CollectionDefinition("CustomInstaller", DisableParallelization = true)]
    public class CustomInstallerCollection
    {
    }

    /// <summary>
    /// The setup dialog unpacks into a TEMP folder, runs the DXSETUP stand-in with /silent and
    /// cleans up; the installer shows it once and keeps a log beside the assembly.
    /// </summary>
    [Collection("CustomInstaller")]
    public class CustomInstallerTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ci-" + Guid.NewGuid().ToString("N"));

        public CustomInstallerTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DialogRunsSetupAndRemovesTemp()
        {
            using (var form = new FormDialog(dir))
            {
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }
            Assert.False(Directory.Exists(Path.Combine(dir, "TEMP")));
        }

        [Fact]
        public void DialogAbortsWhenUnpackFails()
        {
            // A file named TEMP keeps the TEMP folder from being created.
            File.WriteAllText(Path.Combine(dir, "TEMP"), "");
            using (var form = new FormDialog(dir))
            {
                Assert.Equal(DialogResult.Abort, form.ShowDialog());
            }
        }

        [Fact]
        public void InstallWritesLogOnceAndThenSkipsDialog()
        {
            string log = Path.Combine(dir, "Mibedor ICE Install.log");
            Install();
            Assert.Equal("Libraries updated OK", File.ReadAllText(log).Trim());
            Assert.False(Directory.Exists(Path.Combine(dir, "TEMP")));

            // A dialog ending OK would rewrite the log, and one ending otherwise would delete it.
            DateTime written = new DateTime(2000, 1, 1);
            File.SetLastWriteTime(log, written);
            Install();
            Assert.Equal(written, File.GetLastWriteTime(log));
        }

        private void Install()
        {
            using (var installer = new Installer1())
            {
                // As installutil's AssemblyInstaller does: the path of the assembly being installed.
                installer.Context = new InstallContext();
                installer.Context.Parameters["assemblypath"] = Path.Combine(dir, "CustomInstaller.exe");
                installer.Install(new Hashtable());
            }
        }
    }
}
