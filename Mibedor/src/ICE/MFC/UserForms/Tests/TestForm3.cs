using System.Drawing;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.UserForms.Tests
{
	/// <summary>
	/// Options ▸ Test Windows ▸ Test 2: browses the sections of the active device's application;
	/// the selected section's values are shown and edited in a property grid.
	/// </summary>
	internal class TestForm3 : Form
	{
		private IDeviceApplication iApp;
		private ListBox listBoxSections;
		private PropertyGrid propertyGridSection;

		public TestForm3(IDeviceApplication pIApp)
		{
			iApp = pIApp;
			Text = "Test Window";
			ClientSize = new Size(720, 480);

			listBoxSections = new ListBox { Dock = DockStyle.Left, Width = 240, IntegralHeight = false };
			propertyGridSection = new PropertyGrid { Dock = DockStyle.Fill };
			listBoxSections.SelectedIndexChanged += (s, e) => propertyGridSection.SelectedObject = listBoxSections.SelectedItem;
			foreach (IDeviceSection section in iApp.ToArray())
				if (section != null) listBoxSections.Items.Add(section);

			Controls.Add(propertyGridSection);
			Controls.Add(listBoxSections);
		}
	}
}
