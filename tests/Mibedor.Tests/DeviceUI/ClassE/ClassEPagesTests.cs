using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.Callbacks;
using Mibedor.ICE.MFC.DeviceUI.ClassE;
using Mibedor.ICE.MFC.DeviceUI.ClassE.Decorations;
using Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR;
using Xunit;

namespace Mibedor.Tests.DeviceUI.ClassE
{
    /// <summary>
    /// ClassE configuration pages on a loaded configuration (an application created for a ClassE
    /// product), without a device.
    /// </summary>
    [Collection("WinForms")]
    public class ClassEPagesTests
    {
        private static IDeviceApplication _createClassE()
        {
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE);
            return Service.CreateApplication(product);
        }

        /// <summary>
        /// Adding a stream creates an analysis and its stream slot under the same name; removing
        /// it takes the analysis away again.
        /// </summary>
        [Fact]
        public void StreamIsAddedAndRemoved()
        {
            IDeviceApplication iApp = _createClassE();
            IHybridAnalyses iha = (IHybridAnalyses)iApp[SectionCode.Setup_Analyses];
            int before = iha.Array.Count;
            // A new stream takes its cycle time from the first timed event table; a fresh
            // configuration has none yet.
            ((ITimedEventTables)iApp[SectionCode.Setup_Events_Analysis]).Tables.Add();

            IProductStream ps = GCStreamGen.CreateStream(iApp);

            Assert.NotNull(ps);
            Assert.Equal(before + 1, iha.Array.Count);
            IHybridAnalysis ha = (IHybridAnalysis)iha.Array[before];
            Assert.Equal(string.Format("Stream #{0}", ha.Ordinal + 1), ha.Name);
            Assert.Equal(ha.Name, ps.Name);

            GCStreamGen.RemoveStream(iApp, before);
            Assert.Equal(before, iha.Array.Count);
        }

        /// <summary>
        /// The calibration tables page shows one tab per table of the configuration, each with an
        /// editor per sensor table; a table created on the device side gets its own tab after a
        /// change notice.
        /// </summary>
        [Fact]
        public void CalibrationTablesPageFollowsTheTables()
        {
            IDeviceApplication iApp = _createClassE();
            IHybridMoleComponentCalTables iTables = (IHybridMoleComponentCalTables)iApp[SectionCode.Archive_Calibration_Tables];
            // A fresh configuration has no tables yet: the first is made as the device side would.
            Assert.NotNull(iTables.CreateNewCalTable(false));
            BasketDevice basket = new BasketDevice(iApp, "test", 100, 100, 100);
            FormCalibrationTables page = new FormCalibrationTables();
            page.RegisterOwner(basket);

            Form host = new Form();
            host.Controls.Add(page);
            try
            {
                host.Show();
                // As the view system opens a page: load, then a full change notice.
                page.OnContentLoad();
                page.OnContentChanged(null);

                TabControl tabs = page.Controls.OfType<TabControl>().First();
                Assert.Equal(iTables.TablesCount, tabs.TabPages.OfType<TabPageCalibrationTables>().Count());

                TabPageCalibrationTables first = tabs.TabPages.OfType<TabPageCalibrationTables>().First();
                TabControl sensors = first.Controls.OfType<TabControl>().First();
                int sensorTables = new[] { edbSensorClass.Standard, edbSensorClass.Application, edbSensorClass.TCD, edbSensorClass.H2S,
                                           edbSensorClass.H2O, edbSensorClass.CO2, edbSensorClass.O2 }
                                   .Count(c => iTables.GetTable(0, c) != null);
                Assert.Equal(sensorTables, sensors.TabPages.Count);
                if (iTables.GetTable(0, edbSensorClass.TCD) != null)
                    Assert.Contains(sensors.TabPages.Cast<TabPage>(), p => p.Controls.OfType<UserControlTCDCalTable>().Any());

                if (iTables.CreateNewCalTable(false) != null)
                {
                    page.OnContentChanged(iTables);
                    Assert.Equal(iTables.TablesCount, tabs.TabPages.OfType<TabPageCalibrationTables>().Count());
                }
            }
            finally
            {
                host.Close();
            }
        }
        /// <summary>
        /// The change log page of the GC window lists the configuration changes made since the
        /// configuration was loaded, and Clear empties the log.
        /// </summary>
        [Fact]
        public void ChangeLogListsAChangeAndClears()
        {
            foreach (string ev in new[] { "FileTypeSelectionEvent", "CycleEndSyncEvent", "ContFlagsSyncEvent", "AccessLvlChangedEvent" })
                typeof(TORRADOR_Callbacks).GetField(ev, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            MainFormGC form = new MainFormGC();
            try
            {
                form.Show();
                Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 7 && d.ApplicationOptionCode == "GPA");
                IDeviceApplication iApp = Service.CreateApplication(product);
                iApp.EndAppUpdate();
                typeof(MainFormGC).GetMethod("loadDevice", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { iApp });
                iApp.ChangeLogger.Items.Clear();

                IUserArchive archive = ((IUserArchives)iApp[SectionCode.Setup_Archives_User]).Array[0];
                archive.MaxRecordCount = archive.MaxRecordCount + 10;

                typeof(MainFormGC).GetMethod("changeLogsToolStripMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { new ToolStripMenuItem("Change Log"), EventArgs.Empty });
                Application.DoEvents();
                UserControl_ChangeLog page = form.panelOfUserControls.Controls.OfType<UserControl_ChangeLog>().Single();
                ListBox list = page.Controls.Find("listBox1", true).OfType<ListBox>().Single();

                typeof(UserControl_ChangeLog).GetMethod("button_Refresh_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });
                Assert.NotEmpty(list.Items);
                Assert.Equal(iApp.ChangeLogger.Items.Count, list.Items.Count);

                typeof(UserControl_ChangeLog).GetMethod("button_Clear_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });
                Assert.Empty(list.Items);
                Assert.Empty(iApp.ChangeLogger.Items);
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }
        /// <summary>
        /// The manual and drawings viewers open the PDF files that ship beside the program.
        /// </summary>
        [Fact]
        public void ManualAndDrawingsViewersOpenTheFilesBesideTheProgram()
        {
            // A missing file would stop on a message box: the files are checked first.
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mibedor Comming Soon Manual_PDF.pdf")));
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Test Drawing_PDF.pdf")));
            using (MainFormGC form = new MainFormGC())
            {
                Control manual = new UserControl_PDF_Reader(form, "Manual");
                Control drawings = new UserControl_DrawingsViewer(form, "Drawings");
                Assert.NotNull(manual.Controls.OfType<PdfiumViewer.PdfViewer>().Single().Document);
                Assert.NotNull(drawings.Controls.OfType<PdfiumViewer.PdfViewer>().Single().Document);
            }
        }
    }
}
