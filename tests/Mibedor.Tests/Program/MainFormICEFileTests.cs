/*
 * Tests the device window's File and Language menus by calling the window's private handlers
 * through reflection instead of through the shown window. Each File test gets a fresh temporary
 * folder, an initialized hardware service and a window loaded with no arguments. Dispose closes
 * the window through its closing handler and then deletes the folder. Handlers that open a file
 * dialog run inside FileDialogs.Answer, which is given the path to use. The language test builds
 * its own window after the language editor has published a file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.UserForms.Editors;
using Mibedor.Tests.UI;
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
        /// <summary>
        /// Instance only: the handlers and fields looked up through this are members of the window
        /// object, public or private, and static members are not found.
        /// </summary>
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// A new GUID-named folder for each test instance, so files written by one test never meet
        /// another's.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ice-" + Guid.NewGuid().ToString("N"));
        private readonly MainFormICE form;

        public MainFormICEFileTests()
        {
            Directory.CreateDirectory(dir);
            // The service is initialized before the window is built, and its ProductList is read
            // in GivenDeviceFileLoadsAndSavesToItsOwnFile.
            Mibedor.Devices.Hardware.Service.Initialize();
            form = new MainFormICE(new string[0]);
            // OnLoad is called directly instead of Show, so the login a shown window asks for
            // never appears.
            _call("OnLoad", EventArgs.Empty);
        }

        public void Dispose()
        {
            // The window's close stops the services it started (CommAPI's threads among them).
            _call("OnFormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));
            form.Dispose();
            // The recursive delete removes every file the test wrote.
            Directory.Delete(dir, true);
        }

        private object _call(string name, params object[] args)
        {
            // This takes the first method with a matching name and parameter count. For example,
            // _call("_getActiveWindow") gets an empty params array and matches only a method with
            // no parameters.
            return typeof(MainFormICE).GetMethods(Flags).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(form, args);
        }

        private void _click(string handler)
        {
            // The null sender and EventArgs.Empty fill the two parameters an event handler takes.
            _call(handler, null, EventArgs.Empty);
        }

        private BasketDevice _page()
        {
            // Casting null gives null, so this returns null when no page is active, and the
            // assertion after Close relies on that.
            return (BasketDevice)_call("_getActiveWindow");
        }

        private void _clickWithFile(string handler, string path)
        {
            FileDialogs.Answer(path, () => _click(handler));
        }

        [Fact]
        public void NewSaveAsOpenAndCloseADeviceFile()
        {
            _click("fileMenuItemNew_Click");
            BasketDevice page = _page();
            Assert.Equal(DeviceClass.ClassE, page.App.DiscoveryInfo.DeviceLink.Class);
            Assert.False(page.HasFileName);

            // The name takes the extension the program uses for device files.
            string path = Path.Combine(dir, "saved" + FileSystem.GetExtension(FileSystem.DirectoryOfType.DeviceFiles));
            _clickWithFile("fileMenuItemSaveAs_Click", path);
            Assert.True(File.Exists(path));
            Assert.Equal(path, page.FileName);

            // Close leaves no active page, yet the page variable keeps the closed page's
            // application, so the reopened file can be compared with it.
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
            // First throws if no product of ClassF is listed.
            IDeviceApplication app = Mibedor.Devices.Hardware.Service.CreateApplication(Mibedor.Devices.Hardware.Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassF));
            // EndAppUpdate runs before the write, as File ▸ New does for a created application.
            app.EndAppUpdate();
            string path = Path.Combine(dir, "given.device");
            Assert.True(FileSystem.Write(path, app));
            // The written bytes are kept to compare with what Save writes later.
            byte[] written = File.ReadAllBytes(path);

            _call("loadDevice", path);
            Assert.Equal(path, _page().FileName);
            Assert.True(_page().App.DiscoveryInfo.Equals(app.DiscoveryInfo));

            // The file is deleted, so the byte comparison shows that Save wrote it again and did
            // not just leave the old file in place.
            File.Delete(path);
            _click("fileMenuItemSave_Click");
            Assert.Equal(written, File.ReadAllBytes(path));
        }

        /// <summary>File ▸ Page Setup edits the window's page settings: Landscape, OK.</summary>
        [Fact]
        public void PageSetupChangesThePageSettings()
        {
            // Page Setup is modal, so the timer answers it from the message loop the dialog runs,
            // checking every 50 ms for an open form that holds a radio button.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => _all(f).OfType<RadioButton>().Any());
                    if (dialog == null) return;
                    // The timer stops before answering, so a later tick cannot answer a second
                    // time.
                    timer.Stop();
                    // The ampersand is removed because it marks the mnemonic in the button text.
                    _all(dialog).OfType<RadioButton>().First(r => r.Text.Replace("&", "") == "Landscape").Checked = true;
                    _all(dialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                };
                timer.Start();
                _click("fileMenuItemPageSetup_Click");
            }
            FieldInfo printer = typeof(MainFormICE).GetField("printer", Flags);
            // Landscape is read through two private fields: the window's printer, then that
            // object's pageSettings.
            Assert.True(((System.Drawing.Printing.PageSettings)printer.FieldType.GetField("pageSettings", Flags).GetValue(printer.GetValue(form))).Landscape);
        }

        private static System.Collections.Generic.IEnumerable<Control> _all(Control parent)
        {
            // The list is depth-first: each child comes before its own descendants.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(_all(c)));
        }

        /// <summary>File ▸ Import merges the configuration of a chosen file into the open page.</summary>
        [Fact]
        public void ImportMergesAFileIntoTheOpenPage()
        {
            _click("fileMenuItemNew_Click");
            // The other application is built from the page's discovery info, so the imported file
            // matches the open page's device.
            IDeviceApplication other = Mibedor.Devices.Hardware.Service.CreateApplication(_page().App.DiscoveryInfo);
            other.EndAppUpdate();
            IParametersHybrid parameters = (IParametersHybrid)other[SectionCode.Setup_Application];
            // Adding 5 modulo 24 always gives a different hour. For example, 21 becomes 2.
            byte hour = (byte)((((IParametersHybrid)_page().App[SectionCode.Setup_Application]).RolloverHour + 5) % 24);
            parameters.RolloverHour = hour;
            string path = Path.Combine(dir, "other.device");
            Assert.True(FileSystem.Write(path, other));

            _clickWithFile("fileMenuItemImport_Click", path);
            Assert.Equal(hour, ((IParametersHybrid)_page().App[SectionCode.Setup_Application]).RolloverHour);
        }

        /// <summary>
        /// File ▸ Export Comms writes the page's Modbus slave setup to a file; Import Comms reads it
        /// back into the page.
        /// </summary>
        [Fact]
        public void CommsSetupIsExportedAndImported()
        {
            _click("fileMenuItemNew_Click");
            IModbusSlave slave = (IModbusSlave)_page().App[SectionCode.Setup_Communications];
            slave.Address = 17;
            string path = Path.Combine(dir, "comms" + FileSystem.GetExtension(FileSystem.DirectoryOfType.CommsList));
            _clickWithFile("fileMenuItemExportComms_Click", path);
            Assert.True(File.Exists(path));

            // The address is changed after the export, so reading 17 back can only come from the
            // import.
            slave.Address = 3;
            _clickWithFile("fileMenuItemImportComms_Click", path);
            Assert.Equal(17, ((IModbusSlave)_page().App[SectionCode.Setup_Communications]).Address);
        }
    }
    /// <summary>
    /// Language: the language editor publishes saved language files as ice.lgf beside the
    /// program; the device window then offers those languages in its Language menu.
    /// </summary>
    [Collection("ProgramStart")]
    public class MainFormICELanguageTests
    {
        [Fact]
        public void PublishedLanguageIsOfferedAndChosen()
        {
            // This test makes and removes its own folder, because the class has no fixture.
            string dir = Path.Combine(Path.GetTempPath(), "lng-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "test.lng");
            try
            {
                // The language table is reset here and again in finally, so tests before and after
                // see the same starting language.
                Language.Initialize(null, "1.0");
                FormLanguageEditor editor = new FormLanguageEditor();
                using (Form host = Reflect.Host(editor, 800, 600))
                {
                    // The defaults are filled in first, then the title is set; the title is the
                    // text the Language menu must show.
                    Reflect.Call(editor, "toolStripButtonDefaut_Click", null, EventArgs.Empty);
                    Reflect.Field<ToolStripTextBox>(editor, "toolStripTextBoxTitle").Text = "Test Language";
                    Reflect.Call(editor, "save", file);
                    FileDialogs.Answer(file, () => Reflect.Call(editor, "toolStripButtonPublish_Click", null, EventArgs.Empty));
                }
                // The published file sits at LanguageFilePath, where the window reads its
                // languages.
                Assert.True(File.Exists(FileSystem.LanguageFilePath));

                Mibedor.Devices.Hardware.Service.Initialize();
                using (MainFormICE form = new MainFormICE(new string[0]))
                {
                    Reflect.Call(form, "OnLoad", EventArgs.Empty);
                    try
                    {
                        ToolStripMenuItem menu = Reflect.Field<ToolStripMenuItem>(form, "toolStripMenuItemLanguage");
                        // Single fails unless exactly one menu item has the published title.
                        ToolStripItem test = menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Test Language");
                        test.PerformClick();
                        Assert.Equal("Test Language", Language.CurrentLanguageName);
                    }
                    finally
                    {
                        // The closing handler runs in finally, so the window's services stop even
                        // when an assertion fails.
                        Reflect.Call(form, "OnFormClosing", new FormClosingEventArgs(CloseReason.UserClosing, false));
                    }
                }
            }
            finally
            {
                // The published file is deleted, so later windows do not offer this language.
                File.Delete(FileSystem.LanguageFilePath);
                Language.Initialize(null, "1.0");
                Directory.Delete(dir, true);
            }
        }
    }
}
