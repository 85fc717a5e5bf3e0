using Xunit;

namespace Mibedor.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void InstallerClassIsRunnable()
        {
            var attr = (System.ComponentModel.RunInstallerAttribute)System.Attribute.GetCustomAttribute(
                typeof(CustomInstaller.Installer1), typeof(System.ComponentModel.RunInstallerAttribute));
            Assert.True(attr.RunInstaller);
        }
    }
}
