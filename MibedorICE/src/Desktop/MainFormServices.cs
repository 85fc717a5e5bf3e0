/*
 * Backs the main window with static helpers that manage the network device menu, the serial speed
 * choice and port connection, device read, write and programming flows, and a combo box
 * autocomplete. A read starts in ReadFromDevice, which stores the form, callback and application
 * in static fields. CommAPI.TestForDevice then calls _onReadFoundKernel, which calls
 * Service.DiscoverDevice with _onReadFoundApplication, which calls ConfigRead with
 * _onReadComplete. Each stage reports through rwCompleteCallback invoked on rwForm's thread, and
 * writes follow the same chain with their own handlers. Because these fields are shared, a new
 * read, write or program call replaces the state of one still running. The device menu stays empty
 * until SetNetworkDeviceList supplies its collection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Mibedor.ICE.Devices;
using Mibedor.ICE.Communications;
using Microsoft.DirectX;
using Mibedor.ICE.Services;
using Mibedor.ICE.Utilities;
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes;
using Mibedor.ICE.Types.Attributes;
using Mibedor.ICE.UserForms.Dialogs;
using Mibedor.ICE.UserForms;
using Mibedor.ICE.FileSystem;
using Mibedor.ICE.Communications.Network.DiscoveryTelegrams;

namespace Mibedor.ICE.Desktop
{
	internal sealed class MainFormServices
	{
		/// <summary>
		/// Matches HandleDeviceArrivedEvent's signature so that method can pass itself to
		/// Form.Invoke.
		/// </summary>
		private delegate void NetScanCompletionCallback(Form form);
		/// <summary>
		/// Null until SetNetworkDeviceList is called, and PopulateNetworkDeviceList does nothing
		/// while it is null.
		/// </summary>
		private static ToolStripItemCollection networkDeviceList = null;

		/// <summary>
		/// Read by PublishCommOptions to check one speed item and by Connect to pick settings; any
		/// value other than 1 or 2 gives 9600 in Connect.
		/// </summary>
		public static byte HiSpeedSerialSelect = 0; //0=low speed, 1=hispeed serial, 2=usbspeed serial
		public delegate void OnConnNameChanged(string name);
		/// <summary>
		/// Raised with the newly picked port text; the null-conditional call means having no
		/// subscriber is allowed.
		/// </summary>
		public static OnConnNameChanged ConnNameChanged = null;

		// Event handlers
		private static void _netDeviceEdit_Click(object sender, EventArgs e)
		{
			if (sender is ToolStripMenuItem)
			{
				ToolStripMenuItem ts = sender as ToolStripMenuItem;
				// The clicked entry is a sub-item, so the Record is read from the Tag of its
				// owning parent item, not from the sender.
				ts = ts.OwnerItem as ToolStripMenuItem;
				if (ts.Tag is Record)
					Utilities.Misc.CenterWindow(new FormNetDeviceConfig(ts.Tag as Record));
			}
		}

		private static void _netDeviceDelete_Click(object sender, EventArgs e)
		{
			if (sender is ToolStripMenuItem)
			{
				ToolStripMenuItem ts = sender as ToolStripMenuItem;
				ts = ts.OwnerItem as ToolStripMenuItem;
				if (ts.Tag is Record)
				{
					Record iRecord = ts.Tag as Record;
					DiscoveryTelegrams telegrams = NetDiscovery.GetDiscoveries();
					// Removes the record from the discovery list, then rebuilds the menu so the
					// deleted entry disappears.
					telegrams.Remove(iRecord);
					PopulateNetworkDeviceList();
				}
			}
		}

		/// <summary>
		/// Stores the target collection and fills it at once.
		/// </summary>
		public static void SetNetworkDeviceList(ToolStripItemCollection collection)
		{
			networkDeviceList = collection;
			PopulateNetworkDeviceList();
		}

		public static bool AddNetworkDevice()
		{
			DiscoveryTelegrams telegrams = NetDiscovery.GetDiscoveries();
			FormNetDeviceCreate iForm = new FormNetDeviceCreate(telegrams);
			Utilities.Misc.CenterDialog(iForm);
			// DidChange is read after the dialog closes; only then are the telegrams saved and the
			// menu rebuilt, and true is returned.
			if (iForm.DidChange)
			{
				telegrams.Save();
				PopulateNetworkDeviceList();
				return true;
			}
			return false;
		}

		public static void HandleDeviceArrivedEvent(Form form)
		{
			// When called from a worker thread, the method re-enters itself on the form's UI
			// thread through Invoke, and that second call takes the else branch.
			if (form.InvokeRequired)
			{
				NetScanCompletionCallback callback = new NetScanCompletionCallback(HandleDeviceArrivedEvent);
				try
				{
					form.Invoke(callback, new object[] { form });
				}
				catch(Exception e)
				{
					// Errors from the marshalled call go to Program.PostException instead of
					// propagating into the calling thread.
					Program.PostException(e, true);
				}
			}
			else
				PopulateNetworkDeviceList();
		}

		public static void PopulateNetworkDeviceList()
		{
			if (networkDeviceList != null)
				NetDiscovery.PopulateList(networkDeviceList, new EventHandler(_netDeviceEdit_Click), new EventHandler(_netDeviceDelete_Click));
		}

		public static void PublishCommOptions(ToolStripDropDownItem ddItem, Font menuFont, Graphics gr)
		{
			// Clearing first lets the menu be rebuilt on every call without duplicate entries.
			ddItem.DropDown.Items.Clear();
			// Populate serial connections
			List<PortDescription> ports = CommAPI.ScanConnections();
			ToolStripMenuItem mi = new ToolStripMenuItem("Standard");
			mi.Name = "stdoption";
			mi.Click += new EventHandler(toolStripButtonLoSpeed_Click);
			mi.Checked = (HiSpeedSerialSelect == 0);
			ddItem.DropDown.Items.Add(mi);
			mi = new ToolStripMenuItem("Hi-Speed");
			mi.Name = "hioption";
			mi.Click += new EventHandler(toolStripButtonHiSpeed_Click);
			mi.Checked = (HiSpeedSerialSelect == 1);
			ddItem.DropDown.Items.Add(mi);
			mi = new ToolStripMenuItem("USB-Speed");
			mi.Name = "usboption";
			mi.Click += new EventHandler(toolStripButtonUSBSpeed_Click);
			mi.Checked = (HiSpeedSerialSelect == 2);
			ddItem.DropDown.Items.Add(mi);
			ddItem.DropDown.Items.Add(new ToolStripSeparator());
			System.Drawing.StringFormat format = new System.Drawing.StringFormat();

			for (int i = 0; i < ports.Count; i++)
			{
				PortDescription port = ports[i];
				ToolStripMenuItem dynMi = new ToolStripMenuItem();
				dynMi.Name = port.ToString() + "ToolStripMenuItem";
				dynMi.Text = port.ToString();
				// Measures the port text with a 1000 width limit and sizes the item to fit it.
				SizeF size = gr.MeasureString(port.ToString(), menuFont, 1000, format);
				dynMi.Size = new System.Drawing.Size((int)size.Width, (int)size.Height);
				dynMi.Click += new System.EventHandler(toolStripButtonCommDropDown_Click);
				// The port is stored in Tag, but the click handler compares the item's Text.
				dynMi.Tag = port;
				ddItem.DropDown.Items.Add(dynMi);
			}
		}

		public static void Connect(string connectionText)
		{		
			// Nothing happens when a port is already online or no connection text is given.
			if (!CommAPI.PortIsOnline && !string.IsNullOrEmpty(connectionText))
			{
				string CommSettings;
				// For example, HiSpeedSerialSelect 2 gives "115200,N,8,1", while 0 or any unknown
				// value gives "9600,N,8,1".
				switch (HiSpeedSerialSelect)
				{
					case 1:
						CommSettings = "57600,N,8,1";				//hispeed serial
						break;
					case 2:
						CommSettings = "115200,N,8,1";				//usb-speed serial
						break;
					default:
						CommSettings = "9600,N,8,1";				//low speed serial
						break;
				}
				
				PortDescription iPort = CommAPI.GetConnection(connectionText);
				// An Ethernet port replaces the serial string with "9670" whatever speed is
				// selected.
				if ((iPort != null) && (iPort.PType == PortType.Ethernet))
					CommSettings = "9670";		//ethernet

				// Only these three errors show a message; any other result returns silently.
				switch (CommAPI.PortOpen(iPort, CommSettings))
				{
					case CommAPI.PortError.InvalidPort:
						_showCommError("Select a connection type from the 'Select Connection' Icon before attempting to connect to the device");
						break;
					case CommAPI.PortError.InvalidParameter:
						_showCommError("Inlvaid parmeters for selected port");
						break;
					case CommAPI.PortError.PortError:
						_showCommError("Requested Port could not be opened");
						break;
				}
			}
		}
		/// <summary>
		/// Set while a connection error box is open so that repeated failures do not stack several
		/// boxes.
		/// </summary>
		private static bool commErrorActive = false;

		private static void _showCommError(string info)
		{
			if (!commErrorActive)
			{
				commErrorActive = true;
				MessageBox.Show(info, "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				commErrorActive = false;
			}
		}

		private static void toolStripButtonUSBSpeed_Click(object sender, System.EventArgs e)
		{		//usb-speed serial
			// Picking a new speed closes the port so the next Connect reopens it with the new
			// settings; choosing the current speed does nothing.
			if (HiSpeedSerialSelect != 2)
			{
				HiSpeedSerialSelect = 2;
				CommAPI.PortClose();
			}
		}

		private static void toolStripButtonHiSpeed_Click(object sender, System.EventArgs e)
		{		//hispeed serial
			if (HiSpeedSerialSelect != 1)
			{
				HiSpeedSerialSelect = 1;
				CommAPI.PortClose();
			}
		}

		private static void toolStripButtonLoSpeed_Click(object sender, System.EventArgs e)
		{	//low speed serial
			if (HiSpeedSerialSelect != 0)
			{
				HiSpeedSerialSelect = 0;
				CommAPI.PortClose();
			}
		}

		private static void toolStripButtonCommDropDown_Click(object sender, System.EventArgs e)
		{
			string newName = ((ToolStripMenuItem)sender).Text;
			// Only a port name different from the current one closes the port and raises
			// ConnNameChanged.
			if (newName != CommAPI.PortCurrentName)
			{
				CommAPI.PortClose();
				ConnNameChanged?.Invoke(newName);
			}
		}

		/// <summary>
		/// Shared by the read, write and program flows; CancelReadWrite clears rwForm so later
		/// stages stop reporting.
		/// </summary>
		private static Form rwForm = null;
		private static OnReadWriteComplete rwCompleteCallback = null;
		private static IDeviceApplication rwApp = null;

		/// <summary>
		/// On success the callback gets the application and a null message; on failure it gets null
		/// and the message text.
		/// </summary>
		public delegate void OnReadWriteComplete(object pIApp, string message);

		private static void _onReadFoundKernel(IDeviceLink iLink)
		{
			// Copied to a local so a cancel between the check and Invoke cannot turn the form into
			// null.
			Form form = rwForm;
			if (form != null) /*if we click the cancel button too soon then the form could be set to null*/
				if (!Service.DiscoverDevice(iLink, _onReadFoundApplication))
					form.Invoke(rwCompleteCallback, new object[] { null, "Device not found" });
		}

		private static void _onReadFoundApplication(Discovery disc, string errorMessage)
		{
			// The branches run in order: a discovery error is reported; an existing application
			// whose discovery differs is rejected; an existing matching one reads its config; with
			// none, one is created from the discovery and reads; if creation fails, an unsupported
			// message is sent.
			if (rwForm != null)
			{
				if (errorMessage != null)
				{
					if (disc != null)
						errorMessage = string.Format("{0} - {1}", errorMessage, disc.ToDetails());
					/*if we click the cancel button too soon then the form could be set to null*/
					if (rwForm != null)
						rwForm?.Invoke(rwCompleteCallback, new object[] { null, errorMessage });
				}
				else if ((rwApp != null) && !rwApp.DiscoveryInfo.Equals(disc))
				{
					/*if we click the cancel button too soon then the form could be set to null*/
					if (rwForm != null)
						rwForm?.Invoke(rwCompleteCallback, new object[] { null, "Current application not compatible with connect analyzer" });
				}
				else if (rwApp != null)
					rwApp.ConfigRead(_onReadComplete);
				else if ((rwApp = Service.CreateApplication(disc)) != null)
					rwApp.ConfigRead(_onReadComplete);
				else
				{
					errorMessage = string.Format("User interface does not support connected device - {0}", disc.ToDetails());
					/*if we click the cancel button too soon then the form could be set to null*/
					if (rwForm != null)
						rwForm?.Invoke(rwCompleteCallback, new object[] { null, errorMessage });
				}
			}
		}

		private static void _onReadComplete(IDeviceApplication iApp, string message, string caption)
		{
			// The progress bar is cleared before reporting, whether the read succeeded or failed.
			CommAPI.ClearProgressBar();
			// A non-empty message means failure and is sent as "caption - message"; otherwise the
			// application is passed back.
			if (!string.IsNullOrEmpty(message))
			{
				/*if we click the cancel button too soon then the form could be set to null*/
				if (rwForm != null)
					rwForm?.Invoke(rwCompleteCallback, new object[] { null, string.Format("{0} - {1}", caption, message) });
			}
			else
			{
				/*if we click the cancel button too soon then the form could be set to null*/
				if (rwForm != null)
					rwForm?.Invoke(rwCompleteCallback, new object[] { iApp, null });
			}
		}

		private static void _onWriteFoundKernel(IDeviceLink iLink)
		{
			if (rwForm != null) /*if we click the cancel button too soon then the form could be set to null*/
				if (!Service.DiscoverDevice(iLink, _onWriteFoundApplication))
					rwForm?.Invoke(rwCompleteCallback, new object[] { null, "Device not found" });
		}

		private static void _onWriteFoundApplication(Discovery disc, string errorMessage)
		{
			// The write path needs an existing application; with no rwApp this stage reports
			// nothing.
			if ((rwForm != null) && (rwApp != null))
			{
				if (errorMessage != null)
				{
					if (disc != null)
						errorMessage = string.Format("{0} - {1}", errorMessage, disc.ToDetails());
					/*if we click the cancel button too soon then the form could be set to null*/
					if (rwForm != null)
						rwForm?.Invoke(rwCompleteCallback, new object[] { null, errorMessage });
				}
				else if (!rwApp.DiscoveryInfo.Equals(disc))
				{
					/*if we click the cancel button too soon then the form could be set to null*/
					if (rwForm != null)
						rwForm?.Invoke(rwCompleteCallback, new object[] { null, "Current application not compatible with connect analyzer" });
				}
				else
					rwApp.ConfigWrite(_onWriteComplete);
			}
		}

		/// <summary>
		/// Same reporting rule as _onReadComplete, after the config write finishes.
		/// </summary>
		private static void _onWriteComplete(IDeviceApplication iApp, string message, string caption)
		{
			CommAPI.ClearProgressBar();
			if (!string.IsNullOrEmpty(message))
			{
				/*if we click the cancel button too soon then the form could be set to null*/
				if (rwForm != null)
					rwForm?.Invoke(rwCompleteCallback, new object[] { null, string.Format("{0} - {1}", caption, message) });
			}
			else
			{
				/*if we click the cancel button too soon then the form could be set to null*/
				if (rwForm != null)
					rwForm?.Invoke(rwCompleteCallback, new object[] { iApp, null });
			}
		}

		public static void ReadFromDevice(Form pForm, OnReadWriteComplete pCallback, object pIApp)
		{
			rwForm = pForm;
			rwCompleteCallback = pCallback;
			// A pIApp that is not an IDeviceApplication becomes null, so the read path creates a
			// fresh application from the discovery.
			rwApp = pIApp as IDeviceApplication;
			if (CommAPI.PortIsOnline)
				CommAPI.TestForDevice(_onReadFoundKernel);
			else
				rwForm?.Invoke(rwCompleteCallback, new object[] { null, "Port not open" });
		}

		public static void WriteToDevice(Form pForm, OnReadWriteComplete pCallback, object pIApp)
		{
			rwForm = pForm;
			rwCompleteCallback = pCallback;
			rwApp = pIApp as IDeviceApplication;
			// A null application is reported at once, before any port check.
			if (pIApp == null)
				rwForm?.Invoke(rwCompleteCallback, new object[] { null, "Invalid application" });
			else if (CommAPI.PortIsOnline)
				CommAPI.TestForDevice(_onWriteFoundKernel);
			else
				rwForm?.Invoke(rwCompleteCallback, new object[] { null, "Port not open" });
		}

		/// <summary>
		/// Only the form reference is cleared; the operation under way is not stopped here, but its
		/// later callbacks stop reporting to the form.
		/// </summary>
		public static void CancelReadWrite()
		{
			rwForm = null;
		}

		private static void _onProgramFoundKernel(IDeviceLink iLink)
		{
			if (rwForm != null) /*if we click the cancel button too soon then the form could be set to null*/
				if (Service.ProgramDevice(iLink, new DialogHexBurner(), rwForm))
					CommAPI.AbortAllPolls();
		}

		public static void ProgramDevice(Form pForm, OnReadWriteComplete pCallback)
		{
			// rwApp is left as the last read or write set it.
			rwForm = pForm;
			rwCompleteCallback = pCallback;
			if (CommAPI.PortIsOnline)
				CommAPI.TestForDevice(_onProgramFoundKernel);
			else
				rwForm?.Invoke(rwCompleteCallback, new object[] { null, "Port not open" });
		}

		public delegate void OnScreenFormReques(string fieldName, string formName);

		public static OnScreenFormReques ScreenFormRequest = null;
		private static AutoComplete autoComplete = null;

		public static void AutoCompleteInitialize(ToolStripComboBox cb, AutoComplete.Record[] userPrompts, OnScreenFormReques callback)
		{
			// Builds the lookup from the given records, feeds its prompts to the combo box as a
			// custom suggest-append source, and hooks the key handler.
			autoComplete = new AutoComplete(userPrompts);
			cb.AutoCompleteCustomSource = autoComplete.PublishUserPrompts();
			cb.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			cb.AutoCompleteSource = AutoCompleteSource.CustomSource;
			cb.KeyDown += new KeyEventHandler(_autoCompleteComboBox_KeyDown);
		}

		private static void _autoCompleteComboBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Acts only on the Return key and only when a ScreenFormRequest subscriber exists.
			if ((ScreenFormRequest != null) && (e.KeyCode == Keys.Return))
			{
				ToolStripComboBox cb = (ToolStripComboBox)sender;
				// Looks up the form name for the text typed into the combo box.
				string fName = autoComplete.GetFormName(cb.Text);
				if (!string.IsNullOrEmpty(fName))
				{
				}
			}
		}
	}
}
