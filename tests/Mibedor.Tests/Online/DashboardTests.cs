using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mibedor.Devices;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC.Decorations.Geometrics;
using Mibedor.ICE.MFC.Desktop;
using Mibedor.Tests.UI;
using Xunit;
using Session = Mibedor.Tests.Online.RecordsTests.Session;

namespace Mibedor.Tests.Online
{
    /// <summary>
    /// The dashboards' live values: the device tree's dashboard, shown while connected to the
    /// device stand-in, polls the device and its gauges show what the device reports.
    /// </summary>
    [Collection("WinForms")]
    public class DashboardTests : IDisposable
    {
        private const int Wait = 20000;

        private Session session;
        private Form host;
        private BasketDevice basket;

        public void Dispose()
        {
            // The device page closes as the program closes it: its pages stop polling.
            basket?.OnShutdown();
            session?.App.RemoveCoreDataListener(null);
            if (host != null) { host.Close(); host.Dispose(); }
            session?.Dispose();
        }

        /// <summary>
        /// Class E System I/O panel: the values of an analog input and an analog output the
        /// device reports move the input's gauge and the output's bar.
        /// </summary>
        [Fact]
        public void AnalogGaugesShowTheDeviceValues()
        {
            session = new Session(DeviceClass.ClassE);
            Control io = _dashboardPanel("UserControlIO");
            DeviceGaugeRound gauge = (DeviceGaugeRound)_get(io, "deviceGaugeRound2");
            DeviceAnalogIOX bar = (DeviceAnalogIOX)_get(io, "deviceAnalogIO1");

            IDeviceSection results = session.StandIn.Image.App[SectionCode.Results_Core_System];
            _set(_get(((ICoreResults)results).AIs[1], "scaledOutput"), 42.5f);
            _set(_get(((ICoreResults)results).AOs[0], "scaledOutput"), 12f);
            _store(results);
            _pumpUntil(() => gauge.Value == 42.5f && bar.Value == 12f, () => "gauge at " + gauge.Value + ", bar at " + bar.Value);
        }

        /// <summary>
        /// Class F dashboard: the H2S page of an H2S module card, installed after a valve driver
        /// card, shows the reading of its first sensor as the device reports it.
        /// </summary>
        [Fact]
        public void H2SSensorGaugeShowsTheDeviceReading()
        {
            session = new Session(DeviceClass.ClassF, app =>
            {
                IAcanthaIOCards cards = (IAcanthaIOCards)app[SectionCode.Setup_IOChannels];
                cards.AddCard(edbCardType.ValveDriver);
                cards.AddCard(edbCardType.H2SModule);
            });
            Control module = _dashboardPanel("UserControlIOResH2SModule");
            DeviceGaugeRound gauge = (DeviceGaugeRound)_get(_get(module, "userControlIOResH2SSensor1"), "deviceGaugeRound1");

            IDeviceSection data = session.StandIn.Image.App[SectionCode.Results_IOChannels];
            object sensor = _get(((Mibedor.Devices.Hardware.ClassF.HybridX.IOCardsData)data)[1], "Sensor1");
            _set(_get(_get(sensor, "Stats"), "scaledReading"), 7.25f);
            _store(data);
            _pumpUntil(() => gauge.Value == 7.25f, () => "gauge at " + gauge.Value);
        }

        #region Helpers

        /// <summary>The device tree's dashboard of the application, shown; its panel of the given type.</summary>
        private Control _dashboardPanel(string panelType)
        {
            ViewSystemScreensTests.UseProgramTypes();
            basket = new BasketDevice(session.App, "test", 150, 100, 100);
            host = new Form { ClientSize = new Size(1200, 800) };
            basket.Dock = DockStyle.Fill;
            host.Controls.Add(basket);
            host.Show();
            Application.DoEvents();
            basket.ShowWindow(SectionCode.Results_Core_System);
            Application.DoEvents();
            return _all(basket).First(c => c.GetType().Name == panelType);
        }

        /// <summary>Stores a section of the stand-in's application in its memory, as the analyzer updates it.</summary>
        private void _store(IDeviceSection section)
        {
            MemoryStream ms = new MemoryStream();
            section.Write(ms);
            byte[] data = ms.ToArray();
            uint key = (section.NativeCode << 25) | (section.BaseKey & 0x1FFFFFF);
            byte[] rq = new byte[9 + data.Length];
            rq[0] = 0xFF; rq[1] = 9;
            rq[2] = (byte)(key >> 24); rq[3] = (byte)(key >> 16); rq[4] = (byte)(key >> 8); rq[5] = (byte)key;
            rq[6] = (byte)(data.Length >> 8); rq[7] = (byte)data.Length; rq[8] = 1;
            data.CopyTo(rq, 9);
            Assert.Equal(0, session.StandIn.Image.Answer(rq, rq.Length)[1] & 0x80);
        }

        /// <summary>Sets the value of a device field (a DT value).</summary>
        private static void _set(object dt, object value)
        {
            dt.GetType().GetProperty("Value").SetValue(dt, value);
        }

        private void _pumpUntil(Func<bool> done, Func<string> state = null)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < Wait, "not done within the test's wait" + (state != null ? ": " + state() : ""));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>A field or property of the object, public or not, looked up the class chain.</summary>
        private static object _get(object obj, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, all | BindingFlags.DeclaredOnly);
                if (fi != null) return fi.GetValue(obj);
                PropertyInfo pi = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
                if (pi != null) return pi.GetValue(obj);
            }
            throw new MissingMemberException(obj.GetType().Name, name);
        }

        private static IEnumerable<Control> _all(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in _all(c)) yield return d;
            }
        }

        #endregion
    }
}
