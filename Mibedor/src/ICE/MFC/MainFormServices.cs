/*
 * Static helpers behind the main window. They keep the network-device menu in step with the saved
 * discovery lists. They build the connection menus and open the chosen port with serial or
 * Ethernet arguments. They run device read, write and program requests as a chain of callbacks,
 * merge configuration sections between applications, and convert an old binary report layout file
 * into the new one. All state lives in static fields: the menu collection, the speed choice, the
 * last connection name, and the pending callback and application that every stage of the
 * read/write chain checks.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using Mibedor.ICE.MFC.Services;
using Mibedor.ICE.MFC.Desktop;

using Mibedor.Devices;
using Mibedor.Devices.Communications;
using Mibedor.Devices.Hardware;
using Mibedor.ICE.MFC.UserForms.Dialogs;
using Mibedor.ICE.MFC.UserForms.Decorations;
using static Mibedor.Devices.Communications.DiscoveryTelegrams;
using Control = System.Windows.Forms.Control;

namespace Mibedor.ICE.MFC
{
	internal sealed class MainFormServices
	{
		/// <summary>
		/// Menu collection the device entries are written into. It stays null until
		/// SetNetworkDeviceList runs, and while it is null PopulateNetworkDeviceList does nothing.
		/// </summary>
		private static ToolStripItemCollection networkDeviceList = null;
		
		/// <summary>
		/// HiSpeedSerialSelect = 0 for 9600 baud
		/// HiSpeedSerialSelect = 1 for 57600 baud
		/// HiSpeedSerialSelect = 2 for 115200 baud
		/// </summary>
		public static byte HiSpeedSerialSelect = 0;
		/// <summary>
		/// Called by ComOptionSelectionHandling and ReConnect with the chosen connection name.
		/// Those methods only close the port, so any reconnecting is left to the subscriber.
		/// </summary>
		public static OnConnNameChanged ConnNameChanged = null;
		/// <summary>
		/// Set only when a Button picks the connection, never by a menu item. ReConnect reads it
		/// and does nothing while it is null.
		/// </summary>
		public static string nameOfCurrOrLastConnection = null;

		/// <summary>
		/// Guards _showCommError so that an error raised while its message box is still open is
		/// dropped instead of stacking a second box.
		/// </summary>
		private static bool commErrorActive = false;

		/// <summary>
		/// The clicked Edit item sits in a device entry's submenu. Its OwnerItem is that device
		/// entry, and the entry's Tag holds the discovery record handed to the config window.
		/// </summary>
		private static void _netDeviceEdit_Click(object sender, EventArgs e)
		{
			if(sender is ToolStripMenuItem)
			{
				ToolStripMenuItem sourceTool = sender as ToolStripMenuItem;
				sourceTool = sourceTool.OwnerItem as ToolStripMenuItem;
				if(sourceTool.Tag is Mibedor.Devices.Communications.DiscoveryTelegrams.Record)
				{
					FormNetDeviceConfig form = new FormNetDeviceConfig(sourceTool.Tag as Mibedor.Devices.Communications.DiscoveryTelegrams.Record);
					// The window is modeless: edits kept with OK are saved to both list files and
					// the menu is rebuilt when it closes, as Delete does.
					form.FormClosed += (s, a) =>
					{
						if (form.DialogResult == DialogResult.OK)
						{
							// Both the scan list file and the user list file are rewritten from
							// the one shared discovery set.
							MFC.Services.NetDiscovery.GetDiscoveries().Save(FileSystem.GetStream(FileSystem.ScanNetworkListFilePath),
																			FileSystem.GetStream(FileSystem.UserNetworkListFilePath));
							PopulateNetworkDeviceList();
						}
					};
					Misc.CenterWindow(form);
				}
			}
		}

		/// <summary>
		/// Removes the record from the shared discovery set and drops its menu entry. It then
		/// rebuilds the menu and writes both list files from the updated set.
		/// </summary>
		private static void _netDeviceDelete_Click(object sender, EventArgs e)
		{
			if(sender is ToolStripMenuItem)
			{
				ToolStripMenuItem sourceTool = sender as ToolStripMenuItem;
				sourceTool = sourceTool.OwnerItem as ToolStripMenuItem;
				if (sourceTool.Tag is Mibedor.Devices.Communications.DiscoveryTelegrams.Record)
				{
					Mibedor.Devices.Communications.DiscoveryTelegrams.Record tag = sourceTool.Tag as Mibedor.Devices.Communications.DiscoveryTelegrams.Record;
					Mibedor.Devices.Communications.DiscoveryTelegrams discoveries = MFC.Services.NetDiscovery.GetDiscoveries();
					discoveries.Remove(tag);
					
					networkDeviceList.Remove(sourceTool);
					PopulateNetworkDeviceList();

					Mibedor.Devices.Communications.DiscoveryTelegrams defaultDiscoveries = new Mibedor.Devices.Communications.DiscoveryTelegrams(FileSystem.OpenStream(FileSystem.ScanNetworkListFilePath),
																								 FileSystem.OpenStream(FileSystem.UserNetworkListFilePath));
					
					discoveries.Save(FileSystem.GetStream(FileSystem.ScanNetworkListFilePath),
									 FileSystem.GetStream(FileSystem.UserNetworkListFilePath));

				}
			}
		}

		/// <summary>
		/// Call this once the menu exists. It stores the collection that every later rebuild writes
		/// into and fills it at once.
		/// </summary>
		public static void SetNetworkDeviceList(ToolStripItemCollection collection)
		{
			networkDeviceList = collection;
			PopulateNetworkDeviceList();
		}

		/// <summary>
		/// Opens the create dialog on the shared discovery set and checks DidChange as soon as
		/// CenterDialog returns. Only a change saves both lists and rebuilds the menu, and only
		/// then does it return true.
		/// </summary>
		public static bool AddNetworkDevice()
		{
			Mibedor.Devices.Communications.DiscoveryTelegrams discoveries = MFC.Services.NetDiscovery.GetDiscoveries();
			FormNetDeviceCreate form = new FormNetDeviceCreate(discoveries);
			Misc.CenterDialog(form);
			if(form.DidChange)
			{
				discoveries.Save(FileSystem.GetStream(FileSystem.ScanNetworkListFilePath),
								 FileSystem.GetStream(FileSystem.UserNetworkListFilePath));
				MainFormServices.PopulateNetworkDeviceList();
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// May be reached from a thread other than the form's. In that case it re-enters itself on
		/// the form's thread through Invoke, and any exception from that call goes to
		/// Program.PostException instead of the caller.
		/// </summary>
		public static void HandleDeviceArrivedEvent(Form form)
		{
			if(form.InvokeRequired)
			{
				NetScanCompletionCallback callback = new NetScanCompletionCallback(MainFormServices.HandleDeviceArrivedEvent);
				try
				{
					form.Invoke(callback, new object[]{form});
				}
				catch(Exception e)
				{
					Program.PostException(e, true);
				}			
			}
			else
				PopulateNetworkDeviceList();
		}

		public static void PopulateNetworkDeviceList()
		{
			if(networkDeviceList != null)
				Mibedor.ICE.MFC.Services.NetDiscovery.PopulateList(networkDeviceList, new EventHandler(_netDeviceEdit_Click), new EventHandler(_netDeviceDelete_Click));
		}

		/// <summary>
		/// Clears and refills the connection drop-down with three speed items, a separator, then
		/// one item for each port returned by CommAPI.ScanConnections. The speed item whose index
		/// equals HiSpeedSerialSelect is checked.
		/// </summary>
		public static void PublishCommOptions(ToolStripDropDownItem ddItem, Font menuFont, Graphics gr)
		{
			ddItem.DropDown.Items.Clear();
			
			//publish the serial options
			List<PortDescription> ports = CommAPI.ScanConnections();
			
			ToolStripMenuItem item = new ToolStripMenuItem("Standard");
			item.Name = "stdoption";
			item.Click += new EventHandler(toolStripButtonLoSpeed_Click);
			item.Checked = (HiSpeedSerialSelect == 0);
			ddItem.DropDown.Items.Add(item);
			item = new ToolStripMenuItem("Hi-Speed");
			item.Name = "hioption";
			item.Click += new EventHandler(toolStripButtonHiSpeed_Click);
			item.Checked = (HiSpeedSerialSelect == 1);
			ddItem.DropDown.Items.Add(item);
			item = new ToolStripMenuItem("USB-Speed");
			item.Name = "usboption";
			item.Click += new EventHandler(toolStripButtonUSBSpeed_Click);
			item.Checked = (HiSpeedSerialSelect == 2);
			ddItem.DropDown.Items.Add(item);
			ddItem.DropDown.Items.Add(new ToolStripSeparator());

			//publish the port options
			StringFormat sf = new StringFormat();
			for (int i = 0; i < ports.Count; i++)
			{
				PortDescription pd = ports[i];
				item = new ToolStripMenuItem();
				// Name and Text both come from pd.ToString(). That text is what
				// ComOptionSelectionHandling later passes on as the connection name.
				item.Name = pd.ToString()+"ToolStripMenuItem";
				item.Text = pd.ToString();
				// Measured with a layout width of 1000, so longer text is measured as wrapped. The
				// size is then truncated to whole pixels.
				SizeF sizef = gr.MeasureString(pd.ToString(), menuFont, 1000, sf);
				item.Size = new Size((int)sizef.Width, (int)sizef.Height);
				item.Click += new EventHandler(toolStripButtonCommDropDown_Click);
				// The PortDescription is kept in Tag, although the click handler reads only Text.
				item.Tag = pd;
				ddItem.DropDown.Items.Add(item);
			}
		}

		/// <summary>
		/// Same port list without the speed items or separator, for callers that connect with
		/// ConnectAbrev and its fixed rate.
		/// </summary>
		public static void PublishCommOptionsAbrev(ToolStripDropDownItem ddItem, Font menuFont, Graphics gr)
		{
			ddItem.DropDown.Items.Clear();

			//publish the port options
			List<PortDescription> ports = CommAPI.ScanConnections();
			StringFormat sf = new StringFormat();
			for (int i = 0; i < ports.Count; i++)
			{
				PortDescription pd = ports[i];
				ToolStripMenuItem item = new ToolStripMenuItem();
				item.Name = pd.ToString() + "ToolStripMenuItem";
				item.Text = pd.ToString();
				SizeF sizef = gr.MeasureString(pd.ToString(), menuFont, 1000, sf);
				item.Size = new Size((int)sizef.Width, (int)sizef.Height);
				item.Click += new EventHandler(toolStripButtonCommDropDown_Click);
				item.Tag = pd;
				ddItem.DropDown.Items.Add(item);
			}
		}

		/// <summary>
		/// Acts only when no port is online and the name is neither null nor empty. Otherwise it
		/// returns without a message.
		/// </summary>
		public static void Connect(string connectionText)
		{			
			if(!CommAPI.PortIsOnline && connectionText != null && connectionText != "")
			{
				string args;
				// Builds the serial argument string from the speed choice. Any value other than 1
				// or 2 falls to 9600; for example, a value of 5 gives "9600,N,8,1".
				switch (HiSpeedSerialSelect)
				{
					case 1: { args = "57600,N,8,1"; break; }
					case 2: { args = "115200,N,8,1"; break; }
					default: { args = "9600,N,8,1"; break; }
				}
				
				// For Ethernet connections the baud choice is discarded and the argument becomes
				// the fixed string "9670".
				PortDescription connection = CommAPI.GetConnection(connectionText);
				if (connection != null && connection.PType == PortType.Ethernet)
				{
					args = "9670";
				}
				
				// Only the three listed errors show a message. Any other result, success included,
				// passes silently.
				switch (CommAPI.PortOpen(connection, args))
				{
					case CommPortError.InvalidPort:
					{
							_showCommError("Select a connection type from the 'Select Connection' Icon before attempting to connect to the device");
						break;
					}
					case CommPortError.InvalidParameter:
					{
							_showCommError("Inlvaid parmeters for selected port");
						break;
					}
					case CommPortError.PortError:
					{
							_showCommError("Requested Port could not be opened");
						break;
					}
					default:
					{
						break;
					}
				}

			}
		}

		/// <summary>
		/// Same flow as Connect, except serial ports always get "115200,N,8,1" whatever
		/// HiSpeedSerialSelect holds.
		/// </summary>
		public static void ConnectAbrev(string connectionText)
		{
			if (!CommAPI.PortIsOnline && connectionText != null && connectionText != "")
			{
				string args = "115200,N,8,1";

				PortDescription connection = CommAPI.GetConnection(connectionText);
				if (connection != null && connection.PType == PortType.Ethernet)
				{
					args = "9670";
				}

				switch (CommAPI.PortOpen(connection, args))
				{
					case CommPortError.InvalidPort:
						{
							_showCommError("Select a connection type from the 'Select Connection' Icon before attempting to connect to the device");
							break;
						}
					case CommPortError.InvalidParameter:
						{
							_showCommError("Inlvaid parmeters for selected port");
							break;
						}
					case CommPortError.PortError:
						{
							_showCommError("Requested Port could not be opened");
							break;
						}
					default:
						{
							break;
						}
				}

			}
		}

		/// <summary>
		/// The flag is cleared only after the message box is dismissed, since MessageBox.Show
		/// blocks until then.
		/// </summary>
		private static void _showCommError(string info)
		{
			if (!commErrorActive)
			{
				commErrorActive = true;
				MessageBox.Show(info, "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				commErrorActive = false;
			}
		}

		/// <summary>
		/// Choosing a different speed closes the open port, so the next Connect reopens at the new
		/// rate. Picking the current speed leaves the port open. Checkmarks are not touched here;
		/// they are set on the next PublishCommOptions.
		/// </summary>
		private static void toolStripButtonUSBSpeed_Click(object sender, EventArgs e)
		{
			if (HiSpeedSerialSelect != 2)
			{
				HiSpeedSerialSelect = 2;
				CommAPI.PortClose();
			}
		}

		private static void toolStripButtonHiSpeed_Click(object sender, EventArgs e)
		{
			if (HiSpeedSerialSelect != 1)
			{
				HiSpeedSerialSelect = 1;
				CommAPI.PortClose();
			}
		}

		private static void toolStripButtonLoSpeed_Click(object sender, EventArgs e)
		{
			if (HiSpeedSerialSelect != 0)
			{
				HiSpeedSerialSelect = 0;
				CommAPI.PortClose();				
			}
		}

		/// <summary>
		/// Port menu items land here. The false marks the choice as a live connection rather than
		/// an offline configuration.
		/// </summary>
		private static void toolStripButtonCommDropDown_Click(object sender, EventArgs e)
		{
			MainFormServices.ComOptionSelectionHandling(sender, false);
		}

		/// <summary>
		/// Closes any open port, then reports the name to ConnNameChanged. Only a Button sender
		/// stores the name for ReConnect. Any sender that is not a Button is cast to
		/// ToolStripMenuItem.
		/// </summary>
		public static void ComOptionSelectionHandling(object sender, bool isOfflineConfig)
		{
			if(sender is Button)
			{
				string name = ((Button)sender).Text;
				CommAPI.PortClose();
				if(ConnNameChanged != null)
					ConnNameChanged(name, isOfflineConfig);
				nameOfCurrOrLastConnection = name;
			}
			else
			{
				string name = ((ToolStripMenuItem)sender).Text;
				CommAPI.PortClose();
				if(ConnNameChanged != null)
					ConnNameChanged(name, isOfflineConfig);
			}
		}

		/// <summary>
		/// Repeats the last Button-chosen connection: it closes the port and raises the name again
		/// with isOfflineConfig false.
		/// </summary>
		public static void ReConnect()
		{
			if(null != nameOfCurrOrLastConnection)
			{
				CommAPI.PortClose();
				if(ConnNameChanged != null)
					ConnNameChanged(nameOfCurrOrLastConnection, false);
			}
		}

		#region 78 Communications
		/// <summary>
		/// Shared by the read, write and program chains. Each entry point sets it and each stage
		/// checks it, so a new request replaces any pending one, and clearing it stops the chain.
		/// </summary>
		private static OnReadWriteComplete rwCompleteCallback = null;
		/// <summary>
		/// Application to read into or write from. A read may fill it with a newly created
		/// application.
		/// </summary>
		private static IDeviceApplication rwApp = null;

		/// <summary>
		/// Sends the class-specific discovery query. The callback travels as the async object and
		/// comes back through the matching _onDiscoveryClass handler. A null link or an unlisted
		/// class returns false, which callers report as "Device not found".
		/// </summary>
		private static bool _discoverDevice(IDeviceCommLink iLink, OnDiscoveryFound callback)
		{
			if (iLink != null)
			{
				switch (iLink.Class)
				{
					case DeviceClass.ClassC:
					{
							CommAPI.Execute(iLink, Mibedor.Devices.Hardware.ClassC.Service.DiscoveryQuery, callback, new CommOnCompleteJob(_onDiscoveryClassC));
							return true;
					}
					case DeviceClass.ClassD:
					{
							CommAPI.Execute(iLink, Mibedor.Devices.Hardware.ClassD.Service.DiscoveryQuery, callback, new CommOnCompleteJob(_onDiscoveryClassD));
							return true;
					}
					case DeviceClass.ClassE:
					{
							CommAPI.Execute(iLink, Mibedor.Devices.Hardware.ClassE.Service.DiscoveryQuery, callback, new CommOnCompleteJob(_onDiscoveryClassE));
							return true;
					}
					case DeviceClass.ClassF:
					{
							CommAPI.Execute(iLink, Mibedor.Devices.Hardware.ClassF.Service.DiscoveryQuery, callback, new CommOnCompleteJob(_onDiscoveryClassF));
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The class parser runs only on Success. On any other code a null discovery is passed, and
		/// the code alone decides the message.
		/// </summary>
		private static void _onDiscoveryClassC(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
		{
			_onDiscoveryRead(code, code == CommResponseCode.Success ? Mibedor.Devices.Hardware.ClassC.Service.OnDiscoveryRead(list) : null, asyncObj);
		}

		private static void _onDiscoveryClassD(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
		{
			_onDiscoveryRead(code, code == CommResponseCode.Success ? Mibedor.Devices.Hardware.ClassD.Service.OnDiscoveryRead(list) : null, asyncObj);
		}

		private static void _onDiscoveryClassE(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
		{
			_onDiscoveryRead(code, code == CommResponseCode.Success ? Mibedor.Devices.Hardware.ClassE.Service.OnDiscoveryRead(list) : null, asyncObj);
		}

		private static void _onDiscoveryClassF(CommResponseCode code, CommStreamInfo[] list, object asyncObj)
		{
			_onDiscoveryRead(code, code == CommResponseCode.Success ? Mibedor.Devices.Hardware.ClassF.Service.OnDiscoveryRead(list) : null, asyncObj);
		}

		private delegate void OnDiscoveryFound(Discovery disc, string errorMessage);
		/// <summary>
		/// Three outcomes. A failed code gives a null discovery with "No response". A parsed
		/// discovery gives no message. Success with a null parse result gives a null discovery with
		/// the unsupported-type message.
		/// </summary>
		private static void _onDiscoveryRead(CommResponseCode code, Discovery discovery, object asyncObj)
		{
			OnDiscoveryFound callback = asyncObj as OnDiscoveryFound;
			if(null != callback)
			{
				if(code != CommResponseCode.Success)
					callback(null, "No response from device");
				else if(null != discovery)
					callback(discovery, null);
				else
					callback(discovery, "Applicaiton type not supported");
			}
		}
		/// <summary>
		/// Second stage of a read, entered from TestForDevice with the link it found. It is skipped
		/// entirely once the callback has been cleared.
		/// </summary>
		private static void _onReadFoundKernel(IDeviceCommLink iLink)
		{
			if (rwCompleteCallback != null)
			{
				if (!_discoverDevice(iLink, new OnDiscoveryFound(_onReadFoundApplication)))
					rwCompleteCallback?.Invoke(null, "Device not found");
			}
		}

		/// <summary>
		/// Third stage of a read. Errors are reported, with the device details when a discovery
		/// exists. A supplied application must match the discovered device. With none supplied, one
		/// is created from the discovery and kept in rwApp before ConfigRead.
		/// </summary>
		private static void _onReadFoundApplication(Discovery disc, string errorMessage)
		{
			if (rwCompleteCallback != null)
			{
				if (errorMessage != null)
				{
					if (disc != null)
						errorMessage = string.Format("{0} - {1}", errorMessage, disc.ToDetails());
					rwCompleteCallback?.Invoke(null, errorMessage);
				}
				else
				{
					if (rwApp != null && !rwApp.DiscoveryInfo.Equals(disc))
						rwCompleteCallback?.Invoke(null, "Current application not compatible with connected analyzer");
					else
					{// reading
						// Worked case: ReadFromDevice(cb, null) leaves rwApp null here, so
						// CreateApplication builds it. Once it is stored, a later stage or call
						// sees it as the current application.
						if (rwApp != null)
							rwApp.ConfigRead(_onReadComplete);
						else if ((rwApp = Mibedor.Devices.Hardware.Service.CreateApplication(disc)) != null)
							rwApp.ConfigRead(_onReadComplete);
						else
						{
							errorMessage = string.Format("User interface does not support connected device - {0}", disc.ToDetails());
							rwCompleteCallback?.Invoke(null, errorMessage);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Final stage of a read. It clears the progress display, then reports "caption - message"
		/// with no application, or the application with a null message.
		/// </summary>
		private static void _onReadComplete(IDeviceApplication iApp, string message, string caption)
		{
			XPlatformInterconnect.ProgressUpdate(CommProgressType.Clear, 0, null);
			if(!string.IsNullOrEmpty(message))
				rwCompleteCallback?.Invoke(null, string.Format("{0} - {1}", caption, message));
			else
				rwCompleteCallback?.Invoke(iApp, null);
		}

		/// <summary>
		/// Second stage of a write, the same as the read stage but continuing into
		/// _onWriteFoundApplication.
		/// </summary>
		private static void _onWriteFoundKernel(IDeviceCommLink iLink)
		{
			if (rwCompleteCallback != null)
			{
				if (!_discoverDevice(iLink, new OnDiscoveryFound(_onWriteFoundApplication)))
					rwCompleteCallback?.Invoke(null, "Device not found");
			}
		}

		private static void _onWriteFoundApplication(Discovery disc, string errorMessage)
		{
			// Needs an existing application, because a write never creates one. A discovered
			// device that does not match it is rejected before ConfigWrite.
			if (rwCompleteCallback != null && rwApp != null)
			{
				if (errorMessage != null)
				{
					if (disc != null)
						errorMessage = string.Format("{0} - {1}", errorMessage, disc.ToDetails());
					rwCompleteCallback?.Invoke(null, errorMessage);
				}
				else
				{
					if (!rwApp.DiscoveryInfo.Equals(disc))
						rwCompleteCallback?.Invoke(null, "Current application not compatible with connected analyzer");
					else
					{// writing
						rwApp.ConfigWrite(_onWriteComplete);
					}
				}
			}
		}

		/// <summary>
		/// Final stage of a write, reporting in the same way as _onReadComplete.
		/// </summary>
		private static void _onWriteComplete(IDeviceApplication iApp, string message, string caption)
		{
			XPlatformInterconnect.ProgressUpdate(CommProgressType.Clear, 0, null);
			if(!string.IsNullOrEmpty(message))
				rwCompleteCallback?.Invoke(null, string.Format("{0} - {1}", caption, message));
			else
				rwCompleteCallback?.Invoke(iApp, null);
		}

		/// <summary>
		/// Starts a read. An argument that is not an IDeviceApplication becomes null, so the read
		/// creates its own application. With no port online the callback runs at once, on the
		/// calling thread.
		/// </summary>
		public static void ReadFromDevice(OnReadWriteComplete pCallback, object pIApp)
		{
			rwCompleteCallback = pCallback;
			rwApp = pIApp as IDeviceApplication;
			if (CommAPI.PortIsOnline)
				CommAPI.TestForDevice(_onReadFoundKernel);
			else
				rwCompleteCallback(null, "Port not open");
		}

		/// <summary>
		/// Starts a write. A null application or an offline port is reported at once through the
		/// callback. Otherwise the chain runs through TestForDevice.
		/// </summary>
		public static void WriteToDevice(OnReadWriteComplete pCallback, object pIApp)
		{
			rwCompleteCallback = pCallback;
			rwApp = pIApp as IDeviceApplication;
			if(pIApp == null)
				rwCompleteCallback(null, "Invalid application");
			else if (CommAPI.PortIsOnline)
				CommAPI.TestForDevice(_onWriteFoundKernel);
			else
				rwCompleteCallback(null, "Port not open");
		}

		/// <summary>
		/// Clearing the callback makes later stages of the chain stop early.
		/// </summary>
		public static void CancelReadWrite()
		{
			rwCompleteCallback = null;
		}

		/// <summary>
		/// No device found reports "Device not found" through the callback. Only ClassE devices
		/// can be programmed; other classes are ignored and get no callback.
		/// </summary>
		private static void _onProgramFoundKernel(IDeviceCommLink iLink)
		{
			// When the link is null, the ?. lets a cleared callback skip the report.
			if (iLink == null)
				rwCompleteCallback?.Invoke(null, "Device not found");
			else if(iLink.Class == DeviceClass.ClassE)
			{
				Mibedor.ICE.MFC.DeviceUI.ClassE.HexBurner hexburnerUI = new Mibedor.ICE.MFC.DeviceUI.ClassE.HexBurner(iLink, new DialogHexBurner());
				// Polls are aborted after the burner UI has been built on the link.
				CommAPI.AbortAllPolls();
			}
		}

		/// <summary>
		/// Only the callback is stored. rwApp keeps whatever an earlier read or write left in it.
		/// </summary>
		public static void ProgramDevice(Form pForm, OnReadWriteComplete pCallback)
		{
			rwCompleteCallback = pCallback;
			if (CommAPI.PortIsOnline)
				CommAPI.TestForDevice(_onProgramFoundKernel);
			else
				rwCompleteCallback(null, "Port not open");
		}

		#endregion // Communications

		#region 75 Command Input

		/// <summary>
		/// Created by AutoCompleteInitialize. The key handler uses it whenever Enter is pressed and
		/// ScreenFormRequest is set.
		/// </summary>
		private static AutoComplete autoComplete = null;
		public delegate void OnScreenFormReques(string fieldName, string formName);
		public static OnScreenFormReques ScreenFormRequest = null;
		
		/// <summary>
		/// Replaces any earlier AutoComplete, loads the prompts as the combo box's custom
		/// suggestion source, and hooks Enter handling.
		/// </summary>
		public static void AutoCompleteInitialize(ToolStripComboBox cb, AutoComplete.Record[] userPrompts, OnScreenFormReques callback)
		{
			autoComplete = new AutoComplete(userPrompts);
			cb.AutoCompleteCustomSource = autoComplete.PublishUserPrompts();
			cb.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			cb.AutoCompleteSource = AutoCompleteSource.CustomSource;
			cb.KeyDown += new KeyEventHandler(_autoCompleteComboBox_KeyDown);
		}

		private static void _autoCompleteComboBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Reacts only to Enter, and only while ScreenFormRequest has a subscriber.
			if (ScreenFormRequest != null && e.KeyCode == Keys.Enter)
			{
                var shortFormName = autoComplete.GetFormName(((ToolStripComboBox)sender).Text);
			}
		}

		#endregion

		/// <summary>
		/// Copies every Configuration section of the source into the destination section with the
		/// same ID, inside BeginAppUpdate and EndAppUpdate, while a progress window shows. Sections
		/// the destination lacks are skipped. An exception in one section is posted and the loop
		/// goes on.
		/// </summary>
		public static void TranslateApplications(IDeviceApplication iAppDst, IDeviceApplication iAppSrc)
		{
			if (iAppDst != null && iAppSrc != null)
			{
				iAppDst.BeginAppUpdate();
				IDeviceSection[] sections = iAppSrc.ToArray();

				// Counted first so the progress window's total equals the number of steps. The
				// closing update then lands on step == count.
				int count = 0;
				foreach (IDeviceSection section in sections)
					if (section.Classification == SectionClass.Configuration)
						count++;
				
				FormCompletionStatus status = new FormCompletionStatus("Merge", count);
				status.Show();
				
				int step = 0;
				foreach (IDeviceSection section in sections)
				{
					if (section.Classification == SectionClass.Configuration)
					{
						status.UpdateProgress(step++, section.ToString());
						// The sleeps run on the calling thread: 100 ms per section plus 500 ms at
						// the end. For example, 20 sections hold it for at least 2.5 s.
						System.Threading.Thread.Sleep(100);
						try
						{
							IDeviceSection iDstSection = iAppDst[section.SectionID];
							if (iDstSection != null)
							{
								iDstSection.Translate(section);
								iDstSection.Validate();
							}
						}
						catch (Exception e)
						{
							Program.PostException(e, true);
						}
					}
				}
				status.UpdateProgress(step++, string.Empty);
				System.Threading.Thread.Sleep(500);
				status.Close();

				iAppDst.EndAppUpdate();
				// OnLoadComplete is called after EndAppUpdate has closed the update.
				iAppDst.OnLoadComplete();
			}
		}

        /// <summary>
        /// Reader for records in the old report layout file. Each constructor reads fields in file
        /// order, so that order must match the file.
        /// </summary>
        private class OldViewingGroup
        {
            public class Option
            {
                public DeviceContext Context = DeviceContext.Hybrid;
                public const int CmpIDOffset = 10000;
                public int ObjectID;
                public int Ordinal;
                public bool Enabled;
                public PropertyInfo PInfo;
                public string Text;
                public string AssignedName { get { return Devices.Language.Name(ObjectID, Context); } }
                public Option(DeviceContext dContext, BinaryReader stream)
                {
                    Context = dContext;
                    ObjectID = stream.ReadInt32();
                    Ordinal = stream.ReadInt32();
                    Enabled = stream.ReadBoolean();
                    Text = stream.ReadString();
                }
                public override string ToString()
                {
                    return Text;
                }
            }
            DeviceContext dContext = DeviceContext.Hybrid;
            /// <summary>
            /// Setting Context pushes the value into every child. The constructor assigns dContext
            /// directly, and each child gets it through its own constructor.
            /// </summary>
            public DeviceContext Context
            {
                get { return dContext; }
                set
                {
                    dContext = value;
                    for (int i = 0; i < Children.Length; i++)
                        Children[i].Context = dContext;
                }
            }
            public string TypeName;
            public int ObjectID;
            public string Text;
            public IDeviceObject Anchor = null;
            public bool Enabled = true;
            /// <summary>
            /// Returns the enabled children in Ordinal order from 0 to Length-1. For each ordinal
            /// the first match is used and later duplicates are ignored, and ordinals outside that
            /// range never appear. For example, ordinals {2,0,1} with ordinal 1 disabled give
            /// [ordinal 0, ordinal 2].
            /// </summary>
            public List<Option> ViewingOptions
            {
                get
                {
                    List<Option> options = new List<Option>();
                    for (int i = 0; i < Children.Length; i++)
                    {
                        for (int j = 0; j < Children.Length; j++)
                            if (Children[j].Ordinal == i)
                            {
                                if (Children[j].Enabled)
                                    options.Add(Children[j]);
                                break;
                            }
                    }
                    return options;
                }
            }
            public Option[] Children = null;

            public bool IsDirty = false;

            /// <summary>
            /// Reads in order: context int, type name, object ID, enabled flag, text and child
            /// count, then for each child its ID, ordinal, enabled flag and text.
            /// </summary>
            public OldViewingGroup(BinaryReader stream)
            {
                dContext = (DeviceContext)stream.ReadInt32();
                TypeName = stream.ReadString();
                ObjectID = stream.ReadInt32();
                Enabled = stream.ReadBoolean();
                Text = stream.ReadString();
                int count = stream.ReadInt32();
                Children = new Option[count];
                for (int i = 0; i < count; i++)
                    Children[i] = new Option(dContext, stream);
            }
        }

		/// <summary>
		/// One-time migration that runs only when the new layout file is missing and the old one
		/// exists. It reads flags, groups and an optional rollover byte, converts the groups, saves
		/// the new file and deletes the old one.
		/// </summary>
		public static void InitializeReportView()
		{
			if(!File.Exists(FileSystem.ReportLayoutFilePath) && File.Exists(FileSystem.OldReportLayoutFilePath))
			{
				List<OldViewingGroup> reportGroups = new List<OldViewingGroup>();

				BinaryReader stream = new BinaryReader(FileSystem.OpenStream(FileSystem.OldReportLayoutFilePath));

				// A read error ends reading early. Whatever was read before it is still converted
				// and saved, and the old file is still deleted.
				try
				{
					ReportFormatting.ShowAnalysisStats = stream.ReadBoolean();
					ReportFormatting.ShowRaw = stream.ReadBoolean();
					ReportFormatting.ShowTimedEvents = stream.ReadBoolean();
					ReportFormatting.ShowCalTable = stream.ReadBoolean();
					ReportFormatting.ShowResultStats = stream.ReadBoolean();
					
					ReportFormatting.ShowAGA5AnalysisReport = stream.ReadBoolean();
					ReportFormatting.ShowAGA5Results = stream.ReadBoolean();
					
					ReportFormatting.ShowGPAAnalysisReport = stream.ReadBoolean();
					ReportFormatting.ShowGPAResults = stream.ReadBoolean();

					// Reads one flag per Spare slot, so the file must hold exactly as many as the
					// array has entries.
					for(int i = 0; i < ReportFormatting.Spare.Length; i++)
						ReportFormatting.Spare[i] = stream.ReadBoolean();

					int count = stream.ReadInt32();
					for (int i = 0; i < count; i++)
						reportGroups.Add(new OldViewingGroup(stream));
					// The rollover byte is optional at the end of the file. Values above 23 become
					// 6, so 30 turns into 6. When the byte is absent, the current value stays.
					if (stream.BaseStream.Position < stream.BaseStream.Length)
					{
						ReportFormatting.DailyRollover = stream.ReadByte();
						if (ReportFormatting.DailyRollover > 23)
							ReportFormatting.DailyRollover = 6;
					}
				}
				catch
				{
				}
				finally
				{
					stream.Close();
				}

				ReportFormatting.ViewableItems = new List<ReportFormatting.ViewingGroup>();

				foreach (OldViewingGroup old_group in reportGroups)
				{
					ReportFormatting.ViewingGroup new_group = new ReportFormatting.ViewingGroup();
					// Each option keeps its ObjectID, Ordinal, Enabled and Text. The old context
					// and PInfo are not carried over.
					new_group.Children = new ReportFormatting.ViewingGroup.Option[old_group.Children.Length];
					for (int i = 0; i < new_group.Children.Length; i++ )
					{
						new_group.Children[i] = new ReportFormatting.ViewingGroup.Option(old_group.Children[i].ObjectID, old_group.Children[i].Ordinal);
						new_group.Children[i].Enabled = old_group.Children[i].Enabled;
						new_group.Children[i].Text = old_group.Children[i].Text;
					}
					new_group.TypeName = old_group.TypeName;
					new_group.ObjectID = old_group.ObjectID;
					new_group.Enabled = old_group.Enabled;
					new_group.Text = old_group.Text;

					ReportFormatting.ViewableItems.Add(new_group);
				}

				// Saving before the delete means a later start finds the new file and skips the
				// migration.
				ReportFormatting.SaveViewItems(FileSystem.GetStream(FileSystem.ReportLayoutFilePath));
				File.Delete(FileSystem.OldReportLayoutFilePath);
			}
		}

		/// <summary>
		/// Receives data table layout changes. While it is null, nothing is notified.
		/// </summary>
		private static Mibedor.ICE.MFC.Desktop.BasketDevice basketDevice = null;
		
		public static void SetLoadedBasket(Mibedor.ICE.MFC.Desktop.BasketDevice pBasket)
		{
			basketDevice = pBasket;
		}

		/// <summary>
		/// Marks the table format dirty before notifying the basket, and swallows any exception the
		/// basket throws, so the dirty mark stands either way.
		/// </summary>
		public static void BroadcastDatatableFormatChanged(Mibedor.Devices.DeviceDataTable.SerializationInfo sInfo)
		{
			Mibedor.Devices.DeviceDataTable.SetDirty(sInfo);

			try
			{
				if (basketDevice != null)
					basketDevice.OnDatatableLayoutChanged(sInfo);
			}
			catch
			{
			}
		}

		public delegate void OnConnNameChanged(string name, bool IsOfflineConfig);
		private delegate void NetScanCompletionCallback(Form form);
		/// <summary>
		/// On success pIApp holds the application and message is null. On failure pIApp is null and
		/// message holds the reason.
		/// </summary>
		public delegate void OnReadWriteComplete(object pIApp, string message);

		public MainFormServices() { }
	}
}
