/// the purpose here is to have a single point of access for all devices and Mibedor.ICE from any form
using System;
using System.Collections.Generic;
using System.IO;

using System.Threading;
using System.Windows.Forms;

using Mibedor.Devices;

using Mibedor.Devices.Communications;

using Mibedor.ICE.MFC.Services;

namespace Mibedor.ICE.MFC
{

	/// <summary>
	/// Implements IXPlatformInterconnect by handing nearly every call to the static CommAPI, to
	/// WinForms or to Program, so code that sees only the interface reaches the comm layer and the
	/// UI through one object.
	/// </summary>
	internal class MFCInterconnect : IXPlatformInterconnect
	{
		/// <summary>
		/// Receiver for every progress and link-state report; SetLinkState and ProgressUpdate both
		/// invoke it directly, on whatever thread calls them.
		/// </summary>
		CommOnProgressUpdate callbackProgress;
		MemoryStream streamViewConfig;

		public MFCInterconnect(CommOnProgressUpdate cbProgress)
		{
			callbackProgress = cbProgress;
			// callbackProgress is assigned on the line before, so it is already set once this
			// object is registered.
			XPlatformInterconnect.Initialize(this);
		}

		public bool PortIsOnline
		{
			get { return CommAPI.PortIsOnline; }
		}

		#region -- METHODS --

		/// <summary>
		/// Each of the three AbortAllPolls overloads passes straight to the CommAPI overload with
		/// the same parameters; what gets aborted is decided there.
		/// </summary>
		public void AbortAllPolls(CommOnReceiveData callback)
		{
			CommAPI.AbortAllPolls(callback);
		}

		public void AbortAllPolls(CommOnCompleteJob callback)
		{
			CommAPI.AbortAllPolls(callback);
		}

		public void AbortAllPolls()
		{
			CommAPI.AbortAllPolls();
		}

		/// <summary>
		/// Pumps the WinForms message queue on the calling thread so pending UI messages run during
		/// a long loop; any handler that runs here can re-enter this code.
		/// </summary>
		public void DoEvents()
		{
			Application.DoEvents();
		}

		/// <summary>
		/// Both Execute overloads forward the task list, asyncObj and callback unchanged; the List
		/// and array forms exist so callers need not convert.
		/// </summary>
		public void Execute(IDeviceCommLink iLink, List<CommIOTask> list, object asyncObj, CommOnCompleteJob callback)
		{
			CommAPI.Execute(iLink, list, asyncObj, callback);
		}

		public void Execute(IDeviceCommLink iLink, CommIOTask[] list, object asyncObj, CommOnCompleteJob callback)
		{
			CommAPI.Execute(iLink, list, asyncObj, callback);
		}

		public MessageResult MessageBox(string text, string caption, MessageButtons buttons, MessageIcon icon)
		{
			// Button sets with no case below, including OK itself, fall back to OK.
			System.Windows.Forms.MessageBoxButtons mbbtn = System.Windows.Forms.MessageBoxButtons.OK;
			switch (buttons)
			{
				case Mibedor.Devices.MessageButtons.OKCancel: mbbtn = System.Windows.Forms.MessageBoxButtons.OKCancel; break;
				case Mibedor.Devices.MessageButtons.AbortRetryIgnore: mbbtn = System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore; break;
				case Mibedor.Devices.MessageButtons.YesNoCancel: mbbtn = System.Windows.Forms.MessageBoxButtons.YesNoCancel; break;
				case Mibedor.Devices.MessageButtons.YesNo: mbbtn = System.Windows.Forms.MessageBoxButtons.YesNo; break;
				case Mibedor.Devices.MessageButtons.RetryCancel: mbbtn = System.Windows.Forms.MessageBoxButtons.RetryCancel; break;
			}

			// Starts from None and ORs in one WinForms icon for each flag set in icon, so a flag
			// value with no test here leaves the dialog without an icon.
			System.Windows.Forms.MessageBoxIcon mbIcon = System.Windows.Forms.MessageBoxIcon.None;
			if ((icon & MessageIcon.Hand) != 0) mbIcon |= System.Windows.Forms.MessageBoxIcon.Hand;
			if ((icon & MessageIcon.Hand) != 0) mbIcon |= System.Windows.Forms.MessageBoxIcon.Hand;
			if ((icon & MessageIcon.Hand) != 0) mbIcon |= System.Windows.Forms.MessageBoxIcon.Hand;
			if ((icon & MessageIcon.Question) != 0) mbIcon |= System.Windows.Forms.MessageBoxIcon.Question;
			if ((icon & MessageIcon.Exclamation) != 0) mbIcon |= System.Windows.Forms.MessageBoxIcon.Exclamation;
			if ((icon & MessageIcon.Exclamation) != 0) mbIcon |= System.Windows.Forms.MessageBoxIcon.Exclamation;
			if ((icon & MessageIcon.Asterisk) != 0) mbIcon |= System.Windows.Forms.MessageBoxIcon.Asterisk;
			if ((icon & MessageIcon.Asterisk) != 0) mbIcon |= System.Windows.Forms.MessageBoxIcon.Asterisk;

			// The dialog blocks until it is closed. Its DialogResult is mapped back case by case,
			// and any result not listed ends at the final return as None.
			switch (System.Windows.Forms.MessageBox.Show(text, caption, mbbtn, mbIcon))
			{
				case DialogResult.None: return MessageResult.None;
				case DialogResult.OK: return MessageResult.OK;
				case DialogResult.Cancel: return MessageResult.Cancel;
				case DialogResult.Abort: return MessageResult.Abort;
				case DialogResult.Retry: return MessageResult.Retry;
				case DialogResult.Ignore:return MessageResult.Ignore;
				case DialogResult.Yes: return MessageResult.Yes;
				case DialogResult.No: return MessageResult.No;
			}

			return MessageResult.None;
		}

		public void PostExcpetion(Exception ex, bool showMasterComputerOnly)
		{
			// Forwards to Program.PostException, which either shows the error on a master computer
			// or appends it to the exception log.
			Program.PostException(ex, showMasterComputerOnly);
		}

		public void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, Stream auxInfo)
		{
			CommAPI.Read(iLink, pMsg, key, count, callback, asyncObject, auxInfo);
		}

		public void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject)
		{
			CommAPI.Read(iLink, pMsg, key, count, callback, asyncObject);
		}

		public void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback)
		{
			CommAPI.Read(iLink, pMsg, key, count, callback);
		}

		/// <summary>
		/// Same as Read except that delayTicks20Hz is handed on for CommAPI to apply; nothing is
		/// waited on here.
		/// </summary>
		public void ReadDelayed(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, int delayTicks20Hz)
		{
			CommAPI.ReadDelayed(iLink, pMsg, key, count, callback, asyncObject, delayTicks20Hz);
		}

		public void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObj, Stream auxInfo)
		{
			CommAPI.ReadSamples(iLink, pMsg, key, count, callback, asyncObj, auxInfo);
		}

		public void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, Mibedor.Devices.Communications.CommOnSamplesReceived callback, object asyncObj)
		{
			CommAPI.ReadSamples(iLink, pMsg, key, count, callback, asyncObj);
		}

		public void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, Mibedor.Devices.Communications.CommOnSamplesReceived callback)
		{
			CommAPI.ReadSamples(iLink, pMsg, key, count, callback);
		}

		public void RegisterSampleReader(Mibedor.Devices.Communications.CommOnSampleQuery cb, object asyncObj)
		{
			CommAPI.RegisterSampleReader(cb, asyncObj);
		}

		/// <summary>
		/// Reports a link-state change through the progress callback with value 0 and no message.
		/// </summary>
		public void SetLinkState(CommProgressType cpt)
		{
			callbackProgress(cpt, 0, null);
		}

		public void ProgressUpdate(CommProgressType typ, int value, string message)
		{
			callbackProgress(typ, value, message);
		}

		public void SetRegisteredPollState(object iApp, CommSharedDataRegistryKey key, bool state, CommOnReceiveSharedData callback)
		{
			CommAPI.SetRegisteredPollState(iApp, key, state, callback);
		}

		/// <summary>
		/// Blocks the calling thread; called on the UI thread, it freezes the window for the whole
		/// interval.
		/// </summary>
		public void Sleep(int milliseconds)
		{
			System.Threading.Thread.Sleep(milliseconds);
		}

		public void Write(IDeviceCommLink iLink, string pMsg, uint key, Stream stream, CommOnReceiveData callback)
		{
			CommAPI.Write(iLink, pMsg, key, stream, callback);
		}

		#endregion

		#region -- PROPERTIES --

		/// <summary>
		/// Every call asks Services.FileSystem afresh for the stream at ViewConfigurationPath;
		/// nothing is cached in this class.
		/// </summary>
		public Stream GetViewConfigurationStream()
		{
			return Services.FileSystem.GetStream(Services.FileSystem.ViewConfigurationPath);
		}

		/// <summary>
		/// The port manager comes from IODeviceManager for the given description and options
		/// string, both passed through unchanged.
		/// </summary>
		public IPortManager GetPortManager(PortDescription info, string options)
		{
			return Communications.IO.IODeviceManager.GetDeviceManager(info, options);
		}

		#endregion
	}

}
