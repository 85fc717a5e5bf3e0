using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit.Sdk;

// The device library and the program keep static state (the host interconnect, the product
// list, the language table) and WinForms needs one UI thread at a time: tests run one by one.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: Mibedor.Tests.FreshProgramSettings]

namespace Mibedor.Tests
{
    /// <summary>
    /// Each run starts the program's settings from the same state: before the first test, the
    /// files the program keeps beside itself (here beside the test host, outside the clone, where
    /// earlier runs left them) are removed, as on a machine where it never ran. The tests run in the
    /// test host's own domain (xunit.runner.json): unloading a domain of their own made Mono finalize
    /// the windows still standing, and a tool strip box disposed its control in X from the
    /// finalizer, which crashed the host. So the program's folder, AppDomain.BaseDirectory, is the
    /// test host's too, and the files that ship beside the program are laid there from the build.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class FreshProgramSettingsAttribute : BeforeAfterTestAttribute
    {
        private static bool started;

        public override void Before(MethodInfo methodUnderTest)
        {
            if (started) return;
            started = true;
            string dir = Path.GetDirectoryName(Application.ExecutablePath);
            foreach (string name in new[] { "Desktop.config", "DesktopGC.config", "Printer.config", "preferences.edb", "viewconfig.edb",
                "directories.edb", "netdiscovery.db", "usrdiscovery.db", "netscan.config", "ice.lgf" })
                File.Delete(Path.Combine(dir, name));
            string bin = Path.GetDirectoryName(typeof(FreshProgramSettingsAttribute).Assembly.Location);
            foreach (string name in new[] { "Mibedor Comming Soon Manual_PDF.pdf", "Test Drawing_PDF.pdf", "RF_MacroVer2" })
                File.Copy(Path.Combine(bin, name), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), true);
        }
    }
}
