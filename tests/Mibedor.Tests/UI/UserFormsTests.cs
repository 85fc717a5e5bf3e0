using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Mibedor.Devices;
using Mibedor.Devices.Calculations;
using Mibedor.Devices.Hardware.ClassE;
using Mibedor.ICE.MFC;
using Mibedor.ICE.MFC.Charting;
using Mibedor.ICE.MFC.Decorations.DXObjects;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.ICE.MFC.UserForms.Calculations;
using Mibedor.ICE.MFC.UserForms.Decorations;
using Mibedor.ICE.MFC.UserForms.Editors;
using Xunit;
using ComponentRecipe = Mibedor.Devices.Calculations.GPA2145_Tables.ComponentRecipe;
using ComponentRecipeConstituent = Mibedor.Devices.Calculations.GPA2145_Tables.ComponentRecipeConstituent;

namespace Mibedor.Tests.UI
{
    /// <summary>
    /// WinForms tests share one message loop and the program's static state, so they never run
    /// in parallel.
    /// </summary>
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection { }

    static class Reflect
    {
        public static object Call(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(obj, args);
        }

        public static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }

        /// <summary>Shows the control on a form so its Load runs, and returns the form.</summary>
        public static Form Host(Control ctrl, int width, int height)
        {
            Form form = new Form();
            form.ClientSize = new Size(width, height);
            ctrl.Dock = DockStyle.Fill;
            form.Controls.Add(ctrl);
            form.Show();
            System.Windows.Forms.Application.DoEvents();
            return form;
        }
    }

    static class FileDialogs
    {
        /// <summary>
        /// Runs show, whose open or save dialog is answered with this path as a user types it.
        /// Mono's dialog opens in the desktop folder when the folder it was given (the last one
        /// used, an earlier test's) is gone, and will not close while it is in a folder that does
        /// not exist: a test machine may have no desktop folder. A message box the dialog shows is
        /// closed and the answer given again; after a few tries the dialog is cancelled, so show
        /// always returns.
        /// </summary>
        public static void Answer(string path, Action show)
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            Timer timer = new Timer { Interval = 100 };
            int tries = 0;
            timer.Tick += (s, e) =>
            {
                Form box = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null) { box.Close(); return; }
                Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Controls.OfType<Button>().Any(b => b.Text == "Save" || b.Text == "Open"));
                if (dialog == null) return;
                // The click runs after this tick, so a box it shows is found by the next one.
                bool cancel = ++tries > 5;
                Button button = dialog.Controls.OfType<Button>().First(b => cancel ? b.Text == "Cancel" : b.Text == "Save" || b.Text == "Open");
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.GetType() == typeof(ComboBox)).Text = path;
                dialog.BeginInvoke((MethodInvoker)button.PerformClick);
            };
            using (timer)
            {
                timer.Start();
                show();
            }
        }
    }

    /// <summary>
    /// The GPA component builder: a composition entered in the grid gives the blend's properties
    /// in the results list; the selection can be cleared and set again.
    /// </summary>
    [Collection("WinForms")]
    public class FormGPA2145_16Tests
    {
        static string Result(FormGPA2145_16 form, string caption)
        {
            ListView list = Reflect.Field<ListView>(form, "listView1");
            foreach (ListViewItem item in list.Items)
                if (item.Text == caption) return item.SubItems[1].Text;
            return null;
        }

        [Fact]
        public void CompositionGivesResultsAndSurvivesClearingTheSelection()
        {
            GPA2145_Tables.CustomCompounds.Clear();
            FormGPA2145_16 gpa = new FormGPA2145_16();
            using (Form host = Reflect.Host(gpa, 800, 600))
            {
                Reflect.Call(gpa, "buttonAddNew_Click", null, EventArgs.Empty);
                ComponentRecipe recipe = Reflect.Field<ComponentRecipe>(gpa, "selected");
                recipe.Constituents.Add(new ComponentRecipeConstituent { Name = "methane", ContentFraction = 0.9f });
                recipe.Constituents.Add(new ComponentRecipeConstituent { Name = "ethane", ContentFraction = 0.1f });
                Reflect.Call(gpa, "dataGridView1_CellValueChanged", null, null);

                Assert.Equal("1.00000", Result(gpa, "Fraction Total"));
                Assert.Equal(recipe.MolarMass.ToString("F5"), Result(gpa, GPA2145_Tables.GetColumnText(GPA2145_Tables.TableUnits.FPS, 2)));
                Assert.Equal(0.9 * 16.0425 + 0.1 * 30.069, recipe.MolarMass, 4);

                // Clearing leaves the results empty; selecting again binds the grid to the recipe.
                Reflect.Call(gpa, "setSelected", new object[] { null });
                Assert.Empty(Reflect.Field<ListView>(gpa, "listView1").Items);
                Reflect.Call(gpa, "setSelected", recipe);
                DataGridView grid = Reflect.Field<DataGridView>(gpa, "dataGridView1");
                Assert.Same(recipe.Constituents, Reflect.Field<BindingSource>(gpa, "bindingSource1").DataSource);
                Assert.Equal(2, grid.Rows.Count - (grid.AllowUserToAddRows ? 1 : 0));
                Assert.Equal("1.00000", Result(gpa, "Fraction Total"));
            }
            GPA2145_Tables.CustomCompounds.Clear();
        }
    }

    /// <summary>
    /// The language editor writes its language file in the program's file format and reads it
    /// back.
    /// </summary>
    [Collection("WinForms")]
    public class FormLanguageEditorTests
    {
        [Fact]
        public void SavedLanguageFileLoadsBackWithItsTitle()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lng");
            try
            {
                Language.Initialize(null, "1.0");
                FormLanguageEditor editor = new FormLanguageEditor();
                using (Form host = Reflect.Host(editor, 800, 600))
                {
                    // The editor starts empty; Default fills it with the built-in texts.
                    Reflect.Call(editor, "toolStripButtonDefaut_Click", null, EventArgs.Empty);
                    Reflect.Field<ToolStripTextBox>(editor, "toolStripTextBoxTitle").Text = "Test Language";
                    Reflect.Call(editor, "save", file);
                }
                Assert.True(new FileInfo(file).Length > 0);

                FormLanguageEditor reader = new FormLanguageEditor();
                using (Form host = Reflect.Host(reader, 800, 600))
                {
                    Reflect.Call(reader, "load", file);
                    Assert.Equal("Test Language", Reflect.Field<ToolStripTextBox>(reader, "toolStripTextBoxTitle").Text);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The file is not plain text: the saved bytes differ from the collection's own bytes, and
        /// a missing file loads as nothing.
        /// </summary>
        [Fact]
        public void LanguageFileIsEncodedAndAMissingFileGivesNothing()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lng");
            try
            {
                byte[] plain = System.Text.Encoding.Unicode.GetBytes("Language entries");
                Mangle.SaveEncrypted(file, new MemoryStream(plain));
                Assert.NotEqual(plain, File.ReadAllBytes(file));
                Assert.Equal(plain, Mangle.LoadEncrypted(file).ToArray());
            }
            finally
            {
                File.Delete(file);
            }
            Assert.Null(Mangle.LoadEncrypted(file));
        }
    }

    /// <summary>
    /// The register dialog of a poll's register: a numeric register is edited in the text box, a
    /// coil in the on/off list.
    /// </summary>
    [Collection("WinForms")]
    public class FormDialogModbusRegisterTests
    {
        [Fact]
        public void NumericRegisterIsEditedAsTextAndCoilAsOnOff()
        {
            IDeviceApplication iApp = Mibedor.Devices.Hardware.Service.CreateApplication(Mibedor.Devices.Hardware.Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE));
            IModbusRead poll = (IModbusRead)((IModbusMasterRead)iApp[SectionCode.Setup_Master_Polls]).Polls.Add();
            poll.Protocol = edbProtocolType.Modicon32;
            poll.FirstRegister = 40001;
            foreach (edbDataTypeCode typ in new[] { edbDataTypeCode.Int16, edbDataTypeCode.UInt32, edbDataTypeCode.Float })
            {
                poll.Array[0].RegisterDataType = typ;
                Assert.Equal(typ, poll.Array[0].RegisterDataType);
                using (FormDialogModbusRegister form = new FormDialogModbusRegister(0, poll.Array[0], false, "1234"))
                {
                    form.Show();
                    Assert.True(Reflect.Field<TextBox>(form, "textBox1").Visible);
                    Assert.False(Reflect.Field<ComboBox>(form, "comboBox1").Visible);
                }
            }

            poll.FirstRegister = 1;
            Assert.Equal(edbDataTypeCode.Bit0, poll.Array[0].RegisterDataType);
            using (FormDialogModbusRegister form = new FormDialogModbusRegister(0, poll.Array[0], true, "True"))
            {
                form.Show();
                Assert.False(Reflect.Field<TextBox>(form, "textBox1").Visible);
                Assert.True(Reflect.Field<ComboBox>(form, "comboBox1").Visible);
            }
        }

        /// <summary>
        /// A coil's dialog opens on its present state, so OK alone leaves the coil as it is.
        /// </summary>
        [Fact]
        public void CoilDialogOpensOnTheCoilsState()
        {
            Language.Initialize(null, "1.0");
            IDeviceApplication iApp = Mibedor.Devices.Hardware.Service.CreateApplication(Mibedor.Devices.Hardware.Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE));
            IModbusRead poll = (IModbusRead)((IModbusMasterRead)iApp[SectionCode.Setup_Master_Polls]).Polls.Add();
            poll.Protocol = edbProtocolType.Modicon32;
            poll.FirstRegister = 1;
            foreach (bool on in new[] { true, false })
                using (FormDialogModbusRegister form = new FormDialogModbusRegister(0, poll.Array[0], on, ""))
                    Assert.Equal(on ? "Energized" : "De-Energized", Reflect.Field<ComboBox>(form, "comboBox1").Text);
        }
    }

    /// <summary>
    /// The serial ports page of a loaded configuration.
    /// </summary>
    [Collection("WinForms")]
    public class FormSerialPortsTests
    {
        /// <summary>
        /// A port name typed but not yet committed stays when another section changes; a change
        /// to the ports still shows the ports as the device holds them.
        /// </summary>
        [Fact]
        public void PendingPortEditStaysWhenAnotherSectionChanges()
        {
            ViewSystemScreensTests.UseProgramTypes();
            IDeviceApplication iApp = Mibedor.Devices.Hardware.Service.CreateApplication(Mibedor.Devices.Hardware.Service.ProductList.First(d => d.DeviceLink.Class == DeviceClass.ClassE && d.Major >= 4));
            iApp.EndAppUpdate();
            BasketDevice basket = new BasketDevice(iApp, "test", 150, 100, 100);
            using (Form host = Reflect.Host(basket, 1000, 700))
            {
                basket.ContentsLoad();
                FormSerialPorts page = (FormSerialPorts)ViewSystem.LoadViewer(basket, SectionCode.Setup_Serial_Port);
                Func<TextBox> name = () => Reflect.Field<TextBox>(Reflect.Field<TabControl>(page, "tabControl1").TabPages[0].Controls[0], "textBoxPortName");
                name().Text = "Edited";
                iApp.Update(iApp[SectionCode.Setup_Alarms]);
                Assert.Equal("Edited", name().Text);
                iApp.Update(iApp[SectionCode.Setup_Serial_Port]);
                Assert.NotEqual("Edited", name().Text);
            }
        }
    }

    /// <summary>
    /// The chart recorder: an analysis fed with a simulated peak is charted through the Direct3D
    /// stand-in, and the chart reads the peak back.
    /// </summary>
    [Collection("WinForms")]
    public class ChartRecorderTests
    {
        [Fact]
        public void SimulatedPeakIsChartedAndFound()
        {
            IDeviceApplication iApp = Hybrid.CreateTestApp();
            ChartRecorder recorder = new ChartRecorder(iApp);
            ChartRecorder.AnalysisCycle cycle = new ChartRecorder.AnalysisCycle(recorder, new AnalysisReportGroup(iApp), 0);
            // A triangular peak of 2000 counts at sample 300, on a base line of 100.
            for (int i = 0; i < 600; i++)
                cycle.AddSample(100 + Math.Max(0, 2000 - Math.Abs(i - 300) * 20), 0);
            cycle.EndUpdate();

            View3DX viewer = new View3DX();
            using (Form host = Reflect.Host(viewer, 640, 480))
            {
                Object3DXContext context = new Object3DXContext("Chart", viewer);
                viewer.Context = context;
                Chart3DXAnalysis analysis = new Chart3DXAnalysis(context, cycle, 0xFF0000);
                Chart3DXTrace trace = analysis.GetTrace(false, 0);
                trace.Render(false, false);
                trace.Render(false, true);
                context.Render();

                ChartRecorder.AnalysisCycle.ISampleTrace source = cycle[0];
                Assert.Equal(source.ConvertRaw(2100), trace.Maximum, 3);
                Assert.Equal(source.ConvertRaw(100), trace.Minimum, 3);
                // The filtered curve rises above the base line around the peak, and never above
                // the raw peak.
                float peakSecond = 300 * source.SecondsPerSample;
                float top = analysis.GetMaximumY(peakSecond - 1, peakSecond + 1);
                Assert.True(top > source.ConvertRaw(100));
                Assert.True(top <= source.ConvertRaw(2100) + 0.001f);
            }
        }

        [Fact]
        public void SavedChartKeepsTheCustomerData()
        {
            Mibedor.Devices.Hardware.Service.Initialize();
            IDeviceApplication iApp = null;
            foreach (Mibedor.Devices.Hardware.Discovery d in Mibedor.Devices.Hardware.Service.ProductList)
                if ((iApp = Mibedor.Devices.Hardware.Service.CreateApplication(d)) != null) break;
            iApp.EndAppUpdate();
            iApp.CustomerData.Name = "North Station";
            iApp.CustomerData.Desc = "Meter run 2";
            MemoryStream saved = new MemoryStream();
            new ChartRecorder(iApp).Save(saved);

            saved.Position = 0;
            ChartRecorder loaded = new ChartRecorder(null, "chart", saved, null, null);

            Assert.Equal("North Station", loaded.IAppEnv.CustomerData.Name);
            Assert.Equal("Meter run 2", loaded.IAppEnv.CustomerData.Desc);
        }
    }

    /// <summary>
    /// The report view lays out a report the test writes, and a longer report scrolls further.
    /// </summary>
    [Collection("WinForms")]
    public class ReportViewTests
    {
        static ReportDocument Report(int lines)
        {
            ReportDocument doc = new ReportDocument();
            doc.Title = new string[] { "Calibration", "Test Device" };
            doc.Info = new List<string>();
            doc.Objects = new List<object>();
            doc.AddAreaHeader("Results");
            for (int i = 0; i < lines; i++)
                doc.Info.Add(string.Format("Component {0}    {1:F3}", i, i * 0.125));
            return doc;
        }

        [Fact]
        public void ReportIsLaidOutAndLongerReportIsTaller()
        {
            UserControlScrollableReportView view = new UserControlScrollableReportView();
            using (Form host = Reflect.Host(view, 600, 400))
            {
                ReportDocument shortDoc = Report(5);
                view.Value = shortDoc;
                Assert.Same(shortDoc, view.Value);
                int shortHeight = view.Format.Height;
                Assert.True(shortHeight > 0);

                view.Value = Report(50);
                Assert.True(view.Format.Height > shortHeight);

                view.Value = null;
                Assert.Null(view.Value);
            }
        }

        /// <summary>
        /// A report that pushes a font of fractional size lays out under a culture that writes
        /// decimals with a comma.
        /// </summary>
        [Fact]
        public void FractionalFontLaysOutUnderCommaCulture()
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            UserControlScrollableReportView view = new UserControlScrollableReportView();
            using (Form host = Reflect.Host(view, 600, 400))
            {
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                    ReportDocument doc = Report(1);
                    doc.PushFont(new Mibedor.Devices.Drawing.Font("Arial", 9.25f, "Bold", -16777216));
                    doc.Info.Add("Subtitle");
                    doc.PopFont();
                    view.Value = doc;

                    Assert.True(view.Format.Height > 0);
                }
                finally
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// An area break right after a grid's rows still starts the next area.
        /// </summary>
        [Fact]
        public void AreaBreakAfterGridRowsIsKept()
        {
            UserControlScrollableReportView view = new UserControlScrollableReportView();
            using (Form host = Reflect.Host(view, 600, 400))
            {
                ReportDocument doc = Report(0);
                doc.AddGridHeader("Component\tValue");
                doc.Info.Add("Methane\t1.000");
                doc.Info.Add("Ethane\t2.000");
                doc.Info.Add(ReportDocument.AreaBreak);
                doc.Info.Add("Next area");
                view.Value = doc;

                Assert.True(view.Format.CalculateYAtAreaBreak(0) > 0);
            }
        }

        /// <summary>
        /// A page too short for even one grid row still ends pagination, one row a page.
        /// </summary>
        [Fact]
        public void PageShorterThanAGridRowStillPaginates()
        {
            UserControlScrollableReportView view = new UserControlScrollableReportView();
            using (Form host = Reflect.Host(view, 600, 400))
            using (Bitmap bmp = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                ReportDocument doc = Report(0);
                doc.Info.Add("Analysis");
                doc.AddGridHeader("Component\tValue");
                for (int i = 0; i < 3; i++)
                    doc.Info.Add(string.Format("C{0}\t{1}", i, i));
                doc.AddGridTerminator();
                view.Value = doc;

                System.Threading.Tasks.Task<int> pages = System.Threading.Tasks.Task.Run(() => view.Format.Paginate1(g, 1f));
                Assert.True(pages.Wait(TimeSpan.FromSeconds(10)));
                Assert.True(pages.Result >= 3);
            }
        }
    }
}
