using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Desktop
{
    /// <summary>
    /// Help ▸ About: the program's title, version, copyright and the loaded device libraries,
    /// read from the assemblies.
    /// </summary>
    internal class AboutBox : Form
    {
        public AboutBox()
        {
            Assembly program = Assembly.GetExecutingAssembly();
            AssemblyName programName = program.GetName();

            Text = "About";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 220);

            Label labelInfo = new Label();
            labelInfo.Dock = DockStyle.Fill;
            labelInfo.Padding = new Padding(12);
            labelInfo.Text = string.Format("{0}\r\nVersion {1}\r\n{2}\r\n\r\nDevice library: {3} {4}",
                _attribute<AssemblyProductAttribute>(program, a => a.Product, programName.Name),
                programName.Version,
                _attribute<AssemblyCopyrightAttribute>(program, a => a.Copyright, string.Empty),
                typeof(Mibedor.Devices.IDeviceApplication).Assembly.GetName().Name,
                typeof(Mibedor.Devices.IDeviceApplication).Assembly.GetName().Version);

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.Dock = DockStyle.Bottom;
            buttonOK.DialogResult = DialogResult.OK;
            // DialogResult closes the form when it is shown with ShowDialog; the Click handler
            // closes it as well when it is shown modeless.
            buttonOK.Click += (s, e) => Close();
            // Enter presses OK.
            AcceptButton = buttonOK;

            Controls.Add(labelInfo);
            // Added after the label, the button is docked first, so the filled label takes the
            // space above it.
            Controls.Add(buttonOK);
        }

        private static string _attribute<T>(Assembly asm, Func<T, string> value, string fallback) where T : Attribute
        {
            T attr = Attribute.GetCustomAttribute(asm, typeof(T)) as T;
            // An attribute with an empty value counts as missing and yields the fallback.
            return (attr != null && !string.IsNullOrEmpty(value(attr))) ? value(attr) : fallback;
        }
    }
}
