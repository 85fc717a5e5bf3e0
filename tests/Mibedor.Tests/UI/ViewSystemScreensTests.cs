using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.UserForms.Reports;
using Mibedor.Tests.DeviceCore;
using Xunit;

namespace Mibedor.Tests.UI
{
    /// <summary>
    /// The screens the view system finds by their [Section]/[Report] attribute, opened from the
    /// device tree of a loaded configuration (an application created for a product), without a
    /// device.
    /// </summary>
    [Collection("WinForms")]
    public class ViewSystemScreensTests
    {
        private static IEnumerable<T> _all<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in _all<T>(c)) yield return t;
            }
        }

        /// <summary>
        /// The view system registers the screens from Service.SystemTypes, which takes the
        /// program's types from the entry assembly; under the test host that is not the program.
        /// </summary>
        internal static void UseProgramTypes()
        {
            Assembly prg = typeof(ViewSystem).Assembly;
            List<Type> types = (List<Type>)typeof(Service).GetField("systemTypes", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            if (types == null) { Service.Initialize(); types = (List<Type>)typeof(Service).GetField("systemTypes", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
            if (!types.Contains(typeof(ViewSystem))) types.AddRange(prg.GetTypes());
            ViewSystem.Initialize();
        }

        /// <summary>
        /// Every entry of the device tree (configuration screens, dashboard, chart, diagnostics,
        /// reports and archives) opens its screen on the section or report it names, with nothing
        /// posted as an error.
        /// </summary>
        [Theory]
        [InlineData(DeviceClass.ClassE)]
        [InlineData(DeviceClass.ClassC)]
        [InlineData(DeviceClass.ClassF)]
        public void EveryTreeEntryOpensItsScreenOnTheSection(DeviceClass cls)
        {
            UseProgramTypes();
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == cls && (cls != DeviceClass.ClassE || d.Major >= 4));
            IDeviceApplication iApp = Service.CreateApplication(product);
            // As File > New hands a configuration to its page.
            iApp.EndAppUpdate();
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            // A device keeps one to ten calibration tables; a new configuration has none yet: the
            // first is made as the device side would.
            IHybridMoleComponentCalTables tables = iApp[SectionCode.Archive_Calibration_Tables] as IHybridMoleComponentCalTables;
            if (tables != null && tables.TablesCount == 0) tables.CreateNewCalTable(false);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                ListView tree = _all<ListView>(basket).First(l => l.Parent is BasketDeviceMenu || l.Parent.Parent is BasketDeviceMenu);
                List<string> failed = new List<string>();
                int opened = 0;
                foreach (ListViewItem item in tree.Items.Cast<ListViewItem>().ToList())
                {
                    object code = item.Tag;
                    // The change log entry has no screen: none carries [Report(ChangeLog)].
                    if (ReportDocumentType.ChangeLog.Equals(code)) continue;
                    try
                    {
                        // A section entry opens on its section; a report entry on its report type.
                        DeskContent page = (code is SectionCode) ? basket.ShowWindow((SectionCode)code) as DeskContent : ViewSystem.LoadViewer(basket, code);
                        Application.DoEvents();
                        if (page == null) { failed.Add(code + ": none"); continue; }
                        if (code is SectionCode && !ReferenceEquals(iApp[(SectionCode)code], page.Tag)) failed.Add(code + ": tag");
                        if (code is ReportDocumentType && page.ReportType != (ReportDocumentType)code) failed.Add(code + ": report type");
                        opened++;
                    }
                    catch (Exception ex) { failed.Add(code + ": " + ex); }
                }
                failed.AddRange(posted.Posted.Select(ex => "posted: " + ex));
                Assert.True(failed.Count == 0, cls + " opened " + opened + ", failed:\n" + string.Join("\n", failed));
                Assert.True(opened > 0);
            }
        }

        /// <summary>Shows the device page on a form, as the main window's tab shows it.</summary>
        private static Form _host(BasketDevice basket)
        {
            Form form = new Form();
            form.ClientSize = new System.Drawing.Size(1000, 700);
            basket.Dock = DockStyle.Fill;
            form.Controls.Add(basket);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static object _get(object obj, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            PropertyInfo pi = obj.GetType().GetProperty(name, all);
            return pi != null ? pi.GetValue(obj) : obj.GetType().GetField(name, all).GetValue(obj);
        }

        /// <summary>
        /// The alarms screen edits its section through the grid: a text cell's editor writes the
        /// typed text into the alarm.
        /// </summary>
        [Fact]
        public void GridCellEditWritesTheSection()
        {
            UseProgramTypes();
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 4);
            IDeviceApplication iApp = Service.CreateApplication(product);
            iApp.EndAppUpdate();
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                DeskContent page = (DeskContent)basket.ShowWindow(SectionCode.Setup_Alarms);
                SectionGrid sg = _all<SectionGrid>(page).First();
                IDeviceArray alarms = sg.CurrentArray;
                Assert.Same(((IAlarms)iApp[SectionCode.Setup_Alarms]).AlarmSetups, alarms);
                if (alarms.Count == 0) alarms.Add();

                object grid = _get(sg, "grid");
                object row = alarms.GetMappedObject(0);
                // The alarm's name is one of the text columns (times, with some user preferences,
                // are edited as text too): typed into each, it lands in the name's.
                bool written = false;
                foreach (object column in ((Array)_get(grid, "Columns")).Cast<object>()
                    .Where(c => (DeviceDataTable.EditType)_get(c, "EType") == DeviceDataTable.EditType.Text))
                {
                    DeviceDataTable.Column src = (DeviceDataTable.Column)_get(column, "src");
                    column.GetType().GetMethod("BeginEdit", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(column, new object[] { row, new System.Drawing.Rectangle(0, 0, 100, 14), '\0', false });
                    ((Control)_get(column, "FocusControl")).Text = "Edited";
                    column.GetType().GetMethod("EndEdit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(column, null);
                    written |= src.GetValue(row).ToString() == "Edited";
                }

                Assert.True(written);
                Assert.Empty(posted.Posted);
            }
        }
        /// <summary>
        /// Delete on rows 1 and 2 of the alarms grid, selected top down, removes those two alarms
        /// and keeps the others.
        /// </summary>
        [Fact]
        public void DeletingSelectedGridRowsRemovesThoseRows()
        {
            UseProgramTypes();
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 4);
            IDeviceApplication iApp = Service.CreateApplication(product);
            iApp.EndAppUpdate();
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                DeskContent page = (DeskContent)basket.ShowWindow(SectionCode.Setup_Alarms);
                SectionGrid sg = _all<SectionGrid>(page).First();
                IDeviceArray alarms = sg.CurrentArray;
                while (alarms.Count < 4) alarms.Add();
                object[] before = Enumerable.Range(0, alarms.Count).Select(i => alarms.GetMappedObject(i)).ToArray();

                object grid = _get(sg, "grid");
                grid.GetType().GetMethod("SelectRows", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { 1, 2 });
                Assert.True((bool)grid.GetType().GetMethod("_deleteSelected", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, null));

                object[] after = Enumerable.Range(0, alarms.Count).Select(i => alarms.GetMappedObject(i)).ToArray();
                Assert.Equal(before.Where((o, i) => i != 1 && i != 2), after);
                Assert.Empty(posted.Posted);
            }
        }

        /// <summary>
        /// A variable dragged from the device tree and dropped on the user archives grid to the
        /// right of its last column lands on no cell: nothing is set and nothing is thrown.
        /// </summary>
        [Fact]
        public void VariableDroppedRightOfTheGridColumnsSetsNothing()
        {
            UseProgramTypes();
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 4);
            IDeviceApplication iApp = Service.CreateApplication(product);
            iApp.EndAppUpdate();
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                DeskContent page = (DeskContent)basket.ShowWindow(SectionCode.Setup_Archives_User);
                SectionGrid sg = _all<SectionGrid>(page).First();
                IDeviceArray archives = sg.CurrentArray;
                int[] before = Enumerable.Range(0, archives.Count).Select(i => ((IUserArchive)archives.GetMappedObject(i)).Array.Count).ToArray();
                TreeNode leaf = _all<TreeView>(_all<BasketDeviceTree>(basket).First()).First().Nodes[0];
                while (leaf.Nodes.Count > 0) leaf = leaf.Nodes[0];

                // The first row, past the right edge of the last column.
                Control grid = (Control)_get(sg, "grid");
                float right = ((Array)_get(grid, "Columns")).Cast<object>().Sum(c => (float)_get(c, "Width"));
                System.Drawing.Point at = grid.PointToScreen(new System.Drawing.Point((int)right + 20, 5));
                at.Offset((int)_get(grid, "indexBarWidth"), (int)_get(grid, "columnBarHeight"));
                DragEventArgs drop = new DragEventArgs(new DataObject(leaf), 0, at.X, at.Y, DragDropEffects.All, DragDropEffects.Copy);
                typeof(SectionGrid).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(sg, new object[] { drop });

                Assert.Equal(before, Enumerable.Range(0, archives.Count).Select(i => ((IUserArchive)archives.GetMappedObject(i)).Array.Count));
                Assert.Empty(posted.Posted);
            }
        }

        /// <summary>
        /// A configuration whose master polls wait 120 s between polls, with a timeout of 80 s,
        /// opens on the master polls screen with both values shown.
        /// </summary>
        [Fact]
        public void MasterPollsScreenShowsLongStoredTimes()
        {
            UseProgramTypes();
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 4);
            IDeviceApplication iApp = Service.CreateApplication(product);
            iApp.EndAppUpdate();
            IModbusMasterRead polls = (IModbusMasterRead)iApp[SectionCode.Setup_Master_Polls];
            polls.PollInterval = 120f;
            polls.PollTmout = 80f;
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                DeskContent page = ViewSystem.LoadViewer(basket, SectionCode.Setup_Master_Polls);
                Application.DoEvents();
                Assert.NotNull(page);
                decimal[] shown = _all<NumericUpDown>(page).Select(n => n.Value).ToArray();
                Assert.Contains(120m, shown);
                Assert.Contains(80m, shown);
                Assert.Empty(posted.Posted);
            }
        }

        /// <summary>
        /// The streams screen edits the streams and their lockouts: the stream lockout entry of a
        /// class C configuration opens it too.
        /// </summary>
        [Fact]
        public void StreamLockoutEntryOpensTheStreamsScreen()
        {
            UseProgramTypes();
            IDeviceApplication iApp = Service.ProductList.Where(d => d.DeviceLink.Class == DeviceClass.ClassC)
                .Select(d => Service.CreateApplication(d)).First(a => a[SectionCode.Setup_Stream_Lockout] != null);
            iApp.EndAppUpdate();
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                Assert.IsType<Mibedor.ICE.MFC.UserForms.Editors.FormStream>(ViewSystem.LoadViewer(basket, SectionCode.Setup_Stream_Lockout));
                Assert.Empty(posted.Posted);
            }
        }

        /// <summary>
        /// The class C pivot table screen follows a change the application reports for one pivot
        /// item: its grid is drawn again.
        /// </summary>
        [Fact]
        public void PivotScreenGridFollowsAReportedPivotItem()
        {
            UseProgramTypes();
            IDeviceApplication iApp = Service.ProductList.Where(d => d.DeviceLink.Class == DeviceClass.ClassC)
                .Select(d => Service.CreateApplication(d)).First(a => a[SectionCode.Setup_Pivot_Table] is IPivotTable);
            iApp.EndAppUpdate();
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            IDeviceObject item = (IDeviceObject)((IPivotTable)iApp[SectionCode.Setup_Pivot_Table]).Properties.Add();
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                DeskContent page = (DeskContent)basket.ShowWindow(SectionCode.Setup_Pivot_Table);
                Assert.IsType<Mibedor.ICE.MFC.DeviceUI.ClassC.GC.FormEditPivot>(page);
                Application.DoEvents();
                Control grid = (Control)_get(_all<SectionGrid>(page).First(), "grid");
                int drawn = 0;
                grid.Invalidated += (o, e) => drawn++;

                iApp.Update(item);
                Assert.True(drawn > 0);
                Assert.Empty(posted.Posted);
            }
        }

        /// <summary>
        /// The logic diagram screen of a configuration that holds a diagram opens with it, with
        /// nothing posted as an error.
        /// </summary>
        [Theory]
        [InlineData(DeviceClass.ClassE)]
        [InlineData(DeviceClass.ClassF)]
        public void LogicDiagramScreenOpensWithADiagram(DeviceClass cls)
        {
            UseProgramTypes();
            IDeviceApplication iApp = Service.ProductList.Where(d => d.DeviceLink.Class == cls)
                .Select(d => Service.CreateApplication(d)).First(a => a[SectionCode.Setup_Logic_Diagrams] is ILogicDiagrams);
            iApp.EndAppUpdate();
            ((ILogicDiagrams)iApp[SectionCode.Setup_Logic_Diagrams]).CreateDiagram();
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                DeskContent page = basket.ShowWindow(SectionCode.Setup_Logic_Diagrams) as DeskContent;
                Application.DoEvents();
                Assert.NotNull(page);
                Assert.Empty(posted.Posted);
            }
        }

        /// <summary>
        /// The analyses screen of a configuration with no analyses holds only its Add New tab,
        /// and shows again after another screen without an error.
        /// </summary>
        [Fact]
        public void AnalysesScreenWithNoAnalysesShowsAgain()
        {
            UseProgramTypes();
            IDeviceApplication iApp = Mibedor.Devices.Hardware.ClassE.Hybrid.CreateTestApp();
            IDeviceArray analyses = ((IHybridAnalyses)iApp[SectionCode.Setup_Analyses]).Array;
            while (analyses.Count > 0) analyses.RemoveAt(0);
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                Assert.IsType<Mibedor.ICE.MFC.UserForms.Editors.FormAnalyses>(ViewSystem.LoadViewer(basket, SectionCode.Setup_Analyses));
                Application.DoEvents();
                ViewSystem.LoadViewer(basket, SectionCode.Setup_Streams);
                Application.DoEvents();
                ViewSystem.LoadViewer(basket, SectionCode.Setup_Analyses);
                Assert.Empty(posted.Posted);
            }
        }

        /// <summary>
        /// The Modbus map screen: Ctrl+Right on a mapped entry leaves the order of the entries as
        /// it is (only Ctrl+Up and Ctrl+Down move an entry).
        /// </summary>
        [Fact]
        public void ModbusMapKeepsItsOrderOnCtrlRight()
        {
            UseProgramTypes();
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 4);
            IDeviceApplication iApp = Service.CreateApplication(product);
            iApp.EndAppUpdate();
            IModbusSlave slave = (IModbusSlave)iApp[SectionCode.Setup_Communications];
            IAnalogIns ais = (IAnalogIns)iApp[SectionCode.Setup_Analog_Input];
            slave.Insert(0, 0, iApp.CreateVariableAttribute(slave, ais.AnalogInputs[0]));
            slave.Insert(0, 1, iApp.CreateVariableAttribute(slave, ais.AnalogInputs[1]));
            uint first = slave[0, 0].Locator;
            Assert.NotEqual(first, slave[0, 1].Locator);
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                DeskContent page = ViewSystem.LoadViewer(basket, SectionCode.Setup_Communications);
                TreeView tree = (TreeView)_get(page, "treeView1");
                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                page.GetType().GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(object), typeof(KeyEventArgs) }, null)
                    .Invoke(page, new object[] { tree, new KeyEventArgs(Keys.Control | Keys.Right) });
                Assert.Equal(first, slave[0, 0].Locator);
                Assert.Empty(posted.Posted);
            }
        }

        /// <summary>
        /// The calibration report screen formats the configuration's calibration results into a
        /// report, saves it to a report file and opens that file again.
        /// </summary>
        [Fact]
        public void CalibrationReportOfTheResultsIsSavedAndOpened()
        {
            UseProgramTypes();
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 4);
            IDeviceApplication iApp = Service.CreateApplication(product);
            iApp.EndAppUpdate();
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            // A device keeps one to ten calibration tables; the first is made as the device side would.
            ((IHybridMoleComponentCalTables)iApp[SectionCode.Archive_Calibration_Tables]).CreateNewCalTable(false);
            // A collection of one calibration record, as a read of the device's archive fills it.
            IAnalysisResults results = iApp.CreateResultsCollection(SectionCode.Results_Calibration, 1);
            ((IDeviceArray)results.Array).Add();
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rpt");
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                FormReportCalibration page = Assert.IsType<FormReportCalibration>(ViewSystem.LoadViewer(basket, ReportDocumentType.Calibration));
                page.RxAnalysisData(results);
                ReportDocument doc = page.Document;
                Assert.NotNull(doc);
                Assert.Contains(doc.Title, t => t.Contains(iApp.WordReplaceDevice));
                try
                {
                    // What the Save and Open buttons do with the file their dialogs give.
                    typeof(FormReportBase).GetMethod("_saveToFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { file });
                    ReportDocument read = (ReportDocument)typeof(FormReportBase).GetMethod("_loadFromFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { file });
                    Assert.NotNull(read);
                    Assert.Equal(doc.Title, read.Title);
                    Assert.Equal(doc.Info, read.Info);
                }
                finally
                {
                    System.IO.File.Delete(file);
                }
                Assert.Empty(posted.Posted);
            }
        }
        /// <summary>
        /// The calibration report screen of a new configuration, which holds no calibration table
        /// yet, opens with nothing posted.
        /// </summary>
        [Fact]
        public void CalibrationReportOfANewConfigurationOpens()
        {
            UseProgramTypes();
            Discovery product = Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 4);
            IDeviceApplication iApp = Service.CreateApplication(product);
            iApp.EndAppUpdate();
            ArchiveRingHost posted = new ArchiveRingHost();
            XPlatformInterconnect.Initialize(posted);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                Assert.IsType<FormReportCalibration>(ViewSystem.LoadViewer(basket, ReportDocumentType.Calibration));
                Assert.Empty(posted.Posted);
            }
        }

        /// <summary>
        /// The user archive screen reads an archive's records from the device by index and lists
        /// them; the device here is a host that answers from a ring of records.
        /// </summary>
        [Fact]
        public void UserArchiveScreenReadsAndListsTheRecords()
        {
            UseProgramTypes();
            IDeviceApplication iApp = Mibedor.Devices.Hardware.ClassE.Hybrid.CreateTestApp();
            IUserArchive archive = ((IUserArchives)iApp[SectionCode.Setup_Archives_User]).Array[0];
            archive.Array.Add();
            archive.Array.Add();
            archive.MaxRecordCount = 10;
            ArchiveRingHost ring = new ArchiveRingHost { Newest = 2, Capacity = 10, RecordSize = archive.SizeOfRecord };
            XPlatformInterconnect.Initialize(ring);
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = _host(basket))
            {
                basket.ContentsLoad();
                FormArchive page = Assert.IsType<FormArchive>(ViewSystem.LoadViewer(basket, SectionCode.Result_UserArchive));
                TabControl pages = (TabControl)_get(page, "tabControl1");
                Assert.Same(archive, pages.TabPages[0].Tag);
                pages.SelectedIndex = 0;
                ((TextBox)_get(page, "dbTextBoxOffset")).Text = "0";
                ((TextBox)_get(page, "dbTextBoxCount")).Text = "5";
                typeof(FormArchive).GetMethod("buttonRead_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { null, EventArgs.Empty });
                Application.DoEvents();

                ListView list = _all<ListView>(pages.TabPages[0]).First();
                Assert.Equal(5, list.Items.Count);
                Assert.Empty(ring.Posted);
            }
        }
    }
}
