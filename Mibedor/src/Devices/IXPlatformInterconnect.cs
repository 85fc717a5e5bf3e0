/*
 * Declares the services the platform layer provides to device code: communication calls such as
 * reads, writes, sample reads, task lists and poll control, together with message boxes, event
 * pumping, sleeping, progress reports and exception posting. Results arrive through the delegates
 * passed with each call.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Mibedor.Devices
{
    using Communications;

    /// <summary>
    /// These values equal those of the Windows Forms MessageBoxButtons enum, so the two convert by
    /// a cast.
    /// </summary>
    public enum MessageButtons { OK = 0, OKCancel, AbortRetryIgnore, YesNoCancel, YesNo, RetryCancel }
    public enum MessageIcon
    {
        /// <summary>
        /// Hand, Stop and Error all equal 16, Exclamation and Warning equal 48, and Asterisk and
        /// Information equal 64. These match the Windows Forms MessageBoxIcon values.
        /// </summary>
        None = 0, Hand = 16, Stop = 16, Error = 16, Question = 32,
        Exclamation = 48, Warning = 48, Asterisk = 64, Information = 64
    }
    /// <summary>
    /// The values match the Windows Forms DialogResult values, from None = 0 to No = 7.
    /// </summary>
    public enum MessageResult { None = 0, OK, Cancel, Abort, Retry, Ignore, Yes, No }

    public interface IXPlatformInterconnect
    {
        bool PortIsOnline { get;  }
        void RegisterSampleReader(CommOnSampleQuery callback, object asyncObj);
        void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObj, Stream auxInfo);
        void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnSamplesReceived callback, object asyncObj);
        void ReadSamples(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnSamplesReceived callback);
        /// <summary>
        /// The three Read overloads differ only in their trailing arguments: an async object and an
        /// auxiliary stream, an async object alone, or neither.
        /// </summary>
        void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, Stream auxInfo);
        void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject);
        void Read(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback);
        void ReadDelayed(IDeviceCommLink iLink, string pMsg, uint key, ushort count, CommOnReceiveData callback, object asyncObject, int delayTicks20Hz);
        void Write(IDeviceCommLink iLink, string pMsg, uint key, Stream stream, CommOnReceiveData callback);
        /// <summary>
        /// The two Execute overloads accept the task list either as a List or as an array, and both
        /// report back through one completion callback.
        /// </summary>
        void Execute(IDeviceCommLink iLink, List<CommIOTask> list, object asyncObj, CommOnCompleteJob callback);
        void Execute(IDeviceCommLink iLink, CommIOTask[] list, object asyncObj, CommOnCompleteJob callback);
        /// <summary>
        /// The three AbortAllPolls overloads take a read callback, a job callback, or no argument.
        /// </summary>
        void AbortAllPolls(CommOnReceiveData callback);
        void AbortAllPolls(CommOnCompleteJob callback);
        void AbortAllPolls();
        void SetRegisteredPollState(object iApp, CommSharedDataRegistryKey key, bool state, CommOnReceiveSharedData callback);
        MessageResult MessageBox(string text, string caption, MessageButtons buttons, MessageIcon icon);
        void DoEvents();
        void Sleep(int milliseconds);
        void SetLinkState(CommProgressType cpt);
        void ProgressUpdate(CommProgressType typ, int value, String message);
        void PostExcpetion(Exception ex, bool showMasterComputerOnly);
        Stream GetViewConfigurationStream();
        IPortManager GetPortManager(PortDescription info, string options);

    }
}
